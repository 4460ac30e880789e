/*
 * Lets a user take attachments from the currently shown Direct Mail or Kno2 message
 * (composeTp_message) and act on them: file one into the patient's files, import one as a CCD,
 * record that a summary of care was received, remove attachments, or switch the side panel between
 * patient details and the message log. The two import handlers follow the same path: check the
 * employee's page permissions, check that the message has a patient, load the attachment bytes
 * from memory or from data rows, write them into a DirectMail_temp folder under the application
 * directory, and hand that file on. The field mode picks which pair of DirectMail or Kno2 classes
 * is used for loading attachment data and writing log rows. selected_messageAttachment carries the
 * attachment chosen by the patient-files import over to its completion callback, which writes the
 * log entry. Each failure is written to the log and shown in a message box, and the handler then
 * stops.
 */
using normeto.libs;
using static normeto.libs.NORMETOAdmin;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;
using normeto.libs.MU;
using normeto.opti.utilities;
using CNI_Interface;
using VelteRix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Callaren.DirectMail_Base_UI {
    public partial class DirectMail_Base_View : Form, IDirectMail_Base_View {

        /// <summary>
        /// Copies the selected attachment to a temporary file and passes that path to add_file_pu
        /// for the message's patient. The callback
        /// importAttachment_cms_toPatientFiles_Click_patientFileAdded is passed in so the action
        /// can be logged against the message.
        /// </summary>
        private void importAttachment_cms_toPatientFiles_Click(object sender, EventArgs e) {
            // Cleared first so the completion callback cannot act on an attachment chosen by an
            // earlier import.
            selected_messageAttachment = null;
            // Master admins skip the permission check. When no employee is logged in (currentEmp
            // is null), the check is skipped as well. Only Patient Page access is needed here,
            // while the CCD import also needs Records Page access.
            if (Admin.currentEmp != null && !Admin.currentEmp.master_admin) {
                StringBuilder restrictions = new StringBuilder();
                if (!Admin.currentEmp.getPatPage())
                    restrictions.Append("You don't have access to the Patient Page.").Append(Environment.NewLine);
                if (restrictions.Length > 0) {
                    restrictions.Insert(0, "You can't perform the following action because:" + Environment.NewLine); CustomMessageBox.ShowBox("Warning", restrictions.ToString(), true); return;
                }
            }
            if (composeTp_message == null) {
                StringBuilder error_msg = new StringBuilder();
                error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(error_msg.ToString());
                CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
            }
            else if (composeTp_message.acctid < 1) { CustomMessageBox.ShowBox("Warning", "This message is not assigned to a patient.", true); }
            else {
                if (attachments_dgv.SelectedRows == null || attachments_dgv.SelectedRows.Count < 1) return;
                // Rows not bound to an attachment are skipped. The first usable row ends the
                // method through the return at the bottom of the loop, so at most one file is
                // imported.
                foreach (DataGridViewRow row in attachments_dgv.SelectedRows) {
                    if (row.DataBoundItem == null || !(row.DataBoundItem is DirectMail_Base_MessageAttachment)) continue;
                    NORMETOErrorTracker errorTracker = null;
                    DirectMail_Base_MessageAttachment messageAttachment = (DirectMail_Base_MessageAttachment)row.DataBoundItem;
                    // Set before the file is written, so the callback can later read the file name
                    // for its log subject.
                    selected_messageAttachment = messageAttachment;
                    // An attachment needs either inline bytes (fileData) or a database id from
                    // which its data rows can be loaded. With neither, nothing can be written.
                    if (!messageAttachment.id.HasValue && !NORMETOArray.NotNullOrEmpty(messageAttachment.fileData)) {
                        StringBuilder error_msg = new StringBuilder();
                        error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: messageAttachment.id == null and messageAttachment.fileData is null or empty");
                        NORMETOLog.printToLog(error_msg.ToString());
                        CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                        return;
                    }
                    List<DirectMail_Base_MessageAttachment_Data> messageAttachment_dataList = null;
                    // Inline bytes take priority. Data rows are loaded only when fileData is
                    // empty, and in that case the check above guarantees that id has a value, so
                    // id.Value is safe.
                    if (!NORMETOArray.NotNullOrEmpty(messageAttachment.fileData)) {
                        bool selectOk = false;
                        // If mode is neither DirectMail nor Kno2, selectOk stays false and the
                        // failure branch below reports it.
                        if (this.mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
                            DirectMail_MessageAttachment_Data.ListContainer dmAttachment_dataContainer = new DirectMail_MessageAttachment_Data.ListContainer();
                            selectOk = dmAttachment_dataContainer.select(messageAttachment.sourceTableNumber, messageAttachment.id.Value);
                            // The mode-specific rows are cast to the shared base type so that a
                            // single saveFile call can write either kind.
                            messageAttachment_dataList = ValneVo.CastToType<DirectMail_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>(dmAttachment_dataContainer.getNewList());
                        }
                        else if (this.mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                            Kno2_MessageAttachment_Data.ListContainer k2Attachment_dataContainer = new Kno2_MessageAttachment_Data.ListContainer();
                            selectOk = k2Attachment_dataContainer.select(messageAttachment.sourceTableNumber, messageAttachment.id.Value);
                            messageAttachment_dataList = ValneVo.CastToType<Kno2_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>(k2Attachment_dataContainer.getNewList());
                        }
                        if (!selectOk) {
                            StringBuilder error_msg = new StringBuilder();
                            error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to select Message Attachment Data");
                            NORMETOLog.printToLog(error_msg.ToString());
                            CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                            return;
                        }
                    }

                    string tempFolder_path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DirectMail_temp");
                    if (!RennoZa.createDirectory(tempFolder_path, true, 30000, ref errorTracker)) {
                        StringBuilder error_msg = new StringBuilder();
                        error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to create directory: " + tempFolder_path);
                        NORMETOLog.printToLog(error_msg.ToString());
                        CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                        return;
                    }
                    // fileName comes from the message, so the combined path is checked before
                    // anything is written.
                    string file_path = Path.Combine(tempFolder_path, messageAttachment.fileName);
                    // Path.Combine returns the second argument unchanged when it is rooted, and
                    // ".." segments can climb out of the folder. The check below rejects both
                    // cases.
                    if (!isPathInsideFolder(tempFolder_path, file_path)) {
                        StringBuilder error_msg = new StringBuilder();
                        error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: attachment file name resolves outside of directory: " + tempFolder_path);
                        NORMETOLog.printToLog(error_msg.ToString());
                        CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                        return;
                    }
                    // Loaded data rows are written with the base class's saveFile. When no rows
                    // were loaded, the inline fileData bytes are written directly.
                    if (ValneVo.NotNullOrEmpty(messageAttachment_dataList)) {
                        if (!DirectMail_Base_MessageAttachment_Data.saveFile(messageAttachment_dataList, file_path, ref errorTracker)) {
                            StringBuilder error_msg = new StringBuilder();
                            error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to save file to path (1): " + file_path);
                            NORMETOLog.printToLog(error_msg.ToString());
                            CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                            return;
                        }
                    }
                    else {
                        if (!RennoZa.saveFile(file_path, messageAttachment.fileData, ref errorTracker)) {
                            StringBuilder error_msg = new StringBuilder();
                            error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to save file to path (2): " + file_path);
                            NORMETOLog.printToLog(error_msg.ToString());
                            CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                            return;
                        }
                    }
                    // Receives the patient account, the temporary file path and the callback
                    // below.
                    add_file_pu addFilePU = new add_file_pu(
                        NORMETOAdmin.Admin,
                        composeTp_message.acctid,
                        file_path,
                        true,
                        this.importAttachment_cms_toPatientFiles_Click_patientFileAdded);
                    return; // only let the user choose one file to attach to the Patient File
                } // foreach
            }
        }

        /// <summary>
        /// Resolves both paths to absolute form and checks that the file lies under the folder. A
        /// separator is appended to the folder so that a sibling such as
        /// "C:\app\DirectMail_temp2\a.pdf" does not match "C:\app\DirectMail_temp\". Example: the
        /// name "..\x.pdf" resolves to "C:\app\x.pdf", which does not start with
        /// "C:\app\DirectMail_temp\", so the result is false.
        /// </summary>
        private static bool isPathInsideFolder(string folder_path, string file_path) {
            string folder_full = Path.GetFullPath(folder_path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string file_full = Path.GetFullPath(file_path);
            // The comparison ignores case, so paths that differ only in letter case still count as
            // inside the folder.
            return file_full.StartsWith(folder_full, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs after the patient file is added and writes a message-log row recording it. It does
        /// nothing unless the message has a saved id (needed for the log row), a patient account,
        /// and a remembered attachment with a file name.
        /// </summary>
        private void importAttachment_cms_toPatientFiles_Click_patientFileAdded(object sender, EventArgs e) {
            if (composeTp_message == null || !composeTp_message.id.HasValue || composeTp_message.acctid < 1 || selected_messageAttachment == null || string.IsNullOrEmpty(selected_messageAttachment.fileName)) return;
            // Example: the file name "report.pdf" gives the subject "added report.pdf to patient
            // files".
            string subject = "added " + selected_messageAttachment.fileName + " to patient files";
            // The log row type follows mode, so DirectMail messages and Kno2 messages are logged
            // separately. Any other mode writes no row.
            if (this.mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
                DirectMail_Message_Log messageLog = new DirectMail_Message_Log(composeTp_message.sourceTableNumber, composeTp_message.id.Value, Admin.getCurrentEmpid(), composeTp_message.acctid, subject);
                messageLog.sqlInsert<DirectMail_Message_Log>(true);
            }
            else if (this.mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                Kno2_Message_Log messageLog = new Kno2_Message_Log(composeTp_message.sourceTableNumber, composeTp_message.id.Value, Admin.getCurrentEmpid(), composeTp_message.acctid, subject);
                messageLog.sqlInsert<Kno2_Message_Log>(true);
            }
            // The log list is reloaded only while the log panel is showing. Otherwise
            // log_btn_Click reloads it when the panel is opened.
            if (log_gb.Visible) reload_log_lv();
        }

        /// <summary>
        /// Writes the first selected attachment to a temporary file and imports it as a CCD
        /// document for the message's patient. A message-log row is written only when the import
        /// succeeds.
        /// </summary>
        private void importAttachment_cms_asCcd_Click(object sender, EventArgs e) {
            if (Admin.currentEmp != null && !Admin.currentEmp.master_admin) {
                StringBuilder restrictions = new StringBuilder();
                if (!Admin.currentEmp.getPatPage())
                    restrictions.Append("You don't have access to the Patient Page.").Append(Environment.NewLine);
                // A CCD import touches patient records, so Records Page access is needed on top of
                // Patient Page access.
                if (!Admin.currentEmp.getRecPage())
                    restrictions.Append("You don't have access to the Records Page.").Append(Environment.NewLine);
                if (restrictions.Length > 0) {
                    restrictions.Insert(0, "You can't perform the following action because:" + Environment.NewLine); CustomMessageBox.ShowBox("Warning", restrictions.ToString(), true); return;
                }
            }
            if (composeTp_message == null) {
                StringBuilder error_msg = new StringBuilder();
                error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(error_msg.ToString());
                CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
            }
            else if (composeTp_message.acctid < 1) { CustomMessageBox.ShowBox("Warning", "This message is not assigned to a patient.", true); }
            else {
                if (attachments_dgv.SelectedRows == null || attachments_dgv.SelectedRows.Count < 1) return;
                // Only the first selected row is used, and an unusable row ends the method instead
                // of moving on to the next one.
                DataGridViewRow row = attachments_dgv.SelectedRows[0];
                if (row.DataBoundItem == null || !(row.DataBoundItem is DirectMail_Base_MessageAttachment)) return;
                DirectMail_Base_MessageAttachment messageAttachment = (DirectMail_Base_MessageAttachment)row.DataBoundItem;
                if (!messageAttachment.id.HasValue && !NORMETOArray.NotNullOrEmpty(messageAttachment.fileData)) {
                    StringBuilder error_msg = new StringBuilder();
                    error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: messageAttachment.id == null and messageAttachment.fileData is null or empty");
                    NORMETOLog.printToLog(error_msg.ToString());
                    CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                    return;
                }
                List<DirectMail_Base_MessageAttachment_Data> messageAttachment_dataList = null;
                // Loads the data rows from the mode's table when there are no inline bytes, in the
                // same way as the patient-files import.
                if (!NORMETOArray.NotNullOrEmpty(messageAttachment.fileData)) {
                    bool selectOk = false;
                    if (this.mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
                        DirectMail_MessageAttachment_Data.ListContainer dmAttachment_dataContainer = new DirectMail_MessageAttachment_Data.ListContainer();
                        selectOk = dmAttachment_dataContainer.select(messageAttachment.sourceTableNumber, messageAttachment.id.Value);
                        messageAttachment_dataList = ValneVo.CastToType<DirectMail_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>(dmAttachment_dataContainer.getNewList());
                    }
                    else if (this.mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                        Kno2_MessageAttachment_Data.ListContainer k2Attachment_dataContainer = new Kno2_MessageAttachment_Data.ListContainer();
                        selectOk = k2Attachment_dataContainer.select(messageAttachment.sourceTableNumber, messageAttachment.id.Value);
                        messageAttachment_dataList = ValneVo.CastToType<Kno2_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>(k2Attachment_dataContainer.getNewList());
                    }
                    if (!selectOk) {
                        StringBuilder error_msg = new StringBuilder();
                        error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to select Message Attachment Data");
                        NORMETOLog.printToLog(error_msg.ToString());
                        CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                        return;
                    }
                }

                NORMETOErrorTracker errorTracker = null;
                string tempFolder_path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DirectMail_temp");
                if (!RennoZa.createDirectory(tempFolder_path, true, 30000, ref errorTracker)) {
                    StringBuilder error_msg = new StringBuilder();
                    error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to create directory: " + tempFolder_path);
                    NORMETOLog.printToLog(error_msg.ToString());
                    CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                    return;
                }
                // The same check that the path stays inside the folder is applied before the CCD
                // file is written.
                string file_path = Path.Combine(tempFolder_path, messageAttachment.fileName);
                if (!isPathInsideFolder(tempFolder_path, file_path)) {
                    StringBuilder error_msg = new StringBuilder();
                    error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: attachment file name resolves outside of directory: " + tempFolder_path);
                    NORMETOLog.printToLog(error_msg.ToString());
                    CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                    return;
                }
                if (ValneVo.NotNullOrEmpty(messageAttachment_dataList)) {
                    if (!DirectMail_Base_MessageAttachment_Data.saveFile(messageAttachment_dataList, file_path, ref errorTracker)) {
                        StringBuilder error_msg = new StringBuilder();
                        error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to save file to path (1): " + file_path);
                        NORMETOLog.printToLog(error_msg.ToString());
                        CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                        return;
                    }
                }
                else {
                    if (!RennoZa.saveFile(file_path, messageAttachment.fileData, ref errorTracker)) {
                        StringBuilder error_msg = new StringBuilder();
                        error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to save file to path (2): " + file_path);
                        NORMETOLog.printToLog(error_msg.ToString());
                        CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                        return;
                    }
                }

                CCD_Discrete_Import ccd_discreteImporter = new CCD_Discrete_Import();
                // The message's directmail_id and patient account are passed along with the file
                // path. A false result is reported to the user as an invalid CCD file, and no log
                // row is written in that case.
                bool importOK = ccd_discreteImporter.importCCD(file_path, composeTp_message.directmail_id, composeTp_message.acctid);
                if (!importOK) {
                    CustomMessageBox.ShowBox("Warning", "This is not a valid CCD File.", true);
                }
                else {
                    // Example: "summary.xml" gives the subject "importing summary.xml as CCD".
                    string subject = "importing " + messageAttachment.fileName + " as CCD";
                    if (this.mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
                        DirectMail_Message_Log messageLog = new DirectMail_Message_Log(composeTp_message.sourceTableNumber, composeTp_message.id.Value, Admin.getCurrentEmpid(), composeTp_message.acctid, subject);
                        messageLog.sqlInsert<DirectMail_Message_Log>(true);
                    }
                    else if (this.mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                        Kno2_Message_Log messageLog = new Kno2_Message_Log(composeTp_message.sourceTableNumber, composeTp_message.id.Value, Admin.getCurrentEmpid(), composeTp_message.acctid, subject);
                        messageLog.sqlInsert<Kno2_Message_Log>(true);
                    }
                    if (log_gb.Visible) reload_log_lv();
                }
            }
        }

        /// <summary>
        /// Records one Meaningful Use "Summary of Care Received" entry for the message's patient.
        /// It needs a selected attachment row, a message that has been sent (it has a
        /// directmail_id) and a linked patient.
        /// </summary>
        private void confirmPatientSummaryOfCareAvailable(object sender, EventArgs e) {
            if (attachments_dgv.SelectedRows == null || attachments_dgv.SelectedRows.Count < 1) return;
            if (composeTp_message == null) {
                StringBuilder error_msg = new StringBuilder();
                error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(error_msg.ToString());
                CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
            }
            else if (string.IsNullOrEmpty(composeTp_message.directmail_id)) {
                CustomMessageBox.ShowBox("Error", "The message is invalid, because it doesn't appear to have been sent yet (missing Message ID).", true);
            }
            else if (composeTp_message.acctid < 1) {
                CustomMessageBox.ShowBox("Error", "This message is not assigned to a patient.", true);
            }
            else {
                Patient patient = null;
                List<AuditLog_RecordAction.AddWrapper> errors_ofMinor = null;
                // The patient is looked up first, so that its name can appear in the error shown
                // if the insert fails.
                if (!Admin.patientSelectNameGenderDateOfBirth(out patient, composeTp_message.acctid, out errors_ofMinor)) {
                    CustomMessageBox.ShowBox("Error", "Could not find patient, acctid: " + composeTp_message.acctid); return;
                }
                int? doctorid = null, workgroupid = null;
                // The record date defaults to now and is replaced by the message's date when the
                // message has one. attempt receives the date by reference, so the value stored may
                // differ from either of these.
                DateTime date = NORMETOClock.getNow();
                if (composeTp_message.date != null) date = composeTp_message.date.Value;
                // Chooses the doctor and workgroup the record is counted under for this patient
                // and date.
                doctorOwnershipAssignment.attempt(composeTp_message.acctid, out doctorid, out workgroupid, ref date);
                AuditLog_RecordAction.AddWrapper err = null;

                MeaningfulUse_Record_SecureEmail.ObjectSqlHandler OSH = new MeaningfulUse_Record_SecureEmail.ObjectSqlHandler();
                // A new record is inserted only when no Summary of Care Received record already
                // exists for this doctor, workgroup, patient and message id. Confirming the same
                // message again therefore adds nothing.
                if (OSH.getCount(null, doctorid.Value, workgroupid.Value, composeTp_message.acctid, composeTp_message.directmail_id, MeaningfulUse_Record.DataType.SummaryOfCareReceived, null, null, null) < 1) {
                    MeaningfulUse_Record_SecureEmail muRec = new MeaningfulUse_Record_SecureEmail(
                        doctorid.Value,
                        workgroupid.Value,
                        composeTp_message.acctid,
                        date,
                        MeaningfulUse_Record.DataType.SummaryOfCareReceived,
                        composeTp_message.directmail_id,
                        false
                    );
                    if (!muRec.sqlInsert<MeaningfulUse_Record_SecureEmail>(true)) {
                        CustomMessageBox.ShowBox("Error", "Failed to create Meaningful Use record (Summary of Care Received) for patient: " + patient.getName(out err) + " (" + composeTp_message.acctid + ")");
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected attachments from the message. For a message that is already saved
        /// (it has an id), each attachment row is first deleted from the database. For an unsaved
        /// message, the attachments are only dropped from the in-memory list.
        /// </summary>
        private void removeAttachment_btn_Click(object sender, EventArgs e) {
            if (composeTp_message == null) {
                StringBuilder error_msg = new StringBuilder();
                error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(error_msg.ToString());
                CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                return;
            }
            if (attachments_dgv.SelectedRows == null || attachments_dgv.SelectedRows.Count < 1) return;
            List<DirectMail_Base_MessageAttachment> messageAttachmentsList = new List<DirectMail_Base_MessageAttachment>();
            foreach (DataGridViewRow row in attachments_dgv.SelectedRows) {
                if (row.DataBoundItem == null || !(row.DataBoundItem is DirectMail_Base_MessageAttachment)) continue;
                DirectMail_Base_MessageAttachment messageAttachment = (DirectMail_Base_MessageAttachment)row.DataBoundItem;
                // A saved message can only lose attachments that have their own ids, since the
                // delete needs one. An attachment without an id stops the whole operation.
                if (composeTp_message.id.HasValue) {
                    if (!messageAttachment.id.HasValue) {
                        StringBuilder error_msg = new StringBuilder();
                        error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: Message Attachment ID is null");
                        NORMETOLog.printToLog(error_msg.ToString());
                        CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                        return;
                    }
                    // A failed delete returns before the removal loop, so none of the collected
                    // attachments are taken out of the list. That includes any whose rows were
                    // already deleted earlier in this loop.
                    if (!messageAttachment.sqlDelete()) {
                        StringBuilder error_msg = new StringBuilder();
                        error_msg.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("ERROR: failed to delete Message Attachment row");
                        NORMETOLog.printToLog(error_msg.ToString());
                        CustomMessageBox.ShowBox("Error", error_msg.ToString(), true);
                        return;
                    }
                }
                // Removal is deferred until every selected row has been processed, so the
                // attachment list is not changed while SelectedRows is still being walked.
                messageAttachmentsList.Add(messageAttachment);
            }
            foreach (DirectMail_Base_MessageAttachment messageAttachment in messageAttachmentsList)
                this.composeTp_messageAttachmentList.Remove(messageAttachment);
        }

        /// <summary>
        /// The button's text records which panel is showing. "Log" means the patient panel is
        /// visible and a click switches to the log, and the button then reads "Patient" until it
        /// switches back.
        /// </summary>
        private void log_btn_Click(object sender, EventArgs e) {
            if (log_btn.Text.Equals("Log")) {
                patient_gb.Visible = false;
                log_gb.Visible = true;
                log_gb.BringToFront();
                log_btn.Text = "Patient";
                // The log list is reloaded each time the log panel is opened, so it shows entries
                // written while the panel was hidden.
                reload_log_lv();
            }
            else {
                log_gb.Visible = false;
                patient_gb.Visible = true;
                patient_gb.BringToFront();
                log_btn.Text = "Log";
            }
        }
    }
}
