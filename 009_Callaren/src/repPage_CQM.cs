/*
 * Runs clinical quality measure calculations for a chosen set of doctors and a date range, then
 * shows, saves and prints the results. The constructor fills the measure grid from a
 * ClinicalQualityMeasureCalculator, loads the medical record fields into four combo boxes and sets
 * the NPI and TIN defaults from the company. The user builds a selected doctor list, picks a main
 * doctor and picks where NPI and TIN come from; btnRun_Click checks these, and Run copies them
 * into a ReportCQMArgument that the background worker hands to the calculator off the UI thread.
 * When the worker finishes, the first checked measure row is selected again, which makes
 * dataGridView1_SelectionChanged refresh the three result columns from that measure's Results. The
 * shared field current links the grid selection to the field combos, the patient popups and the
 * Details button, and the changingRows flag stops combo changes made while a measure loads from
 * being written back into that measure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using System.Data.SqlClient;
using System.Data;
using normeto.libs;
using normeto.opti.medlineplus;
using Ionic.Zip;
using System.Xml.Serialization;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using System.Linq;
using VelteRix;

namespace Callaren
{
	public partial class repPage_CQM : Form
	{
		/// <summary>
		/// Source of the field list, the doctor list, printer settings, invoice header data and
		/// patient switching.
		/// </summary>
		normeto.libs.NORMETOAdmin admin;
        /// <summary>
        /// Passed to the calculator, and compared with HealthITreg in btnPrint_Click to choose
        /// between the browser view and the printed report.
        /// </summary>
        normeto.libs.Standard meaningfulUseStage;
		/// <summary>
		/// Set once in the constructor, defaulting to today when not given; read by the worker
		/// thread during Calculate and by the printed header.
		/// </summary>
		DateTime startDate, endDate;

        /// <summary>
        /// Holds the measure list and its results; Calculate fills the results, and Summary and
        /// PqriMeasureStr read them back for saving and printing.
        /// </summary>
        ClinicalQualityMeasureCalculator cqmCalculator;
        /// <summary>
        /// Measure of the selected grid row, or null before any row is picked; it keeps its last
        /// value when the selection is cleared, so the Details button and the double-click popups
        /// still act on it.
        /// </summary>
        ClinicalQualityMeasure current;

        /// <summary>
        /// Used to look up the group NPI and tax ID, and shown in the warnings when either is
        /// missing.
        /// </summary>
        int locid; // location ID of the company
        Company comp;
        /// <summary>
        /// Every doctor in last-name order, which gives the order of the doctor combo box.
        /// </summary>
        List<Employee> allDocEmpNameSortedList;
        /// <summary>
        /// The same doctors in empid order; addDocBtn_Click and addAllDocsBtn_Click search it with
        /// CompareEmpid, so it must stay sorted by that comparer.
        /// </summary>
        List<Employee> allDocEmpIdSortedList;
        /// <summary>
        /// Data source of the doctor combo box, built from the name-sorted list.
        /// </summary>
        DataTable allDocEmpDT;
        /// <summary>
        /// Doctors chosen for the report; null until the first add and again after Remove All, and
        /// kept in empid order so duplicate checks and removals can use CompareEmpid.
        /// </summary>
        List<Employee> selDocEmpIdSortedList = null;
        /// <summary>
        /// Null until set by the button or by the fallback in empLV_reload, and reset when that
        /// doctor is removed; btnRun_Click and btnPrint_Click refuse to go on while it is null.
        /// </summary>
        Employee mainDocEmp = null;

        /// <summary>
        /// Height the form is reset to in the constructor and whenever the doctor combo changes.
        /// </summary>
        private const int MIN_HEIGHT = 444;

        public Panel printPanel;
        /// <summary>
        /// One list of printable controls per page, built on the first PrintPage call from
        /// printPanel.
        /// </summary>
        private List<List<printHelp>> printHelps;
        /// <summary>
        /// Zero-based index of the page being printed; print_PrintPage and print_RTB set it back to
        /// 0 after the last page, so the next print starts fresh.
        /// </summary>
        private int page = 0;
        /// <summary>
        /// Character offset reached in the rich text path, carried between PrintPage calls.
        /// </summary>
        private int richtexboxprint_num = 0;

		public repPage_CQM(NORMETOAdmin admin, DateTime? startDate, DateTime? endDate, normeto.libs.Standard stage)
		{
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			
			// Must come first, because every later step reads or fills controls that it creates.
			InitializeComponent();

            this.Height = MIN_HEIGHT; // Important so that controls do not appear crushed.

			#region Current Medical Record Fieldlist
			this.admin = admin;
            this.meaningfulUseStage = stage;

            // The calculator is built for the given stage and supplies the measure rows below.
            this.cqmCalculator = new ClinicalQualityMeasureCalculator(stage);

            // Record the action of viewing meaningful use
            AuditLog_RecordAction.convertAndAdd(this.cqmCalculator.alAddWrapList, NORMETOAdmin.DataActionType.View, null, null); 

			// Each measure starts checked, and the measure object itself is stored in the cell;
			// Run, bw_WorkCompleted and SelectionChanged later cast that cell value back to
			// ClinicalQualityMeasure.
			dataGridView1.Rows.Clear();
            if (this.cqmCalculator.ClinicalQualityMeasures != null)
            {
                foreach (ClinicalQualityMeasure cqm in this.cqmCalculator.ClinicalQualityMeasures)
                {
                    int index = dataGridView1.Rows.Add();
                    dataGridView1.Rows[index].Cells["selectColumn"].Value = true;
                    dataGridView1.Rows[index].Cells["measureColumn"].Value = cqm;
                }
            }

            // The same field array goes into all four combos, so an index found in one combo is
            // valid in the others; SetFieldValues and FindField rely on that.
            Field[] arrFields = admin.readCurrentFieldsFile(NORMETOAdmin.MedRecDataType.Local);
			comboField1.Items.AddRange(arrFields);
			comboField2.Items.AddRange(arrFields); 
			comboField3.Items.AddRange(arrFields);
            comboField4.Items.AddRange(arrFields);
			comboField1.DisplayMember = "ArraString";
			comboField2.DisplayMember = "ArraString";
			comboField3.DisplayMember = "ArraString";
            comboField4.DisplayMember = "ArraString";

			NORMETOAdmin.AdjustComboWidthToText(comboField1,400);
			NORMETOAdmin.AdjustComboWidthToText(comboField2,400);
			NORMETOAdmin.AdjustComboWidthToText(comboField3,400);
            NORMETOAdmin.AdjustComboWidthToText(comboField4, 400);
			#endregion

            // Individual is the starting MIPS type; adding or removing doctors changes it later by
            // the count of selected doctors.
            mipsIndividualRadBtn.Checked = true;
            locid = NORMETOAdmin.Admin.locid;
            comp = NORMETOAdmin.Admin.getComp();
            // Two copies of the doctor list are kept: name order for display and empid order for
            // lookups by id.
            allDocEmpNameSortedList = NORMETOArray.ToList(admin.getAllEmps(true, false), false);
            ValneVo.Sort(ref allDocEmpNameSortedList, Employee.CompareLastName());

            allDocEmpIdSortedList = ValneVo.getNewList(allDocEmpNameSortedList);
            ValneVo.Sort(ref allDocEmpIdSortedList, Employee.CompareEmpid());

            allDocEmpDT = Employee.getDT(allDocEmpNameSortedList, true, "None");
            empCmbBx.DataSource = allDocEmpDT;
            empCmbBx.DisplayMember = "EmpName";
            empCmbBx.ValueMember = "Empid";
            // Selecting the first entry also raises comboEmployees_SelectedIndexChanged, which
            // disables Save and Print and resets the height.
            if (empCmbBx.Items.Count > 0)
                empCmbBx.SelectedIndex = 0;
            // Set NPI to default
            npiGroupRadBtn.CheckedChanged -= npiGroupRadBtn_CheckedChanged;
            // The handler is detached while Checked is set so that it runs exactly once, called
            // directly with true as sender; that value marks the change as automatic, so a missing
            // group NPI leaves the box empty without a warning at startup.
            npiGroupRadBtn.Checked = true;
            npiGroupRadBtn_CheckedChanged(true, null);
            npiGroupRadBtn.CheckedChanged += npiGroupRadBtn_CheckedChanged;
            // Set TIN to default
            tinGroupRadBtn.CheckedChanged -= tinGroupRadBtn_CheckedChanged;
            // Same pattern as the NPI default: a direct call with true suppresses the missing-TIN
            // warning while the form opens.
            tinGroupRadBtn.Checked = true;
            tinGroupRadBtn_CheckedChanged(true, null);
            tinGroupRadBtn.CheckedChanged += tinGroupRadBtn_CheckedChanged;
			
            // A null start or end date becomes today, so a run with no dates covers a single day.
            if(startDate.HasValue)
                this.startDate = startDate.Value;
            else
                this.startDate = DateTime.Today;
            if(endDate.HasValue)
                this.endDate = endDate.Value;
            else
                this.endDate = DateTime.Today;

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

        private void addDocBtn_Click(object sender, EventArgs e)
        {
            // Anything that is not an int of at least 1 counts as no selection, including a null
            // SelectedValue.
            if (!(empCmbBx.SelectedValue != null && empCmbBx.SelectedValue is int && (int)empCmbBx.SelectedValue >= 1))
            {
                CustomMessageBox.ShowBox("Warning", "No doctor selected.", true);
                return;
            }
            // Check if the selected doctor has been added
            int empid = (int)empCmbBx.SelectedValue;
            Employee tmp = new Employee();
            tmp.empid = empid;
            // A doctor already in the selected list is rejected, so the list never holds the same
            // empid twice.
            Employee existingDocEmp = ValneVo.SearchList_GetFirstMatching(tmp, selDocEmpIdSortedList, Employee.CompareEmpid());
            if (existingDocEmp != null)
            {
                CustomMessageBox.ShowBox("Warning", "Doctor has already been selected.", true);
                return;
            }
            // Get match
            Employee newDocEmp = ValneVo.SearchList_GetFirstMatching(tmp, allDocEmpIdSortedList, Employee.CompareEmpid());
            // The full Employee record is taken from the empid-sorted master list, because tmp
            // carries only the id.
            if (newDocEmp == null)
            {
                CustomMessageBox.ShowBox("Error", "Error.", true);
                return;
            }
            // Add
            ValneVo.InsertIntoSortedList(ref selDocEmpIdSortedList, newDocEmp, Employee.CompareEmpid());
            // Auto-check MIPS submission type.
            if (ValneVo.getCount(selDocEmpIdSortedList) > 1)
                mipsGroupRadBtn.Checked = true;
            else
                mipsIndividualRadBtn.Checked = true;
            // More than one selected doctor switches MIPS to Group, otherwise to Individual; for
            // example, adding a second doctor gives a count of 2 and checks Group.
            empLV_reload();
        }

        private void removeDocBtn_Click(object sender, EventArgs e)
        {
            if ((empLV.SelectedItems == null || empLV.SelectedItems.Count < 1))
            {
                CustomMessageBox.ShowBox("Warning", "No doctor selected to remove.", true);
                return;
            }
            // Every selected row is removed, and items whose Tag is not an Employee are skipped.
            foreach (ListViewItem lvi in empLV.SelectedItems)
            {
                if (lvi.Tag == null || !(lvi.Tag is Employee))
                    continue;
                Employee emp = (Employee)lvi.Tag;
                ValneVo.RemoveAllMatching(emp, selDocEmpIdSortedList, Employee.CompareEmpid());
                // Clearing the main doctor here lets empLV_reload choose a new one from what
                // remains.
                if (mainDocEmp != null && mainDocEmp.empid.Equals(emp.empid))
                    mainDocEmp = null; // removed main doc
            }
            // Auto-check MIPS submission type.
            if (ValneVo.getCount(selDocEmpIdSortedList) > 1)
                mipsGroupRadBtn.Checked = true;
            else
                mipsIndividualRadBtn.Checked = true;
            empLV_reload();
        }

        private void setDocMainBtn_Click(object sender, EventArgs e)
        {
            // Only the first selected row is used when several are selected.
            if ((empLV.SelectedItems == null || empLV.SelectedItems.Count < 1 || empLV.SelectedItems[0].Tag == null || !(empLV.SelectedItems[0].Tag is Employee)))
            {
                CustomMessageBox.ShowBox("Warning", "No doctor selected to set as main doctor.", true);
                return;
            }
            Employee emp = (Employee)empLV.SelectedItems[0].Tag;
            // The NPI and TIN boxes are not refreshed here; they pick up the main doctor's values
            // only when a Main Doctor radio button is checked.
            mainDocEmp = emp;
            empLV_reload();
        }

        private void addAllDocsBtn_Click(object sender, EventArgs e)
        {
            if (!ValneVo.NotNullOrEmpty(allDocEmpIdSortedList))
                return;
            // Doctors already selected are skipped, so pressing Add All twice adds nothing the
            // second time.
            foreach (Employee docEmp in allDocEmpIdSortedList)
            {
                Employee existingDocEmp = ValneVo.SearchList_GetFirstMatching(docEmp, selDocEmpIdSortedList, Employee.CompareEmpid());
                if (existingDocEmp != null) continue;
                ValneVo.InsertIntoSortedList(ref selDocEmpIdSortedList, docEmp, Employee.CompareEmpid());
            }
            // Auto-check MIPS submission type.
            if (ValneVo.getCount(selDocEmpIdSortedList) > 1)
                mipsGroupRadBtn.Checked = true;
            else
                mipsIndividualRadBtn.Checked = true;
            empLV_reload();
        }

        private void removeAllDocsBtn_Click(object sender, EventArgs e)
        {
            // Both the selection and the main doctor are dropped, and the list view is emptied on
            // reload.
            selDocEmpIdSortedList = null;
            mainDocEmp = null;
            // Auto-check MIPS submission type.
            if (ValneVo.getCount(selDocEmpIdSortedList) > 1)
                mipsGroupRadBtn.Checked = true;
            else
                mipsIndividualRadBtn.Checked = true;
            empLV_reload();
        }

        private void npiGroupRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            bool? isAutoChange = null;
            // A bool sender comes only from the direct call in the constructor; real
            // CheckedChanged events pass the radio button, so isAutoChange stays null and warnings
            // are shown.
            if (sender != null && (sender is bool))
                isAutoChange = (bool)sender;
            // CheckedChanged also fires on the button being unchecked, so only the newly checked
            // button goes on.
            if (!npiGroupRadBtn.Checked)
                return;
            // The box is cleared first so that a missing company NPI leaves it empty, which
            // btnRun_Click then reports as NPI not set.
            npiTB.ReadOnly = false;
            npiTB.Text = string.Empty;
            npiTB.ReadOnly = true;

            // If not defined, do not use a default value
            string npi = comp.getGroupNPI(this.locid);
            if (string.IsNullOrEmpty(npi))
            {
                if (isAutoChange.HasValue && isAutoChange.Value)
                    return;
                StringBuilder sb = new StringBuilder("NPI is not set for the company (locid: ");
                sb.Append(this.locid).Append(").");
                sb.Append(Environment.NewLine);
                sb.Append("Please set NPI for this location in Admin->Company.");
                CustomMessageBox.ShowBox("Warning", sb.ToString(), true);
                return;
            }
            // ReadOnly is lifted only while the value is written, so the user can type an NPI only
            // under Custom.
            npiTB.ReadOnly = false;
            npiTB.Text = npi;
            npiTB.ReadOnly = true;
        }

        private void npiMainDocRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (!npiMainDocRadBtn.Checked)
                return;
            npiTB.ReadOnly = false;
            npiTB.Text = string.Empty;
            npiTB.ReadOnly = true;

            // With no main doctor the box stays empty, which blocks Run until one is set.
            if (mainDocEmp == null)
            {
                CustomMessageBox.ShowBox("Warning", "A doctor has not been set as the main doctor.", true);
                return;
            }
            string mainDocNpi = mainDocEmp.npi;
            if (string.IsNullOrEmpty(mainDocNpi))
            {
                CustomMessageBox.ShowBox("Warning", "The selected main doctor does not have a set NPI.", true);
                return;
            }
            npiTB.ReadOnly = false;
            npiTB.Text = mainDocNpi;
            npiTB.ReadOnly = true;
        }

        private void npiCustomRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Custom clears the box and leaves it writable for the user's own NPI.
            if (!npiCustomRadBtn.Checked)
                return;
            npiTB.ReadOnly = false;
            npiTB.Text = string.Empty;
        }

        private void tinGroupRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Same automatic-change handling as the group NPI handler, here for the company tax
            // ID.
            bool? isAutoChange = null;
            if (sender != null && (sender is bool))
                isAutoChange = (bool)sender;
            if (!tinGroupRadBtn.Checked)
                return;
            // Cleared first so a missing tax ID leaves the box empty and Run reports TIN not set.
            tinTB.ReadOnly = false;
            tinTB.Text = string.Empty;
            tinTB.ReadOnly = true;

            // If not defined, do not use a default value
            string tin = comp.getTaxID(this.locid);
            if (string.IsNullOrEmpty(tin))
            {
                if (isAutoChange.HasValue && isAutoChange.Value)
                    return;
                StringBuilder sb = new StringBuilder("TIN is not set for the company (locid: ");
                sb.Append(this.locid).Append(").");
                sb.Append(Environment.NewLine);
                sb.Append("Please set TIN for this location in Admin->Company.");
                CustomMessageBox.ShowBox("Warning", sb.ToString(), true);
                return;
            }
            tinTB.ReadOnly = false;
            tinTB.Text = tin;
            tinTB.ReadOnly = true;
        }

        private void tinMainDocRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (!tinMainDocRadBtn.Checked)
                return;
            tinTB.ReadOnly = false;
            tinTB.Text = string.Empty;
            tinTB.ReadOnly = true;

            // Reads the main doctor as it is at the moment the radio is checked; a later change of
            // main doctor is not reflected until the radio is checked again.
            if (mainDocEmp == null)
            {
                CustomMessageBox.ShowBox("Warning", "A doctor has not been set as the main doctor.", true);
                return;
            }
            string mainDocTin = mainDocEmp.taxid;
            if (string.IsNullOrEmpty(mainDocTin))
            {
                CustomMessageBox.ShowBox("Warning", "The selected main doctor does not have a set TIN.", true);
                return;
            }
            tinTB.ReadOnly = false;
            tinTB.Text = mainDocTin;
            tinTB.ReadOnly = true;
        }

        private void tinCustomRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (!tinCustomRadBtn.Checked)
                return;
            // Custom leaves the box writable, unlike the group and main doctor choices.
            tinTB.ReadOnly = false;
            tinTB.Text = string.Empty;
        }

        private void empLV_reload()
        {
            // The list view is rebuilt from scratch on every change of the selection or the main
            // doctor.
            empLV.Items.Clear();
            if (!ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
                return;
            // Use list sorted by name
            List<Employee> sortedDocEmpList = ValneVo.getNewList(selDocEmpIdSortedList);
            ValneVo.Sort(ref sortedDocEmpList, Employee.CompareLastName());
            // With no main doctor chosen, the first doctor in empid order becomes the main doctor,
            // so any non-empty selection always has one after a reload.
            if (mainDocEmp == null)
                mainDocEmp = selDocEmpIdSortedList[0];
            List<ListViewItem> lvItemsAL = null;
            foreach (Employee docEmp in sortedDocEmpList)
            {
                string[] subItems = new string[4];
                subItems[0] = docEmp.getProName();
                subItems[1] = docEmp.npi;
                subItems[2] = docEmp.taxid;
                string isMain = "No";
                // Main doctor status is matched by empid, not by object, so a different Employee
                // instance with the same id still shows Yes.
                if (mainDocEmp != null && mainDocEmp.empid.Equals(docEmp.empid))
                    isMain = "Yes";
                subItems[3] = isMain;
                ListViewItem lvItem = new ListViewItem(subItems);
                lvItem.Tag = docEmp;
                ValneVo.Add(ref lvItemsAL, lvItem);
            }
            empLV.Items.AddRange(ValneVo.ToArray(lvItemsAL));
        }

		private void dataGridView1_SelectionChanged(object sender, EventArgs e)
		{
			// Set for the whole method so combo changes made by SetFieldValues do not trigger
			// LinkField and overwrite the measure's field ids.
			changingRows = true;
			
			try
			{
				#region Clear old information
				// All three result columns are reset first, so a measure with fewer results shows
				// N/A and zeros in the unused columns.
				lblResultTitle1.Text = "N/A";
				lblDenominator.Text = lblNumerator.Text = lblExceptions.Text = lblNotMeet.Text = "0";
				lblPercent.Text = "0 %";

				lblResultTitle2.Text = "N/A";
				lblDenominator2.Text = lblNumerator2.Text = lblExceptions2.Text = lblNotMeet2.Text = "0";
				lblPercent2.Text = "0 %";

				lblResultTitle3.Text = "N/A";
				lblDenominator3.Text = lblNumerator3.Text = lblExceptions3.Text = lblNotMeet3.Text = "0";
				lblPercent3.Text = "0 %";
				#endregion

				if (dataGridView1.SelectedRows.Count > 0)
				{
					DataGridViewRow row = dataGridView1.SelectedRows[0];
					// Column 1 is measureColumn, which holds the measure object placed there by
					// the constructor.
					current = row.Cells[1].Value as ClinicalQualityMeasure;
				}

				if (current == null)
				{
					// With no measure only the first field label is reset, and all field rows are
					// hidden.
					label1.Text = "Field 1:";
					SetFieldsVisible(0);
					return;
				}

				//Fields
				string[] arrTitle = new string[current.MedRecFields.Count];
				current.MedRecFields.Keys.CopyTo(arrTitle, 0);
				SetFieldText(arrTitle);

				// Fixed at four entries; a measure with fewer fields leaves the rest at 0, which
				// SetFieldValues treats as no field selected.
				int[] arrFields = new int[4];
				current.MedRecFields.Values.CopyTo(arrFields, 0);
				SetFieldValues(arrFields[0], arrFields[1], arrFields[2], arrFields[3]);
				// Only as many label, combo and Find rows are shown as the measure has fields.
				SetFieldsVisible(current.MedRecFields.Count);

				//Results
				if (current.Results == null)
					return;

				if (current.Results.Count > 0)
				{
					lblResultTitle1.Text = current.Results[0].Description;
					lblDenominator.Text = current.Results[0].Denominator.ToString();
					lblNumerator.Text = current.Results[0].Numerator.ToString();
					lblPercent.Text = NORMETOAdmin.displayMoney(current.Results[0].Percent, false) + " %";
					lblExceptions.Text = current.Results[0].Exclusions.ToString();

					// Not meeting criteria is the denominator minus the numerator, ignoring
					// exclusions; for example, a denominator of 40 and a numerator of 30 gives 10.
					int notMeet = (int)current.Results[0].Denominator - (int)current.Results[0].Numerator;
					lblNotMeet.Text = notMeet.ToString();
				}

				if (current.Results.Count > 1)
				{
					lblResultTitle2.Text = current.Results[1].Description;
					lblDenominator2.Text = current.Results[1].Denominator.ToString();
					lblNumerator2.Text = current.Results[1].Numerator.ToString();
					lblPercent2.Text = NORMETOAdmin.displayMoney(current.Results[1].Percent, false) + " %";
					lblExceptions2.Text = current.Results[1].Exclusions.ToString();

					int notMeet = (int)current.Results[1].Denominator - (int)current.Results[1].Numerator;
					lblNotMeet2.Text = notMeet.ToString();
				}

				if (current.Results.Count > 2)
				{
					lblResultTitle3.Text = current.Results[2].Description;
					lblDenominator3.Text = current.Results[2].Denominator.ToString();
					lblNumerator3.Text = current.Results[2].Numerator.ToString();
					lblPercent3.Text = NORMETOAdmin.displayMoney(current.Results[2].Percent, false) + " %";
					lblExceptions3.Text = current.Results[2].Exclusions.ToString();

					int notMeet = (int)current.Results[2].Denominator - (int)current.Results[2].Numerator;
					lblNotMeet3.Text = notMeet.ToString();
				}
			}
			catch(Exception ex)
			{
				// Any failure while loading is reported in a dialog, and changingRows is still
				// cleared in finally.
				MessageBox.Show("Unable to load measure information:" + Environment.NewLine + ex.Message, "Error",  MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				changingRows =false;
			}
		}

        private void Run()
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // The grid, the field group and Run are hidden or disabled, and the progress panel
            // fills the form until bw_WorkCompleted restores them.
            dataGridView1.Visible = false;
            btnRun.Enabled = false;
            groupBox1.Visible = false;

            progressPanel.Visible = true;
            progressPanel.Dock = DockStyle.Fill;
            progressPanel.BringToFront();

            label8.Text = "Calculating...";
            progressBar1.Value = 0;

            this.Invalidate();

            // Pass in all variables prior to starting background thread
            ReportCQMArgument arg = new ReportCQMArgument();
            arg.MainEmployee = mainDocEmp;
            arg.EmployeeList = selDocEmpIdSortedList;
            arg.npi = npiTB.Text;
            arg.tin = tinTB.Text;
            // Stays null when None is checked, so Calculate then receives no submission type.
            ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType = null;
            if (mipsIndividualRadBtn.Checked)
                mipsSubmissionType = ClinicalQualityMeasureMips.SubmissionType.MipsIndividual;
            else if (mipsGroupRadBtn.Checked)
                mipsSubmissionType = ClinicalQualityMeasureMips.SubmissionType.MipsGroup;
            arg.mipsSubmissionType = mipsSubmissionType;
            // Only checked rows are sent; each contributes its MeasureId.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                bool isSelected = (bool)dataGridView1.Rows[i].Cells["selectColumn"].Value;
                if (isSelected)
                {
                    ClinicalQualityMeasure cqm = (ClinicalQualityMeasure)dataGridView1.Rows[i].Cells["measureColumn"].Value;
                    arg.MeasureIds.Add(cqm.MeasureId);
                }
            }
            bw.RunWorkerAsync(arg);

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Do not access the form's UI from within this method
            ReportCQMArgument arg = e.Argument as ReportCQMArgument;
            // The calculator receives the worker itself, which is the route by which progress
            // reaches bw_ProgressChanged; the dates are the form fields fixed in the constructor.
            cqmCalculator.Calculate(arg.MeasureIds, arg.MainEmployee, arg.EmployeeList, arg.npi, arg.tin, arg.mipsSubmissionType, this.startDate, this.endDate, (System.ComponentModel.BackgroundWorker)sender);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Runs on the UI thread; the percentage is written straight into the bar, and any
            // UserState text is added after the status label.
            progressBar1.Value = e.ProgressPercentage;
            if (e.UserState != null)
            {
                label8.Text = "Calculating... " + e.UserState.ToString();
            }
        }

        private void bw_WorkCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // The progress panel is undocked and moved back so it no longer covers the options.
            progressPanel.Visible = false;
            progressPanel.SendToBack();
            progressPanel.Dock = DockStyle.None;
            progressPanel.Location = new Point(0, 0);
            progressBar1.Value = 0;

            groupBox1.Visible = true;
            dataGridView1.Visible = true;

            // After a cancelled run, Save and Print keep their earlier state and no row is
            // reselected.
            if (!e.Cancelled)
            {
                btnSubmit.Enabled = true;
                btnPrint.Enabled = true;

                if (dataGridView1.SelectedRows.Count > 0)
                {
                    // Clearing and then setting the selection forces SelectionChanged to run, so
                    // the labels show the new results even if the same row was selected before.
                    dataGridView1.SelectedRows[0].Selected = false;
                }

                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // The first checked measure is selected and scrolled into view; later checked
                    // rows are left for the user to pick.
                    bool isSelected = (bool)dataGridView1.Rows[i].Cells["selectColumn"].Value;
                    if (isSelected)
                    {
                        dataGridView1.Rows[i].Selected = true;
                        this.dataGridView1.FirstDisplayedScrollingRowIndex = i;
                        break;
                    }
                }
            }

            btnRun.Enabled = true;

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

		private void SetFieldsVisible(int numFields)
		{
			// A count of 0 hides all four rows; for example, 2 shows the rows for field 1 and
			// field 2 only.
			label1.Visible = comboField1.Visible = btnFindField.Visible = (numFields > 0);
			label2.Visible = comboField2.Visible = btnFindField2.Visible = (numFields > 1);
			label3.Visible = comboField3.Visible = btnFindField3.Visible = (numFields > 2);
            label4.Visible = comboField4.Visible = btnFindField4.Visible = (numFields > 3);
		}

		private void SetFieldText(string[] text)
		{
			// Each label gets its key plus a colon; LinkField strips that colon to recover the
			// key.
			if (text.Length >= 1) label1.Text = text[0] + ":";
			if (text.Length >= 2) label2.Text = text[1] + ":";
			if (text.Length >= 3) label3.Text = text[2] + ":";
            if (text.Length >= 4) label4.Text = text[3] + ":";
		}

		private void SetFieldValues(int fid1, int fid2, int fid3, int fid4)
		{
			int combo1Index = 0;
			int combo2Index = 0;
			int combo3Index = 0;
            int combo4Index = 0;

			// Each combo holds the same fields in the same order, so one pass over comboField1
			// finds the indices for all four ids.
			for (int i = 0; i < comboField1.Items.Count; i++)
			{
				if (((Field)comboField1.Items[i]).fid == fid1) combo1Index = i;
				if (((Field)comboField1.Items[i]).fid == fid2) combo2Index = i;
				if (((Field)comboField1.Items[i]).fid == fid3) combo3Index = i;
				if (((Field)comboField1.Items[i]).fid == fid4) combo4Index = i;
			}

			// A field id of 0, or an empty combo, clears the selection with index -1.
			if (fid1 != 0 && comboField1.Items.Count > 0)
				comboField1.SelectedIndex = combo1Index;
			else
				comboField1.SelectedIndex = -1;

			if (fid2 != 0 && comboField2.Items.Count > 0)
				comboField2.SelectedIndex = combo2Index;
			else
				comboField2.SelectedIndex = -1;

			if (fid3 != 0 && comboField3.Items.Count > 0)
				comboField3.SelectedIndex = combo3Index;
			else
				comboField3.SelectedIndex = -1;

            if (fid4 != 0 && comboField4.Items.Count > 0)
                comboField4.SelectedIndex = combo4Index;
            else
                comboField4.SelectedIndex = -1;
		}

        private void btnRun_Click(object sender, EventArgs e)
        {
            // All problems are collected before anything is shown, so the user sees every missing
            // item in one message.
            NORMETOErrorTracker error = new NORMETOErrorTracker();

            if (mainDocEmp == null)
                error.addStr("Main doctor is not set.", true);
            if (!ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
                error.addStr("No doctors selected.", true);
            if (string.IsNullOrEmpty(this.npiTB.Text))
                error.addStr("NPI is not set.", true);
            if (string.IsNullOrEmpty(this.tinTB.Text))
                error.addStr("TIN is not set.", true);
            bool hasAMeasure = false;
            // At least one checked measure row is needed; the loop stops at the first.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                bool isSelected = (bool)dataGridView1.Rows[i].Cells["selectColumn"].Value;
                if (isSelected)
                {
                    hasAMeasure = true;
                    break;
                }
            }
            if (!hasAMeasure)
                error.addStr("No measures selected.", true);

            if (!CheckFieldsSelected())
            {
                error.addStr("A value has not been selected for all fields.", true);
            }
            if (error.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Warning", error.ErrorMsg, true);
                return;
            }
            // Run starts the background worker only after every check above passes.
            Run();
        }

		private bool CheckFieldsSelected()
		{
			return true;
		}

        private void btnDetails_Click(object sender, EventArgs e)
        {
			if (current != null)
			{
				// Shows the help text for the last selected measure, if any.
				MessageBox.Show(current.HelpDescription, current.Title);
			}
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
			try
			{
				bw.CancelAsync();
			}
			catch (InvalidOperationException)
			{
				//Occurs when this button is called after the progress has stopped
			}
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // The default file name ends with today's date as month, day and year digits with no
            // separators.
            string ts = "Clinical Quality Measures Summary " + DateTime.Today.ToString("MMddyyyy") + ".xml";
            this.saveFileDialog1.FileName = ts;
            this.saveFileDialog1.InitialDirectory = NORMETOAdmin.rootDir;

            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {

                try
                {
 
                    // An existing file is overwritten; any failure while writing ends in one
                    // generic message.
                    using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName, false))
                    {
                        string summary = cqmCalculator.Summary();
                        sw.Write(summary);
                        sw.Flush();
                        sw.Close();
                    }

                }
                catch (Exception)
                {
                    MessageBox.Show("Could not save file. Please try again.");
                }
            }
        }

        private void btnFindField_Click(object sender, EventArgs e)
        {
			FindField(comboField1);
        }

		private void FindField(ComboBox combo)
		{
			List<Field> list = new List<Field>();

			// The search list is built from comboField1 for every combo, since all four hold the
			// same fields.
			for (int i = 0; i < comboField1.Items.Count; i++)
			{
				list.Add((Field)comboField1.Items[i]);
			}

			search_form sf = search_form.get_search_form<Field>(admin, new string[] { "ID", "Title" }, new string[] { "FieldID", "Text" }, "Find Medical Record Field", "ID", list);

			if (DialogResult.OK == sf.ShowDialog())
			{
				// The choice comes back as a string and is matched against each field id as text;
				// with no match the combo keeps its selection.
				for (int i = 0; i < combo.Items.Count; i++)
				{
					if (sf.chosenValue == ((Field)combo.Items[i]).fid.ToString())
					{
						// Changing the index raises SelectedIndexChanged, and with changingRows
						// false that stores the chosen field in the current measure.
						combo.SelectedIndex = i;
						break;
					}
				}
			}
		}

        private void btnFindField2_Click(object sender, EventArgs e)
        {
			FindField(comboField2);
        }

        private void btnFindField3_Click(object sender, EventArgs e)
        {
			FindField(comboField3);
        }

        private void btnFindField4_Click(object sender, EventArgs e)
        {
            FindField(comboField4);
        }

		private void SwitchToPatient(int acctid)
		{
			// Handed to the patient popups as a callback, so double-clicking a patient there opens
			// that account in the main window.
			admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, acctid));		
		}

		private void patientGroup1_DblClick(object sender, EventArgs e)
		{
			// Each group handler opens the popup for one result index and does nothing when the
			// measure has no result at that index.
			if (current != null && current.Results.Count > 0)
				new repPage_MeaningfulUse_pu(current, 0, current.Title, SwitchToPatient).Show();
		}

		private void patientGroup2_DblClick(object sender, EventArgs e)
		{
			if (current != null && current.Results.Count > 1)
				new repPage_MeaningfulUse_pu(current, 1, current.Title, SwitchToPatient).Show();
		}

		private void patientGroup3_DblClick(object sender, EventArgs e)
		{
			if (current != null && current.Results.Count > 2)
				new repPage_MeaningfulUse_pu(current, 2, current.Title, SwitchToPatient).Show();
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
            NORMETOErrorTracker error = new NORMETOErrorTracker();
            // The printed header uses the main doctor's name and the NPI, so both must be set.
            if (mainDocEmp == null)
                error.addStr("No doctor set as the main doctor.", true);
            if (string.IsNullOrEmpty(this.npiTB.Text))
                error.addStr("NPI is not set.", true);
            if (error.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Warning", error.ErrorMsg, true);
                return;
            }

			// For the HealthITreg stage the summary is rendered in a browser form using a bundled
			// resource, and no printing is done.
			if (meaningfulUseStage == normeto.libs.Standard.HealthITreg)
			{
				ResultBrowser resultBrowser = new ResultBrowser();

                resultBrowser.ShowInWebBrowser(cqmCalculator.Summary(), new XmlTextReader(new StringReader(global::EHR_Import_Export.Properties.Resources.cda)));

				Form frm = new Form();
				frm.Icon = this.Icon;
				frm.Size = resultBrowser.Size;
				frm.AutoSize = true;
				frm.Controls.Add(resultBrowser);
				resultBrowser.Dock = DockStyle.Fill;
				frm.Show();
				return;
			}

			// Resetting page makes the next print_PrintPage call rebuild the page layout from the
			// new panel.
			page = 0;
			
			//panel used to build print document
			printPanel = new Panel();
            // The header text gives the provider, NPI, report dates and creation time, printed
            // above the measure text.
            StringBuilder sb = new StringBuilder();
            sb.Append("Clinical Quality Measures Report").AppendLine();
            sb.Append("Provider:").Append(mainDocEmp.getProName()).Append("         NPI: ").Append(npiTB.Text).AppendLine();
            sb.Append("Dates: ").Append(NORMETOAdmin.displayDate(this.startDate)).Append(" - ").Append(NORMETOAdmin.displayDate(this.endDate)).AppendLine();
            sb.Append("Report Created on ").Append(DateTime.Now.ToString("MM/dd/yyyy h:mm:ss tt")).AppendLine();
            sb.Append("This report is generated by Solvator Solutions, Inc. developers of Crystal Practice Management.").AppendLine();
            sb.AppendLine();
            sb.AppendLine();

			try
			{
				System.Drawing.Printing.PrintDocument print = new System.Drawing.Printing.PrintDocument();
				PrintPreviewDialog p = new PrintPreviewDialog();

				Label l = new Label();
				l.Text = sb.ToString();
				l.Location = new System.Drawing.Point(100, 100);
				l.Size = new Size(620,1000);
				l.Font = new Font("Times New Roman", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
				printPanel.Controls.Add(l);

				PictureBox pb = new PictureBox();
				pb.Image = global::Callaren.Properties.Resources.RALNEDOR_logo_small2;
				pb.Location = new System.Drawing.Point(20, 100);
				pb.Size = new Size(76, 50);
				pb.SizeMode = PictureBoxSizeMode.StretchImage;
				printPanel.Controls.Add(pb);

                TextBox tb = new TextBox();
                tb.Multiline = true;
                tb.Width = 800;
                tb.Height = 800;
                // The measure text is placed in a fixed-width font so its columns line up on the
                // page.
                tb.Text = cqmCalculator.PqriMeasureStr();
                tb.Location = new System.Drawing.Point(20, 210);
                tb.Font = new System.Drawing.Font("Courier New", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                printPanel.Controls.Add(tb);

				print.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(print_PrintPage);
				p.Document = print;
				p.FormBorderStyle = FormBorderStyle.Fixed3D;
				p.SetBounds(20, 20, this.Width, this.Height);

				System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings(IniSettings.GetIniValue<bool>(IniSettings.Settings.invoice_usePrintPrefForInv_boo), null);
                // With no printer settings the method returns without printing or showing
                // anything.
                if (ps == null) return;
				print.PrinterSettings = ps;
				print.DefaultPageSettings = ps.DefaultPageSettings;

				CNIPrinter.FixFPU(); // protect against overflow error for printers with certain types of dsc drivers

                // A setting decides whether the user sees a preview first or the document goes
                // straight to the printer.
                if (IniSettings.GetIniValue<bool>(IniSettings.Settings.invoice_showPrintPreview_boo))
                    p.ShowDialog();
                else
                    print.Print();
			}
			catch (System.Drawing.Printing.InvalidPrinterException)
			{
				Utilities.showInvalidPrinterMessageBox();
			}
		}

        public virtual void print_PrintPage(Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            float marginleft = 80F;
			List<printHelp> arrPH;

			// Work done only on the first page: the layout is split into pages and the company
			// header is drawn.
			if (page == 0)
			{
				richtexboxprint_num = 0;

				//Builds helper array - distributes Panel Controls among multiple pages
				printHelps = recPage_print.getArrayListPH(e.Graphics, this.printPanel, 1.0F, false, false, false, null, 0, 0);
				
                Invoice_View iv = admin.getInvoiceView(admin.locid);
                if (iv != null)
				{
					//Prints the logo at top of page
                    CNIPrinter.printHeader(g, iv, admin.getCompLogo(admin.locid));
				}
			}

			// The rich text path applies only when the panel holds exactly one NORMETORichTextBox. The
			// panel built in btnPrint_Click holds a label, a picture box and a text box, so it
			// goes through the layout helpers.
			if (printPanel.Controls.Count == 1 && printPanel.Controls[0] is NORMETORichTextBox)
			{
				this.print_RTB((NORMETORichTextBox)printPanel.Controls[0], e, 20F, marginleft);
			}
			else 
			{
				// Page numbers start on the second page; for example, the second call draws 2.
				if (page != 0)				
				{
					//Prints the page number at the bottom of each page
					g.DrawString(Convert.ToString(page + 1), printPanel.Font, Brushes.Black, 420, 1000);
				}
				
				// Each call prints one page's list of controls from printHelps.
				arrPH = printHelps[page]; //Gets array of control to be printed for current page
				
				//PrintHelp.y Values will be relative to overall printPanel control
				//They must be adjusted to begin at the top of each subsequent page
				float firstTop = 0F;

				//Prints the controls in array
				for (int i = 0; i < arrPH.Count; i++)
				{	
					printHelp ph = (printHelp)arrPH[i];

					// Later pages subtract the first control's Y so their content starts at the
					// top of the sheet.
					if (i == 0 && page != 0) firstTop = ph.getY();
					ph.print(g, 20F, firstTop, marginleft);
				}

				// With two pages, the first call leaves page at 1 and asks for more; the second
				// leaves it at 2, ends printing and resets page to 0.
				page++;

				if (page < printHelps.Count) 
				{
					e.HasMorePages = true;
				}
				else
				{
					page = 0; 
				}
			}
        }

        public virtual void print_RTB(NORMETORichTextBox crtb, System.Drawing.Printing.PrintPageEventArgs e, float marginleft, float margintop)
        {
            int old_num = richtexboxprint_num;
            // Print returns the character offset reached; for example, with 5000 characters, a
            // call ending at 2000 asks for another page.
            richtexboxprint_num = crtb.Print(e.Graphics, marginleft, margintop, richtexboxprint_num, e.MarginBounds.Bottom - 50); 
            // Printing also stops when a call makes no progress, so text that cannot fit does not
            // cause pages without end.
            if(richtexboxprint_num < crtb.TextLength && old_num != richtexboxprint_num) 
            {
                e.HasMorePages = true;
                page++;
            } 
            else {
                e.HasMorePages = false;
                richtexboxprint_num = 0;
                page = 0;
            }            
        }

        private void comboEmployees_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The settings used in the last run may no longer match, so saving and printing wait
            // for a new run.
            btnSubmit.Enabled = false; // must rerun data
            btnPrint.Enabled = false;

            this.Height = MIN_HEIGHT; // Important so that controls do not appear crushed.
        }

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < dataGridView1.Rows.Count; i++)
			{
				dataGridView1.Rows[i].Cells["selectColumn"].Value = true;
			}
		}

		private void btnDeselect_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < dataGridView1.Rows.Count; i++)
			{
				dataGridView1.Rows[i].Cells["selectColumn"].Value = false;
			}
		}

		private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// The grid is read-only, so the check box does not change by itself; a click in column
			// 0 flips the value here.
			if (e.ColumnIndex == 0) // Selection check box or button clicked
			{
				bool isSelected = (bool)dataGridView1.Rows[e.RowIndex].Cells["selectColumn"].Value;
				dataGridView1.Rows[e.RowIndex].Cells["selectColumn"].Value = !isSelected;
			}
		}

		private void LinkField(Label fieldLabel, ComboBox combo)
		{
			if (current != null)
			{
				// The key is rebuilt from the label text that SetFieldText set; for example, a
				// label reading Field A: gives the key Field A.
				string key = fieldLabel.Text.TrimEnd(new char[] { ':' });
				Field selected = combo.SelectedItem as Field;
				// A cleared combo stores 0, which SetFieldValues reads back as no field.
				int fid = 0;
				if (selected != null)
					fid = selected.fid;
				current.MedRecFields[key] = fid;
			}
		}

		/// <summary>
		/// True only while dataGridView1_SelectionChanged loads a measure into the controls.
		/// </summary>
		private bool changingRows = false;

		private void comboField1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Each combo handler writes the user's choice into the current measure unless the
			// change came from loading a measure.
			if (!changingRows)
				LinkField(label1, comboField1);
		}

		private void comboField2_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!changingRows)
				LinkField(label2, comboField2);
		}

		private void comboField3_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!changingRows)
				LinkField(label3, comboField3);
		}

        private void comboField4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!changingRows)
                LinkField(label4, comboField4);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            repPage_CQM_importQrdaCat1 repPage = new repPage_CQM_importQrdaCat1();
            // The import form is shown modally; nothing on this form changes afterwards.
            repPage.ShowDialog();
        }

        bool IsQRDA(string xml)
        {
            // Deserializes the document and checks each structured body section's code; the first
            // section with the listed code returns true, and any other document returns false.
            CCD_SDTC.POCD_MT000040ClinicalDocument ccd = NORMETOAdmin.Deserialize<CCD_SDTC.POCD_MT000040ClinicalDocument>(xml, true);
            if (ccd.component != null && ccd.component.Item != null && ccd.component.Item is CCD_SDTC.POCD_MT000040StructuredBody)
            {
                CCD_SDTC.POCD_MT000040StructuredBody structBody = ccd.component.Item as CCD_SDTC.POCD_MT000040StructuredBody;
                for (int i = 0; i < structBody.component.Length; i++)
                {
                    if (((CCD_SDTC.CD)structBody.component[i].section.code).code == "55186-1")
                    {
                        //QRDA
                        return true;
                    }
                }
                
            }
            return false;
        }

        private void btnRun_EnabledChanged(object sender, EventArgs e)
        {
            // Details and the select buttons follow Run, so they are disabled while a calculation
            // runs and enabled again when it completes.
            btnDetails.Enabled = btnRun.Enabled;
            btnSelectAll.Enabled = btnRun.Enabled;
            btnDeselect.Enabled = btnRun.Enabled;
        }

        /// <summary>
        /// Carries the values read from the controls in Run to bw_DoWork, so the worker thread
        /// never reads the form.
        /// </summary>
        private class ReportCQMArgument
        {
            /// <summary>
            /// Filled with the MeasureId of each checked grid row; it starts empty rather than
            /// null.
            /// </summary>
            public List<string> MeasureIds = new List<string>();
            public Employee MainEmployee = null;
            public List<Employee> EmployeeList = null;
            public string npi;
            public string tin;
            /// <summary>
            /// Null when the None option is checked.
            /// </summary>
            public ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType;
            public ReportCQMArgument()
            {
            }
        }
	}
}
