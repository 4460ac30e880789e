/*
 * Composes and sends messages from this form in either DirectMail or Kno2 mode, and reloads
 * contacts before and after a send. Each button handler does its work on a background task and
 * passes a LoadingProgressCtrl in the task's control list, so the completion callback can find
 * that control again. Clicking new retrieves contacts, then new_btn_Click_complete opens an empty
 * message. Clicking send validates the inputs, builds the message and its attachment identifiers,
 * and runs the send task. send_complete then retrieves contacts again, and send_complete_2 reloads
 * the message list and the composed message. If a step is cancelled or hits a fatal error, its
 * callback removes the progress control and ends the chain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;
using normeto.opti.utilities;
using CNI_Interface;
using ZenviBex;
using VelteRix;
using Kno2.ApiTestClient.Core.Resources;

namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : Form, IDirectMail_Base_View
    {
        /// <summary>
        /// Builds the request for a Kno2 send from the compose controls and the selected patient.
        /// Its only caller here is send_btn_Click in Kno2 mode. That caller runs it after
        /// validation has confirmed a From item, a Subject combo item and at least one To address,
        /// which the casts below depend on.
        /// </summary>
        private Kno2.ApiTestClient.Core.Resources.MessageResource composeTp_kno2_generateMessageResource()
        {
            Kno2.ApiTestClient.Core.Resources.MessageResource messageResource       = new Kno2.ApiTestClient.Core.Resources.MessageResource();
            // A null SelectedItem throws NullReferenceException here, and an item of any other
            // type throws InvalidCastException.
            messageResource.FromAddress = ((Kno2_Address)from_cmbBx.SelectedItem).Address;
            // Starts as null and is passed by ref to the insert helper. If the table is empty or
            // every Address cell is blank, nothing is inserted.
            List<string> kno2_address_list                                          = null;
            if (EvvoNixTable.NotNullOrEmpty(to_dgv_dt))
            {
                foreach (DataRow row in to_dgv_dt.Rows)
                {
                    string kno2_address                                             = EvvoNixRow.getStringValueForColumn(row, "Address");

                    // Rows with an empty Address are skipped, so they never add an empty entry to
                    // the recipient string.
                    if (String.IsNullOrEmpty(kno2_address)) continue;
                    ValneVo.InsertIntoSortedList(ref kno2_address_list, kno2_address, NORMETOString.CompareNormal());
                }
            }

            // Recipients are joined with ";" in the order kept by NORMETOString.CompareNormal. Two
            // addresses become a single "first;second" string with no trailing separator.
            messageResource.ToAddress                                               = NORMETOString.getStrFromList(kno2_address_list, ";");
            // In Kno2 mode the subject is the name of the release type picked in the combo box,
            // not free text.
            messageResource.Subject                                                 = ((Kno2_ReleaseType)subject_cmbBx.SelectedItem).name;
            messageResource.Body                                                    = body_rtb.Text;
            messageResource.IsUrgent                                                = isUrgent_cb.Checked;
            // One checkbox drives two fields: checked gives IsUrgent true and Priority.High, and
            // unchecked gives false and Priority.Normal.
            messageResource.Priority                                                = isUrgent_cb.Checked ? Priority.High : Priority.Normal;

            // With no patient selected, PatientName and Patient are left at the values the new
            // MessageResource starts with.
            if (composeTp_selectedPatient != null)
            {
                // Receives the audit wrapper that getName hands back through its out parameter.
                // The wrapper is not used after the call.
                AuditLog_RecordAction.AddWrapper _auditLogAddWrpr                   = null;
                messageResource.PatientName                                         = composeTp_selectedPatient.getName(out _auditLogAddWrpr);
                messageResource.Patient                                             = new Kno2.ApiTestClient.Core.Resources.Patient();
                // The account id is sent as its string form and serves as the patient identifier.
                messageResource.Patient.PatientId                                   = composeTp_selectedPatient.acctid.ToString();
                messageResource.Patient.FirstName                                   = composeTp_selectedPatient.patient_first_name;
                                                                                      
                // The full middle name is used first. If it is empty, the string form of the
                // middle initial is used when that is non-empty. If both are empty, MiddleName is
                // not set.
                if (!String.IsNullOrEmpty(composeTp_selectedPatient.patient_middle_name)) messageResource.Patient.MiddleName = composeTp_selectedPatient.patient_middle_name;
                else if (!String.IsNullOrEmpty(composeTp_selectedPatient.PatientMiddleInitial.ToString())) messageResource.Patient.MiddleName = composeTp_selectedPatient.PatientMiddleInitial.ToString();

                messageResource.Patient.LastName                                    = composeTp_selectedPatient.patient_last_name;
                messageResource.Patient.Suffix                                      = composeTp_selectedPatient.patient_suffix;
                // The sex value is sent through its ToString form.
                messageResource.Patient.Gender                                      = composeTp_selectedPatient.patient_sex.ToString();
                // The birth date is formatted as a four-digit year, two-digit month and two-digit
                // day joined by dashes. With no birthday, BirthDate is not set.
                if (composeTp_selectedPatient.birthday.HasValue) messageResource.Patient.BirthDate = composeTp_selectedPatient.birthday.Value.ToString("yyyy-MM-dd");
                messageResource.Patient.Zip                                         = composeTp_selectedPatient.patient_zip;
            }

            return messageResource;
        }

        /// <summary>
        /// Refreshes contacts for the current mode before a new message is opened. The rest of the
        /// work happens in new_btn_Click_complete once the task ends.
        /// </summary>
        private void new_btn_Click(object sender, EventArgs e)
        {
            LoadingProgressCtrl loadingProgressCtrl                                 = null;
            // The invoke is synchronous, so loadingProgressCtrl has been assigned by the time the
            // TaskData below captures it. Otherwise the control list would hold null and the
            // callback could not find the control to remove.
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
                {
                    loadingProgressCtrl                                             = new LoadingProgressCtrl();
                    loadingProgressCtrl.Dock                                        = DockStyle.Fill;

                    Controls.Add(loadingProgressCtrl);
                    loadingProgressCtrl.BringToFront();
                }));

            #region Retrieve Contacts

            // A mode other than DirectMail or Kno2 starts no task, so new_btn_Click_complete is
            // not called.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                DirectMail_Task                                                     _dmTask                         = new DirectMail_Task(true);
                // The lock objects and containers come from the shared main data handler, so the
                // retrieved contacts land in the same collections that the rest of the program
                // reads.
                DirectMail_Task.TaskData                                            _dmTaskDt                       = new DirectMail_Task.TaskData(DirectMail_Task.retrieveContacts,
                                                                                                                            DirectMail_Task.taskCompleted,
                                                                                                                            DirectMail_Task.Task.RetrieveContacts,
                                                                                                                            true,
                                                                                                                            DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                                                                                                                            DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                                                                                                                            DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                                                                                                                            DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                                                                                                                            new_btn_Click_complete,
                                                                                                                            new List<object>(new object[] { loadingProgressCtrl }));
                    _dmTask.runTask(_dmTaskDt);
                }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                Kno2_Task                                                           kno2Task                        = new Kno2_Task(true);
                // Kno2 mode also passes the rolodex and extended contact lists with their own
                // locks, in addition to the lists DirectMail mode uses.
                Kno2_Task.TaskData                                                  kno2TaskDt                      = new Kno2_Task.TaskData(Kno2_Task.retrieveContacts,
                                                                                                                            Kno2_Task.taskCompleted,
                                                                                                                            Kno2_Task.Task.RetrieveContacts,
                                                                                                                            true,
                                                                                                                            Kno2_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                                                                                                                            Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                                                                                                                            Kno2_DataHandler_ValvaRel.MainDataHandler.contactRolodexList_lockObj,
                                                                                                                            Kno2_DataHandler_ValvaRel.MainDataHandler.ContactRolodexList,
                                                                                                                            Kno2_DataHandler_ValvaRel.MainDataHandler.contactExtendedList_lockObj,
                                                                                                                            Kno2_DataHandler_ValvaRel.MainDataHandler.ContactExtendedList,
                                                                                                                            Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                                                                                                                            Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                                                                                                                            new_btn_Click_complete,
                                                                                                                            new List<object>(new object[] { loadingProgressCtrl }));
                    kno2Task.runTask(kno2TaskDt);
                }
            #endregion Retrieve Contacts

        }

        /// <summary>
        /// Runs when the contact retrieval started by new_btn_Click finishes. It recovers the
        /// progress control from data.ctrlList, where new_btn_Click put it.
        /// </summary>
        private void new_btn_Click_complete(NORMETOTaskData data)
        {
            LoadingProgressCtrl loadingProgressCtrl                                 = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);
            // Cancellation is read from the task's thread wrapper, and failure from whether the
            // error tracker holds a fatal error.
            bool cancelledByUser                                                    = ThreadWrapper.cancelledByUser(data.threadWrap);
            bool error                                                              = NORMETOErrorTracker.containsFatalError(data.errorTracker);

            // On cancellation the progress control is removed without a message. On a fatal error
            // it is removed and the error text is shown. On success loadMessage is called with a
            // null message, which opens the blank compose view.
            if (cancelledByUser || error)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
                    {
                        Controls.Remove(loadingProgressCtrl);
                        BasicUtilities.Dispose(loadingProgressCtrl);

                        // The box appears only for an error without cancellation, so a task
                        // cancelled by the user shows nothing even if errors were recorded.
                        if (!cancelledByUser && error) CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                    }));
            }
            else loadMessage(null, false);
        }

        /// <summary>
        /// Validates the compose fields, then builds the message and starts the send task for the
        /// current mode. The chain continues in send_complete.
        /// </summary>
        private void send_btn_Click(object sender, EventArgs e)
        {
            #region Validity Check

            // The checks below do not return early. Every failed check is added to this one
            // tracker, so several problems appear together in a single warning.
            NORMETOErrorTracker                                                         errorTracker                    = new NORMETOErrorTracker();
            // Marking these entries as fatal is what makes ContainsFatalError true, which stops
            // the send further down.
            if (from_cmbBx.SelectedItem == null) NORMETOErrorTracker.addStr(ref errorTracker, "From address is missing", true);

            // Built the same way as in composeTp_kno2_generateMessageResource, but used here only
            // to count recipients. A To table whose Address cells are all blank fails the check.
            List<string> kno2_address_list                                          = null;
            if (EvvoNixTable.NotNullOrEmpty(to_dgv_dt))
            {
                foreach (DataRow row in to_dgv_dt.Rows)
                {
                    string kno2_address                                             = EvvoNixRow.getStringValueForColumn(row, "Address");

                    if (String.IsNullOrEmpty(kno2_address)) continue;
                    ValneVo.InsertIntoSortedList(ref kno2_address_list, kno2_address, NORMETOString.CompareNormal());
                }
            }
            if (!ValneVo.NotNullOrEmpty(kno2_address_list)) NORMETOErrorTracker.addStr(ref errorTracker, "No valid to addresses included", true);

            // The subject comes from a different control in each mode. DirectMail mode uses the
            // free-text box, and Kno2 mode uses the combo box that
            // composeTp_kno2_generateMessageResource later reads.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                if (subject_tb.Text.Equals(String.Empty)) NORMETOErrorTracker.addStr(ref errorTracker, "Subject is missing", true);
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                if (subject_cmbBx.SelectedItem == null) NORMETOErrorTracker.addStr(ref errorTracker, "Subject is missing", true);
            }
            // The comparison is exact, so a body made only of spaces or line breaks passes the
            // check.
            if (body_rtb.Text.Equals(String.Empty)) NORMETOErrorTracker.addStr(ref errorTracker, "Body is missing", true);

            // One warning lists every collected problem, and nothing is sent.
            if (errorTracker.ContainsFatalError)
            {
                CustomMessageBox.ShowBox("Warning", errorTracker.ErrorMsg, true);
                return;
            }

            #endregion Validity Check

            #region Generate Message

            // The message is later cast to DirectMail_Message or Kno2_Message to match the mode,
            // so its runtime type must match the mode or the cast throws InvalidCastException.
            DirectMail_Base_Message message                                         = composeTp_setMessageData();
            message.isRequestForSummaryofCareCcd                                    = isRequestForSocCcd_cb.Checked;

            // The identifier list is reset to null and rebuilt through ValneVo.Add by ref. With no
            // attachments it stays null.
            message.attachmentIdentList                                                 = null;
            // Each attachment produces one identifier, in the order of the attachment list.
            if (ValneVo.NotNullOrEmpty(composeTp_messageAttachmentList))
            {
                foreach (DirectMail_Base_MessageAttachment item in composeTp_messageAttachmentList)
                {
                    string doc_type                                                 = null;
                    // Only Kno2 attachments carry a document type. In DirectMail mode the
                    // identifier gets null, and in Kno2 mode every item must be a
                    // Kno2_MessageAttachment for the cast to succeed.
                    if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) doc_type    = ((Kno2_MessageAttachment)item).documentType;

                    // The identifier keeps only the file name, the type and the byte size. The
                    // attachments themselves go to the task separately through the cast attachment
                    // list.
                    DirectMail_Base_MessageAttachment_Identifier identifier         = new DirectMail_Base_MessageAttachment_Identifier(item.fileName,
                                                                                         doc_type,
                                                                                         item.sizeInBytes);
                    ValneVo.Add(ref message.attachmentIdentList, identifier);
                }
            }

            // The progress control is created and added here in the handler, before the task
            // starts. It travels in the task's control list so the callbacks can remove it.
            LoadingProgressCtrl loadingProgressCtrl                                 = new LoadingProgressCtrl();
            loadingProgressCtrl.Dock                                                = DockStyle.Fill;

            Controls.Add(loadingProgressCtrl);
            loadingProgressCtrl.BringToFront();

            #endregion Generate Message

            #region Send Message

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                DirectMail_Task dmTask                                              = new DirectMail_Task(true);
                // The binding list of attachments is copied to a plain list, then cast element by
                // element to DirectMail_MessageAttachment for the DirectMail task.
                DirectMail_Task.TaskData dmTaskData                                 = new DirectMail_Task.TaskData(DirectMail_Task.sendMessage,
                                                                                        DirectMail_Task.taskCompleted,
                                                                                        DirectMail_Task.Task.SendMessage,
                                                                                        true,
                                                                                        (DirectMail_Message)message,
                                                                                        ValneVo.CastToType<DirectMail_Base_MessageAttachment, DirectMail_MessageAttachment>(NORMETOBindingListUtil.ToList(composeTp_messageAttachmentList)),
                                                                                        send_complete,
                                                                                        new List<object>(new object[] { loadingProgressCtrl }));
                dmTask.runTask(dmTaskData);
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                // Kno2 mode sends both the cast Kno2_Message and the MessageResource built from
                // the current controls, along with the attachments cast to Kno2_MessageAttachment.
                MessageResource kno2_message                                        = composeTp_kno2_generateMessageResource();
                Kno2_Task kno2Task                                                  = new Kno2_Task(true);
                Kno2_Task.TaskData kno2TaskData                                     = new Kno2_Task.TaskData(Kno2_Task.sendMessage,
                                                                                        Kno2_Task.taskCompleted,
                                                                                        Kno2_Task.Task.SendMessage,
                                                                                        true,
                                                                                        (Kno2_Message)message,
                                                                                        kno2_message,
                                                                                        ValneVo.CastToType<DirectMail_Base_MessageAttachment, Kno2_MessageAttachment>(NORMETOBindingListUtil.ToList(composeTp_messageAttachmentList)),
                                                                                        send_complete,
                                                                                        new List<object>(new object[] { loadingProgressCtrl }));
                kno2Task.runTask(kno2TaskData);
            }

            #endregion Send Message
        }

        /// <summary>
        /// Runs after the send task. On success it starts a second contact retrieval that reports
        /// to send_complete_2, and it passes the same progress control along so that control stays
        /// in place across both tasks.
        /// </summary>
        private void send_complete(NORMETOTaskData data)
        {
            LoadingProgressCtrl loadingProgressCtrl                                 = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);
            bool cancelledByUser                                                    = ThreadWrapper.cancelledByUser(data.threadWrap);
            bool error                                                              = NORMETOErrorTracker.containsFatalError(data.errorTracker);

            // A cancelled or failed send ends the chain here. Contacts are not refreshed and the
            // messages are not reloaded.
            if (cancelledByUser || error)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
                {
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);

                    if (!cancelledByUser && error) CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                }));
                return;
            }

            #region Retrieve Contacts

            // As in new_btn_Click, a mode that is neither DirectMail nor Kno2 starts no task, so
            // send_complete_2 is not reached.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                DirectMail_Task dmTask                                              = new DirectMail_Task(true);
                // These are the same task and containers as in new_btn_Click, except that the
                // fourth argument is false here where new_btn_Click passes true. What that flag
                // does is decided inside TaskData.
                DirectMail_Task.TaskData dmTaskData                                 = new DirectMail_Task.TaskData(
                                                                                          DirectMail_Task.retrieveContacts,
                                                                                          DirectMail_Task.taskCompleted,
                                                                                          DirectMail_Task.Task.RetrieveContacts,
                                                                                          false,
                                                                                          DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                                                                                          DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                                                                                          DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                                                                                          DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                                                                                          send_complete_2,
                                                                                          new List<object>(new object[] { loadingProgressCtrl }));
                dmTask.runTask(dmTaskData);
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                Kno2_Task kno2Task                                                  = new Kno2_Task(true);
                Kno2_Task.TaskData kno2TaskData                                     = new Kno2_Task.TaskData(
                                                                                          Kno2_Task.retrieveContacts,
                                                                                          Kno2_Task.taskCompleted,
                                                                                          Kno2_Task.Task.RetrieveContacts,
                                                                                          false,
                                                                                          Kno2_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                                                                                          Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                                                                                          Kno2_DataHandler_ValvaRel.MainDataHandler.contactRolodexList_lockObj,
                                                                                          Kno2_DataHandler_ValvaRel.MainDataHandler.ContactRolodexList,
                                                                                          Kno2_DataHandler_ValvaRel.MainDataHandler.contactExtendedList_lockObj,
                                                                                          Kno2_DataHandler_ValvaRel.MainDataHandler.ContactExtendedList,
                                                                                          Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                                                                                          Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                                                                                          send_complete_2,
                                                                                          new List<object>(new object[] { loadingProgressCtrl }));
                kno2Task.runTask(kno2TaskData);
            }

            #endregion Retrieve Contacts
        }

        /// <summary>
        /// The last step of the send chain, run after contacts are retrieved again. It reloads the
        /// message list and then the composed message.
        /// </summary>
        private void send_complete_2(NORMETOTaskData data)
        {
            LoadingProgressCtrl loadingProgressCtrl                                 = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);
            bool cancelledByUser                                                    = ThreadWrapper.cancelledByUser(data.threadWrap);
            bool error                                                              = NORMETOErrorTracker.containsFatalError(data.errorTracker);

            // Failure handling matches the earlier callbacks: the progress control is removed, and
            // an error message is shown only when the user did not cancel.
            if (cancelledByUser || error)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
                {
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);

                    if (!cancelledByUser && error) CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                }));
                return;
            }

            #region Refresh Messages ReLoad

            // The message list is reloaded from the finished task's data before the single message
            // is loaded, so the list is current when the message is shown again.
            loadMessages(data);
            // composeTp_message is passed here, unlike the null passed in new_btn_Click_complete,
            // so the message just sent is loaded again instead of a blank compose view.
            loadMessage(composeTp_message, false);

            #endregion Refresh Messages ReLoad
        }
    }
}
