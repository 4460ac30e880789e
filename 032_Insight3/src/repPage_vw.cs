/*
 * Loads frame page records for a date range into a list, then checks each record's order status
 * against VisionWeb on a background worker. `run` fills the list and writes an audit entry.
 * `doWork` then logs in, fetches each order's details, and saves any status that has changed. The
 * worker reports progress with codes 10, 20, 25 and 30, and `progChanged` turns them into label
 * text and row colours. Row positions match `fpds` indexes because `run` adds the rows in array
 * order. `workCompleted` sorts the list and enables printing and column sorting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
	public class repPage_vw : Form
	{
		private Button button1;
		private Button button2;
		/// <summary>
		/// Filled on first use by `getOptician` and kept for the life of the form.
		/// </summary>
		public Employee[] emps = null;
		public FramePageData[] fpds = null;
		private AuditLog_RecordAction.AddWrapper alAddWrapFpds;
		private Label label1;
		private Label label2;
		private NORMETOListView listView1;
		private AuditLog_RecordAction.AddWrapper alAddWrapListView1 = null;
		/// <summary>
		/// Row last named by a progress-20 report; the 25 and 30 reports change this row, so they
		/// must follow their 20 report.
		/// </summary>
		public ListViewItem lvi;
		private NORMETOAdmin admin;
		private DateTime? sday, eday;
		private Button btnRefresh;
		public bool ascend = true;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Index of the column last sorted; clicking it again reverses `ascend`.
		/// </summary>
		public int pop_up = 0;

		public repPage_vw(NORMETOAdmin _admin, DateTime? _sday, DateTime? _eday)
		{
			admin = _admin;
			sday = _sday;
			eday = _eday;

			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);

			// Only 11 headers are added, but `addItem` writes 13 sub-items; the last two hold the
			// account and record ids that `listView1_DoubleClick` reads.
			addColumnHeader("Patient", 150, true);
			addColumnHeader("Date", 100, false);
			addColumnHeader("Status", 250, true);
			addColumnHeader("VW ID", 75, true);
			addColumnHeader("Order Type", 75, true);
			addColumnHeader("Optician", 150, true);
			addColumnHeader("Frame UPC", 100, true);
			addColumnHeader("F Man.", 150, true);
			addColumnHeader("F Series", 100, false);
			addColumnHeader("F Name", 100, false);
			addColumnHeader("F Color", 100, false);

			// The form shows itself before `run` starts loading, so the label can report progress.
			Show();
			run();
		}

		private void addColumnHeader(string text, int size, bool alignL)
		{
			HorizontalAlignment tmp = HorizontalAlignment.Left;
			if (!alignL)
			{
				tmp = HorizontalAlignment.Right;
			}
			listView1.Columns.Add(text, size, tmp);
		}

		/// <summary>
		/// Sub-item order must match the headers added in the constructor, plus the two id columns
		/// at 11 and 12.
		/// </summary>
		private void addItem(FramePageData fpd)
		{
			string[] strs = new string[13];
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			strs[0] = admin.getPatientName(fpd.acctid, ref alAddWrap);
			strs[1] = NORMETOAdmin.displayDate(fpd.day);
			strs[2] = fpd.VisionWebStatus;
			strs[3] = fpd.VisionWebOrderId;
			strs[4] = fpd.FrameOrder;
			strs[5] = fpd.Optician;
			strs[6] = fpd.UPC;
			strs[7] = fpd.Manufacturer;
			strs[8] = fpd.Collection;
			strs[9] = fpd.Name;
			strs[10] = fpd.Color;
			strs[11] = fpd.acctid.ToString();
			strs[12] = fpd.fpid.ToString();
			listView1.Items.Add(new ListViewItem(strs));
		}

		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				// reset the print out so it starts printing at the top and the 
				// last few lines don't overlap the rest.
				AutoScrollPosition = new Point(0, 0);

				System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
				PrintPreviewDialog ppd = new PrintPreviewDialog();
				Callaren.CNIPrinter pp = new Callaren.CNIPrinter(null, 0.7F);
				pp.ct.Add(listView1);
				pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(pp.print_PrintPage);
				ppd.Document = pd;
				ppd.FormBorderStyle = FormBorderStyle.Fixed3D;

				// tweak - reset the background of the PrintPreview dialog so it
				// doesn't overlap the main app
				ppd.SetBounds(20, 20, this.Width, this.Height);

				// If no printer settings are found, nothing is printed and no audit entry is
				// written.
				System.Drawing.Printing.PrinterSettings printerSettings =
					admin.getPrinterSettings(admin.getSelectPrint());
				if (printerSettings != null)
				{
					AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.PrintOut, "Printing", "to page");
					pd.PrinterSettings = printerSettings;
					pd.DefaultPageSettings = printerSettings.DefaultPageSettings;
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

		/// <summary>
		/// Copies Print's enabled state to Print to File, so `workCompleted` enables both with one
		/// assignment.
		/// </summary>
		private void button1_EnabledChanged(object sender, EventArgs e)
		{
			button2.Enabled = button1.Enabled;
		}

		private void button2_Click(object sender, EventArgs e)
		{
			Utilities2.printToFile(listView1, "visionweb", null, alAddWrapListView1);
		}

		private void clear()
		{
			alAddWrapListView1 = null;
			listView1.Items.Clear();
			listView1.ListViewItemSorter = null;
		}

		/// <summary>
		/// Example: `pop_up` starts at 0, so `workCompleted` sets `ascend` to false and then clicks
		/// column 0, which flips it back to true and sorts patients ascending.
		/// </summary>
		private void columnClick(object sender, ColumnClickEventArgs e)
		{
			if (pop_up == e.Column)
			{
				ascend = !ascend;
			}
			pop_up = e.Column;
			listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			clear();
			ascend = false;
			columnClick(null, new ColumnClickEventArgs(0));
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void doWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			// Percent values are message codes, not progress: 10 is label text, 20 is a row index,
			// 25 is a new status, 30 is done.
			worker.ReportProgress(10, "Connecting to www.VisionWeb.com (this make take several minutes)");
			string login_xml = admin.getVWUserXML();
			bool isMultiUser = VisionWeb.getMultiUserFromXML(login_xml);
			string url_xml = admin.getVWURL();
			VisionWeb vw = new VisionWeb();

			string VWUser, VWPass;
			// The order-details URL comes from element "e" and the login URL from element "d" of
			// the same XML.
			string VWURL = CNIcomponent.getStrFromXML(url_xml, "e");
			// With multiple users, each record logs in with the credentials of its patient's
			// primary doctor at this location. Otherwise, one login with empid -1 serves every
			// record.
			if (isMultiUser)
			{
				for (int i = 0; i < fpds.Length; i++)
				{
					try
					{
						AuditLog_RecordAction.AddWrapper alAddWrap = null;
						Patient pat = admin.getPatient(fpds[i].acctid, out alAddWrap);
						VWUser = VisionWeb.getMultiUserNameFromXML(login_xml, pat.getPrimaryDrEmpid(), admin.locid);
						VWPass = VisionWeb.getMultiUserPasswordFromXML(login_xml, pat.getPrimaryDrEmpid(), admin.locid);

						string session = VisionWeb.login(CNIcomponent.getStrFromXML(url_xml, "d"), VWUser, VWPass);
						worker.ReportProgress(20, i.ToString());
						if (session == null)
						{
							worker.ReportProgress(10, "Invalid VW Login: Unknown Error");
							// A null session skips only this record, but an ERROR in the session
							// text ends the whole run without the "Finished" message.
							continue;
						}

						string errResp = CNIcomponent.getStrFromXML(session, "ERROR");
						if (errResp != null)
						{
							worker.ReportProgress(10, "Error with VisionWeb: " + errResp);
							return;
						}

						string VW_ID = fpds[i].getValue("H");
						string status = fpds[i].getValue("G");
						// Row 0 holds the parameter names and row 1 the matching values, pairing
						// the order id from element "H" with the session.
						string[][] strs = new string[2][];
						strs[0] = new string[] { "ORDER", "do", "xml", "GUID" };
						strs[1] = new string[] { VW_ID, "details", "1", session };
						string vwResult = vw.getXML(VWURL, strs);
						string newStatus = vw.getFrameStatus(vwResult);
						// Records with no stored status are always rewritten; others only when
						// VisionWeb returns a different status, which is written to element "G"
						// and saved.
						if (status == null || !string.Equals(status, newStatus))
						{
							FramePageData tmp = fpds[i];
							fpds[i].xml = CNIcomponent.updateXML(fpds[i].xml, "G", newStatus);
							worker.ReportProgress(25, newStatus);
							admin.createFPD(fpds[i]);
						}
						worker.ReportProgress(30, "");
					}
					catch (Exception exp)
					{
						MessageBox.Show("Error:" + exp);
					}
				}
			}
			else
			{
				VWUser = VisionWeb.getMultiUserNameFromXML(login_xml, -1, admin.locid);
				VWPass = VisionWeb.getMultiUserPasswordFromXML(login_xml, -1, admin.locid);
				try
				{
					string session = VisionWeb.login(CNIcomponent.getStrFromXML(url_xml, "d"), VWUser, VWPass);
					if (session == null)
					{
						worker.ReportProgress(10, "Invalid VW Login: Unknown Error");
						return;
					}
					string errResp = CNIcomponent.getStrFromXML(session, "ERROR");
					if (errResp != null)
					{
						worker.ReportProgress(10, "Error with VisionWeb: " + errResp);
						return;
					}

					for (int i = 0; i < fpds.Length; i++)
					{
						try {
						worker.ReportProgress(20, i.ToString());
						string VW_ID = fpds[i].getValue("H");
						string status = fpds[i].getValue("G");
						string[][] strs = new string[2][];
						strs[0] = new string[] { "ORDER", "do", "xml", "GUID" };
						strs[1] = new string[] { VW_ID, "details", "1", session };
						string vwResult = vw.getXML(VWURL, strs);
						string newStatus = vw.getFrameStatus(vwResult);
						if (status == null || !string.Equals(status, newStatus))
						{
							FramePageData tmp = fpds[i];
							fpds[i].xml = CNIcomponent.updateXML(fpds[i].xml, "G", newStatus);
							worker.ReportProgress(25, newStatus);
							admin.createFPD(fpds[i]);
						}
						worker.ReportProgress(30, "");
						}
						catch (Exception exp)
						{
							MessageBox.Show("Error:" + exp);
						}
					}
				}
				catch (Exception exp)
				{
					MessageBox.Show("Error:" + exp);
				}
			}
			worker.ReportProgress(10, "Finished");
		}

		/// <summary>
		/// Returns "" for ids below 1, the employee's text when found, or "Not Found " plus the id.
		/// </summary>
		private string getOptician(int empid)
		{
			if(empid < 1)
			{
				return "";
			}

			if(emps == null)
				emps = admin.getAllEmps();
			for(int i = 0; i < emps.Length; i++)
			{
				if (emps[i].empid == empid)
				{
					return emps[i].ToString();
				}
			}
			return "Not Found " + empid;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_vw));
			this.button1 = new System.Windows.Forms.Button();
			this.listView1 = new normeto.libs.NORMETOListView();
			this.button2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Navy;
			this.button1.Enabled = false;
			this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(608, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 24);
			this.button1.TabIndex = 57;
			this.button1.Text = "Print";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(8, 56);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(960, 472);
			this.listView1.TabIndex = 64;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.Navy;
			this.button2.Enabled = false;
			this.button2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(720, 8);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(104, 24);
			this.button2.TabIndex = 73;
			this.button2.Text = "Print to File";
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 24);
			this.label1.TabIndex = 74;
			this.label1.Text = "VisionWeb Frame Report";
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.Blue;
			this.label2.Location = new System.Drawing.Point(56, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(784, 23);
			this.label2.TabIndex = 75;
			this.label2.Text = "Gathering Information From Database...";
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.BackColor = System.Drawing.Color.Navy;
			this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRefresh.ForeColor = System.Drawing.Color.White;
			this.btnRefresh.Location = new System.Drawing.Point(898, 29);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(70, 24);
			this.btnRefresh.TabIndex = 516;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = false;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// repPage_vw
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(992, 534);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listView1);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "repPage_vw";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Vision Web Report";
			this.ResumeLayout(false);
		}

		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			// Sub-items 11 and 12 are the hidden account id and record id written by `addItem`;
			// they open that record's frames page.
			int tmp = int.Parse(listView1.SelectedItems[0].SubItems[11].Text);
			int tmp2 = int.Parse(listView1.SelectedItems[0].SubItems[12].Text);
			framesPage fp = new framesPage(admin, tmp, null, 0, tmp2, 0, null);
		}

		private void progChanged(object sender, ProgressChangedEventArgs e)
		{
			string userState = string.Empty;
			if (e.UserState != null)
				userState = e.UserState.ToString();
			switch (e.ProgressPercentage)
			{
				case 10:
					label2.Text = userState;
					break;
				case 20:
					int index;
					// The row-count check skips indexes with no row, which can happen if `run`
					// stopped adding items after an exception.
					if (int.TryParse(userState, out index) && index < listView1.Items.Count)
					{
						lvi = listView1.Items[index];
						lvi.ForeColor = Color.Blue;
						label2.Text = "Checking Status... " + lvi.SubItems[0].Text;
					}
					break;
				case 25:
					if (lvi != null)
						lvi.SubItems[2].Text = userState;
					break;
				case 30:
					if (lvi != null)
						lvi.ForeColor = Color.Green;
					break;
			}
		}

		private void run()
		{
			button1.Enabled = false;
			// `fpds` is shared with `doWork`, which reads and updates it on the worker thread.
			fpds = admin.getFramePageDataVW(sday, eday, ref alAddWrapFpds);

			List<int> pats = null;
			try
			{
				for (int i = 0; i < fpds.Length; i++)
				{
					addItem(fpds[i]);

					// Only positive account ids are collected, for the audit entry that records
					// which patients were displayed.
					if (fpds[i].acctid > 0)
						ValneVo.Add<int>(ref pats, fpds[i].acctid);
				}
			}
			catch (Exception)
			{ }
			if (ValneVo.NotNullOrEmpty<int>(pats))
			{
				AuditLog_RecordAction alra = new AuditLog_RecordAction(0, pats, false, NORMETOAdmin.DataType.AdmDePa, NORMETOAdmin.DataActionType.View);
				alra.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.AdmDePa, NORMETOAdmin.DataType.FramePageData });
				alra.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.First });
				alra.description = "Patient name and Frame Page Data details";
				// Kept so that printing and print-to-file log against the same audit record; it
				// stays null when no patient was listed.
				alAddWrapListView1 = new AuditLog_RecordAction.AddWrapper(alra);
				AuditLog_RecordAction.convertAndAdd2(alAddWrapListView1, NORMETOAdmin.DataActionType.Find, "Displaying", "in list");
			}

			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += new DoWorkEventHandler(doWork);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
			bw.WorkerReportsProgress = true;
			bw.ProgressChanged += new ProgressChangedEventHandler(progChanged);
			bw.RunWorkerAsync();
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			// Builds a fresh form, which shows itself and reloads through its constructor, then
			// closes this one.
			repPage_vw newFormsCount = new repPage_vw(admin, sday, eday);
			this.Close();
		}

		private void workCompleted(Object sender, RunWorkerCompletedEventArgs e)
		{
			// Sorting is attached only after the worker finishes, so rows do not move while the
			// worker is still reporting row indexes.
			ascend = false;
			columnClick(null, new ColumnClickEventArgs(0));
			button1.Enabled = true;
			listView1.ColumnClick += new ColumnClickEventHandler(columnClick);
		}
	}
}
