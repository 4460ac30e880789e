/*
 * Windows form for creating, editing, reordering, printing and deleting contact-lens orders for
 * one patient account. The constructor loads order defaults and the patient's text, fills
 * comboBox2 with earlier orders, and then starts a new order, selects a given order, or prints and
 * closes. Order fields are stored as XML under single-letter tags by getXML and read back by
 * displayOrder. The lens prescription for each tab is kept in editCLxml under "CL"+tab keys and is
 * shared by reDrawCL, displayCL and the save helpers, with the redrawing flag blocking re-entry
 * from radio-button events. Several buttons switch their captions between modes, and their click
 * handlers choose a branch by comparing that caption text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;
using optiguide = normeto.opti.codesafe;

namespace Insight3
{
	/// <summary>
	/// Summary description for printCLorder.
	/// </summary>
	public partial class printCLorder : Form
	{
		/// <summary>
		/// Patient account key passed to every admin call. The billing-page and routing-slip
		/// buttons act only when it is greater than 1.
		/// </summary>
		private int acctid;
		public  bool balances;
		private Button btnSearchInven;
		public  Button button1;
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
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Index of the lens tab whose XML is being shown and edited. It selects the
		/// "CL"+currentCLtab element inside editCLxml.
		/// </summary>
		public	int currentCLtab;
		private DateTimePicker dateTimePicker1;
		private DateTimePicker dateTimePicker2;
		private DateTimePicker dateTimePicker3;
        /// <summary>
        /// Order defaults from readCLOrderDefaults, loaded once by getDefs. Each row is a list in
        /// which a leading "*" marks the default or turns on a flag. Rows used here: 0 quantities,
        /// 1 products, 2 statuses, 3 print-status flag, 4 show balances, 5 invoice header, 6 latest
        /// patient info, 7 panel swap, 8 collapsed patient info, 9 due-date offset.
        /// </summary>
        public  string[][] defs = null;
		public	bool displayLatestPatientInfo = false;
		/// <summary>
		/// Lens prescription XML for all tabs: one "CL"+n element per tab, plus optional
		/// "tabName"+n captions. It is replaced when an order is displayed or a new order starts,
		/// and is written into the order by getXML under the "CL" tag.
		/// </summary>
		public	string editCLxml;
		public	bool editing = false;
		public  Employee[] emps;
		private GroupBox gbCLrx;
		private Panel gbUseCLRX;
		private GroupBox groupBox1;
		public	int index;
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
		/// Category and type indexes last applied to the lens grid through setCLRadioButton1/2. A
		/// value of -1 means no layout is recorded yet. They are passed to the save helpers along
		/// with the current radio selection.
		/// </summary>
		public	int lastclindex1 = -1;
		public	int lastclindex2 = -1;
		private Label lblPatient;
		private Label lblTo;
		private NORMETOListView listView1;
        private NORMETOAdmin admin;
		/// <summary>
		/// Lens XML handed in by the caller for a new order. newOrder copies it into editCLxml and
		/// reads the "qntod"/"qntos" quantities from it.
		/// </summary>
		public	string neweditCLxml;
		private Panel panel1;
		private Panel panel2;
		private Panel panel3;
		public	Patient pat;
		private CheckBox printInvoiceHeader;
		/// <summary>
		/// -1 until the print-status default is read; 0 hides the status label and combo while
		/// printing, 1 keeps them visible.
		/// </summary>
		public	int printStatus = -1;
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
		public	int[] venids;
        private RadioButton useWis;
        private ComboBox empCMB;
        private Label label3;
        private ComboBox optiCMB;
        private Label label5;
        public	string[] vens;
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
        /// <summary>
        /// Audit wrappers that record what patient data was read. button2_Click reuses them to log
        /// that the same data was printed.
        /// </summary>
        AuditLog_RecordAction.AddWrapper alAddWrapPat;
        AuditLog_RecordAction.AddWrapper alAddWrapContOrder;
        AuditLog_RecordAction.AddWrapper alAddWrapPatBalance;
        AuditLog_RecordAction.AddWrapper alAddWrapPatInsBalance;
		AuditLog_RecordAction.AddWrapper alAddWrapContLog;
		AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
		private int empid;
        RadioButton clrxScleral;
        private Callaren.CLOrderPanel clOrderPanel1;
        private Button button21;
        private RadioButton useCLX;
        /// <summary>
        /// Date of the prescription the new order is based on. newOrder warns when it is not
        /// today's date.
        /// </summary>
        private DateTime? medrecdate;
		/// <summary>
		/// Lens option lists read once from readCLDefaults in displayCL. Each is wrapped as a
		/// one-row jagged array for displayCLStatic.
		/// </summary>
		private string[][] clmans;
		private string[][] clseries;
		private string[][] clmats;
		private string[][] clnotes;
		private Company comp;
		/// <summary>
		/// Set while reDrawCL runs, so that radio-button events raised during the redraw return at
		/// once instead of redrawing again.
		/// </summary>
		private bool redrawing;

        public printCLorder(NORMETOAdmin _admin, int acctid, string neweditCLxml, bool createnew, bool printOnly, int index, int _empid, DateTime? _medrecdate, AuditLog_RecordAction.AddWrapper alAddWrapMcrx)
        {
            medrecdate              = _medrecdate;
            empid                   = _empid;
            this.index              = index;
			this.neweditCLxml       = neweditCLxml;
            this.acctid             = acctid;
			admin                   = _admin;
			this.alAddWrapMcrx      = alAddWrapMcrx;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Adds the lens tab pages. This must follow InitializeComponent, because tcCL is
			// created there, and come before any reDrawCL, which reads tcCL.SelectedIndex.
			tcCLStuff();
            CrystalGUI.updateGUIcolors(this);
			if (admin.multiLocation)
			{
				label56.Visible = true;
				cmbLocation.Visible = true;
				admin.setLocs(this.cmbLocation, false, false);
			}
			Width = 1000;
			// Starts in view mode with every control disabled. The two checkboxes are then enabled
			// again so balances and invoice-header printing can still be toggled on a read-only
			// order.
			NORMETOAdmin.set_enableAll(this, false);
			checkBox3.Enabled = true;
			printInvoiceHeader.Enabled = true;
			// Loads the defaults and fills the quantity, product and status combos before any
			// order is shown, so those lists are ready when the first order is displayed.
			getDefs();
			printPatInfo();
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			ContactOrder[] rows = admin.getContOrders(acctid, ref alAddWrap);
			AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Viewing, "Displaying", "in ComboBox");
			// With no earlier orders a placeholder string keeps SelectedIndex 0 valid. Selecting a
			// string does not display an order, so reDrawCL draws the empty lens grid directly.
			if (rows.Length == 0)
			{
				comboBox2.Items.Add("No Previous Orders");
				reDrawCL(null,null);
			}
			else
				comboBox2.Items.AddRange(rows);
			// Selecting index 0 raises comboBox2_SelectedIndexChanged, which displays the first
			// returned order and enables Edit.
			comboBox2.SelectedIndex = 0;
			comboBox2.Enabled = true;

            // Active doctors go to the provider combo and all other active employees go to the
            // technician combo. Inactive employees are left out. The blank first item allows no
            // selection.
            emps = admin.getAllEmps();
            //We need only doctors,optometrists
            optiCMB.Items.Add("");
            empCMB.Items.Add("");
            for (int i = 0; i < emps.Length; i++)
            {
                if (emps[i].doctor && emps[i].active)
                {
                    empCMB.Items.Add(emps[i]);
                }
                else if (emps[i].active)
                {
                    optiCMB.Items.Add(emps[i]);
                }
            }

            if (createnew)
			{
				// A new order is started only when the account has no orders or the first order's
				// createDT text differs from today's. DateTime.Today carries a midnight time, so a
				// createDT with any other time of day never matches and a new order is always
				// started in that case.
				if (rows.Length == 0 || !string.Equals(rows[0].createDT.ToString(), DateTime.Today.ToString())) {
					// The caption is still "Create New Order", so this call switches to edit mode
					// and runs newOrder. The vendor fields are then cleared so no vendor stays
					// preselected.
					button1_Click_1(null, null);
					cmbTo.SelectedIndex=-1;
					txtTo.Text="";
					textBox5.Text="";
					textBox6.Text="";
					textBox9.Text="";
					textBox10.Text="";
					textBox1.Text="";
					// In create mode, index is used as the lens tab to open. Otherwise it is an
					// order id (fpid) to select.
					tcCL.SelectedIndex = index;
					reDrawCL(null,null);
				}
			}
			else
			{
				if (index != 0)
				{
					// Selecting a matching entry raises comboBox2_SelectedIndexChanged and
					// displays that order. With no match, the first order stays selected.
					for (int i = 0; i < rows.Length; i++)
					{
						if (rows[i].fpid == index)
						{
							comboBox2.SelectedIndex = i;
							break;
						}
					}
				}
			}

            label17.Text += " " + acctid.ToString();

			if (printOnly)
			{
				// The button1 handler branches on its caption: it saves if create mode is already
				// open, and otherwise opens create mode. button2_Click then prints and closes the
				// form itself, so the Close that follows runs on a form that is already closing.
				button1_Click_1(null,null);
				Show();
				button2_Click(null,null);
				this.Close();
			}
			else
			{
				TopLevel = true;
                // checkCLSettings is called only after the controls and defaults are set up.
                checkCLSettings();
				Show();
			}
		}

        private void btnSearchInven_Click(object sender, EventArgs e)
        {
            // The catalog radio buttons set the product type. When only the default RX option is
            // checked, the type stays at its initial value.
            CLProduct.ProductType ty = CLProduct.ProductType.ABB;
            if (useWis.Checked)
                ty = CLProduct.ProductType.WiseVision;
            else if (useOGP.Checked)
                ty = CLProduct.ProductType.OOGP;
            else if (useDiv.Checked)
                ty = CLProduct.ProductType.Diversified;
            else if (useEdr.Checked)
                ty = CLProduct.ProductType.EyeDr;
            else if (useCLX.Checked)
                ty = CLProduct.ProductType.CL_Exchange;
            searchEventArgs.eyeType eyeFlag = searchEventArgs.eyeType.OD;
            // Finds the left-most TextBox in the lens group (c) and another TextBox at the same
            // Left (d), then swaps them so c is the upper one. If the upper box has text and the
            // lower one is empty, the search targets OS; in every other case it targets OD.
            Control c = gbCLrx.Controls[0];
            Control d = gbCLrx.Controls[0];
            for (int j = 1; j < gbCLrx.Controls.Count; j++)
            {
                if (gbCLrx.Controls[j].Left < c.Left && gbCLrx.Controls[j] is TextBox)
                    c = gbCLrx.Controls[j];
                if (gbCLrx.Controls[j].Left.Equals(c.Left) && gbCLrx.Controls[j] is TextBox)
                    d = gbCLrx.Controls[j];
            }
            if (c.Top > d.Top)
            {
                Control temp = c;
                c = d;
                d = temp;
            }
            if (string.IsNullOrEmpty(d.Text) && !string.IsNullOrEmpty(c.Text))
                eyeFlag = searchEventArgs.eyeType.OS;

            // The search window calls fillContact with the chosen product. It receives the current
            // tab's lens XML as its starting data.
            new Callaren.searchCL(
                admin,
                new searchEventHandler(fillContact),
                CNIcomponent.getStrFromXML(editCLxml,"CL" + currentCLtab), 
                ty,
                eyeFlag,
                searchEventArgs.mode.search
                );
        }

		private void button1_Click_1(object sender, System.EventArgs e)
		{
			// Closes the log list first so it does not cover the form while the mode changes.
			if (String.Equals(button8.Text, "Hide Log")) {
				button8_Click(null, null);
			}
			if (string.Equals(button1.Text, "Create New Order"))
			{
                editing = true;
                button11.Enabled = false;
				btnSearchInven.Enabled = true;
				lastclindex1 = -1;
				lastclindex2 = -1;
				comboBox2.Visible = false;
				dateTimePicker1.Value = DateTime.Today;
                // The due date is today plus the starred entry of defaults row 9, or plus 7 when
                // no entry is starred. With several starred entries the last one wins.
                // int.TryParse sets the offset to 0 when it fails, so "*10" gives 10 days and "*x"
                // gives 0.
                int offset = 7; // default
                for (int i = 0; i < defs[9].Length; i++)
                    if (defs[9][i].StartsWith("*"))
                        int.TryParse(defs[9][i].Substring(1), out offset);
				dateTimePicker2.Value =	DateTime.Today.AddDays(offset);
				dateTimePicker3.Value = DateTime.Today.AddMonths(1);
				chkReOrder.Checked = false;
				// Enables everything, applies checkCLSettings, and then makes the balance boxes
				// read-only again, because set_enableAll would otherwise make them editable.
				NORMETOAdmin.set_enableAll(this, true);
                checkCLSettings();
				textBox19.ReadOnly = true;
				textBox20.ReadOnly = true;
				button1.Text="Save";
				tcCL.Visible = true;
				tcCL.Enabled = true;
				// Tab indexes of 3 or more are kept in currentCLtab but not applied to tcCL.
				currentCLtab = this.index;
				if (this.index < 3)
				{
					tcCL.SelectedIndex = this.index;
				}
				// The form is cleared before newOrder, because clearing afterwards would erase the
				// defaults that newOrder fills in.
				NORMETOAdmin.clear(this);
				button8.Enabled=false;
                shipOffice.Checked = true;
				newOrder();
			}
			else if (string.Equals(button1.Text, "Save"))
			{
				btnSearchInven.Enabled = false;
                editing = false;
                button11.Enabled = true;
				ContactOrder csrx;
                // For a catalog-backed order, each eye's product that has a billing link is added
                // to the patient's routing slip. The OD quantity comes from comboBox3 and the OS
                // quantity from comboBox4, and the fee is read from the link's feexml when
                // present.
                if (useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked)
                {
                    string xml = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
                    CLProduct.ProductType thing = CLProduct.ProductType.ABB;
                    if (useWis.Checked)
                        thing = CLProduct.ProductType.WiseVision;
                    else if (useOGP.Checked)
                        thing = CLProduct.ProductType.OOGP;
                    else if (useDiv.Checked)
                        thing = CLProduct.ProductType.Diversified;
                    else if (useEdr.Checked)
                        thing = CLProduct.ProductType.EyeDr;
                    else if (useCLX.Checked)
                        thing = CLProduct.ProductType.CL_Exchange;
                    CLProduct ODprod = CLProduct.fromXML(thing, true, xml);
                    CLProduct OSprod = CLProduct.fromXML(thing, false, xml);

                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    Rslip rslip = admin.getRslip(acctid, ref alAddWrap);
                    if (rslip == null)
                    {
                        // When the account has no routing slip yet, a blank slip is built so the
                        // bill codes have somewhere to go.
                        rslip = new Rslip(acctid, 0, DateTime.Today, true, "", "", "", 0, 0, 0);
                    }
                    if (ODprod != null)
                    {
                        Billing link = admin.getCLLink(thing, ODprod.man, ODprod.series);
                        if (link != null)
                        {
                            long? cost = null;
                            if (!string.IsNullOrEmpty(link.feexml))
                                cost = CNIcomponent.getLongFromXML(link.feexml);
                            rslip.addBillCode(new string[] { link.billid, link.description, "", "", comboBox3.Text, "", cost.HasValue ? NORMETOAdmin.displayMoney(cost.Value) : "" });
                        }
                    }
                    if (OSprod != null)
                    {
                        Billing link = admin.getCLLink(thing, OSprod.man, OSprod.series);
                        if (link != null)
                        {
                            long? cost = null;
                            if (!string.IsNullOrEmpty(link.feexml))
                                cost = CNIcomponent.getLongFromXML(link.feexml);
                            rslip.addBillCode(new string[] { link.billid, link.description, "", "", comboBox4.Text, "", cost.HasValue ? NORMETOAdmin.displayMoney(cost.Value) : "" });
                        }
                    }
                    // The open routing slip is closed before the updated slip is opened in
                    // whichever slip view Utilities.defaultRslip selects.
                    Utilities.closeRslip();
                    if (Utilities.defaultRslip)
                    {
                        Utilities.setRslip(new recPage_rslip(admin, acctid, rslip));
                    }
                    else
                    {
                        Utilities.setRslip(new Callaren.routing_slip(admin, acctid, rslip));
                    }
                }
				tcCL.Enabled = false;

				// The order is built with fpid 0. createContOrder returns the new id, and any
				// value of 0 or less is treated as a failed save.
				csrx = new ContactOrder(acctid, 0, dateTimePicker1.Value, dateTimePicker2.Value, getXML(), DateTime.Today, status.Text, getLocationID(), chkReOrder.Checked? dateTimePicker3.Value : (DateTime?)null);
				csrx.fpid = admin.createContOrder(csrx);
				if (csrx.fpid > 0)
				{
					admin.updatePatLastCL(csrx.acctid, csrx.orderDt, true);
                    // Writes log entry type 0 for the new order, then updates the patient's last
                    // contact-lens date.
                    admin.addContactLog(csrx.fpid, csrx.acctid, 0, null);
					// Removes the "No Previous Orders" placeholder before the saved order is
					// inserted. Setting SelectedIndex to 0 then displays the new order.
					if (!(comboBox2.Items[0] is ContactOrder))
					{
						comboBox2.Items.RemoveAt(0);
					}
					comboBox2.Items.Insert(0,csrx);
					comboBox2.SelectedIndex = 0;
					NORMETOAdmin.set_enableAll(this, false);
					checkBox3.Enabled = true;
					printInvoiceHeader.Enabled = true;
					comboBox2.Enabled = true;
				}
				else
				{
					MessageBox.Show("Error occurred while saving data.  Error Code 9318.");
				}
				comboBox2.Visible = true;
				button1.Text="Create New Order";
				button2.Visible=true;
				button8.Enabled=true;
			}
		}

		private void button15_Click(object sender, System.EventArgs e) {
			try {
				// Opens the patient information window for real accounts. A NORMETOException from
				// the loader is swallowed.
				if (acctid > 1)
					admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.patinfoForm, acctid));
			} catch (NORMETOException) {
				return;
			}
		}

		private void button17_Click(object sender, System.EventArgs e)
		{
			long balance, ins_balance;
            // Reloads both balances from the database, logs them as viewed, and shows them as
            // dollar amounts. This handler does not use the cached pat values.
            balance = admin.getPatBalance(acctid, ref alAddWrapPatBalance);
            AuditLog_RecordAction.convertAndAdd2(alAddWrapPatBalance, NORMETOAdmin.DataActionType.Viewing, "Displaying", null);
            ins_balance = admin.getInsBalance(acctid, ref alAddWrapPatInsBalance);
            AuditLog_RecordAction.convertAndAdd2(alAddWrapPatInsBalance, NORMETOAdmin.DataActionType.Viewing, "Displaying", null);

            textBox20.Text = "$" + NORMETOAdmin.displayMoney(balance);
            textBox19.Text = "$" + NORMETOAdmin.displayMoney(ins_balance);
			balances = true;
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			if (String.Equals(button8.Text, "Hide Log")) {
				button8_Click(null, null);
			}
			comboBox2.Visible = false;
			// During printing the unchecked Warranty box is hidden, so only a checked warranty
			// appears on the page.
			if (checkBox1.Checked == false)				// First Delete checkbox on results then show the two buttons.
			{  
				checkBox1.Visible = false;
			}
			// While the form is rendered for printing, all lens radio buttons are stacked at x=8.
			// They are moved back to fixed positions after printing.
			radioButton2.Location = new Point(8,0);
			radioButton3.Location = new Point(8,0);
			radioButton4.Location = new Point(8,0);
			clrxBi.Location = new Point(8,0);
			clrxToric.Location = new Point(8,0);
			clrxMulti.Location = new Point(8,0);
			clrxMultiToric.Location = new Point(8,0);
			clrxGasPerm.Location = new Point(8,0);
			// The print-status default is read here only when getDefs has not already set it. A
			// starred second entry in row 3 keeps the status visible on the page.
			if (printStatus == -1)
			{
                string[][] tempdefs = admin.readCLOrderDefaults();
				if (tempdefs[3].Length > 1 && tempdefs[3][1].StartsWith("*"))
				{
					printStatus = 1;
				}
				else
				{
					printStatus = 0;
				}
			}
			if (printStatus == 0)
			{
				label16.Visible = false;
				status.Visible = false;
			}
			checkBox3.Visible = false;
			printInvoiceHeader.Visible = false;

			try
			{
				Callaren.CNIPrinter.FixFPU();
				// Scrolls to the origin before the form is handed to the printer object.
				AutoScrollPosition = new Point(0,0);
				System.Drawing.Printing.PrintDocument oPageDocument = new System.Drawing.Printing.PrintDocument();
				Callaren.CNIPrinter cniprinter = null;
				// With the invoice header, the location's logo and invoice view are passed to the
				// printer. Without it, only the 0.75 scale is given.
				if (printInvoiceHeader.Checked)
				{
					cniprinter = new Callaren.CNIPrinter(this, admin.getCompLogo(getLocationID()), 0.75f, admin.getInvoiceView(getLocationID()));
				}
				else
				{
					cniprinter = new Callaren.CNIPrinter(this, 0.75f);
				}
				oPageDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(cniprinter.print_PrintPage);

				System.Drawing.Printing.PrinterSettings oPrinterSettings = admin.getPrinterSettings(admin.getSelectPrint());
				// With no printer settings it returns at once, skipping the layout restore and
				// Close below.
				if (oPrinterSettings == null)
				{
					return;
				}

                //Record the access of the patient level 3/5 information
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPatBalance, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPatInsBalance, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapContOrder, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");
                //Log if any of the level 3 things were visible.
			    if (listView1.Visible)
			        AuditLog_RecordAction.convertAndAdd2(alAddWrapContLog, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");
			    AuditLog_RecordAction.convertAndAdd2(alAddWrapMcrx, NORMETOAdmin.DataActionType.Printing, "Printing", "to page");

				oPageDocument.PrinterSettings = oPrinterSettings;
				oPageDocument.DefaultPageSettings = oPrinterSettings.DefaultPageSettings;
				// Either shows a fixed-size preview dialog on top, or sends the page straight to
				// the printer.
				if (admin.getPrintPreview())
				{
					PrintPreviewDialog ppv = new PrintPreviewDialog();
					ppv.Document = oPageDocument;
					ppv.FormBorderStyle = FormBorderStyle.Fixed3D;
					ppv.AutoScale = true;
					ppv.Size = new Size(800,600);
					ppv.TopMost = true;
					#region Bring Preview to Front
					ppv.BringToFront();
					#endregion

					ppv.ShowDialog();
				}
				else
				{
					oPageDocument.Print();
				}
                if (comboBox2.SelectedItem is ContactOrder)
                {
                    // Log entry type 7 is written for the order that was just printed.
                    admin.addContactLog(((ContactOrder)comboBox2.SelectedItem).fpid, acctid, 7, null);
                }
			}
			catch (System.Drawing.Printing.InvalidPrinterException)
			{
				Utilities.showInvalidPrinterMessageBox();
			}
			catch (Exception except)
			{
				MessageBox.Show("Unable to Print :" + except);
			}
			comboBox2.Visible = true;
			checkBox1.Visible = true;

			radioButton2.Location = new Point(120,0);
			radioButton3.Location = new Point(192,0);
			radioButton4.Location = new Point(252,0);
			clrxBi.Location = new Point(192,0);
			clrxToric.Location = new Point(120,0);
			clrxMulti.Location = new Point(272,0);
			clrxMultiToric.Location = new Point(366,0);
			clrxGasPerm.Location = new Point(440,0);

			label16.Visible = true;
			checkBox3.Visible = true;
			printInvoiceHeader.Visible = true;
			status.Visible = true;
			// The form closes after every print attempt that reaches this point, including ones
			// where an exception was caught.
			Close();
		}

        
		private void button3_Click(object sender, System.EventArgs e) {
			if (String.Equals(button8.Text, "Hide Log")) {
				button8_Click(null, null);
			}

			// Detaches the vendor-change handler while the vendor list may be filled or selected
			// in code, so the address fields on screen are not overwritten. It is attached again
			// at the end.
			cmbTo.SelectedIndexChanged -= new EventHandler(comboBox1_SelectedIndexChanged);

			if (string.Equals(button3.Text, "Edit"))
			{
				editing = true;
				if (vens == null)
                {
                    // Loads the vendor list once. Each vendor record is XML with its name under
                    // "a" and its id under "b"; comboBox1_SelectedIndexChanged reads venids by the
                    // combo's selected index.
                    vens = admin.getVens();
					int len = vens.Length;
					venids = new int[len];
					for (int i = 0; i < vens.Length; i++)
					{
                        cmbTo.Items.Add(CNIcomponent.getStrFromXML(vens[i], "a"));
                        venids[i] = CNIcomponent.getIntFromXML(vens[i], "b");
					}
					if (vens.Length == 0)
					{
						cmbTo.Items.Add("No Vendors in Database");
					}
					else
					{
						cmbTo.SelectedIndex=0;
					}
				}
				if (defs == null)
				{
					getDefs();
				}
				button3.Text="Save";
				NORMETOAdmin.set_enableAll(this, true);
				btnSearchInven.Enabled = true;
				textBox19.ReadOnly = true;
				textBox20.ReadOnly = true;
				button1.Enabled=false;
				button2.Enabled=false;
                button11.Enabled = false;
				comboBox2.Enabled=false;
				tcCL.Enabled=true;
				// Saves the grid into editCLxml before redrawing, so typed values survive the
				// switch into edit mode.
				saveEditCLRX();
				reDrawCL(null,null);
			}
			else
			{
				ContactOrder oldco = (ContactOrder)comboBox2.SelectedItem;
				// The saved copy keeps the original fpid and createDT and takes every other value
				// from the form.
				ContactOrder co = new ContactOrder(acctid, oldco.fpid, dateTimePicker1.Value,
					dateTimePicker2.Value, getXML(),
					oldco.createDT, status.Text, getLocationID(), chkReOrder.Checked? dateTimePicker3.Value : (DateTime?)null);
                // Warns when the ship location changed. The warning names the integration by the
                // first word of button9's caption, so a caption "X Order" gives "X". The warning
                // is skipped when the caption has no space.
                if (co.getShipLocation() != oldco.getShipLocation())
                {
                    string patname = null;
                    if (button9.Text.Contains(" "))
                        patname = button9.Text.Substring(0, button9.Text.IndexOf(' '));
                    if (!string.IsNullOrEmpty(patname))
                        CustomMessageBox.ShowBox("Ship Location Only Changes Crystal Location, Not " + patname + " Location",
                            "Modifying Shipping Location will require you to delete " + patname +
                            " Order and Regenerate.", true);
                }

                editing = false ;
				button3.Text="Edit";
				tcCL.Enabled=false;
				// On success the changes are logged through saveDiff, and the combo entry is
				// replaced by the new object so later edits compare against the saved values.
				if (admin.updateContOrder(co))
				{
                    saveDiff(oldco, co);
					comboBox2.Items[comboBox2.SelectedIndex] = co;
					NORMETOAdmin.set_enableAll(this, false);
					checkBox3.Enabled = true;
					printInvoiceHeader.Enabled = true;
					comboBox2.Enabled = true;
					btnSearchInven.Enabled = false;
					button1.Enabled=true;
					button2.Enabled=true;
                    button11.Enabled = true;
				}
				else
				{
					MessageBox.Show("Error occurred while saving data.  Error Code 9318.");
				}
			}
			cmbTo.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
		}

        private void button3_EnabledChanged(object sender, EventArgs e)
        {
            // Change Status and Delete follow the Edit button, so both are available only when an
            // order is displayed.
            button4.Enabled = button3.Enabled;
            button5.Enabled = button3.Enabled;
        }

		private void button4_Click(object sender, System.EventArgs e)
		{
			if (String.Equals(button8.Text, "Hide Log")) {
				button8_Click(null, null);
			}
			cmbTo.SelectedIndexChanged -= new EventHandler(comboBox1_SelectedIndexChanged);
			if(string.Equals(button4.Text, "Change Status"))
			{
				// Status mode enables only the status combo and locks the other actions until Save
				// is pressed.
				getDefs();
				status.Enabled=true;
				status.Focus();
				button1.Enabled=false;
				button2.Enabled=false;
				button3.Enabled=false;
                button11.Enabled = false;
				comboBox2.Enabled=false;
				button4.Enabled=true;
				button4.Text="Save";
			}
			else
			{
				button4.Text="Change Status";
				status.Enabled=false;
				button1.Enabled=true;
				button2.Enabled=true;
				button3.Enabled=true;
                button11.Enabled = true;
				comboBox2.Enabled=true;
				ContactOrder oldco = (ContactOrder)comboBox2.SelectedItem;
				// The dates go through convertDTtoSQL before comparison and saving, unlike the
				// edit path. The differences are logged before updateContOrder, and the combo's
				// object gets the new status in place.
				ContactOrder co = new ContactOrder(acctid, oldco.fpid, NORMETOAdmin.convertDTtoSQL(dateTimePicker1.Value),
					NORMETOAdmin.convertDTtoSQL(dateTimePicker2.Value), getXML(), 
					oldco.createDT, status.Text, getLocationID(), chkReOrder.Checked? NORMETOAdmin.convertDTtoSQL(dateTimePicker3.Value) : (DateTime?)null);
                saveDiff(oldco, co);
                oldco.status = status.Text;
                admin.updateContOrder(co);
			}
			cmbTo.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			DialogResult rslt;
			rslt=MessageBox.Show("Are you sure you want to delete this contact order?",
				"Delete Confirmation",
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);
			if (DialogResult.Yes.Equals(rslt))
			{
				if (String.Equals(button8.Text, "Hide Log")) {
					button8_Click(null, null);
				}
				ContactOrder co = (ContactOrder)comboBox2.SelectedItem;
                // Key of the order's pending external request: acctid*10000+fpid. For example,
                // acctid 12 and fpid 34 give "120034".
                string orderTempId = (co.acctid * 10000 + co.fpid).ToString();

                // Only the checked catalog's pending request is deleted. With the default RX
                // option checked, no external request is touched.
                if (useABBConcise.Checked)
                {
                    admin.deleteCLreq(orderTempId, CLProduct.ProductType.ABB);
                }
                else if (useWis.Checked)
                    admin.deleteCLreq(orderTempId, CLProduct.ProductType.WiseVision);
                else if (useOGP.Checked)
                    admin.deleteCLreq(orderTempId, CLProduct.ProductType.OOGP);
                else if (useDiv.Checked)
                    admin.deleteCLreq(orderTempId, CLProduct.ProductType.Diversified);
                else if (useEdr.Checked)
                    admin.deleteCLreq(orderTempId, CLProduct.ProductType.EyeDr);
                else if (useCLX.Checked)
                    admin.deleteCLreq(orderTempId, CLProduct.ProductType.CL_Exchange);
                admin.deleteContactOrder(co);
				comboBox2.Items.Remove(co);
				// When the last order is removed, a placeholder string keeps SelectedIndex 0
				// valid. Selecting a string disables Edit through comboBox2_SelectedIndexChanged.
				if (comboBox2.Items.Count == 0)
				{
					comboBox2.Items.Add("No Previous");
				}
				comboBox2.SelectedIndex = 0;
			}
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			// Opens the routing slip for real accounts. A blank slip is created when none exists.
			if (acctid > 1)
			{
				AuditLog_RecordAction.AddWrapper alAddWrap = null;
				normeto.libs.Rslip rslip = admin.getRslip(acctid, ref alAddWrap);
				if (rslip == null)
				{
					rslip = new normeto.libs.Rslip(acctid, 0, DateTime.Today, true, "", "", "", 0, 0, 0);	// Create default cni.libs.Rslip
				}
                if (Utilities.defaultRslip)
                {
                    Utilities.setRslip(new recPage_rslip(admin, acctid, rslip));
                }
                else
                {
                    Utilities.setRslip(new Callaren.routing_slip(admin, acctid, rslip));
                }
			}
		}

		private void button7_Click(object sender, System.EventArgs e)
		{
			// A read-only dispense-date box means the form is in view mode, so the Edit handler is
			// run first. Status and date are then set, and still have to be saved with the Edit
			// button.
			if (textBox7.ReadOnly)
			{
				this.button3_Click(null, null);
			}
			status.Text="Dispensed";
			textBox7.Text = NORMETOAdmin.displayDate(DateTime.Today);
		}

		private void button8_Click(object sender, System.EventArgs e)
		{
			// Each toggle clears the list and the audit wrapper. A showing toggle reloads the
			// selected order's log and relabels the button.
			alAddWrapContLog = null;
			listView1.Items.Clear();
			listView1.Visible = !listView1.Visible;
			if (listView1.Visible)
			{
				listView1.BringToFront();
				button8.Text = "Hide Log";
				if (comboBox2.SelectedItem is ContactOrder)
				{
					ContactOrder co = (ContactOrder)comboBox2.SelectedItem;
					if (emps == null)
					{
						emps = admin.getAllEmps();
					}
					Frame_Log[] log = admin.getContactLog(co.fpid, acctid, ref alAddWrapContLog);
					AuditLog_RecordAction.convertAndAdd2(alAddWrapContLog, NORMETOAdmin.DataActionType.Viewing, "Displaying", "in list");
					// Each entry is inserted at index 0, so the list shows the log in the reverse
					// of the order it was returned.
					for (int i = 0; i < log.Length ; i++)
					{
                        string name = admin.getEmpName(log[i].empid, emps);
                        string desc = framesPage.getType(log[i].type);
						if (log[i].notes != null)
						{
							desc = desc + ": " + log[i].notes;
						}

                        listView1.Items.Insert(0, new ListViewItem(new string[] { NORMETOAdmin.displayDate(log[i].day), NORMETOAdmin.displayTime(log[i].dtime), desc, name }));
					}
				}
				else
				{
					MessageBox.Show("There must be a Contact Order Selected First",
						"Select a Contact Order");
				}
			}
			else
			{
				button8.Text = "View Log";
			}
		}

		private void button9_Click(object sender, System.EventArgs e)
		{
			editing = false;
			// An unsaved new order or reorder is saved first, so the external order is built from
			// stored data.
			if (String.Equals(button1.Text, "Save")
				&& button1.Visible == true)
			{
				button1_Click_1(null, null);
			}
			else if (String.Equals(button11.Text, "Save")
				&& button11.Visible == true)
				button11_Click(null, null);

            CLProduct.ProductType thing = CLProduct.ProductType.ABB;
            if (useWis.Checked)
                thing = CLProduct.ProductType.WiseVision;
            else if (useOGP.Checked)
                thing = CLProduct.ProductType.OOGP;
            else if (useDiv.Checked)
                thing = CLProduct.ProductType.Diversified;
            else if (useEdr.Checked)
                thing = CLProduct.ProductType.EyeDr;
            else if (useCLX.Checked)
                thing = CLProduct.ProductType.CL_Exchange;
            
            if (this.comboBox2.SelectedItem is ContactOrder)
            {
                string xml = ((ContactOrder)this.comboBox2.SelectedItem).getCLXML();
                // Product XML is read from the selected order's lens XML under "OD" or "OS" plus
                // the lower-cased product type name.
                CLProduct ODprod = CLProduct.fromXML(CNIcomponent.getStrFromXML(xml, "OD" + thing.ToString().ToLower()));
                CLProduct OSprod = CLProduct.fromXML(CNIcomponent.getStrFromXML(xml, "OS" + thing.ToString().ToLower()));

                // When neither eye has a product, the form stays open and returns without creating
                // the external order.
                if (CLProduct.isEmpty(ODprod) && CLProduct.isEmpty(OSprod))
                {
                    CustomMessageBox.ShowBox("No Products On Order", "Please add an item to the order before creating an order");
                    return;
                }

                new Callaren.printCLOrder_abb(this.admin, this.acctid, (ContactOrder)this.comboBox2.SelectedItem, thing);
            }
			this.Close();
		}

		private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox3.Checked == true)
			{
				long balance = 0, ins_balance = 0;

				// Balances come from the loaded patient when there is one. Otherwise they are
				// queried and logged. Unchecking the box only hides the panel.
				if (pat != null)
				{
					balance = pat.balance;
					ins_balance = pat.ins_balance;
				}
				else
				{
                    balance = admin.getPatBalance(acctid, ref alAddWrapPatBalance);
					AuditLog_RecordAction.convertAndAdd2(alAddWrapPatBalance, NORMETOAdmin.DataActionType.Viewing, "Displaying", null);
                    ins_balance = admin.getInsBalance(acctid, ref alAddWrapPatInsBalance);
					AuditLog_RecordAction.convertAndAdd2(alAddWrapPatInsBalance, NORMETOAdmin.DataActionType.Viewing, "Displaying", null);
				}

                textBox20.Text = "$" + NORMETOAdmin.displayMoney(balance);
                textBox19.Text = "$" + NORMETOAdmin.displayMoney(ins_balance);
				balances = true;
			}
			panel3.Visible = checkBox3.Checked;
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
			// With no vendor selected, the vendor text fields are cleared.
			if (cmbTo.SelectedIndex == -1)
			{
				txtTo.Text = "";
				textBox5.Text = "";
				textBox6.Text = "";
				textBox1.Text = "";
			}
			else
			{
				try
				{
				// Builds the address from the non-empty vendor fields: the address lines end with
				// a line break, city is followed by a comma, state by a space, then zip. Any
				// exception leaves the fields unchanged.
				Manufacturer ven = admin.getVen(venids[cmbTo.SelectedIndex]);
				string to = "";
				if (ven.address1 != null && !String.Equals(ven.address1, ""))
				{
					to = to + ven.address1 + "\r\n";
				}
				if (ven.address2 != null && !String.Equals(ven.address2, ""))
				{
					to = to + ven.address2 + "\r\n";
				}
				if (ven.city != null && !String.Equals(ven.city, ""))
				{
					to = to + ven.city + ",";
				}
				if (ven.state != null && !String.Equals(ven.state, ""))
				{
					to = to + ven.state + " ";
				}
				if (ven.zip != null && !String.Equals(ven.zip, ""))
				{
					to = to + ven.zip;
				}
				txtTo.Text = to;
				textBox5.Text = ven.phone1;
				textBox6.Text = ven.fax;
				textBox1.Text = ven.notes;
				}
				catch (Exception)
				{
				}
			}
		}

        private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Shows the selected order and enables Edit. If display throws, Edit is disabled and
            // the form stays usable. A string placeholder also disables Edit.
            if (comboBox2.SelectedItem is ContactOrder)
            {
                try
                {
                    displayOrder((ContactOrder)comboBox2.SelectedItem);
                    button3.Enabled = true;
                }
                catch (Exception) {
                    button3.Enabled = false;
                }

                // An open log list is reloaded for the newly selected order.
                if (listView1.Visible)
                {
                    alAddWrapContLog = null;
                    listView1.Items.Clear();
                    ContactOrder co = (ContactOrder)comboBox2.SelectedItem;

                    if (emps == null)
                    {
                        emps = admin.getAllEmps();
                    }
                    Frame_Log[] log = admin.getContactLog(co.fpid, acctid, ref alAddWrapContLog);
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapContLog, NORMETOAdmin.DataActionType.Viewing, "Displaying", "in list");
                    for (int i = 0; i < log.Length ; i++)
                    {
                        string name = admin.getEmpName(log[i].empid, emps);
                        string desc = framesPage.getType(log[i].type);
                        if (log[i].notes != null)
                            desc = desc + ": " + log[i].notes;
                      
                        listView1.Items.Insert(0, new ListViewItem(new string[] { NORMETOAdmin.displayDate(log[i].day), NORMETOAdmin.displayTime(log[i].dtime), desc, name }));
                    }
                }
            }
            else
            {
                button3.Enabled = false;
            }
        }

		private static bool? _lensferry = null;
		private static bool LensFerry
		{
			get
			{
				// Read once per process from INI data and cached in a static field. With no INI
				// data the flag is false.
				if (_lensferry == null)
				{
					string xml = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.LensFerry);
					_lensferry = xml != null? CNIcomponent.getBoolFromXML(xml, "a") : false;
				}
				return _lensferry.Value;
			}
		}

		private void displayCL (string xml)
		{
			if (xml == null)
			{
				xml = "";
			}
			// Stores the XML being shown back into editCLxml for the current tab first, so the
			// catalog handlers fired below read the same data.
			editCLxml = CNIcomponent.updateXML(editCLxml ,"CL"+currentCLtab, xml);

            bool useABB = "1".Equals(CNIcomponent.getStrFromXML(xml, "abb"));
            bool useODG = "1".Equals(CNIcomponent.getStrFromXML(xml, "odg"));
            bool useWis = "1".Equals(CNIcomponent.getStrFromXML(xml, "wis"));
            bool useOGP = "1".Equals(CNIcomponent.getStrFromXML(xml, "ogp"));
            bool useDiv = "1".Equals(CNIcomponent.getStrFromXML(xml, "div"));
            bool useEdr = "1".Equals(CNIcomponent.getStrFromXML(xml, "edr"));
            bool useCLX = "1".Equals(CNIcomponent.getStrFromXML(xml, "clx"));

			// Checks the radio button matching the stored catalog flags, defaulting to
			// useCrystalRX. Each is checked only if not already, since checking raises
			// handleCLCatalogChange, whose reDrawCL then returns early under the redrawing guard.
			if ((useABB | useODG))
			{
                if (!useABBConcise.Checked)
                    useABBConcise.Checked = true;
			}
			else if (useWis)
            {
                if (!this.useWis.Checked)
                    this.useWis.Checked = true;
            }
            else if (useOGP)
            {
                if (!this.useOGP.Checked)
                    this.useOGP.Checked = true;
            }
            else if (useDiv)
            {
                if (!this.useDiv.Checked)
                    this.useDiv.Checked = true;
            }
            else if (useEdr)
            {
                if (!this.useEdr.Checked)
                    this.useEdr.Checked = true;
            }
            else if (useCLX)
            {
                if (!this.useCLX.Checked)
                    this.useCLX.Checked = true;
            }
			else if (!useCrystalRX.Checked)
				useCrystalRX.Checked = true;

			// Restores the stored category (i1) and type (i2) without raising redraw events, and
			// records them as the last indexes.
			int in1= CNIcomponent.getIntFromXML(xml, "i1");
			int in2= CNIcomponent.getIntFromXML(xml, "i2");
			setCLRadioButton1(in1);
			setCLRadioButton2(in2);
			lastclindex1 = in1;
			lastclindex2 = in2;
			// The type index is shifted for displayCLStatic: 0–2 stay the same and higher values
			// drop by one, so 3→2, 4→3, 5→4 and 6→5.
			if (in2 > 2) {
				in2--;
			}

			// The group is rebuilt from its fixed child controls. displayCLStatic then adds the
			// generated lens fields, and the two option panels are brought to the front.
			gbCLrx.Controls.Clear();
			gbCLrx.Controls.Add(tcCL);
			gbCLrx.Controls.Add(panel1);
			gbCLrx.Controls.Add(panel2);
			gbCLrx.Controls.Add(btnSearchInven);
			gbCLrx.Controls.Add(gbUseCLRX);
            gbCLrx.Controls.Add(clOrderPanel1);
			panel1.BringToFront();
			panel2.BringToFront();

            CLProduct.ProductType thing = CLProduct.ProductType.ABB;
            CLProduct prod = null;
            // A product object is created only for catalog-backed tabs. The product type stays at
            // its initial value for the "abb" flag and is OrthoKGP for the "odg" flag.
            if (useABB || useODG || useWis || useOGP || useDiv || useEdr || useCLX)
            {
                //Default is ABB, so only populate if something else.
                prod = new CLProduct();
                if (useODG)
                    thing = CLProduct.ProductType.OrthoKGP;
                else if (useWis)
                    thing = CLProduct.ProductType.WiseVision;
                else if (useOGP)
                    thing = CLProduct.ProductType.OOGP;
                else if (useDiv)
                    thing = CLProduct.ProductType.Diversified;
                else if (useEdr)
                    thing = CLProduct.ProductType.EyeDr;
                else if (useCLX)
                    thing = CLProduct.ProductType.CL_Exchange;
            }

			if (clmans == null)
			{
				string[][] stuff = admin.readCLDefaults();
				clmans = new string[][]{stuff[0]};
				clseries = new string[][]{stuff[1]};
				clmats = new string[][]{stuff[2]};
				clnotes = new string[][]{stuff[3]};
			}
            // The second-to-last argument is true only in view mode, when the Edit button still
            // reads "Edit" and no new order is being saved.
            Utilities3.displayCLStatic(xml, in1, in2, prod, null, gbCLrx, null, false, equalsClick, clmans, clseries, clmats, clnotes, button3.Text.Equals("Edit") && !button1.Text.Equals("Save"), thing);
		}

		/// <summary>
		/// Display a ContactOrder on the page
		/// </summary>
		/// <param name="co">The ContactOrder</param>
		private void displayOrder(ContactOrder co)
		{
			// Each displayed order gets its own audit record, logged as viewed and kept for
			// printing.
			AuditLog_RecordAction alrec = new AuditLog_RecordAction(co.acctid, null, false, co.fpid, null, "contorders", 0L, NORMETOAdmin.DataType.ContactOrder);
			alAddWrapContOrder = new AuditLog_RecordAction.AddWrapper(alrec);
			AuditLog_RecordAction.convertAndAdd2(alAddWrapContOrder, NORMETOAdmin.DataActionType.Viewing, "Displaying", null);
			tcCL.Visible = false;
			setLocationID(co.locid);
			string xml = co.xml;
            // shipNone is checked first, so an order whose ship location matches none of the three
            // others shows as stock.
            shipNone.Checked = true;
			ContactOrder.shipLocation loc = co.getShipLocation();
            shipOffice.Checked = loc == ContactOrder.shipLocation.Office;
            shipPat.Checked = loc == ContactOrder.shipLocation.Patient_address;
            shipBill.Checked = loc == ContactOrder.shipLocation.Billing_address;
			// A missing date gives DateTime.MinValue, which is below the DateTimePicker minimum
			// and throws. comboBox2_SelectedIndexChanged catches that and disables Edit.
			dateTimePicker1.Value = co.orderDt.GetValueOrDefault();
			dateTimePicker2.Value = co.dueDt.GetValueOrDefault();
			// DropDown style lets the stored vendor name show even when it is not in the list.
			cmbTo.DropDownStyle = ComboBoxStyle.DropDown;
			string to = CNIcomponent.getStrFromXML(xml, "a");
			if (to == null || String.Equals(to, ""))
			{
				cmbTo.SelectedIndex = -1;
				cmbTo.Text="";
				txtTo.Text="";
			}
			else
			{
				if (vens == null)
				{
                    vens = admin.getVens();
					int len = vens.Length;
					venids = new int[len];
					for (int i = 0; i < vens.Length; i++)
					{
						cmbTo.Items.Add(CNIcomponent.getStrFromXML(vens[i], "a"));
						venids[i] = CNIcomponent.getIntFromXML(vens[i], "b");
					}
					if (vens.Length == 0)
					{
						cmbTo.Items.Add("No Vendors in Database");
					}
				}
				cmbTo.Text = to;
			}
			// Unless the latest-info default is on, the patient text saved with the order replaces
			// the text loaded from the patient record.
			if (displayLatestPatientInfo == false)
			{
				patTB.Text = co.getValue("b");
			}
			textBox5.Text = co.getValue("c");
			textBox6.Text = co.getValue("d");
			comboBox3.Text = co.getValue("e");
			comboBox4.Text = co.getValue("f");
			comboBox5.Text = co.getValue("g");
			comboBox6.Text = co.getValue("h");
			textBox9.Text = co.getValue("i");
			textBox10.Text = co.getValue("j");
			textBox1.Text = co.getValue("k");
			textBox3.Text = co.getValue("l");
			checkBox1.Checked = CNIcomponent.getBoolFromXML(co.xml, "m");
			textBox7.Text = co.getValue("n");
            empCMB.Text = co.getValue("o");
            optiCMB.Text = co.getValue("p");
            chkDispAppt.Checked = "1".Equals(co.getValue("q"));
            chkProgAppt.Checked = "1".Equals(co.getValue("r"));
            chkNoAppt.Checked = "1".Equals(co.getValue("t"));
            chkReOrder.Checked = "1".Equals(co.getValue("u"));
			if (chkReOrder.Checked && co.reorderDate.HasValue)
				dateTimePicker3.Value = co.reorderDate.Value;
			// Lens XML is read from "CL", with lower-case "cl" as a fallback.
			editCLxml = co.getValue("CL");
			status.Text = co.status;
			if (editCLxml == null)
			{
				editCLxml = co.getValue("cl");
			}
			// The lens XML is removed before "page" is read, so a tag of that name inside the lens
			// data cannot be picked up.
			String item = CNIcomponent.removeXML(xml, "CL");
			int tcindex = CNIcomponent.getIntFromXML(item,"page");
			tcCL.SelectedIndex = tcindex;
			currentCLtab = tcCL.SelectedIndex;

			// Clears the last indexes before redrawing. displayCL sets them again from the stored
			// i1/i2.
			lastclindex1 = -1;
			lastclindex2 = -1;
			reDrawCL(null,null);
		}

		protected override void Dispose( bool disposing ) {
			// While editing, closing asks for confirmation. On No, base.Dispose is not called and
			// the form stays.
			if (!editing || DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to close without saving?",
				 "Close without saving?",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2)))
			{
				editing = false;
				if( disposing ) {
					if(components != null) {
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
		}

		private void equalsClick(object sender, System.EventArgs e)
		{
			// Each equals button is named by the index of its row group in MedComp.clrx[in1][in2].
			// Entries starting with "^" do not count as fields. Fields come in pairs, cl_(n+1) and
			// cl_(n+2), and the first value of each pair is copied into the second.
			int index = int.Parse(((Button)sender).Name);
			int in1 = getCLIndex1();
			int in2 = getCLIndex2();
			if (in2 > 2) {
				in2--;
			}
			int left;

			left = 0;
			for (int i = 0; i < index; i++) {
				for (int in3 = 0; in3 < MedComp.clrx[in1][in2][i].Length; in3++) {
					if (!MedComp.clrx[in1][in2][i][in3].StartsWith("^")) {
						left++;
					}
				}
			}
			left *= 2;
			int right = 0;
			for (int i = 0; i < MedComp.clrx[in1][in2][index].Length; i++) {
				if (!MedComp.clrx[in1][in2][index][i].StartsWith("^")) {
					right++;
				}
			}
			// Worked example: earlier groups with 3 and 2 counted entries give left=10. A group of
			// 4 gives right=18, so the loop copies cl_11→cl_12, cl_13→cl_14, cl_15→cl_16 and
			// cl_17→cl_18.
			right = right * 2 + left;

			for (int i = left; i < right; i += 2)
			{
				Control item = MedComp.findItem("cl_" + (i+2), ((Button)sender).Parent);
				if (item != null)
				{
					Control item2 = MedComp.findItem("cl_" + (i+1), ((Button)sender).Parent);
					if (item2 != null)
					{
						item.Text = item2.Text;
					}
				}
			}
            // For catalog-backed tabs the product choice is copied too, not just the text fields.
            if (useABBConcise.Checked || useOGP.Checked || useWis.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked)
                equalsClickForIntegration();
		}

        private void equalsClickForIntegration()
        {
            // Copies the OD product XML over the OS product for the checked catalog. It is called
            // only when one catalog option is checked, so ext is never left at "error".
            string xml = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);

            string ext = "error";
            if (useABBConcise.Checked)
                ext = "abb";
            else if (useDiv.Checked)
                ext = "div";
            else if (useEdr.Checked)
                ext = "edr";
            else if (useOGP.Checked)
                ext = "ogp";
            else if (useWis.Checked)
                ext = "wis";
            else if (useCLX.Checked)
                ext = "clx";

            string od = CNIcomponent.getStrFromXML(xml, "OD" + ext);
            xml = CNIcomponent.updateXML(xml, "OS" + ext, od);

            editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, xml);
        }

        public virtual void fillContact(object sender, searchEventArgs sa)
        {
            // Only CLProduct results are handled. The product is stored for the chosen eye before
            // the matching catalog radio is checked, so the redraw shows it.
            if (sender is CLProduct)
            {
                setCLProduct(sa, (CLProduct)sender);
                if (sa.type == CLProduct.ProductType.ABB)
                {
                    useABBConcise.Checked = true;
                }
                else if (sa.type == CLProduct.ProductType.WiseVision)
                    useWis.Checked = true;
                else if (sa.type == CLProduct.ProductType.OOGP)
                    useOGP.Checked = true;
                else if (sa.type == CLProduct.ProductType.Diversified)
                    useDiv.Checked = true;
                else if (sa.type == CLProduct.ProductType.EyeDr)
                    useEdr.Checked = true;
                else if (sa.type == CLProduct.ProductType.CL_Exchange)
                    useCLX.Checked = true;
                reDrawCL(null, null);
            }
        }

		private void fixSize()
		{
			// The window height fits the bottom of textBox3 plus 45 pixels, capped at the working
			// area. For example, a box at y 704 that is 130 tall gives 879. When capped, the width
			// makes room for a vertical scroll bar.
			int ctlstop = textBox3.Height + textBox3.Location.Y + 45;
			int exWidth=0;
			if (ctlstop > SystemInformation.WorkingArea.Height) {
				Height = SystemInformation.WorkingArea.Height;
				exWidth = SystemInformation.VerticalScrollBarWidth;
			} else {
				Height = ctlstop;
			}


			int right = gbCLrx.Location.X + gbCLrx.Width + 10 + exWidth;
			if (right > SystemInformation.WorkingArea.Width) {
				Width = SystemInformation.WorkingArea.Width;
			} else {
				Width = right;
			}
		}

		private void gbCLrx_SizeChanged(object sender, System.EventArgs e)
		{
			// Keeps the notes, prescription box and appointment checkboxes at fixed offsets below
			// the lens group, which grows with the number of generated fields.
			int e_spot = gbCLrx.Location.Y + gbCLrx.Height;
			label4.Location = new Point(8,e_spot + 2);
			textBox3.Location = new Point(textBox3.Location.X, e_spot + 80);
			textBox1.Location = new Point(textBox1.Location.X, e_spot + 20);
            chkDispAppt.Location = new Point(chkDispAppt.Location.X, e_spot + 80);
            chkProgAppt.Location = new Point(chkProgAppt.Location.X, e_spot + 100);
            chkNoAppt.Location = new Point(chkNoAppt.Location.X, e_spot + 120);
		}

		/// <summary>
		/// Returns the category index, and 0 when none is checked. getCLRadioButton1 instead
		/// returns 3 in that case.
		/// </summary>
		private int getCLIndex1()
		{
			if (radioButton1.Checked)
			{
				return 0;
			}
			else if (radioButton2.Checked)
			{
				return 1;
			}
			else if (radioButton3.Checked)
			{
				return 2;
			}
			else if (radioButton4.Checked)
				return 3;
			return 0;
		}

		private int getCLIndex2()
		{
			if (clrxSph.Checked)
			{
				return 0;
			}
			else if (clrxToric.Checked)
			{
				return 1;
			}
			else if (clrxBi.Checked)
			{
				return 2;
			}
			else if (clrxMulti.Checked)
			{
				return 3;
			}
			else if (clrxMultiToric.Checked)
			{
				return 4;
			}
			else if (clrxGasPerm.Checked)
				return 5;
            else if (clrxScleral.Checked)
                return 6;
			return 0;
		}

		/// <summary>
		/// Category index from the radio buttons. Any state other than the first three being
		/// checked is reported as 3.
		/// </summary>
		public virtual int getCLRadioButton1()
		{
			if (radioButton1.Checked)
			{
				return 0;
			}
			else if (radioButton2.Checked)
			{
				return 1;
			}
			else if (radioButton3.Checked)
			{
				return 2;
			}
			else
				return 3;
		}

		/// <summary>
		/// Type index 0–6 from the type radio buttons, and 0 when none is checked.
		/// </summary>
		public virtual int getCLRadioButton2()
		{
			if (clrxSph.Checked)
				return 0;
			else if (clrxToric.Checked)
				return 1;
			else if (clrxBi.Checked)
				return 2;
			else if (clrxMulti.Checked)
				return 3;
			else if (clrxMultiToric.Checked)
				return 4;
			else if (clrxGasPerm.Checked)
				return 5;
            else if (clrxScleral.Checked)
                return 6;
			return 0;
		}

		public virtual string getclrx()
		{
			// Starts from the stored XML of the selected tab and overwrites it with every
			// generated field. A name such as "cl_12" is stored under key "12"; names without a
			// number after the three-character prefix are skipped. The radio indexes are added as
			// i1 and i2.
			int page = tcCL.SelectedIndex;
			string xmlEditCL = CNIcomponent.getStrFromXML(editCLxml, "CL"+page);
            for (int i = gbCLrx.Controls.Count - 1; i >= 0; i--)
			{
				Control c = gbCLrx.Controls[i];
				if (c is NORMETOTextBox)
				{
					try {
						int idl = int.Parse(c.Name.Substring(3));
						xmlEditCL = CNIcomponent.updateXML(xmlEditCL, idl.ToString(), c.Text);
					} catch (Exception) {
					}
				}
			}
            if (gbCLrx.Controls["clOrderPanel1"] != null)
                xmlEditCL = ((Callaren.CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(xmlEditCL);
            string xmlEdit = CNIcomponent.updateXML(xmlEditCL, "i1", getCLRadioButton1().ToString());
			string tag = "i2";
			int in2 = getCLRadioButton2();
			return CNIcomponent.updateXML(xmlEdit, tag, in2.ToString());
		}

		private void getDefs()
		{
			// Loaded at most once. The combos get the plain values without applying a default.
			if (defs == null)
			{
				defs = admin.readCLOrderDefaults();
				this.setCB(comboBox3, defs[0], false);
				this.setCB(comboBox4, defs[0], false);
				this.setCB(comboBox5, defs[1], false);
				this.setCB(comboBox6, defs[1], false);
				this.setCB(status, defs[2], false);
				// Rows 3, 4, 6 and 7 act as flags when their second entry is starred. Row 5
				// differs: the invoice header is checked when the row is empty or its first entry
				// is starred.
				if (defs[3].Length > 1 && defs[3][1].StartsWith("*"))
				{
					printStatus = 1;
				}
				else
				{
					printStatus = 0;
				}
				if (defs[4].Length > 1 && defs[4][1].StartsWith("*"))
				{
					checkBox3.Checked = true;
				}
				if (defs[5].Length < 1 || defs[5][0].StartsWith("*"))
				{
					printInvoiceHeader.Checked = true;
				}
				if (defs[6].Length > 1 && defs[6][1].StartsWith("*"))
				{
					displayLatestPatientInfo = true;
				}
				if (defs[7].Length > 1 && defs[7][1].StartsWith("*"))
				{
					// A starred row 7 swaps the two header panels.
					panel4.Location = new Point(-5,2);
					panel5.Location = new Point(630,2);
				}
			}
		}

		private int getLocationID()
		{
			// Returns the selected location, or 1 when the practice has a single location or
			// nothing is selected.
			if (admin.multiLocation && cmbLocation.SelectedIndex != -1)
			{
				return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
			}
			else
				return 1;
		}

		private Patient getPat(out AuditLog_RecordAction.AddWrapper alAddWrap) {
			// The patient is fetched once and cached. Later calls build a new "Accessing" audit
			// record instead of querying again.
			if (this.pat == null)
				pat = admin.getPatient(this.acctid, out alAddWrap);
			else
			{
				AuditLog_RecordAction alrec = new AuditLog_RecordAction(pat.acctid, null, false, null, null, "patients", 0L, null,
					NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Accessing, false, null, null, null);
				alAddWrap = new AuditLog_RecordAction.AddWrapper(alrec);
			}
			return pat;
		}

		private string getXML()
		{
            StringBuilder xml = new StringBuilder();
			// Tags a–t hold the vendor, patient text, phone, fax, quantities, products, notes,
			// warranty, dispense date, staff and appointment flags. Tag s holds the ship location:
			// 0 stock, 1 office, 2 patient, 3 other.
			xml.Append(CNIcomponent.makexml(cmbTo.Text, "a"));
			xml.Append(CNIcomponent.makexml(patTB.Text, "b"));
			xml.Append(CNIcomponent.makexml(textBox5.Text, "c"));
			xml.Append(CNIcomponent.makexml(textBox6.Text, "d"));
			xml.Append(CNIcomponent.makexml(comboBox3.Text, "e"));
			xml.Append(CNIcomponent.makexml(comboBox4.Text, "f"));
			xml.Append(CNIcomponent.makexml(comboBox5.Text, "g"));
			xml.Append(CNIcomponent.makexml(comboBox6.Text, "h"));
			xml.Append(CNIcomponent.makexml(textBox9.Text, "i"));
			xml.Append(CNIcomponent.makexml(textBox10.Text, "j"));
			xml.Append(CNIcomponent.makexml(textBox1.Text, "k"));
			xml.Append(CNIcomponent.makexml(textBox3.Text, "l"));
			xml.Append(CNIcomponent.makexml(checkBox1.Checked, "m"));
			xml.Append(CNIcomponent.makexml(textBox7.Text, "n"));
			xml.Append(CNIcomponent.makexml(empCMB.Text, "o"));
            xml.Append(CNIcomponent.makexml(optiCMB.Text, "p"));
            xml.Append(CNIcomponent.makexml(chkDispAppt.Checked ? true : false, "q"));
            xml.Append(CNIcomponent.makexml(chkProgAppt.Checked ? true : false, "r"));
			xml.Append(CNIcomponent.makexml((long)(shipNone.Checked ? 0 : shipOffice.Checked ? 1 : shipPat.Checked ? 2 : shipBill.Checked ? 3 : 0), "s"));
            xml.Append(CNIcomponent.makexml(chkNoAppt.Checked ? true : false, "t"));

            // The lens grid is flushed into editCLxml before it is embedded. The default RX saves
            // the whole grid, while catalog tabs save only the notes field and order panel.
            if (!(useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked))
            {
                this.saveEditCLRX();
            }
            else
            {
                this.saveCLNotes();
            }
			xml.Append(CNIcomponent.makexml(this.editCLxml, "CL"));
			xml.Append(CNIcomponent.makexml((long)tcCL.SelectedIndex, "page"));
			xml.Append(CNIcomponent.makexml(chkReOrder.Checked, "u"));
			return xml.ToString();
		}

		private void handleCLCatalogChange()
		{
            // Shows the external-order button with a caption for the checked catalog, writes the
            // catalog flags into the current tab's XML, and swaps the option panels for the
            // inventory search button on catalog tabs.
            this.button9.Visible = (useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked);
            if (useABBConcise.Checked)
            {
                button9.Text = "ABB Optical";
            }
            else if (useWis.Checked)
                button9.Text = "WVA Order";
            else if (useOGP.Checked)
                button9.Text = "OOGP Order";
            else if (useDiv.Checked)
                button9.Text = "Diversified Opt";
            else if (useEdr.Checked)
                button9.Text = "E-Dr Order";
            else if (useCLX.Checked)
                button9.Text = "CLX Order";
            else
                button9.Text = "";
			string xml = CNIcomponent.getStrFromXML(editCLxml, "CL"+currentCLtab);
			if (xml == null) {
				xml = "";
			}
            xml = CNIcomponent.updateXML(xml , "abb", useABBConcise.Checked);
            xml = CNIcomponent.updateXML(xml , "div", useDiv.Checked);
            xml = CNIcomponent.updateXML(xml, "wis", useWis.Checked);
            xml = CNIcomponent.updateXML(xml, "ogp", useOGP.Checked);
            xml = CNIcomponent.updateXML(xml, "edr", useEdr.Checked);
            xml = CNIcomponent.updateXML(xml, "clx", useCLX.Checked);
			editCLxml = CNIcomponent.updateXML(editCLxml ,"CL"+currentCLtab, xml);
			bool enab = (useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked);
			this.btnSearchInven.Visible = enab;
			this.panel1.Visible = !enab;
			this.panel2.Visible = !enab;
			this.reDrawCL(null,null);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(printCLorder));
            label1 = new Label();
            dateTimePicker1 = new DateTimePicker();
            dateTimePicker2 = new DateTimePicker();
            label2 = new Label();
            lblPatient = new Label();
            label4 = new Label();
            textBox1 = new TextBox();
            patTB = new TextBox();
            textBox3 = new TextBox();
            button1 = new Button();
            label10 = new Label();
            label9 = new Label();
            label12 = new Label();
            groupBox1 = new GroupBox();
            button10 = new Button();
            comboBox6 = new ComboBox();
            comboBox5 = new ComboBox();
            comboBox4 = new ComboBox();
            comboBox3 = new ComboBox();
            label14 = new Label();
            textBox9 = new TextBox();
            textBox10 = new TextBox();
            label11 = new Label();
            label8 = new Label();
            label13 = new Label();
            label15 = new Label();
            checkBox1 = new CheckBox();
            lblTo = new Label();
            txtTo = new TextBox();
            label6 = new Label();
            label7 = new Label();
            textBox5 = new TextBox();
            textBox6 = new TextBox();
            cmbTo = new ComboBox();
            comboBox2 = new ComboBox();
            button2 = new Button();
            gbCLrx = new GroupBox();
            clOrderPanel1 = new Callaren.CLOrderPanel();
            btnSearchInven = new Button();
            gbUseCLRX = new Panel();
            useCLX = new RadioButton();
            useCrystalRX = new RadioButton();
            useABBConcise = new RadioButton();
            useDiv = new RadioButton();
            useEdr = new RadioButton();
            useOGP = new RadioButton();
            useWis = new RadioButton();
            panel2 = new Panel();
            radioButton4 = new RadioButton();
            radioButton3 = new RadioButton();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            tcCL = new TabControl();
            panel1 = new Panel();
            clrxScleral = new RadioButton();
            clrxGasPerm = new RadioButton();
            clrxMultiToric = new RadioButton();
            clrxMulti = new RadioButton();
            clrxBi = new RadioButton();
            clrxToric = new RadioButton();
            clrxSph = new RadioButton();
            tabPage22 = new TabPage();
            tabPage23 = new TabPage();
            tabPage14 = new TabPage();
            button3 = new Button();
            status = new ComboBox();
            label16 = new Label();
            button4 = new Button();
            button5 = new Button();
            button6 = new Button();
            textBox7 = new TextBox();
            label34 = new Label();
            button7 = new Button();
            button8 = new Button();
            button15 = new Button();
            textBox19 = new TextBox();
            label51 = new Label();
            textBox20 = new TextBox();
            label52 = new Label();
            checkBox3 = new CheckBox();
            panel3 = new Panel();
            button17 = new Button();
            button9 = new Button();
            printInvoiceHeader = new CheckBox();
            cmbLocation = new ComboBox();
            label56 = new Label();
            empCMB = new ComboBox();
            label3 = new Label();
            optiCMB = new ComboBox();
            label5 = new Label();
            chkDispAppt = new CheckBox();
            chkProgAppt = new CheckBox();
            shipNone = new RadioButton();
            shipOffice = new RadioButton();
            shipPat = new RadioButton();
            shipBill = new RadioButton();
            panel4 = new Panel();
            button23 = new Button();
            panel5 = new Panel();
            dateTimePicker3 = new DateTimePicker();
            chkReOrder = new CheckBox();
            chkNoAppt = new CheckBox();
            button11 = new Button();
            label17 = new Label();
            listView1 = new NORMETOListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            button21 = new Button();
            groupBox1.SuspendLayout();
            gbCLrx.SuspendLayout();
            gbUseCLRX.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            panel5.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(8, 147);
            label1.Name = "label1";
            label1.Size = new Size(77, 16);
            label1.TabIndex = 0;
            label1.Text = "Order Date:";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.CustomFormat = "M/dd/yyyy";
            dateTimePicker1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dateTimePicker1.Format = DateTimePickerFormat.Custom;
            dateTimePicker1.Location = new Point(83, 145);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new Size(112, 22);
            dateTimePicker1.TabIndex = 14;
            // 
            // dateTimePicker2
            // 
            dateTimePicker2.CustomFormat = "M/dd/yyyy";
            dateTimePicker2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dateTimePicker2.Format = DateTimePickerFormat.Custom;
            dateTimePicker2.Location = new Point(83, 169);
            dateTimePicker2.Name = "dateTimePicker2";
            dateTimePicker2.Size = new Size(112, 22);
            dateTimePicker2.TabIndex = 16;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(8, 171);
            label2.Name = "label2";
            label2.Size = new Size(68, 16);
            label2.TabIndex = 2;
            label2.Text = "Due Date:";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblPatient
            // 
            lblPatient.AutoSize = true;
            lblPatient.Location = new Point(2, 10);
            lblPatient.Name = "lblPatient";
            lblPatient.Size = new Size(61, 18);
            lblPatient.TabIndex = 4;
            lblPatient.Text = "Patient:";
            // 
            // label4
            // 
            label4.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label4.Location = new Point(8, 624);
            label4.Name = "label4";
            label4.Size = new Size(144, 23);
            label4.TabIndex = 355;
            label4.Text = "Vendor Notes:";
            // 
            // textBox1
            // 
            textBox1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBox1.Location = new Point(24, 640);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(752, 48);
            textBox1.TabIndex = 26;
            // 
            // patTB
            // 
            patTB.AcceptsReturn = true;
            patTB.Location = new Point(69, 3);
            patTB.Multiline = true;
            patTB.Name = "patTB";
            patTB.ScrollBars = ScrollBars.Vertical;
            patTB.Size = new Size(286, 112);
            patTB.TabIndex = 9;
            // 
            // textBox3
            // 
            textBox3.Location = new Point(24, 704);
            textBox3.Multiline = true;
            textBox3.Name = "textBox3";
            textBox3.ScrollBars = ScrollBars.Vertical;
            textBox3.Size = new Size(448, 130);
            textBox3.TabIndex = 28;
            // 
            // button1
            // 
            button1.BackColor = Color.Navy;
            button1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button1.ForeColor = Color.White;
            button1.Location = new Point(356, 89);
            button1.Name = "button1";
            button1.Size = new Size(131, 23);
            button1.TabIndex = 1;
            button1.Text = "Create New Order";
            button1.UseVisualStyleBackColor = false;
            button1.Click += new EventHandler(button1_Click_1);
            // 
            // label10
            // 
            label10.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label10.Location = new Point(389, 9);
            label10.Name = "label10";
            label10.Size = new Size(200, 23);
            label10.TabIndex = 365;
            label10.Text = "Contact Lens Order";
            // 
            // label9
            // 
            label9.Location = new Point(8, 16);
            label9.Name = "label9";
            label9.Size = new Size(80, 23);
            label9.TabIndex = 369;
            label9.Text = "Quantity:";
            // 
            // label12
            // 
            label12.Location = new Point(80, 18);
            label12.Name = "label12";
            label12.Size = new Size(40, 23);
            label12.TabIndex = 370;
            label12.Text = "OD:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(button10);
            groupBox1.Controls.Add(comboBox6);
            groupBox1.Controls.Add(comboBox5);
            groupBox1.Controls.Add(comboBox4);
            groupBox1.Controls.Add(comboBox3);
            groupBox1.Controls.Add(label12);
            groupBox1.Controls.Add(label14);
            groupBox1.Controls.Add(textBox9);
            groupBox1.Controls.Add(textBox10);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(label9);
            groupBox1.Controls.Add(label15);
            groupBox1.Location = new Point(0, 192);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(456, 71);
            groupBox1.TabIndex = 20;
            groupBox1.TabStop = false;
            // 
            // button10
            // 
            button10.BackColor = Color.LightSteelBlue;
            button10.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button10.ForeColor = Color.White;
            button10.Location = new Point(8, 40);
            button10.Name = "button10";
            button10.Size = new Size(66, 23);
            button10.TabIndex = 518;
            button10.Text = "Trials";
            button10.UseVisualStyleBackColor = false;
            button10.Visible = false;
            button10.Click += new EventHandler(button10_Click);
            // 
            // comboBox6
            // 
            comboBox6.Location = new Point(288, 43);
            comboBox6.Name = "comboBox6";
            comboBox6.Size = new Size(160, 26);
            comboBox6.TabIndex = 4;
            // 
            // comboBox5
            // 
            comboBox5.Location = new Point(288, 16);
            comboBox5.Name = "comboBox5";
            comboBox5.Size = new Size(160, 26);
            comboBox5.TabIndex = 2;
            // 
            // comboBox4
            // 
            comboBox4.Location = new Point(112, 43);
            comboBox4.Name = "comboBox4";
            comboBox4.Size = new Size(64, 26);
            comboBox4.TabIndex = 3;
            // 
            // comboBox3
            // 
            comboBox3.Location = new Point(112, 16);
            comboBox3.Name = "comboBox3";
            comboBox3.Size = new Size(64, 26);
            comboBox3.TabIndex = 1;
            comboBox3.EnabledChanged += new EventHandler(comboBox3_EnabledChanged);
            // 
            // label14
            // 
            label14.Location = new Point(456, 48);
            label14.Name = "label14";
            label14.Size = new Size(144, 23);
            label14.TabIndex = 378;
            label14.Text = "OS Manufacturer:";
            label14.Visible = false;
            // 
            // textBox9
            // 
            textBox9.Location = new Point(608, 16);
            textBox9.Name = "textBox9";
            textBox9.Size = new Size(152, 26);
            textBox9.TabIndex = 375;
            textBox9.Visible = false;
            // 
            // textBox10
            // 
            textBox10.Location = new Point(608, 48);
            textBox10.Name = "textBox10";
            textBox10.Size = new Size(152, 26);
            textBox10.TabIndex = 376;
            textBox10.Visible = false;
            // 
            // label11
            // 
            label11.Location = new Point(184, 43);
            label11.Name = "label11";
            label11.Size = new Size(104, 23);
            label11.TabIndex = 374;
            label11.Text = "OS Product:";
            // 
            // label8
            // 
            label8.Location = new Point(184, 16);
            label8.Name = "label8";
            label8.Size = new Size(104, 23);
            label8.TabIndex = 373;
            label8.Text = "OD Product:";
            // 
            // label13
            // 
            label13.Location = new Point(80, 43);
            label13.Name = "label13";
            label13.Size = new Size(40, 23);
            label13.TabIndex = 372;
            label13.Text = "OS:";
            // 
            // label15
            // 
            label15.Location = new Point(456, 16);
            label15.Name = "label15";
            label15.Size = new Size(152, 23);
            label15.TabIndex = 377;
            label15.Text = "OD Manufacturer:";
            label15.Visible = false;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            checkBox1.Location = new Point(483, 236);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(80, 20);
            checkBox1.TabIndex = 22;
            checkBox1.Text = "Warranty";
            // 
            // lblTo
            // 
            lblTo.AutoSize = true;
            lblTo.Location = new Point(6, 5);
            lblTo.Name = "lblTo";
            lblTo.Size = new Size(28, 18);
            lblTo.TabIndex = 366;
            lblTo.Text = "To:";
            // 
            // txtTo
            // 
            txtTo.Location = new Point(41, 26);
            txtTo.Multiline = true;
            txtTo.Name = "txtTo";
            txtTo.Size = new Size(298, 88);
            txtTo.TabIndex = 10;
            txtTo.TabStop = false;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label6.Location = new Point(8, 118);
            label6.Name = "label6";
            label6.Size = new Size(49, 16);
            label6.TabIndex = 368;
            label6.Text = "Phone:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.Location = new Point(184, 119);
            label7.Name = "label7";
            label7.Size = new Size(34, 16);
            label7.TabIndex = 369;
            label7.Text = "Fax:";
            // 
            // textBox5
            // 
            textBox5.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBox5.Location = new Point(59, 118);
            textBox5.Name = "textBox5";
            textBox5.Size = new Size(106, 22);
            textBox5.TabIndex = 11;
            // 
            // textBox6
            // 
            textBox6.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            textBox6.Location = new Point(218, 116);
            textBox6.Name = "textBox6";
            textBox6.Size = new Size(121, 22);
            textBox6.TabIndex = 12;
            // 
            // cmbTo
            // 
            cmbTo.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTo.Location = new Point(41, 2);
            cmbTo.Name = "cmbTo";
            cmbTo.Size = new Size(298, 26);
            cmbTo.Sorted = true;
            cmbTo.TabIndex = 8;
            cmbTo.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            comboBox2.Location = new Point(393, 35);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new Size(168, 24);
            comboBox2.TabIndex = 0;
            comboBox2.SelectedIndexChanged += new EventHandler(comboBox2_SelectedIndexChanged);
            // 
            // button2
            // 
            button2.BackColor = Color.Navy;
            button2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button2.ForeColor = Color.White;
            button2.Location = new Point(488, 117);
            button2.Name = "button2";
            button2.Size = new Size(61, 23);
            button2.TabIndex = 4;
            button2.Text = "Print";
            button2.UseVisualStyleBackColor = false;
            button2.Click += new EventHandler(button2_Click);
            // 
            // gbCLrx
            // 
            gbCLrx.Controls.Add(clOrderPanel1);
            gbCLrx.Controls.Add(btnSearchInven);
            gbCLrx.Controls.Add(gbUseCLRX);
            gbCLrx.Controls.Add(panel2);
            gbCLrx.Controls.Add(tcCL);
            gbCLrx.Controls.Add(panel1);
            gbCLrx.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            gbCLrx.ForeColor = Color.FromArgb(0, 0, 192);
            gbCLrx.Location = new Point(0, 291);
            gbCLrx.Name = "gbCLrx";
            gbCLrx.Size = new Size(980, 344);
            gbCLrx.TabIndex = 24;
            gbCLrx.TabStop = false;
            gbCLrx.SizeChanged += new EventHandler(gbCLrx_SizeChanged);
            // 
            // clOrderPanel1
            // 
            clOrderPanel1.BackColor = Color.LightSteelBlue;
            clOrderPanel1.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            clOrderPanel1.ForeColor = Color.Navy;
            clOrderPanel1.Location = new Point(658, 63);
            clOrderPanel1.Name = "clOrderPanel1";
            clOrderPanel1.Size = new Size(315, 26);
            clOrderPanel1.TabIndex = 511;
            clOrderPanel1.Visible = false;
            // 
            // btnSearchInven
            // 
            btnSearchInven.BackColor = Color.Navy;
            btnSearchInven.Enabled = false;
            btnSearchInven.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSearchInven.ForeColor = Color.White;
            btnSearchInven.Location = new Point(843, 13);
            btnSearchInven.Name = "btnSearchInven";
            btnSearchInven.Size = new Size(125, 24);
            btnSearchInven.TabIndex = 407;
            btnSearchInven.Text = "Search Inventory";
            btnSearchInven.UseVisualStyleBackColor = false;
            btnSearchInven.Visible = false;
            btnSearchInven.Click += new EventHandler(btnSearchInven_Click);
            // 
            // gbUseCLRX
            // 
            gbUseCLRX.Controls.Add(useCLX);
            gbUseCLRX.Controls.Add(useCrystalRX);
            gbUseCLRX.Controls.Add(useABBConcise);
            gbUseCLRX.Controls.Add(useDiv);
            gbUseCLRX.Controls.Add(useEdr);
            gbUseCLRX.Controls.Add(useOGP);
            gbUseCLRX.Controls.Add(useWis);
            gbUseCLRX.ForeColor = Color.FromArgb(128, 128, 255);
            gbUseCLRX.Location = new Point(655, 40);
            gbUseCLRX.Name = "gbUseCLRX";
            gbUseCLRX.Size = new Size(318, 24);
            gbUseCLRX.TabIndex = 406;
            // 
            // useCLX
            // 
            useCLX.AutoSize = true;
            useCLX.Location = new Point(133, 2);
            useCLX.Name = "useCLX";
            useCLX.Size = new Size(52, 20);
            useCLX.TabIndex = 411;
            useCLX.Text = "CLX";
            useCLX.UseVisualStyleBackColor = true;
            useCLX.CheckedChanged += new EventHandler(useCLX_CheckedChanged);
            // 
            // useCrystalRX
            // 
            useCrystalRX.AutoSize = true;
            useCrystalRX.Checked = true;
            useCrystalRX.Location = new Point(3, 3);
            useCrystalRX.Name = "useCrystalRX";
            useCrystalRX.Size = new Size(92, 20);
            useCrystalRX.TabIndex = 404;
            useCrystalRX.TabStop = true;
            useCrystalRX.Text = "default RX";
            useCrystalRX.UseVisualStyleBackColor = true;
            useCrystalRX.CheckedChanged += new EventHandler(useCrystalRX_CheckedChanged);
            // 
            // useABBConcise
            // 
            useABBConcise.AutoSize = true;
            useABBConcise.Location = new Point(101, 3);
            useABBConcise.Name = "useABBConcise";
            useABBConcise.Size = new Size(53, 20);
            useABBConcise.TabIndex = 405;
            useABBConcise.Text = "ABB";
            useABBConcise.UseVisualStyleBackColor = true;
            useABBConcise.CheckedChanged += new EventHandler(useABBConcise_CheckedChanged);
            // 
            // useDiv
            // 
            useDiv.AutoSize = true;
            useDiv.Location = new Point(307, 3);
            useDiv.Name = "useDiv";
            useDiv.Size = new Size(72, 20);
            useDiv.TabIndex = 409;
            useDiv.Text = "Div Opt";
            useDiv.UseVisualStyleBackColor = true;
            useDiv.CheckedChanged += new EventHandler(useDiv_CheckedChanged);
            // 
            // useEdr
            // 
            useEdr.AutoSize = true;
            useEdr.Location = new Point(378, 3);
            useEdr.Name = "useEdr";
            useEdr.Size = new Size(52, 20);
            useEdr.TabIndex = 410;
            useEdr.Text = "E-Dr";
            useEdr.UseVisualStyleBackColor = true;
            useEdr.CheckedChanged += new EventHandler(useEdr_CheckedChanged);
            // 
            // useOGP
            // 
            useOGP.AutoSize = true;
            useOGP.Location = new Point(158, 3);
            useOGP.Name = "useOGP";
            useOGP.Size = new Size(65, 20);
            useOGP.TabIndex = 408;
            useOGP.Text = "OOGP";
            useOGP.UseVisualStyleBackColor = true;
            useOGP.CheckedChanged += new EventHandler(useOGP_CheckedChanged);
            // 
            // useWis
            // 
            useWis.AutoSize = true;
            useWis.Location = new Point(229, 3);
            useWis.Name = "useWis";
            useWis.Size = new Size(72, 20);
            useWis.TabIndex = 407;
            useWis.Text = "Wis Vis";
            useWis.UseVisualStyleBackColor = true;
            useWis.CheckedChanged += new EventHandler(useWis_CheckedChanged);
            // 
            // panel2
            // 
            panel2.Controls.Add(radioButton4);
            panel2.Controls.Add(radioButton3);
            panel2.Controls.Add(radioButton2);
            panel2.Controls.Add(radioButton1);
            panel2.Location = new Point(8, 16);
            panel2.Name = "panel2";
            panel2.Size = new Size(340, 20);
            panel2.TabIndex = 0;
            // 
            // radioButton4
            // 
            radioButton4.AutoSize = true;
            radioButton4.Location = new Point(252, 0);
            radioButton4.Name = "radioButton4";
            radioButton4.Size = new Size(74, 20);
            radioButton4.TabIndex = 3;
            radioButton4.Text = "Ortho-K";
            radioButton4.CheckedChanged += new EventHandler(radioButton4_CheckedChanged);
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.Location = new Point(171, 0);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new Size(59, 20);
            radioButton3.TabIndex = 2;
            radioButton3.Text = "Rigid";
            radioButton3.CheckedChanged += new EventHandler(radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Location = new Point(108, 0);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(51, 20);
            radioButton2.TabIndex = 1;
            radioButton2.Text = "Soft";
            radioButton2.CheckedChanged += new EventHandler(reDrawCL);
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Checked = true;
            radioButton1.Location = new Point(8, 0);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(95, 20);
            radioButton1.TabIndex = 0;
            radioButton1.TabStop = true;
            radioButton1.Text = "Disposable";
            radioButton1.CheckedChanged += new EventHandler(reDrawCL);
            // 
            // tcCL
            // 
            tcCL.Appearance = TabAppearance.Buttons;
            tcCL.DrawMode = TabDrawMode.OwnerDrawFixed;
            tcCL.Enabled = false;
            tcCL.Location = new Point(392, 12);
            tcCL.Name = "tcCL";
            tcCL.SelectedIndex = 0;
            tcCL.Size = new Size(432, 28);
            tcCL.TabIndex = 150;
            tcCL.DrawItem += new DrawItemEventHandler(tcCL_DrawItem);
            tcCL.SelectedIndexChanged += new EventHandler(reDrawCL);
            // 
            // panel1
            // 
            panel1.Controls.Add(clrxScleral);
            panel1.Controls.Add(clrxGasPerm);
            panel1.Controls.Add(clrxMultiToric);
            panel1.Controls.Add(clrxMulti);
            panel1.Controls.Add(clrxBi);
            panel1.Controls.Add(clrxToric);
            panel1.Controls.Add(clrxSph);
            panel1.Location = new Point(8, 40);
            panel1.Name = "panel1";
            panel1.Size = new Size(644, 24);
            panel1.TabIndex = 1;
            // 
            // clrxScleral
            // 
            clrxScleral.AutoSize = true;
            clrxScleral.Location = new Point(524, 2);
            clrxScleral.Name = "clrxScleral";
            clrxScleral.Size = new Size(122, 20);
            clrxScleral.TabIndex = 7;
            clrxScleral.Text = "Custom Scleral";
            clrxScleral.Visible = false;
            clrxScleral.CheckedChanged += new EventHandler(reDrawCL);
            // 
            // clrxGasPerm
            // 
            clrxGasPerm.AutoSize = true;
            clrxGasPerm.Location = new Point(440, 2);
            clrxGasPerm.Name = "clrxGasPerm";
            clrxGasPerm.Size = new Size(88, 20);
            clrxGasPerm.TabIndex = 5;
            clrxGasPerm.Text = "Gas Perm";
            clrxGasPerm.CheckedChanged += new EventHandler(reDrawCL);
            // 
            // clrxMultiToric
            // 
            clrxMultiToric.AutoSize = true;
            clrxMultiToric.Location = new Point(348, 2);
            clrxMultiToric.Name = "clrxMultiToric";
            clrxMultiToric.Size = new Size(92, 20);
            clrxMultiToric.TabIndex = 4;
            clrxMultiToric.Text = "Multi-Toric";
            clrxMultiToric.CheckedChanged += new EventHandler(reDrawCL);
            // 
            // clrxMulti
            // 
            clrxMulti.AutoSize = true;
            clrxMulti.Location = new Point(252, 2);
            clrxMulti.Name = "clrxMulti";
            clrxMulti.Size = new Size(88, 20);
            clrxMulti.TabIndex = 3;
            clrxMulti.Text = "Multifocal";
            // 
            // clrxBi
            // 
            clrxBi.AutoSize = true;
            clrxBi.Location = new Point(171, 2);
            clrxBi.Name = "clrxBi";
            clrxBi.Size = new Size(70, 20);
            clrxBi.TabIndex = 2;
            clrxBi.Text = "Bifocal";
            clrxBi.CheckedChanged += new EventHandler(reDrawCL);
            // 
            // clrxToric
            // 
            clrxToric.AutoSize = true;
            clrxToric.Location = new Point(108, 2);
            clrxToric.Name = "clrxToric";
            clrxToric.Size = new Size(57, 20);
            clrxToric.TabIndex = 1;
            clrxToric.Text = "Toric";
            clrxToric.CheckedChanged += new EventHandler(reDrawCL);
            // 
            // clrxSph
            // 
            clrxSph.AutoSize = true;
            clrxSph.Checked = true;
            clrxSph.Location = new Point(8, 2);
            clrxSph.Name = "clrxSph";
            clrxSph.Size = new Size(72, 20);
            clrxSph.TabIndex = 0;
            clrxSph.TabStop = true;
            clrxSph.Text = "Sphere";
            clrxSph.CheckedChanged += new EventHandler(reDrawCL);
            // 
            // tabPage22
            // 
            tabPage22.Location = new Point(4, 28);
            tabPage22.Name = "tabPage22";
            tabPage22.Size = new Size(424, 0);
            tabPage22.TabIndex = 1;
            tabPage22.Text = "Contact Lens Rx 1";
            // 
            // tabPage23
            // 
            tabPage23.Location = new Point(4, 28);
            tabPage23.Name = "tabPage23";
            tabPage23.Size = new Size(424, 0);
            tabPage23.TabIndex = 2;
            tabPage23.Text = "Contact Lens Rx 2";
            tabPage23.Visible = false;
            // 
            // tabPage14
            // 
            tabPage14.Location = new Point(4, 28);
            tabPage14.Name = "tabPage14";
            tabPage14.Size = new Size(424, 0);
            tabPage14.TabIndex = 3;
            tabPage14.Text = "Contact Lens Rx 3";
            tabPage14.Visible = false;
            // 
            // button3
            // 
            button3.BackColor = Color.Navy;
            button3.Enabled = false;
            button3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button3.ForeColor = Color.White;
            button3.Location = new Point(488, 89);
            button3.Name = "button3";
            button3.Size = new Size(61, 23);
            button3.TabIndex = 2;
            button3.Text = "Edit";
            button3.UseVisualStyleBackColor = false;
            button3.EnabledChanged += new EventHandler(button3_EnabledChanged);
            button3.Click += new EventHandler(button3_Click);
            // 
            // status
            // 
            status.Location = new Point(131, 165);
            status.Name = "status";
            status.Size = new Size(224, 26);
            status.TabIndex = 18;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label16.Location = new Point(71, 166);
            label16.Name = "label16";
            label16.Size = new Size(54, 17);
            label16.TabIndex = 371;
            label16.Text = "Status:";
            label16.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // button4
            // 
            button4.BackColor = Color.Navy;
            button4.Enabled = false;
            button4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button4.ForeColor = Color.White;
            button4.Location = new Point(356, 117);
            button4.Name = "button4";
            button4.Size = new Size(131, 23);
            button4.TabIndex = 3;
            button4.Text = "Change Status";
            button4.UseVisualStyleBackColor = false;
            button4.Click += new EventHandler(button4_Click);
            // 
            // button5
            // 
            button5.BackColor = Color.Navy;
            button5.Enabled = false;
            button5.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button5.ForeColor = Color.White;
            button5.Location = new Point(356, 146);
            button5.Name = "button5";
            button5.Size = new Size(131, 23);
            button5.TabIndex = 5;
            button5.Text = "Delete Order";
            button5.UseVisualStyleBackColor = false;
            button5.Click += new EventHandler(button5_Click);
            // 
            // button6
            // 
            button6.BackColor = Color.Navy;
            button6.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button6.ForeColor = Color.White;
            button6.Location = new Point(489, 146);
            button6.Name = "button6";
            button6.Size = new Size(61, 23);
            button6.TabIndex = 6;
            button6.Text = "Rslip";
            button6.UseVisualStyleBackColor = false;
            button6.Click += new EventHandler(button6_Click);
            // 
            // textBox7
            // 
            textBox7.Location = new Point(744, 206);
            textBox7.MaxLength = 10;
            textBox7.Name = "textBox7";
            textBox7.ReadOnly = true;
            textBox7.Size = new Size(96, 26);
            textBox7.TabIndex = 475;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label34.Location = new Point(629, 206);
            label34.Name = "label34";
            label34.Size = new Size(109, 17);
            label34.TabIndex = 476;
            label34.Text = "Dispense Date:";
            // 
            // button7
            // 
            button7.BackColor = Color.Navy;
            button7.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button7.ForeColor = Color.White;
            button7.Location = new Point(577, 244);
            button7.Name = "button7";
            button7.Size = new Size(77, 23);
            button7.TabIndex = 7;
            button7.Text = "Dispense";
            button7.UseVisualStyleBackColor = false;
            button7.Click += new EventHandler(button7_Click);
            // 
            // button8
            // 
            button8.BackColor = Color.Navy;
            button8.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button8.ForeColor = Color.White;
            button8.Location = new Point(551, 145);
            button8.Name = "button8";
            button8.Size = new Size(83, 23);
            button8.TabIndex = 494;
            button8.Text = "View Log";
            button8.UseVisualStyleBackColor = false;
            button8.Click += new EventHandler(button8_Click);
            // 
            // button15
            // 
            button15.BackColor = Color.Navy;
            button15.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button15.ForeColor = Color.White;
            button15.Location = new Point(357, 173);
            button15.Name = "button15";
            button15.Size = new Size(130, 24);
            button15.TabIndex = 4;
            button15.Text = "Go to Billing Page";
            button15.UseVisualStyleBackColor = false;
            button15.Click += new EventHandler(button15_Click);
            // 
            // textBox19
            // 
            textBox19.Location = new Point(351, 3);
            textBox19.Name = "textBox19";
            textBox19.ReadOnly = true;
            textBox19.Size = new Size(85, 26);
            textBox19.TabIndex = 3;
            textBox19.TextAlign = HorizontalAlignment.Right;
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label51.Location = new Point(227, 8);
            label51.Name = "label51";
            label51.Size = new Size(115, 16);
            label51.TabIndex = 488;
            label51.Text = "Insurance Balance";
            // 
            // textBox20
            // 
            textBox20.Location = new Point(121, 3);
            textBox20.Name = "textBox20";
            textBox20.ReadOnly = true;
            textBox20.Size = new Size(85, 26);
            textBox20.TabIndex = 2;
            textBox20.TextAlign = HorizontalAlignment.Right;
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label52.Location = new Point(3, 8);
            label52.Name = "label52";
            label52.Size = new Size(100, 16);
            label52.TabIndex = 486;
            label52.Text = "Patient Balance";
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            checkBox3.Location = new Point(483, 200);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(120, 20);
            checkBox3.TabIndex = 496;
            checkBox3.Text = "Show Balances";
            checkBox3.CheckedChanged += new EventHandler(checkBox3_CheckedChanged);
            // 
            // panel3
            // 
            panel3.Controls.Add(button17);
            panel3.Controls.Add(textBox19);
            panel3.Controls.Add(label52);
            panel3.Controls.Add(label51);
            panel3.Controls.Add(textBox20);
            panel3.Location = new Point(6, 263);
            panel3.Name = "panel3";
            panel3.Size = new Size(497, 31);
            panel3.TabIndex = 497;
            panel3.Visible = false;
            // 
            // button17
            // 
            button17.BackColor = Color.White;
            button17.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button17.Location = new Point(442, 7);
            button17.Name = "button17";
            button17.Size = new Size(55, 22);
            button17.TabIndex = 490;
            button17.Text = "refresh";
            button17.UseVisualStyleBackColor = false;
            button17.Click += new EventHandler(button17_Click);
            // 
            // button9
            // 
            button9.BackColor = Color.LightSteelBlue;
            button9.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button9.ForeColor = Color.White;
            button9.Location = new Point(488, 174);
            button9.Name = "button9";
            button9.Size = new Size(148, 23);
            button9.TabIndex = 498;
            button9.Text = "ABB Optical Group";
            button9.UseVisualStyleBackColor = false;
            button9.Visible = false;
            button9.Click += new EventHandler(button9_Click);
            // 
            // printInvoiceHeader
            // 
            printInvoiceHeader.AutoSize = true;
            printInvoiceHeader.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            printInvoiceHeader.Location = new Point(483, 218);
            printInvoiceHeader.Name = "printInvoiceHeader";
            printInvoiceHeader.Size = new Size(142, 20);
            printInvoiceHeader.TabIndex = 499;
            printInvoiceHeader.Text = "Print Invoice Header";
            // 
            // cmbLocation
            // 
            cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLocation.Enabled = false;
            cmbLocation.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbLocation.Location = new Point(410, 62);
            cmbLocation.Name = "cmbLocation";
            cmbLocation.Size = new Size(230, 24);
            cmbLocation.TabIndex = 503;
            cmbLocation.Visible = false;
            // 
            // label56
            // 
            label56.AutoSize = true;
            label56.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label56.Location = new Point(354, 65);
            label56.Name = "label56";
            label56.Size = new Size(57, 16);
            label56.TabIndex = 504;
            label56.Text = "Location";
            label56.TextAlign = ContentAlignment.MiddleLeft;
            label56.Visible = false;
            // 
            // empCMB
            // 
            empCMB.Location = new Point(744, 235);
            empCMB.Name = "empCMB";
            empCMB.Size = new Size(224, 26);
            empCMB.TabIndex = 505;
            empCMB.SelectedIndexChanged += new EventHandler(empCMB_SelectedIndexChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label3.Location = new Point(672, 238);
            label3.Name = "label3";
            label3.Size = new Size(66, 17);
            label3.TabIndex = 506;
            label3.Text = "Provider:";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // optiCMB
            // 
            optiCMB.Location = new Point(744, 264);
            optiCMB.Name = "optiCMB";
            optiCMB.Size = new Size(224, 26);
            optiCMB.TabIndex = 507;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label5.Location = new Point(657, 267);
            label5.Name = "label5";
            label5.Size = new Size(81, 17);
            label5.TabIndex = 508;
            label5.Text = "Technician:";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkDispAppt
            // 
            chkDispAppt.AutoSize = true;
            chkDispAppt.Location = new Point(484, 704);
            chkDispAppt.Name = "chkDispAppt";
            chkDispAppt.Size = new Size(277, 22);
            chkDispAppt.TabIndex = 509;
            chkDispAppt.Text = "Requires A Dispensing Appointment";
            chkDispAppt.UseVisualStyleBackColor = true;
            // 
            // chkProgAppt
            // 
            chkProgAppt.AutoSize = true;
            chkProgAppt.Location = new Point(484, 732);
            chkProgAppt.Name = "chkProgAppt";
            chkProgAppt.Size = new Size(262, 22);
            chkProgAppt.TabIndex = 510;
            chkProgAppt.Text = "Requires A Progress Appointment";
            chkProgAppt.UseVisualStyleBackColor = true;
            // 
            // shipNone
            // 
            shipNone.AutoSize = true;
            shipNone.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            shipNone.Location = new Point(198, 140);
            shipNone.Name = "shipNone";
            shipNone.Size = new Size(60, 20);
            shipNone.TabIndex = 511;
            shipNone.Text = "Stock";
            shipNone.UseVisualStyleBackColor = true;
            // 
            // shipOffice
            // 
            shipOffice.AutoSize = true;
            shipOffice.Checked = true;
            shipOffice.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            shipOffice.Location = new Point(92, 121);
            shipOffice.Name = "shipOffice";
            shipOffice.Size = new Size(104, 20);
            shipOffice.TabIndex = 512;
            shipOffice.TabStop = true;
            shipOffice.Text = "Ship to Office";
            shipOffice.UseVisualStyleBackColor = true;
            // 
            // shipPat
            // 
            shipPat.AutoSize = true;
            shipPat.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            shipPat.Location = new Point(198, 121);
            shipPat.Name = "shipPat";
            shipPat.Size = new Size(163, 20);
            shipPat.TabIndex = 513;
            shipPat.Text = "Ship to Patient Address";
            shipPat.UseVisualStyleBackColor = true;
            shipPat.CheckedChanged += new EventHandler(shipPat_CheckedChanged);
            // 
            // shipBill
            // 
            shipBill.AutoSize = true;
            shipBill.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            shipBill.Location = new Point(92, 140);
            shipBill.Name = "shipBill";
            shipBill.Size = new Size(103, 20);
            shipBill.TabIndex = 514;
            shipBill.Text = "Ship to Other";
            shipBill.UseVisualStyleBackColor = true;
            shipBill.CheckedChanged += new EventHandler(shipBill_CheckedChanged);
            // 
            // panel4
            // 
            panel4.Controls.Add(button23);
            panel4.Controls.Add(shipBill);
            panel4.Controls.Add(shipPat);
            panel4.Controls.Add(lblPatient);
            panel4.Controls.Add(shipOffice);
            panel4.Controls.Add(status);
            panel4.Controls.Add(label16);
            panel4.Controls.Add(shipNone);
            panel4.Controls.Add(patTB);
            panel4.Location = new Point(613, 2);
            panel4.Name = "panel4";
            panel4.Size = new Size(370, 196);
            panel4.TabIndex = 515;
            // 
            // button23
            // 
            button23.BackColor = Color.Navy;
            button23.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button23.ForeColor = Color.White;
            button23.Location = new Point(282, 138);
            button23.Name = "button23";
            button23.Size = new Size(63, 23);
            button23.TabIndex = 520;
            button23.Text = "Email";
            button23.UseVisualStyleBackColor = false;
            button23.Click += new EventHandler(button23_Click);
            // 
            // panel5
            // 
            panel5.Controls.Add(dateTimePicker3);
            panel5.Controls.Add(txtTo);
            panel5.Controls.Add(lblTo);
            panel5.Controls.Add(label2);
            panel5.Controls.Add(dateTimePicker1);
            panel5.Controls.Add(textBox5);
            panel5.Controls.Add(dateTimePicker2);
            panel5.Controls.Add(textBox6);
            panel5.Controls.Add(cmbTo);
            panel5.Controls.Add(label7);
            panel5.Controls.Add(label6);
            panel5.Controls.Add(chkReOrder);
            panel5.Controls.Add(label1);
            panel5.Location = new Point(0, 2);
            panel5.Name = "panel5";
            panel5.Size = new Size(370, 196);
            panel5.TabIndex = 516;
            // 
            // dateTimePicker3
            // 
            dateTimePicker3.CustomFormat = "M/dd/yyyy";
            dateTimePicker3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dateTimePicker3.Format = DateTimePickerFormat.Custom;
            dateTimePicker3.Location = new Point(200, 169);
            dateTimePicker3.Name = "dateTimePicker3";
            dateTimePicker3.Size = new Size(112, 22);
            dateTimePicker3.TabIndex = 370;
            dateTimePicker3.Visible = false;
            // 
            // chkReOrder
            // 
            chkReOrder.AutoSize = true;
            chkReOrder.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkReOrder.Location = new Point(200, 146);
            chkReOrder.Name = "chkReOrder";
            chkReOrder.Size = new Size(118, 20);
            chkReOrder.TabIndex = 371;
            chkReOrder.Text = "Re-Order Date:";
            chkReOrder.UseVisualStyleBackColor = true;
            chkReOrder.CheckedChanged += new EventHandler(checkBox2_CheckedChanged_1);
            // 
            // chkNoAppt
            // 
            chkNoAppt.AutoSize = true;
            chkNoAppt.Location = new Point(484, 760);
            chkNoAppt.Name = "chkNoAppt";
            chkNoAppt.Size = new Size(338, 22);
            chkNoAppt.TabIndex = 517;
            chkNoAppt.Text = "Does Not Require An Additional Appointment";
            chkNoAppt.UseVisualStyleBackColor = true;
            chkNoAppt.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            // 
            // button11
            // 
            button11.BackColor = Color.Navy;
            button11.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button11.ForeColor = Color.White;
            button11.Location = new Point(550, 117);
            button11.Name = "button11";
            button11.Size = new Size(83, 23);
            button11.TabIndex = 518;
            button11.Text = "Reorder";
            button11.UseVisualStyleBackColor = false;
            button11.Click += new EventHandler(button11_Click);
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label17.Location = new Point(852, 209);
            label17.Name = "label17";
            label17.Size = new Size(63, 17);
            label17.TabIndex = 519;
            label17.Text = "Acct ID: ";
            // 
            // listView1
            // 
            listView1.BorderStyle = BorderStyle.FixedSingle;
            listView1.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader4 });
            listView1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView1.Location = new Point(2, 296);
            listView1.MultiSelect = false;
            listView1.Name = "listView1";
            listView1.ShowGroups = false;
            listView1.Size = new Size(966, 110);
            listView1.TabIndex = 493;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            listView1.Visible = false;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Date";
            columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Time";
            columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Description";
            columnHeader3.Width = 500;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "Employee";
            columnHeader4.Width = 280;
            // 
            // button21
            // 
            button21.BackColor = Color.Navy;
            button21.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button21.ForeColor = Color.White;
            button21.Location = new Point(577, 266);
            button21.Name = "button21";
            button21.Size = new Size(77, 23);
            button21.TabIndex = 521;
            button21.Text = "Received";
            button21.UseVisualStyleBackColor = false;
            button21.Click += new EventHandler(button21_Click);
            // 
            // printCLorder
            // 
            AutoScaleBaseSize = new Size(8, 19);
            AutoScroll = true;
            ClientSize = new Size(1138, 722);
            Controls.Add(button21);
            Controls.Add(label17);
            Controls.Add(button11);
            Controls.Add(chkNoAppt);
            Controls.Add(chkProgAppt);
            Controls.Add(chkDispAppt);
            Controls.Add(optiCMB);
            Controls.Add(label5);
            Controls.Add(empCMB);
            Controls.Add(label3);
            Controls.Add(cmbLocation);
            Controls.Add(label56);
            Controls.Add(printInvoiceHeader);
            Controls.Add(button9);
            Controls.Add(textBox7);
            Controls.Add(button15);
            Controls.Add(checkBox3);
            Controls.Add(button8);
            Controls.Add(button7);
            Controls.Add(label34);
            Controls.Add(button6);
            Controls.Add(button5);
            Controls.Add(button4);
            Controls.Add(button3);
            Controls.Add(gbCLrx);
            Controls.Add(button2);
            Controls.Add(comboBox2);
            Controls.Add(textBox3);
            Controls.Add(textBox1);
            Controls.Add(label10);
            Controls.Add(button1);
            Controls.Add(label4);
            Controls.Add(checkBox1);
            Controls.Add(listView1);
            Controls.Add(panel3);
            Controls.Add(panel4);
            Controls.Add(panel5);
            Controls.Add(groupBox1);
            Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ForeColor = Color.FromArgb(0, 0, 192);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "printCLorder";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Print CL Order";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            gbCLrx.ResumeLayout(false);
            gbUseCLRX.ResumeLayout(false);
            gbUseCLRX.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
		}

		public virtual void newOrder()
		{
            #region Get Vendors
            // Loads the vendor list once and selects the first vendor, which also fills the
            // address fields through the change handler.
            if (vens == null)
            {
                vens = admin.getVens();
                int len = vens.Length;
                venids = new int[len];
                for (int i = 0; i < vens.Length; i++)
                {
                    cmbTo.Items.Add(CNIcomponent.getStrFromXML(vens[i], "a"));
                    venids[i] = CNIcomponent.getIntFromXML(vens[i], "b");
                }
                if (vens.Length == 0)
                {
                    cmbTo.Items.Add("No Vendors in Database");
                }
                else
                {
                    cmbTo.SelectedIndex=0;
                }
            }
            #endregion Get Vendors

			getDefs();
			// Quantity and product take the first starred default. For status the loop does not
			// break, so the last starred entry wins.
			for (int i = 0; i < defs[0].Length; i++)
			{
				if (defs[0][i].StartsWith("*"))
				{
					comboBox3.Text = defs[0][i].Substring(1);
					comboBox4.Text = defs[0][i].Substring(1);
					break;
				}
			}
			for (int i = 0; i < defs[1].Length; i++)
			{
				if (defs[1][i].StartsWith("*"))
				{
					comboBox5.Text = defs[1][i].Substring(1);
					comboBox6.Text = defs[1][i].Substring(1);
					break;
				}
			}
			for (int i = 0; i < defs[2].Length; i++)
			{
				if (defs[2][i].StartsWith("*"))
				{
					status.Text = defs[2][i].Substring(1);
				}
			}
			printPatInfo();
			if (comp == null) comp = admin.getComp();
            string textDoc = admin.getDoctorPerscription();

			// The doctor prescription text goes into textBox3. A later provider selection replaces
			// it with the provider's name.
			textBox3.Text = textDoc;
			cmbTo.DropDownStyle = ComboBoxStyle.DropDownList;
			button2.Visible = false;
			// The new order starts from the lens XML supplied by the caller, including any custom
			// tab captions under "tabName"+i.
			editCLxml = neweditCLxml;
			for (int i = 0; i < tcCL.TabPages.Count; i++)
			{
				string pgnum = CNIcomponent.getStrFromXML(editCLxml, "tabName" + i);
				if (pgnum != null && !pgnum.Equals(""))
				{
					tcCL.TabPages[i].Text = pgnum;
				}
			}

            // Preselects the current user as technician and the passed doctor id as provider, when
            // they are in the lists.
            if (admin.currentEmp != null)
            {
                for (int i = 0; i < optiCMB.Items.Count; i++)
                    if (optiCMB.Items[i] is Employee && ((Employee)optiCMB.Items[i]).empid == admin.currentEmp.empid)
                    {
                        optiCMB.SelectedIndex = i;
                        break;
                    }
            }
			if (empid != 0)
            {
                for (int i = 0; i < empCMB.Items.Count; i++)
                    if (empCMB.Items[i] is Employee && ((Employee)empCMB.Items[i]).empid == empid)
                    {
                        empCMB.SelectedIndex = i;
                        break;
                    }
            }
			lastclindex1 = -1;
			lastclindex2 = -1;
			// Indexes are reset before the redraw so the new grid is drawn from the supplied XML.
			reDrawCL(null,null);
			tcCL.Enabled = true;
			cmbTo.Focus();
			setLocationID(admin.locid);
            shipOffice.Checked = true;
            // Quantities given in the supplied XML override the defaults applied above.
            if (!string.IsNullOrEmpty(CNIcomponent.getStrFromXML(neweditCLxml, "qntod")))
                comboBox3.Text = CNIcomponent.getStrFromXML(neweditCLxml, "qntod");
            if (!string.IsNullOrEmpty(CNIcomponent.getStrFromXML(neweditCLxml, "qntos")))
                comboBox4.Text = CNIcomponent.getStrFromXML(neweditCLxml, "qntos");
            // Compares display strings, so the time of day is ignored and only a different
            // calendar date triggers the warning.
            if (medrecdate.HasValue)
                if (NORMETOAdmin.displayDate(medrecdate) != NORMETOAdmin.displayDate(DateTime.Today))
                    CustomMessageBox.ShowBox("Warning: Rx is Not From Today", "The Rx you selected to use is from " + NORMETOAdmin.displayDate(medrecdate) + ".");
		}

		private void reDrawCL(object sender, EventArgs e)
		{
			if (redrawing)
				return;
			redrawing = true;
			try
			{
				string xml = "";
				// A tab switch resets the last indexes because the new tab has its own layout.
				if (sender != null && sender == tcCL)
				{
					lastclindex1 = -1;
					lastclindex2 = -1;
				}
				if (redrawing)
				{
					// Event-driven redraws save the grid under the old currentCLtab before it is
					// moved to the new tab. Reversing these two steps would store the old tab's
					// values under the new tab.
					if (sender != null)
						saveEditCLRX();
					currentCLtab = tcCL.SelectedIndex;
					xml = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
				}
				// Any exception during the redraw is swallowed, so the redrawing flag below is
				// always reset.
				displayCL(xml);
			}
			catch (System.Exception)
			{
				// do nothing
			}
			redrawing = false;
		}

		private void saveCL()
		{
			// Like getclrx, but it starts from empty XML, uses the last applied indexes instead of
			// the radio buttons, and writes the result straight back into editCLxml.
			int page = tcCL.SelectedIndex;
			string xmlEditCL = "";
			for (int i = gbCLrx.Controls.Count - 1; i >= 0; i--)
			{
				Control c = gbCLrx.Controls[i];
				if (c is NORMETOTextBox)
				{
					try {
						int idl = int.Parse(c.Name.Substring(3));
						xmlEditCL = CNIcomponent.updateXML(xmlEditCL, idl.ToString(), c.Text);
					} catch (Exception) {
						// do nothing
					}
				}
			}
            if (gbCLrx.Controls["clOrderPanel1"] != null)
                xmlEditCL = ((Callaren.CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(xmlEditCL);
            xmlEditCL = CNIcomponent.updateXML(xmlEditCL, "i1", lastclindex1.ToString());
			xmlEditCL = CNIcomponent.updateXML(xmlEditCL, "i2", lastclindex2.ToString());
			editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + page, xmlEditCL);
		}

		private void saveCLNotes()
		{
			int page = tcCL.SelectedIndex;
            // Catalog tabs keep their stored product XML, so only the notes field cl_0 (key "0")
            // and the order panel are updated.
            string xmlEditCL = CNIcomponent.updateXML(CNIcomponent.getStrFromXML(editCLxml, "CL" + page), 0.ToString(), MedComp.findItem("cl_0", gbCLrx).Text);
            if (gbCLrx.Controls["clOrderPanel1"] != null)
                xmlEditCL = ((Callaren.CLOrderPanel)gbCLrx.Controls["clOrderPanel1"]).getCLOrderXML(xmlEditCL);
			editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + page, xmlEditCL);
		}

		public virtual void saveDiff(ContactOrder old, ContactOrder change)
		{
			// Log types written: 3 status, 8 due date, 9 order date, 10 location, 4 field changes.
			// Each entry shows "old » new".
			if (!string.Equals(old.status, change.status))
            {
                admin.addContactLog(old.fpid, old.acctid, 3, old.status + " » " + change.status);
			}

			if (!old.dueDt.HasValue && change.dueDt.HasValue)
			{
                admin.addContactLog(old.fpid, old.acctid, 8, NORMETOAdmin.displayDate(change.dueDt));
			}
			else if (old.dueDt.HasValue && !change.dueDt.HasValue)
			{
                admin.addContactLog(old.fpid, old.acctid, 8);
			}
			else if (old.dueDt.HasValue && !old.dueDt.Equals(change.dueDt))
			{
                admin.addContactLog(old.fpid, old.acctid, 8, NORMETOAdmin.displayDate(change.dueDt));
			}

			if (!old.orderDt.HasValue && !change.orderDt.HasValue)
			{
                admin.addContactLog(old.fpid, old.acctid, 9, NORMETOAdmin.displayDate(change.orderDt));
			}
			else if (old.orderDt.HasValue && !change.orderDt.HasValue)
			{
                admin.addContactLog(old.fpid, old.acctid, 9);
			}
			else if (old.orderDt.HasValue && !old.orderDt.Equals(change.orderDt))
			{
                admin.addContactLog(old.fpid, old.acctid, 9, NORMETOAdmin.displayDate(change.orderDt));
			}

			if (old.locid != change.locid)
			{
                admin.addContactLog(old.fpid, old.acctid, 10, old.locid + " » " + change.locid);
			}

			StringBuilder tmp = new StringBuilder();
			// Compares tags 'a' through 's', which are 19 letters. Missing values show as ''.
			// Changes are joined as "x » y, ", and the trailing comma and space are cut off before
			// logging.
			for (int i = 0; i < 19; i++)
			{
                string alpha = null;
                alpha = ((char)('a' + i)).ToString();
				string oldarg = old.getValue(alpha);
				if (oldarg == null)
				{
					oldarg = "''";
				}

				string keyarg = change.getValue(alpha);
				if (keyarg == null)
				{
					keyarg = "''";
				}
				if (!string.Equals(oldarg, keyarg))
				{
					tmp.Append(oldarg + " » " + keyarg + ", ");
				}
			}
			if (tmp.Length > 0)
			{
				tmp.Length = tmp.Length - 2;
                admin.addContactLog(old.fpid, old.acctid, 4, tmp.ToString().Trim());
			}
		}

		public virtual void saveEditCLRX() {
			// Folds the grid into editCLxml through Utilities3. A new audit record for the
			// prescription conversion then replaces the previous one, so printing logs the
			// conversion.
			this.editCLxml = Utilities3.saveEditCLRX(editCLxml,getCLRadioButton1(), getCLRadioButton2(), gbCLrx, tcCL, currentCLtab, lastclindex1, lastclindex2, useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked, true);

			AuditLog_RecordAction alrec = new AuditLog_RecordAction(acctid, null, false, null, null, "mcrx", 0L, NORMETOAdmin.DataType.Medcomp);
			alrec.description = "MedComp RX->Contact Lens RX";
			alAddWrapMcrx = new AuditLog_RecordAction.AddWrapper(alrec);
		}

		private void setCB(ComboBox cb, string[] values)
		{
			this.setCB(cb, values, true);
		}

		/// <summary>
		/// A leading "*" is removed from each value. When defaul is true, the starred value also
		/// becomes the combo text, and the last starred value wins.
		/// </summary>
		private void setCB(ComboBox cb, string[] values, bool defaul)
		{
			for (int i = 0; i < values.Length; i++)
			{
				bool def = false;
				string dispvalues = values[i];
				if (values[i].StartsWith("*"))
				{
					if (defaul)
					{
						def = true;
					}
					dispvalues = values[i].Substring(1);
				}
				cb.Items.Add(dispvalues);
				if (def)
				{
					cb.Text = dispvalues;
				}
			}
		}

		public virtual void setCLProduct(searchEventArgs sa, CLProduct prod)
		{
			searchEventArgs.eyeType eyeFlag = sa.eyeFlag;
			string xmlEditCL = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
			if (xmlEditCL == null)
			{
				xmlEditCL = "";
			}
			// A search result for both eyes writes the same product into both the OD and OS slots
			// of the current tab.
			if (eyeFlag.Equals(searchEventArgs.eyeType.OD) || eyeFlag.Equals(searchEventArgs.eyeType.Both))
			{
                xmlEditCL = CNIcomponent.updateXML(xmlEditCL, "OD" + sa.type.ToString().ToLower(), prod.toXML());
			}
			if (eyeFlag.Equals(searchEventArgs.eyeType.OS) || eyeFlag.Equals(searchEventArgs.eyeType.Both))
			{
                xmlEditCL = CNIcomponent.updateXML(xmlEditCL, "OS" + sa.type.ToString().ToLower(), prod.toXML());
			}
			editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, xmlEditCL);
		}

		public virtual void setCLRadioButton1(int num)
		{
			// Redraw handlers are detached so that checking a button in code does not start a
			// redraw. The buttons are enabled to match tcCL, but the selected one is always
			// enabled.
			radioButton1.CheckedChanged -= new EventHandler(reDrawCL);
			radioButton2.CheckedChanged -= new EventHandler(reDrawCL);
			radioButton3.CheckedChanged -= new EventHandler(reDrawCL);
			radioButton4.CheckedChanged -= new EventHandler(radioButton4_CheckedChanged);
			radioButton1.Enabled = tcCL.Enabled;
			radioButton2.Enabled = tcCL.Enabled;
			radioButton3.Enabled = tcCL.Enabled;
			radioButton4.Enabled = tcCL.Enabled;
			if (num == 0)
			{
				radioButton1.Enabled = true;
				radioButton1.Checked = true;
			}
			else if (num == 1)
			{
				radioButton2.Enabled = true;
				radioButton2.Checked = true;
			}
			else if (num == 2)
			{
				radioButton3.Enabled = true;
				radioButton3.Checked = true;
			}
			else
            {
                // Any value other than 0–2 selects radioButton4. Its handler is called with a null
                // sender, so it hides the options that do not apply without redrawing.
                radioButton4.Enabled = true;
                radioButton4.Checked = true;
                this.radioButton4_CheckedChanged(null, null);
            }
			lastclindex1 = num;
			radioButton1.CheckedChanged += new EventHandler(reDrawCL);
			radioButton2.CheckedChanged += new EventHandler(reDrawCL);
			radioButton3.CheckedChanged += new EventHandler(reDrawCL);
			radioButton4.CheckedChanged += new EventHandler(radioButton4_CheckedChanged);
		}

		public virtual void setCLRadioButton2(int num)
		{
			// Same pattern for the type buttons. A value outside 0–6 leaves the current selection,
			// but it is still recorded in lastclindex2.
			clrxBi.CheckedChanged -= new EventHandler(reDrawCL);
			clrxToric.CheckedChanged -= new EventHandler(reDrawCL);
			clrxSph.CheckedChanged -= new EventHandler(reDrawCL);
			clrxMulti.CheckedChanged -= new EventHandler(reDrawCL);
			clrxMultiToric.CheckedChanged -= new EventHandler(reDrawCL);
			clrxGasPerm.CheckedChanged -= new EventHandler(reDrawCL);
			clrxBi.Enabled = tcCL.Enabled;
			clrxToric.Enabled = tcCL.Enabled;
			clrxSph.Enabled = tcCL.Enabled;
			clrxMulti.Enabled = tcCL.Enabled;
			clrxMultiToric.Enabled = tcCL.Enabled;
			clrxGasPerm.Enabled = tcCL.Enabled;
            clrxScleral.Enabled = tcCL.Enabled;
			if (num == 0)
			{
				clrxSph.Enabled = true;
				clrxSph.Checked = true;
			}
			else if (num == 1)
			{
				clrxToric.Enabled = true;
				clrxToric.Checked = true;
			}
			else if (num == 2)
			{
				clrxBi.Enabled = true;
				clrxBi.Checked = true;
			}
			else if (num == 3)
			{
				clrxMulti.Enabled = true;
				clrxMulti.Checked = true;
			}
			else if (num == 4)
			{
				clrxMultiToric.Enabled = true;
				clrxMultiToric.Checked = true;
			}
			else if (num == 5)
			{
				clrxGasPerm.Enabled = true;
				clrxGasPerm.Checked = true;
            }
            else if (num == 6)
            {
                clrxScleral.Enabled = true;
                clrxScleral.Checked = true;
            }
			lastclindex2 = num;
			clrxBi.CheckedChanged += new EventHandler(reDrawCL);
			clrxToric.CheckedChanged += new EventHandler(reDrawCL);
			clrxSph.CheckedChanged += new EventHandler(reDrawCL);
			clrxMulti.CheckedChanged += new EventHandler(reDrawCL);
			clrxMultiToric.CheckedChanged += new EventHandler(reDrawCL);
			clrxGasPerm.CheckedChanged += new EventHandler(reDrawCL);
		}

		private void setLocationID(int locid)
		{
			// Only for multi-location practices. It selects the matching location, or the first
			// item when none matches.
			if (admin.multiLocation && 
				(!(cmbLocation.SelectedItem is NORMETOLocation)
				|| ((NORMETOLocation)cmbLocation.SelectedItem).locid != locid))
			{
				cmbLocation.SelectedIndex = -1;
				for (int i = 0; i < cmbLocation.Items.Count; i++)
				{
					if (cmbLocation.Items[i] is NORMETOLocation && ((NORMETOLocation)cmbLocation.Items[i]).locid == locid)
					{
						cmbLocation.SelectedIndex = i;
						break;
					}
				}
				if (cmbLocation.SelectedIndex == -1)
				{
					cmbLocation.SelectedIndex = 0;
				}
			}
		}

		private void tcCL_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			int i = e.Index;
			// Tabs that already hold lens XML are painted yellow, and the caption is centered.
			if (CNIcomponent.getStrFromXML(editCLxml, "CL" + i) != null)
			{
				e.Graphics.FillRectangle(new SolidBrush(Color.Yellow), e.Bounds);
			}
			else
			{
				e.Graphics.FillRectangle(new SolidBrush(tcCL.BackColor), e.Bounds);
			}
			string title = tcCL.TabPages[i].Text;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			e.Graphics.DrawString(title, tcCL.Font, new SolidBrush(Color.Black), e.Bounds.X + e.Bounds.Width / 2, e.Bounds.Y + 2, sf);
		}

		private void tcCLStuff()
		{
			// Tab captions come from row 5 of the lens defaults, and null entries are skipped.
			// With no captions, the three designer pages are used.
			string[] names = admin.readCLDefaults()[5];
			if (names == null || names.Length == 0)
			{
				this.tcCL.Controls.Add(this.tabPage22);
				this.tcCL.Controls.Add(this.tabPage23);
				this.tcCL.Controls.Add(this.tabPage14);
			}
			else
			{
				for (int i = 0; i < names.Length; i++)
				{
					if (names[i] != null)
					{
						TabPage tempTP = new TabPage(names[i]);
						tempTP.Size = new Size(415,0);
						tcCL.Controls.Add(tempTP);
					}
				}
			}
		}

		private void useABBConcise_CheckedChanged(object sender, System.EventArgs e)
		{
			// Radio buttons raise this event both when checked and when unchecked, so the catalog
			// switch runs only for the newly checked button.
			if (useABBConcise.Checked == true)
			{
				handleCLCatalogChange();
			}
		}

        private void useWis_CheckedChanged(object sender, EventArgs e)
        {
            if (useWis.Checked == true)
            {
                handleCLCatalogChange();
            }
        }

        private void empCMB_SelectedIndexChanged(object sender, EventArgs e)
        {
            string eye = empCMB.Text;
            if (this.comp == null) this.comp = this.admin.getComp();

            // The chosen provider's name replaces the prescription text in textBox3.
            textBox3.Text = eye;
        }


        private void shipPat_CheckedChanged(object sender, EventArgs e)
        {
            if (shipPat.Checked)
            {
                normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // Uses the patient cached by printPatInfo, and logs the address data as viewed.
                patTB.Text = pat.getPatientInfo(false, admin.hideNickname, ref alAddWrap) + Utilities.CRLF + pat.getPrefInfo(true);
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Viewing, "Displaying", null);
            }
        }

        private void shipBill_CheckedChanged(object sender, EventArgs e)
        {
            if (shipBill.Checked)
            {
                normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
                patTB.Text = pat.getBillingInfo(ref alAddWrap) + Utilities.CRLF + pat.getPrefInfo(true);
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Viewing, "Displaying", null);
            }
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // No-appointment clears both appointment flags. Checking either of them does not clear
            // this one.
            if (chkNoAppt.Checked)
            {
                chkDispAppt.Checked = false;
                chkProgAppt.Checked = false;
            }
        }

        private void useCrystalRX_CheckedChanged(object sender, EventArgs e)
        {
            // When the default RX is unchecked, the grid is saved before another catalog takes
            // over.
            if (useCrystalRX.Checked)
            {
                handleCLCatalogChange();
            }
			else
				saveEditCLRX();
        }

        private void useOGP_CheckedChanged(object sender, EventArgs e)
        {
            if (useOGP.Checked)
                handleCLCatalogChange();
        }

        private void button10_Click(object sender, EventArgs e)
        {
            // Fills the trial quantities and products for both eyes.
            comboBox3.Text = "1";
            comboBox4.Text = "1";
            comboBox5.Text = "Trials";
            comboBox6.Text = "Trials";
        }

        private void comboBox3_EnabledChanged(object sender, EventArgs e)
        {
            button10.Visible = comboBox3.Enabled;
        }

        private void button11_Click(object sender, EventArgs e)
        {
            if (String.Equals(button8.Text, "Hide Log"))
            {
                button8_Click(null, null);
            }
            this.cmbTo.SelectedIndexChanged -= new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // Reorder keeps the fields of the displayed order and sets new dates, with the due
            // date fixed at 7 days instead of the row 9 default. Save then creates a new order the
            // same way button1's Save does.
            if (string.Equals(button11.Text, "Reorder"))
            {
                editing = true;
                comboBox2.Visible = false;
                if (vens == null)
                {
                    vens = admin.getVens();
                    int len = vens.Length;
                    venids = new int[len];
                    for (int i = 0; i < vens.Length; i++)
                    {
                        cmbTo.Items.Add(CNIcomponent.getStrFromXML(vens[i], "a"));
                        venids[i] = CNIcomponent.getIntFromXML(vens[i], "b");
                    }
                    if (vens.Length == 0)
                    {
                        cmbTo.Items.Add("No Vendors in Database");
                    }
                    else
                    {
                        cmbTo.SelectedIndex = 0;
                    }
                }
                if (defs == null)
                {
                    getDefs();
                }
                button11.Text = "Save";
                NORMETOAdmin.set_enableAll(this, true);
                dateTimePicker1.Value = System.DateTime.Today;
                dateTimePicker2.Value = System.DateTime.Today.AddDays(7);
                dateTimePicker3.Value = System.DateTime.Today.AddMonths(1);
                textBox19.ReadOnly = true;
                textBox20.ReadOnly = true;
                button1.Enabled = false;
                button2.Enabled = false;
                button3.Enabled = false;
                comboBox2.Enabled = false;
                tcCL.Enabled = true;
                saveEditCLRX();
                reDrawCL(null, null);
            }
            else
            {
                editing = false;
                button11.Text = "Reorder";
                comboBox2.Visible = true;
                ContactOrder csrx;
                if (useABBConcise.Checked || useWis.Checked || useOGP.Checked || useDiv.Checked || useEdr.Checked || useCLX.Checked)
                {
                    string xml = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
                    CLProduct.ProductType thing = CLProduct.ProductType.ABB;
                    if (useWis.Checked)
                        thing = CLProduct.ProductType.WiseVision;
                    else if (useOGP.Checked)
                        thing = CLProduct.ProductType.OOGP;
                    else if (useDiv.Checked)
                        thing = CLProduct.ProductType.Diversified;
                    else if (useEdr.Checked)
                        thing = CLProduct.ProductType.EyeDr;
                    else if (useCLX.Checked)
                        thing = CLProduct.ProductType.CL_Exchange;
                    CLProduct ODprod = CLProduct.fromXML(thing, true, xml);
                    CLProduct OSprod = CLProduct.fromXML(thing, false, xml);

                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    Rslip rslip = admin.getRslip(acctid, ref alAddWrap);
                    if (rslip == null)
                    {
                        rslip = new Rslip(acctid, 0, DateTime.Today, true, "", "", "", 0, 0, 0);
                    }
                    if (ODprod != null)
                    {
                        Billing link = admin.getCLLink(thing, ODprod.man, ODprod.series);
                        if (link != null)
                        {
                            long? cost = null;
                            if (!string.IsNullOrEmpty(link.feexml))
                                cost = CNIcomponent.getLongFromXML(link.feexml);
                            rslip.addBillCode(new string[] { link.billid, link.description, "", "", comboBox3.Text, "", cost.HasValue ? NORMETOAdmin.displayMoney(cost.Value) : "" });
                        }
                    }
                    if (OSprod != null)
                    {
                        Billing link = admin.getCLLink(thing, OSprod.man, OSprod.series);
                        if (link != null)
                        {
                            long? cost = null;
                            if (!string.IsNullOrEmpty(link.feexml))
                                cost = CNIcomponent.getLongFromXML(link.feexml);
                            rslip.addBillCode(new string[] { link.billid, link.description, "", "", comboBox4.Text, "", cost.HasValue ? NORMETOAdmin.displayMoney(cost.Value) : "" });
                        }
                    }
                    Utilities.closeRslip();
                    if (Utilities.defaultRslip)
                    {
                        Utilities.setRslip(new recPage_rslip(admin, acctid, rslip));
                    }
                    else
                    {
                        Utilities.setRslip(new Callaren.routing_slip(admin, acctid, rslip));
                    }
                }
                tcCL.Enabled = false;

                csrx = new ContactOrder(acctid, 0, dateTimePicker1.Value, dateTimePicker2.Value, getXML(), DateTime.Today, status.Text, getLocationID(), chkReOrder.Checked ? dateTimePicker3.Value : (DateTime?)null);
                csrx.fpid = admin.createContOrder(csrx);
                if (csrx.fpid > 0)
                {
                    admin.updatePatLastCL(csrx.acctid, csrx.orderDt, true);
                    // This overload takes no notes argument. The rest matches the button1 save
                    // path, apart from the error code.
                    admin.addContactLog(csrx.fpid, csrx.acctid, 0);
                    if (!(comboBox2.Items[0] is ContactOrder))
                    {
                        comboBox2.Items.RemoveAt(0);
                    }
                    comboBox2.Items.Insert(0, csrx);
                    comboBox2.SelectedIndex = 0;
                    NORMETOAdmin.set_enableAll(this, false);
                    checkBox3.Enabled = true;
                    printInvoiceHeader.Enabled = true;
                    comboBox2.Enabled = true;
                }
                else
                {
                    MessageBox.Show("Error occurred while saving data.  Error Code 9340.");
                }
                comboBox2.Visible = true;
                button11.Text = "Reorder";
                button2.Visible = true;
                button8.Enabled = true;
            }
        }

        public void printPatInfo()
        {
            Patient p = getPat(out alAddWrapPat);
            if (p == null)
                return;
            AuditLog_RecordAction.AddWrapper.set(alAddWrapPat, "Patient Demographics");
            AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Viewing, "Displaying", null);
            StringBuilder page = new StringBuilder();
            // This local defaults array hides the field. A starred second entry in row 8 gives the
            // collapsed patient text.
            string[][] defs = this.admin.readCLOrderDefaults();
            bool expanded;
            // expand is true as long as there is not a matching item as nonexpanded.
            expanded = true;
            if (defs[8].Length > 1 && defs[8][1].StartsWith("*"))
                expanded = false;

            AuditLog_RecordAction.AddWrapper alAddWrap2 = null;
            page.Append(p.getPatientInfo(false, admin.hideNickname, expanded, ref alAddWrap2)).AppendLine();
            page.Append(p.getPrefInfo(true));
            this.patTB.Text = page.ToString();
        }

        private void useDiv_CheckedChanged(object sender, EventArgs e)
        {
            if (useDiv.Checked)
            {
                handleCLCatalogChange();
            }
        }

        private void useEdr_CheckedChanged(object sender, EventArgs e)
        {
            if (useEdr.Checked)
            {
                handleCLCatalogChange();
            }
        }

        private void checkBox2_CheckedChanged_1(object sender, EventArgs e)
        {
            dateTimePicker3.Visible = chkReOrder.Checked;
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // Custom scleral is offered only for the rigid category. If it was selected when
            // hidden, Sphere is selected instead, which starts its own redraw.
            clrxScleral.Visible = radioButton3.Checked;
            if (!clrxScleral.Visible && clrxScleral.Checked)
                clrxSph.Checked = true;
            else if (radioButton3.Checked)
                reDrawCL(sender, e);
        }

        private void button21_Click(object sender, EventArgs e)
        {
            if (textBox7.ReadOnly)
            {
                this.button3_Click(null, null);
            }
            status.Text = "Received";
            // Marks the order received and sets the due-date picker to today, after switching to
            // edit mode if needed.
            dateTimePicker2.Text = NORMETOAdmin.displayDate(DateTime.Today);
        }

        private void button12_Click(object sender, EventArgs e)
        {
        }

        private void useCLX_CheckedChanged(object sender, EventArgs e)
        {
            if (useCLX.Checked)
            {
                handleCLCatalogChange();
            }
        }

        private void button23_Click(object sender, EventArgs e)
        {
            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap;
            Patient p = getPat(out alAddWrap);
            string s = p.getEmailAddress();
            if (string.IsNullOrEmpty(s))
            {
                CustomMessageBox.ShowBox("No Email", p.getName(ref alAddWrap)+" does not have an Email Listed.");
            }
            else
            {
                // The email address is copied to the clipboard and also shown in a popup.
                Clipboard.SetText(s);
                admin_pu.find_admin_pu(admin, "Email Address", "(it is also copied to clipboard)", false, null, false, true, s);
            }
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            // Ortho-K hides every type except sphere and toric. A hidden selection falls back to
            // toric. The grid is redrawn only when a user event raised the change.
            if (radioButton4.Checked)
            {
                clrxMulti.Visible = false;
                clrxMultiToric.Visible = false;
                clrxGasPerm.Visible = false;
                clrxScleral.Visible = false;
                clrxBi.Visible = false;
                if (clrxMulti.Checked || clrxMultiToric.Checked || clrxGasPerm.Checked || clrxScleral.Checked || clrxBi.Checked)
                    this.clrxToric.Checked = true;
                if (sender!=null)
                    this.reDrawCL(radioButton4, e);
            }
            else
            {
                clrxMulti.Visible = true;
                clrxGasPerm.Visible = true;
                clrxMultiToric.Visible = true;
                clrxBi.Visible = true;
            }
        }
	}
}
