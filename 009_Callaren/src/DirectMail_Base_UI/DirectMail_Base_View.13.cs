/*
 * Part of the Direct mail and Kno2 message window: paging through the message list, deleting and
 * marking messages unread, compose-tab buttons, and events on the address grids. Message state is
 * stored as per-user action records; deleting adds a Deleted action and marking unread removes
 * Read actions. The current mode decides which action class and SQL handler are used. Message-list
 * actions finish with loadMessages to refresh the list. Compose edits apply only to a new message
 * or a draft. The recipient table to_dgv_dt is changed through row events that clear a row's
 * contact description when its address changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using CNI_Interface;
using normeto.libs;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;
using normeto.opti.utilities;
using VelteRix;
using ZenviBex;

namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : Form, IDirectMail_Base_View
    {
        #region Message list paging

        /// <summary>
        /// Shows the previous block of up to maxMsgDisplayCount messages. Nothing happens at the
        /// first block.
        /// </summary>
        private void backward_btn_Click(object sender, EventArgs e)
        {
            if (msgList_displayedStartIndex <= 0) return;
            // With 50 per page and 120 messages, a display of 100..119 becomes 50..99. The start
            // is clamped at 0.
            msgList_displayedStartIndex = Math.Max(0, msgList_displayedStartIndex - maxMsgDisplayCount);
            msgList_displayedEndIndex = Math.Min(msgList_displayedStartIndex + maxMsgDisplayCount, ValneVo.getCount(msgList)) - 1;
            msgLv_reload(false);
        }

        private void forward_btn_Click(object sender, EventArgs e)
        {
            int msgListCont_count = ValneVo.getCount(msgList);
            // At the last block, this does nothing.
            if (msgList_displayedEndIndex >= (msgListCont_count - 1)) return;
            msgList_displayedStartIndex = msgList_displayedEndIndex + 1;
            // With 50 per page and 120 messages, 0..49 becomes 50..99, and then 100..119, where
            // the end is capped by the count.
            msgList_displayedEndIndex = Math.Min(msgList_displayedStartIndex + maxMsgDisplayCount, msgListCont_count) - 1;
            msgLv_reload(false);
        }

        #endregion

        #region Message list actions

        /// <summary>
        /// Deletes the selected messages for the current employee: a Deleted action is recorded
        /// per message, the message rows stay.
        /// </summary>
        private void delete_btn_Click(object sender, EventArgs e)
        {
            // Without a selection or a logged-in employee, nothing is recorded.
            if (messages_lv.SelectedItems == null || messages_lv.SelectedItems.Count < 1) return;
            if (NORMETOAdmin.Admin.currentEmp == null) return;

            foreach (ListViewItem lvi in messages_lv.SelectedItems)
            {
                DirectMail_Base_Message msg = lvi.Tag as DirectMail_Base_Message;
                // List items that hold no message, or a message not yet saved with an id, are
                // skipped.
                if (msg == null || msg.id == null) continue;
                insertUserAction(msg, DirectMail_Base_Message_User_Action.ActionType.Deleted,
                    DirectMail_Base_Message_User_Action.UserType.GarteLix_Emp, NORMETOAdmin.Admin.currentEmp.empid, null);
            }
            loadMessages();
        }

        /// <summary>
        /// Removes only the current employee's own Read actions on each selected message, so other
        /// employees' read state is kept.
        /// </summary>
        private void markAsUnread_forMe_Click(object sender, EventArgs e)
        {
            if (NORMETOAdmin.Admin.currentEmp == null) return;
            foreach (DirectMail_Base_Message msg in getSelectedMessages())
                deleteReadActions(msg, DirectMail_Base_Message_User_Action.UserType.GarteLix_Emp,
                    new List<int>() { NORMETOAdmin.Admin.currentEmp.empid }, null);
            loadMessages();
        }

        /// <summary>
        /// Removes the address-type Read actions for this install's own addresses among each
        /// message's recipients. Messages with no such address are skipped.
        /// </summary>
        private void markAsUnread_forReceivingAddresses_Click(object sender, EventArgs e)
        {
            foreach (DirectMail_Base_Message msg in getSelectedMessages())
            {
                List<string> addresses = getReceivingAddresses(msg);
                if (!ValneVo.NotNullOrEmpty<string>(addresses)) continue;
                deleteReadActions(msg, DirectMail_Base_Message_User_Action.UserType.Direct_Address, null, addresses);
            }
            loadMessages();
        }

        /// <summary>
        /// Marks the message open in the compose tab as unread for the current employee.
        /// </summary>
        private void composeTp_markAsUnread_btn_Click(object sender, EventArgs e)
        {
            // Works only for a saved message, since the action records are keyed by its id.
            if (composeTp_message == null || composeTp_message.id == null || NORMETOAdmin.Admin.currentEmp == null) return;
            deleteReadActions(composeTp_message, DirectMail_Base_Message_User_Action.UserType.GarteLix_Emp,
                new List<int>() { NORMETOAdmin.Admin.currentEmp.empid }, null);
            loadMessages();
        }

        /// <summary>
        /// Selected messages that have an id; unsaved ones are left out. Returns an empty list,
        /// never null.
        /// </summary>
        private List<DirectMail_Base_Message> getSelectedMessages()
        {
            List<DirectMail_Base_Message> list = new List<DirectMail_Base_Message>();
            if (messages_lv.SelectedItems == null) return list;
            foreach (ListViewItem lvi in messages_lv.SelectedItems)
                if (lvi.Tag is DirectMail_Base_Message && ((DirectMail_Base_Message)lvi.Tag).id != null)
                    list.Add((DirectMail_Base_Message)lvi.Tag);
            return list;
        }

        /// <summary>
        /// Builds the mode's own action class from the message's table number and id. In any other
        /// mode, nothing is recorded.
        /// </summary>
        private void insertUserAction(DirectMail_Base_Message msg, DirectMail_Base_Message_User_Action.ActionType actionType,
            DirectMail_Base_Message_User_Action.UserType userType, int empid, string directAddress)
        {
            DirectMail_Base_Message_User_Action dbmUa = null;
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) dbmUa = new DirectMail_Message_User_Action();
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) dbmUa = new Kno2_Message_User_Action();
            if (dbmUa == null) return;

            dbmUa.message_tableNumber = msg.sourceTableNumber;
            dbmUa.message_id = msg.id.Value;
            dbmUa.actionType = actionType;
            dbmUa.userType = userType;
            dbmUa.empid = empid;
            // Left at the action's default unless an address is given.
            if (directAddress != null) dbmUa.directAddress = directAddress;

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail)) dbmUa.sqlInsert<DirectMail_Message_User_Action>(true);
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2)) dbmUa.sqlInsert<Kno2_Message_User_Action>(true);
        }

        /// <summary>
        /// Removes the Read actions of the message for the given employees or addresses, so the
        /// message shows as unread for them again.
        /// </summary>
        private void deleteReadActions(DirectMail_Base_Message msg, DirectMail_Base_Message_User_Action.UserType userType, List<int> empidList, List<string> addressList)
        {
            // Each mode's handler deletes only Read actions of the given user type. The employee
            // list or the address list picks whose actions go, and the other one is passed as
            // null.
            if (msg == null || msg.id == null) return;
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                new DirectMail_Message_User_Action.ObjSqlHandler().delete(msg.sourceTableNumber, msg.id.Value, userType,
                    DirectMail_Base_Message_User_Action.ActionType.Read, empidList, addressList);
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                new Kno2_Message_User_Action.ObjSqlHandler().delete(msg.sourceTableNumber, msg.id.Value, userType,
                    DirectMail_Base_Message_User_Action.ActionType.Read, empidList, addressList);
        }

        /// <summary>
        /// The receiving addresses of this install among the message's recipients: the account's
        /// own Direct address (IMAP username or from address, else SMTP), or the current
        /// employee's Kno2 addresses.
        /// </summary>
        private List<string> getReceivingAddresses(DirectMail_Base_Message msg)
        {
            // Returns null when the message has no recipients, and also when none of them matches.
            // The caller treats both cases the same through NotNullOrEmpty.
            if (msg == null || !ValneVo.NotNullOrEmpty<string>(msg.toAddressList)) return null;
            List<string> toList = ValneVo.getNewList<string>(msg.toAddressList);
            // A sorted copy, using the same comparer as the lookups and inserts below.
            ValneVo.Sort<string>(ref toList, NORMETOString.CompareNormal());

            List<string> ret = null;
            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                string own = null;
                // The own address is the IMAP username if it is a valid email address, else the
                // IMAP from address. Only when neither is valid are the SMTP settings tried, in
                // the same order.
                Email imap = DirectMail_DataHandler_ValvaRel.MainDataHandler.ImapSettings(false);
                if (imap != null)
                {
                    if (NORMETOEmail.testEmailAddressIsValid(imap.username)) own = imap.username;
                    else if (NORMETOEmail.testEmailAddressIsValid(imap.fromEmail)) own = imap.fromEmail;
                }
                if (String.IsNullOrEmpty(own))
                {
                    Email smtp = DirectMail_DataHandler_ValvaRel.MainDataHandler.SmtpSettings(false);
                    if (smtp != null)
                    {
                        if (NORMETOEmail.testEmailAddressIsValid(smtp.username)) own = smtp.username;
                        else if (NORMETOEmail.testEmailAddressIsValid(smtp.fromEmail)) own = smtp.fromEmail;
                    }
                }
                if (!String.IsNullOrEmpty(own) && ValneVo.SearchList_GetFirstMatching<string>(own, toList, NORMETOString.CompareNormal()) != null)
                    ValneVo.InsertIntoSortedList<string>(ref ret, own, NORMETOString.CompareNormal());
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                // Every Kno2 address of the current employee that appears among the recipients is
                // added, kept sorted.
                if (NORMETOAdmin.Admin.currentEmp != null && ValneVo.NotNullOrEmpty<Kno2_Address>(NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList))
                    foreach (Kno2_Address kade in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
                        if (ValneVo.SearchList_GetFirstMatching<string>(kade.Address, toList, NORMETOString.CompareNormal()) != null)
                            ValneVo.InsertIntoSortedList<string>(ref ret, kade.Address, NORMETOString.CompareNormal());
            }
            return ret;
        }

        #endregion

        #region Compose tab

        private void rolodex_btn_Click(object sender, EventArgs e)
        {
            // Contacts can be added only to a new message or a draft.
            if ((composeTp_message != null) && (!composeTp_message.isDraft)) return;

            rolodex r = new rolodex(NORMETOAdmin.Admin, false, rolodex.Mode.Select);
            r.ShowDialog();
            if (!r.SelectedContactList.NotNullOrEmpty()) return;

            // Sorted addresses already in the recipient table, so neither existing rows nor
            // repeats within the selection are added twice.
            List<string> addressList = null;
            if (to_dgv_dt.NotNullOrEmpty())
                foreach (DataRow dr in to_dgv_dt.Rows)
                {
                    string address = dr.getStringValueForColumn("Address");
                    if (!string.IsNullOrEmpty(address)) ValneVo.InsertIntoSortedList(ref addressList, address, NORMETOString.CompareNormal());
                }

            // Detached while rows are added, so addressDgv_CellValueChanged does not run during
            // the additions. They are attached again below.
            from_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
            to_existingMsg_dgv.CellValueChanged -= addressDgv_CellValueChanged;
            foreach (DirectMail_Base_Contact contact in r.SelectedContactList)
            {
                // One contact can add up to two rows, one for its email address and one for its
                // formatted fax number. Empty values are skipped.
                foreach (string address in new string[] { contact.email_address, contact.Fax_number_formatted })
                {
                    if (string.IsNullOrEmpty(address) || ValneVo.SearchList_GetFirstMatching(address, addressList, NORMETOString.CompareNormal()) != null) continue;
                    // NewRow raises TableNewRow, which fills ContactId and AddEdit for the added
                    // row.
                    DataRow row = to_dgv_dt.NewRow();
                    row["Address"] = address;
                    row["ContactDesc"] = contact.Description;
                    to_dgv_dt.Rows.Add(row);
                    ValneVo.InsertIntoSortedList(ref addressList, address, NORMETOString.CompareNormal());
                }
            }
            from_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
            to_existingMsg_dgv.CellValueChanged += addressDgv_CellValueChanged;
        }

        /// <summary>
        /// Shows the mail headers of a received Direct message.
        /// </summary>
        private void composeTp_showHeaders_btn_Click(object sender, EventArgs e)
        {
            // Only a received Direct message with mail attached has headers to show.
            if (!(composeTp_message is DirectMail_Message) || ((DirectMail_Message)composeTp_message).mail == null)
            {
                CustomMessageBox.ShowBox("Headers", "No headers are available for this message.", true);
                return;
            }
            StringBuilder sb = new StringBuilder();
            System.Collections.Specialized.NameValueCollection headers = ((DirectMail_Message)composeTp_message).mail.Headers;
            foreach (string name in headers.AllKeys)
                sb.Append(name).Append(": ").Append(headers[name]).Append(Environment.NewLine);
            CustomMessageBox.ShowBox("Headers", sb.ToString(), false);
        }

        /// <summary>
        /// Reloads the Kno2 release types (the subject list) from the service.
        /// </summary>
        private void refresh_releaseTypes_btn_Click(object sender, EventArgs e)
        {
            // Release types exist only in Kno2 mode.
            if (!mode.Equals(DirectMail_Base_Message.Mode.Kno2)) return;
            Kno2_Task kno2_Task = new Kno2_Task(true);
            Kno2_Task.TaskData taskData =
                new Kno2_Task.TaskData(Kno2_Task.retrieveReleaseTypes, Kno2_Task.taskCompleted, Kno2_Task.Task.RetrieveReleaseTypes, false, true
                , refresh_releaseTypes_complete, new List<object>());
            // The task calls refresh_releaseTypes_complete with the retrieved list when it
            // finishes.
            kno2_Task.runTask(taskData);
        }

        private void refresh_releaseTypes_complete(NORMETOTaskData data)
        {
            if (!(data is Kno2_Task.TaskData)) return;
            releaseTypeList = ((Kno2_Task.TaskData)data).ReleaseTypeList;
            // The combo box is changed only on the UI thread, through a synchronous invoke on the
            // main page control.
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
            {
                // Clearing DataSource first makes the combo bind again to the new list instead of
                // keeping its old items.
                subject_cmbBx.DataSource = null;
                subject_cmbBx.DataSource = releaseTypeList;
                subject_cmbBx.DisplayMember = "Name";
                subject_cmbBx.ValueMember = "Kno2_Id";
            });
        }

        /// <summary>
        /// Right click on a recipient of a new message or a draft offers to remove it.
        /// </summary>
        private void to_existingMsg_dgv_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a right click on an existing recipient row of a new message or a draft opens
            // the menu.
            if (e.Button != MouseButtons.Right) return;
            if ((composeTp_message != null) && (!composeTp_message.isDraft)) return;
            DataGridView.HitTestInfo hit = to_existingMsg_dgv.HitTest(e.X, e.Y);
            if (hit.RowIndex < 0 || hit.RowIndex >= to_existingMsg_dgv.Rows.Count) return;
            DataGridViewRow dgvRow = to_existingMsg_dgv.Rows[hit.RowIndex];
            if (!(dgvRow.DataBoundItem is DataRowView)) return;
            DataRow row = ((DataRowView)dgvRow.DataBoundItem).Row;

            ContextMenuStrip cms = new ContextMenuStrip();
            // The DataRow is captured now, so the removal still targets it after the menu closes.
            cms.Items.Add("Remove recipient", null, (s, a) => { to_dgv_dt.Rows.Remove(row); });
            cms.Show(to_existingMsg_dgv, e.Location);
        }

        private void isRequestForSocCcd_cb_CheckedChanged(object sender, EventArgs e)
        {
            // Sent or received messages ignore the checkbox; only a draft stores it.
            if (composeTp_message != null && composeTp_message.isDraft)
                composeTp_message.isRequestForSummaryofCareCcd = isRequestForSocCcd_cb.Checked;
        }

        private void findPatient_btn_Click(object sender, EventArgs e)
        {
            if ((composeTp_message != null) && (!composeTp_message.isDraft)) return;
            findPat.getPat(new EventHandler(findPatient_selected), true);
        }

        /// <summary>
        /// The patient search hands the chosen account id as a string; 0 means none.
        /// </summary>
        private void findPatient_selected(object sender, EventArgs e)
        {
            int acctid = 0;
            // A sender that is not a string, text that is not a number, or an id below 1 is
            // ignored.
            if (!(sender is string) || !int.TryParse((string)sender, out acctid) || acctid < 1) return;
            if (composeTp_message == null) return;
            composeTp_setPatient(acctid);
        }

        #endregion

        #region Address grids

        private void addressDgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // Commits the edit at once, so CellValueChanged runs without the user leaving the
            // cell.
            if (dgv != null && dgv.IsCurrentCellDirty) dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// An address edited in a grid is resolved again from the contact lists.
        /// </summary>
        private void addressDgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // Header cells, where the index is -1, and columns other than the two address columns
            // are ignored.
            if (dgv == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (dgv.Columns[e.ColumnIndex] != address_toDgv_existingMsg_col && dgv.Columns[e.ColumnIndex] != address_fromDgv_existingMsg_col) return;
            refresh_addressDgvs(false);
        }

        private void to_dgv_dt_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // Defaults for each new recipient row: ContactId 0 and AddEdit "Add".
            e.Row["ContactId"] = 0;
            e.Row["AddEdit"] = "Add";
        }

        private bool to_dgv_dt_addressChanging = false;

        /// <summary>
        /// Notes whether the change replaces the row's address.
        /// </summary>
        private void to_dgv_dt_RowChanging(object sender, DataRowChangeEventArgs e)
        {
            // True only for a change where the proposed address differs from the current one.
            // Changing only ContactDesc leaves the flag false.
            to_dgv_dt_addressChanging = e.Action == DataRowAction.Change
                && e.Row.HasVersion(DataRowVersion.Proposed) && e.Row.HasVersion(DataRowVersion.Current)
                && !Equals(e.Row["Address", DataRowVersion.Proposed], e.Row["Address", DataRowVersion.Current]);
        }

        /// <summary>
        /// A row whose address was replaced loses its contact description, so the next refresh
        /// resolves the new address.
        /// </summary>
        private void to_dgv_dt_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (!to_dgv_dt_addressChanging) return;
            // The flag is cleared before the write below, so any change event that write raises
            // starts from false.
            to_dgv_dt_addressChanging = false;
            e.Row["ContactDesc"] = DBNull.Value;
        }

        #endregion
    }
}
