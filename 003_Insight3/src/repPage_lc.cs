/*
 * Builds and shows a configurable invoice report for a date range, with one row per invoice or one
 * row per transaction and payment. The constructor calls run, which starts a BackgroundWorker:
 * doWork loads invoices, billing codes, card types, group names and the saved layout, progChange
 * moves the progress bar, and workCompleted fills the option lists, restores the saved choices and
 * calls displayData. displayData turns each saved column entry into a header, fills rows through
 * createRow and the getDataTypeVal overloads, and appends a bold totals row. The customize panel
 * edits the column list in listView7, and saveReportData packs it back into reportData for
 * admin.writePaymentReportCustom. setDetailXML and getDetailXML split a payment across an
 * invoice's transactions so category columns can sum payments per billing group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using Utilities = normeto.opti.utilities.Utilities;
using Frame = ImportZenvedexUPCCD.Frame;

namespace Insight3
{
	/// <summary>
	/// Form for the custom invoice report; the results grid is listView3, listView4 holds the sums
	/// of the selected rows, and panel1 holds the column chooser.
	/// </summary>
	public class repPage_lc : System.Windows.Forms.Form
	{
		#region Variables
		/// <summary>
		/// Billing codes loaded in doWork; getBillGroup searches them to map a transaction's code
		/// to its group number.
		/// </summary>
		public Billing[] bills = new Billing[0];

		private Button button1;
		private Button button2;
		private Button button3;
		private Button button4;
		private Button button5;
		private Button button6;
		private Button button7;
		private Button button8;
		private Button button9;
		/// <summary>
		/// Card type names from admin.readBillingDefaults()[2]; workCompleted lists them in
		/// listView5 as type 2 columns.
		/// </summary>
		public string[] cats;
		public string[] cctypes;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader15;
		private ColumnHeader columnHeader16;
		private ColumnHeader columnHeader17;
		private ColumnHeader columnHeader18;
		private ColumnHeader columnHeader19;
		private ComboBox comboBox1;
		private ToolStripMenuItem customizeReportToolStripMenuItem;
		/// <summary>
		/// Start of the report range; with eday it bounds the invoice query and the schedule
		/// lookup.
		/// </summary>
		private DateTime? day;
		public DateTime? eday;
		public int empid = 0;

		public Employee[] emps;

		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem fileToolStripMenuItem;
		/// <summary>
		/// Frame catalogue loaded on first use by getFrameInfo or getPurchasePrice and then reused.
		/// </summary>
		public Frame[] frames;
		/// <summary>
		/// Group entries read as "number,name"; workCompleted shows the name part and getGroupNum
		/// maps a name back to its number.
		/// </summary>
		public string[] grptypes;


		/// <summary>
		/// Invoices in the range, set in doWork; the hidden last cell of each grid row holds an
		/// index into this array.
		/// </summary>
		public Invoice[] ins;
		/// <summary>
		/// Audit wrappers: the invoice ones come from admin.getAllInvoice, the patient one is built
		/// in displayData; all are reused for printing.
		/// </summary>
		private AuditLog_RecordAction.AddWrapper alAddWrapPatient;
		private AuditLog_RecordAction.AddWrapper alAddWrapInv;
		private AuditLog_RecordAction.AddWrapper alAddWrapInvTrans;
		private AuditLog_RecordAction.AddWrapper alAddWrapInvTransP;

		private Label label1;
		private Label label2;
		private Label label39;
		private Label label43;
		private NORMETOListView listView1;
		private NORMETOListView listView3;
		private NORMETOListView listView4;
		private NORMETOListView listView5;
		private NORMETOListView listView6;
		private NORMETOListView listView7;
		private NORMETOListView listView8;
		/// <summary>
		/// Sort direction for listView3; flipped when the column in pop_up is clicked again.
		/// </summary>
		public bool ascend = true;
		private NORMETOAdmin admin;
		private MenuStrip menuStrip1;
		private NumericUpDown numericUpDown1;
		private ToolStripMenuItem onlyPatientAmountsOnCategoriesToolStripMenuItem;
		private ToolStripMenuItem optionsToolStripMenuItem;
		private Panel panel1;
		private ToolStripMenuItem printPortraitModeToolStripMenuItem;
		private ToolStripMenuItem printToFileToolStripMenuItem;
		private ToolStripMenuItem printToolStripMenuItem;
		private ProgressBar progressBar1;
		/// <summary>
		/// Index of the column listView3 was last sorted by; starts at 0.
		/// </summary>
		public int pop_up = 0;

		private ToolStripMenuItem regenerateCategoriesToolStripMenuItem;
		/// <summary>
		/// Saved layout with six slots: [0] checked general items, [1] checked card types, [2]
		/// checked groups, [3] column entries as "width,type,name", [4] checked quantity groups,
		/// [5] an XML string with the grouping and radio flags.
		/// </summary>
		public string[][] reportData;
		private Label label3;
		private CheckBox chkDoNotGroup;
		private System.ComponentModel.IContainer components = null;
		private Panel panel2;
		private RadioButton radioAll;
		private RadioButton radioPay;
		private RadioButton radioTrans;
		private NORMETOListView apptsLV;
		private ColumnHeader columnHeader2;
		private ToolStripMenuItem saveColumnWidthsToolStripMenuItem;
		/// <summary>
		/// Appointment types, loaded lazily by the stypes property.
		/// </summary>
		private ScheduleApptType[] _stypes;
		/// <summary>
		/// Schedules for the whole range, loaded once by getSchedules; regenerateCategories clears
		/// it to force a reload.
		/// </summary>
		private Schedule[] scheds;

		#endregion Variables

		#region Constructors
		/// <summary>
		/// Shows the form before calling run so the progress bar and wait label are visible while
		/// the worker loads data; any exception here is swallowed and the form stays as it is.
		/// </summary>
		public repPage_lc(NORMETOAdmin _admin, DateTime? day, DateTime? eday)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

			try
			{
				admin = _admin;
				this.day = day;
				this.eday = eday;

				//GUI Initialization.
				InitializeComponent();
				CrystalGUI.updateGUIcolors(this);
				// The date label is built before loading starts, so it reflects the range passed
				// in.
				label39.Text = "Dates: " + NORMETOAdmin.displayDate(day) + "-\r\n" + NORMETOAdmin.displayDate(eday);
                this.Show();

				run();

                // The portrait flag is stored as the string "1" in the ini settings; any other
                // value, or none, leaves landscape printing on.
                printPortraitModeToolStripMenuItem.Checked = "1".Equals(IniSettings.GetIniValue<string>(IniSettings.Settings.Report_Print_Invoice_Custom_Portrait, null, null));
			}
			catch (Exception)
			{
			}
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}
		#endregion Constructors

		protected override void Dispose(bool disposing)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		// Events and Handlers
		private void addVals(ArrayList temp, string cat2, long amount)
		{
			for (int i = 0; i < temp.Count; i++)
			{
				string[] st = (string[])temp[i];
				if (string.Equals(st[0], cat2))
				{
					st[1] = (int.Parse(st[1]) + 1).ToString();
					st[2] = (long.Parse(st[2]) + amount).ToString();
					return;
				}
			}
			temp.Add(new string[] { cat2, "1", amount.ToString() });
		}
		/// <summary>
		/// Runs setDetailXML with this form's admin; regen true throws away a payment's stored
		/// split and rebuilds it.
		/// </summary>
		private void assignPaymentDetails(Invoice @in, Billing[] bills, bool regen)
		{
			setDetailXML(@in, admin, bills, regen);
		}
		private void button1_Click(object sender, System.EventArgs e)
		{


		}
		/// <summary>
		/// Hides the customize panel without saving, so unsaved column changes stay in listView7
		/// but the grid is not rebuilt.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			panel1.Visible = false;
		}

		private void button3_Click(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Moves the selected column entry up one place; the first row is left where it is. The
		/// order of listView7 is the column order of the report.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			if (listView7.SelectedIndices.Count > 0)
			{
				ListViewItem item = listView7.SelectedItems[0];
				int idx = item.Index;
				if (idx != 0)
				{
					listView7.Items.Remove(item);
					listView7.Items.Insert(idx - 1, item);
					listView7.Focus();
				}
			}
		}
		/// <summary>
		/// Moves the selected column entry down one place; the last row is left where it is.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			if (listView7.SelectedIndices.Count > 0)
			{
				ListViewItem item = listView7.SelectedItems[0];
				int idx = item.Index;
				if (idx != listView7.Items.Count - 1)
				{
					listView7.Items.Remove(item);
					listView7.Items.Insert(idx + 1, item);
					listView7.Focus();
				}
			}
		}
		/// <summary>
		/// Saves the chosen columns, then detaches the ItemChecked handlers that customizeReport
		/// attached, so that later check changes made by code do not add entries to listView7, and
		/// rebuilds the grid with the new layout.
		/// </summary>
		private void button6_Click(object sender, EventArgs e)
		{
			saveReportData();
			admin.writePaymentReportCustom(reportData);
			listView8.ItemChecked -= new ItemCheckedEventHandler(listView8_ItemChecked);
			listView6.ItemChecked -= new ItemCheckedEventHandler(listView6_ItemChecked);
			listView5.ItemChecked -= new ItemCheckedEventHandler(listView5_ItemChecked);
			listView1.ItemChecked -= new ItemCheckedEventHandler(listView1_ItemChecked);
			apptsLV.ItemChecked -= new ItemCheckedEventHandler(apptsLV_ItemChecked);
			panel1.Visible = false;
			displayData();
		}
		/// <summary>
		/// Unchecks every option; the count is read first and CheckedItems[0] is used each time
		/// because the collection shrinks as each item is unchecked. listView7 is cleared at the
		/// end to drop any entries left behind, for example when the handlers are not attached.
		/// </summary>
		private void button7_Click(object sender, EventArgs e)
		{
			int check_count = listView8.CheckedItems.Count;
			for (int i = 0; i < check_count; i++)
			{
				listView8.CheckedItems[0].Checked = false;
			}
			check_count = listView5.CheckedItems.Count;
			for (int i = 0; i < check_count; i++)
			{
				listView5.CheckedItems[0].Checked = false;
			}
			check_count = listView6.CheckedItems.Count;
			for (int i = 0; i < check_count; i++)
			{
				listView6.CheckedItems[0].Checked = false;
			}
			check_count = listView1.CheckedItems.Count;
			for (int i = 0; i < check_count; i++)
			{
				listView1.CheckedItems[0].Checked = false;
			}
			check_count = apptsLV.CheckedItems.Count;
			for (int i = 0; i < check_count; i++)
				apptsLV.CheckedItems[0].Checked = false;
			listView7.Items.Clear();
		}
		private void button8_Click(object sender, EventArgs e)
		{
			displayData();
		}
		/// <summary>
		/// Removes the selected column entry. Entry text looks like "3,Frames": the leading digit
		/// picks the source list (1 general, 2 card types, 3 groups, 4 quantities, 5 appointments),
		/// and Substring(2) gives the item name.
		/// </summary>
		private void button9_Click(object sender, EventArgs e)
		{
			if (listView7.SelectedIndices.Count > 0)
			{
				ListViewItem sel = listView7.SelectedItems[0];
				string text = sel.SubItems[0].Text;
				// Turns the leading digit character into its number, e.g. '3' - '0' = 3.
				int num = text[0] - '0';
				ListView lv = null;
				switch (num)
				{
					case 1:
						lv = listView8;
						break;
					case 2:
						lv = listView5;
						break;
					case 3:
						lv = listView6;
						break;
					case 4:
						lv = listView1;
						break;
					case 5:
						lv = apptsLV;
						break;
					default:
						break;
				}
				if (lv != null)
				{
					text = text.Substring(2);
					for (int i = 0; i < lv.Items.Count; i++)
					{
						if (string.Equals(lv.Items[i].SubItems[0].Text, text))
						{
							// Unchecking fires the ItemChecked handler attached while the panel is
							// open, and that handler removes the matching listView7 entry, so the
							// method returns here.
							lv.Items[i].Checked = false;
							return;
						}
					}
					// Reached only when no source item matches the name, so the entry is removed
					// directly.
					listView7.Items.Remove(sel);

				}
			}
		}
		/// <summary>
		/// Example: with the starting state pop_up 0 and ascend true, a first click on column 0
		/// flips to descending, while a first click on column 2 keeps ascending and stores 2.
		/// </summary>
		private void columnClick(object sender, ColumnClickEventArgs e)
		{			// Determine if clicked column is already the column that is
			// being sorted.
			if (pop_up == e.Column)
			{
				// Reverse the current sort direction for this column.
				ascend = !ascend;
			}
			pop_up = e.Column;

			// Perform the sort with these new sort options.
			listView3.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
		}
		/// <summary>
		/// Shows the chooser and attaches the ItemChecked handlers only now, so the checks that
		/// workCompleted restores earlier do not add duplicate entries to listView7.
		/// </summary>
		private void customizeReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			panel1.BringToFront();
			panel1.Visible = true;
			listView8.ItemChecked += new ItemCheckedEventHandler(listView8_ItemChecked);
			listView6.ItemChecked += new ItemCheckedEventHandler(listView6_ItemChecked);
			listView5.ItemChecked += new ItemCheckedEventHandler(listView5_ItemChecked);
			listView1.ItemChecked += new ItemCheckedEventHandler(listView1_ItemChecked);
			apptsLV.ItemChecked += new ItemCheckedEventHandler(apptsLV_ItemChecked);
		}
		/// <summary>
		/// Rebuilds both grids from reportData[3]. Each entry such as "60,1,Patient" gives width 60
		/// and header "Patient": the text after the first comma skips the one-digit type and its
		/// comma. listView3 and listView4 get separate header objects of the same width so the
		/// totals grid lines up under the report.
		/// </summary>
		public virtual void displayData()
		{
			listView3.Visible = false;
			listView4.Visible = false;
			listView3.Columns.Clear();
			listView4.Columns.Clear();
			listView3.Items.Clear();
			listView4.Items.Clear();
			progressBar1.Visible = true;
			int name_column = -1;
			for (int i = 0; i < reportData[3].Length; i++)
			{
				// Remembers the Patient column so createRowTotals can write "Totals" in it.
				if (reportData[3][i].EndsWith("1,Patient"))
				{
					name_column = i;
				}
				int loc = reportData[3][i].IndexOf(',');
				int width = int.Parse(reportData[3][i].Substring(0, loc)); ;
				string text = reportData[3][i].Substring(loc + 3);
				ColumnHeader ch = new ColumnHeader();
				ch.Text = text;
				ch.Width = width;
				ColumnHeader ch2 = new ColumnHeader();
				ch2.Text = text;
				ch2.Width = width;
				listView3.Columns.Add(ch2);
				listView4.Columns.Add(ch);
			}
			int size = reportData[3].Length;

			long[] temp = createRow();

			// When auditing is on, records that the listed invoices, their details and, if account
			// ids are known, the patients' demographics were viewed.
			if (AuditLog_Status.auditLogIsEnabled())
			{
				if (ValneVo.NotNullOrEmpty(ins)
					&& alAddWrapInv != null
					&& alAddWrapInv.auditLog != null
					&& ValneVo.NotNullOrEmpty(alAddWrapInv.auditLog.acctidList))
				{
					var instance
					= new AuditLog_RecordAction(acctid: 0,
												acctidList: alAddWrapInv.auditLog.acctidList,
												allPatients: false,
												dataId: null,
												dataDate: null,
												tableName: "patients",
												tableNumber: 0, sqlCommand: null,//unused.
												dataType: NORMETOAdmin.DataType.Patient,
												viewType: NORMETOAdmin.DataViewType.PatientPage,
												actionType: NORMETOAdmin.DataActionType.None,
												changeToUserPriv: false,
												preDataObj: null,
												postDataObj: null,
												linkObj: null)
					{
						description = "Patient Demographics"
					};

					alAddWrapPatient = new AuditLog_RecordAction.AddWrapper(instance);

					AuditLog_RecordAction.convertAndAdd2(alAddWrapPatient,
						dataActionType: NORMETOAdmin.DataActionType.View,
						preDesc: "Displaying",
						postDesc: "in list");
				}

				AuditLog_RecordAction.convertAndAdd2(alAddWrapInv,
					dataActionType: NORMETOAdmin.DataActionType.View,
					preDesc: "Displaying",
					postDesc: "details in list");

				AuditLog_RecordAction.convertAndAdd2(alAddWrapInvTrans,
					dataActionType: NORMETOAdmin.DataActionType.View,
					preDesc: "Displaying",
					postDesc: "combined details in list");

				AuditLog_RecordAction.convertAndAdd2(alAddWrapInvTransP,
				   dataActionType: NORMETOAdmin.DataActionType.View,
				   preDesc: "Displaying",
				   postDesc: "combined details in list");
			}

			// The totals row is added after all data rows and is the only bold row; selection
			// totals and double-click use the bold font to skip it.
			createRowTotals(name_column, temp);
			progressBar1.Visible = false;
			label43.Visible = false;
			// Turns the form back on after run disabled it for loading.
			Enabled = true;
			listView3.Visible = true;
			listView4.Visible = true;
		}
		/// <summary>
		/// Formats the column sums from createRow: a zero sum and any column whose header starts
		/// with "Loc" show blank, "Qnt " columns show a plain count, and all others show money.
		/// </summary>
		private void createRowTotals(int name_column, long[] vals)
		{
			int size = reportData[3].Length;
			string[] row = new string[size];
			for (int i = 0; i < row.Length; i++)
			{
				if (vals[i] == 0 || listView3.Columns[i].Text.StartsWith("Loc"))
				{
					row[i] = "";
				}
				else if (listView3.Columns[i].Text.StartsWith("Qnt "))
				{
					row[i] = vals[i].ToString();
				}
				else
				{
					row[i] = NORMETOAdmin.displayMoney(vals[i], false);
				}
			}
			if (name_column != -1)
			{
				row[name_column] = "Totals";
			}
			ListViewItem lvi = new ListViewItem(row);
			lvi.Font = new Font(listView3.Font, FontStyle.Bold);
			listView3.Items.Add(lvi);
		}
		/// <summary>
		/// Adds the report rows and returns one running sum per column. Each row has one more cell
		/// than there are columns; that hidden cell holds the invoice's index in ins for
		/// listView3_DoubleClick.
		/// </summary>
		private long[] createRow()
		{
			long[] temp = new long[reportData[3].Length];
			for (int i = 0; i < ins.Length; i++)
			{
				// Progress continues from the 20 reached in doWork up to 100; e.g. invoice 2 of 4
				// gives 25 + 150/4 = 62.
				progressBar1.Value = 25 + (i * 75 / ins.Length);
				int extra_space = reportData[3].Length + 1;
				// When grouping by invoice, one row is built for each invoice.
				if (!chkDoNotGroup.Checked)
				{
					string[] row = new string[extra_space];
					for (int j = 0; j < row.Length - 1; j++)
					{
						AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
						row[j] = getDataTypeVal(reportData[3][j], ins[i], out alAddWrapTemp);
						if (row[j] != null && listView3.Columns.Count > j)
						{
							// A cell is added as a count if its column is a "Qnt " column and the
							// cell is not "0", or if the cell is exactly "1" in any column.
							if (listView3.Columns[j].Text.StartsWith("Qnt ") && row[j].Equals("0") == false
								|| row[j].Equals("1") == true)
							{
								temp[j] += int.Parse(row[j]);
							}
							else if (row[j].Length > 3 && row[j][row[j].Length - 3].Equals('.') == true)
							{
								string[] strs = row[j].Split('|');
								for (int k = 0; k < strs.Length; k++)
								{
									temp[j] += NORMETOAdmin.getMoneyValue(strs[k]);
								}
								// Money columns are right-aligned in both grids so the totals line
								// up.
								listView3.Columns[j].TextAlign = HorizontalAlignment.Right;
								listView4.Columns[j].TextAlign = HorizontalAlignment.Right;
							}
						}
					}
					row[reportData[3].Length] = i.ToString();
					ListViewItem lvi = new ListViewItem(row);
					lvi.Tag = ins[i];
					listView3.Items.Add(lvi);
				}
				else
				{//since we are grouping this by a per row basis, their is the potential for many rows here.
					Invoice in_row = ins[i];
					// Index k runs over the invoice's transactions first and then its payments, so
					// a payment sits at pays[k - trans.Count].
					for (int k = 0; k < in_row.trans.Count + in_row.pays.Count; k++)
					{
						bool istrans = k < in_row.trans.Count;
						// "Payments Only" skips transaction rows and "Transaction Only" skips
						// payment rows; with "All" both are kept.
						if (!(istrans && radioPay.Checked))
						{
							if (!(istrans == false && radioTrans.Checked))
							{
								string[] row = new string[extra_space];
								if (istrans)
								{
									Trans t = in_row.trans[k];

									// Voided transactions and voided payments get no row.
									if (t.isVoid())
									{
										continue;
									}
								}
								else
								{
									TransP p = in_row.pays[k - in_row.trans.Count];

									if (p.isVoided())
									{
										continue;
									}
								}
								for (int j = 0; j < row.Length - 1; j++)
								{
									if (istrans)
									{
										Trans t = in_row.trans[k];
										// Copies the invoice's account, employee, location and
										// date onto the transaction object before it is read,
										// because the transaction overload of getDataTypeVal reads
										// these fields from the transaction.
										t.acctid = in_row.acctid;
										t.in_empid = in_row.empid;
										t.locid = in_row.locid;
										t.invoicedt = in_row.date;
										row[j] = getDataTypeVal(reportData[3][j], t, in_row);
									}
									else
									{
										TransP p = in_row.pays[k - in_row.trans.Count];
										p.acctid = in_row.acctid;
										row[j] = getDataTypeVal(reportData[3][j], p);
									}
									if (row[j] != null)
									{
										if (listView3.Columns[j].Text.StartsWith("Qnt ") && row[j].Equals("0") == false
											|| row[j].Equals("1") == true)
										{
											// Each transaction or payment row holds a single value
											// per cell, so money cells are not split on '|' as in
											// the grouped path.
											temp[j] += string.IsNullOrEmpty(row[j]) ? 0 : int.Parse(row[j]);
										}
										else if (row[j].Length > 3 && row[j][row[j].Length - 3].Equals('.') == true)
										{
											temp[j] += NORMETOAdmin.getMoneyValue(row[j]);
											listView3.Columns[j].TextAlign = HorizontalAlignment.Right;
											listView4.Columns[j].TextAlign = HorizontalAlignment.Right;
										}
									}
								}
								row[reportData[3].Length] = i.ToString();
								ListViewItem lvi = new ListViewItem(row);
								if (!istrans)
									lvi.ForeColor = Color.Green;
								lvi.Tag = ins[i];
								listView3.Items.Add(lvi);

							}
						}
					}
				}
			}
			return temp;
		}
		/// <summary>
		/// Runs on the worker thread and only loads data; all list and grid work waits for
		/// workCompleted on the UI thread. Payment splits are worked out, and saved when missing,
		/// for every invoice before any column is read.
		/// </summary>
		public virtual void doWork(object sender, DoWorkEventArgs e)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

			BackgroundWorker worker = (BackgroundWorker)sender;
			ins = admin.getAllInvoice(day, eday, false, worker, true, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
			bills = admin.getBills();
			for (int i = 0; i < ins.Length; i++)
			{
				assignPaymentDetails(ins[i], bills, false);
			}
			worker.ReportProgress(5);
			cctypes = admin.readBillingDefaults()[2];
			worker.ReportProgress(10);
			grptypes = admin.readBillGroupDefaults();
			worker.ReportProgress(15);
			reportData = admin.readPaymentReportCustom();
			worker.ReportProgress(20);

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Returns the group number of the billing code bc, or 0 if no bill has that billid.
		/// </summary>
		public static int getBillGroup(string bc, Billing[] bills)
		{
			for (int i = 0; i < bills.Length; i++)
			{
				if (string.Equals(bc, bills[i].billid))
				{
					return bills[i].group;
				}
			}
			return 0;
		}
		/// <summary>
		/// Returns one invoice cell for a column id such as "60,1,Date": the digit after the first
		/// comma picks the kind of column and the text after it names the item. Example:
		/// "60,1,Patient" gives type 1 and "Patient", which matches listView8 item 1, so the second
		/// test returns the patient name.
		/// </summary>
		public string getDataTypeVal(string id, Invoice inv, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			alAddWrap = null;
			int dotLoc = id.IndexOf(',');
			int type = int.Parse(id.Substring(dotLoc + 1, 1));
			string val = id.Substring(dotLoc + 3);
			switch (type)
			{
				case 1:
					int j = 0;
					// Each test compares the name with listView8 items in order, so the order of
					// these lines has to follow the item order set in InitializeComponent;
					// inserting an item there without a line here shifts every later match.
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayDate(inv.date);
					if (val.Equals(listView8.Items[j++].Text)) return admin.getPatientName(inv.acctid, out alAddWrap);
					if (val.Equals(listView8.Items[j++].Text)) return inv.getServiceCodes();
					if (val.Equals(listView8.Items[j++].Text)) return inv.getBillingCodesStr();
					if (val.Equals(listView8.Items[j++].Text)) return inv.getFeesStr();
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(inv.getFeesTot(), false);
					if (val.Equals(listView8.Items[j++].Text)) return inv.getFeesPatStr();
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(inv.getFeesPatTot(), false);
					if (val.Equals(listView8.Items[j++].Text)) return inv.getFeesInsStr();
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(inv.getFeesInsTot(), false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(inv.getPaid(), false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(inv.getPaidPat(), false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(inv.getPaidIns(), false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(inv.getAdj(), false);
					if (val.Equals(listView8.Items[j++].Text)) return inv.invoice + "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(inv.pat_balance + inv.ins_balance, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(admin.getPatBalance(inv.acctid, out alAddWrap), false);
					if (val.Equals(listView8.Items[j++].Text)) return inv.getPType();
					if (val.Equals(listView8.Items[j++].Text)) return inv.getTotCash();
					if (val.Equals(listView8.Items[j++].Text)) return inv.getTotCheck();
					if (val.Equals(listView8.Items[j++].Text)) return inv.getTotCC();
					if (val.Equals(listView8.Items[j++].Text)) return inv.getTotIns();
					if (val.Equals(listView8.Items[j++].Text)) return getEmpName(inv.empid);
					if (val.Equals(listView8.Items[j++].Text)) return getEmpName(inv.getOptid());
					if (val.Equals(listView8.Items[j++].Text)) return inv.getDescriptions();
					if (val.Equals(listView8.Items[j++].Text)) return getFrameInfo(inv.getFrameItems(bills));
                    if (val.Equals(listView8.Items[j++].Text)) return inv.locid + "";
					if (val.Equals(listView8.Items[j++].Text)) return inv.getTotInsCC();
					if (val.Equals(listView8.Items[j++].Text)) return inv.getTotInsEFT();
					if (val.Equals(listView8.Items[j++].Text)) return getPurchasePrice(inv.getFrameItems(bills));
					if (val.Equals(listView8.Items[j++].Text)) return Invoice.displayDiags(inv.Diags);
					if (val.Equals(listView8.Items[j++].Text)) return inv.acctid + "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayDate(admin.getPatBday(inv.acctid, out alAddWrap));
					break;
				case 2:
					// Type 2 asks the invoice for the card type named by the column.
					return inv.getCCType(val);
				case 3:
					try
					{
						// Type 3 sums the invoice's payment details whose category is the column's
						// group number, taking only the patient part when the menu option is
						// checked.
						long val2 = 0;
						int grp = getGroupNum(val);
						TransPDetail[] temp = inv.getTransPDetails();
						for (int i = 0; i < temp.Length; i++)
							if (temp[i].getCat() == grp)
								if (onlyPatientAmountsOnCategoriesToolStripMenuItem.Checked)
									val2 += temp[i].getPat();
								else
									val2 += temp[i].getTot();
						return NORMETOAdmin.displayMoney(val2, false);
					}
					catch (Exception e)
					{
						MessageBox.Show("Possible error: " + e);
					}
					break;
				case 4:
					// Type 4 counts the quantity of the invoice's transactions whose billing code
					// belongs to the group named after the "Qnt " prefix.
					int grp2 = getGroupNum(val, true);
					int val3 = 0;
					for (int i = 0; i < inv.trans.Count; i++)
					{
						Trans t = inv.trans[i];
						if (getBillGroup(t.bc, bills) == grp2)
							val3 += t.getQuant();
					}
					return val3 + "";
				case 5:
					return getScheduleInfo(val, inv.acctid);
				default:
					break;
			}
			// Also returned after a type 1 name that matches no item, or after the error box for a
			// category column.
			return "unknown";
		}
		/// <summary>
		/// Fills an appointment column from the account's latest schedule in the range, ordered by
		/// date and then time; gives "" when the account has none. The column name is matched
		/// against apptsLV items by position, as listView8 is matched in getDataTypeVal.
		/// </summary>
		private string getScheduleInfo(string val, int acctid)
		{
			Schedule[] list = getSchedules(acctid);
			if (list == null || list.Length == 0)
				return "";
			int i = 0;
			var sched = list.OrderBy(q => q.date).ThenBy(q => q.time).Last();
			if (val.Equals(apptsLV.Items[i++].Text))
				return NORMETOAdmin.displayDate(sched.date);
			else if (val.Equals(apptsLV.Items[i++].Text))
				return NORMETOAdmin.displayTime(sched.time);
			else if (val.Equals(apptsLV.Items[i++].Text))
				return sched.getSchedStatusStr();
			else if (val.Equals(apptsLV.Items[i++].Text))
				return Schedule.getSchedType(stypes, sched.Typec);
			else if (val.Equals(apptsLV.Items[i++].Text))
				return sched.alerts;
			else if (val.Equals(apptsLV.Items[i++].Text))
				return sched.duration + "";
			else if (val.Equals(apptsLV.Items[i++].Text))
				return sched.notes;
			else if (val.Equals(apptsLV.Items[i++].Text))
				return sched.locid + "";
			else if (val.Equals(apptsLV.Items[i++].Text))
				return sched.isOnlineAppt() ? "On-line" : "In-Store";
			else if (val.Equals(apptsLV.Items[i++].Text))
				return sched.referral;
			return "";
		}
		/// <summary>
		/// Reads appointment types from the ini data on first use and keeps them for later calls.
		/// </summary>
		public ScheduleApptType[] stypes {
			get {
				if (_stypes == null)
				{
					string temp = admin.getINIData(NORMETOAdmin.INI_FID_Types.EappointApptTypes);
					_stypes = ScheduleApptType.getScheduleApptTypes(temp);
				}
				return _stypes;
			}
		}
		/// <summary>
		/// Loads every schedule in the report range on the first call and filters the cached array
		/// by account on each call.
		/// </summary>
		private Schedule[] getSchedules(int acctid)
		{
			if (scheds == null)
			{
				scheds = admin.getAllScheds(day, eday, 0, 0, out AuditLog_RecordAction.AddWrapper alAddWrap);
			}
			return scheds.Where(s => s.acctid == acctid).ToArray();
		}
		/// <summary>
		/// Cell values for a payment row in the ungrouped view. The type 1 tests follow the same 33
		/// listView8 positions as the invoice overload, and fields that have no meaning for a
		/// payment return "".
		/// </summary>
		public string getDataTypeVal(string id, TransP t)
		{
			int dotLoc = id.IndexOf(',');
			int type = int.Parse(id.Substring(dotLoc + 1, 1));
			string val = id.Substring(dotLoc + 3);
			switch (type)
			{
				case 1:
					int j = 0;
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayDate(t.day);
					AuditLog_RecordAction.AddWrapper alAddWrap = null;
					if (val.Equals(listView8.Items[j++].Text)) return admin.getPatientName(t.acctid, out alAddWrap);
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.getPaid(), false);
					// The payment's own balances are subtracted, so a payment stored with a
					// negative balance shows as a positive amount; for a non-money entry the paid
					// columns show 0 and the adjustments column shows the amount.
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.isMoney() ? -t.pat_bal : 0, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.isMoney() ? -t.ins_bal : 0, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(!t.isMoney() ? -t.pat_bal - t.ins_bal : 0, false);
					if (val.Equals(listView8.Items[j++].Text)) return t.invoiceid + "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(admin.getPatBalance(t.acctid, out alAddWrap), false);
					if (val.Equals(listView8.Items[j++].Text)) return ((TransP.TransPTypes)t.type).ToString();
					// The type code chooses which tender column shows the amount: 0 for cash, 2 or
					// 3 for check, 1, 22 or 26 for card; other columns stay blank.
					if (val.Equals(listView8.Items[j++].Text)) return t.type == 0 ? NORMETOAdmin.displayMoney(-t.pat_bal - t.ins_bal, false) : "";
					if (val.Equals(listView8.Items[j++].Text)) return t.type == 2 || t.type == 3 ? NORMETOAdmin.displayMoney(-t.pat_bal - t.ins_bal, false) : "";
					if (val.Equals(listView8.Items[j++].Text)) return t.type == 1 || t.type == 22 || t.type == 26 ? NORMETOAdmin.displayMoney(-t.pat_bal - t.ins_bal, false) : "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(-t.ins_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return getEmpName(t.empid);
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return t.getDesc();
					if (val.Equals(listView8.Items[j++].Text)) return "";
                    if (val.Equals(listView8.Items[j++].Text)) return t.locid + "";
					if (val.Equals(listView8.Items[j++].Text)) return t.type == 22 ? NORMETOAdmin.displayMoney(-t.pat_bal - t.ins_bal, false) : "";
					if (val.Equals(listView8.Items[j++].Text)) return t.type == 21 || t.type == 25 ? NORMETOAdmin.displayMoney(-t.pat_bal - t.ins_bal, false) : "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return t.acctid + "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayDate(admin.getPatBday(t.acctid, out alAddWrap));
					break;
				case 2:
					return t.getCreditCardType();
				case 3:
					try
					{
						long val2 = 0;
						int grp = getGroupNum(val);
						TransPDetail[] temp = t.getTransPDetails();
						for (int i = 0; i < temp.Length; i++)
							if (temp[i].getCat() == grp)
								if (onlyPatientAmountsOnCategoriesToolStripMenuItem.Checked)
									val2 += temp[i].getPat();
								else
									val2 += temp[i].getTot();
						return NORMETOAdmin.displayMoney(val2, false);
					}
					catch (Exception e)
					{
						MessageBox.Show("Possible error: " + e);
					}
					break;
				case 4:
					// Group quantities are counted from transactions only, so a payment row leaves
					// them blank.
					return "";
				case 5:
					return getScheduleInfo(val, t.acctid);
				default:
					break;
			}
			return "unknown";
		}
		/// <summary>
		/// Cell values for a transaction row in the ungrouped view; inv is passed only so diagnosis
		/// codes can be looked up. Depends on createRow copying the invoice's account, location,
		/// employee and date onto t first.
		/// </summary>
		public string getDataTypeVal(string id, Trans t, Invoice inv)
		{
			int dotLoc = id.IndexOf(',');
			int type = int.Parse(id.Substring(dotLoc + 1, 1));
			string val = id.Substring(dotLoc + 3);
			switch (type)
			{
				case 1:
					int j = 0;
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayDate(t.invoicedt);
					AuditLog_RecordAction.AddWrapper alAddWrap = null;
					if (val.Equals(listView8.Items[j++].Text)) return admin.getPatientName(t.acctid, out alAddWrap);
					if (val.Equals(listView8.Items[j++].Text)) return t.get_HCFACPT();
					if (val.Equals(listView8.Items[j++].Text)) return t.bc;
					// The transaction's fee columns come from its patient and insurance balances:
					// total, patient part and insurance part, each for both the list and the total
					// column.
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.pat_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.pat_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.ins_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.ins_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return t.invoiceid + "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(admin.getPatBalance(t.acctid, out alAddWrap), false);
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayMoney(t.ins_bal, false);
					if (val.Equals(listView8.Items[j++].Text)) return getEmpName(t.in_empid);
					if (val.Equals(listView8.Items[j++].Text)) return getEmpName(t.empid);
					if (val.Equals(listView8.Items[j++].Text)) return t.Description;
					// A single transaction looks up its own UPC, so frame info and purchase price
					// each give at most one entry.
					if (val.Equals(listView8.Items[j++].Text)) return getFrameInfo(new long[] { t.getUPC() });
                    if (val.Equals(listView8.Items[j++].Text)) return t.locid + "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return "";
					if (val.Equals(listView8.Items[j++].Text)) return getPurchasePrice(new long[] { t.getUPC() });
					if (val.Equals(listView8.Items[j++].Text)) return string.Join(",", t.getDiagCodes(inv));
					if (val.Equals(listView8.Items[j++].Text)) return t.acctid + "";
					if (val.Equals(listView8.Items[j++].Text)) return NORMETOAdmin.displayDate(admin.getPatBday(t.acctid, out alAddWrap));
					break;
				case 2:
					// Card type and category columns show "" for transactions.
					return "";
				case 3:
					return "";
				case 4:
					int grp2 = getGroupNum(val, true);
					int val3 = 0;
					if (getBillGroup(t.bc, bills) == grp2)
						val3 += t.getQuant();
					return val3 + "";
				case 5:
					return getScheduleInfo(val, t.acctid);
			}
			return "unknown";
		}
        /// <summary>
        /// Works out how payment p divides among its invoice's transactions without saving
        /// anything. Returns an empty array when p is voided, its invoice is missing or voided, or
        /// p has no patient or insurance amount; alAddWrapList gets the audit wrappers from the
        /// invoice load.
        /// </summary>
        public static TransPDetail[] getDetailXML(TransP p, NORMETOAdmin admin, Billing[] bills, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
		{
            alAddWrapList = null;
            if (p.isVoided())
			{
				return new TransPDetail[0];
			}
			Invoice inv = admin.getInvoiceWithTrans(p.invoiceid, out alAddWrapList);
			if (inv == null)
				return new TransPDetail[0];
			if (inv.void_date != null)
			{
				return new TransPDetail[0];
			}
			long extra = 0;
			List<TransPDetail> pd_list = new List<TransPDetail>();
			if (p.pat_bal == 0 && p.ins_bal == 0)
			{
				return new TransPDetail[0];
			}
			// Takes away the splits of every other non-voided payment on the invoice from the
			// transactions with the same billing code, so only what is still open is left to match
			// against p.
			for (int i = 0; i < inv.pays.Count; i++)
			{
				TransP p2 = inv.pays[i];
				if (p2.transid != p.transid && p2.isVoided() == false)
				{
					TransPDetail[] details = null;
					// For an insurance-to-patient transfer, each detail is rebuilt with both
					// amounts negated and placed in the opposite slots, so the transfer moves the
					// balance from one side to the other.
					if (p2.isTransferInsToPat())
					{
						TransPDetail[] temp = p2.getTransPDetails();
						if (temp.Length == 0 && p2.pat_bal+p2.ins_bal!=0)
						{
							MessageBox.Show("Insurance To Patient Transfer Details Must Be Assigned For Them To Become Options");
						}
						for (int j = 0; j < temp.Length; j++)
						{
							temp[j] = new TransPDetail(
								inv.acctid,
								inv.date,
								-temp[j].getIns(),
								-temp[j].getPat(),
								temp[j].getBC(),
								temp[j].getCat(),
								temp[j].getCPT(),
								temp[j].getOptID());
						}
						details = temp;
					}
					else
					{
						details = p2.getTransPDetails();
					}
					for (int j = 0; j < details.Length; j++)
					{
						for (int k = 0; k < inv.trans.Count; k++)
						{
							Trans t = (Trans)inv.trans[k];
							if ((t.pat_bal > 0 || t.ins_bal > 0) && string.Equals(t.bc, details[j].getBC()))
							{
								t.pat_bal -= details[j].getPat();
								t.ins_bal -= details[j].getIns();
							}
						}
					}
				}
			}
			// First looks for one transaction whose open patient balance equals the payment's
			// patient amount (j 0) or whose insurance balance equals its insurance amount (j 1); a
			// match on the insurance side replaces one found on the patient side.
			Trans hit = null;
			for (int j = 0; j < 2; j++)
			{
				long val = 0;
				if (j == 0)
				{
					val = -p.pat_bal;
				}
				else
				{
					val = -p.ins_bal;
				}
				if (val != 0)
				{
					for (int k = 0; k < inv.trans.Count; k++)
					{
						Trans t = (Trans)inv.trans[k];
						if (j == 0)
						{
							if (t.pat_bal == val)
							{
								hit = t;
								break;
							}
						}
						else
						{
							if (t.ins_bal == val)
							{
								hit = t;
								break;
							}
						}

                    }
				}
			}
			// With a match, the whole payment is assigned to that one transaction under its
			// billing group.
			if (hit != null)
			{
				pd_list.Add(new TransPDetail(
					inv.acctid,
					inv.date,
					-p.pat_bal,
					-p.ins_bal,
					hit.bc,
					getBillGroup(hit.bc, bills),
					CNIcomponent.getStrFromXML(hit.xml, "b"),
					hit.optiid));
				extra = 0;
			}
			else
			{
				// Without a match, each side of the payment is spread over the transactions in
				// order. Example: payment patient amount 100, transactions owing 60 and 70: the
				// first gets 60, the second is capped at 100 - 60 = 40, and the loop ends when
				// nothing is left.
				for (int j = 0; j < 2; j++)
				{
					long bal = 0;
					if (j == 0)
					{
						bal = -p.pat_bal;
					}
					else
					{
						bal = -p.ins_bal;
					}
					if (bal != 0)
					{
						long temp2 = 0;
						for (int k = 0; k < inv.trans.Count && bal - temp2 > 0; k++)
						{
							long val = 0;
							Trans t = (Trans)inv.trans[k];
							if (j == 0)
							{
								val = t.pat_bal;
							}
							else
							{
								val = t.ins_bal;
							}
							int bid = getBillGroup(t.bc, bills);
							string temp3 = t.getValue("b");
							if (temp3 == null)
							{
								temp3 = "";
							}
							if (temp2 + val > bal)
							{
								val = bal - temp2;
								if (j == 0)
								{
									pd_list.Add(new TransPDetail(
										inv.acctid,
										inv.date,
										val,
										0,
										t.bc,
										bid,
										temp3,
										t.optiid));
								}
								else
								{
									pd_list.Add(new TransPDetail(
										inv.acctid,
										inv.date,
										0,
										val,
										t.bc,
										bid,
										temp3,
										t.optiid));
								}
								temp2 += val;

							}
							else
							{
								temp2 += val;
								if (j == 0)
								{
									pd_list.Add(new TransPDetail(
										inv.acctid,
										inv.date,
										val,
										0,
										t.bc,
										bid,
										temp3,
										t.optiid));
								}
								else
								{
									pd_list.Add(new TransPDetail(
										inv.acctid,
										inv.date,
										0,
										val,
										t.bc,
										bid,
										temp3,
										t.optiid));
								}
							}
						}
						// Whatever the transactions cannot absorb is kept as extra, e.g. 20 when
						// they owe only 80 of 100; the value is set for each side with a nonzero
						// amount, so the insurance side overwrites the patient side's leftover.
						extra = bal - temp2;
					}
				}
			}
			// A leftover becomes a detail with code "NA" and label "Unknown"; the sign of
			// p.ins_bal decides which of the two amount slots gets it.
			if (extra != 0)
			{
				if (p.ins_bal > 0)
				{
					pd_list.Add(new TransPDetail(0, extra, "NA", 0, "Unknown", 0));
				}
				else
				{
					pd_list.Add(new TransPDetail(extra, 0, "NA", 0, "Unknown", 0));
				}
			}
			if (pd_list.Count == 0)
			{
				return new TransPDetail[0];
			}
			return pd_list.ToArray();
		}
		/// <summary>
		/// Returns initials for an employee id, or "" for id 0. The full employee list is loaded
		/// once; ids not in it are looked up one by one, and "NA" is given if that lookup finds no
		/// initials.
		/// </summary>
		public virtual string getEmpName(int empid)
		{
			if (empid == 0)
			{
				return "";
			}
			if (emps == null)
			{
				emps = admin.getAllEmps();
			}
			for (int i = 0; i < emps.Length; i++)
			{
				if (emps[i].empid == empid)
				{
					return emps[i].initials;
				}
			}
			Employee emp = admin.getEmployee(empid);
			if (emp != null && emp.initials!=null)
			{
				return emp.initials;
			}
			return "NA";
		}
		/// <summary>
		/// Describes each frame UPC as "upc manufacturer name eye color", joined with commas; 0
		/// gives "NONE" and a UPC missing from the catalogue gives the text shown with the number.
		/// </summary>
		public virtual string getFrameInfo(long[] vals)
		{
			if (vals.Length == 0)
			{
				return "";
			}
			if (frames == null)
			{
				frames = admin.getAllFrames(false);
			}

			StringBuilder build = new StringBuilder();

			for (int i = 0; i < vals.Length; i++)
			{
				if (vals[i] == 0)
				{
					build.Append("NONE,");
				}
				else
				{
					Frame f = null;
					for (int j = 0; j < frames.Length; j++)
					{
						if (frames[j].UpcNum==vals[i])
						{
							f = frames[j];
							break;
						}
					}
					if (f == null)
					{
						build.Append("UNKOWN " + vals[i] + ",");
					}
					else
					{
						build.Append(f.UpcNum + " " + f.manufacturer + " " + f.name + " " + f.eye + " " + f.color + ",");
					}
				}
			}
			if (build.Length == 0)
			{
				return "";
			}
			// Drops the trailing comma left by the last entry.
			build.Length--;
			return build.ToString();
		}
		/// <summary>
		/// Lists purchase prices for the given UPCs, comma-joined; zero UPCs and frames missing
		/// from the catalogue add nothing, so an empty string can come back even for a non-empty
		/// input.
		/// </summary>
		public virtual string getPurchasePrice(long[] vals)
		{
			if (vals.Length == 0)
			{
				return "";
			}
			if (frames == null)
			{
				frames = admin.getAllFrames(false);
			}

			StringBuilder build = new StringBuilder();

			for (int i = 0; i < vals.Length; i++)
			{
				if (vals[i] == 0)
				{
				}
				else
				{
					Frame f = null;
					for (int j = 0; j < frames.Length; j++)
					{
						if (frames[j].UpcNum==vals[i])
						{
							f = frames[j];
							break;
						}
					}
					if (f != null)
					{
						build.Append(NORMETOAdmin.displayMoney(f.pprice, false) + ',');
					}
				}
			}
			if (build.Length == 0)
			{
				return "";
			}
			build.Length--;
			return build.ToString();
		}
		public virtual int getGroupNum(string temp)
		{
			return getGroupNum(temp, false);
		}
		/// <summary>
		/// Maps a group name to its number through grptypes; with qnt set, the four-character "Qnt
		/// " prefix is removed first. Example: "Frames" against the entry "3,Frames" cuts off the
		/// name and comma to leave "3" and returns 3; no match or unparseable text gives 0.
		/// </summary>
		public virtual int getGroupNum(string temp, bool qnt)
		{
			if (qnt)
			{
				temp = temp.Substring(4);
			}
			if (temp == null || !temp.Equals(" None"))
			{
				for (int i = 0; i < grptypes.Length; i++)
				{
					if (grptypes[i].EndsWith("," + temp))
					{
						string temp1 = grptypes[i].Substring(0, grptypes[i].Length - temp.Length - 1);
						if (temp1.EndsWith(","))
						{
							temp1 = temp1.Substring(0, temp1.Length - 1);
						}
						try
						{
							return int.Parse(temp1);
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Always "NA" here; virtual so a subclass can supply a payment type.
		/// </summary>
		public virtual string getPType(Invoice @in)
		{
			return "NA";
		}
		private void InitializeComponent()
		{
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Date");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Time");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Status");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Type");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Alerts");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Duration");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Notes");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Location ID");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("On-Line");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("Referral");
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("Date");
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("Patient");
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("Service Codes");
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("Billing Codes");
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("Fees");
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem("Fees Total");
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem("Fees Pat");
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem("Fees Pat Total");
            System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem("Fees Ins");
            System.Windows.Forms.ListViewItem listViewItem20 = new System.Windows.Forms.ListViewItem("Fees Ins Total");
            System.Windows.Forms.ListViewItem listViewItem21 = new System.Windows.Forms.ListViewItem("Paid");
            System.Windows.Forms.ListViewItem listViewItem22 = new System.Windows.Forms.ListViewItem("Paid Pat");
            System.Windows.Forms.ListViewItem listViewItem23 = new System.Windows.Forms.ListViewItem("Paid Ins");
            System.Windows.Forms.ListViewItem listViewItem24 = new System.Windows.Forms.ListViewItem("Adjustments");
            System.Windows.Forms.ListViewItem listViewItem25 = new System.Windows.Forms.ListViewItem("Invoice");
            System.Windows.Forms.ListViewItem listViewItem26 = new System.Windows.Forms.ListViewItem("Balance");
            System.Windows.Forms.ListViewItem listViewItem27 = new System.Windows.Forms.ListViewItem("Prev Balance");
            System.Windows.Forms.ListViewItem listViewItem28 = new System.Windows.Forms.ListViewItem("P Type");
            System.Windows.Forms.ListViewItem listViewItem29 = new System.Windows.Forms.ListViewItem("Cash");
            System.Windows.Forms.ListViewItem listViewItem30 = new System.Windows.Forms.ListViewItem("Check");
            System.Windows.Forms.ListViewItem listViewItem31 = new System.Windows.Forms.ListViewItem("Credit Card");
            System.Windows.Forms.ListViewItem listViewItem32 = new System.Windows.Forms.ListViewItem("Insurance Paid");
            System.Windows.Forms.ListViewItem listViewItem33 = new System.Windows.Forms.ListViewItem("Doctor");
            System.Windows.Forms.ListViewItem listViewItem34 = new System.Windows.Forms.ListViewItem("Sales Person");
            System.Windows.Forms.ListViewItem listViewItem35 = new System.Windows.Forms.ListViewItem("Descriptions");
            System.Windows.Forms.ListViewItem listViewItem36 = new System.Windows.Forms.ListViewItem("Frame Info");
            System.Windows.Forms.ListViewItem listViewItem37 = new System.Windows.Forms.ListViewItem("Loc ID");
            System.Windows.Forms.ListViewItem listViewItem38 = new System.Windows.Forms.ListViewItem("INS CC");
            System.Windows.Forms.ListViewItem listViewItem39 = new System.Windows.Forms.ListViewItem("EFT");
            System.Windows.Forms.ListViewItem listViewItem40 = new System.Windows.Forms.ListViewItem("Purchase Price");
            System.Windows.Forms.ListViewItem listViewItem41 = new System.Windows.Forms.ListViewItem("Diag Codes");
            System.Windows.Forms.ListViewItem listViewItem42 = new System.Windows.Forms.ListViewItem("Acct ID");
            System.Windows.Forms.ListViewItem listViewItem43 = new System.Windows.Forms.ListViewItem("Date of Birth");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_lc));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.customizeReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.listView3 = new normeto.libs.NORMETOListView();
            this.listView4 = new normeto.libs.NORMETOListView();
            this.listView5 = new normeto.libs.NORMETOListView();
            this.listView6 = new normeto.libs.NORMETOListView();
            this.listView7 = new normeto.libs.NORMETOListView();
            this.listView8 = new normeto.libs.NORMETOListView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.onlyPatientAmountsOnCategoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.printPortraitModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.regenerateCategoriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.chkDoNotGroup = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioAll = new System.Windows.Forms.RadioButton();
            this.radioPay = new System.Windows.Forms.RadioButton();
            this.radioTrans = new System.Windows.Forms.RadioButton();
            this.apptsLV = new normeto.libs.NORMETOListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.saveColumnWidthsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(387, 242);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(133, 268);
            this.listView1.TabIndex = 77;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // listView3
            // 
            this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.HideSelection = false;
            this.listView3.Location = new System.Drawing.Point(8, 24);
            this.listView3.Name = "listView3";
            this.listView3.ShowGroups = false;
            this.listView3.Size = new System.Drawing.Size(924, 463);
            this.listView3.TabIndex = 85;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = System.Windows.Forms.View.Details;
            this.listView3.Visible = false;
            this.listView3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
            this.listView3.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView3_ColumnWidthChanged);
            this.listView3.SelectedIndexChanged += new System.EventHandler(this.listView3_SelectedIndexChanged);
            this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
            // 
            // listView4
            // 
            this.listView4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView4.FullRowSelect = true;
            this.listView4.GridLines = true;
            this.listView4.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView4.HideSelection = false;
            this.listView4.Location = new System.Drawing.Point(8, 506);
            this.listView4.Name = "listView4";
            this.listView4.ShowGroups = false;
            this.listView4.Size = new System.Drawing.Size(924, 42);
            this.listView4.TabIndex = 86;
            this.listView4.UseCompatibleStateImageBehavior = false;
            this.listView4.View = System.Windows.Forms.View.Details;
            this.listView4.Visible = false;
            this.listView4.MarginChanged += new System.EventHandler(this.listView4_MarginChanged);
            // 
            // listView5
            // 
            this.listView5.CheckBoxes = true;
            this.listView5.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader15});
            this.listView5.GridLines = true;
            this.listView5.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView5.HideSelection = false;
            this.listView5.Location = new System.Drawing.Point(203, 12);
            this.listView5.Name = "listView5";
            this.listView5.Size = new System.Drawing.Size(181, 224);
            this.listView5.TabIndex = 66;
            this.listView5.UseCompatibleStateImageBehavior = false;
            this.listView5.View = System.Windows.Forms.View.Details;
            // 
            // listView6
            // 
            this.listView6.CheckBoxes = true;
            this.listView6.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16});
            this.listView6.GridLines = true;
            this.listView6.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView6.HideSelection = false;
            this.listView6.Location = new System.Drawing.Point(203, 242);
            this.listView6.Name = "listView6";
            this.listView6.Size = new System.Drawing.Size(181, 268);
            this.listView6.TabIndex = 67;
            this.listView6.UseCompatibleStateImageBehavior = false;
            this.listView6.View = System.Windows.Forms.View.Details;
            // 
            // listView7
            // 
            this.listView7.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView7.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader17,
            this.columnHeader18});
            this.listView7.FullRowSelect = true;
            this.listView7.GridLines = true;
            this.listView7.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView7.HideSelection = false;
            this.listView7.Location = new System.Drawing.Point(526, 12);
            this.listView7.MultiSelect = false;
            this.listView7.Name = "listView7";
            this.listView7.Size = new System.Drawing.Size(244, 494);
            this.listView7.TabIndex = 68;
            this.listView7.UseCompatibleStateImageBehavior = false;
            this.listView7.View = System.Windows.Forms.View.Details;
            this.listView7.SelectedIndexChanged += new System.EventHandler(this.listView7_SelectedIndexChanged);
            // 
            // listView8
            // 
            this.listView8.CheckBoxes = true;
            this.listView8.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader19});
            this.listView8.GridLines = true;
            this.listView8.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView8.HideSelection = false;
            listViewItem11.StateImageIndex = 0;
            listViewItem12.StateImageIndex = 0;
            listViewItem13.StateImageIndex = 0;
            listViewItem14.StateImageIndex = 0;
            listViewItem15.StateImageIndex = 0;
            listViewItem16.StateImageIndex = 0;
            listViewItem17.StateImageIndex = 0;
            listViewItem18.StateImageIndex = 0;
            listViewItem19.StateImageIndex = 0;
            listViewItem20.StateImageIndex = 0;
            listViewItem21.StateImageIndex = 0;
            listViewItem22.StateImageIndex = 0;
            listViewItem23.StateImageIndex = 0;
            listViewItem24.StateImageIndex = 0;
            listViewItem25.StateImageIndex = 0;
            listViewItem26.StateImageIndex = 0;
            listViewItem27.StateImageIndex = 0;
            listViewItem28.StateImageIndex = 0;
            listViewItem29.StateImageIndex = 0;
            listViewItem30.StateImageIndex = 0;
            listViewItem31.StateImageIndex = 0;
            listViewItem32.StateImageIndex = 0;
            listViewItem33.StateImageIndex = 0;
            listViewItem34.StateImageIndex = 0;
            listViewItem35.StateImageIndex = 0;
            listViewItem36.StateImageIndex = 0;
            listViewItem37.StateImageIndex = 0;
            listViewItem38.StateImageIndex = 0;
            listViewItem39.StateImageIndex = 0;
            listViewItem40.StateImageIndex = 0;
            listViewItem41.StateImageIndex = 0;
            listViewItem42.StateImageIndex = 0;
            listViewItem43.StateImageIndex = 0;
            this.listView8.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem11,
            listViewItem12,
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18,
            listViewItem19,
            listViewItem20,
            listViewItem21,
            listViewItem22,
            listViewItem23,
            listViewItem24,
            listViewItem25,
            listViewItem26,
            listViewItem27,
            listViewItem28,
            listViewItem29,
            listViewItem30,
            listViewItem31,
            listViewItem32,
            listViewItem33,
            listViewItem34,
            listViewItem35,
            listViewItem36,
            listViewItem37,
            listViewItem38,
            listViewItem39,
            listViewItem40,
            listViewItem41,
            listViewItem42,
            listViewItem43});
            this.listView8.Location = new System.Drawing.Point(16, 12);
            this.listView8.Name = "listView8";
            this.listView8.Size = new System.Drawing.Size(181, 466);
            this.listView8.TabIndex = 74;
            this.listView8.UseCompatibleStateImageBehavior = false;
            this.listView8.View = System.Windows.Forms.View.Details;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(940, 24);
            this.menuStrip1.TabIndex = 87;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(779, 121);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(58, 22);
            this.numericUpDown1.TabIndex = 73;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // onlyPatientAmountsOnCategoriesToolStripMenuItem
            // 
            this.onlyPatientAmountsOnCategoriesToolStripMenuItem.Name = "onlyPatientAmountsOnCategoriesToolStripMenuItem";
            this.onlyPatientAmountsOnCategoriesToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.onlyPatientAmountsOnCategoriesToolStripMenuItem.Text = "Only Patient Amounts on Categories";
            this.onlyPatientAmountsOnCategoriesToolStripMenuItem.Click += new System.EventHandler(this.onlyPatientAmountsOnCategoriesToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customizeReportToolStripMenuItem,
            this.saveColumnWidthsToolStripMenuItem,
            this.onlyPatientAmountsOnCategoriesToolStripMenuItem,
            this.regenerateCategoriesToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.apptsLV);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.button9);
            this.panel1.Controls.Add(this.listView1);
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.listView8);
            this.panel1.Controls.Add(this.numericUpDown1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.listView7);
            this.panel1.Controls.Add(this.listView6);
            this.panel1.Controls.Add(this.listView5);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.chkDoNotGroup);
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(940, 533);
            this.panel1.TabIndex = 88;
            this.panel1.Visible = false;
            // 
            // printPortraitModeToolStripMenuItem
            // 
            this.printPortraitModeToolStripMenuItem.Name = "printPortraitModeToolStripMenuItem";
            this.printPortraitModeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.printPortraitModeToolStripMenuItem.Text = "Print Portrait Mode";
            this.printPortraitModeToolStripMenuItem.Click += new System.EventHandler(this.printPortraitModeToolStripMenuItem_Click);
            // 
            // printToFileToolStripMenuItem
            // 
            this.printToFileToolStripMenuItem.Name = "printToFileToolStripMenuItem";
            this.printToFileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Shift)));
            this.printToFileToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.printToFileToolStripMenuItem.Text = "Print to File";
            this.printToFileToolStripMenuItem.Click += new System.EventHandler(this.printToFileToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.printToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(126, 99);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(586, 23);
            this.progressBar1.TabIndex = 80;
            // 
            // regenerateCategoriesToolStripMenuItem
            // 
            this.regenerateCategoriesToolStripMenuItem.Name = "regenerateCategoriesToolStripMenuItem";
            this.regenerateCategoriesToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.regenerateCategoriesToolStripMenuItem.Text = "Regenerate Categories";
            this.regenerateCategoriesToolStripMenuItem.Click += new System.EventHandler(this.regenerateCategoriesToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(184, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = "Payment Report for";
            this.label1.Visible = false;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Items.AddRange(new object[] {
            "All"});
            this.comboBox1.Location = new System.Drawing.Point(320, 32);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(248, 27);
            this.comboBox1.TabIndex = 56;
            this.comboBox1.Visible = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(576, 24);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 24);
            this.button1.TabIndex = 57;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label39
            // 
            this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new System.Drawing.Point(12, 27);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(160, 48);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            this.label39.Visible = false;
            // 
            // label43
            // 
            this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.label43.ForeColor = System.Drawing.Color.Red;
            this.label43.Location = new System.Drawing.Point(272, 64);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(248, 23);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(802, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(130, 23);
            this.button2.TabIndex = 65;
            this.button2.Text = "Back to Report";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Enabled = false;
            this.button3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(576, 48);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(112, 24);
            this.button3.TabIndex = 78;
            this.button3.Text = "Print to File";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(776, 54);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(27, 23);
            this.button4.TabIndex = 69;
            this.button4.Text = "^";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(776, 76);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(27, 23);
            this.button5.TabIndex = 70;
            this.button5.Text = "v";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.Navy;
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(773, 256);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(156, 23);
            this.button6.TabIndex = 75;
            this.button6.Text = "Save Customizations";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.Navy;
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(843, 121);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(77, 23);
            this.button7.TabIndex = 76;
            this.button7.Text = "Clear All";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.BackColor = System.Drawing.Color.Navy;
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.Location = new System.Drawing.Point(787, 511);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(130, 23);
            this.button8.TabIndex = 77;
            this.button8.Text = "Invoke Test";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Visible = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button9
            // 
            this.button9.BackColor = System.Drawing.Color.Navy;
            this.button9.ForeColor = System.Drawing.Color.White;
            this.button9.Location = new System.Drawing.Point(809, 75);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(71, 23);
            this.button9.TabIndex = 78;
            this.button9.Text = "Remove";
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Group Quant";
            this.columnHeader1.Width = 108;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Credit Card Types";
            this.columnHeader15.Width = 156;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Groups";
            this.columnHeader16.Width = 156;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Column Order";
            this.columnHeader17.Width = 156;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Width";
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "General";
            this.columnHeader19.Width = 156;
            // 
            // customizeReportToolStripMenuItem
            // 
            this.customizeReportToolStripMenuItem.Name = "customizeReportToolStripMenuItem";
            this.customizeReportToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.customizeReportToolStripMenuItem.Text = "Customize Report";
            this.customizeReportToolStripMenuItem.Click += new System.EventHandler(this.customizeReportToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToFileToolStripMenuItem,
            this.printToolStripMenuItem,
            this.printPortraitModeToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(776, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 16);
            this.label2.TabIndex = 72;
            this.label2.Text = "Width:";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 487);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 16);
            this.label3.TabIndex = 89;
            this.label3.Text = "Selected Item Totals";
            // 
            // chkDoNotGroup
            // 
            this.chkDoNotGroup.AutoSize = true;
            this.chkDoNotGroup.Location = new System.Drawing.Point(773, 149);
            this.chkDoNotGroup.Name = "chkDoNotGroup";
            this.chkDoNotGroup.Size = new System.Drawing.Size(169, 20);
            this.chkDoNotGroup.TabIndex = 79;
            this.chkDoNotGroup.Text = "Do Not Group By Invoice";
            this.chkDoNotGroup.UseVisualStyleBackColor = true;
            this.chkDoNotGroup.CheckedChanged += new System.EventHandler(this.chkDoNotGroup_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioAll);
            this.panel2.Controls.Add(this.radioPay);
            this.panel2.Controls.Add(this.radioTrans);
            this.panel2.Location = new System.Drawing.Point(773, 175);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(164, 61);
            this.panel2.TabIndex = 80;
            this.panel2.Visible = false;
            // 
            // radioAll
            // 
            this.radioAll.AutoSize = true;
            this.radioAll.Checked = true;
            this.radioAll.Location = new System.Drawing.Point(6, 0);
            this.radioAll.Name = "radioAll";
            this.radioAll.Size = new System.Drawing.Size(41, 20);
            this.radioAll.TabIndex = 2;
            this.radioAll.TabStop = true;
            this.radioAll.Text = "All";
            this.radioAll.UseVisualStyleBackColor = true;
            // 
            // radioPay
            // 
            this.radioPay.AutoSize = true;
            this.radioPay.Location = new System.Drawing.Point(6, 40);
            this.radioPay.Name = "radioPay";
            this.radioPay.Size = new System.Drawing.Size(116, 20);
            this.radioPay.TabIndex = 1;
            this.radioPay.Text = "Payments Only";
            this.radioPay.UseVisualStyleBackColor = true;
            // 
            // radioTrans
            // 
            this.radioTrans.AutoSize = true;
            this.radioTrans.Location = new System.Drawing.Point(6, 19);
            this.radioTrans.Name = "radioTrans";
            this.radioTrans.Size = new System.Drawing.Size(124, 20);
            this.radioTrans.TabIndex = 0;
            this.radioTrans.Text = "Transaction Only";
            this.radioTrans.UseVisualStyleBackColor = true;
            // 
            // apptsLV
            // 
            this.apptsLV.CheckBoxes = true;
            this.apptsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.apptsLV.GridLines = true;
            this.apptsLV.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.apptsLV.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            listViewItem9.StateImageIndex = 0;
            listViewItem10.StateImageIndex = 0;
            this.apptsLV.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10});
            this.apptsLV.Location = new System.Drawing.Point(387, 12);
            this.apptsLV.Name = "apptsLV";
            this.apptsLV.Size = new System.Drawing.Size(133, 224);
            this.apptsLV.TabIndex = 81;
            this.apptsLV.UseCompatibleStateImageBehavior = false;
            this.apptsLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Appointment";
            this.columnHeader2.Width = 106;
            // 
            // saveColumnWidthsToolStripMenuItem
            // 
            this.saveColumnWidthsToolStripMenuItem.Name = "saveColumnWidthsToolStripMenuItem";
            this.saveColumnWidthsToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.saveColumnWidthsToolStripMenuItem.Text = "Save Column Widths";
            this.saveColumnWidthsToolStripMenuItem.Click += new System.EventHandler(this.saveColumnWidthsToolStripMenuItem_Click);
            // 
            // repPage_lc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(940, 552);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listView4);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.listView3);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "repPage_lc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Invoice Report";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		/// <summary>
		/// The quantity list, appointment list, groups list and general list all send their check
		/// changes to listView5_ItemChecked, which works out the source list itself.
		/// </summary>
		private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			listView5_ItemChecked(sender, e);
		}
		private void apptsLV_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			listView5_ItemChecked(sender, e);
		}
		/// <summary>
		/// Copies a width change from the report grid to the totals grid. The other grid's handler
		/// is detached around the change so that the two handlers do not call each other back and
		/// forth.
		/// </summary>
		private void listView3_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			try
			{
				int col = e.ColumnIndex;
				listView4.ColumnWidthChanged -= new ColumnWidthChangedEventHandler(listView4_ColumnWidthChanged);
				if (listView4.Columns.Count > col && listView3.Columns.Count > col)
					listView4.Columns[col].Width = listView3.Columns[col].Width;
				listView4.ColumnWidthChanged += new ColumnWidthChangedEventHandler(listView4_ColumnWidthChanged);
			}
			catch (Exception) { }
		}
		/// <summary>
		/// Opens the main patient window for the invoice behind a double-clicked row; the bold
		/// totals row is ignored. The hidden cell after the last visible column holds the index
		/// into ins.
		/// </summary>
		private void listView3_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				ListViewItem lvi = ((NORMETOListView)sender).SelectedItems[0];
				if (lvi.Font.Bold) return;

				int val = int.Parse(lvi.SubItems[listView3.Columns.Count].Text);
				admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, ins[val].acctid, ins[val].invoice, ins[val].date));
			}
			catch (NORMETOException) { }
		}
		private void listView3_MarginChanged(object sender, EventArgs e)
		{
			listView4.Margin = listView3.Margin;
		}
		/// <summary>
		/// Mirrors a width change back from the totals grid, detaching the report grid's handler in
		/// the same way; the handler is attached only after the first displayData in workCompleted.
		/// </summary>
		private void listView4_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			try
			{
				int col = e.ColumnIndex;
				listView3.ColumnWidthChanged -= new ColumnWidthChangedEventHandler(listView3_ColumnWidthChanged);
				listView3.Columns[col].Width = listView4.Columns[col].Width;
				listView3.ColumnWidthChanged += new ColumnWidthChangedEventHandler(listView3_ColumnWidthChanged);
			}
			catch (Exception) { }
		}
		private void listView4_MarginChanged(object sender, EventArgs e)
		{
			listView3.Margin = listView4.Margin;
		}
		/// <summary>
		/// Keeps listView7 in step with the checkboxes: checking adds "type,name" with default
		/// width 60 at the end, and unchecking removes the first entry with the same text. The type
		/// number comes from which list raised the event and matches the digit read back by
		/// button9_Click and getDataTypeVal.
		/// </summary>
		private void listView5_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			ListViewItem item = e.Item;
			int typ = 0;
			if (item.ListView.Equals(listView8))
			{
				typ = 1;
			}
			else if (item.ListView.Equals(listView5))
			{
				typ = 2;
			}
			else if (item.ListView.Equals(listView6))
			{
				typ = 3;
			}
			else if (item.ListView.Equals(listView1))
			{
				typ = 4;
			}
			else if (item.ListView.Equals(apptsLV))
			{
				typ = 5;
			}
			string actual = typ + "," + item.Text;
			if (item.Checked)
			{
				listView7.Items.Add(new ListViewItem(new string[] { actual, "60" }));
			}
			else
			{
				for (int i = 0; i < listView7.Items.Count; i++)
				{
					if (string.Equals(listView7.Items[i].Text, actual))
					{
						listView7.Items.RemoveAt(i);
						break;
					}
				}
			}
		}
		private void listView6_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			listView5_ItemChecked(sender, e);
		}
		/// <summary>
		/// Loads the selected column's width into the width box so it can be edited.
		/// </summary>
		private void listView7_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listView7.SelectedIndices.Count > 0)
			{
				numericUpDown1.Text = listView7.SelectedItems[0].SubItems[1].Text;
			}
		}
		private void listView8_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			listView5_ItemChecked(sender, e);
		}
		/// <summary>
		/// Writes the width box value, 0 to 500, into the selected column entry; it is saved only
		/// by Save Customizations or Save Column Widths.
		/// </summary>
		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			if (listView7.SelectedItems.Count > 0)
			{
				listView7.SelectedItems[0].SubItems[1].Text = numericUpDown1.Value + "";
			}
		}
		/// <summary>
		/// Toggles patient-only amounts for category columns and rebuilds the grid at once, since
		/// category sums read this check.
		/// </summary>
		private void onlyPatientAmountsOnCategoriesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			onlyPatientAmountsOnCategoriesToolStripMenuItem.Checked = !onlyPatientAmountsOnCategoriesToolStripMenuItem.Checked;
			displayData();
		}
		private void printPortraitModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			printPortraitModeToolStripMenuItem.Checked = !printPortraitModeToolStripMenuItem.Checked;
            // Saves the new portrait choice to the ini settings so it applies to later reports.
            IniSettings.SetIniValue(IniSettings.Settings.Report_Print_Invoice_Custom_Portrait, printPortraitModeToolStripMenuItem.Checked, null, null, true);
        }
		/// <summary>
		/// Passes all four audit wrappers to the file export together with the report grid.
		/// </summary>
		private void printToFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
			ValneVo.Add(ref alAddWrapList, alAddWrapPatient);
			ValneVo.Add(ref alAddWrapList, alAddWrapInv);
			ValneVo.Add(ref alAddWrapList, alAddWrapInvTrans);
			ValneVo.Add(ref alAddWrapList, alAddWrapInvTransP);

            Utilities2.printToFile(listView3, "payRep", null, alAddWrapList);
		}
		/// <summary>
		/// Prints the report grid with a title label. A null printer settings object ends the
		/// method with nothing printed; the grid is moved to (20, 30) for printing and put back
		/// afterwards. Landscape is used unless portrait mode is checked.
		/// </summary>
		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				PrinterSettings ps = admin.getPrinterSettings();
				if (ps == null) return;

				AuditLog_RecordAction.convertAndAdd2(alAddWrapPatient,
					dataActionType: NORMETOAdmin.DataActionType.View,
					preDesc: "Printing",
					postDesc: "to page");

				AuditLog_RecordAction.convertAndAdd2(alAddWrapInv,
					dataActionType: NORMETOAdmin.DataActionType.View,
					preDesc: "Printing",
					postDesc: "to page");

				AuditLog_RecordAction.convertAndAdd2(alAddWrapInvTrans,
					dataActionType: NORMETOAdmin.DataActionType.View,
					preDesc: "Printing",
					postDesc: "to page");

				AuditLog_RecordAction.convertAndAdd2(alAddWrapInvTransP,
					dataActionType: NORMETOAdmin.DataActionType.View,
					preDesc: "Printing",
					postDesc: "to page");

				Callaren.CNIPrinter cniprint = new Callaren.CNIPrinter(null);
				cniprint.ct.Add(listView3);
				Label text = new Label();
				text.Location = new Point(30, 18);
				text.Text = "Custom Invoice Report from " + NORMETOAdmin.displayDate(day) + " - " + NORMETOAdmin.displayDate(eday);
				cniprint.ct.Add(text);
				Point pre_loc = listView3.Location;
				listView3.Location = new Point(20, 30);
				PrintDocument pd = new PrintDocument();
				if (!printPortraitModeToolStripMenuItem.Checked)
				{
					ps.DefaultPageSettings.Landscape = true;
				}
				pd.PrintPage += new PrintPageEventHandler(cniprint.print_PrintPage);
				pd.PrinterSettings = ps;
				Callaren.CNIPrinter.FixFPU();
				if (admin.getPrintPreview())
				{
					PrintPreviewDialog ppd = new PrintPreviewDialog();
					ppd.Document = pd;
					ppd.ShowDialog();
				}
				else
				{
					pd.Print();
				}
				listView3.Location = pre_loc;
			}
			catch (InvalidPrinterException ex)
			{
				Utilities.showInvalidPrinterMessageBox();
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Receives the worker's progress reports on the UI thread; any user state text goes to
		/// label1.
		/// </summary>
		public virtual void progChange(object sender, ProgressChangedEventArgs e)
		{
			int percent = e.ProgressPercentage;
			progressBar1.Value = percent;
			if (e.UserState != null)
			{
				label1.Text = e.UserState.ToString();
			}
		}
		/// <summary>
		/// Rebuilds and saves payment splits for every invoice from scratch, clears the schedule
		/// cache and reloads the whole report.
		/// </summary>
		private void regenerateCategoriesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < ins.Length; i++)
			{
				assignPaymentDetails(ins[i], bills, true);
			}
			scheds = null;
			run();
		}
		/// <summary>
		/// Starts loading on a background worker and disables the form until displayData turns it
		/// back on. listView7 is cleared first because workCompleted rebuilds the column list from
		/// the layout it loads.
		/// </summary>
		public virtual void run()
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

			listView7.Items.Clear();
			this.Enabled = false;
			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += this.doWork;
			bw.RunWorkerCompleted += this.workCompleted;
			bw.ProgressChanged += this.progChange;
			bw.WorkerReportsProgress = true;
			bw.RunWorkerAsync();

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		/// <summary>
		/// Copies the current report widths into the column entries by position, then saves. This
		/// relies on listView7 having the same order as the grid's columns, which holds while the
		/// grid was built from the current list.
		/// </summary>
		private void saveColumnWidthsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < listView7.Items.Count; i++)
			{
				listView7.Items[i].SubItems[1].Text = listView3.Columns[i].Width.ToString();
			}
			saveReportData();
			admin.writePaymentReportCustom(reportData);
		}
		/// <summary>
		/// Packs the chooser state into the six-slot layout described at reportData. Column entries
		/// become "width,type,name", e.g. "60,1,Date", which displayData and workCompleted split at
		/// the first comma.
		/// </summary>
		private void saveReportData()
		{
			string[][] data = new string[6][];
			List<string> l = new List<string>();
			for (int i = 0; i < listView8.CheckedItems.Count; i++)
			{
				l.Add(listView8.CheckedItems[i].Text);
			}
			data[0] = l.ToArray();
			l.Clear();
			for (int i = 0; i < listView5.CheckedItems.Count; i++)
			{
				l.Add(listView5.CheckedItems[i].Text);
			}
			data[1] = l.ToArray();
			l.Clear();
			for (int i = 0; i < listView6.CheckedItems.Count; i++)
			{
				l.Add(listView6.CheckedItems[i].Text);
			}
			data[2] = l.ToArray();
			l.Clear();

			for (int i = 0; i < listView7.Items.Count; i++)
			{
				l.Add(listView7.Items[i].SubItems[1].Text + ',' + listView7.Items[i].SubItems[0].Text);
			}
			data[3] = l.ToArray();
			l.Clear();
			for (int i = 0; i < listView1.CheckedItems.Count; i++)
			{
				l.Add(listView1.CheckedItems[i].Text);
			}

			data[4] = l.ToArray();
			// Slot 5 is one XML string holding the grouping check and the three radio buttons.
			data[5] = new string[] { CNIcomponent.makexml(chkDoNotGroup.Checked, "noGroup") +
			CNIcomponent.makexml(radioAll.Checked, "chkAll") +
			CNIcomponent.makexml(radioTrans.Checked, "chkTrans") +
			CNIcomponent.makexml(radioPay.Checked, "chkPay") };

			reportData = data;
		}
		/// <summary>
		/// Saves a split for each money payment of a non-voided invoice that has none yet, or for
		/// all of them when regen is true. Balances are worked out on the object returned by
		/// in_old.copy(), and each new split is stored with admin.updateTransP.
		/// </summary>
		public static void setDetailXML(Invoice in_old, NORMETOAdmin admin, Billing[] bills, bool regen)
		{
            if (!in_old.void_date.HasValue)
            {
                Invoice in_new = in_old.copy();

                for (int i = 0; i < in_new.pays.Count; i++)
                {
                    TransP p = in_new.pays[i];

                    // First pass: takes the stored splits of payments with type 4 or lower off
                    // transactions whose patient and insurance balances are both positive and
                    // whose billing code matches; with regen set no split is read, so nothing is
                    // taken off.
                    if (p.type <= 4 && !p.isVoided())
                    {
                        int len = 0;
                        TransPDetail[] details = new TransPDetail[len];
                        if (!regen)
                        {
                            details = p.getTransPDetails();
                        }
                        for (int j = 0; j < details.Length; j++)
                        {
                            for (int k = 0; k < in_new.trans.Count; k++)
                            {
                                Trans t = (Trans)in_new.trans[k];
                                if (t.pat_bal > 0 && t.ins_bal > 0 && string.Equals(t.bc, details[j].getBC()))
                                {
                                    t.pat_bal -= details[j].getPat();
                                    t.ins_bal -= details[j].getIns();
                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < in_new.pays.Count; i++)
                {
                    long extra = 0;
                    TransP p = in_new.pays[i];
                    if (p.isMoney() && !p.isVoided())
                    {
                        TransPDetail[] details = new TransPDetail[0];
                        if (!regen)
                        {
                            details = p.getTransPDetails();
                        }
                        ArrayList pd_list = new ArrayList();
                        // Only payments without a split get one; when regen is set, every money
                        // payment qualifies.
                        if (details.Length == 0)
                        {
                            Trans hit = null;
                            for (int j = 0; j < 2; j++)
                            {
                                long val = 0;
                                if (j == 0)
                                {
                                    val = -p.pat_bal;
                                }
                                else
                                {
                                    val = -p.ins_bal;
                                }
                                if (val != 0)
                                {
                                    for (int k = 0; k < in_new.trans.Count; k++)
                                    {
                                        Trans t = (Trans)in_new.trans[k];
                                        if (j == 0)
                                        {
                                            if (t.pat_bal == val)
                                            {
                                                hit = t;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (t.ins_bal == val)
                                            {
                                                hit = t;
                                                break;
                                            }
                                        }

                                    }
                                }
                            }
                            // On a single match the detail records the matched transaction's own
                            // patient and insurance balances.
                            if (hit != null)
                            {
                                pd_list.Add(new TransPDetail(hit.pat_bal,
                                    hit.ins_bal,
                                    hit.bc,
                                    getBillGroup(hit.bc, bills),
                                    CNIcomponent.getStrFromXML(hit.xml, "b"),
                                    hit.optiid));
                                extra = 0;
                            }
                            else
                            {
                                // Without a match the payment is spread over the transactions in
                                // order as in getDetailXML, with any leftover going to an "NA"
                                // detail below.
                                for (int j = 0; j < 2; j++)
                                {
                                    long bal = 0;
                                    if (j == 0)
                                    {
                                        bal = -p.pat_bal;
                                    }
                                    else
                                    {
                                        bal = -p.ins_bal;
                                    }
                                    if (bal != 0)
                                    {
                                        long temp2 = 0;
                                        for (int k = 0; k < in_new.trans.Count && bal - temp2 > 0; k++)
                                        {
                                            long val = 0;
                                            Trans t = (Trans)in_new.trans[k];
                                            if (j == 0)
                                            {
                                                val = t.pat_bal;
                                            }
                                            else
                                            {
                                                val = t.ins_bal;
                                            }
                                            int bid = getBillGroup(t.bc, bills);
                                            string temp3 = t.getValue("b");
                                            if (temp3 == null)
                                            {
                                                temp3 = "";
                                            }
                                            if (temp2 + val > bal)
                                            {
                                                val = bal - temp2;
                                                if (j == 0)
                                                {
                                                    pd_list.Add(new TransPDetail(val, 0, t.bc, bid, temp3, t.optiid));
                                                }
                                                else
                                                {
                                                    pd_list.Add(new TransPDetail(0, val, t.bc, bid, temp3, t.optiid));
                                                }
                                                temp2 += val;

                                            }
                                            else
                                            {
                                                temp2 += val;
                                                if (j == 0)
                                                {
                                                    pd_list.Add(new TransPDetail(val, 0, t.bc, bid, temp3, t.optiid));
                                                }
                                                else
                                                {
                                                    pd_list.Add(new TransPDetail(0, val, t.bc, bid, temp3, t.optiid));
                                                }
                                            }
                                        }
                                        extra = bal - temp2;
                                    }
                                }
                            }
                            if (extra != 0)
                            {
                                if (p.ins_bal > 0)
                                {
                                    pd_list.Add(new TransPDetail(0, extra, "NA", 0, "Unknown", 0));
                                }
                                else
                                {
                                    pd_list.Add(new TransPDetail(extra, 0, "NA", 0, "Unknown", 0));
                                }
                            }
                            if (pd_list.Count != 0)
                            {
                                // ToArray with the element type yields a real TransPDetail array,
                                // which the cast needs; the list is not empty here, so pd_list[0]
                                // exists.
                                TransPDetail[] val = (TransPDetail[])(pd_list.ToArray(pd_list[0].GetType()));
                                p.setDetails(val);
                                admin.updateTransP(p, p.acctid);
                            }
                        }
                    }
                }
            }
        }
		/// <summary>
		/// Runs on the UI thread after loading. Fills the card type, group and quantity lists, then
		/// restores the saved checks and column order, or checks everything when no layout was
		/// saved. Runs before customizeReport attaches the check handlers, so setting checks here
		/// adds nothing extra to listView7.
		/// </summary>
		public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

			for (int i = 0; i < cctypes.Length; i++)
			{
				listView5.Items.Add(cctypes[i]);
			}
			for (int i = 0; i < grptypes.Length; i++)
			{
				// Group entries look like "3,Frames"; the list shows "Frames" and the quantity
				// list shows "Qnt Frames".
				int loc = grptypes[i].IndexOf(',');
				string actual = grptypes[i].Substring(loc + 1);
				listView6.Items.Add(actual);
				listView1.Items.Add("Qnt " + actual);
			}
			// With no saved columns, every general, card type, group and quantity item becomes a
			// column of width 60; appointment items stay off. The new reportData has only slot 3
			// filled, so the flag restore below is skipped.
			if (reportData == null || reportData.Length < 4 || reportData[3] == null || reportData[3].Length == 0)
			{
				List<string> l = new List<string>();
				for (int i = 0; i < listView8.Items.Count; i++)
				{
					listView8.Items[i].Checked = true;
					l.Add("60,1," + listView8.Items[i].Text);
					listView7.Items.Add(new ListViewItem(new string[] { "1," + listView8.Items[i].Text, "60" }));
				}
				for (int i = 0; i < listView5.Items.Count; i++)
				{
					listView5.Items[i].Checked = true;
					l.Add("60,2," + listView5.Items[i].Text);
					listView7.Items.Add(new ListViewItem(new string[] { "2," + listView5.Items[i].Text, "60" }));
				}
				for (int i = 0; i < listView6.Items.Count; i++)
				{
					listView6.Items[i].Checked = true;
					l.Add("60,3," + listView6.Items[i].Text);
					listView7.Items.Add(new ListViewItem(new string[] { "3," + listView6.Items[i].Text, "60" }));
				}
				for (int i = 0; i < listView1.Items.Count; i++)
				{
					listView1.Items[i].Checked = true;
					l.Add("60,4," + listView1.Items[i].Text);
					listView7.Items.Add(new ListViewItem(new string[] { "4," + listView1.Items[i].Text, "60" }));
				}
				reportData = new string[6][];
				reportData[3] = l.ToArray();
			}
			else
			{
				for (int i = 0; i < reportData[0].Length; i++)
				{
					for (int j = 0; j < listView8.Items.Count; j++)
					{
						if (string.Equals(reportData[0][i], listView8.Items[j].Text))
						{
							listView8.Items[j].Checked = true;
							break;
						}
					}
				}
				for (int i = 0; i < reportData[1].Length; i++)
				{
					for (int j = 0; j < listView5.Items.Count; j++)
					{
						if (string.Equals(reportData[1][i], listView5.Items[j].Text))
						{
							listView5.Items[j].Checked = true;
							break;
						}
					}
				}
				for (int i = 0; i < reportData[2].Length; i++)
				{
					for (int j = 0; j < listView6.Items.Count; j++)
					{
						if (string.Equals(reportData[2][i], listView6.Items[j].Text))
						{
							listView6.Items[j].Checked = true;
							break;
						}
					}
				}

				for (int i = 0; i < reportData[3].Length; i++)
				{
					// "60,1,Date" splits at the first comma into width "60" and list entry
					// "1,Date".
					int loc = reportData[3][i].IndexOf(',');
					string width = reportData[3][i].Substring(0, loc);
					string colname = reportData[3][i].Substring(loc + 1);
					listView7.Items.Add(new ListViewItem(new string[] { colname, width }));
				}

				for (int i = 0; i < reportData[4].Length; i++)
				{
					for (int j = 0; j < listView1.Items.Count; j++)
					{
						if (string.Equals(reportData[4][i], listView1.Items[j].Text))
						{
							listView1.Items[j].Checked = true;
							break;
						}
					}
				}
			}
			// Restores the grouping check and radio buttons only when the saved layout has the
			// flag slot.
			if (reportData.Length > 5 && reportData[5] != null && reportData[5].Length != 0)
			{
				chkDoNotGroup.Checked = CNIcomponent.getBoolFromXML(reportData[5][0], "noGroup");
				radioAll.Checked = CNIcomponent.getBoolFromXML(reportData[5][0], "chkAll");
				radioTrans.Checked = CNIcomponent.getBoolFromXML(reportData[5][0], "chkTrans");
				radioPay.Checked = CNIcomponent.getBoolFromXML(reportData[5][0], "chkPay");
			}
			displayData();
			// Attached after the first build so that creating the totals grid's columns does not
			// trigger the width mirror.
			listView4.ColumnWidthChanged += new ColumnWidthChangedEventHandler(listView4_ColumnWidthChanged);

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		/// <summary>
		/// Sums the selected rows into the one-row totals grid, skipping the bold totals row. A
		/// column with any '|' cell is blanked and left out from then on; integer cells are added
		/// as counts, and other cells are added as money when getMoneyValue reads them as nonzero.
		/// </summary>
		private void listView3_SelectedIndexChanged(object sender, EventArgs e)
		{
			listView4.Items.Clear();
			string[] temp = new string[listView3.Columns.Count];
			bool[] no = new bool[temp.Length];
			for (int i = 0; i < listView3.SelectedItems.Count; i++)
			{
				if (listView3.SelectedItems[i].Font.Bold)
				{
					continue;
				}
				for (int j = 0; j < temp.Length; j++)
				{
					int val = 0;
					if (no[j])
					{
						continue;
					}
					else if (listView3.SelectedItems[i].SubItems[j].Text.IndexOf('|') != -1)
					{
						no[j] = true;
						temp[j] = "";
					}
					else if (int.TryParse(listView3.SelectedItems[i].SubItems[j].Text, out val))
					{
						if (temp[j] == null) temp[j] = "0";
						temp[j] = (int.Parse(temp[j]) + val) + "";
					}
					else if (NORMETOAdmin.getMoneyValue(listView3.SelectedItems[i].SubItems[j].Text) != 0)
					{
						if (temp[j] == null) temp[j] = "0";
						temp[j] = NORMETOAdmin.displayMoney(
							NORMETOAdmin.getMoneyValue(temp[j]) + NORMETOAdmin.getMoneyValue(listView3.SelectedItems[i].SubItems[j].Text), false);
					}
				}
			}
			listView4.Items.Add(new ListViewItem(temp));
		}

		/// <summary>
		/// The transaction and payment filter only matters for the ungrouped view, so it is shown
		/// only when that view is chosen.
		/// </summary>
		private void chkDoNotGroup_CheckedChanged(object sender, EventArgs e)
		{
			panel2.Visible = chkDoNotGroup.Checked;
		}
	}
}
