/*
 * Lists file-migration records in a grid so the user can set a destination patient, a destination
 * date and a delete flag for each, then runs the migration as a File.Task. The grid is bound
 * directly to the list passed in, so edits land on those wrapper objects, and the same list is
 * handed to the task. Clicking a destination-patient cell opens a patient picker, and its callback
 * writes into the row remembered by that click. While the task runs, the buttons and grid are
 * disabled under a loading overlay. Its completion callback restores them, reports any fatal error
 * and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren {
    public partial class recPage_ehrFile_migration : Form {
        /// <summary>
        /// Control types that are disabled while the migration runs and enabled again when it
        /// completes.
        /// </summary>
        private static List<Type> ctrlTypeList = new List<Type>(new Type[] {
            typeof(Button),
            typeof(DataGridView)
        });

        private int? acctid_original = null;
        private int? acctid_dest = null;
        private DateTime? dateTime_original = null;
        private DateTime? dateTime_dest = null;
        private List<File_Migration_Wrapper> fmwList = null;

        //other vars
        private LoadingProgressCtrl loadingProgressCtrl = null;

        //other vars
        private File_Migration_Wrapper lastSelectedFmw = null;

        public recPage_ehrFile_migration(int? acctid_original, int? acctid_dest, DateTime? dateTime_original, DateTime? dateTime_dest, List<File_Migration_Wrapper> fmwList) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            this.acctid_original = acctid_original;
            this.acctid_dest = acctid_dest;
            this.dateTime_original = dateTime_original;
            this.dateTime_dest = dateTime_dest;
            this.fmwList = fmwList;

            InitializeComponent();

            // Set after InitializeComponent, which creates the column. Cells then edit the
            // destination date with a calendar using this date-time format.
            this.DateDestinationCol.CellTemplate = new CalendarCell("MM/dd/yyyy h:mm:ss tt", true, true);

            // Without this the grid would add a column for every public property of the wrapper.
            // Only the designer columns are used, bound by DataPropertyName.
            dgv.AutoGenerateColumns = false;
            dgv.DataSource = fmwList;
            this.dgv.CurrentCellDirtyStateChanged += new EventHandler(dgv_CurrentCellDirtyStateChanged);
            this.dgv.CellValueChanged += new DataGridViewCellEventHandler(dgv_CellValueChanged);
            this.dgv.CellClick += new DataGridViewCellEventHandler(dgv_CellClick);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void saveChangesAndCloseBtn_Click(object sender, EventArgs e) {
            NORMETOControl.enable(false, null, ctrlTypeList, this);
            loadingProgressCtrl = new LoadingProgressCtrl();
            loadingProgressCtrl.Dock = DockStyle.Fill;
            this.Controls.Add(loadingProgressCtrl);
            // Docked to fill and brought to the front so the overlay covers the disabled controls.
            loadingProgressCtrl.BringToFront();
            
            File.Task t = new normeto.libs.File.Task();
            // The task receives the same fmwList the grid edited, the completion callback, and the
            // overlay in its extra-data list.
            File.Task.TaskData taskData = new File.Task.TaskData(true, fmwList, new File.Task.TaskData.TaskComplete(this.migration_run_taskComplete), new List<object>(new object[] { loadingProgressCtrl }));
            t.runTask(taskData);
        }
        private void migration_run_taskComplete(File.Task.TaskData procWrap) {
            // Runs synchronously on the form's UI thread, since the form's controls are changed
            // here. The form closes whether or not an error was shown.
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate() {
                NORMETOControl.enable(true, null, ctrlTypeList, this);
                this.Controls.Remove(loadingProgressCtrl);
                VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);
                
                if (procWrap != null && procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError) CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg, false);
            
                this.Close();
            }));
        }

        private void dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            // Committing at once pushes a checkbox or calendar change into the bound wrapper
            // without the user leaving the cell. This raises CellValueChanged.
            if (dgv.IsCurrentCellDirty) dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Detached during its own work so Refresh cannot re-enter it. Each return path
            // attaches it again.
            dgv.CellValueChanged -= dgv_CellValueChanged;

            // Header cells report index -1 and are ignored.
            if (e.ColumnIndex < 0 || e.ColumnIndex > dgv.Columns.Count - 1 || e.RowIndex < 0) {
                dgv.CellValueChanged += dgv_CellValueChanged;
                return;
            }

            DataGridViewRow dgv_row = dgv.Rows[e.RowIndex];

            if (dgv_row.DataBoundItem == null || !(dgv_row.DataBoundItem is File_Migration_Wrapper)) {
                dgv.CellValueChanged += dgv_CellValueChanged;
                return;
            }

            // Redraws so any values the wrapper derives from the edited one show at once.
            dgv.Refresh();

            dgv.CellValueChanged += dgv_CellValueChanged;
        }
        private void dgv_CellClick(object sender, DataGridViewCellEventArgs e) {
            // Cleared first so a header click (row -1) leaves no stale target for the patient
            // picker.
            this.lastSelectedFmw = null;
            DataGridViewColumn dgv_col = null;
            if (e.ColumnIndex > -1) dgv_col = dgv.Columns[e.ColumnIndex];
            DataGridViewRow dgv_row = null;
            if (e.RowIndex > -1) dgv_row = dgv.Rows[e.RowIndex];
            DataGridViewCell dgv_cell = null;
            if (e.ColumnIndex > -1 && e.RowIndex > -1) dgv_cell = dgv_row.Cells[e.ColumnIndex];

            if (dgv_row != null) lastSelectedFmw = (File_Migration_Wrapper)dgv_row.DataBoundItem;

            // Only the destination-patient column opens the picker. dgv_PatientSelected later
            // applies the choice to lastSelectedFmw.
            if (dgv_col != null && dgv_col.DataPropertyName.Equals("PatientNameAndAcctid_Dest") && lastSelectedFmw != null) findPat.getPat(new EventHandler(this.dgv_PatientSelected), true);
        }
        private void dgv_PatientSelected(object sender, EventArgs e) {
            if (lastSelectedFmw == null) return;

            int tAcctid = 0;
            // The picker passes the chosen acctid as a string in sender. "123" gives 123, while
            // "0", "abc" or a non-string is rejected.
            if (!(sender != null && sender is String && int.TryParse((String)sender, out tAcctid) && tAcctid > 0)) {
                CustomMessageBox.ShowBox("Error", "Could not get patient acctid");
                return;
            }

            Patient patient = null;
            List<AuditLog_RecordAction.AddWrapper> auditList = null;
            if (!NORMETOAdmin.Admin.patientSelectNameGenderDateOfBirth(out patient, tAcctid, out auditList)) {
                CustomMessageBox.ShowBox("Error", "Could not find patient");
                return;
            }

            AuditLog_RecordAction.AddWrapper nameAudit = null;
            lastSelectedFmw.setDestinationPatient(tAcctid, patient.getName(out nameAudit));

            // Both grid handlers are detached around Refresh so the redraw after the wrapper
            // change triggers neither a commit nor the value-changed handler. They are attached
            // again afterwards.
            dgv.CurrentCellDirtyStateChanged -= this.dgv_CurrentCellDirtyStateChanged;
            dgv.CellValueChanged -= this.dgv_CellValueChanged;
            dgv.Refresh();
            dgv.CurrentCellDirtyStateChanged += this.dgv_CurrentCellDirtyStateChanged;
            dgv.CellValueChanged += this.dgv_CellValueChanged;
        }
    }
}
