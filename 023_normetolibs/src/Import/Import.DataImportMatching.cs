/*
 * Runs the matching for one imported message at once, on the calling thread, inside the
 * constructor. It opens the patient picker only when an imported patient has no automatic match
 * and the caller asked the user to decide. The choice is written back into the shared task data,
 * and the pairs are then stored and handed to the import report. A fatal error at either step is
 * logged and shown, and it ends the flow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs.Import
{
    public partial class Import
    {
        /// <summary>
        /// Matches the data imported from one message with the existing records (Import.Task),
        /// lets the user pick the existing patient when there is no exact match, stores the
        /// pairs and opens the import report, which calls importedEh when it closes.
        /// </summary>
        public class DataImportMatching : Form
        {
            /// <summary>
            /// This object is shared by every step: getMatching fills it, importBtn_Click writes
            /// the user's choice into it, and getMatchingPairs reads it back.
            /// </summary>
            private Task.TaskData taskData;
            private hl7_record hl7Rec;
            private EventHandler importedEh;
            /// <summary>
            /// The list box row i+1 shows candidates[i], because row 0 is the "(new patient)"
            /// entry.
            /// </summary>
            private List<Patient> candidates = new List<Patient>();

            private Label patientLbl;
            private ListBox candidateLb;
            private Button importBtn;
            private Button cancelBtn;

            /// <summary>
            /// With preselectExistingMatch the most similar existing patient is selected in
            /// place of a new patient. With userForceImportIfNoExactMatch a patient without an
            /// exact match is not imported until the user picks the match.
            /// </summary>
            public DataImportMatching(ImportMethod importMethod, hl7_record hl7Rec, LocationDataWrapper locDataWrap, EmployeeDataWrapper docDataWrap,
                PatientDataWrapper patDataWrap, List<InsuranceDataWrapper> insDataWrapList, List<AppointmentDataWrapper> apptDataWrapList,
                EventHandler importedEh, bool preselectExistingMatch = false, bool userForceImportIfNoExactMatch = false)
            {
                this.hl7Rec = hl7Rec;
                this.importedEh = importedEh;

                taskData = new Task.TaskData(Task.getMatching, null, Task.TaskType.GetMatching, null);
                taskData.importMethod = importMethod;
                if (locDataWrap != null) taskData.locDataWrapList = new List<LocationDataWrapper> { locDataWrap };
                if (docDataWrap != null) taskData.doctorDataWrapList = new List<EmployeeDataWrapper> { docDataWrap };
                if (patDataWrap != null) taskData.patDataWrapList = new List<PatientDataWrapper> { patDataWrap };
                taskData.insDataWrapList = insDataWrapList;
                taskData.apptDataWrapList = apptDataWrapList;

                Task.getMatching(taskData);
                // On a fatal error the constructor returns at this point, so nothing is imported
                // and the report is never opened.
                if (showFatalError("Failed to match the imported data.")) return;

                // The picker is skipped in three cases: there is no patient, an automatic match
                // was found, or the user is not forced to choose. For example,
                // autoImportMatchAcctid null together with userForceImportIfNoExactMatch true is
                // the only case that shows the dialog.
                if (patDataWrap == null || patDataWrap.autoImportMatchAcctid.HasValue || !userForceImportIfNoExactMatch) {
                    importMatched();
                    return;
                }

                InitializeComponent();
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                patientLbl.Text = "Import patient: " + patDataWrap.pat.getName(out alAddWrap)
                    + (patDataWrap.pat.birthday != null ? " (" + patDataWrap.pat.birthday.Value.ToString("MM/dd/yyyy") + ")" : String.Empty);
                candidateLb.Items.Add("(new patient)");
                // When the list is null, the only choice is "(new patient)".
                if (patDataWrap.patMatching_similarityScoreSorted_list != null) {
                    foreach (Patient existing in patDataWrap.patMatching_similarityScoreSorted_list) {
                        candidates.Add(existing);
                        candidateLb.Items.Add(existing.acctid + " - " + existing.getName(out alAddWrap)
                            + (existing.birthday != null ? " (" + existing.birthday.Value.ToString("MM/dd/yyyy") + ")" : String.Empty));
                    }
                }
                // Row 1 is the first entry of the similarity-sorted list. With three candidates
                // and preselectExistingMatch set, candidates[0] is selected; with no candidates
                // the selection stays on row 0.
                candidateLb.SelectedIndex = (preselectExistingMatch && candidates.Count > 0) ? 1 : 0;
                // Cancel leaves the message unimported.
                if (ShowDialog() == DialogResult.OK) importMatched();
            }

            private void importBtn_Click(object sender, EventArgs e)
            {
                // Index 0 always exists here, because the dialog is only shown when patDataWrap
                // was not null.
                PatientDataWrapper patDataWrap = taskData.patDataWrapList[0];
                // Row 0, or -1 when nothing is selected, takes the else branch and imports a new
                // patient.
                if (candidateLb.SelectedIndex > 0) {
                    Patient existing = candidates[candidateLb.SelectedIndex - 1];
                    patDataWrap.userCreateNew = false;
                    patDataWrap.userImportMatchAcctid = existing.acctid;
                    patDataWrap.userImportMatchTableNumber = existing.sourceTableNumber;
                }
                else {
                    patDataWrap.userCreateNew = true;
                    patDataWrap.userImportMatchAcctid = null;
                    patDataWrap.userImportMatchTableNumber = null;
                }
                // Setting DialogResult closes the modal dialog and makes ShowDialog return OK in
                // the constructor.
                DialogResult = DialogResult.OK;
            }

            /// <summary>
            /// Stores the matches (new records are inserted, matched ones linked) and opens the
            /// import report on the resulting pairs.
            /// </summary>
            private void importMatched()
            {
                Task.getMatchingPairs(taskData);
                if (showFatalError("Failed to import the matched data.")) return;
                // The report window is created and not kept here; importedEh is passed on to it.
                new FenlaDex.MainWindow(hl7Rec, taskData.patDataWrapPairList, taskData.insDataWrapPairList, taskData.insPlanDataWrapPairList,
                    taskData.apptDataWrapPairList, importedEh, true, true, true, true, taskData.importMethod);
            }

            private bool showFatalError(string what)
            {
                // When the tracker is null, that counts as no error.
                if (taskData.errorTracker == null || !taskData.errorTracker.ContainsFatalError) return false;
                string msg = NORMETOStackTrace.getTypeAndMethodStr(true) + what + Environment.NewLine + taskData.errorTracker.ErrorMsg;
                NORMETOLog.printToLog(msg);
                CustomMessageBox.ShowBox("Error", msg, true);
                return true;
            }

            /// <summary>
            /// Because cancelBtn has DialogResult.Cancel and is the CancelButton, Escape or a click
            /// closes the dialog without running any handler. Enter runs importBtn_Click.
            /// </summary>
            private void InitializeComponent()
            {
                patientLbl = new Label();
                candidateLb = new ListBox();
                importBtn = new Button();
                cancelBtn = new Button();
                SuspendLayout();
                patientLbl.AutoSize = true;
                patientLbl.Location = new System.Drawing.Point(12, 9);
                candidateLb.Location = new System.Drawing.Point(12, 30);
                candidateLb.Size = new System.Drawing.Size(400, 160);
                importBtn.Location = new System.Drawing.Point(256, 200);
                importBtn.Size = new System.Drawing.Size(75, 23);
                importBtn.Text = "Import";
                importBtn.Click += importBtn_Click;
                cancelBtn.Location = new System.Drawing.Point(337, 200);
                cancelBtn.Size = new System.Drawing.Size(75, 23);
                cancelBtn.Text = "Cancel";
                cancelBtn.DialogResult = DialogResult.Cancel;
                AcceptButton = importBtn;
                CancelButton = cancelBtn;
                ClientSize = new System.Drawing.Size(424, 235);
                Controls.Add(patientLbl);
                Controls.Add(candidateLb);
                Controls.Add(importBtn);
                Controls.Add(cancelBtn);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                Text = "Match imported patient";
                ResumeLayout(false);
                PerformLayout();
            }
        }
    }
}
