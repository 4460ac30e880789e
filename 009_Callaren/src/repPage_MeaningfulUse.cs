/*
 * Computes a Meaningful Use report for a date range and a chosen set of doctors, shows each
 * objective's numerator, denominator and percent, and can print the results or send them to a
 * file. The constructor loads every doctor into a combo box. The add and remove buttons maintain
 * selDocEmpIdSortedList, and its size switches the MIPS Group/Individual radio buttons, which
 * enable the NPI controls and fill in the group NPI. Calculate validates through promptForErrors,
 * then hands a snapshot of the options to the BackgroundWorker, which resets and fills the shared
 * MeaningfulUseCalculator off the UI thread. On completion the results list is rebuilt from it.
 * Handlers that the code calls directly receive a boxed true as sender, so they skip the warning
 * boxes meant for user clicks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using System.Drawing.Printing;
using normeto.opti.gateway;

namespace Callaren
{
	public partial class repPage_MeaningfulUse : Form
	{
		private NORMETOAdmin admin;
		private DateTime? startDate;
		private DateTime? endDate;
		/// <summary>
		/// Results column hit by the last double-click: 0 title, 1 numerator, 2 denominator, 3
		/// percent. updateLV writes the edited text into this column.
		/// </summary>
		private int column;
		/// <summary>
		/// Shared between threads. bw_DoWork fills it on the worker, and refreshListView reads it
		/// on the UI thread only after the worker has completed.
		/// </summary>
		private MeaningfulUseCalculator muse;
		private int locid;
		private Company comp;

	    /// <summary>
	    /// The same doctors are held twice: in last-name order to build the combo box, and in empid
	    /// order for the empid searches that use CompareEmpid.
	    /// </summary>
	    private List<Employee> allDocEmpNameSortedList;
	    private List<Employee> allDocEmpIdSortedList;
		private DataTable allDocEmpDT;
	    /// <summary>
	    /// Starts null, meaning no doctor is selected; inserts keep it in empid order. The
	    /// NotNullOrEmpty checks treat null and empty alike.
	    /// </summary>
	    private List<Employee> selDocEmpIdSortedList;

		/// <summary>
		/// The stage picks the heading text: Stage2 gives "Stage 2", Stage1 gives "Stage 1", and
		/// any other value gives "AOA More". The same stage is passed on to the calculator.
		/// </summary>
		public repPage_MeaningfulUse(NORMETOAdmin admin, DateTime? startDate, DateTime? endDate, normeto.libs.Standard stage)
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			this.admin = admin;
			// Creates the controls, so it has to run before any label text or combo box binding
			// below.
			InitializeComponent();

			this.startDate = startDate;
			this.endDate = endDate;

			string stageStr;
			switch (stage)
			{
				case normeto.libs.Standard.Stage2:
					stageStr = "Stage 2";
					break;
				case normeto.libs.Standard.Stage1:
					stageStr = "Stage 1";
					break;
				default:
					stageStr = "AOA More";
					break;
			}
			label1.Text = ($"Meaningful Use Measures Report: {stageStr}");
			label5.Text = $"{NORMETOAdmin.displayDate(startDate)} - {NORMETOAdmin.displayDate(endDate)}";

            // The group NPI lookup in npiGroupRadBtn_CheckedChanged uses this location id, taken
            // from NORMETOAdmin.Admin rather than from the admin argument.
            this.locid = NORMETOAdmin.Admin.locid;
            this.comp = NORMETOAdmin.Admin.getComp();

		    allDocEmpNameSortedList = NORMETOArray.ToList(admin.getAllEmps(true, false), false);
			ValneVo.Sort(ref allDocEmpNameSortedList, Employee.CompareLastName());
            allDocEmpIdSortedList = ValneVo.getNewList(allDocEmpNameSortedList);
            ValneVo.Sort(ref allDocEmpIdSortedList, Employee.CompareEmpid());
			allDocEmpDT = Employee.getDT(allDocEmpNameSortedList, true, "None");
			// The combo box shows the EmpName column and yields the Empid column as SelectedValue,
			// which addDocBtn_Click reads.
			empCmbBx.DataSource = this.allDocEmpDT;
			empCmbBx.DisplayMember = "EmpName";
			empCmbBx.ValueMember = "Empid";
			if (empCmbBx.Items.Count > 0)
				empCmbBx.SelectedIndex = 0;
            
            // The handler is detached, Checked is set, and the handler is then called once by hand
            // with true, so it runs exactly once and in program mode whether or not Checked
            // actually changed. Nothing is selected yet, so it shows no warning and trims nothing.
            mipsIndividualRadBtn.CheckedChanged -= mipsIndividualRadBtn_CheckedChanged;
            mipsIndividualRadBtn.Checked = true;
            mipsIndividualRadBtn_CheckedChanged(true, null);
            mipsIndividualRadBtn.CheckedChanged += mipsIndividualRadBtn_CheckedChanged;
			// The calculator is created after the radio setup, and refreshListView lists its
			// objectives before any calculation has run.
			this.muse = new MeaningfulUseCalculator(stage);
			this.refreshListView();
			muse.Reset();
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

	    /// <summary>
	    /// Accepts only an int SelectedValue of 1 or more, and rejects a doctor already selected by
	    /// comparing empid. The full Employee is then looked up by empid in the id-sorted master
	    /// list and inserted in empid order. With more than one doctor, Group is checked through
	    /// the normal event; with exactly one, Individual is forced in program mode.
	    /// </summary>
	    private void addDocBtn_Click(object sender, EventArgs e)
	    {
	       if (empCmbBx.SelectedValue == null || !(empCmbBx.SelectedValue is int) || (int)empCmbBx.SelectedValue < 1)
	        {
		        CustomMessageBox.ShowBox("Warning", "No doctor selected.", true);
                return;
	        }
            int selEmpid = (int)empCmbBx.SelectedValue;
            Employee temp = new Employee() { empid = selEmpid };
            Employee alreadySelectedEmp = ValneVo.SearchList_GetFirstMatching(temp, selDocEmpIdSortedList, Employee.CompareEmpid());
            if (alreadySelectedEmp != null)
            {
                CustomMessageBox.ShowBox("Warning", "Doctor has already been selected.", true);
                return;
            }

            Employee selectedEmp = ValneVo.SearchList_GetFirstMatching(temp, allDocEmpIdSortedList, Employee.CompareEmpid());
	        if (selectedEmp == null)
	        {
                CustomMessageBox.ShowBox("Error", "Error.", true);
                return;
            }

            ValneVo.InsertIntoSortedList(ref selDocEmpIdSortedList, selectedEmp, Employee.CompareEmpid());

            // Setting Checked raises CheckedChanged only if Group was not already checked, and
            // then with a real sender, so the user-click path runs. Since the list is not empty,
            // it shows no warning.
            if (ValneVo.getCount(selDocEmpIdSortedList) > 1)
                mipsGroupRadBtn.Checked = true;
            else
            {
                mipsIndividualRadBtn.CheckedChanged -= mipsIndividualRadBtn_CheckedChanged;
                mipsIndividualRadBtn.Checked = true;
                mipsIndividualRadBtn_CheckedChanged(true, null);
                mipsIndividualRadBtn.CheckedChanged += mipsIndividualRadBtn_CheckedChanged;
            }

            empLV_reload();
	    }

	    /// <summary>
	    /// Each list item's Tag holds the Employee set by empLV_reload, and every entry with that
	    /// empid is removed. Items with no Employee tag are skipped.
	    /// </summary>
	    private void removeDocBtn_Click(object sender, EventArgs e)
	    {
	        if (empLV.SelectedItems == null || empLV.SelectedItems.Count < 1)
	        {
		        CustomMessageBox.ShowBox("Warning", "No doctor selected to remove.", true);
                return;
	        }

	        foreach (ListViewItem selectedItem in empLV.SelectedItems)
	        {
	            if (selectedItem.Tag == null || !(selectedItem.Tag is Employee))
	                continue;

	            Employee selEmp = (Employee) selectedItem.Tag;
                ValneVo.RemoveAllMatching(selEmp, selDocEmpIdSortedList, Employee.CompareEmpid());
	        }

            // After removal, two or more doctors keep Group. Otherwise Individual is forced in
            // program mode: with none left no warning appears, and with one left the list is
            // trimmed to it.
            if (ValneVo.getCount(selDocEmpIdSortedList) > 1)
                mipsGroupRadBtn.Checked = true;
            else
            {
                mipsIndividualRadBtn.CheckedChanged -= mipsIndividualRadBtn_CheckedChanged;
                mipsIndividualRadBtn.Checked = true;
                mipsIndividualRadBtn_CheckedChanged(true, null);
                mipsIndividualRadBtn.CheckedChanged += mipsIndividualRadBtn_CheckedChanged;
            }

            empLV_reload();
        }

	    /// <summary>
	    /// Adds every doctor from the master list that is not already selected, keeping empid
	    /// order. With more than one doctor, Group is forced in program mode, so its handler fills
	    /// the group NPI without a "no doctors" warning.
	    /// </summary>
	    private void addAllDocsBtn_Click(object sender, EventArgs e)
	    {
            if (!ValneVo.NotNullOrEmpty(allDocEmpIdSortedList))
                return;
            
            foreach (Employee emp in allDocEmpIdSortedList)
            {
                Employee alreadySelectedEmp = ValneVo.SearchList_GetFirstMatching(emp, selDocEmpIdSortedList, Employee.CompareEmpid());
                if (alreadySelectedEmp != null)
                    continue;

                ValneVo.InsertIntoSortedList(ref selDocEmpIdSortedList, emp, Employee.CompareEmpid());
            }

            if (ValneVo.getCount(selDocEmpIdSortedList) > 1)
            {
                mipsGroupRadBtn.CheckedChanged -= mipsGroupRadBtn_CheckedChanged;
                mipsGroupRadBtn.Checked = true;
                mipsGroupRadBtn_CheckedChanged(true, null);
                mipsGroupRadBtn.CheckedChanged += mipsGroupRadBtn_CheckedChanged;
            }       
            else
            {
                mipsIndividualRadBtn.CheckedChanged -= mipsIndividualRadBtn_CheckedChanged;
                mipsIndividualRadBtn.Checked = true;
                mipsIndividualRadBtn_CheckedChanged(true, null);
                mipsIndividualRadBtn.CheckedChanged += mipsIndividualRadBtn_CheckedChanged;
            }

            empLV_reload();
        }

	    /// <summary>
	    /// Clears the selection by nulling the list; the Individual handler then finds zero doctors
	    /// and trims nothing.
	    /// </summary>
	    private void removeAllDocsBtn_Click(object sender, EventArgs e)
	    {
		    selDocEmpIdSortedList = null;

            mipsIndividualRadBtn.CheckedChanged -= mipsIndividualRadBtn_CheckedChanged;
            mipsIndividualRadBtn.Checked = true;
            mipsIndividualRadBtn_CheckedChanged(true, null);
            mipsIndividualRadBtn.CheckedChanged += mipsIndividualRadBtn_CheckedChanged;

            empLV_reload();
	    }

        /// <summary>
        /// Fills npiTB with the company's group NPI for locid. The box is unlocked only while its
        /// text is set, so it stays read-only in group mode. A missing NPI leaves the box empty;
        /// the warning appears only when a user clicks, not when called with true.
        /// </summary>
        private void npiGroupRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            bool? calledFromProgram = null;
            if (sender != null && sender is bool)
                calledFromProgram = (bool) sender; // happens when changing when doc is added/removed

            if (!npiGroupRadBtn.Checked)
                return;

            npiTB.ReadOnly = false;
            npiTB.Text = string.Empty;
            npiTB.ReadOnly = true;

            string groupNPI = comp.getGroupNPI(locid);
            if (string.IsNullOrEmpty(groupNPI))
            {
                if (calledFromProgram.HasValue && calledFromProgram.Value)
                    return;

                var builder = new StringBuilder("NPI is not set for the company (locid: ").Append(locid).Append(").");
                builder.Append(Environment.NewLine);
                builder.Append("Please set NPI for this location in Admin->Company.");
                CustomMessageBox.ShowBox("Warning", builder.ToString(), true);
            }
            else
            {
                npiTB.ReadOnly = false;
                npiTB.Text = groupNPI;
                npiTB.ReadOnly = true;
            }
        }

        /// <summary>
        /// Unlocks and clears the NPI box so a custom NPI can be typed; it stays editable until
        /// Group NPI is chosen again.
        /// </summary>
        private void npiCustomRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (!npiCustomRadBtn.Checked)
                return;

            npiTB.ReadOnly = false;
            npiTB.Text = string.Empty;
        }

        /// <summary>
        /// Enables the NPI controls and always selects Group NPI in program mode, so a missing
        /// company NPI raises no warning here. A user click additionally warns when no doctor is
        /// selected.
        /// </summary>
        private void mipsGroupRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            bool? calledFromProgram = null;
            if (sender != null && sender is bool)
                calledFromProgram = (bool) sender; // happens when changing when doc is added/removed

            if (!mipsGroupRadBtn.Checked)
                return;

            npiControls_Enable(true);

		    npiGroupRadBtn.CheckedChanged -= npiGroupRadBtn_CheckedChanged;
		    npiGroupRadBtn.Checked = true;
		    npiGroupRadBtn_CheckedChanged(true, null);
		    npiGroupRadBtn.CheckedChanged += npiGroupRadBtn_CheckedChanged;

            if (calledFromProgram.HasValue && calledFromProgram.Value)
                return;

		    if (!ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
				CustomMessageBox.ShowBox("Warning", "No doctor(s) have been selected.", true);
		}

        /// <summary>
        /// Disables the NPI controls and keeps only the first selected doctor, which is the lowest
        /// empid. For example, empids 4, 9 and 12 become just 4, and the list is redrawn. The "no
        /// doctor" warning appears only on a user click.
        /// </summary>
        private void mipsIndividualRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            bool? calledFromProgram = null;
            if (sender != null && sender is bool)
                calledFromProgram = (bool) sender; // happens when changing when doc is added/removed

            if (!mipsIndividualRadBtn.Checked)
                return;

            npiControls_Enable(false);

            if (!(calledFromProgram.HasValue && calledFromProgram.Value) && !ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
				CustomMessageBox.ShowBox("Warning", "No doctor has been selected.", true);

            if (ValneVo.getCount(selDocEmpIdSortedList) > 0)
            {
                Employee selEmp = selDocEmpIdSortedList[0];
                selDocEmpIdSortedList = new List<Employee>() { selEmp };
                empLV_reload();
            }
        }

        private void npiControls_Enable(bool enable)
        {
            npiTB.Enabled = enable;
            npiGroupRadBtn.Enabled = enable;
            npiCustomRadBtn.Enabled = enable;
        }

        /// <summary>
        /// Redraws the selected-doctor list in last-name order by sorting a copy, so
        /// selDocEmpIdSortedList keeps its empid order for the searches. Each row shows the name
        /// and NPI and carries the Employee in Tag.
        /// </summary>
        private void empLV_reload()
        {
            empLV.Items.Clear();
            if (!ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
                return;

            List<Employee> tempEmpLastNameSortedList = ValneVo.getNewList(selDocEmpIdSortedList);
            tempEmpLastNameSortedList.Sort(Employee.CompareLastName());

            List<ListViewItem> addList = null;
            foreach (Employee emp in tempEmpLastNameSortedList)
            {
                string[] strAry = new string[]
                {
                    emp.getProName(),
                    emp.npi
                };
                ListViewItem lvi = new ListViewItem(strAry);
                lvi.Tag = emp;
                ValneVo.Add(ref addList, lvi);
            }

            empLV.Items.AddRange(ValneVo.ToArray(addList));
        }

        /// <summary>
        /// Gathers problems in a NORMETOErrorTracker, where the second addStr argument marks a
        /// message as fatal. A fatal message sets shouldContinue to false. Any message at all is
        /// shown in one box, with "Stopping." appended when a message is fatal.
        /// </summary>
        private void promptForErrors(out bool shouldContinue)
        {
		    NORMETOErrorTracker error = new NORMETOErrorTracker();
            // In Group mode an empty npiTB is fatal, whether it was filled from the company or
            // left blank in custom mode.
            if (mipsGroupRadBtn.Checked)
            {
                if (string.IsNullOrEmpty(npiTB.Text))
                    error.addStr("The Group NPI (Admin->Company or custom) has not been set, which is required when generating results for a group.", true);
            }

            if (!ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
                error.addStr("No doctor(s) have been selected.", true);
            else
            {
				bool addedNPIWarning = false;
				// A doctor without an NPI is fatal only in Individual mode. For example, Group
				// mode with two doctors, one lacking an NPI, yields two non-fatal messages, so the
				// box is shown and shouldContinue stays true.
				bool isError = mipsIndividualRadBtn.Checked;					

				foreach (Employee emp in selDocEmpIdSortedList)
				{
					if (string.IsNullOrEmpty(emp.npi))
					{
						addedNPIWarning = true;
						StringBuilder temp = new StringBuilder();
						temp.Append(emp.getProName()).Append(" does not have a set NPI (Admin->Employees).");
						error.addStr(temp.ToString(), isError);
					}
				}

                if (addedNPIWarning)
                {
					StringBuilder temp = new StringBuilder();
                    temp.Append("One or more selected doctors don't have a set NPI.");
                    if (mipsGroupRadBtn.Checked)
                        temp.Append(" It's recommended that you have an NPI set for each doctor you include, but not required when generating for a group, because the group NPI will be included.");
                    else if (mipsIndividualRadBtn.Checked)
                        temp.Append(" It's required that you have an NPI set for the individual doctor you're generating for an individual doctor and not a group.");
                    error.addStr(temp.ToString(), isError);
                }
            }


            // This is computed before "Stopping." is added; that line is non-fatal and cannot
            // change the outcome.
            shouldContinue = !error.ContainsFatalError;
            if (!string.IsNullOrEmpty(error.ErrorMsg))
            {
                if (error.ContainsFatalError)
                    error.addStr("Stopping.", false);

                CustomMessageBox.ShowBox("Warning", error.ErrorMsg, true);

                if (error.ContainsFatalError)
                    return;
            }
        }

		/// <summary>
		/// One row per objective, in the order of muse.Objectives, each with the objective in Tag.
		/// </summary>
		private void refreshListView()
		{
			listView1.Items.Clear();
			foreach (MeaningfulUseObjective obj in muse.Objectives)
			{
				listView1.Items.Add(this.ConvertToListViewItem(obj));
			}
		}
		/// <summary>
		/// Numerator and denominator cells are blank until the objective has a Result. The percent
		/// cell starts blank and is filled below.
		/// </summary>
		private ListViewItem ConvertToListViewItem(MeaningfulUseObjective obj)
		{
			ListViewItem newitem = new ListViewItem(new string[]
			{
				obj.Title,
				(obj.Result != null)? obj.Result.Numerator.ToString() : string.Empty,
				(obj.Result != null)? obj.Result.Denominator.ToString() : string.Empty,
				string.Empty
			}, -1);
			newitem.Tag = obj;
			
			// Needed so the green or red ForeColor of the percent cell takes effect instead of the
			// row's style.
			newitem.UseItemStyleForSubItems = false;
			if (obj.Result != null)
			{
				long res = obj.Result.Percent;
				newitem.SubItems[3].Text = NORMETOAdmin.displayMoney(res, false);
				// Green only when strictly above Threshold*100. With a Threshold of 0.5 the limit
				// is 50, so a Percent of 50 shows red and 51 shows green.
				if (res > (obj.Threshold * 100))
				{
					newitem.SubItems[3].ForeColor = Color.Green;
				}
				else
				{
					newitem.SubItems[3].ForeColor = Color.Red;
				}
			}
			return newitem;
		}

		private void btnCalc_Click(object sender, EventArgs e)
		{
			this.calculateMeasures();
		}

		/// <summary>
		/// Stops before starting the worker if promptForErrors found a fatal problem.
		/// </summary>
		private void calculateMeasures()
		{
            bool result;
            promptForErrors(out result);
            if (!result) return;

            // The list is disabled and Calculate hidden while the worker runs;
            // bw_RunWorkerCompleted undoes both. A BackgroundWorker throws if RunWorkerAsync is
            // called while it is busy.
            this.listView1.Enabled = false;
			this.btnCalc.Visible = false;
			this.progressBar1.Value = 0;
			this.progressBar1.Visible = true;
			this.progressBar1.BringToFront();

		    // Captures the checkbox state and the selected list on the UI thread, so DoWork does
		    // not read controls.
		    BackgroundWorker_Argument arg = new BackgroundWorker_Argument(includeTestPatientsCB.Checked, selDocEmpIdSortedList);

			this.bw.RunWorkerAsync(arg);
		}
		
		/// <summary>
		/// Works out the clicked column by comparing the mouse X with the left edge of cells 1 to
		/// 3; each later test overrides the earlier one. Column 0 shows the help text, column 3
		/// opens the patient list, and columns 1 and 2 only record the column.
		/// </summary>
		private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (listView1.SelectedIndices.Count == 0)
				return;

			this.column = 0;
			string dlg = "Enter new ";
			string title = "Change Measure ";
			if (e.X > this.listView1.SelectedItems[0].SubItems[1].Bounds.Left)
				this.column = 1;
			if (e.X > this.listView1.SelectedItems[0].SubItems[2].Bounds.Left)
				this.column = 2;
			if (e.X > this.listView1.SelectedItems[0].SubItems[3].Bounds.Left)
				this.column = 3;

			if (column == 0)
			{
				ListViewItem row = this.listView1.SelectedItems[0];
				MeaningfulUseObjective obj = row.Tag as MeaningfulUseObjective;
				if (obj != null)
				{
					MessageBox.Show(obj.HelpDescription, "Measure Description - " + obj.Title);
				}
				return;
			}
			else if (column == 3)
			{
				this.showPatientForm();
				return;
			}
			else
			{
				string oldtext = this.listView1.SelectedItems[0].SubItems[this.column].Text;
				if (column == 1)
				{
					dlg += "numerator:";
					title += "Numerator";
				}
				else
				{
					dlg += "denominator:";
					title += "Denominator";
				}
			}
		}

		/// <summary>
		/// Opens the patient popup for the selected objective. Selecting a patient loads that
		/// patient in the main window, except for the external-data measure, which opens the EHR
		/// form instead.
		/// </summary>
		private void showPatientForm()
		{
			if (this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count > 0)
			{
				MeaningfulUseObjective item = this.listView1.SelectedItems[0].Tag as MeaningfulUseObjective;
				Action<int> act = this.switchToPat;
				if (item != null && item.Measure == Measures.ClinicalDecisionSupportExternalDataAccess)
				{
					act = this.switchExternalData;
				}
				repPage_MeaningfulUse_pu form = new repPage_MeaningfulUse_pu(item.Result, item.Title, act, item.AllowDuplicatePatients);
				form.Show();
			}
		}

		private void switchToPat(int acctid)
		{
			admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, acctid));
		}

		/// <summary>
		/// Reads the "u" integer from the patient's xml, looks up that employee, and opens the EHR
		/// form for the account with every section shown.
		/// </summary>
		private void switchExternalData(int acctid)
		{
			AuditLog_RecordAction.AddWrapper wrapper = null;
			Patient p = admin.getPatient(acctid, out wrapper);
			Employee emp = NORMETOAdmin.Admin.getEmployee(CNIcomponent.getIntFromXML(p.xml, "u"));
			EHRForm.show(acctid, emp, EHRForm.DisplayType.All);
		}

		/// <summary>
		/// Called from a control on an admin_pu popup. Its textBox1 text goes into the remembered
		/// column, and then both the numerator and denominator are parsed from the row.
		/// </summary>
		private void updateLV(object sender, EventArgs e)
		{
			if (listView1.SelectedIndices.Count == 0)
				return;

			admin_pu parent = (admin_pu)((Control)sender).Parent;
			int index = listView1.SelectedIndices[0];
			ListViewItem row = listView1.Items[index];
			row.SubItems[this.column].Text = parent.textBox1.Text;
			try
			{
				MeaningfulUseObjective obj = (MeaningfulUseObjective)row.Tag;
				obj.Result.Numerator.Value = int.Parse(row.SubItems[1].Text);
				obj.Result.Denominator.Value = int.Parse(row.SubItems[2].Text);
				// On a successful parse the row is rebuilt from the objective, which recomputes
				// the percent color. A parse failure only blanks the percent cell. The popup is
				// closed either way.
				listView1.Items[index] = ConvertToListViewItem(obj);
			}
			catch (Exception ex)
			{
				row.SubItems[3].Text = "";
			}
			parent.Close();
		}

		/// <summary>
		/// Exports the results list, using the fixed base name given here.
		/// </summary>
		private void btnPrintToFile_Click(object sender, EventArgs e)
		{
			var tempFilename = new StringBuilder().Append("Meaningful_Use_Report");
			Utilities.printToFile(this.listView1, tempFilename.ToString());
		}

		/// <summary>
		/// Prints the form itself, so it is temporarily rearranged first. The options are hidden,
		/// the results move up to y=60, the group box grows to at least 656, the footer controls
		/// move down to at least 740, and label4 holds a report header in place of its own text.
		/// </summary>
		private void btnPrint_Click(object sender, EventArgs e)
		{
            bool result;
            promptForErrors(out result);
		    if (!result)
		        return;
            

			optionsGB.Visible = false;
			string oldlabel = label4.Text;

            // The header has the stage line (MIPS adds Group or Individual), the dates, the group
            // NPI in Group mode, one line per selected provider, and the creation time.
            var labelText = new StringBuilder();
            labelText.Append("Meaningful Use Report: ");
		    if (muse.Stage.Equals(normeto.libs.Standard.Stage1))
                labelText.Append("Stage 1");
		    else if (muse.Stage.Equals(normeto.libs.Standard.Stage2))
		        labelText.Append("Stage 2");
            else if (muse.Stage.Equals(normeto.libs.Standard.MIPS))
            {
                labelText.Append("MIPS ");
                if (mipsGroupRadBtn.Checked)
                    labelText.Append("Group");
                else if (mipsIndividualRadBtn.Checked)
                    labelText.Append("Individual");
            }
		    labelText.Append(Environment.NewLine);

            labelText.Append("Dates: ").Append(NORMETOAdmin.displayDate(this.startDate)).Append(" - ").Append(NORMETOAdmin.displayDate(this.endDate)).Append(Environment.NewLine);
            
            if (mipsGroupRadBtn.Checked)
                labelText.Append("Group NPI: ").Append(npiTB.Text).Append(Environment.NewLine);

			if (ValneVo.NotNullOrEmpty(selDocEmpIdSortedList))
			{
                List<Employee> tempEmpLastNameSortedList = ValneVo.getNewList(selDocEmpIdSortedList);
                tempEmpLastNameSortedList.Sort(Employee.CompareLastName());

				// Providers are listed in empid order. They are numbered only when there are two
				// or more, and a missing NPI prints as "NA".
				for (int i = 0; i < selDocEmpIdSortedList.Count; i++)
				{
					Employee emp = selDocEmpIdSortedList[i];
					labelText.Append("Provider");
                    if (selDocEmpIdSortedList.Count > 1)
                        labelText.Append(" #").Append((i+1).ToString());
                    labelText.Append(": ").Append(emp.getProName()).Append("               ");
                    labelText.Append("NPI: ").Append(!string.IsNullOrEmpty(emp.npi) ? emp.npi : "NA");
                    labelText.Append(Environment.NewLine);
                }
            }

			labelText.Append("Report Created on ").Append(DateTime.Now.ToString("MM/dd/yyyy h:mm:ss tt")).Append(Environment.NewLine);
			labelText.Append("This report is generated by Brightfield Software LLC, developers of Crystal Practice Management.").Append(Environment.NewLine);

            label4.Text = labelText.ToString();        
            groupBox1.Location = new Point(10, 60);

			label3.Visible = false;//help label
			btnShowPatients.Visible = false;
			btnCalc.Visible = false;

			int listViewOrigY = listView1.Location.Y;
			listView1.Location = new Point(listView1.Location.X, 20);
			int groupBoxOrigHeight = groupBox1.Height;
			if (groupBox1.Height < 656)
				groupBox1.Height = 656;
			int pictureBoxOrigY = label4.Location.Y;
			if (pictureBoxOrigY < 740)
			{
				label4.Location = new Point(label4.Location.X, 740);
				pictureBox1.Location = new Point(pictureBox1.Location.X, 740);
			}

			try
			{
				PrintDocument myDoc = new PrintDocument();
				PrintPreviewDialog p = new PrintPreviewDialog();
				// The printer receives this form together with the location's logo and invoice
				// view.
				CNIPrinter myPrint = new CNIPrinter(this, admin.getCompLogo(admin.locid), .9f, admin.getInvoiceView(admin.locid), false);
				myDoc.PrintPage += myPrint.print_PrintPage2;
				p.Document = myDoc;
				p.FormBorderStyle = FormBorderStyle.Fixed3D;
				p.SetBounds(20, 20, this.Width, this.Height);

				PrinterSettings printSettings = this.admin.getPrinterSettings(IniSettings.GetIniValue<bool>(IniSettings.Settings.UsePrintLogoSettings), null, 1);
				// With no printer settings returned, nothing is printed. The ini setting then
				// chooses between a preview dialog and direct printing.
				if (printSettings != null)
				{
					myDoc.PrinterSettings = printSettings;
					myDoc.DefaultPageSettings = printSettings.DefaultPageSettings;

					CNIPrinter.FixFPU();

					if (IniSettings.GetIniValue<bool>(IniSettings.Settings.ShowPrintPreview))
						p.ShowDialog();
					else
						myDoc.Print();
				}
			}
			catch (InvalidPrinterException iex)
			{
				Utilities.showInvalidPrinterMessageBox();
			}
			catch (Exception ex)
			{
			}

			this.label4.Text = oldlabel;

			this.listView1.Location = new Point(listView1.Location.X, listViewOrigY);
			this.groupBox1.Height = groupBoxOrigHeight;
			this.label4.Location = new Point(label4.Location.X, pictureBoxOrigY);
			this.pictureBox1.Location = new Point(pictureBox1.Location.X, pictureBoxOrigY);
			this.label3.Visible = true;
			this.btnShowPatients.Visible = true;
			this.btnCalc.Visible = true;
            optionsGB.Visible = true;
            // Matches the group box position set in the designer.
            groupBox1.Location = new Point(10, 285);
		}

        /// <summary>
        /// Values captured on the UI thread and passed through RunWorkerAsync to the worker.
        /// </summary>
        private class BackgroundWorker_Argument
        {        
            public bool includeTestPatients;
            public List<Employee> empIdSortedList;

            public BackgroundWorker_Argument(bool includeTestPatients, List<Employee> empIdSortedList)
            {
                this.includeTestPatients = includeTestPatients;
                this.empIdSortedList = empIdSortedList;
            }
        }

        /// <summary>
        /// Runs on the worker thread. The worker itself is passed to Calculate so it can report
        /// progress, which the designer enables. The calculator is reset first so results from an
        /// earlier run do not carry over.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null || !(e.Argument is BackgroundWorker_Argument))
                return;

            BackgroundWorker_Argument arg = (BackgroundWorker_Argument) e.Argument;
			muse.Reset();
            muse.Calculate(arg.includeTestPatients, arg.empIdSortedList, this.startDate, this.endDate, (BackgroundWorker)sender);
		}

		private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Runs on the UI thread. The value must lie within the bar's minimum and maximum, or
			// the ProgressBar throws.
			this.progressBar1.Value = e.ProgressPercentage;
		}
		
		/// <summary>
		/// Rebuilds the rows from the calculator's new results and restores the controls hidden in
		/// calculateMeasures.
		/// </summary>
		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.refreshListView();
			this.listView1.Enabled = true;
			this.progressBar1.Visible = false;
			this.btnCalc.Visible = true;
		}

		private void btnShowPatients_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedIndices.Count < 1)
			{
				MessageBox.Show("Please select a test to show relevant patients.");
			}
			else
				this.showPatientForm();
		}

		/// <summary>
		/// Show Patients is enabled only when the selected objective has IsPercentage set.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listView1.SelectedIndices.Count == 0)
			{
				btnShowPatients.Enabled = false;
			}
			else
			{
				MeaningfulUseObjective obj = this.listView1.SelectedItems[0].Tag as MeaningfulUseObjective;
				btnShowPatients.Enabled = obj != null && obj.IsPercentage;
			}
		}
    }
}
