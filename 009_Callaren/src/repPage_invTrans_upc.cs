/*
 * Shows a report of inventory transactions, either for one UPC item or for every item of a chosen
 * item type, optionally limited to a change-date range. The constructor fills the employee, action
 * and UPC-type combos and builds a context menu that toggles grid columns. Load starts a
 * BackgroundWorker: DoWork fetches the transactions and a patient-name list, and the completion
 * handler turns them into a DataTable with extra display columns bound to the grid. The employee,
 * action and search-text controls then narrow the shown rows through the binding source's Filter
 * string. Reload, date changes and UPC-type changes rerun the same worker using the shared fields
 * startDate, endDate, Upc and upcType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using VelteRix;
using Frame = ImportZenvedexUPCCD.Frame;

namespace Callaren
{
    public partial class repPage_invTrans_upc : Form
    {
        /// <summary>
        /// Source of employees, inventory settings, printer settings, item lookups and the
        /// transaction queries.
        /// </summary>
        private NORMETOAdmin admin;
        /// <summary>
        /// When non-null, DoWork queries transactions for this one item; when null, it queries
        /// every item of upcType. btnReload_Click also refuses to run while this is null and the
        /// search box holds text.
        /// </summary>
        private InventoryClass Upc;
        /// <summary>
        /// Written by DoWork on the worker thread and read by the completion handler, which pairs
        /// DataTable row i with list[i] by position.
        /// </summary>
        private List<InventoryTrans> list;
        /// <summary>
        /// When set, btnPrint_Click hands printing to this handler instead of printing the form.
        /// </summary>
        private EventHandler printEvent;
        /// <summary>
        /// Created in Load, so it is null during construction and btnReload_Click does nothing
        /// until Load has run.
        /// </summary>
        private BackgroundWorker bw;
        /// <summary>
        /// Query range; both are null whenever the date check box is cleared at reload time.
        /// </summary>
        private DateTime? startDate;
        private DateTime? endDate;
        /// <summary>
        /// Set to null in the constructor and not assigned anywhere else in this class, but still
        /// passed to both queries.
        /// </summary>
        private DateTime? effStart;
        private DateTime? effEnd;
        /// <summary>
        /// Item type queried when Upc is null; it also decides whether a typed UPC is looked up as
        /// a frame or as a general inventory class.
        /// </summary>
        private InventoryItemType upcType;
        private Employee[] employees;
        /// <summary>
        /// Patients that the completion handler searches by acctid with Patient.CompareAcctid to
        /// fill the PatientName column.
        /// </summary>
        private List<Patient> patAcctidSortedList;
        public string[] searchCriteria = null;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Passes null start and end, so the date check box starts cleared and the end picker shows
        /// today.
        /// </summary>
        public repPage_invTrans_upc(NORMETOAdmin admin, InventoryClass upc, EventHandler print)
            : this(admin, upc, null, null, print)
        {
        }

        /// <summary>
        /// Takes the item type from upc.itemType, so upc must not be null here.
        /// </summary>
        public repPage_invTrans_upc(NORMETOAdmin admin, InventoryClass upc, DateTime? start, DateTime? end, EventHandler print)
            : this(admin, upc, start, end, print, upc.itemType)
        {
        }

        /// <summary>
        /// Passes a null item so DoWork queries all transactions of upcType.
        /// </summary>
        public repPage_invTrans_upc(NORMETOAdmin admin, DateTime? start, DateTime? end, EventHandler print, InventoryItemType upcType)
            : this(admin, null as InventoryClass, start, end, print, upcType)
        {
        }

        public repPage_invTrans_upc(NORMETOAdmin admin, InventoryClass upc, DateTime? start, DateTime? end, EventHandler print, InventoryItemType upcType)
        {
            // Start and end markers bracket the constructor in TempLog; the other logged methods
            // use the same pattern.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Must run first so that every control assigned below exists.
            InitializeComponent();

            // Store parameters
            this.admin = admin;
            Upc = upc;
            this.upcType = upcType;
            if (null != Upc)
                searchText.Text = Upc.UpcNum.ToString();
            printEvent = print;
            startDate = start;
            endDate = end;
            // Changing the check box or the pickers here raises their handlers, which call
            // btnReload_Click; since bw is still null, no load starts.
            if (!start.HasValue)
                checkShelfFrom.Checked = false;
            else
                dtpStart.Value = start.Value;
            if (!end.HasValue)
                dtpEnd.Value = DateTime.Today;
            else
                dtpEnd.Value = end.Value;
            // Effective-date limits stay open; only the change-date range is driven by the UI.
            effEnd = effStart = null;

            // Populate the employee combobox
            employees = admin.getAllEmps();

            // With no employees only a placeholder string is added and no index is selected.
            if (employees == null || employees.Length == 0)
                comboEmployees.Items.Add("No Employees Defined");
            else
            {
                // The two inserts at index 0 leave the order "All Employees", a General User with
                // empid 0, then the real employees. Index 0 is a string, so the employee filter
                // treats it as no employee condition.
                comboEmployees.Items.AddRange(employees);
                comboEmployees.Items.Insert(0, new Employee(0, CNIcomponent.makexml("General User", "c"), false));
                comboEmployees.Items.Insert(0, "All Employees");
                comboEmployees.SelectedIndex = 0;
            }

            // Parse the DataGridView columns
            for (int i = 0; i < dgvTrans.Columns.Count; i++)
            {
                // The menu item takes the column's Name as its own name, which showColumns uses to
                // find the column again; its check mark starts from the column's visibility.
                ToolStripMenuItem t1 = new ToolStripMenuItem(dgvTrans.Columns[i].HeaderText,
                    null, new EventHandler(showColumns), dgvTrans.Columns[i].Name);
                t1.Checked = dgvTrans.Columns[i].Visible;
                contextMenuStripTrans.Items.Add(t1);
            }

            // Add the types
            comboType.Items.AddRange(InventoryTrans.types);
            // Both type lists are appended, then the first entry is replaced by "All Types", which
            // comboType_SelectedIndexChanged compares against.
            comboType.Items.AddRange(InventoryTrans.internalTypes);
            comboType.Items.RemoveAt(0);
            comboType.Items.Insert(0, "All Types");
            comboType.SelectedIndex = 0;

            // Add the UPC types
            comboUpcType.Items.AddRange(Enum.GetNames(typeof(InventoryItemType)));
            // Enum.GetNames lists names in value order, so this index matches only if the enum
            // values run from 0 without gaps. The change raises comboUpcType_SelectedIndexChanged,
            // which clears searchText, rebuilds comboSearchBox and the column layout; its reload
            // does nothing yet because bw is null.
            comboUpcType.SelectedIndex = (int)upcType;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Disposes the designer container, which holds the grid, binding source and context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Event Handlers
        private void dgvTrans_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        // Setup events, load any DataGridView settings from the config, and start the retrieval of data
        private void repPage_invTrans_upc_Load(object sender, EventArgs e)
        {
            // Enable the ContextMenuStrip for the DataGridView
            dgvTrans.ContextMenuStrip = contextMenuStripTrans;

            // Disable the Item Count column if the model is not trackItems
            InventorySettings isettings = admin.readInventorySettings();
            // The Item Count column is hidden whenever the inventory settings turn off item
            // tracking.
            if (!isettings.trackItems)
                dgvTrans.Columns["ItemCount"].Visible = false;

            // Add padding around cells
            dgvTrans.DefaultCellStyle.Padding = new Padding(5, 0, 5, 0);

            // Define the events
            comboType.SelectedIndexChanged += new EventHandler(comboType_SelectedIndexChanged);
            // These handlers are attached only after the constructor has set the initial
            // selections, so those selections do not set a filter. comboSearchBox also gets its
            // handler in InitializeComponent, so it runs twice per change; it only sets column
            // visibility, so both runs end the same.
            comboEmployees.SelectedIndexChanged += new EventHandler(comboEmployees_SelectedIndexChanged);
            comboSearchBox.SelectedIndexChanged += new EventHandler(comboSearchBox_SelectedIndexChanged);

            // Load inventory transactions
            bw = new BackgroundWorker();
            // Must be true before ProgressChanged can fire; without it ReportProgress throws.
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            // First load; later loads reuse this same worker through btnReload_Click and
            // textUPC_Leave.
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread once DoWork ends, including after DoWork caught an exception.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            label6.Visible = false;
            progressBar1.Visible = false;
            dgvTrans.Visible = true;
            // Only columns whose autosize mode is AllCells or DisplayedCellsExceptHeader get cell
            // (i, 0) refreshed, using the rows bound at this point.
            if (dgvTrans.Rows.Count > 0)
            {
                for (int i = 0; i < dgvTrans.Columns.Count; i++)
                {
                    if (dgvTrans.Columns[i].AutoSizeMode.Equals(DataGridViewAutoSizeColumnMode.AllCells)
                            || dgvTrans.Columns[i].AutoSizeMode.Equals(DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader))
                        dgvTrans.UpdateCellValue(i, 0);
                }
            }
            // Added columns are string typed, and their names match the grid columns'
            // DataPropertyName values, for example "Purchase Price" and "PatientName".
            DataTable dt = ValneVo.ToDataTable(list);
            dt.Columns.Add("Employee");
            dt.Columns.Add("Purchase Price");
            dt.Columns.Add("List Price");
            dt.Columns.Add("Manufacturer");
            dt.Columns.Add("Brand");
            dt.Columns.Add("Collection");
            dt.Columns.Add("Series");
            dt.Columns.Add("Name");
            dt.Columns.Add("Size");
            dt.Columns.Add("PatientName");
            dt.Columns.Add("RFID");

            // The loop relies on the DataTable holding one row per list item in the same order.
            int index = 0;
            foreach (DataRow row in dt.Rows)
            {
                row["RFID"] = list[index].Notes;

                // Append the employee initials and full name
                int empid = int.Parse(row["EmployeeID"].ToString());
                Employee emp = getEmployee(empid);
                if (emp == null || empid < 1)
                    emp = new Employee(empid, CNIcomponent.makexml("General User", "c"), false);
                if (emp != null)
                    row["Employee"] = emp.ToString(true, false);
               
                // Get the Purchase Price
                long pprice = list[index].PurchasedCost;
                if (pprice == 0 && list[index].InventoryClassItem != null)
                    pprice = list[index].InventoryClassItem.pprice;
                if (pprice == 0)
                    row["Purchase Price"] = "";
                else
                    row["Purchase Price"] = NORMETOAdmin.displayMoney(list[index].Quantity * pprice, false);

                // Get the List Price
                if (list[index].InventoryClassItem == null || list[index].InventoryClassItem.bbprice == 0)
                    row["List Price"] = "";
                else
                    row["List Price"] = NORMETOAdmin.displayMoney(list[index].Quantity * list[index].InventoryClassItem.bbprice, false);

                // Populate the patient name
                int acctid = EvvoNixRow.getValueForColumn<int>(row, "Acctid");
                if (acctid > 0)
                {
                    Patient pat = new Patient();
                    pat.acctid = acctid;
                    Patient match = ValneVo.SearchList_GetFirstMatching<Patient>(pat, this.patAcctidSortedList, Patient.CompareAcctid());
                    if (match != null)
                    {
                        AuditLog_RecordAction.AddWrapper auditWrapper = null;
                        row["PatientName"] = match.getName(out auditWrapper);
                    }
                }

                // Populate the Upc columns
                if (list[index].InventoryClassItem != null)
                {
                    row["Manufacturer"] = list[index].InventoryClassItem.manufacturer;
                    row["Collection"] = list[index].InventoryClassItem.collection;
                    row["Name"] = list[index].InventoryClassItem.name;
                    row["Series"] = list[index].InventoryClassItem.collection;
                    row["Brand"] = list[index].InventoryClassItem.manufacturer;
                    
                    //for frame size
                    if (list[index].InventoryClassItem.itemType == InventoryItemType.Frame)
                    {
                        Frame fme = NORMETOAdmin.Admin.getFrame(list[index].InventoryClassItem.UpcNum.ToString(), true);
                        if (fme != null)
                        {
                            row["Size"] = fme.A + "/" + fme.dbl + "/" + fme.tmpls;
                        }
                    }
                }
                else
                {
                    row["Manufacturer"] = "";
                    row["Collection"] = "";
                    row["Name"] = "";
                    row["Brand"] = "";
                    row["Series"] = "";
                }
                ++index;
            }
            // A DataTable source is needed because BindingSource.Filter only works on sources that
            // support filtering, and every filter string in this class is a DataView expression.
            invTransBindingSource.DataSource = dt;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The default progress bar range is 0 to 100, so the worker must report percentages in
            // that range.
            progressBar1.Value = e.ProgressPercentage;
            if (e.ProgressPercentage > 0)
                progressBar1.Value = progressBar1.Value;
        }

        /// <summary>
        /// Runs on the worker thread; it only fills list and patAcctidSortedList, leaving all
        /// control updates to the completion handler.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Cleared first so a failed fetch does not leave names from an earlier load.
            patAcctidSortedList = null;
            try
            {
                // Get the data
                if (null != Upc)
                    list = admin.getInventoryTransByUpc(Upc.cniframeid, Upc.UpcNum, startDate, endDate, effStart, effEnd, bw, true);
                else
                    list = admin.getInventoryTrans(startDate, endDate, effStart, effEnd, upcType, bw, true);

                //Below is code to get all Patient Acctids and Names into the patAcctidSortedList for performance
                List<int> allPatientAcctidsNoDups = null;
                // Account ids above 0 are collected into a list kept sorted with
                // NORMETOInt.CompareNormal, so one patientSelectName call fetches all names
                // instead of one query per row.
                if (ValneVo.NotNullOrEmpty(this.list))
                {
                    foreach (InventoryTrans it in this.list)
                    {
                        if (it.acctid <= 0)
                            continue;
                        ValneVo.InsertIntoSortedList(ref allPatientAcctidsNoDups, it.acctid, NORMETOInt.CompareNormal());
                    }
                    if (ValneVo.NotNullOrEmpty(allPatientAcctidsNoDups))
                    {
                        List<AuditLog_RecordAction.AddWrapper> auditWrapper = null;
                        NORMETOAdmin.Admin.patientSelectName(out this.patAcctidSortedList, allPatientAcctidsNoDups, out auditWrapper);
                    }
                }
            }
            catch (Exception ex)
            {
                // If a query throws, list keeps its earlier value, null on the first load, and the
                // completion handler still runs with it.
                MessageBox.Show(ex.Message);
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        #endregion

        #region Closure
        /// <summary>
        /// Builds the whole Filter from the employee and action combos, replacing any search-text
        /// filter; for empid 7 and action X the result is "EmployeeID = 7 AND TransType='X'".
        /// Choosing a string item removes the employee condition.
        /// </summary>
        private void comboEmployees_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboEmployees.SelectedItem is Employee)
            {
                if (comboType.SelectedIndex == 0)
                    invTransBindingSource.Filter = "EmployeeID = " + ((Employee)comboEmployees.SelectedItem).empid;
                else
                    invTransBindingSource.Filter = "EmployeeID = " + ((Employee)comboEmployees.SelectedItem).empid + " AND TransType='" + comboType.Text + "'";
            }
            else
            {
                if (comboType.SelectedIndex == 0)
                    invTransBindingSource.Filter = null;
                else
                    invTransBindingSource.Filter = "TransType='" + comboType.Text + "'";
            }
        }

        /// <summary>
        /// Reads the hidden account and invoice columns of the clicked row and opens that invoice
        /// only when both parse to values above 0; header clicks give a negative row index and are
        /// skipped.
        /// </summary>
        private void dgvTrans_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < dgvTrans.Rows.Count)
            {
                if (invTransBindingSource != null && invTransBindingSource.DataSource != null && invTransBindingSource.DataSource is DataTable)
                {
                    int patientAcctid = 0;
                    int.TryParse(dgvTrans.Rows[e.RowIndex].Cells["acctidDataGridViewTextBoxColumn"].Value.ToString(), out patientAcctid);

                    int invoiceId = 0;
                    int.TryParse(dgvTrans.Rows[e.RowIndex].Cells["invoiceIdDataGridViewTextBoxColumn"].Value.ToString(), out invoiceId);

                    if (patientAcctid > 0 && invoiceId > 0)
                        NORMETOAdmin.Admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Invoice, patientAcctid, invoiceId));
                }
            }
        }

        private void dgvTrans_SelectionChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Flips the menu item's check and applies it to the grid column of the same name, which
        /// the constructor stored in the item's Name.
        /// </summary>
        private void showColumns(object sender, EventArgs e)
        {
            ToolStripMenuItem t1 = (ToolStripMenuItem)sender;
            t1.Checked = !t1.Checked;
            dgvTrans.Columns[t1.Name].Visible = t1.Checked;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (printEvent != null)
            {
                printEvent(this, null);
            }
            else
            {
                // Before printing the form, the start picker stays visible only if the date range
                // is on, the check box and search icon are hidden, and an empty search box shows
                // "(all)". print_EndPrint or the catch blocks undo this.
                dtpStart.Visible = checkShelfFrom.Checked;
                checkShelfFrom.Visible = pictureBox1.Visible = false;
                if (searchText.Text == "")
                    searchText.Text = "(all)";
                try
                {
                    System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                    System.Drawing.Printing.PrinterSettings printerSettings = admin.getPrinterSettings();
                    if (printerSettings == null)
                        return;

                    pd.PrinterSettings = printerSettings;   // assign the printer

                    // readjust margins
                    System.Drawing.Printing.PageSettings ps = printerSettings.DefaultPageSettings;
                    // Margins are in hundredths of an inch.
                    ps.Margins = new System.Drawing.Printing.Margins(20, 20, 50, 0);    // left, right, top, bottom
                    pd.DefaultPageSettings = ps;

                    CNIPrinter print = new CNIPrinter(this, 0.9f);
                    pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(print.print_PrintPage2);
                    // Restores the hidden controls once the document has finished printing or
                    // previewing.
                    pd.EndPrint += new System.Drawing.Printing.PrintEventHandler(print_EndPrint);

                    // Print preview if set to do so
                    if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Preview))
                    {
                        PrintPreviewDialog pp = new PrintPreviewDialog();
                        pp.Document = pd;
                        pp.FormBorderStyle = FormBorderStyle.Fixed3D;
                        pp.ShowDialog();
                    }
                    else
                        pd.Print();
                }
                catch (System.Drawing.Printing.InvalidPrinterException )
                {
                    Utilities.showInvalidPrinterMessageBox();
                    dtpStart.Visible = checkShelfFrom.Visible = pictureBox1.Visible = true;
                    if (searchText.Text == "(all)")
                        searchText.Text = "";
                }
                catch (Exception)
                {
                    dtpStart.Visible = checkShelfFrom.Visible = pictureBox1.Visible = true;
                    if (searchText.Text == "(all)")
                        searchText.Text = "";
                }
            }
        }

        /// <summary>
        /// Clears the search box only if it still holds the "(all)" text put there for printing.
        /// </summary>
        private void print_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Reset everything back to normal after done printing
            pictureBox1.Visible = checkShelfFrom.Visible = dtpStart.Visible = true;
            if (searchText.Text == "(all)")
                searchText.Text = "";
        }

        /// <summary>
        /// Same filter rules as the employee handler, but it tests the action by the "All Types"
        /// text and the employee by index 0.
        /// </summary>
        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboType.Text == "All Types")
            {
                if (comboEmployees.SelectedIndex == 0)
                    invTransBindingSource.Filter = null;
                else
                    invTransBindingSource.Filter = "EmployeeID = " + ((Employee)comboEmployees.SelectedItem).empid;
            }
            else
            {
                if (comboEmployees.SelectedIndex == 0)
                    invTransBindingSource.Filter = "TransType = '" + comboType.Text + "'";
                else
                    invTransBindingSource.Filter = "EmployeeID = " + ((Employee)comboEmployees.SelectedItem).empid + " AND TransType = '" + comboType.Text + "'";
            }
        }

        /// <summary>
        /// Switches the item type: clears the search text, derives upcType from the selected enum
        /// name (All when nothing is selected), sets the column layout and search criteria for that
        /// type, then reloads. Upc is left as it is, so a previously found item still drives the
        /// query.
        /// </summary>
        private void comboUpcType_SelectedIndexChanged(object sender, EventArgs e)
        {
            searchText.Text = "";
            int type = comboUpcType.SelectedIndex;
            if (String.IsNullOrEmpty((string)comboUpcType.SelectedItem))
                upcType = InventoryItemType.All;
            else
                upcType = (InventoryItemType)Enum.Parse(typeof(InventoryItemType), (string)comboUpcType.SelectedItem);
            // Deselects the criterion before its items are replaced by the new type's list.
            comboSearchBox.SelectedIndex = -1;

            // Baseline layout that each branch below adjusts.
            dgvTrans.Columns["FramName"].Visible = true;
            dgvTrans.Columns["Manu"].Visible = true;
            dgvTrans.Columns["FrameCollection"].Visible = true;
            dgvTrans.Columns["Brand"].Visible = false;
            dgvTrans.Columns["Series"].Visible = false;

            if (comboUpcType.Text == InventoryItemType.Frame.ToString())
            {
                dgvTrans.Columns["Manu"].HeaderText = "Manufacturer";
                dgvTrans.Columns["FrameCollection"].HeaderText = "Collection";
                dgvTrans.Columns["FramName"].HeaderText = "Name";

                //Com Box
                comboSearchBox.Items.Clear();
                comboSearchBox.Items.AddRange(Enum.GetNames(typeof(ImportZenvedexUPCCD.InventoryFrameType)));
            }
            else if (comboUpcType.Text == InventoryItemType.Contact.ToString())
            {
                dgvTrans.Columns["Manu"].HeaderText = "Manufacturer";
                dgvTrans.Columns["Series"].HeaderText = "Series";
                dgvTrans.Columns["FramName"].HeaderText = "Name";
                

                dgvTrans.Columns["Series"].Visible = true;
                dgvTrans.Columns["FrameCollection"].Visible = false;

                comboSearchBox.Items.Clear();
                comboSearchBox.Items.AddRange(Enum.GetNames(typeof(ImportZenvedexUPCCD.InventoryContactType)));
            }
            else if (comboUpcType.Text == InventoryItemType.Misc.ToString())
            {
                dgvTrans.Columns["Brand"].HeaderText = "Brand";
                dgvTrans.Columns["FramName"].HeaderText = "Name";

                dgvTrans.Columns["FrameCollection"].Visible = false;
                dgvTrans.Columns["Manu"].Visible = false;
                dgvTrans.Columns["Brand"].Visible = true;

                comboSearchBox.Items.Clear();
                comboSearchBox.Items.AddRange(Enum.GetNames(typeof(ImportZenvedexUPCCD.InventoryMiscType)));
            }
            else // Reset the columns
            {
                // Types other than Frame, Contact and Misc hide all three descriptive columns.
                dgvTrans.Columns["Manu"].Visible = false;
                dgvTrans.Columns["FramName"].Visible = false;
                dgvTrans.Columns["FrameCollection"].Visible = false;

                comboSearchBox.Items.Clear();
                comboSearchBox.Items.AddRange(Enum.GetNames(typeof(InventoryAllType)));
            }
            // Reloads with the new upcType; btnReload_Click skips this if the worker is busy.
            btnReload_Click(null, null);
        }

        /// <summary>
        /// Hides all five descriptive columns and shows back only the one named by the chosen
        /// criterion; any other criterion leaves all five hidden.
        /// </summary>
        private void comboSearchBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            dgvTrans.Columns["Manu"].Visible = false;
            dgvTrans.Columns["FramName"].Visible = false;
            dgvTrans.Columns["FrameCollection"].Visible = false;
            dgvTrans.Columns["Series"].Visible = false;
            dgvTrans.Columns["Brand"].Visible = false;

            if (comboSearchBox.Text.Equals("Manufacturer"))
            {
                dgvTrans.Columns["Manu"].Visible = true;
            }
            else if (comboSearchBox.Text.Equals("Collection"))
            {
                dgvTrans.Columns["FrameCollection"].Visible = true;
            }
            else if (comboSearchBox.Text.Equals("Brand"))
            {
                dgvTrans.Columns["Brand"].Visible = true;
            }
            else if (comboSearchBox.Text.Equals("Series"))
            {
                dgvTrans.Columns["Series"].Visible = true;
            }
            else if (comboSearchBox.Text.Equals("Name"))
            {
                dgvTrans.Columns["FramName"].Visible = true;
            }
        }

        /// <summary>
        /// Reloads at once; unchecked, the reload sends null for both start and end, even though
        /// the end picker stays enabled.
        /// </summary>
        private void checkShelfFrom_CheckedChanged(object sender, EventArgs e)
        {
            dtpStart.Enabled = checkShelfFrom.Checked;
            btnReload_Click(null, null);
        }
        #endregion

        private void btnReload_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // Don't reload while the search text has no matching UPC
            if (Upc == null && searchText.Text != "")
            {
                this.Cursor = Cursors.Arrow;
                return;
            }
            // A request made while the worker runs, or before Load created it, is dropped, not
            // queued.
            if (bw != null && !bw.IsBusy)
            {
                dgvTrans.Visible = false;
                progressBar1.Value = 0;
                label6.Visible = true;
                progressBar1.Visible = true;
                if (!checkShelfFrom.Checked)
                {
                    startDate = null;
                    endDate = null;
                }
                else
                {
                    startDate = dtpStart.Value;
                    endDate = dtpEnd.Value;
                }
                bw.RunWorkerAsync();
            }
            this.Cursor = Cursors.Arrow;
        }

        public DataGridView getDGVforPrint()
        {
            return dgvTrans;
        }

        /// <summary>
        /// Linear search of the loaded employees; returns null when the id is not present.
        /// </summary>
        private Employee getEmployee(int empid)
        {
            for (int i = 0; i < employees.Length; i++)
            {
                if (employees[i].empid == empid)
                    return employees[i];
            }
            return null;
        }

        /// <summary>
        /// Runs when the search box loses focus or Enter is pressed. With the UPC criterion it
        /// looks up the typed number and reloads for that item; with any other criterion except All
        /// or none it filters the current rows with a LIKE on that column.
        /// </summary>
        private void textUPC_Leave(object sender, EventArgs e)
        {
            if (comboSearchBox.Text.Equals("UPC"))
            {
                // While a load is running, the typed UPC is ignored.
                if (!bw.IsBusy)
                {
                    if (searchText.Text != "")
                    {
                        long tester = 0;
                        try
                        {
                            // Non-numeric text, or a number outside the long range, ends here with
                            // a message and focus back in the box.
                            tester = long.Parse(searchText.Text);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Invalid UPC Number.");
                            searchText.Focus();
                            return;
                        }

                        InventoryClass tempUpc = null;
                        if (upcType == InventoryItemType.Frame)
                            tempUpc = admin.getFrame(tester.ToString(), true);
                        else
                            tempUpc = admin.getInventoryClass(tester);
                        // A reload starts only for an item that was found and differs from the
                        // current Upc; retyping the current item's UPC also goes to the else
                        // branch and sets Upc to null.
                        if (tempUpc != null && (Upc == null || tempUpc.UpcNum != Upc.UpcNum))
                        {
                            Upc = tempUpc;
                            // Runs the worker directly, so startDate and endDate keep the values
                            // from the last reload instead of being read from the pickers.
                            bw.RunWorkerAsync();
                        }
                        else
                        {
                            MessageBox.Show("UPC not found in database.  Please try again.", "UPC Not Found");
                            searchText.Focus();
                            Upc = null;
                        }
                    }
                    else
                    {
                        // Empty text drops the item so the query covers every item of upcType.
                        Upc = null;
                        bw.RunWorkerAsync();
                    }
                }
            }
            else if(!comboSearchBox.Text.Equals("All") && !comboSearchBox.Text.Equals(""))
            {
                // Single quotes are doubled for the filter expression, so ab'c becomes
                // "Manufacturer like '%ab''c%'"; the criterion text must equal a DataTable column
                // name. Exceptions from a bad expression are caught and ignored.
                string txt = searchText.Text.Replace("'", "''");
                try
                {
                    invTransBindingSource.Filter = comboSearchBox.Text + " like '%" + txt + "%'";
                }
                catch (System.Exception)
                { }
            }
        }

        private void textUPC_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same search as leaving the box.
            if (e.KeyCode == Keys.Return)
                textUPC_Leave(null, null);
        }

        /// <summary>
        /// Callback from the item search dialogs: a control on a findFrame passes the dialog's text
        /// box, while an InventoryClass passes its UPC number. Either way the lookup in
        /// textUPC_Leave runs only when the chosen criterion is UPC.
        /// </summary>
        private void loadUPC(object sender, EventArgs e)
        {
            if (sender is Control && ((Control)sender).Parent is findFrame)
            {
                findFrame fm_find = (findFrame)((Control)sender).Parent;
                // The dialog's buttons are disabled before the lookup, which may show message
                // boxes, and the dialog is closed afterwards.
                fm_find.button1.Enabled = false;
                fm_find.button2.Enabled = false;
                fm_find.Refresh();
                searchText.Text = fm_find.textBox1.Text;
                textUPC_Leave(null, null);
                fm_find.Close();
            }
            else if (sender is InventoryClass)
            {
                InventoryClass itemClass = (InventoryClass)sender;
                searchText.Text = itemClass.UpcNum.ToString();
                textUPC_Leave(null, null);
            }
        }

        /// <summary>
        /// Picks the item search window by UPC type; each one receives loadUPC as its callback.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Search based on what kind of UPC we're searching for
            if (comboUpcType.Text == InventoryItemType.Frame.ToString())
            {
                // Frames
                findFrame fm_find = new findFrame(admin, new EventHandler(loadUPC));
            }
            else if (comboUpcType.Text == InventoryItemType.Contact.ToString())
            {
                // Contacts
                patPage_searchCont f1 = new patPage_searchCont(admin, new searchEventHandler(loadUPC));
                f1.ShowDialog();
            }
            else
            {
                invPage_searchMisc fm = new invPage_searchMisc(admin, new EventHandler(loadUPC));
                fm.ShowDialog();
            }
        }
       
        private void button1_Click(object sender, EventArgs e)
        {
            // Saves the grid's contents to a file named with the "InvTrans" prefix.
            Utilities.printToFile(dgvTrans, "InvTrans");
        }

        /// <summary>
        /// Each date change reloads; while the date check box is cleared the reload still runs,
        /// with null dates.
        /// </summary>
        private void dtpStart_ValueChanged(object sender, EventArgs e)
        {
            btnReload_Click(null, null);
        }

        private void dtpEnd_ValueChanged(object sender, EventArgs e)
        {
            btnReload_Click(null, null);
        }
    }
}
