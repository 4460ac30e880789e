using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CNI_Interface;
using normeto.opti.utilities;
using normeto.libs.DirectMail_Base;
using normeto.libs;
using normeto.libs.MU;
using System.Web;
using normeto.libs.DirectMail;
using normeto.libs.Kno2;
using VelteRix;
using ZenviBex;

namespace Callaren.DirectMail_Base_UI
{
	public partial class DirectMail_Base_View : Form, IDirectMail_Base_View
	{
		#region Controltype: ListView

		/// <summary>
		/// Completion callback for the open task. All control access goes through
		/// UIThreadInvokeSync. On cancel or fatal error, the loading overlay is removed, and an
		/// error box appears only for an error the user did not cancel.
		/// </summary>
		private void messages_lv_DoubleClick_complete(NORMETOTaskData data)
		{
			bool cancelledByUser = ThreadWrapper.cancelledByUser(data.threadWrap);
			bool error = NORMETOErrorTracker.containsFatalError(data.errorTracker);
			if (cancelledByUser || error) {

				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate{

					LoadingProgressCtrl c = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, object>(data.ctrlList);
					this.Controls.Remove(c);
					BasicUtilities.Dispose(c);
					if(cancelledByUser == false && error == true)
						CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
				}));

				return;
			}

			DirectMail_Base_Message msg = null;
			UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate{

				// SelectedItems[0] throws if nothing is selected at this point.
				msg = (DirectMail_Base_Message)messages_lv.SelectedItems[0].Tag;
			}));


			// when only unread messages are shown, remove the opened message from the list
			if(inbox_radBtn.Checked && (directAddress_only_cb.Checked || emp_only_cb.Checked))
			{
				if(msg != null)
				{
					if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
					{
						if(directMail_msgListCont != null) {
							directMail_msgListCont.RemoveAllMatching(msg as DirectMail_Message, NORMETOObject.CompareId());
							directMail_msgListCont.removeInSub(msg as DirectMail_Message);
						}
					}
					else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2))
					{
						if(kno2_msgListCont != null) {
							kno2_msgListCont.RemoveAllMatching(msg as Kno2_Message, NORMETOObject.CompareId());
							kno2_msgListCont.removeInSub(msg as Kno2_Message);
						}
					}
				}

				// The reload runs after the removal so the opened message is already gone before
				// loadMessage shows it.
				msgLv_reload(true);
			}

			loadMessage(msg, true);
		}

		private void messages_lv_MouseClick(object sender, MouseEventArgs e)
		{
			// The context menu appears only for a right-click in the Inbox with at least one
			// message selected. Delivery status is offered only in KNO2 mode.
			if(e.Button.Equals(MouseButtons.Right))
			{
				if(inbox_radBtn.Checked == true && messages_lv.SelectedItems != null && messages_lv.SelectedItems.Count > 0)
				{
					ContextMenu cm = new ContextMenu();

					if(mode.Equals(DirectMail_Base_Message.Mode.Kno2))
						cm.MenuItems.Add(new MenuItem("Check Delivery Status of selected (1 to many)", checkDeliveryStatusOfSelectedMessages));

					cm.MenuItems.Add(new MenuItem("Confirm Patient Summary of Care Available (1)", messages_lv_confirmPatientSummaryOfCareAvailable));
					cm.Show(messages_lv, e.Location);
				}
			}
		}

		private void checkDeliveryStatusOfSelectedMessages(object sender, EventArgs e)
		{
			if(messages_lv.SelectedItems == null || messages_lv.SelectedItems.Count < 1) {
				CustomMessageBox.ShowBox("Error", "No message is selected.", true);
				return;
			}

			List<Kno2_Message> msgs = null;
			// Tags that are not Kno2_Message are skipped. If none qualify, msgs stays null and the
			// check below reports it.
			foreach(System.Windows.Forms.ListViewItem lvi in messages_lv.SelectedItems) {

				if (lvi.Tag == null || (!(lvi.Tag is Kno2_Message)))
					continue;

				Kno2_Message msg = (Kno2_Message)lvi.Tag;
				ValneVo.Add<Kno2_Message>(ref msgs, msg);
			}

			if (!ValneVo.NotNullOrEmpty<Kno2_Message>(msgs)) {
				CustomMessageBox.ShowBox("Error", "No valid messages selected.", true);
				return;
			}

			// The full-size overlay covers the form while the task runs. It travels in the task's
			// control list so the completion callback can find and remove it.
			LoadingProgressCtrl bgLoad = new LoadingProgressCtrl();

			bgLoad.Dock = DockStyle.Fill;
			this.Controls.Add(bgLoad);
			bgLoad.BringToFront();

			Kno2_Task task = new Kno2_Task(true);

			Kno2_Task.TaskData td = new Kno2_Task.TaskData(Kno2_Task.checkSentMessagesDeliveryStatus,
			                                               Kno2_Task.taskCompleted,
			                                               Kno2_Task.Task.CheckSentMessagesDeliveryStatus,
			                                               true,
			                                               msgs,
			                                               checkDeliveryStatusOfSelectedMessages_complete,
			                                               new List<object>(new object[] { bgLoad }));

			task.runTask(td);
		}

		/// <summary>
		/// Completion callback for the delivery status task. The overlay is removed here only on
		/// cancel or error. On success, data is passed to loadMessages.
		/// </summary>
		private void checkDeliveryStatusOfSelectedMessages_complete(Kno2_Task.TaskData data)
		{
			LoadingProgressCtrl bgLoad = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, object>(data.ctrlList);
			bool cancelledByUser = ThreadWrapper.cancelledByUser(data.threadWrap);
			bool error = NORMETOErrorTracker.containsFatalError(data.errorTracker);
			if (cancelledByUser || error) {

				UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate{

					this.Controls.Remove(bgLoad);
					BasicUtilities.Dispose(bgLoad);
					if(cancelledByUser == false && error == true)
						CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
				}));

				return;
			}

			loadMessages(data);
		}

		/// <summary>
		/// Only the first selected message is used. It must have been sent (has directmail_id) and
		/// have a patient (acctid of 1 or more).
		/// </summary>
		private void messages_lv_confirmPatientSummaryOfCareAvailable(object sender, EventArgs e)
		{
			if(messages_lv.SelectedItems == null || messages_lv.SelectedItems.Count < 1) {
				CustomMessageBox.ShowBox("Error", "No message is selected.", true);
				return;
			}

			if(messages_lv.SelectedItems[0].Tag == null ||
			   !(messages_lv.SelectedItems[0].Tag is DirectMail_Base_Message)) {
				CustomMessageBox.ShowBox("Error", "Selected message is invalid.", true);
				return;
			}

			DirectMail_Base_Message msg = (DirectMail_Base_Message)messages_lv.SelectedItems[0].Tag;

			if(String.IsNullOrEmpty(msg.directmail_id)) {
				CustomMessageBox.ShowBox("Error",
				                         "Selected message is invalid, because it doesn't appear to have been sent yet (missing Message ID).",
				                         true);
				return;
			}

			if(msg.acctid < 1) {
				CustomMessageBox.ShowBox("Error", "The message doesn't have a patient assigned to it. Please open the message and assign a patient to it, and then perform this action again.", true);
				return;
			}

			Patient patient = null;
			List<AuditLog_RecordAction.AddWrapper> auditWrappers = null;
			// The patient is loaded here so the name can appear in the failure message below.
			if(NORMETOAdmin.Admin.patientSelectNameGenderDateOfBirth(out patient, msg.acctid, out auditWrappers) == false) {
				CustomMessageBox.ShowBox("Error", "Could not find patient, acctid: " + msg.acctid.ToString(), true);

				return;
			}

			int? loc_id = null;
			int? user_id = null;
			// The record date is the message date when there is one, otherwise the current time.
			DateTime when = NORMETOClock.getNow();
			
			if(msg.date != null)
				when = (DateTime)msg.date;

			if(msg.acctid > 0) {

				// attempt fills loc_id and user_id by ref and may also change when. The .Value
				// reads below throw if either one is still null.
				doctorOwnershipAssignment.attempt(msg.acctid, out loc_id, out user_id, ref when);

				// Record MU, we don't care if this succeeds or not
				AuditLog_RecordAction.AddWrapper muAuditWrapper = null;
				MeaningfulUse_Record_SecureEmail.ObjectSqlHandler muObjLogic = new MeaningfulUse_Record_SecureEmail.ObjectSqlHandler();
	            // Counting on location, user, patient, message id and SUMMARY_OF_CARE_RECEIVED
	            // means a repeated confirmation adds no second record. A count of 0 is the only
	            // case that inserts.
	            if(muObjLogic.getCount(null, loc_id.Value,
	                                        user_id.Value,
	                                        msg.acctid,
	                                        msg.directmail_id,
	                                        MeaningfulUse_Record.DataType.SummaryOfCareReceived, null, null, null) < 1) {
					
					// Create new
					MeaningfulUse_Record_SecureEmail mu = new MeaningfulUse_Record_SecureEmail(loc_id.Value ,user_id.Value, msg.acctid, when, MeaningfulUse_Record.DataType.SummaryOfCareReceived, msg.directmail_id, false);
					// A failed insert only shows a message. Nothing is retried or rolled back.
					if (mu.sqlInsert<MeaningfulUse_Record_SecureEmail>(true) == false) {
						CustomMessageBox.ShowBox("Error", "Failed to create Meaningful Use record (Summary of Care Received) for patient: " + patient.getName(out muAuditWrapper) + " (" + msg.acctid.ToString() + ")");
					}
	            }
			}
		}

		#region Control methods

		/// <summary>
		/// CheckedChanged fires for the button being unchecked as well as the one being checked.
		/// Acting only on the checked sender loads the messages once per switch.
		/// </summary>
		private void category_radBtn_CheckedChanged(object sender, EventArgs e)
		{
			if(sender == null || !(sender is RadioButton) || ((RadioButton)sender).Checked == false)
				return;

			setCategoryUi();
			loadMessages();
		}

		private void setCategoryUi()
		{
			// "Mark as Read/Unread" functionality does not work with 'Send' category
			markAs_lbl.Visible = markAsRead_btn.Visible = markAsUnread_btn.Visible = inbox_radBtn.Checked ?  true : false;

			// "Unread/Deleted to You Only" and "Unread/Deleted to Direct Address Only" functionality does not work with 'Send' category
			directAddress_only_cb.Visible = (inbox_radBtn.Checked || trash_radBtn.Checked) ?  true : false;
			emp_only_cb.Visible = (inbox_radBtn.Checked || trash_radBtn.Checked) ?  true : false;

			if(sent_radBtn.Checked == true)
			{
				// delivery status not relevant for inbox, trash
				if(messages_lv.Columns.Contains(deliveryStatusPendingCol) == false)
					messages_lv.Columns.Add(deliveryStatusPendingCol);

				if(messages_lv.Columns.Contains(deliveryStatusDeliveredCol) == false)
					messages_lv.Columns.Add(deliveryStatusDeliveredCol);

				if(messages_lv.Columns.Contains(deliveryStatusFailureCol) == false)
					messages_lv.Columns.Add(deliveryStatusFailureCol);
			}
			else
			{
				// delivery status not relevant for inbox, trash
				if(messages_lv.Columns.Contains(deliveryStatusPendingCol) == true)
					messages_lv.Columns.Remove(deliveryStatusPendingCol);

				if(messages_lv.Columns.Contains(deliveryStatusDeliveredCol) == true)
					messages_lv.Columns.Remove(deliveryStatusDeliveredCol);

				if(messages_lv.Columns.Contains(deliveryStatusFailureCol) == true)
					messages_lv.Columns.Remove(deliveryStatusFailureCol);
			}

			// update wording on unread only checkboxes based on which category we are viewing
			if(inbox_radBtn.Checked)
			{
				emp_only_cb.Text = "Unread to Me Only";
				directAddress_only_cb.Text = "Unread to Direct Address Only";
			}
			else if(trash_radBtn.Checked)
			{
				emp_only_cb.Text = "Deleted for Me Only";
				directAddress_only_cb.Text = "Deleted for Direct Address Only";
			}
		}

		private void startDate_cb_CheckedChanged(object sender, EventArgs e)
		{
			startDate_dtp.Enabled = startDate_cb.Checked;
			loadMessages();
		}

		private void startDate_dtp_Leave(object sender, EventArgs e)
		{
			// don't want to do an action for no reason, as each action results in a load into memory, queueing, and a bit of back and forth with the db
			if((lastStartDateValue != null) && (startDate_dtp.Value.Equals(lastStartDateValue) == false)) {
				lastStartDateValue = startDate_dtp.Value;
				loadMessages();
			}
		}

		private void endDate_cb_CheckedChanged(object sender, EventArgs e)
		{
			endDate_dtp.Enabled = endDate_cb.Checked;
			loadMessages();
		}

		private void endDate_dtp_Leave(object sender, EventArgs e)
		{
			// don't want to do an action for no reason, as each action results in a load into memory, queueing, and a bit of back and forth with the db
			if((lastEndDateValue != null) && (endDate_dtp.Value.Equals(lastEndDateValue) == false)) {
				lastEndDateValue = endDate_dtp.Value;
				loadMessages();
			}
		}

		/// <summary>
		/// Detaching the handler first keeps the programmatic uncheck below from re-entering this
		/// method and loading twice. It also makes the two checkboxes mutually exclusive. The
		/// handler is reattached before the single loadMessages call.
		/// </summary>
		private void unreadOnly_cb_CheckedChanged(object sender, EventArgs e)
		{
			// unchecking these if they were checked, if they weren't checked then they would not have fired this event
			directAddress_only_cb.CheckedChanged -= unreadOnly_cb_CheckedChanged;
			emp_only_cb.CheckedChanged -= unreadOnly_cb_CheckedChanged;
			
			if(sender == directAddress_only_cb)
			{
				if(directAddress_only_cb.Checked)
					emp_only_cb.Checked = false;
			}
			else if(sender == emp_only_cb)
			{
				if(emp_only_cb.Checked)
					directAddress_only_cb.Checked = false;
			}
			
			directAddress_only_cb.CheckedChanged += unreadOnly_cb_CheckedChanged;
			emp_only_cb.CheckedChanged += unreadOnly_cb_CheckedChanged;

			loadMessages();
		}

		private void markAsRead_btn_Click(object sender, EventArgs e)
		{
			// Marking as read needs a current employee with an empid of 0 or more, because the
			// "for me" record stores that empid.
			if(NORMETOAdmin.Admin.currentEmp == null || NORMETOAdmin.Admin.currentEmp.empid < 0)
				return;

			ContextMenuStrip cms = new ContextMenuStrip();
			cms.Items.Add("For me", null, new EventHandler(markAsRead_forMe_Click));
			cms.Items.Add("For receiving addresses", null,  new EventHandler(markAsRead_forReceivingAddresses_Click));
			cms.Show(Cursor.Position);
		}

		private void markAsRead_forMe_Click(object sender, EventArgs e)
		{
			if(messages_lv.SelectedItems == null || messages_lv.SelectedItems.Count < 1)
				return;

			foreach(System.Windows.Forms.ListViewItem lvi in messages_lv.SelectedItems)
			{
				// The loop stops at the first invalid item. Records already inserted for earlier
				// items stay, and the list is not reloaded on that path.
				if(lvi.Tag == null || !(lvi.Tag is DirectMail_Base_Message))
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: lvi.Tag is null or not a Message");
					NORMETOLog.printToLog(sb.ToString());
					CustomMessageBox.ShowBox("Error", sb.ToString(), true);
					return;
				}
				
				DirectMail_Base_Message msg = (DirectMail_Base_Message)lvi.Tag;

				if(msg.id == null)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: msg.id == null");
					NORMETOLog.printToLog(sb.ToString());
					CustomMessageBox.ShowBox("Error", sb.ToString(), true);
					return;
				}

				// Only sent, non-draft messages that originated in ACUITY get a record. Any other
				// message is skipped without notice.
				if(msg.origApp.Equals(DirectMail_Base_Message.OriginatingApplication.GarteLix) && msg.isDraft == false && msg.isSent == true)
				{
					DirectMail_Base_Message_User_Action dbmUa = null;
					if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
						dbmUa = new DirectMail_Message_User_Action();
					else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2))
						dbmUa = new Kno2_Message_User_Action();

					// The action is tied to the message by source table number and id, so both
					// must come from the same message.
					dbmUa.message_tableNumber = msg.sourceTableNumber;
					dbmUa.message_id = msg.id.Value;
					dbmUa.actionType = DirectMail_Base_Message_User_Action.ActionType.Read;
					dbmUa.userType = DirectMail_Base_Message_User_Action.UserType.GarteLix_Emp;
					dbmUa.empid = NORMETOAdmin.Admin.currentEmp.empid;

					if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
						dbmUa.sqlInsert<DirectMail_Message_User_Action>(true);
					else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2))
						dbmUa.sqlInsert<Kno2_Message_User_Action>(true);
				}
			}

			loadMessages();
		}

		private void markAsRead_forReceivingAddresses_Click(object sender, EventArgs e)
		{
			if(messages_lv.SelectedItems == null || messages_lv.SelectedItems.Count < 1)
				return;

			foreach(System.Windows.Forms.ListViewItem lvi in messages_lv.SelectedItems)
			{
				if(lvi.Tag == null || !(lvi.Tag is DirectMail_Base_Message))
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: lvi.Tag is null or not Message");
					NORMETOLog.printToLog(sb.ToString());
					CustomMessageBox.ShowBox("Error", sb.ToString(), true);
					return;
				}
				
				DirectMail_Base_Message msg = (DirectMail_Base_Message)lvi.Tag;

				if(msg.id == null)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: msg.id == null");
					NORMETOLog.printToLog(sb.ToString());
					CustomMessageBox.ShowBox("Error", sb.ToString(), true);
					return;
				}

				if(msg.origApp.Equals(DirectMail_Base_Message.OriginatingApplication.GarteLix) && msg.isDraft == false && msg.isSent == true)
				{
					// A message with no recipients stops the loop. Records written for earlier
					// messages stay.
					if(!ValneVo.NotNullOrEmpty<string>(msg.toAddressList))
					{
						StringBuilder sb = new StringBuilder();
						sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: msg.toAddressList is null or empty");
						NORMETOLog.printToLog(sb.ToString());
						CustomMessageBox.ShowBox("Error", sb.ToString(), true);
						return;
					}
					
					// pre-sort the list
					List<string> copyToAddressList = ValneVo.getNewList<string>(msg.toAddressList);
					ValneVo.Sort<string>(ref copyToAddressList, NORMETOString.CompareNormal());

					// we'll save our list of user-received direct addresses here
					List<string> assignedDirectAddresses = null;
					if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
					{
						// test provider settings first
						string test_imapEmailAddress = null;
						// The account's own address is the first valid one found in this order:
						// IMAP username, IMAP fromEmail, SMTP username, SMTP fromEmail. At most
						// one address is recorded, and only if it is among the recipients.
						Email imap = DirectMail_DataHandler_ValvaRel.MainDataHandler.ImapSettings(false);
						if(imap != null) {
							if(NORMETOEmail.testEmailAddressIsValid(imap.username))
								test_imapEmailAddress = imap.username;
							else if(NORMETOEmail.testEmailAddressIsValid(imap.fromEmail))
								test_imapEmailAddress = imap.fromEmail;
						}
						
						if(String.IsNullOrEmpty(test_imapEmailAddress)) {
							Email smtp = DirectMail_DataHandler_ValvaRel.MainDataHandler.SmtpSettings(false);
							if(smtp != null) {
								if(NORMETOEmail.testEmailAddressIsValid(smtp.username))
									test_imapEmailAddress = smtp.username;
								else if(NORMETOEmail.testEmailAddressIsValid(smtp.fromEmail))
									test_imapEmailAddress = smtp.fromEmail;
							}
						}
						
						if(String.IsNullOrEmpty(test_imapEmailAddress) == false &&
						   ValneVo.SearchList_GetFirstMatching<string>(test_imapEmailAddress, copyToAddressList, NORMETOString.CompareNormal()) != null)
							ValneVo.InsertIntoSortedList<string>(ref assignedDirectAddresses, test_imapEmailAddress, NORMETOString.CompareNormal());
					}
					else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2))
					{
						// Only the current employee's Kno2 addresses that appear among the
						// recipients count as receiving addresses.
						List<Kno2_Address> addressMatches = null;
						
						if(ValneVo.NotNullOrEmpty<Kno2_Address>(NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList))
						{
							foreach(Kno2_Address kade in NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList)
								if(ValneVo.SearchList_GetFirstMatching<string>(kade.Address, copyToAddressList, NORMETOString.CompareNormal()) != null)
									ValneVo.InsertIntoSortedList<Kno2_Address>(ref addressMatches, kade, Kno2_Address.CompareAddress());
							
						}

						if(ValneVo.NotNullOrEmpty<Kno2_Address>(addressMatches))
						{
							foreach(Kno2_Address kade in addressMatches)
								ValneVo.InsertIntoSortedList<string>(ref assignedDirectAddresses, kade.Address, NORMETOString.CompareNormal());
						}
					}

					// One Read record is written per matched address. If nothing matched,
					// nothing is written and no message is shown.
					if(ValneVo.NotNullOrEmpty<string>(assignedDirectAddresses))
					{
						foreach(string directAddress in assignedDirectAddresses)
						{
							DirectMail_Base_Message_User_Action dbmUa = null;
							if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
								dbmUa = new DirectMail_Message_User_Action();
							else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2))
								dbmUa = new Kno2_Message_User_Action();
							
							dbmUa.message_tableNumber = msg.sourceTableNumber;
							dbmUa.message_id = msg.id.Value;
							dbmUa.actionType = DirectMail_Base_Message_User_Action.ActionType.Read;
							dbmUa.userType = DirectMail_Base_Message_User_Action.UserType.Direct_Address;
							dbmUa.directAddress = directAddress;
						
							
							if(mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
								dbmUa.sqlInsert<DirectMail_Message_User_Action>(true);
							else if(mode.Equals(DirectMail_Base_Message.Mode.Kno2))
								dbmUa.sqlInsert<Kno2_Message_User_Action>(true);
						}
					}
				}
			}
			
			loadMessages();
		}

		private void markAsUnread_btn_Click(object sender, EventArgs e)
		{
			ContextMenuStrip cms = new ContextMenuStrip();
			cms.Items.Add("For me", null, new EventHandler(markAsUnread_forMe_Click));
			cms.Items.Add("For receiving addresses", null,  new EventHandler(markAsUnread_forReceivingAddresses_Click));
			cms.Show(Cursor.Position);
		}
		#endregion
		#endregion
	}
}
