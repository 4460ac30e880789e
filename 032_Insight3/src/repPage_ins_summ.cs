/*
 * Builds an insurance accounts-receivable aging report and lets the user drill into it. The
 * constructor shows the form and starts a BackgroundWorker: doWork loads patients with an
 * insurance balance and their past-due invoices, nets each charge and payment into per-patient,
 * per-invoice, per-insurance, per-location balances through addIns, then groups those balances by
 * insurance and location into aging buckets chosen by getPastDue. workCompleted runs on the UI
 * thread, fills the summary list (listView1), adds the totals row and percentages, and wires the
 * double-click handlers. Double-clicking moves from the summary to the detail list (listView3),
 * then to one invoice's history (listView2), then to the billing screen; the back button walks
 * back one level. Printing and print-to-file act on whichever list is visible and pass that list's
 * audit-log wrappers along.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using Callaren;
using System.Collections.Generic;
using System.Drawing.Printing;
using normeto.opti.utilities;
using normeto.opti.eyecarrot;

namespace Insight3 {
	public partial class repPage_ins_summ : Form {
		/// <summary>
		/// Account of the invoice last opened from the detail list; listView2_DoubleClick uses it
		/// to open billing.
		/// </summary>
		public int acctid;
		/// <summary>
		/// Summary rows built on the worker thread by doWork; workCompleted adds them to listView1
		/// on the UI thread.
		/// </summary>
		List<ListViewItem> al;
		/// <summary>
		/// Sort direction shared by all three lists; columnClick handlers flip it when the same
		/// column index is clicked twice in a row.
		/// </summary>
		public bool ascend;
		/// <summary>
		/// Reference date for aging in getPastDue; the constructor sets it to today.
		/// </summary>
		private Nullable<DateTime> asOfDate;
		private Button buttonPrint;
		private Button buttonBack2Summary;
		private Button buttonPrint2File;
		public BackgroundWorker bw;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private ColumnHeader columnHeader9;
		private Container components;
		/// <summary>
		/// One list per patient in ps, in the same order, holding that patient's non-zero insurance
		/// balances after netting.
		/// </summary>
		public List<List<IBalHelp>> data;
		/// <summary>
		/// Insurance table loaded at the start of doWork; getInsName searches it, so names resolve
		/// only after that load.
		/// </summary>
		public Insurance[] @in;
		private Label label1;
		private Label label2;
		private Label label43;
		private NORMETOListView listView1;
		private NORMETOListView listView2;
		private normeto.libs.NORMETOAdmin admin;
		public string name;
		public bool noshow;
		/// <summary>
		/// Column index of the last column-click, shared by all three lists; -1 means no column has
		/// been clicked yet.
		/// </summary>
		public int pop_up;
		private ProgressBar progressBar1;
		public Pat[] ps;
		/// <summary>
		/// Start time of the report, shown in label2 and printed with the report.
		/// </summary>
		public DateTime report_ran;
		private ColumnHeader columnHeader14;
		private ColumnHeader columnHeader15;
		private ColumnHeader columnHeader16;
		private ColumnHeader columnHeader17;
		private ColumnHeader columnHeader18;
		private NORMETOListView listView3;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader13;
		private ColumnHeader columnHeader19;
		private ColumnHeader columnHeader22;
		private ColumnHeader columnHeader20;
		private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader21;
        /// <summary>
        /// Audit wrappers for what listView1 shows; workCompleted appends alAddWrapAl, and printing
        /// or print-to-file passes the list along.
        /// </summary>
        private List<AuditLog_RecordAction.AddWrapper> alAddWrapListListView1;
        /// <summary>
        /// Audit wrapper for the transaction history currently in listView2; displayTransHis2
        /// resets it for each invoice opened.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView2;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapListView3;
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapAl;

		/// <summary>
		/// Show() comes before run() so the form, its progress bar and its waiting message are on
		/// screen while the worker gathers data. listView1's column-click handler is attached here;
		/// listView3's is attached in InitializeComponent.
		/// </summary>
		public repPage_ins_summ(NORMETOAdmin _admin) {
            this.components = null;
			this.asOfDate = new DateTime?(DateTime.Today);
			this.pop_up = -1;
			this.ascend = true;
			this.admin = _admin;
			this.InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            this.listView1.ColumnClick += columnClick;
            Show();
            run();
        }

		/// <summary>
		/// Feeds a charge line into the three-part key (location, insurance, balance) used by the
		/// main addIns overload.
		/// </summary>
		private bool addIns(List<IBalHelp> list, Trans t, Pat p, Invoice i) {
			return this.addIns(list, t.isVoid(), t.locid, t.insid, t.ins_bal, p, i);
		}

		/// <summary>
		/// Same as the Trans overload, for a payment line; doWork sets tp.locid to the invoice's
		/// location before calling it.
		/// </summary>
		private bool addIns(List<IBalHelp> list, TransP t, Pat p, Invoice i) {
			return this.addIns(list, t.isVoided(), t.locid, t.insid, t.ins_bal, p, i);
		}
		/// <summary>
		/// Nets one insurance amount into list and returns true when list ends up empty. A voided
		/// line changes nothing. Otherwise the amount is added to the entry with the same
		/// insurance, location, patient and invoice, and that entry is removed if it reaches 0. If
		/// no entry matches, a new one is appended. Example: a charge of 5000 followed by a payment
		/// of -5000 on the same key leaves no entry.
		/// </summary>
		private bool addIns(List<IBalHelp> list, bool voided, int locid, int insid, long ins_bal, Pat pat, Invoice invoice) {
			bool flag = false;
			if (voided) {
				flag = true;
			} else {
				for (int i = 0; i < list.Count; i++) {
					IBalHelp help = list[i];
					// All four parts must match, so the same insurance on two invoices stays as
					// two separate entries.
					if ( (((help.insid == insid) && (help.locid == locid)) && (help.pat.Equals(pat))) && help.invoice.Equals(invoice)) {
						help.ins_bal += ins_bal;
						if (help.ins_bal == 0L) {
							list.Remove(help);
						}
						flag = true;
						break;
					}
				}
			}
			if (!flag) {
				IBalHelp item = new IBalHelp(locid, insid, ins_bal, pat, invoice);
				list.Add(item);
			}
            // With several locations, balances for one insurance and patient are also netted
            // across every location and invoice. For example, +100 at location 1 and -100 at
            // location 2 sum to 0, so both entries are dropped.
            if (this.admin.multiLocation) {
                ins_bal = 0L;
				for (int j = 0; j < list.Count; j++) {
					if ((list[j].insid == insid) && (list[j].pat.Equals(pat))) {
						ins_bal += list[j].ins_bal;
					}
				}
				if (ins_bal == 0L) {
					for (int k = 0; k < list.Count; k++) {
						if ((list[k].insid == insid) && (list[k].pat.Equals(pat))) {
							list.RemoveAt(k);
							// Step back after RemoveAt so the element that shifted into slot k is
							// still checked.
							k--;
						}
					}
				}
			}
			// doWork treats an empty list as the point where the patient's running insurance
			// balance starts over.
			return (list.Count == 0);
		}

		/// <summary>
		/// Builds one print job from the visible list, the report-time label, a blank centered
		/// title label and a page-count label. It records a Print audit entry and then either
		/// previews or prints, depending on the admin setting.
		/// </summary>
		private void buttonPrint_Click(object sender, EventArgs e) {
			try {
				AutoScrollPosition = new Point(0, 0);
				PrintDocument document = new PrintDocument();
				PrintPreviewDialog dialog = new PrintPreviewDialog();
				CNIPrinter printer = new CNIPrinter(null, 0.82f);
				Label label = new Label();
                List<AuditLog_RecordAction.AddWrapper> alAddWrapList = null;
				if (this.listView1.Visible) {
                    // Audit wrappers are collected only for the lists actually being printed.
                    ValneVo.AddRange<AuditLog_RecordAction.AddWrapper>(ref alAddWrapList, this.alAddWrapListListView1);
					printer.ct.Add(this.listView1);
				}
				if (this.listView2.Visible) {
                    ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref alAddWrapList, this.alAddWrapListView2);
					printer.ct.Add(this.listView2);
				}
				if (this.listView3.Visible) {
                    ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref alAddWrapList, this.alAddWrapListView3);
					printer.ct.Add(this.listView3);
				}
				printer.ct.Add(this.label2);
				label.Location = new Point(450, 40);
				label.TextAlign = ContentAlignment.TopCenter;
				label.Font = new Font(FontFamily.GenericSerif, 18f);
				printer.ct.Add(label);
				Label label2 = new Label();
				label2.Location = new Point(250, 60);
				label2.TextAlign = ContentAlignment.TopCenter;
				label2.Font = new Font(FontFamily.GenericSerif, 10f);
				// num is the page count and num2 the row count of the visible list; normally only
				// one list is visible at a time.
				int num = 1;
				int num2 = 0;
				if (this.listView1.Visible) {
					num2 = this.listView1.Items.Count;
				}
				if (this.listView2.Visible) {
					num2 = this.listView2.Items.Count;
				}
				if (this.listView3.Visible) {
					num2 = this.listView3.Items.Count;
				}
				// The formula treats the first page as holding 47 rows and each further page 49.
				// For 100 rows: (100-47)/49 = 1, plus 2, gives 3 pages; for 48 rows it gives 2; 47
				// or fewer gives 1.
				if (num2 > 0x2f) {
					num = ((num2 - 0x2f) / 0x31) + 2;
				}
				label2.Text = "(number of pages: " + num + ")";
				printer.ct.Add(label2);
				PrinterSettings printerSettings = this.admin.getPrinterSettings();
				// If there are no printer settings, the method returns before the audit entry, so
				// nothing is logged for a print that never happens.
				if (printerSettings == null) {
					return;
				}
                AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
				document.PrinterSettings = printerSettings;
				document.PrintPage += new PrintPageEventHandler(printer.print_PrintPage);
				document.DefaultPageSettings = printerSettings.DefaultPageSettings;
				dialog.Document = document;
				dialog.FormBorderStyle = FormBorderStyle.Fixed3D;
				dialog.SetBounds(20, 20, this.Width, this.Height);
				CNIPrinter.FixFPU();
				if (this.admin.getPrintPreview()) {
					dialog.ShowDialog();
				} else {
					document.Print();
				}
			} catch (InvalidPrinterException) {
				Utilities.showInvalidPrinterMessageBox();
			} catch (Exception) {
			}
		}
		/// <summary>
		/// Keeps Print to File enabled in step with Print, so both unlock together when
		/// workCompleted enables Print.
		/// </summary>
		private void buttonPrint_EnabledChanged(object sender, EventArgs e) {
			this.buttonPrint2File.Enabled = this.buttonPrint.Enabled;
		}
		/// <summary>
		/// Goes back one level: history (listView2) to detail (listView3), or detail to summary
		/// (listView1). Only at the summary level is the back button hidden again. Print is shown
		/// again because displayTransHis2 hides it.
		/// </summary>
		private void buttonBack2Summary_Click(object sender, EventArgs e) {
			this.buttonPrint.Visible = true;
			if (this.listView2.Visible) {
				this.listView3.Visible = true;
				this.listView1.Visible = false;
				this.listView2.Visible = false;
			} else if (this.listView3.Visible) {
				this.listView1.Visible = true;
				this.listView2.Visible = false;
				this.listView3.Visible = false;
				this.buttonBack2Summary.Visible = false;
			}
		}

        /// <summary>
        /// Writes whichever list is visible under the same base name, together with that list's
        /// audit wrappers.
        /// </summary>
        private void buttonPrint2File_Click(object sender, EventArgs e) {
            if (this.listView1.Visible) Utilities2.printToFile(this.listView1, "INSpastdue", null, this.alAddWrapListListView1);
            if (this.listView2.Visible) Utilities2.printToFile(this.listView2, "INSpastdue", null, this.alAddWrapListView2);
            if (this.listView3.Visible) Utilities2.printToFile(this.listView3, "INSpastdue", null, this.alAddWrapListView3);
        }
		/// <summary>
		/// Clicking the column clicked last toggles the direction; any other column keeps the
		/// current direction. Because pop_up and ascend are shared, a click on column 2 of one list
		/// followed by column 2 of another list also toggles.
		/// </summary>
		private void columnClick(object sender, ColumnClickEventArgs e) {
            if (this.pop_up == e.Column) {
                this.ascend = !this.ascend;
            }
            this.pop_up = e.Column;
            this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, this.ascend);
        }
        private void columnClick2(object sender, ColumnClickEventArgs e) {
            if (this.pop_up == e.Column) {
                this.ascend = !this.ascend;
            }
            this.pop_up = e.Column;
            this.listView2.ListViewItemSorter = new ListViewItemComparer(e.Column, this.ascend);
        }
        private void columnClick3(object sender, ColumnClickEventArgs e) {
            if (this.pop_up == e.Column) {
                this.ascend = !this.ascend;
            }
            this.pop_up = e.Column;
            this.listView3.ListViewItemSorter = new ListViewItemComparer(e.Column, this.ascend);
        }

		/// <summary>
		/// Opens the history of the invoice behind the double-clicked detail row. The selected
		/// row's Tag must be an IBalHelp. Charges are listed first and then payments, each with
		/// running patient and insurance totals. If nothing is selected, SelectedItems[0] throws,
		/// the catch skips the fill, and the view still switches to an empty history list.
		/// </summary>
		private void displayTransHis2(object sender, EventArgs e) {
			this.alAddWrapListView2 = null;
            this.listView2.Items.Clear();
			List<int> colAcctId = null; 
			try {
				// The Tag gives both the account, used later by listView2_DoubleClick, and the
				// invoice to show.
				IBalHelp tag = (IBalHelp) this.listView3.SelectedItems[0].Tag;
				this.acctid = tag.pat.acctid;
				Invoice[] invArray = new Invoice[]{ tag.invoice };
				long num = 0L;
				long num2 = 0L;
				// Walks the one-element array from its end; the running totals carry over between
				// invoices if more are ever added.
				for (int j = invArray.Length - 1; j >= 0; j--) {
                    int? N_a = null;
					Invoice invoice = invArray[j];
					for (int i = 0; i < invoice.trans.Count; i++) {
						Trans trans = invoice.trans[i];
						if (!trans.isVoid()) {
							num += trans.pat_bal;
							num2 += trans.ins_bal;
							// When both running totals return to 0 the invoice was fully settled
							// at that point. The rows so far and the collected account ids are
							// discarded, so only activity after the last zero point is shown.
							if ((num == 0L) && (num2 == 0L)) {
                                this.alAddWrapListView2 = null;
                                colAcctId = null;
								this.listView2.Items.Clear();
							} else {
								// Column 8 holds the invoice id; listView2_DoubleClick parses it
								// from there.
								string[] items = new string[] {
									NORMETOAdmin.displayDate(invoice.date), trans.bc, trans.getDesc(), this.getInsName(trans.insid), NORMETOAdmin.displayMoney(trans.pat_bal), NORMETOAdmin.displayMoney(trans.ins_bal), NORMETOAdmin.displayMoney(num), NORMETOAdmin.displayMoney(num2), trans.invoiceid.ToString()
								 };
								this.listView2.Items.Add(new ListViewItem(items));
								// Records the invoice's account once per invoice, and only for a
								// positive id, for the audit entry below.
								if ((!N_a.HasValue && invoice.acctid>0)) N_a = (int?) invoice.acctid;
							}
						}
					}
					for (int k = 0; k < invoice.pays.Count; k++) {
						TransP tp = invoice.pays[k];
						if (!tp.isVoided()) {
							num += tp.pat_bal;
							num2 += tp.ins_bal;
							// A transfer that brings both totals to 0 is still listed rather than
							// clearing the rows.
							if (((num == 0L) && (num2 == 0L)) && !tp.isTransfer()) {
                                this.alAddWrapListView2 = null;
                                colAcctId = null;
								this.listView2.Items.Clear();
							} else {
								string[] strArray2 = new string[] {
									NORMETOAdmin.displayDate(tp.day), "", normeto.libs.CNIcomponent.getStrFromXML(tp.xml, "a"), this.getInsName(tp.insid), NORMETOAdmin.displayMoney(tp.pat_bal), NORMETOAdmin.displayMoney(tp.ins_bal), NORMETOAdmin.displayMoney(num), NORMETOAdmin.displayMoney(num2), tp.invoiceid.ToString()
								 };
								this.listView2.Items.Add(new ListViewItem(strArray2));
                                if ((!N_a.HasValue && invoice.acctid > 0)) N_a = (int?)invoice.acctid;

							}
						}
					}
                    if (N_a.HasValue) ValneVo.Add<int>(ref colAcctId, N_a.Value);
				}
				// An empty history still gets one zero row, so column 8 carries the invoice number
				// for double-click.
				if (this.listView2.Items.Count <= 0) {
					string[] textArray3 = new string[] {
						"", "", "", "", NORMETOAdmin.displayMoney(0L), NORMETOAdmin.displayMoney(0L), NORMETOAdmin.displayMoney(0L), NORMETOAdmin.displayMoney(0L), tag.invoice.invoice.ToString()
					};
					this.listView2.Items.Add(new ListViewItem(textArray3));
				}
			} catch (Exception) {
			}
			this.buttonPrint.Visible = false;
			this.listView1.Visible = false;
			this.listView3.Visible = false;
			this.listView2.Visible = true;
            this.buttonBack2Summary.Visible = true;
            // The display audit entry is written only when at least one shown row came from an
            // invoice with a positive account id.
            if (ValneVo.NotNullOrEmpty<int>(colAcctId)) {
                AuditLog_RecordAction alInfo = new AuditLog_RecordAction(0, colAcctId, false, null, null, "trans_data", 0L, null, NORMETOAdmin.DataType.Trans, NORMETOAdmin.DataViewType.List, NORMETOAdmin.DataActionType.None, false, null, null, null);
                alInfo.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Trans, NORMETOAdmin.DataType.TransPayment });                
                alInfo.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.TransPayments});
                alInfo.description = "Transaction Data and Transaction Payment details";
                this.alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(alInfo);
                AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView2, NORMETOAdmin.DataActionType.Display, "Displaying", "in list");
            }
        }

		

		/// <summary>
		/// Asks a running worker to cancel before the form's components are released.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if ((this.bw != null) && this.bw.IsBusy) {
				this.bw.CancelAsync();
			}
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Retrieve all past due invoices for an account so that payments on those invoices will also be counted.
        /// This will generate the invoices if the past due invoice dictionary is null.
        /// </summary>
        /// <param name="acctid">Id of account to search.</param>
        /// <param name="bw">{optional} The backgroundworker that will allow this query to report its progress.</param>
		private Invoice[] getInvs(int acctid, BackgroundWorker bw, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
            // The out list is non-null only on the call that builds the dictionary, so its audit
            // wrappers are handed out once.
            alAddWrapList = null;
            // The past-due dictionary is built once, on the first call, and reused for every later
            // account in the same run.
            if (this.acctIDToINV == null) {
				this.acctIDToINV = admin.getInsPastDueDictionary(bw, ref alAddWrapListAcctidToInv);
                alAddWrapList = this.alAddWrapListAcctidToInv;
            }
			// An account with no past-due invoices yields an empty array, which doWork skips.
			if (!acctIDToINV.ContainsKey(acctid)) return new Invoice[]{};
			Invoice[] invoiceArrayFromIL = acctIDToINV[acctid].ToArray();
			return invoiceArrayFromIL;
		}

        private Dictionary<int, List<Invoice>> acctIDToINV;
		List<AuditLog_RecordAction.AddWrapper> alAddWrapListAcctidToInv;

		/// <summary>
		/// Runs on the worker thread. First it nets each patient's past-due lines into data. Then
		/// it flattens data and builds one summary row per distinct insurance and location pair,
		/// whose Tag is the list of balances behind it. It touches no controls; the rows are handed
		/// to workCompleted through al.
		/// </summary>
		public virtual void doWork(object sender, DoWorkEventArgs e) {
			BackgroundWorker worker = (BackgroundWorker) sender;
			this.@in = this.admin.getInsurances();
			worker.ReportProgress(0);
			this.alAddWrapAl = null;
			this.al = new List<ListViewItem>();
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
			this.ps = this.admin.getAllPatsWithInsBalance(ref alAddWrap);
			this.data = new List<List<IBalHelp>>(this.ps.Length);
            if (this.ps != null) {
                // A cancellation request from Dispose stops the per-patient loop; the grouping
                // that follows works on what was gathered so far.
                for (int k = 0; k < ps.Length && !worker.CancellationPending; k++) {
                    this.data.Add(new List<IBalHelp>());
                    List<AuditLog_RecordAction.AddWrapper> alAddWrapList;
                    Invoice[] invs = this.getInvs(this.ps[k].acctid, worker, out alAddWrapList);
                    int num5 = k / ps.Length;
                    worker.ReportProgress(num5);
                    if (invs.Length != 0) {
                        DateTime? nullable = null;
                        List<IBalHelp> list = new List<IBalHelp>();
                        // This cursor records whether the patient has had a non-zero insurance
                        // balance since the last time the running list became empty.
                        for (int m = invs.Length - 1; m >= 0; m--) {//each of that pers account's past due invoices
                            for (int i = 0; i < invs[m].trans.Count; i++) {//each transaction on that invoice
                                Trans trans = invs[m].trans[i];//that transaction
                                if (!trans.isVoid()) {//if it isnt void, we want it
                                    trans.invoicedt = invs[m].date;//set its date
                                    if (trans.ins_bal != 0L) {//if that transaction has any unpaid insurance balance
                                        if (!nullable.HasValue) {
                                            nullable = trans.invoicedt;
                                        }
                                        if (this.addIns(list, trans, this.ps[k], invs[m])) {
                                            nullable = null;//if the balance of all transactions becomes zero, then we want to reset the counter ...
                                            this.data[k].Clear();//... and clear the transaction account balances stored in this data count
                                        }
                                    }
                                }
                            }
                            for (int j = 0; j < invs[m].pays.Count; j++) {//of the transactions for this account, handle its payments
                                TransP tp = invs[m].pays[j];
                                if (!tp.isVoided()) {
                                    // The payment takes the invoice's location so it nets against
                                    // charges under the same key in addIns.
                                    tp.locid = invs[m].locid;
                                    if (tp.ins_bal != 0L) {
                                        if (!nullable.HasValue) {
                                            nullable = invs[m].date;
                                        }
                                        if (this.addIns(list, tp, this.ps[k], invs[m])) {
                                            nullable = null;
                                            this.data[k].Clear();
                                        }
                                    }
                                }
                            }
                            // data[k] is pointed at the same list object, so later merges into
                            // list show through data[k] without another assignment.
                            if (nullable.HasValue) {
                                this.data[k] = list;
                            }
                        }//finish test for each invoice of each account
                    }
                }//all accounts
                worker.ReportProgress(0x3d, "Dividing by dates");
                List<IBalHelp> list2 = new List<IBalHelp>();                
                // Balances of all patients go into one list, so each summary row spans every
                // patient.
                foreach (List<IBalHelp> l in data) list2.AddRange(l);
                for (int i = 0; i < list2.Count; i++) {
                    // Progress moves from 60 toward 100 over this phase; for example, entry 50 of
                    // 200 reports 60 + 2000/200 = 70.
                    worker.ReportProgress(0x3c + ((i * 40) / list2.Count), "Dividing by dates");
                    bool flag = true;
                    // If an earlier entry has the same insurance and location, that pair already
                    // has its row, so this entry is skipped.
                    for (int j = 0; j < i; j++)	if (list2[j].insid.Equals(list2[i].insid) && list2[j].locid.Equals(list2[i].locid)) { flag = false;	break; }
                    if (!flag) {
                    } else {
                        long num7 = 0L;
                        long num10 = 0L;
                        long num13 = 0L;
                        long num16 = 0L;
                        long num19 = 0L;
                        long num22 = 0L;
                        List<IBalHelp> list3 = new List<IBalHelp>();
                        // Scanning from i is enough, because the check above guarantees no earlier
                        // entry shares this pair.
                        for (int d = i; d < list2.Count; d++) {
                            if (list2[d].insid.Equals(list2[i].insid) && list2[d].locid.Equals(list2[i].locid)) {
                                num7 += list2[d].ins_bal;
                                // Each balance goes into the aging bucket of its invoice date. The
                                // buckets line up with the 0-29, 30-59, 60-89, 90-119 and 120+
                                // columns, and any other result falls to the last one.
                                switch (this.getPastDue(list2[d].invoice.date)) {
                                    case "<30":
                                        num10 += list2[d].ins_bal;
                                        break;
                                    case " 60":
                                        num13 += list2[d].ins_bal;
                                        break;
                                    case " 90":
                                        num16 += list2[d].ins_bal;
                                        break;
                                    case "120":
                                        num19 += list2[d].ins_bal;
                                        break;
                                    default:
                                        num22 += list2[d].ins_bal;
                                        break;
                                }
                                list3.Add(list2[d]);
                            }
                        }
                        try {
                            // Column order matches listView1's headers; the final empty cell is
                            // the % column that refreshTotals fills in.
                            string[] items = new string[]{
							    this.getLocationName(list2[i].locid), this.getInsName(list2[i].insid), NORMETOAdmin.displayMoney(num7), NORMETOAdmin.displayMoney(num10), NORMETOAdmin.displayMoney(num13), NORMETOAdmin.displayMoney(num16), NORMETOAdmin.displayMoney(num19), NORMETOAdmin.displayMoney(num22), ""
						    };
                            ListViewItem item = new ListViewItem(items);
                            // The grouped balances travel with the row as its Tag for the
                            // drill-down from the summary.
                            item.Tag = list3;
                            this.al.Add(item);
                        } catch (Exception ex) {
                            Logger.WriteError(ex);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Returns a comma-separated list of the distinct insurance names with a non-zero balance
		/// in list, or null when there are none.
		/// </summary>
		public virtual string getInsName(List<IBalHelp> list) {
			string str = null;
			List<int> list2 = new List<int>();
			for (int i = 0; i < list.Count; i++) {
				if ((list[i].ins_bal != 0L) && !list2.Contains(list[i].insid)) {
					list2.Add(list[i].insid);
					string insName = this.getInsName(list[i].insid);
					if (str == null) {
						str = insName;
					} else {
						str = str + ", " + insName;
					}
				}
			}
			return str;
		}
		/// <summary>
		/// An id of 0 gives an empty name. An id missing from the insurance table gives "NA (id)",
		/// for example "NA (17)".
		/// </summary>
		private string getInsName(int insid) {
			if (insid == 0) {
				return "";
			}
			for (int i = 0; i < this.@in.Length; i++) {
				if (this.@in[i].insid == insid) {
					return this.@in[i].ToString();
				}
			}
			return ("NA (" + insid + ')');
		}
		private string getLocationName(int locid) {
            return admin.getLocationName(locid);
        }

		/// <summary>
		/// Ages a date against asOfDate. A date is in a bucket when it is later than asOfDate minus
		/// that many days. For example, 45 days before asOfDate fails the 30-day test and passes
		/// the 60-day test, so it returns " 60". Exactly 30 days before gives CompareTo 0, which
		/// also goes to " 60". A future date returns "&lt;30", and a null date returns "".
		/// </summary>
		public virtual string getPastDue(DateTime? d) {
			if (!d.HasValue) {
				return "";
			}
			DateTime time = d.Value;
			DateTime time2 = DateTime.Today;
			if (this.asOfDate.HasValue) {
				time2 = this.asOfDate.Value;
			}
			if (time2.AddDays(-30.0).CompareTo(time) == -1) {
                return "<30";
            } else if (time2.AddDays(-60.0).CompareTo(time) == -1) {
                return " 60";
            } else if (time2.AddDays(-90.0).CompareTo(time) == -1) {
                return " 90";
            } else {
                if (time2.AddDays(-120.0).CompareTo(time) == -1) {
                    return "120";
                }
                return "120+";
            }
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_ins_summ));
			this.buttonPrint = new System.Windows.Forms.Button();
			this.label43 = new System.Windows.Forms.Label();
			this.listView1 = new normeto.libs.NORMETOListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.buttonBack2Summary = new System.Windows.Forms.Button();
			this.listView2 = new normeto.libs.NORMETOListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.buttonPrint2File = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.listView3 = new normeto.libs.NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // buttonPrint
            // 
            this.buttonPrint.BackColor = System.Drawing.Color.Navy;
            this.buttonPrint.Enabled = false;
            this.buttonPrint.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrint.ForeColor = System.Drawing.Color.White;
            this.buttonPrint.Location = new System.Drawing.Point(876, 8);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(112, 24);
            this.buttonPrint.TabIndex = 57;
            this.buttonPrint.Text = "Print";
            this.buttonPrint.UseVisualStyleBackColor = false;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            this.buttonPrint.EnabledChanged += new System.EventHandler(this.buttonPrint_EnabledChanged);
            // 
            // label43
            // 
            this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.Red;
            this.label43.Location = new System.Drawing.Point(16, 23);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(634, 39);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database this may take several minutes.  Do not attemp" +
                "t any other activities while this report is gathering information.";
            // 
            // listView1
            // 
            this.listView1.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader23});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(9, 64);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(986, 502);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Location";
            this.columnHeader2.Width = 195;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Insurance";
            this.columnHeader3.Width = 208;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Total Amount";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 88;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "0-29";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 80;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "30-59";
            this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader15.Width = 80;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "60-89";
            this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader16.Width = 80;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "90-119";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 80;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "120+";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader18.Width = 80;
            // 
            // buttonBack2Summary
            // 
            this.buttonBack2Summary.BackColor = System.Drawing.Color.Navy;
            this.buttonBack2Summary.ForeColor = System.Drawing.Color.White;
            this.buttonBack2Summary.Location = new System.Drawing.Point(725, 33);
            this.buttonBack2Summary.Name = "buttonBack2Summary";
            this.buttonBack2Summary.Size = new System.Drawing.Size(129, 23);
            this.buttonBack2Summary.TabIndex = 65;
            this.buttonBack2Summary.Text = "Back to Summary";
            this.buttonBack2Summary.UseVisualStyleBackColor = false;
            this.buttonBack2Summary.Visible = false;
            this.buttonBack2Summary.Click += new System.EventHandler(this.buttonBack2Summary_Click);
            // 
            // listView2
            // 
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader12,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.listView2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.Location = new System.Drawing.Point(8, 64);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(986, 502);
            this.listView2.TabIndex = 66;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.Visible = false;
            this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Date";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Bill Code";
            this.columnHeader5.Width = 86;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Description";
            this.columnHeader6.Width = 200;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Insurance";
            this.columnHeader12.Width = 117;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Patient Amt";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 110;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Ins. Amt";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 100;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Patient Total";
            this.columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader10.Width = 117;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Ins. Total";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 134;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(264, 240);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(440, 23);
            this.progressBar1.TabIndex = 67;
            this.progressBar1.VisibleChanged += new System.EventHandler(this.progressBar1_VisibleChanged);
            // 
            // buttonPrint2File
            // 
            this.buttonPrint2File.BackColor = System.Drawing.Color.Navy;
            this.buttonPrint2File.Enabled = false;
            this.buttonPrint2File.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrint2File.ForeColor = System.Drawing.Color.White;
            this.buttonPrint2File.Location = new System.Drawing.Point(876, 32);
            this.buttonPrint2File.Name = "buttonPrint2File";
            this.buttonPrint2File.Size = new System.Drawing.Size(112, 24);
            this.buttonPrint2File.TabIndex = 69;
            this.buttonPrint2File.Text = "Print to File";
            this.buttonPrint2File.UseVisualStyleBackColor = false;
            this.buttonPrint2File.Click += new System.EventHandler(this.buttonPrint2File_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(264, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 23);
            this.label1.TabIndex = 73;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 16);
            this.label2.TabIndex = 74;
            // 
            // listView3
            // 
            this.listView3.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader13,
            this.columnHeader19,
            this.columnHeader22,
            this.columnHeader20,
            this.columnHeader21});
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.Location = new System.Drawing.Point(7, 64);
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(986, 502);
            this.listView3.TabIndex = 75;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = System.Windows.Forms.View.Details;
            this.listView3.Visible = false;
            this.listView3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick3);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Past Due";
            this.columnHeader1.Width = 78;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Date";
            this.columnHeader13.Width = 95;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Name";
            this.columnHeader19.Width = 252;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Location";
            this.columnHeader22.Width = 125;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Insurance";
            this.columnHeader20.Width = 316;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Amount";
            this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader21.Width = 88;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "%";
            this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // repPage_ins_summ
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1000, 574);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonPrint2File);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonBack2Summary);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.listView3);
            this.Controls.Add(this.listView2);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_ins_summ";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Accounts Receivable Report";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Delete removes the selected summary row, selects the row that moved into its place, and
		/// recomputes totals. If no row is selected, the catch skips all of this.
		/// </summary>
		private void listView1_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode.Equals(Keys.Delete)) {
				try {
					int num = this.listView1.SelectedIndices[0];
					this.listView1.Items.RemoveAt(num);
					this.listView1.Items[num].Selected = true;
					this.refreshTotals();
				} catch (Exception) {
				}
			}
		}
		/// <summary>
		/// Recomputes the bold totals row for money columns 2 to 7, adding one at the end if none
		/// exists. It then writes each other row's share of the grand total into column 8, on the
		/// assumption that the totals row is last.
		/// </summary>
		private void refreshTotals() {
			ListViewItem item = null;
			long[] numArray = new long[6];
			for (int i = 0; i < this.listView1.Items.Count; i++) {
				if (this.listView1.Items[i].Font.Bold) {
					item = this.listView1.Items[i];
				}
				numArray[0] += NORMETOAdmin.getMoneyValue(this.listView1.Items[i].SubItems[2].Text);
				numArray[1] += NORMETOAdmin.getMoneyValue(this.listView1.Items[i].SubItems[3].Text);
				numArray[2] += NORMETOAdmin.getMoneyValue(this.listView1.Items[i].SubItems[4].Text);
				numArray[3] += NORMETOAdmin.getMoneyValue(this.listView1.Items[i].SubItems[5].Text);
				numArray[4] += NORMETOAdmin.getMoneyValue(this.listView1.Items[i].SubItems[6].Text);
				numArray[5] += NORMETOAdmin.getMoneyValue(this.listView1.Items[i].SubItems[7].Text);
			}
			if (item == null) {
				item = new ListViewItem(new string[]{ "Totals", "", "", "", "", "", "", "", "" });
				item.Font = new Font(this.listView1.Font, FontStyle.Bold);
				this.listView1.Items.Add(item);
			}
			item.SubItems[2].Text = NORMETOAdmin.displayMoney(numArray[0]);
			item.SubItems[3].Text = NORMETOAdmin.displayMoney(numArray[1]);
			item.SubItems[4].Text = NORMETOAdmin.displayMoney(numArray[2]);
			item.SubItems[5].Text = NORMETOAdmin.displayMoney(numArray[3]);
			item.SubItems[6].Text = NORMETOAdmin.displayMoney(numArray[4]);
			item.SubItems[7].Text = NORMETOAdmin.displayMoney(numArray[5]);
			for (int j = 0; j < (this.listView1.Items.Count - 1); j++) {
				if (numArray[0] != 0L) {
					// The share is scaled by 10000 before integer division. For example, a row of
					// 2500 out of a grand total of 10000 gives 2500 before money formatting. With
					// a grand total of 0 the % cells are left as they are.
					this.listView1.Items[j].SubItems[8].Text = NORMETOAdmin.displayMoney((NORMETOAdmin.getMoneyValue(this.listView1.Items[j].SubItems[2].Text) * 10000L) / numArray[0]) + "%";
				}
			}
		}

		/// <summary>
		/// Opens billing for the account set by displayTransHis2, at the invoice id stored in
		/// column 8 of the clicked history row.
		/// </summary>
		private void listView2_DoubleClick(object sender, EventArgs e) {
			try {
				int invid = int.Parse(this.listView2.SelectedItems[0].SubItems[8].Text);
                admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Billing, this.acctid, invid, null));
            } catch (Exception) {
            }
        }
        /// <summary>
        /// Runs on the UI thread. A string in UserState replaces the status text; without one, the
        /// previous text stays. Any exception here, such as a bad progress value, is caught.
        /// </summary>
        public virtual void progChanged(object sender, ProgressChangedEventArgs e) {
            try {
				int progressPercentage = e.ProgressPercentage;
				this.progressBar1.Value = progressPercentage;
                if (e.UserState != null && e.UserState is string) this.name = (string)e.UserState;
                if (this.name == null) {
					this.name = "";
				}
				this.label1.Text =this.name;
			} catch (Exception) {
			}
		}
		/// <summary>
		/// The status label shows and hides together with the progress bar.
		/// </summary>
		private void progressBar1_VisibleChanged(object sender, EventArgs e) {
			this.label1.Visible = this.progressBar1.Visible;
		}

		/// <summary>
		/// Starts the report on a new cancellable BackgroundWorker; listView1 stays hidden until
		/// workCompleted fills it.
		/// </summary>
		public virtual void run() {
			this.report_ran = DateTime.Now;
            this.listView1.Visible = false;
            this.bw = new BackgroundWorker();
            this.bw.WorkerReportsProgress = true;
            this.bw.WorkerSupportsCancellation = true;
            this.bw.DoWork += new DoWorkEventHandler(this.doWork);
            this.bw.ProgressChanged += new ProgressChangedEventHandler(this.progChanged);
            this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            bw.RunWorkerAsync();
        }

		/// <summary>
		/// Sets the visibility of a control and, recursively, of every control nested inside it.
		/// </summary>
		private static void visible(Control ctrl, bool @bool) {
			ctrl.Visible = @bool;
			for (int i = 0; i < ctrl.Controls.Count; i++) {
				visible(ctrl.Controls[i], @bool);
			}
		}

		/// <summary>
		/// Runs on the UI thread after doWork. With a single location, the Location columns are
		/// collapsed to width 0: in listView1 its width goes to Insurance, and in listView3 it is
		/// split between Name and Insurance. Double-click handlers are attached only here, so
		/// double-clicks during loading do nothing. Enabling Print also enables Print to File
		/// through EnabledChanged.
		/// </summary>
		public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
			if (!this.admin.multiLocation) {
				if (this.listView1.Columns.Count > 1) {
					this.listView1.Columns[1].Width += this.listView1.Columns[0].Width;
					this.listView1.Columns[0].Width = 0;
					this.listView3.Columns[2].Width += this.listView3.Columns[3].Width / 2;
					this.listView3.Columns[4].Width += this.listView3.Columns[3].Width / 2;
					this.listView3.Columns[3].Width = 0;
				}
			}
            AuditLog_RecordAction.convertAndAdd2(this.alAddWrapAl, NORMETOAdmin.DataActionType.Display, "Displaying", "in list");
            ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref this.alAddWrapListListView1, this.alAddWrapAl);
            for (int i = 0; i < this.al.Count; i++) {
                this.listView1.Items.Add(this.al[i]);
                // A row turns green if any cell from column 2 onward contains a minus sign, which
                // marks a negative amount.
                for (int j = 2; j < al[i].SubItems.Count; j++) if (al[i].SubItems[j].Text.Contains("-")) al[i].ForeColor = Color.Green;
            }
			this.refreshTotals();
			this.listView1.DoubleClick += new EventHandler(this.displayIncludedItems);
			this.listView3.DoubleClick += new EventHandler(this.displayTransHis2);
			this.progressBar1.Visible = false;
			this.buttonPrint.Enabled = true;
			this.label43.Visible = false;
			this.listView1.Visible = true;
			this.listView2.Visible = false;
			this.listView3.Visible = false;
			this.label2.Text = "Report ran at " + this.report_ran.ToString("MM/dd/yyyy hh:mm tt");
        }

		/// <summary>
		/// One netted insurance balance for a single location, insurance, patient and invoice;
		/// addIns changes ins_bal in place as lines are netted.
		/// </summary>
		public class IBalHelp {
			public long ins_bal;
			public int insid;
			public int locid;
			public Pat pat;
			public Invoice invoice;
			public IBalHelp(int _locid, int _insid, long _ins_bal, Pat p, Invoice i) {
				this.locid = _locid;
				this.insid = _insid;
				this.ins_bal = _ins_bal;
				this.invoice = i;
				this.pat = p;
			}
		}
	}
}
