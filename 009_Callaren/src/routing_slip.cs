/*
 * Edits one patient's routing slip: a set of diagnosis codes lettered by position and a set of
 * billing codes, where each billing row carries up to twelve boolean pointer columns tying it to
 * diagnosis rows, plus notes, provider and staff. Both sets live in DataTables bound to the
 * Summary grids, and codes reach them from the quick-pick lists, the checkable trees, search
 * dialogs, imports, refresh strings and insurance measure prompts. Checked tree nodes are
 * harvested into the tables on every tab change and again on close; closing then runs the
 * insurance-driven cross-checks and saves or deletes the slip. Read-only mode drops the picking
 * tabs, takes company, modifiers and employees from UISettings, and runs the load step directly
 * instead of showing the form. A Recalls tab lists, adds, edits and deletes the patient's recalls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;

using normeto.libs;


using normeto.opti.utilities;
using normeto.opti.codesafe;

using NORMETOStackTrace = VelteRix.NORMETOStackTrace;
using BasicUtilities = VelteRix.BasicUtilities;


namespace Callaren
{
	/// <summary>
	/// Summary description for routing_slip.
	/// </summary>
	public class routing_slip : Form
	{
		#region fields
	
		/// <summary>
		/// Only touched by button1_Click, which swaps it for a freshly built page.
		/// </summary>
		private adminPage_rslip adminPage;
		private NORMETOAdmin admin;
		/// <summary>
		/// diagTable holds code, description and a letter column; billingTable holds twelve boolean
		/// pointer columns named "1" to "12" followed by the code columns. The grids bind to these
		/// tables in routing_slip_Load, and most adds, reorders and clears work on the tables
		/// rather than on grid rows.
		/// </summary>
		private DataTable diagTable, billingTable;
		/// <summary>
		/// Billing catalogue from admin; filled only when editable and reloaded at the start of
		/// checkBill so codes deleted elsewhere are noticed. Every lookup helper scans it linearly
		/// and takes the first match.
		/// </summary>
		private Billing[] billingCodes;
		private Billing_Mod[] billingModCodes;
		/// <summary>
		/// Modifier codes copied from billingModCodes; the Mod column's edit box uses them as its
		/// autocomplete list.
		/// </summary>
		private List<string> billingModCodeStrings;
		private List<string> billingModDescStrings;

		/// <summary>
		/// Diagnosis catalogue; stays null in read-only mode, and the lookups that guard with
		/// NotNullOrEmpty then return null.
		/// </summary>
		private DiagCode[] diagCodes;

		/// <summary>
		/// Shared by the grid Delete menu and the tree "Add another" menu; its items are cleared
		/// before each use so only one entry ever shows.
		/// </summary>
		private ContextMenu contextMenu1 ;

		/// <summary>
		/// A drag-size rectangle centred on the mouse-down point; MouseMove starts a drag only
		/// after the pointer leaves it, and Rectangle.Empty disables dragging when the press was
		/// off any row.
		/// </summary>
		private Rectangle dragBox ;

		/// <summary>
		/// Row index captured at mouse down; dragFields moves this row.
		/// </summary>
		private int dragIndex ;
        /// <summary>
        /// Grid that started the current drag; a drop reorders only when it lands on this same
        /// grid.
        /// </summary>
        private DataGridView dragSender ;

		/// <summary>
		/// Row and grid captured by a right-click so the Delete menu item knows what to remove.
		/// </summary>
		private int deleteIndex;
		private DataGridView deleteSender;

		/// <summary>
		/// rslipid comes from the displayed slip and is passed back on save; acctid of 0 makes both
		/// the closing save and save() do nothing.
		/// </summary>
		private int rslipid, acctid;

		/// <summary>
		/// Stored into the saved slip; stays today for a new slip and is replaced by the slip's own
		/// Day when that differs from today.
		/// </summary>
		private Nullable<DateTime> date = DateTime.Today;

		/// <summary>
		/// Today's appointment for the patient; its presence enables the import-billing button, and
		/// its audit wrapper is consumed on the first import and then cleared.
		/// </summary>
		private Schedule todayAppt;
		private AuditLog_RecordAction.AddWrapper alAddWrapTodayAppt;

		/// <summary>
		/// Cache for checkInsWithPQRS so the patient's insurance is queried at most once per form.
		/// </summary>
		private bool checkedIns = false;
		private bool insResults = false;

		/// <summary>
		/// Set by btnDelete_Click before closing so the closing handler neither validates nor
		/// re-saves a slip just deleted.
		/// </summary>
		private bool deleting;

		/// <summary>
		/// User-defined tree groups from admin; reused by the sort and group-by-category links to
		/// rebuild the billing trees.
		/// </summary>
		private RSlipGroup[] rSlipGroups;

		/// <summary>
		/// Loaded lazily the first time the Recalls tab is entered and kept for later visits.
		/// </summary>
		private PatRecall[] recalls;
		private RecallType[] types;

		/// <summary>
		/// 0 means the next Add creates a new recall; lvRecall_DoubleClick sets it to the edited
		/// recall's id and stores a clone of its old values for createRecall.
		/// </summary>
		private int recallId = 0;
		private PatRecall oldRecall;

		/// <summary>
		/// The slip passed in, null for a new one; the sort links reuse its Day when they
		/// redisplay.
		/// </summary>
		private Rslip rslip;

		/// <summary>
		/// Set after a successful save in the closing handler so a later close does not save again.
		/// </summary>
		private bool closed;

		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// oldDate and oldRecallIndex are the picker values before an edit began, restored by
        /// Cancel; currentRecallIndex is the previously chosen type, used to back out its interval
        /// when the type changes during an edit.
        /// </summary>
        private DateTime oldDate;
        private int oldRecallIndex, currentRecallIndex;

		/// <summary>
		/// Fifth array from the billing defaults; the notes picker offers these entries and joins
		/// choices with CRLF.
		/// </summary>
		private string[] notesDefaults;

		/// <summary>
		/// Company settings; use0212 switches the pointer columns between twelve lettered ones and
		/// four numbered ones.
		/// </summary>
		private Company c;
		private bool readOnly = false;
		private UISettings uiSettings;

		/// <summary>
		/// Code lists handed in by the caller; a non-null value reveals the matching Refresh link,
		/// which clears the table and reloads it from this string. csxml holds the CodeSafe
		/// configuration read from the INI data.
		/// </summary>
		private string refreshDcodes, refreshBcodes;
		private string csxml;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ComboBox comboDocs;
		private System.Windows.Forms.ComboBox comboOpts;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnImportDiag;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button btnCloseSched;
		private System.Windows.Forms.Button btnImportBill;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.TreeView treeBilling1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabBilling;
		private System.Windows.Forms.TabPage tabDiag;
		private System.Windows.Forms.TabPage tabSummary;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DataGridView dgvBills;
		private System.Windows.Forms.DataGridView dgvDiags;
		private System.Windows.Forms.TreeView treeBilling2;
		private System.Windows.Forms.TreeView treeDiag1;
		private System.Windows.Forms.TreeView treeBilling3;
		private System.Windows.Forms.TreeView treeDiag3;
		private System.Windows.Forms.TreeView treeDiag2;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Button btnSearchBill;
		private System.Windows.Forms.Button btnSearchDiag;
		private System.Windows.Forms.TabPage tabRecall;
		private System.Windows.Forms.Button btnEditRecall;
		private System.Windows.Forms.Button btnDeleteRecall;
		private System.Windows.Forms.Button btnAddRecall;
		private System.Windows.Forms.ListView lvRecall;
		private System.Windows.Forms.ColumnHeader columnHeader34;
		private System.Windows.Forms.ColumnHeader columnHeader35;
		private System.Windows.Forms.DateTimePicker dtpRecall;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboType;
		private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.LinkLabel linkBillClear;
        private System.Windows.Forms.LinkLabel linkDiagClear;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.LinkLabel linkExpandB;
        private System.Windows.Forms.LinkLabel linkExpandD;
        private System.Windows.Forms.Label label7;
        private ContextMenuStrip contextMenuStrip1;
        private ContextMenuStrip cmNotes;
        private LinkLabel linkNotesHelp;
        private NORMETOListView lvBilling;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private NORMETOListView lvDiag;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private LinkLabel linkGroupByCat;
        private Button button3;
        private Button button4;
        private Button buttDiag11;
        private Button buttDiag12;
        private Button buttDiag10;
        private Button buttDiag9;
        private Button button5;
        private Button buttDiag3;
        private Button buttDiag4;
        private Button buttDiag2;
        private Button buttDiag1;
        private Button buttDiag7;
        private Button buttDiag8;
        private Button buttDiag6;
        private Button buttDiag5;
        private Button buttonPrint;
        private LinkLabel refreshBill;
        private LinkLabel refreshDiag;
        private GroupBox groupBox4;
        private Button button12;
        private Button button11;
        private Button button9;
        private Button button10;
        private Button button6;
        private Button button7;
        private Button button8;
        private Button btnCodeSafe;



		#endregion

		/// <summary>
		/// Convenience overloads: no refresh strings, editable, no UISettings.
		/// </summary>
		public routing_slip(NORMETOAdmin _admin, int _acctid, Rslip rslip)
			: this(_admin, _acctid, rslip, null, null)
		{
		}

		public routing_slip(NORMETOAdmin _admin, int _acctid, Rslip rslip, string _refreshDcodes, string _refreshBcodes)
			: this (_admin, _acctid, rslip, _refreshDcodes, _refreshBcodes, false, null) 
		{
		}

		/// <summary>
		/// Runs in a fixed order: controls are built first, then read-only pruning, then
		/// catalogues, tables, combos and hooks, and finally the form is shown or loaded. In
		/// read-only mode the catalogues, appointment, defaults and groups are not fetched, so
		/// later lookups fall back to null or default values.
		/// </summary>
		public routing_slip(NORMETOAdmin _admin, int _acctid, Rslip rslip, string _refreshDcodes, string _refreshBcodes, bool readOnly, UISettings uiSettings)		{
			TempLog.addToList (new TempLog (NORMETOStackTrace.getTypeAndMethodStr (false), "start"));
			this.FormClosing += this_FormClosing;
			this.readOnly = readOnly;
			this.uiSettings = uiSettings;
			this.InitializeComponent();
			// Only the Summary tab remains for a read-only view, since the other tabs need the
			// catalogues that are not loaded.
			if (this.readOnly)
			{
				this.tabControl1.TabPages.Remove(this.tabDiag);
				this.tabControl1.TabPages.Remove(this.tabBilling);
				this.tabControl1.TabPages.Remove(this.tabRecall);
			}
			this.btnCloseSched.Visible = true;
			this.deleting = false;
			this.closed = false;
			this.admin = _admin;
			// A read-only caller can supply company, modifiers and employees through UISettings
			// instead of querying admin; without UISettings admin is used even when read-only.
			if (this.readOnly && this.uiSettings != null)
				this.c = this.uiSettings.comp;
			else
				this.c = this.admin.getComp ();
			this.acctid = _acctid;
			this.rslip = rslip;

			contextMenu1 = new ContextMenu() ;

			// Column positions matter: pointer columns sit at indexes 0–11, then Billing Code 12,
			// Proc Code 13, Mod 14, Description 15, Q'ty 16 and Fee 17. addBillDataRow builds item
			// arrays in this order and print_PrintPage reads grid cells by these indexes.
			billingTable = new DataTable();
			billingTable.Columns.Add(new DataColumn("1", Type.GetType("System.Boolean"))) ;
			billingTable.Columns.Add(new DataColumn("2", Type.GetType("System.Boolean"))) ;
			billingTable.Columns.Add(new DataColumn("3", Type.GetType("System.Boolean"))) ;
			billingTable.Columns.Add(new DataColumn("4", Type.GetType("System.Boolean"))) ;
			billingTable.Columns.Add(new DataColumn("5", Type.GetType("System.Boolean"))) ;
			billingTable.Columns.Add(new DataColumn("6", Type.GetType("System.Boolean"))) ;
			billingTable.Columns.Add(new DataColumn("7", Type.GetType("System.Boolean")));
			billingTable.Columns.Add(new DataColumn("8", Type.GetType("System.Boolean")));
			billingTable.Columns.Add(new DataColumn("9", Type.GetType("System.Boolean")));
			billingTable.Columns.Add(new DataColumn("10", Type.GetType("System.Boolean")));
			billingTable.Columns.Add(new DataColumn("11", Type.GetType("System.Boolean")));
			billingTable.Columns.Add(new DataColumn("12", Type.GetType("System.Boolean")));
			billingTable.Columns.Add("Billing Code");
			billingTable.Columns.Add("Proc Code");
			billingTable.Columns.Add("Mod");
			billingTable.Columns.Add("Description") ;
			billingTable.Columns.Add("Q'ty");
			billingTable.Columns.Add("Fee");
			// Among the text columns only Mod and Q'ty can be edited; the boolean pointer columns
			// stay editable as check boxes.
			billingTable.Columns["Billing Code"].ReadOnly = true;  
			billingTable.Columns["Proc Code"].ReadOnly = true;  
			billingTable.Columns["Mod"].ReadOnly = false;  
			billingTable.Columns["Description"].ReadOnly = true;  
			billingTable.Columns["Q'ty"].ReadOnly = false;  
			billingTable.Columns["Fee"].ReadOnly = true;  

			// Column 0 is the code, 1 the description and 2 the letter, whose blank header keeps
			// it unlabeled; routing_slip_Load shows the letter first.
			diagTable = new DataTable();
			diagTable.Columns.Add("Diag Code");
			diagTable.Columns.Add("Description");
			diagTable.Columns.Add(" "); 

			// In read-only mode this stays null, so displayed rows get a null Proc Code, quantity
			// 1 and an empty modifier when those fields are missing.
			if (!this.readOnly)
				billingCodes = admin.getBills(false);

			if (this.readOnly && this.uiSettings != null)
				this.billingModCodes = this.uiSettings.billModCodeList.ToArray ();
			else
				billingModCodes = admin.getBillMods();

			billingModCodeStrings = new List<string> ();
			billingModDescStrings = new List<string> ();
			// Only the modifier code list is handed to the Mod autocomplete; the description list
			// is built alongside it in the same order.
			foreach (Billing_Mod bm in this.billingModCodes)
			{
				billingModCodeStrings.Add (bm.modifier);
				billingModDescStrings.Add (bm.description);
			}

			if(!this.readOnly)
				diagCodes = admin.getAllDiagCodes(NORMETOAdmin.codeType,NORMETOAdmin.diagsearch.rslip,true,null);

			if (!this.readOnly)
				todayAppt = admin.getApptToday(acctid, out alAddWrapTodayAppt);

			if (!this.readOnly)
			{
				// The F9 notes shortcut is wired only when the defaults include a notes entry.
				string[][] d = admin.readBillingDefaults();

				if (d.Length > 4)
				{
					notesDefaults = d[4];
					txtNotes.KeyUp += txtNotes_KeyUp;
				}

				// Import from schedule is possible only when the patient has an appointment today.
				if (todayAppt != null)
					this.btnImportBill.Enabled = true;
			}

			if (!this.readOnly)
				loadGroups ();

			// A blank first entry means nobody is chosen; setDoctor and setOptician search from
			// index 1 and getDoctor and getOptician turn index 0 into id 0.
			comboDocs.Items.Add("");
			comboOpts.Items.Add("");
			Employee[] v = null;
			if (this.readOnly && this.uiSettings != null)
				v = this.uiSettings.empList.ToArray ();
			else
				v = admin.getAllEmps();
			if(NORMETOArray.NotNullOrEmpty(v))
			{
				for(int i=0; i<v.Length; i++)
				{
					// An employee flagged both ways appears in both combos.
					if(v[i].doctor)
						comboDocs.Items.Add(v[i]);
					if(v[i].optician)
						comboOpts.Items.Add(v[i]);
				}
			}
			comboOpts.Sorted = true;
			comboDocs.Sorted = true;

			if (!this.readOnly)
			{
				// linkExpand_LinkClicked toggles according to the link's current text, which
				// loadGroups may already have switched, so the resulting state depends on both
				// calls.
				bool[] groups = admin.readRslipDefaults();
				if (groups[0]) // expand billing tree
					linkExpand_LinkClicked(this.linkExpandB, null);
				if (groups[1]) // expand diag tree
					linkExpand_LinkClicked(this.linkExpandD, null);
			}

			if (_refreshBcodes != null)
			{
				this.refreshBill.Visible = true;
				refreshBcodes = _refreshBcodes;
			}

			// Hooked here rather than in the designer; each of these handlers unhooks itself while
			// it runs so its own changes do not re-enter it.
			this.dgvBills.EditingControlShowing += dgvBills_EditControlShowing;
			this.dgvBills.CellValueChanged += dgvBills_CellValueChanged;


			if (_refreshDcodes != null)
			{
				this.refreshDiag.Visible = true;
				refreshDcodes = _refreshDcodes;
			}
			// The CodeSafe button shows only when the stored configuration enables it for this
			// location.
			this.csxml = admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
			this.btnCodeSafe.Visible =  normeto.opti.codesafe.CSPanel.getUseCodeSafe(this.csxml, admin.locid);

			// A read-only form is not shown here; calling the load handler directly binds the
			// grids and fills them from rslip so the caller gets a populated form.
			if (!this.readOnly)
				this.Show();
			else
				this.routing_slip_Load (null, null);

			TempLog.addToList (new TempLog (NORMETOStackTrace.getTypeAndMethodStr (false), "end"));
		}

		/// <summary>
		/// Harvests checked tree nodes first so codes ticked but not yet moved are part of what
		/// gets validated and saved. Only an editable form for a real account does anything here.
		/// </summary>
		private void this_FormClosing (object sender, FormClosingEventArgs e)
		{
			TempLog.addToList (new TempLog (NORMETOStackTrace.getTypeAndMethodStr (false), "start"));
			if (!this.readOnly && this.acctid != 0)
			{
				this.tabControl1_SelectedIndexChanged (null, null);

				// Skipped after a delete or after one successful save.
				if (!this.deleting && !this.closed)
				{
					// Measure prompts are offered only when some insurance of the patient asks for
					// them; the result comes from the one-time cache.
					if (this.checkInsWithPQRS())
					{
						AuditLog_RecordAction.AddWrapper alAddWrap = null;
						pqrsPrompt.getResults(
								this.admin,
								this.pqrsMeasureCodesAdded_target,
								this.admin.getPatient (this.acctid, out alAddWrap)
								, this.getBillingCodes().ToArray()
								, this.getDiagCodes().ToArray());
					}

					// A false from either check cancels the close and leaves the form open without
					// saving.
					if (!this.checkBill())
					{
						TempLog.addToList (new TempLog (NORMETOStackTrace.getTypeAndMethodStr (false), "end(1)"));
						e.Cancel = true;
						return;
					}
					if (!this.checkDiag())
					{
						TempLog.addToList (new TempLog (NORMETOStackTrace.getTypeAndMethodStr (false), "end(2)"));
						e.Cancel = true;
						return;
					}
					else
					{
						save();
						closed = true;
					}
				}
			}

			TempLog.addToList (new TempLog (NORMETOStackTrace.getTypeAndMethodStr (false), "end(3)"));
		}

		/// <summary>
		/// Utilities.closeRslip runs after the base dispose, once this form's controls are gone.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			TempLog.addToList (new TempLog (NORMETOStackTrace.getTypeAndMethodStr (false), "start"));
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			// Mono's grid clears its rows while it is disposed; unhooked, as for a dragged row, so
			// enableDiagCols does not run against the billing grid's columns already removed.
			dgvDiags.RowsRemoved -= dgvDiags_RowsRemoved;
			base.Dispose (disposing);
			Utilities.closeRslip ();
			TempLog.addToList (new TempLog (NORMETOStackTrace.getTypeAndMethodStr (false), "end"));
		}

		/// <summary>
		/// Gives the Mod column's text editor append-style autocomplete from the known modifier
		/// codes; other columns and non-text editors are left unchanged.
		/// </summary>
		private void dgvBills_EditControlShowing (object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			this.dgvBills.EditingControlShowing -= dgvBills_EditControlShowing;

			if (e == null)
				return;
			if (e.Control == null)
				return;
			
			if (e.Control is System.Windows.Forms.TextBox)
			{
				System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox) e.Control;
				if (this.dgvBills.CurrentCell.OwningColumn.Name.Equals ("Mod"))
				{
					tb.AutoCompleteMode = AutoCompleteMode.Append;
					tb.AutoCompleteSource = AutoCompleteSource.CustomSource;
					tb.AutoCompleteCustomSource.AddRange(this.billingModCodeStrings.ToArray());
				}
			}
			this.dgvBills.EditingControlShowing += dgvBills_EditControlShowing;
		}


		/// <summary>
		/// Blanks any Mod cell whose text matches no known modifier, so only listed modifiers or an
		/// empty value stay; the handler is unhooked while it writes so the blanking does not fire
		/// it again. Example: typing a code absent from billingModCodes leaves "" in the cell,
		/// while an empty cell is left alone.
		/// </summary>
		private void dgvBills_CellValueChanged (object sender, DataGridViewCellEventArgs e)
		{
			this.dgvBills.CellValueChanged -= dgvBills_CellValueChanged;
			
			if (e == null)
				return;
			if (e.RowIndex < 0)
				return;
			if (e.RowIndex > this.dgvBills.Rows.Count)
				return;

			if (this.dgvBills.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.Name.Equals ("Mod")) 
			{
				DataGridViewTextBoxCell dgvtbc = (DataGridViewTextBoxCell) this.dgvBills.Rows[e.RowIndex].Cells[e.ColumnIndex];
				if (dgvtbc.Value is string)
				{
					string s = (string) dgvtbc.Value;
					if (! string.IsNullOrEmpty (s))
					{
						Billing_Mod bmod = NORMETOAdmin.getBillModForCode (this.billingModCodes, s);
						if (bmod == null)
						{
							dgvtbc.Value = "";
						}
					}
				}
			}
			this.dgvBills.CellValueChanged += dgvBills_CellValueChanged;
		}

		/// <summary>
		/// F9 in the notes box opens the defaults picker, which writes chosen entries into the box
		/// joined by CRLF.
		/// </summary>
		private void txtNotes_KeyUp (object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F9)
                MedComp.showMulti (this.txtNotes, this.notesDefaults, "\r\n", null);
		}

		private void cmNotes_Click (object sender, EventArgs e)
		{
            MedComp.showMulti (this.txtNotes, this.notesDefaults, "\r\n", null);
		}

		/// <summary>
		/// Binds both grids and configures their columns, loads any existing slip, then in edit
		/// mode hooks the diagnosis row events and fills the quick-pick lists; each stage has its
		/// own catch so a failure in one still lets the later ones run.
		/// </summary>
		private void routing_slip_Load(object sender, EventArgs e)
		{
			try
			{
				this.dgvBills.DataSource = billingTable;
				this.dgvBills.Columns["Billing Code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				this.dgvBills.Columns["Proc Code"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				// All twelve pointer columns start hidden; enableDiagCols later reveals one per
				// diagnosis row. With use0212 their headers become letters: i = 1 gives "A" and i
				// = 12 gives "L".
				for (int i=1; i<13; i++)
				{
					this.dgvBills.Columns[i.ToString()].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
					this.dgvBills.Columns[i.ToString()].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
					this.dgvBills.Columns[i.ToString()].Visible = false;

					if (c.use0212)
						this.dgvBills.Columns[i.ToString()].HeaderText = ((char)((int)'A'+ i - 1)).ToString();
				}
				this.dgvBills.Columns["Mod"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				this.dgvBills.Columns["Q'ty"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				this.dgvBills.Columns["Fee"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				this.dgvBills.Columns["Description"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

				// Column 2 is the letter column; moving it to display position 0 shows the letter
				// before the code.
				this.dgvDiags.DataSource=this.diagTable;
				this.dgvDiags.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				this.dgvDiags.Columns[2].DisplayIndex = 0;
				this.dgvDiags.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				this.dgvDiags.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		

			}
			catch(Exception ex)
			{
				MessageBox.Show("Error: Loading Bill Table "+ex);
			}

			try
			{
				// Runs before the RowsAdded and RowsRemoved hooks are attached, so loading the
				// slip's rows does not trigger enableDiagCols per row; displayRslip calls it once
				// itself.
				if(rslip!=null)
					displayRslip(rslip);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Error: Loading old rslip "+ex);
			}

			// A read-only view stops here, with no row hooks and empty quick-pick lists.
			if (this.readOnly)
				return;

			try
			{
				this.dgvDiags.RowsAdded+=new DataGridViewRowsAddedEventHandler(dgvDiags_RowsAdded);
				this.dgvDiags.RowsRemoved+=new DataGridViewRowsRemovedEventHandler(dgvDiags_RowsRemoved);

				// The quick-pick lists show only catalogue entries flagged for the routing slip;
				// the hidden third subitem keeps each entry's index in the catalogue array.
				if(NORMETOArray.NotNullOrEmpty(this.billingCodes))
				{
					for(int x=0; x<this.billingCodes.Length; x++)
					{
						if(this.billingCodes[x].rslip)
							this.lvBilling.Items.Add(new ListViewItem(new string[]{this.billingCodes[x].billid, this.billingCodes[x].description,x.ToString()}));
					}
				}
				if(NORMETOArray.NotNullOrEmpty(this.diagCodes))
				{
					for(int i=0; i<this.diagCodes.Length; i++)
					{
						if(this.diagCodes[i].rslip)
							this.lvDiag.Items.Add(new ListViewItem(new string[]{this.diagCodes[i].code, this.diagCodes[i].diag,i.ToString()}));
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("Errror loading listview "+ex);
			}

		}

		/// <summary>
		/// Passes one less than the table's row count; enableDiagCols clamps a negative value to
		/// zero.
		/// </summary>
		private void dgvDiags_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			this.enableDiagCols(this.diagTable.Rows.Count-1);
		}

		/// <summary>
		/// Reveals one pointer column and one select-all button per diagnosis row.
		/// </summary>
		private void dgvDiags_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			this.enableDiagCols(this.diagTable.Rows.Count);
		}

		/// <summary>
		/// Audit-logs the view when editable, selects provider and staff, then appends the slip's
		/// diagnosis and billing rows to whatever the tables already hold. Billing entries with an
		/// empty code are skipped.
		/// </summary>
		private void displayRslip(Rslip rslip)
		{
			if (!this.readOnly && AuditLog_Status.auditLogIsEnabled())
			{
				AuditLog_RecordAction alAction = new AuditLog_RecordAction(
					rslip.acctid, null, false, rslip.rslip, null, "rslip", 
					0L, null, NORMETOAdmin.DataType.RoutingSlip, NORMETOAdmin.DataViewType.RoutingSlip, NORMETOAdmin.DataActionType.View, 
					false);
				alAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>( 
						new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.BillingCodes, NORMETOAdmin.SubDataType.DiagnosisCodes});
				alAction.description = "Displaying Patient's Routing Slip";		
				AuditLog_RecordAction.add(alAction);
			}

			this.setDoctor(rslip.empid);
			this.setOptician(rslip.optiid);
			int i = 0;
			string[][] d = rslip.getDiags();
			for(; i < d.Length; i++)
			{
				// Letters follow position: the third diagnosis (i = 2) gets "C".
				string[] m = new string[]{d[i][0],d[i][1], ((char)((int)'A' + i)).ToString()};
				this.diagTable.Rows.Add(m);
			}
			enableDiagCols(this.diagTable.Rows.Count);
			string[][] b = rslip.getBills();
			for(int q=0; q < b.Length; q++)
			{
				if (String.IsNullOrEmpty(b[q][0]))
				{
					continue;
				}
				this.addBillDataRow(b[q]);
			}
			this.txtNotes.Text=rslip.notes;
			this.rslipid = rslip.rslip;
			// Compared by string form; when that differs from today's, the title turns red, names
			// the creation date and the slip keeps its own date when saved.
			if(!rslip.Day.ToString().Equals(DateTime.Today.ToString()))
			{
				this.lblTitle.ForeColor = Color.Red;
				this.lblTitle.Text="This Routing Slip was created on " + NORMETOAdmin.displayDate(rslip.Day);
				date = rslip.Day;
			}

		}

		/// <summary>
		/// Builds one billing row from a stored entry: [0] billing code, [1] description, [3]
		/// pointer bitmask as a decimal string, [4] quantity, [5] modifier, [6] fee text. Null
		/// quantity and modifier are filled from the catalogue, and a fee of "False" is treated as
		/// no fee.
		/// </summary>
		private void addBillDataRow (string[] bc)
		{
			DataRow dr = billingTable.NewRow();
			string quant = "";
			string mod = "";
			string feetext = "";

			// A missing bitmask becomes "0", leaving every pointer column false.
			if (bc[3] == null)
				bc[3] = "0";

			if (bc.Length > 4)
			{
				if (bc[4] == null)
					bc[4] = this.getQuantFromBillId (bc[0]).ToString();
				quant = bc[4];
			}

			if (bc.Length > 5)
			{
				if (bc[5] == null)
					bc[5] = this.getModFromBillId (bc[0]);
				mod = bc[5];
			}

			if (bc.Length > 6)
			{
				if (bc[6] != null)
				{
					if (!bc [6].Equals ("False"))
						feetext = bc [6];
				}
			}

			object[] dataobj = new object[]{false,false,false,false,false,false,false,false,false,false,false,false, bc[0], this.getProcFromBillId (bc[0]), mod, bc[1], quant, feetext};
			int toggle = int.Parse(bc[3]);

			// Bit x sets pointer column x + 1. Example: a mask of "5" (binary 101) ticks columns 1
			// and 3 and leaves the other ten false.
			for (int x=0; x<12; x++)
				dataobj[x] = (toggle &  (int)Math.Pow(2, x))>0;

			dr.ItemArray = dataobj;
			billingTable.Rows.Add(dr);
		}


		/// <summary>
		/// First catalogue description for the id, or null for an empty id or no match.
		/// </summary>
		private string getBillDescFromBillid(string billid)
		{
			if(string.IsNullOrEmpty(billid))
				return null;
			for(int count = 0; count<this.billingCodes.Length; count++)
			{
				if(this.billingCodes[count].billid.Equals(billid))
					return this.billingCodes[count].description;
			}
			return null;
		}

		/// <summary>
		/// Formats the fee stored in the first matching entry's fee XML through displayMoney; a
		/// match with empty fee XML is passed over, and null comes back when nothing qualifies.
		/// </summary>
		private string getFeeFromBillid(string billid)
		{
			if(string.IsNullOrEmpty(billid))
				return null;
			for(int count = 0; count<this.billingCodes.Length; count++)
			{
				if(this.billingCodes[count].billid.Equals(billid))
				{
					if (!string.IsNullOrEmpty (this.billingCodes [count].feexml))
						return NORMETOAdmin.displayMoney (CNIcomponent.getLongFromXML (this.billingCodes [count].feexml, "0"), false);
				}
			}
			return null;
		}

		/// <summary>
		/// Searches from index 1 to skip the blank entry; an id with no match, such as 0, selects
		/// the blank entry.
		/// </summary>
		private void setDoctor(int empid)
		{
			for(int i = 1; i<this.comboDocs.Items.Count; i++)
			{
				Employee e = (Employee)comboDocs.Items[i];
				if(e.empid == empid)
				{
					this.comboDocs.SelectedIndex=i;
					return;
				}
			}
			if (this.comboDocs.Items.Count > 0)
				this.comboDocs.SelectedIndex=0;
		}

		private void setOptician(int empid)
		{
			for(int i = 1; i<this.comboOpts.Items.Count; i++)
			{
				Employee e = (Employee)comboOpts.Items[i];
				if(e.empid == empid)
				{
					this.comboOpts.SelectedIndex=i;
					return;
				}
			}
			if (this.comboOpts.Items.Count > 0)
				this.comboOpts.SelectedIndex=0;
		}

		/// <summary>
		/// Shows or hides every top-level control except buttons whose back colour is not navy,
		/// which keep their current visibility.
		/// </summary>
		private void toggleVisible(bool value)
		{
			foreach (Control c in Controls)
			{
				if (!(c is Button) || c.BackColor == Color.Navy)
					c.Visible=value;
			}
		}

		/// <summary>
		/// Fetches the user's groups, keeps them for the sort and grouping links, then lays them
		/// out.
		/// </summary>
		private void loadGroups()
		{
			this.rSlipGroups = this.admin.getRSlipGroups();
			loadGroups(rSlipGroups);
		}

		/// <summary>
		/// Builds one root node per group, with a child for each code found in the matching
		/// catalogue and the code kept in the child's Tag for removeCheck, then spreads the roots
		/// over up to three trees. The split uses how many items fit in one tree: with the
		/// designer's 424 px height and 16 px items that is 26. With 60 diagnosis groups (more than
		/// 52) secLength is 20; indexes above 40 go to treeDiag3, those strictly between 20 and 40
		/// to treeDiag2, and the rest to treeDiag1.
		/// </summary>
		private void loadGroups(RSlipGroup[] groups)
		{
			if(groups.Length != 0)
			{
				List<TreeNode> diaganodes = new List<TreeNode>();
				List<TreeNode> billinganodes = new List<TreeNode>();
				for(int j = 0; j < groups.Length; j++)
				{
					int id = groups[j].id;
					if(groups[j].diag)
					{
						TreeNode tn = new TreeNode(groups[j].name);
						foreach(string s in groups[j].codes)
						{
							DiagCode d = getDiagFromCode(s);
							if(d!=null)
							{
								string text = d.code;
								if(d.diag != null && d.diag !="")
									text += " - "+d.diag;
								TreeNode child = new TreeNode(text);
								child.Tag=d.code;
								tn.Nodes.Add(child);
							}
						}
						diaganodes.Add(tn);
					}
					else
					{
						TreeNode tn = new TreeNode(groups[j].name);
						foreach(string s in groups[j].codes)
						{
							Billing bill = getBill(s);
							if(bill != null)
							{
								string text = bill.billid;
								if(bill.procid != null && bill.procid != "")
									text += " ("+bill.procid+")";
								text += " - "+bill.description;
								TreeNode child = new TreeNode(text);
								child.Tag = bill.billid;
								tn.Nodes.Add(child);
							}
						}
						billinganodes.Add(tn);
					}
				}
				int divFactor = treeDiag1.Height/treeDiag1.ItemHeight;
				int secLength;  
				if(diaganodes.Count>(2*divFactor))
					secLength = diaganodes.Count / 3;
				else if(diaganodes.Count > divFactor)
					secLength = diaganodes.Count / 2;
				else
					secLength = diaganodes.Count;
				for(int c = 0; c < diaganodes.Count; c++)
				{
					if(c > (2*secLength))
					{
						this.treeDiag3.Nodes.Add(diaganodes[c]);
						this.treeDiag3.Visible = true;
					}
					else if((2*secLength) > c && c > (secLength))
					{
						this.treeDiag2.Nodes.Add(diaganodes[c]);
						this.treeDiag2.Visible = true;
					}
					else
						this.treeDiag1.Nodes.Add(diaganodes[c]);
				}
				// The billing trees are resized to match the split: three trees 299 px wide, two
				// trees 425 px wide, or one tree 550 px wide with the other two hidden.
				if(billinganodes.Count>(2*divFactor))
				{
					secLength = billinganodes.Count / 3;
					this.treeBilling1.Size = this.treeBilling2.Size = new System.Drawing.Size (299, 424);
					this.treeBilling2.Location = new System.Drawing.Point (311, 29);
				}
				else if(billinganodes.Count > divFactor)
				{
					secLength = billinganodes.Count / 2;
					this.treeBilling1.Size = this.treeBilling2.Size = new System.Drawing.Size(425, 424);
					this.treeBilling2.Location = new System.Drawing.Point (437, 29);
					this.treeBilling3.Visible = false;
				}
				else
				{
					secLength = billinganodes.Count;
					this.treeBilling1.Size = new System.Drawing.Size (550, 424);
					this.treeBilling2.Visible = this.treeBilling3.Visible = false;
				}

				for(int b = 0; b < billinganodes.Count; b++)
				{
					if(b > (2*secLength))
					{
						this.treeBilling3.Nodes.Add(billinganodes[b]);
						this.treeBilling3.Visible = true;
					}
					else if((2*secLength) > b && b > (secLength))
					{
						this.treeBilling2.Nodes.Add(billinganodes[b]);
						this.treeBilling2.Visible = true;
					}
					else
						this.treeBilling1.Nodes.Add(billinganodes[b]);
				}
				// While the link still reads "Expand All", clicking it expands the new trees and
				// flips its text.
				if(this.linkExpandB.Text == "Expand All")
					this.linkExpand_LinkClicked(linkExpandB,null);
				if(this.linkExpandD.Text == "Expand All")
					this.linkExpand_LinkClicked(linkExpandD,null);
				this.linkLabel1.Visible = true;

			}

			// When no billing group produced a node in the first tree, the whole catalogue is
			// shown as one flat "All" list instead; loadAllBilling expands its roots, hence the
			// link text.
			if (this.treeBilling1.Nodes.Count == 0)
			{
				this.linkLabel1.Visible = true;
				this.loadAllBilling ();
				this.linkExpandB.Text = "Collapse All";
			}

			if (this.treeDiag1.Nodes.Count == 0)
			{
				this.linkLabel2.Visible = true;
				this.loadAllDiag ();
				this.linkExpandD.Text = "Collapse All";

			}
		}

		/// <summary>
		/// Fills the billing trees with the catalogue in its current array order as an "All" root
		/// followed by "All (cont'd)" roots, locating each next tree by name on the Billing tab and
		/// wrapping back to the first after the third. The first chunk holds secLength + 1 codes
		/// and later ones secLength + 2, because count restarts at -1. Example: 90 codes with 26
		/// items per tree give secLength 30 and chunks of 31, 32 and 27.
		/// </summary>
		private void loadAllBilling()
		{
			int j = 1;
			TreeView tn = treeBilling1;
			TreeNode billing = new TreeNode("All");
			int count = 0;
			int divFactor = treeBilling1.Height/treeBilling1.ItemHeight;
			int secLength;
			if(billingCodes.Length>(2*divFactor))
			{
				secLength = billingCodes.Length / 3;
				this.treeBilling1.Size = this.treeBilling2.Size = new System.Drawing.Size (299, 424);
				this.treeBilling2.Location = new System.Drawing.Point (311, 29);
			}
			else if(billingCodes.Length > divFactor)
			{
				secLength = billingCodes.Length / 2;
				this.treeBilling1.Size = this.treeBilling2.Size = new System.Drawing.Size (425, 424);
				this.treeBilling2.Location = new System.Drawing.Point (437, 29);
				this.treeBilling3.Visible = false;
			}
			else
			{
				secLength = billingCodes.Length;
				this.treeBilling1.Size = new System.Drawing.Size (550, 424);
				this.treeBilling2.Visible = this.treeBilling3.Visible = false;
			}
			for(int i=0; i < this.billingCodes.Length; i++)
			{
				if(count > secLength)
				{
					count = -1;
					j++;
					if(j>3) j = 1;
					tn.Nodes.Add(billing);
					billing.Expand();
					billing = new TreeNode("All (cont'd)");
					tn=(TreeView)MedComp.findItem("treeBilling"+j.ToString(), this.tabBilling);
					tn.Visible = true;
				}
				string text = billingCodes[i].billid;
				if(billingCodes[i].procid != null && billingCodes[i].procid != "")
					text+=" ("+billingCodes[i].procid+")";
				text+=" - "+this.billingCodes[i].description;
				TreeNode child = new TreeNode(text);
                child.Tag = billingCodes[i].billid;
				billing.Nodes.Add(child);
				count++;
			}
			tn.Nodes.Add(billing);
			billing.Expand();
		}

		/// <summary>
		/// Same chunking as loadAllBilling over the diagnosis catalogue, but without resizing the
		/// trees.
		/// </summary>
		private void loadAllDiag()
		{
			int j = 1;
			TreeView tn = treeDiag1;
			TreeNode diag = new TreeNode("All");
			int count = 0;
			int divFactor = treeDiag1.Height/treeDiag1.ItemHeight;
			int secLength;
			if(diagCodes.Length > (2*divFactor))
                secLength = diagCodes.Length / 3;
			else if(diagCodes.Length > divFactor)
				secLength = diagCodes.Length / 2;
			else
				secLength = diagCodes.Length;
			for (int i=0; i<this.diagCodes.Length; i++)
			{
				if(count > secLength)
				{
					count = -1;
					j++;
					if(j>3) j = 1;
					tn.Nodes.Add(diag);
					diag.Expand();
					diag = new TreeNode("All (cont'd)");
					tn=(TreeView)MedComp.findItem("treeDiag"+j.ToString(), this.tabDiag);
					tn.Visible = true;
				}
				string text = diagCodes[i].code;
				if(diagCodes[i].diag != null && diagCodes[i].diag!="")
					text+=" - "+diagCodes[i].diag;
				TreeNode child = new TreeNode(text);
				child.Tag = diagCodes[i].code;
				diag.Nodes.Add(child);
				count++;
			}
			tn.Nodes.Add(diag);
			diag.Expand();
		}

		/// <summary>
		/// Matches on the procedure id with ==, so a null id only matches an entry whose procid is
		/// null.
		/// </summary>
		private Billing getBillFromProc (string code)
		{
			if (NORMETOArray.NotNullOrEmpty (this.billingCodes))
			{
				for (int count=0; count < this.billingCodes.Length; count++)
				{
					if (this.billingCodes[count].procid == code)
						return this.billingCodes[count];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the catalogue entry's get_CPT value for the id, or null with no catalogue or no
		/// match.
		/// </summary>
		private string getProcFromBillId (string billid)
		{
			if (NORMETOArray.NotNullOrEmpty (this.billingCodes))
			{
				for (int count=0; count < this.billingCodes.Length; count++)
				{
					if (this.billingCodes[count].billid == billid)
						return this.billingCodes[count].get_CPT();
				}
			}
			return null;


		}
		/// <summary>
		/// Defaults to 1 when the id is unknown or no catalogue is loaded.
		/// </summary>
		private int getQuantFromBillId (string billid)
		{
			if (NORMETOArray.NotNullOrEmpty (this.billingCodes))
			{
				for (int count=0; count < this.billingCodes.Length; count++)
				{
					if (this.billingCodes[count].billid == billid)
						return this.billingCodes[count].quant;
				}
			}
			return 1;
		}

		/// <summary>
		/// Defaults to an empty modifier when the id is unknown or no catalogue is loaded.
		/// </summary>
		private string getModFromBillId (string billid)
		{
			if (NORMETOArray.NotNullOrEmpty (this.billingCodes))
			{
				for (int count=0; count < this.billingCodes.Length; count++)
				{
					if (this.billingCodes[count].billid == billid)
						return this.billingCodes[count].get_Modifier();
				}
			}
			return "";
			
		}
	
		private DiagCode getDiagFromCode(string code)
		{
			if(NORMETOArray.NotNullOrEmpty(this.diagCodes))
			{
				for (int count=0; count < this.diagCodes.Length; count++)
				{
					if (this.diagCodes[count].code == code)
						return this.diagCodes[count];
				}
			}
			return null;
		}

		/// <summary>
		/// Acts only when the Close button reads "Routing" and an admin page exists; it disposes
		/// that page and adds a fresh one in its place.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if(btnClose.Text=="Routing")
			{
				if(adminPage != null)
				{
					adminPage.Hide();
					this.Controls.Remove(this.adminPage);
					this.adminPage.Dispose();
					this.adminPage = new adminPage_rslip(this.admin);
					this.Controls.Add(this.adminPage);
				}
			}
		}

		/// <summary>
		/// Closing goes through this_FormClosing, which validates and saves.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		private void dataGridView_MouseDown( object sender,System.Windows.Forms.MouseEventArgs e) 
		{
			if(e.Button == MouseButtons.Left)
            {
                DataGridView dgv = (DataGridView)sender;
                DataGridView.HitTestInfo htInfo = dgv.HitTest(e.X,e.Y);
                dragIndex = htInfo.RowIndex;

                if(dragIndex >= 0)
                {
                    // Remember the point where the mouse down occurred. 
                    // The DragSize indicates the size that the mouse can move 
                    // before a drag event should be started.                
                    Size dragSize = SystemInformation.DragSize;
            
                    // Create a rectangle using the DragSize, with the mouse position being
                    // at the center of the rectangle.
                    dragBox = new Rectangle(new System.Drawing.Point(
                                                        e.X - (dragSize.Width/2),
                                                        e.Y - (dragSize.Height/2)), 
                                        dragSize
                                  );
                }
                else
                    // Reset the rectangle if the mouse is not over a row.
                    dragBox = Rectangle.Empty;
            }
		}

        /// <summary>
        /// A right-click on a row shows a single Delete item that removes that row via deleteRow;
        /// right-clicks off the rows do nothing.
        /// </summary>
        private void dataGridView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (e.Button == MouseButtons.Right)
            {

                DataGridView.HitTestInfo htInfo = dgv.HitTest(e.X, e.Y);
                if (htInfo.RowIndex >= 0)
                {
                    deleteIndex = htInfo.RowIndex;
                    deleteSender = dgv;
                    this.contextMenu1.MenuItems.Clear();
                    this.contextMenu1.MenuItems.Add("Delete", new EventHandler(this.deleteRow));
                    contextMenu1.Show(dgv, new Point(e.X, e.Y));
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Also wired to the billing grid's DragOver, so every hover accepts the drop as a move.
        /// </summary>
        private void dataGridView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Reorders rows by drag within one grid; read-only views, foreign payloads and drops
        /// coming from the other grid are ignored. A grid with no data source first gets an empty
        /// clone of the matching table's columns.
        /// </summary>
        private void dataGridView_DragDrop(object sender, DragEventArgs e)
        {
            if (this.readOnly)
                return;
            if (e.Data.GetDataPresent(typeof(DataGridViewRow)) && sender is DataGridView)
            {
                DataGridView dgv = (DataGridView)sender;

                // The mouse locations are relative to the screen, so they must be converted to 
                // client coordinates.

                // Obtain the row of the item. 
                DataGridViewRow draggedItem = (DataGridViewRow)e.Data.GetData(typeof(DataGridViewRow));
                if (dgv.DataSource == null)
                {
                    if (dgv.Name == "dgvBills")
                        dgv.DataSource = this.billingTable.Clone();
                    else
                        dgv.DataSource = this.diagTable.Clone();
                }
                DataTable dt = (DataTable)dgv.DataSource;
                // If the drag operation was a move then remove and insert the row.
                if (dgv == this.dragSender)
                {
                    Point cp = dgv.PointToClient(new Point(e.X, e.Y));
                    int dropIndex = dgv.HitTest(cp.X, cp.Y).RowIndex;
                    dragFields(dropIndex, this.dragIndex, dt, dgv);
                }
            }
        }

        /// <summary>
        /// Moves the row at dragIndex to dropIndex by copying its values into a new row, removing
        /// the original and inserting the copy; a dropIndex of -1, as from moving the top row up,
        /// does nothing. Indexes are grid row indexes used directly on the table, so they assume
        /// the grid shows rows in table order.
        /// </summary>
        private void dragFields(int dropIndex, int dragIndex, DataTable table, DataGridView target)
        {
            if (dropIndex != -1)
            {
                DataRow newDR = table.NewRow();
                object[] arrObj = table.Rows[dragIndex].ItemArray;
                for (int i = 0; i < arrObj.Length; i++)
                {

                    newDR[i] = arrObj[i];
                }
                // The diagnosis row hooks are detached during the remove and insert so
                // enableDiagCols never runs with the transient row count, which would clear
                // pointer columns.
                dgvDiags.RowsAdded -= dgvDiags_RowsAdded;
                dgvDiags.RowsRemoved -= dgvDiags_RowsRemoved;
                table.Rows.RemoveAt(dragIndex);
                table.Rows.InsertAt(newDR, dropIndex);
                dgvDiags.RowsAdded += dgvDiags_RowsAdded;
                dgvDiags.RowsRemoved += dgvDiags_RowsRemoved;
                // Moving a diagnosis renames the letters and shifts every billing row's pointer
                // columns so each billing row still points at the same diagnoses.
                if (target.Name == "dgvDiags")
                {
                    //update diag letters on routingSlip
                    for (int q = 0; q < table.Rows.Count; q++)
                        table.Rows[q][2] = ((char)((int)'A' + q)).ToString();
                    // Moving down, the pointer at the old position is saved, the columns in
                    // between shift left, and the saved value lands at the new position. Example:
                    // dragging row 0 to row 2 sets column 1 from 2, column 2 from 3, and column 3
                    // from the old column 1, matching the new order B, C, A.
                    if (dragIndex < dropIndex)
                    {
                        for (int count = 0; count < this.billingTable.Rows.Count; count++)
                        {
                            object o = this.billingTable.Rows[count][(dragIndex + 1).ToString()];
                            for (int i = dragIndex; i <= dropIndex && i < 12; i++)
                            {
                                int num = i + 1;
                                int num2 = i + 2;
                                if (i == dropIndex)
                                    this.billingTable.Rows[count][num.ToString()] = o;
                                else
                                {
                                    if (num2 > 12)
                                        this.billingTable.Rows[count][num.ToString()] = false;
                                    else
                                        this.billingTable.Rows[count][num.ToString()] = this.billingTable.Rows[count][num2.ToString()];
                                }
                            }
                            int endNum = dropIndex + 1;
                            if (endNum > 4 && dragIndex < 4)
                                this.billingTable.Rows[count][(dragIndex + 1).ToString()] = false;
                        }
                    }
                    else
                    {
                        // Moving up, the columns shift right and the saved pointer lands at
                        // dropIndex + 1; a dragIndex past the twelfth row clamps to column 12.
                        // Example: dragging row 2 to row 0 sets column 3 from 2, column 2 from 1,
                        // and column 1 from the old column 3.
                        int startNum = dragIndex > 11 ? 12 : dragIndex + 1;
                        for (int i = 0; i < this.billingTable.Rows.Count; i++)
                        {
                            object o = this.billingTable.Rows[i][startNum.ToString()];
                            for (int j = startNum; j > dropIndex && j <= 12; j--)
                            {
                                int num = j - 1;
                                if (j == dropIndex + 1)
                                    this.billingTable.Rows[i][j.ToString()] = o;
                                else
                                    this.billingTable.Rows[i][j.ToString()] = this.billingTable.Rows[i][num.ToString()];
                            }
                            if (dragIndex + 1 > 12 && dropIndex < 4)
                                this.billingTable.Rows[i][(dropIndex + 1).ToString()] = false;
                        }

                    }
                }

                // Keeps the moved row selected, so the up and down buttons can be pressed
                // repeatedly.
                target.Rows[dropIndex].Selected = true;
            }
        }

        private void dataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    // If the mouse moves outside the rectangle, start the drag.                    
                    if (dragBox != Rectangle.Empty && !dragBox.Contains(e.X, e.Y))
                    {
                        DataGridView dgv = (DataGridView)sender;
                        DataGridViewRow draggedDGVRow = dgv.Rows[this.dragIndex];
                        if (draggedDGVRow != null)
                        {
                            this.dragSender = dgv;
                            dgv.DoDragDrop(draggedDGVRow, DragDropEffects.Move);
                        }
                    }
                }
            }
            catch (Exception) //if items deleted throws a misc exception not worth handling
            {
            }
        }

		/// <summary>
		/// For the diagnosis grid the RowsRemoved hook then re-runs enableDiagCols.
		/// </summary>
		private void deleteRow(object sender, System.EventArgs e)
		{
			deleteSender.Rows.RemoveAt(this.deleteIndex);
		}
	
		/// <summary>
		/// Does nothing when read-only or without an account; a slip with nothing in it is deleted
		/// rather than stored.
		/// </summary>
		public void save()
		{
			if (this.readOnly)
				return;
			if (this.acctid == 0)
				return;
			Rslip rslip = this.getRslip();
			if (rslip.isEmpty())
				this.admin.deleteRslip(rslip);
			else
				this.admin.createRslip(rslip);
		}

		/// <summary>
		/// Serializes from the grids, not the tables, together with the notes, the slip date and
		/// the chosen provider and staff.
		/// </summary>
		public Rslip getRslip()
		{
			string bills = Rslip.getXMLfromDGV(this.dgvBills);
			string diags = Rslip.getXMLfromDGV(this.dgvDiags);
			string notes = this.txtNotes.Text;
			return new Rslip(acctid, this.rslipid, this.date, true, bills, diags, notes, 0, this.getDoctor(), this.getOptician());
		}

		/// <summary>
		/// 0 stands for no selection, whether the blank entry or nothing is chosen.
		/// </summary>
		private int getDoctor()
		{
			if(comboDocs.SelectedIndex==0 || comboDocs.SelectedIndex == -1)
				return 0;
			return ((Employee)comboDocs.SelectedItem).empid;
		}
		private int getOptician()
		{
			if(comboOpts.SelectedIndex==0 || comboOpts.SelectedIndex == -1)
				return 0;
			return ((Employee)comboOpts.SelectedItem).empid;

		}

		/// <summary>
		/// Adds each code from the last invoice, taking the first field of every entry; addDiagCode
		/// skips codes already present, and the audit record is written only when there is
		/// something to copy.
		/// </summary>
		private void btnImportDiag_Click(object sender, System.EventArgs e)
		{
			AuditLog_RecordAction.AddWrapper alAddWrapImport = null;
			Invoice invoice = admin.getLastInvoice(this.acctid, out alAddWrapImport);

			if (invoice != null && !String.IsNullOrEmpty(invoice.xml))
			{
				string[][] d = Rslip.getVals(invoice.xml);
				if (NORMETOArray.NotNullOrEmpty (d) && NORMETOArray.NotNullOrEmpty (d [0]))
				{
					AuditLog_RecordAction.convertAndAdd (alAddWrapImport, NORMETOAdmin.DataActionType.Copy
							, "Copying Diag Codes to Routing Slip", null, null);


					for(int i=0; i<d.Length; i++)
					{
						addDiagCode(d[i][0]);
					}
				}
			}
		}

		/// <summary>
		/// Adds each billing code from today's appointment, logging the view once, then disables
		/// the button so the same codes are not imported twice.
		/// </summary>
		private void btnImportBill_Click(object sender, System.EventArgs e)
		{
			string apptXML = todayAppt.writeXML();
			string[][] t = Rslip.getVals(apptXML);
			if (NORMETOArray.NotNullOrEmpty (t))
			{
				if (!this.readOnly)
					AuditLog_RecordAction.convertAndAdd (this.alAddWrapTodayAppt, NORMETOAdmin.DataActionType.View
							, "Displaying Billing Codes in Appointment", null, null);
				this.alAddWrapTodayAppt = null;
				for (int i=0; i<t.Length; i++)
				{
					this.addBill (t[i][0]);
				}
			}
			this.btnImportBill.Enabled = false;
		}

		/// <summary>
		/// deleting is set before Close so the closing handler skips the checks and the save that
		/// would recreate the slip.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (this.readOnly)
				return;

			DialogResult dr = MessageBox.Show(
					"Are you sure you would like to delete this Routing Slip?", "Delete Routing Slip",
					MessageBoxButtons.YesNo);
			if (dr == DialogResult.No)
				return;
			this.deleting = true;
			Rslip rslip = this.getRslip();
			this.admin.deleteRslip(rslip);
			this.Close();
		}

		private bool checkDiag()
		{
			return this.checkDiag (false);
		}

		/// <summary>
		/// For each diagnosis row, collects the catalogue billing codes that the diagnosis
		/// recommends but that no billing row has yet, and offers them through pqrsPrompt; accepted
		/// codes are appended with quantity and default price. Without ignoreIns it runs only for
		/// patients whose insurance wants prompts, and it always lets the close go on.
		/// </summary>
		private bool checkDiag (bool ignoreIns)
		{
			if (!ignoreIns && !this.checkInsWithPQRS ())
				return true;

			List<string> diagsToCheck = new List<string>();
			foreach (DataRow r in this.diagTable.Rows)
			{
				diagsToCheck.Add (r [0].ToString ());
			}

			List<Billing> suggestedBillCodesColl = new List<Billing>();
			string suggestedBillCodesTxt = "";

			for(int i = 0; i<diagsToCheck.Count; i++)
			{
				DiagCode dc = this.getDiagCode(diagsToCheck[i]);
				if(dc == null)
					continue;
				string[][] billCodes = dc.getBillCodes();
				for(int j=0; j < billCodes.Length; j++)
				{
					// The flag is set when the recommended billing code is already in the table,
					// in which case nothing is suggested for it.
					bool addToMissing = false;
					for(int q = 0; q<this.billingTable.Rows.Count; q++)
						if(this.billingTable.Rows[q]["Billing Code"].ToString() == billCodes[j][0])
						{
							addToMissing = true;
							break;
						}
                    if(!addToMissing)
					{
						Billing tempObj = this.getBill(billCodes[j][0]);
						if(tempObj != null)
						{
							suggestedBillCodesColl.Add(tempObj);
							suggestedBillCodesTxt += "\r\n" + dc.code + " [" + dc.diag + "] : " + billCodes[j][0] + " - " + billCodes[j][1];
						}
					}
				}
			}
			if (suggestedBillCodesColl.Count > 0)
			{
				Billing[] prefBillCodesArr = pqrsPrompt.getResults<Billing>(
						suggestedBillCodesColl.ToArray(),
						"Some of these diagnosis codes recommend billing codes which are not present. " +
						suggestedBillCodesTxt,
						"Would you like to add them now?");

				if (prefBillCodesArr != null)
				{
					for (int ctr = 0; ctr < prefBillCodesArr.Length; ctr++)
					{
						Billing b = prefBillCodesArr[ctr];

						FeeSchedule fs = b.getFee(0);
						DataRow newRow = this.billingTable.NewRow();
						newRow["Billing Code"] = b.billid;
						newRow["Proc Code"] = b.procid;
						newRow["Description"] = b.description;
						newRow["Q'ty"] = b.quant.ToString();
						newRow["Fee"] = NORMETOAdmin.displayMoney(b.get_default_price(), false);
						this.billingTable.Rows.Add(newRow);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Ticks pointer column num on every billing row whose code the diagnosis recommends, and
		/// on every row whose catalogue entry lists that diagnosis.
		/// </summary>
		private void linkBillCodes(DiagCode dc, int num)
		{
			string[][] b = dc.getBillCodes();
			for(int q=0; q<b.Length; q++)
			{
				for(int j = 0; j<this.billingTable.Rows.Count; j++)
					if(this.billingTable.Rows[j]["Billing Code"].ToString() == b[q][0])
						this.billingTable.Rows[j][num.ToString()]=true;
			}
			for(int i = 0; i < this.billingTable.Rows.Count; i++)
			{
				Billing bill = this.getBill(this.billingTable.Rows[i]["Billing Code"].ToString());
				if(bill != null)
				{
					string[] d = bill.getDiags();
					for(int j = 0; j < d.Length; j++)
						if(d[j]==dc.code)
							this.billingTable.Rows[i][num.ToString()] = true;
				}
			}
		}

		/// <summary>
		/// True when any of the patient's insurance records asks for measure prompts; the first
		/// answer is cached, so later insurance changes are not seen by this form.
		/// </summary>
		private bool checkInsWithPQRS()
		{
			if (this.checkedIns)
				return this.insResults;

			this.checkedIns = true;
			Insurance[] patIns = this.admin.getPatientIns (this.acctid);
			this.insResults = false;
			if (patIns == null || patIns.Length == 0)
			{
				return this.insResults;
			}
			else
			{
				for (int q = 0; q < patIns.Length; q++)
				{
					if (patIns [q].getPQRSPrompts())
					{
						return this.insResults = true;
					}
				}
				return this.insResults;
			}
		}

		private bool checkBill()
		{
			return this.checkBill (false);
		}

		/// <summary>
		/// Reloads the catalogue, removes billing rows whose code no longer exists (telling the
		/// user each time), then suggests diagnoses required by the remaining codes that are
		/// neither in the diagnosis table nor suggested already. Accepted diagnoses are added and
		/// linked to their billing rows.
		/// </summary>
		private bool checkBill (bool ignoreIns)
		{
			if (!ignoreIns && !this.checkInsWithPQRS ())
				return true;

			this.billingCodes = this.admin.getBills (false);
			string suggestedDiagCodesTxt = "";
			List<DiagCode> suggestedDiagCodesColl = new List<DiagCode>();
			if (EvvoNixTable.NotNullOrEmpty (this.billingTable))
			{
				for(int i=0; i<this.billingTable.Rows.Count;i++)
				{
					Billing b = this.getBill(this.billingTable.Rows[i]["Billing Code"].ToString());

					if(b == null)
					{
						MessageBox.Show("Billing Code "+this.billingTable.Rows[i]["Billing Code"]+" no longer exists", "Removing Missing Bill Code");
						billingTable.Rows.RemoveAt(i);
						// Stepping i back revisits the index that now holds the next row after the
						// removal.
						i-=1;
						continue;
					}
					string[] diagCodes = b.getDiags();
					for(int j=0; j<diagCodes.Length; j++)
					{
						bool addToMissing = false;
						for(int q = 0; q<this.diagTable.Rows.Count; q++)
							if(this.diagTable.Rows[q][0].ToString() == diagCodes[j])
								addToMissing=true;
						if(!addToMissing)
						{
							addToMissing = false;
							for(int q=0; q<suggestedDiagCodesColl.Count; q++)
								if(suggestedDiagCodesColl[q].code==diagCodes[j])
								{
									addToMissing = true;
									break;
								}
							if(!addToMissing)
							{
								DiagCode tempObj = this.getDiagCode(diagCodes[j]);
								if(tempObj != null)
								{
									suggestedDiagCodesTxt+="\r\n"+tempObj.code+" [" +tempObj.diag+ "] required by "+ b.description + "\r\n";
									suggestedDiagCodesColl.Add(tempObj);
								}
							}
						}
					}
				}
			}
			if(suggestedDiagCodesTxt != "")
			{

				DiagCode[] prefDiagCodesArr = pqrsPrompt.getResults<DiagCode>(
						suggestedDiagCodesColl.ToArray(),
						"Some Billing codes recommend diagnosis codes which are not present. " +
						suggestedDiagCodesTxt,
						"Would you like to add them now?");
				if (prefDiagCodesArr != null)
				{
					for (int ctr = 0; ctr < prefDiagCodesArr.Length; ctr++)
					{
						this.addDiagCode (prefDiagCodesArr [ctr].code);

						// Example: with two diagnosis rows before, the first accepted code is
						// added as row three, so targetCol is 3 + 0 = 3 and column "3" is ticked
						// on the linked billing rows; columns past 4 are not linked here.
						int targetCol = this.diagTable.Rows.Count + ctr;
						if (targetCol > 4)
							continue;
						
						this.linkBillCodes (prefDiagCodesArr [ctr], targetCol);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Unlike the other lookups this one expects billingCodes to be loaded.
		/// </summary>
		private Billing getBill(string billid)
		{
			for(int i=0; i<this.billingCodes.Length; i++)
			{
				if(this.billingCodes[i].billid == billid)
					return this.billingCodes[i];
			}
			return null;
		}

		/// <summary>
		/// Resolves each billing row to its catalogue entry, dropping codes no longer in the
		/// catalogue and keeping duplicates.
		/// </summary>
		private List<Billing> getBillingCodes ()
		{
			List<Billing> ret = new List<Billing> ();
			for (int c=0; c<this.billingTable.Rows.Count; c++)
			{
				Billing o = this.getBill (this.billingTable.Rows [c] ["Billing Code"].ToString ());
				if (o != null)
					ret.Add (o);
			}
			return ret;
		}

		private DiagCode getDiagCode(string code)
		{
			if(NORMETOArray.NotNullOrEmpty(diagCodes))
			{
				for (int count = 0; count < this.diagCodes.Length; count++)
				{
					if (this.diagCodes[count].code == code)
						return this.diagCodes[count];
				}
			}
			return null;
		}

		/// <summary>
		/// Resolves each diagnosis row to its catalogue entry, dropping codes not found.
		/// </summary>
		private List<DiagCode> getDiagCodes()
		{
			List<DiagCode> ret = new List<DiagCode>();
			foreach (DataRow dr in this.diagTable.Rows)
			{
				string s = dr[0].ToString();
				DiagCode o = this.getDiagCode(s);
				if (o != null)
					ret.Add(o);
			}
			return ret;
		}

		/// <summary>
		/// Skips a code already in the table and reports one missing from the catalogue; a new
		/// row's letter comes from the current count, so with two rows it gets "C". The RowsAdded
		/// hook then reveals one more pointer column.
		/// </summary>
		private void addDiagCode(string code)
		{
			bool found = false;
			for (int i=0; i<this.diagTable.Rows.Count && !found; i++)
			{
				if (this.diagTable.Rows[i][0].ToString() == code)
					found = true;
			}
			if (!found)
			{
				DiagCode c = this.getDiagCode(code);
				if (c == null)
					MessageBox.Show ("Diagnosis Code " + code + " not found.", "Missing Code");
				else
					this.diagTable.Rows.Add(new String[]{c.code, c.diag, ((char)((int)'A'+this.diagTable.Rows.Count)).ToString()});
			}
		}

		/// <summary>
		/// Checking or unchecking a group root applies the same state to its direct children;
		/// children already in that state are left alone so they raise no extra events.
		/// </summary>
		private void treeBilling_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e.Node.Level == 0)
			{
				for(int i=0; i<e.Node.Nodes.Count; i++)
				{
					if(e.Node.Nodes[i].Checked != e.Node.Checked)
					{
						e.Node.Nodes[i].Checked = e.Node.Checked;
					}
				}
			}
		}
        /// <summary>
        /// Double-clicking a leaf toggles its check box; checked leaves are moved into the tables
        /// by removeCheck on the next tab change or on close.
        /// </summary>
        private void treeView_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Nodes.Count == 0)
            {
                e.Node.Checked = !e.Node.Checked;
            }
        }


        private void treeDiag_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e.Node.Level == 0)
			{
				for(int i=0; i<e.Node.Nodes.Count; i++)
				{
					if(e.Node.Nodes[i].Checked != e.Node.Checked)
					{
						e.Node.Nodes[i].Checked = e.Node.Checked;
					}
				}
			}
		}

		/// <summary>
		/// Clears every tree on the chosen tab, sorts the catalogue array in place with the given
		/// comparer and rebuilds the flat "All" layout, so any group layout is replaced and later
		/// lookups scan the sorted order.
		/// </summary>
		private void sortTree(bool diag, System.Collections.IComparer comparison)
		{
			TabPage tp;
            if (diag)
            {
                tp = tabDiag;
            }
            else
            {
                tp = tabBilling;
            }
            foreach (Control c in tp.Controls)
            {
                if (c is TreeView)
                {
                    TreeView t = (TreeView)c;
                    t.Nodes.Clear();
                }
            }
            if(diag)
				{
					Array.Sort(this.diagCodes, comparison);
					this.loadAllDiag();
				}
				else
				{
					Array.Sort(this.billingCodes, comparison);
					this.loadAllBilling();
				}
		}

		/// <summary>
		/// Flips between sorting by procedure id and by billing id, then rebuilds a slip from the
		/// grids and passes it to displayRslip, keeping the original slip's Day or today.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (this.linkGroupByCat.Enabled == false)
			{
				this.treeBilling1.Nodes.Clear ();
				this.treeBilling2.Nodes.Clear ();
				this.treeBilling3.Nodes.Clear ();
				this.loadGroups (this.rSlipGroups);
			}
			if(this.linkLabel1.Text == "Sort by Proc ID")
			{
				this.linkLabel1.Text = "Sort by Bill ID";
				this.sortTree(false,new billingCodeComparerProc());
			}
			else if(this.linkLabel1.Text == "Sort by Bill ID")
			{
				this.linkLabel1.Text = "Sort by Proc ID";
				this.sortTree(false,new billingCodeComparerBill());
			}
			Rslip rslip = this.getRslip();
			if (this.rslip != null)
				rslip.Day = this.rslip.Day;
			else
				rslip.Day = DateTime.Today;

			this.displayRslip(rslip);
		}

		/// <summary>
		/// Builds groups from the billing category defaults, each an "id,name" string whose text
		/// after the first comma becomes the name and whose position becomes the id. Without custom
		/// groups each catalogue code goes to its own category, with out-of-range categories
		/// falling into group 0; with custom groups their billing codes are regrouped by category,
		/// diagnosis groups are copied through with ids after the categories, and empty categories
		/// are dropped.
		/// </summary>
		private RSlipGroup[] getGroupsByCat()
		{
			string[] defaultGroups = this.admin.readBillGroupDefaults ();
			RSlipGroup[] noGroups = new RSlipGroup[defaultGroups.Length];
			for (int count = 0; count < noGroups.Length; count++)
			{
				noGroups[count] = new RSlipGroup (count, 
					defaultGroups [count].Substring (defaultGroups [count].IndexOf (",") + 1), "", false);
			}
			List<RSlipGroup> modifiedGroups = new List<RSlipGroup>();
			if (this.rSlipGroups.Length == 0)
			{
				for (int count = 0; count < this.billingCodes.Length; count++)
				{
					if (this.billingCodes[count].group < noGroups.Length)
						noGroups[(int)this.billingCodes[count].group].codes.Add(this.billingCodes[count].billid);
					else
						noGroups[0].codes.Add(this.billingCodes[count].billid); //no group
				}
			}
			else
			{
				for (int i = 0; i < this.rSlipGroups.Length; i++)
				{
					if (this.rSlipGroups[i].diag)
					{
						modifiedGroups.Add(new RSlipGroup(noGroups.Length + modifiedGroups.Count, this.rSlipGroups[i].name, "", true));
						modifiedGroups[modifiedGroups.Count-1].codes = new List<string>(this.rSlipGroups[i].codes);
					}
					else
					{
						for(int j = 0; j < this.rSlipGroups[i].codes.Count; j++)
						{
							Billing curBill=getBill(this.rSlipGroups[i].codes[j]);
							if(curBill != null)
							{
								bool added = false;
								for(int k = 0; k < noGroups.Length; k++)
								{
									if(noGroups[k].id == curBill.group)
									{
										noGroups[k].codes.Add(curBill.billid);
										added = true;
										break;
									}
								}
								if(!added)
								{
									noGroups[0].codes.Add(curBill.billid);
								}
							}
						}
					}
				}
			}
			List<RSlipGroup> fullGroups = new List<RSlipGroup>();
			for (int i = 0; i < noGroups.Length; i++)
			{
				if (noGroups[i].codes.Count > 0)
				{
					fullGroups.Add(noGroups[i]);
				}
			}
			fullGroups.AddRange(modifiedGroups);

			return fullGroups.ToArray();
		}

		/// <summary>
		/// Adds the dialog's selections from last to first; addDiagCode skips any already present.
		/// </summary>
		private void btnSearchDiag_Click(object sender, System.EventArgs e)
		{
			routing_slip_search rs= new routing_slip_search(this.diagCodes);
			rs.ShowDialog();
			for(int i = rs.selections.Count-1; i>=0; i--)
				this.addDiagCode(rs.selections[i]);

		}

		private void btnSearchBill_Click(object sender, System.EventArgs e)
		{
			routing_slip_search rs= new routing_slip_search(this.billingCodes);
			rs.ShowDialog();
			for(int i = rs.selections.Count-1; i>=0; i--)
				this.addBill(rs.selections[i]);
		}

		/// <summary>
		/// No duplicate check is made, so each call appends a row even for a code already listed,
		/// which the tree's "Add another" menu relies on.
		/// </summary>
		private void addBill(string billid)
		{
			bool found = false;
			if(!found)
			{
				Billing code = this.getBill(billid);
				if(code == null)
				{
					MessageBox.Show("Billing Code " +billid+ " not found.", "Missing Code");
				}
				else
				{
					DataRow dr = this.billingTable.NewRow();
					FeeSchedule f = code.getFee (0);
					dr["Billing Code"] = code.billid;
					dr["Proc Code"] = code.get_CPT();
					dr["Mod"] = code.get_Modifier();
					dr["Description"] = code.description;
					dr["Q'ty"] = code.quant.ToString ();
					dr["Fee"] = NORMETOAdmin.displayMoney (code.get_default_price(), false);
					this.billingTable.Rows.Add (dr);
				}
			}
		}

		/// <summary>
		/// Walks backwards so RemoveAt never shifts a row not yet visited, removing every row whose
		/// first column's text equals the value.
		/// </summary>
		private void removeRow(DataTable table, string value)
		{
			for(int j = table.Rows.Count-1; j>=0; j--)
			{
				if(table.Rows.Count <= j)
					continue;
				if(table.Rows[j].ItemArray.Length == 0)
					continue;
				if(table.Rows[j][0].ToString()==value)
				{
					table.Rows.RemoveAt(j);
				}
			}
		}


		/// <summary>
		/// Populates the list only while it is empty: loads and caches recalls and types, fills the
		/// type combo, and hides the add controls with a message when no types exist. Each list
		/// item is tagged with its recall, and a hidden third subitem holds the recall id used by
		/// edit and delete.
		/// </summary>
		private void tabRecall_Enter (object sender, System.EventArgs e)
		{
			if (this.readOnly)
				return;
			if(lvRecall.Items.Count == 0)
			{
				AuditLog_RecordAction.AddWrapper alAddWrapRecalls = null;
				if (this.recalls == null)
					this.recalls = this.admin.getRecalls(acctid, out alAddWrapRecalls);
				if (this.types == null)
					this.types = this.admin.getRecallTypes();
				if(comboType.Items.Count < 1 && this.types.Length != 0)
					this.comboType.Items.AddRange(this.types);
				if(this.comboType.Items.Count < 1)
				{
                    MessageBox.Show("No Recall types defined.  Please configure in the Admin page.", "Unable to Add Recalls");
					this.comboType.Visible=this.dtpRecall.Visible=this.btnAddRecall.Visible=this.label5.Visible=this.label6.Visible=false;
				}
				else
				{
					if (this.comboType.Items.Count > 0)
						this.comboType.SelectedIndex=0;
				}

				if (NORMETOArray.NotNullOrEmpty (this.recalls))
				{
					if (!this.readOnly)
						AuditLog_RecordAction.convertAndAdd (alAddWrapRecalls, NORMETOAdmin.DataActionType.View
								, "Displaying Patient Recalls in list", null, null);
					for (int r = 0; r < this.recalls.Length; r++)
					{
						string type = this.getRecallName(this.recalls[r].rtid);
						ListViewItem insert = new ListViewItem(new string[] {
																				type,
																				NORMETOAdmin.displayDate(this.recalls[r].date),
																				recalls[r].recid.ToString()
																			}
						);
						lvRecall.Items.Add(insert).Tag = this.recalls[r];
					}
				}
			}
			
		}

		/// <summary>
		/// Looks the type up among the combo's items, so the types must already be loaded there;
		/// unknown ids show "Not Found".
		/// </summary>
		private string getRecallName (int rtid)
		{
			RecallType r = this.getRecallType (rtid);
			if (r != null)
				return r.ToString ();
			return "Not Found";
		}
		private RecallType getRecallType(int rtid)
		{
			for(int i = 0; i < this.comboType.Items.Count; i++)
			{
				if(this.comboType.Items[i] is RecallType)
				{
					RecallType r = (RecallType)this.comboType.Items[i];
					if(r.rtid == rtid)
						return r;
				}
			}
			return null;
		}

		/// <summary>
		/// Editing needs a selected recall and otherwise goes through the double-click handler.
		/// </summary>
		private void btnEditRecall_Click(object sender, System.EventArgs e)
		{
			if(this.lvRecall.SelectedItems.Count == 0)
				MessageBox.Show("Please select a recall to edit.", "Error");
			else
				this.lvRecall_DoubleClick(null, null);
		}

		/// <summary>
		/// Snapshots the current picker values for Cancel, then loads the selected recall into the
		/// editor and switches Add into save mode. The type is selected before the date is set, so
		/// the date change made by the type handler is overwritten with the recall's own date.
		/// </summary>
		private void lvRecall_DoubleClick(object sender, System.EventArgs e)
		{
			oldDate = dtpRecall.Value;
			oldRecallIndex = comboType.SelectedIndex;

			if(this.lvRecall.SelectedItems.Count>0)
			{
				PatRecall r = (PatRecall)lvRecall.SelectedItems[0].Tag;
				this.recallId = r.recid;
				oldRecall = (PatRecall) BasicUtilities.clone <PatRecall> (r, true, true);
				for(int i = 0; i<this.comboType.Items.Count; i++)
				{
					if(comboType.Items[i] is RecallType && ((RecallType)comboType.Items[i]).rtid==r.rtid)
					{
						this.comboType.SelectedIndex = i;
						break;
					}
				}
				if (this.comboType.SelectedIndex == -1)
				{
					if (this.comboType.Items.Count > 0)
						this.comboType.SelectedIndex = 0;
				}
				currentRecallIndex = comboType.SelectedIndex;
				this.dtpRecall.Value = r.date.GetValueOrDefault();
				this.btnAddRecall.Text = "Save Recall";
				this.btnCancel.Visible = true;
			}
		}

		/// <summary>
		/// Reads the recall id from the hidden third subitem and removes the list item before
		/// deleting the stored recall; any exception is swallowed, so a failure leaves the list and
		/// the data in different states.
		/// </summary>
		private void btnDeleteRecall_Click(object sender, System.EventArgs e)
		{
			if(this.lvRecall.SelectedItems.Count>0)
			{
				try
				{
					int id = int.Parse(this.lvRecall.SelectedItems[0].SubItems[2].Text);
					int i = this.lvRecall.SelectedItems[0].Index;
					this.lvRecall.Items.RemoveAt(i);
					this.admin.deleteRecall(acctid, id);
				}
				catch(Exception)
				{
				}
			}
		}

		/// <summary>
		/// Stores the recall, with the pre-edit clone when editing. In save mode the old list item
		/// is replaced at the same position; a new recall goes to the top. Afterwards the editor
		/// returns to add mode with the first type and, unless that type keeps the date, a date
		/// from today plus its interval.
		/// </summary>
		private void btnAddRecall_Click(object sender, System.EventArgs e)
		{
			PatRecall r = new PatRecall (this.acctid, this.recallId, NORMETOAdmin.convertDTtoSQL (this.dtpRecall.Value),
				((RecallType) this.comboType.SelectedItem).rtid);
			this.admin.createRecall (r, this.oldRecall);

			// find the right place to insert
			int i = 0;
			if (btnAddRecall.Text == "Save Recall")
			{
				for (int j = 0; j < this.lvRecall.Items.Count; j++)
				{
					int id = int.Parse (this.lvRecall.Items[j].SubItems[2].Text);
					if (id == this.recallId)
					{
						this.lvRecall.Items.RemoveAt (j);
						i = j;
						break;
					}
				}
			}

			string type = this.getRecallName (r.rtid);
			ListViewItem newRecall = new ListViewItem(new string[] 
				{
					type,
					NORMETOAdmin.displayDate(r.date), 
					r.recid.ToString()
				}
			);
			lvRecall.Items.Insert (i, newRecall).Tag = r;
			this.recallId=0;
			this.oldRecall = null;
			this.btnAddRecall.Text="Add Recall";
			if (this.comboType.Items.Count > 0)
				this.comboType.SelectedIndex=0;

			RecallType rl = (RecallType) this.comboType.SelectedItem;
			if (! rl.getNoRecallDateIncr ())
				this.dtpRecall.Value=rl.getDateAfterFullExam (DateTime.Today);
		}

		private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(this.linkLabel2.Text == "Sort by Code")
			{
				this.linkLabel2.Text = "Sort by Description";
				this.sortTree(true,new diagCodeComparerCode());
			}
			else
			{
				this.linkLabel2.Text = "Sort by Code";
				this.sortTree(true,new diagCodeComparerDiag());
			}
			Rslip rslip = this.getRslip();
			if (this.rslip != null)
				rslip.Day = this.rslip.Day;
			this.displayRslip(rslip);
		}

		/// <summary>
		/// Makes an editable cell current on a single click, so check boxes and the Mod and Q'ty
		/// cells respond without first selecting the row.
		/// </summary>
		private void dgvBills_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if(e.RowIndex >= 0 && e.ColumnIndex >= 0)
			{
				if (!this.dgvBills.Rows [e.RowIndex].Cells [e.ColumnIndex].ReadOnly)
				{
					this.dgvBills.CurrentCell=this.dgvBills.Rows[e.RowIndex].Cells[e.ColumnIndex];
				}
			}
		}

        private void linkBillClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.billingTable.Rows.Clear();
        }

        private void linkDiagClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.diagTable.Rows.Clear();
        }


        /// <summary>
        /// Clamps count to 0..max, where max is 12 with use0212 and 4 otherwise, shows pointer
        /// columns 1..count, hides the rest up to max and clears their values in every billing row,
        /// then shows one select-all button per visible column. Example: use0212 on and three
        /// diagnoses show columns 1–3, clear 4–12 and label the buttons A, B and C; with use0212
        /// off and six diagnoses only columns 1–4 and buttons 1–4 show.
        /// </summary>
        private void enableDiagCols(int count)
        {
            if (count < 0)
                count = 0;
			int max = 12;
			if (!this.c.use0212)
				max = 4;
			if (count > max)
				count = max;
            for(int i = 1; i<=max; ++i)
            {
                if(i>count)
                {
                    this.dgvBills.Columns[i.ToString()].Visible = false;
                }
                else
                    this.dgvBills.Columns[i.ToString()].Visible = true;
            }
            for(int q = 0; q<this.billingTable.Rows.Count; q++)
            {
                for(int i = (count+1); i <= max; i++)
                    this.billingTable.Rows[q][i.ToString()]=false;
            }
			char ch = '1';
			if (this.c.use0212)
				ch = 'A';
			// also enable the button controls under the bills mgmt grid
			for (int i=1; i<13; i++)
			{
				bool b = (i-1)<count;
				this.tabSummary.Controls ["buttDiag" + i.ToString ()].Visible = b;
				if (b)
				{
					this.tabSummary.Controls["buttDiag" + i.ToString ()].Text = ch.ToString ();
					ch++;
				}
			}
        }

		/// <summary>
		/// Maps the button's label back to a column, "C" or "3" both giving 3, and ticks that
		/// pointer on every billing row.
		/// </summary>
		private void selectAllDiagButts(object sender, System.EventArgs e)
		{
			int i = ((Button) sender).Text [0] - '1' + 1;
			if (this.c.use0212)
				i = ((Button) sender).Text [0] - 'A' + 1;
			for (int j = 0; j<this.billingTable.Rows.Count; j++)
				billingTable.Rows [j] [i.ToString()] = true;
		}

		/// <summary>
		/// A type with the no-increment flag leaves the date alone. While editing (Cancel visible)
		/// the old type's interval is backed out of the shown date before the new type's interval
		/// is applied; otherwise the new date counts from today.
		/// </summary>
		private void comboType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.comboType.SelectedIndex != -1)
			{
				RecallType rl = (RecallType) comboType.SelectedItem;
                if (!rl.getNoRecallDateIncr())
                {
                    if (this.btnCancel.Visible)
                    {
                        RecallType oldRL = (RecallType)comboType.Items[currentRecallIndex];
                        DateTime d = this.dtpRecall.Value.AddDays(-oldRL.days).AddDays(-oldRL.weeks).AddYears(-oldRL.years);
                        this.dtpRecall.Value = rl.getDateAfterFullExam (d);
                    }
                    else
                        this.dtpRecall.Value = rl.getDateAfterFullExam (DateTime.Today);
                }
				currentRecallIndex = comboType.SelectedIndex;
			}
		}

		/// <summary>
		/// Restoring the type index raises comboType_SelectedIndexChanged while Cancel is still
		/// visible.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.dtpRecall.Value = oldDate;
			this.comboType.SelectedIndex = this.oldRecallIndex;
			this.btnAddRecall.Text = "Add Recall";
			this.btnCancel.Visible = false;
		}

		private void removeBill(string billid)
		{
			removeRow(this.billingTable, billid);
		}

		private void removeDiagCode(string diagCode)
		{
			removeRow(this.diagTable, diagCode);
		}

		/// <summary>
		/// Opens the schedule page for this patient with a date one year ahead, then closes, which
		/// runs the normal validation and save.
		/// </summary>
		private void btnCloseSched_Click(object sender, System.EventArgs e)
		{
			this.admin.loadMainEH (null, new loadMainEventArgs (Utilities.mwtype.Schedule, this.acctid, 0,
						DateTime.Today.AddYears (1)));
			this.Close ();
		}

        /// <summary>
        /// Acts on every tree that shares the link's parent, choosing expand or collapse from the
        /// link's current text and then flipping that text; collapsing also scrolls each tree back
        /// to its first root.
        /// </summary>
        private void linkExpand_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel caller = (LinkLabel)sender;
            Control p = caller.Parent;
            foreach (Control c in p.Controls)
            {
                if (c is TreeView)
                {
                    if (caller.Text == "Expand All")
                    {
                        ((TreeView)c).ExpandAll();
                    }
                    else
                    {
                        ((TreeView)c).CollapseAll();
						if (((TreeView) c).Nodes.Count > 0)
							((TreeView) c).Nodes [0].EnsureVisible();
                    }
                }
            }
            if (caller.Text == "Collapse All")
                caller.Text = "Expand All";
            else
                caller.Text = "Collapse All";
        }

        /// <summary>
        /// A right-click on a leaf offers "Add another &lt;code&gt;", built from the node's Tag;
        /// only treeBilling1 has this handler wired in the designer.
        /// </summary>
        private void treeBilling_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode t = e.Node;
                if (t.Nodes.Count == 0)
                {
                    contextMenu1.MenuItems.Clear();
                    contextMenu1.MenuItems.Add(new MenuItem("Add another " + t.Tag, new EventHandler(contextClick)));
                    contextMenu1.Show(t.TreeView, e.Location);
                }
            }
        }

        /// <summary>
        /// Recovers the code as the text after the 12-character "Add another " prefix.
        /// </summary>
        private void contextClick(object sender, EventArgs e)
        {
            MenuItem m = (MenuItem)sender;
            string code = m.Text.Substring(m.Text.IndexOf("Add another ") + 12);
            addBill(code);
        }

		private void dgvBills_RowsRemoved (object sender, DataGridViewRowsRemovedEventArgs e)
		{
		}

		/// <summary>
		/// When no other row matches the deleted row's first cell, the billing trees' AfterCheck
		/// handler is detached and reattached, leaving each tree with one subscription.
		/// </summary>
		private void dgvBills_UserDeletingRow (object sender, DataGridViewRowCancelEventArgs e)
		{
			bool found = false;
			foreach (DataGridViewRow r in dgvBills.Rows)
			{
				if (r != e.Row)
					if (r.Cells [0].Value == e.Row.Cells [0].Value)
					{
						found = true;
					}
			}
			if (!found)
			{
				this.treeBilling1.AfterCheck -= this.treeBilling_AfterCheck;
				this.treeBilling2.AfterCheck -= this.treeBilling_AfterCheck;
				this.treeBilling3.AfterCheck -= this.treeBilling_AfterCheck;
				this.treeBilling1.AfterCheck += this.treeBilling_AfterCheck;
				this.treeBilling2.AfterCheck += this.treeBilling_AfterCheck;
				this.treeBilling3.AfterCheck += this.treeBilling_AfterCheck;
			}
		}

		private void linkNotesHelp_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			MessageBox.Show ("To define the Routing Slip Notes defaults go to:\r\nAdmin->Defaults->Billing Defaults->Routing Slip Notes", "Help", MessageBoxButtons.OK);
		}

		private void dgvBills_Enter (object sender, System.EventArgs e)
		{
			DataGridView dgv = (DataGridView) sender;
		}

        /// <summary>
        /// The list's name decides the target: names containing "Diag" add diagnoses, others add
        /// billing codes. The Return key handlers reuse this with a synthetic left click.
        /// </summary>
        private void lv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            NORMETOListView lv = (NORMETOListView)sender;

            if ((e.Button == MouseButtons.Left) && (lv.SelectedIndices.Count > 0))
            {
                String code = lv.SelectedItems[0].SubItems[0].Text;
                if (lv.Name.Contains("Diag"))
                    this.addDiagCode(code);
                else
                    this.addBill(code);
            }
        }

		/// <summary>
		/// Switches the billing trees between category grouping and the user's own groups after
		/// clearing them; loadGroups falls back to the flat list when the first tree ends up empty.
		/// </summary>
		private void linkGroupByCat_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.treeBilling1.Nodes.Clear ();
			this.treeBilling2.Nodes.Clear ();
			this.treeBilling3.Nodes.Clear ();
			if (this.linkGroupByCat.Text == "Group by Category")
			{
                RSlipGroup[] rsg = this.getGroupsByCat ();
				this.loadGroups (rsg);
				this.linkGroupByCat.Text = "Sort by Group Name";
			}
			else if (this.linkGroupByCat.Text == "Sort by Group Name")
			{
				this.loadGroups (this.rSlipGroups);
				this.linkGroupByCat.Text = "Group by Category";
			}


		}

		enum treetype {Bills, Diags};
		/// <summary>
		/// Depth-first: children are visited before their parent, so a checked group's leaves are
		/// added and unchecked before the group itself is. Only tagged nodes, that is leaves, add a
		/// code; group roots carry no tag.
		/// </summary>
		private void removeCheck (TreeNodeCollection tn, treetype type)
		{
			for (int count = 0; count < tn.Count; count++)
			{
				if (tn[count].Nodes != null)
					this.removeCheck (tn[count].Nodes, type);
				if (tn[count].Checked)
				{
					string s = null;
					if (tn [count].Tag != null)
						s = (string) tn [count].Tag;
					tn[count].Checked = false;
					if (s != null)
					{
						if (type == treetype.Bills)
							this.addBill (s);
						else
							this.addDiagCode (s);
					}
				}
			}
		}

		/// <summary>
		/// Moves every checked code from all six trees into the tables; the closing handler also
		/// calls it directly.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.removeCheck (treeBilling1.Nodes, treetype.Bills);
			this.removeCheck (treeBilling2.Nodes, treetype.Bills);
			this.removeCheck (treeBilling3.Nodes, treetype.Bills);
			this.removeCheck (treeDiag1.Nodes, treetype.Diags);
			this.removeCheck (treeDiag2.Nodes, treetype.Diags);
			this.removeCheck (treeDiag3.Nodes, treetype.Diags);
		}

		private void lvDiag_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Return.Equals(e.KeyCode))
                this.lv_MouseDoubleClick(lvDiag, new MouseEventArgs (MouseButtons.Left, 1, 0,0,0));
		}

		private void lvBilling_KeyDown(object sender, KeyEventArgs e)
		{
			if (Keys.Return.Equals(e.KeyCode))
                this.lv_MouseDoubleClick (lvBilling, new MouseEventArgs (MouseButtons.Left, 1, 0, 0, 0));
		}

		/// <summary>
		/// A right-click or a double-click in the notes box opens the defaults picker.
		/// </summary>
		private void txtNotes_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button.Equals (MouseButtons.Right) || (e.Clicks == 2))
                MedComp.showMulti (this.txtNotes, this.notesDefaults, "\r\n", null);
		}

		/// <summary>
		/// Moves the selected diagnosis up; on the top row the target index is -1 and dragFields
		/// does nothing.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			if (this.dgvDiags.SelectedRows.Count > 0)
			{
				int i = this.dgvDiags.SelectedRows [0].Index;
				this.dragFields (i-1, i, this.diagTable, this.dgvDiags);
			}
		}

		/// <summary>
		/// Moves the selected diagnosis down unless it is already the last row.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			if (this.IsDisposed || this.Disposing)
				return;

			if (this.dgvDiags.SelectedRows.Count > 0)
			{
				int i = this.dgvDiags.SelectedRows [0].Index;
				if (!(i < this.dgvDiags.RowCount - 1))
					return;
				this.dragFields (i + 1, i, this.diagTable, this.dgvDiags);
			}
		}

		/// <summary>
		/// Runs the measure prompt when insurance asks for it, then both code cross-checks
		/// regardless of insurance.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			if (this.checkInsWithPQRS())
			{
				AuditLog_RecordAction.AddWrapper alAddWrap = null;
				pqrsPrompt.getResults(
						this.admin,
						this.pqrsMeasureCodesAdded_target,
						this.admin.getPatient (this.acctid, out alAddWrap)
						, this.getBillingCodes().ToArray()
						, this.getDiagCodes().ToArray());
			}

			this.checkDiag (true);
			this.checkBill (true);
		}

		private void lvDiag_ColumnClick (object sender, ColumnClickEventArgs e)
		{
			Utilities.columnClick (sender, e);
		}

		private void lvBilling_ColumnClick (object sender, ColumnClickEventArgs e)
		{
			Utilities.columnClick (sender, e);
		}

		/// <summary>
		/// Shared by both print buttons. Returns quietly when no printer settings come back,
		/// previews or prints directly per INI setting, and audit-logs the print only for a slip
		/// that already existed; invalid printers get a message, and other exceptions are
		/// swallowed.
		/// </summary>
		private void buttonPrint_Click (object sender, EventArgs e)
		{
			try
			{
				PrintDocument printDoc = new PrintDocument ();
				PrintPreviewDialog printPrevDialog = new PrintPreviewDialog ();
				printDoc.PrintPage += this.print_PrintPage;

				printPrevDialog.Document = printDoc;

				printPrevDialog.FormBorderStyle = FormBorderStyle.Fixed3D;
				printPrevDialog.SetBounds (20,20,this.Width ,this.Height);

				PrinterSettings pSettings = this.admin.getPrinterSettings(IniSettings.GetIniValue<bool> (IniSettings.Settings.AlwaysUseA4RPrinter));
				if (pSettings == null)
					return;
				printDoc.PrinterSettings = pSettings;
				printDoc.DefaultPageSettings = pSettings.DefaultPageSettings;
				CNIPrinter.FixFPU ();
				if (IniSettings.GetIniValue<bool> (IniSettings.Settings.AlwaysShowPrintPreview))
					printPrevDialog.ShowDialog ();
				else
					printDoc.Print ();

				if (this.rslip != null)
				{
					if (AuditLog_Status.auditLogIsEnabled ())
					{
						AuditLog_RecordAction alAction = new AuditLog_RecordAction (
							this.rslip.acctid, null, false, this.rslip.rslip, null, "rslip",
							0L, null, NORMETOAdmin.DataType.RoutingSlip, NORMETOAdmin.DataViewType.RoutingSlip, NORMETOAdmin.DataActionType.Print,
							false);
						alAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(
								new NORMETOAdmin.SubDataType[] {NORMETOAdmin.SubDataType.BillingCodes, NORMETOAdmin.SubDataType.DiagnosisCodes});
						alAction.description = "Printing Patient's Routing Slip to page";
						AuditLog_RecordAction.add (alAction);
					}
				}
			}
			catch (InvalidPrinterException)
			{
				Utilities.showInvalidPrinterMessageBox ();
			}
			catch (Exception printException)
			{
				String s = printException.Message;
			}			
		}

		/// <summary>
		/// Draws the header, then the diagnosis and billing lists, the notes, provider and staff,
		/// and the patient line down the page, advancing vertPos after each block. Each list takes
		/// 40 plus 18 per row: starting at 150, three diagnoses put the billing list at 244.
		/// </summary>
		private void print_PrintPage (object sender, PrintPageEventArgs e)
		{
			Graphics g1 = e.Graphics;

			CNIPrinter.printHeader(g1, this.admin.getInvoiceView(admin.locid), this.admin.getCompLogo(admin.locid));

			CNIPrinter printer = new CNIPrinter (null, 0.9f);
			printer.page = 1;
			int vertPos = 150;

			if (this.dgvDiags.Rows.Count > 0)
			{
				ListView lvDiagTemp = new ListView ();
				lvDiagTemp.Columns.Add ("Diagnosis Code", 150);
				lvDiagTemp.Columns.Add ("Description", 350);
				for (int i=0; i<this.dgvDiags.Rows.Count; i++)
					lvDiagTemp.Items.Add (new ListViewItem (new string[] 
							{this.getString(this.dgvDiags.Rows[i].Cells[0].Value), this.getString(this.dgvDiags.Rows[i].Cells [1].Value)}));
				lvDiagTemp.Location = new System.Drawing.Point(0,0);
				lvDiagTemp.Font = this.Font;
				printer.printListView(g1, lvDiagTemp, 0.9f, 0.9f, 40, vertPos, e, false,
						IniSettings.GetIniValue<bool> (IniSettings.Settings.PrintBorderLines),
						18);
				vertPos += 40 + (this.dgvDiags.Rows.Count*18);
			}
			if (this.dgvBills.Rows.Count > 0)
			{
				printer.page = 1;
				ListView lvBillingTemp = new ListView ();
				lvBillingTemp.Columns.Add ("Bill Code", 200);
				lvBillingTemp.Columns.Add ("CPT", 100);
				lvBillingTemp.Columns.Add ("Description", 400);
				lvBillingTemp.Columns.Add ("Quant", 100);
				// Cells are read by column index: 12 code, 13 procedure, 14 modifier, 15
				// description, 16 quantity. The modifier is joined with "-" only when present, so
				// a procedure "P1" with modifier "M" prints "P1-M" and one without prints "P1".
				for (int i=0; i<this.dgvBills.Rows.Count; i++)
					lvBillingTemp.Items.Add (new ListViewItem (new string[] 
							{this.getString(this.dgvBills.Rows[i].Cells[12].Value), 
							this.getString(this.dgvBills.Rows[i].Cells[13].Value) +
							(!String.IsNullOrEmpty (this.getString(this.dgvBills.Rows[i].Cells[14].Value)) ? "-" : "") +
							this.getString(this.dgvBills.Rows[i].Cells[14].Value),
							this.getString(this.dgvBills.Rows[i].Cells [15].Value),
							this.getString(this.dgvBills.Rows[i].Cells [16].Value)}));
				lvBillingTemp.Location = new System.Drawing.Point(0,0);
				lvBillingTemp.Font = this.Font;
				printer.printListView(g1, lvBillingTemp, 0.9f, 0.9f, 40, vertPos, e, false,
						IniSettings.GetIniValue<bool> (IniSettings.Settings.PrintBorderLines), 18);
				vertPos += 40 + (this.dgvBills.Rows.Count*18);
			}

			if (!string.IsNullOrEmpty (this.txtNotes.Text))
			{
				System.Drawing.StringFormat sf = new StringFormat();
				sf.FormatFlags |= StringFormatFlags.FitBlackBox;
				g1.DrawString("NOTES: " + this.txtNotes.Text, this.Font, Brushes.Black,
					new RectangleF(40, vertPos, 800, 1000), sf);
				// The notes are measured at the same 800 px width used to draw them, plus 20 px of
				// space below.
				vertPos += (int) g1.MeasureString ("NOTES: " + this.txtNotes.Text, this.Font, 800).Height + 20;
			}

			g1.DrawString(("Provider: " + this.comboDocs.Text + "                      Staff:" + this.comboOpts.Text), this.Font, Brushes.Black, 40, vertPos);
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			// Reading the patient for the printed name is recorded in the audit log as a print of
			// demographics.
			Patient p = this.admin.getPatient(this.acctid, out alAddWrap);
			AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Print
					, "Printing Patient name to page", new List<NORMETOAdmin.SubDataType>( new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics}), null);
			g1.DrawString(("Patient: " + (p != null ? p.getName(out alAddWrap) : null) + "     Date:" + NORMETOAdmin.displayDate(DateTime.Now)), this.Font, Brushes.Black, 40, vertPos + 20);
		}


		/// <summary>
		/// DBNull, null and booleans all become "", so empty cells print as blanks.
		/// </summary>
		private string getString(object o)
		{
			if(o is string)
				return (string) o;
			return "";
		}

		/// <summary>
		/// Replaces the diagnosis rows with the codes from the caller's string, taking the first
		/// field of each entry.
		/// </summary>
		private void refreshDiag_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.linkDiagClear_LinkClicked(null,null);

			if (this.refreshDcodes != null)
			{
				string[][] d = Rslip.getVals(this.refreshDcodes);
				for(int i=0; i<d.Length; i++)
				{
				    this.addDiagCode(d[i][0]);
				}
			}
		}

		/// <summary>
		/// Replaces the billing rows with the codes from the caller's string; the billing rows are
		/// cleared even when no string was supplied.
		/// </summary>
		private void refreshBill_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.linkBillClear_LinkClicked(null, null);
			if(this.refreshBcodes != null)
			{
				string[][] b = Rslip.getVals (this.refreshBcodes);
				if(b != null)
				{
					for(int i=0; i<b.Length; i++)
						this.addBill(b[i][0]);
				}
			}
		}

		/// <summary>
		/// Receives codes accepted in the measure prompt: each range whose start code wraps a
		/// Billing becomes a billing row with empty quantity and fee. Its modifier comes from the
		/// last CodeRange in the misc list whose start code text is neither empty nor "None", so
		/// later ones overwrite earlier ones.
		/// </summary>
		private void pqrsMeasureCodesAdded_target (object sender, CodeRangeCollection.MeasureCodesAddedEventArgs e)
		{
			if (e == null)
				return;
			if (e.measureCodeRangeColl == null)
				return;
			if (e.measureCodeRangeColl.codeRangeList == null)
				return;
			if (e.measureCodeRangeColl.codeRangeList.Count < 1)
				return;
			foreach (CodeRange cr in e.measureCodeRangeColl.codeRangeList)
			{
				if (cr.startCode == null)
					continue;
				if (cr.startCode.originalCode == null)
					continue;
				if (! (cr.startCode.originalCode is Billing))
					continue;
				Billing b = (Billing) cr.startCode.originalCode;
				DataRow dr = this.billingTable.NewRow ();
				dr ["Billing Code"] = b.billid;
				dr ["Proc Code"] = b.procid;
				dr ["Description"] = b.description;
				dr ["Q'ty"] = "";
				dr ["Fee"] = "";
				dr ["Mod"] = "";
				if (ValneVo.NotNullOrEmpty (cr.miscObjList))
				{
					foreach (object o in cr.miscObjList)
					{
						if (! (o is CodeRange))
							continue;
						CodeRange codeRng = (CodeRange) o;
						if (codeRng.startCode == null)
							continue;
						if (string.IsNullOrEmpty (codeRng.startCode.CodeStr))
							continue;
						if (string.Equals (codeRng.startCode.CodeStr, "None"))
							continue;
						dr ["Mod"] = codeRng.startCode.CodeStr;
					}
				}

				this.billingTable.Rows.Add (dr);
			}
        }

		/// <summary>
		/// Opens the patient page and closes, which saves through the closing handler; a
		/// NORMETOException from the page load keeps this form open.
		/// </summary>
		private void button9_Click(object sender, EventArgs e)
		{
			try
			{
				this.admin.loadMainPage (new loadMainEventArgs (Utilities.mwtype.Patient, this.acctid));
				this.Close();
			}
			catch (NORMETOException)
			{
			}
		}

		/// <summary>
		/// Saves before leaving for billing; the other page buttons rely on the save in
		/// this_FormClosing. A NORMETOException keeps the form open.
		/// </summary>
		private void button10_Click(object sender, EventArgs e)
		{
			try
			{
				this.save ();
				this.admin.loadMainPage (new loadMainEventArgs (Utilities.mwtype.Invoice, this.acctid));
				this.Close ();
			}
			catch (NORMETOException)
			{
			}
		}

		/// <summary>
		/// Opens the medical records page and closes; a NORMETOException keeps the form open.
		/// </summary>
		private void button11_Click(object sender, EventArgs e)
		{
			try
			{
				this.admin.loadMainPage (new loadMainEventArgs (Utilities.mwtype.PtMr, this.acctid));
				this.Close();
			}
			catch (NORMETOException)
			{
			}
		}

		/// <summary>
		/// Opens the schedule page without a date and closes; a NORMETOException keeps the form
		/// open.
		/// </summary>
		private void button12_Click(object sender, EventArgs e)
		{
			try
			{
				this.admin.loadMainPage (new loadMainEventArgs (Utilities.mwtype.Schedule, this.acctid, 0, null));
				this.Close ();
			}
			catch (NORMETOException)
			{
			}
		}

        /// <summary>
        /// Moves the selected billing row up; on the top row dragFields receives -1 and does
        /// nothing.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            if (this.dgvBills.SelectedRows.Count > 0)
            {
                int i = this.dgvBills.SelectedRows[0].Index;
                this.dragFields(i - 1, i, this.billingTable, this.dgvBills);
            }
        }

        /// <summary>
        /// Moves the selected billing row down unless it is already last.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            if (this.dgvBills.SelectedRows.Count > 0)
            {
                int i = this.dgvBills.SelectedRows[0].Index;
                if (!(i < this.dgvBills.RowCount - 1))
                    return;
                this.dragFields(i + 1, i, this.billingTable, this.dgvBills);
            }
        }

        /// <summary>
        /// Opens CodeSafe on the code selected in the diagnosis list, else in the billing list,
        /// else with no code; the CodeSafe id is built from a fixed prefix, an id from the update
        /// data and the location id.
        /// </summary>
        private void btnCodeSafe_Click(object sender, EventArgs e)
        {
			string code = "";
			if (this.lvDiag.SelectedItems.Count > 0)
				code = this.lvDiag. SelectedItems [0].SubItems [0].Text;
			else if (this.lvBilling.SelectedItems.Count > 0)
				code = this.lvBilling. SelectedItems [0].SubItems [0].Text;

			var cpmupdates =
					NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates (false, false);
			CodeSafe cs = new CodeSafe ("ralnedor" + cpmupdates.gartelixid.ToString () + "-" +
					this.admin.locid.ToString (), this.csxml);
			CodeSafeForm csf = new CodeSafeForm (cs, code);
			csf.Show ();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(routing_slip));
            this.button1 = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.comboDocs = new System.Windows.Forms.ComboBox();
            this.comboOpts = new System.Windows.Forms.ComboBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnImportDiag = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCloseSched = new System.Windows.Forms.Button();
            this.btnImportBill = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.cmNotes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.treeBilling1 = new System.Windows.Forms.TreeView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSummary = new System.Windows.Forms.TabPage();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.refreshBill = new System.Windows.Forms.LinkLabel();
            this.refreshDiag = new System.Windows.Forms.LinkLabel();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.lvDiag = new normeto.libs.NORMETOListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.lvBilling = new normeto.libs.NORMETOListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.btnSearchBill = new System.Windows.Forms.Button();
            this.btnSearchDiag = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dgvBills = new System.Windows.Forms.DataGridView();
            this.dgvDiags = new System.Windows.Forms.DataGridView();
            this.linkDiagClear = new System.Windows.Forms.LinkLabel();
            this.linkBillClear = new System.Windows.Forms.LinkLabel();
            this.buttDiag3 = new System.Windows.Forms.Button();
            this.buttDiag4 = new System.Windows.Forms.Button();
            this.buttDiag2 = new System.Windows.Forms.Button();
            this.buttDiag1 = new System.Windows.Forms.Button();
            this.buttDiag7 = new System.Windows.Forms.Button();
            this.buttDiag8 = new System.Windows.Forms.Button();
            this.buttDiag6 = new System.Windows.Forms.Button();
            this.buttDiag5 = new System.Windows.Forms.Button();
            this.buttDiag11 = new System.Windows.Forms.Button();
            this.buttDiag12 = new System.Windows.Forms.Button();
            this.buttDiag10 = new System.Windows.Forms.Button();
            this.buttDiag9 = new System.Windows.Forms.Button();
            this.tabDiag = new System.Windows.Forms.TabPage();
            this.linkExpandD = new System.Windows.Forms.LinkLabel();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.treeDiag3 = new System.Windows.Forms.TreeView();
            this.treeDiag2 = new System.Windows.Forms.TreeView();
            this.treeDiag1 = new System.Windows.Forms.TreeView();
            this.label2 = new System.Windows.Forms.Label();
            this.tabBilling = new System.Windows.Forms.TabPage();
            this.linkGroupByCat = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.linkExpandB = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.treeBilling3 = new System.Windows.Forms.TreeView();
            this.treeBilling2 = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.tabRecall = new System.Windows.Forms.TabPage();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dtpRecall = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.btnEditRecall = new System.Windows.Forms.Button();
            this.btnDeleteRecall = new System.Windows.Forms.Button();
            this.btnAddRecall = new System.Windows.Forms.Button();
            this.lvRecall = new System.Windows.Forms.ListView();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader35 = new System.Windows.Forms.ColumnHeader();
            this.button2 = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.linkNotesHelp = new System.Windows.Forms.LinkLabel();
            this.button5 = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button12 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.btnCodeSafe = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiags)).BeginInit();
            this.tabDiag.SuspendLayout();
            this.tabBilling.SuspendLayout();
            this.tabRecall.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(865, 651);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "Refresh";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(778, 651);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // comboDocs
            // 
            this.comboDocs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDocs.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboDocs.Location = new System.Drawing.Point(12, 638);
            this.comboDocs.Name = "comboDocs";
            this.comboDocs.Size = new System.Drawing.Size(232, 24);
            this.comboDocs.TabIndex = 2;
            // 
            // comboOpts
            // 
            this.comboOpts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOpts.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboOpts.Location = new System.Drawing.Point(272, 638);
            this.comboOpts.Name = "comboOpts";
            this.comboOpts.Size = new System.Drawing.Size(232, 24);
            this.comboOpts.TabIndex = 3;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.Blue;
            this.lblTitle.Location = new System.Drawing.Point(340, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(164, 19);
            this.lblTitle.TabIndex = 131;
            this.lblTitle.Text = "Save to Routing Slip";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Navy;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(692, 651);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnImportDiag
            // 
            this.btnImportDiag.BackColor = System.Drawing.Color.Navy;
            this.btnImportDiag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportDiag.ForeColor = System.Drawing.Color.White;
            this.btnImportDiag.Location = new System.Drawing.Point(692, 532);
            this.btnImportDiag.Name = "btnImportDiag";
            this.btnImportDiag.Size = new System.Drawing.Size(248, 27);
            this.btnImportDiag.TabIndex = 5;
            this.btnImportDiag.Text = "Import Diag Code from Last Invoice";
            this.btnImportDiag.UseVisualStyleBackColor = false;
            this.btnImportDiag.Click += new System.EventHandler(this.btnImportDiag_Click);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(269, 618);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 16);
            this.label10.TabIndex = 141;
            this.label10.Text = "Staff:";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(9, 618);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 16);
            this.label9.TabIndex = 140;
            this.label9.Text = "Provider:";
            // 
            // btnCloseSched
            // 
            this.btnCloseSched.BackColor = System.Drawing.Color.Navy;
            this.btnCloseSched.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCloseSched.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloseSched.ForeColor = System.Drawing.Color.White;
            this.btnCloseSched.Location = new System.Drawing.Point(692, 599);
            this.btnCloseSched.Name = "btnCloseSched";
            this.btnCloseSched.Size = new System.Drawing.Size(248, 28);
            this.btnCloseSched.TabIndex = 7;
            this.btnCloseSched.Text = "Close and Schedule Appointment";
            this.btnCloseSched.UseVisualStyleBackColor = false;
            this.btnCloseSched.Click += new System.EventHandler(this.btnCloseSched_Click);
            // 
            // btnImportBill
            // 
            this.btnImportBill.BackColor = System.Drawing.Color.Navy;
            this.btnImportBill.Enabled = false;
            this.btnImportBill.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportBill.ForeColor = System.Drawing.Color.White;
            this.btnImportBill.Location = new System.Drawing.Point(692, 565);
            this.btnImportBill.Name = "btnImportBill";
            this.btnImportBill.Size = new System.Drawing.Size(248, 28);
            this.btnImportBill.TabIndex = 6;
            this.btnImportBill.Text = "Import Billing Codes from Schedule";
            this.btnImportBill.UseVisualStyleBackColor = false;
            this.btnImportBill.Click += new System.EventHandler(this.btnImportBill_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(12, 530);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(230, 15);
            this.label8.TabIndex = 139;
            this.label8.Text = "Notes to Billing (Right-click for defaults)";
            // 
            // txtNotes
            // 
            this.txtNotes.ContextMenuStrip = this.cmNotes;
            this.txtNotes.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNotes.Location = new System.Drawing.Point(12, 548);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNotes.Size = new System.Drawing.Size(652, 64);
            this.txtNotes.TabIndex = 1;
            this.txtNotes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtNotes_MouseDown);
            // 
            // cmNotes
            // 
            this.cmNotes.Name = "cmNotes";
            this.cmNotes.Size = new System.Drawing.Size(61, 4);
            // 
            // treeBilling1
            // 
            this.treeBilling1.CheckBoxes = true;
            this.treeBilling1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeBilling1.ItemHeight = 16;
            this.treeBilling1.Location = new System.Drawing.Point(6, 29);
            this.treeBilling1.Name = "treeBilling1";
            this.treeBilling1.Size = new System.Drawing.Size(299, 424);
            this.treeBilling1.TabIndex = 1;
            this.treeBilling1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeBilling1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeBilling_AfterCheck);
            this.treeBilling1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeBilling_NodeMouseClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabSummary);
            this.tabControl1.Controls.Add(this.tabDiag);
            this.tabControl1.Controls.Add(this.tabBilling);
            this.tabControl1.Controls.Add(this.tabRecall);
            this.tabControl1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(12, 28);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(12, 8);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(928, 498);
            this.tabControl1.TabIndex = 12;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabSummary
            // 
            this.tabSummary.Controls.Add(this.btnCodeSafe);
            this.tabSummary.Controls.Add(this.button7);
            this.tabSummary.Controls.Add(this.button8);
            this.tabSummary.Controls.Add(this.refreshBill);
            this.tabSummary.Controls.Add(this.refreshDiag);
            this.tabSummary.Controls.Add(this.button4);
            this.tabSummary.Controls.Add(this.button3);
            this.tabSummary.Controls.Add(this.lvDiag);
            this.tabSummary.Controls.Add(this.lvBilling);
            this.tabSummary.Controls.Add(this.btnSearchBill);
            this.tabSummary.Controls.Add(this.btnSearchDiag);
            this.tabSummary.Controls.Add(this.label4);
            this.tabSummary.Controls.Add(this.label3);
            this.tabSummary.Controls.Add(this.dgvBills);
            this.tabSummary.Controls.Add(this.dgvDiags);
            this.tabSummary.Controls.Add(this.linkDiagClear);
            this.tabSummary.Controls.Add(this.linkBillClear);
            this.tabSummary.Controls.Add(this.buttDiag3);
            this.tabSummary.Controls.Add(this.buttDiag4);
            this.tabSummary.Controls.Add(this.buttDiag2);
            this.tabSummary.Controls.Add(this.buttDiag1);
            this.tabSummary.Controls.Add(this.buttDiag7);
            this.tabSummary.Controls.Add(this.buttDiag8);
            this.tabSummary.Controls.Add(this.buttDiag6);
            this.tabSummary.Controls.Add(this.buttDiag5);
            this.tabSummary.Controls.Add(this.buttDiag11);
            this.tabSummary.Controls.Add(this.buttDiag12);
            this.tabSummary.Controls.Add(this.buttDiag10);
            this.tabSummary.Controls.Add(this.buttDiag9);
            this.tabSummary.Location = new System.Drawing.Point(4, 35);
            this.tabSummary.Name = "tabSummary";
            this.tabSummary.Padding = new System.Windows.Forms.Padding(3);
            this.tabSummary.Size = new System.Drawing.Size(920, 459);
            this.tabSummary.TabIndex = 2;
            this.tabSummary.Text = "Summary";
            this.tabSummary.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.Navy;
            this.button7.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(642, 416);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(40, 44);
            this.button7.TabIndex = 26;
            this.button7.Text = "↓";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.BackColor = System.Drawing.Color.Navy;
            this.button8.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.Location = new System.Drawing.Point(596, 416);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(40, 44);
            this.button8.TabIndex = 25;
            this.button8.Text = "↑";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // refreshBill
            // 
            this.refreshBill.AutoSize = true;
            this.refreshBill.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshBill.Location = new System.Drawing.Point(746, 419);
            this.refreshBill.Name = "refreshBill";
            this.refreshBill.Size = new System.Drawing.Size(130, 15);
            this.refreshBill.TabIndex = 24;
            this.refreshBill.TabStop = true;
            this.refreshBill.Text = "Refresh from Med Rec";
            this.refreshBill.Visible = false;
            this.refreshBill.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.refreshBill_LinkClicked);
            // 
            // refreshDiag
            // 
            this.refreshDiag.AutoSize = true;
            this.refreshDiag.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshDiag.Location = new System.Drawing.Point(746, 203);
            this.refreshDiag.Name = "refreshDiag";
            this.refreshDiag.Size = new System.Drawing.Size(130, 15);
            this.refreshDiag.TabIndex = 23;
            this.refreshDiag.TabStop = true;
            this.refreshDiag.Text = "Refresh from Med Rec";
            this.refreshDiag.Visible = false;
            this.refreshDiag.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.refreshDiag_LinkClicked);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(746, 153);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(40, 44);
            this.button4.TabIndex = 4;
            this.button4.Text = "↓";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(746, 60);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(40, 44);
            this.button3.TabIndex = 3;
            this.button3.Text = "↑";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // lvDiag
            // 
            this.lvDiag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7});
            this.lvDiag.FullRowSelect = true;
            this.lvDiag.GridLines = true;
            this.lvDiag.Location = new System.Drawing.Point(6, 60);
            this.lvDiag.Name = "lvDiag";
            this.lvDiag.Size = new System.Drawing.Size(252, 140);
            this.lvDiag.TabIndex = 1;
            this.lvDiag.UseCompatibleStateImageBehavior = false;
            this.lvDiag.View = System.Windows.Forms.View.Details;
            this.lvDiag.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_MouseDoubleClick);
            this.lvDiag.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvDiag_ColumnClick);
            this.lvDiag.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvDiag_KeyDown);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Diag Code";
            this.columnHeader6.Width = 90;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Description";
            this.columnHeader7.Width = 137;
            // 
            // lvBilling
            // 
            this.lvBilling.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5});
            this.lvBilling.FullRowSelect = true;
            this.lvBilling.GridLines = true;
            this.lvBilling.Location = new System.Drawing.Point(6, 243);
            this.lvBilling.Name = "lvBilling";
            this.lvBilling.Size = new System.Drawing.Size(252, 173);
            this.lvBilling.TabIndex = 6;
            this.lvBilling.UseCompatibleStateImageBehavior = false;
            this.lvBilling.View = System.Windows.Forms.View.Details;
            this.lvBilling.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_MouseDoubleClick);
            this.lvBilling.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvBilling_ColumnClick);
            this.lvBilling.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvBilling_KeyDown);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Bill Code";
            this.columnHeader4.Width = 90;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Description";
            this.columnHeader5.Width = 136;
            // 
            // btnSearchBill
            // 
            this.btnSearchBill.BackColor = System.Drawing.Color.Navy;
            this.btnSearchBill.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearchBill.ForeColor = System.Drawing.Color.White;
            this.btnSearchBill.Location = new System.Drawing.Point(135, 213);
            this.btnSearchBill.Name = "btnSearchBill";
            this.btnSearchBill.Size = new System.Drawing.Size(109, 23);
            this.btnSearchBill.TabIndex = 5;
            this.btnSearchBill.Text = "Search";
            this.btnSearchBill.UseVisualStyleBackColor = false;
            this.btnSearchBill.Click += new System.EventHandler(this.btnSearchBill_Click);
            // 
            // btnSearchDiag
            // 
            this.btnSearchDiag.BackColor = System.Drawing.Color.Navy;
            this.btnSearchDiag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearchDiag.ForeColor = System.Drawing.Color.White;
            this.btnSearchDiag.Location = new System.Drawing.Point(135, 30);
            this.btnSearchDiag.Name = "btnSearchDiag";
            this.btnSearchDiag.Size = new System.Drawing.Size(109, 23);
            this.btnSearchDiag.TabIndex = 0;
            this.btnSearchDiag.Text = "Search";
            this.btnSearchDiag.UseVisualStyleBackColor = false;
            this.btnSearchDiag.Click += new System.EventHandler(this.btnSearchDiag_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(511, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(146, 19);
            this.label4.TabIndex = 0;
            this.label4.Text = "Diagnosis Codes:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(540, 217);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 19);
            this.label3.TabIndex = 3;
            this.label3.Text = "Billing Codes:";
            // 
            // dgvBills
            // 
            this.dgvBills.AllowDrop = true;
            this.dgvBills.AllowUserToAddRows = false;
            this.dgvBills.AllowUserToResizeRows = false;
            this.dgvBills.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvBills.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dgvBills.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvBills.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvBills.Location = new System.Drawing.Point(264, 243);
            this.dgvBills.MultiSelect = false;
            this.dgvBills.Name = "dgvBills";
            this.dgvBills.RowHeadersVisible = false;
            this.dgvBills.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBills.Size = new System.Drawing.Size(650, 173);
            this.dgvBills.TabIndex = 7;
            this.dgvBills.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDown);
            this.dgvBills.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvBills_UserDeletingRow);
            this.dgvBills.Enter += new System.EventHandler(this.dgvBills_Enter);
            this.dgvBills.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseMove);
            this.dgvBills.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvBills.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseUp);
            this.dgvBills.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBills_CellClick);
            this.dgvBills.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvBills.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvBills_RowsRemoved);
            this.dgvBills.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            // 
            // dgvDiags
            // 
            this.dgvDiags.AllowDrop = true;
            this.dgvDiags.AllowUserToAddRows = false;
            this.dgvDiags.AllowUserToResizeRows = false;
            this.dgvDiags.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dgvDiags.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDiags.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDiags.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvDiags.Location = new System.Drawing.Point(264, 60);
            this.dgvDiags.MultiSelect = false;
            this.dgvDiags.Name = "dgvDiags";
            this.dgvDiags.ReadOnly = true;
            this.dgvDiags.RowHeadersVisible = false;
            this.dgvDiags.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDiags.Size = new System.Drawing.Size(476, 140);
            this.dgvDiags.TabIndex = 2;
            this.dgvDiags.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDown);
            this.dgvDiags.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseMove);
            this.dgvDiags.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseUp);
            this.dgvDiags.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragEnter);
            this.dgvDiags.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView_DragDrop);
            // 
            // linkDiagClear
            // 
            this.linkDiagClear.AutoSize = true;
            this.linkDiagClear.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkDiagClear.Location = new System.Drawing.Point(688, 203);
            this.linkDiagClear.Name = "linkDiagClear";
            this.linkDiagClear.Size = new System.Drawing.Size(52, 15);
            this.linkDiagClear.TabIndex = 21;
            this.linkDiagClear.TabStop = true;
            this.linkDiagClear.Text = "Clear All";
            this.linkDiagClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDiagClear_LinkClicked);
            // 
            // linkBillClear
            // 
            this.linkBillClear.AutoSize = true;
            this.linkBillClear.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkBillClear.Location = new System.Drawing.Point(688, 419);
            this.linkBillClear.Name = "linkBillClear";
            this.linkBillClear.Size = new System.Drawing.Size(52, 15);
            this.linkBillClear.TabIndex = 22;
            this.linkBillClear.TabStop = true;
            this.linkBillClear.Text = "Clear All";
            this.linkBillClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBillClear_LinkClicked);
            // 
            // buttDiag3
            // 
            this.buttDiag3.BackColor = System.Drawing.Color.Navy;
            this.buttDiag3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag3.ForeColor = System.Drawing.Color.White;
            this.buttDiag3.Location = new System.Drawing.Point(313, 221);
            this.buttDiag3.Name = "buttDiag3";
            this.buttDiag3.Size = new System.Drawing.Size(19, 23);
            this.buttDiag3.TabIndex = 11;
            this.buttDiag3.Text = "1";
            this.buttDiag3.UseVisualStyleBackColor = false;
            this.buttDiag3.Visible = false;
            this.buttDiag3.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag4
            // 
            this.buttDiag4.BackColor = System.Drawing.Color.Navy;
            this.buttDiag4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag4.ForeColor = System.Drawing.Color.White;
            this.buttDiag4.Location = new System.Drawing.Point(335, 221);
            this.buttDiag4.Name = "buttDiag4";
            this.buttDiag4.Size = new System.Drawing.Size(19, 23);
            this.buttDiag4.TabIndex = 12;
            this.buttDiag4.Text = "1";
            this.buttDiag4.UseVisualStyleBackColor = false;
            this.buttDiag4.Visible = false;
            this.buttDiag4.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag2
            // 
            this.buttDiag2.BackColor = System.Drawing.Color.Navy;
            this.buttDiag2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag2.ForeColor = System.Drawing.Color.White;
            this.buttDiag2.Location = new System.Drawing.Point(291, 221);
            this.buttDiag2.Name = "buttDiag2";
            this.buttDiag2.Size = new System.Drawing.Size(19, 23);
            this.buttDiag2.TabIndex = 10;
            this.buttDiag2.Text = "1";
            this.buttDiag2.UseVisualStyleBackColor = false;
            this.buttDiag2.Visible = false;
            this.buttDiag2.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag1
            // 
            this.buttDiag1.BackColor = System.Drawing.Color.Navy;
            this.buttDiag1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag1.ForeColor = System.Drawing.Color.White;
            this.buttDiag1.Location = new System.Drawing.Point(269, 221);
            this.buttDiag1.Name = "buttDiag1";
            this.buttDiag1.Size = new System.Drawing.Size(19, 23);
            this.buttDiag1.TabIndex = 8;
            this.buttDiag1.Text = "1";
            this.buttDiag1.UseVisualStyleBackColor = false;
            this.buttDiag1.Visible = false;
            this.buttDiag1.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag7
            // 
            this.buttDiag7.BackColor = System.Drawing.Color.Navy;
            this.buttDiag7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag7.ForeColor = System.Drawing.Color.White;
            this.buttDiag7.Location = new System.Drawing.Point(401, 221);
            this.buttDiag7.Name = "buttDiag7";
            this.buttDiag7.Size = new System.Drawing.Size(19, 23);
            this.buttDiag7.TabIndex = 16;
            this.buttDiag7.Text = "1";
            this.buttDiag7.UseVisualStyleBackColor = false;
            this.buttDiag7.Visible = false;
            this.buttDiag7.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag8
            // 
            this.buttDiag8.BackColor = System.Drawing.Color.Navy;
            this.buttDiag8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag8.ForeColor = System.Drawing.Color.White;
            this.buttDiag8.Location = new System.Drawing.Point(423, 221);
            this.buttDiag8.Name = "buttDiag8";
            this.buttDiag8.Size = new System.Drawing.Size(19, 23);
            this.buttDiag8.TabIndex = 17;
            this.buttDiag8.Text = "1";
            this.buttDiag8.UseVisualStyleBackColor = false;
            this.buttDiag8.Visible = false;
            this.buttDiag8.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag6
            // 
            this.buttDiag6.BackColor = System.Drawing.Color.Navy;
            this.buttDiag6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag6.ForeColor = System.Drawing.Color.White;
            this.buttDiag6.Location = new System.Drawing.Point(379, 221);
            this.buttDiag6.Name = "buttDiag6";
            this.buttDiag6.Size = new System.Drawing.Size(19, 23);
            this.buttDiag6.TabIndex = 15;
            this.buttDiag6.Text = "1";
            this.buttDiag6.UseVisualStyleBackColor = false;
            this.buttDiag6.Visible = false;
            this.buttDiag6.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag5
            // 
            this.buttDiag5.BackColor = System.Drawing.Color.Navy;
            this.buttDiag5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag5.ForeColor = System.Drawing.Color.White;
            this.buttDiag5.Location = new System.Drawing.Point(357, 221);
            this.buttDiag5.Name = "buttDiag5";
            this.buttDiag5.Size = new System.Drawing.Size(19, 23);
            this.buttDiag5.TabIndex = 16;
            this.buttDiag5.Text = "1";
            this.buttDiag5.UseVisualStyleBackColor = false;
            this.buttDiag5.Visible = false;
            this.buttDiag5.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag11
            // 
            this.buttDiag11.BackColor = System.Drawing.Color.Navy;
            this.buttDiag11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag11.ForeColor = System.Drawing.Color.White;
            this.buttDiag11.Location = new System.Drawing.Point(489, 221);
            this.buttDiag11.Name = "buttDiag11";
            this.buttDiag11.Size = new System.Drawing.Size(19, 23);
            this.buttDiag11.TabIndex = 19;
            this.buttDiag11.Text = "1";
            this.buttDiag11.UseVisualStyleBackColor = false;
            this.buttDiag11.Visible = false;
            this.buttDiag11.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag12
            // 
            this.buttDiag12.BackColor = System.Drawing.Color.Navy;
            this.buttDiag12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag12.ForeColor = System.Drawing.Color.White;
            this.buttDiag12.Location = new System.Drawing.Point(511, 221);
            this.buttDiag12.Name = "buttDiag12";
            this.buttDiag12.Size = new System.Drawing.Size(19, 23);
            this.buttDiag12.TabIndex = 20;
            this.buttDiag12.Text = "1";
            this.buttDiag12.UseVisualStyleBackColor = false;
            this.buttDiag12.Visible = false;
            this.buttDiag12.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag10
            // 
            this.buttDiag10.BackColor = System.Drawing.Color.Navy;
            this.buttDiag10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag10.ForeColor = System.Drawing.Color.White;
            this.buttDiag10.Location = new System.Drawing.Point(467, 221);
            this.buttDiag10.Name = "buttDiag10";
            this.buttDiag10.Size = new System.Drawing.Size(19, 23);
            this.buttDiag10.TabIndex = 18;
            this.buttDiag10.Text = "1";
            this.buttDiag10.UseVisualStyleBackColor = false;
            this.buttDiag10.Visible = false;
            this.buttDiag10.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // buttDiag9
            // 
            this.buttDiag9.BackColor = System.Drawing.Color.Navy;
            this.buttDiag9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttDiag9.ForeColor = System.Drawing.Color.White;
            this.buttDiag9.Location = new System.Drawing.Point(445, 221);
            this.buttDiag9.Name = "buttDiag9";
            this.buttDiag9.Size = new System.Drawing.Size(19, 23);
            this.buttDiag9.TabIndex = 12;
            this.buttDiag9.Text = "1";
            this.buttDiag9.UseVisualStyleBackColor = false;
            this.buttDiag9.Visible = false;
            this.buttDiag9.Click += new System.EventHandler(this.selectAllDiagButts);
            // 
            // tabDiag
            // 
            this.tabDiag.Controls.Add(this.linkExpandD);
            this.tabDiag.Controls.Add(this.linkLabel2);
            this.tabDiag.Controls.Add(this.treeDiag3);
            this.tabDiag.Controls.Add(this.treeDiag2);
            this.tabDiag.Controls.Add(this.treeDiag1);
            this.tabDiag.Controls.Add(this.label2);
            this.tabDiag.Location = new System.Drawing.Point(4, 35);
            this.tabDiag.Name = "tabDiag";
            this.tabDiag.Padding = new System.Windows.Forms.Padding(3);
            this.tabDiag.Size = new System.Drawing.Size(920, 459);
            this.tabDiag.TabIndex = 1;
            this.tabDiag.Text = "Diagnosis";
            this.tabDiag.UseVisualStyleBackColor = true;
            // 
            // linkExpandD
            // 
            this.linkExpandD.AutoSize = true;
            this.linkExpandD.Location = new System.Drawing.Point(422, 8);
            this.linkExpandD.Name = "linkExpandD";
            this.linkExpandD.Size = new System.Drawing.Size(77, 16);
            this.linkExpandD.TabIndex = 6;
            this.linkExpandD.TabStop = true;
            this.linkExpandD.Text = "Expand All";
            this.linkExpandD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkExpand_LinkClicked);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(734, 8);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(90, 16);
            this.linkLabel2.TabIndex = 4;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Sort by Code";
            this.linkLabel2.Visible = false;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // treeDiag3
            // 
            this.treeDiag3.CheckBoxes = true;
            this.treeDiag3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeDiag3.ItemHeight = 16;
            this.treeDiag3.Location = new System.Drawing.Point(616, 29);
            this.treeDiag3.Name = "treeDiag3";
            this.treeDiag3.Size = new System.Drawing.Size(298, 424);
            this.treeDiag3.TabIndex = 3;
            this.treeDiag3.Visible = false;
            this.treeDiag3.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeDiag3.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeDiag_AfterCheck);
            // 
            // treeDiag2
            // 
            this.treeDiag2.CheckBoxes = true;
            this.treeDiag2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeDiag2.ItemHeight = 16;
            this.treeDiag2.Location = new System.Drawing.Point(311, 29);
            this.treeDiag2.Name = "treeDiag2";
            this.treeDiag2.Size = new System.Drawing.Size(299, 424);
            this.treeDiag2.TabIndex = 2;
            this.treeDiag2.Visible = false;
            this.treeDiag2.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeDiag2.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeDiag_AfterCheck);
            // 
            // treeDiag1
            // 
            this.treeDiag1.CheckBoxes = true;
            this.treeDiag1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeDiag1.ItemHeight = 16;
            this.treeDiag1.Location = new System.Drawing.Point(6, 29);
            this.treeDiag1.Name = "treeDiag1";
            this.treeDiag1.Size = new System.Drawing.Size(299, 424);
            this.treeDiag1.TabIndex = 1;
            this.treeDiag1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeDiag1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeDiag_AfterCheck);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(180, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Available Diagnosis Codes:";
            // 
            // tabBilling
            // 
            this.tabBilling.Controls.Add(this.linkGroupByCat);
            this.tabBilling.Controls.Add(this.label7);
            this.tabBilling.Controls.Add(this.linkExpandB);
            this.tabBilling.Controls.Add(this.linkLabel1);
            this.tabBilling.Controls.Add(this.treeBilling3);
            this.tabBilling.Controls.Add(this.treeBilling2);
            this.tabBilling.Controls.Add(this.label1);
            this.tabBilling.Controls.Add(this.treeBilling1);
            this.tabBilling.Location = new System.Drawing.Point(4, 35);
            this.tabBilling.Name = "tabBilling";
            this.tabBilling.Padding = new System.Windows.Forms.Padding(3);
            this.tabBilling.Size = new System.Drawing.Size(920, 459);
            this.tabBilling.TabIndex = 0;
            this.tabBilling.Text = "Billing";
            this.tabBilling.UseVisualStyleBackColor = true;
            // 
            // linkGroupByCat
            // 
            this.linkGroupByCat.AutoSize = true;
            this.linkGroupByCat.Location = new System.Drawing.Point(558, 8);
            this.linkGroupByCat.Name = "linkGroupByCat";
            this.linkGroupByCat.Size = new System.Drawing.Size(127, 16);
            this.linkGroupByCat.TabIndex = 7;
            this.linkGroupByCat.TabStop = true;
            this.linkGroupByCat.Text = "Group by Category";
            this.linkGroupByCat.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGroupByCat_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(172, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(161, 14);
            this.label7.TabIndex = 6;
            this.label7.Text = "(Right click code to add multiple)";
            // 
            // linkExpandB
            // 
            this.linkExpandB.AutoSize = true;
            this.linkExpandB.Location = new System.Drawing.Point(422, 8);
            this.linkExpandB.Name = "linkExpandB";
            this.linkExpandB.Size = new System.Drawing.Size(77, 16);
            this.linkExpandB.TabIndex = 5;
            this.linkExpandB.TabStop = true;
            this.linkExpandB.Text = "Expand All";
            this.linkExpandB.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkExpand_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(734, 8);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(103, 16);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Sort by Proc ID";
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // treeBilling3
            // 
            this.treeBilling3.CheckBoxes = true;
            this.treeBilling3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeBilling3.ItemHeight = 16;
            this.treeBilling3.Location = new System.Drawing.Point(616, 29);
            this.treeBilling3.Name = "treeBilling3";
            this.treeBilling3.Size = new System.Drawing.Size(298, 424);
            this.treeBilling3.TabIndex = 3;
            this.treeBilling3.Visible = false;
            this.treeBilling3.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeBilling3.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeBilling_AfterCheck);
            // 
            // treeBilling2
            // 
            this.treeBilling2.CheckBoxes = true;
            this.treeBilling2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeBilling2.ItemHeight = 16;
            this.treeBilling2.Location = new System.Drawing.Point(311, 29);
            this.treeBilling2.Name = "treeBilling2";
            this.treeBilling2.Size = new System.Drawing.Size(299, 424);
            this.treeBilling2.TabIndex = 2;
            this.treeBilling2.Visible = false;
            this.treeBilling2.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            this.treeBilling2.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeBilling_AfterCheck);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Available Billing Codes:";
            // 
            // tabRecall
            // 
            this.tabRecall.Controls.Add(this.btnCancel);
            this.tabRecall.Controls.Add(this.dtpRecall);
            this.tabRecall.Controls.Add(this.label5);
            this.tabRecall.Controls.Add(this.label6);
            this.tabRecall.Controls.Add(this.comboType);
            this.tabRecall.Controls.Add(this.btnEditRecall);
            this.tabRecall.Controls.Add(this.btnDeleteRecall);
            this.tabRecall.Controls.Add(this.btnAddRecall);
            this.tabRecall.Controls.Add(this.lvRecall);
            this.tabRecall.Location = new System.Drawing.Point(4, 35);
            this.tabRecall.Name = "tabRecall";
            this.tabRecall.Padding = new System.Windows.Forms.Padding(3);
            this.tabRecall.Size = new System.Drawing.Size(920, 459);
            this.tabRecall.TabIndex = 3;
            this.tabRecall.Text = "Recalls";
            this.tabRecall.UseVisualStyleBackColor = true;
            this.tabRecall.Enter += new System.EventHandler(this.tabRecall_Enter);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(644, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dtpRecall
            // 
            this.dtpRecall.CustomFormat = "M/dd/yyyy";
            this.dtpRecall.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpRecall.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpRecall.Location = new System.Drawing.Point(548, 127);
            this.dtpRecall.Name = "dtpRecall";
            this.dtpRecall.Size = new System.Drawing.Size(108, 22);
            this.dtpRecall.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(548, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(248, 23);
            this.label5.TabIndex = 5;
            this.label5.Text = "Date for Next Recall";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(548, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(248, 23);
            this.label6.TabIndex = 3;
            this.label6.Text = "Type of Recall";
            // 
            // comboType
            // 
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboType.Location = new System.Drawing.Point(548, 65);
            this.comboType.Name = "comboType";
            this.comboType.Size = new System.Drawing.Size(256, 24);
            this.comboType.TabIndex = 4;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // btnEditRecall
            // 
            this.btnEditRecall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnEditRecall.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditRecall.ForeColor = System.Drawing.Color.White;
            this.btnEditRecall.Location = new System.Drawing.Point(43, 170);
            this.btnEditRecall.Name = "btnEditRecall";
            this.btnEditRecall.Size = new System.Drawing.Size(112, 23);
            this.btnEditRecall.TabIndex = 1;
            this.btnEditRecall.Text = "Change Recall";
            this.btnEditRecall.UseVisualStyleBackColor = false;
            this.btnEditRecall.Click += new System.EventHandler(this.btnEditRecall_Click);
            // 
            // btnDeleteRecall
            // 
            this.btnDeleteRecall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnDeleteRecall.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteRecall.ForeColor = System.Drawing.Color.White;
            this.btnDeleteRecall.Location = new System.Drawing.Point(161, 170);
            this.btnDeleteRecall.Name = "btnDeleteRecall";
            this.btnDeleteRecall.Size = new System.Drawing.Size(96, 23);
            this.btnDeleteRecall.TabIndex = 2;
            this.btnDeleteRecall.Text = "Delete Recall";
            this.btnDeleteRecall.UseVisualStyleBackColor = false;
            this.btnDeleteRecall.Click += new System.EventHandler(this.btnDeleteRecall_Click);
            // 
            // btnAddRecall
            // 
            this.btnAddRecall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnAddRecall.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddRecall.ForeColor = System.Drawing.Color.White;
            this.btnAddRecall.Location = new System.Drawing.Point(548, 170);
            this.btnAddRecall.Name = "btnAddRecall";
            this.btnAddRecall.Size = new System.Drawing.Size(90, 23);
            this.btnAddRecall.TabIndex = 7;
            this.btnAddRecall.Text = "Add Recall";
            this.btnAddRecall.UseVisualStyleBackColor = false;
            this.btnAddRecall.Click += new System.EventHandler(this.btnAddRecall_Click);
            // 
            // lvRecall
            // 
            this.lvRecall.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader34,
            this.columnHeader35});
            this.lvRecall.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvRecall.FullRowSelect = true;
            this.lvRecall.GridLines = true;
            this.lvRecall.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvRecall.Location = new System.Drawing.Point(43, 46);
            this.lvRecall.MultiSelect = false;
            this.lvRecall.Name = "lvRecall";
            this.lvRecall.Size = new System.Drawing.Size(408, 118);
            this.lvRecall.TabIndex = 0;
            this.lvRecall.UseCompatibleStateImageBehavior = false;
            this.lvRecall.View = System.Windows.Forms.View.Details;
            this.lvRecall.DoubleClick += new System.EventHandler(this.lvRecall_DoubleClick);
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "Type";
            this.columnHeader34.Width = 290;
            // 
            // columnHeader35
            // 
            this.columnHeader35.Text = "Date";
            this.columnHeader35.Width = 97;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(865, 650);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 10;
            this.button2.Text = "Prev RSlip";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // linkNotesHelp
            // 
            this.linkNotesHelp.AutoSize = true;
            this.linkNotesHelp.Location = new System.Drawing.Point(247, 531);
            this.linkNotesHelp.Name = "linkNotesHelp";
            this.linkNotesHelp.Size = new System.Drawing.Size(13, 13);
            this.linkNotesHelp.TabIndex = 0;
            this.linkNotesHelp.TabStop = true;
            this.linkNotesHelp.Text = "?";
            this.linkNotesHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNotesHelp_LinkClicked);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(579, 654);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(85, 23);
            this.button5.TabIndex = 4;
            this.button5.Text = "check PQRS";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(852, 32);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(75, 23);
            this.buttonPrint.TabIndex = 145;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.button12);
            this.groupBox4.Controls.Add(this.button11);
            this.groupBox4.Controls.Add(this.button9);
            this.groupBox4.Controls.Add(this.button10);
            this.groupBox4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox4.Location = new System.Drawing.Point(565, 26);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(373, 34);
            this.groupBox4.TabIndex = 142;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Go To Page";
            // 
            // button12
            // 
            this.button12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button12.Location = new System.Drawing.Point(275, 12);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(80, 20);
            this.button12.TabIndex = 55;
            this.button12.Text = "Schedule";
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // button11
            // 
            this.button11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button11.Location = new System.Drawing.Point(189, 12);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(80, 20);
            this.button11.TabIndex = 54;
            this.button11.Text = "Records";
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button9
            // 
            this.button9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button9.Location = new System.Drawing.Point(15, 12);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(80, 20);
            this.button9.TabIndex = 52;
            this.button9.Text = "Patient";
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button10
            // 
            this.button10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button10.Location = new System.Drawing.Point(103, 12);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(80, 20);
            this.button10.TabIndex = 53;
            this.button10.Text = "Billing";
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.Navy;
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(579, 625);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(85, 23);
            this.button6.TabIndex = 146;
            this.button6.Text = "Print Rslip";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // btnCodeSafe
            // 
            this.btnCodeSafe.BackColor = System.Drawing.Color.Navy;
            this.btnCodeSafe.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCodeSafe.ForeColor = System.Drawing.Color.White;
            this.btnCodeSafe.Location = new System.Drawing.Point(6, 212);
            this.btnCodeSafe.Name = "btnCodeSafe";
            this.btnCodeSafe.Size = new System.Drawing.Size(75, 24);
            this.btnCodeSafe.TabIndex = 477;
            this.btnCodeSafe.Text = "CodeSAFE";
            this.btnCodeSafe.UseVisualStyleBackColor = false;
            this.btnCodeSafe.Visible = false;
            this.btnCodeSafe.Click += new System.EventHandler(this.btnCodeSafe_Click);
            // 
            // routing_slip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(944, 686);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.linkNotesHelp);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnImportDiag);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnCloseSched);
            this.Controls.Add(this.btnImportBill);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.comboOpts);
            this.Controls.Add(this.comboDocs);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.button1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "routing_slip";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Routing Slip";
            this.Load += new System.EventHandler(this.routing_slip_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabSummary.ResumeLayout(false);
            this.tabSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiags)).EndInit();
            this.tabDiag.ResumeLayout(false);
            this.tabDiag.PerformLayout();
            this.tabBilling.ResumeLayout(false);
            this.tabBilling.PerformLayout();
            this.tabRecall.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Orders billing entries by procedure id with string.Compare, so null ids sort first.
		/// </summary>
		public class billingCodeComparerProc: System.Collections.IComparer
		{
			int System.Collections.IComparer.Compare(object x, object y)
			{
				return (string.Compare(((Billing)x).procid, ((Billing)y).procid));
			}
		}

		/// <summary>
		/// Orders billing entries by billing id.
		/// </summary>
		public class billingCodeComparerBill: System.Collections.IComparer
		{
			int System.Collections.IComparer.Compare(object x, object y)
			{
				return (string.Compare(((Billing)x).billid, ((Billing)y).billid));
			}
		}

		/// <summary>
		/// Orders diagnoses by code.
		/// </summary>
		public class diagCodeComparerCode: System.Collections.IComparer
		{
			int System.Collections.IComparer.Compare(object x, object y)
			{
				return (string.Compare(((DiagCode)x).code, ((DiagCode)y).code));
			}
		}

		/// <summary>
		/// Orders diagnoses by description text.
		/// </summary>
		public class diagCodeComparerDiag: System.Collections.IComparer
		{
			int System.Collections.IComparer.Compare(object x, object y)
			{
				return (string.Compare(((DiagCode)x).diag, ((DiagCode)y).diag));
			}
		}
	}
}
