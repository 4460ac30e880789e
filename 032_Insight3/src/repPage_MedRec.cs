/*
 * Shows a Windows Forms report of medical records (MedComp) and their prescription records, listed
 * by date, patient, doctor and completion. The constructor loads the arrays `mc` and `mcrx` once
 * from `admin`, either for a date range or as the incomplete-only set. `run()` rebuilds the list
 * view from those arrays each time the doctor combo, the location combo or either check box
 * changes, and then rebuilds the audit wrapper that the print and print-to-file buttons pass on.
 * Each row's Tag holds its record, so the close-all and upload buttons work only on the rows still
 * listed, after the Delete key has removed any. The `loading` flag keeps control events from
 * running `run()` until construction has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using normeto.opti.utilities;
using normeto.libs;

using Callaren;

namespace Insight3
{
	public class repPage_MedRec : System.Windows.Forms.Form
	{


		System.Windows.Forms.Button button1;
		System.Windows.Forms.Button button3;
		System.Windows.Forms.ColumnHeader columnHeader1;
		System.Windows.Forms.ColumnHeader columnHeader2;
		System.Windows.Forms.ColumnHeader columnHeader3;
		System.Windows.Forms.ColumnHeader columnHeader4;
		System.Windows.Forms.ComboBox comboBox1;
		System.Windows.Forms.ColumnHeader Doctor;
		/// <summary>
		/// Nullable bounds of the loaded date range. They are null in incomplete-only mode and are
		/// passed unchanged to a new form on refresh.
		/// </summary>
		DateTime? edate;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.Label label39;
		NORMETOListView listView2;
		/// <summary>
		/// Audit record for what the list currently shows. `setAlAddWrapListView2` rebuilds it, and
		/// it is null whenever the list is empty.
		/// </summary>
		AuditLog_RecordAction.AddWrapper alAddWrapListView2;
		NORMETOAdmin admin;
		/// <summary>
		/// Loaded medical records, or null when the chosen RecordDisplayType does not include them.
		/// `run()` skips a null array.
		/// </summary>
		public MedComp[] mc;
		public AuditLog_RecordAction.AddWrapper alAddWrapMc;
		public MedComp[] mcrx;
		public AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
		DateTime? sdate;
		System.Windows.Forms.ColumnHeader columnHeader5;
		System.Windows.Forms.CheckBox checkBox1;
		System.Windows.Forms.TextBox textBox1;
		RecordDisplayType recDispType;
		private Button btnCloseAllMedRecs;
		private Button uploadMedRecsBtn;
		private Label label2;
		private CheckBox checkBox2;
		private Button uploadMedRecAndClinSumryBtn;
		bool displayIncomplete;
		private ComboBox cmbLocation;
		private Label label3;
		private Button btnRefresh;
		List<EmployeeGroup> empGroups;
		/// <summary>
		/// Company setting. When true, the Complete column is collapsed to width 0 and no row is
		/// colored red. The upload handlers read that width to decide whether incomplete records
		/// are dropped.
		/// </summary>
		bool hideInComplete;
		/// <summary>
		/// Records queued by an upload click and read by `bw_DoWork` on the worker thread.
		/// </summary>
		List<MedComp> list;
		public repPage_MedRec(NORMETOAdmin _admin, RecordDisplayType recDispType, bool displayIncomplete)
			: this(_admin, null, null, recDispType, displayIncomplete)
		{
		}
		public repPage_MedRec(NORMETOAdmin _admin, DateTime? sday, DateTime? eday)
			: this(_admin, sday, eday, RecordDisplayType.All, false)
		{
		}
		/// <summary>
		/// `loading` stays true until the setup below is done, so change events raised by setting
		/// `checkBox1` or filling `cmbLocation` return early from `run()`.
		/// </summary>
		public repPage_MedRec(NORMETOAdmin _admin, DateTime? sday, DateTime? eday, RecordDisplayType recDispType, bool displayIncomplete)
		{
			ascend = true;
			components = null;
			pop_up = 0;
			loading = true;

			admin = _admin;
			sdate = sday;
			edate = eday;

			this.recDispType = recDispType;
			this.displayIncomplete = displayIncomplete;
			empGroups = EmployeeGroup.getAllGroupsButOnlyDoctors();

			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);

			// Incomplete-only mode loads only MedComp records; `mcrx` stays null. The filter box
			// is forced on and hidden, and the close-all button is shown.
			if (displayIncomplete)
			{
				label39.Text = "Incomplete Med Recs";
				checkBox1.Checked = true;
				checkBox1.Visible = false;
				mc = admin.getMedComp(false, ref alAddWrapMc);
				hideInComplete = false;
				btnCloseAllMedRecs.Visible = true;
			}
			else
			{
				label39.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);
				// RecordDisplayType decides which arrays are fetched. All fetches both, MCS
				// fetches only `mc` and MCRX fetches only `mcrx`.
				if (recDispType.Equals(RecordDisplayType.All) || recDispType.Equals(RecordDisplayType.MCS))
					mc = admin.getMedComp(sdate, edate, ref alAddWrapMc);
				if (recDispType.Equals(RecordDisplayType.All) || recDispType.Equals(RecordDisplayType.MCRX))
					mcrx = admin.getMedCompRX(sdate, edate, ref alAddWrapMcrx);

				Company this_comp = admin.getComp();
				hideInComplete = this_comp.hideMedRecComplete;
				if (hideInComplete == false)
				{
					checkBox1.Checked = this.displayIncomplete;
				}
				else
				{
					checkBox1.Visible = false;
					// Column 5 is "Complete". A width of 0 hides it and also marks this mode for
					// the upload handlers.
					this.listView2.Columns[5].Width = 0;
				}
			}



			if (admin.multiLocation)
			{
				label3.Visible = true;
				cmbLocation.Visible = true;
				admin.setLocs(cmbLocation, true, false);
			}

			loading = false;
			Show();

			// The combo starts with no selection, so choosing "All Doctors" at index 0 raises
			// SelectedIndexChanged and performs the first `run()`.
			if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;

		}


		public bool ascend;
		private System.ComponentModel.Container components;
		public int pop_up;
		bool loading;




		/// <summary>
		/// Returns 1 when there is a single location or nothing is selected, otherwise the id of
		/// the selected location. `run()` treats a result of 0 as no location filter.
		/// </summary>
		int getLocationID()
		{
			if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
			{
				return 1;
			}
			else
				return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
		}




		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Scrolls to the origin before the listed controls are handed to CNIPrinter, which
				// draws them at 0.7 scale.
				AutoScrollPosition = new Point(0, 0);
				System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
				PrintPreviewDialog ppd = new PrintPreviewDialog();

				CNIPrinter cp = new CNIPrinter(null, .7f);
				cp.ct.Add(listView2);
				cp.ct.Add(label1);
				cp.ct.Add(label39);
				cp.ct.Add(comboBox1);

				if (cmbLocation.Visible)
				{
					cp.ct.Add(cmbLocation);
				}

				pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(cp.print_PrintPage);
				ppd.Document = pd;
				ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
				ppd.SetBounds(20, 20, this.Width, this.Height);

				System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings();
				// Nothing prints without printer settings from `admin`. When they exist, the print
				// is logged first, then previewed or sent straight to the printer depending on the
				// admin preference.
				if (ps != null)
				{
					AuditLog_RecordAction.convertAndAdd2
						(alAddWrapListView2, NORMETOAdmin.DataActionType.PrintedToPage, "Printing", "to page");

					pd.PrinterSettings = ps;
					pd.DefaultPageSettings = ps.DefaultPageSettings;
					CNIPrinter.FixFPU();

					if (admin.getPrintPreview())
					{
						ppd.ShowDialog();
					}
					else
					{
						pd.Print();
					}
				}

			}
			catch (System.Drawing.Printing.InvalidPrinterException)
			{
				Utilities.showInvalidPrinterMessageBox();
			}
			catch (Exception)
			{
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			normeto.libs.Utilities2.printToFile(listView2, "medrec", null, this.alAddWrapListView2);
		}

		/// <summary>
		/// `pop_up` holds the last sorted column. Clicking the same column again flips the
		/// direction, while a new column keeps the current one. Because `pop_up` starts at 0 with
		/// `ascend` true, the first click on the Date column sorts it descending.
		/// </summary>
		private void columnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if (pop_up == e.Column)
			{
				ascend = !ascend;
			}
			pop_up = e.Column;

			listView2.ListViewItemSorter =
				new ListViewItemComparer(e.Column, ascend);
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			run();
		}











		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Searches from index 1 to skip the "All Doctors" entry, and the type check skips group
		/// entries. An unknown id is fetched from `admin`, or stands as a bare Employee with only
		/// `empid` set when `admin` returns null. It is then appended to the combo, so the doctor
		/// list grows with the records shown.
		/// </summary>
		public virtual string getDoctor(int empid)
		{
			for (int i = 1; i < comboBox1.Items.Count; i++)
			{
				if (comboBox1.Items[i] is Employee)
				{
					if (((Employee)comboBox1.Items[i]).empid == empid)
					{
						return ((Employee)comboBox1.Items[i]).ToString();
					}
				}
			}

			Employee emp = admin.getEmployee(empid);
			if (emp == null)
			{
				emp = new Employee();
				emp.empid = empid;
			}

			comboBox1.Items.Add(emp);
			return emp.ToString();
		}
		/// <summary>
		/// Same lookup as `getDoctor`, but an employee not already in the combo is returned without
		/// being added.
		/// </summary>
		public virtual Employee getEmployee(int empid)
		{
			for (int i = 1; i < comboBox1.Items.Count; i++)
			{
				if (comboBox1.Items[i] is Employee && ((Employee)comboBox1.Items[i]).empid == empid)
				{
					return (Employee)comboBox1.Items[i];
				}
			}

			Employee emp = admin.getEmployee(empid);
			if (emp == null)
			{
				emp = new Employee();
				emp.empid = empid;
			}

			return emp;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_MedRec));
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label39 = new System.Windows.Forms.Label();
			this.button3 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.btnCloseAllMedRecs = new System.Windows.Forms.Button();
			this.uploadMedRecsBtn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.uploadMedRecAndClinSumryBtn = new System.Windows.Forms.Button();
			this.listView2 = new normeto.libs.NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.Doctor = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.cmbLocation = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(328, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(54, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Doctor: ";
			//
			// comboBox1
			//
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBox1.Items.AddRange(new object[] {
            "All Doctors"});
			this.comboBox1.Location = new System.Drawing.Point(376, 8);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(248, 27);
			this.comboBox1.TabIndex = 56;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			//
			// button1
			//
			this.button1.BackColor = System.Drawing.Color.Navy;
			this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(744, 16);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 24);
			this.button1.TabIndex = 57;
			this.button1.Text = "Print";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// label39
			//
			this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label39.Location = new System.Drawing.Point(24, 16);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(296, 48);
			this.label39.TabIndex = 58;
			this.label39.Text = "Date:";
			//
			// button3
			//
			this.button3.BackColor = System.Drawing.Color.Navy;
			this.button3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button3.ForeColor = System.Drawing.Color.White;
			this.button3.Location = new System.Drawing.Point(744, 40);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(104, 24);
			this.button3.TabIndex = 75;
			this.button3.Text = "Print to File";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			//
			// textBox1
			//
			this.textBox1.Location = new System.Drawing.Point(876, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(100, 22);
			this.textBox1.TabIndex = 77;
			//
			// checkBox1
			//
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(171, 70);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(266, 20);
			this.checkBox1.TabIndex = 78;
			this.checkBox1.Text = "only Display Incomplete Medical Records";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			//
			// btnCloseAllMedRecs
			//
			this.btnCloseAllMedRecs.BackColor = System.Drawing.Color.Navy;
			this.btnCloseAllMedRecs.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCloseAllMedRecs.ForeColor = System.Drawing.Color.White;
			this.btnCloseAllMedRecs.Location = new System.Drawing.Point(16, 46);
			this.btnCloseAllMedRecs.Name = "btnCloseAllMedRecs";
			this.btnCloseAllMedRecs.Size = new System.Drawing.Size(285, 24);
			this.btnCloseAllMedRecs.TabIndex = 79;
			this.btnCloseAllMedRecs.Text = "Close All Medical Records In List";
			this.btnCloseAllMedRecs.UseVisualStyleBackColor = false;
			this.btnCloseAllMedRecs.Visible = false;
			this.btnCloseAllMedRecs.VisibleChanged += new System.EventHandler(this.btnCloseAllMedRecs_VisibleChanged);
			this.btnCloseAllMedRecs.Click += new System.EventHandler(this.btnCloseAllMedRecs_Click);
			//
			// uploadMedRecsBtn
			//
			this.uploadMedRecsBtn.BackColor = System.Drawing.Color.Navy;
			this.uploadMedRecsBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uploadMedRecsBtn.ForeColor = System.Drawing.Color.White;
			this.uploadMedRecsBtn.Location = new System.Drawing.Point(506, 64);
			this.uploadMedRecsBtn.Name = "uploadMedRecsBtn";
			this.uploadMedRecsBtn.Size = new System.Drawing.Size(156, 26);
			this.uploadMedRecsBtn.TabIndex = 80;
			this.uploadMedRecsBtn.Text = "Upload Med Recs";
			this.uploadMedRecsBtn.UseVisualStyleBackColor = false;
			this.uploadMedRecsBtn.Click += new System.EventHandler(this.uploadMedRecsBtn_Click);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(803, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(0, 16);
			this.label2.TabIndex = 81;
			//
			// checkBox2
			//
			this.checkBox2.AutoSize = true;
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Location = new System.Drawing.Point(16, 73);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(149, 20);
			this.checkBox2.TabIndex = 82;
			this.checkBox2.Text = "Hide All Future Appts";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.Visible = false;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			//
			// uploadMedRecAndClinSumryBtn
			//
			this.uploadMedRecAndClinSumryBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.uploadMedRecAndClinSumryBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uploadMedRecAndClinSumryBtn.ForeColor = System.Drawing.Color.White;
			this.uploadMedRecAndClinSumryBtn.Location = new System.Drawing.Point(668, 64);
			this.uploadMedRecAndClinSumryBtn.Name = "uploadMedRecAndClinSumryBtn";
			this.uploadMedRecAndClinSumryBtn.Size = new System.Drawing.Size(310, 26);
			this.uploadMedRecAndClinSumryBtn.TabIndex = 83;
			this.uploadMedRecAndClinSumryBtn.Text = "Upload Med Rec and Clinical Summary";
			this.uploadMedRecAndClinSumryBtn.UseVisualStyleBackColor = false;
			this.uploadMedRecAndClinSumryBtn.Visible = false;
			this.uploadMedRecAndClinSumryBtn.Click += new System.EventHandler(this.uploadMedRecAndClinSumryBtn_Click);
			//
			// listView2
			//
			this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.Doctor,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
			this.listView2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView2.FullRowSelect = true;
			this.listView2.GridLines = true;
			this.listView2.Location = new System.Drawing.Point(16, 94);
			this.listView2.MultiSelect = false;
			this.listView2.Name = "listView2";
			this.listView2.Size = new System.Drawing.Size(960, 434);
			this.listView2.TabIndex = 76;
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.View = System.Windows.Forms.View.Details;
			this.listView2.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
			this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
			this.listView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView2_KeyDown);
			//
			// columnHeader1
			//
			this.columnHeader1.Text = "Date";
			this.columnHeader1.Width = 118;
			//
			// columnHeader2
			//
			this.columnHeader2.Text = "Patient";
			this.columnHeader2.Width = 148;
			//
			// Doctor
			//
			this.Doctor.Text = "Doctor";

			//
			// columnHeader3
			//
			this.columnHeader3.Text = "Prescription";
			this.columnHeader3.Width = 241;
			//
			// columnHeader4
			//
			this.columnHeader4.Text = "Exams";
			this.columnHeader4.Width = 254;
			//
			// columnHeader5
			//
			this.columnHeader5.Text = "Complete";
			this.columnHeader5.Width = 102;
			//
			// cmbLocation
			//
			this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLocation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmbLocation.Items.AddRange(new object[] {
            "All Doctors"});
			this.cmbLocation.Location = new System.Drawing.Point(376, 37);
			this.cmbLocation.Name = "cmbLocation";
			this.cmbLocation.Size = new System.Drawing.Size(248, 27);
			this.cmbLocation.TabIndex = 85;
			this.cmbLocation.Visible = false;
			this.cmbLocation.SelectedIndexChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(317, 42);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 16);
			this.label3.TabIndex = 84;
			this.label3.Text = "Location: ";
			this.label3.Visible = false;
			//
			// btnRefresh
			//
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.BackColor = System.Drawing.Color.Navy;
			this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRefresh.ForeColor = System.Drawing.Color.White;
			this.btnRefresh.Location = new System.Drawing.Point(906, 38);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(70, 24);
			this.btnRefresh.TabIndex = 168;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = false;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			//
			// repPage_MedRec
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(992, 534);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.cmbLocation);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.uploadMedRecAndClinSumryBtn);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.uploadMedRecsBtn);
			this.Controls.Add(this.btnCloseAllMedRecs);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.label39);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listView2);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Navy;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "repPage_MedRec";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Medical Records Report";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void listView2_DoubleClick(object sender, System.EventArgs e)
		{
			if (listView2.SelectedItems.Count > 0)
			{
				try
				{
					// Sub-item 6 holds the account id. It has no column header, so it is not
					// displayed. An unparseable date in column 0 opens the doctor screen with no
					// day.
					int acctid = int.Parse(listView2.SelectedItems[0].SubItems[6].Text);
					DateTime acctday;
					DateTime? mc_day = null;
					bool parseOutcome = DateTime.TryParse(listView2.SelectedItems[0].SubItems[0].Text, out acctday);
					if (parseOutcome)
						mc_day = acctday;
					admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.DrScreen, acctid, mc_day));
				}
				catch (NORMETOException) { }
			}
		}

		public virtual void run()
		{
			if (loading) return;

			// Cleared here and rebuilt from the new rows at the end of this method.
			alAddWrapListView2 = null;
			listView2.Items.Clear();
			// Both combos stay disabled while the rows are rebuilt and are re-enabled at the end.
			comboBox1.Enabled = false;
			cmbLocation.Enabled = false;
			textBox1.Text = "";

			List<int> empids = new List<int>();

			bool no_completions = checkBox1.Checked;
			bool hide_future_appts = checkBox2.Checked;

			//If admin and check View Other Doctor's Reports checked...or not admin
			if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() || !admin.currentEmp.doctor)
			{
				// The selection sets the doctor filter. An Employee gives one id, an EmployeeGroup
				// gives all its ids, and the "All Doctors" string leaves the list empty, which
				// means no filter. The else branch limits a user with security access 1 who is a
				// doctor without view-any permission to their own id.
				if (comboBox1.SelectedItem is Employee)
					empids.Add(((Employee)comboBox1.SelectedItem).empid);
				else if (comboBox1.SelectedItem is EmployeeGroup)
					empids.AddRange(((EmployeeGroup)comboBox1.SelectedItem).ids.ToArray());
			}
			else
			{
				empids.Add(admin.getCurrentEmpid());
			}

			int locid = getLocationID();

			if (ValneVo.NotNullOrEmpty(mc))
			{
				for (int i = 0; i < mc.Length; i++)
				{
					if (no_completions == true && mc[i].complete == true)
						continue;
					// Compare returns 1 only when tomorrow's midnight is later than the start, so
					// records starting tomorrow or later are skipped. With today as the 10th, a
					// start at 23:00 on the 10th is kept, and a start at 00:00 on the 11th is
					// skipped.
					if (hide_future_appts && DateTime.Compare(DateTime.Today.AddDays(1), mc[i].startDateTime.Value) != 1)
						continue;
					if (locid != 0 && locid != mc[i].locid)
						continue;

					if (empids.Count == 0 || empids.Contains(mc[i].empid))
					{
						AuditLog_RecordAction.AddWrapper patientNameWrap = null;
						// Row layout: date, patient, doctor, prescription (left blank so a
						// matching Rx record can fill it), exam summary, YES/NO, and then the
						// account id.
						String[] ar = new String[] { NORMETOAdmin.displayDate(mc[i].startDateTime, "MM/dd/yyyy h:mm:ss tt")
                                                    ,admin.getPatientName(mc[i].acctid, ref patientNameWrap)
                                                    ,getDoctor(mc[i].empid).ToString()
                                                    ,""
                                                    ,mc[i].getSummary()
                                                    ,(mc[i].complete?"YES":"NO")
                                                    ,mc[i].acctid.ToString()};

						ListViewItem lvi = new ListViewItem(ar);
						// Only incomplete records are red, and only when the company shows
						// completion. All other rows are blue.
						if (mc[i].complete == false&&hideInComplete==false)
							lvi.ForeColor = System.Drawing.Color.Red;
						else
							lvi.ForeColor = System.Drawing.Color.Blue;

						// The tag is read by `setAlAddWrapListView2` and by both upload handlers.
						lvi.Tag = new LviTagWrapper(mc[i].acctid, NORMETOAdmin.DataType.MedComp, mc[i]);
						
						listView2.Items.Add(lvi);


					}
				}


			}

			if (CNIArray.NotNullOrEmpty<MedComp>(mcrx))
			{
				for (int i = 0; i < mcrx.Length; i++)
				{
					if (no_completions == true && mcrx[i].complete == true)
						continue;
					if (hide_future_appts && DateTime.Compare(DateTime.Today.AddDays(1), mcrx[i].startDateTime.Value) != 1)
						continue;
					if (locid != 0 && locid != mcrx[i].locid)
						continue;
					// An empty id list means no doctor filter, as in the MedComp loop above.
					if (empids.Count > 0 && empids.Contains(mcrx[i].empid) == false)
					{
						continue;
					}



					bool combined_mc_found = false;
					// An Rx record whose account id matches a listed row writes its summary into
					// that row's prescription column instead of adding a row. Only the first match
					// is changed, and the date is not compared.
					for (int j = 0; j < listView2.Items.Count; j++)
					{
						if (int.Parse(listView2.Items[j].SubItems[6].Text) == mcrx[i].acctid)
						{
							combined_mc_found = true;
							listView2.Items[j].SubItems[3] = new ListViewItem.ListViewSubItem(listView2.Items[j], mcrx[i].getSummary());
							break;
						}
					}

					if (combined_mc_found == false)
					{
						// Unmatched Rx rows are always written as complete, so they are left out
						// when only incomplete records are requested.
						if (no_completions == true)
							continue;

						AuditLog_RecordAction.AddWrapper patientNameWrap = null;
						String[] ar = new String[] { NORMETOAdmin.displayDate(mcrx[i].startDateTime, "MM/dd/yyyy h:mm tt")
                                                    ,admin.getPatientName(mcrx[i].acctid, ref patientNameWrap)
                                                    ,getDoctor(mcrx[i].empid)
                                                    ,mcrx[i].getSummary()
                                                    ,""
                                                    ,"YES"
                                                    ,mcrx[i].acctid.ToString()};

						ListViewItem lvi = new ListViewItem(ar);
						lvi.ForeColor = System.Drawing.Color.Blue;
						lvi.Tag = new LviTagWrapper(mcrx[i].acctid, NORMETOAdmin.DataType.MedCompRx, mcrx[i]);
						listView2.Items.Add(lvi);
					}
				}


			}
			textBox1.Text = listView2.Items.Count.ToString();

			if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() || !admin.currentEmp.doctor)
			{
				// Group entries are added after the doctors that `getDoctor` appended. The loop
				// stops at the first group already present, so later runs add no duplicates.
				for (int i = 0; i < empGroups.Count; i++)
				{
					if (comboBox1.Items.Contains(empGroups[i]))
					{
						break;
					}
					else
						comboBox1.Items.Add(empGroups[i]);
				}
			}
			else
			{
				// The handler is detached so that selecting index 1 does not start `run()` again
				// from inside itself.
				comboBox1.SelectedIndexChanged -= new System.EventHandler(this.comboBox1_SelectedIndexChanged);
				comboBox1.SelectedIndex = 1;
				this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			}
			comboBox1.Enabled = true;
			cmbLocation.Enabled = true;

			setAlAddWrapListView2();
			AuditLog_RecordAction.convertAndAdd2
	(alAddWrapListView2, NORMETOAdmin.DataActionType.Display, "Displaying", "in list");



		}

		/// <summary>
		/// Collects the account ids of tagged rows (ids below 1 are skipped) and notes which record
		/// kinds appear, then describes the shown data for the audit log. With both kinds, the
		/// description reads "Patient name, MedComp date, provider, completion status, and pages
		/// modified, and MedComp RX date, Provider, and Spectacle/Contact Lens RX". With MedComp
		/// only, it reads "Patient name and MedComp date, …".
		/// </summary>
		private void setAlAddWrapListView2()
		{
			alAddWrapListView2 = null;

			if (listView2.Items == null || listView2.Items.Count < 1)
				return;


			List<int> acctids = null;
			bool mc_found = false;
			bool mcrx_found = false;
			foreach (ListViewItem lvi in listView2.Items)
			{
				if (lvi.Tag == null && lvi.Tag is LviTagWrapper == false)
				{
					continue;
				}
				LviTagWrapper tw = (LviTagWrapper)lvi.Tag;
				if (tw.acctid < 1)
				{
					continue;
				}

				ValneVo.Add<int>(ref acctids, tw.acctid);

				if (tw.dataType.Equals(NORMETOAdmin.DataType.MedComp))
					mc_found = true;
				else if (tw.dataType.Equals(NORMETOAdmin.DataType.MedCompRx))
					mcrx_found = true;
			}

			if (ValneVo.NotNullOrEmpty(acctids))
			{
				AuditLog_RecordAction record = new AuditLog_RecordAction(0, acctids, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.Unknown, NORMETOAdmin.DataActionType.Unknown, false, null, null, null);
				record.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Name };
				record.description = "Patient name";

				if (mc_found)
				{
					ValneVo.Add<NORMETOAdmin.DataType>(ref record.dataTypeList, NORMETOAdmin.DataType.MedComp);
					if (mcrx_found)
						record.description += ", ";
					else
						record.description += " and ";

					record.description += "MedComp date, provider, completion status, and pages modified";
				}

				if (mcrx_found)
				{
					ValneVo.Add<NORMETOAdmin.DataType>(ref record.dataTypeList, NORMETOAdmin.DataType.MedCompRx);
					if (mc_found)
						record.description += ",";

					record.description += " and MedComp RX date, Provider, and Spectacle/Contact Lens RX";
				}

				alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(record);
			}



		}



		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			run();
		}

		/// <summary>
		/// Delete removes the selected row from the list only, not the record. It then selects the
		/// row that moved into its place, or the previous row when the last one was removed.
		/// </summary>
		private void listView2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete)
			{
				try
				{
					if (listView2.SelectedItems.Count > 0)
					{
						int index = listView2.SelectedItems[0].Index;
						listView2.Items.RemoveAt(index);

						if (listView2.Items.Count > index)
							listView2.Items[index].Selected = true;
						else if (index > 0)
							listView2.Items[index - 1].Selected = true;
					}
				}
				catch (Exception) { }
			}
		}

		private void btnCloseAllMedRecs_Click(object sender, System.EventArgs e)
		{
			int close_count = 0;
			if (DialogResult.Yes == MessageBox.Show("Are you sure you want to close all med recs?\r\n (You can press the delete key to remove certain med recs from list)", "Close All Listed Med Recs", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Stop))
			{
				try
				{
					// Closes each listed record whose date cell parses, passing the parsed date
					// and time, and counts the calls that return true. An exception ends the loop,
					// and the count reached so far is still reported before the form closes.
					for (var i = 0; i < listView2.Items.Count; i++)
					{
						int acctid = int.Parse(listView2.Items[i].SubItems[6].Text);
						DateTime acctday;
						bool parseOutcome = DateTime.TryParse(listView2.Items[i].SubItems[0].Text, out acctday);
						if (parseOutcome)
						{
							if (admin.closeMedRec(acctid, acctday))
								close_count++;
						}
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("error: "+ex);
				}
				MessageBox.Show("Medical Records Closed : " + close_count.ToString());
				Close();
			}

		}


		private void uploadMedRecsBtn_Click(object sender, System.EventArgs e)
		{
			list = new List<MedComp>();
			// Rows that will not be uploaded are removed from the list, and `i` is stepped back so
			// that the row shifting into the removed slot is still checked. This removal happens
			// before the confirmation, so answering No leaves the list trimmed.
			for (var i = 0; i < listView2.Items.Count; i++)
			{
				if (listView2.Items[i].Tag == null || listView2.Items[i].Tag is LviTagWrapper == false)
				{
					continue;
				}
				LviTagWrapper tw = (LviTagWrapper)listView2.Items[i].Tag;
				if (tw.mc == null)
				{
					continue;
				}
				MedComp mc = tw.mc;
				// With the Complete column visible, incomplete records are dropped. Any other
				// record is queued only when the user-log query for its account, from its start
				// date to today, returns no entries.
				if (listView2.Columns[5].Width != 0 && mc.complete == false)
				{
					listView2.Items.Remove(listView2.Items[i]);
					i--;
				}
				else
				{
					Userlog[] logs = admin.getUserLog(mc.startDateTime, DateTime.Today, null, 0, 0, mc.acctid, new int[][] { new int[] { 33, 6 } }
						);
					if (logs.Length < 1)
					{
						list.Add(mc);
					}
					else
					{
						listView2.Items.Remove(listView2.Items[i]);
						i--;
					}
				}
			}

			setAlAddWrapListView2();
			if (DialogResult.Yes != MessageBox.Show(
"Upload All Medical Records, which\r\n1: Status marked Complete\r\n2: Medical Records have not been previously uploaded", "Confirm Upload?", MessageBoxButtons.YesNoCancel))
			{
				return;
			}


			// The upload runs on a BackgroundWorker. Progress text goes to `label2` through
			// ProgressChanged, and `label2` is cleared when the work completes.
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(bw_DoWork);
			worker.WorkerReportsProgress = true;
			worker.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			worker.RunWorkerAsync();
		}
		void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			label2.Text = "";
		}
		void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			label2.Text = e.UserState.ToString();
		}
		/// <summary>
		/// For each queued record, progress is reported before the upload as the integer value
		/// i*100/count. With 3 records, this gives 0%, 33% and 66%.
		/// </summary>
		void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			workerText = new StringBuilder();
			for (var i = 0; i < list.Count; i++)
			{
				MedComp mc = list[i];
				BackgroundWorker worker = (BackgroundWorker)sender;
				worker.ReportProgress(0, "Uploading... " + (((i * 100) / (list.Count))).ToString() + "% " + i.ToString() + " out of " + list.Count.ToString());
				recPage.uploadEHR(admin, mc.acctid, true, mc.startDateTime);
				worker.ReportProgress(0, "Uploading... " + (((i * 100) / (list.Count))).ToString() + ".33333% " + i.ToString() + " out of " + list.Count.ToString());
				worker.ReportProgress(0, "Uploading... " + (((i * 100) / (list.Count))).ToString() + ".66666% " + i.ToString() + " out of " + list.Count.ToString());
			}
		}
		StringBuilder workerText;


		private bool isWithinThreeBusinessDays(DateTime? dt)
		{
			int number_of_days = 3;
			if (DateTime.Today.DayOfWeek.Equals(DayOfWeek.Monday) || DateTime.Today.DayOfWeek.Equals(DayOfWeek.Tuesday) || DateTime.Today.DayOfWeek.Equals(DayOfWeek.Wednesday))
			{
				number_of_days += 2;
			}
			return (DateTime.Today.Subtract(dt.Value).Days <= number_of_days);
		}

		/// <summary>
		/// `checkBox2` is visible exactly when the close-all button is, but it starts checked, so
		/// `run()` hides records starting tomorrow or later in every mode.
		/// </summary>
		private void btnCloseAllMedRecs_VisibleChanged(object sender, EventArgs e)
		{
			checkBox2.Visible = btnCloseAllMedRecs.Visible;
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			run();
		}

		/// <summary>
		/// Its filtering, confirmation and upload match `uploadMedRecsBtn_Click` line for line,
		/// including the same `uploadEHR` call, so a change to one must be copied to the other.
		/// </summary>
		private void uploadMedRecAndClinSumryBtn_Click(object sender, EventArgs e)
		{
			list = new List<MedComp>();
			for (var i = 0; i < listView2.Items.Count; i++)
			{
				if (listView2.Items[i].Tag == null || listView2.Items[i].Tag is LviTagWrapper == false)
				{
					continue;
				}
				LviTagWrapper tw = (LviTagWrapper)listView2.Items[i].Tag;
				if (tw.mc == null)
				{
					continue;
				}
				MedComp mc = tw.mc;
				if (listView2.Columns[5].Width != 0 && mc.complete == false)
				{
					listView2.Items.Remove(listView2.Items[i]);
					i--;
				}
				else
				{
					Userlog[] logs = admin.getUserLog(mc.startDateTime, DateTime.Today, null, 0, 0, mc.acctid, new int[][] { new int[] { 33, 6 } }
						);
					if (logs.Length < 1)
					{
						list.Add(mc);
					}
					else
					{
						listView2.Items.Remove(listView2.Items[i]);
						i--;
					}
				}
			}

			setAlAddWrapListView2();
			if (DialogResult.Yes != MessageBox.Show(
				"Upload All Medical Records, which\r\n1: Status marked Complete\r\n2: Medical Records have not been previously uploaded", "Confirm Upload?", MessageBoxButtons.YesNoCancel))
			{
				return;
			}


			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += new DoWorkEventHandler(bw_DoWork);
			worker.WorkerReportsProgress = true;
			worker.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
			worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
			worker.RunWorkerAsync();
		}

		private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			run();
		}

		/// <summary>
		/// The new form reloads the data with the same arguments and shows itself from its
		/// constructor. Only then is this form closed.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			repPage_MedRec f2 = new repPage_MedRec(admin, sdate, edate, recDispType, displayIncomplete);
			Close();
		}








		/// <summary>
		/// Selects which record arrays the date-range constructor loads.
		/// </summary>
		public enum RecordDisplayType
		{
			All, MCS, MCRX
		}


		/// <summary>
		/// Tag attached to each list row. It carries the account id, the record kind and the
		/// record, for auditing and upload.
		/// </summary>
		public class LviTagWrapper
		{
			public int acctid;
			public NORMETOAdmin.DataType dataType;
			public MedComp mc;
			public LviTagWrapper(int acctid, NORMETOAdmin.DataType dataType, MedComp mc)
			{
				this.acctid = acctid;
				this.dataType = dataType;
				this.mc = mc;
			}
		}
	}

}
