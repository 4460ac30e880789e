/*
 * Shows batched claims for a date range, grouped first by provider and then, on each double-click,
 * by insurance, by patient and by invoice. The constructor loads the claims once and keeps only
 * batched ones. reload() then runs a setup pass, which sets the layout and columns and narrows
 * currentClaims, followed by a refresh pass, which totals currentClaims into listViewMain rows and
 * currentItems. currentFilter holds the Tag of the row that was drilled into. The graph view is
 * built from the provider rows already in the list, so it depends on a provider-level refresh
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Callaren;
using RennoZo;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3 {
    public partial class repPage_claimsByDoc : Form {
        /// <summary>
        /// Drawing helper bound to pictureBox1 and listViewMain; it is released in Dispose.
        /// </summary>
        RennoZo.RennoZo graph;

        /// <summary>
        /// Docs is the top level, and double-clicks move down through Ins, Pats and Invoices in
        /// that order. DocsWithGraph shows the Docs rows next to a pie chart and cannot be drilled
        /// into.
        /// </summary>
        enum CBDReportLevel { Docs, DocsWithGraph, Ins, Pats, Invoices}

        NORMETOAdmin admin;
        /// <summary>
        /// These nullable bounds go straight to getHCFA_data and displayDate, and btnRefresh reuses
        /// them to build a fresh form.
        /// </summary>
        DateTime? sday;
        DateTime? eday;
        /// <summary>
        /// Only batched claims are kept, filtered once in the constructor and not changed
        /// afterwards. Each return to the Docs level copies this list again.
        /// </summary>
        List<HCFA_data> totalBatchedClaims;
        /// <summary>
        /// Working copy of the claims, narrowed in place by location, then provider, then
        /// insurance, then patient as the drill-down goes deeper.
        /// </summary>
        List<HCFA_data> currentClaims;
        Employee[] docs;
        NORMETOGroupItem[] empGroups;

        CBDReportLevel reportLevel;

        /// <summary>
        /// Tag of the row that was double-clicked. At the Ins level it is an int employee id or a
        /// NORMETOGroupItem. At the Pats level it is an insurance id, and at the Invoices level it
        /// is an account id.
        /// </summary>
        object currentFilter;
        /// <summary>
        /// Keys that run parallel to the rows in listViewMain. In graph mode they are replaced by
        /// three string arrays of column texts.
        /// </summary>
        object[] currentItems;

        public repPage_claimsByDoc(NORMETOAdmin admin, DateTime? sday, DateTime? eday) {
            this.admin = admin;
            this.sday = sday;
            this.eday = eday;

            this.InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            AuditLog_RecordAction.AddWrapper alAddWrapper = null;
            // After RemoveAt the following claim shifts into slot k, so k is stepped back to check
            // it too. Otherwise two non-batched claims in a row would leave the second one in the
            // list.
            totalBatchedClaims = new List<HCFA_data>(admin.getHCFA_data(sday, eday, out alAddWrapper));
            for (int k = 0; k < totalBatchedClaims.Count; k++) {
                if (!totalBatchedClaims[k].batch) {
                    totalBatchedClaims.RemoveAt(k);
                    k--;
                }
            }

            // Created after the claims are loaded and before reload, which the graph view needs.
            graph = new RennoZo.RennoZo(this.pictureBox1, this.listViewMain);
            graph.valuesAreMoney = true;

            reportLevel = CBDReportLevel.Docs;
            labelDate.Text = "Dates: " + NORMETOAdmin.displayDate(this.sday) + " - " + NORMETOAdmin.displayDate(this.eday);

            this.docs = admin.getAllEmps(true, false);
            this.empGroups = EmployeeGroup.getAllGroups(true, true).ToArray();

            // With no employee groups, a grouped view would have no rows to add, so the option is
            // hidden.
            if (this.empGroups.Length == 0)
                this.checkBoxUseGroups.Hide();

            // setupDocLevel only filters by location when this combo is visible, so
            // single-location setups always see every claim.
            if (this.admin.multiLocation) {
                comboBoxLoc.Visible = true;
                labelLocation.Visible = true;
                this.admin.setLocs(comboBoxLoc, true, true);
            } else {
                comboBoxLoc.Visible = false;
                labelLocation.Visible = false;
            }

            // The constructor shows the form itself. btnRefresh relies on this, since it builds a
            // new instance and keeps no reference to it.
            this.Show();
            this.reload(true);
        }
        AuditLog_RecordAction.AddWrapper alAddWrapMainListView = null;

        void redraw(object sender, EventArgs e) {
            reload(true);
        }
        /// <summary>
        /// When setup is false, only the rows are re-totalled from the current currentClaims, which
        /// is how the groups checkbox works. DocsWithGraph passes through setupNotDoc without any
        /// level setup, so it keeps the claims and rows that the Docs level left behind.
        /// </summary>
        void reload(bool setup) {
            if (setup) {
                if (reportLevel == CBDReportLevel.DocsWithGraph) {
                    this.setupByDocWithGraphLevel();
                } else {
                    this.setupNotGraph();
                }
                if (reportLevel == CBDReportLevel.Docs) {
                    this.setupDocLevel();
                } else {
                    this.setupNotDoc();
                    if (reportLevel == CBDReportLevel.Ins) {
                        this.setupInsLevel();
                    } else if (reportLevel == CBDReportLevel.Pats) {
                        this.setupPatLevel();
                    } else if (reportLevel == CBDReportLevel.Invoices) {
                        this.setupInvoicesLevel();
                    }
                }
            }
            if (reportLevel == CBDReportLevel.DocsWithGraph) {
                this.refreshGraph();
            } else if (reportLevel == CBDReportLevel.Docs) {
                this.refreshDocLevel();
            } else if (reportLevel == CBDReportLevel.Ins) {
                this.refreshInsLevel();
            } else if (reportLevel == CBDReportLevel.Pats) {
                this.refreshPatLevel();
            } else if (reportLevel == CBDReportLevel.Invoices) {
                this.refreshInvoicesLevel();
            }
        }

        /// <summary>
        /// Turns the Docs-level rows into three column arrays: names, counts and charge texts. It
        /// reads listViewMain and currentItems as the last provider refresh left them. For example,
        /// with 3 doctors, 2 groups and grouping checked, rows 0 to 2 are skipped and rows 3 and 4
        /// fill slots 0 and 1 of each array.
        /// </summary>
        void setupByDocWithGraphLevel() {
            this.checkBoxUseGroups.Enabled = false;
            this.comboBoxLoc.Enabled = false;
            // A width of 518 from x = 14 ends at 532, which leaves room for the 392-wide picture
            // box placed at x = 553.
            this.listViewMain.Size = new Size(518, 392);
            this.pictureBox1.Visible = true;
            this.labelCurrent.Visible = false;
            this.btnBackAndGraph.Text = "Back";

            string[][] newArr = new string[3][];
            int x;
            int y;
            int index;
            for (int n = 0; n < 3; n++) {
                if (this.checkBoxUseGroups.Checked && this.empGroups.Length != 0) {
                    newArr[n] = new string[empGroups.Length];
                } else {
                    newArr[n] = new string[this.currentItems.Length];
                }
                index = 0;
                for (x = 0; x < this.currentItems.Length; x++) {
                    if (this.checkBoxUseGroups.Checked && this.empGroups.Length != 0 && !(this.listViewMain.Items[x].Tag is NORMETOGroupItem)) {
                        continue;
                    }
                    // This inner loop only picks column n of the row. Each pass of the outer n
                    // loop fills one of the three arrays.
                    for (y = 0; y < 3; y++) {
                        if (n == y) {
                            newArr[n][index] = this.listViewMain.Items[x].SubItems[y].Text;
                            break;
                        }
                    }
                    index++;
                }
            }
            this.currentItems = newArr;
        }
        void setupNotGraph() {
            // Restores the full width of 931 and hides the chart, undoing
            // setupByDocWithGraphLevel.
            this.listViewMain.Size = new Size(931, 392);
            this.pictureBox1.Visible = false;
        }
        void setupDocLevel() {
            this.checkBoxUseGroups.Enabled = true;
            this.comboBoxLoc.Enabled = true;
            this.labelCurrent.Visible = false;
            this.btnBackAndGraph.Text = "Graph";

            this.listViewMain.Columns.Clear();
            this.listViewMain.Columns.Add("Provider Name", 430, HorizontalAlignment.Left);
            this.listViewMain.Columns.Add("# of Claims Batched", 200, HorizontalAlignment.Right);
            this.listViewMain.Columns.Add("Total Charges", 250, HorizontalAlignment.Right);
            // Recopying here discards any narrowing left over from a deeper level.
            this.currentClaims = new List<HCFA_data>(this.totalBatchedClaims);
            // SelectedIndex 0 skips filtering. Otherwise the location id is read from the first
            // character of the combo text. For example, text starting with "3" keeps only claims
            // whose locid is 3. A non-digit first character makes int.Parse throw.
            if (this.comboBoxLoc.Visible && this.comboBoxLoc.SelectedIndex != 0) {
                for (int k = 0; k < this.currentClaims.Count; k++) {
                    if (this.currentClaims[k].locid == int.Parse(this.comboBoxLoc.Text.Substring(0, 1))) {
                        continue;
                    }
                    this.currentClaims.RemoveAt(k);
                    k--;
                }
            }
        }
        void setupNotDoc() {
            // The groups and location controls only affect the Docs level, so they are locked
            // below it. The label shows which row was drilled into.
            this.checkBoxUseGroups.Enabled = false;
            this.comboBoxLoc.Enabled = false;
            this.labelCurrent.Visible = true;
            this.btnBackAndGraph.Text = "Back";
        }
        void setupInsLevel() {
            // An int filter keeps the claims of one provider. A group filter keeps the claims of
            // every member of the group.
            if (this.currentFilter is int) {
                this.labelCurrent.Text = "Provider: " + this.admin.getEmployee((int)this.currentFilter).getProName();
            } else if (this.currentFilter is NORMETOGroupItem) {
                this.labelCurrent.Text = "Providers: " + this.currentFilter.ToString();
            }
            this.listViewMain.Columns.Clear();
            this.listViewMain.Columns.Add("Insurance Name", 430, HorizontalAlignment.Left);
            this.listViewMain.Columns.Add("# of Claims Batched", 200, HorizontalAlignment.Right);
            this.listViewMain.Columns.Add("Total Charges", 250, HorizontalAlignment.Right);
            this.filterCurrentClaimsByDoctorSelected();
        }
        void setupPatLevel() {
            // currentFilter here is the insurance id taken from the Tag of an Ins row.
            this.labelCurrent.Text = "Insurance: " + this.admin.getInsurance((int)this.currentFilter).Name;
            this.listViewMain.Columns.Clear();
            this.listViewMain.Columns.Add("Patient Name", 430, HorizontalAlignment.Left);
            this.listViewMain.Columns.Add("# of Claims Batched", 200, HorizontalAlignment.Right);
            this.listViewMain.Columns.Add("Total Charges", 250, HorizontalAlignment.Right);
            this.filterCurrentClaimsByInsuranceSelected();
        }
        void setupInvoicesLevel() {
            AuditLog_RecordAction.AddWrapper alAddWrapper = null;
            // currentFilter here is the account id taken from the Tag of a Pats row.
            string patientName = admin.getPatientName((int)currentFilter, out alAddWrapper);
            labelCurrent.Text = "Patient: " + patientName;

            this.listViewMain.Columns.Clear();
            this.listViewMain.Columns.Add("Invoice Date", 430, HorizontalAlignment.Left);
            this.listViewMain.Columns.Add("# of Claims Batched", 200, HorizontalAlignment.Right);
            this.listViewMain.Columns.Add("Total Charges", 250, HorizontalAlignment.Right);
            this.filterCurrentClaimsByPatientSelected();
        }

        /// <summary>
        /// currentItems holds employee ids in slots 0 to docs.Length-1, followed by group items
        /// when grouping is checked. A claim is counted in its doctor's row and again in every
        /// group whose ids include its empid. For example, 2 claims of 100.00 for doctor 7, who is
        /// in group A, give 2 and 200.00 on both rows.
        /// </summary>
        void refreshDocLevel() {
            this.listViewMain.Items.Clear();
            if (this.checkBoxUseGroups.Checked) {
                this.currentItems = new object[this.docs.Length + this.empGroups.Length];
            } else {
                this.currentItems = new object[this.docs.Length];
            }
            for (int x = 0; x < this.docs.Length; x++) {
                this.currentItems[x] = this.docs[x].empid;
            }
            if (this.checkBoxUseGroups.Checked) {
                for (int x = 0; x < this.empGroups.Length; x++) {
                    this.currentItems[x + this.docs.Length] = this.empGroups[x];
                }
            }
            int[] claimCountArr = new int[this.currentItems.Length];
            // Charges are summed as long hundredths, the same units getCharges returns, and
            // displayMoney formats them for display.
            long[] totalChargesArr = new long[this.currentItems.Length];
            for (int n = 0; n < this.currentClaims.Count; n++) {
                // These first docs.Length slots are always boxed ints, so the cast cannot meet a
                // group item.
                for (int j = 0; j < this.docs.Length; j++) {
                    if (this.currentClaims[n].empid == (int)this.currentItems[j]) {
                        claimCountArr[j]++;
                        totalChargesArr[j] += this.getCharges(this.currentClaims[n]);
                    }
                }
                if (this.checkBoxUseGroups.Checked) {
                    for (int x = this.docs.Length; x < this.currentItems.Length; x++) {
                        if (((NORMETOGroupItem)this.currentItems[x]).ids.Contains(this.currentClaims[n].empid)) {
                            claimCountArr[x]++;
                            totalChargesArr[x] += this.getCharges(this.currentClaims[n]);
                        }
                    }
                }
            }
            for (int i = 0; i < this.currentItems.Length; i++) {
                string tempString = "ERROR: tempString";
                if (this.currentItems[i] is int) {
                    tempString = admin.getEmployee((int)this.currentItems[i]).getProName();
                } else {
                    tempString = this.currentItems[i].ToString();
                }
                ListViewItem lvi = new ListViewItem(
                        new string[] { tempString, claimCountArr[i].ToString(), NORMETOAdmin.displayMoney(totalChargesArr[i]) });
                lvi.Tag = this.currentItems[i];
                // Subitems only take their own font when UseItemStyleForSubItems is false. This is
                // how group rows get a bold italic name.
                if (this.currentItems[i] is NORMETOGroupItem) {
                    lvi.UseItemStyleForSubItems = false;
                    lvi.SubItems[0].Font = new Font(this.listViewMain.Font, FontStyle.Bold | FontStyle.Italic);
                }
                this.listViewMain.Items.Add(lvi);
            }
        }
        void refreshPatLevel() {
            refreshLevelGeneral(CBDReportLevel.Pats);
        }
        void refreshInsLevel() {
            refreshLevelGeneral(CBDReportLevel.Ins);
        }
        void refreshInvoicesLevel() {
            refreshLevelGeneral(CBDReportLevel.Invoices);
        }
        /// <summary>
        /// Groups claims by insid, acctid or invoiceid, keeping the order in which each key first
        /// appears. For example, claims with insid 4, 9, 4 give keys [4, 9], counts [2, 1] and the
        /// summed charges. Each row's Tag is its key, and that key becomes currentFilter on the
        /// next double-click.
        /// </summary>
        void refreshLevelGeneral(CBDReportLevel repLevel) {
            this.listViewMain.Items.Clear();
            List<int> itemIndexes = new List<int>();
            List<int> countList = new List<int>();
            List<long> feesList = new List<long>();
            for (int n = 0; n < this.currentClaims.Count; n++) {
                HCFA_data claimToProcess = this.currentClaims[n];
                int dataToCheck = -1;
                if (repLevel == CBDReportLevel.Ins) {
                    dataToCheck = claimToProcess.insid;
                } else if (repLevel == CBDReportLevel.Pats) {
                    dataToCheck = claimToProcess.acctid;
                } else if (repLevel == CBDReportLevel.Invoices) {
                    dataToCheck = claimToProcess.invoiceid;
                }
                int index2 = -1;
                // A linear search over the keys found so far, so each claim either starts a new
                // row or adds to an existing one.
                index2 = itemIndexes.IndexOf(dataToCheck);
                if (index2 == -1) {
                    itemIndexes.Add(dataToCheck);
                    countList.Add(1);
                    feesList.Add(this.getCharges(claimToProcess));
                    index2 = itemIndexes.Count - 1;
                } else {
                    countList[index2]++;
                    feesList[index2] += this.getCharges(claimToProcess);
                }
            }
            this.currentItems = new object[itemIndexes.Count];
            for (int j = 0; j < this.currentItems.Length; j++) {
                this.currentItems[j] = itemIndexes[j];
            }
            for (int i = 0; i < itemIndexes.Count; i++) {
                string itemName = "";
                if (repLevel == CBDReportLevel.Ins) {
                    itemName = this.admin.getInsurance(itemIndexes[i]).Name;
                } else if (repLevel == CBDReportLevel.Pats) {
                    AuditLog_RecordAction.AddWrapper alAddWrapper = null;
                    itemName = this.admin.getPatientName(itemIndexes[i], out alAddWrapper);
                } else if (repLevel == CBDReportLevel.Invoices) {
                    AuditLog_RecordAction.AddWrapper alAddWrapper = null;
                    // Invoice rows are labelled by the invoice date, so two invoices on the same
                    // day appear as separate rows with the same text.
                    itemName = NORMETOAdmin.displayDate(this.admin.getInvoice(itemIndexes[i], out alAddWrapper).date);
                }
                ListViewItem lvi = new ListViewItem(
                        new string[] { itemName, countList[i].ToString(), NORMETOAdmin.displayMoney(feesList[i]) });
                lvi.Tag = this.currentItems[i];
                this.listViewMain.Items.Add(lvi);
            }
        }

        void refreshGraph() {
            // Uses the names array and the formatted charge texts. The graph was set to treat
            // values as money in the constructor.
            this.graph.drawPieGraph("Providers",
                (string[])this.currentItems[0], (string[])this.currentItems[2]);
        }

        void checkBoxUseGroups_CheckedChanged(object sender, EventArgs e) {
            // Re-totals the rows with or without group rows while keeping the columns and
            // currentClaims as they are.
            this.reload(false);
        }

        void btnBackAndGraph_Click(object sender, EventArgs e) {
            // The button text tells the levels apart. "Graph" appears only at the Docs level, and
            // "Back" at any other level returns straight to Docs rather than going up one level.
            if (this.btnBackAndGraph.Text == "Graph") {
                this.reportLevel = CBDReportLevel.DocsWithGraph;
            } else {
                this.reportLevel = CBDReportLevel.Docs;
            }
            reload(true);
        }
        void cniListView1_DoubleClick(object sender, EventArgs e) {
            int index = this.listViewMain.SelectedItems[0].Index;
            // Each level stores the Tag of the clicked row as the filter and moves one level
            // deeper. Double-clicks at the DocsWithGraph level do nothing.
            if (this.reportLevel == CBDReportLevel.Docs) {
                this.currentFilter = this.listViewMain.Items[index].Tag;
                this.reportLevel = CBDReportLevel.Ins;
                this.reload(true);
            } else if (this.reportLevel == CBDReportLevel.Ins) {
                this.currentFilter = this.listViewMain.Items[index].Tag;
                this.reportLevel = CBDReportLevel.Pats;
                this.reload(true);
            } else if (this.reportLevel == CBDReportLevel.Pats) {
                this.currentFilter = this.listViewMain.Items[index].Tag;
                this.reportLevel = (CBDReportLevel.Invoices);
                this.reload(true);
            } else if (this.reportLevel == CBDReportLevel.Invoices) {
                try {
                    if (this.listViewMain.SelectedItems[0].Tag == null) {
                        return;
                    }
                    int i = (int)this.listViewMain.SelectedItems[0].Tag;
                    // Opens the invoice using the patient account id and the invoice id. Any
                    // exception raised here is swallowed.
                    this.admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Invoice, (int)this.currentFilter, i, null));
                } catch (Exception) { }
            }
        }
        /// <summary>
        /// Removes non-matching claims in place, stepping n back after each removal. A filter that
        /// is neither an int nor a group item leaves the list as it is.
        /// </summary>
        void filterCurrentClaimsByDoctorSelected() {
            for (int n = 0; n < this.currentClaims.Count; n++) {
                if (this.currentFilter is int) {
                    if (this.currentClaims[n].empid != (int)this.currentFilter) {
                        this.currentClaims.RemoveAt(n);
                        n--;
                        continue;
                    }
                } else if (this.currentFilter is NORMETOGroupItem) {
                    if (!((NORMETOGroupItem)this.currentFilter).ids.Contains(this.currentClaims[n].empid)) {
                        this.currentClaims.RemoveAt(n);
                        n--;
                        continue;
                    }
                }
            }
        }
        void filterCurrentClaimsByInsuranceSelected() {
            for (int n = 0; n < this.currentClaims.Count; n++) {
                if (this.currentClaims[n].insid != (int)this.currentFilter) {
                    this.currentClaims.RemoveAt(n);
                    n--;
                    continue;
                }
            }
        }
        void filterCurrentClaimsByPatientSelected() {
            for (int n = 0; n < this.currentClaims.Count; n++) {
                if (this.currentClaims[n].acctid != (int)this.currentFilter) {
                    this.currentClaims.RemoveAt(n);
                    n--;
                    continue;
                }
            }
        }
        /// <summary>
        /// Uses getTotalCharges when it is nonzero. Otherwise it parses TotalClaimAmount and scales
        /// it to hundredths, so "125.50" gives 12550. Decimal Math.Round rounds halves to even, so
        /// "12.345" gives 1234. Any parse failure or other exception yields 0.
        /// </summary>
        long getCharges(HCFA_data claimToProcess) {
            if (claimToProcess.getTotalCharges() != 0) {
                return claimToProcess.getTotalCharges();
            }
            try {
                return (long)Math.Round((new decimal(100)) * decimal.Parse(claimToProcess.Claim.TotalClaimAmount));
            } catch (Exception) {
                return (long)0;
            }
        }

        void printToFileBtn_Click(object sender, EventArgs e) {
            // Exports whatever listViewMain currently shows, at any level.
            Utilities2.printToFile(this.listViewMain, "claimsByDoc", null, alAddWrapMainListView);
        }

        void printBtn_Click(object sender, EventArgs e) {
            try {
                AutoScrollPosition = new Point(0, 0);

                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                System.Windows.Forms.PrintPreviewDialog ppd = new System.Windows.Forms.PrintPreviewDialog();

                CNIPrinter cnip = new CNIPrinter(null, 0.85f);
                // Every visible control except buttons is handed to the printer helper, including
                // the chart when it is shown.
                foreach (Control c in Controls) {
                    if (c.Visible == true && c is Button != true) {
                        cnip.ct.Add(c);
                    }
                }
                pd.PrintPage += cnip.print_PrintPage;
                ppd.Document = pd;
                ppd.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                ppd.SetBounds(20, 20, Width, Height);

                PrinterSettings ps = admin.getPrinterSettings();
                // When no printer settings are returned, nothing is printed and no message is
                // shown.
                if (ps != null) {
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapMainListView, NORMETOAdmin.DataActionType.View, "Printing", "to page");
                    pd.PrinterSettings = ps;
                    pd.DefaultPageSettings = ps.DefaultPageSettings;
                    if (admin.getPrintPreview()) {
                        ppd.ShowDialog();
                    } else {
                        pd.Print();
                    }
                }
            } catch (InvalidPrinterException) {
                Utilities.showInvalidPrinterMessageBox();
            } catch (Exception exc) {
                MessageBox.Show("Cannot Print\n" + exc.ToString(), "Print Error");
            }
        }

        void comboBoxLoc_SelectionChangeCommitted(object sender, EventArgs e) {
            // The combo is only enabled at the Docs level, so this rebuilds that level using the
            // new location filter.
            this.reload(true);
        }

        void btnRefresh_Click(object sender, EventArgs e) {
            // The new instance reloads the claims from admin and shows itself in its constructor
            // before this form closes.
            repPage_claimsByDoc renew = new repPage_claimsByDoc(admin, sday, eday);
            this.Close();
        }

        #region dispose
        protected override void Dispose(bool disposing) {
            // The graph is disposed whatever the disposing flag is, before the designer components
            // and the base form.
            if(this.graph!=null)
                this.graph.Dispose();
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
