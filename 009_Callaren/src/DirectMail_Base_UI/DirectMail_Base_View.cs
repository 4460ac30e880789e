/*
 * Keeps one shared message window per mode, DirectMail or Kno2, and refreshes its contacts in the
 * background. The static show builds the window on its first call, under a static lock for that
 * mode, and registers it with that mode's data handler. Later calls restore and re-init the same
 * window. clear unhooks the close handler, then closes, disposes and nulls the window, so the next
 * show builds a new one. When the user closes the window, the shared FormClosing handler hides it
 * instead, under the same lock. Selecting the compose tab, or activating the window while that tab
 * is selected, starts a contact retrieval task; when it finishes, the address grids are refreshed
 * and the loading overlay is removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using BRIBERO;
using normeto.libs.DirectMail;
using normeto.opti.utilities;
using normeto.opti.allscript;
using Patient = normeto.libs.Patient;
using normeto.libs.Kno2;
using normeto.libs.DirectMail_Base;
using System.Resources;
using CNI_Interface;
using ElteVel;
using GaldeRel;
using IxdaVo;
using VelteRix;
using normeto.opti.codesafe;
using Newtonsoft.Json;

namespace Callaren.DirectMail_Base_UI
{
    public partial class DirectMail_Base_View : Form, IDirectMail_Base_View, IDisposable
    {
        /// <summary>
        /// Static, so one value is shared by the windows of both modes; it is only written, through
        /// the property below.
        /// </summary>
        private static PrintRecPageToPath printRecPageToPath;
        public static PrintRecPageToPath PrintRecPageToPath_Prop
        {
            set { printRecPageToPath = value; }
        }

        /// <summary>
        /// Opens or re-shows the single window for the given mode. The first call for a mode
        /// constructs it with shouldInit true. Later calls reuse the stored instance and call init
        /// again with the new arguments. A mode that is neither DirectMail nor Kno2 changes nothing
        /// and only writes the two log markers.
        /// </summary>
        public static void show(DirectMail_Base_Message.Mode mode = DirectMail_Base_Message.Mode.DirectMail,
            DirectMail_Base_Message.ViewType viewType = DirectMail_Base_Message.ViewType.Messages,
            DirectMail_Base_Message.MessagesView_SubViewType subViewType = DirectMail_Base_Message.MessagesView_SubViewType.Messages_Inbox,
            DirectMail_Base_Message.UnreadType unreadType = DirectMail_Base_Message.UnreadType.None,
            int acctid = 0,
            bool attachSocCcd = false,
            bool attachSocCcd_referral = false,
            bool attachLastMedrec = false)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                // The same static lock object is handed to the window as its lockObj. Creation or
                // re-init here therefore cannot overlap with this_FormClosing hiding the window,
                // or with clear tearing it down.
                lock (mainForm_directMail_lockObj)
                {
                    if (mainForm_directMail == null)
                    {
                        // The form is constructed, shown and brought to front inside the delegate
                        // given to UIHelper.UIThreadInvokeSync with the main page control.
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                        {
                            // shouldInit true makes the constructor run init, so the view type,
                            // account and attachment flags are applied before the first Show.
                            mainForm_directMail = new DirectMail_Base_View(mode: mode,
                                                                           lockObj: mainForm_directMail_lockObj,
                                                                           viewType: viewType,
                                                                           subViewType: subViewType,
                                                                           unreadType: unreadType,
                                                                           acctid: acctid,
                                                                           attachSocCcd: attachSocCcd,
                                                                           attachSocCcd_referral: attachSocCcd_referral,
                                                                           attachLastMedrec: attachLastMedrec,
                                                                           shouldInit: true);

                            // The handler is attached before Show, so any close from then on is
                            // turned into hiding and the stored instance stays usable.
                            mainForm_directMail.FormClosing += new FormClosingEventHandler(this_FormClosing);
                            mainForm_directMail.Show();
                            mainForm_directMail.BringToFront();
                        }));

                        // Runs after the UIThreadInvokeSync call returns. It reads
                        // mainForm_directMail, so it relies on the delegate having already
                        // assigned the field.
                        DirectMail_DataHandler_ValvaRel.IDirectMailView = mainForm_directMail;
                    }
                    else
                    {
                        // Makes the hidden window visible again. Minimized is switched to Normal,
                        // because BringToFront alone does not restore a minimized window.
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                        {
                            mainForm_directMail.Visible = true;
                            if (mainForm_directMail.WindowState.Equals(FormWindowState.Minimized))
                                mainForm_directMail.WindowState = FormWindowState.Normal;
                            mainForm_directMail.BringToFront();
                        }));

                        // init runs on the existing instance after the UI block returns, still
                        // inside the lock. It applies the new view, account and attachment
                        // arguments to a window that already exists.
                        mainForm_directMail.init(viewType: viewType,
                                                 subViewType: subViewType,
                                                 unreadType: unreadType,
                                                 acctid: acctid,
                                                 attachSocCcd: attachSocCcd,
                                                 attachSocCcd_referral: attachSocCcd_referral,
                                                 attachLastMedrec: attachLastMedrec);
                    }
                }
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                // The Kno2 branch mirrors the DirectMail branch step for step, but uses its own
                // static field and lock, so each mode keeps an independent window.
                lock (mainForm_kno2_lockObj)
                {
                    if (mainForm_kno2 == null)
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                        {
                            mainForm_kno2 = new DirectMail_Base_View(mode: mode,
                                                                     lockObj: mainForm_kno2_lockObj,
                                                                     viewType: viewType,
                                                                     subViewType: subViewType,
                                                                     unreadType: unreadType,
                                                                     acctid: acctid,
                                                                     attachSocCcd: attachSocCcd,
                                                                     attachSocCcd_referral: attachSocCcd_referral,
                                                                     attachLastMedrec: attachLastMedrec,
                                                                     shouldInit: true);

                            mainForm_kno2.FormClosing += new FormClosingEventHandler(this_FormClosing);
                            mainForm_kno2.Show();
                            mainForm_kno2.BringToFront();
                        }));

                        // Kno2 registers through the handler's IKnow2View property, the
                        // counterpart of IDirectMailView above.
                        Kno2_DataHandler_ValvaRel.IKnow2View = mainForm_kno2;
                    }
                    else
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                        {
                            mainForm_kno2.Visible = true;
                            if (mainForm_kno2.WindowState.Equals(FormWindowState.Minimized))
                                mainForm_kno2.WindowState = FormWindowState.Normal;
                            mainForm_kno2.BringToFront();
                        }));

                        mainForm_kno2.init(viewType: viewType,
                                           subViewType: subViewType,
                                           unreadType: unreadType,
                                           acctid: acctid,
                                           attachSocCcd: attachSocCcd,
                                           attachSocCcd_referral: attachSocCcd_referral,
                                           attachLastMedrec: attachLastMedrec);
                    }
                }
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Destroys the window for a mode so that the next show creates it from scratch. The
        /// teardown runs in the delegate given to UIHelper.UIThreadInvoke, and the lock is taken
        /// inside that delegate.
        /// </summary>
        public static void clear(DirectMail_Base_Message.Mode mode)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    lock (mainForm_directMail_lockObj)
                    {
                        // This return leaves only the lambda, so the end log marker below is still
                        // written when no window exists.
                        if (mainForm_directMail == null) return;

                        // Unhooking must come before Close. Otherwise this_FormClosing would
                        // cancel the close and only hide the form, and Dispose would then act on a
                        // form that was never closed.
                        mainForm_directMail.FormClosing -= new FormClosingEventHandler(this_FormClosing);
                        mainForm_directMail.Close();
                        BasicUtilities.Dispose(mainForm_directMail);
                        // Nulling the field is what makes the next show take the creation path.
                        mainForm_directMail = null;
                    }
                }));
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    lock (mainForm_kno2_lockObj)
                    {
                        if (mainForm_kno2 == null) return;

                        mainForm_kno2.FormClosing -= new FormClosingEventHandler(this_FormClosing);
                        mainForm_kno2.Close();
                        BasicUtilities.Dispose(mainForm_kno2);
                        mainForm_kno2 = null;
                    }
                }));
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Variables

        /// <summary>
        /// Set to the per-mode static lock when the window is created by show. this_FormClosing
        /// locks on it, so it must never be null.
        /// </summary>
        private object lockObj;
        private DirectMail_Base_Message.Mode mode;
        /// <summary>
        /// Nullable; it stays null unless the constructor receives a selection mode. The two
        /// sub-modes below are set only when their enum types and the parent mode match.
        /// </summary>
        private DirectMail_Base_Message.SelectionMode? selectionMode;
        private DirectMail_Base_Message.SubSelectionMode_Attachment? subSelectionMode_attachment;
        private DirectMail_Base_Message.SubSelectionMode_Attachment_CCD? subSelectionMode_attachment_ccd;
        private bool readOnly;

        public DirectMail_Message.ListContainer directMail_msgListCont;
        public Kno2_Message.ListContainer kno2_msgListCont;

        private CCD_SDTC.POCD_MT000040ClinicalDocument selectedCcd;
        public CCD_SDTC.POCD_MT000040ClinicalDocument SelectedCcd
        { get { return selectedCcd; } }

        public List<Patient> patAcctidSortedList = new List<Patient>();
        private BindingList<DirectMail_Base_MessageAttachment> composeTp_messageAttachmentList = new BindingList<DirectMail_Base_MessageAttachment>();

        private DirectMail_Base_Message composeTp_message;
        private Patient composeTp_selectedPatient;
        private DateTime? lastStartDateValue, lastEndDateValue;

        private List<DirectMail_Base_Message> msgList, displayedMsgList;
        private int msgList_displayedStartIndex, msgList_displayedEndIndex;

        private List<Kno2_ReleaseType> releaseTypeList;
        private List<DirectMail_Base_Contact> contactList;
        private DataTable from_dgv_dt, to_dgv_dt;
        private DirectMail_Base_MessageAttachment selected_messageAttachment;

        private bool setup_UiDataSources_complete = false;
        private bool initial_loadMessage_complete = false;
        #endregion

        #region Controls

        private IContainer components = null;
        private TabControl tabCtrl;
        private TabPage messagesTp;
        private NORMETOListView messages_lv;
        private TabPage composeTp;
        private Label to_lbl;
        private Label from_lbl;
        private TextBox subject_tb;
        private Label subject_lbl;
        private RichTextBox body_rtb;
        private Label body_lbl;
        private TextBox patient_tb;
        private Label patient_lbl;
        private Label attachments_lbl;
        private CheckBox isUrgent_cb;
        private ColumnHeader dateCol;
        private ColumnHeader subjectCol;
        private ColumnHeader patientRalnedorCol;
        private ColumnHeader fromCol;
        private ColumnHeader toCol;
        private ColumnHeader priorityCol;
        private ColumnHeader attachmentsCol;
        private Button removeAttachment_btn;
        private Button addAttachment_btn;
        private Button findPatient_btn;
        private RadioButton trash_radBtn;
        private RadioButton draft_radBtn;
        private RadioButton sent_radBtn;
        private RadioButton inbox_radBtn;
        private DateTimePicker endDate_dtp;
        private CheckBox endDate_cb;
        private DateTimePicker startDate_dtp;
        private CheckBox startDate_cb;
        private CheckBox directAddress_only_cb;
        private Button delete2_btn;
        private Button saveAsDraft_btn;
        private Button send_btn;
        private Button markAsRead_btn;
        private Button delete_btn;
        private TextBox viewRange_tb;
        private Button backward_btn;
        private Button forward_btn;
        private GroupBox patient_gb;
        private DateTimePicker patient_dateOfBirth_dtp;
        private TextBox patient_gender_tb;
        private TextBox patient_lastName_tb;
        private TextBox patient_middleName_tb;
        private TextBox patient_firstName_tb;
        private Label patient_dateOfBirth_lbl;
        private Label patient_gender_lbl;
        private Label patient_lastName_lbl;
        private Label patient_middleName_lbl;
        private Label patient_firstName_lbl;
        private CheckBox patient_dateOfBirth_cb;
        private Button importAttachment_btn;
        private CheckBox emp_only_cb;
        private ComboBox from_cmbBx;
        private Button retrieveMessages_btn;
        private Button new_btn;
        private CheckBox isRequestForSocCcd_cb;
        private Button addressBook_btn;
        private ColumnHeader deliveryStatusPendingCol;
        private ColumnHeader deliveryStatusDeliveredCol;
        private ColumnHeader deliveryStatusFailureCol;
        private CheckBox checkDelivieryStatus_cb;
        private NORMETODataGridView to_existingMsg_dgv;
        private NORMETODataGridView from_existingMsg_dgv;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewButtonColumn dataGridViewButtonColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewButtonColumn dataGridViewButtonColumn2;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewTextBoxColumn address_toDgv_existingMsg_col;
        private DataGridViewTextBoxColumn name_toDgv_existingMsg_col;
        private DataGridViewButtonColumn addEditContact_toDgv_existingMsg_col;
        private DataGridViewTextBoxColumn address_fromDgv_existingMsg_col;
        private DataGridViewTextBoxColumn name_fromDgv_existingMsg_col;
        private DataGridViewButtonColumn addEditContact_fromDgv_existingMsg_col;
        private ComboBox subject_cmbBx;
        private Button refresh_releaseTypes_btn;
        private NORMETODataGridView attachments_dgv;
        private DataGridViewTextBoxColumn attachments_dgv_fileName_col;
        private DataGridViewComboBoxColumn attachments_dgv_documentType_col;
        private DataGridViewComboBoxColumn attachments_dgv_confidentiality_col;
        private DataGridViewTextBoxColumn attachments_dgv_date_col;
        private DataGridViewTextBoxColumn attachments_dgv_size_col;
        private ColumnHeader patientMsgCol;
        private Button composeTp_showHeaders_btn;
        private Button log_btn;
        private GroupBox log_gb;
        private ListView log_lv;
        private ColumnHeader log_lv_date_col;
        private ColumnHeader log_lv_desc_col;
        private Button rolodex_btn;
        private Label markAs_lbl;
        private Button markAsUnread_btn;
        private Button composeTp_markAsUnread_btn;
        #endregion

        #region Constructors/Display Forms

        /// <summary>
        /// Only builds the controls. It sets no mode or lock object, runs neither setupUi nor init,
        /// and leaves lockObj null.
        /// </summary>
        public DirectMail_Base_View()
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            InitializeComponent();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private readonly object generateAndSaveXdmFilesFromXmlAttachments_task_lockObj = new object();
        /// <summary>
        /// Disposed in the public Dispose below; in this code nothing else assigns it.
        /// </summary>
        private DirectMail_Base_Task generateAndSaveXdmFilesFromXmlAttachments_task = null;

        public DirectMail_Base_View(DirectMail_Base_Message.Mode mode,
            object lockObj,
            bool readOnly = false,
            DirectMail_Base_Message.SelectionMode? selectionMode = null,
            object subSelectionMode = null,
            object sub2SelectionMode = null,

            DirectMail_Base_Message.ViewType viewType = DirectMail_Base_Message.ViewType.Messages,
            DirectMail_Base_Message.MessagesView_SubViewType subViewType = DirectMail_Base_Message.MessagesView_SubViewType.Messages_Inbox,
            DirectMail_Base_Message.UnreadType unreadType = DirectMail_Base_Message.UnreadType.None,
            int acctid = 0,
            bool attachSocCcd = false,
            bool attachSocCcd_referral = false,
            bool attachLastMedrec = false,
            bool shouldInit = false)
        {
            // A null lockObj is replaced by a private object because this_FormClosing locks on it.
            // When a window is built by show, the lock is the per-mode static lock instead.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            //lockObj cannot be null
            if (lockObj != null)
                this.lockObj = lockObj;
            else
                this.lockObj = new object();

            this.mode = mode;
            this.readOnly = readOnly;
            this.selectionMode = selectionMode;
            // subSelectionMode is typed object, so it is type-checked before the cast. It is
            // stored only when selectionMode is Attachment and the value is a
            // SubSelectionMode_Attachment; any other pair leaves both sub-mode fields null.
            if (this.selectionMode.HasValue && subSelectionMode != null)
            {
                if (this.selectionMode.Value.Equals(DirectMail_Base_Message.SelectionMode.Attachment) &&
                    subSelectionMode is DirectMail_Base_Message.SubSelectionMode_Attachment)
                {
                    subSelectionMode_attachment = (DirectMail_Base_Message.SubSelectionMode_Attachment)subSelectionMode;
                    // The second level is read only when the first level is CCD. For example,
                    // Attachment with CCD and a SubSelectionMode_Attachment_CCD sets both fields,
                    // while Attachment with any other sub-mode leaves
                    // subSelectionMode_attachment_ccd null.
                    if (subSelectionMode_attachment.Equals(DirectMail_Base_Message.SubSelectionMode_Attachment.CCD) &&
                        sub2SelectionMode != null && sub2SelectionMode is DirectMail_Base_Message.SubSelectionMode_Attachment_CCD)
                        subSelectionMode_attachment_ccd = (DirectMail_Base_Message.SubSelectionMode_Attachment_CCD)sub2SelectionMode;
                }
            }

            // Controls must exist before setupUi configures them, and setupUi must finish before
            // init loads and displays data into them.
            InitializeComponent();
            setupUi();

            // When shouldInit is false, no data is loaded until init is called later, which show
            // does on its re-show path.
            if (shouldInit)
                init(viewType, subViewType, unreadType, acctid, attachSocCcd, attachSocCcd_referral, attachLastMedrec);

            // Both handlers are attached after init, so any tab change init makes during
            // construction does not start a contact refresh.
            Activated += this_Activated;
            tabCtrl.SelectedIndexChanged += tabCtrl_SelectedIndexChanged;

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Standard designer disposal: the components container is released only on explicit
        /// disposal, and the base form is always disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Hides the inherited Dispose instead of overriding it. Because the class lists
        /// IDisposable again, calls through that interface or through this class reach this method.
        /// Calls through a Form or Component reference reach the base method and skip the task
        /// disposal. base.Dispose then leads to Dispose(true) above.
        /// </summary>
        public new void Dispose()
        {
            BasicUtilities.Dispose(generateAndSaveXdmFilesFromXmlAttachments_task);
            base.Dispose();
        }

        /// <summary>
        /// One static handler shared by both mode windows. It turns every close into hiding,
        /// whatever the CloseReason, so the instance kept in the static field can be shown again.
        /// Only clear, by unhooking it first, lets a real close happen.
        /// </summary>
        private static void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // Anything that is not this view type is left alone, and its close proceeds normally.
            if (sender == null || !(sender is DirectMail_Base_View))
            {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(1)"));
                return;
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "e.Cancel = true;"));
            // Cancelling keeps the form alive and undisposed; hiding it stands in for the close.
            e.Cancel = true;
            DirectMail_Base_View dmView = (DirectMail_Base_View)sender;
            // Hiding happens under the window's lock, which for windows created by show is the
            // per-mode static lock, so it cannot interleave with show or clear.
            lock (dmView.lockObj)
            {
                ((DirectMail_Base_View)sender).Visible = false;
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(2)"));
        }

        /// <summary>
        /// The order is fixed: displayView first receives the view, sub-view and unread type, then
        /// load runs, then displayView2 receives the view type, account id and attachment flags.
        /// The account and attachment handling therefore always happens after load.
        /// </summary>
        private void init(DirectMail_Base_Message.ViewType viewType = DirectMail_Base_Message.ViewType.Messages,
                DirectMail_Base_Message.MessagesView_SubViewType subViewType = DirectMail_Base_Message.MessagesView_SubViewType.Messages_Inbox,
                DirectMail_Base_Message.UnreadType unreadType = DirectMail_Base_Message.UnreadType.None,
                int acctid = 0,
                bool attachSocCcd = false,
                bool attachSocCcd_referral = false,
                bool attachLastMedrec = false)
        {
            displayView(viewType, subViewType, unreadType);

            load();

            displayView2(viewType, acctid, attachSocCcd, attachSocCcd_referral, attachLastMedrec);
        }

        /// <summary>
        /// Each activation while the compose tab is selected starts a new contact retrieval.
        /// </summary>
        private void this_Activated(object sender, EventArgs e)
        {
            if (tabCtrl.SelectedTab == composeTp)
                refreshContacts();
        }

        /// <summary>
        /// Switching to the compose tab starts the same retrieval. Switching to any other tab does
        /// nothing.
        /// </summary>
        private void tabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabCtrl.SelectedTab == composeTp)
                refreshContacts();
        }

        /// <summary>
        /// Puts a loading overlay over the whole form and starts a background retrieval for the
        /// current mode. The overlay travels in the task's control list so that
        /// refreshContacts_complete can find and remove it. No task is started for a mode other
        /// than DirectMail or Kno2.
        /// </summary>
        private void refreshContacts()
        {
            // Docked to fill and brought to front, so it covers the form's controls until the
            // completion callback removes it.
            LoadingProgressCtrl loadingProgressCtrl = new LoadingProgressCtrl();
            loadingProgressCtrl.Dock = DockStyle.Fill;
            Controls.Add(loadingProgressCtrl);
            loadingProgressCtrl.BringToFront();

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                DirectMail_Task directMail_task = new DirectMail_Task(true);
                // The DirectMail task gets the shared contact container with its lock and the
                // email- and fax-sorted lists from the main data handler. Its completion callback
                // is refreshContacts_complete.
                DirectMail_Task.TaskData taskData = new DirectMail_Task.TaskData(DirectMail_Task.retrieveContacts,
                                                                                  DirectMail_Task.taskCompleted,
                                                                                  DirectMail_Task.Task.RetrieveContacts,
                                                                                  true,
                                                                                  DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj,
                                                                                  DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                                                                                  DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list,
                                                                                  DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                                                                                  refreshContacts_complete,
                                                                                  new List<object>() { loadingProgressCtrl });
                directMail_task.runTask(taskData);
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                Kno2_Task kno2_task = new Kno2_Task(true);
                // Kno2 passes three lock and list pairs (contacts, rolodex, extended) plus the two
                // sorted lists. Each list travels with the lock that belongs to it.
                Kno2_Task.TaskData taskData = new Kno2_Task.TaskData(Kno2_Task.retrieveContacts,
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
                                                                      refreshContacts_complete,
                                                                      new List<object>() { loadingProgressCtrl });
                kno2_task.runTask(taskData);
            }
        }

        /// <summary>
        /// Called when the task ends. It removes the overlay in every case and refreshes the
        /// address grids only on success. A cancellation or a fatal error leaves the grids as they
        /// were.
        /// </summary>
        private void refreshContacts_complete(NORMETOTaskData data)
        {
            // The overlay is found again as the first LoadingProgressCtrl in the control list that
            // refreshContacts put into the task data.
            LoadingProgressCtrl loadingProgressCtrl = ValneVo.getFirstObjectOfType<LoadingProgressCtrl, object>(data.ctrlList);

            bool cancelledByUser = ThreadWrapper.cancelledByUser(data.threadWrap);
            bool error = NORMETOErrorTracker.containsFatalError(data.errorTracker);

            // Example: cancelled and error both true removes the overlay silently. Not cancelled
            // with an error removes it and shows data.errorTracker.ErrorMsg. Neither flag set
            // takes the else branch.
            if (cancelledByUser || error)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                    // A cancellation suppresses the error box even when the tracker also holds a
                    // fatal error.
                    if (!cancelledByUser && error)
                        CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg, true);
                }));
            }
            else
            {
                // The grids are refreshed before the overlay is removed, so the overlay stays up
                // until the refreshed contacts are in place.
                refresh_addressDgvs(clear: false);

                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, (MethodInvoker)(() =>
                {
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                }));
            }
        }
        #endregion
    }
}
