/*
 * Lets the user filter HIE submission records by a start and end date-time and an optional
 * patient, then lists the matches and opens their stored messages. The Refresh button packs the
 * filters into an hl7_submission.Task, and the task hands its TaskData back to refresh_load.
 * refresh_load stores SubmissionList and has resultLV_reload rebuild the list view, looking up
 * patient names in patientAcctidSortedList. Right-clicking a row builds a context menu whose Tag
 * carries that submission. Each menu item fetches the zipped blob from the database on demand,
 * writes it to a temp folder, unzips it, opens or imports the file, and then deletes it.
 */
using normeto.libs;
using normeto.opti.aims;
using normeto.opti.codesafe;
using normeto.opti.gateway;
using normeto.opti.printing;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using normeto.opti.medlineplus;
using System.Xml.Serialization;


namespace Callaren
{
    public partial class repPage_hieSubmission : Form
    {
        /// <summary>
        /// Patient picked through the search button; null until one is chosen. While it is null,
        /// filterPatCB cannot stay checked.
        /// </summary>
        private Patient filterPat = null;

        /// <summary>
        /// Rows from the last completed select. refresh_load resets it to null before each result
        /// is applied.
        /// </summary>
        private List<hl7_submission> submissionList = null;

        /// <summary>
        /// Overlay created fresh on each refresh and removed and disposed in refresh_load on every
        /// branch.
        /// </summary>
        private LoadingProgressCtrl loadingProgressCtrl;

        /// <summary>
        /// The same instance is handed to the task in TaskData and searched by acctid in
        /// resultLV_reload, so row names depend on what it holds when the reload runs.
        /// </summary>
        private List<Patient> patientAcctidSortedList = new List<Patient>();

        public repPage_hieSubmission()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            InitializeComponent();

            // Both pickers are set from one reading of the clock, so the default window is exactly
            // one hour, e.g. 13:30 to 14:30 when opened at 14:30.
            DateTime now = DateTime.Now;

            this.filterStartDateTimeCB.Checked = true;
            this.filterStartDTP.Value = now.AddHours(-1);

            this.filterEndDateTimeCB.Checked = true;
            this.filterEndDTP.Value = now;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void filterPatCB_CheckedChanged(object sender, EventArgs e)
        {
            // Unhooks the handler so that resetting Checked below does not raise CheckedChanged
            // and re-enter this method; it is rehooked right after.
            this.filterPatCB.CheckedChanged -= this.filterPatCB_CheckedChanged;
            // Ticking the box with no patient chosen is undone at once; unticking is always
            // allowed.
            if (this.filterPatCB.Checked && (this.filterPat == null)) this.filterPatCB.Checked = false;
            this.filterPatCB.CheckedChanged += this.filterPatCB_CheckedChanged;
        }

        private void filterPatSearchBtn_Click(object sender, EventArgs e)
        {
            // patSelected is the callback and receives the chosen account id as a string in
            // sender.
            findPat.getPat(this.patSelected, true, true, null, null, null);
        }

        private void patSelected(object sender, EventArgs e)
        {
            int acctid = -1;
            // Returns without touching the filter unless sender is a string that parses to an int
            // of at least 1, e.g. null, "abc" and "0" are all ignored.
            if (!(((sender != null) && (sender is string)) && int.TryParse((String)sender, out acctid)) || acctid < 1) return;
            Patient p = null;
            List<AuditLog_RecordAction.AddWrapper> patAudLogAddWrap = null;
            // If no patient is found for the id, the current filter patient is kept.
            NORMETOAdmin.Admin.patientSelectName(out p, acctid, false, out patAudLogAddWrap);
            if (p == null) return;

            // Only stores the patient and shows its name in the read-only box; filterPatCB is not
            // ticked here, so the user must tick it for the filter to apply.
            this.filterPat = p;
            AuditLog_RecordAction.AddWrapper addWrap = null;
            this.filterPatTB.Text = p.getName(out addWrap);
        }

        private void refreshBtn_Click(object sender, EventArgs e)
        {
            // disable all UI controls
            NORMETOControl.enable(false, null, ctrlTypeList, this);

            // create and add loading progress bar
            loadingProgressCtrl = new LoadingProgressCtrl();
            // The overlay fills the form and sits on top, covering the disabled controls until
            // refresh_load removes it.
            this.loadingProgressCtrl.Dock = DockStyle.Fill;
            this.Controls.Add(this.loadingProgressCtrl);
            this.loadingProgressCtrl.BringToFront();

            // An unchecked date box passes null instead of the picker's value.
            DateTime? filterStartDateTime = null;
            if (this.filterStartDateTimeCB.Checked) filterStartDateTime = this.filterStartDTP.Value;

            DateTime? filterEndDateTime = null;
            if (this.filterEndDateTimeCB.Checked) filterEndDateTime = this.filterEndDTP.Value;

            int? filterPatientAcctid = null;
            // The patient id is sent only when the box is ticked and a patient is set.
            if (this.filterPatCB.Checked && (this.filterPat != null)) filterPatientAcctid = this.filterPat.acctid;

            hl7_submission.Task task = new hl7_submission.Task();
            // Bundles the select and completion delegates, the three filters, refresh_load as the
            // result callback, the patient list and the progress control into one task payload.
            hl7_submission.Task.TaskData taskData = new hl7_submission.Task.TaskData(
                hl7_submission.Task.select,
                hl7_submission.Task.taskCompleted,
                hl7_submission.Task.TaskType.Select,
                filterStartDateTime,
                filterEndDateTime,
                filterPatientAcctid,
                null,
                this.refresh_load,
                this.patientAcctidSortedList,
                new List<object> { this.loadingProgressCtrl }
            );
            task.runTask(taskData);
        }

        /// <summary>
        /// Handles three outcomes: no payload, a payload with a fatal error, or a successful
        /// payload. Each outcome re-enables the controls and drops the overlay. The first two wrap
        /// that work in UIHelper.UIThreadInvokeSync; the success branch does it directly.
        /// </summary>
        private void refresh_load(hl7_submission.Task.TaskData procWrap)
        {
            // Cleared first so that a null or failed result leaves the view empty instead of
            // showing the previous rows.
            this.submissionList = null;
            if (procWrap == null)
            {
                // With submissionList null, the reload only clears the list view.
                this.resultLV_reload();
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    this.Controls.Remove(this.loadingProgressCtrl);
                    BasicUtilities.Dispose(this.loadingProgressCtrl);
                }));
            }
            else if ((procWrap.errorTracker != null) && procWrap.errorTracker.ContainsFatalError)
            {
                this.resultLV_reload();
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    NORMETOControl.enable(true, null, ctrlTypeList, this);
                    this.Controls.Remove(this.loadingProgressCtrl);
                    BasicUtilities.Dispose(this.loadingProgressCtrl);
                    // The error box is shown after the overlay is removed and the controls are
                    // enabled again.
                    CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
                }));
            }
            else
            {
                // Only a successful payload replaces the list.
                this.submissionList = procWrap.SubmissionList;
                resultLV_reload();
                NORMETOControl.enable(true, null, ctrlTypeList, this);
                this.Controls.Remove(this.loadingProgressCtrl);
                BasicUtilities.Dispose(this.loadingProgressCtrl);
            }
            return;
        }

        private void resultLV_MouseClick(object sender, MouseEventArgs e)
        {
            // Returns unless it is a right-click on a selected row whose Tag is an hl7_submission.
            // The type test after || runs only when the first group passed, so SelectedItems[0]
            // exists by then.
            if (
                !(
                    e.Button.Equals(MouseButtons.Right) &&
                    (this.resultLV.SelectedItems != null) &&
                    (this.resultLV.SelectedItems.Count >= 1) &&
                    (this.resultLV.SelectedItems[0].Tag != null)
                ) ||
                !(this.resultLV.SelectedItems[0].Tag is hl7_submission)
            ) return;

            hl7_submission submission = (hl7_submission)this.resultLV.SelectedItems[0].Tag;

            List<ToolStripMenuItem> tsmList = null;
            ToolStripMenuItem tsmi = null;

            // The raw item needs both a file name and an extension, because the handler rebuilds
            // the unzipped path from the two.
            if (
                !string.IsNullOrEmpty(submission.submissionFileName) &&
                !string.IsNullOrEmpty(submission.submissionFileExtension)
            )
            {
                tsmi = new ToolStripMenuItem("View submitted message (raw)", null, this.resultLV_contextMenuStrip_viewOriginalMessageRaw_OnClick);
                ValneVo.Add(ref tsmList, tsmi);
            }

            // The formatted item is offered only for an exact, case-sensitive ".xml" extension.
            if (
                !string.IsNullOrEmpty(submission.submissionFileName) &&
                string.Equals(submission.submissionFileExtension, ".xml")
            )
            {
                tsmi = new ToolStripMenuItem("View submitted message (formatted)", null, this.resultLV_contextMenuStrip_viewOriginalMessageFormatted_OnClick);
                ValneVo.Add(ref tsmList, tsmi);
            }

            // The response item appears when either the response name or the response extension is
            // set.
            if (
                !string.IsNullOrEmpty(submission.responseFileName) ||
                !string.IsNullOrEmpty(submission.responseFileExtension)
            )
            {
                tsmi = new ToolStripMenuItem("View response message (raw)", null, this.resultLV_contextMenuStrip_viewResponseMessageRaw_OnClick);
                ValneVo.Add(ref tsmList, tsmi);
            }

            // If no item qualified, no menu is shown.
            if (ValneVo.NotNullOrEmpty(tsmList))
            {
                ContextMenuStrip cms = new ContextMenuStrip();
                foreach (ToolStripMenuItem t in tsmList) cms.Items.Add(t);
                // The handlers read the submission back from this Tag through the clicked item's
                // parent strip.
                cms.Tag = submission;
                cms.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Opens the stored submission with the shell's associated program. On every path after a
        /// successful fetch, it clears submissionDataStr1, so the next click reloads it from the
        /// database.
        /// </summary>
        private void resultLV_contextMenuStrip_viewOriginalMessageRaw_OnClick(object sender, EventArgs e)
        {
            if ((sender == null) || !(sender is ToolStripMenuItem)) return;
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            if ((tsmi.GetCurrentParent() == null) || !(tsmi.GetCurrentParent() is ContextMenuStrip)) return;
            ContextMenuStrip cms = (ContextMenuStrip)tsmi.GetCurrentParent();
            if ((cms.Tag == null) || !(cms.Tag is hl7_submission)) return;
            hl7_submission submission = (hl7_submission)cms.Tag;

            // get data
            if (string.IsNullOrEmpty(submission.submissionDataStr1))
            {
                List<SqlColumn> scList = null;
                ValneVo.Add(ref scList, new SqlColumn("submission_data_1", SqlColumn.DataType.LongBlob));
                SqlColumnCollection scCollection = new SqlColumnCollection(scList);
                submission.sqlSelect<hl7_submission>(scCollection);
            }
            if (string.IsNullOrEmpty(submission.submissionDataStr1)) return;
            byte[] dataByteAry = NORMETOAdmin.StrToByteArray(submission.submissionDataStr1);
            if (!NORMETOArray.NotNullOrEmpty(dataByteAry))
            {
                submission.submissionDataStr1 = null;
                return;
            }

            // setup temp directory
            string tempDirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp");
            NORMETOErrorTracker error = null;
            // Creates the temp folder under the application's base directory if needed; on failure
            // the loaded data is dropped.
            if (!RennoZa.createDirectory(tempDirPath, true, 10 * 1000, ref error, null))
            {
                submission.submissionDataStr1 = null;
                return;
            }

            // save to temp directory
            string zipFilePath = Path.Combine(tempDirPath, submission.submissionFileName + ".zip");
            if (!RennoZa.saveFile(zipFilePath, dataByteAry, ref error, null, true))
            {
                submission.submissionDataStr1 = null;
                return;
            }

            // unzip into temp directory
            string origMsgFilePath = Path.Combine(tempDirPath, submission.submissionFileName + submission.submissionFileExtension);
            // The zip is deleted whether the unzip succeeds or fails, leaving at most the
            // extracted file behind.
            if (!normeto.libs.Zip.unzip(zipFilePath, tempDirPath, ref error))
            {
                submission.submissionDataStr1 = null;
                RennoZa.delete(zipFilePath, false, 30 * 1000, ref error, null);
                return;
            }
            else
            {
                submission.submissionDataStr1 = null;
                RennoZa.delete(zipFilePath, false, 30 * 1000, ref error, null);
            }

            // shell open the message
            System.Diagnostics.Process.Start(origMsgFilePath);
            // Pauses the calling thread for one second between the open request and the delete
            // below.
            Thread.Sleep(1000);

            // remove file
            RennoZa.delete(origMsgFilePath, false, 30 * 1000, ref error, null);
        }

        /// <summary>
        /// Same fetch, save and unzip steps as the raw view, but it does not clear
        /// submissionDataStr1, so the loaded blob stays on the object for later clicks. The file
        /// then goes to the CCD importer instead of the shell.
        /// </summary>
        private void resultLV_contextMenuStrip_viewOriginalMessageFormatted_OnClick(object sender, EventArgs e)
        {
            if ((sender == null) || !(sender is ToolStripMenuItem)) return;
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            if ((tsmi.GetCurrentParent() == null) || !(tsmi.GetCurrentParent() is ContextMenuStrip)) return;
            ContextMenuStrip cms = (ContextMenuStrip)tsmi.GetCurrentParent();
            if ((cms.Tag == null) || !(cms.Tag is hl7_submission)) return;
            hl7_submission submission = (hl7_submission)cms.Tag;

            // get data
            if (string.IsNullOrEmpty(submission.submissionDataStr1))
            {
                List<SqlColumn> scList = null;
                ValneVo.Add(ref scList, new SqlColumn("submission_data_1", SqlColumn.DataType.LongBlob));
                SqlColumnCollection scCollection = new SqlColumnCollection(scList);
                submission.sqlSelect<hl7_submission>(scCollection);
            }
            if (string.IsNullOrEmpty(submission.submissionDataStr1)) return;
            byte[] dataByteAry = NORMETOAdmin.StrToByteArray(submission.submissionDataStr1);
            if (!NORMETOArray.NotNullOrEmpty(dataByteAry)) return;

            // setup temp directory
            string tempDirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp");
            NORMETOErrorTracker error = null;
            if (!RennoZa.createDirectory(tempDirPath, true, 10 * 1000, ref error, null)) return;

            // save to temp directory
            string zipFilePath = Path.Combine(tempDirPath, submission.submissionFileName + ".zip");
            if (!RennoZa.saveFile(zipFilePath, dataByteAry, ref error, null, true)) return;

            // unzip into temp directory
            string origMsgFilePath = Path.Combine(tempDirPath, submission.submissionFileName + submission.submissionFileExtension);
            if (!normeto.libs.Zip.unzip(zipFilePath, tempDirPath, ref error))
            {
                RennoZa.delete(zipFilePath, false, 30 * 1000, ref error, null);
                return;
            }
            else
            {
                RennoZa.delete(zipFilePath, false, 30 * 1000, ref error, null);
            }

            // The extracted file is deleted before any message is shown, whatever the import
            // returned.
            bool r = recPage_Doc_Browser.importCCD(origMsgFilePath);
            RennoZa.delete(origMsgFilePath, false, 30 * 1000, ref error, null);
            if (!r)
            {
                // Shown only when importCCD returns false.
                Logger.MessageBoxShow("This is not a valid CCD File.");
            }
        }

        /// <summary>
        /// Mirrors the raw submission viewer, but uses the response_data_1 column and the response
        /// file name and extension. The loaded response string is kept on the object rather than
        /// cleared.
        /// </summary>
        private void resultLV_contextMenuStrip_viewResponseMessageRaw_OnClick(object sender, EventArgs e)
        {
            if ((sender == null) || !(sender is ToolStripMenuItem)) return;
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            if ((tsmi.GetCurrentParent() == null) || !(tsmi.GetCurrentParent() is ContextMenuStrip)) return;
            ContextMenuStrip cms = (ContextMenuStrip)tsmi.GetCurrentParent();
            if ((cms.Tag == null) || !(cms.Tag is hl7_submission)) return;
            hl7_submission submission = (hl7_submission)cms.Tag;

            // get data
            if (string.IsNullOrEmpty(submission.responseDataStr1))
            {
                List<SqlColumn> scList = null;
                ValneVo.Add(ref scList, new SqlColumn("response_data_1", SqlColumn.DataType.LongBlob));
                SqlColumnCollection scCollection = new SqlColumnCollection(scList);
                submission.sqlSelect<hl7_submission>(scCollection);
            }
            if (string.IsNullOrEmpty(submission.responseDataStr1)) return;
            byte[] dataByteAry = NORMETOAdmin.StrToByteArray(submission.responseDataStr1);
            if (!NORMETOArray.NotNullOrEmpty(dataByteAry)) return;

            // setup temp directory
            string tempDirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp");
            NORMETOErrorTracker error = null;
            if (!RennoZa.createDirectory(tempDirPath, true, 10 * 1000, ref error, null)) return;

            // save to temp directory
            string zipFilePath = Path.Combine(tempDirPath, submission.responseFileName + ".zip");
            if (!RennoZa.saveFile(zipFilePath, dataByteAry, ref error, null, true)) return;

            // unzip into temp directory
            string origMsgFilePath = Path.Combine(tempDirPath, submission.responseFileName + submission.responseFileExtension);
            if (!normeto.libs.Zip.unzip(zipFilePath, tempDirPath, ref error))
            {
                RennoZa.delete(zipFilePath, false, 30 * 1000, ref error, null);
                return;
            }
            else
            {
                RennoZa.delete(zipFilePath, false, 30 * 1000, ref error, null);
            }

            // shell open the message
            System.Diagnostics.Process.Start(origMsgFilePath);
            Thread.Sleep(1000);

            // remove file
            RennoZa.delete(origMsgFilePath, false, 30 * 1000, ref error, null);
        }

        /// <summary>
        /// Rebuilds the list view from submissionList. Every control access goes through
        /// UIHelper.UIThreadInvokeSync, while the row text is built outside those calls.
        /// </summary>
        private void resultLV_reload()
        {
            // clear list view
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                this.resultLV.Items.Clear();
            }));

            // check source
            if (!ValneVo.NotNullOrEmpty(this.submissionList)) return;

            List<ListViewItem> lviList = null;
            foreach (hl7_submission submission in this.submissionList)
            {
                string patientStr = string.Empty;
                // Patient text stays empty for a missing or non-positive acctid, or when no
                // patient in the list matches.
                if (submission.patientAcctid.HasValue && (submission.patientAcctid > 0))
                {
                    Patient p = ValneVo.SearchList_GetFirstMatching(new Patient(submission.patientAcctid.Value), this.patientAcctidSortedList, Patient.CompareAcctid());
                    if (p != null)
                    {
                        AuditLog_RecordAction.AddWrapper addWrap = null;
                        patientStr = p.getName(out addWrap) + " (" + p.acctid.ToString() + ")";
                    }
                }

                // ID joins table number and id, e.g. 2 and 57 give "2-57". Submission Sent shows
                // "Yes" only when submissionError is false; true or null give "No". Response
                // Received shows "Yes" whenever responseError has any value. Dates use a 12-hour
                // clock with AM/PM.
                string[] columnAry = new string[]
                {
                    submission.id.HasValue ? submission.sourceTableNumber.ToString() + "-" + submission.id.Value.ToString() : string.Empty,
                    submission.hieType.HasValue ? MeldeVo.GetEnumDescription(submission.hieType.Value) : string.Empty,
                    (submission.DbLoc == RensaFen.DatabaseLocation.Local) ? "Local Database" : ((submission.DbLoc == RensaFen.DatabaseLocation.Web) ? "GarteLix Web Database" : string.Empty),
                    patientStr,
                    submission.submissionError.HasValue ? (submission.submissionError.Value ? "No" : "Yes") : "No",
                    submission.submissionDateTime.HasValue ? submission.submissionDateTime.Value.ToString("yyyy/MM/dd hh:mm:ss tt") : string.Empty,
                    !string.IsNullOrEmpty(submission.submissionStatusStr) ? submission.submissionStatusStr : string.Empty,
                    submission.responseError.HasValue ? "Yes" : "No",
                    submission.responseDateTime.HasValue ? submission.responseDateTime.Value.ToString("yyyy/MM/dd hh:mm:ss tt") : string.Empty,
                    !string.IsNullOrEmpty(submission.responseStatusStr) ? submission.responseStatusStr : string.Empty
                };

                // Each item is created inside a UI-thread call with the submission in its Tag,
                // which the right-click menu reads later.
                ListViewItem lvi = null;
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    lvi = new ListViewItem(columnAry);
                    lvi.Tag = submission;
                }));
                ValneVo.Add(ref lviList, lvi);
            }

            // add to list view
            if (ValneVo.NotNullOrEmpty(lviList))
            {
                // All rows are added in one AddRange call instead of one call per row.
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    this.resultLV.Items.AddRange(ValneVo.ToArray(lviList));
                }));
            }

            return;
        }

        /// <summary>
        /// Control types passed to NORMETOControl.enable, which disables them when a refresh starts
        /// and enables them again in refresh_load.
        /// </summary>
        private static List<Type> ctrlTypeList = new List<Type> {
            typeof(TabControl),
            typeof(ComboBox),
            typeof(ListView),
            typeof(TextBox),
            typeof(Button),
            typeof(CheckBox)
        };
    }
}
