/*
 * Runs a three-tab workflow for importing QRDA Category 1 files. The user picks files, a
 * background read task turns them into PatientDataImport rows, the user decides per row how each
 * source patient maps to a destination patient, and a background import task fills the results
 * tabs. The file list feeds the read task, the read list feeds the grid, combo and import task,
 * and the import task's list feeds the result views. Each task run disables the controls and lays
 * a LoadingProgressCtrl over the form until its completion callback switches tabs, reloads views
 * through UIHelper.UIThreadInvokeSync and re-enables them. Grid and combo handlers are detached
 * around refreshes and rebinds the code does itself, so they react only to user edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DORSAREN;
using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using VelteRix;

namespace Callaren
{
    public partial class repPage_CQM_importQrdaCat1 : Form
    {
		/// <summary>
		/// Callback given to the second constructor. When it is null, both "select patient" buttons
		/// on the results tab return without doing anything.
		/// </summary>
		private EventHandler<ImportedPatientsSelected_EventArgs> importedPatientsSelectedEH;

		/// <summary>
		/// Files chosen on the read tab, kept ordered by full path through sorted inserts. This
		/// list is what the read task receives.
		/// </summary>
		private List<RennoZa.File> fileFullPathSortedList;
		/// <summary>
		/// Output of the read task. It is bound directly as the patient grid's DataSource and
		/// converted to a DataTable for the individual-patient combo. It is replaced on each read
		/// and set to null by Clear Data.
		/// </summary>
		private List<PatientDataImport> patientDataImportList;
		/// <summary>
		/// Grid row entry last clicked; the patient search result is written onto this entry. It is
		/// reset to null on every click, so a header click leaves no target.
		/// </summary>
		private PatientDataImport lastSelPatientDataImport;
		/// <summary>
		/// Employees ordered by last name; this order is the one shown in the importing-doctor
		/// combo.
		/// </summary>
		private List<Employee> allDocEmpNameSortedList;
		private List<Employee> allDocEmpIdSortedList;
		/// <summary>
		/// Row source for the importing-doctor combo; the selected row's "Empid" value becomes the
		/// doctor id passed to the import task.
		/// </summary>
		private DataTable allDocEmpDT;
		/// <summary>
		/// Table built from patientDataImportList for the import tab's individual-patient combo,
		/// with "Id" as value member.
		/// </summary>
		private DataTable patientDataImportDT;

		/// <summary>
		/// Output of the import task, shown on both results tabs and searched by Id when a patient
		/// is selected.
		/// </summary>
		private List<PatientDataImport> patientDataImportResultList;
		private DataTable patientDataImportResultDT;
	    /// <summary>
	    /// Progress overlay, created fresh for each task run and removed and disposed in that run's
	    /// completion callback.
	    /// </summary>
	    private LoadingProgressCtrl loadingProgressCtrl;

        /// <summary>
        /// Control types toggled by NORMETOControl.enable while a task runs; labels and grids are
        /// not listed.
        /// </summary>
        private static List<Type> ctrlTypeList = new List<Type>() {
        typeof(TabControl),
        typeof(ComboBox),
        typeof(ListView),
        typeof(TextBox),
        typeof(Button),
        typeof(CheckBox),
    };

        /// <summary>
        /// Loads the employee lists, binds the doctor combo and sets up the two grids before the
        /// form is shown.
        /// </summary>
        public repPage_CQM_importQrdaCat1()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            InitializeComponent();

			// Fetches employees and sorts them by last name; the next lines copy the list and sort
			// the copy by empid, so the two lists can hold different orders.
			allDocEmpNameSortedList = NORMETOArray.ToList(NORMETOAdmin.Admin.getAllEmps(true, false), false);
			ValneVo.Sort<Employee>(ref allDocEmpNameSortedList, Employee.CompareLastName());
			allDocEmpIdSortedList = ValneVo.getNewList<Employee>(allDocEmpNameSortedList);
			ValneVo.Sort<Employee>(ref allDocEmpIdSortedList, Employee.CompareEmpid());

			allDocEmpDT = Employee.getDT(allDocEmpNameSortedList, true, "None");
			this.importTpImportingDoctorCmbBx.DataSource = allDocEmpDT;
			this.importTpImportingDoctorCmbBx.DisplayMember = "EmpName";
			this.importTpImportingDoctorCmbBx.ValueMember = "Empid";
			// Preselects the first row so a doctor is chosen whenever the table has any rows.
			if (this.importTpImportingDoctorCmbBx.Items.Count > 0) this.importTpImportingDoctorCmbBx.SelectedIndex = 0;

			this.importTpPatientDataDgv.AutoGenerateColumns = false;
			// Together with the next line, makes a checkbox click commit at once and then run the
			// mode-consistency logic in the CellValueChanged handler.
			this.importTpPatientDataDgv.CurrentCellDirtyStateChanged += importTpPatientDataDgv_CurrentCellDirtyStateChanged;
			this.importTpPatientDataDgv.CellValueChanged += importTpPatientDataDgv_CellValueChanged;

			this.importTpIndPatientTpPatientDataDGV.AutoGenerateColumns = false;

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

		/// <summary>
		/// Runs the default constructor first, then keeps the callback used by the results-tab
		/// select buttons.
		/// </summary>
		public repPage_CQM_importQrdaCat1(EventHandler<ImportedPatientsSelected_EventArgs> importedPatientsSelectedEH) : this()
		{
			this.importedPatientsSelectedEH = importedPatientsSelectedEH;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Adds the chosen paths to the sorted file list. A path that fails is recorded in errTrac
        /// and skipped, and the loop goes on to the next one. The list view is reloaded even if
        /// every path failed, and the message box appears only if the tracker reports a fatal
        /// error.
        /// </summary>
        private void readTpSelectFilesBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Select Files";
	        ofd.Multiselect = true;
	        ofd.CheckFileExists = true;
	        ofd.CheckPathExists = true;
			ofd.ShowReadOnly = true; 
	        DialogResult ofdResult = ofd.ShowDialog();

	        NORMETOErrorTracker errTrac = new NORMETOErrorTracker();
	        if (ofdResult.Equals(DialogResult.OK) && ValneVo.NotNullOrEmpty(ofd.FileNames))
	        {
		        foreach (string fn in ofd.FileNames)
		        {
			        // Accepts a path that is either an existing file or an existing directory.
			        if (!System.IO.File.Exists(fn) && !System.IO.Directory.Exists(fn))
			        {
				        errTrac.addStr(fn + " does not exist", true);
				        continue;
			        }
			        bool mfeOut = false;
			        // mfeOut reports whether the RennoZa.File was set up; when it is false, the
			        // path is logged and not added.
			        RennoZa.File newFile = new RennoZa.File(fn, true, true, true, false, ref errTrac, out mfeOut, false);
		            if (!mfeOut)
		            {
			            errTrac.addStr("failed to init RennoZa.File for path: " + fn, true);
				        continue;
					}
					else
					{
						ValneVo.InsertIntoSortedList(ref fileFullPathSortedList, newFile, RennoZa.FileBase.CompareFullPath());
					}
		        }
	        }

	        readTpFileLV_reload();

			if (errTrac.ContainsFatalError) CustomMessageBox.ShowBox("Error", errTrac.ErrorMsg);
        }

        private void readTpClearFilesBtn_Click(object sender, EventArgs e)
        {
			// Empties the selection and repaints the list view; the read and import tabs are left
			// as they are.
			ValneVo.Clear<RennoZa.File>(fileFullPathSortedList);
			readTpFileLV_reload();
        }

        /// <summary>
        /// Starts the background read. Earlier read and import results are cleared first, so rows
        /// from a previous run do not sit beside the new ones.
        /// </summary>
        private void readTpReadFilesBtn_Click(object sender, EventArgs e)
        {
            clearImportTP();
            clearResultTP();

			NORMETOErrorTracker errTrac = new NORMETOErrorTracker();
			// With no files selected, the handler shows an error and returns before any controls
			// are disabled.
			if (!ValneVo.NotNullOrEmpty<RennoZa.File>(fileFullPathSortedList)) errTrac.addStr("No files selected", true);
	        if (errTrac.ContainsFatalError)
	        {
		        CustomMessageBox.ShowBox("Error", errTrac.ErrorMsg);
		        return;
	        }

	        // Controls stay disabled until read_complete re-enables them.
	        NORMETOControl.enable(false, null, ctrlTypeList, this);

		    // The overlay fills the form and is brought to the front; the same instance is also
		    // passed into the task data.
		    this.loadingProgressCtrl = new LoadingProgressCtrl();
		    this.loadingProgressCtrl.Dock = DockStyle.Fill;
		    this.Controls.Add(this.loadingProgressCtrl);
			this.loadingProgressCtrl.BringToFront();

			QrdaCat1Reader qrdaCat1Reader = new QrdaCat1Reader();
	        // Bundles the read and completion delegates, the Read task type, the file list, the
	        // reader and the progress control into one task data object.
	        QrdaCat1Reader.Task.TaskData localPatientDataTask_taskData = new QrdaCat1Reader.Task.TaskData(QrdaCat1Reader.Task.read, QrdaCat1Reader.Task.completed, true, QrdaCat1Reader.Task.TaskType.Read, fileFullPathSortedList, qrdaCat1Reader, new List<object> { loadingProgressCtrl });
	        localPatientDataTask_taskData.ImportQrdaCat1Load1 = read_complete;

	        QrdaCat1Reader.Task localPatientDataTask = new QrdaCat1Reader.Task();
	        localPatientDataTask.runTask(localPatientDataTask_taskData);
        }

        /// <summary>
        /// Completion callback for the read task. It may run off the UI thread, so each UI change
        /// goes through UIThreadInvokeSync; the two reload methods marshal on their own.
        /// </summary>
        private void read_complete(QrdaCat1Reader.Task.TaskData procWrap)
        {
            // A null task data object throws instead of leaving the form disabled with no results.
            if (procWrap == null) throw new Exception();

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                this.tc.SelectedTab = this.importTP;
                this.importTC.SelectedTab = this.importTcAllPatientsTP;
	        });

			// The list is assigned before the reloads because both of them read this field.
			patientDataImportList = procWrap.PatientDataImportList;
            importTpPatientDataDgv_reload();
            importTpIndPatientTpPatientCmbBx_reload();

            // Rows are loaded even when the task reports a fatal error. Both branches re-enable
            // the controls and remove the overlay; the error branch also shows the tracker's
            // message.
            if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
            {
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
	                this.Controls.Remove(this.loadingProgressCtrl);
	                BasicUtilities.Dispose(this.loadingProgressCtrl);

	                CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
	            });
            }
            else UIHelper.UIThreadInvokeSync(this, () =>
            {
                NORMETOControl.enable(true, null, ctrlTypeList, this);
	            this.Controls.Remove(this.loadingProgressCtrl);
	            BasicUtilities.Dispose(this.loadingProgressCtrl);
			});
        }

		/// <summary>
		/// Rebuilds the file list view with one row per file in path order. The fifth column is
		/// left blank, and each item's Tag holds its RennoZa.File.
		/// </summary>
		void readTpFileLV_reload()
		{
			this.readTpFileLV.Items.Clear();
			if (!ValneVo.NotNullOrEmpty<RennoZa.File>(fileFullPathSortedList)) return;
			foreach (RennoZa.File fileI in fileFullPathSortedList)
			{
				string[] strArr = new string[5];
				strArr[0] = !string.IsNullOrEmpty(fileI.path) ? fileI.path : string.Empty;
				strArr[1] = !string.IsNullOrEmpty(fileI.name) ? fileI.name : string.Empty;
				strArr[2] = !string.IsNullOrEmpty(fileI.extension) ? fileI.extension : string.Empty;
				// Size is nullable, so an unknown size shows as an empty cell.
				strArr[3] = fileI.size.HasValue ? fileI.size.Value.ToString() : string.Empty;
				strArr[4] = string.Empty;

		        ListViewItem lvi = new ListViewItem(strArr);
		        lvi.Tag = fileI;
		        this.readTpFileLV.Items.Add(lvi);
			}
		}

        /// <summary>
        /// Empties the read results without rebinding the grid; read_complete replaces the list and
        /// rebinds afterwards.
        /// </summary>
        void clearImportTP()
        {
	        ValneVo.Clear<PatientDataImport>(patientDataImportList);
        }

        /// <summary>
        /// The handlers are detached while the DataSource is swapped, so the binding does not run
        /// the checkbox logic.
        /// </summary>
        void importTpPatientDataDgv_reload()
        {
	        UIHelper.UIThreadInvokeSync(this, () =>
	        {
				this.importTpPatientDataDgv.CurrentCellDirtyStateChanged -= importTpPatientDataDgv_CurrentCellDirtyStateChanged;
				this.importTpPatientDataDgv.CellValueChanged -= importTpPatientDataDgv_CellValueChanged;

				// Because the grid binds the list itself, checkbox edits write straight into the
				// PatientDataImport properties. Changes the code makes to those objects appear
				// only after a Refresh.
				this.importTpPatientDataDgv.DataSource = patientDataImportList;

				this.importTpPatientDataDgv.CurrentCellDirtyStateChanged += importTpPatientDataDgv_CurrentCellDirtyStateChanged;
				this.importTpPatientDataDgv.CellValueChanged += importTpPatientDataDgv_CellValueChanged;
	        });
        }

        /// <summary>
        /// Sets Selected on every entry, then repaints the grid with its handlers detached.
        /// </summary>
        private void importTpSelectAllBtn_Click(object sender, EventArgs e)
        {
	        PatientDataImport.setSelected(patientDataImportList, true);
	        this.importTpPatientDataDgv.CurrentCellDirtyStateChanged -= importTpPatientDataDgv_CurrentCellDirtyStateChanged;
	        this.importTpPatientDataDgv.CellValueChanged -= importTpPatientDataDgv_CellValueChanged;

	        this.importTpPatientDataDgv.Refresh();

	        this.importTpPatientDataDgv.CurrentCellDirtyStateChanged += importTpPatientDataDgv_CurrentCellDirtyStateChanged;
	        this.importTpPatientDataDgv.CellValueChanged += importTpPatientDataDgv_CellValueChanged;
        }

		/// <summary>
		/// Same as Select All, but clears Selected on every entry.
		/// </summary>
		private void importTpDeselectAllBtn_Click(object sender, EventArgs e)
		{
			PatientDataImport.setSelected(patientDataImportList, false);
			this.importTpPatientDataDgv.CurrentCellDirtyStateChanged -= importTpPatientDataDgv_CurrentCellDirtyStateChanged;
			this.importTpPatientDataDgv.CellValueChanged -= importTpPatientDataDgv_CellValueChanged;

			this.importTpPatientDataDgv.Refresh();

			this.importTpPatientDataDgv.CurrentCellDirtyStateChanged += importTpPatientDataDgv_CurrentCellDirtyStateChanged;
			this.importTpPatientDataDgv.CellValueChanged += importTpPatientDataDgv_CellValueChanged;
		}

        /// <summary>
        /// Commits a pending checkbox edit at once; without this, CellValueChanged would fire only
        /// when the cell loses focus.
        /// </summary>
        private void importTpPatientDataDgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
	        if (this.importTpPatientDataDgv.IsCurrentCellDirty) this.importTpPatientDataDgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Keeps the three matching-mode checkboxes and the destination patient consistent. The
        /// handler detaches itself first so that its own writes do not re-enter it, and every exit
        /// path attaches it again.
        /// </summary>
        private void importTpPatientDataDgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
			this.importTpPatientDataDgv.CellValueChanged -= importTpPatientDataDgv_CellValueChanged;

	        // Skips header cells and any column index outside the grid.
	        if (e.ColumnIndex < 0 || e.ColumnIndex > this.importTpPatientDataDgv.Columns.Count - 1 || e.RowIndex < 0)
	        {
		        this.importTpPatientDataDgv.CellValueChanged += importTpPatientDataDgv_CellValueChanged;
				return;
	        }
	        DataGridViewRow row = this.importTpPatientDataDgv.Rows[e.RowIndex];
	        // Only rows bound to a PatientDataImport are handled.
	        if (row.DataBoundItem == null || !(row.DataBoundItem is PatientDataImport))
	        {
		        this.importTpPatientDataDgv.CellValueChanged += importTpPatientDataDgv_CellValueChanged;
				return;
	        }

	        PatientDataImport pdi = (PatientDataImport)row.DataBoundItem;

	        DataGridViewColumn viewColumn = this.importTpPatientDataDgv.Columns[e.ColumnIndex];

	        // Cells are found by column name, so these strings must match the grid's column names.
	        DataGridViewCheckBoxCell dgvcb_createNewPat = (DataGridViewCheckBoxCell)this.importTpPatientDataDgv.Rows[e.RowIndex].Cells["createNewPatientCol"];
	        DataGridViewCheckBoxCell dgvcb_matchExactPats = (DataGridViewCheckBoxCell)this.importTpPatientDataDgv.Rows[e.RowIndex].Cells["onlyMatchExactCol"];
	        DataGridViewCheckBoxCell dgvcb_onlyMatchDestPat = (DataGridViewCheckBoxCell)this.importTpPatientDataDgv.Rows[e.RowIndex].Cells["onlyMatchWithSelectedPatientCol"];

	        bool refreshCell = false;
	        // Toggling Create New in either direction clears the other two modes and the
	        // destination. When the box is unticked, matchtoExistingPatient then runs. For
	        // example, unticking it on a row whose destination was chosen by hand drops that
	        // destination and runs matching again.
	        if (viewColumn.Name.Equals("createNewPatientCol"))
	        {
		        if (dgvcb_createNewPat.Value != null && dgvcb_createNewPat.Value is bool)
		        {
			        pdi.OnlyMatchOnExactMatchingPatients = false;
			        pdi.OnlyMatchWithSelectedPatient = false;
			        pdi.DestPatientAcctid = null;
			        pdi.DestPatient = null;

			        if (dgvcb_createNewPat.Value.Equals(false)) pdi.matchtoExistingPatient();
					refreshCell = true;
		        }
	        }
	        else if (viewColumn.Name.Equals("onlyMatchExactCol"))
	        {
				// Only ticking the box acts here; unticking exact match changes nothing beyond the
				// bound property.
				if (dgvcb_matchExactPats.Value != null && dgvcb_matchExactPats.Value is bool && dgvcb_matchExactPats.Value.Equals(true))
				{
					pdi.OnlyMatchOnExactMatchingPatients = true;
					pdi.CreateNewPatient = false;
					pdi.OnlyMatchWithSelectedPatient = false;
					pdi.DestPatientAcctid = null;
					pdi.DestPatient = null;

					pdi.matchtoExistingPatient();
					refreshCell = true;
				}
	        }
	        else if (viewColumn.Name.Equals("onlyMatchWithSelectedPatientCol"))
	        {
				// Selected-patient mode needs a destination. If DestPatientAcctid has no value,
				// the box is forced back to false and RefreshEdit shows that at once; otherwise
				// the flag is set to true.
				if (dgvcb_onlyMatchDestPat.Value != null && dgvcb_onlyMatchDestPat.Value is bool && dgvcb_onlyMatchDestPat.Value.Equals(true))
				{
					pdi.CreateNewPatient = false;
					pdi.OnlyMatchOnExactMatchingPatients = false;
			        if (!pdi.DestPatientAcctid.HasValue)
			        {
				        dgvcb_onlyMatchDestPat.Value = false;
						pdi.OnlyMatchWithSelectedPatient = false;
						this.importTpPatientDataDgv.RefreshEdit();
			        }
			        else pdi.OnlyMatchWithSelectedPatient = true;
					refreshCell = true;
				}
	        }

			// Refresh repaints the columns whose bound properties were changed above.
			if (refreshCell) this.importTpPatientDataDgv.Refresh();

			this.importTpPatientDataDgv.CellValueChanged += importTpPatientDataDgv_CellValueChanged;
        }

        /// <summary>
        /// Starts the background import with the rows whose Selected flag is set. An empty read
        /// list and a list with nothing ticked both give the same error.
        /// </summary>
        private void importTpImportSelectedBtn_Click(object sender, EventArgs e)
        {
            clearResultTP();

	        NORMETOErrorTracker errTrac = new NORMETOErrorTracker();
	        List<PatientDataImport> selctedPatientDataImportList = null;
	        if (!ValneVo.NotNullOrEmpty<PatientDataImport>(patientDataImportList)) errTrac.addStr("No patient data selected", true);
	        else
		    {
		        foreach (PatientDataImport patientDataI in patientDataImportList)
				{
					if (!patientDataI.Selected) continue;
					ValneVo.Add(ref selctedPatientDataImportList, patientDataI);
				}
				if (!ValneVo.NotNullOrEmpty<PatientDataImport>(selctedPatientDataImportList)) errTrac.addStr("No patient data selected", true);
	        }
	        if (errTrac.ContainsFatalError)
	        {
		        CustomMessageBox.ShowBox("Error", errTrac.ErrorMsg);
		        return;
	        }

	        NORMETOControl.enable(false, null, ctrlTypeList, this);

		    this.loadingProgressCtrl = new LoadingProgressCtrl();
		    this.loadingProgressCtrl.Dock = DockStyle.Fill;
		    this.Controls.Add(this.loadingProgressCtrl);
			this.loadingProgressCtrl.BringToFront();

			// Any Empid that is not above zero is passed on as no importing doctor. For example, 0
			// gives null and 17 gives 17.
			int empid = NORMETOComboBox.getDataRowValueForSelectedItem<int>(this.importTpImportingDoctorCmbBx, "Empid");
			int? empidN = null;
	        if (empid > 0) empidN = empid;

			// Shared app data is refreshed before the task data is built. The task then receives
			// the result of clone(true), not the shared container.
			NORMETOAdmin.Admin.AppDataCont.refreshAll(true);

			PatientDataImport.Task.TaskData localPatientDataTask_taskData = new PatientDataImport.Task.TaskData(PatientDataImport.Task.import, PatientDataImport.Task.completed, true, PatientDataImport.Task.TaskType.Import, NORMETOAdmin.Admin.AppDataCont.clone(true), empidN, selctedPatientDataImportList, new List<object> { loadingProgressCtrl });
	        // import_complete receives the task's result list.
	        localPatientDataTask_taskData.ImportQrdaCat1Load1 = import_complete;

	        PatientDataImport.Task localPatientDataTask = new PatientDataImport.Task();
	        localPatientDataTask.runTask(localPatientDataTask_taskData);
        }

        /// <summary>
        /// Completion callback for the import task. It mirrors read_complete but fills the results
        /// tabs and re-enables the controls on both branches.
        /// </summary>
        private void import_complete(PatientDataImport.Task.TaskData procWrap)
        {
            if (procWrap == null) throw new Exception();

            UIHelper.UIThreadInvokeSync(this, () =>
            {
                this.tc.SelectedTab = this.resultTP;
                this.resultTC.SelectedTab = this.resultTpAllPatientsTp;
            });

			patientDataImportResultList = procWrap.PatientDataImportList;
			resultTpAllPatientsTpResultLV_reload();
			resultTpIndPatientTpPatientCmbBx_reload();

			if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
            {
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
	                this.Controls.Remove(this.loadingProgressCtrl);
	                BasicUtilities.Dispose(this.loadingProgressCtrl);

					CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
	            });
            }
            else UIHelper.UIThreadInvokeSync(this, () =>
            {
                NORMETOControl.enable(true, null, ctrlTypeList, this);
	            this.Controls.Remove(this.loadingProgressCtrl);
	            BasicUtilities.Dispose(this.loadingProgressCtrl);
			});
        }

        /// <summary>
        /// Drops all read results; the grid and both individual-patient views then come up empty.
        /// </summary>
        private void importTpClearDataBtn_Click(object sender, EventArgs e)
        {
	        patientDataImportList = null;
			importTpPatientDataDgv_reload();
	        importTpIndPatientTpPatientCmbBx_reload();
        }

        /// <summary>
        /// Records the clicked row's entry. A click in the destination patient column opens the
        /// patient search, and its choice arrives in importTpPatientDataDgv_PatientSelected.
        /// </summary>
        private void importTpPatientDataDgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
			lastSelPatientDataImport = null;
            DataGridViewColumn dgvCol = null;
            if (e.ColumnIndex > -1) dgvCol = importTpPatientDataDgv.Columns[e.ColumnIndex];
            DataGridViewRow row = null;
            if (e.RowIndex > -1) row = importTpPatientDataDgv.Rows[e.RowIndex];
            DataGridViewCell cell = null;
            if (e.ColumnIndex > -1 && e.RowIndex > -1) cell = row.Cells[e.ColumnIndex];
			// The cast assumes every bound row holds a PatientDataImport.
			if (row != null) lastSelPatientDataImport = (PatientDataImport)row.DataBoundItem;

	        if (dgvCol != null && dgvCol.DataPropertyName.Equals("DestinationPatientNameAndAcctid") && lastSelPatientDataImport != null)
	        {
		        findPat.getPat(importTpPatientDataDgv_PatientSelected, true, false, null, null, null);
	        }
        }

		/// <summary>
		/// Records the clicked row's entry the same way as a single click, without opening the
		/// search.
		/// </summary>
		private void importTpPatientDataDgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			lastSelPatientDataImport = null;
			DataGridViewColumn dgvCol = null;
			if (e.ColumnIndex > -1) dgvCol = importTpPatientDataDgv.Columns[e.ColumnIndex];
			DataGridViewRow row = null;
			if (e.RowIndex > -1) row = importTpPatientDataDgv.Rows[e.RowIndex];
			DataGridViewCell cell = null;
			if (e.ColumnIndex > -1 && e.RowIndex > -1) cell = row.Cells[e.ColumnIndex];
			if (row != null) lastSelPatientDataImport = (PatientDataImport)row.DataBoundItem;
		}

		/// <summary>
		/// Handles the patient search result. The sender must be a string that parses to an acctid
		/// of at least 1; for example, "1234" is accepted, while "0" or "abc" gives an error. The
		/// patient is then loaded, set as the row's destination, and the row is switched to
		/// selected-patient mode.
		/// </summary>
		void importTpPatientDataDgv_PatientSelected(object sender, EventArgs e)
	    {
		    if (lastSelPatientDataImport == null) return;
			int acctid = 0;
		    if (!(sender != null && sender is string && int.TryParse((string)sender, out acctid)) || acctid < 1)
		    {
			    CustomMessageBox.ShowBox("Error", "Could not get patient acctid");
			    return;
		    }

		    Patient pat = null;
			List<AuditLog_RecordAction.AddWrapper> audLog_RecAct_addWrapList = null;
		    if (!NORMETOAdmin.Admin.patientSelectNameGenderDateOfBirth(out pat, acctid, out audLog_RecAct_addWrapList))
		    {
					CustomMessageBox.ShowBox("Error", "Could not find patient");
					return;
		    }

		    lastSelPatientDataImport.setDestinationPatient(acctid, pat);
			// These three assignments follow the checkbox rules: with a chosen destination, only
			// selected-patient mode stays on.
			lastSelPatientDataImport.CreateNewPatient = false;
		    lastSelPatientDataImport.OnlyMatchOnExactMatchingPatients = false;
			lastSelPatientDataImport.OnlyMatchWithSelectedPatient = true;
	        // The grid is repainted with its handlers detached so the code's own changes do not
	        // run the checkbox logic.
	        this.importTpPatientDataDgv.CurrentCellDirtyStateChanged -= importTpPatientDataDgv_CurrentCellDirtyStateChanged;
	        this.importTpPatientDataDgv.CellValueChanged -= importTpPatientDataDgv_CellValueChanged;
	        this.importTpPatientDataDgv.Refresh();
	        this.importTpPatientDataDgv.CurrentCellDirtyStateChanged += importTpPatientDataDgv_CurrentCellDirtyStateChanged;
	        this.importTpPatientDataDgv.CellValueChanged += importTpPatientDataDgv_CellValueChanged;
			// The combo table is rebuilt from the updated entries, so any destination change shows
			// there too.
			importTpIndPatientTpPatientCmbBx_reload();
	    }

        /// <summary>
        /// Rebuilds the combo table and rebinds it with SelectedIndexChanged detached.
        /// SelectedValue -1 leaves no patient chosen, and the data grid is then cleared by
        /// reloading it with -1.
        /// </summary>
        void importTpIndPatientTpPatientCmbBx_reload()
        {
            this.patientDataImportDT = PatientDataImport.getDataTableForList(patientDataImportList, true, null);
            UIHelper.UIThreadInvokeSync(this, () =>
	        {
				this.importTpIndPatientTpPatientCmbBx.SelectedIndexChanged -= importTpIndPatientTpPatientCmbBx_SelectedIndexChanged;
				this.importTpIndPatientTpPatientCmbBx.DataSource = this.patientDataImportDT;
				this.importTpIndPatientTpPatientCmbBx.ValueMember = "Id";
				this.importTpIndPatientTpPatientCmbBx.DisplayMember = "SourceNamePatientNameAcctid";
				this.importTpIndPatientTpPatientCmbBx.SelectedValue = -1;
				this.importTpIndPatientTpPatientCmbBx.SelectedIndexChanged += importTpIndPatientTpPatientCmbBx_SelectedIndexChanged;
			});
            importTpIndPatientTpPatientDataDGV_reload(-1);
		}

        /// <summary>
        /// Any SelectedValue that is not a long is treated as -1, which clears the grid.
        /// </summary>
        private void importTpIndPatientTpPatientCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            long id = -1;
            if (this.importTpIndPatientTpPatientCmbBx.SelectedValue != null && this.importTpIndPatientTpPatientCmbBx.SelectedValue is long) id = (long)this.importTpIndPatientTpPatientCmbBx.SelectedValue;
            importTpIndPatientTpPatientDataDGV_reload(id);
        }

        /// <summary>
        /// Clears the grid, then returns early when id is below 1 or there are no read results.
        /// Otherwise it finds the entry with that Id, using a probe object and CompareId, and binds
        /// that entry's DataWrapList.
        /// </summary>
        void importTpIndPatientTpPatientDataDGV_reload(long id)
        {
            UIHelper.UIThreadInvokeSync(this, () =>
            {
            	this.importTpIndPatientTpPatientDataDGV.DataSource = null;
            });
            if (id < 1 || !ValneVo.NotNullOrEmpty<PatientDataImport>(patientDataImportList)) return;
            PatientDataImport searchingPatientDataImport = new PatientDataImport();
            searchingPatientDataImport.Id = id;
            PatientDataImport matchedPatientDataImport = ValneVo.SearchList_GetFirstMatching(searchingPatientDataImport, patientDataImportList, PatientDataImport.CompareId());
            if (matchedPatientDataImport == null || !ValneVo.NotNullOrEmpty<DataWrapper>(matchedPatientDataImport.DataWrapList)) return;
            this.importTpIndPatientTpPatientDataDGV.DataSource = matchedPatientDataImport.DataWrapList;
        }

        /// <summary>
        /// Drops the import results and empties both results views.
        /// </summary>
        void clearResultTP()
        {
            patientDataImportResultList = null;
            resultTpAllPatientsTpResultLV_reload();
            resultTpIndPatientTpPatientCmbBx_reload();
        }

        /// <summary>
        /// Builds one row per imported patient. The patient text is the source name, then " - Dest:
        /// " and the destination when both exist, or the Id when both are empty; for example, a
        /// source "Src" with destination "X" shows "Src - Dest: X". The other columns show
        /// new-patient and item counts.
        /// </summary>
        void resultTpAllPatientsTpResultLV_reload()
        {
            UIHelper.UIThreadInvokeSync(this, () =>
            {
            	this.resultTpAllPatientsTpResultLV.Items.Clear();
            });
            if (!ValneVo.NotNullOrEmpty<PatientDataImport>(patientDataImportResultList)) return;

			List<ListViewItem> lviList = null;
			foreach (PatientDataImport patientDataImport in patientDataImportResultList)
			{
				string[] strArr = new string[6];
				StringBuilder sb = new StringBuilder();
				if (!string.IsNullOrEmpty(patientDataImport.SourcePatientName)) sb.Append(patientDataImport.SourcePatientName);
				if (!string.IsNullOrEmpty(patientDataImport.DestinationPatientNameAndAcctid))
				{
					if (sb.Length > 0) sb.Append(" - ");
					sb.Append("Dest: ").Append(patientDataImport.DestinationPatientNameAndAcctid);
				}
				if (sb.Length < 1) sb.Append(patientDataImport.Id);
		        strArr[0] = sb.ToString();
				strArr[1] = patientDataImport.CreatedNewPatient ? "Yes" : "No";
                strArr[2] = patientDataImport.ItemsSelectedCount.ToString();
		        strArr[3] = patientDataImport.ItemsImportedCount.ToString();
		        strArr[4] = patientDataImport.ItemsDuplicateCount.ToString();
		        strArr[5] = patientDataImport.ItemsErrorCount.ToString();

		        ListViewItem lvi = null;
                // Each item is created on the UI thread; all items are then added in a single
                // AddRange.
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                    lvi = new ListViewItem(strArr);
                    lvi.Tag = patientDataImport;
                });
		        ValneVo.Add<ListViewItem>(ref lviList, lvi);
			}
			if (ValneVo.NotNullOrEmpty<ListViewItem>(lviList))
			{
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                	this.resultTpAllPatientsTpResultLV.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
                });
			}
		}

		/// <summary>
		/// Passes every imported destination patient to the callback and closes the form. Entries
		/// without a destination, or whose acctid is below 1, are skipped.
		/// </summary>
		private void resultTpAllPatientsTpSelectPatientsBtn_Click(object sender, EventArgs e)
		{
			if (importedPatientsSelectedEH == null) return;
			if (!ValneVo.NotNullOrEmpty<PatientDataImport>(patientDataImportResultList))
			{
				CustomMessageBox.ShowBox("Warning", "No patients imported to select.");
				return;
			}
			List<Patient> importedPatientAcctidSortedList = null;
			foreach (PatientDataImport patientDataImport in patientDataImportResultList)
			{
				if (patientDataImport.DestPatient == null || patientDataImport.DestPatient.acctid < 1) continue;

				// The remove and sorted insert keep one patient per acctid, the last one seen, in
				// acctid order. For example, two results with acctid 42 give a single entry: the
				// later row's patient.
				ValneVo.RemoveAllMatching(patientDataImport.DestPatient, importedPatientAcctidSortedList, Patient.CompareAcctid());
				ValneVo.InsertIntoSortedList(ref importedPatientAcctidSortedList, patientDataImport.DestPatient, Patient.CompareAcctid());
			}
			if (!ValneVo.NotNullOrEmpty<Patient>(importedPatientAcctidSortedList))
			{
				CustomMessageBox.ShowBox("Warning", "No patients imported to select.");
				return;
			}
			importedPatientsSelectedEH(this, new ImportedPatientsSelected_EventArgs(importedPatientAcctidSortedList));
			Close();
		}

		/// <summary>
		/// Same rebuild as the import-tab combo, using the import results and clearing the per-item
		/// list.
		/// </summary>
		void resultTpIndPatientTpPatientCmbBx_reload()
        {
            this.patientDataImportResultDT = PatientDataImport.getDataTableForList(patientDataImportResultList, true, null);
            UIHelper.UIThreadInvokeSync(this, () =>
            {
            	this.resultTpIndPatientTpPatientCmbBx.SelectedIndexChanged -= resultTpIndPatientTpPatientCmbBx_SelectedIndexChanged;
				this.resultTpIndPatientTpPatientCmbBx.DataSource = this.patientDataImportResultDT;
				this.resultTpIndPatientTpPatientCmbBx.ValueMember = "Id";
				this.resultTpIndPatientTpPatientCmbBx.DisplayMember = "SourceNamePatientNameAcctid";
				this.resultTpIndPatientTpPatientCmbBx.SelectedValue = -1;
				this.resultTpIndPatientTpPatientCmbBx.SelectedIndexChanged += resultTpIndPatientTpPatientCmbBx_SelectedIndexChanged;
			});
            resultTpIndPatientTpResultLV_reload(-1);
        }

        /// <summary>
        /// Any SelectedValue that is not a long is treated as -1.
        /// </summary>
        private void resultTpIndPatientTpPatientCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            long id = -1;
            if (this.resultTpIndPatientTpPatientCmbBx.SelectedValue != null && this.resultTpIndPatientTpPatientCmbBx.SelectedValue is long) id = (long)this.resultTpIndPatientTpPatientCmbBx.SelectedValue;
            resultTpIndPatientTpResultLV_reload(id);
        }

        /// <summary>
        /// Lists one row per data item of the chosen imported patient. Ignored items are skipped,
        /// and each item's Tag holds its wrapper.
        /// </summary>
        void resultTpIndPatientTpResultLV_reload(long id)
        {
            UIHelper.UIThreadInvokeSync(this, () =>
            {
            	this.resultTpIndPatientTpResultLV.Items.Clear();
            });
            if (!ValneVo.NotNullOrEmpty<PatientDataImport>(patientDataImportResultList)) return;
            PatientDataImport searchingPatientDataImport = new PatientDataImport();
            searchingPatientDataImport.Id = id;
            PatientDataImport matchedPatientDataImport = ValneVo.SearchList_GetFirstMatching(searchingPatientDataImport, patientDataImportResultList, PatientDataImport.CompareId());
            if (matchedPatientDataImport == null || !ValneVo.NotNullOrEmpty<DataWrapper>(matchedPatientDataImport.DataWrapList)) return;            
			List<ListViewItem> lviList = null;
            // Each entry of DataWrapList is cast to DataWrapper_ValvaRel by the foreach.
            foreach (DataWrapper_ValvaRel dataWrap in matchedPatientDataImport.DataWrapList)
            {
                if (dataWrap.ignore) continue;

				string[] strArr = new string[8];
		        strArr[0] = dataWrap.dataType.HasValue ? MeldeVo.GetEnumDescription(dataWrap.dataType.Value) : string.Empty;
		        strArr[1] = dataWrap.getValueStr();
		        // Dates use a 12-hour clock with AM/PM; for example, 14:05 shows as "02:05:00 PM".
		        strArr[2] = dataWrap.startDate.HasValue ? dataWrap.startDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt") : string.Empty;
		        strArr[3] = dataWrap.endDate.HasValue ? dataWrap.endDate.Value.ToString("yyyy/MM/dd hh:mm:ss tt") : string.Empty;
				strArr[4] = dataWrap.Imported ? "Yes" : "No";
		        strArr[5] = dataWrap.IsDuplicate ? "Yes" : "No";
		        strArr[6] = dataWrap.errorTracker != null && dataWrap.errorTracker.ContainsFatalError ? "Yes" : "No";
		        // The error message is shown only when the item's tracker reports a fatal error
		        // and has message text.
		        strArr[7] = dataWrap.errorTracker != null && dataWrap.errorTracker.ContainsFatalError && !string.IsNullOrEmpty(dataWrap.errorTracker.ErrorMsg) ? dataWrap.errorTracker.ErrorMsg : string.Empty;

		        ListViewItem lvi = null;
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                    lvi = new ListViewItem(strArr);
                    lvi.Tag = dataWrap;
                });
		        ValneVo.Add<ListViewItem>(ref lviList, lvi);
            }
			if (ValneVo.NotNullOrEmpty<ListViewItem>(lviList))
			{
                UIHelper.UIThreadInvokeSync(this, () =>
                {
                	this.resultTpIndPatientTpResultLV.Items.AddRange(ValneVo.ToArray<ListViewItem>(lviList));
                });
			}
        }

		/// <summary>
		/// Passes only the destination patient of the result chosen in the combo, then closes the
		/// form. It warns when no patient is chosen, or when the chosen result has no destination
		/// with an acctid of at least 1.
		/// </summary>
		private void resultTpIndPatientTpSelectPatientBtn_Click(object sender, EventArgs e)
		{
			if (importedPatientsSelectedEH == null) return;
			long id = -1;
			if (resultTpIndPatientTpPatientCmbBx.SelectedValue != null && resultTpIndPatientTpPatientCmbBx.SelectedValue is long) id = (long)resultTpIndPatientTpPatientCmbBx.SelectedValue;
			if (id < 1)
			{
				CustomMessageBox.ShowBox("Warning", "No imported patient selected.");
				return;
			}
			PatientDataImport searchingPatientDataImport = new PatientDataImport();
			searchingPatientDataImport.Id = id;
			PatientDataImport pdi = ValneVo.SearchList_GetFirstMatching(searchingPatientDataImport, patientDataImportResultList, PatientDataImport.CompareId());
			if (pdi == null || pdi.DestPatient == null || pdi.DestPatient.acctid < 1)
			{
				CustomMessageBox.ShowBox("Warning", "No imported patient selected.");
				return;
			}

			importedPatientsSelectedEH(this, new ImportedPatientsSelected_EventArgs(new List<Patient>() { pdi.DestPatient }));
			Close();
		}

		/// <summary>
		/// Carries the chosen patients to the callback. The all-patients button fills it in acctid
		/// order; the individual-patient button gives a one-element list.
		/// </summary>
		public class ImportedPatientsSelected_EventArgs : EventArgs
		{
			private List<Patient> patientAcctidSortedList;

			public List<Patient> PatientAcctidSortedList
			{
				get { return this.patientAcctidSortedList; }
			}

			public ImportedPatientsSelected_EventArgs(List<Patient> patientAcctidSortedList)
			{
				this.patientAcctidSortedList = patientAcctidSortedList;
			}
		}
    }
}
