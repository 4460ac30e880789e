/*
 * Loads messages for the direct-mail or Kno2 mode into messages_lv and shows them one page at a
 * time. perform_load resets the filter checkboxes and calls loadMessages. loadMessages reads the
 * folder and filter state, works out the address lists and an optional employee id, and hands them
 * to a DirectMail_Task or Kno2_Task with load_complete as the callback. load_complete stores the
 * returned message container and calls msgLv_reload. msgLv_reload builds msgList, cuts a window of
 * at most maxMsgDisplayCount messages, turns each into a row with getMsgLvi, and updates the pager
 * through refreshMsgDisplayRangeUi. A double-click on a row starts a contact retrieval task.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CNI_Interface;
using VelteRix;
using normeto.libs;
using normeto.opti.utilities;
using ZenviBex;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;

namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : Form, IDirectMail_Base_View
    {
        #region Load

        /// <summary>
        /// Reloads only when the form is visible and the Inbox folder is selected; any other folder
        /// or a hidden form keeps its current list. Both flags are read inside a UIThreadInvokeSync
        /// delegate and copied to locals before the check, so the call must run the delegate before
        /// it returns.
        /// </summary>
        public void perform_load()
        {
            Boolean visible = false;
            Boolean inbox_radBtn_Checked = false;
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate()
            {
                visible = Visible;

                if (visible)
                    inbox_radBtn_Checked = inbox_radBtn.Checked;
            });

            // Both conditions must hold, so a visible form showing Drafts, Sent or Trash returns
            // here without touching the filters.
            if (!(visible && inbox_radBtn_Checked))
                return;

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate()
            {
                // The handlers are detached before Checked is set so the resets below do not run
                // them. directAddress_only_cb and emp_only_cb share unreadOnly_cb_CheckedChanged.
                startDate_cb.CheckedChanged -= startDate_cb_CheckedChanged;
                endDate_cb.CheckedChanged -= endDate_cb_CheckedChanged;
                directAddress_only_cb.CheckedChanged -= unreadOnly_cb_CheckedChanged;
                emp_only_cb.CheckedChanged -= unreadOnly_cb_CheckedChanged;

                // Inbox defaults are no start or end date bound, the direct-address filter on and
                // the employee filter off.
                startDate_cb.Checked = false;
                endDate_cb.Checked = false;
                directAddress_only_cb.Checked = true;
                emp_only_cb.Checked = false;

                // Each handler is reattached to the same checkbox it was taken from, so user
                // clicks after this point reach them again.
                startDate_cb.CheckedChanged += startDate_cb_CheckedChanged;
                endDate_cb.CheckedChanged += endDate_cb_CheckedChanged;
                directAddress_only_cb.CheckedChanged += unreadOnly_cb_CheckedChanged;
                emp_only_cb.CheckedChanged += unreadOnly_cb_CheckedChanged;
            });

            // With no task data, loadMessages creates its own progress control and passes true for
            // the data == null argument of the task.
            loadMessages();
        }

        #region LoadMessages

        /// <summary>
        /// When data is supplied, the LoadingProgressCtrl in its ctrlList is reused. Otherwise a
        /// new one is created further down, so one overlay is used for each load.
        /// </summary>
        private void loadMessages(NORMETOTaskData data = null)
        {
            #region Var

            LoadingProgressCtrl loadingProgressCtrl = null;
            if (data != null)
                loadingProgressCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);

            #region Load Messages

            // These are the defaults. Each folder branch below overwrites them, and they stand
            // unchanged only if no folder radio button is checked.
            DirectMail_Base_Message.MessageSearchMode messageSearchMode = DirectMail_Base_Message.MessageSearchMode.Inbox;
            DirectMail_Base_Message.OriginatingApplication originatingApplication = DirectMail_Base_Message.OriginatingApplication.DirectMail;

            // The lists stay null until ValneVo.Add fills them, and a branch that adds nothing
            // passes null to the task for that filter.
            List<String> draftMessage_fromAddress_list = null;
            List<String> inboxMessage_recipientAddress_list = null;
            int? inboxMessage_recipientEmpid = null;
            List<String> inboxMessage_recipientAddress_nonCCBCC_list = null;

            // lastExtractDate is the lower bound, taken from startDate_dtp, and lastExtractDate_up
            // is the upper bound, taken from endDate_dtp. Each is set only when its checkbox is
            // checked, so null means there is no bound on that side.
            DateTime? lastExtractDate = null;
            DateTime? lastExtractDate_up = null;

            #endregion

            #endregion

            Boolean inbox_radBtn_Checked = false;
            Boolean draft_radBtn_Checked = false;
            Boolean sent_radBtn_Checked = false;
            Boolean trash_radBtn_Checked = false;
            Boolean directAddress_only_cb_Checked = false;
            Boolean emp_only_cb_Checked = false;

            // All control state is copied in one UI-thread delegate, and the address and task
            // logic below works only on these locals.
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate()
            {
                // A new overlay is created when data had none or data was null. It fills the form
                // and is brought to the front so it covers the list while loading.
                if (loadingProgressCtrl == null)
                {
                    loadingProgressCtrl = new LoadingProgressCtrl();
                    loadingProgressCtrl.Dock = DockStyle.Fill;
                    Controls.Add(loadingProgressCtrl);
                    loadingProgressCtrl.BringToFront();
                }

                inbox_radBtn_Checked = inbox_radBtn.Checked;
                draft_radBtn_Checked = draft_radBtn.Checked;
                sent_radBtn_Checked = sent_radBtn.Checked;
                trash_radBtn_Checked = trash_radBtn.Checked;
                directAddress_only_cb_Checked = directAddress_only_cb.Checked;
                emp_only_cb_Checked = emp_only_cb.Checked;

                if (startDate_cb.Checked)
                    lastExtractDate = startDate_dtp.Value;
                if (endDate_cb.Checked)
                    lastExtractDate_up = endDate_dtp.Value;
            });

            #region Get Email Accounts to Use

            // In DirectMail mode the primary address is the first valid one, in this order: IMAP
            // username, IMAP fromEmail, SMTP username, SMTP fromEmail. In Kno2 mode it stays null,
            // and the addresses come from the current employee's kno2Integration_addressList.
            String primaryAddress = null;
            Email imapSettings = null;
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                imapSettings = DirectMail_DataHandler_ValvaRel.MainDataHandler.ImapSettings(true);
                if (imapSettings != null)
                {
                    if (NORMETOEmail.testEmailAddressIsValid(imapSettings.username))
                        primaryAddress = imapSettings.username;
                    else if (NORMETOEmail.testEmailAddressIsValid(imapSettings.fromEmail))
                        primaryAddress = imapSettings.fromEmail;
                }

                // The SMTP settings are checked only when IMAP gave no valid address, including
                // when ImapSettings returned null.
                if (String.IsNullOrEmpty(primaryAddress))
                {
                    Email smtpSettings = DirectMail_DataHandler_ValvaRel.MainDataHandler.SmtpSettings(true);
                    if (smtpSettings != null)
                    {
                        if (NORMETOEmail.testEmailAddressIsValid(smtpSettings.username))
                            primaryAddress = smtpSettings.username;
                        else if (NORMETOEmail.testEmailAddressIsValid(smtpSettings.fromEmail))
                            primaryAddress = smtpSettings.fromEmail;
                    }
                }
            }

            #endregion

            #region Get Addresses 

            // Only the first checked folder in the order Inbox, Draft, Sent, Trash is used. Inbox
            // and Trash filter on recipients with the DirectMail originating application. Draft
            // and Sent filter on the sender list with GarteLix.
            if (inbox_radBtn_Checked)
            {
                originatingApplication = DirectMail_Base_Message.OriginatingApplication.DirectMail;
                messageSearchMode = DirectMail_Base_Message.MessageSearchMode.Inbox;

                // The inbox recipient list holds the primary address in DirectMail mode, or every
                // Kno2 address of the current employee in Kno2 mode.
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    ValneVo.Add(ref inboxMessage_recipientAddress_list, primaryAddress);
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    if (NORMETOAdmin.Admin.currentEmp != null && ValneVo.NotNullOrEmpty(NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList))
                    {
                        foreach (Kno2_Address address in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
                            ValneVo.Add(ref inboxMessage_recipientAddress_list, address.Address);
                    }
                }

                // The direct-address filter wins when both checkboxes are checked. It fills the
                // non-CC/BCC list with the same addresses as the recipient list, and the search
                // mode stays Inbox.
                if (directAddress_only_cb_Checked)
                {
                    messageSearchMode = DirectMail_Base_Message.MessageSearchMode.Inbox;

                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                        ValneVo.Add(ref inboxMessage_recipientAddress_nonCCBCC_list, primaryAddress);
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        if (NORMETOAdmin.Admin.currentEmp != null && ValneVo.NotNullOrEmpty(NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList))
                        {
                            foreach (Kno2_Address address in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
                                ValneVo.Add(ref inboxMessage_recipientAddress_nonCCBCC_list, address.Address);
                        }
                    }
                }
                else if (emp_only_cb_Checked)
                {
                    // The employee filter sets an id only when a current employee exists.
                    // Otherwise inboxMessage_recipientEmpid stays null and no employee filter is
                    // sent.
                    messageSearchMode = DirectMail_Base_Message.MessageSearchMode.Inbox;
                    if (NORMETOAdmin.Admin.currentEmp != null)
                        inboxMessage_recipientEmpid = NORMETOAdmin.Admin.currentEmp.empid;
                }
            }
            else if (draft_radBtn_Checked)
            {
                // Drafts are searched by sender, so the account addresses go into
                // draftMessage_fromAddress_list instead of the recipient lists.
                originatingApplication = DirectMail_Base_Message.OriginatingApplication.GarteLix;
                messageSearchMode = DirectMail_Base_Message.MessageSearchMode.Draft;

                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    ValneVo.Add(ref draftMessage_fromAddress_list, primaryAddress);
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    if (NORMETOAdmin.Admin.currentEmp != null && ValneVo.NotNullOrEmpty(NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList))
                    {
                        foreach (Kno2_Address address in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
                            ValneVo.Add(ref draftMessage_fromAddress_list, address.Address);
                    }
                }
            }
            else if (sent_radBtn_Checked)
            {
                // Sent uses the same sender list as Draft and differs only in the search mode.
                originatingApplication = DirectMail_Base_Message.OriginatingApplication.GarteLix;
                messageSearchMode = DirectMail_Base_Message.MessageSearchMode.Sent;

                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    ValneVo.Add(ref draftMessage_fromAddress_list, primaryAddress);
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    if (NORMETOAdmin.Admin.currentEmp != null && ValneVo.NotNullOrEmpty(NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList))
                    {
                        foreach (Kno2_Address address in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
                            ValneVo.Add(ref draftMessage_fromAddress_list, address.Address);
                    }
                }
            }
            else if (trash_radBtn_Checked)
            {
                // Trash uses the Deleted search mode and never fills
                // inboxMessage_recipientAddress_list. With neither checkbox checked it sends no
                // address or employee filter at all.
                originatingApplication = DirectMail_Base_Message.OriginatingApplication.DirectMail;
                messageSearchMode = DirectMail_Base_Message.MessageSearchMode.Deleted;

                if (directAddress_only_cb_Checked)
                {
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                        ValneVo.Add(ref inboxMessage_recipientAddress_nonCCBCC_list, primaryAddress);
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        if (NORMETOAdmin.Admin.currentEmp != null && ValneVo.NotNullOrEmpty(NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList))
                        {
                            foreach (Kno2_Address address in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
                                ValneVo.Add(ref inboxMessage_recipientAddress_nonCCBCC_list, address.Address);
                        }
                    }
                }
                else if (emp_only_cb_Checked)
                {
                    if (NORMETOAdmin.Admin.currentEmp != null)
                        inboxMessage_recipientEmpid = NORMETOAdmin.Admin.currentEmp.empid;
                }
            }

            #endregion

            // The mode picks the task type. Both TaskData constructors get the filters in the same
            // order. data == null is passed as a flag, load_complete is the completion callback,
            // and the progress control goes in the list so the callback can find it.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                DirectMail_Task task = new DirectMail_Task(true);
                DirectMail_Task.TaskData directMail_taskData = new DirectMail_Task.TaskData(
                     new NORMETOTaskData.TaskAction(DirectMail_Task.retrieveMessages),
                     new NORMETOTaskData.TaskCompleted(DirectMail_Task.taskCompleted),
                     DirectMail_Task.Task.RetrieveMessages,
                     data == null,
                     directMail_msgListCont,
                     patAcctidSortedList,
                     messageSearchMode,
                     originatingApplication,
                     draftMessage_fromAddress_list,
                     inboxMessage_recipientAddress_list,
                     inboxMessage_recipientEmpid,
                     inboxMessage_recipientAddress_nonCCBCC_list,
                     lastExtractDate,
                     lastExtractDate_up,
                     load_complete,
                     new List<Object>(new Object[] { loadingProgressCtrl }));
                // The message container, patAcctidSortedList and the filters travel inside
                // directMail_taskData, and load_complete later reads the result back from the same
                // object.
                task.runTask(directMail_taskData);
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                Kno2_Task task = new Kno2_Task(true);
                Kno2_Task.TaskData kno2_taskData = new Kno2_Task.TaskData(
                    new NORMETOTaskData.TaskAction(Kno2_Task.retrieveMessages),
                    new NORMETOTaskData.TaskCompleted(Kno2_Task.taskCompleted),
                    Kno2_Task.Task.RetrieveMessages,
                    data == null,
                    kno2_msgListCont,
                    patAcctidSortedList,
                    messageSearchMode,
                    originatingApplication,
                    draftMessage_fromAddress_list,
                    inboxMessage_recipientAddress_list,
                    inboxMessage_recipientEmpid,
                    inboxMessage_recipientAddress_nonCCBCC_list,
                    lastExtractDate,
                    lastExtractDate_up,
                    load_complete,
                    new List<Object>(new Object[] { loadingProgressCtrl }));
                task.runTask(kno2_taskData);
            }
        }

        /// <summary>
        /// Callback for the load task. On a fatal error it removes the overlay and shows the error
        /// text. Otherwise it stores the returned container for the current mode, rebuilds the
        /// list, and then removes the overlay.
        /// </summary>
        private void load_complete(NORMETOTaskData data)
        {
            LoadingProgressCtrl loadingProgressCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);

            // A null errorTracker counts as success and takes the else branch.
            if (data.errorTracker != null && data.errorTracker.ContainsFatalError)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate()
                {
                    Controls.Remove(loadingProgressCtrl);
                    VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);
                    CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                });
            }
            else
            {
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    // The cast matches the TaskData type that loadMessages builds for the same
                    // mode.
                    DirectMail_Task.TaskData directMail_taskData = (DirectMail_Task.TaskData)data;
                    directMail_msgListCont = directMail_taskData.MsgListCont;
                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    Kno2_Task.TaskData kno2_taskData = (Kno2_Task.TaskData)data;
                    kno2_msgListCont = kno2_taskData.MsgListCont;
                }

                // The list is rebuilt before the overlay is removed, so the rows are already there
                // when it goes away. Passing true restarts paging at the first page of the new
                // results.
                msgLv_reload(true);
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate()
                {
                    Controls.Remove(loadingProgressCtrl);
                    VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);
                });
            }
        }

        #endregion

        /// <summary>
        /// Clears the list view. With resetDisplayRange true it rebuilds msgList from the current
        /// mode's container and sets the window to the first page. With false it reuses msgList and
        /// whatever start and end indices are already set.
        /// </summary>
        private void msgLv_reload(Boolean resetDisplayRange)
        {
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate()
            {
                messages_lv.Items.Clear();
            });

            if (resetDisplayRange)
            {
                // msgList is cleared first, so a null container leaves it null and the count below
                // becomes zero.
                msgList = null;
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    if (directMail_msgListCont != null)
                    {
                        // getSubForComparer with CompareDate gives a list ordered by date.
                        // Reversing it shows the messages in the opposite order to the comparer's.
                        NORMETOObjectListContainer_Sub<DirectMail_Message> msgListCont_sub = directMail_msgListCont.getSubForComparer(NORMETOObject.CompareDate());
                        if (msgListCont_sub != null)
                            msgList = ValneVo.CastToType<DirectMail_Message, DirectMail_Base_Message>(msgListCont_sub.list);
                        ValneVo.reverse(msgList);
                    }
                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    if (kno2_msgListCont != null)
                    {
                        NORMETOObjectListContainer_Sub<Kno2_Message> msgListCont_sub = kno2_msgListCont.getSubForComparer(NORMETOObject.CompareDate());
                        if (msgListCont_sub != null)
                            msgList = ValneVo.CastToType<Kno2_Message, DirectMail_Base_Message>(msgListCont_sub.list);
                        ValneVo.reverse(msgList);
                    }
                }

                // Window example: if maxMsgDisplayCount were 50, then 120 messages give an end
                // index of 49 (rows 0 to 49) and 30 messages give 29. Zero messages give -1, so
                // the range count below is 0.
                msgList_displayedStartIndex = 0;
                int msgListCont_count = ValneVo.getCount(msgList);
                if (msgListCont_count >= maxMsgDisplayCount)
                    msgList_displayedEndIndex = (maxMsgDisplayCount - 1);
                else
                    msgList_displayedEndIndex = (msgListCont_count - 1);
            }

            // The count is inclusive. For example, start 50 and end 99 give 99 - 50 + 1 = 50
            // messages.
            int displayRange_count = (msgList_displayedEndIndex - msgList_displayedStartIndex + 1);
            displayedMsgList = ValneVo.GetRange(msgList, msgList_displayedStartIndex, displayRange_count);

            // The rows are built outside the UI-thread delegate and added in a single AddRange
            // call afterwards.
            List<ListViewItem> lviList = null;
            if (ValneVo.NotNullOrEmpty(displayedMsgList))
            {
                foreach (DirectMail_Base_Message msg in displayedMsgList)
                    ValneVo.Add(ref lviList, getMsgLvi(msg));
            }

            // The pager is refreshed even when there are no rows, so it can show the no-match
            // text.
            refreshMsgDisplayRangeUi();

            if (ValneVo.NotNullOrEmpty(lviList))
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate()
                {
                    messages_lv.Items.AddRange(ValneVo.ToArray(lviList));
                });
            }
        }

        /// <summary>
        /// Builds one row. There are seven base columns: date, subject, account, patient name,
        /// from, to and attachment count. Kno2 mode adds priority, for eight. The Sent folder adds
        /// delivered, not delivered and pending, for ten or eleven. The columns are filled in order
        /// through i++, so the array size must match. sent_radBtn is read directly here, not from
        /// the snapshot taken in loadMessages.
        /// </summary>
        private ListViewItem getMsgLvi(DirectMail_Base_Message msg)
        {
            if (msg == null)
                return null;

            String[] msgSubItemsStrArr = null;
            if (!sent_radBtn.Checked)
            {
                if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    msgSubItemsStrArr = new String[8];
                else
                    msgSubItemsStrArr = new String[7];
            }
            else
            {
                if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    msgSubItemsStrArr = new String[11];
                else
                    msgSubItemsStrArr = new String[10];
            }

            Patient patient = null;

            // A probe Patient carrying only the acctid is searched in patAcctidSortedList with the
            // acctid comparer. An acctid of 0 or less skips the lookup.
            if (msg.acctid > 0)
            {
                Patient tempPat = new Patient();
                tempPat.acctid = msg.acctid;
                patient = ValneVo.SearchList_GetFirstMatching(tempPat, patAcctidSortedList, NORMETOObject.CompareAcctid());
            }

            DateTime? dateTime = null;
            // msg.date is used when set, otherwise createdDateTime.
            if (msg.date != null)
                dateTime = msg.date;
            else
                dateTime = msg.createdDateTime;

            int i = 0;

            // Formatted as month/day/year with a 12-hour hour without a leading zero, two-digit
            // minutes and AM/PM.
            msgSubItemsStrArr[i++] = dateTime.Value.ToString("MM/dd/yyyy h:mm tt");
            msgSubItemsStrArr[i++] = msg.subject;

            // Account column: "Name (acctid)" when the patient is found, "(acctid)" when acctid is
            // positive but has no match (for example "(42)"), and "Not Set" when acctid is 0 or
            // less.
            StringBuilder sb = new StringBuilder();
            if (patient != null)
            {
                AuditLog_RecordAction.AddWrapper addWrapper = null;
                sb.Append(patient.getName(out addWrapper)).Append(" (").Append(msg.acctid).Append(")");
            }
            else if (msg.acctid > 0)
                sb.Append("(").Append(msg.acctid).Append(")");
            else
                sb.Append("Not Set");
            msgSubItemsStrArr[i++] = sb.ToString();

            sb = new StringBuilder();
            // Shown when the last or first name, or the middle name, is non-empty. The ", " and "
            // " separators are always written, so a message with only the first name F gives ", F
            // ". If all three are empty the column reads "(NA)".
            if (!(String.IsNullOrEmpty(msg.patientLastName) && String.IsNullOrEmpty(msg.patientFirstName)) || !String.IsNullOrEmpty(msg.patientMiddleName))
            {
                if (!String.IsNullOrEmpty(msg.patientLastName))
                    sb.Append(msg.patientLastName);
                sb.Append(", ");
                if (!String.IsNullOrEmpty(msg.patientFirstName))
                    sb.Append(msg.patientFirstName);
                sb.Append(" ");
                if (!String.IsNullOrEmpty(msg.patientMiddleName))
                    sb.Append(msg.patientMiddleName);
            }
            else
                sb.Append("(NA)");
            msgSubItemsStrArr[i++] = sb.ToString();

            msgSubItemsStrArr[i++] = msg.fromAddress;
            msgSubItemsStrArr[i++] = NORMETOString.getStrFromList(msg.toAddressList, "; ", true);

            // Only Kno2 messages write a priority column, which keeps them aligned with the eight-
            // or eleven-column arrays used in Kno2 mode.
            if (msg is Kno2_Message) msgSubItemsStrArr[i++] = ((Kno2_Message)msg).priority.ToString();
            msgSubItemsStrArr[i++] = ValneVo.getCount(msg.attachmentIdentList).ToString();

            // For Sent, the message's referenceList is cast to the base reference type and split
            // into pending, delivered and not-delivered address lists. The columns are then
            // written as delivered, not delivered, pending, which is not the order of the ref
            // arguments.
            if (sent_radBtn.Checked)
            {
                List<String> deliveredAddressStrList = null;
                List<String> notDeliveredAddressStrList = null;
                List<String> pendingDeliveryAddressStrList = null;
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    DirectMail_Base_Message_Reference.getDeliveryStatusAddressLists(ValneVo.CastListToBase<DirectMail_Message_Reference, DirectMail_Base_Message_Reference>(((DirectMail_Message)msg).referenceList), ref pendingDeliveryAddressStrList, ref deliveredAddressStrList, ref notDeliveredAddressStrList);
                if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    DirectMail_Base_Message_Reference.getDeliveryStatusAddressLists(ValneVo.CastListToBase<Kno2_Message_Reference, DirectMail_Base_Message_Reference>(((Kno2_Message)msg).referenceList), ref pendingDeliveryAddressStrList, ref deliveredAddressStrList, ref notDeliveredAddressStrList);
                msgSubItemsStrArr[i++] = NORMETOString.getStrFromList(deliveredAddressStrList, ", ");
                msgSubItemsStrArr[i++] = NORMETOString.getStrFromList(notDeliveredAddressStrList, ", ");
                msgSubItemsStrArr[i++] = NORMETOString.getStrFromList(pendingDeliveryAddressStrList, ", ");
            }

            ListViewItem lvi = new ListViewItem(msgSubItemsStrArr);
            // The message is kept in Tag so that messages_lv_DoubleClick can check its type and
            // act on it.
            lvi.Tag = msg;
            return lvi;
        }

        /// <summary>
        /// Pager text is 1-based "start-end, total". For example, start 0, end 49 and 120 messages
        /// give "1-50, 120", and an empty list gives "No messages matching filter". Back is enabled
        /// when start is above 0. Forward is enabled when end is below total - 1, so it is enabled
        /// in that example and disabled for an empty list, where -1 &lt; -1 is false.
        /// </summary>
        private void refreshMsgDisplayRangeUi()
        {
            StringBuilder sb = new StringBuilder();
            int msgListCont_count = ValneVo.getCount(msgList);
            if (msgListCont_count == 0)
                sb.Append("No messages matching filter");
            else
                sb.Append((msgList_displayedStartIndex + 1).ToString() + "-" + (msgList_displayedEndIndex + 1).ToString() + ", " + msgListCont_count.ToString());

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate()
            {
                backward_btn.Enabled = (msgList_displayedStartIndex > 0);
                forward_btn.Enabled = (msgList_displayedEndIndex < (msgListCont_count - 1));
                viewRange_tb.Text = sb.ToString();
            });
        }
        #endregion


        /// <summary>
        /// Acts only when the first selected row carries a message in its Tag. It shows an overlay
        /// and runs a RetrieveContacts task for the current mode with
        /// messages_lv_DoubleClick_complete as the callback. The Kno2 variant also passes the
        /// rolodex and extended contact lists with their lock objects.
        /// </summary>
        private void messages_lv_DoubleClick(object sender, EventArgs e)
        {
            // Only SelectedItems[0] is checked, so with several rows selected just the first
            // decides whether the task starts.
            if (messages_lv.SelectedItems != null && messages_lv.SelectedItems.Count >= 1 && messages_lv.SelectedItems[0].Tag != null && messages_lv.SelectedItems[0].Tag is DirectMail_Base_Message)
            {
                LoadingProgressCtrl loadingProgressCtrl = new LoadingProgressCtrl();
                loadingProgressCtrl.Dock = DockStyle.Fill;
                Controls.Add(loadingProgressCtrl);
                loadingProgressCtrl.BringToFront();

                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    DirectMail_Task task = new DirectMail_Task(true);
                    DirectMail_Task.TaskData directMail_taskData = new DirectMail_Task.TaskData(
                         new NORMETOTaskData.TaskAction(DirectMail_Task.retrieveContacts),
                         new NORMETOTaskData.TaskCompleted(DirectMail_Task.taskCompleted),
                         DirectMail_Task.Task.RetrieveContacts,
                         true,
                         DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                         DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                         DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                         DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                         messages_lv_DoubleClick_complete,
                         new List<Object>(new Object[] { loadingProgressCtrl }));
                    task.runTask(directMail_taskData);
                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    Kno2_Task task = new Kno2_Task(true);
                    Kno2_Task.TaskData kno2_taskData = new Kno2_Task.TaskData(
                          new NORMETOTaskData.TaskAction(Kno2_Task.retrieveContacts),
                          new NORMETOTaskData.TaskCompleted(Kno2_Task.taskCompleted),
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
                          messages_lv_DoubleClick_complete,
                          new List<Object>(new Object[] { loadingProgressCtrl }));
                    task.runTask(kno2_taskData);
                }
            }
        }

    }
}
