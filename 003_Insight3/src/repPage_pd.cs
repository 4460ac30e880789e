/*
 * Lists patients with past-due balances, or credit on account when built with credit set, and
 * offers printing, file export, phone lists and mail merge for those rows. The constructor reads
 * company and INI settings, fills the provider combo, hides or shows integration buttons, shows
 * the form and then calls run(). button1_Click prints the visible list directly when a fromDate is
 * given. Otherwise, for multi-location offices, it reconciles listView1 with the chosen locations
 * under the company's past-due merge mode and then hands off to a prompt that calls printNotes.
 * Many fields are static, so admin, compStatic and similar state are shared by every open
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Callaren;
using System.Collections;
using System.Configuration;
using System.ComponentModel;
using normeto.opti.utilities;
using normeto.word;
using normeto.libs;
using VelteRix;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3 {
		public partial class repPage_pd:Form {
				public int acctid;
				public int[] acctids;
				static int al_num;
				static normeto.opti.printing.InvPaintObjCollection all;
				public bool ascend;

				private Button button1;

				private Button button10;

				private Button button2;

				Button button3;

				private Button button4;

				private Button button5;

				private Button button6;

				private Button button7;

				private Button button8;

				private Button button9;

				public static ListView.SelectedListViewItemCollection c;

				public static ArrayList cc;

				private CheckBox checkBox1;

				private CheckBox checkBox2;
				private CheckBox checkBox3;
				private CheckBox checkBox4;
				private CheckBox checkBox5;
				private CheckBox checkBox6;
				private CheckBox checkBox7;
				private CheckBox checkBox8;

				private ComboBox cmbLocation;

				private ColumnHeader columnHeader1;

				private ColumnHeader columnHeader10;

				private ColumnHeader columnHeader11;

				private ColumnHeader columnHeader2;

				private ColumnHeader columnHeader3;

				private ColumnHeader columnHeader4;
				private ColumnHeader columnHeader5;


				private ColumnHeader columnHeader6;

				private ColumnHeader columnHeader7;

				private ColumnHeader columnHeader8;

				private ColumnHeader columnHeader9;
				private ComboBox comboBox1;
				static Company compStatic;
				private Container components;
				public bool credit;

				static Employee[] emps;
				public string filename;
				public DateTime? fromDate;
				private GroupBox groupBox4;
				static Insurance[] ins;
				public Insurance[] ins2;
				static Invoice_View iv;
				private Label label1;

				private Label label2;

				private Label label43;
				private Label label56;
				private Label label7;
				static Invoice last_inv;
				NORMETOListView listView1;

				NORMETOListView listView2;
				private AuditLog_RecordAction.AddWrapper alAddWrapListView1;
				private AuditLog_RecordAction.AddWrapper alAddWrapListView2;
				static NORMETOAdmin admin;
				public string name;
				public static bool no_preview;
				public bool noshow;
				static string notes;
				/// <summary>
				/// Taken from the company's resetPastDue setting in the constructor, before
				/// InitializeComponent runs.
				/// </summary>
				public bool checkPaymentPlansResetPastDueToLastPayment;
				private NumericUpDown numericUpDown1;
				public bool onlySelectedFinaceCharge;
				static int page;
				public List<BalHelp> pastdues;
				private static AuditLog_RecordAction.AddWrapper alAddWrapPat;
				static Patient patient;
				public List<AuditLog_RecordAction.AddWrapper> alAddWrapListPatientFullList;
				/// <summary>
				/// Candidate rows the multi-location merge modes can add back at print time.
				/// button1_Click takes an entry only if its location is selected, its account is
				/// not already shown and its patient balance is positive.
				/// </summary>
				public List<BalHelp> patientFullList;
				public int pop_up;
				static int print_acctid;
				public static print_types print_type;
				public string[][] pro_refs;
				private ProgressBar progressBar1;
				public int progstatus;
				public static PrinterSettings ps2;
				public DateTime report_ran;
				private TextBox textBox1;
				public long tot_pd;
				static string[][] trans;
				private Button btn_UploadClaims;
				private GroupBox groupBox1;
				private NumericUpDown numericUpDown2;
				private RadioButton radioButton2;
				private RadioButton radioButton1;
				private Button btnillFlashUpload;
				private Button btnBillFlashLogin;
				private Button btnBillFlashAddress;
				private Button btnDispPastDue;
				private Button buttonUpload2Portal;
				private Button buttonPortalDownload;
				private Button btnRefresh;
				private Button btnBillFlashRemit;
				private Button button11;
				private CheckBox chkBalToday;
				private Aga.Controls.NumericTextBox numericTextBox1;
				private CheckBox checkBox9;
				public bool warn;
				private Company privateComp;
				private NORMETOLocation[] locs;
				//storage for lost multiloc patients at print and preview time
				private List<int> removedItems;
				static Dictionary<int,byte[]> logoDic;
				public static List<int> staticlocid;
				private System.Windows.Forms.ColumnHeader allloc;
				private BackgroundWorker bw;
				private saveFileType stype;
				private List<int> printLocations;
				
				/// <summary>
				/// The shorter constructors all chain to the full one, defaulting credit to false
				/// and fromDate to null.
				/// </summary>
				public repPage_pd(NORMETOAdmin _admin):this(_admin, false, null){}
				public repPage_pd(NORMETOAdmin _admin, DateTime? _fromDate):this(_admin, false, _fromDate){}
				public repPage_pd(NORMETOAdmin _admin, bool credit):this(_admin, credit, null){}
				bool fasterUsesLotsOfMemory = false;
				/// <summary>
				/// removeList and addList are cleared at the start of each button1_Click, so the
				/// removed/added message reports only that click.
				/// </summary>
				List<string> removeList = new List<string>();
				List<BalHelp> addList = new List<BalHelp>();
				/// <summary>
				/// Builds the form in one of three modes: past-due (default), credit on account
				/// (credit true), or an as-of list (fromDate set, where button1 prints the list
				/// instead of statements). It finishes by showing the form and calling run().
				/// </summary>
				public repPage_pd(NORMETOAdmin _admin, bool credit, DateTime? _fromDate) {
						TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
						components = null;
						admin = _admin;
						name = "";
						progstatus = 0;
						patientFullList = new List<BalHelp>();

						pop_up = -1;
						ascend = true;
						onlySelectedFinaceCharge = false;
						fromDate = _fromDate;
						checkPaymentPlansResetPastDueToLastPayment = getCompLocal().resetPastDue;
						this.credit = credit;
						InitializeComponent();
						CrystalGUI.updateGUIcolors(this);
						// button6 is hidden in both the credit and the as-of modes.
						if(credit || _fromDate !=null) button6.Visible = false;
						listView1.ColumnClick += new ColumnClickEventHandler(columnClick);
						if(credit) {
								this.Text = "Patients with Credit on Account";
								groupBox4.Text = "Days with Credit On Account";
								columnHeader1.Text = "Days with Credit";
						}
						// In as-of mode button1 prints the list itself, so the two checkboxes that
						// only affect the statement run are hidden.
						if(fromDate != null) {
								button1.Text = "Print List";
								checkBox2.Visible = false;
								checkBox3.Visible = false;
						}

						// Doctors are added in a first pass and opticians in a second, so every
						// doctor comes before every optician in the combo.
						Employee[] ds = admin.getAllEmps();
						for(int x = 0; x < ds.Length; x++) {
								if(ds[x].doctor) {
										comboBox1.Items.Add(ds[x]);
								}
						}

						for(int x = 0; x < ds.Length; x++) {
								if(ds[x].optician) {
										comboBox1.Items.Add(ds[x]);
								}
						}

						if(comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
						// The handler is attached after SelectedIndex is set, so choosing the
						// first entry does not fire redrawCheckBox during construction.
						comboBox1.SelectedIndexChanged += new EventHandler(redrawCheckBox);

						String nex = admin.readINIString(NORMETOAdmin.INI_FID_Types.ThirdPartyIntegrate);
						// A missing INI value becomes an empty string before it is parsed as XML.
						if(nex == null) nex = "";
						bool nextgen = CNIcomponent.getBoolFromXML(nex, "c");
						// When the integration XML has flag "c" set, all four external billing
						// buttons are hidden.
						if(nextgen) {
								this.btnBillFlashAddress.Visible = false;
								this.btnBillFlashLogin.Visible = false;
								this.btnillFlashUpload.Visible = false;
								this.btnBillFlashRemit.Visible = false;
						}

						bool showPortalUploadDownload;
						string Integrations = admin.getINIData(NORMETOAdmin.INI_FID_Types.ThirdPartyIntegrate);
						// The upload and download buttons are visible if either of the two portal
						// flags is set in the integration XML.
						showPortalUploadDownload = (CNIcomponent.getBoolFromXML(Integrations, "Tsys_P") || CNIcomponent.getBoolFromXML(Integrations, "Wpay_portal"));
						buttonUpload2Portal.Visible = showPortalUploadDownload;
						buttonPortalDownload.Visible = showPortalUploadDownload;

						Show();
						run();

						TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
				}

				/// <summary>
				/// Requests cancellation of the background worker before components are disposed.
				/// CancelAsync only sets CancellationPending for the worker to poll, so this does
				/// not wait for the worker to stop.
				/// </summary>
				protected override void Dispose(bool disposing) {
						TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
						if(bw != null && !bw.CancellationPending) {
							TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "bw.CancelAsync();"));
							bw.CancelAsync();
						}
						GC.Collect();
						if(disposing && components != null) {
								components.Dispose();
						}
						base.Dispose(disposing);
						TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
				}

				void addColumnHeader(string text, int size) {
						addColumnHeader(text, size, true);
				}

				/// <summary>
				/// Columns are left-aligned unless alignL is false, which right-aligns them.
				/// </summary>
				void addColumnHeader(string text, int size, bool alignL) {
						HorizontalAlignment align = HorizontalAlignment.Left;
						if(!alignL) {
								align = HorizontalAlignment.Right;
						}
						listView1.Columns.Add(text, size, align);
				}

				/// <summary>
				/// Adds empid only if it is nonzero and not already present. For example, with list
				/// [3, 5], addEmpid(list, 5) and addEmpid(list, 0) both leave the list unchanged,
				/// and addEmpid(list, 7) gives [3, 5, 7].
				/// </summary>
				void addEmpid(List<int> list, int empid) {
						if(empid == 0) return;
						bool found = false;
						for(int x = 0; x < list.Count; x++) {
								if(list[x] == empid) {
										found = true;
										break;
								}
						}
						if(!found) {
								list.Add(empid);
						}
				}

				/// <summary>
				/// In as-of mode, prints whichever list view is visible and returns. Otherwise, for
				/// multi-location offices, it drops rows that fail the location or balance rules
				/// and adds back qualifying patients from patientFullList. It then reports the
				/// changes and opens the print-everything prompt.
				/// </summary>
				private void button1_Click(object sender, EventArgs e) {
						// Called first because the location logic below reads compStatic.
						getCompStatic();
						removeList.Clear();
						addList.Clear();
						if(fromDate != null) {

								// The list view is moved to (30, 30) for printing; its old
								// location is kept in p and put back after the try block.
								Point p = listView1.Location;
								listView1.Location = new Point(30, 30);
								try {
										AutoScrollPosition = new Point(0, 0);
										CNIPrinter cnip;
										PrintDocument p1 = new PrintDocument();
										p1.DocumentName = "Past Due " + NORMETOAdmin.displayDate(fromDate);

										List<AuditLog_RecordAction.AddWrapper> alAddW = null;
										// The main list prints with a title label and no parent
										// form. The detail list prints with this form passed to
										// the printer.
										if(listView1.Visible) {
												cnip = new CNIPrinter(null, 0.9f);
												cnip.ct.Add(listView1);
												Label label = new Label();
												label.Text = "Patient Receivable Report as of " + NORMETOAdmin.displayDate(fromDate);
												label.Location = new Point(200, 20);
												cnip.ct.Add(label);
												ValneVo.Add(ref alAddW, alAddWrapListView1);
										} else {
												cnip = new CNIPrinter(this, 0.9f);
												cnip.ct.Add(listView2);
												ValneVo.Add(ref alAddW, alAddWrapListView2);
										}
										p1.PrintPage += new PrintPageEventHandler(cnip.print_PrintPage);
										PrinterSettings p2 = admin.getPrinterSettings();
										// If there are no printer settings, printing stops without
										// a message.
										if(p2 == null) {
												return;
										}
										if(AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddW, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
										PrintPreviewDialog pp = new PrintPreviewDialog();
										pp.Document = p1;
										pp.FormBorderStyle = FormBorderStyle.Fixed3D;
										pp.SetBounds(20, 20, Width, Height);
										p1.PrinterSettings = p2;
										p1.DefaultPageSettings = p2.DefaultPageSettings;
										// The admin preference decides between the preview dialog
										// and printing straight to the printer.
										if(admin.getPrintPreview()) {
												pp.ShowDialog();
										} else {
												p1.Print();
										}
								} catch(System.Drawing.Printing.InvalidPrinterException) {
										Utilities.showInvalidPrinterMessageBox();
								}
								catch(Exception exp) {
										MessageBox.Show("Problem with printing " + exp.Message.ToString());
								}
								listView1.Location = p;
								return;
						} else {
								if(admin.multiLocation) {
										// A 0 in the selected location ids means all locations and
										// skips the filtering below.
										List<int> myLocationIDs = getLocationID();

										if(!myLocationIDs.Contains(0)) {
												List<int> acctid_used = new List<int>();
												// Rows with a null Tag are left alone. When a row is
												// removed, x-- makes the loop look at the same index
												// again, because later rows shift down. For example,
												// after removing index 4, the old index 5 is checked
												// next as index 4.
												for(int x = 0; x < listView1.Items.Count; x++) {
														if(listView1.Items[x].Tag == null) {
														} else if(listView1.Items[x].Tag is BalHelp) {
																ListViewItem lvi = listView1.Items[x];
																BalHelp bh = (BalHelp)lvi.Tag;
																int bh_locid = 0;
																// The location a row counts for depends on the merge
																// mode: the last transaction's location in the
																// last-invoice modes, or the patient's location in
																// the patient-location modes. It stays 0 in the
																// separate modes.
																if(compStatic.pastduetype == Company.pastdue_multiloc.merge_last_invoice || compStatic.pastduetype == Company.pastdue_multiloc.merge_last_invoice_with_pay_loc) {
																		if(bh.transactions != null && bh.transactions.Count > 0) bh_locid = bh.transactions[bh.transactions.Count - 1].locid;
																} else if(compStatic.pastduetype == Company.pastdue_multiloc.merge_patient_loc || compStatic.pastduetype == Company.pastdue_multiloc.merge_patient_loc_with_pay_locs) {
																		if(bh.patient != null) bh_locid = bh.patient.locid;
																}
																// In the merge modes, a row whose location is not
																// selected is removed. In every mode, a row whose
																// past-due amount is zero or less is removed.
																if(((compStatic.pastduetype != Company.pastdue_multiloc.separate && compStatic.pastduetype != Company.pastdue_multiloc.seperate_ignore) && myLocationIDs.Contains(0) == false && myLocationIDs.Contains(bh_locid) == false) || bh.pat_bal <= 0) {
																		listView1.Items.Remove(lvi);
																		AuditLog_RecordAction.AddWrapper alAddW = null;
																		removeList.Add("location: " + bh.patient.getName(out alAddW) + "\t$" + NORMETOAdmin.displayMoney(bh.pat_bal, false) + "\tat location " + getLocationName(bh_locid));
																		x--;
																		continue;
																} else if((compStatic.pastduetype == Company.pastdue_multiloc.merge_last_invoice
																																|| compStatic.pastduetype == Company.pastdue_multiloc.merge_patient_loc
																																|| compStatic.pastduetype == Company.pastdue_multiloc.merge_last_invoice_with_pay_loc
																																|| compStatic.pastduetype == Company.pastdue_multiloc.merge_patient_loc_with_pay_locs)
																																&& (myLocationIDs.Contains(0) == false) && bh.patient.balance <= 0) {
																		listView1.Items.Remove(lvi);
																		AuditLog_RecordAction.AddWrapper alAddW = null;
																		removeList.Add("credit: " + bh.patient.getName(out alAddW) + "\t$" + NORMETOAdmin.displayMoney(bh.patient.balance, false) + "\tat location " + getLocationName(bh_locid));
																		x--;
																		continue;
																} else {
																		// Kept accounts are recorded so the add passes below
																		// do not list them a second time.
																		acctid_used.Add(bh.acctid);
																}
														}
												}

												// In the patient-location modes, a patient qualifies
												// by the location on the patient record. Accounts in
												// removedItems are never added back.
												if((compStatic.pastduetype == Company.pastdue_multiloc.merge_patient_loc) || (compStatic.pastduetype == Company.pastdue_multiloc.merge_patient_loc_with_pay_locs)) {
														for(int x = 0; x < patientFullList.Count; x++) {
																if(myLocationIDs.Contains(patientFullList[x].patient.locid)) {
																		if(!acctid_used.Contains(patientFullList[x].acctid)) {
																				if(patientFullList[x].patient.balance > 0) {
																						if(removedItems == null || !removedItems.Contains(patientFullList[x].acctid)) addList.Add(patientFullList[x]);
																				}
																		}
																}
														}
												} else if((compStatic.pastduetype == Company.pastdue_multiloc.merge_last_invoice) || (compStatic.pastduetype == Company.pastdue_multiloc.merge_last_invoice_with_pay_loc)) {
														// In the last-invoice modes, a patient qualifies by
														// the location of their last transaction, so
														// patients with no transactions are skipped.
														for(int x = 0; x < patientFullList.Count; x++) {
																if(patientFullList[x].transactions.Count > 0 && myLocationIDs.Contains(patientFullList[x].transactions[patientFullList[x].transactions.Count - 1].locid)) {
																		if(!acctid_used.Contains(patientFullList[x].patient.acctid)) {
																				if(patientFullList[x].patient.balance > 0) {
																						if(removedItems == null || !removedItems.Contains(patientFullList[x].acctid)) addList.Add(patientFullList[x]);
																				}
																		}
																}
														}
												}
												if(addList.Count > 0) {
														try {
																// verifyAddList may change addList through ref. If
																// it throws, the whole print is abandoned without a
																// message.
																verifyAddList(ref addList);
														}
														catch(Exception) {
																return;
														}
														AuditLog_RecordAction.AddWrapper osp = null;
														// Each added patient becomes a five-column row:
														// past-due text, date, name, past-due amount and
														// total balance. calcPastDue fills in the date and
														// days past first.
														for(int x1 = 0; x1 < addList.Count; x1++) {
																int size = 5;
																BalHelp bh = addList[x1];
																calcPastDue(bh);
																string[] data = new string[size];
																data[0] = getPastDueText(bh.dayspast);
																data[1] = NORMETOAdmin.displayDate(bh.date);
																data[2] = bh.patient.getName(out osp);
																data[3] = NORMETOAdmin.displayMoney(bh.pat_bal, false);
																data[4] = NORMETOAdmin.displayMoney(bh.patient.balance, false);

																ListViewItem lvi = new ListViewItem(data);
																lvi.Tag = bh;
																listView1.Items.Add(lvi);
														}
												}
										}
								} else {		//!admin.multilocation
										// Without multi-location, the separate modes refuse to
										// print all locations.
										if((compStatic.pastduetype == Company.pastdue_multiloc.separate) ||
										(compStatic.pastduetype == Company.pastdue_multiloc.seperate_ignore)) {
												CustomMessageBox.ShowBox("Company Setting for Multi-location is Set to Separate..  You cannot print all locations", "Can not Print All Locations");
												return;
										}
								}
								if((removeList.Count > 0) || (addList.Count > 0)) {
										CustomMessageBox.ShowBox("Patients Removed / Added due to balance or location",
										((removeList.Count > 0) ?
										"The following Patient(s) were removed due to balance or location:\r\n" + getStrFromList(removeList) + ".\r\n" : "")
										+ ((addList.Count > 0) ? "The following Patient(s) were added due to location:\r\n" + getPatStrFromList(addList) : ""));
								}

								// The page count shown is the number of list rows. printNotes is
								// the handler the prompt calls to go ahead.
								admin_pu.find_admin_pu(admin, "Print Everything", "This will Print " + listView1.Items.Count + " Page(s), and possibly take several minutes.  To add notes to these statements, type in the text box below. (no print preview)", false, new EventHandler(printNotes), true, true, "");
								return;
						}
				}

				/// <summary>
				/// Copies date and days past from the first transaction. With no transactions, the
				/// BalHelp keeps its existing values.
				/// </summary>
				public static void calcPastDue(BalHelp bh) {
						if(bh.transactions.Count > 0) {
								bh.date = bh.transactions[0].date;
								bh.dayspast = bh.transactions[0].dayspast;
						}

				}

				/// <summary>
				/// Sums pat_bal over the transactions at templocid. For example, amounts 1500 and
				/// 2500 at location 2 and 700 at location 3 give 4000 for location 2.
				/// </summary>
				private static long getLocBalance(BalHelp patientsummary, int templocid) {
						long locBalance = 0;
						for(int y = 0; y < patientsummary.transactions.Count; y++) {
								if(patientsummary.transactions[y].locid == templocid) locBalance += patientsummary.transactions[y].pat_bal;
						}
						return locBalance;
				}

				/// <summary>
				/// Mirrors button1's enabled state onto the other action buttons, so they are
				/// disabled and re-enabled together. button2, button9 and the portal download
				/// button are not included.
				/// </summary>
				private void button1_EnabledChanged(object sender, EventArgs e) {
						button3.Enabled = button1.Enabled;
						button4.Enabled = button1.Enabled;
						button5.Enabled = button1.Enabled;
						button6.Enabled = button1.Enabled;
						button7.Enabled = button1.Enabled;
						button8.Enabled = button1.Enabled;
						button10.Enabled = button1.Enabled;
						button11.Enabled = button1.Enabled;
						btnBillFlashLogin.Enabled = button1.Enabled;
						btnillFlashUpload.Enabled = button1.Enabled;
						btnBillFlashAddress.Enabled = button1.Enabled;
						btnBillFlashRemit.Enabled = button1.Enabled;
						btnDispPastDue.Enabled = button1.Enabled;
						buttonUpload2Portal.Enabled = button1.Enabled;
						btnRefresh.Enabled = button1.Enabled;
				}

				/// <summary>
				/// Writes a phone list to file. The first four columns are copied from each row's
				/// displayed cells and the rest come from the patient record. Rows with a null Tag
				/// are skipped.
				/// </summary>
				private void button10_Click(object sender, EventArgs e) {
						List<string[]> printListOfStrings = new List<string[]>();
						string[] colsa = new string[10];
						colsa[0] = "Past Due";
						colsa[1] = "Date";
						colsa[2] = "Patient";
						colsa[3] = "Balance";
						colsa[4] = "Pref Contact Type";
						colsa[5] = "Pref Contact";
						colsa[6] = "H Phone";
						colsa[7] = "W Phone";
						colsa[8] = "C Phone";
						colsa[9] = "O Phone";

						for(int x = 0; x < listView1.Items.Count; x++) {
								if(listView1.Items[x].Tag == null) {
								} else if(listView1.Items[x].Tag is BalHelp) {
										ListViewItem lvi = listView1.Items[x];
										BalHelp p = (BalHelp)lvi.Tag;
										string[] data = new string[10];
										data[0] = lvi.SubItems[0].Text;
										data[1] = lvi.SubItems[1].Text;
										data[2] = lvi.SubItems[2].Text;
										data[3] = lvi.SubItems[3].Text;
										data[4] = p.patient.getPrefType(false);
										data[5] = p.patient.getPrefInfo(false, false);
										data[6] = p.patient.patient_home_phone;
										data[7] = p.patient.patient_work_phone;
										data[8] = p.patient.getValue(Patient.pfields.cellPhone);
										data[9] = p.patient.getValue(Patient.pfields.patient_other_phone);
										printListOfStrings.Add(data);
								}
						}
						Utilities2.printToFile(colsa, printListOfStrings.ToArray(), "PatientRecvPhone", false, null, alAddWrapListView1);
				}

				/// <summary>
				/// Returns from the detail list to the main list and re-enables the location and
				/// provider filters.
				/// </summary>
				private void button2_Click(object sender, EventArgs e) {
						button1.Visible = true;
						listView2.Visible = false;
						listView1.Visible = true;
						button2.Visible = false;
						cmbLocation.Enabled = true;
						comboBox1.Enabled = true;
				}

				/// <summary>
				/// Exports whichever list is visible, under the file type "credit_on_acct" in
				/// credit mode and "pastdue" otherwise.
				/// </summary>
				private void button3_Click(object sender, EventArgs e) {
						string type = "pastdue";
						if(credit) {
								type = "credit_on_acct";
						}
						int colcnt;
						// The main list gets two title rows: the total due from textBox1, then
						// label2's text. The detail list gets only label2's text. colcnt is just
						// reused to size each array.
						if(listView1.Visible) {
								colcnt = 2;
								string[][] titles = new string[colcnt][];
								colcnt = 3;
								string[] s1 = new string[colcnt];
								s1[0] = "";
								s1[1] = "Total Due:";
								s1[2] = textBox1.Text;
								titles[0] = s1;
								colcnt = 1;
								string[] s2 = new string[colcnt];
								s2[0] = label2.Text;
								titles[1] = s2;

								Utilities2.printToFile(listView1, type, titles, null, alAddWrapListView1);
						} else {
								colcnt = 1;
								string[][] titles = new String[colcnt][];
								colcnt = 1;
								string[] s1 = new string[colcnt];
								s1[0] = label2.Text;
								titles[0] = s1;
								Utilities2.printToFile(listView2, type, titles, null, alAddWrapListView2);
						}


				}

				/// <summary>
				/// Mail-merges the visible list. A caller can pass the string "email" as sender to
				/// choose an email merge. A template path starting with "*" is marked as the
				/// default: the star is stripped and isDefault is set.
				/// </summary>
				private void button4_Click(object sender, EventArgs e) {
						bool isEmail = false;
						if(sender is string && string.Equals((string)sender, "email")) isEmail = true;
						string merge_file = admin.getOfficeFilePrompt(false);
						if(String.IsNullOrEmpty(merge_file)) return;
						bool isDefault = false;
						if(merge_file.StartsWith("*")) {
								merge_file = merge_file.Substring(1);
								isDefault = true;
						}
						// With the detail list visible, a single merge row is built for acctid. It
						// uses the doctor from field "u", insurance plan slots 0 to 5, the
						// referral and the source.
						if(listView2.Visible) {
								AuditLog_RecordAction.AddWrapper alAddWrap;
								Patient p = getPat(acctid,out alAddWrap);
								int cnt3 = 1;
								string[][] table = new string[cnt3][];
								table[0] = LinkedFields.getPatValues(p, getDoctor(p.getIntValue("u")), null, getInsurance(p.getInsuranceNameWithPlan(0)), getInsurance(p.getInsuranceNameWithPlan(1)), getInsurance(p.getInsuranceNameWithPlan(2)), getProRef(p.getReferral(),out alAddWrap), admin, getInsurance(p.getInsuranceNameWithPlan(3)), getInsurance(p.getInsuranceNameWithPlan(4)), getInsurance(p.getInsuranceNameWithPlan(5)), getPrimRef(p.getValue(Patient.pfields.source), out alAddWrap), isDefault, null, out alAddWrap);
								// The .odt/.ott check is case-insensitive and comes before the
								// email check, so an OpenDocument template always uses the
								// document merge, even when "email" was requested.
								if(merge_file.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || merge_file.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase)) {
									if(AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copied", "to OpenOffice via MailMerge");
									new normeto.word.ExportToOpenOffice().sendToWord_mailMerge(merge_file, LinkedFields.getPatCols(), table, NORMETOAdmin.rootDir);
								} else if(isEmail) {
										if(AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copied", "to Word via MailMerge");
										new ExportToWord().sendToWord_emailMerge(merge_file, LinkedFields.getPatCols(), table, NORMETOAdmin.rootDir, admin.getComp().name);
								} else {
									if(AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copied", "to Word via MailMerge");
									new ExportToWord().sendToWord_mailMerge(merge_file, LinkedFields.getPatCols(), table, NORMETOAdmin.rootDir);
								}
								int cnt2 = 1;
								int[] acctids_temp = new int[cnt2];
								acctids_temp[0] = acctid;
								// Adds a correspondence note naming the sent template to that one
								// account.
								Utilities3.addCorrespondanceNotes(acctids_temp, "Sent " + merge_file);
						} else {
								int count = listView1.Items.Count;
								int[] acctids_temp = new int[count];
								// Rows with a null Tag get -1, so the account array keeps the same
								// indices as the list rows.
								for(int x = 0; x < acctids_temp.Length; x++) {
										if(listView1.Items[x].Tag != null) acctids_temp[x] = ((BalHelp)listView1.Items[x].Tag).acctid; else acctids_temp[x] = -1;
								}
								List<AuditLog_RecordAction.AddWrapper> alAddW = null;
								string[][] table = getPatValues(acctids_temp, isDefault, out alAddW);
								if(merge_file.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || merge_file.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase)) {
										if(AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd(alAddW, NORMETOAdmin.DataActionType.Copy, "Copying to OpenOffice via Mail Merge");
										new normeto.word.ExportToOpenOffice().sendToWord_mailMerge(merge_file, LinkedFields.getPatCols(), table, NORMETOAdmin.rootDir);
								} else if(isEmail) {
										if(AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd(alAddW, NORMETOAdmin.DataActionType.Copy, "Copying to Word via Mail Merge");
										new ExportToWord().sendToWord_emailMerge(merge_file, LinkedFields.getPatCols(), table, NORMETOAdmin.rootDir, admin.getComp().name);
								} else {
									if(AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.convertAndAdd(alAddW, NORMETOAdmin.DataActionType.Copy, "Copying to Word via Mail Merge");
									new ExportToWord().sendToWord_mailMerge(merge_file, LinkedFields.getPatCols(), table, NORMETOAdmin.rootDir);
								}
								// Unlike the single-patient case, the correspondence note text
								// here is empty.
								Utilities3.addCorrespondanceNotes(acctids_temp, "");
						}
				}

				/// <summary>
				/// Saves the data as a data file through saveFile.
				/// </summary>
				private void button5_Click(object sender, EventArgs e) {
						saveFile(saveFileType.datafile);
				}
		}
}
