/*
 * Builds an interactive sales report window: it loads transactions, bill codes, employees and
 * insurances on a background worker, then totals billed amounts into list views that can be
 * filtered and drilled into. The constructors store the date range and checked bill codes, build
 * the controls, show the form and call run. doWork fills the data fields, and workCompleted fills
 * the filter combos and selects the first employee entry, which makes
 * comboBox1_SelectedIndexChanged_1 build the per-category summary in listView2. Double-clicks
 * drill down through per-bill-code rows, per-transaction rows and the patient screen in listView1,
 * or through demographic buckets in listView3 and cniListView1; each level rewires the back button
 * so it returns one step. All views share the loaded arrays, the location and employee filters, a
 * patient cache, and one audit wrapper per list, which print and export reuse to log what was
 * shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
	public class repPage_sr : Form
	{
		/// <summary>
		/// Sort direction for listView1 columns; starts ascending and is flipped by columnClick
		/// when the same column is clicked again.
		/// </summary>
		public bool ascend;
		/// <summary>
		/// Billing codes loaded in doWork; they map a transaction's bill code to its report group
		/// and purchase cost.
		/// </summary>
		public Billing[] bills;
		private Button printBtn;
		private Button backBtn;
		private Button printToFileBtn;
		/// <summary>
		/// Category names from the bill group defaults; category cats[i] is summary row i + 1, so
		/// row 0 and row cats.Length + 1 are left for "None" and "Sales Tax".
		/// </summary>
		public string[] cats;
		private CheckBox checkBox1;
		/// <summary>
		/// Bill codes passed to getTrans and handed on unchanged to the window built by the Refresh
		/// button.
		/// </summary>
		public string[] checkedBillCodes;
		private ComboBox cmbLocation;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader13;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private ColumnHeader columnHeader9;
		private ComboBox comboBox1;
		private IContainer components;
		/// <summary>
		/// Start date of the report; day-breakdown columns are counted from it.
		/// </summary>
		private DateTime? day;
		public Employee[] doctors;
		public EmployeeGroup[] empGroups;
		/// <summary>
		/// End date; when it has no value doWork asks for a single day and the day breakdown shows
		/// one column.
		/// </summary>
		public DateTime? eday;
		/// <summary>
		/// Employee ids a transaction must match on in_empid or optiid; an empty list lets every
		/// employee through.
		/// </summary>
		public List<int> empids;
		/// <summary>
		/// Frame inventory, loaded on the first frame purchase-price lookup and kept for later
		/// ones.
		/// </summary>
		public Frame[] framesInventory;
		public Insurance[] ins;
		private Label label1;
		private Label label39;
		private Label label43;
		/// <summary>
		/// Group shown last in listView1; displayLevel1(-2) reads it so the back button can rebuild
		/// the bill-code list. Being static, it is shared by every open report window.
		/// </summary>
		public static int last_billid;
		private Label lblLoc;
		private NORMETOListView listView1;
		/// <summary>
		/// Audit wrapper for what listView1 currently shows; printing and export pass it on so
		/// their log entry names the same records.
		/// </summary>
		private AuditLog_RecordAction.AddWrapper alAddWrapListView1;
		private NORMETOListView listView2;
		private AuditLog_RecordAction.AddWrapper alAddWrapListView2;
		private NORMETOListView listView3;
		private AuditLog_RecordAction.AddWrapper alAddWrapListView3;
		/// <summary>
		/// Location filter; zero lets every location through, while getLocationID gives 1 when
		/// there is one location or none is selected.
		/// </summary>
		public int locid;
		private NORMETOAdmin admin;
		public InventoryClass[] miscInventory;
		public ArrayList pats;
		/// <summary>
		/// Index of the last clicked listView1 column, -1 before any click, so the first click
		/// keeps the ascending order.
		/// </summary>
		public int pop_up;
		private CheckBox checkBox2;
		private NORMETOListView cniListView2;
		private AuditLog_RecordAction.AddWrapper alAddWrapCniListView2;
		private Label label2;
		private ComboBox comboBox2;
		private ComboBox comboBox3;
		private Label label3;
		private Label label4;
		private ColumnHeader columnHeader14;
		private ColumnHeader columnHeader15;
		private Button exportExcelBtn;
		private NORMETOListView cniListView1;
		/// <summary>
		/// Cache from account id to patient, created on first use; it also keeps null results, so
		/// each account is fetched at most once per window.
		/// </summary>
		private Dictionary<int, Patient> patDic = null;
		private ColumnHeader columnHeader16;
		private ColumnHeader columnHeader17;
		private ColumnHeader columnHeader18;
		private ColumnHeader columnHeader19;
		private ColumnHeader columnHeader20;
		private ColumnHeader columnHeader21;
		private ColumnHeader columnHeader22;
		private ColumnHeader columnHeader23;
		/// <summary>
		/// Audit wrapper filled by getTrans through its ref parameter.
		/// </summary>
		private AuditLog_RecordAction.AddWrapper alAddWrapTrans;
		private Button btnRefresh;
		/// <summary>
		/// Transactions of the date range; all views filter and total this array.
		/// </summary>
		public Trans[] trans = null;
		//
		// Constructors
		//
		public repPage_sr( NORMETOAdmin _admin, DateTime? day, string[] checkedBillCodes) {
			// Single-day constructor. The data fields get empty arrays first so handlers that fire
			// before the worker finishes see nothing to total. InitializeComponent must run before
			// label39 and listView1 are touched, and the form is shown before run so its
			// "Gathering Information" label appears while the worker loads.
			this.admin = _admin;
			this.components = null;
			this.trans = new Trans[0];
			this.bills = new Billing[0];
			this.doctors = new Employee[0];
			this.ins = new Insurance[0];
			this.pop_up = -1;
			this.ascend = true;
			this.pats = new ArrayList();
			this.day = day;
			this.checkedBillCodes = checkedBillCodes;
			this.InitializeComponent();
			CrystalGUI.updateGUIcolors(this);
			this.label39.Text = "Date: " + NORMETOAdmin.displayDate(day);
			this.listView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
			// The category names decide the size of the summary arrays, so they must be read
			// before the first summary is built.
			string[] defaults = this.admin.readBillGroupDefaults();
			this.cats = Billing.getBillGroups(defaults);
			base.Show();
			this.run();
		}

		/// <summary>
		/// Date-range constructor with the same steps as the single-day one; any exception thrown
		/// while building or starting the load is swallowed here, and the Refresh button uses this
		/// overload.
		/// </summary>
		public repPage_sr(NORMETOAdmin _admin, DateTime? day, DateTime? eday, string[] checkedBillCodes) {
			this.components = null;
			this.trans = new Trans[0];
			this.bills = new Billing[0];
			this.doctors = new Employee[0];
			this.ins = new Insurance[0];
			this.admin = _admin;
			this.pop_up = -1;
			this.ascend = true;
			this.pats = new ArrayList();
			try {
				this.day = day;
				this.eday = eday;
				this.checkedBillCodes = checkedBillCodes;
				this.InitializeComponent();
				CrystalGUI.updateGUIcolors(this);
				this.label39.Text = "Dates: " + NORMETOAdmin.displayDate(day) + " - " + NORMETOAdmin.displayDate(eday);
				this.listView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
				string[] defaults = this.admin.readBillGroupDefaults();
				this.cats = Billing.getBillGroups(defaults);
				base.Show();
				this.run();
			}
			catch (Exception) {
			}
		}
		//
		// Methods
		//
		private void addColumnHeader(string text, int size, bool alignL) {
			// Adds a column to listView1, left-aligned when alignL is true and right-aligned
			// otherwise.
			HorizontalAlignment alignment = HorizontalAlignment.Left;
			if (!alignL) {
				alignment = HorizontalAlignment.Right;
			}
			this.listView1.Columns.Add(text, size, alignment);
		}

		/// <summary>
		/// Merges one transaction into the per-bill-code rows, matched by bill code in column 0
		/// with a linear search. Columns are: 0 bill code, 1 value "b", 2 value "a", 3 quantity, 4
		/// amount, 5 patient, 6 insurance, 7 billed (patient + insurance), 8 discount, 9 purchase.
		/// Money is kept as display strings and parsed back with getMoneyValue on each addition.
		/// </summary>
		private void addVals(List<string[]> al, Trans t) {
			for (int i = 0; i < al.Count; i++) {
				string[] array = al[i];
				if (string.Equals(array[0], t.bc))
				{
					// A return takes its quantity away: a row at quantity 2 that meets a return of
					// 1 drops to 1, while the money columns add the transaction's values as they
					// are.
					if (t.isReturn())
					{
						array[3] = (int.Parse(array[3]) - t.getQuant()).ToString();
					}
					else
					{
						array[3] = (int.Parse(array[3]) + t.getQuant()).ToString();
					}

					// The amount comes from value "g"; when that is zero the billed sum stands in,
					// so the discount becomes zero. For example, amount 100.00 with patient 30.00
					// and insurance 50.00 gives a discount of 20.00.
					long lValue = t.getLValue("g");
					if (lValue == 0L)
					{
						lValue = t.pat_bal + t.ins_bal;
					}
					array[4] = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(array[4]) + lValue);
					array[5] = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(array[5]) + t.pat_bal);
					array[6] = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(array[6]) + t.ins_bal);
					array[7] = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(array[7]) + t.ins_bal + t.pat_bal);
					array[8] = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(array[8]) + lValue - t.ins_bal - t.pat_bal);
					array[9] = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(array[9]) + this.getPurchasePrice(t));
					return;
				}
			}
			// No row has this bill code yet, so a new ten-column row is started with the same
			// amount fallback.
			long lValue2 = t.pat_bal + t.ins_bal;
			lValue2 = t.getLValue("g");
			if (lValue2 == 0L)
			{
				lValue2 = t.pat_bal + t.ins_bal;
			}
			int num = 10;
			string[] array2 = new string[num];
			array2[0] = t.bc;
			array2[1] = t.getValue("b");
			array2[2] = t.getValue("a");
			array2[3] = t.getQuant().ToString();
			array2[4] = NORMETOAdmin.displayMoney(lValue2);
			array2[5] = NORMETOAdmin.displayMoney(t.pat_bal);
			array2[6] = NORMETOAdmin.displayMoney(t.ins_bal);
			array2[7] = NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal);
			array2[8] = NORMETOAdmin.displayMoney(lValue2 - t.pat_bal - t.ins_bal);
			array2[9] = NORMETOAdmin.displayMoney(this.getPurchasePrice(t));
			al.Add(array2);
		}

		/// <summary>
		/// With the bill-code or transaction list on screen, only that list, the heading labels and
		/// the filter combos are printed, and the print is logged with listView1's wrapper;
		/// otherwise the whole form is printed with no wrapper. Nothing is printed or logged unless
		/// the admin supplies printer settings, and a preview is shown instead of direct printing
		/// when the admin asks for it.
		/// </summary>
		private void printBtn_Click(object sender, EventArgs e) {
			try {
				// The scroll position is reset to the top before the form is drawn onto the page.
				this.AutoScrollPosition = new System.Drawing.Point(0, 0);
				Callaren.CNIPrinter cNIPrinter;
				System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
				printDocument.DocumentName = "Sales Report";
				List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
				if (this.listView1.Visible) {
					cNIPrinter = new Callaren.CNIPrinter(null, 0.9f);
					cNIPrinter.ct.Add(this.listView1);
					cNIPrinter.ct.Add(this.label1);
					cNIPrinter.ct.Add(this.label39);
					cNIPrinter.ct.Add(this.comboBox1);
					if (this.cmbLocation.Visible) {
						cNIPrinter.ct.Add(this.cmbLocation);
						cNIPrinter.ct.Add(this.lblLoc);
					}

					ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref alAddWrapList, this.alAddWrapListView1);
				} else {
					cNIPrinter = new Callaren.CNIPrinter(this, 0.9f);
				}

				printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(cNIPrinter.print_PrintPage);
				PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
				printPreviewDialog.Document = printDocument;
				printPreviewDialog.FormBorderStyle = FormBorderStyle.Fixed3D;
				printPreviewDialog.SetBounds(20, 20, base.Width, base.Height);
				System.Drawing.Printing.PrinterSettings printerSettings = this.admin.getPrinterSettings();
				if (printerSettings != null) {
					AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.PrintReport, "Printing", "to page");
					printDocument.PrinterSettings = printerSettings;
					printDocument.DefaultPageSettings = printerSettings.DefaultPageSettings;
					if (this.admin.getPrintPreview()) {
						printPreviewDialog.ShowDialog();
					} else {
						printDocument.Print();
					}
				}
			} catch (System.Drawing.Printing.InvalidPrinterException) {
				Utilities.showInvalidPrinterMessageBox();
			} catch (Exception) {
			}
		}

		/// <summary>
		/// printBtn is enabled once loading finishes; selecting the first employee entry here
		/// starts the first summary build, and the file and Excel buttons follow the print button's
		/// state.
		/// </summary>
		private void printBtn_EnabledChanged(object sender, EventArgs e) {
			if (this.comboBox1.Items.Count > 0) this.comboBox1.SelectedIndex = 0;
			this.printToFileBtn.Enabled = this.printBtn.Enabled;
			this.exportExcelBtn.Enabled = this.printBtn.Enabled;
			base.Refresh();
		}

		/// <summary>
		/// Back from the bill-code list to the summary. Hiding listView1 re-enables the filter
		/// combos through listView1_VisibleChanged.
		/// </summary>
		private void button2_Click(object sender, EventArgs e) {
			this.listView1.Visible = false;
			this.backBtn.Visible = false;
			this.label43.Text = "";
		}

		/// <summary>
		/// Back from the transaction list to the bill-code list; -2 tells displayLevel1 to reuse
		/// last_billid.
		/// </summary>
		private void button2_Click_2(object sender, EventArgs e) {
			this.displayLevel1(-2);
		}

		/// <summary>
		/// Back from the demographic detail list to the demographic buckets.
		/// </summary>
		private void button2_Click_3(object sender, EventArgs e) {
			this.cniListView1.Visible = false;
			this.listView3.Visible = true;
			this.backBtn.Visible = false;
		}

		/// <summary>
		/// The demographics checkbox is hidden while a drill-down is open. listView3_DoubleClick
		/// shows it again after making the back button visible.
		/// </summary>
		private void backBtn_VisibleChanged(object sender, EventArgs e) {
			this.checkBox1.Visible = !this.backBtn.Visible;
		}

		/// <summary>
		/// Writes the first visible list to a file, checked in this order; the demographic detail
		/// list goes through a different helper and carries no audit wrapper.
		/// </summary>
		private void printToFileBtn_Click(object sender, EventArgs e) {
			if (listView1.Visible) Utilities2.printToFile(listView1, "sales", null, alAddWrapListView1);
			else if (listView2.Visible) Utilities2.printToFile(listView2, "salesSummary", null, alAddWrapListView2);
			else if (cniListView2.Visible) Utilities2.printToFile(cniListView2, "salesBreakDown", null, alAddWrapCniListView2);
			else if (listView3.Visible) Utilities2.printToFile(listView3, "salesDemographics", null, alAddWrapListView3);
			else if (cniListView1.Visible) Utilities.printToFile(cniListView1, "salesDemoDetails");
		}

		/// <summary>
		/// Finds the visible list in the same order as printing to file, but without the
		/// demographic detail list; returns false, and leaves listView null, when none of the four
		/// is visible.
		/// </summary>
		private bool getVisibleListView(out NORMETOListView listView) {
			listView = null;
			if (listView1.Visible) {
				listView = listView1;
				return true;
			} else if (listView2.Visible) {
				listView = listView2;
				return true;
			} else if (cniListView2.Visible) {
				listView = cniListView2;
				return true;
			} else if (listView3.Visible) {
				listView = listView3;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Exports the visible list to Excel and does nothing when no list qualifies. The audit
		/// entry, with the wrapper that belongs to the exported list, is added only when
		/// exportToExcel leaves isCancel set to true.
		/// </summary>
		private void exportExcelBtn_Click(object sender, EventArgs e) {
			NORMETOListView listView;
			if (!getVisibleListView(out listView)) return;

			bool isCancel = false;
			listView.exportToExcel("SalesReport", "Sales Report", ref isCancel);
			AuditLog_RecordAction.AddWrapper addWrap = null;

			if (isCancel && listView != null) {
				if (listView == listView1) addWrap = alAddWrapListView1;
				else if (listView == listView2) addWrap = alAddWrapListView2;
				else if (listView == listView3) addWrap = alAddWrapListView3;
				else if (listView == cniListView2) addWrap = alAddWrapCniListView2;

				AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.CopyToFile, "Copying", "to excel file");
			}
		}

		/// <summary>
		/// Toggles the demographic view. While it is on, the employee and insurance combos are
		/// locked and the day-breakdown box appears unchecked. Transactions are bucketed into rows
		/// 0 Female, 1 Male and 2–7 age bands; each row keeps Total, patient, insurance, billed
		/// (patient + insurance) and Total minus billed.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e) {
			this.listView3.Visible = this.checkBox1.Checked;
			this.comboBox1.Enabled = !this.checkBox1.Checked;
			this.comboBox2.Enabled = !this.checkBox1.Checked;
			this.comboBox3.Enabled = !this.checkBox1.Checked;
			this.checkBox2.Visible = this.checkBox1.Checked;
			this.checkBox2.Checked = false;
			if (this.listView3.Visible) {
				// The employee filter is rebuilt from the combo, because the demographic view can
				// be opened before any summary build has set it.
				this.empids = new List<int>();
				if (this.comboBox1.SelectedItem is Employee) this.empids.Add(((Employee)this.comboBox1.SelectedItem).empid);
				else if (this.comboBox1.SelectedItem is EmployeeGroup) this.empids.AddRange(((EmployeeGroup)this.comboBox1.SelectedItem).ids);
				this.listView2.Visible = false;
				this.listView1.Visible = false;
				this.listView3.BringToFront();
				int num = 8;
				string[] array = new string[num];
				array[0] = "Female";
				array[1] = "Male";
				array[2] = "0-10";
				array[3] = "11-20";
				array[4] = "21-30";
				array[5] = "31-40";
				array[6] = "41-50";
				array[7] = "50+";
				string[] array2 = array;
				num = array2.Length;
				long[][] array3 = new long[num][];
				for (int i = 0; i < array3.Length; i++) {
					num = 5;
					array3[i] = new long[num];
				}

				int insuranceID = this.getInsuranceID();
				int hasInsuranceID = this.getHasInsuranceID();
				List<int> list = null;
				// One list of distinct account ids per row, so the count column counts patients
				// rather than transactions.
				List<int>[] array4 = new List<int>[8];
				for (int i = 0; i < 8; i++) array4[i] = new List<int>();
				for (int j = 0; j < this.trans.Length; j++) {
					AuditLog_RecordAction.AddWrapper addWrap = null;
					if ((this.locid == 0 || this.trans[j].locid == this.locid) && (this.empids.Count == 0 || this.empids.Contains(this.trans[j].in_empid) || this.empids.Contains(this.trans[j].optiid)) && (insuranceID == 0 || insuranceID == this.trans[j].insid) && (hasInsuranceID == 0 || this.getPatientInsurance(this.trans[j].acctid, hasInsuranceID, out addWrap))) {
						addWrap = null;
						Patient patientObj = this.getPatientObj(this.trans[j].acctid, out addWrap);
						// Each matching transaction is counted twice, once under sex and once
						// under an age band, so the sex rows and the age rows each add up to the
						// same total. Any sex code other than 'F' goes into the Male row.
						if (patientObj != null) {
							if (patientObj.patient_sex == 'F') {
								if (!array4[0].Contains(patientObj.acctid)) array4[0].Add(patientObj.acctid);
								array3[0][0] += this.trans[j].Total;
								array3[0][1] += this.trans[j].pat_bal;
								array3[0][2] += this.trans[j].ins_bal;
								array3[0][3] += this.trans[j].ins_bal + this.trans[j].pat_bal;
								array3[0][4] += this.trans[j].Total - (this.trans[j].ins_bal + this.trans[j].pat_bal);
							} else {
								if (!array4[1].Contains(patientObj.acctid)) array4[1].Add(patientObj.acctid);
								array3[1][0] += this.trans[j].Total;
								array3[1][1] += this.trans[j].pat_bal;
								array3[1][2] += this.trans[j].ins_bal;
								array3[1][3] += this.trans[j].ins_bal + this.trans[j].pat_bal;
								array3[1][4] += this.trans[j].Total - (this.trans[j].ins_bal + this.trans[j].pat_bal);
							}

							// Ages that are multiples of ten move down one so they land in the
							// lower band: 10 becomes 9, band 2 (0-10); 20 becomes 19, band 3
							// (11-20); 35 gives band 5 (31-40); 51 and up are clamped to band 7
							// (50+). Age 0 becomes -1, and -1 / 10 truncates to 0, so it falls in
							// band 2.
							int num2 = NORMETOAdmin.getAge(patientObj.birthday);
							if (num2 % 10 == 0) {
								num2 += -1;
							}

							int num3 = 2 + num2 / 10;

							if (num3 > 7) {
								num3 = 7;
							}

							// A negative band index is skipped, so such a transaction counts only
							// under sex and its account is not logged.
							if (num3 > -1) {
								if (!array4[num3].Contains(patientObj.acctid)) array4[num3].Add(patientObj.acctid);
								array3[num3][0] += this.trans[j].Total;
								array3[num3][1] += this.trans[j].pat_bal;
								array3[num3][2] += this.trans[j].ins_bal;
								array3[num3][3] += this.trans[j].ins_bal + this.trans[j].pat_bal;
								array3[num3][4] += this.trans[j].Total - (this.trans[j].ins_bal + this.trans[j].pat_bal);
								ValneVo.Add<int>(ref list, patientObj.acctid);
							}
						}
					}
				}

				alAddWrapListView3 = null;
				this.listView3.Items.Clear();
				for (int i = 0; i < array3.Length; i++) {
					num = 8;
					string[] array5 = new string[num];
					array5[0] = array2[i];
					array5[1] = array4[i].Count.ToString();
					array5[2] = NORMETOAdmin.displayMoney(array3[i][0]);
					array5[3] = NORMETOAdmin.displayMoney(array3[i][1]);
					array5[4] = NORMETOAdmin.displayMoney(array3[i][2]);
					array5[5] = NORMETOAdmin.displayMoney(array3[i][3]);
					array5[6] = NORMETOAdmin.displayMoney(array3[i][4]);
					// The row index goes in as an eighth value past the seven defined columns.
					array5[7] = i.ToString();
					this.listView3.Items.Add(new ListViewItem(array5));
				}

				// An audit entry is added only when at least one patient account went into the
				// buckets.
				if (ValneVo.NotNullOrEmpty<int>(list)) {
					AuditLog_RecordAction audRecord = new AuditLog_RecordAction(0, list, false, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataActionType.Select);
					audRecord.description = "Transaction Data combined details";
					alAddWrapListView3 = new AuditLog_RecordAction.AddWrapper(audRecord);
					AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3, NORMETOAdmin.DataActionType.Display, "Displaying", "in list");
				}
			} else {
				// Turning the demographic view off returns to the category summary and closes any
				// demographic detail list.
				this.backBtn.Visible = false;
				this.listView2.Visible = true;
				this.cniListView1.Visible = false;
			}
		}

		/// <summary>
		/// Clicking the same column again flips the sort direction; a new column keeps the current
		/// direction. A new comparer is installed on each click, which re-sorts listView1.
		/// </summary>
		private void columnClick(object sender, ColumnClickEventArgs e) {
			if (this.pop_up == e.Column) {
				this.ascend = !this.ascend;
			}

			this.pop_up = e.Column;
			this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, this.ascend);
		}

		/// <summary>
		/// Location and insurance filters follow the employee combo's enabled state, which is tied
		/// to listView1's visibility, so filters cannot change under an open drill-down.
		/// </summary>
		private void comboBox1_EnabledChanged(object sender, EventArgs e) {
			this.cmbLocation.Enabled = this.comboBox1.Enabled;
			this.comboBox3.Enabled = this.comboBox1.Enabled;
			this.comboBox2.Enabled = this.comboBox1.Enabled;
		}

		/// <summary>
		/// Builds the category summary in listView2 and is also wired to the location and both
		/// insurance combos, so any filter change rebuilds it. Row 0 is "None", rows 1..cats.Length
		/// are categories and row cats.Length + 1 is "Sales Tax"; each row sums Total, patient,
		/// insurance, billed, Total minus billed and purchase price, and array2 keeps the net
		/// quantity.
		/// </summary>
		private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e) {
			this.empids = new List<int>();
			this.locid = this.getLocationID();
			if (this.comboBox1.SelectedItem is Employee) this.empids.Add(((Employee)this.comboBox1.SelectedItem).empid);
			else if (this.comboBox1.SelectedItem is EmployeeGroup) this.empids.AddRange(((EmployeeGroup)this.comboBox1.SelectedItem).ids);
			int num = this.cats.Length + 2;
			long[][] array = new long[num][];

			for (int i = 0; i < array.Length; i++) {
				num = 6;
				array[i] = new long[num];
			}

			num = this.cats.Length + 2;
			int[] array2 = new int[num];
			int insuranceID = this.getInsuranceID();
			int hasInsuranceID = this.getHasInsuranceID();
			List<int> list = null;

			for (int k = 0; k < this.trans.Length; k++) {
				Trans trans = this.trans[k];
				AuditLog_RecordAction.AddWrapper addWrap = null;
				// A transaction passes when the location matches or is unset, the entering
				// employee or optician is in the employee filter, its insurance matches the
				// billed-insurance filter, and its patient carries the has-insurance filter; a
				// zero or empty filter passes everything.
				if ((this.locid == 0 || trans.locid == this.locid) && (this.empids.Count == 0 || this.empids.Contains(trans.in_empid) || this.empids.Contains(trans.optiid)) && (insuranceID == 0 || insuranceID == this.trans[k].insid) && (hasInsuranceID == 0 || this.getPatientInsurance(this.trans[k].acctid, hasInsuranceID, out addWrap))) {
					// Tax codes (-1) go to the last row, and groups beyond the category list or
					// with no category name go to row 0. With five categories, group 2 lands in
					// row 3 (cats[2]), group 7 gives 8 and lands in row 0, and tax lands in row 6.
					int billGroup = this.getBillGroup(trans.bc);
					if (billGroup == -1) {
						billGroup = this.cats.Length + 1;
					} else if (billGroup != 0 && (billGroup > this.cats.Length || this.cats[billGroup - 1] == null)) {
						billGroup = 0;
					}

					long num2 = trans.Total;
					array[billGroup][0] += num2;
					array[billGroup][1] += trans.pat_bal;
					array[billGroup][2] += trans.ins_bal;
					array[billGroup][3] += trans.pat_bal + trans.ins_bal;
					array[billGroup][4] += num2 - trans.pat_bal - trans.ins_bal;
					array[billGroup][5] += this.getPurchasePrice(trans);
					// Returns lower the quantity, so a category with 3 sales and 1 return shows 2.
					if (trans.isReturn()) {
						array2[billGroup] += -trans.getQuant();
					} else {
						array2[billGroup] += trans.getQuant();
					}

					// Only positive account ids are gathered for the audit entry.
					if (trans.acctid > 0) ValneVo.Add<int>(ref list, trans.acctid);
				}
			}

			num = 6;
			long[] array3 = new long[num];
			long num3 = 0L;
			this.alAddWrapListView2 = null;
			this.listView2.Items.Clear();
			if (ValneVo.NotNullOrEmpty<int>(list)) {
				AuditLog_RecordAction audRecord = new AuditLog_RecordAction(0, list, false, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataActionType.Select);
				audRecord.description = "Transaction Data combined details";
				this.alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(audRecord);
				AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView2, NORMETOAdmin.DataActionType.Display, "Displaying", "in list");
			}

			// The "None" row is listed only when its amount is non-zero.
			if (array[0][0] != 0L) {
				num = 9;
				string[] array4 = new string[num];
				array4[0] = "None";
				array4[1] = array2[0].ToString();
				array4[2] = NORMETOAdmin.displayMoney(array[0][0]);
				array4[3] = NORMETOAdmin.displayMoney(array[0][1]);
				array4[4] = NORMETOAdmin.displayMoney(array[0][2]);
				array4[5] = NORMETOAdmin.displayMoney(array[0][3]);
				array4[6] = NORMETOAdmin.displayMoney(array[0][4]);
				array4[7] = NORMETOAdmin.displayMoney(array[0][5]);
				array4[8] = "0";
				this.listView2.Items.Add(new ListViewItem(array4));
				for (int i = 0; i < 6; i++) {
					array3[i] = array[0][i];
				}
			}

			num3 += (long)array2[0];

			// Category rows without a name are not listed; none of their transactions were
			// remapped to row 0 above, so their sums stay zero.
			for (int j = 1; j < this.cats.Length + 1; j++) {
				if (this.cats[j - 1] != null) {
					num = 9;
					string[] array5 = new string[num];
					array5[0] = this.cats[j - 1];
					array5[1] = array2[j].ToString();
					array5[2] = NORMETOAdmin.displayMoney(array[j][0]);
					array5[3] = NORMETOAdmin.displayMoney(array[j][1]);
					array5[4] = NORMETOAdmin.displayMoney(array[j][2]);
					array5[5] = NORMETOAdmin.displayMoney(array[j][3]);
					array5[6] = NORMETOAdmin.displayMoney(array[j][4]);
					array5[7] = NORMETOAdmin.displayMoney(array[j][5]);
					// The row index is stored as the ninth value so a double-click can pass it to
					// displayLevel1.
					array5[8] = j.ToString();
					this.listView2.Items.Add(new ListViewItem(array5));
				}

				for (int i = 0; i < 6; i++) {
					array3[i] += array[j][i];
				}

				num3 += (long)array2[j];
			}

			// The "Sales Tax" row is listed, and added to the totals, only when its amount is
			// non-zero.
			if (array[this.cats.Length + 1][0] != 0L) {
				num = 9;
				string[] array6 = new string[num];
				array6[0] = "Sales Tax";
				array6[1] = array2[this.cats.Length + 1].ToString();
				array6[2] = NORMETOAdmin.displayMoney(array[this.cats.Length + 1][0]);
				array6[3] = NORMETOAdmin.displayMoney(array[this.cats.Length + 1][1]);
				array6[4] = NORMETOAdmin.displayMoney(array[this.cats.Length + 1][2]);
				array6[5] = NORMETOAdmin.displayMoney(array[this.cats.Length + 1][3]);
				array6[6] = NORMETOAdmin.displayMoney(array[this.cats.Length + 1][4]);
				array6[7] = NORMETOAdmin.displayMoney(array[this.cats.Length + 1][5]);
				array6[8] = (this.cats.Length + 1).ToString();
				this.listView2.Items.Add(new ListViewItem(array6));
				for (int i = 0; i < 6; i++) {
					array3[i] += array[this.cats.Length + 1][i];
				}

				num3 += (long)array2[this.cats.Length + 1];
			}

			num = 9;
			string[] array7 = new string[num];
			array7[0] = "Total:";
			array7[1] = num3.ToString();
			array7[2] = NORMETOAdmin.displayMoney(array3[0]);
			array7[3] = NORMETOAdmin.displayMoney(array3[1]);
			array7[4] = NORMETOAdmin.displayMoney(array3[2]);
			array7[5] = NORMETOAdmin.displayMoney(array3[3]);
			array7[6] = NORMETOAdmin.displayMoney(array3[4]);
			array7[7] = NORMETOAdmin.displayMoney(array3[5]);
			// -1 makes a double-click on the total row list every transaction in listView1.
			array7[8] = "-1";
			var lvi = new ListViewItem(array7);
			lvi.Font = new Font("Arial", 10f, FontStyle.Bold);
			this.listView2.Items.Add(lvi);
		}

		/// <summary>
		/// True when the account's patient carries insurance hinsid, judged by getInsuranceIndex
		/// returning a non-empty result; a missing patient gives false.
		/// </summary>
		private bool getPatientInsurance(int acctid, int hinsid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			Patient patientObj = this.getPatientObj(acctid, out alAddWrap);
			if (patientObj == null) return false;
			return patientObj.getInsuranceIndex(hinsid).Length != 0;
		}

		/// <summary>
		/// Fetches a patient through the cache; alAddWrap is set only by the first fetch of an
		/// account and stays null on cache hits.
		/// </summary>
		private Patient getPatientObj(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = null;
			if (this.patDic == null) this.patDic = new Dictionary<int, Patient>();
			Patient pat = null;
			if (this.patDic.ContainsKey(acctid)) pat = this.patDic[acctid];
			else {
				pat = this.admin.getPatient(acctid, out alAddWrap);
				this.patDic.Add(acctid, pat);
			}

			return pat;
		}

		/// <summary>
		/// Billed-insurance filter; the "All Insurance" text entry gives 0, meaning no filter.
		/// </summary>
		private int getInsuranceID() {
			if (comboBox2.SelectedItem is Insurance) return ((Insurance)comboBox2.SelectedItem).insid;
			return 0;
		}

		/// <summary>
		/// Has-insurance filter; the blank first entry gives 0, meaning no filter.
		/// </summary>
		private int getHasInsuranceID() {
			if (comboBox3.SelectedItem is Insurance) return ((Insurance)comboBox3.SelectedItem).insid;
			return 0;
		}

		/// <summary>
		/// Reads the row index stored in the ninth value and shows the row's category name above
		/// the list.
		/// </summary>
		private void displayLevel1(ListViewItem lvi) {
			int index = int.Parse(lvi.SubItems[8].Text);
			this.label43.Text = lvi.SubItems[0].Text;
			this.label43.Visible = true;
			this.displayLevel1(index);
		}

		/// <summary>
		/// Lists the transactions of one summary row grouped by bill code; -2 reuses the last
		/// group, and any other value is remembered for that reuse.
		/// </summary>
		private void displayLevel1(int billg) {
			if (billg == -2) {
				billg = last_billid;
			} else {
				last_billid = billg;
			}

			this.alAddWrapListView1 = null;
			this.listView1.Items.Clear();
			this.listView1.Visible = true;
			this.listView1.BringToFront();
			List<string[]> list = new List<string[]>();
			int insuranceID = this.getInsuranceID();
			int hasInsuranceID = this.getHasInsuranceID();
			List<int> list2 = null;

			for (int i = 0; i < this.trans.Length; i++) {
				Trans trans = this.trans[i];
				// Location and employee are checked first; category and insurance filters follow
				// in one condition.
				if ((this.locid == 0 || trans.locid == this.locid) && (this.empids.Count == 0 || this.empids.Contains(trans.in_empid) || this.empids.Contains(trans.optiid))) {
					AuditLog_RecordAction.AddWrapper addWrap = null;
					int billGroup = this.getBillGroup(trans.bc);
					// Group matching mirrors the remapping in the summary: -1 passes every group,
					// tax codes match the "Sales Tax" row, and groups above the category list or
					// with no name match row 0, so each drill-down lists the transactions of its
					// summary row.
					if ((billg == -1 || billGroup == billg || (billGroup == 0 && billg - 1 > this.cats.Length) || (billGroup == -1 && billg == this.cats.Length + 1) || (billGroup > this.cats.Length && billg == 0) || (billg == 0 && billGroup != -1 && this.cats[billGroup - 1] == null)) && (insuranceID == 0 || insuranceID == this.trans[i].insid) && (hasInsuranceID == 0 || this.getPatientInsurance(this.trans[i].acctid, hasInsuranceID, out addWrap))) {
						this.addVals(list, trans);
						if (trans.acctid > 0) ValneVo.Add<int>(ref list2, trans.acctid);
					}
				}
			}

			this.listView1.Columns.Clear();
			this.addColumnHeader("Bill Code", 80, false);
			this.addColumnHeader("CPT", 80, false);
			this.addColumnHeader("Description", 250, true);
			this.addColumnHeader("Qnt", 50, false);
			this.addColumnHeader("Amount", 100, false);
			this.addColumnHeader("Pat Amt", 75, false);
			this.addColumnHeader("Ins Amt", 75, false);
			this.addColumnHeader("Billed (Pat+Ins)", 75, false);
			this.addColumnHeader("Disc", 75, false);
			this.addColumnHeader("Purchase", 75, false);
			// Index 0 totals quantity from column 3 and indexes 1–6 total money columns 4–9; for
			// example, index 2 reads column 5, Pat Amt.
			long[] array = new long[7];

			for (int i = 0; i < list.Count; i++) {
				this.listView1.Items.Add(new ListViewItem(list[i]));
				for (int j = 0; j < array.Length; j++) if (j == 0) array[j] += int.Parse(list[i][3 + j]);
				else array[j] += NORMETOAdmin.getMoneyValue(list[i][3 + j]);
			}

			var lvi = new ListViewItem(new string[] {
				"Totals",
				"",
				"",
				array[0].ToString(),
				NORMETOAdmin.displayMoney(array[1]),
				NORMETOAdmin.displayMoney(array[2]),
				NORMETOAdmin.displayMoney(array[3]),
				NORMETOAdmin.displayMoney(array[4]),
				NORMETOAdmin.displayMoney(array[5]),
				NORMETOAdmin.displayMoney(array[6]),
			});
			// The totals row is drawn bold, and displayLevel2 ignores bold rows.
			lvi.Font = new Font(FontFamily.GenericSerif, 12f, FontStyle.Bold);
			this.listView1.Items.Add(lvi);
			this.backBtn.Visible = true;
			// All three back handlers and both double-click handlers are removed before one of
			// each is added, so the button runs exactly one step back and a double-click drills
			// exactly one level; removing a handler that is not attached has no effect.
			this.backBtn.Click -= new EventHandler(this.button2_Click);
			this.backBtn.Click -= new EventHandler(this.button2_Click_2);
			this.backBtn.Click -= new EventHandler(this.button2_Click_3);
			this.backBtn.Click += new EventHandler(this.button2_Click);
			this.listView1.DoubleClick -= new EventHandler(this.displayLevel3);
			this.listView1.DoubleClick -= new EventHandler(this.displayLevel2);
			this.listView1.DoubleClick += new EventHandler(this.displayLevel2);
			if (ValneVo.NotNullOrEmpty<int>(list2)) {
				AuditLog_RecordAction audRecord = new AuditLog_RecordAction(0, list2, false, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataActionType.Select);
				audRecord.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.SalesReport });
				audRecord.description = "Transaction Data combined details";
				this.alAddWrapListView1 = new AuditLog_RecordAction.AddWrapper(audRecord);
				AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView1, NORMETOAdmin.DataActionType.Display, "Displaying", "in list");
			}
		}

		/// <summary>
		/// Lists the transactions behind the double-clicked bill-code row with the same filters and
		/// the same amount fallback as addVals, and ignores the bold totals row. Any exception
		/// while filling the list is swallowed, and the list is shown again in every case.
		/// </summary>
		private void displayLevel2(object sender, EventArgs e) {
			ListViewItem lvi = ((ListView)sender).SelectedItems[0];
			bool flag = lvi.Font.Bold;
			if(flag) return;
			try {
				string str = lvi.SubItems[0].Text;
				this.listView1.Visible = false;
				this.alAddWrapListView1 = null;
				this.listView1.Items.Clear();
				this.listView1.Columns.Clear();
				this.addColumnHeader("Invoice", 100, false);
				this.addColumnHeader("Patient", 100, true);
				this.addColumnHeader("Prov", 70, true);
				this.addColumnHeader("Description", 195, true);
				this.addColumnHeader("Staff", 70, true);
				this.addColumnHeader("Amt", 100, false);
				this.addColumnHeader("Pat Amt", 75, false);
				this.addColumnHeader("Ins Amt", 75, false);
				this.addColumnHeader("Billed (Pat+Ins)", 75, false);
				this.addColumnHeader("Disc", 75, false);
				this.addColumnHeader("Purchase", 75, false);
				int insuranceID = this.getInsuranceID();
				int hasInsuranceID = this.getHasInsuranceID();
				List<int> list = null;

				for (int i = 0; i < this.trans.Length; i++) {
					AuditLog_RecordAction.AddWrapper addWrap = null;
					Trans trans = this.trans[i];
					if ((this.locid == 0 || trans.locid == this.locid) && (this.empids.Count == 0 || this.empids.Contains(trans.in_empid) || this.empids.Contains(trans.optiid)) && (flag || string.Equals(trans.bc, str)) && (insuranceID == 0 || insuranceID == this.trans[i].insid) && (hasInsuranceID == 0 || this.getPatientInsurance(this.trans[i].acctid, hasInsuranceID, out addWrap))) {
						long lValue = trans.getLValue("g");
						if (lValue == 0L) {
							lValue = trans.ins_bal + trans.pat_bal;
						}

						// Eleven headers but twelve values: the account id is carried as a twelfth
						// value so displayLevel3 can open the patient.
						int num = 12;
						string[] array = new string[num];
						array[0] = trans.invoiceid.ToString();
						array[1] = this.admin.getPatientName(trans.acctid, ref addWrap);
						array[2] = this.getEmpNameInitials(trans.in_empid);
						array[3] = trans.getDesc();
						array[4] = this.getEmpNameInitials(trans.optiid);
						array[5] = NORMETOAdmin.displayMoney(lValue);
						array[6] = NORMETOAdmin.displayMoney(trans.pat_bal);
						array[7] = NORMETOAdmin.displayMoney(trans.ins_bal);
						array[8] = NORMETOAdmin.displayMoney(trans.pat_bal + trans.ins_bal);
						array[9] = NORMETOAdmin.displayMoney(lValue - trans.pat_bal - trans.ins_bal);
						array[10] = NORMETOAdmin.displayMoney(this.getPurchasePrice(trans));
						array[11] = trans.acctid.ToString();
						this.listView1.Items.Add(new ListViewItem(array));
						if (trans.acctid > 0) ValneVo.Add<int>(ref list, trans.acctid);
					}
				}

				// Patient names are on screen here, so the audit entry records patient-name data
				// along with the transaction data.
				if (ValneVo.NotNullOrEmpty<int>(list)) {
					AuditLog_RecordAction audRecord = new AuditLog_RecordAction(0, list, false, NORMETOAdmin.DataType.PatientName, NORMETOAdmin.DataActionType.Select);
					audRecord.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.PatientName, NORMETOAdmin.DataType.TransactionData });
					audRecord.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.FirstLastNameDOB_PatientModel, NORMETOAdmin.SubDataType.SalesReport });
					audRecord.description = "Patient name and Transaction Data details";
					this.alAddWrapListView1 = new AuditLog_RecordAction.AddWrapper(audRecord);
					AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView1, NORMETOAdmin.DataActionType.Display, "Displaying", "in list");
				}
			}
			catch (Exception) {
			}

			this.listView1.Visible = true;
			this.backBtn.Click -= new EventHandler(this.button2_Click);
			this.backBtn.Click -= new EventHandler(this.button2_Click_2);
			this.backBtn.Click -= new EventHandler(this.button2_Click_3);
			this.backBtn.Click += new EventHandler(this.button2_Click_2);
			this.listView1.DoubleClick -= new EventHandler(this.displayLevel2);
			this.listView1.DoubleClick -= new EventHandler(this.displayLevel3);
			this.listView1.DoubleClick += new EventHandler(this.displayLevel3);
		}

		/// <summary>
		/// Opens the patient screen for the selected transaction, passing its invoice id from
		/// column 0 and its account id from the hidden twelfth value.
		/// </summary>
		private void displayLevel3(object sender, EventArgs e) {
			try {
				if (((ListView)sender).SelectedItems.Count == 0) return;
				ListViewItem lvi = ((ListView)sender).SelectedItems[0];
				int iid = int.Parse(lvi.SubItems[0].Text);
				int acctid = int.Parse(lvi.SubItems[11].Text);
				admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PATIENT, acctid, iid));
			} catch (NORMETOException) {
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Runs on the worker thread and only fills fields; the controls are filled later in
		/// workCompleted.
		/// </summary>
		public virtual void doWork(object sender, DoWorkEventArgs e) {
			if (!this.eday.HasValue) {
				this.trans = this.admin.getTrans(this.day, null, this.checkedBillCodes, ref this.alAddWrapTrans);
			} else {
				this.trans = this.admin.getTrans(this.day, this.eday, this.checkedBillCodes, ref this.alAddWrapTrans);
			}

			this.bills = this.admin.getBills();
			this.doctors = this.admin.getAllEmps();
			this.empGroups = EmployeeGroup.getAllGroupsButOnlyDoctorsOrOpticians().ToArray();
			this.ins = this.admin.getInsurances();
		}

		/// <summary>
		/// Age in years, worked out by NORMETOAdmin.getAge.
		/// </summary>
		public virtual int getAge(DateTime? date) {
			return NORMETOAdmin.getAge(date);
		}

		/// <summary>
		/// Finds a bill by code; when none matches it returns a new empty Billing, so callers
		/// always get an object back.
		/// </summary>
		public virtual Billing getBill(string billid) {
			for (int i = 0; i < this.bills.Length; i++) {
				if (string.Equals(this.bills[i].billid, billid)) {
					return this.bills[i];
				}
			}

			return new Billing();
		}

		/// <summary>
		/// Report row of a bill code: "TAX" and "TAX2" give -1, a known code gives its group plus
		/// one (group 0 gives row 1), and an unknown code gives 0.
		/// </summary>
		public virtual int getBillGroup(string bc) {
			if (string.Equals(bc, "TAX") || string.Equals(bc, "TAX2")) {
				return -1;
			}

			for (int i = 0; i < this.bills.Length; i++) {
				if (string.Equals(bc, this.bills[i].billid)) {
					return this.bills[i].group + 1;
				}
			}

			return 0;
		}

		/// <summary>
		/// Looks up initials among the employees in the combo, starting at index 1 to skip the
		/// first entry, and gives "NA (id)" when none matches.
		/// </summary>
		public virtual string getDR_Name(int empid) {
			for (int i = 1; i < this.comboBox1.Items.Count; i++) {
				if (this.comboBox1.Items[i] is Employee && empid == ((Employee)this.comboBox1.Items[i]).empid)
					return ((Employee)this.comboBox1.Items[i]).initials;
			}

			return "NA (" + empid + ")";
		}

		/// <summary>
		/// An id of 0 gives an empty string; an id missing from the loaded employees gives "NA "
		/// and the id.
		/// </summary>
		private string getEmpNameInitials(int empid) {
			if (empid == 0) {
				return "";
			}

			for (int i = 0; i < this.doctors.Length; i++) {
				if (this.doctors[i].empid == empid) {
					return this.doctors[i].initials;
				}
			}

			return "NA " + empid;
		}

		/// <summary>
		/// Purchase cost of a frame sale: the first inventory frame with the transaction's UPC,
		/// multiplied by quantity and negated for returns. With pprice 2500 and a return of 2, the
		/// result is -5000; no match gives 0.
		/// </summary>
		private long getFramePurchasePrice(Trans t) {
			long num = t.getUPC();
			if (this.framesInventory == null) {
				this.framesInventory = this.admin.getAllFrames(false);
			}

			for (int i = 0; i < this.framesInventory.Length; i++) {
				if (this.framesInventory[i].UpcNum == num) {
					if (t.isReturn()) {
						return this.framesInventory[i].pprice * (long)(-t.Quantity);
					}

					return this.framesInventory[i].pprice * (long)t.Quantity;
				}
			}

			return 0L;
		}

		/// <summary>
		/// Location filter value: 1 when the admin has a single location or no location is
		/// selected, otherwise the selected location's id.
		/// </summary>
		private int getLocationID() {
			if (!admin.multiLocation || cmbLocation.SelectedIndex == -1) {
				return 1;
			}

			return ((NORMETOLocation)this.cmbLocation.SelectedItem).locid;
		}

		/// <summary>
		/// Same lookup as for frames, over misc inventory items that are loaded once on first use.
		/// </summary>
		private long getMiscPurchasePrice(Trans t) {
			long num = t.getUPC();
			if (this.miscInventory == null) {
				this.miscInventory = this.admin.getAllInventoryItems(InventoryItemType.Misc2);
			}

			for (int i = 0; i < this.miscInventory.Length; i++) {
				if (this.miscInventory[i].UpcNum == num) {
					if (t.isReturn()) {
						return this.miscInventory[i].pprice * (long)(-t.Quantity);
					}

					return this.miscInventory[i].pprice * (long)t.Quantity;
				}
			}

			return 0L;
		}

		/// <summary>
		/// The first bill whose code matches decides where the cost comes from: frame and misc
		/// bills go to inventory by UPC, and others use the bill's Cost times quantity, negated for
		/// returns. Cost 1200 with quantity 3 gives 3600; an unknown bill code gives 0.
		/// </summary>
		private long getPurchasePrice(Trans t) {
			for (int i = 0; i < this.bills.Length; i++) {
				if (string.Equals(this.bills[i].billid, t.bc)) {
					if (this.bills[i].frame) {
						return this.getFramePurchasePrice(t);
					}

					if (this.bills[i].misc) {
						return this.getMiscPurchasePrice(t);
					}

					if (t.isReturn()) {
						return this.bills[i].Cost * (long)(-t.Quantity);
					}

					return this.bills[i].Cost * (long)t.Quantity;
				}
			}

			return 0L;
		}
		#region HEADER
		/// <summary>
		/// Creates and lays out the controls and wires their events. The employee combo starts with
		/// an "All Employees" entry, and it and the print button start disabled until loading
		/// completes.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_sr));
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.printBtn = new System.Windows.Forms.Button();
			this.label39 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.backBtn = new System.Windows.Forms.Button();
			this.printToFileBtn = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.cmbLocation = new System.Windows.Forms.ComboBox();
			this.lblLoc = new System.Windows.Forms.Label();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.exportExcelBtn = new System.Windows.Forms.Button();
			this.cniListView2 = new NORMETOListView();
			this.listView3 = new NORMETOListView();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.listView2 = new NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.listView1 = new NORMETOListView();
			this.cniListView1 = new NORMETOListView();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(220, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(101, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Sales Report for";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Enabled = false;
			this.comboBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBox1.Items.AddRange(new object[] {
            "All Employees"});
			this.comboBox1.Location = new System.Drawing.Point(322, 2);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(248, 27);
			this.comboBox1.TabIndex = 56;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
			this.comboBox1.EnabledChanged += new System.EventHandler(this.comboBox1_EnabledChanged);
			// 
			// printBtn
			// 
			this.printBtn.BackColor = System.Drawing.Color.Navy;
			this.printBtn.Enabled = false;
			this.printBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.printBtn.ForeColor = System.Drawing.Color.White;
			this.printBtn.Location = new System.Drawing.Point(576, 2);
			this.printBtn.Name = "printBtn";
			this.printBtn.Size = new System.Drawing.Size(122, 27);
			this.printBtn.TabIndex = 57;
			this.printBtn.Text = "Print";
			this.printBtn.UseVisualStyleBackColor = false;
			this.printBtn.EnabledChanged += new System.EventHandler(this.printBtn_EnabledChanged);
			this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
			// 
			// label39
			// 
			this.label39.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label39.Location = new System.Drawing.Point(7, 7);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(197, 25);
			this.label39.TabIndex = 58;
			this.label39.Text = "Date:";
			// 
			// label43
			// 
			this.label43.AutoSize = true;
			this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label43.ForeColor = System.Drawing.Color.Red;
			this.label43.Location = new System.Drawing.Point(1, 53);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(244, 16);
			this.label43.TabIndex = 63;
			this.label43.Text = "Gathering Information from Database";
			this.label43.VisibleChanged += new System.EventHandler(this.label43_VisibleChanged);
			// 
			// backBtn
			// 
			this.backBtn.BackColor = System.Drawing.Color.Navy;
			this.backBtn.ForeColor = System.Drawing.Color.White;
			this.backBtn.Location = new System.Drawing.Point(704, 3);
			this.backBtn.Name = "backBtn";
			this.backBtn.Size = new System.Drawing.Size(130, 23);
			this.backBtn.TabIndex = 65;
			this.backBtn.Text = "Back to Summary";
			this.backBtn.UseVisualStyleBackColor = false;
			this.backBtn.Visible = false;
			this.backBtn.VisibleChanged += new System.EventHandler(this.backBtn_VisibleChanged);
			// 
			// printToFileBtn
			// 
			this.printToFileBtn.BackColor = System.Drawing.Color.Navy;
			this.printToFileBtn.Enabled = false;
			this.printToFileBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.printToFileBtn.ForeColor = System.Drawing.Color.White;
			this.printToFileBtn.Location = new System.Drawing.Point(576, 31);
			this.printToFileBtn.Name = "printToFileBtn";
			this.printToFileBtn.Size = new System.Drawing.Size(122, 27);
			this.printToFileBtn.TabIndex = 78;
			this.printToFileBtn.Text = "Print to File";
			this.printToFileBtn.UseVisualStyleBackColor = false;
			this.printToFileBtn.Click += new System.EventHandler(this.printToFileBtn_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Enabled = false;
			this.checkBox1.Location = new System.Drawing.Point(704, 27);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(157, 20);
			this.checkBox1.TabIndex = 80;
			this.checkBox1.Text = "Display Demographics";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// cmbLocation
			// 
			this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLocation.Location = new System.Drawing.Point(57, 26);
			this.cmbLocation.Name = "cmbLocation";
			this.cmbLocation.Size = new System.Drawing.Size(158, 24);
			this.cmbLocation.TabIndex = 507;
			this.cmbLocation.Visible = false;
			// 
			// lblLoc
			// 
			this.lblLoc.AutoSize = true;
			this.lblLoc.Location = new System.Drawing.Point(0, 29);
			this.lblLoc.Name = "lblLoc";
			this.lblLoc.Size = new System.Drawing.Size(61, 16);
			this.lblLoc.TabIndex = 508;
			this.lblLoc.Text = "Location:";
			this.lblLoc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLoc.Visible = false;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(704, 542);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(118, 20);
			this.checkBox2.TabIndex = 509;
			this.checkBox2.Text = "Day Breakdown";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.Visible = false;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(221, 34);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 512;
			this.label2.Text = "Billed Insurance";
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Enabled = false;
			this.comboBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBox2.Location = new System.Drawing.Point(322, 31);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(248, 27);
			this.comboBox2.TabIndex = 513;
			// 
			// comboBox3
			// 
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Enabled = false;
			this.comboBox3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBox3.Location = new System.Drawing.Point(322, 60);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(248, 27);
			this.comboBox3.TabIndex = 515;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(227, 65);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(91, 16);
			this.label3.TabIndex = 514;
			this.label3.Text = "Has Insurance";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 541);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(444, 16);
			this.label4.TabIndex = 516;
			this.label4.Text = "This information is generated by billed out amounts, not payments received.";
			// 
			// exportExcelBtn
			// 
			this.exportExcelBtn.BackColor = System.Drawing.Color.Navy;
			this.exportExcelBtn.Enabled = false;
			this.exportExcelBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.exportExcelBtn.ForeColor = System.Drawing.Color.White;
			this.exportExcelBtn.Location = new System.Drawing.Point(576, 60);
			this.exportExcelBtn.Name = "exportExcelBtn";
			this.exportExcelBtn.Size = new System.Drawing.Size(122, 27);
			this.exportExcelBtn.TabIndex = 517;
			this.exportExcelBtn.Text = "Export Excel";
			this.exportExcelBtn.UseVisualStyleBackColor = false;
			this.exportExcelBtn.Click += new System.EventHandler(this.exportExcelBtn_Click);
			// 
			// cniListView2
			// 
			this.cniListView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cniListView2.FullRowSelect = true;
			this.cniListView2.GridLines = true;
			this.cniListView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.cniListView2.Location = new System.Drawing.Point(8, 93);
			this.cniListView2.Name = "cniListView2";
			this.cniListView2.Size = new System.Drawing.Size(842, 445);
			this.cniListView2.TabIndex = 511;
			this.cniListView2.UseCompatibleStateImageBehavior = false;
			this.cniListView2.View = System.Windows.Forms.View.Details;
			this.cniListView2.Visible = false;
			// 
			// listView3
			// 
			this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15});
			this.listView3.FullRowSelect = true;
			this.listView3.GridLines = true;
			this.listView3.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView3.Location = new System.Drawing.Point(10, 93);
			this.listView3.Name = "listView3";
			this.listView3.Size = new System.Drawing.Size(840, 445);
			this.listView3.TabIndex = 81;
			this.listView3.UseCompatibleStateImageBehavior = false;
			this.listView3.View = System.Windows.Forms.View.Details;
			this.listView3.Visible = false;
			this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Category";
			this.columnHeader8.Width = 108;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Quantity";
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader9.Width = 88;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Total (Ins+Pat+Disc)";
			this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader11.Width = 163;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Pat Amt";
			this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader12.Width = 95;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Ins";
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader13.Width = 113;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Tot Billed (Pat+Ins)";
			this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader14.Width = 155;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "Discount";
			this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader15.Width = 93;
			// 
			// listView2
			// 
			this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader10});
			this.listView2.FullRowSelect = true;
			this.listView2.GridLines = true;
			this.listView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView2.Location = new System.Drawing.Point(4, 93);
			this.listView2.Name = "listView2";
			this.listView2.Size = new System.Drawing.Size(842, 445);
			this.listView2.TabIndex = 79;
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.View = System.Windows.Forms.View.Details;
			this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Category";
			this.columnHeader1.Width = 175;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Quantity";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader3.Width = 88;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Amount";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader2.Width = 105;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Pat Amt";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader4.Width = 91;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Ins Amt";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 95;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Tot Billed (Pat+Ins)";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader6.Width = 100;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Discount";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader7.Width = 95;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Purchase Price";
			this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader10.Width = 61;
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(3, 93);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(849, 443);
			this.listView1.TabIndex = 64;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.Visible = false;
			this.listView1.VisibleChanged += new System.EventHandler(this.listView1_VisibleChanged);
			// 
			// cniListView1
			// 
			this.cniListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cniListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader23});
			this.cniListView1.FullRowSelect = true;
			this.cniListView1.GridLines = true;
			this.cniListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.cniListView1.Location = new System.Drawing.Point(4, 94);
			this.cniListView1.Name = "cniListView1";
			this.cniListView1.Size = new System.Drawing.Size(842, 444);
			this.cniListView1.TabIndex = 518;
			this.cniListView1.UseCompatibleStateImageBehavior = false;
			this.cniListView1.View = System.Windows.Forms.View.Details;
			this.cniListView1.Visible = false;
			this.cniListView1.DoubleClick += new System.EventHandler(this.cniListView1_DoubleClick);
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "Patient";
			this.columnHeader16.Width = 140;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "Sex";
			// 
			// columnHeader18
			// 
			this.columnHeader18.Text = "Age";
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "Total";
			this.columnHeader19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader19.Width = 106;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "Pat";
			this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader20.Width = 91;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "Ins";
			this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader21.Width = 98;
			// 
			// columnHeader22
			// 
			this.columnHeader22.Text = "Billed";
			this.columnHeader22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader22.Width = 107;
			// 
			// columnHeader23
			// 
			this.columnHeader23.Text = "Discount";
			this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader23.Width = 135;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.BackColor = System.Drawing.Color.Navy;
			this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRefresh.ForeColor = System.Drawing.Color.White;
			this.btnRefresh.Location = new System.Drawing.Point(576, 538);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(70, 24);
			this.btnRefresh.TabIndex = 519;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = false;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// repPage_sr
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(862, 561);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.cniListView1);
			this.Controls.Add(this.exportExcelBtn);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.comboBox3);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cniListView2);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.cmbLocation);
			this.Controls.Add(this.lblLoc);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.printToFileBtn);
			this.Controls.Add(this.backBtn);
			this.Controls.Add(this.label39);
			this.Controls.Add(this.printBtn);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listView3);
			this.Controls.Add(this.listView2);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.label43);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Navy;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "repPage_sr";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sales Report";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void label43_VisibleChanged(object sender, EventArgs e) {
		}
		#endregion
		/// <summary>
		/// The employee combo, and through comboBox1_EnabledChanged the location and insurance
		/// combos, are locked while listView1 is on screen.
		/// </summary>
		private void listView1_VisibleChanged(object sender, EventArgs e) {
			comboBox1.Enabled = !listView1.Visible;
		}

		/// <summary>
		/// Drills into the double-clicked summary row.
		/// </summary>
		private void listView2_DoubleClick(object sender, EventArgs e) {
			this.displayLevel1(this.listView2.SelectedItems[0]);
		}

		/// <summary>
		/// Loads the report data off the UI thread; started from the form's thread, the completed
		/// handler runs back on that thread, where the controls can be touched.
		/// </summary>
		public virtual void run() {
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += new DoWorkEventHandler(this.doWork);
			backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
			backgroundWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Sets visibility on a control and, recursively, on all its child controls.
		/// </summary>
		public static void visible(Control ctrl, bool @bool) {
			ctrl.Visible = @bool;
			for (int i = 0; i < ctrl.Controls.Count; i++) {
				visible(ctrl.Controls[i], @bool);
			}
		}

		/// <summary>
		/// When there are several locations, the location combo is shown, filled and wired to the
		/// summary rebuild.
		/// </summary>
		public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
			if (admin.multiLocation) {
				cmbLocation.Visible = true;
				lblLoc.Visible = true;
				this.admin.setLocs(this.cmbLocation, true, false);
				cmbLocation.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged_1); 
			}
			try {
				label43.Visible = false;
				// The full employee list is offered unless the user has security access level 1
				// without the view-any-employee permission and is a doctor or optician; such a
				// user sees only themselves, and the "All Employees" entry is removed so their own
				// entry is at index 0.
				if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() || !(admin.currentEmp.doctor || admin.currentEmp.optician)) {
					// Employees are added with sorting on, doctors first and then opticians who
					// are not doctors. Sorting is turned off before the groups are added, so the
					// groups follow the sorted employees.
					comboBox1.Sorted = true;

					for (int i = 0; i < this.doctors.Length; i++) {
						if (this.doctors[i].doctor) {
							this.comboBox1.Items.Add(this.doctors[i]);
						}
					}

					for (int i = 0; i < this.doctors.Length; i++) {
						if (doctors[i].optician && !doctors[i].doctor) {
							this.comboBox1.Items.Add(this.doctors[i]);
						}
					}

					comboBox1.Sorted = false;
					this.comboBox1.Items.AddRange(this.empGroups);
				} else {
					this.comboBox1.Items.Add(admin.currentEmp);
					this.comboBox1.Items.RemoveAt(0);
				}

				// The placeholder is inserted after sorting is turned off so it stays first, and
				// the change handlers are attached only after index 0 is selected, so filling the
				// combos does not trigger a rebuild.
				comboBox2.Sorted = true;
				comboBox2.Items.AddRange(ins);
				comboBox2.Sorted = false;
				comboBox2.Items.Insert(0, "All Insurance");
				comboBox2.SelectedIndex = 0;
				comboBox2.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged_1);

				comboBox3.Sorted = true;
				comboBox3.Items.AddRange(ins);
				comboBox3.Sorted = false;
				comboBox3.Items.Insert(0, "");
				comboBox3.SelectedIndex = 0;
				comboBox3.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged_1);
			} catch (Exception) {
			}

			// Enabling print fires printBtn_EnabledChanged, which selects index 0 and builds the
			// first summary; the later selection of index 0 does not change the index, so the
			// summary is not built a second time.
			this.printBtn.Enabled = true;
			this.comboBox1.Enabled = true;
			this.checkBox1.Enabled = true;
			this.comboBox1.SelectedIndex = 0;
			this.comboBox1.Focus();
		}

		/// <summary>
		/// Builds the day breakdown in cniListView2: a demographics block, a customer-mix block and
		/// a patient block, each with one column per day from day onward. Void transactions are
		/// left out here, and amounts are billed sums (patient + insurance), not Total.
		/// </summary>
		private void checkBox2_CheckedChanged(object sender, EventArgs e) {
			this.empids = new List<int>();
			if (comboBox1.SelectedItem is Employee) empids.Add(((Employee)comboBox1.SelectedItem).empid);
			else if (comboBox1.SelectedItem is EmployeeGroup) empids.AddRange(((EmployeeGroup)comboBox1.SelectedItem).ids.ToArray());
			listView3.Visible = this.checkBox1.Checked;
			comboBox1.Enabled = !checkBox1.Checked;

			if (this.checkBox2.Checked) {
				listView2.Visible = false;
				listView1.Visible = false;
				listView3.Visible = false;
				cniListView2.Visible = true;
				alAddWrapCniListView2 = null;
				cniListView2.Items.Clear();
				cniListView2.Columns.Clear();
				cniListView2.BringToFront();
				int num = 1;
				// Days are counted inclusively: a range from day to three days later gives 4
				// columns. The count is capped at 365 below.
				if (eday.HasValue) num = eday.Value.Subtract(day.Value).Days + 1;

				string[] strs = { "Female", "Male", "0-10", "11-20", "21-30", "31-40", "41-50", "50+", "Totals" };
				List<long[]> list2 = new List<long[]>();
				List<long[]> list3 = new List<long[]>();
				cniListView2.Columns.Add("");
				cniListView2.Items.Add(new ListViewItem(new string[] { "Demographics", "Total Billed" }));
				List<Patient> list = new List<Patient>();
				int insuranceID = this.getInsuranceID();
				int hasInsuranceID = this.getHasInsuranceID();
				if (num > 365) num = 365;
				AuditLog_RecordAction.AddWrapper addWrap = null;

				for (int i = 0; i < num; i++) {
					DateTime date = this.day.Value.AddDays((double)i);
					cniListView2.Columns.Add(NORMETOAdmin.displayDate(date));
					// Each day keeps nine sums, 0 Female, 1 Male, 2–7 age bands and 8 total, plus
					// a customer-mix array: 0 patient share, 1 insurance share whose insurance is
					// not in the loaded list, and 2 onward one slot per loaded insurance.
					long[] nums = new long[9];
					long[] nums2 = new long[ins.Length + 2];

					for (int j = 0; j < trans.Length; j++) {
						// Only transactions whose invoice date equals this day are counted for its
						// column.
						if (!this.trans[j].invoicedt.Equals(date)) {
							continue;
						}

						if ((this.locid == 0 || this.trans[j].locid == this.locid) && (this.empids.Count == 0 || empids.Contains(trans[j].in_empid) || empids.Contains(trans[j].optiid)) && !this.trans[j].isVoid() && (insuranceID == 0 || insuranceID == this.trans[j].insid) && (hasInsuranceID == 0 || this.getPatientInsurance(trans[j].acctid, hasInsuranceID, out addWrap))) {
							Patient patientObj = this.getPatientObj(this.trans[j].acctid, out addWrap);
							if (patientObj != null) {
								if (patientObj.patient_sex == 'F') {
									nums[0] += this.trans[j].ins_bal + this.trans[j].pat_bal;
								} else {
									nums[1] += (int)(this.trans[j].ins_bal + this.trans[j].pat_bal);
								}

								// Same age banding as the demographic view: 20 becomes 19 and
								// lands in band 3, and ages over 50 are clamped to band 7.
								int num4 = NORMETOAdmin.getAge(patientObj.birthday);

								if (num4 % 10 == 0) {
									num4 += -1;
								}

								int num5 = 2 + num4 / 10;
								if (num5 > 7) {
									num5 = 7;
								}

								nums[num5] += (int)(this.trans[j].ins_bal + this.trans[j].pat_bal);
							}

							nums2[0] += this.trans[j].pat_bal;
							// An insurance share is added to each loaded insurance with a matching
							// id, and to the "Unknown" slot when none matches.
							if (trans[j].ins_bal != 0) {
								bool flag = false;
								for (int k = 0; k < ins.Length; k++) if (trans[j].insid == ins[k].insid) {
										flag = true;
										nums2[k + 2] += this.trans[j].ins_bal;
									}
								if (!flag) nums2[1] += this.trans[j].ins_bal;
							}

							nums[8] += this.trans[j].pat_bal + this.trans[j].ins_bal;
						}
					}

					list2.Add(nums);
					list3.Add(nums2);
				}

				// The daily sums are turned into one row per category with one column per day; the
				// last row, Totals, is bold.
				for (int i = 0; i < strs.Length; i++) {
					var array2 = new string[list2.Count + 1];
					array2[0] = strs[i];

					for (int j = 0; j < list2.Count; j++) {
						array2[j + 1] = NORMETOAdmin.displayMoney(list2[j][i]);
					}

					var lvi = new ListViewItem(array2);
					if (i == strs.Length - 1) lvi.Font = new Font("Arial", 10f, FontStyle.Bold);
					cniListView2.Items.Add(lvi);
				}

				cniListView2.Items.Add(new ListViewItem());
				cniListView2.Items.Add(new ListViewItem(new string[] { "Customer Mix", "Total Billed" }));

				// Customer-mix rows are "Patient", "Unknown", then one row per loaded insurance in
				// the order of ins.
				for (int j = 0; j < ins.Length + 2; j++) {
					var array3 = new string[list3.Count + 1];
					if (j == 0) array3[0] = "Patient";
					else if (j == 1) array3[0] = "Unknown";
					else array3[0] = this.ins[j - 2].Name;

					for (int k = 0; k < list3.Count; k++) {
						array3[k + 1] = NORMETOAdmin.displayMoney(list3[k][j]);
					}

					var lvi = new ListViewItem(array3);
					cniListView2.Items.Add(lvi);
				}

				var array4 = new string[list3.Count + 1];
				array4[0] = "Totals";

				// A day's customer-mix total is the sum of all its slots, patient share included.
				for (int j = 0; j < list3.Count; j++) {
					long num5 = 0L;
					for (int i = 0; i < list3[j].Length; i++) num5 += list3[j][i];
					array4[j + 1] = NORMETOAdmin.displayMoney(num5);
				}

				var lvi2 = new ListViewItem(array4);
				lvi2.Font = new Font("Arial", 10f, FontStyle.Bold);
				cniListView2.Items.Add(lvi2);

				// Writes one row per entry of list with the patient's account, city, state and zip
				// and that patient's billed sum for each day, then logs those accounts.
				cniListView2.Items.Add(new ListViewItem());
				cniListView2.Items.Add(new ListViewItem(new string[] { "Patient ID - City, State Zip" }));
				List<int> list4 = null;

				for (int i = 0; i < list.Count; i++) {
					var array5 = new string[num + 1];
					array5[0] = list[i].acctid + " - " + list[i].patient_city + ", " + list[i].patient_state + " " + list[i].patient_zip;

					for (int j = 0; j < num; j++) {
						DateTime day2 = this.day.Value.AddDays((double)j);
						long num7 = 0L;

						for (int k = 0; k < trans.Length; k++) {
							if ((locid == 0 || this.trans[i].locid == locid) && (this.empids.Count == 0 || empids.Contains(trans[k].in_empid) || empids.Contains(trans[k].optiid)) && !this.trans[k].isVoid()) {
								if (this.trans[k].acctid == list[i].acctid && this.trans[k].invoicedt.Equals(day2) && (insuranceID == 0 || insuranceID == this.trans[k].insid) && (hasInsuranceID == 0 || this.getPatientInsurance(trans[k].acctid, hasInsuranceID, out addWrap)))
									num7 += this.trans[k].pat_bal + this.trans[k].ins_bal;
							}
						}
						array5[j + 1] = NORMETOAdmin.displayMoney(num7);
					}

					cniListView2.Items.Add(new ListViewItem(array5));
					ValneVo.Add<int>(ref list4, list[i].acctid);
				}

				if (ValneVo.NotNullOrEmpty<int>(list4)) {
					AuditLog_RecordAction audRecord = new AuditLog_RecordAction(0, list4, false, NORMETOAdmin.DataType.PatientName, NORMETOAdmin.DataActionType.Select);
					audRecord.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.PatientName, NORMETOAdmin.DataType.TransactionData });
					audRecord.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.FirstLastNameDOB_PatientModel });
					audRecord.description = "Patient city, state, and zip and Transaction Data combined details";
					this.alAddWrapCniListView2 = new AuditLog_RecordAction.AddWrapper(audRecord);
					AuditLog_RecordAction.convertAndAdd2(alAddWrapCniListView2, NORMETOAdmin.DataActionType.Display, "Displaying", "in list");
				}
			} else {
				cniListView2.Visible = false;
			}
		}

		/// <summary>
		/// Lists the patients' transactions behind the double-clicked demographic bucket using the
		/// same filters, with a bold total row, and sets the back button to return to the buckets.
		/// </summary>
		private void listView3_DoubleClick(object sender, EventArgs e) {
			if (listView3.SelectedIndices.Count == 0) return;
			cniListView1.Items.Clear();
			int num = this.listView3.SelectedIndices[0];
			listView3.Visible = false;
			cniListView1.Visible = true;
			backBtn.Visible = true;
			checkBox1.Visible = true;
			int insuranceID = this.getInsuranceID();
			int hasInsuranceID = this.getHasInsuranceID();
			long[] array = new long[5];
			AuditLog_RecordAction.AddWrapper addWrap = null;
			for (int i = 0; i < this.trans.Length; i++) {
				if ((locid == 0 || trans[i].locid == locid) && (this.empids.Count == 0 || empids.Contains(trans[i].in_empid) || empids.Contains(trans[i].optiid)) && (insuranceID == 0 || insuranceID == this.trans[i].insid) && (hasInsuranceID == 0 || this.getPatientInsurance(trans[i].acctid, hasInsuranceID, out addWrap))) {
					Patient patientObj = this.getPatientObj(this.trans[i].acctid, out addWrap);
					if (patientObj != null) {
						int num2 = NORMETOAdmin.getAge(patientObj.birthday);
						if (num2 % 10 == 0) {
							num2 += -1;
						}

						int num3 = 2 + num2 / 10;
						if (num3 > 7) {
							num3 = 7;
						}

						// A transaction is kept when the bucket is 0 and the patient is 'F', the
						// bucket is 1 and the patient is 'M', or the bucket equals the patient's
						// age band. Bands start at 2 for non-negative ages, so buckets 0 and 1
						// keep only sex matches.
						if ((num != 0 || patientObj.patient_sex != 'F') && (num != 1 || patientObj.patient_sex != 'M') && num != num3) {
							continue;
						}

						// The account id goes in as a ninth value past the eight columns, so it is
						// the value at index Columns.Count that cniListView1_DoubleClick reads.
						cniListView1.Items.Add(new ListViewItem(new string[] { patientObj.getName(ref addWrap), patientObj.patient_sex == 'F' ? "F" : "M", NORMETOAdmin.getAgeStr(patientObj.birthday, false), NORMETOAdmin.displayMoney(this.trans[i].Total), NORMETOAdmin.displayMoney(this.trans[i].pat_bal), NORMETOAdmin.displayMoney(this.trans[i].ins_bal), NORMETOAdmin.displayMoney(this.trans[i].ins_bal + this.trans[i].pat_bal), NORMETOAdmin.displayMoney(this.trans[i].Total - this.trans[i].ins_bal - this.trans[i].pat_bal), this.trans[i].acctid.ToString() }));
						array[0] += this.trans[i].Total;
						array[1] += this.trans[i].pat_bal;
						array[2] += this.trans[i].ins_bal;
						array[3] += this.trans[i].ins_bal + this.trans[i].pat_bal;
						array[4] += this.trans[i].Total - this.trans[i].ins_bal - this.trans[i].pat_bal;
					}
				}
			}

			var lvi = new ListViewItem(new string[] { "Total:", "", "", NORMETOAdmin.displayMoney(array[0]), NORMETOAdmin.displayMoney(array[1]), NORMETOAdmin.displayMoney(array[2]), NORMETOAdmin.displayMoney(array[3]), NORMETOAdmin.displayMoney(array[4]), "-1" });
			lvi.Font = new Font(this.cniListView1.Font, FontStyle.Bold);
			cniListView1.Items.Add(lvi);
			this.backBtn.Click -= new EventHandler(this.button2_Click);
			this.backBtn.Click -= new EventHandler(this.button2_Click_2);
			this.backBtn.Click -= new EventHandler(this.button2_Click_3);
			this.backBtn.Click += new EventHandler(this.button2_Click_3);
		}

		/// <summary>
		/// Opens the patient of the double-clicked row; the total row carries -1, so the
		/// positive-id check makes it do nothing, and any exception is swallowed.
		/// </summary>
		private void cniListView1_DoubleClick(object sender, EventArgs e) {
			try {
				if (this.cniListView1.SelectedIndices.Count > 0) {
					int acctid = int.Parse(this.cniListView1.SelectedItems[0].SubItems[this.cniListView1.Columns.Count].Text);
					if (acctid > 0) admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.PATIENT, acctid));
				}
			} catch (Exception) { }
		}

		/// <summary>
		/// Opens a new report window with the same dates and bill codes, which shows itself and
		/// reloads, then closes this one; the filter selections are not carried over.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e) {
			repPage_sr repPage = new repPage_sr(admin, this.day, this.eday, this.checkedBillCodes);
			Close();
		}
	}
}
