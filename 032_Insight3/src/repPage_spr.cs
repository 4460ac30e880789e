/*
 * Builds a sales and payment summary window that totals transactions and payments by bill group
 * for a date or date range. Each constructor stores the dates and the checked bill codes, reads
 * the bill group names into cats, shows the form and calls run. run loads data on a background
 * worker, and workCompleted then fills the employee and insurance pickers. Selecting the first
 * employee fires comboBox1_SelectedIndexChanged_1, which rebuilds the summary list. The employee,
 * insurance and location pickers, the patient-only checkbox and the payment-location radio all
 * rerun that same method, while print and export act on whichever list view is visible.
 */
#pragma warning disable 109
namespace Insight3 {
	using normeto.libs;
	using normeto.opti.eyecarrot;
	using normeto.opti.utilities;
	using Callaren;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;

	public partial class repPage_spr : System.Windows.Forms.Form {
		/// <summary>
		/// Sort direction for the next column click. It flips only when the same column is clicked
		/// twice in a row.
		/// </summary>
		public bool ascend;
		public Billing[] bills;
		System.Windows.Forms.Button button1;
		System.Windows.Forms.Button button2;
		System.Windows.Forms.Button button3;
		/// <summary>
		/// Bill group names indexed by group number, where a null entry means the group has no row
		/// of its own.
		/// </summary>
		public string[] cats;
		/// <summary>
		/// Bill codes that payment details must match to be counted. A null value means every code
		/// counts.
		/// </summary>
		public string[] @checked;
		ColumnHeader columnHeader10;
		ColumnHeader columnHeader11;
		ColumnHeader columnHeader12;
		ColumnHeader columnHeader13;
		ColumnHeader columnHeader14;
		ColumnHeader columnHeader15;
		ColumnHeader columnHeader16;
		ColumnHeader columnHeader17;
		ColumnHeader columnHeader6;
		ColumnHeader columnHeader7;
		ColumnHeader columnHeader8;
		ColumnHeader columnHeader9;
		ComboBox comboBox1;
		System.ComponentModel.Container components;

		private DateTime? day;

		public Employee[] doctors;
		public EmployeeGroup[] empGroups;
		public DateTime? eday;

		public List<int> empids;

		public Insurance[] ins;
		Label label1;

		Label label39;
		Label label43;
		/// <summary>
		/// Bill group last passed to the detail view, reused when the patient-only checkbox is
		/// toggled while that view is open.
		/// </summary>
		public int last_billid;
		NORMETOListView listView1;
		AuditLog_RecordAction.AddWrapper alAddWrapListView1Trans;
		AuditLog_RecordAction.AddWrapper alAddWrapListView1TransP;
		NORMETOListView listView3;
		AuditLog_RecordAction.AddWrapper alAddWrapListView3Trans;
		AuditLog_RecordAction.AddWrapper alAddWrapListView3TransP;
		public int locid;

		NORMETOAdmin admin;

		public ArrayList pats;

		public TransP[] pays;

		AuditLog_RecordAction.AddWrapper alAddWrapPays;

		/// <summary>
		/// Index of the column that was last sorted, or -1 before any sort.
		/// </summary>
		public int pop_up;

		private ComboBox comboBox2;
		private Label label2;
		Panel panelLoc;
		ComboBox cmbLocation;
		Label label74;
		RadioButton invloc;
		RadioButton payLoc;
		public Label lblLoc;
		private ColumnHeader columnHeader1;
		public Trans[] trans;
		private Button btnRefresh;
		private CheckBox chkNoIns;
		AuditLog_RecordAction.AddWrapper alAddWrapTrans;

		/// <summary>
		/// Runs setup outside a try block, so any exception during construction reaches the caller,
		/// unlike the date-range overload.
		/// </summary>
		public repPage_spr(NORMETOAdmin _admin, DateTime? day, string[] @checked) {
			components = null;
			pays = new TransP[0];
			trans = new Trans[0];
			bills = new Billing[0];
			doctors = new Employee[0];
			ins = new Insurance[0];
			pop_up = -1;
			ascend = true;
			pats = new System.Collections.ArrayList();
			admin = _admin;
			this.day = day;
			this.@checked = @checked;
			// The controls must exist before label39 and listView1 are touched below.
			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);
			label39.Text = new StringBuilder().Append("Date: ").Append(NORMETOAdmin.displayDate(day)).ToString();
			listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(columnClick);
			String[] innerText = admin.readBillGroupDefaults();
			cats = Billing.getBillGroups(innerText);
			Show();
			// run starts the background load, so the data arrays stay empty until workCompleted
			// fires.
			run();
		}

		public repPage_spr(NORMETOAdmin _admin, DateTime? day, DateTime? eday, string[] @checked) {
			components = null;
			pays = new TransP[0];
			trans = new Trans[0];
			bills = new Billing[0];
			doctors = new Employee[0];
			ins = new Insurance[0];
			pop_up = -1;
			ascend = true;
			pats = new System.Collections.ArrayList();
			try {
				admin = _admin;
				this.day = day;
				this.eday = eday;
				this.@checked = @checked;
				InitializeComponent();
				CrystalGUI.updateGUIcolors(this);
				label39.Text = new StringBuilder().Append("Dates: ").Append(NORMETOAdmin.displayDate(day)).Append(" - ").Append(NORMETOAdmin.displayDate(eday)).ToString();
				listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(columnClick);
				String[] innerText1 = admin.readBillGroupDefaults();
				cats = Billing.getBillGroups(innerText1);
				Show();
				// Any exception thrown while building or loading is caught and ignored, so a
				// half-built form can stay open.
				run();
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Appends a column to listView1, right-aligned when alignL is false.
		/// </summary>
		private void addColumnHeader(string text, int size, bool alignL) {
			HorizontalAlignment align = HorizontalAlignment.Left;
			if (!alignL) {
				align = HorizontalAlignment.Right;
			}
			listView1.Columns.Add(text, size, align);
		}

		/// <summary>
		/// Sends the visible list, with its header labels and location panel, to the printer or to
		/// a preview. It does so only when the admin supplies printer settings, and it writes the
		/// print audit entry first.
		/// </summary>
		void button1_Click(object sender, System.EventArgs e) {
			try {
				AutoScrollPosition = new Point(0, 0);
				System.Drawing.Printing.PrintDocument pd2 = new System.Drawing.Printing.PrintDocument();
				pd2.DocumentName = "Sales Payment Report";
				CNIPrinter cp = new CNIPrinter(null, 0.9f);
				List<AuditLog_RecordAction.AddWrapper> alAddWrappers = null;
				// listView1 wins when both lists are visible, and the matching audit wrappers go
				// along so the print is logged against the rows shown.
				if (listView1.Visible) {
					cp.ct.Add(listView1);
					ValneVo.Add(ref alAddWrappers, alAddWrapListView1Trans);
					ValneVo.Add(ref alAddWrappers, alAddWrapListView1TransP);
				} else if (listView3.Visible) {
					cp.ct.Add(listView3);
					ValneVo.Add(ref alAddWrappers, alAddWrapListView3Trans);
					ValneVo.Add(ref alAddWrappers, alAddWrapListView3TransP);
				}
				cp.ct.Add(label1);
				cp.ct.Add(label39);
				cp.ct.Add(comboBox1);
				if (this.panelLoc.Visible) cp.ct.Add(panelLoc);
				pd2.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(cp.print_PrintPage);
				System.Windows.Forms.PrintPreviewDialog PrintPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
				PrintPreviewDialog1.Document = pd2;
				PrintPreviewDialog1.FormBorderStyle = FormBorderStyle.Fixed3D;
				PrintPreviewDialog1.SetBounds(20, 20, this.Width, this.Height);
				System.Drawing.Printing.PrinterSettings pSettings = admin.getPrinterSettings();
				if (pSettings != null) {
					AuditLog_RecordAction.convertAndAdd2(alAddWrappers, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
					pd2.PrinterSettings = pSettings;
					pd2.DefaultPageSettings = pSettings.DefaultPageSettings;
					if (admin.getPrintPreview()) {
						PrintPreviewDialog1.ShowDialog();
					} else {
						pd2.Print();
					}
				}
			} catch (InvalidPrinterException) {
				Utilities.showInvalidPrinterMessageBox();
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Enabling Print also enables Print to File and reselects the first employee, which
		/// recomputes the summary.
		/// </summary>
		void button1_EnabledChanged(object sender, System.EventArgs e) {
			if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
			button3.Enabled = button1.Enabled;
			Refresh();
		}

		void button2_Click(object sender, System.EventArgs e) {
			listView1.Visible = false;
			button2.Visible = false;
		}

		/// <summary>
		/// Passes -2 as the category to the detail view.
		/// </summary>
		private void button2_Click_2(object sender, System.EventArgs e) {
			displayLevel1(-2);
		}

		void button3_Click(object sender, EventArgs e) {
			if (listView1.Visible) {
				List<AuditLog_RecordAction.AddWrapper> alAddWrappers = null;
				ValneVo.Add(ref alAddWrappers, alAddWrapListView1Trans);
				ValneVo.Add(ref alAddWrappers, alAddWrapListView1TransP);
				Utilities2.printToFile(listView1, "salesDetails", null, alAddWrappers);
			} else if (listView3.Visible) {
				List<AuditLog_RecordAction.AddWrapper> alAddWrappers = null;
				ValneVo.Add(ref alAddWrappers, alAddWrapListView3Trans);
				ValneVo.Add(ref alAddWrappers, alAddWrapListView3TransP);
				Utilities2.printToFile(listView3, "salesSummary", null, alAddWrappers);
			}
		}

		void clear() {
			listView1.Visible = true;
			button2.Visible = true;
			listView1.Columns.Clear();
			listView1.Items.Clear();
			listView1.BringToFront();
		}

		/// <summary>
		/// A click on a new column keeps the current direction. Only a repeat click on the same
		/// column reverses it.
		/// </summary>
		void columnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {
			if (pop_up == e.Column) {
				ascend = !ascend;
			}
			pop_up = e.Column;
			((System.Windows.Forms.ListView)sender).ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
		}

		void comboBox1_EnabledChanged(object sender, System.EventArgs e) {
			cmbLocation.Enabled = comboBox1.Enabled;
			comboBox2.Enabled = comboBox1.Enabled;
		}

		/// <summary>
		/// Recomputes the summary rows. Row 0 holds unassigned amounts, rows 1 to cats.Length hold
		/// bill groups, cats.Length+1 holds tax and cats.Length+2 holds unknown bill codes. Each
		/// row has one long per SPRcols column, and array2 counts the transactions added to each
		/// row.
		/// </summary>
		private void comboBox1_SelectedIndexChanged_1(object sender, System.EventArgs e) {
			alAddWrapListView3Trans = null;
			alAddWrapListView3TransP = null;
			bool useIOnlyPat = chkNoIns.Checked;
			listView3.Items.Clear();
			locid = getLocationID();
			empids = new List<int>();
			// The "All Employees" string is neither an Employee nor a group, so empids stays empty
			// and no employee filter applies.
			if (comboBox1.SelectedItem is Employee) empids.Add(((Employee)comboBox1.SelectedItem).empid);
			else if (comboBox1.SelectedItem is EmployeeGroup) empids.AddRange(((EmployeeGroup)comboBox1.SelectedItem).ids);

			int num = cats.Length + 3;
			long[][] array = new long[num][];
			for (int i = 0; i < array.Length; i++) {
				// num is reused here as the column count, and it is restored to the row count
				// below.
				num = Enum.GetValues(typeof(SPRcols)).Length;
				array[i] = new long[num];
			}
			num = cats.Length + 3;
			int[] array2 = new int[num];
			int insID = getInsuranceID();
			List<int> alTransactionIDs = null;
			for (int j = 0; j < trans.Length; j++) {
				Trans trans = this.trans[j];
				// A transaction passes when it is not void and matches the chosen location,
				// employee (entry or optician id) and insurance. A value of 0, or an empty list,
				// turns that filter off.
				if (!trans.isVoid() && ((locid == 0 || trans.locid == locid) && ((empids.Count == 0 || empids.Contains(trans.in_empid) || empids.Contains(trans.optiid)) && (insID == 0 || insID == trans.insid)))) {
					// With cats.Length 4: tax maps to row 5, an unknown code to row 6, group 2 to
					// row 3, and group 7 (beyond cats) to row 0.
					int k = getBillGroup(trans.bc);
					switch (k) {
						case -1:
							k = cats.Length + 1;
							break;
						case -2:
							k = cats.Length + 2;
							break;
						default:
							if (k != 0 && (k > cats.Length || cats[k - 1] == null)) {
								k = 0;
							}
							break;
					}

					// Returns subtract the purchase cost and their total, so their Returns value
					// comes out negative, while sales add to Billed and Discount. Both kinds still
					// count toward the row's quantity.
					if (trans.isReturn()) {
						array[k][Convert.ToInt32(SPRcols.Purchase)] -= getBillPurchasePrice(trans.bc) * trans.getQuant();
						array[k][Convert.ToInt32(SPRcols.Returns)] -= useIOnlyPat ? trans.pat_bal : trans.Total;
					} else {
						array[k][Convert.ToInt32(SPRcols.Purchase)] += getBillPurchasePrice(trans.bc) * trans.getQuant();
						array[k][Convert.ToInt32(SPRcols.Discount)] += trans.Disc;
						// With the patient-only box checked, only the patient balance is used and
						// insurance is left out.
						array[k][Convert.ToInt32(SPRcols.Billed)] += useIOnlyPat ? trans.pat_bal : trans.Total;
					}
					array2[k]++;
				}
			}

			List<int> alTransactionPIDs = null;
			for (int num2 = 0; num2 < pays.Length; num2++) {
				TransP transP = pays[num2];
				// The location match uses the payment's own location or its invoice location,
				// depending on the radio button. Payments with a zero combined balance and
				// transfers are skipped.
				if ((locid == 0 || (payLoc.Checked && transP.locid == locid) || (invloc.Checked && transP.invoicelocid == locid)) && transP.pat_bal + transP.ins_bal != 0 && !transP.isTransfer() && (insID == 0 || insID == transP.insid)) {
					bool money = transP.isMoney();
					// The type codes decide the target column: money goes to Appied, 7 to
					// WriteOff, 11 to Returns, -2 or 5 to Discount, and anything else to Misc.
					bool flag = transP.type == 7L;
					bool flag2 = transP.type == 11L;
					bool flag3 = transP.type == -2L || transP.type == 5L;
					// num3 and num4 start as the negated balances and end as the part not assigned
					// to any counted detail.
					long num3 = -pays[num2].pat_bal;
					long num4 = useIOnlyPat ? 0L : -pays[num2].ins_bal;
					TransPDetail[] transPDetails = transP.getTransPDetails();
					if ((empids.Count == 0 || empids.Contains(transP.empid)) || detailsOptiInEmpIDs(transPDetails, empids)) {
						if (transPDetails.Length != 0) {
							// When bill codes are filtered, the starting amounts become the sum of
							// the matching details only, so details with other codes add nothing
							// to the remainder.
							if (@checked != null) {
								num3 = 0L;
								num4 = 0L;
								for (int l = 0; l < transPDetails.Length; l++) {
									TransPDetail transPDetail = transPDetails[l];
									string bC = transPDetail.getBC();
									bool flag4 = false;
									for (int m = 0; m < @checked.Length && !flag4; m++) {
										if (@checked[m] == bC) {
											flag4 = true;
											break;
										}
									}

									if (flag4) {
										num3 += transPDetail.getPat();
										if (!useIOnlyPat) num4 += transPDetail.getIns();
									}
								}
							}

							int num5 = 0;
							while (num5 < transPDetails.Length) {
								TransPDetail transPDetail2 = transPDetails[num5];
								string bC2 = transPDetail2.getBC();
								bool flag5 = false;
								// flag5 marks a detail to skip. It stays false when @checked is
								// null, so then every detail counts.
								if (@checked != null) {
									flag5 = true;
									for (int n = 0; n < @checked.Length; n++) {
										if (@checked[n] == bC2) {
											flag5 = false;
											break;
										}
									}
								}

								if (!flag5) {
									int num6 = getBillGroup(transPDetail2.getBC());
									switch (num6) {
										case -1:
											num6 = cats.Length + 1;
											break;
										case -2:
											num6 = cats.Length + 2;
											break;
										default:
											if (num6 != 0 && (num6 > cats.Length || cats[num6 - 1] == null)) {
												num6 = 0;
											}
											break;
									}

									long num7 = transPDetail2.getPat();
									long num8 = useIOnlyPat ? 0L : transPDetail2.getIns();
									// Each counted detail is taken out of the remainder and added
									// to its bill group row. For example, a remainder of 5000 with
									// a 3000 patient detail leaves 2000 for row 0.
									num4 -= num8;
									num3 -= num7;
									if (money) {
										array[num6][Convert.ToInt32(SPRcols.Appied)] += num7 + num8;
									} else if (flag) {
										array[num6][Convert.ToInt32(SPRcols.WriteOff)] += num7 + num8;
									} else if (flag2) {
										array[num6][Convert.ToInt32(SPRcols.Returns)] += num7 + num8;
									} else if (flag3) array[num6][Convert.ToInt32(SPRcols.Discount)] += num7 + num8; else {
										array[num6][Convert.ToInt32(SPRcols.Misc)] += num7 + num8;
									}
								}

								num5++;
							}

							if (num3 != 0 || num4 != 0) {
								if (money) {
									array[0][Convert.ToInt32(SPRcols.Appied)] += num3 + num4;
								} else if (flag) {
									array[0][Convert.ToInt32(SPRcols.WriteOff)] += num3 + num4;
								} else if (flag2) {
									array[0][Convert.ToInt32(SPRcols.Returns)] += num3 + num4;
								} else if (flag3) array[0][Convert.ToInt32(SPRcols.Discount)] += num3 + num4; else {
									array[0][Convert.ToInt32(SPRcols.Misc)] += num3 + num4;
								}

								// The leftover is also appended to the payment as a detail with no
								// bill code.
								transP.addDetail(new TransPDetail(num3, num4, null, 0, "", 0));
							}
						} else if (money) {
							array[0][Convert.ToInt32(SPRcols.Appied)] += num3 + num4;
						} else if (flag) {
							array[0][Convert.ToInt32(SPRcols.WriteOff)] += num3 + num4;
						} else if (flag2) {
							array[0][Convert.ToInt32(SPRcols.Returns)] += num3 + num4;
						} else if (flag3) array[0][Convert.ToInt32(SPRcols.Discount)] += num3 + num4; else {
							array[0][Convert.ToInt32(SPRcols.Misc)] += num3 + num4;
						}
					}
				}
			}

			num = array[0].Length;
			// array3 sums every row, including those whose category name is null and so is not
			// displayed.
			long[] array3 = new long[num];
			int num9 = 0;
			listView3.Items.Clear();
			listView3.Items.Add(getStringForLV("Unapplied", array2[0], array[0], 0));
			for (int num10 = 0; num10 < array3.Length; num10++) {
				array3[num10] = array[0][num10];
			}

			num9 += array2[0];
			for (int num11 = 1; num11 < cats.Length + 1; num11++) {
				if (cats[num11 - 1] != null) {
					listView3.Items.Add(getStringForLV(cats[num11 - 1], array2[num11], array[num11], num11));
				}

				for (int num12 = 0; num12 < array3.Length; num12++) {
					array3[num12] += array[num11][num12];
				}

				num9 += array2[num11];
			}

			listView3.Items.Add(getStringForLV("Sales Tax", array2[cats.Length + 1], array[cats.Length + 1], cats.Length + 1));
			for (int num13 = 0; num13 < array3.Length; num13++) {
				array3[num13] += array[cats.Length + 1][num13];
			}

			num9 += array2[cats.Length + 1];
			listView3.Items.Add(getStringForLV("Unknown Bill Code", array2[cats.Length + 2], array[cats.Length + 2], cats.Length + 2));
			for (int num14 = 0; num14 < array3.Length; num14++) {
				array3[num14] += array[cats.Length + 2][num14];
			}

			num9 += array2[cats.Length + 2];
			// The bold font marks the total row, which displayLevel2 ignores.
			ListViewItem lviBold = getStringForLV("Total:", num9, array3, -1);
			lviBold.Font = new Font("Arial", 10F, FontStyle.Bold);
			listView3.Items.Add(lviBold);
			// alTransactionIDs and alTransactionPIDs are declared null above, so these audit
			// wrappers are built only when those lists hold ids.
			if (ValneVo.NotNullOrEmpty(alTransactionIDs)) {
				AuditLog_RecordAction auditLog_RecordAction = new AuditLog_RecordAction(0, alTransactionIDs, false, NORMETOAdmin.DataType.Transaction, NORMETOAdmin.DataActionType.Null2);
				auditLog_RecordAction.description = "Transaction Data combined details";
				alAddWrapListView3Trans = new AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
				AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3Trans, NORMETOAdmin.DataActionType.Display, "Displayed", "in list");
			}

			if (ValneVo.NotNullOrEmpty(alTransactionPIDs)) {
				AuditLog_RecordAction auditLog_RecordAction2 = new AuditLog_RecordAction(0, alTransactionPIDs, false, NORMETOAdmin.DataType.TransactionMoney, NORMETOAdmin.DataActionType.Null2);
				auditLog_RecordAction2.description = "Transaction Payment combined details";
				alAddWrapListView3TransP = new AuditLog_RecordAction.AddWrapper(auditLog_RecordAction2);
				AuditLog_RecordAction.convertAndAdd2(alAddWrapListView3TransP, NORMETOAdmin.DataActionType.Display, "Displayed", "in list");
			}
		}

		/// <summary>
		/// Returns true when any detail's optician id is in the empids field, and false for a null
		/// array.
		/// </summary>
		bool detailsOptiInEmpIDs(TransPDetail[] details, List<int> empids) {
			if (details != null) {
				foreach (TransPDetail tpd in details) {
					if (this.empids.Contains(tpd.getOptID()))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Opens the transaction behind a non-bold detail row. It reads the bill id from subitem 2
		/// and the transaction id from subitem 13, then raises loadMainEH.
		/// </summary>
		void displayLevel2(object sender, System.EventArgs e) {
			try {
				ListViewItem listViewItem = ((System.Windows.Forms.ListView)sender).SelectedItems[0];
				if (!listViewItem.Font.Bold) {
					int billid = int.Parse(listViewItem.SubItems[2].Text);
					int transid = int.Parse(listViewItem.SubItems[13].Text);
					admin.loadMainEH.Invoke(null, new loadMainEventArgs(Utilities.mwtype.Trans, transid, billid, null));
				}
			} catch (NORMETOException) {
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Runs on the worker thread and only assigns fields, leaving all control updates to
		/// workCompleted. When eday is null, the range ends open with null.
		/// </summary>
		public virtual void doWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
			if (!eday.HasValue) {
				pays = admin.getTransP(day, null, @checked, ref alAddWrapPays);
				trans = admin.getTrans(day, null, @checked, ref alAddWrapTrans);
			} else {
				pays = admin.getTransP(day, eday, @checked, ref alAddWrapPays);
				trans = admin.getTrans(day, eday, @checked, ref alAddWrapTrans);
			}
			bills = admin.getBills();
			doctors = admin.getAllEmps();
			empGroups = EmployeeGroup.getAllGroupsButOnlyDoctorsOrOpticians().ToArray();
			ins = admin.getInsurances();
		}

		public virtual int getAge(DateTime? date) {
			return NORMETOAdmin.getAge(date);
		}

		/// <summary>
		/// When nothing matches, returns a new Billing that carries the requested id, or a default
		/// id for null.
		/// </summary>
		public virtual Billing getBill(string billid) {
			for (int i = 0; i < bills.Length; i++) {
				if (string.Equals(bills[i].billid, billid)) {
					return bills[i];
				}
			}

			Billing result = new Billing();
			if (billid != null) {
				result.billid = billid;
			}

			return result;
		}

		/// <summary>
		/// Returns 0 for an empty code, -1 for TAX or TAX2, the bill's group plus 1 for a known
		/// code and -2 for an unknown code.
		/// </summary>
		public virtual int getBillGroup(string bc) {
			if (bc == null || bc.Equals("")) {
				return 0;
			}

			if (bc.Equals("TAX") || bc.Equals("TAX2")) {
				return -1;
			}

			for (int i = 0; i < bills.Length; i++) {
				if (bc.Equals(bills[i].billid)) {
					return bills[i].group + 1;
				}
			}

			return -2;
		}

		/// <summary>
		/// Returns the bill's Cost, or 0 for an empty, tax or unknown code.
		/// </summary>
		public virtual long getBillPurchasePrice(string bc) {
			if (bc == null || bc.Equals("")) {
				return 0L;
			}

			if (bc.Equals("TAX") || bc.Equals("TAX2")) {
				return 0L;
			}

			for (int i = 0; i < bills.Length; i++) {
				if (bc.Equals(bills[i].billid)) {
					return bills[i].Cost;
				}
			}

			return 0L;
		}

		/// <summary>
		/// Starts at index 1 to skip the first combo entry. An id with no match gives "NA (id)".
		/// </summary>
		public virtual string getDR_Name(int empid) {
			for (int i = 1; i < comboBox1.Items.Count; i++) {
				if (comboBox1.Items[i] is Employee && empid == ((Employee)comboBox1.Items[i]).empid) {
					return ((Employee)comboBox1.Items[i]).initials;
				}
			}

			return new StringBuilder().Append("NA (").Append(empid).Append(")").ToString();
		}

		/// <summary>
		/// Id 0 gives an empty string and an unknown id gives "NA id".
		/// </summary>
		string getEmpNameInitials(int empid) {
			if (empid == 0) {
				return "";
			}

			for (int i = 0; i < doctors.Length; i++) {
				if (doctors[i].empid == empid) {
					return doctors[i].initials;
				}
			}

			return new StringBuilder().Append("NA ").Append(empid).ToString();
		}

		/// <summary>
		/// Falls back to location 1 when the site is not multi-location or nothing is selected, so
		/// the location filter is then still applied.
		/// </summary>
		private int getLocationID() {
			if (!admin.multiLocation || cmbLocation.SelectedIndex == -1) {
				return 1;
			}
			return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
		}

		/// <summary>
		/// Caches the patients it loads in pats. A null result is not cached, so it is fetched
		/// again next time.
		/// </summary>
		normeto.libs.Patient getPatient(int acctid) {
			for (int i = 0; i < pats.Count; i++) {
				if (((normeto.libs.Patient)pats[i]).acctid == acctid) {
					return (normeto.libs.Patient)pats[i];
				}
			}

			normeto.libs.AuditLog_RecordAction.AddWrapper alAddW = null;

			normeto.libs.Patient patient = admin.getPatient(acctid, out alAddW);
			if (patient == null) {
				return null;
			}
			pats.Add(patient);
			return patient;
		}

		/// <summary>
		/// The "All Insurance" string entry gives 0, which turns the insurance filter off.
		/// </summary>
		int getInsuranceID() {
			if (comboBox2.SelectedItem is Insurance) return ((Insurance)comboBox2.SelectedItem).insid;
			else return 0;
		}

		/// <summary>
		/// Builds a summary row: name, quantity, the eight money columns and then the category
		/// number, which lands at subitem 10.
		/// </summary>
		ListViewItem getStringForLV(string name, int quant, long[] nums, int catnum) {
			List<string> list = new List<string>();
			list.Add(name);
			list.Add(quant.ToString());
			// Fills Income as Billed minus WriteOff, Discount, Returns and Misc. For example,
			// 10000 - 500 - 1000 - 0 - 0 = 8500. The caller's array is changed in place.
			nums[5] = nums[0] - nums[2] - nums[1] - nums[3] - nums[4];
			for (int i = 0; i < nums.Length; i++) {
				list.Add(NORMETOAdmin.displayMoney(nums[i]));
			}

			list.Add(catnum.ToString());
			return new ListViewItem(list.ToArray());
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources;
			resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_spr));
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label39 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panelLoc = new System.Windows.Forms.Panel();
			this.cmbLocation = new System.Windows.Forms.ComboBox();
			this.label74 = new System.Windows.Forms.Label();
			this.invloc = new System.Windows.Forms.RadioButton();
			this.payLoc = new System.Windows.Forms.RadioButton();
			this.lblLoc = new System.Windows.Forms.Label();
			this.listView3 = new normeto.libs.NORMETOListView();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.listView1 = new normeto.libs.NORMETOListView();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.chkNoIns = new System.Windows.Forms.CheckBox();
			this.panelLoc.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(260, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(101, 16);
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
			this.comboBox1.Location = new System.Drawing.Point(367, 2);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(248, 27);
			this.comboBox1.TabIndex = 56;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
			this.comboBox1.EnabledChanged += new System.EventHandler(this.comboBox1_EnabledChanged);
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Navy;
			this.button1.Enabled = false;
			this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(623, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(112, 24);
			this.button1.TabIndex = 57;
			this.button1.Text = "Print";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.EnabledChanged += new System.EventHandler(this.button1_EnabledChanged);
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label39
			// 
			this.label39.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label39.Location = new System.Drawing.Point(4, 2);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(250, 20);
			this.label39.TabIndex = 58;
			this.label39.Text = "Date:";
			// 
			// label43
			// 
			this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
			this.label43.ForeColor = System.Drawing.Color.Red;
			this.label43.Location = new System.Drawing.Point(757, 42);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(248, 23);
			this.label43.TabIndex = 63;
			this.label43.Text = "Gathering Information from Database";
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.Navy;
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(751, 16);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(130, 23);
			this.button2.TabIndex = 65;
			this.button2.Text = "Back to Summary";
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Visible = false;
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.Color.Navy;
			this.button3.Enabled = false;
			this.button3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button3.ForeColor = System.Drawing.Color.White;
			this.button3.Location = new System.Drawing.Point(623, 32);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(112, 24);
			this.button3.TabIndex = 78;
			this.button3.Text = "Print to File";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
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
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.Enabled = false;
			this.comboBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBox2.Location = new System.Drawing.Point(367, 32);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(248, 27);
			this.comboBox2.TabIndex = 515;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(297, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 514;
			this.label2.Text = "Insurance";
			// 
			// panelLoc
			// 
			this.panelLoc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.panelLoc.Controls.Add(this.cmbLocation);
			this.panelLoc.Controls.Add(this.label74);
			this.panelLoc.Controls.Add(this.invloc);
			this.panelLoc.Controls.Add(this.payLoc);
			this.panelLoc.Controls.Add(this.lblLoc);
			this.panelLoc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.panelLoc.Location = new System.Drawing.Point(7, 26);
			this.panelLoc.Name = "panelLoc";
			this.panelLoc.Size = new System.Drawing.Size(351, 39);
			this.panelLoc.TabIndex = 516;
			this.panelLoc.Visible = false;
			// 
			// cmbLocation
			// 
			this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLocation.FormattingEnabled = true;
			this.cmbLocation.Location = new System.Drawing.Point(103, 15);
			this.cmbLocation.Name = "cmbLocation";
			this.cmbLocation.Size = new System.Drawing.Size(248, 22);
			this.cmbLocation.Sorted = true;
			this.cmbLocation.TabIndex = 167;
			// 
			// label74
			// 
			this.label74.AutoSize = true;
			this.label74.Location = new System.Drawing.Point(3, 1);
			this.label74.Name = "label74";
			this.label74.Size = new System.Drawing.Size(121, 14);
			this.label74.TabIndex = 2;
			this.label74.Text = "Payments Placed Under";
			// 
			// invloc
			// 
			this.invloc.AutoSize = true;
			this.invloc.Checked = true;
			this.invloc.Location = new System.Drawing.Point(250, -1);
			this.invloc.Name = "invloc";
			this.invloc.Size = new System.Drawing.Size(103, 18);
			this.invloc.TabIndex = 1;
			this.invloc.TabStop = true;
			this.invloc.Text = "Invoice Location";
			this.invloc.UseVisualStyleBackColor = true;
			// 
			// payLoc
			// 
			this.payLoc.AutoSize = true;
			this.payLoc.Location = new System.Drawing.Point(134, -1);
			this.payLoc.Name = "payLoc";
			this.payLoc.Size = new System.Drawing.Size(110, 18);
			this.payLoc.TabIndex = 0;
			this.payLoc.Text = "Payment Location";
			this.payLoc.UseVisualStyleBackColor = true;
			this.payLoc.CheckedChanged += new System.EventHandler(this.payLoc_CheckedChanged);
			// 
			// lblLoc
			// 
			this.lblLoc.AutoSize = true;
			this.lblLoc.Location = new System.Drawing.Point(4, 18);
			this.lblLoc.Name = "lblLoc";
			this.lblLoc.Size = new System.Drawing.Size(51, 14);
			this.lblLoc.TabIndex = 168;
			this.lblLoc.Text = "Location:";
			this.lblLoc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader1});
			this.listView3.FullRowSelect = true;
			this.listView3.GridLines = true;
			this.listView3.HideSelection = false;
			this.listView3.Location = new System.Drawing.Point(1, 66);
			this.listView3.Name = "listView3";
			this.listView3.Size = new System.Drawing.Size(1007, 472);
			this.listView3.TabIndex = 81;
			this.listView3.UseCompatibleStateImageBehavior = false;
			this.listView3.View = System.Windows.Forms.View.Details;
			this.listView3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
			this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Category";
			this.columnHeader8.Width = 148;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Quantity";
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader9.Width = 88;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Billed Amt";
			this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader11.Width = 91;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Discounts";
			this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader12.Width = 98;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Write-Off";
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader13.Width = 111;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Returns";
			this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader14.Width = 96;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "Misc";
			this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader15.Width = 90;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "Total";
			this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader16.Width = 69;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "Assigned Money";
			this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader17.Width = 90;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Purchase ";
			this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader1.Width = 97;
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(1, 66);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(1007, 472);
			this.listView1.TabIndex = 64;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.Visible = false;
			this.listView1.VisibleChanged += new System.EventHandler(this.listView1_VisibleChanged);
			// 
			// btnRefresh
			// 
			this.btnRefresh.BackColor = System.Drawing.Color.Navy;
			this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRefresh.ForeColor = System.Drawing.Color.White;
			this.btnRefresh.Location = new System.Drawing.Point(887, 15);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(70, 24);
			this.btnRefresh.TabIndex = 517;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = false;
			this.btnRefresh.Visible = false;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// chkNoIns
			// 
			this.chkNoIns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkNoIns.AutoSize = true;
			this.chkNoIns.Location = new System.Drawing.Point(714, 540);
			this.chkNoIns.Name = "chkNoIns";
			this.chkNoIns.Size = new System.Drawing.Size(264, 20);
			this.chkNoIns.TabIndex = 518;
			this.chkNoIns.Text = "Only Display Patient Amounts (Hide INS)";
			this.chkNoIns.UseVisualStyleBackColor = true;
			this.chkNoIns.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// repPage_spr
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(1008, 561);
			this.Controls.Add(this.chkNoIns);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.panelLoc);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label39);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label43);
			this.Controls.Add(this.listView3);
			this.Controls.Add(this.listView1);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Navy;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "repPage_spr";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sales Payment Report";
			this.Load += new System.EventHandler(this.repPage_spr_Load);
			this.panelLoc.ResumeLayout(false);
			this.panelLoc.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// The employee picker is locked while the detail list is showing.
		/// </summary>
		void listView1_VisibleChanged(object sender, System.EventArgs e) {
			comboBox1.Enabled = !listView1.Visible;
		}

		void listView3_DoubleClick(object sender, System.EventArgs e) {
			// Subitem 10 holds the category number from getStringForLV, so the total row passes
			// -1.
			displayLevel1(int.Parse(listView3.SelectedItems[0].SubItems[10].Text));
		}

		private void repPage_spr_Load(object sender, System.EventArgs e) { }

		/// <summary>
		/// doWork and workCompleted must run in that order, because the combos are filled only
		/// after the data arrives.
		/// </summary>
		public virtual void run() {
			BackgroundWorker bw = new BackgroundWorker();
			bw.DoWork += new System.ComponentModel.DoWorkEventHandler(doWork);
			bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
			bw.RunWorkerAsync();
		}

		/// <summary>
		/// Sets visibility on the control and, recursively, on all of its children.
		/// </summary>
		public static void visible(Control ctrl, bool @bool) {
			ctrl.Visible = @bool;
			for (int i = 0; i < ctrl.Controls.Count; i++) {
				visible(ctrl.Controls[i], @bool);
			}
		}

		/// <summary>
		/// Runs on the UI thread after loading. The cmbLocation and comboBox2 handlers are attached
		/// only after those combos are filled, so filling them does not trigger extra recomputes.
		/// </summary>
		public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
			if (admin.multiLocation) {
				panelLoc.Visible = true;
				lblLoc.Visible = true;
				admin.setLocs(cmbLocation, true, false);
				this.cmbLocation.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
			}

			try {
				label43.Visible = false;
				btnRefresh.Visible = true;
				// Staff who are not limited, or who are neither doctors nor opticians, get every
				// doctor, then opticians who are not doctors, then groups. Everyone else sees only
				// themselves, and the "All Employees" entry at index 0 is removed.
				if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() || (!admin.currentEmp.doctor && !admin.currentEmp.optician)) {
					for (int i = 0; i < doctors.Length; i++) {
						if (doctors[i].doctor) {
							comboBox1.Items.Add(doctors[i]);
						}
					}

					for (int i = 0; i < doctors.Length; i++) {
						if (doctors[i].optician && !doctors[i].doctor) {
							comboBox1.Items.Add(doctors[i]);
						}
					}
					comboBox1.Items.AddRange(empGroups);
				} else {
					comboBox1.Items.Add(admin.currentEmp);
					comboBox1.Items.RemoveAt(0);
				}

				// Sorting is turned off before the insert, so "All Insurance" stays first.
				comboBox2.Sorted = true;
				comboBox2.Items.AddRange(ins);
				comboBox2.Sorted = false;
				comboBox2.Items.Insert(0, "All Insurance");
				comboBox2.SelectedIndex = 0;
				comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
			} catch (Exception) { }
			// Enabling Print fires button1_EnabledChanged, which also selects index 0. The line
			// below then covers the case where it is already selected.
			button1.Enabled = true;
			comboBox1.Enabled = true;
			if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
			comboBox1.Focus();
		}

		void payLoc_CheckedChanged(object sender, System.EventArgs e) {
			this.comboBox1_SelectedIndexChanged_1(null, null);
		}

		/// <summary>
		/// The new form shows itself and reloads in its constructor, so only this one needs
		/// closing.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e) {
			repPage_spr spr = new repPage_spr(admin, day, eday, @checked);
			this.Close();
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e) {
			// A visible button2 means the detail view is open, so that view is rebuilt for the
			// last bill group instead of the summary.
			if (button2.Visible) {
				displayLevel1(last_billid);
			} else comboBox1_SelectedIndexChanged_1(null, null);	
		}

		/// <summary>
		/// Column indexes into the per-row totals. getStringForLV relies on this order when it
		/// computes Income.
		/// </summary>
		public enum SPRcols { Billed, Discount, WriteOff, Returns, Misc, Income, Appied, Purchase };
	}
}
#pragma warning restore 109
