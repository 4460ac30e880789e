/*
 * Builds a two-level report form that counts, sums and derives values from invoices in a date
 * range, with one column per report category. The constructor calls run, which resets the controls
 * and starts a background worker; its doWork loads employees and invoices, and workCompleted then
 * fills the filters, builds the category columns and calls reload. reload groups the invoices by
 * employee and by account, filters them by location, insurance and the provider/staff boxes, and
 * fills the summary list with per-employee values, a totals row and equation columns.
 * Double-clicking a summary row fills the detail list with one row per account group and logs that
 * view in the audit log; Back returns to the summary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Callaren;

using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
	/// <summary>
	/// Keeps the loaded data in fields shared by the worker, reload and the detail view. Changing a
	/// filter only re-reads the invoices already in memory, while Refresh loads them again.
	/// </summary>
	public class repPage_capture2 : Form
	{
		#region Private Data Members

		/// <summary>
		/// Report range, shown in lblDate and passed to the invoice query.
		/// </summary>
		private DateTime sdate, edate;
		/// <summary>
		/// Category definitions; each one becomes a column in both lists, with the category stored
		/// in the column Tag.
		/// </summary>
		private repPage.reportCategory[] defaultData;

		/// <summary>
		/// Filled by doWork; used for names, initials and the doctor flag.
		/// </summary>
		private Employee[] emps;

		/// <summary>
		/// All invoices in the range, loaded once per run; every reload filters this array without
		/// querying again.
		/// </summary>
		private normeto.libs.Invoice[] invs;
		/// <summary>
		/// Audit wrappers returned by the invoice query through out parameters.
		/// </summary>
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapInv = null, alAddWrapInvTrans = null,
			alAddWrapInvTransP = null;
		/// <summary>
		/// Cache key for patient_with_insid: the insurance whose account ids are currently held.
		/// </summary>
		private int current_insid;
		private List<int> patient_with_insid;

		/// <summary>
		/// Created on the first equation and reused after that.
		/// </summary>
		private MathParser mp;

		/// <summary>
		/// Half-open range of listView1 rows that the detail view expands. It is kept between
		/// calls, so a refresh from the Hide Zeros box rebuilds the same range.
		/// </summary>
		private int start, end;
		/// <summary>
		/// Audit record for the detail rows on screen; reset on each detail build and used again by
		/// print and print-to-file.
		/// </summary>
		private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView2 = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Stores the range and categories before run, because the worker and workCompleted read
		/// them. Show is called here, so creating the form also displays it while the data is still
		/// loading.
		/// </summary>
		public repPage_capture2
		(
			DateTime _sdate,
			DateTime _edate,
			repPage.reportCategory[] _defaultData
		)
		{
			// Required for Windows Form Designer support
			this.InitializeComponent();

			this.defaultData = _defaultData;
			this.sdate = _sdate;
			this.edate = _edate;

			CrystalGUI.updateGUIcolors(this);
			this.lblDate.Text = "Dates: " + NORMETOAdmin.displayDate(this.sdate) + " - " + NORMETOAdmin.displayDate(this.edate);

			this.listView1.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);
			this.listView2.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);

			run();
			this.Show();
		}
		/// <summary>
		/// Resets the form to its loading state and starts the load on a background worker. The
		/// reload handlers are removed first, so clearing and refilling the combo boxes does not
		/// fire reload against half-built columns; workCompleted adds them back. Clear on a list
		/// view drops its columns as well as its items, so the fixed leading columns are added
		/// again here and the category columns are added in workCompleted.
		/// </summary>
		public virtual void run()
		{
			this.comboBox4.SelectedIndexChanged -= new EventHandler(reload);
			this.comboBox3.SelectedIndexChanged -= new EventHandler(reload);

			this.comboBox4.Items.Clear();
			this.comboBox3.Items.Clear();
			this.comboBox3.Visible = false;
			this.label3.Visible = false;

			this.listView1.Clear();
			this.listView2.Clear();
			this.listView1.Visible = false;
			this.listView2.Visible = false;

			this.progressBar1.Visible = true;

			this.button1.Enabled = false;
			this.button3.Enabled = false;

			this.chkProvider.Enabled = false;
			this.chkStaff.Enabled = false;
			this.btnRefresh.Enabled = false;
			this.comboBox4.Enabled = false;

			this.listView1.Columns.AddRange(new ColumnHeader[] { columnHeader1 });

			this.listView2.Columns.AddRange(new ColumnHeader[] {
																columnHeader17,
																columnHeader18,
																columnHeader9});

			// Progress and completion events come back on the UI thread, so only doWork must avoid
			// touching controls.
			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += new DoWorkEventHandler(doWork);
			bw.WorkerReportsProgress = true;
			bw.ProgressChanged += new ProgressChangedEventHandler(this.bw_ProgressChanged);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
			bw.RunWorkerAsync();
		}

		/// <summary>
		/// Shows the stage text; a percentage of 0 leaves the bar unchanged.
		/// </summary>
		private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState != null) label4.Text = e.UserState.ToString();
			if (e.ProgressPercentage > 0) progressBar1.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// Runs on the worker thread and only fills fields. The worker is passed to the invoice
		/// query so that the query can report its own progress.
		/// </summary>
		public virtual void doWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;

			worker.ReportProgress(10, "Gathering Employees");
			this.emps = NORMETOAdmin.Admin.getAllEmps(false);

			worker.ReportProgress(20, "Gathering Invoices");
			this.invs = NORMETOAdmin.Admin.getAllInvoice(this.sdate, this.edate, false, worker, true,
				out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
		}

		/// <summary>
		/// Runs after the load and finishes the UI: filters, columns and enabled controls, then the
		/// first reload.
		/// </summary>
		public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Sorting is on only while the insurances are added, so the blank entry inserted at
			// index 0 stays first. That blank is not an Insurance, so getInsuranceID returns 0 for
			// it and no insurance filter applies.
			this.comboBox4.Sorted = true;
			this.comboBox4.Items.AddRange(NORMETOAdmin.Admin.getInsurances());
			this.comboBox4.Sorted = false;
			this.comboBox4.Items.Insert(0, "");
			this.comboBox4.SelectedIndex = 0;

			// Subscribed after SelectedIndex is set to 0, so that assignment does not trigger a
			// reload before the columns exist.
			this.comboBox4.SelectedIndexChanged += new EventHandler(reload);

			// The location filter exists only in multi-location mode; otherwise getLocationID
			// returns 0.
			if (NORMETOAdmin.Admin.multiLocation)
			{
				NORMETOAdmin.Admin.setLocs(this.comboBox3, true, false);
				this.comboBox3.SelectedIndexChanged += new EventHandler(reload);
				this.comboBox3.Visible = true;
				this.label3.Visible = true;
			}

			// Add reportCategories to listview
			for (int i = 0; i < this.defaultData.Length; i++)
			{
				ColumnHeader ch = new ColumnHeader();

				// A leading #, $ or @ sets how the column is computed and is removed from the
				// header, so "$Exams" shows as "Exams". Bracketed equation tokens are matched
				// against this stripped text.
				if (this.defaultData[i].category.StartsWith("#") ||
					this.defaultData[i].category.StartsWith("$") ||
					this.defaultData[i].category.StartsWith("@"))
					ch.Text = (this.defaultData[i].category).Substring(1);
				else ch.Text = this.defaultData[i].category;

				// The category travels in the Tag, and the clone added to listView2 carries it
				// too.
				ch.Tag = defaultData[i];
				ch.TextAlign = HorizontalAlignment.Right;

				this.listView1.Columns.Add(ch);

				this.listView2.Columns.Add((ColumnHeader)ch.Clone());
			}

			this.progressBar1.Visible = false;
			this.listView1.Visible = true;

			// Size Column Header depending on text length
			this.listView1.resizeColumns();
			this.listView2.resizeColumns();

			this.comboBox3.Enabled = true;
			this.comboBox4.Enabled = true;
			this.button1.Enabled = true;
			this.button3.Enabled = true;

			this.chkProvider.Enabled = true;
			this.chkStaff.Enabled = true;

			reload(null, null);
		}

		#endregion

		/// <summary>
		/// Returns the bill codes of the enabled entries, in order; a null category or a null list
		/// gives an empty array.
		/// </summary>
		private string[] getBillCodes(DefaultCategory cat)
		{
			if (cat?.defaultList == null)
				return new string[0];

			var codes = new List<string>();
			for (int i = 0; i < cat.defaultList.Count; i++)
			{
				if (cat.defaultList[i].enabled)
					codes.Add(cat.defaultList[i].billCode);
			}
			return codes.ToArray();
		}

		#region Private Methods

		/// <summary>
		/// Files an invoice under both its empid entry and its optid entry, so one invoice can
		/// count for two employees. Within an employee, invoices are grouped by account: a group is
		/// matched by the acctid of its first invoice, and a new group is started when none
		/// matches. A missing employee entry is created with a single group that holds the invoice.
		/// </summary>
		private void addInv(List<empInvs> list, normeto.libs.Invoice inv)
		{
			bool notFoundEmp = true, notFoundOpt = true;

			// Stops early once entries for both ids have been found.
			for (int i = 0; i < list.Count && (notFoundEmp || notFoundOpt); i++)
			{
				if (list[i].empid == inv.empid)
				{
					// Doctor has been found
					notFoundEmp = false;

					bool found = false;
					for (int j = 0; j < list[i].list.Count; j++)
					{
						if (list[i].list[j][0].acctid == inv.acctid)
						{
							list[i].list[j].Add(inv);
							found = true;
						}
					}

					if (!found)
					{
						List<normeto.libs.Invoice> li = new List<normeto.libs.Invoice>();
						li.Add(inv);
						list[i].list.Add(li);
					}
				}
                else if (list[i].empid == inv.optid)
                {
                    notFoundOpt = false;

					bool found = false;
					for (int j = 0; j < list[i].list.Count; j++)
					{
						if (list[i].list[j][0].acctid == inv.acctid)
						{
							list[i].list[j].Add(inv);
							found = true;
						}
					}

					if (!found)
					{
						List<normeto.libs.Invoice> li = new List<normeto.libs.Invoice>();
						li.Add(inv);
						list[i].list.Add(li);
					}
                }
			}

			// Doctor has not been found
			if (notFoundEmp)
			{
				List<normeto.libs.Invoice> l = new List<normeto.libs.Invoice>();
				l.Add(inv);
				List<List<normeto.libs.Invoice>> l2 = new List<List<normeto.libs.Invoice>>();
				l2.Add(l);
				list.Add(new empInvs(inv.empid, l2));
			}

            // Optom has not been found
            if (notFoundOpt)
            {
                List<normeto.libs.Invoice> l = new List<normeto.libs.Invoice>();
                l.Add(inv);
                List<List<normeto.libs.Invoice>> l2 = new List<List<normeto.libs.Invoice>>();
                l2.Add(l);
                list.Add(new empInvs(inv.optid, l2));
            }
		}

		/// <summary>
		/// Rebuilds the summary from invs in four passes, and their order matters: plain
		/// categories, bill-code criteria categories, the totals row, then equation categories.
		/// Equations run last so their [column] tokens see finished values. They also run on the
		/// totals row, so an equation column's total is computed from the other totals rather than
		/// summed.
		/// </summary>
		private void reload(object sender, EventArgs e)
		{
			this.btnRefresh.Enabled = false;
			// Returns to the summary first, because the detail rows were built from the old
			// summary.
			if(this.button2.Visible) this.button2_Click(null, null);
			int locationID = this.getLocationID();
			int insuranceID = this.getInsuranceID();


			this.listView1.Items.Clear();
			List<empInvs> list = new List<empInvs>();

			for (int i = 0; i < invs.Length; i++)
			{
				// A value of 0 means no filter, for location and insurance alike.
				if (locationID != 0 && locationID != invs[i].locid)
					continue;
				if (insuranceID != 0 && !patienthasIns(invs[i].acctid, insuranceID))
					continue;

				this.addInv(list, invs[i]);
			}

			for (int i = 0; i < list.Count; i++)
			{
				bool show = false;
				// With both boxes checked every row shows, unknown employees included. Otherwise
				// the doctor flag decides, and unknown ids count as staff because getEmp gives
				// them doctor=false.
				if (this.chkProvider.Checked && this.chkStaff.Checked)
					show = true;
				else
				{
					Employee emp = this.getEmp(list[i].empid);
					if (emp != null &&
						((this.chkProvider.Checked && emp.doctor) ||
						(this.chkStaff.Checked && !emp.doctor)))
					{
						show = true;
					}
				}
				if (!show)
					continue;

				string[] subItems = new string[this.listView1.Columns.Count];

				subItems[0] = this.getEmpName(list[i].empid);

				for (int j = 1; j < subItems.Length; j++)
				{
					repPage.reportCategory cat =
						(repPage.reportCategory)this.listView1.Columns[j].Tag;

					// Only categories without an equation or criteria are filled here; the other
					// cells stay null until the later passes fill them.
					if (String.IsNullOrEmpty(cat.eqnOrCriteria))
					{
						long tot = list[i].getNumInv(cat);
						if (cat.category.StartsWith("$") || cat.category.StartsWith("@"))
							subItems[j] = "$" + NORMETOAdmin.displayMoney(tot);
						else subItems[j] = tot.ToString();
					}
				}
				ListViewItem lvi = new ListViewItem(subItems);
				lvi.Tag = list[i];

				this.listView1.Items.Add(lvi);

			}

			for (int i = 0; i < this.listView1.Items.Count; i++)
			{
				for (int j = 1, len = this.listView1.Columns.Count; j < len; j++)
				{
					repPage.reportCategory cat =
						(repPage.reportCategory)this.listView1.Columns[j].Tag;

					// Criteria with bill codes: the value counts only in account groups that hold
					// at least one bill code of the [column] categories named in the criteria.
					if (!String.IsNullOrEmpty(cat.eqnOrCriteria) && cat.billcodes != null &&
						cat.billcodes.Length > 0)
					{
						empInvs inv = (empInvs)this.listView1.Items[i].Tag;
						long x = inv.getNumInv(cat, this.getRequiredBillCodeJoinList(cat.eqnOrCriteria));

						if (cat.category.StartsWith("$") || cat.category.StartsWith("@"))
							this.listView1.Items[i].SubItems[j].Text = "$" + NORMETOAdmin.displayMoney(x);
						else this.listView1.Items[i].SubItems[j].Text = x.ToString();
					}
				}
			}

			// Print Collector Totals
			string[] subItems2 = new string[this.listView1.Columns.Count];
			subItems2[0] = "Totals";

			// Count columns are summed as integers, and $ and @ columns as money values. A cell
			// that does not parse as an integer adds nothing, so cells of 3, 5 and a blank give a
			// total of 8.
			for (int i = 1; i < this.listView1.Columns.Count; i++)
			{
				subItems2[i] = "0";

				bool money = ((repPage.reportCategory)this.listView1.Columns[i].Tag).category.StartsWith("$");
				bool revenue = ((repPage.reportCategory)this.listView1.Columns[i].Tag).category.StartsWith("@");
				for (int j = 0; j < this.listView1.Items.Count; j++)
				{
					int nc = 0;
					if (!money && !revenue && int.TryParse(this.listView1.Items[j].SubItems[i].Text, out nc))
						subItems2[i] = ((nc) + int.Parse(subItems2[i])).ToString();
					else if (money || revenue)
						subItems2[i] = "$" +
							NORMETOAdmin.displayMoney(
								NORMETOAdmin.getMoneyValue(this.listView1.Items[j].SubItems[i].Text) +
								NORMETOAdmin.getMoneyValue(subItems2[i]));
				}
			}

			ListViewItem lvi2 = new ListViewItem(subItems2);
			lvi2.Font = new Font(this.listView1.Font, FontStyle.Bold);

			this.listView1.Items.Add(lvi2);

			// calculate values for calculation-categories
			for (int i = 0; i < this.listView1.Items.Count; i++)
			{
				for (int j = 1, len = this.listView1.Columns.Count; j < len; j++)
				{
					repPage.reportCategory cat =
						(repPage.reportCategory)this.listView1.Columns[j].Tag;

					if (!String.IsNullOrEmpty(cat.eqnOrCriteria)
						&& (cat.billcodes == null || cat.billcodes.Length == 0)
						)
					{
						this.calcEqn(j, this.listView1.Items[i],
							(repPage.reportCategory)this.listView1.Columns[j].Tag);
					}
				}
			}

			btnRefresh.Enabled = true;
		}

		/// <summary>
		/// Fetches the account ids that hold an insurance only when the insurance id changes, so
		/// one reload queries at most once. Each check is a linear Contains on that list.
		/// </summary>
		private bool patienthasIns(int acctid, int insid)
		{
			if (insid == 0)
				return true;

			if (current_insid != insid || patient_with_insid == null)
			{
				patient_with_insid = NORMETOAdmin.Admin.getPatientAcctidsWithInsurance(insid);
				current_insid = insid;
			}

			return patient_with_insid.Contains(acctid);
		}

		/// <summary>
		/// Returns 0 when the blank entry is selected or no insurance is selected.
		/// </summary>
		private int getInsuranceID()
		{
			if (this.comboBox4.SelectedItem is Insurance)
				return ((Insurance)this.comboBox4.SelectedItem).insid;
			return 0;
		}


		/// <summary>
		/// Collects the bill codes of every column named in the criteria. Tokens are comma
		/// separated, and only tokens wrapped in brackets count: "[Exams], x, [Frames]" adds the
		/// codes of the columns titled Exams and Frames and ignores x. Unknown names add nothing. A
		/// null or empty criteria returns null, which getNumInv treats as no requirement.
		/// </summary>
		private string[] getRequiredBillCodeJoinList(string criteria)
		{
			if (String.IsNullOrEmpty(criteria))
				return null;

			string []split = criteria.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			List<string> ls = new List<string>();

			for(int i = 0; i < split.Length; i++)
			{
				string s = split[i].Trim();
				if (!(s.StartsWith("[") && s.EndsWith("]")))
					continue;

				string name = s.Substring(1, s.Length - 2);

				for (int j = 0; j < this.listView1.Columns.Count; j++)
				{
					if (this.listView1.Columns[j].Text == name)
						if(((repPage.reportCategory)this.listView1.Columns[j].Tag).billcodes != null)
							ls.AddRange(((repPage.reportCategory)this.listView1.Columns[j].Tag).billcodes);
				}
			}
			return ls.ToArray();
		}

		/// <summary>
		/// Counts calcEqn failures that happen outside parsing. Nothing in this class resets it, so
		/// after the sixth failure every later call returns at once.
		/// </summary>
		private int error = 0;
		/// <summary>
		/// Replaces each [column title] in the equation with that column's cell text for the row,
		/// evaluates the result and writes it into cell j, rounded to 2 places. For example,
		/// "[Exams]/[Visits]*100" with cells 3 and 4 becomes "3/4*100" and yields 75. A parse
		/// failure is logged and writes 0; any other failure shows a message box.
		/// </summary>
		private void calcEqn(int j, ListViewItem listViewItem, repPage.reportCategory reportCategory)
		{
			if (this.error > 5)
				return;

			string result = reportCategory.eqnOrCriteria;

			try
			{
				for (int i = 0; i < listViewItem.ListView.Columns.Count; i++)
				{
                    string s = "[" + listViewItem.ListView.Columns[i].Text + "]";

                    if (result.Contains(s))
						result = result.Replace(s, listViewItem.SubItems[i].Text);
				}

				if (this.mp == null)
					this.mp = new MathParser(false);

				double dresult = 0;
				try
				{
					dresult = this.mp.Parse(result);
					dresult = Math.Round(dresult, 2);
				}
				catch (Exception)
				{
					Logger.Write("Error: " + result);
				}
				listViewItem.SubItems[j].Text = dresult.ToString();
			}
			catch (Exception )
			{
				this.error++;
				MessageBox.Show("Error: " + result);
			}

			// If an exception came before the write and left the cell blank, the cell is set to 0.
			if (String.IsNullOrEmpty(listViewItem.SubItems[j].Text))
				listViewItem.SubItems[j].Text = "0";
		}

		/// <summary>
		/// An id of 0 shows as Unknown, and an id missing from emps shows as "NA" followed by the
		/// id.
		/// </summary>
		private string getEmpName(int empid)
		{
			if (empid == 0)
				return "Unknown";

			for (int i = 0; i < this.emps.Length; i++)
			{
				if (empid == this.emps[i].empid)
					return this.emps[i].ToString();
			}
			return "NA " + empid.ToString();
		}

		/// <summary>
		/// Falls back to the id as text.
		/// </summary>
		private string getEmpInitials(int empid)
		{
			for (int i = 0; i < this.emps.Length; i++)
			{
				if (empid == this.emps[i].empid)
					return this.emps[i].initials;
			}
			return empid.ToString();
		}

		/// <summary>
		/// Ids of 0 or ids not in emps get a placeholder Employee with doctor=false.
		/// </summary>
		private Employee getEmp(int empid)
		{
			if (empid == 0)
				return new Employee(empid, "<b>Unknown</b>", false);

			for (int i = 0; i < this.emps.Length; i++)
				if (empid == this.emps[i].empid)
					return emps[i];
			return new Employee(empid, "<b>NA " + empid.ToString() + "</b>", false);
		}

		/// <summary>
		/// Returns 0 unless an Employee is selected in comboBox1.
		/// </summary>
		private int getProviderID()
		{
			if (this.comboBox1.SelectedItem is Employee)
				return ((Employee)this.comboBox1.SelectedItem).empid;
			return 0;
		}

		private int getStaffID()
		{
			if (this.comboBox2.SelectedItem is Employee)
				return ((Employee)this.comboBox2.SelectedItem).empid;
			return 0;
		}

		/// <summary>
		/// 0 means all locations.
		/// </summary>
		private int getLocationID()
		{
			if ((!NORMETOAdmin.Admin.multiLocation) ||
				!(this.comboBox3.SelectedItem is NORMETOLocation))
			{
				return 0;
			}
			return ((NORMETOLocation)this.comboBox3.SelectedItem).locid;
		}

		/// <summary>
		/// Any change filters the loaded invoices again.
		/// </summary>
		private void chkProvider_CheckedChanged(object sender, EventArgs e)
		{
			this.reload(null, null);
		}

		private void chkStaff_CheckedChanged(object sender, EventArgs e)
		{
			this.reload(null, null);
		}

		/// <summary>
		/// Fills the detail list with one row per account group for the selected employee, or for
		/// every employee when the totals row is chosen. When called with a null sender, as Hide
		/// Zeros does, it skips the selection and rebuilds the previous start..end range.
		/// </summary>
		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			this.alAddWrapListView2 = null;
			if (sender != null)
			{
				if (this.listView1.SelectedItems.Count == 0)
					return;

				this.start = 0;
				this.end = this.listView1.Items.Count;

				if (this.listView1.SelectedItems[0].Tag is empInvs)
				{
					this.start = this.listView1.SelectedIndices[0];
					this.end = this.start + 1;
				}
			}

			this.listView1.Visible = false;
			this.chkProvider.Visible = false;
			this.chkStaff.Visible = false;
			this.listView2.Items.Clear();

			List<int> acctids = null;

			for (int i = start; i < end; i++)
			{
				if (!(this.listView1.Items[i].Tag is empInvs))
					continue;

				empInvs ei = (empInvs)this.listView1.Items[i].Tag;

				for (int j = 0; j < ei.list.Count; j++)
				{
					// Columns are date, patient and employee initials, then each listView1
					// category shifted by 2, so listView1 column k goes to index k+2. The date and
					// account come from the group's first invoice.
					string[] subItems = new string[this.listView1.Columns.Count + 3];
					subItems[0] = NORMETOAdmin.displayDate(ei.list[j][0].date);
					normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapPatName = null;
					subItems[1] = NORMETOAdmin.Admin.getPatientName(ei.list[j][0].acctid, out alAddWrapPatName);
					subItems[2] = this.getEmpInitials(ei.empid);

					for (int k = 1; k < this.listView1.Columns.Count; k++)
					{
						repPage.reportCategory cat =
							(repPage.reportCategory)this.listView1.Columns[k].Tag;

						// Uses the static per-group count, so getNumInv's rules apply to each
						// account group alone; for example, an unprefixed category gives 0 or 1
						// per row.
						long tot = empInvs.getNumInv(cat, ei.list[j],
							this.getRequiredBillCodeJoinList(cat.eqnOrCriteria));

						if (cat.category.StartsWith("$") || cat.category.StartsWith("@"))
							subItems[k + 2] = "$" + NORMETOAdmin.displayMoney(tot);
						else subItems[k + 2] = tot.ToString();
					}

					ListViewItem lvi = new ListViewItem(subItems);

					lvi.Tag = ei.list[j];

					// Allow users to filter whether to hide all zero rows
					bool showRow = true;
					// With Hide Zeros on, a row is kept only if some category cell is not "0" or
					// "0.00".
					if (this.chkHideZero.Checked)
					{
						showRow = false;
						for (int row = 3; row < this.listView2.Columns.Count; ++row)
						{
							if (!String.Equals(lvi.SubItems[row].Text, "0") &&
								!String.Equals(lvi.SubItems[row].Text, "0.00"))
							{
								showRow = true;
								break;
							}
						}
					}

					if (showRow)
					{
						// Only shown rows with a positive account id are logged.
						if (ei.list[j][0].acctid > 0)
							normeto.opti.utilities.ValneVo.Add<int>(ref acctids, ei.list[j][0].acctid);
						this.listView2.Items.Add(lvi);
					}
				}
			}

			// Records one view entry for the patients listed; the wrapper is kept for the print
			// and export actions.
			if (ValneVo.NotNullOrEmpty<int>(acctids))
			{
				normeto.libs.AuditLog_RecordAction ar = new normeto.libs.AuditLog_RecordAction(0,
					acctids, false, null, null, "patients", 0, null, normeto.libs.NORMETOAdmin.DataType.Patient,
					normeto.libs.NORMETOAdmin.DataViewType.None, normeto.libs.NORMETOAdmin.DataActionType.None, false,
					null, null, null);
				ar.dataTypeList = new List<normeto.libs.NORMETOAdmin.DataType>(new normeto.libs.NORMETOAdmin.DataType[] {
					NORMETOAdmin.DataType.Patient,
					NORMETOAdmin.DataType.TransactionData
				});
				ar.description = "Patient name and Transaction Data";
				this.alAddWrapListView2 = new normeto.libs.AuditLog_RecordAction.AddWrapper(ar);
				normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView2,
					normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");
			}

			// Print Collector Totals
			string[] subItems2 = new string[this.listView2.Columns.Count];
			subItems2[0] = "Totals";
			subItems2[1] = "";
			subItems2[2] = "";

			// Same totals rule as in reload; the category for detail column i is read from
			// listView1 column i-2.
			for (int i = 3; i < this.listView2.Columns.Count; i++)
			{
				subItems2[i] = "0";

				bool money = false;
				bool revenue = false;
				if (((repPage.reportCategory)this.listView1.Columns[i - 2].Tag).category.StartsWith("$"))
					money = true;
				if (((repPage.reportCategory)this.listView1.Columns[i - 2].Tag).category.StartsWith("@"))
					revenue = true;
				for (int j = 0; j < this.listView2.Items.Count; j++)
				{
					int nc = 0;
					if (!money && !revenue && int.TryParse(this.listView2.Items[j].SubItems[i].Text, out nc))
						subItems2[i] = ((nc) + int.Parse(subItems2[i])).ToString();
					else if (money || revenue)
						subItems2[i] = "$" +
							NORMETOAdmin.displayMoney(
								NORMETOAdmin.getMoneyValue(this.listView2.Items[j].SubItems[i].Text) +
								NORMETOAdmin.getMoneyValue(subItems2[i]));
				}
			}

			ListViewItem lvi2 = new ListViewItem(subItems2);
			lvi2.Font = new Font(this.listView1.Font, FontStyle.Bold);

			this.listView2.Items.Add(lvi2);

			// calculate values for calculation-categories
			for (int i = 0; i < this.listView2.Items.Count; i++)
			{
				for (int j = 1, len = this.listView1.Columns.Count; j < len; j++)
				{
					repPage.reportCategory cat =
						(repPage.reportCategory)this.listView1.Columns[j].Tag;

					if ((cat.billcodes == null || cat.billcodes.Length == 0)
						&& !String.IsNullOrEmpty(cat.eqnOrCriteria)
						)
					{
						this.calcEqn(j + 1, this.listView2.Items[i],
							(repPage.reportCategory)this.listView1.Columns[j].Tag);
					}
				}
			}

			this.listView2.Visible = true;
		}

		/// <summary>
		/// Prints the date label, the title, the location filter when it is shown, and whichever
		/// list is visible; printing the detail list adds a print action to the audit record.
		/// Nothing prints when no printer settings are returned, and exceptions other than
		/// InvalidPrinterException are caught without action.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				// Scrolls to the top before the controls are captured for printing.
				this.AutoScrollPosition = new Point(0, 0);

				System.Drawing.Printing.PrintDocument print = new System.Drawing.Printing.PrintDocument();
				PrintPreviewDialog Preview = new PrintPreviewDialog();
				System.Drawing.Printing.PrinterSettings settings = NORMETOAdmin.Admin.getPrinterSettings();
				if (settings != null)
				{
					PageSettings ps = settings.DefaultPageSettings;

					CNIPrinter cninpr = new CNIPrinter(null, 0.7f);
					cninpr.ct.Add(this.lblDate);
                    cninpr.ct.Add(this.label5);

					if (this.comboBox3.Visible)
					{
						cninpr.ct.Add(this.comboBox3);
						cninpr.ct.Add(this.label3);
					}

					if (this.listView1.Visible)
					{
						cninpr.ct.Add(this.listView1);
					}
					else if (this.listView2.Visible)
					{
						normeto.libs.AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView2,
							normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to page");
						cninpr.ct.Add(this.listView2);
					}

					print.PrintPage += new PrintPageEventHandler(cninpr.print_PrintPage);
					print.DefaultPageSettings = ps;
					Preview.Document = print;
					Preview.FormBorderStyle = FormBorderStyle.Fixed3D;
					Preview.SetBounds(20, 20, this.Width, this.Height);

					print.PrinterSettings = settings;
					CNIPrinter.FixFPU();
					// The printer setting chooses between preview and direct print.
					if (NORMETOAdmin.Admin.getPrintPreview())
						Preview.ShowDialog();
					else
						print.Print();
				}


			}
			catch (InvalidPrinterException)
			{
				Utilities.showInvalidPrinterMessageBox();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Back and Hide Zeros are visible exactly while the detail list is visible.
		/// </summary>
		private void listView2_VisibleChanged(object sender, EventArgs e)
		{
			this.button2.Visible = this.listView2.Visible;
			this.chkHideZero.Visible = this.listView2.Visible;
		}

		/// <summary>
		/// Exports the visible list; the detail export carries its audit record.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			if (this.listView1.Visible)
			{
				Utilities.printToFile(this.listView1, "CaptureSummary");
			}
			else Utilities2.printToFile(this.listView2,
					"CaptureEmp", null, alAddWrapListView2);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			this.listView2.Visible = false;
			this.listView1.Visible = true;
			this.chkProvider.Visible = true;
			this.chkStaff.Visible = true;
		}

		/// <summary>
		/// Wired to DoubleClick in InitializeComponent. Opens the patient of the clicked detail
		/// row, using the first invoice of its account group; the totals row has no such Tag and is
		/// ignored.
		/// </summary>
		private void listView2_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.listView2.SelectedItems.Count == 0 ||
				!(this.listView2.SelectedItems[0].Tag is List<normeto.libs.Invoice>))
				return;

			normeto.libs.Invoice inv = ((List<normeto.libs.Invoice>)this.listView2.SelectedItems[0].Tag)[0];

			NORMETOAdmin.Admin.loadMainEH.Invoke(null, new loadMainEventArgs(Utilities.mwtype.Patient, inv.acctid,
				inv.invoice, null));
		}

		/// <summary>
		/// Loads employees and invoices again from the source, unlike the filters, which reuse what
		/// is loaded.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			this.run();
		}

		/// <summary>
		/// Rebuilds the detail view with the same row range.
		/// </summary>
		private void chkHideZero_CheckedChanged(object sender, EventArgs e)
		{
			this.listView1_DoubleClick(null, null);
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.Label label3;
		private NORMETOListView listView1;
		private ColumnHeader columnHeader1;
		private System.Windows.Forms.Button buttonXL;
		private Button button3;
		private Button button2;
		private Button button1;
		private Label label4;
		private CheckBox chkProvider;
		private CheckBox chkStaff;
		private NORMETOListView listView2;
		private ColumnHeader columnHeader17;
		private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader9;
		private CheckBox chkHideZero;
        private Label label5;
		private ProgressBar progressBar1;
		private ComboBox comboBox4;
		private Label label6;
		private Button btnRefresh;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Designer setup. Print, Print to File, the Provider and Staff boxes and the insurance box
		/// start disabled, and listView1 starts hidden; workCompleted enables and shows them.
		/// Provider starts checked and Staff unchecked, so the first summary lists doctors only.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_capture2));
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.buttonXL = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.chkProvider = new System.Windows.Forms.CheckBox();
            this.chkStaff = new System.Windows.Forms.CheckBox();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.chkHideZero = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(458, 10);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(358, 26);
            this.comboBox1.TabIndex = 120;
            this.comboBox1.Visible = false;
            // 
            // lblDate
            // 
            this.lblDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.Location = new System.Drawing.Point(18, 12);
            this.lblDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(350, 36);
            this.lblDate.TabIndex = 119;
            this.lblDate.Text = "Date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(380, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 18);
            this.label1.TabIndex = 118;
            this.label1.Text = "Provider";
            this.label1.Visible = false;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Enabled = false;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(458, 47);
            this.comboBox2.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(358, 26);
            this.comboBox2.TabIndex = 122;
            this.comboBox2.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(405, 51);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 18);
            this.label2.TabIndex = 121;
            this.label2.Text = "Staff";
            this.label2.Visible = false;
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Enabled = false;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(458, 44);
            this.comboBox3.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(358, 26);
            this.comboBox3.TabIndex = 124;
            this.comboBox3.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(376, 44);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 18);
            this.label3.TabIndex = 123;
            this.label3.Text = "Location";
            this.label3.Visible = false;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(13, 84);
            this.listView1.Margin = new System.Windows.Forms.Padding(4);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1271, 489);
            this.listView1.TabIndex = 125;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Employee";
            this.columnHeader1.Width = 147;
            // 
            // buttonXL
            // 
            this.buttonXL.BackColor = System.Drawing.Color.Navy;
            this.buttonXL.Enabled = false;
            this.buttonXL.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonXL.ForeColor = System.Drawing.Color.White;
            this.buttonXL.Location = new System.Drawing.Point(1005, 44);
            this.buttonXL.Margin = new System.Windows.Forms.Padding(4);
            this.buttonXL.Name = "buttonXL";
            this.buttonXL.Size = new System.Drawing.Size(76, 33);
            this.buttonXL.TabIndex = 173;
            this.buttonXL.Text = "Excel";
            this.buttonXL.UseVisualStyleBackColor = false;
            this.buttonXL.Visible = false;
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(941, 10);
            this.button3.Margin = new System.Windows.Forms.Padding(4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(135, 33);
            this.button3.TabIndex = 172;
            this.button3.Text = "Print to File";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(1086, 11);
            this.button2.Margin = new System.Windows.Forms.Padding(4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(198, 32);
            this.button2.TabIndex = 171;
            this.button2.Text = "Back to Summary";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(842, 10);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(91, 33);
            this.button1.TabIndex = 170;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(335, 99);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(325, 34);
            this.label4.TabIndex = 174;
            // 
            // chkProvider
            // 
            this.chkProvider.AutoSize = true;
            this.chkProvider.Checked = true;
            this.chkProvider.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProvider.Enabled = false;
            this.chkProvider.Location = new System.Drawing.Point(842, 47);
            this.chkProvider.Name = "chkProvider";
            this.chkProvider.Size = new System.Drawing.Size(82, 22);
            this.chkProvider.TabIndex = 175;
            this.chkProvider.Text = "Provider";
            this.chkProvider.UseVisualStyleBackColor = true;
            this.chkProvider.CheckedChanged += new System.EventHandler(this.chkProvider_CheckedChanged);
            // 
            // chkStaff
            // 
            this.chkStaff.AutoSize = true;
            this.chkStaff.Enabled = false;
            this.chkStaff.Location = new System.Drawing.Point(941, 47);
            this.chkStaff.Name = "chkStaff";
            this.chkStaff.Size = new System.Drawing.Size(57, 22);
            this.chkStaff.TabIndex = 176;
            this.chkStaff.Text = "Staff";
            this.chkStaff.UseVisualStyleBackColor = true;
            this.chkStaff.CheckedChanged += new System.EventHandler(this.chkStaff_CheckedChanged);
            // 
            // listView2
            // 
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader9});
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.Location = new System.Drawing.Point(13, 84);
            this.listView2.Margin = new System.Windows.Forms.Padding(4);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(1271, 489);
            this.listView2.TabIndex = 177;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.Visible = false;
            this.listView2.VisibleChanged += new System.EventHandler(this.listView2_VisibleChanged);
            this.listView2.DoubleClick += new System.EventHandler(this.listView2_SelectedIndexChanged);
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Date";
            this.columnHeader17.Width = 93;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Patient";
            this.columnHeader18.Width = 125;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Employee";
            this.columnHeader9.Width = 82;
            // 
            // chkHideZero
            // 
            this.chkHideZero.AutoSize = true;
            this.chkHideZero.Location = new System.Drawing.Point(1086, 47);
            this.chkHideZero.Name = "chkHideZero";
            this.chkHideZero.Size = new System.Drawing.Size(100, 22);
            this.chkHideZero.TabIndex = 178;
            this.chkHideZero.Text = "Hide Zeros";
            this.chkHideZero.UseVisualStyleBackColor = true;
            this.chkHideZero.Visible = false;
            this.chkHideZero.CheckedChanged += new System.EventHandler(this.chkHideZero_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(510, 10);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(165, 19);
            this.label5.TabIndex = 179;
            this.label5.Text = "Capture Rate Report";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(339, 145);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(603, 23);
            this.progressBar1.TabIndex = 180;
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Enabled = false;
            this.comboBox4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox4.Location = new System.Drawing.Point(120, 43);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(248, 27);
            this.comboBox4.TabIndex = 517;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(103, 18);
            this.label6.TabIndex = 516;
            this.label6.Text = "Has Insurance";
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(1214, 53);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(70, 24);
            this.btnRefresh.TabIndex = 518;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_capture2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1294, 585);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.comboBox4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.chkHideZero);
            this.Controls.Add(this.chkStaff);
            this.Controls.Add(this.chkProvider);
            this.Controls.Add(this.buttonXL);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label4);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "repPage_capture2";
            this.Text = "Capture Rate Report";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// One employee's invoices split into account groups; list[j] holds the invoices of one
        /// account, as built by addInv.
        /// </summary>
        private class empInvs
        {
            public int empid;
            public List<List<normeto.libs.Invoice>> list;

            public empInvs(int empid, List<List<normeto.libs.Invoice>> list)
            {
                this.empid = empid;
                this.list = list;
            }

            /// <summary>
            /// Applies no bill-code requirement.
            /// </summary>
            public long getNumInv(repPage.reportCategory cat)
            {
                return this.getNumInv(cat, null);
            }

            /// <summary>
            /// Sums the per-group value over all groups; a null category, or one with no bill
            /// codes, gives 0.
            /// </summary>
            public long getNumInv(repPage.reportCategory cat, string[] requiredBillCodes)
            {
                if (cat == null || cat.billcodes.Length == 0)
                    return 0;

                long tot = 0;

                for (int i = 0; i < this.list.Count; i++)
                    tot += getNumInv(cat, this.list[i], requiredBillCodes);

                return tot;
            }

            /// <summary>
            /// Value of one category for one account group. @ sums paid amounts, $ sums the amounts
            /// of the category's bill codes, # counts those bill codes, and no prefix gives 1 when
            /// any are present. When required codes are given, the group must contain at least one
            /// of them or the result is 0.
            /// </summary>
            public static long getNumInv(repPage.reportCategory cat, List<normeto.libs.Invoice> inv,
                string[] requiredBillCodes)
            {
                long tot = 0;
                bool found = false;
                if (requiredBillCodes == null || requiredBillCodes.Length == 0)
                    found = true;

                for (int i = 0; i < inv.Count; i++)
                {
                    if(cat.category.StartsWith("@"))
                    {
                        tot += inv[i].getPaid();
                        continue;
                    }

                    if (!found)
                        if (inv[i].getBillCodeCount(requiredBillCodes) > 0)
                            found = true;

                    if (cat.category.StartsWith("$"))
                        tot += inv[i].getBillCodeAmount(cat.billcodes);
                    else
                        tot += inv[i].getBillCodeCount(cat.billcodes);

                }
                if (!found)
                    return 0;

                // Unprefixed categories count the group once, so two matching codes give 1 and
                // none gives 0.
                if (!cat.category.StartsWith("#") && !cat.category.StartsWith("$") && !cat.category.StartsWith("@"))
                {
                    if (tot > 0)
                        return 1;
                }
                return tot;
            }
        }
    }
}
