/*
 * Provides the address-book workflow for the form's from and to address grids. A click on a grid's
 * add/edit-contact cell, or on the address book button, opens a modal address book dialog.
 * Contacts picked there can be appended to the to-address table while the message is new or a
 * draft. Then a loading overlay covers the form and a background task reloads the contact lists
 * for the current mode. Its completion callback refreshes both grids and removes the overlay.
 * CellValueChanged handlers are detached around every programmatic change to the grid tables and
 * reattached afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;

using normeto.libs;

using normeto.libs.Kno2;

using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using NORMETO_Interface;
using CNI_Interface;
using VelteRix;
using normeto.opti.utilities;

namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : Form, IDirectMail_Base_View
    {
        #region 04 Contact Address List
        ////////////	Address Book / Contact List	////////////
        private void addressDgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The same handler serves both address grids, so the sender decides which table is
            // affected.
            if (!(sender is DataGridView)) return;
            DataGridView addressDgv = (DataGridView)sender;
            DataGridViewColumn column = null;
            // A column index of -1 is the row-header area; column then stays null and no later
            // branch runs.
            if (e.ColumnIndex > -1) column = addressDgv.Columns[e.ColumnIndex];
            if ((column == addEditContact_fromDgv_existingMsg_col) || (column == addEditContact_toDgv_existingMsg_col))
            {
                DataGridViewRow row = null;
                // A RowIndex of -1 is the column-header row. The contact then stays null and the
                // address book opens without a preselected contact.
                if (e.RowIndex > -1) row = addressDgv.Rows[e.RowIndex];
                DirectMail_Base_Contact cont = null;
                if ((row != null) && (row.DataBoundItem != null))
                {
                    var dataRow = ((DataRowView)row.DataBoundItem).Row;
                    cont = dataRow.getValueForColumn<DirectMail_Base_Contact>("ContactObj");
                }
                // ShowDialog blocks until the user closes the address book, so SelectedContactList
                // is final when it is read below.
                DirectMail_Base_AddressBook addrBook = new DirectMail_Base_AddressBook(mode, null, cont);
                addrBook.ShowDialog();

                // Contacts are appended only when there is no message or the message is still a
                // draft. The click must also come from the to grid, and something must have been
                // selected. A sent message's recipients are left unchanged.
                if (((composeTp_message == null) || (composeTp_message.isDraft))
                    && ((addressDgv == to_existingMsg_dgv) && (addrBook.SelectedContactList.NotNullOrEmpty())))
                {
                    // Collects the addresses already in the to table into a sorted list, skipping
                    // empty ones, so that selected contacts already listed are not added twice.
                    // The list stays null when the table is empty, and the search below receives
                    // that null.
                    List<string> emailAddressList = null;
                    if (to_dgv_dt.NotNullOrEmpty())
                    {
                        foreach (DataRow dr in to_dgv_dt.Rows)
                        {
                            string address = dr.getStringValueForColumn("Address");
                            if (string.IsNullOrEmpty(address)) continue;
                            // The list is built only from rows that exist before the loop. Rows
                            // appended by the loop are not added to it.
                            ValneVo.InsertIntoSortedList(ref emailAddressList, address, NORMETOString.CompareNormal());
                        }
                    }
                    // Detached so that the rows added below do not run
                    // addressDgv_CellValueChanged. The handlers are reattached once the loop ends.
                    from_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
                    to_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
                    foreach (var contact in addrBook.SelectedContactList)
                    {
                        // Each contact can contribute up to two rows. An email row is added when
                        // the address is non-empty and not yet listed. In Kno2 mode a fax row is
                        // also added. For example, a contact with both an email address and a
                        // formatted fax number, neither already present, adds two rows with the
                        // same ContactDesc.
                        if (!string.IsNullOrEmpty(contact.email_address)
                            && (ValneVo.SearchList_GetFirstMatching(contact.email_address, emailAddressList, NORMETOString.CompareNormal()) == null))
                        {
                            var newRow = to_dgv_dt.NewRow();
                            newRow["Address"] = contact.email_address;
                            newRow["ContactDesc"] = contact.Description;
                            to_dgv_dt.Rows.Add(newRow);
                        }
                        // Fax numbers are checked against the same address list as emails, because
                        // both kinds are stored in the Address column.
                        if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                        {
                            if (!string.IsNullOrEmpty(contact.Fax_number_formatted)
                                && (ValneVo.SearchList_GetFirstMatching(contact.Fax_number_formatted, emailAddressList, NORMETOString.CompareNormal()) == null))
                            {
                                var newRow = to_dgv_dt.NewRow();
                                newRow["Address"] = contact.Fax_number_formatted;
                                newRow["ContactDesc"] = contact.Description;
                                to_dgv_dt.Rows.Add(newRow);
                            }
                        }
                    }
                    // Reattached only after every selected contact has been processed.
                    from_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
                    to_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
                }
                // The overlay is created and added on the UI thread through mainPageCntrl. It
                // fills the form and is brought to the front to cover the grids while contacts
                // reload. This runs each time the dialog closes, whether or not anything was
                // selected.
                LoadingProgressCtrl loadingProgressCtrl = null;
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    loadingProgressCtrl = new LoadingProgressCtrl();
                    loadingProgressCtrl.Dock = DockStyle.Fill;
                    this.Controls.Add(loadingProgressCtrl);
                    loadingProgressCtrl.BringToFront();
                }));
                // DirectMail and Kno2 use separate task types and separate shared data handlers.
                // Other modes start no task here.
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    normeto.libs.DirectMail.DirectMail_Task addressDgv_CellClick_contactList_task
                        = new normeto.libs.DirectMail.DirectMail_Task(true);
                    // The task gets the handler's lock object and its contact container and sorted
                    // lists to fill. addressDgv_CellClick_complete is the callback. The overlay
                    // travels in the control list so the callback can find and remove it.
                    DirectMail_Task.TaskData addressDgv_CellClick_contactList_taskData
                        = new DirectMail_Task.TaskData(
                            DirectMail_Task.retrieveContacts,
                            DirectMail_Task.taskCompleted, DirectMail_Task.Task.RetrieveContacts,
                            true,
                            DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                            DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                            DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                            DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                            addressDgv_CellClick_complete,
                            new List<object>() { loadingProgressCtrl }
                            );
                    addressDgv_CellClick_contactList_task.runTask(addressDgv_CellClick_contactList_taskData);

                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    // The Kno2 task also receives the rolodex and extended contact lists, each
                    // with its own lock object.
                    normeto.libs.Kno2.Kno2_Task addressDgv_CellClick_contactList_task
                       = new normeto.libs.Kno2.Kno2_Task(true);
                    Kno2_Task.TaskData addressDgv_CellClick_contactList_taskData
                        = new Kno2_Task.TaskData(
                            Kno2_Task.retrieveContacts,
                            Kno2_Task.taskCompleted, normeto.libs.Kno2.Kno2_Task.Task.RetrieveContacts,
                            true,
                            Kno2_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                            Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                            Kno2_DataHandler_ValvaRel.MainDataHandler.contactRolodexList_lockObj,
                            Kno2_DataHandler_ValvaRel.MainDataHandler.ContactRolodexList,
                            Kno2_DataHandler_ValvaRel.MainDataHandler.contactExtendedList_lockObj,
                            Kno2_DataHandler_ValvaRel.MainDataHandler.ContactExtendedList,
                            Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                            Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                            addressDgv_CellClick_complete,
                            new List<object>() { loadingProgressCtrl }
                            );
                    addressDgv_CellClick_contactList_task.runTask(addressDgv_CellClick_contactList_taskData);
                }
            }
        }
        /// <summary>
        /// Callback for the contact reload started by addressDgv_CellClick. It removes the loading
        /// overlay in every path. It refreshes the grids only when the task was neither cancelled
        /// nor hit a fatal error.
        /// </summary>
        private void addressDgv_CellClick_complete(NORMETOTaskData data)
        {
            // The overlay is recovered as the first LoadingProgressCtrl in the control list handed
            // to the task.
            LoadingProgressCtrl loadingProgressCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, object>(data.ctrlList);
            bool cancelledByUser = data.threadWrap.cancelledByUser();
            bool error = NORMETOErrorTracker.containsFatalError(data.errorTracker);
            // On cancellation or a fatal error the grids are left as they were. The overlay is
            // still removed and disposed on the UI thread.
            if (cancelledByUser || error)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    this.Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                    // A user cancellation is silent. Only an error that was not a cancellation
                    // shows the tracker's message.
                    if (!cancelledByUser && error)
                        CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                }));
                return;
            }
            // clear=false refreshes the rows already in the tables against the reloaded contacts
            // instead of rebuilding them from the message. Rows the user just appended are
            // therefore kept.
            refresh_addressDgvs(false);
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
            {
                this.Controls.Remove(loadingProgressCtrl);
                BasicUtilities.Dispose(loadingProgressCtrl);
            }));
        }
        /// <summary>
        /// Controls which address cells may be edited. In the from grid, every column except the
        /// add/edit-contact column is read-only. In the to grid, the address and name columns are
        /// locked once the message exists and is not a draft.
        /// </summary>
        private void addressDgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!(sender is DataGridView)) return;
            DataGridView dataGridView = (DataGridView)sender;
            DataGridViewColumn column = null;
            if (e.ColumnIndex > -1) column = dataGridView.Columns[e.ColumnIndex];
            // e.ColumnIndex is used directly here to index Columns. The null check on column above
            // does not guard these lookups.
            if (dataGridView == from_existingMsg_dgv)
            {
                if ((dataGridView.Columns[e.ColumnIndex] != addEditContact_fromDgv_existingMsg_col)) e.Cancel = true;
            }
            else if (dataGridView == to_existingMsg_dgv)
            {
                // Other to-grid columns, such as the add/edit-contact column, stay editable for
                // sent messages. They only open the address book.
                if ((dataGridView.Columns[e.ColumnIndex] == address_toDgv_existingMsg_col) || (dataGridView.Columns[e.ColumnIndex] == name_toDgv_existingMsg_col))
                {
                    if ((composeTp_message != null) && (!composeTp_message.isDraft)) e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Rebuilds or refreshes the from and to tables from the current message and the shared
        /// contact lists. With no message both tables are emptied. With clear=true they are
        /// refilled from the message's addresses and stored contact details. With clear=false the
        /// existing rows are only updated. UI-thread work goes through UIThreadInvokeSync, so the
        /// method can be called from the task callbacks.
        /// </summary>
        private void refresh_addressDgvs(bool clear = false, bool preventDgvEventHandlers = true)
        {
            // Handlers are detached by default so that filling the tables does not run
            // addressDgv_CellValueChanged. A caller that has already detached them can pass false.
            if (preventDgvEventHandlers)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    from_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
                    to_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
                }));
            }
            // The contact-list view is refreshed first, before the from and to tables.
            refresh_addressDgv_contactList();
            // With no message loaded, the tables are only emptied when they actually hold rows.
            if (composeTp_message == null)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    if ((from_dgv_dt != null) && (from_dgv_dt.Rows != null) && (from_dgv_dt.Rows.Count > 0)) from_dgv_dt.Rows.Clear();
                    if ((to_dgv_dt != null) && (to_dgv_dt.Rows != null) && (to_dgv_dt.Rows.Count > 0)) to_dgv_dt.Rows.Clear();
                }));
            }
            else
            {
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                {
                    // The email-sorted and fax-sorted contact lists are the lookups that the fill
                    // and refresh helpers use to match addresses to contacts.
                    List<DirectMail_Contact> contact_emailSorted_list = null;
                    List<DirectMail_Contact> contact_faxSorted_list = null;
                    // The lists are read under contactListCont_lockObj, the same lock object
                    // handed to the retrieve-contacts task. The lock is released before the
                    // UI-thread work below.
                    lock (DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj)
                    {
                        contact_emailSorted_list = ValneVo.getNewList(DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list);
                        contact_faxSorted_list = ValneVo.getNewList(DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list);
                    }
                    // clear=true rebuilds both tables from the message itself. The single from
                    // address is wrapped in a one-item list so it goes through the same helper as
                    // the to addresses.
                    if (clear)
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                        {
                            // When the message has no stored contact for its from address, null is
                            // passed instead of a one-item list.
                            DirectMail_Base_Contact.fill_existingMessage_toOrFrom_dt(
                                from_dgv_dt, new List<string>() { composeTp_message.fromAddress },
                                (composeTp_message.fromAddressContactSmall != null ? new List<Contact_Small>() { composeTp_message.fromAddressContactSmall } : null),
                                contact_emailSorted_list, contact_faxSorted_list);
                            DirectMail_Base_Contact.fill_existingMessage_toOrFrom_dt(
                                        to_dgv_dt, composeTp_message.toAddressList, composeTp_message.toAddressContactSmallList,
                                        contact_emailSorted_list, contact_faxSorted_list);
                        }));
                    }
                    else
                    {
                        // Without clear, existing rows keep their addresses and are matched again
                        // against the current contact lists.
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                        {
                            DirectMail_Base_Contact.refresh_existingMessage_toOrFrom_dt(
                                from_dgv_dt, contact_emailSorted_list, contact_faxSorted_list);
                            DirectMail_Base_Contact.refresh_existingMessage_toOrFrom_dt(
                                to_dgv_dt, contact_emailSorted_list, contact_faxSorted_list);
                        }));
                    }
                }
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                {
                    // Same sequence as the DirectMail branch, reading the Kno2 handler's lists
                    // under its contactListCont_lockObj. The shared DirectMail_Base_Contact
                    // helpers are still used.
                    List<Kno2_Contact> contact_emailSorted_list = null;
                    List<Kno2_Contact> contact_faxSorted_list = null;
                    lock (Kno2_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj)
                    {
                        contact_emailSorted_list = ValneVo.getNewList(Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list);
                        contact_faxSorted_list = ValneVo.getNewList(Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list);
                    }
                    if (clear)
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                        {
                            DirectMail_Base_Contact.fill_existingMessage_toOrFrom_dt(
                                from_dgv_dt, new List<string>() { composeTp_message.fromAddress },
                                (composeTp_message.fromAddressContactSmall != null ? new List<Contact_Small>() { composeTp_message.fromAddressContactSmall } : null),
                                contact_emailSorted_list, contact_faxSorted_list);
                            DirectMail_Base_Contact.fill_existingMessage_toOrFrom_dt(
                                        to_dgv_dt, composeTp_message.toAddressList, composeTp_message.toAddressContactSmallList,
                                        contact_emailSorted_list, contact_faxSorted_list);
                        }));
                    }
                    else
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                        {
                            DirectMail_Base_Contact.refresh_existingMessage_toOrFrom_dt(
                                from_dgv_dt, contact_emailSorted_list, contact_faxSorted_list);
                            DirectMail_Base_Contact.refresh_existingMessage_toOrFrom_dt(
                                to_dgv_dt, contact_emailSorted_list, contact_faxSorted_list);
                        }));
                    }
                }
            }
            // Reattached only if this call detached them, so a caller passing false keeps its own
            // handler state.
            if (preventDgvEventHandlers)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    from_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
                    to_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
                }));
            }
        }
        /// <summary>
        /// Opens the address book with no preselected contact. Otherwise this follows the same
        /// sequence as the add/edit-contact cell click: append picked contacts, show the overlay,
        /// reload contacts. Here selections always go to the to table, whichever grid has focus.
        /// </summary>
        private void addressBook_btn_Click(object sender, EventArgs e)
        {
            // Modal. Execution continues only after the dialog closes.
            DirectMail_Base_AddressBook addrBook = new DirectMail_Base_AddressBook(mode, null, null);
            addrBook.ShowDialog();

            List<string> emailAddressList = null;
            // Same rule as the cell click: new messages and drafts accept additions, and sent
            // messages do not.
            if (((composeTp_message == null) || (composeTp_message.isDraft))
                && (addrBook.SelectedContactList.NotNullOrEmpty()))
            {
                if (to_dgv_dt.NotNullOrEmpty())
                {
                    foreach (DataRow dr in to_dgv_dt.Rows)
                    {
                        string address = dr.getStringValueForColumn("Address");
                        if (string.IsNullOrEmpty(address)) continue;
                        ValneVo.InsertIntoSortedList(ref emailAddressList, address, NORMETOString.CompareNormal());
                    }
                }
                // Detached while rows are appended, so the additions do not run
                // addressDgv_CellValueChanged.
                from_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
                to_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
                foreach (var contact in addrBook.SelectedContactList)
                {
                    if (!string.IsNullOrEmpty(contact.email_address)
                        && (ValneVo.SearchList_GetFirstMatching(contact.email_address, emailAddressList, NORMETOString.CompareNormal()) == null))
                    {
                        var row = to_dgv_dt.NewRow();
                        row["Address"] = contact.email_address;
                        row["ContactDesc"] = contact.Description;
                        to_dgv_dt.Rows.Add(row);
                    }
                    // Only Kno2 adds fax numbers as recipients. In DirectMail mode a contact adds
                    // at most its email row.
                    if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        if (!string.IsNullOrEmpty(contact.Fax_number_formatted)
                            && (ValneVo.SearchList_GetFirstMatching(contact.Fax_number_formatted, emailAddressList, NORMETOString.CompareNormal()) == null))
                        {
                            var row = to_dgv_dt.NewRow();
                            row["Address"] = contact.Fax_number_formatted;
                            row["ContactDesc"] = contact.Description;
                            to_dgv_dt.Rows.Add(row);
                        }
                    }
                }
                from_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
                to_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
            }
            // As in the cell click, the overlay is shown and contacts reload every time the dialog
            // closes, even if nothing was selected.
            LoadingProgressCtrl loadingProgressCtrl = null;
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
            {
                loadingProgressCtrl = new LoadingProgressCtrl();
                loadingProgressCtrl.Dock = DockStyle.Fill;
                this.Controls.Add(loadingProgressCtrl);
                loadingProgressCtrl.BringToFront();
            }));
            // The task data mirrors the cell-click version. The only difference is the callback,
            // addressBook_btn_Click_complete.
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                normeto.libs.DirectMail.DirectMail_Task addressBook_btn_Click_contactList_task
                   = new normeto.libs.DirectMail.DirectMail_Task(true);
                DirectMail_Task.TaskData addressBook_btn_Click_contactList_taskData
                    = new DirectMail_Task.TaskData(
                        DirectMail_Task.retrieveContacts,
                        DirectMail_Task.taskCompleted, DirectMail_Task.Task.RetrieveContacts,
                        true,
                        DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                        DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                        DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                        DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                        addressBook_btn_Click_complete,
                        new List<object>() { loadingProgressCtrl }
                        );
                addressBook_btn_Click_contactList_task.runTask(addressBook_btn_Click_contactList_taskData);

            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                normeto.libs.Kno2.Kno2_Task addressBook_btn_Click_contactList_task
                   = new normeto.libs.Kno2.Kno2_Task(true);
                Kno2_Task.TaskData addressBook_btn_Click_contactList_taskData
                    = new Kno2_Task.TaskData(
                        Kno2_Task.retrieveContacts,
                        Kno2_Task.taskCompleted, normeto.libs.Kno2.Kno2_Task.Task.RetrieveContacts,
                        true,
                        Kno2_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                        Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                        Kno2_DataHandler_ValvaRel.MainDataHandler.contactRolodexList_lockObj,
                        Kno2_DataHandler_ValvaRel.MainDataHandler.ContactRolodexList,
                        Kno2_DataHandler_ValvaRel.MainDataHandler.contactExtendedList_lockObj,
                        Kno2_DataHandler_ValvaRel.MainDataHandler.ContactExtendedList,
                        Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                        Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                        addressBook_btn_Click_complete,
                        new List<object>() { loadingProgressCtrl }
                        );
                addressBook_btn_Click_contactList_task.runTask(addressBook_btn_Click_contactList_taskData);
            }
        }
        /// <summary>
        /// Completion callback for the address book button's reload. Its logic matches
        /// addressDgv_CellClick_complete: remove the overlay on every path, report only errors that
        /// were not cancellations, and refresh the grids only on success.
        /// </summary>
        private void addressBook_btn_Click_complete(NORMETOTaskData data)
        {
            LoadingProgressCtrl loadingProgressCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, object>(data.ctrlList);
            bool cancelledByUser = data.threadWrap.cancelledByUser();
            bool error = NORMETOErrorTracker.containsFatalError(data.errorTracker);
            // Returns early without touching the grids, so a failed or cancelled reload leaves the
            // earlier contact data showing.
            if (cancelledByUser || error)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    this.Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                    if (!cancelledByUser && error)
                        CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                }));
                return;
            }
            // The refresh runs before the overlay is removed, so the user sees the updated grids
            // as the overlay disappears.
            refresh_addressDgvs(false);
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
            {
                this.Controls.Remove(loadingProgressCtrl);
                BasicUtilities.Dispose(loadingProgressCtrl);
            }));
        }
        #endregion
    }
}
