/*
 * Builds a per-employee payment report for a date range: a background worker loads all payments
 * and employees, then the UI thread groups the non-voided payments into paymentHelp entries and
 * fills a summary list with Paid, Discount and Misc columns. A payment is credited to its own
 * employee, while each of its detail lines with a non-zero optID is credited to that employee
 * instead. The shared dictionary maps each detail back to its payment, so totals and drill-down
 * rows can read the payment's type, date and invoice. Double-clicking a summary row swaps in a
 * detail list for that employee. Changing the location filter re-groups the cached payments
 * without querying again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using VelteRix;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using normeto.opti.allscript;

namespace Callaren
{
		public class repPage_pay : Form
		{
			/// <summary>
			/// Holds one employee's share of the report: whole payments credited to empid, plus
			/// detail lines from any payment whose optID names this employee.
			/// </summary>
			public class paymentHelp
			{
				public int empid;

				public List<TransP> pays;

				public List<TransPDetail> dets;

				public paymentHelp()
				{
					this.pays = new List<TransP>();
					this.dets = new List<TransPDetail>();
				}

				/// <summary>
				/// Files p's detail lines under the entry for each detail's optID, creating entries
				/// as needed and recording every filed detail in dic, then files p itself under
				/// p.empid. Details with optID 0 are skipped and go to no entry. Because dic uses
				/// Add, the same detail object cannot be filed twice into one dictionary.
				/// </summary>
				public static void addHelps(List<repPage_pay.paymentHelp> list, TransP p, Dictionary<TransPDetail, TransP> dic)
				{
					TransPDetail[] transPDetails = p.getTransPDetails();
					if (transPDetails != null)
					{
						TransPDetail[] array = transPDetails;
						for (int i = 0; i < array.Length; i++)
						{
							TransPDetail tpd = array[i];
							int optID = tpd.getOptID();
							if (optID == 0)
							{
								continue;
							}
							bool flag = false;
							foreach (repPage_pay.paymentHelp current in list)
							{
								if (current.empid == optID)
								{
									flag = true;
									dic.Add(tpd, p);
									current.dets.Add(tpd);
									break;
								}
							}
							if (!flag)
							{
								repPage_pay.paymentHelp paymentHelp = new repPage_pay.paymentHelp();
								paymentHelp.empid = optID;
								dic.Add(tpd, p);
								paymentHelp.dets.Add(tpd);
								list.Add(paymentHelp);
							}
						}
					}
					// The return after the first match keeps p in exactly one pays list; the code
					// after the loop only runs when no entry for p.empid exists yet.
					foreach (repPage_pay.paymentHelp current2 in list)
					{
						if (current2.empid == p.empid)
						{
							current2.pays.Add(p);
							return;
						}
					}
					repPage_pay.paymentHelp paymentHelp2 = new repPage_pay.paymentHelp();
					paymentHelp2.empid = p.empid;
					paymentHelp2.pays.Add(p);
					list.Add(paymentHelp2);
				}

				/// <summary>
				/// Sums pat_bal + ins_bal over money payments, subtracts getTot() of details whose
				/// parent payment is money, then negates. Example: one payment with balances -3000
				/// and -2000 plus one detail of 1500 gives num = -5000 - 1500 = -6500, displayed as
				/// 6500.
				/// </summary>
				public string getPaid(Dictionary<TransPDetail, TransP> dic)
				{
					long num = 0L;
					foreach (TransP current in this.pays)
					{
						if (current.isMoney())
						{
							num += current.pat_bal + current.ins_bal;
						}
					}
					foreach (TransPDetail current2 in this.dets)
					{
						// dic must hold every detail in dets, which addHelps guarantees when it is
						// given the same dictionary; an absent key makes the indexer throw.
						if (dic[current2].isMoney())
						{
							num -= current2.getTot();
						}
					}
					return normeto.libs.NORMETOAdmin.displayMoney(-num, false);
				}

				/// <summary>
				/// Same arithmetic as getPaid, restricted to payments and details whose parent
				/// payment isDisc classifies as a discount.
				/// </summary>
				public string getDisc(Dictionary<TransPDetail, TransP> dic)
				{
					long num = 0L;
					foreach (TransP current in this.pays)
					{
						if (repPage_pay.paymentHelp.isDisc(current))
						{
							num += current.pat_bal + current.ins_bal;
						}
					}
					foreach (TransPDetail current2 in this.dets)
					{
						if (repPage_pay.paymentHelp.isDisc(dic[current2]))
						{
							num -= current2.getTot();
						}
					}
					return normeto.libs.NORMETOAdmin.displayMoney(-num, false);
				}

				public static bool isDisc(TransP p)
				{
					return repPage_pay.paymentHelp.isDisc(p.type);
				}

				/// <summary>
				/// Only types 4 and 5 count as discounts.
				/// </summary>
				public static bool isDisc(int type)
				{
					return type == 5 || type == 4;
				}

				/// <summary>
				/// True only when the payment is neither money nor a discount, so the Misc column
				/// takes whatever the other two columns leave out.
				/// </summary>
				public static bool isMisc(TransP p)
				{
					return !p.isMoney() && !repPage_pay.paymentHelp.isDisc(p);
				}

				/// <summary>
				/// Same arithmetic as getPaid, restricted to payments that isMisc accepts.
				/// </summary>
				public string getMisc(Dictionary<TransPDetail, TransP> dic)
				{
					long num = 0L;
					foreach (TransP current in this.pays)
					{
						if (repPage_pay.paymentHelp.isMisc(current))
						{
							num += current.pat_bal + current.ins_bal;
						}
					}
					foreach (TransPDetail current2 in this.dets)
					{
						if (repPage_pay.paymentHelp.isMisc(dic[current2]))
						{
							num -= current2.getTot();
						}
					}
					return normeto.libs.NORMETOAdmin.displayMoney(-num, false);
				}
			}

			/// <summary>
			/// Maps each grouped detail line to the payment it came from; replaced each time
			/// workCompleted regroups.
			/// </summary>
			private Dictionary<TransPDetail, TransP> dic;
			private DateTime? sdate;
			private DateTime? edate;
			private NORMETOAdmin admin;
			/// <summary>
			/// Payments cached by doWork; every regroup filters this array, so a location change
			/// needs no new query.
			/// </summary>
			private TransP[] pays;
			private Employee[] emps;
			/// <summary>
			/// Entries currently shown in listView1; each row's Tag points to one of them.
			/// </summary>
			private List<repPage_pay.paymentHelp> helps;
			private System.ComponentModel.IContainer components = null;
			private Panel panelLoc;
			private ComboBox cmbLocation;
			private Label label74;
			private RadioButton invloc;
			private RadioButton payLoc;
			public Label lblLoc;
			private Button button3;
			private Button button2;
			private Label label39;
			private Button button1;
			private Label label43;
			private ListView listView1;
			private ColumnHeader columnHeader1;
			private ColumnHeader columnHeader2;
			private ColumnHeader columnHeader3;
			private ColumnHeader columnHeader4;
			private ListView listView2;
			private ColumnHeader columnHeader5;
			private ColumnHeader columnHeader6;
			private ColumnHeader columnHeader7;
			private ColumnHeader columnHeader8;
			private ColumnHeader columnHeader9;
			private ColumnHeader columnHeader10;
			private ColumnHeader columnHeader11;

			/// <summary>
			/// Sets up the form, shows the location panel only for multi-location setups, and
			/// starts loading before the form is shown.
			/// </summary>
			public repPage_pay(NORMETOAdmin _admin, DateTime? _sdate, DateTime? _edate)
			{
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
                this.dic = new Dictionary<TransPDetail, TransP>();
				this.sdate = _sdate;
				this.edate = _edate;
				this.admin = _admin;
				this.InitializeComponent();
				CrystalGUI.updateGUIcolors(this);
				this.label39.Text = "Date: " + NORMETOAdmin.displayDate(this.sdate) + " - " + NORMETOAdmin.displayDate(this.edate);
				this.listView1.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);
				if (this.admin.multiLocation)
				{
					this.panelLoc.Visible = true;
					this.lblLoc.Visible = true;
					this.admin.setLocs(this.cmbLocation, true, false, -1, false, null, false);
					this.cmbLocation.SelectedIndexChanged += new EventHandler(this.cmbLocation_SelectedIndexChanged);
				}
				else
				{
					this.panelLoc.Visible = false;
				}
				this.run();
				base.Show();
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
			}

			protected override void Dispose(bool disposing)
			{
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
				base.Dispose(disposing);
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
			}

			/// <summary>
			/// Disables the location controls and detaches their handlers while the worker runs, so
			/// a change made during loading cannot start a regroup before doWork has set pays and
			/// emps.
			/// </summary>
			public virtual void run()
			{
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
				this.payLoc.Enabled = false;
				this.payLoc.CheckedChanged -= new EventHandler(this.payLoc_CheckedChanged);
				this.cmbLocation.Enabled = false;
				if (this.admin.multiLocation)
				{
					this.cmbLocation.SelectedIndexChanged -= new EventHandler(this.cmbLocation_SelectedIndexChanged);
				}
				BackgroundWorker backgroundWorker = new BackgroundWorker();
				backgroundWorker.DoWork += new DoWorkEventHandler(this.doWork);
				backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
				backgroundWorker.RunWorkerAsync();
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
			}

			/// <summary>
			/// Runs off the UI thread and only fills the pays and emps fields; all control work
			/// waits for workCompleted.
			/// </summary>
			public virtual void doWork(object sender, DoWorkEventArgs e)
			{
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
				AuditLog_RecordAction.AddWrapper addWrapper = null;
				this.pays = this.admin.getTransP(this.sdate, this.edate, out addWrapper);
				this.emps = this.admin.getAllEmps();
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
			}

			/// <summary>
			/// Groups the cached payments and fills listView1. It is also called directly with null
			/// arguments when the location filter changes, so it reads neither argument.
			/// </summary>
			public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
			{
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
				this.payLoc.Enabled = true;
				this.payLoc.CheckedChanged += new EventHandler(this.payLoc_CheckedChanged);
				this.cmbLocation.Enabled = true;
				if (this.admin.multiLocation)
				{
					this.cmbLocation.SelectedIndexChanged += new EventHandler(this.cmbLocation_SelectedIndexChanged);
				}
				// The Print and Print to File buttons start disabled and are only enabled once a
				// first load has finished.
				this.button1.Enabled = (this.button3.Enabled = true);
				this.listView1.Visible = false;
				// A fresh dictionary is needed because addHelps uses Add, which would fail on
				// details already filed by an earlier pass.
				this.dic = new Dictionary<TransPDetail, TransP>();
				if (!this.listView1.IsDisposed)
				{
					this.listView1.BeginUpdate();
				}
				// The sorter is removed so rows are added in grouping order without being sorted
				// on each insert.
				this.listView1.ListViewItemSorter = null;
				this.listView1.Items.Clear();
				this.helps = new List<repPage_pay.paymentHelp>();
				int locationID = this.getLocationID();
				// True when filtering by invoice location; false means filtering by payment
				// location.
				bool flag = this.admin.multiLocation && this.invloc.Checked;
				if (this.pays != null)
				{
					for (int i = 0; i < this.pays.Length; i++)
					{
						if (!this.pays[i].isVoided())
						{
							// A payment passes when no location applies, or when the chosen
							// location equals invoicelocid in invoice mode, or equals locid in
							// payment mode. Example: location 3 in payment mode keeps a payment
							// with locid 3, whatever its invoicelocid.
							if (locationID == 0 || !this.admin.multiLocation || ((flag || this.pays[i].locid == this.getLocationID()) && (!flag || this.pays[i].invoicelocid == this.getLocationID())))
							{
								repPage_pay.paymentHelp.addHelps(this.helps, this.pays[i], this.dic);
							}
						}
					}
				}
				foreach (repPage_pay.paymentHelp current in this.helps)
				{
					ListViewItem listViewItem = new ListViewItem(new string[]
					{
						this.getEmpName(current.empid),
						current.getPaid(this.dic),
						current.getDisc(this.dic),
						current.getMisc(this.dic)
					});
					listViewItem.Tag = current;
					this.listView1.Items.Add(listViewItem);
				}
				Utilities.generateTotals(this.listView1, null);
				this.listView1.Visible = true;
				if (!this.listView1.IsDisposed)
				{
					this.listView1.EndUpdate();
				}
				// The loading label is hidden and retitled so the drill-down in
				// listView1_DoubleClick can show it as a loading notice.
				this.label43.Visible = false;
				this.label43.Text = "Loading Payments...";
				TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
			}

			/// <summary>
			/// Matches by empid in the cached employee list; an unknown or missing employee gives a
			/// placeholder, e.g. 42 becomes "NA (42)".
			/// </summary>
			public virtual string getEmpName(int empid)
			{
				if (NORMETOArray.NotNullOrEmpty<Employee>(this.emps))
				{
					for (int i = 0; i < this.emps.Length; i++)
					{
						if (this.emps[i].empid == empid)
						{
							return this.emps[i].ToString(true);
						}
					}
				}
				return "NA (" + empid + ")";
			}

			/// <summary>
			/// Returns 1 when there is a single location or nothing is selected; otherwise it
			/// returns the locid of the selected combo item.
			/// </summary>
			private int getLocationID()
			{
				int result;
				if (!this.admin.multiLocation || this.cmbLocation.SelectedIndex == -1)
				{
					result = 1;
				}
				else
				{
					result = ((NORMETOLocation)this.cmbLocation.SelectedItem).locid;
				}
				return result;
			}

			/// <summary>
			/// Prints whichever list is visible, along with the location panel when it is shown.
			/// Nothing prints unless the admin supplies printer settings, and the admin setting
			/// then chooses between a preview and direct printing.
			/// </summary>
			private void button1_Click(object sender, EventArgs e)
			{
				try
				{
					this.AutoScrollPosition = new Point(0, 0);
					System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
					printDocument.DocumentName = "Payment Report";
					CNIPrinter cNIPrinter = new CNIPrinter(null, 0.9f);
					if (this.listView1.Visible)
					{
						cNIPrinter.ct.Add(this.listView1);
					}
					else if (this.listView2.Visible)
					{
						cNIPrinter.ct.Add(this.listView2);
					}
					if (this.panelLoc.Visible)
					{
						cNIPrinter.ct.Add(this.panelLoc);
					}
					printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(cNIPrinter.print_PrintPage);
					PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
					printPreviewDialog.Document = printDocument;
					printPreviewDialog.FormBorderStyle = FormBorderStyle.Fixed3D;
					printPreviewDialog.SetBounds(20, 20, base.Width, base.Height);
					System.Drawing.Printing.PrinterSettings printerSettings = this.admin.getPrinterSettings();
					if (printerSettings != null)
					{
						printDocument.PrinterSettings = printerSettings;
						printDocument.DefaultPageSettings = printerSettings.DefaultPageSettings;
						if (this.admin.getPrintPreview())
						{
							printPreviewDialog.ShowDialog();
						}
						else
						{
							printDocument.Print();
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
			/// Regroups the cached data for the newly chosen location.
			/// </summary>
			private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e)
			{
				this.workCompleted(null, null);
			}

			private void button3_Click(object sender, EventArgs e)
			{
				if (this.listView1.Visible)
				{
					Utilities.printToFile(this.listView1, "paymentReport");
				}
				else if (this.listView2.Visible)
				{
					Utilities.printToFile(this.listView2, "paymentReportEmp");
				}
			}

			/// <summary>
			/// Returns from the per-employee detail view to the summary list and restores the
			/// date-only heading.
			/// </summary>
			private void button2_Click(object sender, EventArgs e)
			{
				this.listView2.Visible = false;
				this.listView1.Visible = true;
				this.label39.Text = "Date: " + NORMETOAdmin.displayDate(this.sdate) + " - " + NORMETOAdmin.displayDate(this.edate);
				this.button2.Visible = false;
			}

			/// <summary>
			/// Only payLoc is hooked; because the two radio buttons share a panel, checking either
			/// one changes payLoc and triggers this regroup.
			/// </summary>
			private void payLoc_CheckedChanged(object sender, EventArgs e)
			{
				this.workCompleted(null, null);
			}

			/// <summary>
			/// Opens the invoice for the row's payment. Detail rows are tagged with their parent
			/// payment, so they open that payment's invoice.
			/// </summary>
			private void listView2_DoubleClick(object sender, EventArgs e)
			{
				if (this.listView2.SelectedItems.Count > 0 && this.listView2.SelectedItems[0].Tag is TransP)
				{
					TransP transP = (TransP)this.listView2.SelectedItems[0].Tag;
					this.admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Invoice, transP.acctid, transP.invoiceid, transP.day));
				}
			}

			/// <summary>
			/// Replaces the summary with one row per payment and per detail line of the chosen
			/// employee. Payment rows show the negated balance sum, and detail rows show the detail
			/// total, under the column that matches their classification.
			/// </summary>
			private void listView1_DoubleClick(object sender, EventArgs e)
			{
				AuditLog_RecordAction.AddWrapper addWrapper = null;
				if (this.listView1.SelectedItems.Count > 0 && this.listView1.SelectedItems[0].Tag is repPage_pay.paymentHelp)
				{
					this.label43.Visible = true;
					this.label43.Refresh();
					this.listView1.Visible = false;
					this.listView2.BeginUpdate();
					this.listView2.Items.Clear();
					repPage_pay.paymentHelp paymentHelp = (repPage_pay.paymentHelp)this.listView1.SelectedItems[0].Tag;
					this.label39.Text = string.Concat(new string[]
					{
						"Date: ",
						NORMETOAdmin.displayDate(this.sdate),
						" - ",
						NORMETOAdmin.displayDate(this.edate),
						"\r\n",
						this.getEmpName(paymentHelp.empid)
					});
					List<TransP> pays = paymentHelp.pays;
					foreach (TransP current in pays)
					{
						long num = current.pat_bal + current.ins_bal;
						ListViewItem listViewItem = new ListViewItem(new string[]
						{
							NORMETOAdmin.displayDate(current.day),
							current.invoiceid.ToString(),
							this.admin.getPatientName(current.acctid, out addWrapper),
							current.getDesc(),
							current.isMoney() ? NORMETOAdmin.displayMoney(-num, false) : "0.00",
							repPage_pay.paymentHelp.isDisc(current) ? NORMETOAdmin.displayMoney(-num, false) : "0.00",
							repPage_pay.paymentHelp.isMisc(current) ? NORMETOAdmin.displayMoney(-num, false) : "0.00"
						});
						listViewItem.Tag = current;
						this.listView2.Items.Add(listViewItem);
					}
					List<TransPDetail> dets = paymentHelp.dets;
					foreach (TransPDetail current2 in dets)
					{
						long tot = current2.getTot();
						ListViewItem listViewItem2 = new ListViewItem(new string[]
						{
							NORMETOAdmin.displayDate(this.dic[current2].day),
							this.dic[current2].invoiceid.ToString(),
							this.admin.getPatientName(this.dic[current2].acctid, out addWrapper),
							this.dic[current2].getDesc(),
							this.dic[current2].isMoney() ? NORMETOAdmin.displayMoney(tot, false) : "0.00",
							repPage_pay.paymentHelp.isDisc(this.dic[current2]) ? NORMETOAdmin.displayMoney(tot, false) : "0.00",
							repPage_pay.paymentHelp.isMisc(this.dic[current2]) ? NORMETOAdmin.displayMoney(tot, false) : "0.00"
						});
						listViewItem2.Tag = this.dic[current2];
						this.listView2.Items.Add(listViewItem2);
					}
					Utilities.generateTotals(this.listView2, null);
					this.listView2.Visible = true;
					this.listView2.EndUpdate();
					this.button2.Visible = true;
					this.label43.Visible = false;
				}
			}

			/// <summary>
			/// Creates and lays out all controls. listView2 starts hidden on top of listView1, and
			/// the Print, Print to File and Back buttons start disabled or hidden.
			/// </summary>
			private void InitializeComponent()
			{
				ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(repPage_pay));
				this.panelLoc = new System.Windows.Forms.Panel();
				this.cmbLocation = new System.Windows.Forms.ComboBox();
				this.label74 = new System.Windows.Forms.Label();
				this.invloc = new System.Windows.Forms.RadioButton();
				this.payLoc = new System.Windows.Forms.RadioButton();
				this.lblLoc = new System.Windows.Forms.Label();
				this.button3 = new System.Windows.Forms.Button();
				this.button2 = new System.Windows.Forms.Button();
				this.label39 = new System.Windows.Forms.Label();
				this.button1 = new System.Windows.Forms.Button();
				this.label43 = new System.Windows.Forms.Label();
				this.listView1 = new System.Windows.Forms.ListView();
				this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
				this.listView2 = new System.Windows.Forms.ListView();
				this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
				this.panelLoc.SuspendLayout();
				base.SuspendLayout();
				this.panelLoc.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
				this.panelLoc.Controls.Add(this.cmbLocation);
				this.panelLoc.Controls.Add(this.label74);
				this.panelLoc.Controls.Add(this.invloc);
				this.panelLoc.Controls.Add(this.payLoc);
				this.panelLoc.Controls.Add(this.lblLoc);
				this.panelLoc.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.panelLoc.Location = new System.Drawing.Point(400, 17);
				this.panelLoc.Margin = new System.Windows.Forms.Padding(4);
				this.panelLoc.Name = "panelLoc";
				this.panelLoc.Size = new System.Drawing.Size(442, 54);
				this.panelLoc.TabIndex = 526;
				this.panelLoc.Visible = false;
				this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cmbLocation.FormattingEnabled = true;
				this.cmbLocation.Location = new System.Drawing.Point(154, 21);
				this.cmbLocation.Margin = new System.Windows.Forms.Padding(4);
				this.cmbLocation.Name = "cmbLocation";
				this.cmbLocation.Size = new System.Drawing.Size(255, 22);
				this.cmbLocation.Sorted = true;
				this.cmbLocation.TabIndex = 167;
				this.label74.AutoSize = true;
				this.label74.Location = new System.Drawing.Point(4, 1);
				this.label74.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				this.label74.Name = "label74";
				this.label74.Size = new System.Drawing.Size(121, 14);
				this.label74.TabIndex = 2;
				this.label74.Text = "Payments Placed Under";
				this.invloc.AutoSize = true;
				this.invloc.Checked = true;
				this.invloc.Location = new System.Drawing.Point(332, 1);
				this.invloc.Margin = new System.Windows.Forms.Padding(4);
				this.invloc.Name = "invloc";
				this.invloc.Size = new System.Drawing.Size(103, 18);
				this.invloc.TabIndex = 1;
				this.invloc.TabStop = true;
				this.invloc.Text = "Invoice Location";
				this.invloc.UseVisualStyleBackColor = true;
				this.payLoc.AutoSize = true;
				this.payLoc.Location = new System.Drawing.Point(158, 1);
				this.payLoc.Margin = new System.Windows.Forms.Padding(4);
				this.payLoc.Name = "payLoc";
				this.payLoc.Size = new System.Drawing.Size(110, 18);
				this.payLoc.TabIndex = 0;
				this.payLoc.Text = "Payment Location";
				this.payLoc.UseVisualStyleBackColor = true;
				this.payLoc.CheckedChanged += new System.EventHandler(this.payLoc_CheckedChanged);
				this.lblLoc.AutoSize = true;
				this.lblLoc.Location = new System.Drawing.Point(6, 25);
				this.lblLoc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				this.lblLoc.Name = "lblLoc";
				this.lblLoc.Size = new System.Drawing.Size(51, 14);
				this.lblLoc.TabIndex = 168;
				this.lblLoc.Text = "Location:";
				this.lblLoc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.button3.BackColor = System.Drawing.Color.Navy;
				this.button3.Enabled = false;
				this.button3.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
				this.button3.ForeColor = System.Drawing.Color.White;
				this.button3.Location = new System.Drawing.Point(850, 46);
				this.button3.Margin = new System.Windows.Forms.Padding(4);
				this.button3.Name = "button3";
				this.button3.Size = new System.Drawing.Size(111, 33);
				this.button3.TabIndex = 523;
				this.button3.Text = "Print to File";
				this.button3.UseVisualStyleBackColor = false;
				this.button3.Click += new System.EventHandler(this.button3_Click);
				this.button2.BackColor = System.Drawing.Color.Navy;
				this.button2.ForeColor = System.Drawing.Color.White;
				this.button2.Location = new System.Drawing.Point(969, 18);
				this.button2.Margin = new System.Windows.Forms.Padding(4);
				this.button2.Name = "button2";
				this.button2.Size = new System.Drawing.Size(77, 32);
				this.button2.TabIndex = 522;
				this.button2.Text = "Back";
				this.button2.UseVisualStyleBackColor = false;
				this.button2.Visible = false;
				this.button2.Click += new System.EventHandler(this.button2_Click);
				this.label39.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				this.label39.Location = new System.Drawing.Point(8, 14);
				this.label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				this.label39.Name = "label39";
				this.label39.Size = new System.Drawing.Size(375, 36);
				this.label39.TabIndex = 520;
				this.label39.Text = "Date:";
				this.button1.BackColor = System.Drawing.Color.Navy;
				this.button1.Enabled = false;
				this.button1.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
				this.button1.ForeColor = System.Drawing.Color.White;
				this.button1.Location = new System.Drawing.Point(850, 13);
				this.button1.Margin = new System.Windows.Forms.Padding(4);
				this.button1.Name = "button1";
				this.button1.Size = new System.Drawing.Size(111, 33);
				this.button1.TabIndex = 519;
				this.button1.Text = "Print";
				this.button1.UseVisualStyleBackColor = false;
				this.button1.Click += new System.EventHandler(this.button1_Click);
				this.label43.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
				this.label43.ForeColor = System.Drawing.Color.Red;
				this.label43.Location = new System.Drawing.Point(13, 60);
				this.label43.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				this.label43.Name = "label43";
				this.label43.Size = new System.Drawing.Size(372, 32);
				this.label43.TabIndex = 521;
				this.label43.Text = "Gathering Information from Database";
				this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
				this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
				{
					this.columnHeader1,
					this.columnHeader2,
					this.columnHeader3,
					this.columnHeader4
				});
				this.listView1.FullRowSelect = true;
				this.listView1.GridLines = true;
				this.listView1.Location = new System.Drawing.Point(11, 96);
				this.listView1.Margin = new System.Windows.Forms.Padding(4);
				this.listView1.Name = "listView1";
				this.listView1.Size = new System.Drawing.Size(1036, 533);
				this.listView1.TabIndex = 527;
				this.listView1.UseCompatibleStateImageBehavior = false;
				this.listView1.View = System.Windows.Forms.View.Details;
				this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
				this.columnHeader1.Text = "Employee";
				this.columnHeader1.Width = 266;
				this.columnHeader2.Text = "Paid";
				this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.columnHeader2.Width = 200;
				this.columnHeader3.Text = "Discount";
				this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.columnHeader3.Width = 231;
				this.columnHeader4.Text = "Misc";
				this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.columnHeader4.Width = 268;
				this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
				this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
				{
					this.columnHeader5,
					this.columnHeader6,
					this.columnHeader7,
					this.columnHeader8,
					this.columnHeader9,
					this.columnHeader10,
					this.columnHeader11
				});
				this.listView2.FullRowSelect = true;
				this.listView2.GridLines = true;
				this.listView2.Location = new System.Drawing.Point(11, 96);
				this.listView2.Margin = new System.Windows.Forms.Padding(4);
				this.listView2.Name = "listView2";
				this.listView2.Size = new System.Drawing.Size(1036, 533);
				this.listView2.TabIndex = 528;
				this.listView2.UseCompatibleStateImageBehavior = false;
				this.listView2.View = System.Windows.Forms.View.Details;
				this.listView2.Visible = false;
				this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
				this.columnHeader5.Text = "Date";
				this.columnHeader5.Width = 115;
				this.columnHeader6.Text = "Invoice";
				this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.columnHeader6.Width = 142;
				this.columnHeader7.Text = "Patient";
				this.columnHeader7.Width = 168;
				this.columnHeader8.Text = "Description";
				this.columnHeader8.Width = 268;
				this.columnHeader9.Text = "Paid";
				this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.columnHeader9.Width = 89;
				this.columnHeader10.Text = "Discount";
				this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.columnHeader10.Width = 101;
				this.columnHeader11.Text = "Misc";
				this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.columnHeader11.Width = 113;
				base.AutoScaleDimensions = new System.Drawing.SizeF(9f, 18f);
				base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				base.ClientSize = new System.Drawing.Size(1060, 642);
				base.Controls.Add(this.listView1);
				base.Controls.Add(this.panelLoc);
				base.Controls.Add(this.button3);
				base.Controls.Add(this.button2);
				base.Controls.Add(this.label39);
				base.Controls.Add(this.button1);
				base.Controls.Add(this.label43);
				base.Controls.Add(this.listView2);
				base.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
				base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
				base.Margin = new System.Windows.Forms.Padding(4);
				base.Name = "repPage_pay";
				this.Text = "Payment Report";
				this.panelLoc.ResumeLayout(false);
				this.panelLoc.PerformLayout();
				base.ResumeLayout(false);
			}
		}
}
