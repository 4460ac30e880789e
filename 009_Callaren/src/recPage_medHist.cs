/*
 * Shows one patient's prescribed medications in a grid, with options to print them, save them to a
 * file and change a drug's status. The constructor loads the patient, reads printer settings and
 * builds an empty table; the Load handler binds that table to the grid and starts the background
 * worker. The worker fills three parallel lists (drugs, dates, drugIndex), which the completion
 * handler turns into table rows on the UI thread. Status changes are a two-click sequence, kept
 * between clicks in the button's text and in rowNum. Print and status actions are also recorded
 * through audit-log wrappers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    public partial class recPage_medHist : Form
    {
        /// <summary>
        /// Backing table for the grid; every column is added by name only, and the grid shows it
        /// through bs.
        /// </summary>
        private DataTable medTable;
        /// <summary>
        /// Binds to medTable itself because the data member is empty; its Filter drives the Show
        /// All / Show Active toggle.
        /// </summary>
        private BindingSource bs;
        private NORMETOAdmin admin;
        private int acctid;
        private bool printPreview;
        private bool selectPrinter;
        private DataGridViewPrinter myDGPrinter;
        private Patient pat;
        private AuditLog_RecordAction.AddWrapper alAddWrapPat;
        private MedComp[] mcs;
        private AuditLog_RecordAction.AddWrapper alAddWrapMcs;
        /// <summary>
        /// drugs, dates and drugIndex are filled in lockstep by bw_DoWork, so index i in each
        /// refers to the same drug.
        /// </summary>
        private List<BasicOrder> drugs;
        private AuditLog_RecordAction.AddWrapper alAddWrapDrugs;
        private List<DateTime> dates;
        /// <summary>
        /// Each entry is {MedComp index, drug index}; bw_DoWork always stores -1 as the second
        /// value.
        /// </summary>
        private List<int[]> drugIndex;
        /// <summary>
        /// Date whose prescriptions may not have their status changed, alongside today's date.
        /// </summary>
        private DateTime? editDate;
        /// <summary>
        /// Grid row chosen on the first Change Status click, read back on the Save click.
        /// </summary>
        private int rowNum;

        public recPage_medHist(NORMETOAdmin admin, int acctid, DateTime? _editDate)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            editDate = _editDate;
            this.admin = admin;
            this.acctid = acctid;
            // The audit wrapper returned here is reused later for the view, print and
            // print-to-file audit entries.
            pat = admin.getPatient(acctid, out alAddWrapPat);
            printPreview = IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Preview, null, null);
            selectPrinter = IniSettings.GetIniValue<bool>(IniSettings.Settings.Printer_Always_Select, null, null);
            // Runs after the ini reads but before any label is touched, because the labels only
            // exist once it has run.
            InitializeComponent();

            // A missing patient only shows a message; the form still builds and loads.
            if (pat == null)
            {
                MessageBox.Show("Patient not found");
            }
            else
            {
                AuditLog_RecordAction.convertAndAdd(alAddWrapPat, NORMETOAdmin.DataActionType.View, "Displaying Patient name", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }), null);
                AuditLog_RecordAction.AddWrapper nameWrapper = null;
                lblPatName.Text = pat.getName(false, true, out nameWrapper);
                lblPatientNumber.Text = pat.getPrefInfo(false, true);
            }

            // Centers the block running from the title's left edge to the name's right edge; for
            // example, a form width of 808 and a span of 426 put the title at x = 191.
            int titleLeft = (this.Width - (lblPatName.Bounds.Right - lblTitle.Bounds.Left)) / 2;
            // The gap is measured before the title moves (18 with the designer values), so the
            // name and number labels keep the same spacing after the title shifts.
            int gap = lblPatName.Bounds.Left - lblTitle.Bounds.Right;
            lblTitle.Location = new Point(titleLeft, lblTitle.Location.Y);
            lblPatName.Location = new Point(lblTitle.Bounds.Right + gap, lblPatName.Location.Y);
            lblPatientNumber.Location = new Point(lblTitle.Bounds.Right + gap, lblPatientNumber.Location.Y);
            // Appends today's date to the designer text "generated on ", then centers the label at
            // its new width.
            lblDate.Text += DateTime.Today.ToShortDateString();
            lblDate.Location = new Point((this.Width - lblDate.Width) / 2, lblDate.Location.Y);

            medTable = new DataTable("Medication History");
            // Index holds the "mcIdx,drugIdx" text used when saving a status, and BasicOrder holds
            // the order object; Load hides both.
            string[] columns = new string[] { "Presc Date", "Drug", "SIG", "Refill", "Status", "Index", "BasicOrder" };
            for (int i = 0; i < columns.Length; i++)
            {
                medTable.Columns.Add(columns[i]);
            }
            bs = new BindingSource(medTable, "");
            comboStatus.Items.AddRange(SelectableItem.medstatus);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void recPage_medHist_Load(object sender, EventArgs e)
        {
            dgvMeds.DataSource = bs;
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.True;
            cellStyle.Padding = new Padding(5, 0, 10, 0);
            dgvMeds.DefaultCellStyle = cellStyle;
            // These columns exist only after DataSource is set, because the grid generates them
            // from the bound table.
            dgvMeds.Columns["Index"].Visible = false;
            dgvMeds.Columns["BasicOrder"].Visible = false;
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "bw.RunWorkerAsync();"));
            // The table is still empty here; rows arrive in bw_RunWorkerCompleted.
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the UI thread, so it only fills fields and never touches controls.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            mcs = admin.getMedComp(acctid, out alAddWrapMcs);
            // Reset to null so the wrappers from every MedComp merge into a fresh one.
            alAddWrapDrugs = null;
            drugs = new List<BasicOrder>();
            dates = new List<DateTime>();
            drugIndex = new List<int[]>();
            for (int mcIdx = 0; mcIdx < mcs.Length; mcIdx++)
            {
                MedComp mc = mcs[mcIdx];
                AuditLog_RecordAction.AddWrapper drugWrapper = null;
                List<BasicOrder> mcDrugs = mc.getMedRecDrugs(out drugWrapper);
                // Adds one date and one index pair per drug; for example, two drugs in mcs[0] and
                // one in mcs[1] give drugIndex {0,-1}, {0,-1}, {1,-1}.
                for (int d = 0; d < mcDrugs.Count; d++)
                {
                    if (mc.startDateTime.HasValue)
                        dates.Add(mc.startDateTime.Value);
                    else
                        dates.Add(DateTime.MinValue);
                    drugIndex.Add(new int[] { mcIdx, -1 });
                }
                drugs.AddRange(mcDrugs);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapDrugs, drugWrapper);
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (ValneVo.NotNullOrEmpty<BasicOrder>(drugs))
            {
                bool displayed = false;
                // Only items that are MedicationOrder become rows, so table row numbers can fall
                // behind the positions in drugs.
                for (int i = 0; i < drugs.Count; i++)
                {
                    object item = drugs[i].Item;
                    if (item != null && item is MedicationOrder)
                    {
                        MedicationOrder order = (MedicationOrder)item;
                        DataRow row = medTable.NewRow();
                        object[] values = new object[7];
                        // dates[i] and drugIndex[i] line up with drugs[i] because bw_DoWork
                        // appended to all three together.
                        values[0] = NORMETOAdmin.displayDate(dates[i]);
                        values[1] = order.Drug.ToString();
                        values[2] = order.directionString();
                        values[3] = order.fillString();
                        values[4] = SelectableObject.ToString(SelectableItem.medstatus, drugs[i].Status);
                        // Stored as text such as "1,-1"; btnChangeStatus_Click splits it back on
                        // the comma.
                        values[5] = drugIndex[i][0].ToString() + "," + drugIndex[i][1].ToString();
                        values[6] = drugs[i];
                        row.ItemArray = values;
                        medTable.Rows.Add(row);
                        displayed = true;
                    }
                }
                // The view is audited only when at least one row was added.
                if (displayed)
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapDrugs, NORMETOAdmin.DataActionType.View, "Displaying", "in grid");
            }
            // Each column is looked up first, so a missing column is skipped.
            if (dgvMeds.Columns.Contains("Drug"))
                dgvMeds.Columns["Drug"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            if (dgvMeds.Columns.Contains("Status"))
                dgvMeds.Columns["Status"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            if (dgvMeds.Columns.Contains("Refill"))
                dgvMeds.Columns["Refill"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            if (dgvMeds.Columns.Contains("SIG"))
                dgvMeds.Columns["SIG"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvMeds.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            // The filter is set to Active and the toggle is then called, which clears it again;
            // the grid opens showing all rows, with the button reading "Show Active".
            bs.Filter = "`Status` = 'Active'";
            btnShowAll_Click(null, null);
            dgvMeds.Invalidate();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Remembers whether the Printing flag was already set, so only a call that set it to
            // "1" resets it to "0" at the end.
            bool printing = IniSettings.GetIniValue<bool>(IniSettings.Settings.Printing, null, null);
            try
            {
                PrintDocument doc = new PrintDocument();
                PrinterSettings settings = admin.getPrinterSettings();
                // Returning here happens before the flag is set, so there is nothing to reset.
                if (settings == null)
                    return;
                AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                AuditLog_RecordAction.convertAndAdd2(alAddWrapDrugs, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                doc.PrinterSettings = settings;
                PageSettings pageSettings = settings.DefaultPageSettings;
                // PrintDocument margins are in hundredths of an inch: left and right 0.2, top 0.5,
                // bottom 0.
                pageSettings.Margins = new Margins(20, 20, 50, 0);
                doc.DefaultPageSettings = pageSettings;
                CNIPrinter printer = new CNIPrinter(this, 0.9f);
                myDGPrinter = new DataGridViewPrinter(dgvMeds, doc, true, false, "", new Font(new FontFamily("Arial"), 18f), dgvMeds.ForeColor, false);
                if (!printing)
                    IniSettings.SetIniValue(IniSettings.Settings.Printing, "1", null, null, true);
                // Pages are drawn by the CNIPrinter wrapping this form, not by printDGV.
                doc.PrintPage += new PrintPageEventHandler(printer.print_PrintPage2);
                CNIPrinter.FixFPU();
                // The ini setting chooses between an on-screen preview and printing straight to
                // the printer.
                if (printPreview)
                {
                    PrintPreviewDialog preview = new PrintPreviewDialog();
                    preview.Document = doc;
                    preview.FormBorderStyle = FormBorderStyle.Fixed3D;
                    preview.SetBounds(20, 20, 800, 600);
                    preview.ShowDialog();
                }
                else
                {
                    doc.Print();
                }
            }
            catch (InvalidPrinterException)
            {
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
            }
            if (!printing)
                IniSettings.SetIniValue(IniSettings.Settings.Printing, "0", null, null, true);
        }

        /// <summary>
        /// Draws as much of the grid as fits on the page; setting HasMorePages from the return
        /// value makes the document request another page until the grid is done.
        /// </summary>
        private void printDGV(object sender, PrintPageEventArgs e)
        {
            bool more = myDGPrinter.DrawDataGridView(e.Graphics);
            e.HasMorePages = more;
        }

        private void btnPrintToFile_Click(object sender, EventArgs e)
        {
            // Labels a copy of the patient wrapper, so alAddWrapPat keeps its own data types for
            // other audit entries.
            AuditLog_RecordAction.AddWrapper patWrapper = VelteRix.BasicUtilities.clone<AuditLog_RecordAction.AddWrapper>(alAddWrapPat, true, true, null);
            AuditLog_RecordAction.AddWrapper.set(patWrapper, "Patient first and last name", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }));
            // File name is "Med_Hist_" followed by the patient's last and first names.
            Utilities2.printToFile(dgvMeds, "Med_Hist_" + pat.patient_last_name + "_" + pat.patient_first_name, patWrapper, alAddWrapDrugs);
        }

        private void btnChangeStatus_Click(object sender, EventArgs e)
        {
            if (dgvMeds.SelectedRows.Count < 1)
                return;
            // The button text holds the mode: "Change Status" starts an edit, and any other text
            // (set to "Save") commits it.
            if (btnChangeStatus.Text == "Change Status")
            {
                // Compares the displayed date text in column 0 against today's date and editDate
                // formatted the same way.
                if (dgvMeds.SelectedRows[0].Cells[0].Value.Equals(NORMETOAdmin.displayDate(DateTime.Today)))
                {
                    MessageBox.Show("All Medications Prescribed Today Are Set To Active, And Cannot be Changed.");
                }
                else if (dgvMeds.SelectedRows[0].Cells[0].Value.Equals(NORMETOAdmin.displayDate(editDate)))
                {
                    MessageBox.Show("All Medications On Date Being Edited Are Set To Active, And Cannot be Changed.");
                }
                else
                {
                    rowNum = dgvMeds.SelectedRows[0].Index;
                    comboStatus.Enabled = true;
                    btnChangeStatus.Text = "Save";
                    // Preselects the combo with the row's current status from column 4.
                    SelectableItem.setCode(comboStatus, dgvMeds.SelectedRows[0].Cells[4].Value.ToString());
                }
            }
            else
            {
                string status = SelectableItem.getCode(comboStatus);
                // Reads the row saved on the first click, not the current selection.
                string[] index = dgvMeds.Rows[rowNum].Cells[5].Value.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                // The controls go back to their normal state before the save, so they reset even
                // when saving fails.
                comboStatus.Enabled = false;
                btnChangeStatus.Text = "Change Status";
                int mcIdx = -1;
                int drugIdx = -1;
                try
                {
                    // A missing or malformed part leaves mcIdx at -1, which is reported below as a
                    // failed save.
                    mcIdx = int.Parse(index[0]);
                    drugIdx = int.Parse(index[1]);
                }
                catch (Exception)
                {
                }
                if (mcIdx == -1)
                {
                    MessageBox.Show("Could not save status");
                }
                else
                {
                    MedComp mc = mcs[mcIdx];
                    // Picks the order by the selected grid row's position in the drugs list.
                    BasicOrder order = drugs.ToArray()[dgvMeds.SelectedRows[0].Index];
                    order.Status = status;
                    // The new status is applied to the in-memory order and MedComp first, then
                    // persisted by updateMC; the grid cell changes only if updateMC succeeds.
                    mc.updateDrugStatus(drugIdx, status);
                    if (!admin.updateMC(mc))
                    {
                        MessageBox.Show("Could not save status");
                    }
                    else
                    {
                        DataGridViewCell statusCell = dgvMeds.SelectedRows[0].Cells[4];
                        statusCell.Value = SelectableObject.ToString(SelectableItem.medstatus, status);
                    }
                }
            }
        }

        private void btnShowAll_Click(object sender, EventArgs e)
        {
            // A non-empty filter means only Active rows are showing, so this clears it; otherwise
            // it restores the Active filter, with the column name quoted in backticks.
            if (bs.Filter != null && bs.Filter != "")
            {
                btnShowAll.Text = "Show Active";
                bs.Filter = "";
            }
            else
            {
                bs.Filter = "`Status` = 'Active'";
                btnShowAll.Text = "Show All";
            }
        }
    }
}
