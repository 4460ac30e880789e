using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using normeto.opti.utilities;

namespace normeto.libs.Messaging
{
    public class RALNEDORMessageViewer : Form
    {
        #region STATIC CLASS VARIABLES

        /// <summary>
        /// Page size for msgLv, used by reloadMsgLV and by the back and forward buttons. With 250
        /// matching messages the pages are indices 0-99, 100-199 and 200-249.
        /// </summary>
        private static int maxMsgDisplayCount = 100;
        /// <summary>
        /// Guards ralnedorMsgViewer in show and clear. show also passes it to the constructor as
        /// the instance's lockObj, so this_FormClosing locks the same object while it hides the
        /// window.
        /// </summary>
        public static readonly object ralnedorMsgViewerLockObj = new object();
        /// <summary>
        /// The one window instance. It is null until the first show and is set back to null by
        /// clear.
        /// </summary>
        private static RALNEDORMessageViewer ralnedorMsgViewer = null;

        #endregion

        #region CLASS VARIABLES

        /// <summary>
        /// Control types that messageTp_reload disables while a retrieve runs and that
        /// messageTp_reload_complete enables again.
        /// </summary>
        private static List<Type> ctrlTypeList = new List<Type>(new Type[] {
            typeof(TabControl),
            typeof(ComboBox),
            typeof(ListView),
            typeof(TextBox),
            typeof(Button),
            typeof(CheckBox),
            typeof(RadioButton),
            typeof(DateTimePicker)
        });

        #region OTHERS
        /// <summary>
        /// Lock taken by this_FormClosing while it hides the window. For instances made by show it
        /// is the static ralnedorMsgViewerLockObj.
        /// </summary>
        private readonly Object lockObj;
        /// <summary>
        /// Messages from the last successful reload, sorted by sent date. A cancelled or failed
        /// reload leaves the previous list in place, and the two display indices below index into
        /// this list.
        /// </summary>
        private List<RALNEDORMessage> mailMsgList = null;
        /// <summary>
        /// Inclusive index of the first message shown in msgLv.
        /// </summary>
        private int mailMsgList_displayedStartIndex;
        /// <summary>
        /// Inclusive index of the last message shown. It becomes count - 1, which is -1 when the
        /// list is empty.
        /// </summary>
        private int mailMsgList_displayedEndIndex;
        /// <summary>
        /// Thread of the message loaded in the Compose tab, taken from the shared MailThreadList so
        /// every viewer of that thread shares one MsgList. It is null for a new message that is not
        /// a reply.
        /// </summary>
        public RALNEDORMessageThread selThread;
        /// <summary>
        /// Message last loaded into the compose control. Thread matching, threadMsgLV selection and
        /// the Status tab all read it.
        /// </summary>
        public RALNEDORMessage selRalnedorMsg;
        /// <summary>
        /// Passed together with selRalnedorMsg to getRALNEDORMessageRules when the Status tab is
        /// built.
        /// </summary>
        public RALNEDORMessage selOldRalnedorMsg;
        /// <summary>
        /// Start-picker value at the last reload or reset. startDateDtp_Leave reloads only when the
        /// picker differs from it, and while it is null that handler never reloads.
        /// </summary>
        private DateTime? lastStartDateValue = null;
        /// <summary>
        /// End-picker counterpart of lastStartDateValue, used by endDateDtp_Leave.
        /// </summary>
        private DateTime? lastEndDateValue = null;

        /// <summary>
        /// Created on first use through Proc. Its isBusy state keeps messageTp_reload from starting
        /// a second retrieve while one runs.
        /// </summary>
        private RALNEDORMessageCheck_Task proc = null;
        /// <summary>
        /// Thread whose messages threadMsgLV currently holds. When selThread has a different id,
        /// reloadThreadMsgLv empties the list before filling it.
        /// </summary>
        private RALNEDORMessageThread threadMsgLv_lastLoadedThread = null;
        /// <summary>
        /// Messages already drawn in threadMsgLV. reloadThreadMsgLv uses it to skip messages that
        /// have not changed and to find items that need replacing.
        /// </summary>
        private List<RALNEDORMessage> threadMsgLv_loadedMsgList = null;
        /// <summary>
        /// Full-window overlay added to the form during a retrieve and removed when it completes.
        /// </summary>
        private LoadingProgressCtrl loadingProgressCtrl = null;
        #endregion

        #region USER INTERFACE
        /// <summary>
        /// The designer creates all the controls below in InitializeComponent, so none of them
        /// exists before the constructor calls it.
        /// </summary>
        private NORMETOListView msgLv;
        private TabControl msgTabCtrl;
        private TabPage composeTP;
        private TabPage messagesTP;
        private TabPage statusTP;
        private NORMETOListView toLV;
        private Label bcc2Lbl;
        private Label cc2Lbl;
        private Label to2Lbl;
        private ColumnHeader dateColumn;
        private ColumnHeader fromColumn;
        private ColumnHeader toColumn;
        private ColumnHeader urgencyColumn;
        private ColumnHeader notesColumn;
        private NORMETOGroupBox viewGB;
        private NORMETOCheckBox viewUnreadCB;
        private ColumnHeader entityNameColumn;
        private ColumnHeader unreadColumn;
        private RadioButton viewSentRadBtn;
        private RadioButton viewInboxRadBtn;
        private RadioButton viewDraftRadBtn;
        private NORMETOCheckBox viewToMyMachineOnlyCB;
        private NORMETOCheckBox viewToMeOnlyCB;
        private NORMETOListView bccLV;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private NORMETOListView ccLV;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader entityTypeColumn;
        private Button selectAllBtn;
        private Button deleteForMeMsgBtn;
        private RadioButton viewMyTrashRadBtn;
        private Button restoreMsgBtn;
        private Button deleteForMyMachineMsgBtn;
        private Label cannotViewLbl;
        private NORMETOCheckBox endDateCb;
        private Label endDateLbl;
        private DateTimePicker endDateDtp;
        private NORMETOCheckBox startDateCb;
        private Label startDateLbl;
        private DateTimePicker startDateDtp;
        private NORMETOCheckBox allUnreadIgnoreDateCb;
        /// <summary>
        /// Read-only box that refreshMsgDisplayRangeUi fills with text such as "101-200, 250".
        /// </summary>
        private TextBox viewRangeTb;
        private Button backwardBtn;
        private Button forwardBtn;
        private ElteVel.PanelScrolledBottom panelScrolledBottom1;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Compose and view control in the left pane of the Compose tab. The constructor gives it a
        /// reference back to this form.
        /// </summary>
        private RALNEDORMailMessageViewer_Compose msgViewUserCtrl;
        /// <summary>
        /// Right pane of the Compose tab, listing selThread's messages in sent-date order. Each
        /// item's Tag holds its RALNEDORMessage.
        /// </summary>
        private ListView threadMsgLV;
        private ColumnHeader messageDescCol;
        private Button refresh_btn;
        #endregion

        #endregion

        /// <summary>
        /// Chooses the tab and the filter preset that loadMode applies.
        /// </summary>
        public enum StartMode
        {
            /// <summary>
            /// Selects the Compose tab and leaves the filter controls as they are.
            /// </summary>
            Compose,
            /// <summary>
            /// Selects the Messages tab with Inbox, all recipients, read and unread, and the date
            /// range starting seven days back.
            /// </summary>
            Messages,
            /// <summary>
            /// Selects the Messages tab with Inbox and unread only, with the date boxes ignored and
            /// unchecked.
            /// </summary>
            UnreadMessages
        }
        /// <summary>
        /// Entry point for opening the window. The first call builds and shows the form, and the
        /// constructor starts the first reload. Later calls un-hide the existing form, bring it to
        /// the front, apply the requested mode and reload the Messages tab. This is needed because
        /// loadMode sets the filter controls with their handlers detached, so it never starts a
        /// reload itself.
        /// </summary>
        public static void show(StartMode? startMode)
        {
            // Creating and re-showing the form go through UIHelper.UIThreadInvokeSync on the main
            // page control, as every other step in show and clear does.
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
            {
                // Holding the lock across the null test and the assignment means two callers
                // cannot both see null and build two windows.
                lock (ralnedorMsgViewerLockObj)
                {
                    if (ralnedorMsgViewer == null)
                    {
                        // Passing the static lock makes the instance's lockObj the same object
                        // that show and clear hold.
                        ralnedorMsgViewer = new RALNEDORMessageViewer(startMode, ralnedorMsgViewerLockObj);
                        ralnedorMsgViewer.Show();
                    }
                    else
                    {
                        ralnedorMsgViewer.Visible = true;
                        ralnedorMsgViewer.BringToFront();
                        // firstLoad is false here, so the date range is reset only for the
                        // Messages and UnreadMessages modes.
                        ralnedorMsgViewer.loadMode(false, startMode);
                        ralnedorMsgViewer.messageTp_reload();
                    }
                }
            });
        }
        /// <summary>
        /// Closes and drops the single instance. FormClosing is unhooked first because
        /// this_FormClosing would otherwise cancel the close and only hide the window, leaving
        /// ralnedorMsgViewer pointing at a window that never goes away.
        /// </summary>
        public static void clear()
        {
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
            {
                lock (ralnedorMsgViewerLockObj)
                {
                    // There is nothing to close if show was never called or clear already ran.
                    if (ralnedorMsgViewer == null)
                        return;
                    // this_FormClosing is static, so the delegate added in the constructor can be
                    // removed here without any instance reference.
                    ralnedorMsgViewer.FormClosing -= this_FormClosing;
                    ralnedorMsgViewer.Close();
                    ralnedorMsgViewer = null;
                }
            });
        }
        /// <summary>
        /// Returns the same task object on every call, so isBusy reflects any retrieve started
        /// earlier by this form.
        /// </summary>
        private RALNEDORMessageCheck_Task Proc
        {
            get
            {
                if (proc == null)
                    proc = new RALNEDORMessageCheck_Task();
                return proc;
            }
        }
        /// <summary>
        /// These getters give outside code the Status tab's lists and labels. In this file the
        /// lists are filled only by reloadStatisticsLVs.
        /// </summary>
        public NORMETOListView ToLV
        {
            get { return toLV; }
        }
        public NORMETOListView CcLV
        {
            get { return ccLV; }
        }
        public NORMETOListView BccLV
        {
            get { return bccLV; }
        }
        public Label To2Lbl
        {
            get { return to2Lbl; }
        }
        public Label Cc2Lbl
        {
            get { return cc2Lbl; }
        }
        public Label Bcc2Lbl
        {
            get { return bcc2Lbl; }
        }
        public Label CannotViewLbl
        {
            get { return cannotViewLbl; }
        }
        /// <summary>
        /// Designer container, disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region CONSTRUCT
        /// <summary>
        /// Private, so show is the only way to get a window. InitializeComponent must run first
        /// because every later step uses the designer controls. Next, loadMode sets the dates and
        /// the tab, and the direct viewRadBtn_CheckedChanged call sets button visibility and starts
        /// the first reload. After that the closing handler is attached, the compose control is
        /// linked, and an empty message is started.
        /// </summary>
        private RALNEDORMessageViewer(StartMode? startMode, Object lockObj)
        {
            // A null lock is replaced by a private object, so this_FormClosing always has
            // something to lock.
            if (lockObj != null)
                this.lockObj = lockObj;
            else
                this.lockObj = new Object();
            InitializeComponent();
            RALNEDORMessageRules rules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail);
            // firstLoad = true resets the date range even when startMode is null or Compose.
            loadMode(true, startMode);
            // A null sender skips that handler's early return for an unchecked radio button, so
            // this call always sets visibility and reloads.
            viewRadBtn_CheckedChanged(null, null);
            // Attached after the initial setup, so from now on a close by the user hides the
            // window.
            FormClosing += this_FormClosing;
            msgViewUserCtrl.parentMessageViewer = this;
            // Called with no reply message, so selThread is cleared and the compose control starts
            // blank.
            newRALNEDORMessage();
        }

        #endregion

        #region SUBROUTINES
        /// <summary>
        /// Turns the window's close into a hide, so the single instance keeps its state and show
        /// can reveal it again. It is static, so one delegate can be attached in the constructor
        /// and removed in clear. Senders that are not this form type are ignored.
        /// </summary>
        private static void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sender == null || !(sender is RALNEDORMessageViewer))
                return;
            // Cancelling the close keeps the form alive. The reference in ralnedorMsgViewer stays
            // valid for the next show.
            e.Cancel = true;
            RALNEDORMessageViewer ralnedorMessageViewer = (RALNEDORMessageViewer)sender;
            lock (ralnedorMessageViewer.lockObj)
            {
                ((RALNEDORMessageViewer)sender).Visible = false;
            }
        }
        /// <summary>
        /// Applies a start mode. On the first load, or for either Messages mode, the date range is
        /// reset: the start box is checked at now minus seven days, and the end box is unchecked at
        /// now. For example, at 10:00 the start picker shows 10:00 seven days earlier. When
        /// startMode has a value, the tab is selected with the tab handler detached, and the
        /// matching filter preset is applied. None of this starts a reload.
        /// </summary>
        private void loadMode(bool firstLoad, StartMode? startMode)
        {
            if (firstLoad || startMode.Value.Equals(StartMode.Messages) || startMode.Value.Equals(StartMode.UnreadMessages))
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                {
                    DateTime now = NORMETOClock.getNow();
                    // The date handlers are detached while the values are set from code, so none
                    // of them reloads per change. They are reattached below.
                    startDateCb.CheckedChanged -= startDateCb_CheckedChanged;
                    startDateDtp.Leave -= startDateDtp_Leave;
                    endDateCb.CheckedChanged -= endDateCb_CheckedChanged;
                    endDateDtp.Leave -= endDateDtp_Leave;
                    startDateCb.Checked = true;
                    startDateDtp.Value = now.AddDays(-7);
                    // Records the baselines the Leave handlers compare against. Without them those
                    // handlers would never reload.
                    lastStartDateValue = startDateDtp.Value;
                    startDateDtp.Enabled = true;
                    endDateCb.Checked = false;
                    endDateDtp.Value = now;
                    lastEndDateValue = endDateDtp.Value;
                    endDateDtp.Enabled = false;
                    startDateCb.CheckedChanged += startDateCb_CheckedChanged;
                    startDateDtp.Leave += startDateDtp_Leave;
                    endDateCb.CheckedChanged += endDateCb_CheckedChanged;
                    endDateDtp.Leave += endDateDtp_Leave;
                });
            }
            if (startMode.HasValue)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                {
                    // Detached so that selecting a tab from code does not run
                    // msgTabCtrl_SelectedIndexChanged, which would mark a message read or start a
                    // reload.
                    msgTabCtrl.SelectedIndexChanged -= msgTabCtrl_SelectedIndexChanged;
                });
                if (startMode.Value.Equals(StartMode.Compose))
                {
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                    {
                        msgTabCtrl.SelectedTab = composeTP;
                    });
                }
                else
                {
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                    {
                        msgTabCtrl.SelectedTab = messagesTP;
                    });
                    if (startMode.Value.Equals(StartMode.Messages))
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                        {
                            // Messages preset: Inbox with no recipient restriction, read and
                            // unread messages, and only the start date applied. The ignore-date
                            // box is hidden because Unread Only is off.
                            allUnreadIgnoreDateCb.Visible = false;

                            // Each filter handler is detached so that setting these seven controls
                            // does not start seven reloads.
                            viewInboxRadBtn.CheckedChanged -= viewRadBtn_CheckedChanged;
                            viewToMeOnlyCB.CheckedChanged -= viewToMeOnlyCB_CheckedChanged;
                            viewToMyMachineOnlyCB.CheckedChanged -= viewToMyMachineOnlyCB_CheckedChanged;
                            viewUnreadCB.CheckedChanged -= viewUnreadCB_CheckedChanged;
                            allUnreadIgnoreDateCb.CheckedChanged -= allUnreadIgnoreDateCb_CheckedChanged;
                            startDateCb.CheckedChanged -= startDateCb_CheckedChanged;
                            endDateCb.CheckedChanged -= endDateCb_CheckedChanged;

                            viewInboxRadBtn.Checked = true;
                            viewToMeOnlyCB.Checked = false;
                            viewToMyMachineOnlyCB.Checked = false;
                            viewUnreadCB.Checked = false;
                            allUnreadIgnoreDateCb.Visible = viewUnreadCB.Checked;
                            allUnreadIgnoreDateCb.Checked = false;
                            startDateCb.Checked = true;
                            startDateDtp.Enabled = startDateCb.Checked;
                            endDateCb.Checked = false;
                            endDateDtp.Enabled = endDateCb.Checked;

                            viewInboxRadBtn.CheckedChanged += viewRadBtn_CheckedChanged;
                            viewToMeOnlyCB.CheckedChanged += viewToMeOnlyCB_CheckedChanged;
                            viewToMyMachineOnlyCB.CheckedChanged += viewToMyMachineOnlyCB_CheckedChanged;
                            viewUnreadCB.CheckedChanged += viewUnreadCB_CheckedChanged;
                            allUnreadIgnoreDateCb.CheckedChanged += allUnreadIgnoreDateCb_CheckedChanged;
                            startDateCb.CheckedChanged += startDateCb_CheckedChanged;
                            endDateCb.CheckedChanged += endDateCb_CheckedChanged;
                        });
                    }
                    else if (startMode.Value.Equals(StartMode.UnreadMessages))
                    {
                        // UnreadMessages preset: Inbox, Unread Only and Ignore Date checked, with
                        // both date boxes off. getFilterBasedOnUi then sends unreadOnly and
                        // unreadIgnoreDate with no start or end date.
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                        {
                            allUnreadIgnoreDateCb.Visible = true;

                            viewInboxRadBtn.CheckedChanged -= viewRadBtn_CheckedChanged;
                            viewToMeOnlyCB.CheckedChanged -= viewToMeOnlyCB_CheckedChanged;
                            viewToMyMachineOnlyCB.CheckedChanged -= viewToMyMachineOnlyCB_CheckedChanged;
                            viewUnreadCB.CheckedChanged -= viewUnreadCB_CheckedChanged;
                            allUnreadIgnoreDateCb.CheckedChanged -= allUnreadIgnoreDateCb_CheckedChanged;
                            startDateCb.CheckedChanged -= startDateCb_CheckedChanged;
                            endDateCb.CheckedChanged -= endDateCb_CheckedChanged;

                            viewInboxRadBtn.Checked = true;
                            viewToMeOnlyCB.Checked = false;
                            viewToMyMachineOnlyCB.Checked = false;
                            viewUnreadCB.Checked = true;
                            allUnreadIgnoreDateCb.Visible = viewUnreadCB.Checked;
                            allUnreadIgnoreDateCb.Checked = true;
                            startDateCb.Checked = false;
                            startDateDtp.Enabled = startDateCb.Checked;
                            endDateCb.Checked = false;
                            endDateDtp.Enabled = endDateCb.Checked;

                            viewInboxRadBtn.CheckedChanged += viewRadBtn_CheckedChanged;
                            viewToMeOnlyCB.CheckedChanged += viewToMeOnlyCB_CheckedChanged;
                            viewToMyMachineOnlyCB.CheckedChanged += viewToMyMachineOnlyCB_CheckedChanged;
                            viewUnreadCB.CheckedChanged += viewUnreadCB_CheckedChanged;
                            allUnreadIgnoreDateCb.CheckedChanged += allUnreadIgnoreDateCb_CheckedChanged;
                            startDateCb.CheckedChanged += startDateCb_CheckedChanged;
                            endDateCb.CheckedChanged += endDateCb_CheckedChanged;
                        });
                    }
                }
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                {
                    // Reattached on every path that detached it, including the Compose branch.
                    msgTabCtrl.SelectedIndexChanged += msgTabCtrl_SelectedIndexChanged;
                });
            }
        }
        /// <summary>
        /// Starts a new message in the compose control. With no reply message, selThread is cleared
        /// and reloadThreadMsgLv empties the thread list. With a reply, selThread is kept, so the
        /// conversation stays listed beside the reply.
        /// </summary>
        public void newRALNEDORMessage(RALNEDORMessage replyMsg = null, RALNEDORMessage.ReplyType? replyType = null)
        {
            if (replyMsg == null)
                selThread = null;
            msgViewUserCtrl.newRALNEDORMessage(replyMsg, replyType);
            reloadThreadMsgLv();
        }
        /// <summary>
        /// Shows ralnedorMsg in the Compose tab. It first tells the main page about an unread
        /// incoming message, then marks the message read when it will be visible. It then resolves
        /// the message's thread and refreshes that thread's messages, and records the message as
        /// selected. Finally it loads the compose control, redraws the thread list, switches tab,
        /// and empties the cache of the thread that was shown before. A null message does nothing.
        /// </summary>
        private void loadRALNEDORMessage(RALNEDORMessage ralnedorMsg = null, bool showComposeTab = true, bool loadText = true, bool reload_threadMsgLv = true)
        {
            if (ralnedorMsg == null)
                return;
            #region IF IS NEW MSG, INFORM THE MAIN PAGE
            // Only saved messages, which have an id, are checked for the unread-to-me state.
            if (ralnedorMsg.id.HasValue)
            {
                RALNEDORMessageRules rules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, ralnedorMsg);
                // The notice is sent only for a saved, non-draft message addressed to this user or
                // machine and still unread by them. The main page gets it through
                // messageCheckComplete, wrapped in a RALNEDORMessageCheck_TaskData.
                if (rules.isToMeOrMyMachine == true && rules.isUnreadToMeOrMyMachine == true && ralnedorMsg.isDraft == false)
                {
                    UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, delegate
                    {
                        NORMETOAdmin.mainPage.messageCheckComplete(
                            new RALNEDORMessageCheck_TaskData(
                                RALNEDORMessageCheck_Task.runWithDataHandler,
                                RALNEDORMessageCheck_Task.taskCompleted,
                                ralnedorMsg));
                    });
                }
            }
            #endregion
            // A message is marked read only when it is about to be shown, or when the Compose tab
            // is already open.
            if (showComposeTab || msgTabCtrl.SelectedTab == composeTP)
            {
                // A true result from setRead triggers a reload, so msgLv's bold unread marking
                // from getMsgLvi is rebuilt.
                if (RALNEDORMessage.setRead(ralnedorMsg))
                    messageTp_reload();
            }
            // Kept so the thread shown before can have its cached messages cleared at the end.
            RALNEDORMessageThread oldSelThread = selThread;
            // The thread is looked up again only when there is none yet, or when threadId or
            // threadTableNumber differs from the selected message. Clicking another message of the
            // same conversation therefore reuses selThread and its MsgList.
            if (selThread == null || selRalnedorMsg == null || ralnedorMsg == null || !object.Equals(selRalnedorMsg.threadId, ralnedorMsg.threadId) || !object.Equals(selRalnedorMsg.threadTableNumber, ralnedorMsg.threadTableNumber))
            {
                // A message without both thread keys has no thread, so the else branch sets
                // selThread to null.
                if (ralnedorMsg != null && ralnedorMsg.threadTableNumber.HasValue && ralnedorMsg.threadId.HasValue)
                {
                    // A search key holding only the table number and id, matched with CompareId.
                    RALNEDORMessageThread tempThread = new RALNEDORMessageThread(RALNEDORMessageThread.ThreadType.Mail);
                    tempThread.sourceTableNumber = ralnedorMsg.threadTableNumber.Value;
                    tempThread.id = ralnedorMsg.threadId.Value;
                    lock (RALNEDORMessageDataHandler.DataHandler.mailThreadList_lockObj)
                    {
                        // The shared list is searched under its own lock, because other code uses
                        // the same list.
                        selThread = NORMETOObjectListContainer_Base<RALNEDORMessageThread>.search_getFirstMatching(tempThread, RALNEDORMessageDataHandler.DataHandler.MailThreadList, NORMETOObject.CompareId());
                    }
                    if (selThread == null)
                    {
                        // If the thread is not cached, it is read from the database. When
                        // sqlSelect returns false, selThread stays null and the thread list will
                        // be empty.
                        if (tempThread.sqlSelect<RALNEDORMessageThread>())
                        {
                            selThread = tempThread;
                            lock (RALNEDORMessageDataHandler.DataHandler.mailThreadList_lockObj)
                            {
                                // InsertSorted returning false means an entry with this id is
                                // already in the shared list. That entry is looked up and used
                                // instead, so every caller works on one RALNEDORMessageThread object
                                // per thread and its one MsgList.
                                if (!RALNEDORMessageDataHandler.DataHandler.MailThreadList.InsertSorted(selThread, NORMETOObject.CompareId(), false))
                                    selThread = NORMETOObjectListContainer_Base<RALNEDORMessageThread>.search_getFirstMatching(tempThread, RALNEDORMessageDataHandler.DataHandler.MailThreadList, NORMETOObject.CompareId());
                            }
                        }
                    }
                    if (selThread != null)
                    {
                        lock (selThread.msgList_lockObj)
                        {
                            // All reads and writes of this MsgList below happen under
                            // selThread.msgList_lockObj.
                            RALNEDORMessageList msgList = selThread.MsgList;
                            DateTime? lastRefreshDateTime = msgList.LastRefreshDateTime;
                            // With no refresh time, the list has never been loaded. The time is
                            // stamped first, then every message of the thread is selected and
                            // merged in by identifier.
                            if (!lastRefreshDateTime.HasValue)
                            {
                                msgList.LastRefreshDateTime = NORMETOClock.getNow();
                                RALNEDORMessageList list_1 = new RALNEDORMessageList(RALNEDORMessageThread.ThreadType.Mail);
                                list_1.select(RALNEDORMessageList.MessageSearchMode.SelThreadId, new long?(selThread.sourceTableNumber), new long?(selThread.id.Value), null, null, null, null, null, null, new DateTime?(), new DateTime?(), new DateTime?(), false, null, null, false, null, true);
                                msgList.InsertSorted(list_1.list, NORMETOObject.CompareIdentifier(), false);
                            }
                            else
                            {
                                // On later loads the current time is taken before the query. The
                                // stored LastRefreshDateTime goes into the select, and the result
                                // is applied with refreshFromUtdList using the new time.
                                DateTime now = NORMETOClock.getNow();
                                RALNEDORMessageList list_1 = new RALNEDORMessageList(RALNEDORMessageThread.ThreadType.Mail);
                                RALNEDORMessageList list_2 = new RALNEDORMessageList(RALNEDORMessageThread.ThreadType.Mail);
                                list_2.select(RALNEDORMessageList.MessageSearchMode.SelThreadId, new long?(selThread.sourceTableNumber), new long?(selThread.id.Value), null, null, null, null, null, null, new DateTime?(), new DateTime?(), msgList.LastRefreshDateTime, true, null, null, false, null, true);
                                list_1.InsertSorted(list_2.list, NORMETOObject.CompareIdentifier(), false);

                                NORMETOObjectRefresh<RALNEDORMessage> refreshObj = new NORMETOObjectRefresh<RALNEDORMessage>(list_1.list);
                                msgList.refreshFromUtdList(refreshObj, now);
                            }
                        }
                    }
                }
                else
                    selThread = null;
            }
            // Adds the loaded message itself to the thread's list by id, because threadMsgLV reads
            // only from selThread.MsgList.
            if (selThread != null && ralnedorMsg != null && ralnedorMsg.id.HasValue)
            {
                lock (selThread.msgList_lockObj)
                {
                    selThread.MsgList.InsertSorted(ralnedorMsg, NORMETOObject.CompareId(), false);
                }
            }
            selRalnedorMsg = ralnedorMsg;
            msgViewUserCtrl.loadRALNEDORMessage(ralnedorMsg, showComposeTab, loadText);
            if (reload_threadMsgLv)
                reloadThreadMsgLv();
            // The tab handler is detached so it does not run setRead or a reload a second time for
            // the same message.
            if (showComposeTab)
            {
                msgTabCtrl.SelectedIndexChanged -= msgTabCtrl_SelectedIndexChanged;
                msgTabCtrl.SelectedTab = composeTP;
                msgTabCtrl.SelectedIndexChanged += msgTabCtrl_SelectedIndexChanged;
            }
            // Clears the previous thread's cache, including its refresh time so the next visit
            // reloads it in full. This happens when no thread is selected now, or when both the
            // table number and the id differ. For example, old (1, 5) and new (2, 7) are cleared,
            // but old (1, 5) and new (1, 7) are not.
            if (oldSelThread != null && (selThread == null || (oldSelThread.sourceTableNumber != selThread.sourceTableNumber && oldSelThread.id.Value != selThread.id.Value)))
            {
                lock (oldSelThread.msgList_lockObj)
                {
                    oldSelThread.MsgList.LastRefreshDateTime = null;
                    oldSelThread.MsgList.clear();
                }
            }
        }
        /// <summary>
        /// Starts a background retrieve of mail messages using the filter the controls show at this
        /// moment. If a retrieve is already running, the call returns at once, so a change made
        /// meanwhile is not fetched until the next reload. Input controls are disabled and a
        /// progress overlay covers the form until messageTp_reload_complete removes it.
        /// </summary>
        public void messageTp_reload()
        {
            if (Proc.isBusy())
                return;
            NORMETOControl.enable(false, null, ctrlTypeList, this);
            loadingProgressCtrl = new LoadingProgressCtrl();
            loadingProgressCtrl.Dock = DockStyle.Fill;
            this.Controls.Add(loadingProgressCtrl);
            loadingProgressCtrl.BringToFront();
            // The task data carries the retrieve and completion handlers, the Retrieve task type,
            // a Mail-only thread type list, the filter, and this form's completion callback.
            RALNEDORMessageCheck_TaskData wrap = new RALNEDORMessageCheck_TaskData(
                RALNEDORMessageCheck_Task.retrieve,
                RALNEDORMessageCheck_Task.taskCompleted,
                RALNEDORMessageCheck_TaskData.TaskType.Retrieve,
                new List<RALNEDORMessageThread.ThreadType>(new RALNEDORMessageThread.ThreadType[] { 
                    RALNEDORMessageThread.ThreadType.Mail
                }),
                getFilterBasedOnUi(),
                messageTp_reload_complete);
            Proc.runTask(wrap);
        }
        /// <summary>
        /// Completion callback for messageTp_reload. If the task was not cancelled and had no fatal
        /// error, it replaces mailMsgList with the result sorted by sent date and shows the first
        /// page. In every case it then enables the controls again and removes the overlay. An error
        /// is reported in a message box unless the user cancelled.
        /// </summary>
        private void messageTp_reload_complete(RALNEDORMessageCheck_TaskData procWrap)
        {
            if (procWrap == null)
                throw new Exception();
            bool cancelledByUser = false;
            // cancelled reports any cancellation, and cancelledByUser separates one the user asked
            // for. Both are needed for the success test and the error box.
            bool cancelled = ThreadWrapper.cancelled(procWrap.threadWrap, out cancelledByUser);
            bool error = NORMETOErrorTracker.containsFatalError(procWrap.errorTracker);
            if (!cancelled && !cancelledByUser && !error)
            {
                // On cancel or error this is skipped, so msgLv keeps showing the previous results.
                mailMsgList = procWrap.mailMsgList.list;
                ValneVo.Sort(ref mailMsgList, RALNEDORMessage.CompareSentDate(), true);
                reloadMsgLV(true);
            }
            UIHelper.UIThreadInvokeSync(this, delegate
            {
                NORMETOControl.enable(true, null, ctrlTypeList, this);
                this.Controls.Remove(loadingProgressCtrl);
                if (!cancelledByUser && error == true)
                    CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg);
            });
        }
        /// <summary>
        /// Builds the retrieve filter from the View box. Inbox and Trash filter by recipient: To My
        /// Employee sends only the employee id, To My Machine Only sends only the host name, and
        /// neither sends both. Sent and Drafts send both as sender. Inbox also passes the unread
        /// options, Drafts sets isDraft and Trash sets deleted. Each date is applied only when its
        /// box is checked.
        /// </summary>
        private RALNEDORMessage_Filter getFilterBasedOnUi()
        {
            RALNEDORMessage_Filter filter = new RALNEDORMessage_Filter();
            if (viewInboxRadBtn.Checked || viewMyTrashRadBtn.Checked)
            {
                if (viewToMeOnlyCB.Checked)
                {
                    // The two recipient boxes are kept mutually exclusive by their handlers, so at
                    // most one of these first two branches applies.
                    filter.toEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
                }
                else if (viewToMyMachineOnlyCB.Checked)
                {
                    filter.toCompName = NORMETOAdmin.getHostName(true);
                }
                else
                {
                    filter.toEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
                    filter.toCompName = NORMETOAdmin.getHostName(true);
                }
            }
            if (viewSentRadBtn.Checked || viewDraftRadBtn.Checked)
            {
                filter.fromEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
                filter.fromCompName = NORMETOAdmin.getHostName(true);
            }
            if (viewInboxRadBtn.Checked)
            {
                filter.unreadOnly = viewUnreadCB.Checked;
                // The ignore-date box's value is passed whenever Inbox is selected, even while the
                // box is hidden.
                filter.unreadIgnoreDate = allUnreadIgnoreDateCb.Checked;
            }
            else if (viewDraftRadBtn.Checked)
            {
                filter.isDraft = true;
            }
            else if (viewMyTrashRadBtn.Checked)
            {
                filter.deleted = true;
            }
            if (startDateCb.Checked == true)
                filter.startDate = this.startDateDtp.Value;
            if (endDateCb.Checked == true)
                filter.endDate = this.endDateDtp.Value;
            return filter;
        }
        /// <summary>
        /// Deletes a saved message that this user or machine sent, then optionally reloads the list
        /// and starts a new message. It returns false for an unsaved message, for a message from
        /// someone else, or when sqlDelete fails. Callers must pass a message, because its id is
        /// read first.
        /// </summary>
        public bool deleteRALNEDORMessage(RALNEDORMessage ralnedorMsg = null, bool postReload = true, bool postNewMsg = true)
        {
            if (!ralnedorMsg.id.HasValue)
                return false;
            RALNEDORMessageRules rules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, ralnedorMsg);
            if (!rules.isFromMeOrMyMachine)
                return false;

            if (ralnedorMsg.sqlDelete())
            {
                // Callers deleting several messages pass false here and reload once at the end.
                if (postReload)
                    messageTp_reload();
                if (postNewMsg)
                    newRALNEDORMessage();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Brings threadMsgLV in line with selThread.MsgList without rebuilding unchanged items.
        /// Its selection handler is detached throughout and reattached on every exit, so marking
        /// the current message as selected does not load it again. A different thread, or a null on
        /// either side, empties the list and the cache first. Messages equal to their cached copy
        /// are skipped, changed ones replace their item in place, and new ones are inserted by sent
        /// date.
        /// </summary>
        public void reloadThreadMsgLv()
        {
            threadMsgLV.SelectedIndexChanged -= threadMsgLV_SelectedIndexChanged;
            if (selThread == null || threadMsgLv_lastLoadedThread == null || NORMETOObject.CompareId().Compare(selThread, threadMsgLv_lastLoadedThread) != 0)
            {
                threadMsgLV.Items.Clear();
                threadMsgLv_loadedMsgList = null;
            }
            threadMsgLv_lastLoadedThread = selThread;
            if (selThread == null)
            {
                threadMsgLV.SelectedIndexChanged += threadMsgLV_SelectedIndexChanged;
                return;
            }
            List<RALNEDORMessage> threadMsgList = null;
            // A sorted copy is taken under the thread's lock, so the drawing below works without
            // holding it.
            lock (selThread.msgList_lockObj)
            {
                if (!NORMETOObjectListContainer_Base<RALNEDORMessage>.NotNullOrEmpty(selThread.MsgList))
                {
                    threadMsgLV.SelectedIndexChanged += threadMsgLV_SelectedIndexChanged;
                    return;
                }
                NORMETOObjectListContainer_Sub<RALNEDORMessage> msgListSub = selThread.MsgList.getSubForComparer(RALNEDORMessage.CompareSentDateAndId());
                threadMsgList = msgListSub.getNewList();
            }
            foreach(RALNEDORMessage ralnedorMsg in threadMsgList)
            {
                RALNEDORMessage oldRalnedorMsg = ValneVo.SearchList_GetFirstMatching(ralnedorMsg, threadMsgLv_loadedMsgList, NORMETOObject.CompareId());
                // Equals against the copy drawn last time: an equal message needs no redraw.
                if (oldRalnedorMsg != null && ralnedorMsg.Equals(oldRalnedorMsg))
                    continue;
                string[] itemArgs = new string[] { 
                    ralnedorMsg.getMailLviStr()
                };
                bool foundAndReplace = false;
                if (oldRalnedorMsg != null)
                {
                    // The existing item is found by id, scanning from the end. Its text and Tag
                    // are replaced, and it is selected if it is the currently loaded message.
                    for (int i2 = threadMsgLV.Items.Count - 1; i2 >= 0; i2--)
                    {
                        if (NORMETOObject.CompareId().Compare(ralnedorMsg, (RALNEDORMessage)threadMsgLV.Items[i2].Tag) == 0)
                        {
                            if (selRalnedorMsg != null && (object.ReferenceEquals(selRalnedorMsg, ralnedorMsg) || NORMETOObject.CompareId().Compare(selRalnedorMsg, ralnedorMsg) == 0))
                                threadMsgLV.Items[i2].Selected = true;
                            threadMsgLV.Items[i2].SubItems[0].Text = itemArgs[0];
                            threadMsgLV.Items[i2].Tag = ralnedorMsg;
                            foundAndReplace = true;
                            break;
                        }
                    }
                }
                if (!foundAndReplace)
                {
                    ListViewItem lvi = new ListViewItem(itemArgs);
                    if (selRalnedorMsg != null && (object.ReferenceEquals(selRalnedorMsg, ralnedorMsg) || NORMETOObject.CompareId().Compare(selRalnedorMsg, ralnedorMsg) == 0))
                        lvi.Selected = true;
                    lvi.Tag = ralnedorMsg;
                    // Insertion by sent date. The new item goes at the end if it is not earlier
                    // than the last item, at the front if it is not later than the first, and
                    // otherwise right after the last item it is not earlier than. For example,
                    // with items at 9:00, 10:00 and 12:00, a message at 11:00 stops at 10:00
                    // (index 1) and is inserted at index 2.
                    if (threadMsgLV.Items.Count < 1 || (threadMsgLV.Items[threadMsgLV.Items.Count - 1].Tag != null && RALNEDORMessage.CompareSentDate().Compare(ralnedorMsg, (RALNEDORMessage)threadMsgLV.Items[threadMsgLV.Items.Count - 1].Tag) >= 0))
                    {
                        threadMsgLV.Items.Add(lvi);
                    }
                    else if (threadMsgLV.Items[0].Tag != null && RALNEDORMessage.CompareSentDate().Compare(ralnedorMsg, (RALNEDORMessage)threadMsgLV.Items[0].Tag) <= 0)
                    {
                        threadMsgLV.Items.Insert(0, lvi);
                    }
                    else
                    {
                        for (int i2 = threadMsgLV.Items.Count - 1; i2 >= 0; i2--)
                        {
                            if (threadMsgLV.Items[i2].Tag != null && RALNEDORMessage.CompareSentDate().Compare(ralnedorMsg, (RALNEDORMessage)threadMsgLV.Items[i2].Tag) >= 0)
                            {
                                if (threadMsgLV.Items.Count >= i2 + 2)
                                    threadMsgLV.Items.Insert(i2 + 1, lvi);
                                else
                                    threadMsgLV.Items.Add(lvi);
                                break;
                            }
                        }
                    }
                }
                // The cache is updated whenever the message is new or is a different object than
                // the cached one.
                if (oldRalnedorMsg == null || !object.ReferenceEquals(ralnedorMsg, oldRalnedorMsg))
                    ValneVo.ReplaceMatching(ref threadMsgLv_loadedMsgList, ralnedorMsg, NORMETOObject.CompareId());
            }
            threadMsgLV.SelectedIndexChanged += threadMsgLV_SelectedIndexChanged;
        }
        /// <summary>
        /// Opens the message clicked in the conversation list. sqlSelect is called on it first,
        /// then loadRALNEDORMessage runs with reload_threadMsgLv false, so the list the user
        /// clicked in is not redrawn by that call.
        /// </summary>
        private void threadMsgLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (threadMsgLV.SelectedItems == null || threadMsgLV.SelectedItems.Count < 1 || threadMsgLV.SelectedItems[0].Tag == null || !(threadMsgLV.SelectedItems[0].Tag is RALNEDORMessage))
                return;
            RALNEDORMessage ralnedorMsg = (RALNEDORMessage)threadMsgLV.SelectedItems[0].Tag;
            ralnedorMsg.sqlSelect<RALNEDORMessage>();
            loadRALNEDORMessage(ralnedorMsg, true, true, false);
        }
        /// <summary>
        /// Fills the Status tab's To, CC and BCC lists for selRalnedorMsg. All three lists are
        /// cleared first. They stay empty unless the message is saved and has a sent date, and the
        /// rules say it is sent and the viewer is a master admin or the sender. A recipient counts
        /// as Read when no Unread action matching its entity type, employee id and computer name
        /// exists for the message.
        /// </summary>
        private void reloadStatisticsLVs()
        {
            toLV.Items.Clear();
            ccLV.Items.Clear();
            bccLV.Items.Clear();
            if (selRalnedorMsg == null || !selRalnedorMsg.id.HasValue || !selRalnedorMsg.sentDate.HasValue)
                return;
            RALNEDORMessageRules rules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, selRalnedorMsg, selOldRalnedorMsg);
            if (!rules.isSent || (!rules.isMasterAdmin && !rules.isFromMeOrMyMachine))
                return;
            RALNEDORMessage_User_Action.ListContainer unreadList = new RALNEDORMessage_User_Action.ListContainer(RALNEDORMessageThread.ThreadType.Mail);
            unreadList.select(selRalnedorMsg.sourceTableNumber, selRalnedorMsg.id.Value, RALNEDORMessage_User_Action.ActionType.Unread);
            // Sorted with the same comparer that each search below uses.
            unreadList.sort(RALNEDORMessage_User_Action.CompareEntityTypeAndEmpidAndComputerName());
            RALNEDORMessage_User_Action tempUnread = null;
            bool readMsg = false;

            if (ValneVo.NotNullOrEmpty(selRalnedorMsg.receivingEmpids))
            {
                foreach (int empid in selRalnedorMsg.receivingEmpids)
                {
                    tempUnread = new RALNEDORMessage_User_Action(empid);
                    // No matching Unread action means this employee has read the message.
                    readMsg = (unreadList.search_getFirstMatching(tempUnread, RALNEDORMessage_User_Action.CompareEntityTypeAndEmpidAndComputerName()) == null);
                    addToStatisticsLV(empid, null, RALNEDORMessageEntity.SendingType.To, readMsg);
                }
            }

            if (ValneVo.NotNullOrEmpty(selRalnedorMsg.receivingEmpids_cc))
            {
                foreach (int empid in selRalnedorMsg.receivingEmpids_cc)
                {
                    tempUnread = new RALNEDORMessage_User_Action(empid);
                    readMsg = (unreadList.search_getFirstMatching(tempUnread, RALNEDORMessage_User_Action.CompareEntityTypeAndEmpidAndComputerName()) == null);
                    addToStatisticsLV(empid, null, RALNEDORMessageEntity.SendingType.CarbonCopy, readMsg);
                }
            }

            if (ValneVo.NotNullOrEmpty(selRalnedorMsg.receivingEmpids_bcc))
            {
                foreach (int empid in selRalnedorMsg.receivingEmpids_bcc)
                {
                    tempUnread = new RALNEDORMessage_User_Action(empid);
                    readMsg = (unreadList.search_getFirstMatching(tempUnread, RALNEDORMessage_User_Action.CompareEntityTypeAndEmpidAndComputerName()) == null);
                    addToStatisticsLV(empid, null, RALNEDORMessageEntity.SendingType.BlindCarbonCopy, readMsg);
                }
            }

            if (ValneVo.NotNullOrEmpty(selRalnedorMsg.receivingCompNames))
            {
                foreach (string compName in selRalnedorMsg.receivingCompNames)
                {
                    // Computer recipients are built from the name alone and then looked up with
                    // the same comparer as employees.
                    tempUnread = new RALNEDORMessage_User_Action(compName);
                    readMsg = (unreadList.search_getFirstMatching(tempUnread, RALNEDORMessage_User_Action.CompareEntityTypeAndEmpidAndComputerName()) == null);
                    addToStatisticsLV(null, compName, RALNEDORMessageEntity.SendingType.To, readMsg);
                }
            }

            if (ValneVo.NotNullOrEmpty(selRalnedorMsg.receivingCompNames_cc))
            {
                foreach (string compName in selRalnedorMsg.receivingCompNames_cc)
                {
                    tempUnread = new RALNEDORMessage_User_Action(compName);
                    readMsg = (unreadList.search_getFirstMatching(tempUnread, RALNEDORMessage_User_Action.CompareEntityTypeAndEmpidAndComputerName()) == null);
                    addToStatisticsLV(null, compName, RALNEDORMessageEntity.SendingType.CarbonCopy, readMsg);
                }
            }

            if (ValneVo.NotNullOrEmpty(selRalnedorMsg.receivingCompNames_bcc))
            {
                foreach (string compName in selRalnedorMsg.receivingCompNames_bcc)
                {
                    tempUnread = new RALNEDORMessage_User_Action(compName);
                    readMsg = (unreadList.search_getFirstMatching(tempUnread, RALNEDORMessage_User_Action.CompareEntityTypeAndEmpidAndComputerName()) == null);
                    addToStatisticsLV(null, compName, RALNEDORMessageEntity.SendingType.BlindCarbonCopy, readMsg);
                }
            }
        }
        /// <summary>
        /// Adds one row to the Status list chosen by sendingType. Entries with no employee id of at
        /// least 1 and no computer name are ignored. A given empid is looked up in a sorted copy of
        /// the shared employee list: if found, the row shows the name and "Employee", and an
        /// unknown id adds nothing. Without an empid, the computer name is shown with "Computer".
        /// The third column is "Read" or "Unread".
        /// </summary>
        private void addToStatisticsLV(int? empid, string compName, RALNEDORMessageEntity.SendingType sendingType, bool readMsg)
        {
            if ((!empid.HasValue || empid.Value < 1) && string.IsNullOrEmpty(compName))
                return;
            string[] lviStrs = new string[3];
            List<Employee> tempEmpList = null;
            lock (RALNEDORMessageDataHandler.DataHandler.empList_lockObj)
            {
                // The list is copied under its lock and the copy is sorted, so the shared list is
                // neither held nor reordered during the search.
                tempEmpList = ValneVo.getNewList(RALNEDORMessageDataHandler.DataHandler.EmpList);
            }
            ValneVo.Sort(ref tempEmpList, Employee.CompareEmpid());
            bool found = false;
            if (empid != null)
            {
                Employee tempEmp = ValneVo.SearchList_GetFirstMatching(new Employee(empid.Value), tempEmpList, Employee.CompareEmpid());
                if (tempEmp != null)
                {
                    found = true;
                    lviStrs[0] = tempEmp.getProName();
                    lviStrs[1] = "Employee";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(compName))
                {
                    found = true;
                    lviStrs[0] = compName;
                    lviStrs[1] = "Computer";
                }
            }
            if (!found)
                return;
            lviStrs[2] = (readMsg ? "Read" : "Unread");
            ListViewItem lvi = new ListViewItem(lviStrs);
            NORMETOListView lv = null;
            if (sendingType.Equals(RALNEDORMessageEntity.SendingType.To))
                lv = toLV;
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.CarbonCopy))
                lv = ccLV;
            else if (sendingType.Equals(RALNEDORMessageEntity.SendingType.BlindCarbonCopy))
                lv = bccLV;
            lv.Items.Add(lvi);
        }
        /// <summary>
        /// Redraws msgLv for the current page of mailMsgList. The ids of checked items are
        /// collected before the list is cleared, so those checks survive the redraw. With
        /// resetDisplayRange, the page becomes the first one: 250 messages give 0-99, 40 give 0-39,
        /// and none give 0 to -1, a range of length zero. Items are built first and then added
        /// inside one UI call, and afterwards the range text, the action buttons and the select-all
        /// caption are updated.
        /// </summary>
        private void reloadMsgLV(bool resetDisplayRange)
        {
            List<long> checkedMsgIdList = getCheckedRALNEDORMessagesIdsInMsgLV();
            List<ListViewItem> lviList = null;
            UIHelper.UIThreadInvokeSync(this, delegate
            {
                msgLv.Items.Clear();
            });
            // Sorted so getMsgLvi can search it with NORMETOLong.CompareNormal.
            ValneVo.Sort(ref checkedMsgIdList, NORMETOLong.CompareNormal());

            if (resetDisplayRange)
            {
                mailMsgList_displayedStartIndex = 0;
                int count = ValneVo.getCount(mailMsgList);
                if (count >= maxMsgDisplayCount)
                    mailMsgList_displayedEndIndex = maxMsgDisplayCount - 1;
                else
                    mailMsgList_displayedEndIndex = count - 1;
            }
            // Length is end - start + 1, for example 199 - 100 + 1 = 100.
            List<RALNEDORMessage> ralnedorMsgsList = ValneVo.GetRange(mailMsgList, mailMsgList_displayedStartIndex, mailMsgList_displayedEndIndex - mailMsgList_displayedStartIndex + 1);
            if (ValneVo.NotNullOrEmpty(ralnedorMsgsList))
            {
                for (int i = 0; i < ralnedorMsgsList.Count; i++)
                {
                    RALNEDORMessage ralnedorMsg = ralnedorMsgsList[i];
                    ListViewItem lvi = getMsgLvi(ralnedorMsg, checkedMsgIdList);
                    ValneVo.Add(ref lviList, lvi);
                }
            }
            refreshMsgDisplayRangeUi();
            if (ValneVo.NotNullOrEmpty(lviList))
            {
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    for (int i = 0; i < lviList.Count; i++)
                    {
                        ListViewItem lvi = lviList[i];
                        msgLv.Items.Add(lvi);
                    }
                });
            }
            List<RALNEDORMessage> checkedMsgList = getCheckedRALNEDORMessagesInMsgLV();
            setMessagesTpUi(checkedMsgList);
            updateSelectAllBtn();
        }
        /// <summary>
        /// Shows the displayed range as one-based "start-end, total", for example "101-200, 250"
        /// for indices 100-199 of 250. An empty result shows a no-match message instead. The back
        /// button is enabled when the page does not start at 0, and the forward button when it ends
        /// before the last message.
        /// </summary>
        private void refreshMsgDisplayRangeUi()
        {
            StringBuilder sb = new StringBuilder();
            int mailMsgList_count = ValneVo.getCount(mailMsgList);
            if (mailMsgList_count == 0)
                sb.Append("No messages matching filter");
            else
                sb.Append((mailMsgList_displayedStartIndex + 1).ToString()
                    + "-" + (mailMsgList_displayedEndIndex + 1).ToString()
                    + ", "
                    + mailMsgList_count.ToString());
            UIHelper.UIThreadInvokeSync(this, delegate
            {
                backwardBtn.Enabled = mailMsgList_displayedStartIndex > 0;
                forwardBtn.Enabled = mailMsgList_displayedEndIndex < mailMsgList_count - 1;
                viewRangeTb.Text = sb.ToString();
            });
        }
        /// <summary>
        /// Builds one msgLv row with columns for date, sender, recipients, urgency and notes. The
        /// row is checked again if its id is among the ids checked before the redraw, and it is
        /// shaded by urgency. The first column is bold when the message is an unread non-draft
        /// addressed to this user or machine. Each Tag holds the message, and other methods rely on
        /// that.
        /// </summary>
        private ListViewItem getMsgLvi(RALNEDORMessage ralnedorMsg, List<long> checkedMsgIds)
        {
            if (ralnedorMsg == null)
                return null;
            bool shouldCheck = false;
            if (ralnedorMsg.id.HasValue)
            {
                long checkOne = ValneVo.SearchList_GetFirstMatching(ralnedorMsg.id.Value, checkedMsgIds, NORMETOLong.CompareNormal());
                // The search result counts as a match only when it is greater than zero.
                if (checkOne > 0)
                    shouldCheck = true;
            }
            RALNEDORMessageRules rules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, ralnedorMsg);
            string[] lviStrs = new string[5];
            DateTime dateTime1 = DateTime.MinValue;
            // The first date present among sent, created, last-modified date-time and
            // last-modified date is used; with none of them the row shows DateTime.MinValue.
            if (ralnedorMsg.sentDate.HasValue)
                dateTime1 = ralnedorMsg.sentDate.Value;
            else if (ralnedorMsg.createdDateTime.HasValue)
                dateTime1 = ralnedorMsg.createdDateTime.Value;
            else if (ralnedorMsg.lastModifiedDateTime.HasValue)
                dateTime1 = ralnedorMsg.lastModifiedDateTime.Value;
            else if (ralnedorMsg.lastModifiedDate.HasValue)
                dateTime1 = ralnedorMsg.lastModifiedDate.Value;
            // 12-hour format: a message sent at 14:05 shows as "hh" 02 with the afternoon
            // designator appended.
            lviStrs[0] = dateTime1.ToString("yyyy/MM/dd hh:mmtt");
            List<RALNEDORMessageEntity> ralnedorMsgEntSendingList = null;
            if (ralnedorMsg.generateSendingEntity() != null)
                ValneVo.Add(ref ralnedorMsgEntSendingList, ralnedorMsg.generateSendingEntity());
            lviStrs[1] = RALNEDORMessageEntity.printListOf(ralnedorMsgEntSendingList);
            List<RALNEDORMessageEntity> ralnedorMsgEntReceivingList = ralnedorMsg.generateReceivingEntityList();
            // Unless the viewer is a master admin or the sender, BCC recipients other than the
            // viewer's own employee id are removed from the recipients column. The i-- after
            // RemoveAt keeps the loop from skipping the next entry.
            if (!rules.isMasterAdmin && !rules.isFromMeOrMyMachine)
            {
                RALNEDORMessageEntity ralnedorMsgEnt;
                for (int i = 0; i < ralnedorMsgEntReceivingList.Count; i++)
                {
                    ralnedorMsgEnt = ralnedorMsgEntReceivingList[i];
                    if (ralnedorMsgEnt.sendingType == RALNEDORMessageEntity.SendingType.BlindCarbonCopy && ralnedorMsgEnt.empid != rules.empid)
                    {
                        ralnedorMsgEntReceivingList.RemoveAt(i);
                        i--;
                    }
                }
            }
            lviStrs[2] = RALNEDORMessageEntity.printListOf(ralnedorMsgEntReceivingList);
            Color? backgroundColor = null;
            // Urgency 1, 2 and 3 get Low, Medium and High with a colour. Any other value leaves
            // the column empty and the row unshaded.
            switch (ralnedorMsg.urgency)
            {
                case 1:
                    backgroundColor = Color.LightGreen;
                    lviStrs[3] = "Low";
                    break;
                case 2:
                    backgroundColor = Color.LightYellow;
                    lviStrs[3] = "Medium";
                    break;
                case 3:
                    backgroundColor = Color.LightSalmon;
                    lviStrs[3] = "High";
                    break;
                default:
                    lviStrs[3] = string.Empty;
                    break;
            }
            lviStrs[4] = ralnedorMsg.notes;
            ListViewItem lvi = new ListViewItem(lviStrs);
            if (backgroundColor != null)
                lvi.BackColor = backgroundColor.Value;
            if (ralnedorMsg.unreadToMeOrMyMachine == true && ralnedorMsg.isDraft == false)
                lvi.SubItems[0].Font = new Font(lvi.SubItems[1].Font, lvi.SubItems[1].Font.Style | FontStyle.Bold);
            lvi.Tag = ralnedorMsg;
            lvi.Checked = shouldCheck;
            return lvi;
        }
        /// <summary>
        /// Returns the message of the first selected msgLv row, or null when nothing is selected or
        /// the Tag is not a message.
        /// </summary>
        private RALNEDORMessage getOneSelRALNEDORMesageInMsgLV()
        {
            if (msgLv.SelectedItems.Count < 1)
                return null;
            ListViewItem lvi = msgLv.SelectedItems[0];
            if (lvi.Tag == null)
                return null;
            if (!(lvi.Tag is RALNEDORMessage))
                return null;
            return (RALNEDORMessage)lvi.Tag;
        }
        /// <summary>
        /// Collects the messages of checked rows inside one UI call. It returns null, not an empty
        /// list, when none are checked.
        /// </summary>
        private List<RALNEDORMessage> getCheckedRALNEDORMessagesInMsgLV()
        {
            List<RALNEDORMessage> checkedMsgList = new List<RALNEDORMessage>();
            UIHelper.UIThreadInvokeSync(this, delegate
            {
                for (int i = 0; i < msgLv.Items.Count; i++)
                {
                    if (msgLv.Items[i] == null)
                        continue;
                    ListViewItem lvi = msgLv.Items[i];
                    if (lvi.Tag == null)
                        continue;
                    if (!lvi.Checked)
                        continue;
                    if (!(lvi.Tag is RALNEDORMessage))
                        continue;
                    checkedMsgList.Add((RALNEDORMessage)lvi.Tag);
                }
            });
            if (ValneVo.NotNullOrEmpty(checkedMsgList))
                return checkedMsgList;
            return null;
        }
        /// <summary>
        /// Like getCheckedRALNEDORMessagesInMsgLV but returns ids, skipping unsaved messages. It
        /// returns null for an empty list view or when nothing usable is checked.
        /// </summary>
        private List<long> getCheckedRALNEDORMessagesIdsInMsgLV()
        {
            int msgLv_Items_Count = 0;
            UIHelper.UIThreadInvokeSync(this, delegate
            {
                msgLv_Items_Count = msgLv.Items.Count;
            });
            if (msgLv_Items_Count < 1)
                return null;
            List<long> checkedMsgIdList = new List<long>();
            UIHelper.UIThreadInvokeSync(this, delegate
            {
                for (int i = 0; i < msgLv.Items.Count; i++)
                {
                    if (msgLv.Items[i] == null)
                        continue;
                    ListViewItem lvi = msgLv.Items[i];
                    if (lvi.Tag == null)
                        continue;
                    if (!lvi.Checked)
                        continue;
                    if (!(lvi.Tag is RALNEDORMessage))
                        continue;
                    RALNEDORMessage ralnedorMsg = (RALNEDORMessage)lvi.Tag;
                    if (!ralnedorMsg.id.HasValue)
                        continue;
                    checkedMsgIdList.Add(ralnedorMsg.id.Value);
                }
            });
            if (ValneVo.NotNullOrEmpty(checkedMsgIdList))
                return checkedMsgIdList;
            return null;
        }
        /// <summary>
        /// Enables the action buttons from the checked messages. With exactly one, both delete
        /// buttons depend on the rules' isNew flag, and Restore needs the Trash view. With none or
        /// several, the buttons are enabled exactly when something is checked, and Restore also
        /// needs the Trash view.
        /// </summary>
        private void setMessagesTpUi(List<RALNEDORMessage> ralnedorMsgList)
        {
            bool listReady = ValneVo.NotNullOrEmpty(ralnedorMsgList);
            bool oneRALNEDORMsg = false;
            if (listReady)
                oneRALNEDORMsg = (ralnedorMsgList.Count == 1);
            RALNEDORMessageRules msgRules = null;
            if (oneRALNEDORMsg)
            {
                msgRules = RALNEDORMessageRules.getRALNEDORMessageRules(RALNEDORMessageThread.ThreadType.Mail, null, ralnedorMsgList[0]);
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    deleteForMeMsgBtn.Enabled = !msgRules.isNew;
                    deleteForMyMachineMsgBtn.Enabled = !msgRules.isNew;
                    restoreMsgBtn.Enabled = viewMyTrashRadBtn.Checked;
                });
            }
            else
            {
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    deleteForMeMsgBtn.Enabled = listReady;
                    deleteForMyMachineMsgBtn.Enabled = listReady;
                    restoreMsgBtn.Enabled = viewMyTrashRadBtn.Checked && listReady;
                });
            }
        }
        /// <summary>
        /// Sets the caption to "Deselect All" if any message row is checked, otherwise to "Select
        /// All". selectAllBtn_Click reads this caption to decide what to do, so the caption holds
        /// the toggle state.
        /// </summary>
        private void updateSelectAllBtn()
        {
            UIHelper.UIThreadInvokeSync(this, delegate
            {
                for (int i = 0; i < msgLv.Items.Count; i++)
                {
                    if (msgLv.Items[i] == null)
                        continue;
                    ListViewItem lvi = msgLv.Items[i];
                    if (lvi.Tag == null)
                        continue;
                    if (!(lvi.Tag is RALNEDORMessage))
                        continue;
                    if (lvi.Checked)
                    {
                        selectAllBtn.Text = "Deselect All";
                        return;
                    }
                }
                selectAllBtn.Text = "Select All";
            });
        }
        #endregion

        #region EVENTS
        /// <summary>
        /// Reacts to the user switching tabs. It detaches itself while it runs, so a reload or tab
        /// change inside does not call it again. Compose marks the current message read and reloads
        /// if that changed anything, Status rebuilds the recipient lists, and Messages reloads the
        /// list.
        /// </summary>
        private void msgTabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            msgTabCtrl.SelectedIndexChanged -= msgTabCtrl_SelectedIndexChanged;
            if (msgTabCtrl.SelectedTab == composeTP)
            {
                if (RALNEDORMessage.setRead(selRalnedorMsg))
                {
                    messageTp_reload();
                }
            }
            else if (msgTabCtrl.SelectedTab == statusTP)
            {
                reloadStatisticsLVs();
            }
            else if (msgTabCtrl.SelectedTab == messagesTP)
                messageTp_reload();
            msgTabCtrl.SelectedIndexChanged += msgTabCtrl_SelectedIndexChanged;
        }
        #region MESSAGE TP
        #region BUTTON CLICKS
        /// <summary>
        /// Deletes every checked message this user may delete, suppressing the per-message reload
        /// and new message. It reloads once if anything was deleted, and starts a new message when
        /// the one open in Compose was among those deleted.
        /// </summary>
        private void deleteMsgBtn_Click(object sender, EventArgs e)
        {
            List<RALNEDORMessage> checkedMsgList = getCheckedRALNEDORMessagesInMsgLV();
            if (!ValneVo.NotNullOrEmpty(checkedMsgList))
                return;

            bool anyChanges = false;
            bool currentSelectedRalnedorMsgDeleted = false;
            foreach (RALNEDORMessage ralnedorMsg in checkedMsgList)
            {
                bool result = deleteRALNEDORMessage(ralnedorMsg, false, false);
                if (result == true)
                {
                    anyChanges = true;
                    // The check stops once a match is found, and messages are compared by id.
                    if (selRalnedorMsg != null && currentSelectedRalnedorMsgDeleted == false && selRalnedorMsg.id.HasValue && ralnedorMsg.id.HasValue)
                        currentSelectedRalnedorMsgDeleted = selRalnedorMsg.id.Value.Equals(ralnedorMsg.id.Value);
                }
            }
            if (anyChanges)
            {
                messageTp_reload();
                if (currentSelectedRalnedorMsgDeleted)
                    newRALNEDORMessage();
            }
        }
        /// <summary>
        /// Records a Deleted action for the current employee on each checked message, then reloads
        /// once. It needs at least one row and an employee id of at least 1. If an action cannot be
        /// built, it throws after the earlier actions have already been inserted.
        /// </summary>
        private void deleteForMeMsgBtn_Click(object sender, EventArgs e)
        {
            int myEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
            if (msgLv.Items.Count < 1 || myEmpid < 1)
                return;
            List<RALNEDORMessage> checkedMsgList = getCheckedRALNEDORMessagesInMsgLV();
            if (!ValneVo.NotNullOrEmpty(checkedMsgList))
                return;
            bool success = false;
            RALNEDORMessage_User_Action tempAction = null;
            foreach (RALNEDORMessage ralnedorMsg in checkedMsgList)
            {
                tempAction = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, ralnedorMsg.sourceTableNumber, ralnedorMsg.id, myEmpid, RALNEDORMessage_User_Action.ActionType.Deleted, out success);
                if (success == false)
                {
                    throw new Exception();
                }
                tempAction.sqlInsert<RALNEDORMessage_User_Action>(true);
            }
            messageTp_reload();
        }
        /// <summary>
        /// Same as deleteForMeMsgBtn_Click, but each Deleted action is recorded for this machine's
        /// host name.
        /// </summary>
        private void deleteForMyMachineMsgBtn_Click(object sender, EventArgs e)
        {
            string machine_name = NORMETOAdmin.getHostName();
            if (msgLv.Items.Count < 1 || string.IsNullOrEmpty(machine_name))
                return;
            List<RALNEDORMessage> checkedMsgList = getCheckedRALNEDORMessagesInMsgLV();
            if (!ValneVo.NotNullOrEmpty(checkedMsgList))
                return;
            bool success = false;
            RALNEDORMessage_User_Action tempAction = null;
            foreach (RALNEDORMessage ralnedorMsg in checkedMsgList)
            {
                tempAction = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, ralnedorMsg.sourceTableNumber, ralnedorMsg.id, machine_name, RALNEDORMessage_User_Action.ActionType.Deleted, out success);
                if (success == false)
                {
                    throw new Exception();
                }
                tempAction.sqlInsert<RALNEDORMessage_User_Action>(true);
            }
            messageTp_reload();
        }
        /// <summary>
        /// Removes the Deleted actions of the checked messages, which brings them back out of
        /// Trash. In Trash one of the recipient boxes is always checked: To My Employee removes the
        /// employee's action, and otherwise the machine's. The actions are collected in a sorted
        /// list and removed in one handler.delete call, followed by a reload.
        /// </summary>
        private void restoreMsgBtn_Click(object sender, EventArgs e)
        {
            int myEmpid = NORMETOAdmin.Admin.getCurrentEmpid();
            string machine_name = NORMETOAdmin.getHostName(true);
            // Nothing is done when there are no rows, or when neither an employee id nor a host
            // name is available.
            if (msgLv.Items.Count < 1 || ((myEmpid < 1 && string.IsNullOrEmpty(machine_name))))
                return;
            List<RALNEDORMessage> checkedMsgList = getCheckedRALNEDORMessagesInMsgLV();
            if (!ValneVo.NotNullOrEmpty(checkedMsgList))
                return;
            List<RALNEDORMessage_User_Action> ralnedorMsgUsrActDeleteList = null;
            bool success = false;
            foreach (RALNEDORMessage ralnedorMsg in checkedMsgList)
            {
                RALNEDORMessage_User_Action tempAction = null;
                if (viewToMeOnlyCB.Checked)
                {
                    tempAction = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, ralnedorMsg.sourceTableNumber, ralnedorMsg.id, myEmpid, RALNEDORMessage_User_Action.ActionType.Deleted, out success);
                    if (success == false)
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    tempAction = new RALNEDORMessage_User_Action(RALNEDORMessageThread.ThreadType.Mail, ralnedorMsg.sourceTableNumber, ralnedorMsg.id, machine_name, RALNEDORMessage_User_Action.ActionType.Deleted, out success);
                    if (success == false)
                    {
                        throw new Exception();
                    }
                }
                // Inserted sorted by message table number, message id, entity type, employee id
                // and computer name, so the list is ordered for the batch delete.
                ValneVo.InsertIntoSortedList(ref ralnedorMsgUsrActDeleteList, tempAction, RALNEDORMessage_User_Action.CompareMessageTableNumberAndMessageIdAndEntityTypeAndEmpidAndComputerName());
            }
            if (!ValneVo.NotNullOrEmpty(ralnedorMsgUsrActDeleteList))
                return;
            RALNEDORMessage_User_Action.ObjSqlHandler handler = new RALNEDORMessage_User_Action.ObjSqlHandler(RALNEDORMessageThread.ThreadType.Mail);
            handler.delete(ralnedorMsgUsrActDeleteList);
            messageTp_reload();
        }
        /// <summary>
        /// Checks or unchecks every message row according to the current caption, then recomputes
        /// the caption.
        /// </summary>
        private void selectAllBtn_Click(object sender, EventArgs e)
        {
            if (msgLv.Items.Count < 1)
                return;
            bool check = selectAllBtn.Text.Equals("Select All");
            for (int i = 0; i < msgLv.Items.Count; i++)
            {
                ListViewItem lvi = msgLv.Items[i];
                if (lvi.Tag == null || !(lvi.Tag is RALNEDORMessage))
                    continue;
                lvi.Checked = check;
            }
            updateSelectAllBtn();
        }
        #endregion
        /// <summary>
        /// Runs for each view radio button. Switching also fires it for the button being unchecked,
        /// which returns early, so each switch reloads once. It hides the buttons and boxes that do
        /// not apply to the chosen view. In Trash it checks To My Employee if neither recipient box
        /// is checked, because getFilterBasedOnUi and restoreMsgBtn_Click each need one identity
        /// there.
        /// </summary>
        private void viewRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null && sender is RadioButton)
            {
                RadioButton rad = (RadioButton)sender;
                if (!rad.Checked)
                    return;
            }
            // All action buttons start disabled, and setMessagesTpUi enables them again after the
            // reload draws rows.
            deleteForMeMsgBtn.Enabled = deleteForMyMachineMsgBtn.Enabled = restoreMsgBtn.Enabled = false;
            deleteForMeMsgBtn.Visible = deleteForMyMachineMsgBtn.Visible = (viewInboxRadBtn.Checked || viewSentRadBtn.Checked || viewDraftRadBtn.Checked);
            restoreMsgBtn.Visible = viewMyTrashRadBtn.Checked;
            viewUnreadCB.Visible = viewInboxRadBtn.Checked;
            allUnreadIgnoreDateCb.Visible = (viewInboxRadBtn.Checked && viewUnreadCB.Checked);
            viewToMeOnlyCB.Visible = viewToMyMachineOnlyCB.Visible = (viewInboxRadBtn.Checked || viewMyTrashRadBtn.Checked);
            if (viewMyTrashRadBtn.Checked)
            {
                if (viewToMeOnlyCB.Checked == false && viewToMyMachineOnlyCB.Checked == false)
                {
                    viewToMeOnlyCB.CheckedChanged -= viewToMeOnlyCB_CheckedChanged;
                    viewToMeOnlyCB.Checked = true;
                    viewToMeOnlyCB.CheckedChanged += viewToMeOnlyCB_CheckedChanged;
                }
            }
            messageTp_reload();
        }
        /// <summary>
        /// Keeps the two recipient boxes from both being checked: checking this one unchecks the
        /// other, with its handler detached. In Trash it also refuses to leave both unchecked. For
        /// example, unchecking this box while the machine box is off re-checks it and skips the
        /// reload, since the filter is unchanged.
        /// </summary>
        private void viewToMeOnlyCB_CheckedChanged(object sender, EventArgs e)
        {
            bool reload = true;
            if (viewToMeOnlyCB.Checked == false && viewToMyMachineOnlyCB.Checked == false && viewMyTrashRadBtn.Checked)
            {
                viewToMeOnlyCB.CheckedChanged -= viewToMeOnlyCB_CheckedChanged;
                viewToMeOnlyCB.Checked = true;
                viewToMeOnlyCB.CheckedChanged += viewToMeOnlyCB_CheckedChanged;
                reload = false;
            }
            else if (viewToMeOnlyCB.Checked == true && viewToMyMachineOnlyCB.Checked == true)
            {
                viewToMyMachineOnlyCB.CheckedChanged -= viewToMyMachineOnlyCB_CheckedChanged;
                viewToMyMachineOnlyCB.Checked = false;
                viewToMyMachineOnlyCB.CheckedChanged += viewToMyMachineOnlyCB_CheckedChanged;
            }
            if (reload == true)
                messageTp_reload();
        }
        /// <summary>
        /// Mirror of viewToMeOnlyCB_CheckedChanged with the two boxes' roles swapped.
        /// </summary>
        private void viewToMyMachineOnlyCB_CheckedChanged(object sender, EventArgs e)
        {
            bool reload = true;
            if (viewToMeOnlyCB.Checked == false && viewToMyMachineOnlyCB.Checked == false && viewMyTrashRadBtn.Checked)
            {
                viewToMyMachineOnlyCB.CheckedChanged -= viewToMyMachineOnlyCB_CheckedChanged;
                viewToMyMachineOnlyCB.Checked = true;
                viewToMyMachineOnlyCB.CheckedChanged += viewToMyMachineOnlyCB_CheckedChanged;
                reload = false;
            }
            else if (viewToMyMachineOnlyCB.Checked == true && viewToMeOnlyCB.Checked == true)
            {
                viewToMeOnlyCB.CheckedChanged -= viewToMeOnlyCB_CheckedChanged;
                viewToMeOnlyCB.Checked = false;
                viewToMeOnlyCB.CheckedChanged += viewToMeOnlyCB_CheckedChanged;
            }
            if (reload == true)
                messageTp_reload();
        }
        /// <summary>
        /// Shows the ignore-date box only while Unread Only is checked, and checks it each time
        /// Unread Only is turned on. Turning Unread Only off hides the box but keeps its value.
        /// </summary>
        private void viewUnreadCB_CheckedChanged(object sender, EventArgs e)
        {
            allUnreadIgnoreDateCb.Visible = viewUnreadCB.Checked;
            if (viewUnreadCB.Checked)
            {
                allUnreadIgnoreDateCb.CheckedChanged -= allUnreadIgnoreDateCb_CheckedChanged;
                allUnreadIgnoreDateCb.Checked = true;
                allUnreadIgnoreDateCb.CheckedChanged += allUnreadIgnoreDateCb_CheckedChanged;
            }
            messageTp_reload();
        }
        private void fromEmpCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            messageTp_reload();
        }
        private void toEmpCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            messageTp_reload();
        }
        private void allUnreadIgnoreDateCb_CheckedChanged(object sender, EventArgs e)
        {
            messageTp_reload();
        }
        private void startDateCb_CheckedChanged(object sender, EventArgs e)
        {
            // The picker is usable only while its box is checked, matching the rule that
            // getFilterBasedOnUi reads the date only then.
            startDateDtp.Enabled = startDateCb.Checked;
            messageTp_reload();
        }
        /// <summary>
        /// Reloads only when the picker differs from the value at the last reload, so tabbing
        /// through without a change does nothing. The baseline is updated before the reload.
        /// </summary>
        private void startDateDtp_Leave(object sender, EventArgs e)
        {
            if (lastStartDateValue.HasValue && !startDateDtp.Value.Equals(lastStartDateValue.Value))
            {
                lastStartDateValue = startDateDtp.Value;
                messageTp_reload();
            }
        }
        private void endDateCb_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as startDateCb_CheckedChanged, for the end date.
            endDateDtp.Enabled = endDateCb.Checked;
            messageTp_reload();
        }
        private void endDateDtp_Leave(object sender, EventArgs e)
        {
            // Same as startDateDtp_Leave, for the end picker.
            if (lastEndDateValue.HasValue && !endDateDtp.Value.Equals(lastEndDateValue.Value))
            {
                lastEndDateValue = endDateDtp.Value;
                messageTp_reload();
            }
        }
        private void refresh_btn_Click(object sender, EventArgs e)
        {
            messageTp_reload();
        }
        /// <summary>
        /// Moves one page back, with the start floored at 0 and the end capped at the last message.
        /// For example, with 250 messages showing 200-249, the new range is 100-199.
        /// </summary>
        private void backwardBtn_Click(object sender, EventArgs e)
        {
            if (mailMsgList_displayedStartIndex == 0)
                return;
            int mailMsgList_count = ValneVo.getCount(mailMsgList);
            if (mailMsgList_displayedStartIndex - maxMsgDisplayCount >= 0)
                mailMsgList_displayedStartIndex -= maxMsgDisplayCount;
            else
                mailMsgList_displayedStartIndex = 0;
            if (mailMsgList_displayedStartIndex + (maxMsgDisplayCount - 1) <= mailMsgList_count - 1)
                mailMsgList_displayedEndIndex = mailMsgList_displayedStartIndex + (maxMsgDisplayCount - 1);
            else
                mailMsgList_displayedEndIndex = mailMsgList_count - 1;
            reloadMsgLV(false);
        }
        /// <summary>
        /// Moves one page forward, with the end capped at the last message. For example, with 250
        /// messages showing 100-199, the start becomes 200 and the end becomes min(299, 249) = 249.
        /// </summary>
        private void forwardBtn_Click(object sender, EventArgs e)
        {
            int mailMsgList_count = ValneVo.getCount(mailMsgList);
            if (mailMsgList_displayedEndIndex >= mailMsgList_count - 1)
                return;
            mailMsgList_displayedStartIndex += maxMsgDisplayCount;
            if (mailMsgList_displayedEndIndex + maxMsgDisplayCount <= mailMsgList_count - 1)
                mailMsgList_displayedEndIndex += maxMsgDisplayCount;
            else
                mailMsgList_displayedEndIndex = mailMsgList_count - 1;
            reloadMsgLV(false);
        }
        /// <summary>
        /// The local selRalnedorMsg hides the field of the same name. The field is set inside
        /// loadRALNEDORMessage.
        /// </summary>
        private void msgLV_DoubleClick(object sender, EventArgs e)
        {
            // sqlSelect is called on the listed object before it is loaded, as
            // threadMsgLV_SelectedIndexChanged also does.
            RALNEDORMessage selRalnedorMsg = getOneSelRALNEDORMesageInMsgLV();
            if (selRalnedorMsg == null)
                return;
            selRalnedorMsg.sqlSelect<RALNEDORMessage>();
            loadRALNEDORMessage(selRalnedorMsg, true, true, true);
        }
        /// <summary>
        /// Recomputes the action buttons and the select-all caption each time a row's check state
        /// changes.
        /// </summary>
        private void msgLV_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            List<RALNEDORMessage> checkedMsgList = getCheckedRALNEDORMessagesInMsgLV();
            setMessagesTpUi(checkedMsgList);
            updateSelectAllBtn();
        }
        #endregion
        #endregion

        #region Dispose Method

        //Override dispose method
        protected override void Dispose(bool disposing)
        {
            // Standard Form disposal: the designer container is disposed only on an explicit
            // Dispose, then the base class disposes the controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout and event wiring. The Compose tab holds the compose control and
        /// threadMsgLV in a split container, the Status tab holds the three recipient lists, and
        /// the Messages tab holds the action buttons, the View box and the checkbox list msgLv. The
        /// checked states set here for Inbox, Unread Only and both date boxes are the starting
        /// point. loadMode replaces the date boxes on first load, and a start mode replaces the
        /// others.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RALNEDORMessageViewer));
            this.msgTabCtrl = new System.Windows.Forms.TabControl();
            this.composeTP = new System.Windows.Forms.TabPage();
            this.panelScrolledBottom1 = new ElteVel.PanelScrolledBottom();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.msgViewUserCtrl = new normeto.libs.Messaging.RALNEDORMailMessageViewer_Compose();
            this.threadMsgLV = new System.Windows.Forms.ListView();
            this.messageDescCol = new System.Windows.Forms.ColumnHeader();
            this.statusTP = new System.Windows.Forms.TabPage();
            this.cannotViewLbl = new System.Windows.Forms.Label();
            this.bccLV = new normeto.libs.NORMETOListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.ccLV = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.bcc2Lbl = new System.Windows.Forms.Label();
            this.cc2Lbl = new System.Windows.Forms.Label();
            this.to2Lbl = new System.Windows.Forms.Label();
            this.toLV = new normeto.libs.NORMETOListView();
            this.entityNameColumn = new System.Windows.Forms.ColumnHeader();
            this.entityTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.unreadColumn = new System.Windows.Forms.ColumnHeader();
            this.messagesTP = new System.Windows.Forms.TabPage();
            this.refresh_btn = new System.Windows.Forms.Button();
            this.deleteForMyMachineMsgBtn = new System.Windows.Forms.Button();
            this.restoreMsgBtn = new System.Windows.Forms.Button();
            this.deleteForMeMsgBtn = new System.Windows.Forms.Button();
            this.selectAllBtn = new System.Windows.Forms.Button();
            this.viewGB = new normeto.libs.NORMETOGroupBox();
            this.viewRangeTb = new System.Windows.Forms.TextBox();
            this.backwardBtn = new System.Windows.Forms.Button();
            this.forwardBtn = new System.Windows.Forms.Button();
            this.endDateCb = new normeto.libs.NORMETOCheckBox();
            this.endDateLbl = new System.Windows.Forms.Label();
            this.endDateDtp = new System.Windows.Forms.DateTimePicker();
            this.startDateCb = new normeto.libs.NORMETOCheckBox();
            this.startDateLbl = new System.Windows.Forms.Label();
            this.startDateDtp = new System.Windows.Forms.DateTimePicker();
            this.allUnreadIgnoreDateCb = new normeto.libs.NORMETOCheckBox();
            this.viewMyTrashRadBtn = new System.Windows.Forms.RadioButton();
            this.viewToMyMachineOnlyCB = new normeto.libs.NORMETOCheckBox();
            this.viewToMeOnlyCB = new normeto.libs.NORMETOCheckBox();
            this.viewDraftRadBtn = new System.Windows.Forms.RadioButton();
            this.viewSentRadBtn = new System.Windows.Forms.RadioButton();
            this.viewInboxRadBtn = new System.Windows.Forms.RadioButton();
            this.viewUnreadCB = new normeto.libs.NORMETOCheckBox();
            this.msgLv = new normeto.libs.NORMETOListView();
            this.dateColumn = new System.Windows.Forms.ColumnHeader();
            this.fromColumn = new System.Windows.Forms.ColumnHeader();
            this.toColumn = new System.Windows.Forms.ColumnHeader();
            this.urgencyColumn = new System.Windows.Forms.ColumnHeader();
            this.notesColumn = new System.Windows.Forms.ColumnHeader();
            this.msgTabCtrl.SuspendLayout();
            this.composeTP.SuspendLayout();
            this.panelScrolledBottom1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusTP.SuspendLayout();
            this.messagesTP.SuspendLayout();
            this.viewGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // msgTabCtrl
            // 
            this.msgTabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.msgTabCtrl.Controls.Add(this.composeTP);
            this.msgTabCtrl.Controls.Add(this.statusTP);
            this.msgTabCtrl.Controls.Add(this.messagesTP);
            this.msgTabCtrl.Location = new System.Drawing.Point(0, 3);
            this.msgTabCtrl.Name = "msgTabCtrl";
            this.msgTabCtrl.SelectedIndex = 0;
            this.msgTabCtrl.Size = new System.Drawing.Size(1008, 442);
            this.msgTabCtrl.TabIndex = 1;
            this.msgTabCtrl.SelectedIndexChanged += new System.EventHandler(this.msgTabCtrl_SelectedIndexChanged);
            // 
            // composeTP
            // 
            this.composeTP.Controls.Add(this.panelScrolledBottom1);
            this.composeTP.Location = new System.Drawing.Point(4, 22);
            this.composeTP.Name = "composeTP";
            this.composeTP.Padding = new System.Windows.Forms.Padding(3);
            this.composeTP.Size = new System.Drawing.Size(1000, 416);
            this.composeTP.TabIndex = 0;
            this.composeTP.Text = "Compose";
            this.composeTP.UseVisualStyleBackColor = true;
            // 
            // panelScrolledBottom1
            // 
            this.panelScrolledBottom1.AutoScroll = true;
            this.panelScrolledBottom1.Controls.Add(this.splitContainer1);
            this.panelScrolledBottom1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScrolledBottom1.Location = new System.Drawing.Point(3, 3);
            this.panelScrolledBottom1.Name = "panelScrolledBottom1";
            this.panelScrolledBottom1.Size = new System.Drawing.Size(994, 410);
            this.panelScrolledBottom1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.msgViewUserCtrl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.threadMsgLV);
            this.splitContainer1.Size = new System.Drawing.Size(994, 410);
            this.splitContainer1.SplitterDistance = 701;
            this.splitContainer1.TabIndex = 0;
            // 
            // msgViewUserCtrl
            // 
            this.msgViewUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.msgViewUserCtrl.Location = new System.Drawing.Point(0, 0);
            this.msgViewUserCtrl.MinimumSize = new System.Drawing.Size(671, 403);
            this.msgViewUserCtrl.Name = "msgViewUserCtrl";
            this.msgViewUserCtrl.Size = new System.Drawing.Size(701, 410);
            this.msgViewUserCtrl.TabIndex = 0;
            // 
            // threadMsgLV
            // 
            this.threadMsgLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.messageDescCol});
            this.threadMsgLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.threadMsgLV.FullRowSelect = true;
            this.threadMsgLV.HideSelection = false;
            this.threadMsgLV.Location = new System.Drawing.Point(0, 0);
            this.threadMsgLV.MultiSelect = false;
            this.threadMsgLV.Name = "threadMsgLV";
            this.threadMsgLV.Size = new System.Drawing.Size(289, 410);
            this.threadMsgLV.TabIndex = 0;
            this.threadMsgLV.UseCompatibleStateImageBehavior = false;
            this.threadMsgLV.View = System.Windows.Forms.View.Details;
            this.threadMsgLV.SelectedIndexChanged += new System.EventHandler(this.threadMsgLV_SelectedIndexChanged);
            // 
            // messageDescCol
            // 
            this.messageDescCol.Text = "Conversation Messages ";
            this.messageDescCol.Width = 252;
            // 
            // statusTP
            // 
            this.statusTP.Controls.Add(this.cannotViewLbl);
            this.statusTP.Controls.Add(this.bccLV);
            this.statusTP.Controls.Add(this.ccLV);
            this.statusTP.Controls.Add(this.bcc2Lbl);
            this.statusTP.Controls.Add(this.cc2Lbl);
            this.statusTP.Controls.Add(this.to2Lbl);
            this.statusTP.Controls.Add(this.toLV);
            this.statusTP.Location = new System.Drawing.Point(4, 22);
            this.statusTP.Name = "statusTP";
            this.statusTP.Size = new System.Drawing.Size(1000, 416);
            this.statusTP.TabIndex = 2;
            this.statusTP.Text = "Status";
            this.statusTP.UseVisualStyleBackColor = true;
            // 
            // cannotViewLbl
            // 
            this.cannotViewLbl.AutoSize = true;
            this.cannotViewLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cannotViewLbl.Location = new System.Drawing.Point(290, 196);
            this.cannotViewLbl.Name = "cannotViewLbl";
            this.cannotViewLbl.Size = new System.Drawing.Size(399, 19);
            this.cannotViewLbl.TabIndex = 9;
            this.cannotViewLbl.Text = "This user cannot look at the status of this message.";
            this.cannotViewLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bccLV
            // 
            this.bccLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.bccLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.bccLV.HideSelection = false;
            this.bccLV.Location = new System.Drawing.Point(661, 27);
            this.bccLV.Name = "bccLV";
            this.bccLV.Size = new System.Drawing.Size(319, 372);
            this.bccLV.TabIndex = 8;
            this.bccLV.UseCompatibleStateImageBehavior = false;
            this.bccLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Entity Name";
            this.columnHeader4.Width = 127;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Entity Type";
            this.columnHeader5.Width = 109;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Status";
            this.columnHeader6.Width = 78;
            // 
            // ccLV
            // 
            this.ccLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ccLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.ccLV.HideSelection = false;
            this.ccLV.Location = new System.Drawing.Point(336, 27);
            this.ccLV.Name = "ccLV";
            this.ccLV.Size = new System.Drawing.Size(319, 372);
            this.ccLV.TabIndex = 7;
            this.ccLV.UseCompatibleStateImageBehavior = false;
            this.ccLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Entity Name";
            this.columnHeader1.Width = 127;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Entity Type";
            this.columnHeader2.Width = 109;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Status";
            this.columnHeader3.Width = 78;
            // 
            // bcc2Lbl
            // 
            this.bcc2Lbl.AutoSize = true;
            this.bcc2Lbl.Location = new System.Drawing.Point(658, 8);
            this.bcc2Lbl.Name = "bcc2Lbl";
            this.bcc2Lbl.Size = new System.Drawing.Size(31, 13);
            this.bcc2Lbl.TabIndex = 6;
            this.bcc2Lbl.Text = "BCC:";
            // 
            // cc2Lbl
            // 
            this.cc2Lbl.AutoSize = true;
            this.cc2Lbl.Location = new System.Drawing.Point(333, 8);
            this.cc2Lbl.Name = "cc2Lbl";
            this.cc2Lbl.Size = new System.Drawing.Size(24, 13);
            this.cc2Lbl.TabIndex = 5;
            this.cc2Lbl.Text = "CC:";
            // 
            // to2Lbl
            // 
            this.to2Lbl.AutoSize = true;
            this.to2Lbl.Location = new System.Drawing.Point(8, 8);
            this.to2Lbl.Name = "to2Lbl";
            this.to2Lbl.Size = new System.Drawing.Size(23, 13);
            this.to2Lbl.TabIndex = 4;
            this.to2Lbl.Text = "To:";
            // 
            // toLV
            // 
            this.toLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.toLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.entityNameColumn,
            this.entityTypeColumn,
            this.unreadColumn});
            this.toLV.HideSelection = false;
            this.toLV.Location = new System.Drawing.Point(11, 27);
            this.toLV.Name = "toLV";
            this.toLV.Size = new System.Drawing.Size(319, 372);
            this.toLV.TabIndex = 1;
            this.toLV.UseCompatibleStateImageBehavior = false;
            this.toLV.View = System.Windows.Forms.View.Details;
            // 
            // entityNameColumn
            // 
            this.entityNameColumn.Text = "Entity Name";
            this.entityNameColumn.Width = 127;
            // 
            // entityTypeColumn
            // 
            this.entityTypeColumn.Text = "Entity Type";
            this.entityTypeColumn.Width = 109;
            // 
            // unreadColumn
            // 
            this.unreadColumn.Text = "Status";
            this.unreadColumn.Width = 78;
            // 
            // messagesTP
            // 
            this.messagesTP.Controls.Add(this.refresh_btn);
            this.messagesTP.Controls.Add(this.deleteForMyMachineMsgBtn);
            this.messagesTP.Controls.Add(this.restoreMsgBtn);
            this.messagesTP.Controls.Add(this.deleteForMeMsgBtn);
            this.messagesTP.Controls.Add(this.selectAllBtn);
            this.messagesTP.Controls.Add(this.viewGB);
            this.messagesTP.Controls.Add(this.msgLv);
            this.messagesTP.Location = new System.Drawing.Point(4, 22);
            this.messagesTP.Name = "messagesTP";
            this.messagesTP.Padding = new System.Windows.Forms.Padding(3);
            this.messagesTP.Size = new System.Drawing.Size(1000, 416);
            this.messagesTP.TabIndex = 1;
            this.messagesTP.Text = "Messages";
            this.messagesTP.UseVisualStyleBackColor = true;
            // 
            // refresh_btn
            // 
            this.refresh_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refresh_btn.BackColor = System.Drawing.Color.Navy;
            this.refresh_btn.ForeColor = System.Drawing.Color.White;
            this.refresh_btn.Location = new System.Drawing.Point(912, 6);
            this.refresh_btn.Name = "refresh_btn";
            this.refresh_btn.Size = new System.Drawing.Size(80, 23);
            this.refresh_btn.TabIndex = 22;
            this.refresh_btn.Text = "Refresh";
            this.refresh_btn.UseVisualStyleBackColor = false;
            this.refresh_btn.Click += new System.EventHandler(this.refresh_btn_Click);
            // 
            // deleteForMyMachineMsgBtn
            // 
            this.deleteForMyMachineMsgBtn.BackColor = System.Drawing.Color.Navy;
            this.deleteForMyMachineMsgBtn.Enabled = false;
            this.deleteForMyMachineMsgBtn.ForeColor = System.Drawing.Color.White;
            this.deleteForMyMachineMsgBtn.Location = new System.Drawing.Point(103, 6);
            this.deleteForMyMachineMsgBtn.Name = "deleteForMyMachineMsgBtn";
            this.deleteForMyMachineMsgBtn.Size = new System.Drawing.Size(131, 23);
            this.deleteForMyMachineMsgBtn.TabIndex = 21;
            this.deleteForMyMachineMsgBtn.Text = "Delete For My Machine";
            this.deleteForMyMachineMsgBtn.UseVisualStyleBackColor = false;
            this.deleteForMyMachineMsgBtn.Click += new System.EventHandler(this.deleteForMyMachineMsgBtn_Click);
            // 
            // restoreMsgBtn
            // 
            this.restoreMsgBtn.BackColor = System.Drawing.Color.Navy;
            this.restoreMsgBtn.Enabled = false;
            this.restoreMsgBtn.ForeColor = System.Drawing.Color.White;
            this.restoreMsgBtn.Location = new System.Drawing.Point(240, 6);
            this.restoreMsgBtn.Name = "restoreMsgBtn";
            this.restoreMsgBtn.Size = new System.Drawing.Size(62, 23);
            this.restoreMsgBtn.TabIndex = 20;
            this.restoreMsgBtn.Text = "Restore";
            this.restoreMsgBtn.UseVisualStyleBackColor = false;
            this.restoreMsgBtn.Click += new System.EventHandler(this.restoreMsgBtn_Click);
            // 
            // deleteForMeMsgBtn
            // 
            this.deleteForMeMsgBtn.BackColor = System.Drawing.Color.Navy;
            this.deleteForMeMsgBtn.Enabled = false;
            this.deleteForMeMsgBtn.ForeColor = System.Drawing.Color.White;
            this.deleteForMeMsgBtn.Location = new System.Drawing.Point(9, 6);
            this.deleteForMeMsgBtn.Name = "deleteForMeMsgBtn";
            this.deleteForMeMsgBtn.Size = new System.Drawing.Size(88, 23);
            this.deleteForMeMsgBtn.TabIndex = 19;
            this.deleteForMeMsgBtn.Text = "Delete For Me";
            this.deleteForMeMsgBtn.UseVisualStyleBackColor = false;
            this.deleteForMeMsgBtn.Click += new System.EventHandler(this.deleteForMeMsgBtn_Click);
            // 
            // selectAllBtn
            // 
            this.selectAllBtn.BackColor = System.Drawing.Color.Navy;
            this.selectAllBtn.ForeColor = System.Drawing.Color.White;
            this.selectAllBtn.Location = new System.Drawing.Point(308, 6);
            this.selectAllBtn.Name = "selectAllBtn";
            this.selectAllBtn.Size = new System.Drawing.Size(80, 23);
            this.selectAllBtn.TabIndex = 18;
            this.selectAllBtn.Text = "Select All";
            this.selectAllBtn.UseVisualStyleBackColor = false;
            this.selectAllBtn.Click += new System.EventHandler(this.selectAllBtn_Click);
            // 
            // viewGB
            // 
            this.viewGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewGB.Controls.Add(this.viewRangeTb);
            this.viewGB.Controls.Add(this.backwardBtn);
            this.viewGB.Controls.Add(this.forwardBtn);
            this.viewGB.Controls.Add(this.endDateCb);
            this.viewGB.Controls.Add(this.endDateLbl);
            this.viewGB.Controls.Add(this.endDateDtp);
            this.viewGB.Controls.Add(this.startDateCb);
            this.viewGB.Controls.Add(this.startDateLbl);
            this.viewGB.Controls.Add(this.startDateDtp);
            this.viewGB.Controls.Add(this.allUnreadIgnoreDateCb);
            this.viewGB.Controls.Add(this.viewMyTrashRadBtn);
            this.viewGB.Controls.Add(this.viewToMyMachineOnlyCB);
            this.viewGB.Controls.Add(this.viewToMeOnlyCB);
            this.viewGB.Controls.Add(this.viewDraftRadBtn);
            this.viewGB.Controls.Add(this.viewSentRadBtn);
            this.viewGB.Controls.Add(this.viewInboxRadBtn);
            this.viewGB.Controls.Add(this.viewUnreadCB);
            this.viewGB.Location = new System.Drawing.Point(9, 35);
            this.viewGB.Name = "viewGB";
            this.viewGB.Size = new System.Drawing.Size(984, 76);
            this.viewGB.TabIndex = 17;
            this.viewGB.TabStop = false;
            this.viewGB.Text = "View";
            // 
            // viewRangeTb
            // 
            this.viewRangeTb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viewRangeTb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewRangeTb.Location = new System.Drawing.Point(669, 44);
            this.viewRangeTb.Name = "viewRangeTb";
            this.viewRangeTb.ReadOnly = true;
            this.viewRangeTb.Size = new System.Drawing.Size(277, 22);
            this.viewRangeTb.TabIndex = 25;
            // 
            // backwardBtn
            // 
            this.backwardBtn.BackColor = System.Drawing.Color.Navy;
            this.backwardBtn.Enabled = false;
            this.backwardBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backwardBtn.ForeColor = System.Drawing.Color.White;
            this.backwardBtn.Location = new System.Drawing.Point(637, 41);
            this.backwardBtn.Name = "backwardBtn";
            this.backwardBtn.Size = new System.Drawing.Size(26, 28);
            this.backwardBtn.TabIndex = 24;
            this.backwardBtn.Text = "<";
            this.backwardBtn.UseVisualStyleBackColor = false;
            this.backwardBtn.Click += new System.EventHandler(this.backwardBtn_Click);
            // 
            // forwardBtn
            // 
            this.forwardBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.forwardBtn.BackColor = System.Drawing.Color.Navy;
            this.forwardBtn.Enabled = false;
            this.forwardBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.forwardBtn.ForeColor = System.Drawing.Color.White;
            this.forwardBtn.Location = new System.Drawing.Point(952, 41);
            this.forwardBtn.Name = "forwardBtn";
            this.forwardBtn.Size = new System.Drawing.Size(26, 28);
            this.forwardBtn.TabIndex = 23;
            this.forwardBtn.Text = ">";
            this.forwardBtn.UseVisualStyleBackColor = false;
            this.forwardBtn.Click += new System.EventHandler(this.forwardBtn_Click);
            // 
            // endDateCb
            // 
            this.endDateCb.AutoSize = true;
            this.endDateCb.Checked = true;
            this.endDateCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.endDateCb.Location = new System.Drawing.Point(321, 46);
            this.endDateCb.Name = "endDateCb";
            this.endDateCb.Size = new System.Drawing.Size(15, 14);
            this.endDateCb.TabIndex = 22;
            this.endDateCb.UseVisualStyleBackColor = true;
            this.endDateCb.CheckedChanged += new System.EventHandler(this.endDateCb_CheckedChanged);
            // 
            // endDateLbl
            // 
            this.endDateLbl.AutoSize = true;
            this.endDateLbl.Location = new System.Drawing.Point(248, 46);
            this.endDateLbl.Name = "endDateLbl";
            this.endDateLbl.Size = new System.Drawing.Size(67, 13);
            this.endDateLbl.TabIndex = 21;
            this.endDateLbl.Text = "to End Date:";
            // 
            // endDateDtp
            // 
            this.endDateDtp.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.endDateDtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateDtp.Location = new System.Drawing.Point(342, 43);
            this.endDateDtp.Name = "endDateDtp";
            this.endDateDtp.Size = new System.Drawing.Size(150, 20);
            this.endDateDtp.TabIndex = 20;
            this.endDateDtp.Leave += new System.EventHandler(this.endDateDtp_Leave);
            // 
            // startDateCb
            // 
            this.startDateCb.AutoSize = true;
            this.startDateCb.Checked = true;
            this.startDateCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.startDateCb.Location = new System.Drawing.Point(70, 46);
            this.startDateCb.Name = "startDateCb";
            this.startDateCb.Size = new System.Drawing.Size(15, 14);
            this.startDateCb.TabIndex = 19;
            this.startDateCb.UseVisualStyleBackColor = true;
            this.startDateCb.CheckedChanged += new System.EventHandler(this.startDateCb_CheckedChanged);
            // 
            // startDateLbl
            // 
            this.startDateLbl.AutoSize = true;
            this.startDateLbl.Location = new System.Drawing.Point(7, 46);
            this.startDateLbl.Name = "startDateLbl";
            this.startDateLbl.Size = new System.Drawing.Size(58, 13);
            this.startDateLbl.TabIndex = 18;
            this.startDateLbl.Text = "Start Date:";
            // 
            // startDateDtp
            // 
            this.startDateDtp.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.startDateDtp.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateDtp.Location = new System.Drawing.Point(90, 43);
            this.startDateDtp.Name = "startDateDtp";
            this.startDateDtp.Size = new System.Drawing.Size(150, 20);
            this.startDateDtp.TabIndex = 17;
            this.startDateDtp.Leave += new System.EventHandler(this.startDateDtp_Leave);
            // 
            // allUnreadIgnoreDateCb
            // 
            this.allUnreadIgnoreDateCb.AutoSize = true;
            this.allUnreadIgnoreDateCb.Location = new System.Drawing.Point(582, 18);
            this.allUnreadIgnoreDateCb.Name = "allUnreadIgnoreDateCb";
            this.allUnreadIgnoreDateCb.Size = new System.Drawing.Size(126, 17);
            this.allUnreadIgnoreDateCb.TabIndex = 16;
            this.allUnreadIgnoreDateCb.Text = "Unread - Ignore Date";
            this.allUnreadIgnoreDateCb.UseVisualStyleBackColor = true;
            this.allUnreadIgnoreDateCb.Visible = false;
            this.allUnreadIgnoreDateCb.CheckedChanged += new System.EventHandler(this.allUnreadIgnoreDateCb_CheckedChanged);
            // 
            // viewMyTrashRadBtn
            // 
            this.viewMyTrashRadBtn.AutoSize = true;
            this.viewMyTrashRadBtn.Location = new System.Drawing.Point(176, 18);
            this.viewMyTrashRadBtn.Name = "viewMyTrashRadBtn";
            this.viewMyTrashRadBtn.Size = new System.Drawing.Size(69, 17);
            this.viewMyTrashRadBtn.TabIndex = 15;
            this.viewMyTrashRadBtn.Text = "My Trash";
            this.viewMyTrashRadBtn.UseVisualStyleBackColor = true;
            this.viewMyTrashRadBtn.CheckedChanged += new System.EventHandler(this.viewRadBtn_CheckedChanged);
            // 
            // viewToMyMachineOnlyCB
            // 
            this.viewToMyMachineOnlyCB.AutoSize = true;
            this.viewToMyMachineOnlyCB.Location = new System.Drawing.Point(359, 18);
            this.viewToMyMachineOnlyCB.Name = "viewToMyMachineOnlyCB";
            this.viewToMyMachineOnlyCB.Size = new System.Drawing.Size(124, 17);
            this.viewToMyMachineOnlyCB.TabIndex = 14;
            this.viewToMyMachineOnlyCB.Text = "To My Machine Only";
            this.viewToMyMachineOnlyCB.UseVisualStyleBackColor = true;
            this.viewToMyMachineOnlyCB.CheckedChanged += new System.EventHandler(this.viewToMyMachineOnlyCB_CheckedChanged);
            // 
            // viewToMeOnlyCB
            // 
            this.viewToMeOnlyCB.AutoSize = true;
            this.viewToMeOnlyCB.Location = new System.Drawing.Point(251, 18);
            this.viewToMeOnlyCB.Name = "viewToMeOnlyCB";
            this.viewToMeOnlyCB.Size = new System.Drawing.Size(105, 17);
            this.viewToMeOnlyCB.TabIndex = 13;
            this.viewToMeOnlyCB.Text = "To My Employee";
            this.viewToMeOnlyCB.UseVisualStyleBackColor = true;
            this.viewToMeOnlyCB.CheckedChanged += new System.EventHandler(this.viewToMeOnlyCB_CheckedChanged);
            // 
            // viewDraftRadBtn
            // 
            this.viewDraftRadBtn.AutoSize = true;
            this.viewDraftRadBtn.Location = new System.Drawing.Point(117, 18);
            this.viewDraftRadBtn.Name = "viewDraftRadBtn";
            this.viewDraftRadBtn.Size = new System.Drawing.Size(53, 17);
            this.viewDraftRadBtn.TabIndex = 11;
            this.viewDraftRadBtn.Text = "Drafts";
            this.viewDraftRadBtn.UseVisualStyleBackColor = true;
            this.viewDraftRadBtn.CheckedChanged += new System.EventHandler(this.viewRadBtn_CheckedChanged);
            // 
            // viewSentRadBtn
            // 
            this.viewSentRadBtn.AutoSize = true;
            this.viewSentRadBtn.Location = new System.Drawing.Point(64, 18);
            this.viewSentRadBtn.Name = "viewSentRadBtn";
            this.viewSentRadBtn.Size = new System.Drawing.Size(47, 17);
            this.viewSentRadBtn.TabIndex = 10;
            this.viewSentRadBtn.Text = "Sent";
            this.viewSentRadBtn.UseVisualStyleBackColor = true;
            this.viewSentRadBtn.CheckedChanged += new System.EventHandler(this.viewRadBtn_CheckedChanged);
            // 
            // viewInboxRadBtn
            // 
            this.viewInboxRadBtn.AutoSize = true;
            this.viewInboxRadBtn.Checked = true;
            this.viewInboxRadBtn.Location = new System.Drawing.Point(7, 18);
            this.viewInboxRadBtn.Name = "viewInboxRadBtn";
            this.viewInboxRadBtn.Size = new System.Drawing.Size(51, 17);
            this.viewInboxRadBtn.TabIndex = 9;
            this.viewInboxRadBtn.TabStop = true;
            this.viewInboxRadBtn.Text = "Inbox";
            this.viewInboxRadBtn.UseVisualStyleBackColor = true;
            this.viewInboxRadBtn.CheckedChanged += new System.EventHandler(this.viewRadBtn_CheckedChanged);
            // 
            // viewUnreadCB
            // 
            this.viewUnreadCB.AutoSize = true;
            this.viewUnreadCB.Checked = true;
            this.viewUnreadCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewUnreadCB.Location = new System.Drawing.Point(489, 18);
            this.viewUnreadCB.Name = "viewUnreadCB";
            this.viewUnreadCB.Size = new System.Drawing.Size(85, 17);
            this.viewUnreadCB.TabIndex = 8;
            this.viewUnreadCB.Text = "Unread Only";
            this.viewUnreadCB.UseVisualStyleBackColor = true;
            this.viewUnreadCB.CheckedChanged += new System.EventHandler(this.viewUnreadCB_CheckedChanged);
            // 
            // msgLv
            // 
            this.msgLv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.msgLv.CheckBoxes = true;
            this.msgLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dateColumn,
            this.fromColumn,
            this.toColumn,
            this.urgencyColumn,
            this.notesColumn});
            this.msgLv.FullRowSelect = true;
            this.msgLv.HideSelection = false;
            this.msgLv.Location = new System.Drawing.Point(9, 117);
            this.msgLv.Name = "msgLv";
            this.msgLv.Size = new System.Drawing.Size(984, 293);
            this.msgLv.TabIndex = 0;
            this.msgLv.UseCompatibleStateImageBehavior = false;
            this.msgLv.View = System.Windows.Forms.View.Details;
            this.msgLv.DoubleClick += new System.EventHandler(this.msgLV_DoubleClick);
            this.msgLv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.msgLV_ItemChecked);
            // 
            // dateColumn
            // 
            this.dateColumn.Text = "Date";
            this.dateColumn.Width = 155;
            // 
            // fromColumn
            // 
            this.fromColumn.Text = "From";
            this.fromColumn.Width = 145;
            // 
            // toColumn
            // 
            this.toColumn.Text = "To, CC, BCC";
            this.toColumn.Width = 182;
            // 
            // urgencyColumn
            // 
            this.urgencyColumn.Text = "Urgency";
            this.urgencyColumn.Width = 71;
            // 
            // notesColumn
            // 
            this.notesColumn.Text = "Message";
            this.notesColumn.Width = 412;
            // 
            // RALNEDORMessageViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1008, 445);
            this.Controls.Add(this.msgTabCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1024, 484);
            this.Name = "RALNEDORMessageViewer";
            this.Text = "RALNEDOR Message Viewer";
            this.msgTabCtrl.ResumeLayout(false);
            this.composeTP.ResumeLayout(false);
            this.panelScrolledBottom1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.statusTP.ResumeLayout(false);
            this.statusTP.PerformLayout();
            this.messagesTP.ResumeLayout(false);
            this.viewGB.ResumeLayout(false);
            this.viewGB.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
