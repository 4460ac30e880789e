/*
 * Runs a mail window in one of two modes, DirectMail or Kno2, chosen by the mode field, and by
 * readOnly. setupUi shapes the controls for the mode and wires the grid events. load starts a
 * chain of background tasks: contacts, then in Kno2 mode release types, then load_3, which binds
 * the data sources once, loads messages, removes the loading overlay and may open an empty
 * message. The overlay is handed from step to step in each task's ctrlList. The refresh button
 * runs a manual retrieval, optionally followed by a Kno2 delivery-status check, before messages
 * are reloaded. The displayView methods switch tabs and filters, detaching change handlers so that
 * setting controls in code does not trigger them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;
using normeto.opti.utilities;
using VelteRix;

namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : Form, CNI_Interface.IDirectMail_Base_View
    {
        /// <summary>
        /// Sets up visibility, defaults and event wiring that depend on mode and readOnly; the
        /// dataset binding is left to setup_UiDataSources.
        /// </summary>
        void setupUi()
        {
            if (readOnly)
            {
                // Hides every editing button in read-only mode; refresh_releaseTypes_btn is set
                // again further down, and that later assignment decides its final visibility.
                saveAsDraft_btn.Visible = delete2_btn.Visible = send_btn.Visible = new_btn.Visible = removeAttachment_btn.Visible = importAttachment_btn.Visible = addAttachment_btn.Visible
                    = refresh_releaseTypes_btn.Visible = addressBook_btn.Visible = delete_btn.Visible = false;
            }

            // The rolodex button needs all of: not read-only, Kno2 mode, and a current employee
            // with kno2_includeRolodexContacts; the && chain stops at a null Admin or currentEmp
            // and leaves the button hidden.
            rolodex_btn.Visible = !readOnly && mode.Equals(DirectMail_Base_Message.Mode.Kno2) && NORMETOAdmin.Admin != null && NORMETOAdmin.Admin.currentEmp != null && NORMETOAdmin.Admin.currentEmp.kno2_includeRolodexContacts;

            // A mode other than these two leaves the window title unchanged.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) Text = "Direct Mail";
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) Text = "Kno2";

            // The urgent and delivery-status checkboxes are Kno2-only; in DirectMail mode both are
            // hidden.
            isUrgent_cb.Visible = checkDelivieryStatus_cb.Visible = mode.Equals(DirectMail_Base_Message.Mode.Kno2);
            refresh_releaseTypes_btn.Visible = mode.Equals(DirectMail_Base_Message.Mode.Kno2) && !readOnly;

            // Outside Kno2 the priority column is taken out of its list view entirely, while the
            // three attachment grid columns are only hidden.
            if (!mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                priorityCol.ListView.Columns.Remove(priorityCol);
                attachments_dgv_documentType_col.Visible = attachments_dgv_confidentiality_col.Visible = attachments_dgv_date_col.Visible = false;
            }
            
            
            messages_lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
            messages_lv.AllowSortByColumn = true;
            // The three delivery-status columns are removed in every mode, so the messages list
            // starts without them.
            messages_lv.Columns.Remove(deliveryStatusPendingCol);
            messages_lv.Columns.Remove(deliveryStatusDeliveredCol);
            messages_lv.Columns.Remove(deliveryStatusFailureCol);
            
            // Default filter range is the seven days ending now by NORMETOClock; for example, a
            // now of the 10th at 09:00 gives a start of the 3rd at 09:00.
            DateTime now = NORMETOClock.getNow();
            startDate_dtp.Value = now.AddDays(-7);
            endDate_dtp.Value = now;
            
            // Picks the sender address in this order: IMAP username, IMAP fromEmail, SMTP
            // username, SMTP fromEmail; the first that passes testEmailAddressIsValid wins, and
            // SMTP is read only if IMAP gave nothing valid. If none qualifies, the from box stays
            // empty.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
                String email = null;
                Email imapEmail = DirectMail_DataHandler_ValvaRel.MainDataHandler.ImapSettings(true);
                if (imapEmail != null) {
                    if (NORMETOEmail.testEmailAddressIsValid(imapEmail.username)) email = imapEmail.username;
                    else if (NORMETOEmail.testEmailAddressIsValid(imapEmail.fromEmail)) email = imapEmail.fromEmail;
                }
                if (String.IsNullOrEmpty(email)) {
                    Email smtpEmail = DirectMail_DataHandler_ValvaRel.MainDataHandler.SmtpSettings(true);
                    if (smtpEmail != null) {
                        if (NORMETOEmail.testEmailAddressIsValid(smtpEmail.username)) email = smtpEmail.username;
                        else if (NORMETOEmail.testEmailAddressIsValid(smtpEmail.fromEmail)) email = smtpEmail.fromEmail;
                    }
                }
                if (!String.IsNullOrEmpty(email)) { from_cmbBx.Items.Add(email); from_cmbBx.SelectedItem = email; }
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                // In Kno2 mode the employee's address list is bound directly; with DisplayMember
                // and ValueMember both "Address", the shown text and SelectedValue are the same
                // address string.
                if (NORMETOAdmin.Admin.currentEmp != null && NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList.NotNullOrEmpty()) {
                    from_cmbBx.DataSource = NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList;
                    from_cmbBx.DisplayMember = "Address";
                    from_cmbBx.ValueMember = "Address";
                }
            }
            // Release types show by Name and yield Kno2_Id as the value; the list itself is bound
            // later in setup_UiDataSources.
            subject_cmbBx.DisplayMember = "Name";
            subject_cmbBx.ValueMember = "Kno2_Id";
            
            
            // Both address grids share the same four handlers; AutoGenerateColumns is off so only
            // the designer's columns appear when the tables are bound.
            from_existingMsg_dgv.AutoGenerateColumns = false;
            from_existingMsg_dgv.CurrentCellDirtyStateChanged += addressDgv_CurrentCellDirtyStateChanged;
            from_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
            from_existingMsg_dgv.CellClick += addressDgv_CellClick;
            from_existingMsg_dgv.CellBeginEdit += addressDgv_CellBeginEdit;
            
            to_existingMsg_dgv.AutoGenerateColumns = false;
            to_existingMsg_dgv.CurrentCellDirtyStateChanged += addressDgv_CurrentCellDirtyStateChanged;
            to_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
            to_existingMsg_dgv.CellClick += addressDgv_CellClick;
            to_existingMsg_dgv.CellBeginEdit += addressDgv_CellBeginEdit;

            
            // Attachment grid edits go through its own handlers, separate from the address grid
            // ones.
            attachments_dgv.AutoGenerateColumns = false;
            attachments_dgv.CellValueChanged += attachments_dgv_CellValueChanged;
            attachments_dgv.CurrentCellDirtyStateChanged += attachments_dgv_CurrentCellDirtyStateChanged;
            attachments_dgv.CellBeginEdit += attachments_dgv_CellBeginEdit;
        }
    
        /// <summary>
        /// Runs its body once: load_3 calls it after every load, and setup_UiDataSources_complete,
        /// set only at the end, makes later calls return at once.
        /// </summary>
        void setup_UiDataSources()
        {
            if (setup_UiDataSources_complete) return;

            // CellValueChanged is detached while the tables are created and bound, so binding does
            // not run addressDgv_CellValueChanged; both grids are re-attached below.
            from_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
            to_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
            {
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    // From and to grids each get their own table, built by the same generic helper
                    // with the contact type that matches the mode.
                    from_dgv_dt = DirectMail_Base_Contact.get_existingMessage_toOrFrom_dt<DirectMail_Contact>();
                    to_dgv_dt = DirectMail_Base_Contact.get_existingMessage_toOrFrom_dt<DirectMail_Contact>();
                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    from_dgv_dt = DirectMail_Base_Contact.get_existingMessage_toOrFrom_dt<Kno2_Contact>();
                    to_dgv_dt = DirectMail_Base_Contact.get_existingMessage_toOrFrom_dt<Kno2_Contact>();
                }
  
                // Only the to table gets new-row and row-change handlers.
                to_dgv_dt.TableNewRow += to_dgv_dt_TableNewRow;
                to_dgv_dt.RowChanging += to_dgv_dt_RowChanging;
                to_dgv_dt.RowChanged += to_dgv_dt_RowChanged;
                
                // The contact list is rebuilt before the grids are bound.
                refresh_addressDgv_contactList();

                // Binding is marshalled synchronously onto the main page control's thread, because
                // this runs from a task completion callback.
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
                {
                    from_existingMsg_dgv.DataSource = from_dgv_dt;
                    to_existingMsg_dgv.DataSource = to_dgv_dt;
                    subject_cmbBx.DataSource = releaseTypeList;
                });
            }
            from_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
            to_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
            
            setup_UiDataSources_complete = true;
        }

        /// <summary>
        /// Builds contactList from the shared data handler: the source list is copied with
        /// getNewList while its lock is held, cast to the base contact type, and then a newly
        /// constructed contact of the mode's type is inserted in Id order using CompareId.
        /// </summary>
        void refresh_addressDgv_contactList()
        {
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) {
                lock (DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj) {
                    contactList = DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont.getNewList().CastToType<normeto.libs.DirectMail.DirectMail_Contact, DirectMail_Base_Contact>();
                }
                ValneVo.InsertIntoSortedList<DirectMail_Base_Contact>(ref contactList, new normeto.libs.DirectMail.DirectMail_Contact(), NORMETOObject.CompareId());
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) {
                // Kno2 mode reads ContactExtendedList under its own lock object rather than the
                // contact list container used for DirectMail.
                lock (Kno2_DataHandler_ValvaRel.MainDataHandler.contactExtendedList_lockObj) {
                    contactList = Kno2_DataHandler_ValvaRel.MainDataHandler.ContactExtendedList.getNewList().CastToType<Kno2_Contact, DirectMail_Base_Contact>();
                }
                ValneVo.InsertIntoSortedList<DirectMail_Base_Contact>(ref contactList, new Kno2_Contact(), NORMETOObject.CompareId());
            }
        }



        //main
        public void displayView(DirectMail_Base_Message.ViewType viewType = DirectMail_Base_Message.ViewType.None, DirectMail_Base_Message.MessagesView_SubViewType subViewType = DirectMail_Base_Message.MessagesView_SubViewType.None, DirectMail_Base_Message.UnreadType unreadType = DirectMail_Base_Message.UnreadType.None)
        {
            // ViewType.None returns before any UI work.
            if (viewType.Equals(DirectMail_Base_Message.ViewType.None)) return;

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
            {
                if (viewType.Equals(DirectMail_Base_Message.ViewType.Messages))
                {
                    tabCtrl.SelectedTab = messagesTp;
                    if (!subViewType.Equals(DirectMail_Base_Message.MessagesView_SubViewType.None)) {
                        // Category handlers are detached so that setting a radio button here does
                        // not run category_radBtn_CheckedChanged; setCategoryUi is instead called
                        // once explicitly, and the handlers are attached again at the end. With
                        // subViewType None only the tab changes.
                        inbox_radBtn.CheckedChanged -= category_radBtn_CheckedChanged;
                        draft_radBtn.CheckedChanged -= category_radBtn_CheckedChanged;
                        sent_radBtn.CheckedChanged -= category_radBtn_CheckedChanged;
                        trash_radBtn.CheckedChanged -= category_radBtn_CheckedChanged;

                        if (subViewType.Equals(DirectMail_Base_Message.MessagesView_SubViewType.Messages_Inbox)) inbox_radBtn.Checked = true;
                        else if (subViewType.Equals(DirectMail_Base_Message.MessagesView_SubViewType.Messages_Draft)) draft_radBtn.Checked = true;
                        else if (subViewType.Equals(DirectMail_Base_Message.MessagesView_SubViewType.Messages_Sent)) sent_radBtn.Checked = true;
                        else if (subViewType.Equals(DirectMail_Base_Message.MessagesView_SubViewType.Messages_Trash)) trash_radBtn.Checked = true;
                        setCategoryUi();

                        // The unread filter applies only to Inbox or Trash. Both date checkboxes
                        // are cleared so the date range no longer limits the list, with their
                        // handlers and the unread handlers detached while this happens. An
                        // UnreadType other than DirectAddress or User still clears the dates but
                        // leaves both only-checkboxes as they were.
                        if (!unreadType.Equals(DirectMail_Base_Message.UnreadType.None) && (subViewType.Equals(DirectMail_Base_Message.MessagesView_SubViewType.Messages_Inbox) || subViewType.Equals(DirectMail_Base_Message.MessagesView_SubViewType.Messages_Trash))) {
                            directAddress_only_cb.CheckedChanged -= unreadOnly_cb_CheckedChanged;
                            emp_only_cb.CheckedChanged -= unreadOnly_cb_CheckedChanged;
                            startDate_cb.CheckedChanged -= startDate_cb_CheckedChanged;
                            endDate_cb.CheckedChanged -= endDate_cb_CheckedChanged;
                            startDate_cb.Checked = false;
                            endDate_cb.Checked = false;

                            // DirectAddress and User filters are exclusive: each checks its own
                            // box and clears the other.
                            if (unreadType.Equals(DirectMail_Base_Message.UnreadType.DirectAddress))
                            {
                                directAddress_only_cb.Checked = true;
                                emp_only_cb.Checked = false;
                            }
                            else if (unreadType.Equals(DirectMail_Base_Message.UnreadType.User))
                            {
                                emp_only_cb.Checked = true;
                                directAddress_only_cb.Checked = false;
                            }

                            directAddress_only_cb.CheckedChanged += unreadOnly_cb_CheckedChanged;
                            emp_only_cb.CheckedChanged += unreadOnly_cb_CheckedChanged;
                            startDate_cb.CheckedChanged += startDate_cb_CheckedChanged;
                            endDate_cb.CheckedChanged += endDate_cb_CheckedChanged;
                        }

                        inbox_radBtn.CheckedChanged += category_radBtn_CheckedChanged;
                        draft_radBtn.CheckedChanged += category_radBtn_CheckedChanged;
                        sent_radBtn.CheckedChanged += category_radBtn_CheckedChanged;
                        trash_radBtn.CheckedChanged += category_radBtn_CheckedChanged;
                    }
                }
                else if (viewType.Equals(DirectMail_Base_Message.ViewType.Compose)) tabCtrl.SelectedTab = composeTp;
            });
        }

        /// <summary>
        /// Acts only for Compose: opens a blank message, and if acctid is positive and
        /// composeTp_setPatient succeeds, adds the requested attachments. For example acctid 0
        /// yields an empty compose form with no patient and no attachments.
        /// </summary>
        public void displayView2(DirectMail_Base_Message.ViewType viewType = DirectMail_Base_Message.ViewType.None, int acctid = 0, bool attachSocCcd = false, bool attachSocCcd_referral = false, bool attachLastMedrec = false) {
            if (viewType.Equals(DirectMail_Base_Message.ViewType.Compose)) {
                loadMessage(null, false);
                if (acctid > 0) {
                    if (composeTp_setPatient(acctid))
                    {
                        // attachSocCcd_referral is only a flag passed through to the
                        // summary-of-care attachment.
                        if (attachSocCcd) addAttachment_summaryOfCareCcd(attachSocCcd_referral);
                        if (attachLastMedrec) addAttachment_pdfOfMedrec();
                    }
                }
            }
        }


        /// <summary>
        /// Puts a full-size loading overlay on top first, then starts the contact retrieval task;
        /// the overlay travels in the task's ctrlList so later steps can find and remove it.
        /// </summary>
        public void load() {
            LoadingProgressCtrl loadingCtrl = new LoadingProgressCtrl();
            loadingCtrl.Dock = DockStyle.Fill;
            Controls.Add(loadingCtrl);
            loadingCtrl.BringToFront();

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                // In DirectMail mode the contact task completes straight into load_3.
                DirectMail_Task directMail_Task = new DirectMail_Task(true);

                DirectMail_Task.TaskData taskData =
                    new DirectMail_Task.TaskData(DirectMail_Task.retrieveContacts, DirectMail_Task.taskCompleted, DirectMail_Task.Task.RetrieveContacts, true
                        , DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj, DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont, DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list, DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list
                        , load_3, new List<object>(new object[] { loadingCtrl }));

                directMail_Task.runTask(taskData);


            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                //loadContacts
                Kno2_Task kno2_Task = new Kno2_Task(true);

                // In Kno2 mode the contact task completes into load_2, which adds the release type
                // step before load_3.
                Kno2_Task.TaskData taskData =
                    new Kno2_Task.TaskData(Kno2_Task.retrieveContacts, Kno2_Task.taskCompleted, Kno2_Task.Task.RetrieveContacts, true
                        , Kno2_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj, Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont, Kno2_DataHandler_ValvaRel.MainDataHandler.contactRolodexList_lockObj, Kno2_DataHandler_ValvaRel.MainDataHandler.ContactRolodexList, Kno2_DataHandler_ValvaRel.MainDataHandler.contactExtendedList_lockObj, Kno2_DataHandler_ValvaRel.MainDataHandler.ContactExtendedList, Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list, Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list
                        , load_2, new List<object>(new object[] { loadingCtrl }));

                kno2_Task.runTask(taskData);
            }
        }
        /// <summary>
        /// Recovers the overlay from the task data, or creates a new one on the UI thread if none
        /// is there, then in Kno2 mode starts the release type retrieval that completes into
        /// load_3. In any other mode it ends after the overlay step and starts nothing.
        /// </summary>
        void load_2(NORMETOTaskData data)
        {
            LoadingProgressCtrl loadingCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);
            if (loadingCtrl == null) {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
                {
                    loadingCtrl = new LoadingProgressCtrl();
                    loadingCtrl.Dock = DockStyle.Fill;
                    Controls.Add(loadingCtrl);
                    loadingCtrl.BringToFront();
                });
            }

            if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                //loadReleaseTypes
                Kno2_Task kno2_Task = new Kno2_Task(true);

                Kno2_Task.TaskData taskData =
                    new Kno2_Task.TaskData(Kno2_Task.retrieveReleaseTypes, Kno2_Task.taskCompleted, Kno2_Task.Task.RetrieveReleaseTypes, false, false
                    , load_3, new List<object>(new object[] { loadingCtrl }));

                kno2_Task.runTask(taskData);
            }
        }
        /// <summary>
        /// Final load step, reached from either mode's chain.
        /// </summary>
        void load_3(NORMETOTaskData data) {
            LoadingProgressCtrl loadingCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);

            if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                // The cast needs the data to be a Kno2_Task.TaskData, which the Kno2 chain
                // supplies through load_2.
                Kno2_Task.TaskData kno2_Task_data = (Kno2_Task.TaskData)data;
                releaseTypeList = kno2_Task_data.ReleaseTypeList;
            }
            // Binds grids and the subject list; later calls do nothing because of the completion
            // flag.
            setup_UiDataSources();

            loadMessages(data);

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
            {
                // The overlay is removed and disposed only if it exists, is still one of this
                // form's controls and is visible.
                if (loadingCtrl != null && Controls.Contains(loadingCtrl) && loadingCtrl.Visible) {
                    Controls.Remove(loadingCtrl);
                    BasicUtilities.Dispose(loadingCtrl);
                }
            });

            // Until initial_loadMessage_complete is set, a blank message is loaded after the first
            // load.
            if (!initial_loadMessage_complete) loadMessage(null, false);
        }


        //refresh
        void retrieveMessages_btn_Click(Object sender, EventArgs e)
        {
            // Manual refresh: shows an overlay and starts the mode's manual retrieval, which
            // completes into retrieveMessages_complete.
            LoadingProgressCtrl loadingCtrl = new LoadingProgressCtrl();
            loadingCtrl.Dock = DockStyle.Fill;
            Controls.Add(loadingCtrl);
            loadingCtrl.BringToFront();

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                DirectMail_Task directMail_Task = new DirectMail_Task(true);

                DirectMail_Task.TaskData taskData =
                    new DirectMail_Task.TaskData(DirectMail_Task.retrieveNewMessages_manual, DirectMail_Task.taskCompleted, DirectMail_Task.Task.RetrieveMessages_Manual, true
                    , retrieveMessages_complete, new List<object>(new object[] { loadingCtrl }));

                directMail_Task.runTask(taskData);
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                //retrieveMessages
                Kno2_Task kno2_Task = new Kno2_Task(true);

                Kno2_Task.TaskData taskData =
                    new Kno2_Task.TaskData(Kno2_Task.retrieveNewMessages_manual, Kno2_Task.taskCompleted, Kno2_Task.Task.RetrieveMessages_Manual, true
                    , retrieveMessages_complete, new List<object>(new object[] { loadingCtrl }));

                kno2_Task.runTask(taskData);
            }
        }
        /// <summary>
        /// On cancellation or a fatal error the overlay is removed and disposed; the error box is
        /// shown only for an error the user did not cancel.
        /// </summary>
        void retrieveMessages_complete(NORMETOTaskData data) {
            LoadingProgressCtrl loadingCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);

            bool cancelledByUser = ThreadWrapper.cancelledByUser(data.threadWrap);
            bool error = NORMETOErrorTracker.containsFatalError(data.errorTracker);

            if (cancelledByUser || error)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
                {
                    Controls.Remove(loadingCtrl);
                    BasicUtilities.Dispose(loadingCtrl);

                    if (!cancelledByUser && error) CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                });
            }
            else
            {
                // The checkbox is read on the UI thread into a local; the synchronous invoke means
                // the value is set before the test below uses it.
                bool checkDeliveryStatus = false;
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
                {
                    checkDeliveryStatus = checkDelivieryStatus_cb.Checked;
                });

                // Only Kno2 with the checkbox ticked chains a delivery-status check, passing the
                // same overlay on; otherwise messages are reloaded at once from the retrieval's
                // data.
                if (mode.Equals(DirectMail_Base_Message.Mode.Kno2) & checkDeliveryStatus)
                {
                    //Retrieve Past Sent Messages Delivery Status
                    Kno2_Task kno2_Task = new Kno2_Task(true);

                    Kno2_Task.TaskData taskData =
                        new Kno2_Task.TaskData(Kno2_Task.checkPastSentMessagesDeliveryStatus, Kno2_Task.taskCompleted, Kno2_Task.Task.CheckPastSentMessagesDeliveryStatus, true
                        , checkDelivieryStatus_complete, new List<object>(new object[] { loadingCtrl }));

                    kno2_Task.runTask(taskData);
                }
                else loadMessages(data);
            }
        }

        /// <summary>
        /// Completion of the delivery-status check, following the same cancel and error handling
        /// before reloading messages.
        /// </summary>
        void checkDelivieryStatus_complete(NORMETOTaskData data)
        {
            LoadingProgressCtrl loadingCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, Object>(data.ctrlList);

            bool cancelledByUser = ThreadWrapper.cancelledByUser(data.threadWrap);
            bool error = NORMETOErrorTracker.containsFatalError(data.errorTracker);

            if (cancelledByUser || error)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
                {
                    Controls.Remove(loadingCtrl);
                    BasicUtilities.Dispose(loadingCtrl);

                    if (!cancelledByUser && error) CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                });
            }
            else loadMessages(data);
        }
        
    }
}
