/*
 * Contact lens order window for one patient account. It lists the account's saved orders and shows
 * one at a time, and the user can create, reorder, edit, re-status, delete or print an order, or
 * pass it to a supplier catalog. getXML writes an order under single-letter keys plus a nested CL
 * block that holds one section per lens tab ("CL0", "CL1", ...), and displayOrder reads the same
 * keys back. editCLxml is the shared working copy of that block: reDrawCL, saveEditCLRX,
 * setCLProduct and handleCLCatalogChange read or rewrite the section for currentCLtab, and
 * displayCL rebuilds the gbCLrx fields from it. The mode buttons (button1, button3, button4,
 * button11) branch on their own captions, so changing a caption also changes the state. Patient,
 * order, balance, log and Rx reads and prints are recorded through the AddWrapper audit fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using normeto.opti.utilities;
using Callaren;
using normeto.libs;
using AddWrapper = normeto.libs.AuditLog_RecordAction.AddWrapper;

namespace Insight3 {
    public partial class printCLorder : Form {
        /// <summary>
        /// Patient account the form works on. It is also passed as the first ContactOrder
        /// constructor argument when saving, and a value of 1 or less stops the billing page and
        /// routing slip buttons.
        /// </summary>
        private int acctid;
        /// <summary>
        /// Set once balances are in textBox19 and textBox20, so ticking checkBox3 again does not
        /// fetch them a second time.
        /// </summary>
        public bool balances;
        private Button btnSearchInven;
        public Button button1;
        private Button button15;
        private Button button17;
        private Button button2;
        private Button button3;
        private Button button4;
        private Button button5;
        private Button button6;
        private Button button7;
        private Button button8;
        private Button button9;
        private CheckBox checkBox1;
        private CheckBox checkBox3;
        private RadioButton clrxBi;
        private RadioButton clrxMulti;
        private RadioButton clrxMultiToric;
        private RadioButton clrxSph;
        private RadioButton clrxToric;
        private ComboBox cmbLocation;
        private ComboBox cmbTo;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ComboBox comboBox2;
        private ComboBox comboBox3;
        private ComboBox comboBox4;
        private ComboBox comboBox5;
        private ComboBox comboBox6;
        private System.ComponentModel.Container components = (System.ComponentModel.Container)null;
        /// <summary>
        /// Lens tab whose section of editCLxml is drawn in gbCLrx now. reDrawCL changes it only
        /// after the previous tab's edits are saved.
        /// </summary>
        public int currentCLtab;
        private DateTimePicker dateTimePicker1;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker3;
        /// <summary>
        /// Order defaults from readCLOrderDefaults, loaded once by getDefs. Each row is a list, and
        /// a leading '*' on an entry marks a default or an enabled option.
        /// </summary>
        public string[][] defs;
        public bool displayLatestPatientInfo;
        /// <summary>
        /// Working copy of the nested CL block. Its 'CL'+tab sections are rewritten in place as the
        /// user draws, edits and searches, and getXML embeds the whole string under key 'CL'.
        /// </summary>
        public string editCLxml;
        /// <summary>
        /// True while a create, reorder or edit is unsaved. this_FormClosing asks for confirmation
        /// while it is set, and checkForAutoFill runs only then.
        /// </summary>
        public bool editing = false;
        public Employee[] emps;
        private GroupBox gbCLrx;
        private Panel gbUseCLRX;
        private GroupBox groupBox1;
        /// <summary>
        /// Constructor value used two ways: as the lens tab to open for a new order (applied only
        /// when below 3), and as the order key to select among the existing orders.
        /// </summary>
        public int index;
        private Label label1;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label2;
        private Label label34;
        private Label label4;
        private Label label51;
        private Label label52;
        private Label label56;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        /// <summary>
        /// Category and design indexes last drawn. setCLRadioButton1/2 store them here, tab
        /// switches and new orders reset them to -1, and saveEditCLRX and saveCL receive them.
        /// </summary>
        public int lastclindex1;
        public int lastclindex2;
        private Label lblPatient;
        private Label lblTo;
        private NORMETOListView listView1;
        private NORMETOAdmin admin;
        /// <summary>
        /// CL block supplied by the caller. newOrder copies it into editCLxml, and its
        /// 'qntod'/'qntos' keys seed the OD and OS quantities.
        /// </summary>
        public string neweditCLxml;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        public Patient pat;
        private CheckBox printInvoiceHeader;
        /// <summary>
        /// Holds -1 until defaults are read. It is 1 when defs[3][1] is starred, which keeps the
        /// status label and combo on printouts; 0 hides them.
        /// </summary>
        public int printStatus = -1;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private ComboBox status;
        private TabPage tabPage14;
        private TabPage tabPage22;
        private TabPage tabPage23;
        private TabControl tcCL;
        private TextBox textBox1;
        private TextBox textBox10;
        private TextBox textBox19;
        private TextBox textBox20;
        private TextBox textBox3;
        private TextBox textBox5;
        private TextBox textBox6;
        private TextBox textBox7;
        private TextBox textBox9;
        private TextBox patTB;
        private TextBox txtTo;
        private RadioButton useABBConcise;
        private RadioButton useCrystalRX;
        /// <summary>
        /// Vendor ids read from each vendor entry's 'b' key, in the order the entries were read.
        /// comboBox1_SelectedIndexChanged looks one up by cmbTo.SelectedIndex.
        /// </summary>
        public int[] venids;
        private RadioButton useWis;
        private ComboBox empCMB;
        private Label label3;
        private ComboBox optiCMB;
        private Label label5;
        /// <summary>
        /// Raw vendor XML entries. A null value is what makes newOrder, button3_Click,
        /// button11_Click and displayOrder load them.
        /// </summary>
        public string[] vens;
        private CheckBox chkDispAppt;
        private CheckBox chkProgAppt;
        private RadioButton shipNone;
        private RadioButton shipOffice;
        private RadioButton shipPat;
        private RadioButton shipBill;
        private Panel panel4;
        private Panel panel5;
        private CheckBox chkNoAppt;
        private RadioButton useOGP;
        private Button button10;
        private Button button11;
        private Label label17;
        private RadioButton useEdr;
        private RadioButton useDiv;
        private CheckBox chkReOrder;
        private RadioButton clrxGasPerm;
        private Button button23;
        private RadioButton radioButton4;
        private int empid;
        private RadioButton clrxScleral;
        private CLOrderPanel clOrderPanel1;
        private Button button21;
        private RadioButton useCLX;
        private DateTime? medrecdate;
        /// <summary>
        /// Audit wrappers kept from the latest patient, order, balance and log reads, so
        /// button2_Click can record the same data again as printed.
        /// </summary>
        private AddWrapper alAddWrapPat;
        private AddWrapper alAddWrapContOrder;
        private AddWrapper alAddWrapPatBalance;
        private AddWrapper alAddWrapPatInsBalance;
        private AddWrapper alAddWrapContLog;
        private Button ImportCLRX1;
        private Button button12;
        private NORMETOListView listView7;
        private ColumnHeader columnHeader36;
        private ColumnHeader columnHeader51;
        private ColumnHeader columnHeader52;
        private ColumnHeader columnHeader37;
        private ColumnHeader columnHeader65;
        private ColumnHeader columnHeader66;
        /// <summary>
        /// Audit wrapper for Rx data. saveEditCLRX and the Rx history load replace it, and
        /// button2_Click records it as printed.
        /// </summary>
        private AddWrapper alAddWrapMcrx;
        /// <summary>
        /// Orders loaded for the account in the constructor. They are used to find the order to
        /// preselect and are passed to the Rx history list.
        /// </summary>
        private ContactOrder[] cos;
        private static bool? _lensferry;
        /// <summary>
        /// Lens defaults from readCLDefaults rows 0 to 3, each wrapped in a one-element array.
        /// displayCL reads them once and passes them to displayCLStatic.
        /// </summary>
        private string[][] clmans;
        private string[][] clseries;
        private string[][] clmats;
        private string[][] clnotes;
        private Company comp;

        /// <summary>
        /// Fields are set before InitializeComponent. tcCLStuff must follow it, because the tab
        /// pages are added there and not in InitializeComponent.
        /// </summary>
        public printCLorder(NORMETOAdmin _admin, int acctid, string neweditCLxml, bool createnew, bool printOnly, int index, int _empid, DateTime? _medrecdate, AddWrapper alAddWrapMcrx) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.FormClosing += new FormClosingEventHandler(this_FormClosing);
            this.medrecdate = _medrecdate;
            this.empid = _empid;
            this.index = index;
            this.neweditCLxml = neweditCLxml;
            this.acctid = acctid;
            this.admin = _admin;
            this.alAddWrapMcrx = alAddWrapMcrx;
            this.InitializeComponent();
            this.tcCLStuff();
            CrystalGUI.updateGUIcolors(this);
            if (admin.multiLocation) {
                label56.Visible = true;
                cmbLocation.Visible = true;
                admin.setLocs(cmbLocation, false, false, -1, false, null, false);
            }
            this.Width = 1000;
            // Every control starts disabled as a read-only view. Only the balance box and the
            // invoice header box are enabled again, so both can be toggled before printing.
            NORMETOAdmin.set_enableAll(this, false);
            checkBox3.Enabled = true;
            printInvoiceHeader.Enabled = true;
            // getDefs fills the combo lists and print options before any order is shown, since
            // displayOrder and printing rely on them.
            getDefs();
            printPatInfo();
            AddWrapper alAddWrapCos = null;
            cos = admin.getContOrders(acctid, out alAddWrapCos);
            AuditLog_RecordAction.convertAndAdd2(alAddWrapCos, NORMETOAdmin.DataActionType.View, "Displaying", "in ComboBox");
            // With no orders, a placeholder string is added. Later code tests comboBox2 items with
            // 'is ContactOrder' to tell the placeholder from real orders.
            if (cos.Length == 0) {
                comboBox2.Items.Add("No Previous Orders");
                reDrawCL(null, null);
            } else {
                comboBox2.Items.AddRange(cos);
            }
            // Selecting index 0 raises comboBox2_SelectedIndexChanged, which displays the first
            // order when it is a ContactOrder.
            comboBox2.SelectedIndex = 0;
            comboBox2.Enabled = true;
            this.emps = admin.getAllEmps();
            optiCMB.Items.Add("");
            empCMB.Items.Add("");
            // Active doctors go to the provider list and other active staff to the technician
            // list; inactive employees are left out. Each list starts with a blank entry, for
            // which getEmpID and getOpticianID return 0.
            for (int i = 0; i < this.emps.Length; i++) {
                if (emps[i].doctor && emps[i].active) {
                    empCMB.Items.Add(emps[i]);
                } else if (emps[i].active) {
                    optiCMB.Items.Add(emps[i]);
                }
            }
            if (createnew) {
                // A new order is started only when there are no orders or the first order's
                // creation date string differs from today's; otherwise the form just shows the
                // existing orders. button1_Click_1 enters create mode, and the vendor, phone, fax
                // and notes fields are then blanked.
                if (cos.Length == 0 || !cos[0].createDT.ToString().Equals(DateTime.Today.ToString())) {
                    button1_Click_1(null, null);
                    cmbTo.SelectedIndex = -1;
                    txtTo.Text = "";
                    textBox5.Text = "";
                    textBox6.Text = "";
                    textBox9.Text = "";
                    textBox10.Text = "";
                    textBox1.Text = "";
                    tcCL.SelectedIndex = index;
                    reDrawCL(null, null);
                }
            } else {
                // Without createnew, a non-zero index is treated as an order key, and selecting
                // the matching order redisplays it.
                if (index != 0) {
                    for (int i = 0; i < cos.Length; i++) {
                        if (cos[i].fpid == index) {
                            comboBox2.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            label17.Text += " " + acctid;
            // printOnly runs button1_Click_1 again: if createnew already switched button1 to
            // 'Save', this saves the new order, otherwise it starts one. The form is then shown,
            // printed through button2_Click and closed.
            if (printOnly) {
                button1_Click_1(null, null);
                Show();
                button2_Click(null, null);
                Close();
            } else {
                TopLevel = true;
                // checkCLSettings runs only on the interactive path, after the order and its
                // location have been displayed, because it reads the selected location.
                checkCLSettings();
                Show();
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void this_FormClosing(Object sender, FormClosingEventArgs e) {
            // Cancels the close while editing unless the user answers Yes; No is the default
            // button.
            e.Cancel = editing && DialogResult.Yes != MessageBox.Show("Are you sure you want to close without saving?", "Close without saving?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            editing = false;
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void btnSearchInven_Click(object sender, EventArgs e) {
            CLProduct.ProductType pt = getCatalogType();
            searchEventArgs.eyeType et = 0;
            Control trick_line;
            // Finds the leftmost TextBox in gbCLrx, then the last TextBox in control order with
            // that same left edge, and swaps them so trick is the upper one. If the lower box is
            // empty and the upper one has text, the search opens for OS only; otherwise the eye
            // type stays at its zero value.
            Control trick = gbCLrx.Controls[0];//leftmost, topmost Textbox
            Control trick2 = gbCLrx.Controls[0];//topmost textbox
            for (int i = 1; i < gbCLrx.Controls.Count; i+=1) {
                if ((gbCLrx.Controls[i].Left < trick.Left) && gbCLrx.Controls[i] is TextBox)
                    trick = gbCLrx.Controls[i];
                if ((gbCLrx.Controls[i].Left.Equals(trick.Left)) && gbCLrx.Controls[i] is TextBox)
                    trick2 = gbCLrx.Controls[i];
            }
            if (trick.Top > trick2.Top) {
                trick_line = trick;
                trick = trick2;
                trick2 = trick_line;
            }
            if (string.IsNullOrEmpty(trick2.Text) && !string.IsNullOrEmpty(trick.Text))
                et = searchEventArgs.eyeType.OS;
            // Opens the catalog search with the current tab's CL section. fillContact receives the
            // product the user picks.
            new searchCL(this.admin
                , new normeto.libs.searchEventHandler(this.fillContact), normeto.libs.CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab)
                , pt, et, default(searchEventArgs.mode), null);
            
        }

        /// <summary>
        /// Maps the checked supplier radio to a product type. useABBConcise and the default Rx
        /// radio both leave the zero value, and fillContact maps a zero type back to useABBConcise.
        /// </summary>
        private normeto.libs.CLProduct.ProductType getCatalogType() {
            normeto.libs.CLProduct.ProductType pt = 0;
            if (useWis.Checked) pt = normeto.libs.CLProduct.ProductType.WIS;
            else if (useOGP.Checked) pt = normeto.libs.CLProduct.ProductType.OGP;
            else if (useDiv.Checked) pt = normeto.libs.CLProduct.ProductType.DIV;
            else if (useEdr.Checked) pt = normeto.libs.CLProduct.ProductType.EDR;
            else if (useCLX.Checked) pt = normeto.libs.CLProduct.ProductType.CLX;
            return pt;
        }

        /// <summary>
        /// Two-state handler keyed on the button caption: 'Create New Order' enters create mode,
        /// and 'Save' stores the new order and switches back. Any other caption does nothing.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e) {
            // An open log list is toggled off before the mode change; button8_Click does the
            // hiding.
            if (string.Equals(button8.Text, "Hide Log")) {
                button8_Click(null, null);
            }
            if (string.Equals(this.button1.Text, "Create New Order")) {
                editing = true;
                button11.Enabled = false;
                btnSearchInven.Enabled = true;
                ImportCLRX1.Enabled = true;
                this.lastclindex1 = -1;
                this.lastclindex2 = -1;
                this.comboBox2.Visible = false;
                this.dateTimePicker1.Value = DateTime.Today;
                // The due date defaults to 7 days ahead unless a starred defs[9] entry gives a
                // number, and the last starred entry wins. Example: '*10' gives today plus 10
                // days. A starred entry that is not a number makes TryParse set 0, so the due date
                // becomes today.
                int adddays = 7;
                for (int i = 0; i < this.defs[9].Length; i++) {
                    if (this.defs[9][i].StartsWith("*"))
                        int.TryParse(this.defs[9][i].Substring(1), out adddays);
                }
                this.dateTimePicker2.Value = DateTime.Today.AddDays((double)adddays);
                this.dateTimePicker3.Value = DateTime.Today.AddMonths(1);
                this.chkReOrder.Checked = false;
                this.chkDispAppt.Checked = false;
                this.chkProgAppt.Checked = false;
                this.chkNoAppt.Checked = false;
                // Everything is enabled first. checkCLSettings then disables supplier radios not
                // set up for the location, and the balance boxes go back to read-only.
                NORMETOAdmin.set_enableAll(this, true);
                checkCLSettings();
                this.textBox19.ReadOnly = true;
                this.textBox20.ReadOnly = true;
                this.button1.Text = "Save";
                this.tcCL.Visible = true;
                this.tcCL.Enabled = true;
                this.currentCLtab = this.index;
                if (index < 3) {
                    this.tcCL.SelectedIndex = this.index;
                }
                // clear runs before newOrder so that the defaults newOrder writes are not wiped.
                NORMETOAdmin.clear(this);
                this.button8.Enabled = false;
                this.shipOffice.Checked = true;
                newOrder();
            } else if (string.Equals(this.button1.Text, "Save")) {
                this.btnSearchInven.Enabled = false;
                ImportCLRX1.Enabled = false;
                editing = false;
                button11.Enabled = true;
                // For a supplier catalog order, each eye's product is looked up for a billing
                // link. It is added to the account's routing slip with the OD (comboBox3) or OS
                // (comboBox4) quantity and the fee from the link's fee XML key '0'. No product or
                // no link means no line for that eye.
                if (useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || this.useCLX.Checked) {
                    string s = CNIcomponent.getStrFromXML(this.editCLxml, "CL" + currentCLtab);
                    CLProduct.ProductType pt = this.getCatalogType();
                    CLProduct clOD = CLProduct.fromXML(pt, true, s);
                    CLProduct clOS = CLProduct.fromXML(pt, false, s);
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    Rslip r = admin.getRslip(acctid, out alAddWrap);
                    // If the account has no routing slip yet, a new one dated today is started.
                    if (r == null)
                        r = new Rslip(acctid, 0, DateTime.Today, true, "", "", "", 0, 0, 0);
                    if (clOD != null) {
                        Billing bill = admin.getCLLink(pt, clOD.man, clOD.series);
                        if (bill != null) {
                            long? erppricetot = null;
                            if(!string.IsNullOrEmpty(bill.feexml))
                                erppricetot =  CNIcomponent.getLongFromXML(bill.feexml, "0");
                            r.addBillCode(new String[]  { 
                                bill.billid, 
                                bill.description, 
                                "", 
                                "", 
                                comboBox3.Text, 
                                "", 
                                erppricetot.HasValue ? NORMETOAdmin.displayMoney(erppricetot.Value, false) : ""
                            });
                        }
                    }
                    if (clOS != null) {
                        Billing bill = admin.getCLLink(pt, clOS.man, clOS.series);
                        if (bill != null) {
                            long? erppricetot = null;
                            if(!string.IsNullOrEmpty(bill.feexml))
                                erppricetot = CNIcomponent.getLongFromXML(bill.feexml, "0");
                            r.addBillCode(new String[]  { 
                                bill.billid, 
                                bill.description, 
                                "", 
                                "", 
                                comboBox4.Text, 
                                "", 
                                erppricetot.HasValue ? NORMETOAdmin.displayMoney(erppricetot.Value, false) : "" 
                            });
                        }
                    }

                    // Technician and provider ids replace the slip's values only when one is
                    // chosen. A 0 means the blank entry, and the slip keeps what it had.
                    Int32 optiid = getOpticianID() ;
                    if (optiid != 0) {
                        r.optiid = optiid;
                    }
                    Int32 empid = getEmpID();
                    if(empid != 0){
                        r.empid = empid;
                    }

                    // The open slip window is closed before a new one is opened, and defaultRslip
                    // chooses which slip view is used.
                    Utilities.closeRslip();
                    if (Utilities.defaultRslip) {
                        Utilities.setRslip(new recPage_rslip(this.admin, this.acctid, r));
                    } else {
                        Utilities.setRslip(new routing_slip(this.admin, this.acctid, r));
                    }
                }
                // The first ContactOrder argument is the account id, and the second is 0 for a new
                // order; button3_Click fills that slot with the existing order's fpid. getXML also
                // saves the current tab's Rx into editCLxml before serializing.
                this.tcCL.Enabled = false;
                int fpid = this.acctid;
                int fprxid = 0;
                DateTime? odate = new DateTime?(this.dateTimePicker1.Value);
                DateTime? ddate = new DateTime?(this.dateTimePicker2.Value);
                string xml = this.getXML();
                DateTime? createDt = new DateTime?(DateTime.Today);
                string status = this.status.Text;
                int locid = this.getLocationID();
                DateTime? reorderDt = chkReOrder.Checked ? dateTimePicker3.Value : (DateTime?)null;
                ContactOrder co = new ContactOrder(fpid, fprxid, odate, ddate, xml, createDt, status, locid, reorderDt, false, null);
                // createContOrder returns the new order key, and only a positive key counts as
                // success. After success the patient's last CL date is updated and a type 0 log
                // entry is written.
                co.fpid = admin.createContOrder(co);
                
                if (co.fpid > 0) {
                    admin.updatePatLastCL(co.acctid, co.orderDt, true);
                    admin.addContactLog(co.fpid, co.acctid, 0, null);
                    
                    // The placeholder item is removed before the new order goes to the top, and
                    // selecting it redisplays it through comboBox2_SelectedIndexChanged.
                    if (!(comboBox2.Items[0] is ContactOrder)) {
                        comboBox2.Items.RemoveAt(0);
                    }
                    comboBox2.Items.Insert(0, co);
                    comboBox2.SelectedIndex = 0;
                    NORMETOAdmin.set_enableAll(this, false);
                    checkBox3.Enabled = true;
                    printInvoiceHeader.Enabled = true;
                    comboBox2.Enabled = true;
                } else {
                    MessageBox.Show("Error occurred while saving data.  Error Code 9318.");
                }
                // These lines run after success and after failure, so this branch always leaves
                // create mode.
                comboBox2.Visible = true;
                button1.Text = "Create New Order";
                button2.Visible = true;
                button8.Enabled = true;
            }
        }

        private void button15_Click(object sender, EventArgs e) {
            try {
                // Accounts with id 1 or less are skipped, and a NORMETOException from opening the
                // invoice page is ignored.
                if (acctid > 1) {
                    admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Invoice, acctid));
                }
            } catch (NORMETOException) {
            }
        }

        private void button17_Click(object sender, EventArgs e) {
            // Re-reads both balances from the server and logs them as viewed. It then marks
            // balances as loaded so checkBox3 will not fetch them again.
            long blahOwed = admin.getPatBalance(acctid, out this.alAddWrapPatBalance);
            AuditLog_RecordAction.convertAndAdd2(alAddWrapPatBalance, NORMETOAdmin.DataActionType.View, "Displaying", null);
            long insowed = admin.getInsBalance(acctid, out this.alAddWrapPatInsBalance);
            AuditLog_RecordAction.convertAndAdd2(alAddWrapPatInsBalance, NORMETOAdmin.DataActionType.View, "Displaying", null);
            this.textBox20.Text = VelteRix.BasicUtilities.currency_symbol + NORMETOAdmin.displayMoney(blahOwed, false);
            this.textBox19.Text = VelteRix.BasicUtilities.currency_symbol + NORMETOAdmin.displayMoney(insowed, false);
            this.balances = true;
        }

        /// <summary>
        /// Prepares the form for printing, prints gbCLrx plus a reshaped copy, then restores the
        /// layout and closes the form.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            if (string.Equals(this.button8.Text, "Hide Log")) {
                this.button8_Click(null, null);
            }
            // The order picker is hidden, and the warranty box is hidden only if unticked, so they
            // stay off the printout.
            this.comboBox2.Visible = false;
            if (!this.checkBox1.Checked) {
                this.checkBox1.Visible = false;
            }
            // All lens category and design radios move to x=8 in their panels for printing. The
            // positions set at the end of the method put them back.
            this.radioButton2.Location = new Point(8, 0);
            this.radioButton3.Location = new Point(8, 0);
            this.radioButton4.Location = new Point(8, 0);
            this.clrxBi.Location = new Point(8, 0);
            this.clrxToric.Location = new Point(8, 0);
            this.clrxMulti.Location = new Point(8, 0);
            this.clrxMultiToric.Location = new Point(8, 0);
            this.clrxGasPerm.Location = new Point(8, 0);
            // printStatus is still -1 only when getDefs never ran. A starred defs[3][1] keeps the
            // status on the printout; anything else hides it.
            if (this.printStatus == -1) {
                string[][] defs = this.admin.readCLOrderDefaults();
                if (defs[3].Length > 1 && defs[3][1].StartsWith("*")) {
                    this.printStatus = 1;
                } else {
                    this.printStatus = 0;
                }
            }
            if (this.printStatus == 0) {
                this.label16.Visible = false;
                this.status.Visible = false;
            }
            this.checkBox3.Visible = false;
            this.printInvoiceHeader.Visible = false;
            // The clone is filled with copies of gbCLrx's children. Single-line TextBoxes become
            // multi-line, 80 pixels high and word-wrapped, so long entries print in full on the
            // copy.
            GroupBox gbclrx2 = this.gbCLrx.Clone();
            gbclrx2.Controls.Clear();
            foreach (var c in this.gbCLrx.Controls) {
                Control c2 = null;
                if (c is Label) c2 = ((Label)c).Clone();
                else if (c is Panel) c2 = ((Panel)c).Clone();
                else if (c is TabControl) c2 = ((TabControl)c).Clone();
                else if (c is Button) c2 = ((Button)c).Clone();
                else if (c is CLOrderPanel) c2 = ((CLOrderPanel)c).Clone();
                else if (c is TextBox) {
                    c2 = ((TextBox)c).Clone();
                    TextBox tb = (TextBox)c2;
                    if (!tb.Multiline) {
                        tb.Multiline = true;
                        tb.Height = 80;
                        tb.WordWrap = true;
                    }
                }

                gbclrx2.Controls.Add(c2);
            }

            try {
                CNIPrinter.FixFPU();
                this.AutoScrollPosition = new Point(0, 0);
                PrintDocument pd = new PrintDocument();
                CNIPrinter p = null;
                // The control list holds the original gbCLrx, and the clone is added to the
                // printer's ct list. The invoice-header version also takes the location's logo and
                // invoice layout.
                List<Control> lists = new List<Control>();
                lists.Add(this.gbCLrx);
                if (this.printInvoiceHeader.Checked) {
                    p = new Callaren.CNIPrinter(this, lists
                    , admin.getCompLogo(this.getLocationID())
                    , 0.75f
                    , this.admin.getInvoiceView(this.getLocationID())
                    , false
                    );
                } else {
                    p = new Callaren.CNIPrinter(this, lists, 0.75f);
                }
                p.ct.Add(gbclrx2);
                pd.PrintPage += new PrintPageEventHandler(p.print_PrintPage);

                // A null printer setting ends the method here, before the audit entries, the
                // printing and the close.
                PrinterSettings settings = this.admin.getPrinterSettings(this.admin.getSelectPrint(), null, 1);
                if (settings == null) {
                    return;
                }
                // Each data set that may appear on the page is recorded as printed; the contact
                // log is recorded only when its list is visible.
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPatBalance, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPatInsBalance, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapContOrder, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                if (this.listView1.Visible) AuditLog_RecordAction.convertAndAdd2(alAddWrapContLog, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapMcrx, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                pd.PrinterSettings = settings;
                pd.DefaultPageSettings = settings.DefaultPageSettings;
                // getPrintPreview chooses between a modal preview dialog and printing directly.
                if (this.admin.getPrintPreview()) {
                    PrintPreviewDialog p2 = new PrintPreviewDialog();
                    p2.Document = pd;
                    p2.FormBorderStyle = FormBorderStyle.Fixed3D;
                    p2.AutoScale = true;
                    p2.Size = new Size(0x320, 600);
                    p2.TopMost = true;
                    p2.BringToFront();
                    p2.ShowDialog();
                } else {
                    pd.Print();
                }
                // A saved order that was printed gets a type 7 entry in its contact log.
                if (comboBox2.SelectedItem is ContactOrder) {
                    admin.addContactLog(((ContactOrder)comboBox2.SelectedItem).fpid, acctid, 7, null);
                }
            } catch (InvalidPrinterException) {
                Utilities.showInvalidPrinterMessageBox();
            } catch (Exception ex) {
                MessageBox.Show("Unable to Print :" + ex);
            }
            this.comboBox2.Visible = true;
            this.checkBox1.Visible = true;
            this.radioButton2.Location = new Point(120, 0);
            this.radioButton3.Location = new Point(0xc0, 0);
            this.radioButton4.Location = new Point(0xfc, 0);
            this.clrxBi.Location = new Point(0xc0, 0);
            this.clrxToric.Location = new Point(120, 0);
            this.clrxMulti.Location = new Point(0x110, 0);
            this.clrxMultiToric.Location = new Point(0x16e, 0);
            this.clrxGasPerm.Location = new Point(440, 0);
            this.label16.Visible = true;
            this.checkBox3.Visible = true;
            this.printInvoiceHeader.Visible = true;
            this.status.Visible = true;
            this.Close();
        }

        /// <summary>
        /// Edit/Save toggle for the selected order, keyed on button3's caption. cmbTo's handler is
        /// detached for the whole call, so filling or changing the vendor list does not rewrite the
        /// address, phone, fax and notes fields; it is attached again at the end.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) {
            if (string.Equals(this.button8.Text, "Hide Log")) {
                button8_Click(null, null);
            }
            cmbTo.SelectedIndexChanged -= this.comboBox1_SelectedIndexChanged;
            if (string.Equals(this.button3.Text, "Edit")) {
                this.editing = true;
                // Vendors load once. When there are none, a notice item is added and nothing is
                // selected.
                if (this.vens == null) {
                    this.vens = this.admin.getVens();
                    int length = this.vens.Length;
                    this.venids = new int[length];
                    for (int i = 0; i < this.vens.Length; i++) {
                        this.cmbTo.Items.Add(CNIcomponent.getStrFromXML(this.vens[i], "a"));
                        this.venids[i] = CNIcomponent.getIntFromXML(this.vens[i], "b");
                    }
                    if (this.vens.Length == 0) {
                        this.cmbTo.Items.Add("No Vendors in Database");
                    } else {
                        this.cmbTo.SelectedIndex = 0;
                    }
                }
                if (this.defs == null) {
                    this.getDefs();
                }
                this.button3.Text = "Save";
                NORMETOAdmin.set_enableAll(this, true);
                btnSearchInven.Enabled = true;
                ImportCLRX1.Enabled = true;
                this.textBox19.ReadOnly = true;
                this.textBox20.ReadOnly = true;
                // Other actions are locked while editing, and saveEditCLRX and reDrawCL then
                // redraw the current tab as editable.
                this.button1.Enabled = false;
                this.button2.Enabled = false;
                this.button11.Enabled = false;
                this.comboBox2.Enabled = false;
                this.tcCL.Enabled = true;
                this.saveEditCLRX();
                reDrawCL(null, null);

            } else {
                // The updated order keeps the old order's key (the second argument) and its
                // creation date, and its dates go through convertDTtoSQL.
                ContactOrder oldCO = (ContactOrder)this.comboBox2.SelectedItem;
                int fpid = this.acctid;
                int inpk = oldCO.fpid;
                DateTime? odate = NORMETOAdmin.convertDTtoSQL(this.dateTimePicker1.Value);
                DateTime? ddate = NORMETOAdmin.convertDTtoSQL(this.dateTimePicker2.Value);
                string xml = this.getXML();
                DateTime? createDt = oldCO.createDT;
                string status = this.status.Text;
                int locid = this.getLocationID();
                DateTime? reorderDt = chkReOrder.Checked ? NORMETOAdmin.convertDTtoSQL(dateTimePicker3.Value) : null;
                ContactOrder co = new ContactOrder(fpid, inpk, odate, ddate, xml, createDt, status, locid, reorderDt, false, null);


                // When the ship choice changes, a box says that only this order's location
                // changes. The supplier name is the first word of button9's caption, and with no
                // space in the caption the warning is skipped.
                if (co.getShipLocation() != oldCO.getShipLocation()) {
                    String shipLocBtn = null;
                    if (button9.Text.Contains(" ")) shipLocBtn = button9.Text.Substring(0, button9.Text.IndexOf(' '));
                    if (!string.IsNullOrEmpty(shipLocBtn))
                        CustomMessageBox.ShowBox("Ship Location Only Changes Crystal Location, Not " + shipLocBtn + " Location", "Modifying Shipping Location will require you to delete " + shipLocBtn + " Order and Regenerate.", true);
                }

                editing = false;
                this.button3.Text = "Edit";
                this.tcCL.Enabled = false;

                // On success, saveDiff logs what changed against the old order, and the combo
                // entry is replaced by the new object.
                if (admin.updateContOrder(co)) {
                    this.saveDiff(oldCO, co);
                    this.comboBox2.Items[this.comboBox2.SelectedIndex] = co;
                    NORMETOAdmin.set_enableAll(this, false);
                    checkBox3.Enabled = true;
                    printInvoiceHeader.Enabled = true;
                    comboBox2.Enabled = true;
                    this.btnSearchInven.Enabled = false;
                    this.ImportCLRX1.Enabled = false;
                    this.button1.Enabled = true;
                    this.button2.Enabled = true;
                    this.button11.Enabled = true;
                } else {
                    MessageBox.Show("Error occurred while saving data.  Error Code 9318.");
                }
            }
            cmbTo.SelectedIndexChanged += this.comboBox1_SelectedIndexChanged;
        }

        private void button3_EnabledChanged(object sender, EventArgs e) {
            // Change Status and Delete follow Edit's enabled state, so they are usable only when
            // an order can be edited.
            this.button4.Enabled = this.button3.Enabled;
            this.button5.Enabled = this.button3.Enabled;
        }

        /// <summary>
        /// Status-only edit, also driven by the caption. 'Change Status' unlocks only the status
        /// combo. 'Save' rebuilds the order from the form, logs the differences, updates the cached
        /// status on the old object and saves.
        /// </summary>
        private void button4_Click(object sender, EventArgs e) {
            if (string.Equals(this.button8.Text, "Hide Log")) {
                button8_Click(null, null);
            }
            cmbTo.SelectedIndexChanged -= this.comboBox1_SelectedIndexChanged;
            if (string.Equals(this.button4.Text, "Change Status")) {
                this.getDefs();
                this.status.Enabled = true;
                this.status.Focus();
                this.button1.Enabled = false;
                this.button2.Enabled = false;
                this.button3.Enabled = false;
                this.button11.Enabled = false;
                this.comboBox2.Enabled = false;
                this.button4.Enabled = true;
                this.button4.Text = "Save";
            } else {
                this.button4.Text = "Change Status";
                this.status.Enabled = false;
                this.button1.Enabled = true;
                this.button2.Enabled = true;
                this.button3.Enabled = true;
                this.button11.Enabled = true;
                this.comboBox2.Enabled = true;
                ContactOrder oldCO = (ContactOrder)this.comboBox2.SelectedItem;
                int fpid = this.acctid;
                int inpk = oldCO.fpid;
                DateTime? odate = NORMETOAdmin.convertDTtoSQL(this.dateTimePicker1.Value);
                DateTime? ddate = NORMETOAdmin.convertDTtoSQL(this.dateTimePicker2.Value);
                string xml = this.getXML();
                DateTime? createDt = oldCO.createDT;
                string status = this.status.Text;
                int locid = this.getLocationID();
                DateTime? reorderDt = chkReOrder.Checked ? NORMETOAdmin.convertDTtoSQL(dateTimePicker3.Value) : null;
                ContactOrder co = new ContactOrder(fpid, inpk, odate, ddate, xml, createDt, status, locid, reorderDt, false, null);

                saveDiff(oldCO, co);
                oldCO.status = status;

                admin.updateContOrder(co);
            }
            cmbTo.SelectedIndexChanged += this.comboBox1_SelectedIndexChanged;
        }

        private void button5_Click(object sender, EventArgs e) {
            // Only a Yes answer deletes; No and Cancel do nothing.
            if (DialogResult.Yes == MessageBox.Show("Are you sure you want to delete this contact order?", "Delete Confirmation", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) {
                if (string.Equals(this.button8.Text, "Hide Log")) {
                    button8_Click(null, null);
                }
                ContactOrder ess = ((ContactOrder)this.comboBox2.SelectedItem);
                // The supplier request id is the account id times 10000 plus the order key; for
                // example, account 12 and order 34 give '120034'. It is deleted for the checked
                // catalog type before the order itself is deleted.
                string reqid = (ess.acctid * 10000 + ess.fpid).ToString();
                CLProduct.ProductType pt = getCatalogType();
                admin.deleteCLreq(reqid, pt);
                admin.deleteContactOrder(ess);
                this.comboBox2.Items.Remove(ess);
                // When the last order is removed, a placeholder keeps comboBox2 non-empty so index
                // 0 can still be selected.
                if (this.comboBox2.Items.Count == 0) {
                    this.comboBox2.Items.Add("No Previous");
                }
                this.comboBox2.SelectedIndex = 0;
            }
        }

        private void button6_Click(object sender, EventArgs e) {
            // Opens the account's routing slip, starting a new one dated today when none exists.
            // Accounts with id 1 or less are skipped.
            if (this.acctid > 1) {
                AddWrapper alAddWrap = null;
                Rslip r = this.admin.getRslip(this.acctid, out alAddWrap);
                if (r == null)
                    r = new Rslip(this.acctid, 0, DateTime.Today, true, "", "", "", 0, 0, 0);
                if (Utilities.defaultRslip) {
                    Utilities.setRslip(new recPage_rslip(this.admin, this.acctid, r));
                } else {
                    Utilities.setRslip(new routing_slip(this.admin, this.acctid, r));
                }
            }
        }

        private void button7_Click(object sender, EventArgs e) {
            // When textBox7 is read-only, the Edit/Save toggle in button3_Click runs first, and
            // the status and dispense date are written afterwards.
            if (this.textBox7.ReadOnly) {
                this.button3_Click(null, null);
            }
            this.status.Text = "Dispensed";
            this.textBox7.Text = NORMETOAdmin.displayDate(new DateTime?(DateTime.Today));
        }

        /// <summary>
        /// Toggles the contact log list. The rows and the audit wrapper are cleared on each call,
        /// and rows are inserted at index 0, so the last entry returned is shown first.
        /// </summary>
        private void button8_Click(object sender, EventArgs e) {
            this.alAddWrapContLog = null;
            this.listView1.Items.Clear();
            this.listView1.Visible = !this.listView1.Visible;
            if (this.listView1.Visible) {
                this.listView1.BringToFront();
                this.button8.Text = "Hide Log";
                // With no saved order selected, the list still becomes visible but stays empty,
                // and a message asks for a selection.
                if (this.comboBox2.SelectedItem is ContactOrder) {
                    ContactOrder frame = (ContactOrder)this.comboBox2.SelectedItem;
                    if (this.emps == null) {
                        this.emps = this.admin.getAllEmps();
                    }
                    Frame_Log[] logs = this.admin.getContactLog(frame.fpid, this.acctid, out this.alAddWrapContLog);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapContLog, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    for (int i = 0; i < logs.Length; i++) {
                        string emp = this.admin.getEmpName(logs[i].empid, this.emps);

                        // Each row shows the date, the time, the type text with ': notes' added
                        // when notes exist, and the employee name.
                        string msg = framesPage.getType(logs[i].type);
                        if(logs[i].notes != null){
                            msg = msg + ": " + logs[i].notes;
                        }
                        
                        var cellText = new[] { NORMETOAdmin.displayDate(logs[i].day), NORMETOAdmin.displayTime(logs[i].dtime), msg, emp, };
                        this.listView1.Items.Insert(0, new ListViewItem(cellText));
                    }
                } else {
                    MessageBox.Show("There must be a Contact Order Selected First", "Select a Contact Order");
                }
            } else {
                this.button8.Text = "View Log";
            }
        }

        /// <summary>
        /// Sends the selected order to the checked supplier. A pending create or reorder is saved
        /// first, and editing is cleared so closing does not prompt. Products are read under
        /// 'OD'/'OS' plus the lowercased type name. If both eyes are empty a message is shown and
        /// the form stays open; a saved order otherwise opens printCLOrder_abb before the form
        /// closes.
        /// </summary>
        private void button9_Click(object sender, EventArgs e) {
            this.editing = false;
            if (string.Equals(this.button1.Text, "Save") && this.button1.Visible) {
                this.button1_Click_1(null, null);
            } else if (string.Equals(this.button11.Text, "Save") && button11.Visible)
                button11_Click(null, null);
            CLProduct.ProductType pt = getCatalogType();
            if (this.comboBox2.SelectedItem is ContactOrder) {
                string data = ((ContactOrder)this.comboBox2.SelectedItem).getCLXML();

                CLProduct clOD = CLProduct.fromXML(CNIcomponent.getStrFromXML(data, "OD" + pt.ToString().ToLower()));
                CLProduct clOS = CLProduct.fromXML(CNIcomponent.getStrFromXML(data, "OS" + pt.ToString().ToLower()));

                if (CLProduct.isEmpty(clOD) && CLProduct.isEmpty(clOS)) {
                    CustomMessageBox.ShowBox("No Products On Order", "Please add an item to the order before creating an order");
                    return;
                }

                new printCLOrder_abb(this.admin, this.acctid, (ContactOrder)this.comboBox2.SelectedItem, pt);
            }
            this.Close();
        }

        /// <summary>
        /// On the first tick, balances come from the loaded patient when one exists, otherwise from
        /// two audit-logged server reads. panel3's visibility always follows the box.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e) {
            if (checkBox3.Checked && !this.balances) {
                long blahOwed = 0;
                long insowed = 0;
                if (this.pat != null) {
                    blahOwed = this.pat.balance;
                    insowed = this.pat.ins_balance;
                } else {
                    blahOwed = admin.getPatBalance(acctid, out this.alAddWrapPatBalance);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapPatBalance, NORMETOAdmin.DataActionType.View, "Displaying", null);
                    insowed = admin.getInsBalance(acctid, out this.alAddWrapPatInsBalance);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapPatInsBalance, NORMETOAdmin.DataActionType.View, "Displaying", null);
                }
                this.textBox20.Text = VelteRix.BasicUtilities.currency_symbol + NORMETOAdmin.displayMoney(blahOwed, false);
                this.textBox19.Text = VelteRix.BasicUtilities.currency_symbol + NORMETOAdmin.displayMoney(insowed, false);
                this.balances = true;
            }
            panel3.Visible = checkBox3.Checked;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            // A cleared selection blanks the vendor fields. Otherwise the vendor is found through
            // venids at the same index, and the address is built: each address line ends in CRLF,
            // the city gets a trailing comma and the state a trailing space, then the zip follows,
            // and empty parts are skipped. Any exception leaves the fields unchanged.
            if (cmbTo.SelectedIndex == -1) {
                this.txtTo.Text = "";
                this.textBox5.Text = "";
                this.textBox6.Text = "";
                this.textBox1.Text = "";
                return;
            }
            try {
                Manufacturer man = this.admin.getVen(this.venids[this.cmbTo.SelectedIndex]);
                string name = "";
                if (man.address1 != null && !man.address1.Equals("")) {
                    name = name + man.address1 + "\r\n";
                }
                if (man.address2 != null && !man.address2.Equals("")) {
                    name = name + man.address2 + "\r\n";
                }
                if (man.city != null && !man.city.Equals("")) {
                    name = name + man.city + ",";
                }
                if (man.state != null && !man.state.Equals("")) {
                    name = name + man.state + " ";
                }
                if (man.zip != null && !man.zip.Equals("")) {
                    name = name + man.zip;
                }
                this.txtTo.Text = name;
                this.textBox5.Text = man.phone1;
                this.textBox6.Text = man.fax;
                this.textBox1.Text = man.notes;
            } catch (Exception) {
                return;
            }
        }

        /// <summary>
        /// Shows the selected order. If displaying it throws, Edit is disabled and no error is
        /// shown. An open log list is reloaded for the newly selected order.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.comboBox2.SelectedItem is ContactOrder) {
                try {
                    this.displayOrder((ContactOrder)this.comboBox2.SelectedItem);
                    this.button3.Enabled = true;
                } catch (Exception) {
                    this.button3.Enabled = false;
                }
                if (this.listView1.Visible) {
                    this.alAddWrapContLog = null;
                    this.listView1.Items.Clear();
                    ContactOrder frame = (ContactOrder)this.comboBox2.SelectedItem;
                    if (this.emps == null) {
                        this.emps = this.admin.getAllEmps();
                    }
                    Frame_Log[] logs = this.admin.getContactLog(frame.fpid, this.acctid, out this.alAddWrapContLog);

                    AuditLog_RecordAction.convertAndAdd2(alAddWrapContLog, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                    for (int i = 0; i < logs.Length; i++) {
                        string emp = this.admin.getEmpName(logs[i].empid, this.emps);
                        string msg = framesPage.getType(logs[i].type);
                        if(logs[i].notes != null){
                            msg = msg + ": " + logs[i].notes;
                        }
                        
                        var cellText = new[] { NORMETOAdmin.displayDate(logs[i].day), NORMETOAdmin.displayTime(logs[i].dtime), msg, emp, };
                        this.listView1.Items.Insert(0, new ListViewItem(cellText));

                    }
                }
            } else {
                this.button3.Enabled = false;
            }
        }

        private static bool LensFerry
        {
            get
            {
                if (!printCLorder._lensferry.HasValue)
                {
                    string xmlData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Lensferry);
                    printCLorder._lensferry = new bool?(xmlData != null && CNIcomponent.getBoolFromXML(xmlData, "a"));
                }
                return printCLorder._lensferry.Value;
            }
        }

        /// <summary>
        /// Stores xml as the current tab's section of editCLxml, then sets the catalog radio from
        /// its flags. The order checked is 'abb' or 'odg', then 'wis', 'ogp', 'div', 'edr' and
        /// 'clx', and otherwise the default Rx radio. A radio is set only when it is not already
        /// checked, so no redundant CheckedChanged is raised.
        /// </summary>
        private void displayCL(string xml) {
            if (xml == null) {
                xml = "";
            }
            this.editCLxml = CNIcomponent.updateXML(this.editCLxml, "CL" + this.currentCLtab, xml);
            bool useABB = "1".Equals(CNIcomponent.getStrFromXML(xml, "abb"));
            bool useODG = "1".Equals(CNIcomponent.getStrFromXML(xml, "odg"));
            bool useWis = "1".Equals(CNIcomponent.getStrFromXML(xml, "wis"));
            bool useOGP = "1".Equals(CNIcomponent.getStrFromXML(xml, "ogp"));
            bool useDiv = "1".Equals(CNIcomponent.getStrFromXML(xml, "div"));
            bool useEdr = "1".Equals(CNIcomponent.getStrFromXML(xml, "edr"));
            bool useClx = "1".Equals(CNIcomponent.getStrFromXML(xml, "clx"));
            if (useABB || useODG) {
                if (!this.useABBConcise.Checked) {
                    this.useABBConcise.Checked = true;
                }
            } else if (useWis) {
                if (!this.useWis.Checked) this.useWis.Checked = true;
            } else if (useOGP) {
                if (!this.useOGP.Checked) this.useOGP.Checked = true;
            } else if (useDiv) {
                if (!this.useDiv.Checked) this.useDiv.Checked = true;
            } else if (useEdr) {
                if (!this.useEdr.Checked) this.useEdr.Checked = true;
            } else if (useClx) {
                if (!this.useCLX.Checked) this.useCLX.Checked = true;
            } else if (!this.useCrystalRX.Checked) {
                this.useCrystalRX.Checked = true;
            }
            // The category and design indexes choose the radios, and setCLRadioButton1/2 detach
            // the redraw handlers while they set them.
            int clrxIndex1 = CNIcomponent.getIntFromXML(xml, "i1");
            int clrxIndex2 = CNIcomponent.getIntFromXML(xml, "i2");
            this.setCLRadioButton1(clrxIndex1);
            this.setCLRadioButton2(clrxIndex2);
            this.lastclindex1 = clrxIndex1;
            this.lastclindex2 = clrxIndex2;
            // The display call takes a design index in which values above 2 shift down by one: 3
            // becomes 2 and 6 becomes 5. equalsClick applies the same shift.
            if (clrxIndex2 > 2) {
                clrxIndex2--;
            }
            // gbCLrx is emptied and only its six fixed children are re-added, which removes the
            // fields from the previous drawing. displayCLStatic then adds the new ones.
            this.gbCLrx.Controls.Clear();
            this.gbCLrx.Controls.Add(this.tcCL);
            this.gbCLrx.Controls.Add(this.panel1);
            this.gbCLrx.Controls.Add(this.panel2);
            this.gbCLrx.Controls.Add(this.btnSearchInven);
            this.gbCLrx.Controls.Add(this.gbUseCLRX);
            this.gbCLrx.Controls.Add(this.clOrderPanel1);
            this.panel1.BringToFront();
            this.panel2.BringToFront();
            CLProduct clSearch = null;
            // A blank CLProduct is passed only when a supplier flag is set.
            if (useABB || useODG || useWis || useOGP || useDiv || useEdr || useClx) {
                clSearch = new CLProduct();
            }
            // cst keeps the zero value when only the 'abb' flag is set; only 'odg' maps to
            // ProductType.ABB here.
            CLProduct.ProductType cst = 0;
            if (useODG) cst = CLProduct.ProductType.ABB;
            else if (useWis) cst = CLProduct.ProductType.WIS;
            else if (useOGP) cst = CLProduct.ProductType.OGP;
            else if (useDiv) cst = CLProduct.ProductType.DIV;
            else if (useEdr) cst = CLProduct.ProductType.EDR;
            else if (useClx) cst = CLProduct.ProductType.CLX;
            // Lens defaults are read once for the life of the form.
            if (this.clmans == null) {
                string[][] r = this.admin.readCLDefaults();
                this.clmans = new string[][] { r[0] };
                this.clseries = new string[][] { r[1] };
                this.clmats = new string[][] { r[2] };
                this.clnotes = new string[][] { r[3] };
            }

            // The boolean argument is true only when button3 reads 'Edit' and button1 does not
            // read 'Save'.
            Callaren.Utilities3.displayCLStatic(xml, clrxIndex1, clrxIndex2, clSearch, null, gbCLrx,
                null, false, equalsClick,
                clmans, clseries, clmats, clnotes,
                this.button3.Text.Equals("Edit") && !this.button1.Text.Equals("Save"), cst);


        }

        /// <summary>
        /// Fills every control from a saved order, reading the single-letter keys that getXML
        /// wrote, and records an audit view of the order.
        /// </summary>
        private void displayOrder(ContactOrder co) {
            int acctid = co.acctid;
            bool flagName = false;
            long? inpk = new long?((long)co.fpid);
            AuditLog_RecordAction AuditLog_RecordAction = new AuditLog_RecordAction(acctid, null, flagName, inpk, null, "contorders", (long)0, NORMETOAdmin.DataType.ContactLensOrder);
            this.alAddWrapContOrder = new AddWrapper(AuditLog_RecordAction);
            AuditLog_RecordAction.convertAndAdd2(alAddWrapContOrder, NORMETOAdmin.DataActionType.View, "Displaying", null);
            this.tcCL.Visible = false;
            this.setLocationID(co.locid);
            string xml = co.xml;
            // shipNone is checked first, so it stays selected when the stored location matches
            // none of the three. The 'other' radio stands for shipUnknown.
            this.shipNone.Checked = true;
            ContactOrder.shipLocation loc = co.getShipLocation();
            this.shipOffice.Checked = (loc == ContactOrder.shipLocation.shipOffice);
            this.shipPat.Checked = (loc == ContactOrder.shipLocation.shipPatient);
            this.shipBill.Checked = (loc == ContactOrder.shipLocation.shipUnknown);
            this.dateTimePicker1.Value = co.orderDt.GetValueOrDefault();
            this.dateTimePicker2.Value = co.dueDt.GetValueOrDefault();
            // cmbTo is switched to an editable style so that a vendor name not in the list can
            // still be shown as text.
            this.cmbTo.DropDownStyle = ComboBoxStyle.DropDown;
            string name = CNIcomponent.getStrFromXML(xml, "a");
            if (name == null || string.Equals(name, "")) {
                this.cmbTo.SelectedIndex = -1;
                this.cmbTo.Text = "";
                this.txtTo.Text = "";
            } else {
                if (this.vens == null) {
                    this.vens = this.admin.getVens();
                    int length = this.vens.Length;
                    this.venids = new int[length];
                    for (int i = 0; i < this.vens.Length; i++) {
                        this.cmbTo.Items.Add(CNIcomponent.getStrFromXML(this.vens[i], "a"));
                        this.venids[i] = CNIcomponent.getIntFromXML(this.vens[i], "b");
                    }
                    if (this.vens.Length == 0) {
                        this.cmbTo.Items.Add("No Vendors in Database");
                    }
                }
                this.cmbTo.Text = name;
            }
            // patTB is filled from the order unless the defaults ask for the latest patient info.
            // This runs after the ship radios, whose handlers also write patTB, so the stored text
            // wins.
            if (!this.displayLatestPatientInfo) {
                this.patTB.Text = co.getValue("b");
            }
            this.textBox5.Text = co.getValue("c");
            this.textBox6.Text = co.getValue("d");
            // Each combo's selection is cleared before its text is set, so no previously selected
            // item remains.
            comboBox3.SelectedIndex = -1; comboBox3.Text = co.getValue("e");
            comboBox4.SelectedIndex = -1; comboBox4.Text = co.getValue("f");
            comboBox5.SelectedIndex = -1; comboBox5.Text = co.getValue("g");
            comboBox6.SelectedIndex = -1; comboBox6.Text = co.getValue("h");

            
            this.textBox9.Text = co.getValue("i");
            this.textBox10.Text = co.getValue("j");
            this.textBox1.Text = co.getValue("k");
            this.textBox3.Text = co.getValue("l");
            this.checkBox1.Checked = CNIcomponent.getBoolFromXML(co.xml, "m");
            this.textBox7.Text = co.getValue("n");
            this.empCMB.Text = co.getValue("o");
            this.optiCMB.Text = co.getValue("p");
            chkDispAppt.Checked = "1".Equals(co.getValue("q"));
            chkProgAppt.Checked = "1".Equals(co.getValue("r"));
            chkNoAppt.Checked = "1".Equals(co.getValue("t"));
            chkReOrder.Checked = "1".Equals((co.getValue("u")));
            if (chkReOrder.Checked && co.reorderDate.HasValue)
                dateTimePicker3.Value = co.reorderDate.Value;
            // The CL block is read under 'CL', with lowercase 'cl' used when that is absent.
            editCLxml = co.getValue("CL");
            this.status.Text = co.status;
            if ((object)editCLxml == null) {
                editCLxml = co.getValue("cl");
            }
            // 'CL' is removed before 'page' is read, so a 'page' key inside the nested block
            // cannot be picked up. The saved tab is then selected and the layout indexes are reset
            // to -1.
            string pageless = CNIcomponent.removeXML(xml, "CL");
            int pageInTab = CNIcomponent.getIntFromXML(pageless, "page");
            this.tcCL.SelectedIndex = pageInTab;
            currentCLtab = tcCL.SelectedIndex;
            lastclindex1 = -1;
            lastclindex2 = -1;

            this.reDrawCL(null, null);
            
        }
        /// <summary>
        /// Copies one row of the Rx grid from each field's first control to its partner. The
        /// button's Name is the row number, rows in MedComp.clrx list field labels, and entries
        /// starting with '^' are not fields. Each field has two controls, so offset is twice the
        /// field count of the earlier rows. Example: row 0 with 3 fields and a click on row 1 with
        /// 2 fields give offset 6 and len 10, so cl_7 is copied to cl_8 and cl_9 to cl_10.
        /// </summary>
        private void equalsClick(object sender, EventArgs e)
        {
            int indR = int.Parse(((Button)sender).Name);
            int clrxIndex1 = this.getCLIndex1();
            int clrxIndex2 = this.getCLIndex2();
            if (clrxIndex2 > 2)
                clrxIndex2--;

            int offset = 0;
            for (int i = 0; i < indR; i++) { for (int j = 0; j < MedComp.clrx[clrxIndex1][clrxIndex2][i].Length; j++) if (!MedComp.clrx[clrxIndex1][clrxIndex2][i][j].StartsWith("^")) { offset++; } }
            offset *= 2;
            int len = 0;
            for (int i = 0; i < MedComp.clrx[clrxIndex1][clrxIndex2][indR].Length; i++) if (!MedComp.clrx[clrxIndex1][clrxIndex2][indR][i].StartsWith("^")) len++;
            len = (len * 2) + offset;

            for (int ind = offset; ind < len; ind += 2)
            {
                Control cMe;
                cMe = MedComp.findItem("cl_" + (ind + 2), ((Control)(sender)).Parent);
                if (cMe != null)
                {
                    Control cContesting;
                    cContesting = MedComp.findItem("cl_" + (ind + 1), ((Control)(sender)).Parent);
                    if (cContesting != null)
                        cMe.Text = cContesting.Text;
                }
            }
            // With a supplier catalog, the OD product is also copied to OS in editCLxml.
            if (useABBConcise.Checked || useOGP.Checked || useWis.Checked || useDiv.Checked || useEdr.Checked || this.useCLX.Checked)
                equalsClickForIntegration();
        }
        /// <summary>
        /// Copies the checked catalog's OD product entry to its OS key in the current tab's
        /// section, for example 'ODwis' to 'OSwis'. The prefix stays 'error' when no supplier radio
        /// is checked.
        /// </summary>
        private void equalsClickForIntegration()
        {
            String s = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
            String prefix = "error";
            String dat = "";

            if (useABBConcise.Checked) prefix = "abb";
            else if (useDiv.Checked) prefix = "div";
            else if (useEdr.Checked) prefix = "edr";
            else if (useOGP.Checked) prefix = "ogp";
            else if (useWis.Checked) prefix = "wis";
            else if (useCLX.Checked) prefix = "clx";

            dat = CNIcomponent.getStrFromXML(s, "OD" + prefix);
            s = CNIcomponent.updateXML(s, "OS" + prefix, dat);
            editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, s);
        }

        /// <summary>
        /// Search callback: stores the picked product and checks the matching catalog radio, with a
        /// zero type meaning useABBConcise. Checking the radio runs handleCLCatalogChange, and the
        /// tab is then redrawn. Senders that are not a CLProduct are ignored.
        /// </summary>
        public virtual void fillContact(object sender, searchEventArgs sa) {
            if ((sender is CLProduct)) {
                setCLProduct(sender, sa);
                if (sa.type == 0) {
                    useABBConcise.Checked = true;
                }
                else if (sa.type == normeto.libs.CLProduct.ProductType.WIS)
                    useWis.Checked = true;
                else if (sa.type == normeto.libs.CLProduct.ProductType.OGP)
                    useOGP.Checked = true;
                else if (sa.type == normeto.libs.CLProduct.ProductType.DIV)
                    useDiv.Checked = true;
                else if (sa.type == normeto.libs.CLProduct.ProductType.EDR)
                    useEdr.Checked = true;
                else if (sa.type == normeto.libs.CLProduct.ProductType.CLX)
                    useCLX.Checked = true;
                reDrawCL(null, null);
            }
        }

        /// <summary>
        /// Sizes the form to fit. Height is textBox3's bottom plus 45 pixels; for example, Y 704
        /// and height 130 give 879. If that exceeds the working area, the height is capped and a
        /// scrollbar's width is added to the width. Width is gbCLrx's right edge plus 10, also
        /// capped.
        /// </summary>
        private void fixSize() {
            int i = (this.textBox3.Height + this.textBox3.Location.Y) + 0x2d;
            int j = 0;
            if (i > SystemInformation.WorkingArea.Height) {
                base.Height = SystemInformation.WorkingArea.Height;
                j = SystemInformation.VerticalScrollBarWidth;
            } else {
                base.Height = i;
            }
            int k = ((this.gbCLrx.Location.X + this.gbCLrx.Width) + 10) + j;
            if (k > SystemInformation.WorkingArea.Width) {
                base.Width = SystemInformation.WorkingArea.Width;
            } else {
                base.Width = k;
            }
        }

        /// <summary>
        /// Keeps the notes and appointment controls below gbCLrx, whose height changes as Rx fields
        /// are drawn. Every offset is measured from its bottom edge.
        /// </summary>
        private void gbCLrx_SizeChanged(object sender, EventArgs e) {
            int X = this.gbCLrx.Location.Y + this.gbCLrx.Height;
            this.label4.Location = new Point(8, X + 2);
            this.textBox3.Location = new Point(this.textBox3.Location.X, X + 80);
            this.textBox1.Location = new Point(this.textBox1.Location.X, X + 20);
            this.chkDispAppt.Location = new Point(this.chkDispAppt.Location.X, X + 80);
            this.chkProgAppt.Location = new Point(this.chkProgAppt.Location.X, X + 100);
            this.chkNoAppt.Location = new Point(this.chkNoAppt.Location.X, X + 120);
        }

        /// <summary>
        /// Reads the category radios and returns 0 when none is checked, unlike getCLRadioButton1,
        /// which falls back to 3.
        /// </summary>
        private int getCLIndex1() {
            if (!this.radioButton1.Checked) {
                if (this.radioButton2.Checked)
                    return 1;//Soft
                
                if(this.radioButton3.Checked) {
                    return 2;//Rigid
                }
                if (this.radioButton4.Checked) return 3; //H22
                    
            }
            return 0;//Disposable
        }

        /// <summary>
        /// Design index from 0 to 6; returns 0 when no design radio is checked.
        /// </summary>
        private int getCLIndex2() {
            if (!this.clrxSph.Checked) {
                if (this.clrxToric.Checked)
                    return 1;//Toric
                if (this.clrxBi.Checked)
                    return 2;//Bi
                if (this.clrxMulti.Checked)
                    return 3;//Multi
                if (this.clrxMultiToric.Checked)
                    return 4;//Toric
                if (this.clrxGasPerm.Checked)
                    return 5;//GasPerm
                if (this.clrxScleral.Checked)
                    return 6;//Scleral
            }
            return 0;//Sph
        }

        /// <summary>
        /// Category index used when saving. It returns 3 whenever none of the first three radios is
        /// checked.
        /// </summary>
        public virtual int getCLRadioButton1() {
            if (this.radioButton1.Checked) {
                //Dispo
                return 0;
            } else if (this.radioButton2.Checked) {
                //Soft
                return 1;
            } else if (this.radioButton3.Checked) {
                //Rigid
                return 2;
            } else {//H22
                return 3;
            }
        }

        /// <summary>
        /// Same mapping as getCLIndex2, and also returns 0 when none is checked.
        /// </summary>
        public virtual int getCLRadioButton2() {
            if (this.clrxSph.Checked) {
                return 0;//Sph
            } else if (this.clrxToric.Checked) {
                return 1;//Toric
            } else if (this.clrxBi.Checked) {
                return 2;//Bi
            } else if (this.clrxMulti.Checked) {
                return 3;//Multi
            } else if (this.clrxMultiToric.Checked) {
                return 4;//Toric
            } else if (this.clrxGasPerm.Checked) {
                return 5;//GasPerm
            } else if (this.clrxScleral.Checked) {
                return 6;//Scleral
            }
            return 0;//Sph
        }

        /// <summary>
        /// Builds the selected tab's Rx XML. It starts from the stored section and overlays each
        /// NORMETOTextBox whose name, after its first three characters, parses as a number; for
        /// example 'cl_12' writes key '12', and other names are skipped. It then adds the order
        /// panel's XML and the current radio indexes.
        /// </summary>
        public virtual string getclrx() {
            int key = this.tcCL.SelectedIndex;
            string xml = CNIcomponent.getStrFromXML(this.editCLxml, "CL" + key);
            for (int j = gbCLrx.Controls.Count - 1; j >= 0; j--) {
                Control c = gbCLrx.Controls[j];
                if (c is normeto.libs.NORMETOTextBox) {
                    try {
                        int n = int.Parse(c.Name.Substring(3));
                        xml = CNIcomponent.updateXML(xml, "" + n, c.Text);
                    } catch (Exception) {
                        continue;
                    }
                }
            }
            if (gbCLrx.Controls["clOrderPanel1"] != null)
                xml = ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(xml);
            xml = CNIcomponent.updateXML(xml, "i1", this.getCLRadioButton1().ToString());
            xml = CNIcomponent.updateXML(xml, "i2", this.getCLRadioButton2().ToString());
            return xml;
        }
        /// <summary>
        /// Reads the order defaults once and applies them. Row 0 fills both quantity combos, row 1
        /// both product combos and row 2 the status list, without picking defaults. A starred
        /// second entry in rows 3, 4, 6 and 7 sets status printing, show balances, latest patient
        /// info and swapped header panels. Row 5 ticks the invoice header when it is empty or its
        /// first entry is starred.
        /// </summary>
        private void getDefs() {
            if (this.defs == null) {
                this.defs = this.admin.readCLOrderDefaults();
                this.setCB(this.comboBox3, this.defs[0], false);
                this.setCB(this.comboBox4, this.defs[0], false);
                this.setCB(this.comboBox5, this.defs[1], false);
                this.setCB(this.comboBox6, this.defs[1], false);
                this.setCB(this.status, this.defs[2], false);
                if (this.defs[3].Length > 1 && this.defs[3][1].StartsWith("*")) {
                    this.printStatus = 1;
                } else {
                    this.printStatus = 0;
                }
                if (this.defs[4].Length > 1 && this.defs[4][1].StartsWith("*")) {
                    this.checkBox3.Checked = true;
                }
                if (this.defs[5].Length < 1 || this.defs[5][0].StartsWith("*")) {
                    this.printInvoiceHeader.Checked = true;
                }
                if (this.defs[6].Length > 1 && this.defs[6][1].StartsWith("*")) {
                    this.displayLatestPatientInfo = true;
                }
                if (this.defs[7].Length > 1 && defs[7][1].StartsWith("*")) {
                    panel4.Location = new Point(-5, 2);
                    panel5.Location = new Point(630, 2);
                }
            }
        }

        /// <summary>
        /// Location 1 is used without multi-location or when nothing is selected.
        /// </summary>
        private int getLocationID() {
            if (!this.admin.multiLocation || this.cmbLocation.SelectedIndex == -1) {
                return 1;
            }
            return ((NORMETOLocation)this.cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Loads the patient once when the account id is positive. Later calls return the cached
        /// patient and, when audit logging is on, create a fresh view record for it.
        /// </summary>
        private Patient getPat(out AddWrapper alAddWrap) {
            if (this.pat == null && acctid > 0) {
                this.pat = this.admin.getPatient(this.acctid, out alAddWrap);
            } else {
                if (AuditLog_Status.auditLogIsEnabled()) {
                    AuditLog_RecordAction au = new AuditLog_RecordAction(pat.acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.PatientPage, NORMETOAdmin.DataActionType.View);
                    alAddWrap = new AddWrapper(au);
                } else alAddWrap = null;
            }
            return this.pat;
        }

        /// <summary>
        /// Serializes the order fields under keys 'a' to 'u'. Key 's' holds 1 for shipOffice, 2 for
        /// shipPat, 3 for shipBill, and 0 for shipNone or no choice. The nested CL block, the
        /// selected tab as 'page' and the re-order flag follow, and displayOrder reads the same
        /// keys.
        /// </summary>
        private string getXML() {
            StringBuilder sb = new StringBuilder();
            sb.Append(CNIcomponent.makexml(this.cmbTo.Text, "a"));
            sb.Append(CNIcomponent.makexml(this.patTB.Text, "b"));
            sb.Append(CNIcomponent.makexml(this.textBox5.Text, "c"));
            sb.Append(CNIcomponent.makexml(this.textBox6.Text, "d"));
            sb.Append(CNIcomponent.makexml(this.comboBox3.Text, "e"));
            sb.Append(CNIcomponent.makexml(this.comboBox4.Text, "f"));
            sb.Append(CNIcomponent.makexml(this.comboBox5.Text, "g"));
            sb.Append(CNIcomponent.makexml(this.comboBox6.Text, "h"));
            sb.Append(CNIcomponent.makexml(this.textBox9.Text, "i"));
            sb.Append(CNIcomponent.makexml(this.textBox10.Text, "j"));
            sb.Append(CNIcomponent.makexml(this.textBox1.Text, "k"));
            sb.Append(CNIcomponent.makexml(this.textBox3.Text, "l"));
            sb.Append(CNIcomponent.makexml(this.checkBox1.Checked, "m"));
            sb.Append(CNIcomponent.makexml(this.textBox7.Text, "n"));
            sb.Append(CNIcomponent.makexml(this.empCMB.Text, "o"));
            sb.Append(CNIcomponent.makexml(this.optiCMB.Text, "p"));
            sb.Append(CNIcomponent.makexml(this.chkDispAppt.Checked, "q"));
            sb.Append(CNIcomponent.makexml(this.chkProgAppt.Checked, "r"));
            sb.Append(CNIcomponent.makexml(this.shipNone.Checked ? 0
                                            : this.shipOffice.Checked ? 1
                                            : this.shipPat.Checked ? 2
                                            : this.shipBill.Checked ? 3
                                            : 0
                                            , "s"));
            sb.Append(CNIcomponent.makexml(this.chkNoAppt.Checked, "t"));
            // The current tab's edits are saved into editCLxml before it is appended: the full Rx
            // for the default radio, and only the notes and order panel for supplier catalogs.
            if (!this.useABBConcise.Checked && !this.useWis.Checked && !this.useOGP.Checked && !this.useDiv.Checked && !this.useEdr.Checked && !this.useCLX.Checked)
                saveEditCLRX();
            else
                saveCLNotes();
            sb.Append(CNIcomponent.makexml(this.editCLxml, "CL"));
            sb.Append(CNIcomponent.makexml(this.tcCL.SelectedIndex, "page"));
            sb.Append(CNIcomponent.makexml(chkReOrder.Checked, "u"));
            return sb.ToString();
        }

        /// <summary>
        /// Offers a supplier's catalog only when its ordering is set up and active for this
        /// order's location (the supplier settings of Admin, Integrations). A catalog already
        /// chosen on the order stays usable.
        /// </summary>
        private void checkCLSettings() {
            int locid = getLocationID();
            useABBConcise.Enabled = useABBConcise.Checked || clSettingsActive(NORMETOAdmin.INI_FID_Types.ABBConciseSettings, locid);
            useWis.Enabled = useWis.Checked || clSettingsActive(NORMETOAdmin.INI_FID_Types.WISSettings, locid);
            useOGP.Enabled = useOGP.Checked || clSettingsActive(NORMETOAdmin.INI_FID_Types.OGPSettings, locid);
            useDiv.Enabled = useDiv.Checked || clSettingsActive(NORMETOAdmin.INI_FID_Types.DivOptSettings, locid);
            useEdr.Enabled = useEdr.Checked || clSettingsActive(NORMETOAdmin.INI_FID_Types.EDrSettings, locid);
            useCLX.Enabled = useCLX.Checked || clSettingsActive(NORMETOAdmin.INI_FID_Types.ClxSettings, locid);
        }

        /// <summary>
        /// An empty setting means the catalog is inactive; otherwise the location's CLOrderSettings
        /// entry decides.
        /// </summary>
        private bool clSettingsActive(NORMETOAdmin.INI_FID_Types type, int locid) {
            string xml = admin.getINIData(type);
            if (string.IsNullOrEmpty(xml)) return false;
            return new CLOrderSettings(xml, locid).active;
        }

        /// <summary>
        /// Applies a catalog change. button9 is shown with the supplier's caption only for supplier
        /// catalogs, all six flags are written into the current tab's section, the search button
        /// replaces the lens-type panels, and the tab is redrawn. The use* handlers call it only
        /// when their radio becomes checked, so a switch runs it once.
        /// </summary>
        private void handleCLCatalogChange() {
            button9.Visible = (useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked);
            if (this.useABBConcise.Checked) {
                this.button9.Text = "ABB Optical";
            }
            else if (useWis.Checked) button9.Text = "WVA Order";
            else if (useOGP.Checked) button9.Text = "OOGP Order";
            else if (useDiv.Checked) button9.Text = "Diversified Opt";
            else if (useEdr.Checked) button9.Text = "E-Dr Order";
            else if (useCLX.Checked) button9.Text = "CLX Order";
            else button9.Text = "";
            String s = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
            if (s == null) {
                s = "";
            }
            s = CNIcomponent.updateXML(s, "abb", this.useABBConcise.Checked);
            s = CNIcomponent.updateXML(s, "div", this.useDiv.Checked);
            s = CNIcomponent.updateXML(s, "wis", this.useWis.Checked);
            s = CNIcomponent.updateXML(s, "ogp", this.useOGP.Checked);
            s = CNIcomponent.updateXML(s, "edr", this.useEdr.Checked);
            s = CNIcomponent.updateXML(s, "clx", this.useCLX.Checked);

            editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, s);
            bool isABB = (useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked);
            btnSearchInven.Visible = isABB;
            panel1.Visible = !isABB;
            panel2.Visible = !isABB;
            reDrawCL(null, null);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events. The tab control is owner-drawn
        /// and gets its pages from tcCLStuff. Most category and design radios share reDrawCL,
        /// radioButton3 and radioButton4 have their own handlers, and clrxMulti has none.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(printCLorder));
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPatient = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.patTB = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button10 = new System.Windows.Forms.Button();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBox9 = new System.Windows.Forms.TextBox();
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.cmbTo = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.button2 = new System.Windows.Forms.Button();
            this.gbCLrx = new System.Windows.Forms.GroupBox();
            this.btnSearchInven = new System.Windows.Forms.Button();
            this.gbUseCLRX = new System.Windows.Forms.Panel();
            this.useCLX = new System.Windows.Forms.RadioButton();
            this.useCrystalRX = new System.Windows.Forms.RadioButton();
            this.useABBConcise = new System.Windows.Forms.RadioButton();
            this.useDiv = new System.Windows.Forms.RadioButton();
            this.useEdr = new System.Windows.Forms.RadioButton();
            this.useOGP = new System.Windows.Forms.RadioButton();
            this.useWis = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.tcCL = new System.Windows.Forms.TabControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.clrxScleral = new System.Windows.Forms.RadioButton();
            this.clrxGasPerm = new System.Windows.Forms.RadioButton();
            this.clrxMultiToric = new System.Windows.Forms.RadioButton();
            this.clrxMulti = new System.Windows.Forms.RadioButton();
            this.clrxBi = new System.Windows.Forms.RadioButton();
            this.clrxToric = new System.Windows.Forms.RadioButton();
            this.clrxSph = new System.Windows.Forms.RadioButton();
            this.tabPage22 = new System.Windows.Forms.TabPage();
            this.tabPage23 = new System.Windows.Forms.TabPage();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.button3 = new System.Windows.Forms.Button();
            this.status = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.textBox19 = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.textBox20 = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button17 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.printInvoiceHeader = new System.Windows.Forms.CheckBox();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.empCMB = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.optiCMB = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkDispAppt = new System.Windows.Forms.CheckBox();
            this.chkProgAppt = new System.Windows.Forms.CheckBox();
            this.shipNone = new System.Windows.Forms.RadioButton();
            this.shipOffice = new System.Windows.Forms.RadioButton();
            this.shipPat = new System.Windows.Forms.RadioButton();
            this.shipBill = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.button23 = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            this.chkReOrder = new System.Windows.Forms.CheckBox();
            this.chkNoAppt = new System.Windows.Forms.CheckBox();
            this.button11 = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.listView1 = new NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.button21 = new System.Windows.Forms.Button();
            this.ImportCLRX1 = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.listView7 = new NORMETOListView();
            this.columnHeader36 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader51 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader52 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader37 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader65 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader66 = new System.Windows.Forms.ColumnHeader();
            this.clOrderPanel1 = new Callaren.CLOrderPanel();
            this.groupBox1.SuspendLayout();
            this.gbCLrx.SuspendLayout();
            this.gbUseCLRX.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 147);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Order Date:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "M/dd/yyyy";
            this.dateTimePicker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(83, 145);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(112, 22);
            this.dateTimePicker1.TabIndex = 14;
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "M/dd/yyyy";
            this.dateTimePicker2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(83, 169);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(112, 22);
            this.dateTimePicker2.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 171);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Due Date:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPatient
            // 
            this.lblPatient.AutoSize = true;
            this.lblPatient.Location = new System.Drawing.Point(2, 10);
            this.lblPatient.Name = "lblPatient";
            this.lblPatient.Size = new System.Drawing.Size(61, 18);
            this.lblPatient.TabIndex = 4;
            this.lblPatient.Text = "Patient:";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 624);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 23);
            this.label4.TabIndex = 355;
            this.label4.Text = "Vendor Notes:";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(24, 640);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(752, 48);
            this.textBox1.TabIndex = 26;
            // 
            // patTB
            // 
            this.patTB.AcceptsReturn = true;
            this.patTB.Location = new System.Drawing.Point(69, 3);
            this.patTB.Multiline = true;
            this.patTB.Name = "patTB";
            this.patTB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.patTB.Size = new System.Drawing.Size(286, 112);
            this.patTB.TabIndex = 9;
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(24, 704);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox3.Size = new System.Drawing.Size(448, 130);
            this.textBox3.TabIndex = 28;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(356, 89);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(131, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Create New Order";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(389, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(200, 23);
            this.label10.TabIndex = 365;
            this.label10.Text = "Contact Lens Order";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 23);
            this.label9.TabIndex = 369;
            this.label9.Text = "Quantity:";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(80, 18);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(40, 23);
            this.label12.TabIndex = 370;
            this.label12.Text = "OD:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button10);
            this.groupBox1.Controls.Add(this.comboBox6);
            this.groupBox1.Controls.Add(this.comboBox5);
            this.groupBox1.Controls.Add(this.comboBox4);
            this.groupBox1.Controls.Add(this.comboBox3);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.textBox9);
            this.groupBox1.Controls.Add(this.textBox10);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Location = new System.Drawing.Point(0, 192);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(456, 71);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            // 
            // button10
            // 
            this.button10.BackColor = System.Drawing.Color.LightSteelBlue;
            this.button10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button10.ForeColor = System.Drawing.Color.White;
            this.button10.Location = new System.Drawing.Point(8, 40);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(66, 23);
            this.button10.TabIndex = 518;
            this.button10.Text = "Trials";
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Visible = false;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // comboBox6
            // 
            this.comboBox6.Location = new System.Drawing.Point(288, 43);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size(160, 26);
            this.comboBox6.TabIndex = 4;
            // 
            // comboBox5
            // 
            this.comboBox5.Location = new System.Drawing.Point(288, 16);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(160, 26);
            this.comboBox5.TabIndex = 2;
            // 
            // comboBox4
            // 
            this.comboBox4.Location = new System.Drawing.Point(112, 43);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(64, 26);
            this.comboBox4.TabIndex = 3;
            // 
            // comboBox3
            // 
            this.comboBox3.Location = new System.Drawing.Point(112, 16);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(64, 26);
            this.comboBox3.TabIndex = 1;
            this.comboBox3.EnabledChanged += new System.EventHandler(this.comboBox3_EnabledChanged);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(456, 48);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(144, 23);
            this.label14.TabIndex = 378;
            this.label14.Text = "OS Manufacturer:";
            this.label14.Visible = false;
            // 
            // textBox9
            // 
            this.textBox9.Location = new System.Drawing.Point(608, 16);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new System.Drawing.Size(152, 26);
            this.textBox9.TabIndex = 375;
            this.textBox9.Visible = false;
            // 
            // textBox10
            // 
            this.textBox10.Location = new System.Drawing.Point(608, 48);
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new System.Drawing.Size(152, 26);
            this.textBox10.TabIndex = 376;
            this.textBox10.Visible = false;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(184, 43);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(104, 23);
            this.label11.TabIndex = 374;
            this.label11.Text = "OS Product:";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(184, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(104, 23);
            this.label8.TabIndex = 373;
            this.label8.Text = "OD Product:";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(80, 43);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(40, 23);
            this.label13.TabIndex = 372;
            this.label13.Text = "OS:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(456, 16);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(152, 23);
            this.label15.TabIndex = 377;
            this.label15.Text = "OD Manufacturer:";
            this.label15.Visible = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(483, 236);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 20);
            this.checkBox1.TabIndex = 22;
            this.checkBox1.Text = "Warranty";
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(6, 5);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(28, 18);
            this.lblTo.TabIndex = 366;
            this.lblTo.Text = "To:";
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(41, 26);
            this.txtTo.Multiline = true;
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(298, 88);
            this.txtTo.TabIndex = 10;
            this.txtTo.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 118);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(49, 16);
            this.label6.TabIndex = 368;
            this.label6.Text = "Phone:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(184, 119);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 16);
            this.label7.TabIndex = 369;
            this.label7.Text = "Fax:";
            // 
            // textBox5
            // 
            this.textBox5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox5.Location = new System.Drawing.Point(59, 118);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(106, 22);
            this.textBox5.TabIndex = 11;
            // 
            // textBox6
            // 
            this.textBox6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox6.Location = new System.Drawing.Point(218, 116);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(121, 22);
            this.textBox6.TabIndex = 12;
            // 
            // cmbTo
            // 
            this.cmbTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTo.Location = new System.Drawing.Point(41, 2);
            this.cmbTo.Name = "cmbTo";
            this.cmbTo.Size = new System.Drawing.Size(298, 26);
            this.cmbTo.Sorted = true;
            this.cmbTo.TabIndex = 8;
            this.cmbTo.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox2.Location = new System.Drawing.Point(393, 35);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(168, 24);
            this.comboBox2.TabIndex = 0;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(488, 117);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(61, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Print";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // gbCLrx
            // 
            this.gbCLrx.Controls.Add(this.clOrderPanel1);
            this.gbCLrx.Controls.Add(this.btnSearchInven);
            this.gbCLrx.Controls.Add(this.gbUseCLRX);
            this.gbCLrx.Controls.Add(this.panel2);
            this.gbCLrx.Controls.Add(this.tcCL);
            this.gbCLrx.Controls.Add(this.panel1);
            this.gbCLrx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbCLrx.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.gbCLrx.Location = new System.Drawing.Point(0, 291);
            this.gbCLrx.Name = "gbCLrx";
            this.gbCLrx.Size = new System.Drawing.Size(980, 344);
            this.gbCLrx.TabIndex = 24;
            this.gbCLrx.TabStop = false;
            this.gbCLrx.SizeChanged += new System.EventHandler(this.gbCLrx_SizeChanged);
            // 
            // btnSearchInven
            // 
            this.btnSearchInven.BackColor = System.Drawing.Color.Navy;
            this.btnSearchInven.Enabled = false;
            this.btnSearchInven.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearchInven.ForeColor = System.Drawing.Color.White;
            this.btnSearchInven.Location = new System.Drawing.Point(843, 13);
            this.btnSearchInven.Name = "btnSearchInven";
            this.btnSearchInven.Size = new System.Drawing.Size(125, 24);
            this.btnSearchInven.TabIndex = 407;
            this.btnSearchInven.Text = "Search Inventory";
            this.btnSearchInven.UseVisualStyleBackColor = false;
            this.btnSearchInven.Visible = false;
            this.btnSearchInven.Click += new System.EventHandler(this.btnSearchInven_Click);
            // 
            // gbUseCLRX
            // 
            this.gbUseCLRX.Controls.Add(this.useCLX);
            this.gbUseCLRX.Controls.Add(this.useCrystalRX);
            this.gbUseCLRX.Controls.Add(this.useABBConcise);
            this.gbUseCLRX.Controls.Add(this.useDiv);
            this.gbUseCLRX.Controls.Add(this.useEdr);
            this.gbUseCLRX.Controls.Add(this.useOGP);
            this.gbUseCLRX.Controls.Add(this.useWis);
            this.gbUseCLRX.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.gbUseCLRX.Location = new System.Drawing.Point(655, 40);
            this.gbUseCLRX.Name = "gbUseCLRX";
            this.gbUseCLRX.Size = new System.Drawing.Size(318, 24);
            this.gbUseCLRX.TabIndex = 406;
            // 
            // useCLX
            // 
            this.useCLX.AutoSize = true;
            this.useCLX.Location = new System.Drawing.Point(133, 2);
            this.useCLX.Name = "useCLX";
            this.useCLX.Size = new System.Drawing.Size(52, 20);
            this.useCLX.TabIndex = 411;
            this.useCLX.Text = "CLX";
            this.useCLX.UseVisualStyleBackColor = true;
            this.useCLX.CheckedChanged += new System.EventHandler(this.useCLX_CheckedChanged);
            // 
            // useCrystalRX
            // 
            this.useCrystalRX.AutoSize = true;
            this.useCrystalRX.Checked = true;
            this.useCrystalRX.Location = new System.Drawing.Point(3, 3);
            this.useCrystalRX.Name = "useCrystalRX";
            this.useCrystalRX.Size = new System.Drawing.Size(92, 20);
            this.useCrystalRX.TabIndex = 404;
            this.useCrystalRX.TabStop = true;
            this.useCrystalRX.Text = "default RX";
            this.useCrystalRX.UseVisualStyleBackColor = true;
            this.useCrystalRX.CheckedChanged += new System.EventHandler(this.useCrystalRX_CheckedChanged);
            // 
            // useABBConcise
            // 
            this.useABBConcise.AutoSize = true;
            this.useABBConcise.Location = new System.Drawing.Point(101, 3);
            this.useABBConcise.Name = "useABBConcise";
            this.useABBConcise.Size = new System.Drawing.Size(53, 20);
            this.useABBConcise.TabIndex = 405;
            this.useABBConcise.Text = "ABB";
            this.useABBConcise.UseVisualStyleBackColor = true;
            this.useABBConcise.CheckedChanged += new System.EventHandler(this.useABBConcise_CheckedChanged);
            // 
            // useDiv
            // 
            this.useDiv.AutoSize = true;
            this.useDiv.Location = new System.Drawing.Point(307, 3);
            this.useDiv.Name = "useDiv";
            this.useDiv.Size = new System.Drawing.Size(72, 20);
            this.useDiv.TabIndex = 409;
            this.useDiv.Text = "Div Opt";
            this.useDiv.UseVisualStyleBackColor = true;
            this.useDiv.CheckedChanged += new System.EventHandler(this.useDiv_CheckedChanged);
            // 
            // useEdr
            // 
            this.useEdr.AutoSize = true;
            this.useEdr.Location = new System.Drawing.Point(378, 3);
            this.useEdr.Name = "useEdr";
            this.useEdr.Size = new System.Drawing.Size(52, 20);
            this.useEdr.TabIndex = 410;
            this.useEdr.Text = "E-Dr";
            this.useEdr.UseVisualStyleBackColor = true;
            this.useEdr.CheckedChanged += new System.EventHandler(this.useEdr_CheckedChanged);
            // 
            // useOGP
            // 
            this.useOGP.AutoSize = true;
            this.useOGP.Location = new System.Drawing.Point(158, 3);
            this.useOGP.Name = "useOGP";
            this.useOGP.Size = new System.Drawing.Size(65, 20);
            this.useOGP.TabIndex = 408;
            this.useOGP.Text = "OOGP";
            this.useOGP.UseVisualStyleBackColor = true;
            this.useOGP.CheckedChanged += new System.EventHandler(this.useOGP_CheckedChanged);
            // 
            // useWis
            // 
            this.useWis.AutoSize = true;
            this.useWis.Location = new System.Drawing.Point(229, 3);
            this.useWis.Name = "useWis";
            this.useWis.Size = new System.Drawing.Size(72, 20);
            this.useWis.TabIndex = 407;
            this.useWis.Text = "Wis Vis";
            this.useWis.UseVisualStyleBackColor = true;
            this.useWis.CheckedChanged += new System.EventHandler(this.useWis_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton4);
            this.panel2.Controls.Add(this.radioButton3);
            this.panel2.Controls.Add(this.radioButton2);
            this.panel2.Controls.Add(this.radioButton1);
            this.panel2.Location = new System.Drawing.Point(8, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(340, 20);
            this.panel2.TabIndex = 0;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(252, 0);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(74, 20);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "Ortho-K";
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(171, 0);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(59, 20);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "Rigid";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(108, 0);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(51, 20);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "Soft";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(8, 0);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(95, 20);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Disposable";
            this.radioButton1.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // tcCL
            // 
            this.tcCL.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tcCL.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tcCL.Enabled = false;
            this.tcCL.Location = new System.Drawing.Point(348, 12);
            this.tcCL.Name = "tcCL";
            this.tcCL.SelectedIndex = 0;
            this.tcCL.Size = new System.Drawing.Size(432, 28);
            this.tcCL.TabIndex = 150;
            this.tcCL.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tcCL_DrawItem);
            this.tcCL.SelectedIndexChanged += new System.EventHandler(this.reDrawCL);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.clrxScleral);
            this.panel1.Controls.Add(this.clrxGasPerm);
            this.panel1.Controls.Add(this.clrxMultiToric);
            this.panel1.Controls.Add(this.clrxMulti);
            this.panel1.Controls.Add(this.clrxBi);
            this.panel1.Controls.Add(this.clrxToric);
            this.panel1.Controls.Add(this.clrxSph);
            this.panel1.Location = new System.Drawing.Point(8, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(644, 24);
            this.panel1.TabIndex = 1;
            // 
            // clrxScleral
            // 
            this.clrxScleral.AutoSize = true;
            this.clrxScleral.Location = new System.Drawing.Point(524, 2);
            this.clrxScleral.Name = "clrxScleral";
            this.clrxScleral.Size = new System.Drawing.Size(122, 20);
            this.clrxScleral.TabIndex = 7;
            this.clrxScleral.Text = "Custom Scleral";
            this.clrxScleral.Visible = false;
            this.clrxScleral.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxGasPerm
            // 
            this.clrxGasPerm.AutoSize = true;
            this.clrxGasPerm.Location = new System.Drawing.Point(440, 2);
            this.clrxGasPerm.Name = "clrxGasPerm";
            this.clrxGasPerm.Size = new System.Drawing.Size(88, 20);
            this.clrxGasPerm.TabIndex = 5;
            this.clrxGasPerm.Text = "Gas Perm";
            this.clrxGasPerm.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxMultiToric
            // 
            this.clrxMultiToric.AutoSize = true;
            this.clrxMultiToric.Location = new System.Drawing.Point(348, 2);
            this.clrxMultiToric.Name = "clrxMultiToric";
            this.clrxMultiToric.Size = new System.Drawing.Size(92, 20);
            this.clrxMultiToric.TabIndex = 4;
            this.clrxMultiToric.Text = "Multi-Toric";
            this.clrxMultiToric.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxMulti
            // 
            this.clrxMulti.AutoSize = true;
            this.clrxMulti.Location = new System.Drawing.Point(252, 2);
            this.clrxMulti.Name = "clrxMulti";
            this.clrxMulti.Size = new System.Drawing.Size(88, 20);
            this.clrxMulti.TabIndex = 3;
            this.clrxMulti.Text = "Multifocal";
            // 
            // clrxBi
            // 
            this.clrxBi.AutoSize = true;
            this.clrxBi.Location = new System.Drawing.Point(171, 2);
            this.clrxBi.Name = "clrxBi";
            this.clrxBi.Size = new System.Drawing.Size(70, 20);
            this.clrxBi.TabIndex = 2;
            this.clrxBi.Text = "Bifocal";
            this.clrxBi.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxToric
            // 
            this.clrxToric.AutoSize = true;
            this.clrxToric.Location = new System.Drawing.Point(108, 2);
            this.clrxToric.Name = "clrxToric";
            this.clrxToric.Size = new System.Drawing.Size(57, 20);
            this.clrxToric.TabIndex = 1;
            this.clrxToric.Text = "Toric";
            this.clrxToric.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // clrxSph
            // 
            this.clrxSph.AutoSize = true;
            this.clrxSph.Checked = true;
            this.clrxSph.Location = new System.Drawing.Point(8, 2);
            this.clrxSph.Name = "clrxSph";
            this.clrxSph.Size = new System.Drawing.Size(72, 20);
            this.clrxSph.TabIndex = 0;
            this.clrxSph.TabStop = true;
            this.clrxSph.Text = "Sphere";
            this.clrxSph.CheckedChanged += new System.EventHandler(this.reDrawCL);
            // 
            // tabPage22
            // 
            this.tabPage22.Location = new System.Drawing.Point(4, 28);
            this.tabPage22.Name = "tabPage22";
            this.tabPage22.Size = new System.Drawing.Size(424, 0);
            this.tabPage22.TabIndex = 1;
            this.tabPage22.Text = "Contact Lens Rx 1";
            // 
            // tabPage23
            // 
            this.tabPage23.Location = new System.Drawing.Point(4, 28);
            this.tabPage23.Name = "tabPage23";
            this.tabPage23.Size = new System.Drawing.Size(424, 0);
            this.tabPage23.TabIndex = 2;
            this.tabPage23.Text = "Contact Lens Rx 2";
            this.tabPage23.Visible = false;
            // 
            // tabPage14
            // 
            this.tabPage14.Location = new System.Drawing.Point(4, 28);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Size = new System.Drawing.Size(424, 0);
            this.tabPage14.TabIndex = 3;
            this.tabPage14.Text = "Contact Lens Rx 3";
            this.tabPage14.Visible = false;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(488, 89);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(61, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "Edit";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.EnabledChanged += new System.EventHandler(this.button3_EnabledChanged);
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // status
            // 
            this.status.Location = new System.Drawing.Point(131, 165);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(224, 26);
            this.status.TabIndex = 18;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(71, 166);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(54, 17);
            this.label16.TabIndex = 371;
            this.label16.Text = "Status:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.Enabled = false;
            this.button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(356, 117);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(131, 23);
            this.button4.TabIndex = 3;
            this.button4.Text = "Change Status";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.Navy;
            this.button5.Enabled = false;
            this.button5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(356, 146);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(131, 23);
            this.button5.TabIndex = 5;
            this.button5.Text = "Delete Order";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.Navy;
            this.button6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(489, 146);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(61, 23);
            this.button6.TabIndex = 6;
            this.button6.Text = "Rslip";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(744, 206);
            this.textBox7.MaxLength = 10;
            this.textBox7.Name = "textBox7";
            this.textBox7.ReadOnly = true;
            this.textBox7.Size = new System.Drawing.Size(96, 26);
            this.textBox7.TabIndex = 475;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.Location = new System.Drawing.Point(629, 206);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(109, 17);
            this.label34.TabIndex = 476;
            this.label34.Text = "Dispense Date:";
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.Navy;
            this.button7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(577, 244);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(77, 23);
            this.button7.TabIndex = 7;
            this.button7.Text = "Dispense";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.BackColor = System.Drawing.Color.Navy;
            this.button8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.Location = new System.Drawing.Point(551, 145);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(83, 23);
            this.button8.TabIndex = 494;
            this.button8.Text = "View Log";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button15
            // 
            this.button15.BackColor = System.Drawing.Color.Navy;
            this.button15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button15.ForeColor = System.Drawing.Color.White;
            this.button15.Location = new System.Drawing.Point(357, 173);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(130, 24);
            this.button15.TabIndex = 4;
            this.button15.Text = "Go to Billing Page";
            this.button15.UseVisualStyleBackColor = false;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // textBox19
            // 
            this.textBox19.Location = new System.Drawing.Point(351, 3);
            this.textBox19.Name = "textBox19";
            this.textBox19.ReadOnly = true;
            this.textBox19.Size = new System.Drawing.Size(85, 26);
            this.textBox19.TabIndex = 3;
            this.textBox19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label51.Location = new System.Drawing.Point(227, 8);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(115, 16);
            this.label51.TabIndex = 488;
            this.label51.Text = "Insurance Balance";
            // 
            // textBox20
            // 
            this.textBox20.Location = new System.Drawing.Point(121, 3);
            this.textBox20.Name = "textBox20";
            this.textBox20.ReadOnly = true;
            this.textBox20.Size = new System.Drawing.Size(85, 26);
            this.textBox20.TabIndex = 2;
            this.textBox20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.Location = new System.Drawing.Point(3, 8);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(100, 16);
            this.label52.TabIndex = 486;
            this.label52.Text = "Patient Balance";
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox3.Location = new System.Drawing.Point(483, 200);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(120, 20);
            this.checkBox3.TabIndex = 496;
            this.checkBox3.Text = "Show Balances";
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button17);
            this.panel3.Controls.Add(this.textBox19);
            this.panel3.Controls.Add(this.label52);
            this.panel3.Controls.Add(this.label51);
            this.panel3.Controls.Add(this.textBox20);
            this.panel3.Location = new System.Drawing.Point(6, 263);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(497, 31);
            this.panel3.TabIndex = 497;
            this.panel3.Visible = false;
            // 
            // button17
            // 
            this.button17.BackColor = System.Drawing.Color.White;
            this.button17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button17.Location = new System.Drawing.Point(442, 7);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(55, 22);
            this.button17.TabIndex = 490;
            this.button17.Text = "refresh";
            this.button17.UseVisualStyleBackColor = false;
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // button9
            // 
            this.button9.BackColor = System.Drawing.Color.LightSteelBlue;
            this.button9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button9.ForeColor = System.Drawing.Color.White;
            this.button9.Location = new System.Drawing.Point(488, 174);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(148, 23);
            this.button9.TabIndex = 498;
            this.button9.Text = "ABB Optical Group";
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Visible = false;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // printInvoiceHeader
            // 
            this.printInvoiceHeader.AutoSize = true;
            this.printInvoiceHeader.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printInvoiceHeader.Location = new System.Drawing.Point(483, 218);
            this.printInvoiceHeader.Name = "printInvoiceHeader";
            this.printInvoiceHeader.Size = new System.Drawing.Size(142, 20);
            this.printInvoiceHeader.TabIndex = 499;
            this.printInvoiceHeader.Text = "Print Invoice Header";
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Enabled = false;
            this.cmbLocation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbLocation.Location = new System.Drawing.Point(410, 62);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(230, 24);
            this.cmbLocation.TabIndex = 503;
            this.cmbLocation.Visible = false;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label56.Location = new System.Drawing.Point(354, 65);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(57, 16);
            this.label56.TabIndex = 504;
            this.label56.Text = "Location";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            // 
            // empCMB
            // 
            this.empCMB.Location = new System.Drawing.Point(744, 235);
            this.empCMB.Name = "empCMB";
            this.empCMB.Size = new System.Drawing.Size(224, 26);
            this.empCMB.TabIndex = 505;
            this.empCMB.SelectedIndexChanged += new System.EventHandler(this.empCMB_SelectedIndexChanged);
            this.empCMB.EnabledChanged += new System.EventHandler(this.empCMB_EnabledChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(672, 238);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 17);
            this.label3.TabIndex = 506;
            this.label3.Text = "Provider:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // optiCMB
            // 
            this.optiCMB.Location = new System.Drawing.Point(744, 264);
            this.optiCMB.Name = "optiCMB";
            this.optiCMB.Size = new System.Drawing.Size(224, 26);
            this.optiCMB.TabIndex = 507;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(657, 267);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 17);
            this.label5.TabIndex = 508;
            this.label5.Text = "Technician:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkDispAppt
            // 
            this.chkDispAppt.AutoSize = true;
            this.chkDispAppt.Location = new System.Drawing.Point(484, 704);
            this.chkDispAppt.Name = "chkDispAppt";
            this.chkDispAppt.Size = new System.Drawing.Size(277, 22);
            this.chkDispAppt.TabIndex = 509;
            this.chkDispAppt.Text = "Requires A Dispensing Appointment";
            this.chkDispAppt.UseVisualStyleBackColor = true;
            this.chkDispAppt.CheckedChanged += new System.EventHandler(this.chkDispAppt_CheckedChanged);
            // 
            // chkProgAppt
            // 
            this.chkProgAppt.AutoSize = true;
            this.chkProgAppt.Location = new System.Drawing.Point(484, 732);
            this.chkProgAppt.Name = "chkProgAppt";
            this.chkProgAppt.Size = new System.Drawing.Size(262, 22);
            this.chkProgAppt.TabIndex = 510;
            this.chkProgAppt.Text = "Requires A Progress Appointment";
            this.chkProgAppt.UseVisualStyleBackColor = true;
            this.chkProgAppt.CheckedChanged += new System.EventHandler(this.chkProgAppt_CheckedChanged);
            // 
            // shipNone
            // 
            this.shipNone.AutoSize = true;
            this.shipNone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.shipNone.Location = new System.Drawing.Point(198, 140);
            this.shipNone.Name = "shipNone";
            this.shipNone.Size = new System.Drawing.Size(60, 20);
            this.shipNone.TabIndex = 511;
            this.shipNone.Text = "Stock";
            this.shipNone.UseVisualStyleBackColor = true;
            // 
            // shipOffice
            // 
            this.shipOffice.AutoSize = true;
            this.shipOffice.Checked = true;
            this.shipOffice.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.shipOffice.Location = new System.Drawing.Point(92, 121);
            this.shipOffice.Name = "shipOffice";
            this.shipOffice.Size = new System.Drawing.Size(104, 20);
            this.shipOffice.TabIndex = 512;
            this.shipOffice.TabStop = true;
            this.shipOffice.Text = "Ship to Office";
            this.shipOffice.UseVisualStyleBackColor = true;
            // 
            // shipPat
            // 
            this.shipPat.AutoSize = true;
            this.shipPat.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.shipPat.Location = new System.Drawing.Point(198, 121);
            this.shipPat.Name = "shipPat";
            this.shipPat.Size = new System.Drawing.Size(163, 20);
            this.shipPat.TabIndex = 513;
            this.shipPat.Text = "Ship to Patient Address";
            this.shipPat.UseVisualStyleBackColor = true;
            this.shipPat.CheckedChanged += new System.EventHandler(this.shipPat_CheckedChanged);
            // 
            // shipBill
            // 
            this.shipBill.AutoSize = true;
            this.shipBill.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.shipBill.Location = new System.Drawing.Point(92, 140);
            this.shipBill.Name = "shipBill";
            this.shipBill.Size = new System.Drawing.Size(103, 20);
            this.shipBill.TabIndex = 514;
            this.shipBill.Text = "Ship to Other";
            this.shipBill.UseVisualStyleBackColor = true;
            this.shipBill.CheckedChanged += new System.EventHandler(this.shipBill_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.button23);
            this.panel4.Controls.Add(this.shipBill);
            this.panel4.Controls.Add(this.shipPat);
            this.panel4.Controls.Add(this.lblPatient);
            this.panel4.Controls.Add(this.shipOffice);
            this.panel4.Controls.Add(this.status);
            this.panel4.Controls.Add(this.label16);
            this.panel4.Controls.Add(this.shipNone);
            this.panel4.Controls.Add(this.patTB);
            this.panel4.Location = new System.Drawing.Point(613, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(370, 196);
            this.panel4.TabIndex = 515;
            // 
            // button23
            // 
            this.button23.BackColor = System.Drawing.Color.Navy;
            this.button23.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button23.ForeColor = System.Drawing.Color.White;
            this.button23.Location = new System.Drawing.Point(282, 138);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(63, 23);
            this.button23.TabIndex = 520;
            this.button23.Text = "Email";
            this.button23.UseVisualStyleBackColor = false;
            this.button23.Click += new System.EventHandler(this.button23_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.dateTimePicker3);
            this.panel5.Controls.Add(this.txtTo);
            this.panel5.Controls.Add(this.lblTo);
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.dateTimePicker1);
            this.panel5.Controls.Add(this.textBox5);
            this.panel5.Controls.Add(this.dateTimePicker2);
            this.panel5.Controls.Add(this.textBox6);
            this.panel5.Controls.Add(this.cmbTo);
            this.panel5.Controls.Add(this.label7);
            this.panel5.Controls.Add(this.label6);
            this.panel5.Controls.Add(this.chkReOrder);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Location = new System.Drawing.Point(0, 2);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(370, 196);
            this.panel5.TabIndex = 516;
            // 
            // dateTimePicker3
            // 
            this.dateTimePicker3.CustomFormat = "M/dd/yyyy";
            this.dateTimePicker3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker3.Location = new System.Drawing.Point(200, 169);
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.Size = new System.Drawing.Size(112, 22);
            this.dateTimePicker3.TabIndex = 370;
            this.dateTimePicker3.Visible = false;
            // 
            // chkReOrder
            // 
            this.chkReOrder.AutoSize = true;
            this.chkReOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkReOrder.Location = new System.Drawing.Point(200, 146);
            this.chkReOrder.Name = "chkReOrder";
            this.chkReOrder.Size = new System.Drawing.Size(118, 20);
            this.chkReOrder.TabIndex = 371;
            this.chkReOrder.Text = "Re-Order Date:";
            this.chkReOrder.UseVisualStyleBackColor = true;
            this.chkReOrder.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged_1);
            // 
            // chkNoAppt
            // 
            this.chkNoAppt.AutoSize = true;
            this.chkNoAppt.Location = new System.Drawing.Point(484, 760);
            this.chkNoAppt.Name = "chkNoAppt";
            this.chkNoAppt.Size = new System.Drawing.Size(338, 22);
            this.chkNoAppt.TabIndex = 517;
            this.chkNoAppt.Text = "Does Not Require An Additional Appointment";
            this.chkNoAppt.UseVisualStyleBackColor = true;
            this.chkNoAppt.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // button11
            // 
            this.button11.BackColor = System.Drawing.Color.Navy;
            this.button11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button11.ForeColor = System.Drawing.Color.White;
            this.button11.Location = new System.Drawing.Point(550, 117);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(83, 23);
            this.button11.TabIndex = 518;
            this.button11.Text = "Reorder";
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(852, 209);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(63, 17);
            this.label17.TabIndex = 519;
            this.label17.Text = "Acct ID: ";
            // 
            // listView1
            // 
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(2, 296);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.Size = new System.Drawing.Size(966, 110);
            this.listView1.TabIndex = 493;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Time";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Description";
            this.columnHeader3.Width = 500;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Employee";
            this.columnHeader4.Width = 280;
            // 
            // button21
            // 
            this.button21.BackColor = System.Drawing.Color.Navy;
            this.button21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button21.ForeColor = System.Drawing.Color.White;
            this.button21.Location = new System.Drawing.Point(577, 266);
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size(77, 23);
            this.button21.TabIndex = 521;
            this.button21.Text = "Received";
            this.button21.UseVisualStyleBackColor = false;
            this.button21.Click += new System.EventHandler(this.button21_Click);
            // 
            // ImportCLRX1
            // 
            this.ImportCLRX1.BackColor = System.Drawing.Color.Navy;
            this.ImportCLRX1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportCLRX1.ForeColor = System.Drawing.Color.White;
            this.ImportCLRX1.Location = new System.Drawing.Point(777, 304);
            this.ImportCLRX1.Name = "ImportCLRX1";
            this.ImportCLRX1.Size = new System.Drawing.Size(63, 24);
            this.ImportCLRX1.TabIndex = 512;
            this.ImportCLRX1.Text = "CLRX 1";
            this.ImportCLRX1.UseVisualStyleBackColor = false;
            this.ImportCLRX1.Visible = false;
            this.ImportCLRX1.Click += new System.EventHandler(this.ImportCLRX1_Click);
            // 
            // button12
            // 
            this.button12.BackColor = System.Drawing.Color.Navy;
            this.button12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button12.ForeColor = System.Drawing.Color.White;
            this.button12.Location = new System.Drawing.Point(553, 89);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(83, 23);
            this.button12.TabIndex = 522;
            this.button12.Text = "RX His";
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Click += new System.EventHandler(this.button12_Click_1);
            // 
            // listView7
            // 
            this.listView7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.listView7.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader36,
            this.columnHeader51,
            this.columnHeader52,
            this.columnHeader37,
            this.columnHeader65,
            this.columnHeader66});
            this.listView7.Font = new System.Drawing.Font("Arial", 9.75F);
            this.listView7.ForeColor = System.Drawing.Color.Navy;
            this.listView7.FullRowSelect = true;
            this.listView7.GridLines = true;
            this.listView7.HideSelection = false;
            this.listView7.Location = new System.Drawing.Point(3, 118);
            this.listView7.MultiSelect = false;
            this.listView7.Name = "listView7";
            this.listView7.Size = new System.Drawing.Size(980, 206);
            this.listView7.TabIndex = 523;
            this.listView7.UseCompatibleStateImageBehavior = false;
            this.listView7.View = System.Windows.Forms.View.Details;
            this.listView7.Visible = false;
            // 
            // columnHeader36
            // 
            this.columnHeader36.Text = "Date";
            this.columnHeader36.Width = 104;
            // 
            // columnHeader51
            // 
            this.columnHeader51.Text = "Type";
            this.columnHeader51.Width = 87;
            // 
            // columnHeader52
            // 
            this.columnHeader52.Text = "Doc";
            this.columnHeader52.Width = 83;
            // 
            // columnHeader37
            // 
            this.columnHeader37.Text = "RX";
            this.columnHeader37.Width = 429;
            // 
            // columnHeader65
            // 
            this.columnHeader65.Text = "Status";
            this.columnHeader65.Width = 124;
            // 
            // columnHeader66
            // 
            this.columnHeader66.Text = "Notes";
            this.columnHeader66.Width = 102;
            // 
            // clOrderPanel1
            // 
            this.clOrderPanel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.clOrderPanel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clOrderPanel1.ForeColor = System.Drawing.Color.Navy;
            this.clOrderPanel1.Location = new System.Drawing.Point(658, 63);
            this.clOrderPanel1.Name = "clOrderPanel1";
            this.clOrderPanel1.Size = new System.Drawing.Size(315, 26);
            this.clOrderPanel1.TabIndex = 511;
            this.clOrderPanel1.Visible = false;
            // 
            // printCLorder
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1138, 722);
            this.Controls.Add(this.listView7);
            this.Controls.Add(this.button12);
            this.Controls.Add(this.ImportCLRX1);
            this.Controls.Add(this.button21);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.chkNoAppt);
            this.Controls.Add(this.chkProgAppt);
            this.Controls.Add(this.chkDispAppt);
            this.Controls.Add(this.optiCMB);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.empCMB);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.printInvoiceHeader);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.button15);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.gbCLrx);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "printCLorder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print CL Order";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbCLrx.ResumeLayout(false);
            this.gbUseCLRX.ResumeLayout(false);
            this.gbUseCLRX.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Prepares a fresh order. It loads vendors and starred defaults for quantity, product and
        /// status, patient info, the doctor prescription text, the caller's CL block, and tab
        /// captions from 'tabName'+index keys. It picks the current user as technician and the
        /// constructor's employee as provider, then redraws and sets the location and shipping.
        /// </summary>
        public virtual void newOrder() {
            if (this.vens == null) {
                this.vens = this.admin.getVens();
                int length = this.vens.Length;
                this.venids = new int[length];
                for (int i = 0; i < this.vens.Length; i++) {
                    this.cmbTo.Items.Add(CNIcomponent.getStrFromXML(this.vens[i], "a"));
                    this.venids[i] = CNIcomponent.getIntFromXML(this.vens[i], "b");
                }
                if (this.vens.Length == 0) {
                    this.cmbTo.Items.Add("No Vendors in Database");
                } else {
                    this.cmbTo.SelectedIndex = 0;
                }
            }
            this.getDefs();
            // Quantity and product take the first starred default. The status loop does not stop,
            // so the last starred status wins.
            for (int i = 0; i < this.defs[0].Length; i++) {
                if (this.defs[0][i].StartsWith("*")) {
                    this.comboBox3.Text = this.defs[0][i].Substring(1);
                    this.comboBox4.Text = this.defs[0][i].Substring(1);
                    break;
                }
            }
            for (int i = 0; i < this.defs[1].Length; i++) {
                if (this.defs[1][i].StartsWith("*")) {
                    this.comboBox5.Text = this.defs[1][i].Substring(1);
                    this.comboBox6.Text = this.defs[1][i].Substring(1);
                    break;
                }
            }
            for (int i = 0; i < this.defs[2].Length; i++) {
                if (this.defs[2][i].StartsWith("*")) {
                    this.status.Text = this.defs[2][i].Substring(1);
                }
            }
            this.printPatInfo();
            if(comp == null)comp =  this.admin.getComp();
            string s = this.admin.getDoctorPerscription();
            this.textBox3.Text = s;
            cmbTo.DropDownStyle = ComboBoxStyle.DropDownList;
            // Print stays hidden until the new order is saved.
            button2.Visible = false;
            this.editCLxml = this.neweditCLxml;
            for (int i = 0; i < this.tcCL.TabPages.Count; i++) {
                string tab = CNIcomponent.getStrFromXML(this.editCLxml, "tabName" + i);
                if ((tab != null) && !tab.Equals("")) {
                    this.tcCL.TabPages[i].Text = tab;
                }
            }
            if (this.admin.currentEmp != null) {
                for (int i = 0; i < optiCMB.Items.Count; i++)
                    if (optiCMB.Items[i] is Employee && ((Employee)optiCMB.Items[i]).empid == admin.currentEmp.empid) {
                        optiCMB.SelectedIndex = i;
                        break;
                    }
            }
            if (empid != 0) {
                for (int i = 0; i < this.empCMB.Items.Count; i++)
                    if ((this.empCMB.Items[i] is Employee) && ((Employee)this.empCMB.Items[i]).empid == empid) {
                        this.empCMB.SelectedIndex = i;
                        break;
                    }
            }
            this.lastclindex1 = -1;
            this.lastclindex2 = -1;
            reDrawCL(null, null);
            this.tcCL.Enabled = true;
            this.cmbTo.Focus();
            this.setLocationID(this.admin.locid);
            this.shipOffice.Checked = true;
            // Quantities passed in the CL block override the defaults.
            if (!string.IsNullOrEmpty(CNIcomponent.getStrFromXML(this.neweditCLxml, "qntod")))
                this.comboBox3.Text = CNIcomponent.getStrFromXML(this.neweditCLxml, "qntod");
            if (!string.IsNullOrEmpty(CNIcomponent.getStrFromXML(this.neweditCLxml, "qntos")))
                this.comboBox4.Text = CNIcomponent.getStrFromXML(this.neweditCLxml, "qntos");

            // Warns when the Rx date is not today. The dates are compared as display strings, so
            // time of day is ignored.
            if (medrecdate.HasValue)
                if (NORMETOAdmin.displayDate(medrecdate) != NORMETOAdmin.displayDate(new DateTime?(DateTime.Today)))
                    CustomMessageBox.ShowBox("Warning: Rx is Not From Today", "The Rx you selected to use is from " + NORMETOAdmin.displayDate(medrecdate) + ".");
        }

        private Boolean redrawing = false;
        /// <summary>
        /// Redraws the current tab and is the shared handler for tab and radio changes. The
        /// redrawing flag blocks re-entry, since displayCL and the radio setters raise further
        /// change events. Tab switches reset the layout indexes. When a control raises the call,
        /// edits are saved before currentCLtab moves, so they land in the tab being left.
        /// Exceptions are swallowed, and the flag is cleared afterwards.
        /// </summary>
        private void reDrawCL(object sender, EventArgs e) {
            if (this.redrawing == true) return;
            redrawing = true;
            try {
                // The copy-from-first-tab button appears only on later tabs.
                if (tcCL.SelectedIndex == 0) {
                    ImportCLRX1.Visible = false;
                }
                else ImportCLRX1.Visible = true;
                String s = "";
                if (sender != null && sender == this.tcCL) {
                    this.lastclindex1 = -1;
                    this.lastclindex2 = -1;
                }
                if (this.redrawing) {
                    if (sender != null) saveEditCLRX();
                    currentCLtab = this.tcCL.SelectedIndex;
                    s = CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab);
                }
                this.displayCL(s);
            } catch (Exception) {
            }
            this.redrawing = false;
        }

        /// <summary>
        /// Builds the tab section from scratch out of the numbered text boxes, the order panel and
        /// the last drawn layout indexes, then stores it under 'CL'+selected tab.
        /// </summary>
        private void saveCL() {
            int key = this.tcCL.SelectedIndex;
            string xml = "";
            for (int j = gbCLrx.Controls.Count - 1; j >= 0; j--) {
                Control c = gbCLrx.Controls[j];
                if (c is normeto.libs.NORMETOTextBox) {
                    try {
                        int n = int.Parse(c.Name.Substring(3));
                        xml = CNIcomponent.updateXML(xml, n.ToString(), c.Text);
                    } catch (Exception) {
                        continue;
                    }
                }
            }
            if (gbCLrx.Controls["clOrderPanel1"] != null)
                xml = ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(xml);
            xml = CNIcomponent.updateXML(xml, "i1", this.lastclindex1.ToString());
            xml = CNIcomponent.updateXML(xml, "i2", this.lastclindex2.ToString());
            this.editCLxml = CNIcomponent.updateXML(this.editCLxml, "CL" + key, xml);
        }

        /// <summary>
        /// For supplier catalogs, only notes field cl_0 and the order panel are saved into the
        /// selected tab's section. Nothing is saved when cl_0 is absent.
        /// </summary>
        private void saveCLNotes() {
            int key = this.tcCL.SelectedIndex;

            Control notes = MedComp.findItem("cl_0", gbCLrx);
            if (notes == null) return;
            String xml = CNIcomponent.updateXML(CNIcomponent.getStrFromXML(editCLxml, "CL" + key), "0", notes.Text);
            if(gbCLrx.Controls["clOrderPanel1"] != null)
                xml = ((CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(xml);
                
            this.editCLxml = CNIcomponent.updateXML(this.editCLxml, "CL" + key, xml);
        }

        /// <summary>
        /// Writes contact log entries for what changed: type 3 for status as 'old » new', type 8
        /// for the due date, type 10 for the location, and type 4 for field changes.
        /// </summary>
        public virtual void saveDiff(ContactOrder old, ContactOrder change) {
            if (!string.Equals(old.status, change.status)) {
                this.admin.addContactLog(old.fpid, old.acctid, 3, old.status + " » " + change.status);
            }
            // A due date that was added, cleared (null note) or changed gives a type 8 entry
            // holding the new date.
            if (!old.dueDt.HasValue && change.dueDt.HasValue) {
                this.admin.addContactLog(old.fpid, old.acctid, 8, NORMETOAdmin.displayDate(change.dueDt));
            } else if (old.dueDt.HasValue && !change.dueDt.HasValue) {
                this.admin.addContactLog(old.fpid, old.acctid, 8, null);
            } else if (old.dueDt.HasValue && !old.dueDt.Equals(change.dueDt)) {
                this.admin.addContactLog(old.fpid, old.acctid, 8, NORMETOAdmin.displayDate(change.dueDt));
            }
            if (!old.orderDt.HasValue && !change.orderDt.HasValue) {
                this.admin.addContactLog(old.fpid, old.acctid, 9, NORMETOAdmin.displayDate(change.orderDt));
            } else if (old.orderDt.HasValue && !change.orderDt.HasValue) {
                this.admin.addContactLog(old.fpid, old.acctid, 9, null);
            } else if (old.orderDt.HasValue && !old.orderDt.Equals(change.orderDt)) {
                this.admin.addContactLog(old.fpid, old.acctid, 9, NORMETOAdmin.displayDate(change.orderDt));
            }
            // Location ids are logged as 'old » new', for example '1 » 2'.
            if (!old.locid.Equals(change.locid)) {
                this.admin.addContactLog(old.fpid, old.acctid, 10, old.locid + " » " + change.locid);
            }

            StringBuilder sb = new StringBuilder();
            // Compares keys 'a' to 's' (char 97 plus 0 to 18), so 't', 'u' and the CL block are
            // left out, and a missing value shows as ''. Example: an OD quantity changed from '1'
            // to '2' adds '1 » 2, ', and the last ', ' is cut before logging.
            for (int i = 0; i < 19; i++) {
                String ascii = "" + ((char)(i + 97));
                string str = old.getValue(ascii);
                if ((object)str == null) {
                    str = "''";
                }
                string str2 = change.getValue(ascii);
                if ((object)str2 == null) {
                    str2 = "''";
                }
                if (!string.Equals(str, str2)) {
                    sb.Append(str + " » " + str2 + ", ");
                }
            }
            if (sb.Length > 0) {
                sb.Length = sb.Length - 2;
                this.admin.addContactLog(old.fpid, old.acctid, 4, sb.ToString().Trim());
            }
        }

        /// <summary>
        /// Saves the on-screen Rx into editCLxml through Utilities3.saveEditCLRX, passing the
        /// layout indexes and whether a supplier catalog is active. It then replaces alAddWrapMcrx
        /// with a new Rx audit record, which is used when printing.
        /// </summary>
        public virtual void saveEditCLRX() {
            this.editCLxml = Callaren.Utilities3.saveEditCLRX(this.editCLxml, this.getCLRadioButton1()
                , this.getCLRadioButton2(), this.gbCLrx, this.tcCL, this.currentCLtab, this.lastclindex1, this.lastclindex2
                , this.useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || this.useCLX.Checked, true);
            AuditLog_RecordAction au = new AuditLog_RecordAction(acctid, null, false, null, null, "mcrx", 0, NORMETOAdmin.DataType.MedComp);
            au.description = "MedComp RX->Contact Lens RX";
            this.alAddWrapMcrx = new AddWrapper(au);
        }

        private void setCB(ComboBox cb, string[] values) {
            this.setCB(cb, values, true);
        }

        /// <summary>
        /// Adds each value to the combo with any leading '*' stripped. When defaul is true, a
        /// starred value also becomes the text, and the last starred one wins.
        /// </summary>
        private void setCB(ComboBox cb, string[] values, bool defaul) {
            for (int i = 0; i < values.Length; i++) {
                bool setAsText = false;
                string text = values[i];
                if (values[i].StartsWith("*")) {
                    if (defaul) {
                        setAsText = true;
                    }
                    text = values[i].Substring(1);
                }
                cb.Items.Add(text);
                if (setAsText) {
                    cb.Text = text;
                }
            }
        }

        /// <summary>
        /// Stores the product XML in the current tab under 'OD'/'OS' plus the lowercased type name;
        /// the BOTH eye flag writes both keys.
        /// </summary>
        public virtual void setCLProduct(object o, searchEventArgs sa) {
            if (!(o is CLProduct)) return;
            CLProduct fp = (CLProduct)o;
            searchEventArgs.eyeType eyetype = sa.eyeFlag;
            string s = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
            if ((null == s))
            {
                s = "";
            }
            if ((eyetype.Equals(searchEventArgs.eyeType.BOTH) || eyetype.Equals(searchEventArgs.eyeType.OD)))
            {
                s = CNIcomponent.updateXML(s, "OD" + sa.type.ToString().ToLower(), fp.toXML());
            }
            if ((eyetype.Equals(searchEventArgs.eyeType.OS) || eyetype.Equals(searchEventArgs.eyeType.BOTH)))
            {
                s = CNIcomponent.updateXML(s, "OS" + sa.type.ToString().ToLower(), fp.toXML());
            }
            this.editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, s);
        }

        /// <summary>
        /// Checks the category radio for num without redrawing: handlers are detached and
        /// re-attached around the change. All four radios follow tcCL's enabled state, but the
        /// chosen one is always enabled so the saved value stays visible. Values other than 0 to 2
        /// select radioButton4, whose handler is called with a null sender so it hides designs
        /// without redrawing.
        /// </summary>
        public virtual void setCLRadioButton1(int num) {
            radioButton1.CheckedChanged -= this.reDrawCL;
            radioButton2.CheckedChanged -= this.reDrawCL;
            radioButton3.CheckedChanged -= this.reDrawCL;
            radioButton4.CheckedChanged -= this.radioButton4_CheckedChanged;
            radioButton1.Enabled = this.tcCL.Enabled;
            this.radioButton2.Enabled = this.tcCL.Enabled;
            this.radioButton3.Enabled = this.tcCL.Enabled;
            this.radioButton4.Enabled = this.tcCL.Enabled;
            if (num == 0)//Dispo
            {
                this.radioButton1.Enabled = true;
                this.radioButton1.Checked = true;
            }
            else if (num == 1) //Soft
            {
                this.radioButton2.Enabled = true;
                this.radioButton2.Checked = true;
            }
            else if (num == 2) //Rigid
            {
                this.radioButton3.Enabled = true;
                this.radioButton3.Checked = true;
            }
            else { //h22
                this.radioButton4.Enabled = true;
                this.radioButton4.Checked = true;
                this.radioButton4_CheckedChanged(null, null);
            }
            this.lastclindex1 = num;
            radioButton1.CheckedChanged += this.reDrawCL;
            radioButton2.CheckedChanged += this.reDrawCL;
            radioButton3.CheckedChanged += this.reDrawCL;
            radioButton4.CheckedChanged += this.radioButton4_CheckedChanged;
        }

        /// <summary>
        /// Design counterpart of setCLRadioButton1 for values 0 to 6. A value outside that range
        /// checks nothing but is still stored in lastclindex2.
        /// </summary>
        public virtual void setCLRadioButton2(int num) {
            clrxBi.CheckedChanged -= this.reDrawCL;
            clrxToric.CheckedChanged -= this.reDrawCL;
            clrxSph.CheckedChanged -= this.reDrawCL;
            clrxMulti.CheckedChanged -= this.reDrawCL;
            clrxMultiToric.CheckedChanged -= this.reDrawCL;
            clrxGasPerm.CheckedChanged -= this.reDrawCL;
            this.clrxBi.Enabled = this.tcCL.Enabled;
            this.clrxToric.Enabled = this.tcCL.Enabled;
            this.clrxSph.Enabled = this.tcCL.Enabled;
            this.clrxMulti.Enabled = this.tcCL.Enabled;
            this.clrxMultiToric.Enabled = this.tcCL.Enabled;
            this.clrxGasPerm.Enabled = this.tcCL.Enabled;
            this.clrxScleral.Enabled = this.tcCL.Enabled;
            if (num == 0)//Sph
            {
                this.clrxSph.Enabled = true;
                this.clrxSph.Checked = true;
            }
            else if (num == 1) //Toric
            {
                this.clrxToric.Enabled = true;
                this.clrxToric.Checked = true;
            }
            else if (num == 2)//Bi
            {
                this.clrxBi.Enabled = true;
                this.clrxBi.Checked = true;
            }
            else if (num == 3) //Multi
            {
                this.clrxMulti.Enabled = true;
                this.clrxMulti.Checked = true;
            }
            else if (num == 4) //MultiToric
            {
                this.clrxMultiToric.Enabled = true;
                this.clrxMultiToric.Checked = true;
            }
            else if (num == 5) //GasPerm
            {
                this.clrxGasPerm.Enabled = true;
                this.clrxGasPerm.Checked = true;
            }
            else if (num == 6)//Scleral
            {
                clrxScleral.Enabled = true;
                clrxScleral.Checked = true;
            }
            this.lastclindex2 = num;
            clrxBi.CheckedChanged += this.reDrawCL;
            clrxToric.CheckedChanged += this.reDrawCL;
            clrxSph.CheckedChanged += this.reDrawCL;
            clrxMulti.CheckedChanged += this.reDrawCL;
            clrxMultiToric.CheckedChanged += this.reDrawCL;
            clrxGasPerm.CheckedChanged += this.reDrawCL;
        }

        /// <summary>
        /// Selects the entry with the given location id only when it is not already selected, and
        /// falls back to the first entry when none matches. Single-location setups skip all of
        /// this.
        /// </summary>
        private void setLocationID(int locid) {
            if (this.admin.multiLocation && (!(this.cmbLocation.SelectedItem is NORMETOLocation) || ((NORMETOLocation)this.cmbLocation.SelectedItem).locid != locid)) {
                this.cmbLocation.SelectedIndex = -1;
                for (int i = 0; i < cmbLocation.Items.Count; i++) {
                    if ((this.cmbLocation.Items[i] is NORMETOLocation) && ((NORMETOLocation)this.cmbLocation.Items[i]).locid == locid) {
                        this.cmbLocation.SelectedIndex = i;
                        break;
                    }
                }
                if (this.cmbLocation.SelectedIndex == -1) {
                    this.cmbLocation.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Owner-draws the tab strip: tabs with a saved CL section are filled yellow and the others
        /// in the tab control's background, each with its caption centred in black.
        /// </summary>
        private void tcCL_DrawItem(object sender, DrawItemEventArgs e) {
            int CurIndex = e.Index;
            if (null != normeto.libs.CNIcomponent.getStrFromXML(editCLxml, "CL" + CurIndex)) {
                e.Graphics.FillRectangle(new SolidBrush(Color.Yellow), e.Bounds);
            } else {
                e.Graphics.FillRectangle(new SolidBrush(this.tcCL.BackColor), e.Bounds);
            }
            string mMenuText = tcCL.TabPages[CurIndex].Text;

            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;

            e.Graphics.DrawString(mMenuText, this.tcCL.Font,
                new SolidBrush(Color.Black),
                e.Bounds.X + (e.Bounds.Width / 2), e.Bounds.Y + 2, strFormat);

        }

        /// <summary>
        /// Adds lens tabs from readCLDefaults row 5, skipping null names, and uses the three
        /// built-in pages when there are no names. The tab order is the 'CL'+index key order.
        /// </summary>
        private void tcCLStuff() {
            string[] tcCLtexts = this.admin.readCLDefaults()[5];
            if (tcCLtexts == null || tcCLtexts.Length == 0) {
                this.tcCL.Controls.Add(this.tabPage22);
                this.tcCL.Controls.Add(this.tabPage23);
                this.tcCL.Controls.Add(this.tabPage14);
            } else {
                for (int i = 0; i < tcCLtexts.Length; i++) {
                    if (tcCLtexts[i] != null) {
                        TabPage tp = new TabPage(tcCLtexts[i]);
                        tp.Size = new Size(415, 0);
                        this.tcCL.Controls.Add(tp);
                    }
                }
            }
        }

        private void useABBConcise_CheckedChanged(object sender, EventArgs e) {
            if (this.useABBConcise.Checked) {
                this.handleCLCatalogChange();
            }
        }

        private void useWis_CheckedChanged(object sender, EventArgs e) {
            if (this.useWis.Checked) {
                this.handleCLCatalogChange();
            }
        }

        /// <summary>
        /// Copies the chosen provider's text into textBox3, replacing what was there.
        /// </summary>
        private void empCMB_SelectedIndexChanged(object sender, EventArgs e) {
            string txt = this.empCMB.Text;
            if (comp == null) comp = this.admin.getComp();
            this.textBox3.Text = txt;
        }

        /// <summary>
        /// Keeps the provider handler attached only while the combo is enabled; removing it first
        /// means it is never attached twice.
        /// </summary>
        private void empCMB_EnabledChanged(object sender, EventArgs e) {
            ComboBox c = sender as ComboBox;
            c.SelectedIndexChanged -= this.empCMB_SelectedIndexChanged;
            if (c.Enabled) {
                c.SelectedIndexChanged += this.empCMB_SelectedIndexChanged;
            } else {
                c.SelectedIndexChanged -= this.empCMB_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// When shipping to the patient, writes the patient's info and preferred contact details
        /// into patTB. It is skipped during disposal and when no patient is loaded.
        /// </summary>
        private void shipPat_CheckedChanged(object sender, EventArgs e) {
            if (this.Disposing || this.IsDisposed) return;
            if (this.shipPat.Checked && this.pat != null) {
                AddWrapper awf = null;
                string type = pat.getPrefType(false);
                this.patTB.Text = pat.getPatientInfo(false, this.admin.hideNickname, out awf) + "\r\n" + (type == "" ? pat.getPrefInfo(true, true) : pat.getPrefInfo(false, true));
                AuditLog_RecordAction.convertAndAdd2(awf, NORMETOAdmin.DataActionType.View, "Displaying", null);
            }
        }

        /// <summary>
        /// When shipping elsewhere, the billing info replaces patTB, and the patient is loaded
        /// first if needed.
        /// </summary>
        private void shipBill_CheckedChanged(object sender, EventArgs e) {
            if (this.IsDisposed || this.Disposing) return;
            if (shipBill.Checked) {
                Patient p = getPat(out alAddWrapPat);
                if (p == null) return;
                AddWrapper awf = null;
                string type = pat.getPrefType(false);
                this.patTB.Text = p.getBillingInfo(out awf) + "\r\n" + (type == "" ? p.getPrefInfo(true, true) : p.getPrefInfo(false, true));
                AuditLog_RecordAction.convertAndAdd2(awf, NORMETOAdmin.DataActionType.View, "Displaying", null);
            }
        }

        /// <summary>
        /// Ticking 'no appointment' clears both appointment boxes.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e) {
            if (chkNoAppt.Checked) {
                chkDispAppt.Checked = false;
                chkProgAppt.Checked = false;
            }
        }

        /// <summary>
        /// Becoming checked runs handleCLCatalogChange. Becoming unchecked saves the Rx and may
        /// auto-fill products for the newly chosen catalog.
        /// </summary>
        private void useCrystalRX_CheckedChanged(object sender, EventArgs e) {
            if (this.useCrystalRX.Checked) {
                this.handleCLCatalogChange();
            }else{
                saveEditCLRX();
                checkForAutoFill();
            }
        }

        /// <summary>
        /// Runs only during edits. It passes the current tab's section and catalog type to
        /// MedComp.checkForAutoFill, with setCLProduct to store results and admin.getCLProduct to
        /// look them up.
        /// </summary>
        private void checkForAutoFill(){
            if(!editing)return;
            String x = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab.ToString());
            CLProduct.ProductType pt = getCatalogType();
            MedComp.checkForAutoFill(x, pt, setCLProduct, admin.getCLProduct);
        }

        private void useOGP_CheckedChanged(object sender, EventArgs e) {
            if (this.useOGP.Checked) this.handleCLCatalogChange();
        }

        /// <summary>
        /// Fills both eyes for a trial order: quantity 1 and product 'Trials'.
        /// </summary>
        private void button10_Click(object sender, EventArgs e) {
            this.comboBox3.Text = "1";
            this.comboBox4.Text = "1";
            this.comboBox5.Text = "Trials";
            this.comboBox6.Text = "Trials";
        }

        /// <summary>
        /// The Trials button shows only while the quantity combo is enabled.
        /// </summary>
        private void comboBox3_EnabledChanged(object sender, EventArgs e) {
            this.button10.Visible = this.comboBox3.Enabled;
        }

        /// <summary>
        /// Reorder/Save toggle keyed on the caption. Reorder unlocks the form and keeps the shown
        /// order's fields. It sets the order date to today, the due date 7 days ahead (defs[9] is
        /// not used here) and the re-order date one month ahead. Save works like button1's Save:
        /// routing slip lines for supplier catalogs, then a new order with a fresh key.
        /// </summary>
        private void button11_Click(object sender, EventArgs e) {
            if (string.Equals(button8.Text, "Hide Log")) {
                button8_Click(null, null);
            }
            cmbTo.SelectedIndexChanged -= this.comboBox1_SelectedIndexChanged;
            if (string.Equals(this.button11.Text, "Reorder")) {
                this.editing = true;
                this.comboBox2.Visible = false;
                if (this.vens == null) {
                    this.vens = this.admin.getVens();
                    int length = this.vens.Length;
                    this.venids = new int[length];
                    for (int i = 0; i < this.vens.Length; i++) {
                        this.cmbTo.Items.Add(CNIcomponent.getStrFromXML(this.vens[i], "a"));
                        this.venids[i] = CNIcomponent.getIntFromXML(this.vens[i], "b");
                    }
                    if (this.vens.Length == 0) {
                        this.cmbTo.Items.Add("No Vendors in Database");
                    } else {
                        this.cmbTo.SelectedIndex = 0;
                    }
                }
                if (this.defs == null) {
                    this.getDefs();
                }
                this.button11.Text = "Save";
                NORMETOAdmin.set_enableAll(this, true);
                this.dateTimePicker1.Value = DateTime.Today;
                this.dateTimePicker2.Value = DateTime.Today.AddDays(7.0);
                this.dateTimePicker3.Value = DateTime.Today.AddMonths(1);
                this.textBox19.ReadOnly = true;
                this.textBox20.ReadOnly = true;
                this.button1.Enabled = false;
                this.button2.Enabled = false;
                this.button3.Enabled = false;
                this.comboBox2.Enabled = false;
                this.tcCL.Enabled = true;
                this.saveEditCLRX();
                reDrawCL(null, null);

            } else {
                this.editing = false;
                this.button11.Text = "Reorder";
                this.comboBox2.Visible = true;

                if (useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || this.useCLX.Checked) {

                    String s = CNIcomponent.getStrFromXML(this.editCLxml, "CL" + currentCLtab);
                    CLProduct.ProductType pt = this.getCatalogType();
                    CLProduct clOD = CLProduct.fromXML(pt, true, s);
                    CLProduct clOS = CLProduct.fromXML(pt, false, s);
                    AddWrapper alAddWrap = null;
                    Rslip r = admin.getRslip(acctid, out alAddWrap);
                    if (r == null)
                        r = new Rslip(acctid, 0, DateTime.Today, true, "", "", "", 0, 0, 0);
                    if (clOD != null) {
                        Billing bill = admin.getCLLink(pt, clOD.man, clOD.series);
                        if (bill != null) {
                            long? erppricetot = null;
                            if (!string.IsNullOrEmpty(bill.feexml))
                                erppricetot = CNIcomponent.getLongFromXML(bill.feexml, "0");
                            r.addBillCode(new String[]  { 
                                bill.billid, 
                                bill.description, 
                                "", 
                                "", 
                                comboBox3.Text, 
                                "", 
                                erppricetot.HasValue ? NORMETOAdmin.displayMoney(erppricetot.Value, false) : ""
                            });
                        }
                    }
                    if (clOS != null) {
                        Billing bill = admin.getCLLink(pt, clOS.man, clOS.series);
                        if (bill != null) {
                            long? erppricetot = null;
                            if (!string.IsNullOrEmpty(bill.feexml))
                                erppricetot = CNIcomponent.getLongFromXML(bill.feexml, "0");
                            r.addBillCode(new String[]  { 
                                bill.billid, 
                                bill.description, 
                                "", 
                                "", 
                                comboBox4.Text, 
                                "", 
                                erppricetot.HasValue ? NORMETOAdmin.displayMoney(erppricetot.Value, false) : "" 
                            });
                        }
                    }

                    Int32 optiid = getOpticianID();
                    if (optiid != 0) {
                        r.optiid = optiid;
                    }
                    Int32 empid = getEmpID();
                    if (empid != 0) {
                        r.empid = empid;
                    }

                    Utilities.closeRslip();
                    if (Utilities.defaultRslip) {
                        Utilities.setRslip(new recPage_rslip(this.admin, this.acctid, r));
                    } else {
                        Utilities.setRslip(new routing_slip(this.admin, this.acctid, r));
                    }
                }



                this.tcCL.Enabled = false;
                int fpid = this.acctid;
                int fprxid = 0;
                DateTime? odate = new DateTime?(this.dateTimePicker1.Value);
                DateTime? ddate = new DateTime?(this.dateTimePicker2.Value);
                string xml = this.getXML();
                DateTime? createDt = new DateTime?(DateTime.Today);
                string status = this.status.Text;
                int locid = this.getLocationID();
                DateTime? reorderDt = chkReOrder.Checked ? (DateTime?)dateTimePicker3.Value : null;
                ContactOrder co = new ContactOrder(fpid, fprxid, odate, ddate, xml, createDt, status, locid, reorderDt, false, null);
                co.fpid = this.admin.createContOrder(co);
                // The success and failure paths match button1_Click_1 apart from the error code.
                if (co.fpid > 0) {
                    admin.updatePatLastCL(co.acctid, co.orderDt, true);
                    admin.addContactLog(co.fpid, co.acctid, 0, null);
                    
                    if (!(comboBox2.Items[0] is ContactOrder)) {
                        comboBox2.Items.RemoveAt(0);
                    }
                    comboBox2.Items.Insert(0, co);
                    comboBox2.SelectedIndex = 0;
                    NORMETOAdmin.set_enableAll(this, false);
                    checkBox3.Enabled = true;
                    printInvoiceHeader.Enabled = true;
                    comboBox2.Enabled = true;
                } else {
                    MessageBox.Show("Error occurred while saving data.  Error Code 9340.");
                }
                comboBox2.Visible = true;
                this.button11.Text = "Reorder";
                this.button2.Visible = true;
                this.button8.Enabled = true;
                this.button2.Enabled = true;
                this.button1.Enabled = true;
            }
            cmbTo.SelectedIndexChanged += this.comboBox1_SelectedIndexChanged;
        }

        /// <summary>
        /// Fills patTB with the patient's info and preferred contact method, leaving out
        /// demographics when defs[8][1] is starred. With no patient, nothing changes.
        /// </summary>
        public void printPatInfo() {
            Patient pat = getPat(out alAddWrapPat);
            if (pat == null) return;
            AuditLog_RecordAction.AddWrapper.set(alAddWrapPat, "Patient Demographics");
            AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.View, "Displaying", null);
            StringBuilder sb = new StringBuilder();
            string[][] defs = admin.readCLOrderDefaults();
            bool show_demo_info = true;
            if (defs[8].Length > 1 && defs[8][1].StartsWith("*")) show_demo_info = false;
            AddWrapper awf = null;
            sb.Append(pat.getPatientInfo(false, admin.hideNickname, show_demo_info, out awf)).AppendLine();
            string type = pat.getPrefType(false);
            // An empty preferred type uses the first getPrefInfo variant; otherwise the type name
            // goes in front.
            sb.Append(type == "" ? pat.getPrefInfo(true, true) : (type + " " + pat.getPrefInfo(false, true)));
            this.patTB.Text = sb.ToString();
        }

        private void useDiv_CheckedChanged(object sender, EventArgs e) {
            if (useDiv.Checked) {
                handleCLCatalogChange();
            }
        }

        private void useEdr_CheckedChanged(object sender, EventArgs e) {
            if (useEdr.Checked) {
                handleCLCatalogChange();
            }
        }

        /// <summary>
        /// The re-order date picker shows only while its box is ticked.
        /// </summary>
        private void checkBox2_CheckedChanged_1(object sender, EventArgs e) {
            dateTimePicker3.Visible = chkReOrder.Checked;
        }

        /// <summary>
        /// Custom scleral is offered only for Rigid. Losing Rigid while scleral is checked moves
        /// the design to sphere, whose handler redraws; gaining Rigid redraws directly.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e) {
            this.clrxScleral.Visible = this.radioButton3.Checked;
            if (!this.clrxScleral.Visible && this.clrxScleral.Checked) clrxSph.Checked = true;
            else {
                if (!this.radioButton3.Checked) return;
                reDrawCL(sender, e);
            }
        }

        /// <summary>
        /// Marks the order received: enters edit when needed, sets the status and puts today into
        /// the due date picker. A failure to set the date is logged.
        /// </summary>
        private void button21_Click(object sender, EventArgs e) {
            if (textBox7.ReadOnly) {
                button3_Click(null, null);
            }
            status.Text = "Received";
            if (!string.IsNullOrEmpty(NORMETOAdmin.displayDate(new DateTime?(DateTime.Today)))) {
                try {
                    this.dateTimePicker2.Text = NORMETOAdmin.displayDate(new DateTime?(DateTime.Today));
                } catch (Exception exception) {
                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception: " + VelteRix.NORMETO_System_Exception.printMessage(exception, false));
                }
            }
        }

        private void button12_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Copies the first tab's section into the current tab through displayCL, which stores it
        /// as the current tab's section. The indexes are reset so the layout is drawn from the
        /// copy.
        /// </summary>
        private void ImportCLRX1_Click(object sender, EventArgs e) {
            if (this.tcCL.SelectedIndex != 0) {
                string clToCopy = CNIcomponent.getStrFromXML(editCLxml, "CL0");
                this.lastclindex1 = -1;
                this.lastclindex2 = -1;
                displayCL(clToCopy);
            }
        }

        /// <summary>
        /// While 'no appointment' is ticked, ticking either appointment box is undone at once.
        /// </summary>
        private void chkDispAppt_CheckedChanged(object sender, EventArgs e) {
            if (chkNoAppt.Checked) {
                chkDispAppt.Checked = false;
                chkProgAppt.Checked = false;
            }
        }

        private void chkProgAppt_CheckedChanged(object sender, EventArgs e) {
            if (chkNoAppt.Checked) {
                chkDispAppt.Checked = false;
                chkProgAppt.Checked = false;
            }
        }

        private void useCLX_CheckedChanged(object sender, EventArgs e) {
            if (useCLX.Checked) {
                handleCLCatalogChange();
            }
        }


        /// <summary>
        /// Copies the patient's email to the clipboard and shows it. A missing email gets a message
        /// instead, and a clipboard failure gets a popup.
        /// </summary>
        private void button23_Click(object sender, EventArgs e) {
            AddWrapper alAddWrapEmail = null;
            Patient p = getPat(out alAddWrapEmail);
            String email = p.getEmailAddress();
            if (string.IsNullOrEmpty(email)) {
                CustomMessageBox.ShowBox("No Email", p.getName(out alAddWrapEmail) + " does not have an Email Listed.");
                return;
            }
            try {
                Clipboard.SetText(email);
            } catch (System.Runtime.InteropServices.ExternalException) {
                PopupNotifier.Popup(null, "Clipboard", "Unable to Copy to Clipboard. Please try again", null);
            }
            normeto.libs.admin_pu.find_admin_pu(admin, "Email Address", "(it is also copied to clipboard)", false, null, false, true, email);
        }

        /// <summary>
        /// Toggles the Rx history list and loads it only the first time, using the loaded flag.
        /// Each row gets the employee's initials and the loaded orders.
        /// </summary>
        private void button12_Click_1(object sender, EventArgs e) {
            listView7.Visible = !listView7.Visible;
            if (!loaded) {
                MedComp[] comps = admin.getMedCompRX(acctid, out alAddWrapMcrx);
                foreach (MedComp n in comps)
                    MedComp.addLVMC(n, listView7, getEmpInitials(n.empid), null, this.cos);

                loaded = true;
            }
        }
        private bool loaded = false;
        /// <summary>
        /// Ortho-K allows only sphere and toric. Other designs are hidden, a checked hidden design
        /// falls back to toric, and a change raised by the user redraws with radioButton4 as sender
        /// so edits are saved. Unchecking brings the designs back, except scleral, which
        /// radioButton3 controls.
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, EventArgs e) {
            if (radioButton4.Checked) {
                clrxMulti.Visible = false;
                clrxMultiToric.Visible = false;
                clrxGasPerm.Visible = false;
                clrxScleral.Visible = false;
                clrxBi.Visible = false;
                if (clrxMulti.Checked || clrxMultiToric.Checked || clrxGasPerm.Checked || clrxScleral.Checked || clrxBi.Checked)
                    clrxToric.Checked = true;
                if (sender != null)
                    reDrawCL(radioButton4, e);
            } else {
                clrxMulti.Visible = true;
                clrxGasPerm.Visible = true;
                clrxMultiToric.Visible = true;
                clrxBi.Visible = true;
            }
        }

        /// <summary>
        /// Returns 0 when the blank entry or typed text is selected.
        /// </summary>
        private int getOpticianID(){
            if (optiCMB.SelectedItem is Employee) {
                return ((Employee)optiCMB.SelectedItem).empid;
            } else return 0;
        }

        private int getEmpID() {
            if (empCMB.SelectedItem is Employee) {
                return ((Employee)empCMB.SelectedItem).empid;
            } else return 0;
        }

        /// <summary>
        /// Linear search of emps. Returns null when no employee matches or the search throws, for
        /// example while emps is still null.
        /// </summary>
        private Employee getEmp(int empid){
            try{
                for(int i = 0; i < emps.Length; i+=1){
                    Employee e = emps[i];
                    if(e.empid == empid){
                        return e;
                    }
                }
            }catch(Exception){
            }
            return null;
        }
        /// <summary>
        /// Unknown employee ids give 'NA'.
        /// </summary>
        private string getEmpInitials(int empid){
            Employee e = getEmp(empid);
            if (e != null) return e.initials;
            else return "NA";
        }
    }
}
