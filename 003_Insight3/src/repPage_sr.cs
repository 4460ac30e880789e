/*
 * Builds an on-screen sales report: a BackgroundWorker loads transactions, bills, employees,
 * employee groups and insurances into fields, then workCompleted fills the filter combo boxes, and
 * the first selection sums the transactions by bill group into listView2. Double-clicking drills
 * down from a summary row to per-bc totals in listView1, then to single transactions, then to the
 * patient record opened through admin.loadMainEH. The Display Demographics checkbox switches to
 * sex and age bands in listView3, whose rows open a per-transaction patient list, and a second
 * checkbox adds a day-by-day breakdown. Each view rescans the whole transaction array with
 * location, employee, insurance and tax filters read from the controls, caches patients by acctid,
 * and most views record audit-log entries for the data they show. The backBtn handler and
 * listView1's double-click handler are swapped at each level so that Back returns one step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Insight3 {
	/// <summary>
	/// All report state lives in fields that doWork fills once and every view re-reads; filter
	/// fields such as locid and empids are recomputed from the controls by the handlers that use
	/// them.
	/// </summary>
	public class repPage_sr : System.Windows.Forms.Form {
		/// <summary>
		/// Sort direction for listView1; columnClick flips it only when the same column is clicked
		/// twice in a row, so clicking a new column keeps the current direction.
		/// </summary>
		public bool ascend;
		/// <summary>
		/// Loaded by doWork; getBill, getBillGroup and getPurchasePrice scan it linearly by billid
		/// and take the first match. It starts as an empty array so lookups made before loading
		/// find nothing instead of failing on null.
		/// </summary>
		public normeto.libs.Billing[] bills;
		private System.Windows.Forms.Button printBtn;
		private System.Windows.Forms.Button backBtn;
		private System.Windows.Forms.Button printToFileBtn;
		/// <summary>
		/// Bill group names from Billing.getBillGroups; cats[k] names the group that getBillGroup
		/// reports as k + 1. A null entry gets no row of its own, and its transactions fall into
		/// the None row (index 0).
		/// </summary>
		public string[] cats;
		private System.Windows.Forms.CheckBox checkBox1;
		/// <summary>
		/// Passed unchanged to admin.getTrans and to the replacement form built by
		/// btnRefresh_Click.
		/// </summary>
		public string[] checkedBillCodes;
		private System.Windows.Forms.ComboBox cmbLocation;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Start date of the report; checkBox2_CheckedChanged reads day.Value to build its day
		/// columns.
		/// </summary>
		private DateTime? day;
		public normeto.libs.Employee[] doctors;
		public normeto.libs.NORMETOGroupItem[] empGroups;
		/// <summary>
		/// End date; null means a single-day report, so doWork asks getTrans for day alone and the
		/// day breakdown has one column.
		/// </summary>
		public DateTime? eday;
		/// <summary>
		/// Employee ids from the comboBox1 selection: one id for an Employee, the group's ids for a
		/// NORMETOGroupItem, none for the "All Employees" text entry. An empty list turns the
		/// employee filter off; otherwise a transaction passes when its in_empid or its optiid is
		/// in the list.
		/// </summary>
		public List<int> empids;
		/// <summary>
		/// Loaded from admin.getAllFrames on the first frame purchase-price lookup and kept for the
		/// life of the form.
		/// </summary>
		public ImportZenvedexUPCCD.Frame[] framesInventory;
		public normeto.libs.Insurance[] ins;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Label label43;
		/// <summary>
		/// Static, so it is shared by all open repPage_sr windows; displayLevel1 stores the last
		/// summary row index here so Back from the transaction list (displayLevel1(-2)) can rebuild
		/// the same bc list.
		/// </summary>
		public static int last_billid;
		private System.Windows.Forms.Label lblLoc;
		/// <summary>
		/// Reused for two levels, per-bc totals and single transactions; each switch clears and
		/// re-adds its columns and swaps its DoubleClick handler between displayLevel2 and
		/// displayLevel3.
		/// </summary>
		private normeto.libs.NORMETOListView listView1;
		/// <summary>
		/// Audit wrapper describing what listView1 currently shows; it is reset to null whenever
		/// the list is rebuilt and handed to the print and export calls.
		/// </summary>
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView1;
		/// <summary>
		/// Category summary; the only list view the designer leaves visible, so it shows whenever
		/// the views stacked above it are hidden.
		/// </summary>
		private normeto.libs.NORMETOListView listView2;
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView2;
		private normeto.libs.NORMETOListView listView3;
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView3;
		/// <summary>
		/// Location filter, 0 meaning any location. comboBox1_SelectedIndexChanged_1 sets it from
		/// getLocationID, which returns 1 rather than 0 when there is a single location or no
		/// selection.
		/// </summary>
		public int locid;
		private normeto.libs.NORMETOAdmin admin;
		/// <summary>
		/// Loaded like framesInventory, on the first misc purchase-price lookup.
		/// </summary>
		public normeto.libs.InventoryClass[] miscInventory;
		public System.Collections.ArrayList pats;
		/// <summary>
		/// Index of the last column clicked in listView1; -1 at start, so the first click never
		/// flips ascend.
		/// </summary>
		public int pop_up;
		private System.Windows.Forms.CheckBox checkBox2;
		/// <summary>
		/// Day-by-day breakdown built by checkBox2_CheckedChanged; its columns are rebuilt each
		/// time, one per day.
		/// </summary>
		private normeto.libs.NORMETOListView cniListView2;
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapCniListView2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.Button exportExcelBtn;
		/// <summary>
		/// Per-transaction patient list for one demographics row; each row carries acctid in a
		/// subitem past the last column, read by cniListView1_DoubleClick.
		/// </summary>
		private normeto.libs.NORMETOListView cniListView1;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.ColumnHeader columnHeader20;
		private System.Windows.Forms.ColumnHeader columnHeader21;
		private System.Windows.Forms.ColumnHeader columnHeader22;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapTrans;
        private Button btnRefresh;
        private CheckBox chkRemoveTax;

		/// <summary>
		/// Cache of patients by acctid, created on first use. A null result from admin.getPatient
		/// is cached too, so a missing patient is looked up only once.
		/// </summary>
		private Dictionary<int, normeto.libs.Patient> patDic = null;
		/// <summary>
		/// Guards patDic; getPatientObj holds it across the whole check-then-add so that two
		/// callers cannot both add the same acctid.
		/// </summary>
		private readonly object patDic_lockObj = new object();

		/// <summary>
		/// Loaded by doWork; nothing is pre-filtered, each view scans the whole array and applies
		/// its own filters.
		/// </summary>
		public normeto.libs.Trans[] trans;

		/// <summary>
		/// Single-day constructor: eday stays null. Empty arrays are assigned first so any method
		/// that reads them before doWork finishes loops zero times instead of failing on null. Show
		/// comes before run so the window, with its "Gathering Information from Database" label, is
		/// on screen while the worker loads.
		/// </summary>
		public repPage_sr(normeto.libs.NORMETOAdmin _admin, DateTime? day, string[] checkedBillCodes) {
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			this.admin = _admin;
			this.components = null;
			this.trans = new normeto.libs.Trans[0];
			this.bills = new normeto.libs.Billing[0];
			this.doctors = new normeto.libs.Employee[0];
			this.ins = new normeto.libs.Insurance[0];
			this.pop_up = -1;
			this.ascend = true;
			this.pats = new System.Collections.ArrayList();
			this.day = day;
			this.checkedBillCodes = checkedBillCodes;
			this.InitializeComponent();
			normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
			this.label39.Text = $"Date: {normeto.libs.NORMETOAdmin.displayDate(day)}";
			// Only listView1 sorts on header clicks; the designer gives the other lists
			// non-clickable headers.
			this.listView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
			// cats must exist before the first summary is built, since that summary sizes its
			// arrays from cats.Length.
			string[] array = admin.readBillGroupDefaults();
			this.cats = normeto.libs.Billing.getBillGroups(array);
			Show();
			this.run();
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>
		/// Date-range constructor, also used by btnRefresh_Click to reopen the report; it does the
		/// same setup as the single-day one, with eday stored and both dates shown in label39.
		/// </summary>
		public repPage_sr(normeto.libs.NORMETOAdmin _admin, DateTime? day, DateTime? eday, string[] checkedBillCodes) {
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			this.components = null;
			this.trans = new normeto.libs.Trans[0];
			this.bills = new normeto.libs.Billing[0];
			this.doctors = new normeto.libs.Employee[0];
			this.ins = new normeto.libs.Insurance[0];
			this.admin = _admin;
			this.pop_up = -1;
			this.ascend = true;
			this.pats = new System.Collections.ArrayList();
			try {
				this.day = day;
				this.eday = eday;
				this.checkedBillCodes = checkedBillCodes;
				this.InitializeComponent();
				normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
				this.label39.Text = $"Dates: {normeto.libs.NORMETOAdmin.displayDate(day)} - {normeto.libs.NORMETOAdmin.displayDate(eday)}";
				this.listView1.ColumnClick += new ColumnClickEventHandler(this.columnClick);
				string[] array = admin.readBillGroupDefaults();
				this.cats = normeto.libs.Billing.getBillGroups(array);
				Show();
				this.run();
			}
			catch (Exception ex) {
			}
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		protected override void Dispose(bool disposing) {
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>
		/// Adds a column to listView1 only; alignL false right-aligns it, which is used for the
		/// numeric columns.
		/// </summary>
		private void addColumnHeader(string text, int size, bool alignL) {
			HorizontalAlignment textAlign = HorizontalAlignment.Left;
			if (!alignL) {
				textAlign = HorizontalAlignment.Right;
			}
			this.listView1.Columns.Add(text, size, textAlign);
		}

		/// <summary>
		/// Merges one transaction into the per-bc rows of displayLevel1. A row is a 10-cell string
		/// array: bc, getValue("b"), getValue("a"), quantity, amount, patient, insurance, patient
		/// plus insurance, discount (amount minus both) and purchase price. Money is kept as
		/// display text and parsed back with getMoneyValue on every merge. The search is linear, so
		/// n transactions over r distinct codes cost about n times r comparisons.
		/// </summary>
		private void addVals(List<string[]> al, normeto.libs.Trans t) {
			for (int i = 0; i < al.Count; i++) {
				string[] array = al[i];
				// Rows match on exact, case-sensitive string equality of bc.
				if (string.Equals(array[0], t.bc)) {
					// Returns subtract their quantity from the row instead of adding it.
					if (t.isReturn()) {
						array[3] = (Convert.ToInt32(array[3]) - t.getQuant()).ToString();
					}
					else {
						array[3] = (Convert.ToInt32(array[3]) + t.getQuant()).ToString();
					}
					// The amount is getLValue("g"), falling back to pat_bal + ins_bal when that is
					// 0. Example: g 0, pat_bal 30, ins_bal 50 gives 80, so the discount cell gains
					// 80 - 50 - 30 = 0; with g 100 it gains 20.
					long num = t.getLValue("g");
					if (num == 0L) {
						num = t.pat_bal + t.ins_bal;
					}
					array[4] = normeto.libs.NORMETOAdmin.displayMoney(normeto.libs.NORMETOAdmin.getMoneyValue(array[4]) + num, false);
					array[5] = normeto.libs.NORMETOAdmin.displayMoney(normeto.libs.NORMETOAdmin.getMoneyValue(array[5]) + t.pat_bal, false);
					array[6] = normeto.libs.NORMETOAdmin.displayMoney(normeto.libs.NORMETOAdmin.getMoneyValue(array[6]) + t.ins_bal, false);
					array[7] = normeto.libs.NORMETOAdmin.displayMoney(normeto.libs.NORMETOAdmin.getMoneyValue(array[7]) + t.ins_bal + t.pat_bal, false);
					array[8] = normeto.libs.NORMETOAdmin.displayMoney(normeto.libs.NORMETOAdmin.getMoneyValue(array[8]) + (num - t.ins_bal) - t.pat_bal, false);
					array[9] = normeto.libs.NORMETOAdmin.displayMoney(normeto.libs.NORMETOAdmin.getMoneyValue(array[9]) + this.getPurchasePrice(t), false);
					return;
				}
			}
			// No row exists for this bc yet, so a new one starts from this transaction's values,
			// using the same amount rule.
			long num2 = t.pat_bal + t.ins_bal;
			num2 = t.getLValue("g");
			if (num2 == 0L) {
				num2 = t.pat_bal + t.ins_bal;
			}
			int num3 = 10;
			string[] array2 = new string[num3];
			array2[0] = t.bc;
			array2[1] = t.getValue("b");
			array2[2] = t.getValue("a");
			array2[3] = t.getQuant().ToString();
			array2[4] = normeto.libs.NORMETOAdmin.displayMoney(num2, false);
			array2[5] = normeto.libs.NORMETOAdmin.displayMoney(t.pat_bal, false);
			array2[6] = normeto.libs.NORMETOAdmin.displayMoney(t.ins_bal, false);
			array2[7] = normeto.libs.NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal, false);
			array2[8] = normeto.libs.NORMETOAdmin.displayMoney(num2 - t.pat_bal - t.ins_bal, false);
			array2[9] = normeto.libs.NORMETOAdmin.displayMoney(this.getPurchasePrice(t), false);
			al.Add(array2);
		}

		/// <summary>
		/// When the bc or transaction list is shown, prints listView1 with the title, date,
		/// employee and location controls at 0.9 scale; otherwise prints the whole form with label4
		/// hidden. Only the listView1 path passes an audit wrapper. Nothing is sent when
		/// admin.getPrinterSettings returns null, and getPrintPreview chooses between preview and
		/// direct printing.
		/// </summary>
		private void printBtn_Click(object sender, EventArgs e) {
			try {
				this.AutoScrollPosition = new Point(0, 0);
				Callaren.CNIPrinter cniprinter;
				var pd = new System.Drawing.Printing.PrintDocument();
				pd.DocumentName = "Sales Report";
				List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
				if (this.listView1.Visible) {
					cniprinter = new Callaren.CNIPrinter((Form)null, 0.9f);
					cniprinter.ct.Add(this.listView1);
					cniprinter.ct.Add(this.label1);
					cniprinter.ct.Add(this.label39);
					cniprinter.ct.Add(this.comboBox1);
					if (this.cmbLocation.Visible) {
						cniprinter.ct.Add(this.cmbLocation);
						cniprinter.ct.Add(this.lblLoc);
					}
					normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, this.alAddWrapListView1);
				}
				else {
					this.label4.Visible = false;
					cniprinter = new Callaren.CNIPrinter(this, 0.9f);
				}

				pd.PrintPage += cniprinter.print_PrintPage;
				PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
				printPreviewDialog.Document = pd;
				printPreviewDialog.FormBorderStyle = FormBorderStyle.Fixed3D;
				printPreviewDialog.SetBounds(20, 20, this.Width, this.Height);

				System.Drawing.Printing.PrinterSettings printerSettings = this.admin.getPrinterSettings();
				if (printerSettings != null) {
					normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapList, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");

					pd.PrinterSettings = printerSettings;
					pd.DefaultPageSettings = printerSettings.DefaultPageSettings;
					if (this.admin.getPrintPreview()) {
						printPreviewDialog.ShowDialog();
					}
					else {
						pd.Print();
					}
				}

				// label4 is restored on both paths, including when no printer settings were found.
				this.label4.Visible = true;
			}
			catch (System.Drawing.Printing.InvalidPrinterException) {
				normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox();
			}
			catch (Exception ex) {
			}
		}

		/// <summary>
		/// printBtn is first enabled by workCompleted after loading. Selecting item 0 at that
		/// point, while comboBox1 still has no selection, raises SelectedIndexChanged and builds
		/// the first summary; the two export buttons follow printBtn's Enabled state.
		/// </summary>
		private void printBtn_EnabledChanged(object sender, EventArgs e) {
            if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
            this.printToFileBtn.Enabled = this.printBtn.Enabled;
			this.exportExcelBtn.Enabled = this.printBtn.Enabled;
			Refresh();
		}

		/// <summary>
		/// Back from the bc list: hiding listView1 uncovers listView2, and listView1_VisibleChanged
		/// re-enables the filters. label43 is cleared because it held the category name.
		/// </summary>
		private void button2_Click(object sender, EventArgs e) {
			this.listView1.Visible = false;
			this.backBtn.Visible = false;
			this.label43.Text = "";
		}

		/// <summary>
		/// Back from the transaction list: -2 tells displayLevel1 to reuse last_billid.
		/// </summary>
		private void button2_Click_2(object sender, EventArgs e) {
			this.displayLevel1(-2);
		}

		/// <summary>
		/// Back from the patient list to the demographics summary.
		/// </summary>
		private void button2_Click_3(object sender, EventArgs e) {
			this.cniListView1.Visible = false;
			this.listView3.Visible = true;
			this.backBtn.Visible = false;
		}

		/// <summary>
		/// checkBox1 is hidden while a drill-down is open, except that listView3_DoubleClick shows
		/// it again right after showing backBtn.
		/// </summary>
		private void backBtn_VisibleChanged(object sender, EventArgs e) {
			this.checkBox1.Visible = !this.backBtn.Visible;
		}

		/// <summary>
		/// Writes whichever list is visible, tested in a fixed order. listView1 comes first
		/// because, when shown, it covers listView2, which stays visible beneath it. cniListView1
		/// goes through a different helper with no audit wrapper.
		/// </summary>
		private void printToFileBtn_Click(object sender, EventArgs e) {
			if (listView1.Visible) {
				normeto.libs.Utilities2.printToFile(listView1, "sales", null, alAddWrapListView1);
			}
			else if (listView2.Visible) {
				normeto.libs.Utilities2.printToFile(listView2, "salesSummary", null, alAddWrapListView2);
			}
			else if (cniListView2.Visible) {
				normeto.libs.Utilities2.printToFile(cniListView2, "salesBreakDown", null, alAddWrapCniListView2);
			}
			else if (listView3.Visible) {
				normeto.libs.Utilities2.printToFile(listView3, "salesDemographics", null, alAddWrapListView3);
			}
			else if (cniListView1.Visible) {
				normeto.opti.utilities.Utilities.printToFile(cniListView1, "salesDemoDetails");
			}
		}

		/// <summary>
		/// Uses the same order as printToFileBtn_Click but leaves out cniListView1, so Excel export
		/// does nothing while the patient list is shown.
		/// </summary>
		private bool getVisibleListView(out normeto.libs.NORMETOListView listView) {
			listView = null;
			if (this.listView1.Visible) {
				listView = this.listView1;
				return true;
			}
			else if (this.listView2.Visible) {
				listView = this.listView2;
				return true;
			}
			else if (this.cniListView2.Visible) {
				listView = this.cniListView2;
				return true;
			}
			else if (this.listView3.Visible) {
				listView = this.listView3;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Exports the visible list and records a Copy audit entry, using that list's wrapper, only
		/// when the export reports data.
		/// </summary>
		private void exportExcelBtn_Click(object sender, EventArgs e) {
			normeto.libs.NORMETOListView listView = null;
			if (!getVisibleListView(out listView)) return;
			bool hasData = false;
			listView.exportToExcel("SalesReport", "Sales Report", out hasData);
			normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapList = null;
			if (hasData && listView != null) {
				if (listView == this.listView1) alAddWrapList = this.alAddWrapListView1;
				else if (listView == this.listView2) alAddWrapList = this.alAddWrapListView2;
				else if (listView == this.listView3) alAddWrapList = this.alAddWrapListView3;
				else if (listView == this.cniListView2) alAddWrapList = this.alAddWrapCniListView2;

				normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapList, normeto.libs.NORMETOAdmin.DataActionType.Copy, "Copying", "to excel file");
			}
		}

		/// <summary>
		/// Toggles the demographics view. When it is checked, the employee, insurance and
		/// remove-taxes controls are locked, and transactions are summed into eight rows: Female,
		/// Male and six age bands. Each row holds Total, pat_bal, ins_bal, their sum, Total minus
		/// that sum, and the count of distinct patients. A matching transaction goes to a sex row
		/// and, when its age index is not negative, to an age row, so adding all eight rows double
		/// counts.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e) {
			this.listView3.Visible = this.checkBox1.Checked;
			this.comboBox1.Enabled = !this.checkBox1.Checked;
			this.comboBox2.Enabled = !this.checkBox1.Checked;
			this.comboBox3.Enabled = !this.checkBox1.Checked;
			// Day Breakdown is offered only in demographics mode, and every toggle of this box
			// unchecks it.
			this.checkBox2.Visible = this.checkBox1.Checked;
			this.checkBox2.Checked = false;
            this.chkRemoveTax.Enabled = !this.checkBox1.Checked;

			if (this.listView3.Visible) {

                // empids is rebuilt here, but locid keeps the value set by the last summary.
                empids = new List<int>();
                if (this.comboBox1.SelectedItem is normeto.libs.Employee)
                    empids.Add(((normeto.libs.Employee)this.comboBox1.SelectedItem).empid);
                else if (this.comboBox1.SelectedItem is normeto.libs.NORMETOGroupItem)
                    empids.AddRange(((normeto.libs.NORMETOGroupItem)this.comboBox1.SelectedItem).ids);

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

				// Distinct acctids per row; their counts fill the Quantity column.
				List<int>[] array4 = new List<int>[8];
				bool removeTax = this.chkRemoveTax.Checked;

				for (int i = 0; i < 8; i++) array4[i] = new List<int>();
				for (int i = 0; i < this.trans.Length; i++) {
					if (removeTax && (this.trans[i].isTax() || this.trans[i].isTax2()))
						continue;
					normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
					// Filters, in order: location (0 = any), employee (empty = any; matches
					// in_empid or optiid), billed insurance insid (0 = any) and has-insurance (0 =
					// any, otherwise the patient must carry that plan). The has-insurance check
					// loads the patient through the cache.
					if (this.locid == 0 || this.trans[i].locid == this.locid) if (this.empids.Count == 0 || this.empids.Contains(this.trans[i].in_empid) || this.empids.Contains(this.trans[i].optiid)) if (insuranceID == 0 || insuranceID == this.trans[i].insid) if (hasInsuranceID == 0 || this.getPatientInsurance(this.trans[i].acctid, hasInsuranceID, out alAddWrap)) {
								alAddWrap = null;
								normeto.libs.Patient patientObj = this.getPatientObj(this.trans[i].acctid, out alAddWrap);
								if (patientObj != null) {
									// Any patient_sex other than 'F' goes to the Male row.
									if (patientObj.patient_sex == 'F') {
										if (!array4[0].Contains(patientObj.acctid)) array4[0].Add(patientObj.acctid);
                                        array3[0][0] += this.trans[i].Total;
                                        array3[0][1] += this.trans[i].pat_bal;
										array3[0][2] += this.trans[i].ins_bal;
										array3[0][3] += this.trans[i].ins_bal + this.trans[i].pat_bal;
										array3[0][4] += (this.trans[i].Total - (this.trans[i].ins_bal + this.trans[i].pat_bal));
									}
									else {
										if (!array4[1].Contains(patientObj.acctid)) array4[1].Add(patientObj.acctid);
                                        array3[1][0] += this.trans[i].Total;
                                        array3[1][1] += this.trans[i].pat_bal;
										array3[1][2] += this.trans[i].ins_bal;
										array3[1][3] += this.trans[i].ins_bal + this.trans[i].pat_bal;
										array3[1][4] += (this.trans[i].Total - (this.trans[i].ins_bal + this.trans[i].pat_bal));
									}
									// Age bands: an exact multiple of ten moves down one year,
									// then index = 2 + age / 10, capped at 7. So 10 → 2 ("0-10"),
									// 11 → 3, 20 → 3 ("11-20"), 50 → 6 ("41-50"), 51 → 7 ("50+"),
									// and 0 → -1 → 2, because integer division truncates toward
									// zero.
									int age = normeto.libs.NORMETOAdmin.getAge(patientObj.birthday);
									if (age % 10 == 0) {
										age += -1;
									}
									int num2 = 2 + age / 10;
									if (num2 > 7) {
										num2 = 7;
									}
									// Only non-negative indices are stored, and only these
									// patients go into the audit list.
									if (num2 > -1) {
										if (!array4[num2].Contains(patientObj.acctid)) array4[num2].Add(patientObj.acctid);
                                        array3[num2][0] += this.trans[i].Total;
                                        array3[num2][1] += this.trans[i].pat_bal;
										array3[num2][2] += this.trans[i].ins_bal;
										array3[num2][3] += this.trans[i].ins_bal + this.trans[i].pat_bal;
										array3[num2][4] += (this.trans[i].Total - (this.trans[i].ins_bal + this.trans[i].pat_bal));
										normeto.opti.utilities.ValneVo.Add(ref list, patientObj.acctid);
									}
								}
							}
				}

				// The wrapper is cleared before the rebuild so an old wrapper is never paired with
				// new rows.
				this.alAddWrapListView3 = null;
				this.listView3.Items.Clear();
				for (int j = 0; j < array3.Length; j++) {
					num = 8;
					string[] array5 = new string[num];
					array5[0] = array2[j];
					array5[1] = array4[j].Count.ToString();
					array5[2] = normeto.libs.NORMETOAdmin.displayMoney(array3[j][0], false);
					array5[3] = normeto.libs.NORMETOAdmin.displayMoney(array3[j][1], false);
					array5[4] = normeto.libs.NORMETOAdmin.displayMoney(array3[j][2], false);
					array5[5] = normeto.libs.NORMETOAdmin.displayMoney(array3[j][3], false);
					array5[6] = normeto.libs.NORMETOAdmin.displayMoney(array3[j][4], false);
					// Row index j sits past the seven designer columns as a subitem with no
					// visible column.
					array5[7] = j.ToString();
					this.listView3.Items.Add(new ListViewItem(array5));
				}

				// A View audit entry is recorded only when logging is enabled and at least one
				// patient was counted.
				if (normeto.libs.AuditLog_Status.auditLogIsEnabled() && normeto.opti.utilities.ValneVo.NotNullOrEmpty(list)) {
					normeto.libs.AuditLog_RecordAction auditLog_RecordAction = new normeto.libs.AuditLog_RecordAction(0, list, false, normeto.libs.NORMETOAdmin.DataType.TransactionData, normeto.libs.NORMETOAdmin.DataActionType.None) { description = "Transaction Data combined details" };
					this.alAddWrapListView3 = new normeto.libs.AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
					normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");
				}
			}
			else {
				// Unchecked: go back to the category summary; listView3 was already hidden above.
				this.backBtn.Visible = false;
				this.listView2.Visible = true;
				this.cniListView1.Visible = false;
			}
		}

		/// <summary>
		/// Setting ListViewItemSorter makes listView1 sort immediately by the clicked column.
		/// </summary>
		private void columnClick(object sender, ColumnClickEventArgs e) {
			if (this.pop_up == e.Column) {
				this.ascend = !this.ascend;
			}
			this.pop_up = e.Column;
			this.listView1.ListViewItemSorter = new normeto.opti.utilities.ListViewItemComparer(e.Column, this.ascend);
		}

		/// <summary>
		/// Keeps the location and insurance combos enabled in step with comboBox1, which
		/// listView1_VisibleChanged and the checkboxes toggle.
		/// </summary>
		private void comboBox1_EnabledChanged(object sender, EventArgs e) {
			this.cmbLocation.Enabled = this.comboBox1.Enabled;
			this.comboBox3.Enabled = comboBox1.Enabled;
			this.comboBox2.Enabled = comboBox1.Enabled;
		}

		/// <summary>
		/// Builds the category summary in listView2. It is the shared handler for comboBox1,
		/// cmbLocation, comboBox2, comboBox3 and chkRemoveTax, so changing any filter rebuilds it.
		/// Rows are indexed by getBillGroup: 0 is None, 1 to cats.Length are the named groups, and
		/// cats.Length + 1 is Sales Tax. Each row sums Total, pat_bal, ins_bal, their sum, Total
		/// minus that sum and purchase price, with a separate quantity count in which returns
		/// subtract.
		/// </summary>
		private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e) {
			this.empids = new List<int>();
			this.locid = this.getLocationID();
			if (this.comboBox1.SelectedItem is normeto.libs.Employee)
				this.empids.Add(((normeto.libs.Employee)this.comboBox1.SelectedItem).empid);
			else if (this.comboBox1.SelectedItem is normeto.libs.NORMETOGroupItem)
				this.empids.AddRange(((normeto.libs.NORMETOGroupItem)this.comboBox1.SelectedItem).ids);

			int i = this.cats.Length + 2;
			long[][] array = new long[i][];
			for (int j = 0; j < array.Length; j++) {
				i = 6;
				array[j] = new long[i];
			}

			i = this.cats.Length + 2;
			int[] array2 = new int[i];

			int insuranceID = this.getInsuranceID();
			int hasInsuranceID = this.getHasInsuranceID();
            bool removeTax = this.chkRemoveTax.Checked;

			List<int> list = null;
			for (int k = 0; k < this.trans.Length; k++) {
				normeto.libs.Trans trans = this.trans[k];

				if (removeTax && (trans.isTax() || trans.isTax2())) continue;

				normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;

				if (this.locid == 0 || trans.locid == this.locid) if (this.empids.Count == 0 || this.empids.Contains(trans.in_empid) || this.empids.Contains(trans.optiid)) if (insuranceID == 0 || insuranceID == trans.insid) if (hasInsuranceID == 0 || this.getPatientInsurance(trans.acctid, hasInsuranceID, out alAddWrap)) {
								// Row choice, with cats.Length 3: TAX or TAX2 gives -1 → row 4
								// (Sales Tax); a bc missing from bills gives 0 → None; a bill in
								// group 1 gives 2 → row 2 (cats[1]); group 5 gives 6 > 3 → None; a
								// group whose name in cats is null also goes to None.
								int num = this.getBillGroup(trans.bc);
								if (num == -1) {
									num = this.cats.Length + 1;
								}
								else if (num != 0 && (num > this.cats.Length || this.cats[num - 1] == null)) {
									num = 0;
								}
								long total = trans.Total;
								array[num][0] += total;
								array[num][1] += trans.pat_bal;
								array[num][2] += trans.ins_bal;
								array[num][3] += trans.pat_bal + trans.ins_bal;
								array[num][4] += total - trans.pat_bal - trans.ins_bal;
								array[num][5] += this.getPurchasePrice(trans);
								if (trans.isReturn()) {
									array2[num] -= trans.getQuant();
								}
								else {
									array2[num] += trans.getQuant();
								}
								// Only positive acctids go into the audit list.
								if (trans.acctid > 0) normeto.opti.utilities.ValneVo.Add(ref list, trans.acctid);
							}
			}

			i = 6;
			long[] array3 = new long[i];
			long num2 = 0L;

			this.alAddWrapListView2 = null;
			this.listView2.Items.Clear();

			if (normeto.libs.AuditLog_Status.auditLogIsEnabled() && normeto.opti.utilities.ValneVo.NotNullOrEmpty(list)) {
				normeto.libs.AuditLog_RecordAction auditLog_RecordAction = new normeto.libs.AuditLog_RecordAction(0, list, false, normeto.libs.NORMETOAdmin.DataType.TransactionData, normeto.libs.NORMETOAdmin.DataActionType.None) { description = "Transaction Data combined details" };
				this.alAddWrapListView2 = new normeto.libs.AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
				normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");
			}

			// The None and Sales Tax rows appear only when their Total is nonzero; named groups
			// always appear unless their name is null.
			if (array[0][0] != 0L) {
				i = 9;
				string[] array5 = new string[i];
				array5[0] = "None";
				array5[1] = array2[0].ToString();
				array5[2] = normeto.libs.NORMETOAdmin.displayMoney(array[0][0], false);
				array5[3] = normeto.libs.NORMETOAdmin.displayMoney(array[0][1], false);
				array5[4] = normeto.libs.NORMETOAdmin.displayMoney(array[0][2], false);
				array5[5] = normeto.libs.NORMETOAdmin.displayMoney(array[0][3], false);
				array5[6] = normeto.libs.NORMETOAdmin.displayMoney(array[0][4], false);
				array5[7] = normeto.libs.NORMETOAdmin.displayMoney(array[0][5], false);
				// The ninth cell, past the eight columns, holds the row index that
				// displayLevel1(ListViewItem) reads back to pick the matching transactions.
				array5[8] = "0";
				this.listView2.Items.Add(new ListViewItem(array5));
				for (int l = 0; l < 6; l++) {
					array3[l] = array[0][l];
				}
			}
			num2 += array2[0];
			for (int m = 1; m < this.cats.Length + 1; m++) {
				if (this.cats[m - 1] != null) {
					i = 9;
					string[] array6 = new string[i];
					array6[0] = this.cats[m - 1];
					array6[1] = array2[m].ToString();
					array6[2] = normeto.libs.NORMETOAdmin.displayMoney(array[m][0], false);
					array6[3] = normeto.libs.NORMETOAdmin.displayMoney(array[m][1], false);
					array6[4] = normeto.libs.NORMETOAdmin.displayMoney(array[m][2], false);
					array6[5] = normeto.libs.NORMETOAdmin.displayMoney(array[m][3], false);
					array6[6] = normeto.libs.NORMETOAdmin.displayMoney(array[m][4], false);
					array6[7] = normeto.libs.NORMETOAdmin.displayMoney(array[m][5], false);
					array6[8] = m.ToString();
					this.listView2.Items.Add(new ListViewItem(array6));
				}
				for (int n = 0; n < 6; n++) {
					array3[n] += array[m][n];
				}
				num2 += array2[m];
			}
			if (array[this.cats.Length + 1][0] != 0L) {
				i = 9;
				string[] array7 = new string[i];
				array7[0] = "Sales Tax";
				array7[1] = array2[this.cats.Length + 1].ToString();
				array7[2] = normeto.libs.NORMETOAdmin.displayMoney(array[this.cats.Length + 1][0], false);
				array7[3] = normeto.libs.NORMETOAdmin.displayMoney(array[this.cats.Length + 1][1], false);
				array7[4] = normeto.libs.NORMETOAdmin.displayMoney(array[this.cats.Length + 1][2], false);
				array7[5] = normeto.libs.NORMETOAdmin.displayMoney(array[this.cats.Length + 1][3], false);
				array7[6] = normeto.libs.NORMETOAdmin.displayMoney(array[this.cats.Length + 1][4], false);
				array7[7] = normeto.libs.NORMETOAdmin.displayMoney(array[this.cats.Length + 1][5], false);
				array7[8] = (this.cats.Length + 1).ToString();
				this.listView2.Items.Add(new ListViewItem(array7));
				for (int num3 = 0; num3 < 6; num3++) {
					array3[num3] += array[this.cats.Length + 1][num3];
				}
				num2 += (long)array2[this.cats.Length + 1];
			}
			normeto.opti.utilities.Utilities.generateTotals(this.listView2, null);
		}

		/// <summary>
		/// True only when the patient exists and getInsuranceIndex(hinsid) returns a non-empty
		/// array; the patient comes from the cache.
		/// </summary>
		private bool getPatientInsurance(int acctid, int hinsid, out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap) {
			normeto.libs.Patient patientObj = this.getPatientObj(acctid, out alAddWrap);
			if (patientObj == null) return false;
			return patientObj.getInsuranceIndex(hinsid).Length != 0;
		}

		/// <summary>
		/// Returns the cached patient or loads it once from admin.getPatient. alAddWrap is set only
		/// on a cache miss, so callers get null for patients already looked up.
		/// </summary>
		private normeto.libs.Patient getPatientObj(int acctid, out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = null;
			normeto.libs.Patient patient = null;
			lock (patDic_lockObj) {
				if (patDic == null) patDic = new Dictionary<int, normeto.libs.Patient>();
				if (patDic.ContainsKey(acctid)) patient = patDic[acctid];
				else {
					patient = this.admin.getPatient(acctid, out alAddWrap);
					patDic.Add(acctid, patient);
				}
			}
			return patient;
		}

		/// <summary>
		/// 0 when the "All Insurance" text entry at index 0 is selected, which turns the filter
		/// off.
		/// </summary>
		private int getInsuranceID() {
			if (this.comboBox2.SelectedItem is normeto.libs.Insurance) return ((normeto.libs.Insurance)this.comboBox2.SelectedItem).insid;
			return 0;
		}

		/// <summary>
		/// 0 when the blank first entry is selected, which turns the filter off.
		/// </summary>
		private int getHasInsuranceID() {
			if (this.comboBox3.SelectedItem is normeto.libs.Insurance) return ((normeto.libs.Insurance)this.comboBox3.SelectedItem).insid;
			return 0;
		}

		/// <summary>
		/// Rows with fewer than nine subitems carry no row index and are ignored. label43 is reused
		/// to show the chosen category name.
		/// </summary>
		private void displayLevel1(ListViewItem lvi) {
			if (lvi.SubItems.Count < 9) return;
			int num = Convert.ToInt32(lvi.SubItems[8].Text);
			this.label43.Text = lvi.SubItems[0].Text;
			this.label43.Visible = true;
			this.displayLevel1(num);
		}

		/// <summary>
		/// Fills listView1 with one row per bc for a summary row index, merging transactions
		/// through addVals. -2 means reuse last_billid; any other value is saved there first.
		/// </summary>
		private void displayLevel1(int billg) {
			if (billg == -2) {
				billg = repPage_sr.last_billid;
			}
			else {
				repPage_sr.last_billid = billg;
			}
			this.alAddWrapListView1 = null;
			this.listView1.Items.Clear();
			this.listView1.Visible = true;
			this.listView1.BringToFront();
			List<string[]> list = new List<string[]>();
			int insuranceID = this.getInsuranceID();
			int hasInsuranceID = this.getHasInsuranceID();
			List<int> list2 = null;
            bool removeTax = this.chkRemoveTax.Checked;

			for (int i = 0; i < this.trans.Length; i++) {
				normeto.libs.Trans t = this.trans[i];
				if (removeTax && (t.isTax() || t.isTax2())) continue;

				if (this.locid == 0 || t.locid == this.locid) {
					normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
					int billGroup = this.getBillGroup(t.bc);

					// The group test mirrors the summary's row choice. billg -1 takes everything.
					// Otherwise a transaction matches when billGroup equals billg, when it is tax
					// (-1) and billg is the Sales Tax row, or, for billg 0, when its group lies
					// past cats or has a null name. So each drill-down lists the same transactions
					// its summary row counted.
					if (this.empids.Count == 0 || this.empids.Contains(t.in_empid) || this.empids.Contains(t.optiid)) if (billg == -1 || billGroup == billg || (billGroup == 0 && billg - 1 > this.cats.Length) || (billGroup == -1 && billg == this.cats.Length + 1) || ((billGroup > this.cats.Length && billg == 0) || (billg == 0 && billGroup != -1 && this.cats[billGroup - 1] == null))) if (insuranceID == 0 || insuranceID == this.trans[i].insid) if (hasInsuranceID == 0 || this.getPatientInsurance(this.trans[i].acctid, this.getHasInsuranceID(), out alAddWrap)) {
									this.addVals(list, t);
									if (t.acctid > 0) normeto.opti.utilities.ValneVo.Add(ref list2, t.acctid);
								}
				}
			}

			// Columns are rebuilt because displayLevel2 replaces them with transaction columns.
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
			long[] array = new long[7];
			for (int j = 0; j < list.Count; j++) {
				this.listView1.Items.Add(new ListViewItem(list[j]));
			}
			normeto.opti.utilities.Utilities.generateTotals(this.listView1, new List<int>() { 0, 1 });
			this.backBtn.Visible = true;
			// Removing all three handlers before adding one keeps exactly one Back action
			// attached. Removing an absent handler does nothing, and without the removals repeated
			// drill-downs would stack handlers.
			this.backBtn.Click -= new EventHandler(this.button2_Click);
			this.backBtn.Click -= new EventHandler(this.button2_Click_2);
			this.backBtn.Click -= new EventHandler(this.button2_Click_3);
			this.backBtn.Click += new EventHandler(this.button2_Click);
			// The same swap for double-click: rows at this level open displayLevel2.
			this.listView1.DoubleClick -= new EventHandler(this.displayLevel3);
			this.listView1.DoubleClick -= new EventHandler(this.displayLevel2);
			this.listView1.DoubleClick += new EventHandler(this.displayLevel2);

			// The entry adds the BillingCodes subtype because the rows list bill codes.
			if (normeto.libs.AuditLog_Status.auditLogIsEnabled() && normeto.opti.utilities.ValneVo.NotNullOrEmpty(list2)) {
				normeto.libs.AuditLog_RecordAction auditLog_RecordAction = new normeto.libs.AuditLog_RecordAction(0, list2, false, normeto.libs.NORMETOAdmin.DataType.TransactionData, normeto.libs.NORMETOAdmin.DataActionType.None) { subDataTypeList = new List<normeto.libs.NORMETOAdmin.SubDataType> { normeto.libs.NORMETOAdmin.SubDataType.BillingCodes }, description = "Transaction Data combined details" };
				this.alAddWrapListView1 = new normeto.libs.AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
				normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");
			}
		}

		/// <summary>
		/// Lists the individual transactions for the double-clicked bc. It returns early when the
		/// form is being disposed, when nothing is selected, or when the row is bold, so bold rows
		/// are never opened.
		/// </summary>
		private void displayLevel2(object sender, EventArgs e) {
			if (this.IsDisposed || this.Disposing || sender == null || !(sender is ListView) || ((ListView)sender).SelectedItems == null || ((ListView)sender).SelectedItems.Count < 1) return;
			ListViewItem lvi = ((ListView)sender).SelectedItems[0];
			bool listItemIsBold = lvi.Font.Bold;
			if (listItemIsBold) return;

			try {
				string billCode = lvi.SubItems[0].Text;

				// listView1 is hidden while it is rebuilt and shown again at the end; each change
				// runs listView1_VisibleChanged, which ends with the filters disabled.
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

				int insID = this.getInsuranceID();
				int hasInsID = this.getHasInsuranceID();

                bool removeTax = this.chkRemoveTax.Checked;

				List<int> list = null;
				normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;

				for (int i = 0; i < this.trans.Length; i++) {
					normeto.libs.Trans t = this.trans[i];

					if (removeTax && (t.isTax() || t.isTax2())) continue;
					if (this.locid == 0 || t.locid == locid) if (this.empids.Count == 0 || this.empids.Contains(t.in_empid) || this.empids.Contains(t.optiid)) if (listItemIsBold || string.Equals(t.bc, billCode)) if (insID == 0 || insID == this.trans[i].insid) if (hasInsID == 0 || this.getPatientInsurance(this.trans[i].acctid, hasInsID, out alAddWrap)) {
										long num = t.getLValue("g");
										if (num == 0L) {
											num = t.ins_bal + t.pat_bal;
										}
										// Twelve cells for eleven columns: the first holds
										// invoiceid and the hidden last one holds acctid, both
										// read by displayLevel3. The amount follows the addVals
										// rule (getLValue("g"), else pat_bal + ins_bal).
										this.listView1.Items.Add(new ListViewItem(new string[]
										                                          {
                                                                                      t.invoiceid.ToString(), 
                                                                                      this.admin.getPatientName(t.acctid, out alAddWrap), 
                                                                                      this.getEmpNameInitials(t.in_empid), 
                                                                                      t.getDesc(), 
                                                                                      this.getEmpNameInitials(t.optiid), 
                                                                                      normeto.libs.NORMETOAdmin.displayMoney(num, false), 
                                                                                      normeto.libs.NORMETOAdmin.displayMoney(t.pat_bal, false), 
                                                                                      normeto.libs.NORMETOAdmin.displayMoney(t.ins_bal, false),
                                                                                      normeto.libs.NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal, false), 
                                                                                      normeto.libs.NORMETOAdmin.displayMoney(num - t.pat_bal - t.ins_bal, false), 
                                                                                      normeto.libs.NORMETOAdmin.displayMoney(this.getPurchasePrice(t), false), 
                                                                                      t.acctid.ToString()
                                                                                  }));
										if (t.acctid > 0) normeto.opti.utilities.ValneVo.Add(ref list, t.acctid);
									}
				}


                // Patient names are shown, so the entry names both Patient and TransactionData,
                // with the Demographics and BillingCodes subtypes.
                if (normeto.libs.AuditLog_Status.auditLogIsEnabled() && normeto.opti.utilities.ValneVo.NotNullOrEmpty(list)) {
					normeto.libs.AuditLog_RecordAction auditLog_RecordAction = new normeto.libs.AuditLog_RecordAction(0, list, false, normeto.libs.NORMETOAdmin.DataType.Patient, normeto.libs.NORMETOAdmin.DataActionType.None) {
					dataTypeList = new List<normeto.libs.NORMETOAdmin.DataType> { normeto.libs.NORMETOAdmin.DataType.Patient, normeto.libs.NORMETOAdmin.DataType.TransactionData },
					subDataTypeList = new List<normeto.libs.NORMETOAdmin.SubDataType> { normeto.libs.NORMETOAdmin.SubDataType.Demographics, normeto.libs.NORMETOAdmin.SubDataType.BillingCodes },
					description = "Patient name and Transaction Data details" };
					this.alAddWrapListView1 = new normeto.libs.AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
					normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");
				}
			}
			catch (Exception ex) {
			}
			// These steps sit outside the try, so they run even if building the rows throws.
			normeto.opti.utilities.Utilities.generateTotals(this.listView1, new List<int>() { 0 });
			this.listView1.Visible = true;
			this.backBtn.Click -= new EventHandler(this.button2_Click);
			this.backBtn.Click -= new EventHandler(this.button2_Click_2);
			this.backBtn.Click -= new EventHandler(this.button2_Click_3);
			// Back now returns to the bc list, and double-click opens the patient.
			this.backBtn.Click += new EventHandler(this.button2_Click_2);
			this.listView1.DoubleClick -= new EventHandler(this.displayLevel2);
			this.listView1.DoubleClick -= new EventHandler(this.displayLevel3);
			this.listView1.DoubleClick += new EventHandler(this.displayLevel3);
		}

		/// <summary>
		/// Opens the patient for the double-clicked transaction, passing acctid and the invoice
		/// number from the first cell to admin.loadMainEH. Rows with fewer than 12 subitems lack
		/// the hidden acctid and are ignored.
		/// </summary>
		private void displayLevel3(object sender, EventArgs e) {
			try {
				if (((ListView)sender).SelectedItems.Count == 0 || ((ListView)sender).SelectedItems[0].SubItems.Count < 12) return;
				ListViewItem listViewItem = ((ListView)sender).SelectedItems[0];
				int cObjectNumber = Convert.ToInt32(listViewItem.SubItems[0].Text);
				int acctid = Convert.ToInt32(listViewItem.SubItems[11].Text);
				this.admin.loadMainEH(null, new normeto.libs.loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Patient, acctid, cObjectNumber, null));
			}
			catch (normeto.libs.NORMETOException) {
			}
		}

		/// <summary>
		/// Runs on the BackgroundWorker thread and touches no control. It only assigns fields,
		/// which workCompleted reads on the UI thread after the worker finishes.
		/// </summary>
		public virtual void doWork(object sender, DoWorkEventArgs e) {
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if (this.eday == null) {
				this.trans = this.admin.getTrans(this.day, null, this.checkedBillCodes, out this.alAddWrapTrans);
			}
			else {
				this.trans = this.admin.getTrans(this.day, this.eday, this.checkedBillCodes, out this.alAddWrapTrans);
			}

			this.bills = this.admin.getBills();
			this.doctors = this.admin.getAllEmps();
			this.empGroups = normeto.libs.EmployeeGroup.getAllGroups(true,null,null,true).ToArray();
			this.ins = this.admin.getInsurances();
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		public virtual int getAge(DateTime? date) {
			return normeto.libs.NORMETOAdmin.getAge(date);
		}

		/// <summary>
		/// An unknown billid gives a new empty Billing rather than null.
		/// </summary>
		public virtual normeto.libs.Billing getBill(string billid) {
			for (int i = 0; i < this.bills.Length; i++) {
				if (string.Equals(this.bills[i].billid, billid)) {
					return this.bills[i];
				}
			}
			return new normeto.libs.Billing();
		}

		/// <summary>
		/// Returns -1 for TAX or TAX2, group + 1 for a bill found by billid, and 0 otherwise, so 0
		/// can mean no group. Example: a bill in group 0 gives 1, which the summary shows under
		/// cats[0].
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
		/// Starts at index 1, skipping the first comboBox1 entry, and returns the initials of the
		/// Employee whose empid matches, else "NA (empid)". Only employees already in comboBox1 can
		/// be found.
		/// </summary>
		public virtual string getDR_Name(int empid) {
			for (int i = 1; i < this.comboBox1.Items.Count; i++) {
				if (this.comboBox1.Items[i] is normeto.libs.Employee) { 
				    if (empid == ((normeto.libs.Employee)this.comboBox1.Items[i]).empid) { 
				        return ((normeto.libs.Employee)this.comboBox1.Items[i]).initials; 
				    }
				}
			}
			return $"NA ({empid})";
		}

		/// <summary>
		/// Looks up initials among all loaded employees; 0 gives an empty string, and an unknown id
		/// gives "NA " followed by the id.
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
		/// Purchase price of a frame: the pprice of the first loaded frame whose UpcNum equals the
		/// transaction's UPC, times Quantity, negated for returns, or 0 when no frame matches.
		/// Example: pprice 40 and Quantity 2 give 80, or -80 for a return.
		/// </summary>
		private long getFramePurchasePrice(normeto.libs.Trans t) {
			long upc = t.getUPC();
			if (this.framesInventory == null) {
				this.framesInventory = this.admin.getAllFrames(false);
			}
			for (int i = 0; i < this.framesInventory.Length; i++) {
				if (this.framesInventory[i].UpcNum == upc) {
					if (t.isReturn()) {
						return this.framesInventory[i].pprice * -t.Quantity;
					}
					return this.framesInventory[i].pprice * t.Quantity;
				}
			}
			return 0L;
		}

		/// <summary>
		/// Returns 1 when multiLocation is off or nothing is selected; otherwise the selected item
		/// is cast to NORMETOLocation.
		/// </summary>
		private int getLocationID() {
			if (!this.admin.multiLocation || this.cmbLocation.SelectedIndex == -1) {
				return 1;
			}
			return ((normeto.libs.NORMETOLocation)this.cmbLocation.SelectedItem).locid;
		}

		/// <summary>
		/// Same rule as getFramePurchasePrice, applied to misc inventory items.
		/// </summary>
		private long getMiscPurchasePrice(normeto.libs.Trans t) {
			long upc = t.getUPC();
			if (this.miscInventory == null) {
				this.miscInventory = this.admin.getAllInventoryItems(normeto.libs.InventoryItemType.Misc);
			}
			for (int i = 0; i < this.miscInventory.Length; i++) {
				if (this.miscInventory[i].UpcNum == upc) {
					if (t.isReturn()) {
						return this.miscInventory[i].pprice * -t.Quantity;
					}
					return this.miscInventory[i].pprice * t.Quantity;
				}
			}
			return 0L;
		}

		/// <summary>
		/// Finds the first bill whose billid equals bc. A frame bill uses frame inventory,
		/// otherwise a misc bill uses misc inventory, otherwise the price is Cost times Quantity,
		/// negated for returns. An unknown bc gives 0.
		/// </summary>
		private long getPurchasePrice(normeto.libs.Trans t) {
			for (int i = 0; i < this.bills.Length; i++) {
				if (string.Equals(this.bills[i].billid, t.bc)) {
					if (this.bills[i].frame) {
						return this.getFramePurchasePrice(t);
					}
					if (this.bills[i].misc) {
						return this.getMiscPurchasePrice(t);
					}
					if (t.isReturn()) {
						return this.bills[i].Cost * -t.Quantity;
					}
					return this.bills[i].Cost * t.Quantity;
				}
			}
			return 0L;
		}

		/// <summary>
		/// Designer layout. Controls added earlier sit higher in the z-order, so listView3 and
		/// listView2 cover listView1 until displayLevel1 calls BringToFront. chkRemoveTax's
		/// CheckedChanged is wired to comboBox1_SelectedIndexChanged_1, so toggling it rebuilds the
		/// summary. Most filter controls start disabled until workCompleted enables them.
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
            this.cniListView2 = new normeto.libs.NORMETOListView();
            this.listView3 = new normeto.libs.NORMETOListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.cniListView1 = new normeto.libs.NORMETOListView();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.chkRemoveTax = new System.Windows.Forms.CheckBox();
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
            this.cniListView2.HideSelection = false;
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
            this.listView3.HideSelection = false;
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
            this.listView2.HideSelection = false;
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
            this.listView1.HideSelection = false;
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
            this.cniListView1.HideSelection = false;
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
            // chkRemoveTax
            // 
            this.chkRemoveTax.AutoSize = true;
            this.chkRemoveTax.Enabled = false;
            this.chkRemoveTax.Location = new System.Drawing.Point(704, 49);
            this.chkRemoveTax.Name = "chkRemoveTax";
            this.chkRemoveTax.Size = new System.Drawing.Size(111, 20);
            this.chkRemoveTax.TabIndex = 520;
            this.chkRemoveTax.Text = "Remove Taxes";
            this.chkRemoveTax.UseVisualStyleBackColor = true;
            this.chkRemoveTax.CheckedChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
            // 
            // repPage_sr
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(862, 561);
            this.Controls.Add(this.chkRemoveTax);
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

		/// <summary>
		/// While listView1 is shown, comboBox1 is disabled, and through comboBox1_EnabledChanged so
		/// are location and insurance, so the filters cannot change under a drill-down.
		/// </summary>
		private void listView1_VisibleChanged(object sender, EventArgs e) {
			this.comboBox1.Enabled = !this.listView1.Visible;
		}

		/// <summary>
		/// Drills into the category of the selected summary row.
		/// </summary>
		private void listView2_DoubleClick(object sender, EventArgs e) {
			if (this.IsDisposed || this.Disposing) return;
			if (listView2.SelectedItems != null && listView2.SelectedItems.Count > 0) this.displayLevel1(this.listView2.SelectedItems[0]);
		}

		/// <summary>
		/// Starts the load and returns at once, so the constructors finish before any data arrives.
		/// BackgroundWorker raises RunWorkerCompleted through the context it was started from, so
		/// workCompleted runs on the UI thread when started there.
		/// </summary>
		public virtual void run() {
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			BackgroundWorker backgroundWorker = new BackgroundWorker();
			backgroundWorker.DoWork += new DoWorkEventHandler(this.doWork);
			backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
			backgroundWorker.RunWorkerAsync();
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>
		/// Sets visibility on a control and, recursively, on all of its descendants.
		/// </summary>
		public static void visible(Control ctrl, bool @bool) {
			ctrl.Visible = @bool;
			for (int i = 0; i < ctrl.Controls.Count; i++) {
				repPage_sr.visible(ctrl.Controls[i], @bool);
			}
		}

		/// <summary>
		/// Fills the filter controls and enables the form once doWork has ended.
		/// </summary>
		public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if (this.admin.multiLocation) {
				this.cmbLocation.Visible = true;
				this.lblLoc.Visible = true;
				this.admin.setLocs(this.cmbLocation, true, false, -1, false, null, false);
				// The location handler is attached after setLocs, so filling the list triggers no
				// rebuild.
				this.cmbLocation.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged_1);
			}
			try {
				this.label43.Visible = false;
				// The full list is shown unless security access is 1 without the view-any-employee
				// permission. In that case only the current employee is listed and "All Employees"
				// is removed, so item 0 is that employee.
				bool flag = this.admin.getSecurityAccess() != 1 || this.admin.currentEmp.getViewAnyEmployeesReport();
				if (flag) {
					// Doctors come first, then opticians who are not doctors, then employee
					// groups; other employees are not listed.
					for (int i = 0; i < this.doctors.Length; i++) {
						if (this.doctors[i].doctor) {
							this.comboBox1.Items.Add(this.doctors[i]);
						}
					}
					for (int i = 0; i < this.doctors.Length; i++) {
						if (this.doctors[i].optician && !this.doctors[i].doctor) {
							this.comboBox1.Items.Add(this.doctors[i]);
						}
					}
					this.comboBox1.Items.AddRange(this.empGroups);
				}
				else {
					this.comboBox1.Items.Add(this.admin.currentEmp);
					this.comboBox1.Items.RemoveAt(0);
				}
				// Sorted sorts the insurances as they are added, and is switched off so the "All
				// Insurance" entry inserted at index 0 stays first.
				this.comboBox2.Sorted = true;
				this.comboBox2.Items.AddRange(this.ins);
				this.comboBox2.Sorted = false;
				this.comboBox2.Items.Insert(0, "All Insurance");
				this.comboBox2.SelectedIndex = 0;
				// Handlers are attached only after SelectedIndex is set, so the initial selection
				// does not rebuild the summary.
				this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged_1);
				this.comboBox3.Sorted = true;
				this.comboBox3.Items.AddRange(this.ins);
				this.comboBox3.Sorted = false;
				this.comboBox3.Items.Insert(0, "");
				this.comboBox3.SelectedIndex = 0;
				this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged_1);
			}
			catch (Exception ex) {
			}
			// Enabling printBtn raises printBtn_EnabledChanged, which selects comboBox1 item 0 and
			// builds the first summary; the later SelectedIndex = 0 then changes nothing.
			this.printBtn.Enabled = true;
			this.comboBox1.Enabled = true;
			this.checkBox1.Enabled = true;
            this.chkRemoveTax.Enabled = true;
			this.comboBox1.SelectedIndex = 0;
			this.comboBox1.Focus();
			normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>
		/// Builds the day breakdown in cniListView2: one column per day, then rows for the eight
		/// demographic bands plus Totals, and a Customer Mix section that splits amounts by payer.
		/// Unlike the other views it skips void transactions and compares invoicedt with each day
		/// exactly. Amounts here are pat_bal + ins_bal, not Total.
		/// </summary>
		private void checkBox2_CheckedChanged(object sender, EventArgs e) {
			this.empids = new List<int>();

			if (this.comboBox1.SelectedItem is normeto.libs.Employee)
                this.empids.Add(((normeto.libs.Employee)this.comboBox1.SelectedItem).empid);
            else if (this.comboBox1.SelectedItem is normeto.libs.NORMETOGroupItem)
                this.empids.AddRange(((normeto.libs.NORMETOGroupItem)this.comboBox1.SelectedItem).ids.ToArray());
            
			this.listView3.Visible = this.checkBox1.Checked;
			this.comboBox1.Enabled = !this.checkBox1.Checked;
			if (this.checkBox2.Checked) {
				this.listView2.Visible = false;
				this.listView1.Visible = false;
				this.listView3.Visible = false;
				this.cniListView2.Visible = true;
				this.alAddWrapCniListView2 = null;
				this.cniListView2.Items.Clear();
				this.cniListView2.Columns.Clear();
				this.cniListView2.BringToFront();
				int num = 1;
				// Number of day columns: eday minus day in whole days, plus 1. An end date two
				// days after the start gives 3, a single-day report gives 1, and anything over 365
				// is cut to 365.
				if (this.eday != null) num = this.eday.Value.Subtract(this.day.Value).Days + 1;
				string[] array = new string[9];
				array[0] = "Female";
				array[1] = "Male";
				array[2] = "0-10";
				array[3] = "11-20";
				array[4] = "21-30";
				array[5] = "31-40";
				array[6] = "41-50";
				array[7] = "50+";
				array[8] = "Totals";
				List<long[]> list = new List<long[]>();
				List<long[]> list2 = new List<long[]>();
				this.cniListView2.Columns.Add("");
				this.cniListView2.Items.Add(new ListViewItem(new string[]
				                                             {
                                                                 "Demographics", 
                                                                 "Total Billed"
                                                             }));
				List<normeto.libs.Patient> list3 = new List<normeto.libs.Patient>();

				int insID = this.getInsuranceID();
				int hasInsID = this.getHasInsuranceID();
				if (num > 365) num = 365;
                bool removeTax = this.chkRemoveTax.Checked;

				normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;

				for (int i = 0; i < num; i++) {
					DateTime dateTime = this.day.Value.AddDays((double)i);
					this.cniListView2.Columns.Add(normeto.libs.NORMETOAdmin.displayDate(dateTime));
					long[] array2 = new long[9];
					// Customer mix slots: 0 is the patient share, 1 is insurance whose insid
					// matches no loaded insurance, and 2 onward hold one slot per insurance in ins
					// order.
					long[] array3 = new long[this.ins.Length + 2];

					for (int j = 0; j < this.trans.Length; j++) {
						if (removeTax && (this.trans[j].isTax() || this.trans[j].isTax2())) continue;

						// object.Equals compares the full value, so only transactions dated
						// exactly day plus i days are counted.
						if (!object.Equals(this.trans[j].invoicedt, dateTime)) continue;
						if (this.locid == 0 || this.trans[j].locid == this.locid) if (this.empids.Count == 0 || this.empids.Contains(this.trans[j].in_empid) || this.empids.Contains(this.trans[j].optiid)) if (!this.trans[j].isVoid()) if (insID == 0 || insID == this.trans[j].insid) if (hasInsID == 0 || this.getPatientInsurance(this.trans[j].acctid, hasInsID, out alAddWrap)) {
                                    normeto.libs.Patient patientObj = this.getPatientObj(this.trans[j].acctid, out alAddWrap);
                                    if (patientObj != null) {
										if (patientObj.patient_sex == 'F') {
                                            array2[0] += this.trans[j].ins_bal + this.trans[j].pat_bal;
                                        }
                                        else {
                                            array2[1] += (int)(this.trans[j].ins_bal + this.trans[j].pat_bal);
                                        }

										int age = normeto.libs.NORMETOAdmin.getAge(patientObj.birthday);
										if (age % 10 == 0) {
											age += -1;
										}

										int num2 = 2 + age / 10;
										if (num2 > 7) {
											num2 = 7;
										}
										array2[num2] += (int)(this.trans[j].ins_bal + this.trans[j].pat_bal);
									}

									array3[0] += this.trans[j].pat_bal;
									// Only a nonzero ins_bal is assigned a payer; pat_bal always
									// goes to slot 0.
									if (this.trans[j].ins_bal != 0L) {
										bool flag = false;
										for (int num3 = 0; num3 < this.ins.Length; num3++) if (this.trans[j].insid == this.ins[num3].insid) {
												flag = true;
												array3[num3 + 2] += this.trans[j].ins_bal;
											}
										if (!flag)
											array3[1] += this.trans[j].ins_bal;
									}
									// Row 8 sums every counted transaction, including those whose
									// patient was not found.
									array2[8] += this.trans[j].pat_bal + this.trans[j].ins_bal;
								}
					}
					list.Add(array2);
					list2.Add(array3);
				}

				// Transposes the per-day arrays: each band becomes a row with one cell per day,
				// and the last row, Totals, is bold.
				for (int m = 0; m < array.Length; m++) {
					string[] array4 = new string[list.Count + 1];
					array4[0] = array[m];
					for (int n = 0; n < list.Count; n++) {
						array4[n + 1] = normeto.libs.NORMETOAdmin.displayMoney(list[n][m], false);
					}
					ListViewItem listViewItem = new ListViewItem(array4);
					if (m == array.Length - 1) listViewItem.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
					this.cniListView2.Items.Add(listViewItem);
				}
				this.cniListView2.Items.Add(new ListViewItem());
				this.cniListView2.Items.Add(new ListViewItem(new string[]
				                                             {
                                                                 "Customer Mix", 
                                                                 "Total Billed"
                                                             }));
				for (int num4 = 0; num4 < this.ins.Length + 2; num4++) {
					string[] array5 = new string[list2.Count + 1];
					if (num4 == 0)
						array5[0] = "Patient";
					else if (num4 == 1)
						array5[0] = "Unknown";
					else
						array5[0] = this.ins[num4 - 2].Name;
					for (int num5 = 0; num5 < list2.Count; num5++) {
						array5[num5 + 1] = normeto.libs.NORMETOAdmin.displayMoney(list2[num5][num4], false);
					}
					ListViewItem listViewItem2 = new ListViewItem(array5);
					this.cniListView2.Items.Add(listViewItem2);
				}
				string[] array6 = new string[list2.Count + 1];
				array6[0] = "Totals";
				// Each day's total sums all payer slots. Every counted transaction adds pat_bal to
				// slot 0 and any nonzero ins_bal to one other slot, so this equals that day's
				// Totals cell in the demographics section.
				for (int num5 = 0; num5 < list2.Count; num5++) {
					long num6 = 0L;
					for (int num7 = 0; num7 < list2[num5].Length; num7++) num6 += list2[num5][num7];
					array6[num5 + 1] = normeto.libs.NORMETOAdmin.displayMoney(num6, false);
				}
				ListViewItem listViewItem3 = new ListViewItem(array6);
				listViewItem3.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
				this.cniListView2.Items.Add(listViewItem3);
				this.cniListView2.Items.Add(new ListViewItem());
				this.cniListView2.Items.Add(new ListViewItem(new string[]
				                                             {
                                                                 "Patient ID - City, State Zip"
                                                             }));

				List<int> list4 = null;
				for (int num8 = 0; num8 < list3.Count; num8++) {
					string[] array7 = new string[num + 1];
					array7[0] = list3[num8].acctid + " - " + list3[num8].patient_city + ", " + list3[num8].patient_state + " " + list3[num8].patient_zip;
					for (int num9 = 0; num9 < num; num9++) {
						DateTime dateTime2 = this.day.Value.AddDays((double)num9);
						long num10 = 0L;
						for (int num11 = 0; num11 < this.trans.Length; num11++) {
							if ((this.locid == 0 || this.trans[num8].locid == this.locid) && (this.empids.Count == 0 || this.empids.Contains(this.trans[num11].in_empid) || this.empids.Contains(this.trans[num11].optiid))) if (!this.trans[num11].isVoid()) {
									if (this.trans[num11].acctid == list3[num8].acctid && object.Equals(this.trans[num11].invoicedt, dateTime2)) if (insID == 0 || insID == this.trans[num11].insid) if (hasInsID == 0 || this.getPatientInsurance(this.trans[num11].acctid, hasInsID, out alAddWrap)) {
										if (removeTax && (this.trans[num11].isTax2() || this.trans[num11].isTax())) continue;

										num10 += this.trans[num11].pat_bal + this.trans[num11].ins_bal;
									}
								}
						}
						array7[num9 + 1] = normeto.libs.NORMETOAdmin.displayMoney(num10, false);
					}
					ListViewItem listViewItem4 = new ListViewItem(array7);
					this.cniListView2.Items.Add(listViewItem4);
					normeto.opti.utilities.ValneVo.Add(ref list4, list3[num8].acctid);
				}

				if (normeto.libs.AuditLog_Status.auditLogIsEnabled() && normeto.opti.utilities.ValneVo.NotNullOrEmpty(list4)) {
					normeto.libs.AuditLog_RecordAction auditLog_RecordAction = new normeto.libs.AuditLog_RecordAction(0, list4, false, normeto.libs.NORMETOAdmin.DataType.Patient, normeto.libs.NORMETOAdmin.DataActionType.None) {
					dataTypeList = new List<normeto.libs.NORMETOAdmin.DataType> { normeto.libs.NORMETOAdmin.DataType.Patient, normeto.libs.NORMETOAdmin.DataType.TransactionData },
					subDataTypeList = new List<normeto.libs.NORMETOAdmin.SubDataType> { normeto.libs.NORMETOAdmin.SubDataType.Demographics },
					description = "Patient city, state, and zip and Transaction Data combined details" };
					this.alAddWrapCniListView2 = new normeto.libs.AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
					normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapCniListView2, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");
				}
			}
			else {
				this.cniListView2.Visible = false;
			}
		}

		/// <summary>
		/// Lists each matching transaction for the double-clicked demographics row: row 0 needs
		/// patient_sex 'F', row 1 needs 'M', and rows 2 to 7 need the same age band as the summary.
		/// Each row's ninth subitem holds acctid for cniListView1_DoubleClick, and Back is set to
		/// return to listView3.
		/// </summary>
		private void listView3_DoubleClick(object sender, EventArgs e) {
			if (this.listView3.SelectedIndices.Count == 0) return;
			this.cniListView1.Items.Clear();
			int num = this.listView3.SelectedIndices[0];
			this.listView3.Visible = false;
			this.cniListView1.Visible = true;
			this.backBtn.Visible = true;
			this.checkBox1.Visible = true;
			int insuranceID = this.getInsuranceID();
			int hasInsuranceID = this.getHasInsuranceID();
			long[] array = new long[5];
			normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
			bool removeTax = this.chkRemoveTax.Checked;

			for (int i = 0; i < this.trans.Length; i++) {
				if ((this.locid == 0 || this.trans[i].locid == this.locid) && (this.empids.Count == 0 || this.empids.Contains(this.trans[i].in_empid) || this.empids.Contains(this.trans[i].optiid))) if ((insuranceID == 0 || insuranceID == this.trans[i].insid) && (hasInsuranceID == 0 || this.getPatientInsurance(this.trans[i].acctid, hasInsuranceID, out alAddWrap))) {

                        // Taxes are skipped after the insurance checks here; this changes only the
                        // order of the lookups, not which rows appear.
                        if (removeTax && (this.trans[i].isTax() || this.trans[i].isTax2())) continue;

						normeto.libs.Patient patientObj = this.getPatientObj(this.trans[i].acctid, out alAddWrap);
						if (patientObj != null) {
							int age = normeto.libs.NORMETOAdmin.getAge(patientObj.birthday);
							if (age % 10 == 0) {
								age += -1;
							}
							int num2 = 2 + age / 10;
							if (num2 > 7) {
								num2 = 7;
							}
							if ((num == 0 && patientObj.patient_sex == 'F') || (num == 1 && patientObj.patient_sex == 'M') || num == num2) {
								this.cniListView1.Items.Add(new ListViewItem(new string[]
								                                             {
                                                                                 patientObj.getName(out alAddWrap), 
                                                                                 (patientObj.patient_sex == 'F') ? "F" : "M", 
                                                                                 normeto.libs.NORMETOAdmin.getAgeStr(patientObj.birthday, false), 
                                                                                 normeto.libs.NORMETOAdmin.displayMoney(this.trans[i].Total, false), 
                                                                                 normeto.libs.NORMETOAdmin.displayMoney(this.trans[i].pat_bal, false), 
                                                                                 normeto.libs.NORMETOAdmin.displayMoney(this.trans[i].ins_bal, false), 
                                                                                 normeto.libs.NORMETOAdmin.displayMoney(this.trans[i].ins_bal + this.trans[i].pat_bal, false), 
                                                                                 normeto.libs.NORMETOAdmin.displayMoney(this.trans[i].Total - this.trans[i].ins_bal - this.trans[i].pat_bal, false), 
                                                                                 this.trans[i].acctid.ToString()
                                                                             }));
								array[0] += this.trans[i].Total;
								array[1] += this.trans[i].pat_bal;
								array[2] += this.trans[i].ins_bal;
								array[3] += this.trans[i].ins_bal + this.trans[i].pat_bal;
								array[4] += this.trans[i].Total - this.trans[i].ins_bal - this.trans[i].pat_bal;
							}
						}
					}
			}
			normeto.opti.utilities.Utilities.generateTotals(this.cniListView1, null);
			this.backBtn.Click -= new EventHandler(this.button2_Click);
			this.backBtn.Click -= new EventHandler(this.button2_Click_2);
			this.backBtn.Click -= new EventHandler(this.button2_Click_3);
			this.backBtn.Click += new EventHandler(this.button2_Click_3);
		}

		/// <summary>
		/// Columns.Count is 8 here, so it reads subitem 8, the acctid stored past the last column.
		/// A value of 0 or less opens nothing, and parse failures are caught.
		/// </summary>
		private void cniListView1_DoubleClick(object sender, EventArgs e) {
			try {
				if (this.cniListView1.SelectedIndices.Count > 0) {
					int patID = int.Parse(this.cniListView1.SelectedItems[0].SubItems[this.cniListView1.Columns.Count].Text);
					if (patID > 0) this.admin.loadMainEH(null, new normeto.libs.loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Patient, patID, 0, null));
				}
			}
			catch (Exception ex) {
			}
		}

		/// <summary>
		/// Opens a new report with the same dates and bill codes, which reloads everything through
		/// its own constructor with an empty patient cache and inventories, then closes this one.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e) {
			repPage_sr repz = new repPage_sr(admin, day, eday, checkedBillCodes);
			this.Close();
		}
    }
}
