/*
 * Builds a diagnosis report window that counts the diagnosis codes on invoices in a date range,
 * optionally filtered by one employee, an employee group and a location. The constructor fills the
 * filter boxes, shows the form and calls reload, which fetches the invoices and folds their codes
 * into a DiagCollection that merges entries with equal code and description and counts them.
 * Double-clicking a code narrows the shared gotInvoices list in place to invoices carrying that
 * code and swaps in a patient table. Back calls reload again to refetch the list. Rendering either
 * table records a view audit entry when any row has a positive account id, and printing or
 * exporting reuses the audit wrapper of whichever table is visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3 {
    public class repPage_diag : Form {
        private normeto.libs.NORMETOAdmin admin;
        /// <summary>
        /// Nullable range bounds; they are passed unchanged to getInvs and shown in labelDate.
        /// </summary>
        private DateTime? sday;
        private DateTime? eday;
        private DiagCollection diags;
        private Employee[] docs;
        private NORMETOGroupItem[] empGroups;
        /// <summary>
        /// Holds every invoice in the range, unfiltered, after obtainDiags. The drill-down removes
        /// entries from it, so it must be refetched before the code table is used again.
        /// </summary>
        private List<Invoice> gotInvoices;
        private AuditLog_RecordAction.AddWrapper alAddWrapGotInvoices;
        /// <summary>
        /// Null until a table is built with at least one positive account id; print and export pass
        /// whichever of these matches the visible table.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapPatTableListView;
        private AuditLog_RecordAction.AddWrapper alAddWrapMainTableListView;
        private Label label1;
        private Label labelDate;
        private NORMETOListView mainTable;
        private ComboBox comboBoxEmp;
        private Label label2;
        private NORMETOListView patTable;
        private Button closeBtn;
        private Button printBtn;
        private Button printToFileBtn;
        private Label label3;
        private ComboBox comboBoxLoc;
        private Button btnRefresh;
        private IContainer components = null;

        public repPage_diag(NORMETOAdmin _admin, DateTime? _sday, DateTime? _eday) {
            admin = _admin;
            sday = _sday;
            eday = _eday;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            labelDate.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);
            docs = admin.getAllEmps(true, false);
            empGroups = EmployeeGroup.getAllGroups(true, true).ToArray();
            // The box holds only the current employee when security access is 1, they lack
            // view-any-employees rights and they are a doctor. Otherwise it lists all employees,
            // then all groups.
            if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() || !admin.currentEmp.doctor) {
                foreach (Employee e in docs) {
                    comboBoxEmp.Items.Add(e);
                }
                foreach (NORMETOGroupItem eg in empGroups) {
                    comboBoxEmp.Items.Add(eg);
                }
            } else {
                comboBoxEmp.Items.Add(admin.currentEmp);
            }
            // "All Employees" sits at index 0 only when docs is non-empty. The filters treat index
            // 0 as no employee filter.
            if (docs.Length > 0) {
                comboBoxEmp.Items.Insert(0, "All Employees");
            }
            if (comboBoxEmp.Items.Count > 0) {
                comboBoxEmp.SelectedIndex = 0;
            }
            // The location box only appears for multi-location setups. Index 0 of it is treated as
            // all locations wherever it is read.
            if (admin.multiLocation) {
                comboBoxLoc.Visible = true;
                label3.Visible = true;
                admin.setLocs(comboBoxLoc, true, true);
            } else {
                comboBoxLoc.Visible = false;
                label3.Visible = false;
            }
            // The employee handler is attached only after the first reload, so setting
            // SelectedIndex above does not trigger an extra load.
            Show();
            reload();
            comboBoxEmp.SelectedIndexChanged += new EventHandler(redraw);
        }

        private void redraw(object sender, EventArgs e) {
            reload();
        }

        private void reload() {
            obtainDiags();
            createTable();
        }

        /// <summary>
        /// Employee and location filters apply here only to the counted codes; gotInvoices itself
        /// keeps every fetched invoice.
        /// </summary>
        private void obtainDiags() {
            gotInvoices = new List<Invoice>(admin.getInvs(sday, eday, out alAddWrapGotInvoices));
            diags = new DiagCollection();
            foreach (Invoice i in gotInvoices) {
                // A positive index means a specific employee or group is chosen; isEmpIdSelected
                // then decides.
                if ((comboBoxEmp.Items.Count > 0 && comboBoxEmp.SelectedIndex > 0) && !isEmpIdSelected(i.empid)) {
                    continue;
                }
                if ((admin.multiLocation && comboBoxLoc.SelectedIndex > 0) && i.locid != ((NORMETOLocation)(comboBoxLoc.SelectedItem)).locid) {
                    continue;
                }
                // addRange stamps this invoice's account id on each of its codes before counting
                // them.
                diags.addRange(i.Diags, i.acctid);
            }
        }

        /// <summary>
        /// ListView.Clear drops the columns as well as the rows, so they are re-added on every
        /// rebuild.
        /// </summary>
        private void createTable() {
            alAddWrapMainTableListView = null;
            mainTable.Clear();
            mainTable.Columns.Add("Code", 100);
            mainTable.Columns.Add("Description", 500);
            mainTable.Columns.Add("Quantity", 100);
            List<int> acctidList = null;
            for (int i = 0; i < diags.Count; i++) {
                // Only the first occurrence of each distinct code is kept in diagList, so only
                // that occurrence's account id reaches the audit list.
                if (diags.diagList[i].acctid > 0) {
                    ValneVo.Add(ref acctidList, diags.diagList[i].acctid);
                }
                mainTable.Items.Add(new ListViewItem(createRow(i)));
            }
            if (ValneVo.NotNullOrEmpty(acctidList)) {
                AuditLog_RecordAction dataAccessed = new AuditLog_RecordAction(0, acctidList, false, null, null, "invoice", 0, null, NORMETOAdmin.DataType.Invoice, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View);
                dataAccessed.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.DiagnosisCodes };
                dataAccessed.description = "Diag Codes from Invoices";
                alAddWrapMainTableListView = new AuditLog_RecordAction.AddWrapper(dataAccessed);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapMainTableListView, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
        }

        /// <summary>
        /// Row layout is code, description (empty when null) and count; a code seen on three
        /// invoices shows 3.
        /// </summary>
        private String[] createRow(Int32 index) {
            var row = new String[3];
            row[0] = diags.getDiagCode(index).code;
            row[1] = (diags.getDiagCode(index).diag == null) ? "" : diags.getDiagCode(index).diag;
            row[2] = diags.getNumberOf(index).ToString();
            return row;
        }

        private String[] createPatRow(Int32 index) {
            var row = new String[2];
            row[0] = NORMETOAdmin.displayDate(gotInvoices[index].date);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            row[1] = admin.getPatientName(gotInvoices[index].acctid, out alAddWrap);
            return row;
        }

        /// <summary>
        /// Rows follow gotInvoices order, so a row's index equals its invoice's index, which
        /// patTable_DoubleClick relies on.
        /// </summary>
        private void showPatTable() {
            alAddWrapPatTableListView = null;
            patTable.Clear();
            patTable.Columns.Add("Date", 150);
            patTable.Columns.Add("Patient Name", 500);
            List<int> acctidList = null;
            for (int i = 0; i < gotInvoices.Count; i++) {
                if (gotInvoices[i].acctid > 0) {
                    ValneVo.Add(ref acctidList, gotInvoices[i].acctid);
                }
                patTable.Items.Add(new ListViewItem(createPatRow(i)));
            }
            if (ValneVo.NotNullOrEmpty(acctidList)) {
                AuditLog_RecordAction dataAccessed = new AuditLog_RecordAction(0, acctidList, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View);
                dataAccessed.dataTypeList = new List<NORMETOAdmin.DataType> { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Invoice };
                dataAccessed.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics };
                dataAccessed.description = "Patient name and Invoice date";
                alAddWrapPatTableListView = new AuditLog_RecordAction.AddWrapper(dataAccessed);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPatTableListView, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
        }

        private void mainTable_DoubleClick(object sender, EventArgs e) {
            if ((mainTable.SelectedItems != null) && (mainTable.SelectedItems[0] != null)) {
                Int32 ind = mainTable.SelectedItems[0].Index;
                String code = mainTable.Items[ind].SubItems[0].Text;
                String diag = mainTable.Items[ind].SubItems[1].Text;
                // The table may have been re-sorted by column, so its row index cannot be trusted.
                // The entry is found instead by rebuilding "code: description" and matching it
                // against each DiagCode's ToString(). If ToString yields another form, ind is -1
                // and nothing happens.
                ind = diags.indexOfFromString(code + ": " + diag);

                if (ind > -1) {
                    DiagCode theDiag = diags.getDiagCode(ind);
                    for (int i = 0; i < gotInvoices.Count; i++) {
                        if (!isDiagInInvoices(theDiag, gotInvoices[i])) {
                            // Stepping i back after RemoveAt makes the loop re-examine the item
                            // that slid into this slot.
                            gotInvoices.RemoveAt(i);
                            i--;
                            continue;
                        }
                        // With employee at index 0, only location is checked; with location at
                        // index 0, only employee; otherwise both. In a single-location setup the
                        // location box may have SelectedIndex -1. That reaches the last branch,
                        // where the multiLocation guard leaves only the employee check.
                        if (comboBoxEmp.SelectedIndex != 0 || comboBoxLoc.SelectedIndex != 0) {
                            if (comboBoxEmp.SelectedIndex == 0) {
                                if (admin.multiLocation) {
                                    if (((NORMETOLocation)comboBoxLoc.SelectedItem).locid != gotInvoices[i].locid) {
                                        gotInvoices.RemoveAt(i);
                                        i--;
                                        continue;
                                    }
                                }
                            } else if (comboBoxLoc.SelectedIndex == 0) {
                                if (!isEmpIdSelected(gotInvoices[i].empid)) {
                                    gotInvoices.RemoveAt(i);
                                    i--;
                                    continue;
                                }
                            } else {
                                if ((admin.multiLocation && ((NORMETOLocation)comboBoxLoc.SelectedItem).locid != gotInvoices[i].locid) || !isEmpIdSelected(gotInvoices[i].empid)) {
                                    gotInvoices.RemoveAt(i);
                                    i--;
                                    continue;
                                }
                            }
                        }
                    }
                    // Filters are disabled while the patient list is shown because gotInvoices has
                    // already been narrowed to match them.
                    mainTable.Visible = false;
                    comboBoxEmp.Enabled = false;
                    comboBoxLoc.Enabled = false;
                    patTable.Visible = true;
                    closeBtn.Visible = true;
                    this.label3.Visible = true;
                    showPatTable();
                }
            }
        }

        /// <summary>
        /// Matches by ToString(), the same form used to locate the clicked entry.
        /// </summary>
        private Boolean isDiagInInvoices(DiagCode diag, Invoice invoi) {
            foreach (DiagCode d in invoi.Diags) {
                if (diag.ToString().Equals(d.ToString())) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// reload refetches gotInvoices, undoing the narrowing done by the drill-down.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e) {
            if (patTable.Visible) {
                mainTable.Visible = true;
                comboBoxEmp.Enabled = true;
                comboBoxLoc.Enabled = true;
                label2.Visible = true;
                patTable.Visible = false;
                closeBtn.Visible = false;
                this.label3.Visible = true;
                reload();
            }
        }

        /// <summary>
        /// Opens the patient screen for the clicked invoice's account, using the account id for
        /// both arguments. Any exception, such as an empty selection, ends the handler silently.
        /// </summary>
        private void patTable_DoubleClick(object sender, EventArgs e) {
            try {
                Int32 ind = patTable.SelectedItems[0].Index;
                if ((ind > -1) && (ind < gotInvoices.Count)) {
                    int acctid = gotInvoices[ind].acctid;
                    int pullforwardFrom = gotInvoices[ind].acctid;
                    admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, acctid, pullforwardFrom, null));
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// The header controls plus whichever table is visible are handed to the printer helper.
        /// The audit entry is written only once printer settings exist, just before previewing or
        /// printing.
        /// </summary>
        private void printBtn_Click(object sender, EventArgs e) {
            try {
                this.AutoScrollPosition = new Point(0, 0);
                Callaren.CNIPrinter prtClass;
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                PrintPreviewDialog pdlg = new PrintPreviewDialog();
                prtClass = new Callaren.CNIPrinter(null, 1.0f);
                prtClass.ct.Add(label1);
                prtClass.ct.Add(labelDate);
                prtClass.ct.Add(comboBoxEmp);
                prtClass.ct.Add(label2);
                prtClass.ct.Add(label3);
                prtClass.ct.Add(comboBoxLoc);
                AuditLog_RecordAction.AddWrapper al_addWrap = null;
                if (mainTable.Visible) {
                    al_addWrap = alAddWrapMainTableListView;
                    prtClass.ct.Add(mainTable);
                } else if (patTable.Visible) {
                    al_addWrap = alAddWrapPatTableListView;
                    prtClass.ct.Add(patTable);
                }
                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(prtClass.print_PrintPage);
                pdlg.Document = pd;
                pdlg.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                pdlg.SetBounds(20, 20, this.Width, this.Height);
                System.Drawing.Printing.PrinterSettings settings = admin.getPrinterSettings();
                if (settings != null) {
                    AuditLog_RecordAction.convertAndAdd2(al_addWrap, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                    pd.PrinterSettings = settings;
                    pd.DefaultPageSettings = settings.DefaultPageSettings;
                    // An admin preference decides between a preview dialog and printing directly.
                    if (admin.getPrintPreview()) {
                        pdlg.ShowDialog();
                    } else {
                        pd.Print();
                    }
                }
            } catch (System.Drawing.Printing.InvalidPrinterException) {
                Utilities.showInvalidPrinterMessageBox();
            } catch (Exception err) {
                MessageBox.Show("Cannot Print\n" + err.ToString(), "Print Error");
            }
        }

        /// <summary>
        /// Exports only the visible table, with a different base name for each table and its
        /// matching audit wrapper.
        /// </summary>
        private void printToFileBtn_Click(object sender, EventArgs e) {
            if (mainTable.Visible) {
                Utilities2.printToFile(mainTable, "diag", null, alAddWrapMainTableListView);
            } else if (patTable.Visible) {
                Utilities2.printToFile(patTable, "diagPat", null, alAddWrapPatTableListView);
            }
        }

        private void comboBoxLoc_SelectedIndexChanged(object sender, EventArgs e) {
            reload();
        }

        /// <summary>
        /// The "All Employees" string is neither an Employee nor a group, so it matches no id.
        /// Callers therefore test SelectedIndex first.
        /// </summary>
        private Boolean isEmpIdSelected(Int32 id) {
            return (comboBoxEmp.SelectedItem is Employee && id == ((Employee)comboBoxEmp.SelectedItem).empid) || (comboBoxEmp.SelectedItem is NORMETOGroupItem && ((NORMETOGroupItem)comboBoxEmp.SelectedItem).ids.Contains(id));
        }

        /// <summary>
        /// The new form shows itself from its constructor with the same admin and dates, so closing
        /// this one leaves only the fresh copy.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {
            repPage_diag rd = new repPage_diag(admin, sday, eday);
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both tables share one position and size; only one is visible at a time, with patTable
        /// and the Back button hidden at start.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_diag));
            this.label1 = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.mainTable = new normeto.libs.NORMETOListView();
            this.comboBoxEmp = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.patTable = new normeto.libs.NORMETOListView();
            this.closeBtn = new System.Windows.Forms.Button();
            this.printBtn = new System.Windows.Forms.Button();
            this.printToFileBtn = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxLoc = new System.Windows.Forms.ComboBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(259, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(248, 32);
            this.label1.TabIndex = 70;
            this.label1.Text = "Diagnosis Report";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelDate
            // 
            this.labelDate.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDate.Location = new System.Drawing.Point(217, 44);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(332, 23);
            this.labelDate.TabIndex = 74;
            this.labelDate.Text = "Dates:";
            this.labelDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // mainTable
            // 
            this.mainTable.AllowColumnReorder = true;
            this.mainTable.AllowSortByColumn = true;
            this.mainTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTable.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainTable.FullRowSelect = true;
            this.mainTable.GridLines = true;
            this.mainTable.Location = new System.Drawing.Point(12, 74);
            this.mainTable.Name = "mainTable";
            this.mainTable.Size = new System.Drawing.Size(743, 350);
            this.mainTable.TabIndex = 75;
            this.mainTable.UseCompatibleStateImageBehavior = false;
            this.mainTable.View = System.Windows.Forms.View.Details;
            this.mainTable.DoubleClick += new System.EventHandler(this.mainTable_DoubleClick);
            // 
            // comboBoxEmp
            // 
            this.comboBoxEmp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmp.DropDownWidth = 191;
            this.comboBoxEmp.FormattingEnabled = true;
            this.comboBoxEmp.Location = new System.Drawing.Point(93, 12);
            this.comboBoxEmp.Name = "comboBoxEmp";
            this.comboBoxEmp.Size = new System.Drawing.Size(160, 24);
            this.comboBoxEmp.TabIndex = 76;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(9, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 18);
            this.label2.TabIndex = 77;
            this.label2.Text = "Employee";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // patTable
            // 
            this.patTable.AllowColumnReorder = true;
            this.patTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.patTable.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.patTable.FullRowSelect = true;
            this.patTable.GridLines = true;
            this.patTable.Location = new System.Drawing.Point(12, 74);
            this.patTable.Name = "patTable";
            this.patTable.Size = new System.Drawing.Size(743, 350);
            this.patTable.TabIndex = 78;
            this.patTable.UseCompatibleStateImageBehavior = false;
            this.patTable.View = System.Windows.Forms.View.Details;
            this.patTable.Visible = false;
            this.patTable.DoubleClick += new System.EventHandler(this.patTable_DoubleClick);
            // 
            // closeBtn
            // 
            this.closeBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.closeBtn.Location = new System.Drawing.Point(13, 38);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(74, 32);
            this.closeBtn.TabIndex = 79;
            this.closeBtn.Text = "Back";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Visible = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // printBtn
            // 
            this.printBtn.BackColor = System.Drawing.Color.Navy;
            this.printBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printBtn.ForeColor = System.Drawing.Color.White;
            this.printBtn.Location = new System.Drawing.Point(663, 7);
            this.printBtn.Name = "printBtn";
            this.printBtn.Size = new System.Drawing.Size(92, 22);
            this.printBtn.TabIndex = 80;
            this.printBtn.Text = "Print";
            this.printBtn.UseVisualStyleBackColor = false;
            this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
            // 
            // printToFileBtn
            // 
            this.printToFileBtn.BackColor = System.Drawing.Color.Navy;
            this.printToFileBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printToFileBtn.ForeColor = System.Drawing.Color.White;
            this.printToFileBtn.Location = new System.Drawing.Point(663, 27);
            this.printToFileBtn.Name = "printToFileBtn";
            this.printToFileBtn.Size = new System.Drawing.Size(92, 22);
            this.printToFileBtn.TabIndex = 90;
            this.printToFileBtn.Text = "Print to File";
            this.printToFileBtn.UseVisualStyleBackColor = false;
            this.printToFileBtn.Click += new System.EventHandler(this.printToFileBtn_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(19, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 18);
            this.label3.TabIndex = 91;
            this.label3.Text = "Location";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxLoc
            // 
            this.comboBoxLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLoc.DropDownWidth = 191;
            this.comboBoxLoc.FormattingEnabled = true;
            this.comboBoxLoc.Location = new System.Drawing.Point(93, 43);
            this.comboBoxLoc.Name = "comboBoxLoc";
            this.comboBoxLoc.Size = new System.Drawing.Size(146, 24);
            this.comboBoxLoc.TabIndex = 92;
            this.comboBoxLoc.SelectedIndexChanged += new System.EventHandler(this.comboBoxLoc_SelectedIndexChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(692, 49);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(63, 24);
            this.btnRefresh.TabIndex = 512;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_diag
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(767, 436);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.comboBoxLoc);
            this.Controls.Add(this.printToFileBtn);
            this.Controls.Add(this.printBtn);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.patTable);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxEmp);
            this.Controls.Add(this.mainTable);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "repPage_diag";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Diagnosis Report";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// diagList and numberOfList are parallel: entry i's count is numberOfList[i]. Count tracks the
    /// number of distinct entries and totalNumber the number of codes added.
    /// </summary>
    public class DiagCollection {
        public List<normeto.libs.DiagCode> diagList;
        public List<Int32> numberOfList;
        public Int32 Count;
        public Int32 totalNumber;

        public DiagCollection() {
            diagList = new List<normeto.libs.DiagCode>();
            numberOfList = new List<Int32>();
            Count = 0;
            totalNumber = 0;
        }

        /// <summary>
        /// Null codes are ignored. Equality is the same code and description strings; adding A, B,
        /// A gives diagList [A, B], counts [2, 1], Count 2, totalNumber 3. The first instance is
        /// kept, so later duplicates contribute only to the count.
        /// </summary>
        public void add(normeto.libs.DiagCode code) {
            if (code != null) {
                Int32 gotIndex = -1;
                for (Int32 i = 0; i < diagList.Count && gotIndex == -1; i++) {
                    if ((diagList[i].code == code.code) && (diagList[i].diag == code.diag)) {
                        gotIndex = i;
                    }
                }
                if (gotIndex == -1) {
                    diagList.Add(code);
                    numberOfList.Add(1);
                    Count++;
                    totalNumber++;
                } else {
                    numberOfList[gotIndex] += 1;
                    totalNumber++;
                }
            }
        }

        /// <summary>
        /// Writes the account id onto the caller's DiagCode objects themselves before counting each
        /// one.
        /// </summary>
        public void addRange(List<DiagCode> codes, Int32 acctid) {
            foreach (DiagCode d in codes) {
                d.acctid = acctid;
                add(d);
            }
        }

        public normeto.libs.DiagCode getDiagCode(Int32 index) {
            return diagList[index];
        }

        public Int32 getNumberOf(Int32 index) {
            return numberOfList[index];
        }

        /// <summary>
        /// Looks up with the list's default equality for DiagCode and returns -1 when the code is
        /// absent.
        /// </summary>
        public Int32 getNumberOf(normeto.libs.DiagCode diag) {
            Int32 ind = diagList.IndexOf(diag);
            if (ind == -1) {
                return -1;
            } else {
                return numberOfList[ind];
            }
        }

        /// <summary>
        /// Returns the first entry whose ToString() equals the given text, or -1 when none does.
        /// </summary>
        public Int32 indexOfFromString(String gimme) {
            Int32 ret = -1;
            for (Int32 i = 0; i < diagList.Count && ret == -1; i++) {
                if (diagList[i].ToString().Equals(gimme)) {
                    ret = i;
                }
            }
            return ret;
        }
    }
}
