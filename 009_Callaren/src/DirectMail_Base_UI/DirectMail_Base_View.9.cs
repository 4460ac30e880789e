/*
 * Handles the status log, draft saving, deletion and clearing of this form's compose tab. Every
 * step works on the shared composeTp_message and composeTp_messageAttachmentList fields. The mode
 * field picks either the DirectMail or the Kno2 concrete type for every table read or write.
 * Saving runs in a fixed order: the message row first, then each new attachment row, then that
 * attachment's data rows, because each later row needs the id written by the one before it. After
 * a save or delete, the handlers call loadMessage and then loadMessages(null).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CNI_Interface;
using normeto.libs;
using normeto.libs.DirectMail_Base;
using normeto.opti.utilities;
using normeto.libs.Kno2;
using ZenviBex;
using VelteRix;
using static normeto.libs.NORMETOAdmin;
using normeto.libs.DirectMail;

namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : Form, IDirectMail_Base_View
    {
        #region composeTp_status

        /// <summary>
        /// Fills log_lv with one row per log entry of the message open in the compose tab. Column
        /// one is the created time and column two the detail text. Employee and patient names are
        /// resolved from lists loaded once, not by a query per row.
        /// </summary>
        private void reload_log_lv()
        {
            // A message without an id has no log rows to select, so the method returns before
            // log_lv.Items.Clear() and the list keeps whatever it showed before.
            if (composeTp_message is null || !composeTp_message.id.HasValue)
            {
                return;
            }

            List<DirectMail_Base_Message_Log> listRaw = null;
            // mode decides which log table is read; if mode is neither value, listRaw stays null
            // and the list below is simply cleared.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                DirectMail_Message_Log.ListContainer listCont = new DirectMail_Message_Log.ListContainer();
                listCont.select(composeTp_message.sourceTableNumber, composeTp_message.id.Value);
                // Casting to the base log type lets the rest of the method treat DirectMail and
                // Kno2 logs the same way.
                listRaw = ValneVo.CastToType<DirectMail_Message_Log, DirectMail_Base_Message_Log>(listCont.getNewList());
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                Kno2_Message_Log.ListContainer listCont = new Kno2_Message_Log.ListContainer();
                listCont.select(composeTp_message.sourceTableNumber, composeTp_message.id.Value);
                listRaw = ValneVo.CastToType<Kno2_Message_Log, DirectMail_Base_Message_Log>(listCont.getNewList());
            }
            // Clearing happens even when no logs came back, so an empty result leaves an empty
            // list rather than stale rows.
            log_lv.Items.Clear();
            if (ValneVo.NotNullOrEmpty<DirectMail_Base_Message_Log>(listRaw))
            {
                // Rows are sorted with CompareCreatedDate and then reversed, so they are shown in
                // the opposite order to that comparer.
                ValneVo.Sort<DirectMail_Base_Message_Log>(ref listRaw, NORMETOObject.CompareCreatedDate());
                ValneVo.reverse<DirectMail_Base_Message_Log>(listRaw);
                // Employees are loaded once here and searched by empid for each log row below.
                List<Employee> employees = Admin.AppDataCont.getEmployees(false, false);
                List<Patient> patients = null;
                List<int> patientAcctids = null;
                // Collects the acctid of each log that refers to a patient into a sorted list. For
                // logs with acctid 7, 0 and 3, the 0 is skipped and only 3 and 7 are collected.
                foreach (DirectMail_Base_Message_Log log in listRaw)
                {
                    if (log.acctid > 0)
                    {
                        ValneVo.InsertIntoSortedList<int>(ref patientAcctids, log.acctid, NORMETOInt.CompareNormal(), false);
                    }
                }
                // Patients are queried only when at least one log refers to one; otherwise
                // patients stays null, and the patient lookup below is reached only for logs with
                // acctid > 0, which cannot happen in that case.
                if (ValneVo.NotNullOrEmpty<int>(patientAcctids))
                {
                    // Each column is looked up by name in Patient.SqlColumnListStatic, so the
                    // patient select fetches only the acctid and the three name columns.
                    SqlColumnCollection colCollec = new SqlColumnCollection();
                    SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                    colCollec.setColumn(col);
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("patient_last_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                    colCollec.setColumn(col);
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("patient_first_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                    colCollec.setColumn(col);
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("patient_middle_name"), Patient.SqlColumnListStatic, SqlColumn.CompareName());
                    colCollec.setColumn(col);

                    Patient.ListContainer listCont = new Patient.ListContainer();
                    listCont.select(colCollec, patientAcctids, null);
                    patients = listCont.getNewList();
                    // Sorted by acctid, the same key that CompareAcctid uses below to find each
                    // log's patient.
                    ValneVo.Sort<Patient>(ref patients, NORMETOObject.CompareAcctid());
                }
                List<ListViewItem> log_lvItems = new List<ListViewItem>();
                foreach (DirectMail_Base_Message_Log log in listRaw)
                {
                    string[] log_lvItemArrStr = new string[2];
                    // The time is shown as month/day/year with a 12-hour clock and AM/PM.
                    log_lvItemArrStr[0] = log.createdDateTime.Value.ToString("MM/dd/yyyy hh:mm tt");
                    StringBuilder log_lvItemStrBldr = new StringBuilder();
                    // The detail text is built as "employee name - message - patient name
                    // (acctid)", and each part appears only when its data is present.
                    if (log.empid > 0)
                    {
                        Employee targetEmp = new Employee();
                        targetEmp.empid = log.empid;
                        Employee empMatch = ValneVo.SearchList_GetFirstMatching<Employee>(targetEmp, employees, Employee.CompareEmpid());
                        if (!(empMatch is null))
                        {
                            log_lvItemStrBldr.Append(empMatch.getProName()).Append(" - ");
                        }
                    }
                    if (!(log.log_message is null))
                    {
                        log_lvItemStrBldr.Append(log.log_message);
                    }
                    // Example: a log with empid 0, message "Sent", acctid 12 and no matching
                    // patient gives "Sent - (12)". The " - " is appended before the patient
                    // lookup, so the separator appears even without a name.
                    if (log.acctid > 0)
                    {
                        Patient targetPatient = new Patient();
                        targetPatient.acctid = log.acctid;
                        Patient patientMatch = ValneVo.SearchList_GetFirstMatching<Patient>(targetPatient, patients, Patient.CompareAcctid());
                        AuditLog_RecordAction.AddWrapper auditLog_RecordActionAddWrapper = null;
                        log_lvItemStrBldr.Append(" - ");
                        if (!(patientMatch is null))
                        {
                            log_lvItemStrBldr.Append(patientMatch.getName(out auditLog_RecordActionAddWrapper)).Append(" ");
                        }
                        log_lvItemStrBldr.Append("(").Append(log.acctid).Append(")");
                    }
                    log_lvItemArrStr[1] = log_lvItemStrBldr.ToString();
                    ListViewItem log_lvItem = new ListViewItem(log_lvItemArrStr);
                    log_lvItems.Add(log_lvItem);
                }
                // All rows are added in one AddRange call after they are built, not one by one.
                log_lv.Items.AddRange(log_lvItems.ToArray());
            }
        }

        #endregion


        #region directMail_Storage_tp_data

        #endregion


        #region directMail_Storage_tp_events

        /// <summary>
        /// Saves the compose tab contents as a draft. It inserts the message or updates it, inserts
        /// any attachments not yet stored together with their data rows, and then reloads the
        /// views. Any failed step logs the error, shows it in a box and returns, leaving the rows
        /// written so far in place.
        /// </summary>
        private void saveAsDraft_btn_Click(object sender, EventArgs e)
        {
            DirectMail_Base_Message saveMsg = composeTp_setMessageData();
            saveMsg.isDraft = true;
            saveMsg.complete = true;
            // The identifier list is reset and then rebuilt from the attachments currently in the
            // grid, so it lists exactly those files by name, document type and size.
            saveMsg.attachmentIdentList = null;

            if (ValneVo.NotNullOrEmpty(this.composeTp_messageAttachmentList))
            {
                foreach (DirectMail_Base_MessageAttachment composeTp_messageAttachment in this.composeTp_messageAttachmentList)
                {
                    string documentType = null;
                    // Only Kno2 attachments carry a document type; for DirectMail attachments the
                    // identifier gets null.
                    if (composeTp_messageAttachment is Kno2_MessageAttachment)
                    {
                        documentType = ((Kno2_MessageAttachment)(object)composeTp_messageAttachment).documentType;
                    }
                    DirectMail_Base_MessageAttachment_Identifier ident = new DirectMail_Base_MessageAttachment_Identifier(composeTp_messageAttachment.fileName, documentType, composeTp_messageAttachment.sizeInBytes);
                    ValneVo.Add<DirectMail_Base_MessageAttachment_Identifier>(ref saveMsg.attachmentIdentList, ident);
                }
            }

            // A message with no id has never been stored, so it is inserted; one with an id is
            // updated in place.
            if (!saveMsg.id.HasValue)
            {
                bool insert_successful = false;
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    insert_successful = saveMsg.sqlInsert<DirectMail_Message>(false);
                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    insert_successful = saveMsg.sqlInsert<Kno2_Message>(false);
                }
                if (!insert_successful)
                {
                    StringBuilder errStrBldr = new StringBuilder();
                    errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: failed to insert Message row");
                    NORMETOLog.printToLog(errStrBldr.ToString());
                    CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                    return;
                }
            }
            else
            {
                bool update_successful = false;
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    update_successful = saveMsg.sqlUpdate<DirectMail_Message>(false);
                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    update_successful = saveMsg.sqlUpdate<Kno2_Message>(false);
                }
                if (!update_successful)
                {
                    StringBuilder errStrBldr = new StringBuilder();
                    errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: failed to update Message row");
                    NORMETOLog.printToLog(errStrBldr.ToString());
                    CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                    return;
                }
            }

            // Attachments are written only after the message save, because each one needs
            // saveMsg.id. Reading saveMsg.id.Value here means a successful insert is expected to
            // have set that id.
            if (ValneVo.NotNullOrEmpty(this.composeTp_messageAttachmentList))
            {
                foreach (DirectMail_Base_MessageAttachment composeTp_messageAttachment in this.composeTp_messageAttachmentList)
                {
                    // Attachments that already have an id were stored by an earlier save, so
                    // saving the same draft again does not insert them a second time.
                    if (composeTp_messageAttachment.id.HasValue)
                    {
                        continue;
                    }
                    // Links the attachment to the saved message through its table number and id
                    // before the attachment is inserted.
                    composeTp_messageAttachment.message_tableNumber = saveMsg.sourceTableNumber;
                    composeTp_messageAttachment.message_id = saveMsg.id.Value;
                    composeTp_messageAttachment.complete = true;

                    bool att_insert_successful = false;
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    {
                        att_insert_successful = composeTp_messageAttachment.sqlInsert<DirectMail_MessageAttachment>(false);
                    }
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        att_insert_successful = composeTp_messageAttachment.sqlInsert<Kno2_MessageAttachment>(false);
                    }
                    if (!att_insert_successful)
                    {
                        StringBuilder errStrBldr = new StringBuilder();
                        errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: failed to insert Message Attachment row");
                        NORMETOLog.printToLog(errStrBldr.ToString());
                        CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                        return;
                    }

                    // generateFrom derives the data rows for the attachment just inserted; a null
                    // or empty result counts as a failure and stops the save.
                    List<DirectMail_Base_MessageAttachment_Data> att_data_list = null;
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    {
                        att_data_list = ValneVo.CastListToBase<DirectMail_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>(DirectMail_Base_MessageAttachment_Data.generateFrom<DirectMail_MessageAttachment, DirectMail_MessageAttachment_Data>((DirectMail_MessageAttachment)(object)composeTp_messageAttachment));
                    }
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        att_data_list = ValneVo.CastListToBase<Kno2_MessageAttachment_Data, DirectMail_Base_MessageAttachment_Data>(DirectMail_Base_MessageAttachment_Data.generateFrom<Kno2_MessageAttachment, Kno2_MessageAttachment_Data>((Kno2_MessageAttachment)(object)composeTp_messageAttachment));
                    }
                    if (!ValneVo.NotNullOrEmpty<DirectMail_Base_MessageAttachment_Data>(att_data_list))
                    {
                        StringBuilder errStrBldr = new StringBuilder();
                        errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: failed to generate Message Attachment Data for Attachment");
                        NORMETOLog.printToLog(errStrBldr.ToString());
                        CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                        return;
                    }

                    foreach (DirectMail_Base_MessageAttachment_Data att_data in att_data_list)
                    {
                        att_data.complete = true;

                        bool att_data_insert_successful = false;
                        if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                        {
                            att_data_insert_successful = att_data.sqlInsert<DirectMail_MessageAttachment>(true);
                        }
                        else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                        {
                            att_data_insert_successful = att_data.sqlInsert<Kno2_MessageAttachment>(true);
                        }
                        if (!att_data_insert_successful)
                        {
                            StringBuilder errStrBldr = new StringBuilder();
                            errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: failed to insert Message Attachment Data row");
                            NORMETOLog.printToLog(errStrBldr.ToString());
                            CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                            return;
                        }
                    }
                }
            }

            // Reloads the compose tab with the saved message, which now has an id, and then
            // reloads the message list.
            loadMessage(saveMsg, false);
            loadMessages(null);

        }

        /// <summary>
        /// Checks that a stored message is open and then shows a delete menu at the cursor. "For
        /// all" is always offered. "For me" and "For receiving addresses" are added only for a
        /// sent, non-draft message whose origin is GarteLix.
        /// </summary>
        private void delete2_btn_Click(object sender, EventArgs e)
        {
            if (composeTp_message is null)
            {
                StringBuilder errStrBldr = new StringBuilder();
                errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(errStrBldr.ToString());
                CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                return;
            }
            if (!composeTp_message.id.HasValue)
            {
                StringBuilder errStrBldr = new StringBuilder();
                errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: composeTp_message.id == null");
                NORMETOLog.printToLog(errStrBldr.ToString());
                CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                return;
            }

            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

            contextMenuStrip.Items.Add("For all", null, delete2_forAll_Click);

            if (this.composeTp_message.origApp.Equals(DirectMail_Base_Message.OriginatingApplication.GarteLix)
                && !this.composeTp_message.isDraft
                && this.composeTp_message.isSent)
            {
                contextMenuStrip.Items.Add("For me", null, delete2_forMe_Click);
                contextMenuStrip.Items.Add("For receiving addresses", null, delete2_forReceivingAddresses_Click);
            }
            contextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Deletes the message row itself through sqlDelete. On failure it reports the error and
        /// returns; on success it calls loadMessage(null, false) and reloads the list.
        /// </summary>
        private void delete2_forAll_Click(Object sender, EventArgs e)
        {
            if (this.composeTp_message is null)
            {
                StringBuilder errStrBldr = new StringBuilder();
                errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(errStrBldr.ToString());
                CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                return;
            }
            if (!this.composeTp_message.sqlDelete())
            {
                StringBuilder errStrBldr = new StringBuilder();
                errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: failed to delete Message row");
                NORMETOLog.printToLog(errStrBldr.ToString());
                CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                return;
            }
            loadMessage(null, false);
            loadMessages(null);
        }

        /// <summary>
        /// Leaves the message row in place and inserts a Deleted user-action row for the current
        /// employee. It returns quietly when there is no current employee or the empid is negative,
        /// so an empid of 0 still passes.
        /// </summary>
        private void delete2_forMe_Click(Object sender, EventArgs e)
        {
            if (this.composeTp_message is null)
            {
                StringBuilder errStrBldr = new StringBuilder();
                errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(errStrBldr.ToString());
                CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                return;
            }
            if (Admin.currentEmp is null || Admin.currentEmp.empid < 0)
            {
                return;
            }
            DirectMail_Base_Message_User_Action msg_actn = null;
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                msg_actn = new DirectMail_Message_User_Action();
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                msg_actn = new Kno2_Message_User_Action();
            }
            msg_actn.message_tableNumber = this.composeTp_message.sourceTableNumber;
            // id.Value is read without a check; this handler is reached from the menu that
            // delete2_btn_Click shows only after confirming the message has an id.
            msg_actn.message_id = this.composeTp_message.id.Value;
            msg_actn.actionType = DirectMail_Base_Message_User_Action.ActionType.Deleted;
            msg_actn.userType = DirectMail_Base_Message_User_Action.UserType.GarteLix_Emp;
            msg_actn.empid = Admin.currentEmp.empid;
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                msg_actn.sqlInsert<DirectMail_Message_User_Action>(true);
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                msg_actn.sqlInsert<Kno2_Message_User_Action>(true);
            }
            loadMessage(null, false);
            loadMessages(null);
        }

        /// <summary>
        /// Finds which of the message's To addresses belong to this side and inserts one Deleted
        /// user-action row per matched address, with userType Direct_Address instead of an
        /// employee.
        /// </summary>
        private void delete2_forReceivingAddresses_Click(Object sender, EventArgs e)
        {
            if (this.composeTp_message is null)
            {
                StringBuilder errStrBldr = new StringBuilder();
                errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: composeTp_message == null");
                NORMETOLog.printToLog(errStrBldr.ToString());
                CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                return;
            }
            if (!ValneVo.NotNullOrEmpty<string>(this.composeTp_message.toAddressList))
            {
                StringBuilder errStrBldr = new StringBuilder();
                errStrBldr.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("composeTp_message.toAddressList is null or empty");
                NORMETOLog.printToLog(errStrBldr.ToString());
                CustomMessageBox.ShowBox("Error", errStrBldr.ToString(), true);
                return;
            }
            if (Admin.currentEmp is null)
            {
                return;
            }

            // Works on a sorted copy, so the message's own toAddressList keeps its order and every
            // search uses the same string comparer.
            List<string> msgToAddressList = ValneVo.getNewList<string>(this.composeTp_message.toAddressList);
            ValneVo.Sort<string>(ref msgToAddressList, NORMETOString.CompareNormal());

            List<string> addressToMark = null;
            // For DirectMail, one candidate address is chosen. IMAP username is tried first, then
            // IMAP fromEmail, then the same two SMTP fields, and the first valid email wins. It is
            // marked only if it appears in the To list.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                string compare = null;
                Email imapSettings = DirectMail_DataHandler_ValvaRel.MainDataHandler.ImapSettings(false);
                if (!(imapSettings is null))
                {
                    if (NORMETOEmail.testEmailAddressIsValid(imapSettings.username))
                    {
                        compare = imapSettings.username;
                    }
                    else if (NORMETOEmail.testEmailAddressIsValid(imapSettings.fromEmail))
                    {
                        compare = imapSettings.fromEmail;
                    }
                }
                // SMTP settings are read only when the IMAP settings gave no valid address.
                if (string.IsNullOrEmpty(compare))
                {
                    Email smtpSettings = DirectMail_DataHandler_ValvaRel.MainDataHandler.SmtpSettings(false);
                    if (!(smtpSettings is null))
                    {
                        if (NORMETOEmail.testEmailAddressIsValid(smtpSettings.username))
                        {
                            compare = smtpSettings.username;
                        }
                        else if (NORMETOEmail.testEmailAddressIsValid(smtpSettings.fromEmail))
                        {
                            compare = smtpSettings.fromEmail;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(compare) && !(ValneVo.SearchList_GetFirstMatching<string>(compare, msgToAddressList, NORMETOString.CompareNormal()) is null))
                {
                    ValneVo.InsertIntoSortedList<string>(ref addressToMark, compare, NORMETOString.CompareNormal());
                }
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                // For Kno2, every address in the current employee's Kno2 integration list that
                // also appears in the To list is collected, sorted by address.
                List<Kno2_Address> matchedAddressList = null;
                if (ValneVo.NotNullOrEmpty<Kno2_Address>(Admin.currentEmp.kno2Integration_addressList))
                {
                    foreach (Kno2_Address kno2Integration_address in Admin.currentEmp.kno2Integration_addressList)
                    {
                        if (!(ValneVo.SearchList_GetFirstMatching<string>(kno2Integration_address.Address, msgToAddressList, NORMETOString.CompareNormal()) is null))
                        {
                            ValneVo.InsertIntoSortedList<Kno2_Address>(ref matchedAddressList, kno2Integration_address, Kno2_Address.CompareAddress());
                        }
                    }
                }
                // The matched Kno2 addresses are copied as strings into addressToMark, so the
                // insert loop below is the same for both modes.
                if (ValneVo.NotNullOrEmpty<Kno2_Address>(matchedAddressList))
                {
                    foreach (Kno2_Address matchedAddress in matchedAddressList)
                    {
                        ValneVo.InsertIntoSortedList<string>(ref addressToMark, matchedAddress.Address, NORMETOString.CompareNormal());
                    }
                }
            }
        
            // If no address matched, no rows are written, but the views below are still reloaded.
            if (ValneVo.NotNullOrEmpty<string>(addressToMark))
            {
                foreach (string addr in addressToMark)
                {
                    DirectMail_Base_Message_User_Action msg_actn = null;
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    {
                        msg_actn = new DirectMail_Message_User_Action();
                    }
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        msg_actn = new Kno2_Message_User_Action();
                    }
                    msg_actn.message_tableNumber = this.composeTp_message.sourceTableNumber;
                    msg_actn.message_id = this.composeTp_message.id.Value;
                    msg_actn.actionType = DirectMail_Base_Message_User_Action.ActionType.Deleted;
                    msg_actn.userType = DirectMail_Base_Message_User_Action.UserType.Direct_Address;
                    msg_actn.directAddress = addr;
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    {
                        msg_actn.sqlInsert<DirectMail_Message_User_Action>(true);
                    }
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        msg_actn.sqlInsert<Kno2_Message_User_Action>(true);
                    }
                }
            }
            loadMessage(null, false);
            loadMessages(null);
        }

        #endregion

        #region sendMessage

        #endregion


        #region composeTp_functions

        /// <summary>
        /// Resets the compose tab to an empty message. It drops the current message and patient,
        /// stops any running XDM generation task, and then resets the controls on the UI thread.
        /// </summary>
        private void composeTp_clear()
        {
            this.composeTp_message = null;

            // The task field is read and stopped while holding
            // generateAndSaveXdmFilesFromXmlAttachments_task_lockObj, so the check and the stop
            // call happen under one lock.
            lock (generateAndSaveXdmFilesFromXmlAttachments_task_lockObj)
            {
                if (!(this.generateAndSaveXdmFilesFromXmlAttachments_task is null))
                {
                    this.generateAndSaveXdmFilesFromXmlAttachments_task.stop();
                }
            }

            composeTp_selectedPatient = null;

            // UIThreadInvokeSync runs the control updates through mainPageCntrl, so the method can
            // be called from a thread other than the UI thread; the Sync name indicates it waits
            // for them to finish.
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new System.Windows.Forms.MethodInvoker(() =>
            {
                refresh_addressDgvs(true, true);
                subject_tb.Text = string.Empty;
                body_rtb.Text = string.Empty;
                isUrgent_cb.Checked = false;
                isRequestForSocCcd_cb.Checked = false;
                patient_tb.Text = string.Empty;
                patient_firstName_tb.Text = string.Empty;
                patient_middleName_tb.Text = string.Empty;
                patient_lastName_tb.Text = string.Empty;
                patient_gender_tb.Text = string.Empty;
                // The date-of-birth checkbox is unchecked, so the picker is disabled and reset to
                // today's date.
                patient_dateOfBirth_cb.Checked = false;
                patient_dateOfBirth_dtp.Enabled = false;
                patient_dateOfBirth_dtp.Value = DateTime.Now.Date;
                // A fresh BindingList is made and bound as the grid's DataSource, so the previous
                // message's attachments are dropped and grid edits go straight into the list that
                // saveAsDraft_btn_Click reads.
                this.composeTp_messageAttachmentList = new BindingList<DirectMail_Base_MessageAttachment>();
                this.attachments_dgv.DataSource = this.composeTp_messageAttachmentList;
            }
            ));
        }

        #endregion
    }
}
