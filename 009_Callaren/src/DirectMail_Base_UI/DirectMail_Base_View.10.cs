/*
 * Loads a mail message into the compose tab, sets up its controls, and reads those controls back
 * into a message for sending. loadMessage stores the message in composeTp_message and sets control
 * visibility from the draft flag, the mode and readOnly. It then fills the patient fields and
 * reloads attachments through attachments_dgv_load. For a saved, sent GarteLix message, it records
 * Read actions when the current employee's addresses are among the recipients.
 * attachments_dgv_load merges database attachments with unsaved ones, rebinds the grid and queues
 * background tasks, whose callback appends results on the UI thread. composeTp_setMessageData
 * copies the controls back into composeTp_message or a new message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using System.Data.Common;
using static normeto.libs.AuditLog_RecordAction;
using normeto.libs.DirectMail_Base;
using ZenviBex;
using normeto.libs.Kno2;
using System.Security.Cryptography.X509Certificates;
using VelteRix;
using DataGridView = System.Windows.Forms.DataGridView;
using DataGridViewCell = System.Windows.Forms.DataGridViewCell;
using DataGridViewCheckBoxColumn = System.Windows.Forms.DataGridViewCheckBoxColumn;
using DataGridViewComboBoxColumn = System.Windows.Forms.DataGridViewComboBoxColumn;
using DataGridViewComboBoxDisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle;
using DataGridViewSelectionMode = System.Windows.Forms.DataGridViewSelectionMode;
using DataGridViewTextBoxColumn = System.Windows.Forms.DataGridViewTextBoxColumn;
using Keys = System.Windows.Forms.Keys;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxOptions = System.Windows.Forms.MessageBoxOptions;
using Task = System.Threading.Tasks.Task;
using DirectMail = normeto.libs.DirectMail;
using Kno2.ApiTestClient.Core;
using Kno2.ApiTestClient.Core.Resources;

namespace Callaren.DirectMail_Base_UI {
    public partial class DirectMail_Base_View : Form, CNI_Interface.IDirectMail_Base_View {
        #region | ComposeTab - Compose |
        /// <summary>
        /// Shows msg in the compose tab, or a blank draft when msg is null. The work runs in a
        /// fixed order: set composeTp_message, configure the controls, resolve the patient, reload
        /// attachments, log the read, then switch tabs, remove loading controls and report errors.
        /// Control changes go through UIHelper.UIThreadInvokeSync on NORMETOAdmin.mainPageCntrl.
        /// When showComposeTp is true, the compose tab is selected once loading finishes.
        /// </summary>
        private void loadMessage(DirectMail_Base_Message msg, bool showComposeTp = false) {
            initial_loadMessage_complete = true;            //Flag allowing composeTp_contentChanged to run when editing composeTp_message

            NORMETOErrorTracker errorTracker = null;
            composeTp_clear();          //Clear composeTp contents

            #region - Load message data into the Compose tab -
            // A null msg becomes an unsaved draft of the current mode's message type, marked as
            // GarteLix-originated. It has no id, so the delete button stays hidden and the
            // read-logging block below is skipped.
            if (msg == null) {
                msg = null;             //Avoids a "use of unassigned local variable 'msg'" compiler error
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) msg = new DirectMail.DirectMail_Message();
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) msg = new Kno2_Message();

                msg.origApp = DirectMail_Base_Message.OriginatingApplication.GarteLix;

                msg.isDraft = true;
            }
            // Assigned before attachments_dgv_load runs, because that method reads
            // composeTp_message and shows an error if it is null.
            composeTp_message = msg;

            refresh_addressDgvs(true, true);

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                // Delete is offered only for a message that has a database id and only when the
                // view is editable.
                delete2_btn.Visible = msg.id.HasValue && !readOnly;
                // Chained assignment: for drafts, the sender combo, the SOC checkbox and adding or
                // deleting recipient rows are available and urgency can be edited. For received or
                // sent messages, all of these are off.
                from_cmbBx.Visible =
                to_existingMsg_dgv.AllowUserToAddRows =
                to_existingMsg_dgv.AllowUserToDeleteRows =
                isRequestForSocCcd_cb.Visible = isUrgent_cb.Enabled = msg.isDraft;
                // Actions that change or send the message appear only for drafts in an editable
                // view.
                addAttachment_btn.Visible =
                removeAttachment_btn.Visible =
                send_btn.Visible =
                saveAsDraft_btn.Visible = msg.isDraft && !readOnly;
                // Non-drafts show the fixed sender grid, a read-only body and the log button.
                // Drafts hide the grid in favour of from_cmbBx and keep the body editable.
                from_existingMsg_dgv.Visible =
                body_rtb.ReadOnly =
                log_btn.Visible = !msg.isDraft;

                // Importing attachments is the reverse case: it applies only to existing messages,
                // and still requires an editable view.
                importAttachment_btn.Visible = !msg.isDraft && !readOnly;
                // Subject control choice. A Kno2 draft picks its subject from the release type
                // combo. All other cases use subject_tb, which is editable only for a DirectMail
                // draft. For example, a received Kno2 message shows subject_tb as read-only text.
                subject_cmbBx.Visible = mode.Equals(DirectMail_Base_Message.Mode.Kno2) && msg.isDraft;
                subject_tb.Visible = mode.Equals(DirectMail_Base_Message.Mode.DirectMail) || (mode.Equals(DirectMail_Base_Message.Mode.Kno2) && !msg.isDraft);
                subject_tb.ReadOnly = (mode.Equals(DirectMail_Base_Message.Mode.DirectMail) && !msg.isDraft) || mode.Equals(DirectMail_Base_Message.Mode.Kno2);
                // Headers can be shown only for non-draft DirectMail messages that originated from
                // GarteLix.
                composeTp_showHeaders_btn.Visible =
                    composeTp_showHeaders_btn.Enabled = mode.Equals(DirectMail_Base_Message.Mode.DirectMail) && !msg.isDraft && msg.origApp.Equals(DirectMail_Base_Message.OriginatingApplication.GarteLix);
                refresh_releaseTypes_btn.Visible = mode.Equals(DirectMail_Base_Message.Mode.Kno2) && msg.isDraft && !readOnly;
                // Mark-as-unread applies only to non-draft GarteLix messages whose isSent flag is
                // set.
                composeTp_markAsUnread_btn.Visible = !msg.isDraft && msg.isSent && msg.origApp.Equals(DirectMail_Base_Message.OriginatingApplication.GarteLix);

                // Existing messages use single-cell selection, and their combo columns drop the
                // dropdown button so the values read as plain text.
                if (!msg.isDraft) {
                    from_existingMsg_dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
                    to_existingMsg_dgv.SelectionMode = DataGridViewSelectionMode.CellSelect;
                    
                    subject_tb.Text = (msg.subject != null ? msg.subject : string.Empty);

                    attachments_dgv_documentType_col.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    attachments_dgv_confidentiality_col.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                } else {
                    from_existingMsg_dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    to_existingMsg_dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    
                    // A Kno2 draft stores the release type's name as its subject. The name is
                    // matched back to an entry in releaseTypeList, and the combo is selected by
                    // that entry's kno2_id. If no name matches, the combo selection is left
                    // unchanged.
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) subject_tb.Text = (msg.subject != null ? msg.subject : string.Empty);
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                        Kno2_ReleaseType tmpRelType = new Kno2_ReleaseType();
                        tmpRelType.name = msg.subject;
                        var relType = ValneVo.SearchList_GetFirstMatching<Kno2_ReleaseType>(tmpRelType, releaseTypeList, Kno2_ReleaseType.CompareName());
                        if (relType != null) subject_cmbBx.SelectedValue = relType.kno2_id;
                    }

                    attachments_dgv_documentType_col.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                    attachments_dgv_confidentiality_col.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                }

                // Clears both the selection and the current cell so that no sender or recipient
                // row starts highlighted.
                from_existingMsg_dgv.ClearSelection();
                from_existingMsg_dgv.CurrentCell = null;
                to_existingMsg_dgv.ClearSelection();
                to_existingMsg_dgv.CurrentCell = null;

                body_rtb.Text = (msg.body != null ? msg.body : string.Empty);
                // Urgent is checked only when the Kno2 message's priority equals Priority.HIGH.
                // composeTp_setMessageData maps it back to HIGH or NORMAL.
                if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) isUrgent_cb.Checked = ((Kno2_Message)msg).priority.Equals(Priority.HIGH);
            });

            string patientStr = string.Empty;
            // The patient is looked up only for a positive acctid, and only when the cached
            // composeTp_selectedPatient is missing or belongs to another account. A failed lookup
            // is recorded in errorTracker and shown at the end of the method.
            if (msg.acctid > 0) {
                if (composeTp_selectedPatient == null || composeTp_selectedPatient.acctid != msg.acctid) {
                    List<AddWrapper> auditLog_RecordAction_list = null;
                    if (!NORMETOAdmin.Admin.patientSelectNameGenderDateOfBirth(out composeTp_selectedPatient, msg.acctid, out auditLog_RecordAction_list))          //Load patient data dependently to avoid underlying processing
                        NORMETOErrorTracker.addStr(ref errorTracker, "Could not find patient (acctid: " + msg.acctid + ")", true);
                }
            }
            // With acctid 0, no lookup happens, and the text is built from whatever
            // composeTp_selectedPatient still holds.
            if (composeTp_selectedPatient != null) {
                AddWrapper auditLog_Msg = null;
                // For example, acctid 42 produces "(42) " followed by the patient's name.
                patientStr = "(" + msg.acctid + ") " + composeTp_selectedPatient.getName(out auditLog_Msg);
            }
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                patient_tb.Text = patientStr;

                //Load patient demographic data from the msg row
                patient_firstName_tb.Text = msg.patientFirstName != null ? msg.patientFirstName : string.Empty;
                patient_middleName_tb.Text = msg.patientMiddleName != null ? msg.patientMiddleName : string.Empty;
                patient_lastName_tb.Text = msg.patientLastName != null ? msg.patientLastName : string.Empty;
                patient_gender_tb.Text = msg.patientGender != null ? msg.patientGender : string.Empty;
                // Without a birth date, the checkbox is unchecked and the picker is given today's
                // date, because a DateTimePicker needs some value.
                patient_dateOfBirth_cb.Checked = msg.patientBirthDate.HasValue;
                patient_dateOfBirth_dtp.Value = msg.patientBirthDate.HasValue ? msg.patientBirthDate.Value : DateTime.Now.Date;
            });

            // Runs after composeTp_message is set, since the attachment list is rebuilt from that
            // message.
            attachments_dgv_load();
            #endregion
            #region - If saved message log acknowlagement -
            if (msg.id.HasValue) {      //Draft messages are not saved to database until sent
                // Read acknowledgement is logged only for received GarteLix messages that are
                // saved, not drafts, marked sent, and only when a current employee with empid 0 or
                // higher is known.
                if (msg.origApp.Equals(DirectMail_Base_Message.OriginatingApplication.GarteLix) && !msg.isDraft && msg.isSent && NORMETOAdmin.Admin.currentEmp != null && NORMETOAdmin.Admin.currentEmp.empid >= 0) {
                    // A sent message with no recipients cannot be matched against the employee's
                    // addresses. The error is logged and shown, and the method returns before
                    // switching tabs, removing loading controls or showing errorTracker.
                    if (!(msg.toAddressList.NotNullOrEmpty())) {
                        StringBuilder logSb = new StringBuilder();
                        logSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: msg.toAddressList is null or empty");
                        NORMETOLog.printToLog(logSb.ToString());

                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                            CustomMessageBox.ShowBox("Error", logSb.ToString(), true);
                        });
                        return;
                    }

                    //Get a sorted copy of the recipient addresses
                    List<string> toAddressList = msg.toAddressList.getNewList<string>();
                    // The copy is sorted with the same comparer that the lookups below use.
                    ValneVo.Sort(ref toAddressList, NORMETOString.CompareNormal());
                    // Stays null unless at least one of the employee's addresses is found among
                    // the recipients, in which case it holds those addresses in sorted order.
                    List<string> employeeAddressesToLog = null;

                    // DirectMail mode checks one address. It takes the IMAP username if valid,
                    // else the IMAP fromEmail. Only when neither yields an address does it try the
                    // SMTP username, then the SMTP fromEmail. For example, a valid IMAP fromEmail
                    // means the SMTP settings are never consulted.
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
                        string checkAddress = null;

                        //Check IMAP credentials first
                        Email imapSettings_forTest = DirectMail.DirectMail_DataHandler_ValvaRel.MainDataHandler.ImapSettings(false);
                        if (imapSettings_forTest != null) {
                            if (NORMETOEmail.testEmailAddressIsValid(imapSettings_forTest.username)) checkAddress = imapSettings_forTest.username;
                            else if (NORMETOEmail.testEmailAddressIsValid(imapSettings_forTest.fromEmail)) checkAddress = imapSettings_forTest.fromEmail;
                        }


                        //If IMAP credentials were not set, check SMTP credentials
                        if (string.IsNullOrEmpty(checkAddress)) {
                            Email smtpSettings_forTest = DirectMail.DirectMail_DataHandler_ValvaRel.MainDataHandler.SmtpSettings(false);
                            if (smtpSettings_forTest != null) {
                                if (NORMETOEmail.testEmailAddressIsValid(smtpSettings_forTest.username)) checkAddress = smtpSettings_forTest.username;
                                else if (NORMETOEmail.testEmailAddressIsValid(smtpSettings_forTest.fromEmail)) checkAddress = smtpSettings_forTest.fromEmail;
                            }
                        }

                        //If the credential address is one of the recipients, log it
                        if (!string.IsNullOrEmpty(checkAddress)) {
                            string tmpAddress = ValneVo.SearchList_GetFirstMatching(checkAddress, toAddressList, NORMETOString.CompareNormal());
                            if (tmpAddress != null) ValneVo.InsertIntoSortedList(ref employeeAddressesToLog, checkAddress, NORMETOString.CompareNormal());
                        }

                    } else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                        // Kno2 mode checks every address in the employee's Kno2 integration list
                        // and collects those that appear among the recipients. Their Address
                        // strings are then copied into employeeAddressesToLog.
                        List<Kno2_Address> kno2Address_eraseList = null;
                        if (NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList.NotNullOrEmpty()) {
                            foreach (var kno2Address in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList) {
                                var tmpString = ValneVo.SearchList_GetFirstMatching(kno2Address.Address, toAddressList, NORMETOString.CompareNormal());
                                if (tmpString != null) ValneVo.InsertIntoSortedList(ref kno2Address_eraseList, kno2Address, Kno2_Address.CompareAddress());
                            }
                        }
                        
                        if (kno2Address_eraseList.NotNullOrEmpty()) {
                            foreach (Kno2_Address kno2Address in kno2Address_eraseList) ValneVo.InsertIntoSortedList(ref employeeAddressesToLog, kno2Address.Address, NORMETOString.CompareNormal());
                        }
                    }

                    //If any of this employee's addresses were recipients, log the message as read by this employee
                    if (employeeAddressesToLog.NotNullOrEmpty()) {
                        // Inserts one Read action carrying the employee's empid, then one more
                        // Read action per matched address carrying directAddress. For example, two
                        // matching addresses produce three rows. The message_tableNumber and
                        // message_id fields tie each row to the message's source table and id.
                        DirectMail_Base_Message_User_Action addLog = null;
                        if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) addLog = new DirectMail.DirectMail_Message_User_Action();
                        else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) addLog = new Kno2_Message_User_Action();
                        addLog.message_tableNumber = msg.sourceTableNumber;
                        addLog.message_id = msg.id.Value;

                        addLog.actionType = DirectMail_Base_Message_User_Action.ActionType.Read;
                        addLog.userType = DirectMail_Base_Message_User_Action.UserType.Direct_Address;
                        addLog.empid = NORMETOAdmin.Admin.currentEmp.empid;
                        if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) addLog.sqlInsert<DirectMail.DirectMail_Message_User_Action>(true);
                        else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) addLog.sqlInsert<Kno2_Message_User_Action>(true);

                        // A fresh action object is created per address, so each sqlInsert writes
                        // its own row, with directAddress set and empid left unset.
                        foreach (string address in employeeAddressesToLog) {
                            addLog = null;
                            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) addLog = new DirectMail.DirectMail_Message_User_Action();
                            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) addLog = new Kno2_Message_User_Action();
                            addLog.message_tableNumber = msg.sourceTableNumber;
                            addLog.message_id = msg.id.Value;

                            addLog.actionType = DirectMail_Base_Message_User_Action.ActionType.Read;
                            addLog.userType = DirectMail_Base_Message_User_Action.UserType.Direct_Address;
                            addLog.directAddress = address;
                            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) addLog.sqlInsert<DirectMail.DirectMail_Message_User_Action>(true);
                            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) addLog.sqlInsert<Kno2_Message_User_Action>(true);
                        }
                    }
                }
            }
            #endregion

            //Select ComposeTp
            if (showComposeTp) {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                    tabCtrl.SelectedTab = composeTp;
                });
            }

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                //Remove loading ctrl
                for (int i = (this.Controls.Count - 1); i >= 0; i--) {
                    if (!(this.Controls[i] is LoadingProgressCtrl)) continue;

                    LoadingProgressCtrl tmpLpc = (LoadingProgressCtrl)this.Controls[i];
                    this.Controls.RemoveAt(i);
                }
            });

            // Errors are reported only after the loading controls are gone, and only when
            // errorTracker holds a fatal entry.
            if (NORMETOErrorTracker.containsFatalError(errorTracker)) {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                    CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                });
            }
        }
        #region ||-- Attachments Data Gridview --||
        /// <summary>
        /// Rebuilds composeTp_messageAttachmentList and rebinds attachments_dgv. For a saved
        /// message, database attachments replace the ones already listed, while listed attachments
        /// without an id are kept and appended. For example, a list [A(id 5), B(no id)] and a
        /// database result [A, C(id 6)] become [A, C, B]. For an unsaved message, the list is
        /// rebound unchanged.
        /// </summary>
        private void attachments_dgv_load() {
            //Un-bind attachments DataGridview
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                // The grid is unbound first, so it does not display the list while it is being
                // replaced.
                attachments_dgv.DataSource = null;
            });

            if (composeTp_message == null) {
                StringBuilder logSb = new StringBuilder();
                logSb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(logSb.ToString());

                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                    CustomMessageBox.ShowBox("Error", logSb.ToString(), true);
                });
                return;
            }

            //Load attachment data into contentAttachments lbx
            List<DirectMail_Base_MessageAttachment> savedAttachments = null;
            if (composeTp_message.id.HasValue) {
                //Get new composeTp_messageAttachmentList container
                List<DirectMail_Base_MessageAttachment> composeTp_messageAttachmentList_new = new List<DirectMail_Base_MessageAttachment>(composeTp_messageAttachmentList);
                List<DirectMail_Base_MessageAttachment> found_id = null;

                //Search for attachments that have not had thier id value assigned
                if (composeTp_messageAttachmentList_new.NotNullOrEmpty()) {
                    foreach (DirectMail_Base_MessageAttachment msgAttach in composeTp_messageAttachmentList_new) {
                        if (msgAttach.id.HasValue) continue;
                        ValneVo.Add(ref found_id, msgAttach);
                    }
                }
                // Only the working copy is cleared. The bound list is replaced in a single
                // assignment further down.
                composeTp_messageAttachmentList_new.Clear();   //Clear the original contentAttachments list

                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {      //DirectMail
                    //Get list of saved message attachments that were created when the messages were saved through composeTpOnSubmit
                    DirectMail.DirectMail_MessageAttachment.ListContainer tmpAttachmentListContainer = new DirectMail.DirectMail_MessageAttachment.ListContainer();
                    tmpAttachmentListContainer.select(composeTp_message.sourceTableNumber, composeTp_message.id.Value);
                    savedAttachments = tmpAttachmentListContainer.getNewList().CastToType<DirectMail.DirectMail_MessageAttachment, DirectMail_Base_MessageAttachment>();
                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                    Kno2_MessageAttachment.ListContainer tmpAttachmentListContainer = new Kno2_MessageAttachment.ListContainer();
                    tmpAttachmentListContainer.select(composeTp_message.sourceTableNumber, composeTp_message.id.Value);
                    savedAttachments = tmpAttachmentListContainer.getNewList().CastToType<Kno2_MessageAttachment, DirectMail_Base_MessageAttachment>();
                }

                //Re-add the attachments from the container
                ValneVo.AddRange(ref composeTp_messageAttachmentList_new, savedAttachments);

                //Re-add container values that were not loaded into the container
                ValneVo.AddRange(ref composeTp_messageAttachmentList_new, found_id);

                //Assign new composeTp_messageAttachmentList
                composeTp_messageAttachmentList = new BindingList<DirectMail_Base_MessageAttachment>(composeTp_messageAttachmentList_new);
            }

            //Rebind attachments DataGridview
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                attachments_dgv.DataSource = composeTp_messageAttachmentList;
            });

            //If the message was saved and came from XDM, generate xdm attachments from the xml attachments on a separate thread
            if (composeTp_message.id.HasValue && composeTp_message.origApp.Equals(DirectMail_Base_Message.OriginatingApplication.GarteLix) && savedAttachments.NotNullOrEmpty()) {
                lock (generateAndSaveXdmFilesFromXmlAttachments_task_lockObj) {
                    if (generateAndSaveXdmFilesFromXmlAttachments_task == null) generateAndSaveXdmFilesFromXmlAttachments_task = new DirectMail_Base_Task(false);

                    //Run a task for each individual attachment
                    foreach (DirectMail_Base_MessageAttachment savedAttachment in savedAttachments) {
                        DirectMail_Base_TaskData taskData = new DirectMail_Base_TaskData(
                            new NORMETOTaskData.TaskAction(DirectMail_Base_Task.generateAndSaveXdmFilesFromXmlAttachments),
                            new NORMETOTaskData.TaskCompleted(generateAndSaveXdmFilesFromXmlAttachments_completed),
                            DirectMail_Base_TaskData.Task.GenerateAndSaveXdmFilesFromXmlAttachments,
                            true, mode, composeTp_message, savedAttachment, (List<DirectMail_Base_MessageAttachment_Data>)null);
                        generateAndSaveXdmFilesFromXmlAttachments_task.runTask(taskData);
                    }
                }
            }
        }
        /// <summary>
        /// Callback for the generation tasks. It ignores null, foreign or cancelled task data. It
        /// also ignores empty results and results whose message id differs from the current
        /// composeTp_message. For example, a task started for message 10 is dropped if message 11
        /// has been opened since.
        /// </summary>
        private void generateAndSaveXdmFilesFromXmlAttachments_completed(NORMETOTaskData taskData) {
            //Check if task should have been cancelled
            if (taskData == null || !(taskData is DirectMail_Base_TaskData) || (taskData.threadWrap != null && taskData.threadWrap.cancelled())) return;
            DirectMail_Base_TaskData dmbTaskData = (DirectMail_Base_TaskData)taskData;

            //Check for a valid result
            if (!(dmbTaskData.newMessageAttachmentList.NotNullOrEmpty() && composeTp_message != null && dmbTaskData.Message != null &&
                NORMETOObject.CompareId().Compare(composeTp_message, dmbTaskData.Message) == 0)) return;

            //Check to see if the binding list has been intialized
            if (composeTp_messageAttachmentList == null) {
                // If no list exists yet, a new one is created and bound, so the results below have
                // a list to join.
                composeTp_messageAttachmentList = new BindingList<DirectMail_Base_MessageAttachment>();
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {
                    attachments_dgv.DataSource = composeTp_messageAttachmentList;    //Re-bind attachment DataGridView
                });
            }

            //Add new messageAttachments
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)delegate {   //BindingList cannot be edited outside the UI thread
                // New attachments are appended after the existing rows, and the binding updates
                // the grid.
                foreach (DirectMail_Base_MessageAttachment newAttachment in dmbTaskData.newMessageAttachmentList) {
                    composeTp_messageAttachmentList.Add(newAttachment);
                }
            });
        }
        #endregion
        #region ||-- Send ||
        /// <summary>
        /// Copies the compose controls into a message for sending. The shown message is changed in
        /// place; otherwise a new one is created with origin GarteLix.
        /// </summary>
        private DirectMail_Base_Message composeTp_setMessageData() {
            // Reusing composeTp_message keeps its id, draft flags and origin. Only a missing
            // message gets a new object of the mode's type.
            DirectMail_Base_Message msg = null;
            if (composeTp_message != null) msg = composeTp_message;
            else {
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) msg = new DirectMail.DirectMail_Message();
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) msg = new Kno2_Message();
                msg.origApp = DirectMail_Base_Message.OriginatingApplication.GarteLix;
            }

            //// Message Data
            #region - From -
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) msg.fromAddress = from_cmbBx.Text;
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) msg.fromAddress = ((Kno2_Address)from_cmbBx.SelectedItem).Address;
            #endregion
            #region - To -
            // Both recipient lists are built from the To grid's rows, skipping rows with an empty
            // Address, and are kept sorted by address. For example, rows "b@x", "a@x" and an empty
            // row yield ["a@x", "b@x"]. With no usable rows, both lists stay null.
            List<string> toAddressList = null;
            List<Contact_Small> toAddressContactSmallList = null;
            if (to_dgv_dt.NotNullOrEmpty()) {
                foreach (DataRow dr in to_dgv_dt.Rows) {
                    string tmpAddress = dr.getStringValueForColumn("Address");
                    if (string.IsNullOrEmpty(tmpAddress)) continue;
                    string tmpCd = dr.getStringValueForColumn("ContactDesc");

                    ValneVo.InsertIntoSortedList(ref toAddressList, tmpAddress, NORMETOString.CompareNormal());
                    // Contact_Small pairs each address with that row's ContactDesc.
                    ValneVo.InsertIntoSortedList(ref toAddressContactSmallList, new Contact_Small(tmpAddress, tmpCd), Contact_Small.CompareAddress());
                }
            }
            msg.toAddressList = toAddressList;
            msg.toAddressContactSmallList = toAddressContactSmallList;
            #endregion
            #region - Subject and Body -
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) msg.subject = subject_tb.Text;
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                // A Kno2 subject is the selected release type's name. If nothing is selected, the
                // message keeps its previous subject. Priority always follows the urgent checkbox.
                if (subject_cmbBx.SelectedItem != null && subject_cmbBx.SelectedItem is Kno2_ReleaseType) msg.subject = ((Kno2_ReleaseType)subject_cmbBx.SelectedItem).name;
                ((Kno2_Message)msg).priority = (isUrgent_cb.Checked ? Priority.HIGH : Priority.NORMAL);
            }
            msg.body = body_rtb.Text;
            #endregion
            #region - Patient/Recipient -
            // The demographics are copied from the selected patient, and patientId is acctid as
            // text.
            if (composeTp_selectedPatient != null) {
                msg.acctid = composeTp_selectedPatient.acctid; 

                //patient demographic data
                msg.patientId = composeTp_selectedPatient.acctid.ToString();
                msg.patientFirstName = composeTp_selectedPatient.patient_first_name;
                // The middle name falls back to the middle initial when the full middle name is
                // empty.
                if (!string.IsNullOrEmpty(composeTp_selectedPatient.patient_middle_name)) msg.patientMiddleName = composeTp_selectedPatient.patient_middle_name;
                else if (!string.IsNullOrEmpty(composeTp_selectedPatient.PatientMiddleInitial.ToString())) msg.patientMiddleName = composeTp_selectedPatient.PatientMiddleInitial.ToString();
                msg.patientGender = composeTp_selectedPatient.patient_sex.ToString();
                // Birth date is set only when the patient has one. Otherwise, the message keeps
                // its earlier value.
                if (composeTp_selectedPatient.birthday.HasValue) msg.patientBirthDate = composeTp_selectedPatient.birthday.Value;
                msg.patientZip = composeTp_selectedPatient.patient_zip;
            }
            else {
                // Without a selected patient, the message is unlinked: acctid becomes 0 and every
                // demographic field is cleared.
                msg.acctid = 0;

                //patient demographic data
                msg.patientId = null;
                msg.patientFirstName = null;
                msg.patientMiddleName = null;
                msg.patientGender = null;
                msg.patientBirthDate = null;
                msg.patientZip = null;
            }
            #endregion

            return msg;
        }
        #endregion
        #endregion
    }
}
