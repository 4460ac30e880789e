/*
 * Builds frame inventory and frame order reports in one window, with repType choosing the kind: 1
 * drills from manufacturers to collections to frames and then to listView1, 0, 2 and 3 count frame
 * orders by status, 4 lists frame log entries, and 5 ranks best- and worst-selling frames. The
 * constructor sets up the controls for that kind, shows the form and calls run. The background
 * doWork fetches the data, then workCompleted builds the top list. Drill-down handlers swap the
 * visible list view and remember each choice, so filter changes can replay the same path through
 * ListViewReloadWrapper. The lists record audit wrappers that printing and exporting reuse.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Printing;
using normeto.libs;
using normeto.opti.utilities;
using System.Drawing;

namespace Insight3
{
	public partial class repPage_inv : System.Windows.Forms.Form
	{
		#region "member variables"

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button printPatientInfoBtn;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.ComboBox cmbLocation;
		public string collection;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		/// <summary>
		/// End of the report date range. With sday it is passed to every admin loader in doWork and
		/// checkBox5_CheckedChanged, and it is shown in label39 through displayDate.
		/// </summary>
		private DateTime? eday = null;
		public Employee[] emps;
		private EmployeeGroup[] empGroups;
		private Insurance[] ins;
		/// <summary>
		/// Frame log for the status change report. checkBox5_CheckedChanged fetches it on first use
		/// and reuses it, so toggling the checkbox again does not query again.
		/// </summary>
		public Frame_Log[] flog;
		private AuditLog_RecordAction.AddWrapper alAddWrapFlog;
		/// <summary>
		/// Frame page records for repTypes 0, 2 and 3, loaded by doWork. displayLvBrandSales writes
		/// empty strings into their null status and FrameOrder values. listView4 rows keep an index
		/// into this array, so it must not be replaced while listView4 is shown.
		/// </summary>
		public FramePageData[] fpds;
		private AuditLog_RecordAction.AddWrapper alAddWrapFpds;
		/// <summary>
		/// Frame log rows for repType 4. displayLvBrandSales reads framelogs.Length, so doWork must
		/// have filled it first.
		/// </summary>
		public Frame_Log[] framelogs;
		private AuditLog_RecordAction.AddWrapper alAddWrapFrameLogs;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.Label label56;
		/// <summary>
		/// listView1 holds the deepest detail: order rows for repTypes 0, 2 and 3, log rows for 4,
		/// the ranked frames or one frame's sales for 5, and the last drill level for 1. Its
		/// columns are built in code through addColumnHeader.
		/// </summary>
		private NORMETOListView listView1;
		private NORMETOListView listView2;
		private NORMETOListView listView3;
		private NORMETOListView listView4;
		private NORMETOAdmin admin;
		public string man;
		public DateTime report_ran;
		/// <summary>
		/// Report kind. 0, 2 and 3 are frame order reports loaded through getFramePageData,
		/// getFramePageDataExpected or getFramePageDataDispensed. 1 is the sales drill-down, 4 the
		/// frame log list and 5 the best/worst-selling list.
		/// </summary>
		public int repType;
		private DateTime? sday = null;
		/// <summary>
		/// Status names read from the frames page defaults in the constructor for repTypes 0, 2 and
		/// 3. Their order fixes the listView4 columns and the first rows of the status count list.
		/// </summary>
		public string[] statusDefs;
		public NORMETOLocation[] locations;
		public Frame[] frames;
		/// <summary>
		/// Copy of frames sorted by UPC, so that SearchList_GetFirstMatching with Frame.CompareUpc
		/// can look frames up. It stays null when getAllFrames returns nothing, which turns off the
		/// deleted-frame filter.
		/// </summary>
		public List<Frame> framesList;
		public List<Manufacturer> manList;
		/// <summary>
		/// Manufacturer wrappers rebuilt by reloadData. Several handlers re-sort this list by name
		/// in place, and the repType 5 branch of displayLvBrandSales removes entries from it. Its
		/// contents and order therefore depend on which call ran last.
		/// </summary>
		public List<InvManWrapper> manWrapList;
		/// <summary>
		/// Report-wide totals filled by populateManWrapList in reloadData. The repType 1 TOTAL row
		/// shows them, and listView3_DoubleClick passes their profit to calculateStats.
		/// </summary>
		public InventoryStats stats;

		private System.Windows.Forms.Button exportExcelBtn;
		private NORMETOListView lvFrames;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader50;
		private System.Windows.Forms.ColumnHeader columnHeader51;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.ColumnHeader columnHeader20;
		private System.Windows.Forms.ColumnHeader columnHeader21;
		private System.Windows.Forms.ColumnHeader columnHeader22;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private System.Windows.Forms.ColumnHeader columnHeader24;
		private System.Windows.Forms.ColumnHeader columnHeader25;
		private System.Windows.Forms.ColumnHeader columnHeader26;
		private System.Windows.Forms.CheckBox showDeletedCB;

		public Trans[] t;
		private AuditLog_RecordAction.AddWrapper alAddWrapT;
		/// <summary>
		/// Remembered drill-down choices: which row was picked in listView2 and listView3. They are
		/// read back when a ListViewReloadWrapper asks for a forced replay after a filter change.
		/// </summary>
		private bool listView2_lastSelected_wasTotal = false;
		private string listView2_lastSelected_manName;
		private string listView2_lastSelected_status;
		private bool listView3_lastSelected_allMan = false;
		private bool listView3_lastSelected_allColl = false;
		private string listView3_lastSelected_manName;
		private string listView3_lastSelected_collName;
		/// <summary>
		/// True while listView1 shows the sales of a single frame in repType 5. It decides which
		/// headers addBSWSColumnHeaders adds and what the Back button undoes.
		/// </summary>
		private bool deeperBWSell = false;
		private bool lvFrames_lastSelected_allColl = false;
		private CheckBox showAllCB;

		private ComboBox cmbManu;
		private ComboBox cmbSeries;
		private Label label3;
		private Label label4;
		private Label lblLoadingReport;
		private Label lblBSWSLine1;
		private Label lblBSWSLine2;
		private ColumnHeader columnHeader27;
		private ColumnHeader columnHeader28;
		private CheckBox chkOrderType;
		private long? lvFrames_lastSelected_frameUpc;
		/// <summary>
		/// Audit wrappers for listView1, kept as a list because several displays append to it.
		/// Printing and both file exports pass it on.
		/// </summary>
		private List<AuditLog_RecordAction.AddWrapper> alAddWrapListListView1;
		private AuditLog_RecordAction.AddWrapper alAddWrapListView2;
		private AuditLog_RecordAction.AddWrapper alAddWrapListView3;
		private AuditLog_RecordAction.AddWrapper alAddWrapListView4;
		private CheckBox showWhenNoneInInvCB;
		private ComboBox cmbEmp;
		private Label lblEmp;
		private Label lblIns;
		private ComboBox cmbIns;

		private Button btnRefresh;
		private ComboBox cmbLab;
		private Label lblLab;
		private AuditLog_RecordAction.AddWrapper alAddWrapLvFrames;

		#endregion

		#region "constructors"

		/// <summary>
		/// Order matters here. InitializeComponent must run before any control is touched, and run
		/// is called last, after Show, so the form appears with the loading label while doWork
		/// fetches data.
		/// </summary>
		public repPage_inv(NORMETOAdmin _admin,DateTime? sday,DateTime? eday,int _repType)
		{
			ascend = true;
			admin = _admin;
			this.sday = sday;
			this.eday = eday;
			
			repType = _repType;
			report_ran = DateTime.Now;
			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);

			// All frames are loaded once here. framesList is built only when at least one frame
			// came back.
			frames = admin.getAllFrames(true);
			bool ugly = true;
			deeperBWSell = false;
			if (frames == null) ugly = false;
			else if (frames.Length < 1) ugly = false;
			if (ugly)
			{
				framesList = new List<Frame>(frames);
				ValneVo.Sort(ref framesList, Frame.CompareUpc());
			}

			// Sales Employee and Insurance filter display
			this.cmbEmp.Visible = 
				this.cmbIns.Visible = 
				this.showDeletedCB.Visible = (repType != 0) && (repType != 2) && (repType != 3);

			// Lab filter display
			this.lblLab.Visible = 
				this.cmbLab.Enabled =
					this.cmbLab.Visible = ((repType == 0) || (repType == 2)) || (repType == 3);

			// Only repType 1 offers the Excel export and hides the patient info button. Every
			// other kind hides the export button.
			if (_repType == 1)
			{
				manList = new List<Manufacturer>();
				this.printPatientInfoBtn.Visible = false;
				this.printPatientInfoBtn.Enabled = false;
			}
			else
			{
				this.exportExcelBtn.Visible = false;
				this.exportExcelBtn.Enabled = false;
			}
			
			// repType 5 turns the form into the best/worst-selling report. showAllCB becomes Show
			// Unsold and the manufacturer and series filters appear, with only the manufacturer
			// filter enabled at first.
			if (_repType == 5)
			{
				manList = new List<Manufacturer>();
				if (admin.multiLocation)
				{
					if (locations == null) locations = admin.getLocs(true, false);
					string[] s = new string[locations.Length];
					for (int c = 0; c < s.Length; c++)
						s[c] = locations[c].name;
					NORMETOAdmin.loadComboBox(s, cmbLocation);
				}

				this.exportExcelBtn.Visible = false;
				this.exportExcelBtn.Enabled = false;
				this.Text = "Best-Selling/Worst-Selling Frames Report";
				this.showAllCB.Text = "Show Unsold";
				this.showAllCB.Visible = true;
				this.showWhenNoneInInvCB.Visible = true;
				this.showDeletedCB.Visible = true;
				this.label3.Visible = true;
				this.label4.Visible = true;
				this.cmbManu.Visible = true;
				this.cmbSeries.Visible = true;
				this.cmbManu.Enabled = true;
			}
			else
			{
				this.Text = "Inventory Report";
				this.showAllCB.Text = "Show All";
				this.showWhenNoneInInvCB.Visible = false;
				this.label3.Visible = false;
				this.label4.Visible = false;
				this.cmbManu.Visible = false;
				this.cmbSeries.Visible = false;
				this.cmbManu.Enabled = false;
			}

			// Multi-Location support
			if (admin.multiLocation)
			{
				this.label56.Visible = true;
				this.cmbLocation.Visible = true;
				admin.setLocs(this.cmbLocation, true, false);
				this.cmbLocation.SelectedIndexChanged += CmbLocation_SelectedIndexChanged;
			}

			label39.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);
			
			listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(columnClick);
			listView2.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(columnClick);
			listView3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(columnClick);
			listView4.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(columnClick);
			lvFrames.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(columnClick);

			// repType 1 replaces the designer's two listView2 columns with twelve, matching the
			// twelve strings per row that displayLvBrandSales builds.
			if (repType == 1)
			{
				listView2.Columns.Clear();
				listView2.Font = new System.Drawing.Font(FontFamily.GenericSerif, 10);
				listView2.Columns.Add("Qnt Sold", 120, HorizontalAlignment.Right);
				listView2.Columns.Add("Qnt Available", 120, HorizontalAlignment.Left);
				listView2.Columns.Add("Qnt ReOrder", 120, HorizontalAlignment.Left);
				listView2.Columns.Add("Manufacturer", 230, HorizontalAlignment.Left);
				listView2.Columns.Add("Total Patient Balance", 100, HorizontalAlignment.Right);
				listView2.Columns.Add("Total Insurance Balance", 100, HorizontalAlignment.Right);
				listView2.Columns.Add("Total Balance", 100, HorizontalAlignment.Right);
				listView2.Columns.Add("Total Cost", 100, HorizontalAlignment.Right);
				listView2.Columns.Add("Total Profit", 100, HorizontalAlignment.Right);
				listView2.Columns.Add("Margin", 100, HorizontalAlignment.Right);
				listView2.Columns.Add("Average Profit", 100, HorizontalAlignment.Right);
				listView2.Columns.Add("% of Total Profit", 100, HorizontalAlignment.Right);

				addColumnHeader("Qnt Sold", 80, false);
				addColumnHeader("Qnt Available", 80, false);
				addColumnHeader("Qnt Reorder", 80, false);
				addColumnHeader("Date", 120, false);
				addColumnHeader("Patient Account ID", 100, false);
				addColumnHeader("Patient Name", 180, true);
				addColumnHeader("Invoiceid", 80, false);
				addColumnHeader("Optician", 180, true);
				addColumnHeader("Bill Code", 75, true);
				addColumnHeader("Description", 200, true);

				addColumnHeader("UPC", 75, true);
				addColumnHeader("F Man", 100, true);
				addColumnHeader("F Col", 100, true);
				addColumnHeader("F Name", 100, true);
				addColumnHeader("F Color", 100, true);
				addColumnHeader("F Eye", 100, true);

				addColumnHeader("Total Patient Balance", 100, false);
				addColumnHeader("Total Insurance Balance", 100, false);
				addColumnHeader("Total Balance", 100, false);
				addColumnHeader("Total Cost", 100, false);
				addColumnHeader("Total Profit", 100, false);
				addColumnHeader("Margin", 100, false);
				addColumnHeader("Average Profit", 100, false);
				addColumnHeader("% of Total Profit", 100, false);
			}
			else if (repType == 0 || repType == 2 || repType == 3)
			{
				// Thirteen visible columns. addItem writes fifteen strings, so subitems 13 and 14
				// (account id and frame page id) stay hidden. The double-click, right-click and
				// patient export handlers read them from there.
				addColumnHeader("Patient", 150, true);
				addColumnHeader("Date", 100, false);
				addColumnHeader("Expected", 100, false);
				addColumnHeader("Status", 100, false);
				addColumnHeader("Dispensed", 100, false);
				addColumnHeader("Lab/Vendor", 200, true);
				addColumnHeader("Order Type", 75, true);
				addColumnHeader("Optician", 150, true);
				addColumnHeader("Frame UPC", 100, true);
				addColumnHeader("F Man.", 150, true);
				addColumnHeader("F Series", 100, false);
				addColumnHeader("F Name", 100, false);
				addColumnHeader("F Color", 100, false);

				// Each status entry may be XML. Its value under key a replaces it when present,
				// null becomes an empty string, and a leading asterisk is dropped, so *Ordered
				// turns into Ordered.
				statusDefs = admin.readFramesPageDefaults()[10];
				for (int c = 0; c < statusDefs.Length; c++)
				{
					string temp = CNIcomponent.getStrFromXML(statusDefs[c], "a");
					if (temp != null) statusDefs[c] = temp;
					if (statusDefs[c] == null) statusDefs[c] = "";
					if (statusDefs[c].StartsWith("*"))
						statusDefs[c] = statusDefs[c].Substring(1);
				}
				// listView4 gets Patient, Current Status and one column per status.
				// checkBox5_CheckedChanged fills rows of statusDefs.Length + 3 strings, whose
				// last, hidden cell is the fpds index.
				listView4.Columns.Clear();
				listView4.Columns.Add("Patient", 100);
				listView4.Columns.Add("Current Status", 150);
				for (int c = 0; c < statusDefs.Length; c++)
				{
					listView4.Columns.Add(statusDefs[c], 150);
				}
				listView4.Font = new System.Drawing.Font(FontFamily.GenericSerif, 8);
			}
			else if (repType == 4)
			{
				addColumnHeader("UPC", 100, true);
				addColumnHeader("Quant", 50, false);
				addColumnHeader("Type", 100, true);
				addColumnHeader("F Man", 100, true);
				addColumnHeader("F Col", 100, true);
				addColumnHeader("F Name", 100, true);
				addColumnHeader("F Color", 100, true);
				addColumnHeader("F Eye", 100, true);
			}
			else if (repType == 5)
			{
				addBSWSColumnHeaders();
			}

			// The form starts on listView2. The repType 5 branch of displayLvBrandSales switches
			// to listView1 once data is shown.
			listView1.Visible = false;
			listView2.Visible = true;
			
			// The lab filter exists only for repTypes 0, 2 and 3. Entry 0 is ALL and the rest are
			// vendor names, compared later with getLab. The handler is attached after
			// SelectedIndex is set, so filling the box does not trigger a rebuild.
			if(this.cmbLab.Enabled)
			{
				this.cmbLab.Items.Clear();
				this.cmbLab.Items.Add("ALL");		
				var vendors = admin.getVens();
				for(var i = 0; i < vendors.Length; i++)
				{
					this.cmbLab.Items.Add(CNIcomponent.getStrFromXML(vendors[i], "a"));
				}
				this.cmbLab.SelectedIndex = 0;
				this.cmbLab.SelectedIndexChanged += new System.EventHandler(this.cmbLab_SelectedIndexChanged);
			}
			
			// Show comes before run so the loading label is visible while the background worker
			// runs.
			Show();
			run();
		}

		#endregion

		#region "more member variables"
		/// <summary>
		/// Sort direction and last sorted column, shared by all five list views. columnClick flips
		/// ascend only when the same column index is clicked again.
		/// </summary>
		public bool ascend;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public int pop_up;
		#endregion

		/// <summary>
		/// Back is pressed until it hides, so the report returns to its top list before that list
		/// is rebuilt for the new location. workCompleted gets a null sender, so the employee and
		/// insurance filters are not filled a second time.
		/// </summary>
		private void CmbLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			while (button3.Visible) button3_Click(null, null);
			workCompleted(null, null);
		}

		/// <summary>
		/// Columns always go to listView1. alignL false gives right alignment, which is used for
		/// numbers and dates.
		/// </summary>
		private void addColumnHeader(string text, int size, bool alignL)
		{
			HorizontalAlignment h = System.Windows.Forms.HorizontalAlignment.Left;
			if (!alignL)
			{
				h = System.Windows.Forms.HorizontalAlignment.Right;
			}
			listView1.Columns.Add(text, size, h);
		}

		/// <summary>
		/// Builds one order row of fifteen strings. Positions 0 to 12 follow the headers added in
		/// the constructor, so the value under key x lands under Lab/Vendor. Positions 13 and 14
		/// carry the account id and frame page id as hidden cells. The audit wrapper from
		/// getPatientName is discarded here.
		/// </summary>
		private void addItem(FramePageData fpd)
		{
			int colNum = 15;
			string[] item = new string[colNum];
			AuditLog_RecordAction.AddWrapper al = null;

			item[0] = admin.getPatientName(fpd.acctid, ref al);
			item[1] = NORMETOAdmin.displayDate(fpd.day);
			item[2] = NORMETOAdmin.displayDate(fpd.expectedDate);
			item[3] = fpd.status;
			item[4] = NORMETOAdmin.displayDate(fpd.dispday);
			item[5] = fpd.getValue("x");
			item[6] = fpd.getValue("a");
			item[7] = fpd.getValue("v");
			item[8] = fpd.getValue("b");
			item[9] = fpd.getValue("c");
			item[10] = fpd.getValue("d");
			item[11] = fpd.getValue("e");
			item[12] = fpd.getValue("f");
			item[13] = fpd.acctid.ToString();
			item[14] = fpd.fpid.ToString();

			listView1.Items.Add(new ListViewItem(item));
		}

		/// <summary>
		/// Builds an eight-string sale row: patient, invoice date, invoice id, bill code, the value
		/// under key a of the transaction XML, optician, insurance plus patient balance, and the
		/// account id last.
		/// </summary>
		private void addItemSale(Trans t)
		{
			int colNum = 8;
			string[] item = new string[colNum];
			AuditLog_RecordAction.AddWrapper al = null;

			item[0] = admin.getPatientName(t.acctid, ref al);
			item[1] = NORMETOAdmin.displayDate(t.invoicedt);
			item[2] = t.invoiceid.ToString();
			item[3] = t.bc;
			item[4] = CNIcomponent.getStrFromXML(t.xml, "a");
			item[5] = getOptician(t.optiid);
			item[6] = NORMETOAdmin.displayMoney(t.ins_bal + t.pat_bal);
			item[7] = t.acctid.ToString();

			listView1.Items.Add(new ListViewItem(item));
		}

		#region printStuff
		/// <summary>
		/// Prints the first visible list, checked in the order listView1, listView2, listView3,
		/// listView4, lvFrames. The title, date and run-time labels are printed with it.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				AutoScrollPosition = new Point(0, 0);
				PrintDocument pr = new PrintDocument();
				PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();

				PrinterSettings set = admin.getPrinterSettings();

				// Nothing is printed when no printer settings are stored. An invalid printer shows
				// a message, and any other exception is swallowed.
				if (set != null)
				{
					PageSettings set2 = set.DefaultPageSettings;
					Callaren.CNIPrinter p = new Callaren.CNIPrinter(null, .70f);
					p.ct.Add(label1);
					p.ct.Add(label39);
					p.ct.Add(label2);
					if (cmbLocation.Visible)
					{
						p.ct.Add(cmbLocation);
						p.ct.Add(label56);
					}

					List<AuditLog_RecordAction.AddWrapper> alAddWrap = null;

					// Each branch adds its list, any matching filter controls, margins and
					// landscape, and collects that list's audit wrappers. The best/worst detail
					// also adds its two header lines.
					if (listView1.Visible)
					{
						p.ct.Add(listView1);

						if (deeperBWSell)
						{
							p.ct.Add(lblBSWSLine1);
							p.ct.Add(lblBSWSLine2);
						}
						set2.Margins = new System.Drawing.Printing.Margins(80, 80, 0, 20);
						set2.Landscape = true;
						p.landscape = true;
						ValneVo.AddRange(ref alAddWrap, alAddWrapListListView1);
					}
					else if (listView2.Visible)
					{
						p.ct.Add(listView2);
						p.ct.Add(checkBox1);
						p.ct.Add(checkBox2);
						p.ct.Add(checkBox3);
						p.ct.Add(checkBox4);
						p.ct.Add(checkBox5);
						set2.Margins = new System.Drawing.Printing.Margins(10, 40, 20, 0);
						set2.Landscape = true;
						p.landscape = true;
						ValneVo.Add(ref alAddWrap, alAddWrapListView2);
					}
					else if (listView3.Visible)
					{
						p.ct.Add(listView3);
						set2.Margins = new System.Drawing.Printing.Margins(10, 40, 20, 0);
						set2.Landscape = true;
						p.landscape = true;
						ValneVo.Add(ref alAddWrap, alAddWrapListView3);
					}
					else if (listView4.Visible)
					{
						p.ct.Add(listView4);
						p.ct.Add(checkBox1);
						p.ct.Add(checkBox2);
						p.ct.Add(checkBox3);
						p.ct.Add(checkBox4);
						p.ct.Add(checkBox5);
						set2.Margins = new System.Drawing.Printing.Margins(10, 80, 20, 20);
						set2.Landscape = true;
						p.landscape = true;
						ValneVo.Add(ref alAddWrap, alAddWrapListView4);
					}
					else if (lvFrames.Visible)
					{
						p.ct.Add(lvFrames);
						set2.Margins = new System.Drawing.Printing.Margins(5, 40, 20, 20);
						set2.Landscape = true;
						p.landscape = true;
						ValneVo.Add(ref alAddWrap, alAddWrapLvFrames);
					}

					// The PRINT action is logged before the preview or print call, using the
					// wrappers of the list being printed.
					AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.PRINT, "Printing", "to page");
					pr.PrintPage += p.print_PrintPage;
					pr.DefaultPageSettings = set2;
					printPreviewDialog1.Document = pr;
					printPreviewDialog1.FormBorderStyle = FormBorderStyle.Fixed3D;
					printPreviewDialog1.SetBounds(20, 20, this.Width, this.Height);

					pr.PrinterSettings = set;

					Callaren.CNIPrinter.FixFPU();

					if (admin.getPrintPreview())
					{
						printPreviewDialog1.ShowDialog();
					}
					else
					{
						pr.Print();
					}
				}
			}
			catch (InvalidPrinterException)
			{
				Utilities.showInvalidPrinterMessageBox();
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Print to File follows the Print button, so both become available together when a report
		/// is displayed.
		/// </summary>
		private void button1_EnabledChanged(object sender, EventArgs e)
		{
			button2.Enabled = button1.Enabled;
		}

		/// <summary>
		/// Uses the same visibility order as printing. The status change list is exported under the
		/// framestatus name and all others under frame.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			if (listView1.Visible)
			{
				Utilities2.printToFile(listView1, "frame", null, alAddWrapListListView1);
			}
			else if (listView2.Visible)
			{
				Utilities2.printToFile(listView2, "frame", null, alAddWrapListView2);
			}
			else if (listView3.Visible)
			{
				Utilities2.printToFile(listView3, "frame", null, alAddWrapListView3);
			}
			else if (listView4.Visible)
			{
				Utilities2.printToFile(listView4, "framestatus", null, alAddWrapListView4);
			}
			else if (lvFrames.Visible)
				Utilities2.printToFile(lvFrames, "frame", null, alAddWrapLvFrames);
		}

        #endregion

        // Back button
		private void button3_Click(object sender, EventArgs e)
		{
		    // repType 1 steps back one level at a time: listView1 to lvFrames, lvFrames to
		    // listView3, and listView3 to listView2, where Back hides itself.
		    if (repType == 1)
			{
				bool first = listView1.Visible; 
				bool second = lvFrames.Visible;
				bool third = listView3.Visible;

				// Reaching lvFrames from the TOTAL row of listView2 leaves listView3 empty,
				// because listView2_DoubleClick clears it and goes straight to lvFrames. Back then
				// jumps to listView2 instead of showing an empty collection list.
				if (second && listView3.Items.Count == 0)
				{
					third = true; second = false;
				}

				if (first)
				{//table 1 (listView1) -> table 2 (lvFrames)
					listView1.Visible = false; lvFrames.Visible = true; listView3.Visible = false; listView2.Visible = false;
				}
				else if (second)
				{//table 2 (lvFrames) -> table 3 (listView3)
					listView1.Visible = false; lvFrames.Visible = false; listView3.Visible = true; listView2.Visible = false;
				}
				else if (third)
				{//table 3 (listView3) -> table 4 (listView2)
					listView2_lastSelected_wasTotal = false;
					listView1.Visible = false; lvFrames.Visible = false; listView3.Visible = false; listView2.Visible = true;
					button3.Visible = false;
				}
			}
			else if ((repType == 0) || (repType == 2) || (repType == 3))
			{
				// repTypes 0, 2 and 3 have one level below the status counts. Showing listView2
				// fires listView2_VisibleChanged, which hides Back.
				listView1.Visible = false; 
				listView2.Visible = true; 
				
				this.cmbLab.Enabled = true;
				this.cmbLab.Visible = true;
				this.lblLab.Visible = true;
			}
			else if((repType == 5) && (deeperBWSell))
			{//detail of a best/worst-selling frame -> best/worst-selling list
				// Leaves the single-frame detail and brings back the filters that were hidden or
				// disabled for it. listView1.Clear removes columns as well as items, so
				// addBSWSColumnHeaders can add the list headers now that deeperBWSell is false.
				deeperBWSell = false;
				listView1.Clear();
				cmbLocation.Enabled = true;
				cmbManu.Enabled = true;
				cmbSeries.Enabled = true;
				cmbEmp.Enabled = true;
				cmbIns.Enabled = true;
				showAllCB.Visible = true;
				showDeletedCB.Visible = true;
				showWhenNoneInInvCB.Visible = true;
				lblBSWSLine1.Visible = false;
				lblBSWSLine2.Visible = false;
				button3.Visible = false;
				addBSWSColumnHeaders();
				displayLvBrandSales(false);
				// The series filter stays disabled while ALL MANUFACTURERS is selected, matching
				// what doRepFiveStuff does.
				if (cmbManu.SelectedIndex == 0)
					cmbSeries.Enabled = false;
			}
		}
		
		// Print patient info to file
		private void button4_Click(object sender, EventArgs e)
		{
			// Exports the rows of listView1 with twelve contact columns appended, looked up per
			// patient. The headers are the visible column titles followed by those twelve names.
			List<string> headers = new List<string>();

			//add the column text from the current list
			for (int current = 0; current < this.listView1.Columns.Count; current++)
			{
				headers.Add(listView1.Columns[current].Text);
			}

			headers.Add("Home Phone");
			headers.Add("Work Phone");
			headers.Add("Other Phone");
			headers.Add("Cell Phone");
			headers.Add("Email");
			headers.Add("Billing Name");
			headers.Add("Billing Address1");
			headers.Add("Billing Address2");
			headers.Add("Billing City");
			headers.Add("Billing State");
			headers.Add("Billing Zip");
			headers.Add("Preferred Contact Method");

			List<string[]> list = new List<string[]>();
			int initialLength = this.listView1.Columns.Count;

			//cycle through each item in the ListView
			for (int current2 = 0; current2 < this.listView1.Items.Count; current2++)
			{
				// The account id comes from a fixed subitem per report kind. Rows that are too
				// short keep 0 and are skipped, and non-numeric text makes int.Parse throw.
				int num = 0;//the patient account id of the row

				if (repType == 1)
				{
					if (listView1.Items[current2].SubItems.Count > 16)
					{
						num = int.Parse(listView1.Items[current2].SubItems[16].Text);
					}
				}
				else if (repType == 0 || repType == 2 || repType == 3)
				{
					//the account ID is at the 13th position for this report.
					if (listView1.Items[current2].SubItems.Count > 13)
					{
						num = int.Parse(listView1.Items[current2].SubItems[13].Text);
					}
				}

				if (num != 0)
				{
					AuditLog_RecordAction.AddWrapper al = null;

					normeto.libs.Patient patient = admin.getPatient(num, out al);
					if (patient != null)
					{
						// Only the visible columns are copied, so for repTypes 0, 2 and 3 the
						// hidden ids at 13 and 14 are not exported. Rows whose patient lookup
						// returns null are left out.
						int num2 = initialLength + 12;
						string[] array = new string[num2];

						//copy the row's own columns
						for (int num3 = 0; num3 < initialLength; num3++)
						{
							array[num3] = listView1.Items[current2].SubItems[num3].Text;
						}

						array[initialLength] = patient.patient_home_phone;
						array[initialLength + 1] = patient.patient_work_phone;
						array[initialLength + 2] = patient.getValue(normeto.libs.Patient.pfields.PATIENT_OTHER_PHONE);
						array[initialLength + 3] = patient.getValue(normeto.libs.Patient.pfields.PATIENT_CELL_PHONE);
						array[initialLength + 4] = patient.getValue(normeto.libs.Patient.pfields.PATIENT_EMAIL);

						//billing contact name, address1, address2, city, state and zip
						AuditLog_RecordAction.AddWrapper al2 = null;
						// The first six values from getBillInfoVals fill the billing contact
						// columns in order.
						string[] temp = patient.getBillInfoVals(ref al2);
						
						array[initialLength + 5] = temp[0];//Billing Contact Name
						array[initialLength + 6] = temp[1];//Contact Address1
						array[initialLength + 7] = temp[2];//Contact Address2
						array[initialLength + 8] = temp[3];//Contact City
						array[initialLength + 9] = temp[4];//Contact State
						array[initialLength + 10] = temp[5];//Contact Zip

						array[initialLength + 11] = patient.getPrefType();//Preferred Contact Method

						list.Add(array);
					}
				}
			}
			// The export is logged against the audit wrappers of listView1.
			Utilities2.printToFile(headers.ToArray(), list.ToArray(), "frameDemo", false, null, alAddWrapListListView1);
		}

		// special orders, non-special orders, dispensed and not dispensed filters
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			// Shared by checkBox1 to checkBox4. While listView1 is shown, the order rows are
			// rebuilt from fpds using the location and both checkbox pairs.
			if (listView1.Visible)
			{
				alAddWrapListListView1 = null;
				listView1.Items.Clear();
				int location = getLocationID();
				List<int> acctids = null;

				for (int c = 0; c < fpds.Length; c++)
				{
					bool specOrder = CNIcomponent.getBoolFromXML(fpds[c].xml, "B");
					bool isDispensed = fpds[c].dispday.HasValue;

					// A record is kept only when both its order kind and its dispensed state are
					// allowed. checkBox1 keeps special orders (flag B in the XML), checkBox2 the
					// others, checkBox3 dispensed ones (dispday set) and checkBox4 undispensed
					// ones. With only checkBox1 and checkBox4 checked, only undispensed special
					// orders remain; unchecking both boxes of a pair empties the list.
					if (((location == 0) || (fpds[c].locid == location)) && ((specOrder && checkBox1.Checked || !specOrder && checkBox2.Checked)) &&
						((isDispensed && checkBox3.Checked) || (!isDispensed && checkBox4.Checked))
					)
					{
						if (fpds[c].acctid > 0) ValneVo.Add(ref acctids, fpds[c].acctid);
						addItem(fpds[c]);
					}
				}

				if (ValneVo.NotNullOrEmpty(acctids))
				{
					AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctids, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.PATIENT_ACCT_INFO);
					al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.PATIENT_ACCT_INFO, NORMETOAdmin.DataType.FRAME_PAGE_DATA });
					al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.PATIENT_ID_AND_NAME });
					al.description = "Patient Demographics and Frame Page Data details";
					AuditLog_RecordAction.AddWrapper addWrap = new AuditLog_RecordAction.AddWrapper(al);
					AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.DISPLAY, "Displaying", "in list");
					ValneVo.Add(ref alAddWrapListListView1, addWrap);
				}
			}
			else if (listView4.Visible)
			{
				// The status change list applies the same checkboxes, so it is rebuilt through its
				// own handler.
				checkBox5_CheckedChanged(null, null);
			}
			else
			{
				// At the status count level, the counts are recomputed from scratch.
				workCompleted(null, null);
			}
		}

		// status change report
		private void checkBox5_CheckedChanged(object sender, EventArgs e)
		{
			// Leaves the order list first, so listView4 takes the place of the status counts.
			if (button3.Visible) button3_Click(null, null);

			int location = getLocationID();

			if (checkBox5.Checked)
			{
				if (flog == null)// load the frame log between the report dates once
				{
					flog = admin.getFrameLog(sday, eday, ref alAddWrapFlog);
				}

				alAddWrapListView4 = null;
				listView4.Items.Clear();

				List<int> acctids = null;

				if (flog != null)
				{
					for (int c = 0; c < fpds.Length; c++)
					{
						if ((location == 0) || (location == fpds[c].locid))
						{
							bool specOrder = CNIcomponent.getBoolFromXML(fpds[c].xml, "B");
							bool isDispensed = fpds[c].dispday.HasValue;
							if ((specOrder && checkBox1.Checked || !specOrder && checkBox2.Checked) && ((isDispensed && checkBox3.Checked) || (!isDispensed && checkBox4.Checked)))
							{
								// Row layout for statusDefs {Ordered, Received}: name, current
								// status, Ordered time, Received time, then the hidden fpds index
								// c that listView4_DoubleClick reads.
								int numStrings = statusDefs.Length + 3;
								string[] item = new string[numStrings];
								AuditLog_RecordAction.AddWrapper al = null;

								item[0] = admin.getPatientName(fpds[c].acctid, ref al);
								if (fpds[c].acctid > 0) ValneVo.Add(ref acctids, fpds[c].acctid);
								item[1] = fpds[c].status;

								item[statusDefs.Length + 2] = c.ToString();
								
								var found = false;

								// For each status column, type 3 log entries of this account and
								// frame page are scanned in flog order. A note ending with the
								// status name fills the cell and stops that scan. A note starting
								// with it fills the cell only while found is false, and found is
								// never reset between columns.
								for (int n = 0; n < statusDefs.Length; n++)
								{
									item[n + 2] = "";
									for (int p = 0; p < flog.Length; p++)
									{ 
										if (!found && flog[p].type == 3 && flog[p].acctid == fpds[c].acctid && fpds[c].fpid == flog[p].fpid && flog[p].notes.StartsWith(statusDefs[n]))
										{
											item[n + 2] = NORMETOAdmin.displayDate(flog[p].day) + " " + NORMETOAdmin.displayTime(flog[p].dtime);
											found = true;
										}

										if (flog[p].type == 3 && flog[p].acctid == fpds[c].acctid && fpds[c].fpid == flog[p].fpid && flog[p].notes.EndsWith(statusDefs[n]))
										{
											item[n + 2] = NORMETOAdmin.displayDate(flog[p].day) + " " + NORMETOAdmin.displayTime(flog[p].dtime);
											break;
										}
									}
								}

								// When no type 3 note started with any status, type 0 entries are
								// used instead. The inner condition does not depend on k, so the
								// loop always breaks at k = 0 and only the first status column is
								// written. With several matching entries, the last one in flog
								// order stays.
								if (!found)
								{
									for (int p = 0; p < flog.Length; p++)
									{
										for (int k = 0; k < statusDefs.Length; k++)
										{
											if (flog[p].type == 0 && flog[p].acctid == fpds[c].acctid && fpds[c].fpid == flog[p].fpid)
											{
												item[k + 2] = NORMETOAdmin.displayDate(flog[p].day) + " " + NORMETOAdmin.displayTime(flog[p].dtime);
												break;
											}
										}
									}
								}

								listView4.Items.Add(new ListViewItem(item));
							}
						}
					}
				}

				// listView4 replaces listView2 even when flog is null, in which case it shows an
				// empty list.
				listView4.Visible = true;
				listView2.Visible = false;

				if (ValneVo.NotNullOrEmpty(acctids))
				{
					AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctids, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.PATIENT_ACCT_INFO);
					al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.PATIENT_ACCT_INFO, NORMETOAdmin.DataType.FRAME_PAGE_DATA });
					al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.PATIENT_ID_AND_NAME });
					al.description = "Patient name and Frame Page Data details";
					alAddWrapListView4 = new AuditLog_RecordAction.AddWrapper(al);
					AuditLog_RecordAction.convertAndAdd2(alAddWrapListView4, NORMETOAdmin.DataActionType.DISPLAY, "Displaying", "in list");
				}
			}
			else
			{
				// Unchecking returns to the status counts, and listView2_VisibleChanged then
				// updates Back.
				listView4.Visible = false;
				listView2.Visible = true;
			}
		}

		private void showDeletedCB_CheckedChanged(object sender, EventArgs e)
		{
			// Also wired to showAllCB. repType 1 rebuilds the wrappers, then replays the
			// drill-down to the level on screen with forced reloads that do not change visibility.
			// Each deeper list is refilled from the remembered choices while the current view
			// stays in place.
			bool showDel = showDeletedCB.Checked;
			if (repType == 1)
			{
				reloadData(showDel);

				if (listView2.Visible)
				{
					displayLvBrandSales(true);
				}
				else if (listView3.Visible)
				{
					displayLvBrandSales(false);
					// listView2_DoubleClick refills listView3 and listView3_DoubleClick refills
					// lvFrames, so both lower levels match the new data.
					listView2_DoubleClick(true, false);
					listView3_DoubleClick(true, false);
				}
				else if (lvFrames.Visible)
				{
					displayLvBrandSales(false);
					listView2_DoubleClick(true, false);
					listView3_DoubleClick(true, false);
				}
				else if (listView1.Visible)
				{
					displayLvBrandSales(false);
					listView2_DoubleClick(true, false);
					listView3_DoubleClick(true, false);
					// The lvFrames choice is replayed as well, so listView1 is refilled too.
					lvFrames_DoubleClick(true, false);
				}
			}
			else if (repType == 5)
			{
				// repType 5 rebuilds and refilters the ranked list without changing which list is
				// shown.
				reloadData(showDel);
				displayLvBrandSales(false);
			}
			else
			{
				// Other kinds redisplay the status counts and, if the order list is open, replay
				// the remembered status.
				if (listView2.Visible)
				{
					displayLvBrandSales(true);
				}
				else if (listView1.Visible)
				{
					displayLvBrandSales(false);
					listView2_DoubleClick(true, false);
				}
			}
		}

		// clears the main list and its sorter
		private void clear()
		{
			listView1.Items.Clear();
			listView1.ListViewItemSorter = null;
		}

		// sorts by the clicked column, toggling the direction when the same column is clicked again
		private void columnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			var lv = (ListView) sender;
			// Clicking the column sorted last flips the direction, while a new column keeps the
			// current direction. Because pop_up is shared, clicking column 2 of listView3 after
			// column 2 of listView2 also flips it.
			if (pop_up == e.Column)
			{
				ascend = !ascend;
			}

			pop_up = e.Column;
			lv.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			clear();
			ascend = false;
			columnClick(null, new System.Windows.Forms.ColumnClickEventArgs(0));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		// loads the report data in the background
		public virtual void doWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Runs on the worker thread, so it only fetches data into fields and touches no
			// control; workCompleted builds the lists afterwards. Each loader also fills the audit
			// wrapper passed by ref.
			if (repType == 1 || repType == 5)
			{
				t = admin.getFrameTrans(sday, eday, ref alAddWrapT);
				ins = admin.getInsurances();
			}
			else if (repType == 0)
			{
				fpds = admin.getFramePageData(sday, eday, ref alAddWrapFpds);
			}
			else if (repType == 2)
			{
				fpds = admin.getFramePageDataExpected(sday, eday, ref alAddWrapFpds);
			}
			else if (repType == 3)
			{
				fpds = admin.getFramePageDataDispensed(sday, eday, ref alAddWrapFpds);
			}
			else if (repType == 4)
			{
				framelogs = admin.getFrameLog(sday, eday, ref alAddWrapFrameLogs);
			}
		}

		private string getFrameInfo(Frame f)
		{
			return f.manufacturer + ": " + f.collection + ": " + f.name + ": " + f.color;
		}

		/// <summary>
		/// Location filter value: 1 on a single-location install or with nothing selected, 0 for
		/// entry 0 of cmbLocation (all locations), otherwise the locid of the selected NORMETOLocation.
		/// </summary>
		private int getLocationID()
		{
			if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
			{
				return 1;
			}
			else if (admin.multiLocation && cmbLocation.SelectedIndex == 0)
			{
				return 0;
			}
			else return ((NORMETOLocation) cmbLocation.SelectedItem).locid;
		}

		private string getOptician(int empid)
		{
			// Employee ids below 1 give an empty name. An id missing from emps gives Not Found
			// plus the id, for example Not Found 42.
			if (empid < 1)
			{
				return "";
			}
			else
			{
				// emps is loaded on first use and shared with fillOutEmpAndInsComboBoxes, so
				// whichever method loads it first decides which employees can be found.
				if (emps == null)
				{
					emps = admin.getAllEmps();
				}

				for (int c = 0; c < emps.Length; c++)
				{
					if (emps[c].empid == empid)
					{
						return emps[c].ToString();
					}
				}
				return "Not Found " + empid;
			}
		}

		private long getPaymentAmnt(Trans t)
		{
			return 0L;
		}

		private string getPaymentType(Trans t)
		{
			return "";
		}

		/// <summary>
		/// checkBox1 to checkBox4 share checkBox1_CheckedChanged, and showAllCB shares
		/// showDeletedCB_CheckedChanged. The four filter checkboxes, checkBox5, chkOrderType, Print
		/// and Print to File start disabled and are enabled once data is displayed.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_inv));
			this.button1 = new System.Windows.Forms.Button();
			this.label39 = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.button2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.button3 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.cmbLocation = new System.Windows.Forms.ComboBox();
			this.label56 = new System.Windows.Forms.Label();
			this.printPatientInfoBtn = new System.Windows.Forms.Button();
			this.listView4 = new NORMETOListView();
			this.listView1 = new NORMETOListView();
			this.listView3 = new NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.listView2 = new NORMETOListView();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.exportExcelBtn = new System.Windows.Forms.Button();
			this.lvFrames = new NORMETOListView();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader50 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader51 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
			this.showDeletedCB = new System.Windows.Forms.CheckBox();
			this.showAllCB = new System.Windows.Forms.CheckBox();
			this.cmbManu = new System.Windows.Forms.ComboBox();
			this.cmbSeries = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblLoadingReport = new System.Windows.Forms.Label();
			this.lblBSWSLine1 = new System.Windows.Forms.Label();
			this.lblBSWSLine2 = new System.Windows.Forms.Label();
			this.chkOrderType = new System.Windows.Forms.CheckBox();
			this.showWhenNoneInInvCB = new System.Windows.Forms.CheckBox();
			this.cmbEmp = new System.Windows.Forms.ComboBox();
			this.lblEmp = new System.Windows.Forms.Label();
			this.lblIns = new System.Windows.Forms.Label();
			this.cmbIns = new System.Windows.Forms.ComboBox();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.cmbLab = new System.Windows.Forms.ComboBox();
			this.lblLab = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.BackColor = System.Drawing.Color.Navy;
			this.button1.Enabled = false;
			this.button1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(865, 24);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 22);
			this.button1.TabIndex = 57;
			this.button1.Text = "Print";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label39
			// 
			this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label39.Location = new System.Drawing.Point(4, 8);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(340, 24);
			this.label39.TabIndex = 58;
			this.label39.Text = "Date:";
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Enabled = false;
			this.checkBox1.Location = new System.Drawing.Point(55, 77);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(118, 24);
			this.checkBox1.TabIndex = 69;
			this.checkBox1.Text = "Special Orders";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Enabled = false;
			this.checkBox2.Location = new System.Drawing.Point(171, 77);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(144, 24);
			this.checkBox2.TabIndex = 70;
			this.checkBox2.Text = "Non-Special Orders";
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// checkBox3
			// 
			this.checkBox3.Checked = true;
			this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox3.Enabled = false;
			this.checkBox3.Location = new System.Drawing.Point(321, 77);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(88, 24);
			this.checkBox3.TabIndex = 71;
			this.checkBox3.Text = "Dispensed";
			this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// checkBox4
			// 
			this.checkBox4.Checked = true;
			this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox4.Enabled = false;
			this.checkBox4.Location = new System.Drawing.Point(415, 77);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(112, 24);
			this.checkBox4.TabIndex = 72;
			this.checkBox4.Text = "Not Dispensed";
			this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.BackColor = System.Drawing.Color.Navy;
			this.button2.Enabled = false;
			this.button2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(865, 45);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(104, 22);
			this.button2.TabIndex = 73;
			this.button2.Text = "Print to File";
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(386, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(137, 19);
			this.label1.TabIndex = 74;
			this.label1.Text = "Inventory Report";
			// 
			// button3
			// 
			this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button3.BackColor = System.Drawing.Color.Navy;
			this.button3.ForeColor = System.Drawing.Color.White;
			this.button3.Location = new System.Drawing.Point(829, 74);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 76;
			this.button3.Text = "Back";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Visible = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(0, 16);
			this.label2.TabIndex = 78;
			// 
			// checkBox5
			// 
			this.checkBox5.AutoSize = true;
			this.checkBox5.Enabled = false;
			this.checkBox5.Location = new System.Drawing.Point(533, 47);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(202, 20);
			this.checkBox5.TabIndex = 79;
			this.checkBox5.Text = "Display Status Change Report";
			this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
			// 
			// cmbLocation
			// 
			this.cmbLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLocation.Enabled = false;
			this.cmbLocation.Location = new System.Drawing.Point(634, 12);
			this.cmbLocation.Name = "cmbLocation";
			this.cmbLocation.Size = new System.Drawing.Size(189, 24);
			this.cmbLocation.TabIndex = 501;
			this.cmbLocation.Visible = false;
			// 
			// label56
			// 
			this.label56.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label56.AutoSize = true;
			this.label56.Location = new System.Drawing.Point(574, 16);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(57, 16);
			this.label56.TabIndex = 502;
			this.label56.Text = "Location";
			this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label56.Visible = false;
			// 
			// printPatientInfoBtn
			// 
			this.printPatientInfoBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.printPatientInfoBtn.BackColor = System.Drawing.Color.Navy;
			this.printPatientInfoBtn.ForeColor = System.Drawing.Color.White;
			this.printPatientInfoBtn.Location = new System.Drawing.Point(758, 523);
			this.printPatientInfoBtn.Name = "printPatientInfoBtn";
			this.printPatientInfoBtn.Size = new System.Drawing.Size(202, 24);
			this.printPatientInfoBtn.TabIndex = 503;
			this.printPatientInfoBtn.Text = "Print Patient Info To File";
			this.printPatientInfoBtn.UseVisualStyleBackColor = false;
			this.printPatientInfoBtn.Click += new System.EventHandler(this.button4_Click);
			// 
			// listView4
			// 
			this.listView4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView4.FullRowSelect = true;
			this.listView4.GridLines = true;
			this.listView4.Location = new System.Drawing.Point(9, 104);
			this.listView4.Name = "listView4";
			this.listView4.Size = new System.Drawing.Size(960, 413);
			this.listView4.TabIndex = 80;
			this.listView4.UseCompatibleStateImageBehavior = false;
			this.listView4.View = View.Details;
			this.listView4.Visible = false;
			this.listView4.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
			this.listView4.DoubleClick += new System.EventHandler(this.listView4_DoubleClick);
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(8, 104);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(961, 413);
			this.listView1.TabIndex = 64;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = View.Details;
			this.listView1.VisibleChanged += new System.EventHandler(this.listView1_VisibleChanged);
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
			// 
			// listView3
			// 
			this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader8,
			this.columnHeader28,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader5,
			this.columnHeader16,
			this.columnHeader17,
			this.columnHeader18,
			this.columnHeader19,
			this.columnHeader20});
			this.listView3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView3.FullRowSelect = true;
			this.listView3.GridLines = true;
			this.listView3.Location = new System.Drawing.Point(8, 104);
			this.listView3.MultiSelect = false;
			this.listView3.Name = "listView3";
			this.listView3.Size = new System.Drawing.Size(961, 413);
			this.listView3.TabIndex = 77;
			this.listView3.UseCompatibleStateImageBehavior = false;
			this.listView3.View = View.Details;
			this.listView3.Visible = false;
			this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Quantity Sold";
			this.columnHeader1.Width = 112;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Quantity Available";
			this.columnHeader8.Width = 112;
			// 
			// columnHeader28
			// 
			this.columnHeader28.Text = "Quantity ReOrder";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Collection";
			this.columnHeader2.Width = 300;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Total Patient Balance";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Total Insurance Balance";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader4.Width = 100;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Total Balance";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 100;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "Total Cost";
			this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader16.Width = 100;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "Total Profit";
			this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader17.Width = 100;
			// 
			// columnHeader18
			// 
			this.columnHeader18.Text = "Margin";
			this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader18.Width = 100;
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "Average Profit";
			this.columnHeader19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader19.Width = 100;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "% of Total Profit";
			this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader20.Width = 100;
			// 
			// listView2
			// 
			this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader6,
			this.columnHeader7});
			this.listView2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView2.FullRowSelect = true;
			this.listView2.GridLines = true;
			this.listView2.Location = new System.Drawing.Point(8, 104);
			this.listView2.MultiSelect = false;
			this.listView2.Name = "listView2";
			this.listView2.Size = new System.Drawing.Size(961, 413);
			this.listView2.TabIndex = 75;
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.View = View.Details;
			this.listView2.Visible = false;
			this.listView2.VisibleChanged += new System.EventHandler(this.listView2_VisibleChanged);
			this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Status";
			this.columnHeader6.Width = 551;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Quantity Sold";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader7.Width = 200;
			// 
			// exportExcelBtn
			// 
			this.exportExcelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exportExcelBtn.BackColor = System.Drawing.Color.Navy;
			this.exportExcelBtn.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.exportExcelBtn.ForeColor = System.Drawing.Color.White;
			this.exportExcelBtn.Location = new System.Drawing.Point(865, 2);
			this.exportExcelBtn.Name = "exportExcelBtn";
			this.exportExcelBtn.Size = new System.Drawing.Size(104, 22);
			this.exportExcelBtn.TabIndex = 504;
			this.exportExcelBtn.Text = "Export Excel";
			this.exportExcelBtn.UseVisualStyleBackColor = false;
			this.exportExcelBtn.Click += new System.EventHandler(this.button5_Click);
			// 
			// lvFrames
			// 
			this.lvFrames.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.lvFrames.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvFrames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader9,
			this.columnHeader21,
			this.columnHeader27,
			this.columnHeader10,
			this.columnHeader11,
			this.columnHeader12,
			this.columnHeader50,
			this.columnHeader51,
			this.columnHeader13,
			this.columnHeader14,
			this.columnHeader15,
			this.columnHeader22,
			this.columnHeader23,
			this.columnHeader24,
			this.columnHeader25,
			this.columnHeader26});
			this.lvFrames.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lvFrames.FullRowSelect = true;
			this.lvFrames.GridLines = true;
			this.lvFrames.Location = new System.Drawing.Point(8, 104);
			this.lvFrames.MultiSelect = false;
			this.lvFrames.Name = "lvFrames";
			this.lvFrames.Size = new System.Drawing.Size(961, 413);
			this.lvFrames.TabIndex = 505;
			this.lvFrames.UseCompatibleStateImageBehavior = false;
			this.lvFrames.View = View.Details;
			this.lvFrames.Visible = false;
			this.lvFrames.DoubleClick += new System.EventHandler(this.lvFrames_DoubleClick);
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Quantity Sold";
			this.columnHeader9.Width = 44;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "Quantity Available";
			this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader21.Width = 44;
			// 
			// columnHeader27
			// 
			this.columnHeader27.Text = "Quantity ReOrder";
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "UPC";
			this.columnHeader10.Width = 135;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Name";
			this.columnHeader11.Width = 200;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Brand";
			this.columnHeader12.Width = 147;
			// 
			// columnHeader50
			// 
			this.columnHeader50.Text = "Color";
			this.columnHeader50.Width = 100;
			// 
			// columnHeader51
			// 
			this.columnHeader51.Text = "Size";
			this.columnHeader51.Width = 84;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Total Patient Balance";
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader13.Width = 100;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Total Insurance Balance";
			this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader14.Width = 100;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "Total Balance";
			this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader15.Width = 100;
			// 
			// columnHeader22
			// 
			this.columnHeader22.Text = "Total Cost";
			this.columnHeader22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader22.Width = 100;
			// 
			// columnHeader23
			// 
			this.columnHeader23.Text = "Total Profit";
			this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader23.Width = 100;
			// 
			// columnHeader24
			// 
			this.columnHeader24.Text = "Margin";
			this.columnHeader24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader24.Width = 100;
			// 
			// columnHeader25
			// 
			this.columnHeader25.Text = "Average Profit";
			this.columnHeader25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader25.Width = 100;
			// 
			// columnHeader26
			// 
			this.columnHeader26.Text = "% of Total Profit";
			this.columnHeader26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader26.Width = 100;
			// 
			// showDeletedCB
			// 
			this.showDeletedCB.AutoSize = true;
			this.showDeletedCB.Location = new System.Drawing.Point(55, 80);
			this.showDeletedCB.Name = "showDeletedCB";
			this.showDeletedCB.Size = new System.Drawing.Size(107, 20);
			this.showDeletedCB.TabIndex = 506;
			this.showDeletedCB.Text = "Show Deleted";
			this.showDeletedCB.CheckedChanged += new System.EventHandler(this.showDeletedCB_CheckedChanged);
			this.showDeletedCB.VisibleChanged += new System.EventHandler(this.showDeletedCB_VisibleChanged);
			// 
			// showAllCB
			// 
			this.showAllCB.AutoSize = true;
			this.showAllCB.Location = new System.Drawing.Point(171, 80);
			this.showAllCB.Name = "showAllCB";
			this.showAllCB.Size = new System.Drawing.Size(77, 20);
			this.showAllCB.TabIndex = 507;
			this.showAllCB.Text = "Show All";
			this.showAllCB.CheckedChanged += new System.EventHandler(this.showDeletedCB_CheckedChanged);
			// 
			// cmbManu
			// 
			this.cmbManu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbManu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbManu.Enabled = false;
			this.cmbManu.Location = new System.Drawing.Point(634, 38);
			this.cmbManu.Name = "cmbManu";
			this.cmbManu.Size = new System.Drawing.Size(189, 24);
			this.cmbManu.TabIndex = 508;
			this.cmbManu.Visible = false;
			// 
			// cmbSeries
			// 
			this.cmbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSeries.Enabled = false;
			this.cmbSeries.Location = new System.Drawing.Point(634, 64);
			this.cmbSeries.Name = "cmbSeries";
			this.cmbSeries.Size = new System.Drawing.Size(189, 24);
			this.cmbSeries.TabIndex = 509;
			this.cmbSeries.Visible = false;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(548, 42);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(83, 16);
			this.label3.TabIndex = 510;
			this.label3.Text = "Manufacturer";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.Visible = false;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(586, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(45, 16);
			this.label4.TabIndex = 511;
			this.label4.Text = "Series";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label4.Visible = false;
			// 
			// lblLoadingReport
			// 
			this.lblLoadingReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLoadingReport.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLoadingReport.Location = new System.Drawing.Point(8, 104);
			this.lblLoadingReport.Name = "lblLoadingReport";
			this.lblLoadingReport.Size = new System.Drawing.Size(972, 443);
			this.lblLoadingReport.TabIndex = 512;
			this.lblLoadingReport.Text = "Loading Report...";
			this.lblLoadingReport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblLoadingReport.Visible = false;
			// 
			// lblBSWSLine1
			// 
			this.lblBSWSLine1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBSWSLine1.Location = new System.Drawing.Point(12, 58);
			this.lblBSWSLine1.Name = "lblBSWSLine1";
			this.lblBSWSLine1.Size = new System.Drawing.Size(537, 20);
			this.lblBSWSLine1.TabIndex = 513;
			this.lblBSWSLine1.Text = "Manufacturer - Series";
			this.lblBSWSLine1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblBSWSLine1.Visible = false;
			// 
			// lblBSWSLine2
			// 
			this.lblBSWSLine2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBSWSLine2.Location = new System.Drawing.Point(12, 80);
			this.lblBSWSLine2.Name = "lblBSWSLine2";
			this.lblBSWSLine2.Size = new System.Drawing.Size(537, 20);
			this.lblBSWSLine2.TabIndex = 514;
			this.lblBSWSLine2.Text = "Name - Color - Size";
			this.lblBSWSLine2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblBSWSLine2.Visible = false;
			// 
			// chkOrderType
			// 
			this.chkOrderType.AutoSize = true;
			this.chkOrderType.Enabled = false;
			this.chkOrderType.Location = new System.Drawing.Point(533, 66);
			this.chkOrderType.Name = "chkOrderType";
			this.chkOrderType.Size = new System.Drawing.Size(149, 20);
			this.chkOrderType.TabIndex = 515;
			this.chkOrderType.Text = "Group By Order Type";
			this.chkOrderType.CheckedChanged += new System.EventHandler(this.chkOrderType_CheckedChanged);
			// 
			// showWhenNoneInInvCB
			// 
			this.showWhenNoneInInvCB.AutoSize = true;
			this.showWhenNoneInInvCB.Checked = true;
			this.showWhenNoneInInvCB.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showWhenNoneInInvCB.Location = new System.Drawing.Point(297, 79);
			this.showWhenNoneInInvCB.Name = "showWhenNoneInInvCB";
			this.showWhenNoneInInvCB.Size = new System.Drawing.Size(200, 20);
			this.showWhenNoneInInvCB.TabIndex = 515;
			this.showWhenNoneInInvCB.Text = "Show When None in Inventory";
			this.showWhenNoneInInvCB.CheckedChanged += new System.EventHandler(this.showWhenNoneInInvCB_CheckedChanged);
			// 
			// cmbEmp
			// 
			this.cmbEmp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbEmp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEmp.Enabled = false;
			this.cmbEmp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbEmp.Location = new System.Drawing.Point(123, 521);
			this.cmbEmp.Name = "cmbEmp";
			this.cmbEmp.Size = new System.Drawing.Size(265, 23);
			this.cmbEmp.TabIndex = 516;
			this.cmbEmp.Visible = false;
			// 
			// lblEmp
			// 
			this.lblEmp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblEmp.AutoSize = true;
			this.lblEmp.Location = new System.Drawing.Point(20, 523);
			this.lblEmp.Name = "lblEmp";
			this.lblEmp.Size = new System.Drawing.Size(103, 16);
			this.lblEmp.TabIndex = 517;
			this.lblEmp.Text = "Sales Employee";
			this.lblEmp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblEmp.Visible = false;
			// 
			// lblIns
			// 
			this.lblIns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblIns.AutoSize = true;
			this.lblIns.Location = new System.Drawing.Point(407, 523);
			this.lblIns.Name = "lblIns";
			this.lblIns.Size = new System.Drawing.Size(64, 16);
			this.lblIns.TabIndex = 518;
			this.lblIns.Text = "Insurance";
			this.lblIns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblIns.Visible = false;
			// 
			// cmbIns
			// 
			this.cmbIns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbIns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIns.Enabled = false;
			this.cmbIns.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbIns.Location = new System.Drawing.Point(472, 521);
			this.cmbIns.Name = "cmbIns";
			this.cmbIns.Size = new System.Drawing.Size(265, 23);
			this.cmbIns.TabIndex = 519;
			this.cmbIns.Visible = false;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.BackColor = System.Drawing.Color.Navy;
			this.btnRefresh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRefresh.ForeColor = System.Drawing.Color.White;
			this.btnRefresh.Location = new System.Drawing.Point(908, 67);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(61, 22);
			this.btnRefresh.TabIndex = 520;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = false;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// cmbLab
			// 
			this.cmbLab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbLab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLab.Enabled = false;
			this.cmbLab.Location = new System.Drawing.Point(42, 50);
			this.cmbLab.Name = "cmbLab";
			this.cmbLab.Size = new System.Drawing.Size(205, 24);
			this.cmbLab.TabIndex = 521;
			this.cmbLab.Visible = false;
			// 
			// lblLab
			// 
			this.lblLab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblLab.AutoSize = true;
			this.lblLab.Location = new System.Drawing.Point(9, 55);
			this.lblLab.Name = "lblLab";
			this.lblLab.Size = new System.Drawing.Size(29, 16);
			this.lblLab.TabIndex = 522;
			this.lblLab.Text = "Lab";
			this.lblLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLab.Visible = false;
			// 
			// repPage_inv
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(992, 547);
			this.Controls.Add(this.lblLab);
			this.Controls.Add(this.cmbLab);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.cmbIns);
			this.Controls.Add(this.lblIns);
			this.Controls.Add(this.lblEmp);
			this.Controls.Add(this.cmbEmp);
			this.Controls.Add(this.showWhenNoneInInvCB);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cmbSeries);
			this.Controls.Add(this.showAllCB);
			this.Controls.Add(this.showDeletedCB);
			this.Controls.Add(this.lvFrames);
			this.Controls.Add(this.exportExcelBtn);
			this.Controls.Add(this.printPatientInfoBtn);
			this.Controls.Add(this.cmbLocation);
			this.Controls.Add(this.label56);
			this.Controls.Add(this.listView4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label39);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.listView3);
			this.Controls.Add(this.listView2);
			this.Controls.Add(this.checkBox5);
			this.Controls.Add(this.checkBox4);
			this.Controls.Add(this.checkBox3);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.cmbManu);
			this.Controls.Add(this.lblLoadingReport);
			this.Controls.Add(this.lblBSWSLine2);
			this.Controls.Add(this.lblBSWSLine1);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Navy;
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1008, 585);
			this.Name = "repPage_inv";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Inventory Report";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void listView1_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a row opens the record behind it. What is read from the row depends
			// on the report kind.
			if (listView1.SelectedItems.Count > 0)
			{
				if (repType == 1)
				{
					// repType 1 ignores rows whose third cell is TOTAL. The account id comes from
					// a Trans stored in Tag, or else from subitem 3, and the invoice id from
					// subitem 6. The patient data view opens in the main window, and a
					// NORMETOException is ignored.
					if (!string.Equals(listView1.SelectedItems[0].SubItems[2].Text, "TOTAL"))
					{
						bool trans = false;
						int acctid = 0;

						if (listView1.SelectedItems[0].Tag != null)
						{
							if (listView1.SelectedItems[0].Tag is Trans)
							{
								trans = true;
								Trans t = (Trans) listView1.SelectedItems[0].Tag;
								acctid = t.acctid;

							}
						}

						if (!trans)
						{
							acctid = int.Parse(listView1.SelectedItems[0].SubItems[3].Text);
						}

						int invid = int.Parse(
							listView1.SelectedItems[0].SubItems[6].Text);

						try
						{
							admin.loadMainEH(null,
								new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.PATIENT_DATA, acctid, invid));
						}
						catch (NORMETOException)
						{
						}
					}
				}
				else if ((repType == 0) || (repType == 2) || (repType == 3))
				{
					// Hidden cells 13 and 14, written by addItem, give the account and frame page
					// that framesPage opens.
					int acctid = int.Parse(listView1.SelectedItems[0].SubItems[13].Text);
					int fpid = int.Parse(listView1.SelectedItems[0].SubItems[14].Text);
					new framesPage(admin, acctid, null, 0, fpid);
				}
				else if((repType == 5) && (!deeperBWSell))
				{
					//best/worst-selling list -> detail of the selected frame's sales
					if (listView1.SelectedItems.Count > 0 && listView1.SelectedItems[0].Tag != null && ((InventoryItemWrapper)(listView1.SelectedItems[0].Tag)).transList != null && ((InventoryItemWrapper)(listView1.SelectedItems[0].Tag)).transList.Count > 0)
                    {
                        // Only rows tagged by fillOutBestSellingWorstSelling, which tags frames
                        // that have sales, open the sales detail. Unsold frames do nothing.
                        deeperBWSell = true;
						fillOutBSWSDeeper(((InventoryItemWrapper)(listView1.SelectedItems[0].Tag)));
                    }
				}
			}
		}

		private void listView1_VisibleChanged(object sender, EventArgs e)
		{
			// For every kind except 1 and 5, the patient info export is offered exactly while
			// listView1 is shown.
			if (repType != 1 && repType != 5)
			{
				printPatientInfoBtn.Visible = listView1.Visible;
				printPatientInfoBtn.Enabled = listView1.Visible;
			}
		}

		private void listView2_DoubleClick(bool forced, bool makeVisible)
		{
			// Passes the flags as the sender, so the event handler below can tell a replay from a
			// real double-click.
			ListViewReloadWrapper wrap = new ListViewReloadWrapper(forced, makeVisible);
			listView2_DoubleClick(wrap, null);
		}

		// manufacturer / status list -> collection list or order list
		private void listView2_DoubleClick(object sender, System.EventArgs e)
		{
			// A ListViewReloadWrapper sender marks a replay. forced means reuse the remembered
			// selection, and makeVisible false means leave visibility as it is.
			bool showDeleted = showDeletedCB.Checked;
			bool forced = false;
			bool makeVisib = true;
			bool fake = true;
			if (sender == null) fake = false;
			else if ((sender is ListViewReloadWrapper) == false) fake = false;
			ListViewReloadWrapper wrap = null;
			if (fake)
			{
				wrap = (ListViewReloadWrapper) sender;
				forced = wrap.forced;
				makeVisib = wrap.makeVisible;
			}

			int locationID = getLocationID();

			if (repType == 1)
			{
				bool check = false;
				// For a real click, the TOTAL check reads the manufacturer column (subitem 3) and
				// is remembered for later replays.
				if (!forced)
				{
					if (listView2.SelectedItems.Count < 1) return;
					check = string.Equals(listView2.SelectedItems[0].SubItems[3].Text, "TOTAL");
					listView2_lastSelected_wasTotal = check;
				}
				else
				{
					check = listView2_lastSelected_wasTotal;
				}

				if (makeVisib)
				{
					listView2.Visible = false;
				}

				alAddWrapListView3 = null;
				listView3.Items.Clear();

				InventoryStats stats = new InventoryStats();
				// The TOTAL row shows the frames of every manufacturer straight away, and
				// listView3 stays empty.
				if (check)
				{
					//the TOTAL row was clicked: show the frames of all manufacturers
					listView3_DoubleClick(manWrapList, e);
				}
				else
				{
					InvManWrapper man = null;
					if (wrap == null)
					{
						//a manufacturer row was clicked
						man = (InvManWrapper) listView2.SelectedItems[0].Tag;
						listView2_lastSelected_manName = man.man.name;
					}
					else
					{
						// On replay, the manufacturer is found again by its remembered name.
						// manWrapList is first sorted by name with the same comparer the lookup
						// uses, and it stays name-sorted afterwards.
						if (listView2_lastSelected_manName == null || manWrapList == null) return;
						if (manWrapList.Count < 1) return;
						InvManWrapper imwTemp = new InvManWrapper(listView2_lastSelected_manName);
						ValneVo.Sort(ref manWrapList, InvManWrapper.CompareName());
						var imwTemp2 = ValneVo.SearchList_GetFirstMatching(imwTemp, manWrapList,  InvManWrapper.CompareName(), false);
						if (imwTemp2 == null) return;
						man = imwTemp2;
					}

					List<int> acctids = null;
					if (man != null)
					{
						if (ValneVo.NotNullOrEmpty(man.collWrapList))
						{
							foreach (CollectionWrapper cw in man.collWrapList)
							{
								// With showAllCB unchecked, collections with nothing sold are
								// skipped and also left out of the TOTAL row.
								if (showAllCB.Checked == false && cw.stats.quantSold == 0) continue;

								if (ValneVo.NotNullOrEmpty(cw.itemWrapList))
								{
									foreach (InventoryItemWrapper iiw in cw.itemWrapList)
									{
										if (ValneVo.NotNullOrEmpty(iiw.transList))
										{
											foreach (TransWrapper tw in iiw.transList)
											{
												if (tw.trans != null && tw.trans.acctid > 0)
													ValneVo.Add(ref acctids, tw.trans.acctid);
											}
										}
									}
								}

								//aggregate the totals for the TOTAL row at the bottom
								stats.addStats(cw.stats);
								//the collection wrapper is kept in the row for the next level
								string[] column = new string[12];
								column[0] = cw.stats.quantSold.ToString();
								column[1] = cw.stats.quantAvail.ToString();
								column[2] = cw.stats.reOrder.ToString();
								column[3] = cw.collection;
								column[4] = NORMETOAdmin.displayMoney(cw.stats.pat_tot);
								column[5] = NORMETOAdmin.displayMoney(cw.stats.ins_tot);
								column[6] = NORMETOAdmin.displayMoney(cw.stats.amt_tot);
								column[7] = NORMETOAdmin.displayMoney(cw.stats.cost);
								column[8] = NORMETOAdmin.displayMoney(cw.stats.profit);
								column[9] = NORMETOAdmin.displayPercentage(cw.stats.margin);
								column[10] = NORMETOAdmin.displayMoney(cw.stats.aveProfit);
								column[11] = NORMETOAdmin.displayPercentage(cw.stats.percentTotal);
								ListViewItem addLvItem = new ListViewItem(column);
								// The Tag keeps the collection wrapper for listView3_DoubleClick.
								addLvItem.Tag = cw;
								listView3.Items.Add(addLvItem);
							}
						}
					}

					//TOTAL row
					string[] columnBlue = new string[12];
					// The TOTAL row sums only the collections shown. Its Tag holds the
					// manufacturer, so listView3_DoubleClick can list all of that manufacturer's
					// collections.
					columnBlue[0] = stats.quantSold.ToString();
					columnBlue[1] = stats.quantAvail.ToString();
					columnBlue[2] = stats.reOrder.ToString();
					columnBlue[3] = "TOTAL";
					columnBlue[4] = NORMETOAdmin.displayMoney(stats.pat_tot);
					columnBlue[5] = NORMETOAdmin.displayMoney(stats.ins_tot);
					columnBlue[6] = NORMETOAdmin.displayMoney(stats.amt_tot);
					columnBlue[7] = NORMETOAdmin.displayMoney(stats.cost);
					columnBlue[8] = NORMETOAdmin.displayMoney(stats.profit);
					columnBlue[9] = NORMETOAdmin.displayPercentage(stats.margin);
					columnBlue[10] = NORMETOAdmin.displayMoney(stats.aveProfit);
					columnBlue[11] = NORMETOAdmin.displayPercentage(stats.percentTotal);
					ListViewItem lvItemBlue = new ListViewItem(columnBlue);
					lvItemBlue.Tag = man;
					lvItemBlue.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
					listView3.Items.Add(lvItemBlue);

					if (makeVisib) listView3.Visible = true;

					//AL stuff
					if (ValneVo.NotNullOrEmpty(acctids))
					{
						AuditLog_RecordAction al = new AuditLog_RecordAction(
							0, acctids, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TRANS_DATA);
						al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[]
							{NORMETOAdmin.DataType.TRANS_DATA, NORMETOAdmin.DataType.TRANS_PAYMENT});
						al.description = "Transaction Data details and Transaction Payment details";
						alAddWrapListView3 = new AuditLog_RecordAction.AddWrapper(al);
						AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3, NORMETOAdmin.DataActionType.DISPLAY,
							"Displaying", "in list");
					}
				}
			}
			else if ((repType == 0) || (repType == 2) || (repType == 3))
			{
				// For repTypes 0, 2 and 3, listView1 is cleared and its sorter removed before
				// refilling, and its layout is suspended during the fill.
				this.listView2.Visible = false;

				alAddWrapListView3 = null;
				listView3.Items.Clear();

				alAddWrapListListView1 = null;
				listView1.Items.Clear();
				listView1.ListViewItemSorter = null;
				listView1.SuspendLayout();

				String status = null;
				// A real click takes the status from the first cell and remembers it, and a replay
				// reuses it. With no selection, status stays null and no non-null status matches.
				if (!forced)
				{
					if (listView2.SelectedItems.Count > 0)
					{
						status = listView2.SelectedItems[0].SubItems[0].Text;
						listView2_lastSelected_status = status;
					}
				}
				else status = listView2_lastSelected_status;

				fake = true;
				// The deleted-frame filter runs only when framesList has frames and Show Deleted
				// is unchecked. A record whose UPC parses to a frame marked deleted is skipped;
				// unparsable or unknown UPCs are kept.
				if (!ValneVo.NotNullOrEmpty<Frame>(framesList) | (showDeleted)) fake = false;

				List<int> acctids = null;
				if (CNIArray.NotNullOrEmpty(fpds))
				{
					for (int c = 0; c < fpds.Length; c++)
					{
						// Lab index 0 is ALL. Otherwise the record's lab value must equal the
						// selected text.
						if ((cmbLab.SelectedIndex > 0) && (cmbLab.Text != getLab(fpds[c].xml))) continue;

						if (!string.IsNullOrEmpty(fpds[c].UPC) & fake)
						{
							long num = 0;
							if (long.TryParse(fpds[c].UPC, out num))
							{
								Frame f1 = new Frame(num);
								Frame f2 = ValneVo.SearchList_GetFirstMatching(f1, framesList, Frame.CompareUpc(), false);
								if (f2 != null && f2.isDeleted) continue;
							}
						}

						if (locationID == 0 || fpds[c].locid == locationID)
						{
							// With Group By Order Type checked, the value is matched against
							// FrameOrder instead of status. The [ALL] row matches every record.
							if ((string.Equals(status, (chkOrderType.Checked) ? fpds[c].FrameOrder : fpds[c].status)) || (string.Equals(
								status, "[ALL]")))
							{
								// A failure while building one row drops only that row.
								try
								{
									if (fpds[c].acctid > 0) ValneVo.Add(ref acctids, fpds[c].acctid);
									addItem(fpds[c]);
								}
								catch (System.Exception)
								{
								}
							}
						}
					}
				}

				listView1.ResumeLayout();
				checkBox1.Enabled = true;
				checkBox2.Enabled = true;
				checkBox3.Enabled = true;
				checkBox4.Enabled = true;
				checkBox5.Enabled = true;
				chkOrderType.Enabled = true;
				listView1.Visible = true;

				//AL stuff
				if (ValneVo.NotNullOrEmpty(acctids))
				{
					AuditLog_RecordAction al =
						new AuditLog_RecordAction(0, acctids, false, null, null, "patients", 0L, null, NORMETOAdmin.DataType.PATIENT_ACCT_INFO);
					al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[]
						{NORMETOAdmin.DataType.PATIENT_ACCT_INFO, NORMETOAdmin.DataType.FRAME_PAGE_DATA});
					al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[]
						{NORMETOAdmin.SubDataType.PATIENT_ID_AND_NAME});
					al.description = "Patient Demographics and Frame Page Data details";
					AuditLog_RecordAction.AddWrapper addWrap = new AuditLog_RecordAction.AddWrapper(al);
					AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.DISPLAY, "Displaying",
						"in list");
					ValneVo.Add(ref alAddWrapListListView1, addWrap);
				}
			}

			// repType 5 manages Back in its own drill-down, so this handler leaves it alone there.
			if (!(repType == 5))
				button3.Visible = true;
		}

		private void listView2_VisibleChanged(object sender, EventArgs e)
		{
			// Back is shown only while neither the status counts nor the status change list is
			// visible.
			if ((repType == 0) || (repType == 2) || (repType == 3))
				button3.Visible = (!listView2.Visible) && (!listView4.Visible);
		}

		private void listView3_DoubleClick(bool forced, bool makeVisible)
		{
			listView3_DoubleClick(new ListViewReloadWrapper(forced, makeVisible), null);
		}

		// collection list -> frame list
		private void listView3_DoubleClick(object sender, System.EventArgs e)
		{
			// Fills lvFrames from one of three sources: a list of manufacturer wrappers passed as
			// sender (the listView2 TOTAL row), the TOTAL row of listView3 (all collections of its
			// manufacturer), or one collection row.
			alAddWrapLvFrames = null;
			lvFrames.Items.Clear();

			bool forced = false;
			bool makeVisib = true;
			bool fake = true;
			if (sender == null) fake = false;
			if ((sender is ListViewReloadWrapper) == false) fake = false;
			ListViewReloadWrapper wrap = null;
			if (fake)
			{
				wrap = (ListViewReloadWrapper) sender;
				forced = wrap.forced;
				makeVisib = wrap.makeVisible;
			}

			bool allMan = false;
			// On a real call, allMan is decided from the sender type and remembered for replays,
			// which then use the whole manWrapList.
			if (!forced)
			{
				allMan = sender is List<InvManWrapper>;
				listView3_lastSelected_allMan = allMan;
			}
			else allMan = listView3_lastSelected_allMan;

			List<CollectionWrapper> collWraps = new List<CollectionWrapper>();
			if(allMan)
            {
                List<InvManWrapper> invMan = null;
				if (!forced) invMan = (List<InvManWrapper>)sender; else invMan = manWrapList;
                foreach (InvManWrapper imw in invMan) collWraps.AddRange(imw.collWrapList);
            }
			else
            {
                bool collType = false;
            	if (!forced)
				{
					if (listView3.SelectedItems.Count < 1) return;
					// The TOTAL check reads the collection column and is remembered. A row without
					// a Tag ends the call.
					collType = string.Equals(listView3.SelectedItems[0].SubItems[3].Text, "TOTAL");
					listView3_lastSelected_allColl = collType;
					if (listView3.SelectedItems[0].Tag == null) return;
				}
				else collType = listView3_lastSelected_allColl;
				//the TOTAL row shows every collection of the manufacturer
            	if (collType)
            	{
            		InvManWrapper foundManWrap = null;
            		// The TOTAL row's Tag is the manufacturer. On replay, the manufacturer is
            		// found again by the name remembered here.
            		if (!forced) 
            		{
            			foundManWrap = (InvManWrapper) listView3.SelectedItems[0].Tag;
            			listView3_lastSelected_manName = foundManWrap.man.name;
            		}
					else
					{
						if (listView3_lastSelected_manName == null || !ValneVo.NotNullOrEmpty(manWrapList)) return;
						ValneVo.Sort(ref manWrapList, InvManWrapper.CompareName());
						InvManWrapper imwTemp2 = ValneVo.SearchList_GetFirstMatching(new InvManWrapper(listView3_lastSelected_manName), manWrapList, InvManWrapper.CompareName(), false);
						if (imwTemp2 == null) return;
						foundManWrap = imwTemp2;
					}

				    // This assigns the manufacturer's own list, not a copy, so the TOTAL row's Tag
				    // below points at that shared list.
				    collWraps = foundManWrap.collWrapList;
            	}
                else//a single collection row was selected
                {
                	CollectionWrapper foundCollWrap = null;
                	if (!forced)
					{
						if (!(listView3.SelectedItems[0].Tag is CollectionWrapper)) return;
						foundCollWrap = (CollectionWrapper) listView3.SelectedItems[0].Tag;
						listView3_lastSelected_collName = foundCollWrap.collection;
					}
					else
					{
						
						// A replayed collection is found in two steps: first the manufacturer
						// chosen in listView2, then the collection by name. Both lists are sorted
						// by name in place first.
						if (listView2_lastSelected_manName == null || manWrapList == null) return;
						if (manWrapList.Count < 1) return;
						if (listView3_lastSelected_collName == null) return;
						ValneVo.Sort(ref manWrapList, InvManWrapper.CompareName());
						InvManWrapper tempMan2 = ValneVo.SearchList_GetFirstMatching(new InvManWrapper(listView2_lastSelected_manName), manWrapList, InvManWrapper.CompareName(), false);
						fake = true;
						if (tempMan2 == null) fake = false;
						else if (!ValneVo.NotNullOrEmpty(tempMan2.collWrapList)) fake = false;
						if (!(fake)) return;
						ValneVo.Sort(ref tempMan2.collWrapList, CollectionWrapper.CompareName());
						CollectionWrapper tempColl2 = ValneVo.SearchList_GetFirstMatching(new CollectionWrapper(listView3_lastSelected_collName), tempMan2.collWrapList, CollectionWrapper.CompareName(), false);
						if (tempColl2 == null) return;
						foundCollWrap = tempColl2;
					}

                	collWraps.Add(foundCollWrap);
                }
            }
			
            if (makeVisib)
            {
                listView3.Visible = false;
            }
			InventoryStats stats = new InventoryStats();
			int locationId = getLocationID();
			List<int> acctids = null;
			
			if (ValneVo.NotNullOrEmpty(collWraps))
			{
				foreach (CollectionWrapper cw in collWraps)
				{
					if (ValneVo.NotNullOrEmpty(cw.itemWrapList))
					{
						foreach (InventoryItemWrapper iiw in cw.itemWrapList)
						{
							// Stats are calculated per frame for the current location against the
							// report-wide profit in this.stats. The local stats only sum the rows.
							InventoryStats statsTemp = iiw.calculateStats(getLocationID(), this.stats.profit);
							// With showAllCB unchecked, frames with nothing sold are left out of
							// both the rows and the total.
							if (showAllCB.Checked == false && statsTemp.quantSold == 0) continue;

							if (ValneVo.NotNullOrEmpty(iiw.transList))
							{
								foreach (TransWrapper tw in iiw.transList)
								{
									if (tw.trans != null && tw.trans.acctid > 0)
										ValneVo.Add(ref acctids, tw.trans.acctid);
								}
							}

							//aggregate the totals for the TOTAL row at the bottom
							stats.addStats(statsTemp);
							// Sixteen cells match the designer's lvFrames columns, and the row Tag
							// keeps the item wrapper for the next level.
							string[] column = new string[16];
							column[0] = statsTemp.quantSold.ToString();
							column[1] = statsTemp.quantAvail.ToString();
							column[2] = statsTemp.reOrder.ToString();
							column[3] = iiw.itemClass.UpcNum.ToString();
							column[4] = iiw.itemClass.name;
							column[5] = iiw.itemClass.manufacturer + ":" + iiw.itemClass.collection;
							column[6] = ((Frame) iiw.itemClass).color;
							column[7] = ((Frame) iiw.itemClass).eye;
							column[8] = NORMETOAdmin.displayMoney(statsTemp.pat_tot);
							column[9] = NORMETOAdmin.displayMoney(statsTemp.ins_tot);
							column[10] = NORMETOAdmin.displayMoney(statsTemp.amt_tot);
							column[11] = NORMETOAdmin.displayMoney(statsTemp.cost);
							column[12] = NORMETOAdmin.displayMoney(statsTemp.profit);
							column[13] = NORMETOAdmin.displayPercentage(statsTemp.margin);
							column[14] = NORMETOAdmin.displayMoney(statsTemp.aveProfit);
							column[15] = NORMETOAdmin.displayPercentage(statsTemp.percentTotal);
							ListViewItem addLvItem = new ListViewItem(column);
							addLvItem.Tag = iiw;
							lvFrames.Items.Add(addLvItem);
						}
					}
				}
			}

			//TOTAL row
			String[] columnBlue = new string[16];
			columnBlue[0] = stats.quantSold.ToString();
			columnBlue[1] = stats.quantAvail.ToString();
			columnBlue[2] = stats.reOrder.ToString();
			columnBlue[3] = "TOTAL";
			columnBlue[4] = "";
			columnBlue[5] = "";
			columnBlue[6] = "";
			columnBlue[7] = "";
			columnBlue[8] = NORMETOAdmin.displayMoney(stats.pat_tot);
			columnBlue[9] = NORMETOAdmin.displayMoney(stats.ins_tot);
			columnBlue[10] = NORMETOAdmin.displayMoney(stats.amt_tot);
			columnBlue[11] = NORMETOAdmin.displayMoney(stats.cost);
			columnBlue[12] = NORMETOAdmin.displayMoney(stats.profit);
			columnBlue[13] = NORMETOAdmin.displayPercentage(stats.margin);
			columnBlue[14] = NORMETOAdmin.displayMoney(stats.aveProfit);
			columnBlue[15] = NORMETOAdmin.displayPercentage(stats.percentTotal);
			ListViewItem lvItemBlue = new ListViewItem(columnBlue);
			lvItemBlue.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
			// The TOTAL row's Tag holds the collection list it summed.
			lvItemBlue.Tag = collWraps;
			lvFrames.Items.Add(lvItemBlue);

			if (makeVisib)
			{
				lvFrames.Visible = true;
			}

			if (ValneVo.NotNullOrEmpty(acctids))
			{
				AuditLog_RecordAction al = new AuditLog_RecordAction(0,
					acctids, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TRANS_DATA);
				al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[]
					{NORMETOAdmin.DataType.TRANS_DATA, NORMETOAdmin.DataType.TRANS_PAYMENT});
				al.description = "Transaction Data details and Transaction Payment details";
				alAddWrapLvFrames = new AuditLog_RecordAction.AddWrapper(al);
				AuditLog_RecordAction.convertAndAdd2(alAddWrapLvFrames, NORMETOAdmin.DataActionType.DISPLAY,
					"Displaying", "in list");
			}
		}

		private void lvFrames_DoubleClick(bool forced, bool makeVisible)
		{
			this.lvFrames_DoubleClick(new ListViewReloadWrapper(forced, makeVisible), null);
		}

		private void listView4_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// The hidden last cell is the fpds index written by checkBox5_CheckedChanged. No
				// selection or a bad index is ignored by the catch.
				int index = int.Parse(listView4.SelectedItems[0].SubItems[statusDefs.Length + 2].Text);
				new framesPage(admin, fpds[index].acctid, null, 0, fpds[index].fpid);
			}
			catch (System.Exception)
			{
			}
		}

		public virtual void run()
		{
			// Print stays disabled until displayLvBrandSales finishes, and the loading label
			// covers the lists meanwhile.
			lblLoadingReport.Visible = true;
			lblLoadingReport.BringToFront();
			button1.Enabled = false;
			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += new DoWorkEventHandler(doWork);
			// workCompleted runs when doWork returns. A BackgroundWorker started from the UI
			// thread raises RunWorkerCompleted on that thread, so the handler may touch controls.
			bw.RunWorkerCompleted += workCompleted;
			bw.RunWorkerAsync();
		}
		
		public virtual void workCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// repTypes 1 and 5 rebuild their wrappers from the loaded transactions with the
			// current filters.
			if (repType == 1 || repType == 5)
			{
				reloadData(showDeletedCB.Checked);
				
				// Handlers and filter callers pass null, so the employee and insurance boxes are
				// filled and their handlers attached only once, after the first load. Attaching
				// after filling keeps SelectedIndex = 0 from firing a reload.
				if (sender != null)//only when called by the background worker
				{
					cmbEmp.Visible = 
						cmbIns.Visible = 
						lblEmp.Visible = 
						lblIns.Visible = 
						cmbEmp.Enabled = 
						cmbIns.Enabled = true;
					
					fillOutEmpAndInsComboBoxes();
					
					cmbEmp.SelectedIndexChanged += cmbEmp_SelectedIndexChanged;
					cmbIns.SelectedIndexChanged += cmbIns_SelectedIndexChanged;
				}
			}

			// Every call ends at the top list, with visibility reset.
			displayLvBrandSales(true);

			lblLoadingReport.SendToBack();
			lblLoadingReport.Visible = false;
		}

		private void fillOutEmpAndInsComboBoxes()
		{
			// Index 0 means no filter in getEmpId and getInsId. Employees come first, then
			// employee groups; insurances go in their own box from what doWork loaded.
			cmbEmp.Items.Add("Any Employee");
			if (emps == null) emps = admin.getAllEmps(true, null, null, true);
			if (emps != null) cmbEmp.Items.AddRange(emps);
			if (empGroups == null)
				empGroups = EmployeeGroup.getAllGroups(true, false, null, true).ToArray();
			if (empGroups != null) cmbEmp.Items.AddRange(empGroups);
			cmbEmp.SelectedIndex = 0;
			cmbIns.Items.Add("Any Insurance");
			if (ins != null) cmbIns.Items.AddRange(ins);
			cmbIns.SelectedIndex = 0;
		}

		public void reloadData(bool showDeleted)
		{
			// manWrapList and stats are rebuilt by populateManWrapList for the current location,
			// Show Deleted state, and employee and insurance filters, then sorted by frame item
			// count.
			if (manWrapList != null) manWrapList.Clear();
			InvManWrapper.populateManWrapList(ref manWrapList, ref stats, normeto.libs.InventoryItemType.FRAME, getLocationID(), manList, frames, t, admin, showDeleted, getEmpId(), getInsId());
			ValneVo.Sort(ref manWrapList, InvManWrapper.CompareItemCountFrame());

			// repType 5 refills its manufacturer and series filters from the new list.
			if (repType == 5) doRepFiveStuff();
		}

		/// <summary>
		/// get the selected insurance ID
		/// </summary>
		/// <returns>insurance id or zero if no selected id</returns>
		private int getInsId()
		{
			return cmbIns.SelectedIndex >= 1 ? ((Insurance)cmbIns.SelectedItem).Insid : 0;
		}

		/// <summary>
		/// get the selected emp or group of emp ids
		/// </summary>
		/// <returns>emp id list or empty list if no selection</returns>
		private List<int> getEmpId()
		{
			if (cmbEmp.SelectedIndex < 1)
				return new List<int>();
			
			// An employee gives its own id, and an employee group gives every id in the group.
			if (cmbEmp.SelectedItem is Employee)
			{
				return new List<int>() {((Employee) cmbEmp.SelectedItem).empid};
			}
			
			var grp = (EmployeeGroup) cmbEmp.SelectedItem;
			return new List<int>(grp.ids);
		}
		
		// fills the manufacturer and series filters of the best/worst-selling report
		public void doRepFiveStuff()
		{
			//detach the handlers while the filters are refilled
			cmbSeries.SelectedIndexChanged -= cmbSeries_SelectedIndexChanged;
			// Without detaching, setting SelectedIndex below would call
			// cmbManu_SelectedIndexChanged, which calls reloadData and so this method again.
			cmbManu.SelectedIndexChanged -= cmbManu_SelectedIndexChanged;
			//remember the current manufacturer selection
			int manIndexTemp = 0;
			string manNameTemp = "ERROR: manNameTemp";
			if (cmbManu != null)
			{
				manIndexTemp = cmbManu.SelectedIndex;
				manNameTemp = (String) cmbManu.SelectedItem;
				//Populate the combobox
				cmbManu.Items.Clear();
			}
			cmbManu.Items.Add("ALL MANUFACTURERS");
			List<String> manufacturerStrings = new List<String>();

			for (int i = 0; i < manWrapList.Count; i++)
			{
				// Null manufacturer names become empty strings so they can be sorted and compared.
				if (manWrapList[i].man.name == null) manWrapList[i].man.name = "";
				manufacturerStrings.Add(manWrapList[i].man.name);
			}

			manufacturerStrings.Sort();
			cmbManu.Items.AddRange(manufacturerStrings.ToArray());

			//Set the index to the previous/original selection, if possible
			if (manIndexTemp < 0 || manIndexTemp >= cmbManu.Items.Count ||
			    ((String)cmbManu.Items[manIndexTemp]) != manNameTemp)
			//index is invalid or the current text doesn't coincide.
			{
				// The old index is reused only when it still holds the same name. If the list
				// shifted, for example with another name now at index 3, the filter falls back to
				// ALL MANUFACTURERS.
				manIndexTemp = 0;
				cmbManu.Text = "ALL MANUFACTURERS";
			}

			cmbManu.SelectedIndex = manIndexTemp;

			if (cmbManu.SelectedIndex > 0)
			{
				// Series is enabled before its selection is read, so the previous series choice is
				// kept whenever a manufacturer is selected.
				cmbSeries.Enabled = true;
				int seriesIndexTemp = 0;
				String seriesNameTemp = "ERROR: seriesNameTemp";
				if (cmbSeries != null && cmbSeries.Enabled)
				{
					seriesIndexTemp = cmbSeries.SelectedIndex;
					seriesNameTemp = (String) cmbSeries.SelectedItem;
				}


				//series list of the selected manufacturer
				cmbSeries.Items.Clear();
				cmbSeries.Items.Add("ALL SERIES");
				List<CollectionWrapper> listaux = new List<CollectionWrapper>();
				List<String> seriesStrings = new List<String>();

				foreach (InvManWrapper imw in manWrapList)
				{
					// Collections come from every wrapper with the selected name. Duplicates and
					// null names are dropped from the series list, which is then sorted.
					if (imw.man.name == (String) cmbManu.SelectedItem)
						listaux.AddRange(imw.collWrapList.ToArray());
				}


				for (int j = 0; j < listaux.Count; j++)
				{
					if (listaux[j].collection != null && !(seriesStrings.Contains(listaux[j].collection)))
						seriesStrings.Add(listaux[j].collection);
				}

				seriesStrings.Sort();

				cmbSeries.Items.AddRange(seriesStrings.ToArray());

				//Set the index to the previous/original selection, if possible
				if (seriesIndexTemp < 0 || seriesIndexTemp >= cmbSeries.Items.Count ||
				    ((String)cmbSeries.Items[seriesIndexTemp]) != seriesNameTemp)
				//index is invalid or the current text doesn't coincide.
				{
					seriesIndexTemp = 0;
				}

				cmbSeries.SelectedIndex = seriesIndexTemp;

				if (cmbSeries.SelectedIndex < 1)
				{
					cmbSeries.Text = "ALL SERIES";
				}

			}
			else
			{
				// With ALL MANUFACTURERS, the series filter is emptied and disabled.
				cmbSeries.Items.Clear();
				cmbSeries.Enabled = false;
			}

			// The handlers come back only after both selections are final.
			cmbSeries.SelectedIndexChanged += cmbSeries_SelectedIndexChanged;
			cmbManu.SelectedIndexChanged += cmbManu_SelectedIndexChanged;
		}

		public virtual void workCompleted(object sender, System.EventArgs e)
		{
			// Forwards to the RunWorkerCompleted overload. A null, null call also binds there,
			// because RunWorkerCompletedEventArgs is the more specific type.
			workCompleted(null, null);
		}

		// top level list of the report
		public void displayLvBrandSales(bool makeVisible)
		{
			// Fills the top list of the report. For repTypes 1 and 5, makeVisible also switches to
			// that list and hides the drill-down controls; false refills in place.
			bool showDeleted = showDeletedCB.Checked;
			cmbLocation.Enabled = true;
			int locationId = getLocationID();
			if (repType == 1)
			{
				if (makeVisible)
				{
					listView2.Visible = true;
					listView1.Visible = false;
					listView3.Visible = false;
					lvFrames.Visible = false;
					button3.Visible = false;
					checkBox1.Visible = false;
					checkBox2.Visible = false;
					checkBox3.Visible = false;
					checkBox4.Visible = false;
					checkBox5.Visible = false;
					chkOrderType.Visible = false;
				}

				alAddWrapListView2 = null;
				listView2.Items.Clear();

				List<int> acctids = null;

				if (ValneVo.NotNullOrEmpty(manWrapList))
				{
					foreach (InvManWrapper imw in manWrapList)
					{
						// Manufacturers with nothing sold are skipped unless Show All is checked.
						// Account ids of all their sales are gathered for the audit log.
						if (showAllCB.Checked == false && imw.stats.quantSold == 0) continue;

						if (ValneVo.NotNullOrEmpty(imw.itemWrapList))
						{
							foreach (InventoryItemWrapper iiw in imw.itemWrapList)
							{
								if (ValneVo.NotNullOrEmpty(iiw.transList) == false) continue;
								foreach (TransWrapper tw in iiw.transList)
								{
									if (tw.trans == null || tw.trans.acctid < 1) continue;
									ValneVo.Add(ref acctids, tw.trans.acctid);
								}
							}
						}

						string[] column = new string[12];
						column[0] = imw.stats.quantSold.ToString();
						column[1] = imw.stats.quantAvail.ToString();
						column[2] = imw.stats.reOrder.ToString();
						column[3] = imw.man.name;
						column[4] = NORMETOAdmin.displayMoney(imw.stats.pat_tot);
						column[5] = NORMETOAdmin.displayMoney(imw.stats.ins_tot);
						column[6] = NORMETOAdmin.displayMoney(imw.stats.amt_tot);
						column[7] = NORMETOAdmin.displayMoney(imw.stats.cost);
						column[8] = NORMETOAdmin.displayMoney(imw.stats.profit);
						column[9] = NORMETOAdmin.displayPercentage(imw.stats.margin);
						column[10] = NORMETOAdmin.displayMoney(imw.stats.aveProfit);
						column[11] = NORMETOAdmin.displayPercentage(imw.stats.percentTotal);
						ListViewItem addLvItem = new ListViewItem(column);
						addLvItem.Tag = imw;
						listView2.Items.Add(addLvItem);
					}
				}

				// The TOTAL row takes the report-wide stats filled by reloadData instead of
				// summing the rows, and is blank when stats is null. Its Tag holds manWrapList,
				// and listView2_DoubleClick recognises the row by TOTAL in column 3.
				string[] lbColumn = new string[12];
				lbColumn[0] = (stats != null) ? stats.quantSold.ToString() : string.Empty;
				lbColumn[1] = (stats != null) ? stats.quantAvail.ToString() : string.Empty;
				lbColumn[2] = (stats != null) ? stats.reOrder.ToString() : string.Empty;
				lbColumn[3] = "TOTAL";
				lbColumn[4] = (stats != null) ? NORMETOAdmin.displayMoney(stats.pat_tot) : string.Empty;
				lbColumn[5] = (stats != null) ? NORMETOAdmin.displayMoney(stats.ins_tot) : string.Empty;
				lbColumn[6] = (stats != null) ? NORMETOAdmin.displayMoney(stats.amt_tot) : string.Empty;
				lbColumn[7] = (stats != null) ? NORMETOAdmin.displayMoney(stats.cost) : string.Empty;
				lbColumn[8] = (stats != null) ? NORMETOAdmin.displayMoney(stats.profit) : string.Empty;
				lbColumn[9] = (stats != null) ? NORMETOAdmin.displayPercentage(stats.margin) : string.Empty;
				lbColumn[10] = (stats != null) ? NORMETOAdmin.displayMoney(stats.aveProfit) : string.Empty;
				lbColumn[11] = (stats != null) ? NORMETOAdmin.displayPercentage(stats.percentTotal) : string.Empty;
				ListViewItem addLvItemBlue = new ListViewItem(lbColumn);
				addLvItemBlue.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
				addLvItemBlue.Tag = manWrapList;
				listView2.Items.Add(addLvItemBlue);

				//AL stuff
				if (ValneVo.NotNullOrEmpty(acctids))
				{
					AuditLog_RecordAction al = new AuditLog_RecordAction(
						0, acctids, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TRANS_DATA);
					al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[]
						{NORMETOAdmin.DataType.TRANS_DATA, NORMETOAdmin.DataType.TRANS_PAYMENT});
					al.description = "Transaction Data details and Transaction Payment details";
					alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(al);
					AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.DISPLAY,
						"Displaying", "in list");
				}
			}
			else if (repType == 5)
			{
				if (makeVisible)
				{
					listView2.Visible = false;
					listView1.Visible = true;
					listView3.Visible = false;
					lvFrames.Visible = false;
					button3.Visible = false;
					checkBox1.Visible = false;
					checkBox2.Visible = false;
					checkBox3.Visible = false;
					checkBox4.Visible = false;
					checkBox5.Visible = false;
					chkOrderType.Visible = false;
				}

				listView1.Items.Clear();
				List<InventoryItemWrapper> allItemwrappers = new List<InventoryItemWrapper>();

				if (manWrapList != null)
				{
					// imwm is the same list as manWrapList, so the removals below change
					// manWrapList itself. Most callers run reloadData first so they start from a
					// full list.
					List<InvManWrapper> imwm = manWrapList;
					List<CollectionWrapper> collectionWrappers = new List<CollectionWrapper>();

					for (int i = 0; i < imwm.Count; i++)
					{
						// With several locations, wrappers of another location are removed, while
						// locid 0 counts as any location. Other manufacturers are removed too. i--
						// after RemoveAt keeps the next element from being skipped, since removing
						// index 2 moves old index 3 to 2.
						if (admin.multiLocation && (imwm[i].locid != 0) && (imwm[i].locid != getLocationID()))
						{
							imwm.RemoveAt(i);
							i--;
						}
						else if (cmbManu.SelectedIndex > 0 && imwm[i].man.name != (String) cmbManu.SelectedItem)//0 means ALL MANUFACTURERS
						{
							imwm.RemoveAt(i);
							i--;
						}
					}


					foreach (InvManWrapper imw in imwm)
					{
						collectionWrappers.AddRange(imw.collWrapList);
					}


					// The series filter applies only with a manufacturer chosen (series enabled)
					// and a series other than ALL SERIES selected.
					if (cmbSeries.Enabled)
					{
						for (int j = 0; j < collectionWrappers.Count; j++)
						{
							if (cmbSeries.SelectedIndex > 0)
								if (collectionWrappers[j].collection != (String) cmbSeries.SelectedItem)
								{
									collectionWrappers.RemoveAt(j);
									j--;
								}
						}
					}

					foreach (CollectionWrapper cw in collectionWrappers)
					{
						allItemwrappers.AddRange(cw.itemWrapList);
					}

					// With Show Unsold unchecked, frames without transactions are dropped. With
					// Show When None in Inventory unchecked, frames with fewer than one in stock
					// at the current location are dropped.
					if (!showAllCB.Checked)
					{
						for (int j = 0; j < allItemwrappers.Count; j++)
						{
							if ((allItemwrappers[j].transList == null) ||
							    (allItemwrappers[j].transList.Count == 0))
							{
								allItemwrappers.RemoveAt(j);
								j--;
							}
						}
					}

					if (!showWhenNoneInInvCB.Checked)
					{
						for (int j = 0; j < allItemwrappers.Count; j++)
						{
							if (allItemwrappers[j].itemClass.getQuant(getLocationID()) < 1)
							{
								allItemwrappers.RemoveAt(j);
								j--;
							}
						}
					}

					// The remaining frames become the ranked rows in listView1.
					fillOutBestSellingWorstSelling(allItemwrappers);
				}
			}
			else if ((repType == 0) || (repType == 2) || (repType == 3))
			{
				alAddWrapListView2 = null;
				listView2.Items.Clear();
				List<String> statStrings = new List<String>();
				List<int> statCounts = new List<int>();

				// Statuses from statusDefs are seeded with zero counts, so every defined status
				// gets a row even when unused. When grouping by order type, only values that occur
				// appear.
				if (!chkOrderType.Checked)
					for (int c = 0; c < statusDefs.Length; c++)
					{
						statStrings.Add(statusDefs[c]);
						statCounts.Add(0);
					}

				bool fake = true;
				// Same deleted-frame rule as in listView2_DoubleClick.
				if (!ValneVo.NotNullOrEmpty<Frame>(framesList) | (showDeleted)) fake = false;

				List<int> acctids = null;
				if (CNIArray.NotNullOrEmpty(fpds))
				{
					for (int c = 0; c < fpds.Length; c++)
					{
						if ((cmbLab.SelectedIndex > 0) && (getLab(fpds[c].xml) != cmbLab.Text)) continue;

						if (!string.IsNullOrEmpty(fpds[c].UPC) & fake)
						{
							long num = 0;
							if (long.TryParse(fpds[c].UPC, out num))
							{
								Frame f1 = new Frame(num);
								Frame f2 = ValneVo.SearchList_GetFirstMatching(f1, framesList, Frame.CompareUpc(), false);
								if (f2 != null && f2.isDeleted) continue;
							}
						}

						bool specOrder = CNIcomponent.getBoolFromXML(fpds[c].xml, "B");
						bool isDispensed = fpds[c].dispday.HasValue;
						if ((locationId == 0 || fpds[c].locid == locationId) && (specOrder && checkBox1.Checked || !specOrder && checkBox2.Checked) && ((isDispensed && checkBox3.Checked) || (!isDispensed && checkBox4.Checked)))
						{
							if (fpds[c].acctid > 0) ValneVo.Add(ref acctids, fpds[c].acctid);
							int statIndex = -1;
							// Null status and FrameOrder are replaced in the fpds records
							// themselves, so later string comparisons in listView2_DoubleClick see
							// empty strings.
							if (fpds[c].status == null) fpds[c].status = "";
							if (fpds[c].FrameOrder == null) fpds[c].FrameOrder = "";
							string checkString = fpds[c].status;
							if (chkOrderType.Checked) checkString = fpds[c].FrameOrder;
							if (checkString == null)
							{
								checkString = "";
							}

							// Unknown values get a new row at the end. Example: statusDefs
							// {Ordered, Received} and records Ordered, Shipped, Ordered give
							// Ordered 2, Received 0, Shipped 1 and [ALL] 3.
							for (int i = 0; i < statStrings.Count; i++)
							{
								if (string.Equals(checkString, statStrings[i]))
								{
									statIndex = i;
									statCounts[i]++;
									break;
								}
							}

							if (statIndex == -1)
							{
								statStrings.Add(checkString);
								statCounts.Add(1);
							}
						}
					}
				}

				if (ValneVo.NotNullOrEmpty(statStrings))
				{
					int totalNumFrames = 0;
					for (int i = 0; i < statStrings.Count; i++)
					{
						string[] column = new string[2];
						column[0] = statStrings[i].ToString();
						column[1] = statCounts[i].ToString();
						totalNumFrames += statCounts[i];
						listView2.Items.Add(new ListViewItem(column));
					}

					// The [ALL] row carries the sum of the counts, and double-clicking it opens
					// every record.
					listView2.Items.Add(
						new ListViewItem(new string[] {"[ALL]", totalNumFrames.ToString()}));
				}

				button1.Enabled = true;
				button2.Enabled = true;
				checkBox1.Enabled = true;
				checkBox2.Enabled = true;
				checkBox3.Enabled = true;
				checkBox4.Enabled = true;
				checkBox5.Enabled = true;
				chkOrderType.Enabled = true;

				//AL stuff
				if (ValneVo.NotNullOrEmpty(acctids))
				{
					AuditLog_RecordAction al =
						new AuditLog_RecordAction(0, acctids, false, null, null, "framepage", 0L, null, NORMETOAdmin.DataType.FRAME_PAGE_DATA);
					al.description = "Frame Page Data details";
					alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(al);
					AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.DISPLAY,
						"Displaying", "in list");
				}
			}
			else if (repType == 4)
			{
				List<int> acctids = null;
				// repType 4 writes one single-cell row per log entry, holding its account id.
				for (int c = 0; c < framelogs.Length; c++)
				{
					if (framelogs[c].acctid > 0) ValneVo.Add(ref acctids, framelogs[c].acctid);
					string[] column = new string[1];
					column[0] = framelogs[c].acctid.ToString();
					listView1.Items.Add(new ListViewItem(column));
				}

				//AL stuff
				if (ValneVo.NotNullOrEmpty(acctids))
				{
					AuditLog_RecordAction al =
						new AuditLog_RecordAction(0, acctids, false, null, null, "fp_log", 0L, null, NORMETOAdmin.DataType.FRAME_PAGE_LOG_DATA);
					al.description = "Frame Page Log details";
					AuditLog_RecordAction.AddWrapper addWrap = new AuditLog_RecordAction.AddWrapper(al);
					AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.DISPLAY, "Displaying",
						"in list");
					ValneVo.Add(ref alAddWrapListListView1, addWrap);
				}
			}

			if (!(repType == 1))
			{
				// Sorts listView1 by column 0 with ascend preset to false. columnClick flips the
				// direction when pop_up is already 0, as on the first call, so the result is then
				// ascending. After fillOutBestSellingWorstSelling has left pop_up at 1, ascend
				// stays false.
				ascend = false;
				columnClick(listView1, new ColumnClickEventArgs(0));
			}

			button1.Enabled = true;
			// report_ran is set in the constructor, so the label shows when this form was opened.
			label2.Text = "Report ran at " + this.report_ran.ToString("MM/dd/yyyy hh:mm tt");
		}

		private void showDeletedCB_VisibleChanged(object sender, EventArgs e)
		{
			// Show All and Show When None in Inventory follow the visibility of Show Deleted.
			showAllCB.Visible = showDeletedCB.Visible;
			showWhenNoneInInvCB.Visible = showDeletedCB.Visible;
		}


		private void button5_Click(object sender, EventArgs e)
		{
			// Excel export for repType 1. With several locations, it builds one wrapper set for
			// all locations (locid 0) and one per location, without the employee and insurance
			// filters. Otherwise it exports the current manWrapList for the selected location.
			bool showDel = showDeletedCB.Checked;
            List<InvManWrapper> imw = new List<InvManWrapper>();
			if (admin.multiLocation)
			{
				List<InvManWrapper> imwm = null;
				InventoryStats stats = null;
				normeto.libs.InventoryItemType itm = normeto.libs.InventoryItemType.FRAME;
				int locid = 0;
				List<Manufacturer> manlist = manList;
				Frame[] frames = this.frames;
				InvManWrapper.populateManWrapList(ref imwm, ref stats, itm, locid, manlist, frames, t, admin, showDel);
				InvManWrapper all = new InvManWrapper(imwm, 0);
				imw.Add(all);

				NORMETOLocation[] l = admin.getLocs(true, false);

				foreach (NORMETOLocation temp in l)
				{
					List<InvManWrapper> imwm2 = null;
					InventoryStats stats2 = null;
					normeto.libs.InventoryItemType itm2 = normeto.libs.InventoryItemType.FRAME;
					int locid2 = temp.locid;
					List<Manufacturer> manlist2 = manList;
					Frame[] frames2 = this.frames;
					InvManWrapper.populateManWrapList(ref imwm2, ref stats2, itm2, locid2, manlist2, frames2, t, admin, showDel);
					InvManWrapper thisLoc = new InvManWrapper(imwm2, temp.locid);
					imw.Add(thisLoc);
				}

				InvManWrapper.createExcelWbAllLocs(admin, imw, alAddWrapT);
			}
			else
			{
				InvManWrapper.createExcelWb(manWrapList, getLocationID(), alAddWrapT);
			}

		}
		
		private void cmbSeries_SelectedIndexChanged(object sender, EventArgs e)
		{
			// reloadData undoes earlier in-place filtering, and doRepFiveStuff keeps the current
			// selections; displayLvBrandSales then applies them.
			reloadData(showDeletedCB.Checked);
			displayLvBrandSales(false);
		}
		
		private void cmbManu_SelectedIndexChanged(object sender, EventArgs e)
		{
			reloadData(showDeletedCB.Checked);
			displayLvBrandSales(false);
		}
		
		private void cmbLab_SelectedIndexChanged(object sender, EventArgs e)
		{
			while (button3.Visible) button3_Click(null, null);
			// Back is pressed until the top list shows, so the lab filter applies there.
			// workCompleted then rebuilds the counts without refilling other filters.
			workCompleted(null, null);
		}
		private void cmbEmp_SelectedIndexChanged(object sender, EventArgs e)
		{
			while (button3.Visible) button3_Click(null, null);
			// The employee filter reaches reloadData through getEmpId, after the report is taken
			// back to its top list.
			reloadData(showDeletedCB.Checked);
			displayLvBrandSales(false);
		}
		
		private void cmbIns_SelectedIndexChanged(object sender, EventArgs e)
		{
			while (button3.Visible) button3_Click(null, null);
			// The insurance filter works the same way, through getInsId.
			reloadData(showDeletedCB.Checked);
			displayLvBrandSales(false);
		}		

		// fills the best-selling/worst-selling frames list
		private void fillOutBestSellingWorstSelling(List<InventoryItemWrapper> itemWrappers)
		{
			// Each frame gets fifteen cells in the order of the list headers from
			// addBSWSColumnHeaders. Cells 11 to 13 are filled together with the other sales
			// figures.
			alAddWrapListListView1 = null;
			listView1.Items.Clear();
            List<int> acctids = null;
			foreach (InventoryItemWrapper iiw in itemWrappers)
			{
				string[] column = new string[15];
				ListViewItem addLvItem;
				if (ValneVo.NotNullOrEmpty(iiw.transList))
				{
					foreach (TransWrapper tw in iiw.transList)
					{
						if (tw.trans != null && tw.trans.acctid > 0)
							ValneVo.Add(ref acctids, tw.trans.acctid);
					}

					// Average profit is profit divided by quantity sold, shown as 0.00 when either
					// is zero. A profit of 300 over 4 frames gives 75 before formatting.
					InventoryStats statsTemp = iiw.calculateStats(getLocationID(),iiw.calculateTotalProfit());
					column[0] = statsTemp.quantSold.ToString();
					column[1] = NORMETOAdmin.displayMoney(statsTemp.profit);
					if (statsTemp.quantSold == 0 || statsTemp.profit == 0)
						column[2] = "0.00";
					else
						column[2] = NORMETOAdmin.displayMoney(statsTemp.profit / statsTemp.quantSold);
					column[11] = NORMETOAdmin.displayMoney(statsTemp.pat_tot);
					column[12] = NORMETOAdmin.displayMoney(statsTemp.ins_tot);
					column[13] = NORMETOAdmin.displayMoney(statsTemp.amt_tot);
				}
				else
				{
					// Frames without transactions show zeros for all sales figures.
					column[0] = "0";
					column[1] = "0";
					column[2] = "0";
					column[11] = "0";
					column[12] = "0";
					column[13] = "0";
				}

				column[3] = iiw.itemClass.UpcNum.ToString();
				column[4] = iiw.itemClass.name;
				column[5] = iiw.itemClass.manufacturer;
				column[6] = iiw.itemClass.collection;
				column[7] = ((Frame) iiw.itemClass).color;
				column[8] = ((Frame) iiw.itemClass).eye;
				column[9] = NORMETOAdmin.displayMoney(iiw.itemClass.pprice);
				column[10] = NORMETOAdmin.displayMoney(iiw.itemClass.sprice);
				column[14] = iiw.itemClass.getQuant(getLocationID()).ToString();
				addLvItem = new ListViewItem(column);
				// Only frames with sales get a Tag, which listView1_DoubleClick needs to open the
				// detail.
				if (ValneVo.NotNullOrEmpty(iiw.transList)) addLvItem.Tag = iiw;
				listView1.Items.Add(addLvItem);
			}

			// Sorts by column 1 (Total Profit); displayLvBrandSales then re-sorts by column 0.
			columnClick(listView1, new ColumnClickEventArgs(1));
            
            //AL stuff
			if (ValneVo.NotNullOrEmpty(acctids))
			{
				AuditLog_RecordAction al = new AuditLog_RecordAction(
					0, acctids, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TRANS_DATA);
				al.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[]
					{NORMETOAdmin.DataType.TRANS_DATA, NORMETOAdmin.DataType.TRANS_PAYMENT});
				al.description = "Transaction Data details and Transaction Payment details";
				AuditLog_RecordAction.AddWrapper addWrap = new AuditLog_RecordAction.AddWrapper(al);
				AuditLog_RecordAction.convertAndAdd2(addWrap, NORMETOAdmin.DataActionType.DISPLAY, "Displaying",
					"in list");
				ValneVo.Add(ref alAddWrapListListView1, addWrap);
			}
		}
		
		private void addBSWSColumnHeaders()
		{
			// Headers depend on deeperBWSell: fifteen for the ranked list and ten for one frame's
			// sales. They are appended, so existing columns must be cleared first, as
			// button3_Click does with listView1.Clear.
			if (!deeperBWSell)
			{
				addColumnHeader("Quantity Sold", 100, false);
				addColumnHeader("Total Profit", 90, false);
				addColumnHeader("Avg. Profit", 85, false);
				addColumnHeader("UPC", 110, false);
				addColumnHeader("Name", 135, true);
				addColumnHeader("Manufacturer", 125, true);
				addColumnHeader("Series", 125, true);
				addColumnHeader("Color", 90, true);
				addColumnHeader("Size", 50, false);
				addColumnHeader("Purchase Price", 100, false);
				addColumnHeader("Sell Price", 85, false);
				addColumnHeader("Pat. Paid", 80, false);
				addColumnHeader("Ins. Paid", 80, false);
				addColumnHeader("Tot. Paid", 80, false);
				addColumnHeader("# in Inventory at Location", 100, false);
			}
			else
			{
				addColumnHeader("Date", 78, false);
				addColumnHeader("Patient Name", 188, true);
				addColumnHeader("Quantity Sold", 93, false);
				addColumnHeader("Profit", 98, false);
				addColumnHeader("Sell Price", 73, false);
				addColumnHeader("Purch. Price", 84, false);
				addColumnHeader("Optician", 115, true);
				addColumnHeader("Pat. Paid", 67, false);
				addColumnHeader("Ins. Paid", 65, false);
				addColumnHeader("Tot. Paid", 65, false);
			}
		}
        
        private void chkOrderType_CheckedChanged(object sender, EventArgs e)
        {
			// Leaves the order list, renames the first count column, and recounts by order type or
			// by status.
			if (button3.Visible) button3_Click(null, null);
            columnHeader6.Text = (chkOrderType.Checked) ? "Order Type" : "Status";
            displayLvBrandSales(true);
        }

		private void showWhenNoneInInvCB_CheckedChanged(object sender, EventArgs e)
		{
			// Only repType 5 uses this filter.
			if (repType == 5)
			{
				reloadData(showDeletedCB.Checked);
				displayLvBrandSales(false);
			}
        }
        
        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
	            // A right-click selects the row under the cursor and reads ids the way
	            // listView1_DoubleClick does. invid and fpid stay 0 when the report kind has none.
	            listView1.SelectedItems.Clear();
	            ListViewHitTestInfo info = listView1.HitTest(e.X, e.Y);
	            if (info.Item != null)
	            	info.Item.Selected = true;
	            int acctid = 0;
				int invid = 0;
				int fpid = 0;
				if (listView1.SelectedItems.Count > 0)
				{
					if (repType == 1)
		            {
		                    if (!string.Equals(listView1.SelectedItems[0].SubItems[2].Text, "TOTAL"))
		                    {
		                        bool trans = false;
		                        acctid = 0;

		                        if (listView1.SelectedItems[0].Tag != null)
		                        {
		                            if (listView1.SelectedItems[0].Tag is Trans)
		                            {
		                                trans = true;
		                                Trans t = (Trans) listView1.SelectedItems[0].Tag;
		                                acctid = t.acctid;
		                            }
		                        }

		                        if (!trans)
		                        {
		                            acctid = int.Parse(listView1.SelectedItems[0].SubItems[3].Text);
		                        }

		                        invid =
		                            int.Parse(listView1.SelectedItems[0].SubItems[6].Text);
		                    }
		            } else if ((repType == 0) || (repType == 2) || (repType == 3))
		            {
		            	acctid = int.Parse(listView1.SelectedItems[0].SubItems[13].Text);
		                fpid = int.Parse(listView1.SelectedItems[0].SubItems[14].Text);
		            }
		            	
				}
	            
	            
				// No menu appears without an account id, which is the case for repTypes 4 and 5
				// and for TOTAL rows.
				if (acctid != 0)
	            {
	            	EventHandler e2 = new EventHandler(contMenu);
					ContextMenu fmenu = new ContextMenu();
					fmenu.MenuItems.Add(new MenuItem("View Patient", e2));
					fmenu.MenuItems.Add(new MenuItem("View Billing", e2));
					fmenu.MenuItems.Add(new MenuItem("View Records", e2));
					fmenu.MenuItems.Add(new MenuItem("View Schedule", e2));
					fmenu.MenuItems.Add(new MenuItem("View Frame Order", e2));
					// The menu Tag carries the account id, invoice id and frame page id, which
					// contMenu reads back.
					fmenu.Tag = new int[]{acctid, invid, fpid};
					fmenu.Show(listView1, e.Location);
	            }
            }
        }

        //context menu of the listView1 table
		private void contMenu(object sender, EventArgs e)
		{
			int[] dat = (int[]) ((MenuItem) sender).Parent.Tag;
			try
			{
				// The clicked item's position picks the target, so the menu item order must match:
				// patient, billing with the invoice, records, schedule, and frame order with the
				// frame page id. Exceptions are ignored.
				int clk = ((MenuItem) sender).Index;
				if (clk == 0)
					admin.loadMainEH(sender, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.PATIENT_ACCT, dat[0]));
				else if (clk == 1)
					admin.loadMainEH(sender,
						new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.PATIENT_DATA, dat[0], dat[1]));
				else if (clk == 2)
					admin.loadMainEH(sender, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.RECORDS, dat[0]));
				else if (clk == 3)
					admin.loadMainEH(sender,
						new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.PATIENT_SCHEDULE, dat[0]));
				else if (clk == 4)
					new framesPage(admin, dat[0], null, 0, dat[2]);
			}
			catch (System.Exception)
			{
			}
		}
		
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			// The new form loads and shows itself from its constructor, so only this one needs
			// closing.
			repPage_inv ri = new repPage_inv(this.admin, this.sday, this.eday, this.repType);
			this.Close();
		}
		
		private string getLab(string xml)
		{
			// Uses the same XML key as column 5 of the order rows. Null becomes an empty string so
			// it can be compared with the lab text.
			string ret = CNIcomponent.getStrFromXML(xml, "x");
			if (ret == null) return "";
			else return ret;
		}
		/// <summary>
		/// Passed as the sender to the double-click handlers to request a replay. forced reuses the
		/// remembered selection instead of SelectedItems, and makeVisible false fills a list
		/// without changing which one is shown.
		/// </summary>
		private class ListViewReloadWrapper
		{
			public bool forced;
			public bool makeVisible;

			public ListViewReloadWrapper(bool forced, bool makeVisible)
			{
				this.forced = forced;
				this.makeVisible = makeVisible;
			}
		}

	}
}
