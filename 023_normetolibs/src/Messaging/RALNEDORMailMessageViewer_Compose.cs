/*
 * The control is the mail compose and view pane of a parent RALNEDORMessageViewer. It edits the
 * parent's selRalnedorMsg in place, compares it against the snapshot selOldRalnedorMsg and files
 * it into selThread. newRALNEDORMessage and loadRALNEDORMessage fill the fields and then call
 * setComposeTpUi, which enables, hides or locks controls from RALNEDORMessageRules. The sender,
 * recipient and urgency handlers write straight into the working message, while the body reaches
 * it only on Leave or at the start of a save. saveRALNEDORMessage validates, creates the thread on
 * first save, writes the message, writes member and unread rows when sending, takes a new snapshot
 * and reloads the parent's lists.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace normeto.libs.Messaging
{
    public partial class RALNEDORMailMessageViewer_Compose : UserControl
    {
        /// <summary>
        /// Owning viewer that holds all shared state: the working message, its snapshot, the thread
        /// and the status list views. The parameterless constructor leaves it null, and most
        /// methods here dereference it without a check, so it must be set before the control is
        /// used.
        /// </summary>
        public RALNEDORMessageViewer parentMessageViewer;

        #region New Instance
        /// <summary>
        /// Only builds the designer controls; parentMessageViewer stays null until it is assigned.
        /// </summary>
        public RALNEDORMailMessageViewer_Compose()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the controls exist before the viewer reference is stored.
        /// </summary>
        public RALNEDORMailMessageViewer_Compose(RALNEDORMessageViewer parentMessageViewer)
            : this()
        {
            this.parentMessageViewer = parentMessageViewer;
        }
        #endregion New Instance

        #region Update UI
        /// <summary>
        /// Recomputes every control's state from the rules for the working message and its
        /// snapshot. It changes nothing when there is no working message, so buttons keep whatever
        /// state the previous message left.
        /// </summary>
        private void setComposeTpUi()
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, parentMessageViewer.selRalnedorMsg, parentMessageViewer.selOldRalnedorMsg);

            // Only the sender, as an employee or a machine, may send, and only while the message
            // is new or not yet sent. A message received from someone else, or one already sent,
            // therefore disables Send.
            sendBtn.Enabled = messageRules.isFromMeOrMyMachine && (messageRules.isNew || !messageRules.isSent);

            // Reply and Reply All need a stored message that is not a draft, because a reply is
            // seeded from its sender and recipients.
            replyBtn.Enabled = replyAllBtn.Enabled = parentMessageViewer.selRalnedorMsg != null && !messageRules.isNew && !parentMessageViewer.selRalnedorMsg.isDraft;
            // Deleting is per viewer: an employee copy needs the current employee on either end of
            // the message, and a machine copy needs this host on either end.
            deleteForMeBtn.Enabled = !messageRules.isNew && (messageRules.isFromMe || messageRules.isToMe);
            deleteForMyMachineBtn.Enabled = !messageRules.isNew && (messageRules.isFromMyMachine || messageRules.isToMyMachine);

            saveBtn.Enabled = messageRules.canSaveAsDraft;

            // The parent's delivery-status lists are shown only to a master admin or the sender,
            // and never for an unsaved message; everyone else sees CannotViewLbl instead.
            bool showDeliverStatusGroupsVal = (messageRules.isMasterAdmin || messageRules.isFromMeOrMyMachine) && !messageRules.isNew;
            parentMessageViewer.ToLV.Visible = showDeliverStatusGroupsVal;
            parentMessageViewer.CcLV.Visible = showDeliverStatusGroupsVal;
            parentMessageViewer.BccLV.Visible = showDeliverStatusGroupsVal;
            parentMessageViewer.To2Lbl.Visible = showDeliverStatusGroupsVal;
            parentMessageViewer.Cc2Lbl.Visible = showDeliverStatusGroupsVal;
            parentMessageViewer.Bcc2Lbl.Visible = showDeliverStatusGroupsVal;
            parentMessageViewer.CannotViewLbl.Visible = !showDeliverStatusGroupsVal;
            // The label's text depends only on isSent, so an unsent message always gets the
            // "unsent" wording, even for a viewer without rights.
            if (messageRules.isSent)
            {
                parentMessageViewer.CannotViewLbl.Text = "This user cannot view the status of this message";
            }
            else
            {
                parentMessageViewer.CannotViewLbl.Text = "You cannot view the status of an unsent message";
            }

            // canEdit drives the urgency buttons, the quick-option group and the body's read-only
            // state together, so a message the user may not edit is shown but cannot be changed.
            urgency1RadBtn.Enabled = messageRules.canEdit;
            urgency2RadBtn.Enabled = messageRules.canEdit;
            urgency3RadBtn.Enabled = messageRules.canEdit;

            quickOptionsGB.Visible = messageRules.canEdit;
            qoTalkToMe.Enabled = messageRules.canEdit;
            qoNeedAssistance.Enabled = messageRules.canEdit;
            qoOk.Enabled = messageRules.canEdit;

            notesRTB.ReadOnly = !messageRules.canEdit;

            // The designer paints these boxes Gainsboro because they are read-only; this repaints
            // them, and the body, white after every rules pass.
            fromTB.BackColor = Color.White;
            toTB.BackColor = Color.White;
            ccTB.BackColor = Color.White;
            bccTB.BackColor = Color.White;
            notesRTB.BackColor = Color.White;
        }
        #endregion Update UI

        #region UI Util
        /// <summary>
        /// Empties the From, To, CC and BCC boxes, resets urgency to Low and clears the parent's
        /// status lists. Pass clearText false to keep the body text, which loadRALNEDORMessage does
        /// so that loadText can decide whether the body is replaced.
        /// </summary>
        private void clearRALNEDORMessage(bool clearText = true)
        {
            fromTB.Text = string.Empty;
            toTB.Text = string.Empty;
            ccTB.Text = string.Empty;
            bccTB.Text = string.Empty;

            // The handler is detached while resetting to Low so the reset does not write urgency 1
            // into selRalnedorMsg. In newRALNEDORMessage that is still the previous message. In
            // loadRALNEDORMessage it has already been snapshotted, so a write would make it differ from
            // selOldRalnedorMsg.
            urgency1RadBtn.CheckedChanged -= urgencyRadBtn_CheckedChanged;
            urgency1RadBtn.Checked = true;
            urgency1RadBtn.CheckedChanged += urgencyRadBtn_CheckedChanged;

            if (clearText)
            {
                notesRTB.Text = string.Empty;
            }
            // The status lists are cleared even when the body is kept, because they belong to the
            // previous message.
            parentMessageViewer.ToLV.Items.Clear();
            parentMessageViewer.CcLV.Items.Clear();
            parentMessageViewer.BccLV.Items.Clear();
        }

        /// <summary>
        /// Asks before a new message replaces the current one. createNew stays true unless the
        /// rules ask for a prompt and the user answers No.
        /// </summary>
        private void preNewMessage(out bool createNew)
        {
            createNew = true;

            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, parentMessageViewer.selRalnedorMsg, parentMessageViewer.selOldRalnedorMsg);
            if (!messageRules.shouldPromptForNew)
            {
                return;
            }

            StringBuilder promptBuilder = new StringBuilder();
            // The wording depends on whether the unsaved changes belong to a stored message or to
            // one never saved.
            if (!messageRules.isNew)
            {
                promptBuilder.Append("You've made changes to an existing message.").Append(Environment.NewLine);
            }
            else
            {
                promptBuilder.Append("You've made changes to a new message.").Append(Environment.NewLine);
            }
            promptBuilder.Append("Are you sure you want to start a new message?");
            // Any answer other than No, which is Yes with these buttons, lets the new message go
            // ahead.
            if (MessageBox.Show(promptBuilder.ToString(), "Warning", MessageBoxButtons.YesNo).Equals(DialogResult.No))
            {
                createNew = false;
            }
            else
            {
                createNew = true;
            }
        }
        #endregion UI Util

        #region Load/Clear
        /// <summary>
        /// Starts a fresh mail message owned by the current user. With replyMsg and replyType, it
        /// also seeds the recipients from the original. Without them, the recipient boxes stay
        /// empty as clearRALNEDORMessage left them.
        /// </summary>
        public void newRALNEDORMessage(RALNEDORMessage replyMsg = null, RALNEDORMessage.ReplyType? replyType = null)
        {
            clearRALNEDORMessage();
            // selOldRalnedorMsg is null for a message never saved. saveRALNEDORMessage only skips unchanged
            // saves when a snapshot exists, so a new message is always written.
            parentMessageViewer.selRalnedorMsg = new RALNEDORMessage(RALNEDORMessageThread.ThreadType.Mail);
            parentMessageViewer.selOldRalnedorMsg = null;

            // An empid of 0 or less means no employee is signed in, so the host name becomes the
            // sender. For example, empid 0 on host "PC1" gives a Machine sender named "PC1".
            int admEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
            string admCompName = NORMETOAdmin.getHostName(true);

            parentMessageViewer.selRalnedorMsg.creatingEmpid = admEmpid;
            parentMessageViewer.selRalnedorMsg.creatingComputer = admCompName;

            if (admEmpid > 0)
            {
                parentMessageViewer.selRalnedorMsg.fromEntityType = RALNEDORMessageEntity.EntityType.Employee;
                parentMessageViewer.selRalnedorMsg.fromEmpid = admEmpid;
            }
            else
            {
                parentMessageViewer.selRalnedorMsg.fromEntityType = RALNEDORMessageEntity.EntityType.Machine;
                parentMessageViewer.selRalnedorMsg.fromComputerName = admCompName;
            }
            // The list stays null when the message yields no sending entity, and printListOf then
            // receives null.
            List<RALNEDORMessageEntity> fromEntityList = null;
            if (parentMessageViewer.selRalnedorMsg.generateSendingEntity() != null)
            {
                ValneVo.Add(ref fromEntityList, parentMessageViewer.selRalnedorMsg.generateSendingEntity());
            }

            fromTB.Text = RALNEDORMessageEntity.printListOf(fromEntityList);

            if (replyMsg != null && replyType != null)
            {
                RALNEDORMessage replyMsgCopy = (RALNEDORMessage)replyMsg.MakeCopy<RALNEDORMessage>(true, true);

                // The original's sender becomes the reply's first recipient, relabelled as To.
                List<RALNEDORMessageEntity> receivingList = null;
                ValneVo.Add(ref receivingList, replyMsgCopy.generateSendingEntity());
                RALNEDORMessageEntity.setListOf(receivingList, RALNEDORMessageEntity.SendingType.To, false);

                if (replyType.Equals(RALNEDORMessage.ReplyType.Reply) || replyType.Equals(RALNEDORMessage.ReplyType.ReplyAll))
                {
                    // The loop walks backwards so that RemoveAt does not shift entries not yet
                    // visited. It drops the current employee (only when one is signed in) or this
                    // machine, so replying to your own message does not address yourself.
                    for (int i = receivingList.Count - 1; i >= 0; --i)
                    {
                        RALNEDORMessageEntity entityItem = receivingList[i];
                        if ((admEmpid > 0 && entityItem.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee) && admEmpid.Equals(entityItem.empid)) ||
                            (entityItem.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine) && admCompName.Equals(entityItem.computerName)))
                        {
                            receivingList.RemoveAt(i);
                        }
                    }
                    // Runs for both Reply and ReplyAll, so Reply All also keeps the original
                    // sender. It runs even when filtering left the list empty.
                    parentMessageViewer.selRalnedorMsg.setReceiving(receivingList, false);
                }

                // Reply All adds the original's recipients after filtering. It drops the current
                // user or machine, anyone already addressed as the original sender, BCC entries
                // unless the current employee is a master admin, and every entity that is neither
                // an Employee nor a Machine.
                if (replyType.Equals(RALNEDORMessage.ReplyType.ReplyAll))
                {
                    List<RALNEDORMessageEntity> receivingEntityList = replyMsgCopy.generateReceivingEntityList();
                    if (receivingEntityList.NotNullOrEmpty())
                    {
                        for (int i = receivingEntityList.Count - 1; i >= 0; --i)
                        {
                            RALNEDORMessageEntity entityItem = receivingEntityList[i];
                            if ((admEmpid > 0 && entityItem.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee) && admEmpid.Equals(entityItem.empid)) ||
                                (entityItem.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine) && admCompName.Equals(entityItem.computerName)))
                            {
                                receivingEntityList.RemoveAt(i);
                            }
                            else
                            {
                                if (entityItem.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee))
                                {
                                    // For example, with an original from employee 5 to 7, CC 8 and
                                    // BCC 9, a non-admin employee 7 replying to all keeps only 8
                                    // here; 5 already came from the sender, 7 is self and 9 is
                                    // BCC.
                                    bool removeEntity = ValneVo.SearchList_GetFirstMatching(entityItem, receivingList, RALNEDORMessageEntity.CompareEmpid()) != null || entityItem.empid == admEmpid ||
                                        (entityItem.sendingType == RALNEDORMessageEntity.SendingType.BlindCarbonCopy && !NORMETOAdmin.Admin.getEmployee(admEmpid).master_admin);
                                    if (removeEntity)
                                    {
                                        receivingEntityList.RemoveAt(i);
                                    }
                                }
                                else if (entityItem.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine))
                                {
                                    bool removeEntity = ValneVo.SearchList_GetFirstMatching(entityItem, receivingList, RALNEDORMessageEntity.CompareComputerName()) != null || entityItem.computerName == admCompName ||
                                        (entityItem.sendingType == RALNEDORMessageEntity.SendingType.BlindCarbonCopy && !NORMETOAdmin.Admin.getEmployee(admEmpid).master_admin);
                                    if (removeEntity)
                                    {
                                        receivingEntityList.RemoveAt(i);
                                    }
                                }
                                else
                                {
                                    receivingEntityList.RemoveAt(i);
                                }
                            }
                        }
                    }
                    // The list is handed to setReceiving only when something survived the filters.
                    if (receivingEntityList.NotNullOrEmpty())
                    {
                        parentMessageViewer.selRalnedorMsg.setReceiving(receivingEntityList, false);
                    }
                }
                RALNEDORMessageEntity.setListOf(parentMessageViewer.selRalnedorMsg.generateReceivingEntityList(), null, false);
                // Fills the recipient boxes from the seeded message so the reply opens with its
                // addresses visible.
                setReceivingEmpTBs(parentMessageViewer.selRalnedorMsg);
            }

            // Runs for both plain and reply messages, after selRalnedorMsg and selOldRalnedorMsg
            // are set, because the rules read both.
            setComposeTpUi();
        }

        /// <summary>
        /// This makes ralnedorMsg the working message and snapshots it; null does nothing.
        /// </summary>
        public void loadRALNEDORMessage(RALNEDORMessage ralnedorMsg = null, bool showComposeTab = true, bool loadText = true)
        {
            if (ralnedorMsg == null)
            {
                return;
            }
            int admEmpid = 0;
            if (NORMETOAdmin.Admin.currentEmp != null && NORMETOAdmin.Admin.currentEmp.empid > 0)
            {
                admEmpid = NORMETOAdmin.Admin.currentEmp.empid;
            }

            parentMessageViewer.selRalnedorMsg = ralnedorMsg;
            // The snapshot is taken before the fields are cleared and refilled. saveRALNEDORMessage
            // compares against it to skip unchanged drafts, and it is passed to RALNEDORMessageRules
            // alongside the working message.
            parentMessageViewer.selOldRalnedorMsg = (RALNEDORMessage)parentMessageViewer.selRalnedorMsg.MakeCopy<RALNEDORMessage>(true, true);
            // The body is kept here and replaced below only when loadText is true. With loadText
            // false, the box keeps what the user had typed.
            clearRALNEDORMessage(false);

            List<RALNEDORMessageEntity> fromEntityList = null;
            if (parentMessageViewer.selRalnedorMsg.generateSendingEntity() != null)
            {
                ValneVo.Add(ref fromEntityList, parentMessageViewer.selRalnedorMsg.generateSendingEntity());
            }
            fromTB.Text = RALNEDORMessageEntity.printListOf(fromEntityList);
            setReceivingEmpTBs(parentMessageViewer.selRalnedorMsg);
            // The urgency handler is attached here, so checking a button writes the level back.
            // Because clearRALNEDORMessage already checked Low, levels 1 and out-of-range values
            // raise no event. An urgency of 0 or 7 therefore shows as Low but stays unchanged in
            // the message.
            setUrgencyRadBtn(parentMessageViewer.selRalnedorMsg);
            if (loadText)
            {
                // Only at this point does the stored body reach the box; notes is read back from
                // the box on Leave and at save.
                notesRTB.Text = parentMessageViewer.selRalnedorMsg.notes;
            }

            setComposeTpUi();
        }
        #endregion Load/Clear

        #region Save
        /// <summary>
        /// Validates and writes the working message, as a draft when send is false or sent when it
        /// is true. ignoreErr suppresses the warning box, and reload false skips the parent's
        /// messageTp_reload. Any failed write throws and ends the method.
        /// </summary>
        private void saveRALNEDORMessage(bool send, bool ignoreErr = false, bool reload = true)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            // Pushes the box text into notes first, so the equality check and the body check both
            // see what is on screen.
            notesRTB_Leave(null, null);

            bool doSave = true;
            // Only a draft save of a message that has a snapshot can be skipped. A send, or a
            // message never saved, is always written once it passes validation.
            if (parentMessageViewer.selOldRalnedorMsg != null && !send)
            {
                if (parentMessageViewer.selRalnedorMsg.Equals(parentMessageViewer.selOldRalnedorMsg))
                {
                    doSave = false;
                }
            }

            bool errorOccurred = false;
            StringBuilder errorBuilder = new StringBuilder();
            bool missingFromEmployee = false;
            // The sender is missing when its type is None, or when it has neither an empid of 1 or
            // more nor a computer name. For example, Employee with empid 0 and no name fails.
            if (parentMessageViewer.selRalnedorMsg.fromEntityType.Equals(RALNEDORMessageEntity.EntityType.None) ||
                (parentMessageViewer.selRalnedorMsg.fromEmpid < 1 && string.IsNullOrEmpty(parentMessageViewer.selRalnedorMsg.fromComputerName)))
            {
                missingFromEmployee = true;
            }
            if (missingFromEmployee)
            {
                if (errorOccurred)
                {
                    errorBuilder.Append(Environment.NewLine);
                }
                errorBuilder.Append("Must include at least one From Employee.");
                errorOccurred = true;
            }

            bool missingToEmployees = false;
            if (!(parentMessageViewer.selRalnedorMsg.generateReceivingEntityList().NotNullOrEmpty()))
            {
                missingToEmployees = true;
            }
            // Recipients are required only to send, so a draft may be saved with no addresses.
            if (missingToEmployees && send)
            {
                if (errorOccurred)
                {
                    errorBuilder.Append(Environment.NewLine);
                }
                errorBuilder.Append("Must include at least one Receiving (To, CC, BCC) Employee.");
                errorOccurred = true;
            }

            // The body is required for drafts and sends alike, so saving an empty draft only shows
            // the warning.
            if (string.IsNullOrEmpty(parentMessageViewer.selRalnedorMsg.notes))
            {
                if (errorOccurred)
                {
                    errorBuilder.Append(Environment.NewLine);
                }
                errorBuilder.Append("Must include body.");
                errorOccurred = true;
            }

            // Validation runs even when doSave is false, so an unchanged but invalid draft still
            // shows its warnings.
            if (doSave && !errorOccurred)
            {
                // After this line, the test below holds exactly when send is true.
                parentMessageViewer.selRalnedorMsg.isDraft = !send;
                bool userChanges = false;
                SqlQueryConditionCollection updateConditionCollection = null;

                if (send && !parentMessageViewer.selRalnedorMsg.isDraft)
                {
                    // Sending stamps the current clock time and builds a condition naming the
                    // sent_datetime column with that value for sqlInsertUpdate. For drafts the
                    // collection stays null.
                    parentMessageViewer.selRalnedorMsg.sentDate = NORMETOClock.getNow();

                    updateConditionCollection = new SqlQueryConditionCollection();
                    SqlColumn targetSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_datetime"), RALNEDORMessage.SqlColumnListStatic(RALNEDORMessageThread.ThreadType.Mail), SqlColumn.CompareName());
                    updateConditionCollection.setColumn(new SqlQueryCondition(new SqlColumnValue(targetSqlColumn, parentMessageViewer.selRalnedorMsg.sentDate.Value)));
                }

                // The thread is created on the first save of the first message, and an existing
                // thread object without an id is reused. Its creator is the sender's empid, or
                // else the sender's computer name.
                if (parentMessageViewer.selThread == null || parentMessageViewer.selThread.id == null)
                {
                    if (parentMessageViewer.selThread == null)
                    {
                        parentMessageViewer.selThread = new RALNEDORMessageThread(RALNEDORMessageThread.ThreadType.Mail);
                    }
                    if (parentMessageViewer.selRalnedorMsg.fromEmpid > 0)
                    {
                        parentMessageViewer.selThread.creatingEmpid = parentMessageViewer.selRalnedorMsg.fromEmpid;
                    }
                    else if (!string.IsNullOrEmpty(parentMessageViewer.selRalnedorMsg.fromComputerName))
                    {
                        parentMessageViewer.selThread.creatingComputerName = parentMessageViewer.selRalnedorMsg.fromComputerName;
                    }
                    parentMessageViewer.selThread.threadType = RALNEDORMessageThread.ThreadType.Mail;
                    parentMessageViewer.selThread.sqlInsert<RALNEDORMessageThread>();

                    // The shared thread list is changed only under its lock object and is kept
                    // sorted by id.
                    lock (RALNEDORMessageDataHandler.DataHandler.mailThreadList_lockObj)
                    {
                        RALNEDORMessageDataHandler.DataHandler.MailThreadList.InsertSorted(parentMessageViewer.selThread, NORMETOObject.CompareId(), false);
                    }
                }

                // Relies on the thread having an id by now; reading Value on a null id throws.
                parentMessageViewer.selRalnedorMsg.threadId = parentMessageViewer.selThread.id.Value;
                parentMessageViewer.selRalnedorMsg.threadTableNumber = parentMessageViewer.selThread.sourceTableNumber;
                if (!parentMessageViewer.selRalnedorMsg.sqlInsertUpdate<RALNEDORMessage>(out userChanges, updateConditionCollection, true))
                {
                    throw (new Exception());
                }
                // The message is added to the thread's list under the thread's own lock, again
                // sorted by id.
                lock (parentMessageViewer.selThread.msgList_lockObj)
                {
                    parentMessageViewer.selThread.MsgList.InsertSorted(parentMessageViewer.selRalnedorMsg, NORMETOObject.CompareId(), false);
                }

                // Only a send writes the member rows and one Unread user action per generated
                // entry, each inserted separately.
                if (send)
                {
                    List<RALNEDORMessage_Message_Member> messageMemberList = RALNEDORMessage_Message_Member.generateMessageMembers_mail(parentMessageViewer.selRalnedorMsg);
                    List<RALNEDORMessage_User_Action> userActionList = RALNEDORMessage_User_Action.generateUserActions_mail(parentMessageViewer.selRalnedorMsg, RALNEDORMessage_User_Action.ActionType.Unread);

                    if (messageMemberList.NotNullOrEmpty())
                    {
                        foreach (RALNEDORMessage_Message_Member ralnedorMsgItem in messageMemberList)
                        {
                            ralnedorMsgItem.sqlInsert<RALNEDORMessage_Message_Member>(true);
                        }
                    }
                    if (userActionList.NotNullOrEmpty())
                    {
                        foreach (RALNEDORMessage_User_Action ralnedorMsgItem in userActionList)
                        {
                            ralnedorMsgItem.sqlInsert<RALNEDORMessage_User_Action>(true);
                        }
                    }
                }

                // A new snapshot is taken after a successful write, so saving the same content
                // again as a draft is skipped. The rules then also treat the message as saved.
                parentMessageViewer.selOldRalnedorMsg = (RALNEDORMessage)parentMessageViewer.selRalnedorMsg.MakeCopy<RALNEDORMessage>(true, true);

                if (reload)
                    parentMessageViewer.messageTp_reload();
                setComposeTpUi();
                // userChanges comes from sqlInsertUpdate and decides whether the message shows its
                // changes prompt.
                if (userChanges)
                    parentMessageViewer.selRalnedorMsg.tryShowUserChangesPrompt();
            }

            // Errors collected above are shown only when the caller did not ask to ignore them.
            if (errorOccurred && errorBuilder.Length > 0 && !ignoreErr)
            {
                MessageBox.Show(errorBuilder.ToString(), "Warning");
            }

            // The thread list reloads on every path that gets this far, including a skipped save
            // and a failed validation.
            parentMessageViewer.reloadThreadMsgLv();
        }
        #endregion Save

        #region Populate UI
        /// <summary>
        /// Fills the To, CC and BCC boxes from the message's receiving list, hiding BCC from people
        /// who should not see it. With no recipients it returns and leaves the boxes as callers
        /// cleared them.
        /// </summary>
        private void setReceivingEmpTBs(RALNEDORMessage ralnedorMsg)
        {
            if (ralnedorMsg == null)
            {
                return;
            }

            List<RALNEDORMessageEntity> receivingEntityList = ralnedorMsg.generateReceivingEntityList();
            if (!receivingEntityList.NotNullOrEmpty())
            {
                return;
            }

            // The rules are built without a snapshot because only the sender and receiver tests
            // are used here.
            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, ralnedorMsg, null);

            List<RALNEDORMessageEntity> genericEntityList = null;
            // The sender sees every BCC entry. A BCC recipient sees only their own employee entry
            // or this machine, and anyone else sees an empty BCC box. For example, with BCC 4 and
            // 9, employee 9 sees just 9.
            if (messageRules.isFromMeOrMyMachine)
            {
                genericEntityList = ValneVo.SearchList_GetAllMatching(new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.BlindCarbonCopy), receivingEntityList, RALNEDORMessageEntity.CompareSendingType());
                bccTB.Text = RALNEDORMessageEntity.printListOf(genericEntityList);
            }
            else if (messageRules.isToMeBcc || messageRules.isToMyMachineBcc)
            {
                genericEntityList = new List<RALNEDORMessageEntity>();
                if (messageRules.isToMeBcc)
                {
                    genericEntityList.Add(new RALNEDORMessageEntity(NORMETOAdmin.Admin.getCurrentEmpid(), RALNEDORMessageEntity.SendingType.BlindCarbonCopy));
                }
                if (messageRules.isToMyMachineBcc)
                {
                    genericEntityList.Add(new RALNEDORMessageEntity(NORMETOAdmin.getHostName(true), RALNEDORMessageEntity.SendingType.BlindCarbonCopy));
                }
                bccTB.Text = RALNEDORMessageEntity.printListOf(genericEntityList);
            }
            else
            {
                bccTB.Text = string.Empty;
            }

            genericEntityList = ValneVo.SearchList_GetAllMatching(new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.To), receivingEntityList, RALNEDORMessageEntity.CompareSendingType());
            toTB.Text = RALNEDORMessageEntity.printListOf(genericEntityList);

            genericEntityList = ValneVo.SearchList_GetAllMatching(new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.CarbonCopy), receivingEntityList, RALNEDORMessageEntity.CompareSendingType());
            ccTB.Text = RALNEDORMessageEntity.printListOf(genericEntityList);
        }

        /// <summary>
        /// Maps urgency 1, 2 and 3 to Low, Medium and High. Any other value, including 0, checks
        /// Low.
        /// </summary>
        private void setUrgencyRadBtn(RALNEDORMessage ralnedorMessage)
        {
            if (ralnedorMessage == null)
            {
                return;
            }
            switch (ralnedorMessage.urgency)
            {
                case 1:
                    urgency1RadBtn.Checked = true;
                    break;
                case 2:
                    urgency2RadBtn.Checked = true;
                    break;
                case 3:
                    urgency3RadBtn.Checked = true;
                    break;
                default:
                    urgency1RadBtn.Checked = true;
                    break;
            }
        }
        #endregion Populate UI

        #region UI Events
        #region Message Buttons
        /// <summary>
        /// Creation goes through the parent's newRALNEDORMessage after the prompt, so the parent
        /// decides what else resets.
        /// </summary>
        private void newBtn_Click(object sender, EventArgs e)
        {
            bool createNew = true;
            preNewMessage(out createNew);
            if (!createNew)
            {
                return;
            }
            parentMessageViewer.newRALNEDORMessage();
        }

        private void sendBtn_Click(object sender, EventArgs e)
        {
            // send true makes the save stamp the sent time and write member and unread rows.
            saveRALNEDORMessage(true);
        }
        private void replyBtn_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }
            // The current message is the source of the reply's recipients.
            parentMessageViewer.newRALNEDORMessage(parentMessageViewer.selRalnedorMsg, RALNEDORMessage.ReplyType.Reply);
        }

        private void replyAllBtn_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }
            parentMessageViewer.newRALNEDORMessage(parentMessageViewer.selRalnedorMsg, RALNEDORMessage.ReplyType.ReplyAll);
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }
            parentMessageViewer.deleteRALNEDORMessage(parentMessageViewer.selRalnedorMsg, true, true);
        }
        /// <summary>
        /// Hides the message for the current employee by inserting a Deleted user action; the
        /// message row itself is left as is. It returns when the rules have no employee, throws
        /// when the action reports no change, and then reloads and opens a blank message.
        /// </summary>
        private void deleteForMeBtn_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, parentMessageViewer.selRalnedorMsg, parentMessageViewer.selOldRalnedorMsg);
            if (messageRules.empid < 1)
            {
                return;
            }
            bool userChanges = false;
            RALNEDORMessage_User_Action ralnedorMsgUserAction = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, parentMessageViewer.selRalnedorMsg.sourceTableNumber, parentMessageViewer.selRalnedorMsg.id, messageRules.empid, RALNEDORMessage_User_Action.ActionType.Deleted, out userChanges);
            if (!userChanges)
            {
                throw (new Exception());
            }
            ralnedorMsgUserAction.sqlInsert<RALNEDORMessage_User_Action>(true);

            parentMessageViewer.messageTp_reload();
            parentMessageViewer.newRALNEDORMessage();
        }

        /// <summary>
        /// Same as the employee delete, but the Deleted action is keyed by the rules' computer
        /// name, and it returns when that name is empty.
        /// </summary>
        private void deleteForMyMachineBtn_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, parentMessageViewer.selRalnedorMsg, parentMessageViewer.selOldRalnedorMsg);
            if (string.IsNullOrEmpty(messageRules.compName))
            {
                return;
            }
            bool userChanges = false;
            RALNEDORMessage_User_Action ralnedorMsgUserAction = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, parentMessageViewer.selRalnedorMsg.sourceTableNumber, parentMessageViewer.selRalnedorMsg.id, messageRules.compName, RALNEDORMessage_User_Action.ActionType.Deleted, out userChanges);
            if (!userChanges)
            {
                throw (new Exception());
            }
            ralnedorMsgUserAction.sqlInsert<RALNEDORMessage_User_Action>(true);

            parentMessageViewer.messageTp_reload();
            parentMessageViewer.newRALNEDORMessage();
        }
        private void saveBtn_Click(object sender, EventArgs e)
        {
            // A draft save, which is skipped when nothing changed since the last snapshot.
            saveRALNEDORMessage(false);
        }
        #endregion Message Buttons

        #region Employee Selection
        /// <summary>
        /// Opens the picker preselected with the current sender. When the user may edit, the
        /// picker's defaults are the signed-in employee, if any, and this host; otherwise the
        /// picker opens read-only.
        /// </summary>
        private void fromTB_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            // Unlike setComposeTpUi, this rules call passes the thread.
            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, parentMessageViewer.selThread, parentMessageViewer.selRalnedorMsg, parentMessageViewer.selOldRalnedorMsg);

            List<int> fromEmpidList = null;
            if (parentMessageViewer.selRalnedorMsg.fromEntityType.Equals(RALNEDORMessageEntity.EntityType.Employee) && parentMessageViewer.selRalnedorMsg.fromEmpid > 0)
            {
                fromEmpidList = new List<int> { parentMessageViewer.selRalnedorMsg.fromEmpid };
            }

            List<string> fromCompIdList = null;
            if (parentMessageViewer.selRalnedorMsg.fromEntityType.Equals(RALNEDORMessageEntity.EntityType.Machine) && !string.IsNullOrEmpty(parentMessageViewer.selRalnedorMsg.fromComputerName))
            {
                fromCompIdList = new List<string> { parentMessageViewer.selRalnedorMsg.fromComputerName };
            }
            List<int> defaultEmpidList = null;
            List<string> defaultCompNameList = null;
            if (messageRules.canEdit)
            {
                int admEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
                string admCompName = NORMETOAdmin.getHostName(true);
                if (admEmpid > 0)
                {
                    ValneVo.Add(ref defaultEmpidList, admEmpid);
                }
                ValneVo.Add(ref defaultCompNameList, admCompName);
            }

            SelectEmployees.showSelect("From:", fromEmpidList, null, fromCompIdList, null, fromTB_SelectEmps_Target, null, !messageRules.canEdit, defaultEmpidList, defaultCompNameList, 1);
        }

        /// <summary>
        /// Applies the picker's result to the sender. Only the first chosen entry is used, and
        /// employees win over computers. For example, picking employees 3 and 8 and computer "PC1"
        /// makes employee 3 the sender and clears the computer name.
        /// </summary>
        private void fromTB_SelectEmps_Target(object sender, SelectEmployeesEventArgs e)
        {
            if (e == null || parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }
            List<Employee> targetEmpList = e.selEmpList;
            List<Computer> targetCompList = e.selCompList;

            // Choosing nothing resets the sender to None, which saveRALNEDORMessage then reports as a
            // missing From.
            if (!targetEmpList.NotNullOrEmpty() && !targetCompList.NotNullOrEmpty())
            {
                parentMessageViewer.selRalnedorMsg.fromEntityType = RALNEDORMessageEntity.EntityType.None;
                parentMessageViewer.selRalnedorMsg.fromEmpid = 0;
                parentMessageViewer.selRalnedorMsg.fromComputerName = null;

                fromTB.Text = string.Empty;
            }
            else
            {
                // The unused half of the sender is reset, so fromEmpid and fromComputerName never
                // both stay set.
                List<RALNEDORMessageEntity> fromEntityList = new List<RALNEDORMessageEntity>();
                if (targetEmpList.NotNullOrEmpty())
                {
                    fromEntityList.Add(new RALNEDORMessageEntity(targetEmpList[0].empid));
                    parentMessageViewer.selRalnedorMsg.fromEntityType = RALNEDORMessageEntity.EntityType.Employee;
                    parentMessageViewer.selRalnedorMsg.fromEmpid = targetEmpList[0].empid;
                    parentMessageViewer.selRalnedorMsg.fromComputerName = null;
                }
                else if (targetCompList.NotNullOrEmpty())
                {
                    fromEntityList.Add(new RALNEDORMessageEntity(targetCompList[0].name));
                    parentMessageViewer.selRalnedorMsg.fromEntityType = RALNEDORMessageEntity.EntityType.Machine;
                    parentMessageViewer.selRalnedorMsg.fromComputerName = targetCompList[0].name;
                    parentMessageViewer.selRalnedorMsg.fromEmpid = 0;
                }

                fromTB.Text = RALNEDORMessageEntity.printListOf(fromEntityList);
            }
        }

        /// <summary>
        /// Opens the picker with the current and previous To selections and returns through
        /// toTB_SelectEmps_Target. It is read-only when the rules forbid editing.
        /// </summary>
        private void toTB_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }
            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, parentMessageViewer.selThread, parentMessageViewer.selRalnedorMsg, parentMessageViewer.selOldRalnedorMsg);

            SelectEmployees.showSelect("To:", parentMessageViewer.selRalnedorMsg.getSelEmpids(RALNEDORMessageEntity.SendingType.To), parentMessageViewer.selRalnedorMsg.getPrevSelEmpids(RALNEDORMessageEntity.SendingType.To), parentMessageViewer.selRalnedorMsg.getSelCompNames(RALNEDORMessageEntity.SendingType.To), parentMessageViewer.selRalnedorMsg.getPrevSelCompNames(RALNEDORMessageEntity.SendingType.To), toTB_SelectEmps_Target, null, !messageRules.canEdit);
        }

        private void toTB_SelectEmps_Target(object sender, SelectEmployeesEventArgs e)
        {
            if (e == null || parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            // Only the To entries are replaced; the refresh below then redraws all three boxes.
            parentMessageViewer.selRalnedorMsg.updateReceivingEntities(e.selEmpList, e.selCompList, RALNEDORMessageEntity.SendingType.To);
            set_receiving_textBox_text();
        }

        /// <summary>
        /// Same as the To picker, but for the CC entries.
        /// </summary>
        private void ccTB_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }
            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, parentMessageViewer.selThread, parentMessageViewer.selRalnedorMsg, parentMessageViewer.selOldRalnedorMsg);

            SelectEmployees.showSelect("Carbon Copy:", parentMessageViewer.selRalnedorMsg.getSelEmpids(RALNEDORMessageEntity.SendingType.CarbonCopy), parentMessageViewer.selRalnedorMsg.getPrevSelEmpids(RALNEDORMessageEntity.SendingType.CarbonCopy), parentMessageViewer.selRalnedorMsg.getSelCompNames(RALNEDORMessageEntity.SendingType.CarbonCopy), parentMessageViewer.selRalnedorMsg.getPrevSelCompNames(RALNEDORMessageEntity.SendingType.CarbonCopy), ccTB_SelectEmps_Target, null, !messageRules.canEdit);
        }

        private void ccTB_SelectEmps_Target(object sender, SelectEmployeesEventArgs e)
        {
            if (e == null || parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            parentMessageViewer.selRalnedorMsg.updateReceivingEntities(e.selEmpList, e.selCompList, RALNEDORMessageEntity.SendingType.CarbonCopy);
            set_receiving_textBox_text();
        }

        /// <summary>
        /// Same as the To picker, but for the BCC entries; this path is only reached while editing
        /// as the sender.
        /// </summary>
        private void bccTB_Click(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            RALNEDORMessageRules messageRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, parentMessageViewer.selThread, parentMessageViewer.selRalnedorMsg, parentMessageViewer.selOldRalnedorMsg);

            SelectEmployees.showSelect("Blind Carbon Copy:", parentMessageViewer.selRalnedorMsg.getSelEmpids(RALNEDORMessageEntity.SendingType.BlindCarbonCopy), parentMessageViewer.selRalnedorMsg.getPrevSelEmpids(RALNEDORMessageEntity.SendingType.BlindCarbonCopy), parentMessageViewer.selRalnedorMsg.getSelCompNames(RALNEDORMessageEntity.SendingType.BlindCarbonCopy), parentMessageViewer.selRalnedorMsg.getPrevSelCompNames(RALNEDORMessageEntity.SendingType.BlindCarbonCopy), bccTB_SelectEmps_Target, null, !messageRules.canEdit);
        }

        private void bccTB_SelectEmps_Target(object sender, SelectEmployeesEventArgs e)
        {
            if (e == null || parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }

            parentMessageViewer.selRalnedorMsg.updateReceivingEntities(e.selEmpList, e.selCompList, RALNEDORMessageEntity.SendingType.BlindCarbonCopy);
            set_receiving_textBox_text();
        }

        /// <summary>
        /// Redraws all three recipient boxes from the working message after a picker edit. Unlike
        /// setReceivingEmpTBs it shows every BCC entry without checking the rules, and it expects
        /// selRalnedorMsg to be set, which each caller checks.
        /// </summary>
        private void set_receiving_textBox_text()
        {
            List<RALNEDORMessageEntity> receivingEntityList = parentMessageViewer.selRalnedorMsg.generateReceivingEntityList();

            List<RALNEDORMessageEntity> genericEntityList = null;
            genericEntityList = ValneVo.SearchList_GetAllMatching(new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.To), receivingEntityList, RALNEDORMessageEntity.CompareSendingType());
            toTB.Text = RALNEDORMessageEntity.printListOf(genericEntityList);

            genericEntityList = ValneVo.SearchList_GetAllMatching(new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.CarbonCopy), receivingEntityList, RALNEDORMessageEntity.CompareSendingType());
            ccTB.Text = RALNEDORMessageEntity.printListOf(genericEntityList);

            genericEntityList = ValneVo.SearchList_GetAllMatching(new RALNEDORMessageEntity(RALNEDORMessageEntity.SendingType.BlindCarbonCopy), receivingEntityList, RALNEDORMessageEntity.CompareSendingType());
            bccTB.Text = RALNEDORMessageEntity.printListOf(genericEntityList);
        }
        #endregion Employee Selection

        #region Options
        /// <summary>
        /// Reads the urgency from the first digit found in the checked button's name, testing 1
        /// through 10. A name containing "1" counts as 1 only if it does not also contain "10". For
        /// example, "urgency3RadBtn" fails 1 and 2 and matches 3.
        /// </summary>
        private void urgencyRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            //min = 1 and max = 10
            if (sender == null)
            {
                return;
            }
            RadioButton selRadBtn = (RadioButton)sender;
            // Checking one radio button also unchecks another and fires this handler for it; only
            // the newly checked button writes.
            if (!selRadBtn.Checked)
            {
                return;
            }

            int? selUrgency = null;
            for (int i = 1; i <= 10; i++)
            {
                bool matchFound = false;
                if (selRadBtn.Name.Contains(i.ToString()))
                {
                    if (i == 1)
                    {
                        if (!selRadBtn.Name.Contains((10).ToString()))
                        {
                            matchFound = true;
                        }
                    }
                    else
                    {
                        matchFound = true;
                    }
                }

                if (matchFound)
                {
                    selUrgency = i;
                    break;
                }
            }

            // A name with no digit from 1 to 10 leaves the urgency unchanged.
            if (selUrgency != null)
            {
                parentMessageViewer.selRalnedorMsg.urgency = selUrgency.Value;
            }
        }
        #endregion Options

        #region QuickOptions
        /// <summary>
        /// Appends the phrase to the box, separated by a space when text is already there. Only the
        /// box changes; notes picks the text up on Leave or at save.
        /// </summary>
        private void qoTalkToMe_Click(object sender, EventArgs e)
        {
            if (!notesRTB.Text.Equals(string.Empty))
            {
                notesRTB.Text += " ";
            }
            notesRTB.Text += "Come Talk To Me.";
        }

        /// <summary>
        /// Same append as the Come Talk To Me option, with a different phrase.
        /// </summary>
        private void qoNeedAssistance_Click(object sender, EventArgs e)
        {
            if (!notesRTB.Text.Equals(string.Empty))
            {
                notesRTB.Text += " ";
            }
            notesRTB.Text += "Need Assistance.";
        }

        /// <summary>
        /// Same append as the Come Talk To Me option, with "OK.".
        /// </summary>
        private void qoOK_Click(object sender, EventArgs e)
        {
            if (!notesRTB.Text.Equals(string.Empty))
            {
                notesRTB.Text += " ";
            }
            notesRTB.Text += "OK.";
        }
        #endregion QuickOptions

        #region Body
        /// <summary>
        /// The body reaches notes only through here. saveRALNEDORMessage calls it directly before
        /// validating.
        /// </summary>
        private void notesRTB_Leave(object sender, EventArgs e)
        {
            if (parentMessageViewer.selRalnedorMsg == null)
            {
                return;
            }
            parentMessageViewer.selRalnedorMsg.notes = notesRTB.Text;
        }
        #endregion Body

        #region Main Form KeyPress
        /// <summary>
        /// The boxes are read-only, so Enter opens the same picker as a click; the null event
        /// arguments are not read by the click handlers.
        /// </summary>
        private void fromTB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals((char)Keys.Enter))
            {
                fromTB_Click(sender, null);
            }
        }

        /// <summary>
        /// Enter opens the To picker, as a click does.
        /// </summary>
        private void toTB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals((char)Keys.Enter))
            {
                toTB_Click(sender, null);
            }
        }

        /// <summary>
        /// Enter opens the CC picker, as a click does.
        /// </summary>
        private void ccTB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals((char)Keys.Enter))
            {
                ccTB_Click(sender, null);
            }
        }

        /// <summary>
        /// Enter opens the BCC picker, as a click does.
        /// </summary>
        private void bccTB_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals((char)Keys.Enter))
            {
                bccTB_Click(sender, null);
            }
        }
        #endregion Main Form KeyPress
        #endregion UI Events
    }
}
