/*
 * Provides a Windows Forms address book that lists, edits, deletes and selects contacts for one
 * mode, DirectMail or Kno2, chosen when the form is built. The static show and clear methods keep
 * one shared form per mode, each guarded by its own lock. Closing a shared form only hides it,
 * while other instances close normally and return picks through SelectedContactList. Each load
 * covers the form with a progress overlay and starts a retrieve-contacts task against that mode's
 * data handler. load_complete then fills the list from the handler's contact container and removes
 * the overlay. Save and delete go through the contact's SQL methods and then reload, and UI
 * updates are marshalled through UIHelper onto the main page control's thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelteRix;
using normeto.opti.utilities;

namespace Callaren.DirectMail_Base_UI
{
    using normeto.libs;
    using normeto.libs.DirectMail;
    using normeto.libs.DirectMail_Base;
    using normeto.libs.Kno2;

    public class DirectMail_Base_AddressBook : Form
    {
        #region Load Main Form
        /// <summary>
        /// One shared form per mode, each with its own lock object. The same lock object is passed
        /// into that form's constructor and becomes its lockObj, so show, clear and the closing
        /// handler all lock on one object per mode.
        /// </summary>
        private static readonly object mainForm_directMail_LockObj = new object();
        private static DirectMail_Base_AddressBook mainForm_directMail = null;
        private static readonly object mainForm_kno2_LockObj = new object();
        private static DirectMail_Base_AddressBook mainForm_kno2 = null;
        #endregion

        #region Variables
        private static List<Type> ctrlTypeList = new List<Type>(new Type[] { typeof(TabControl), typeof(ComboBox), typeof(ListView),
                                                                     typeof(TextBox), typeof(Button), typeof(CheckBox),
                                                                     typeof(RadioButton), typeof(DateTimePicker)});
        /// <summary>
        /// Lock held while this form is hidden in this_FormClosing. For the shared forms it is the
        /// per-mode static lock; any other instance gets a private object from the constructor.
        /// </summary>
        private object lockObj;
        private LoadingProgressCtrl loadingProgressCtrl;
        /// <summary>
        /// Decides which data handler, task type and contact subclass every method uses. Any mode
        /// other than Kno2 also hides the fax controls and drops the fax column in setupUi.
        /// </summary>
        private DirectMail_Base_Message.Mode mode;
        /// <summary>
        /// Contact handed in by the caller to be shown once the first load completes. load_complete
        /// sets it back to null after use, so later reloads after save or delete do not show it
        /// again.
        /// </summary>
        private DirectMail_Base_Contact outsideContact;
        /// <summary>
        /// Contact whose values are in the edit fields. Null means the fields describe a new
        /// contact, which saveContact creates on first save.
        /// </summary>
        private DirectMail_Base_Contact currentContact;
        /// <summary>
        /// Filled only by selectContacts. It is reset to null at the start of each attempt, so a
        /// failed selection leaves it null rather than holding an earlier pick.
        /// </summary>
        private List<DirectMail_Base_Contact> selectedContactList;
        #endregion

        #region Controls
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private NORMETOListView contact_lv;
        private ColumnHeader name_col;
        private NORMETOPanel cniPanel1;
        private NORMETOGroupBox contact_gb;
        private Button new_btn;
        private Button delete_btn;
        private NORMETOTextBox middleName_tb;
        private Label middleName_lbl;
        private NORMETOTextBox firstName_tb;
        private Label firstName_lbl;
        private NORMETOTextBox lastName_tb;
        private Label lastName_lbl;
        private Button save_btn;
        private Label directMailAddress_lbl;
        private MaskedTextBoxEditingControl faxNumber_tb;
        private Label faxNumber_lbl;
        private MaskedTextBoxEditingControl emailAddress_tb;
        private ColumnHeader emailAddress_col;
        private ColumnHeader faxNumber_col;
        private ColumnHeader companyName_col;
        private NORMETOTextBox companyName_tb;
        private Label companyName_lbl;
        private NORMETOTextBox suffixName_tb;
        private Label suffixName_lbl;
        private NORMETOTextBox prefixName_tb;
        private Label prefixName_lbl;
        private Button select_btn;
        #endregion

        #region Properties
        public List<DirectMail_Base_Contact> SelectedContactList { get { return selectedContactList; } }
        #endregion

        #region Constructors
        /// <summary>
        /// The order of the steps matters. InitializeComponent must create the controls before
        /// setupUi changes them, and setupUi must clear the fields before load starts the task.
        /// DialogResult starts at None, so a caller sees OK only after selectContacts succeeds.
        /// </summary>
        public DirectMail_Base_AddressBook(DirectMail_Base_Message.Mode mode, object lockObj, DirectMail_Base_Contact contact)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            this.DialogResult = DialogResult.None;

            this.mode = mode;
            if (lockObj != null)
                this.lockObj = lockObj;
            else
                this.lockObj = new object();
            this.outsideContact = contact;

            InitializeComponent();
            // The closing handler is static and is attached to every instance. It only intercepts
            // the two shared forms.
            this.FormClosing += new FormClosingEventHandler(this_FormClosing);

            setupUi();

            load();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }
        #endregion

        #region Methods - Public
        #region Load Main Form
        /// <summary>
        /// The lock is held across the synchronous UI invoke, so two callers cannot both see null
        /// and build two forms for one mode. A form that already exists is made visible, restored
        /// from minimized, brought to front and then reloaded, which fetches the contacts again.
        /// </summary>
        public static void show(DirectMail_Base_Message.Mode mode)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                lock (mainForm_directMail_LockObj)
                {
                    if (mainForm_directMail == null)
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                        {
                            mainForm_directMail = new DirectMail_Base_AddressBook(DirectMail_Base_Message.Mode.DirectMail, mainForm_directMail_LockObj, null);

                            mainForm_directMail.Show();
                        }));
                    }
                    else
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                        {
                            mainForm_directMail.Visible = true;
                            if (mainForm_directMail.WindowState.Equals(FormWindowState.Minimized))
                                mainForm_directMail.WindowState = FormWindowState.Normal;
                            mainForm_directMail.BringToFront();
                        }));

                        // Called outside the UI invoke because load marshals its own UI work and
                        // then starts the retrieve task itself.
                        mainForm_directMail.load();
                    }
                }
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                lock (mainForm_kno2_LockObj)
                {
                    if (mainForm_kno2 == null)
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                        {
                            mainForm_kno2 = new DirectMail_Base_AddressBook(DirectMail_Base_Message.Mode.Kno2, mainForm_kno2_LockObj, null);

                            mainForm_kno2.Show();
                        }));
                    }
                    else
                    {
                        UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                        {
                            mainForm_kno2.Visible = true;
                            if (mainForm_kno2.WindowState.Equals(FormWindowState.Minimized))
                                mainForm_kno2.WindowState = FormWindowState.Normal;
                            mainForm_kno2.BringToFront();
                        }));

                        mainForm_kno2.load();
                    }
                }
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Uses UIHelper.UIThreadInvoke, not the Sync variant that show uses. The return inside the
        /// delegate leaves only the delegate when no form exists.
        /// </summary>
        public static void clear(DirectMail_Base_Message.Mode mode)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                {
                    lock (mainForm_directMail_LockObj)
                    {
                        if (mainForm_directMail == null)
                            return;

                        // The closing handler must be detached first. Otherwise it would still
                        // find this form as the shared one, cancel the close and only hide it.
                        // Setting the field to null afterward makes the next show build a new
                        // form.
                        mainForm_directMail.FormClosing -= new FormClosingEventHandler(this_FormClosing);
                        mainForm_directMail.Close();
                        mainForm_directMail = null;
                    }
                }));
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                {
                    lock (mainForm_kno2_LockObj)
                    {
                        if (mainForm_kno2 == null)
                            return;

                        mainForm_kno2.FormClosing -= new FormClosingEventHandler(this_FormClosing);
                        mainForm_kno2.Close();
                        mainForm_kno2 = null;
                    }
                }));
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }
        #endregion

        #region Methods - Private
        #region Main Form Events
        /// <summary>
        /// Lets a shared form survive a user close. The close is cancelled and the form is hidden
        /// instead, so a later show can bring back the same instance.
        /// </summary>
        private static void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            // The early return covers a null sender, a sender of another type, and any address
            // book that is not one of the two shared forms, such as one opened to pick contacts.
            // Such instances close normally.
            if (sender == null || (!(sender is DirectMail_Base_AddressBook)) || (sender != mainForm_directMail && sender != mainForm_kno2))
            {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end(1)"));
                return;
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "e.Cancel = true;"));
            e.Cancel = true;

            DirectMail_Base_AddressBook mainForm = (DirectMail_Base_AddressBook)sender;

            lock (mainForm.lockObj)
            {
                ((DirectMail_Base_AddressBook)sender).Visible = false;
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end(2)"));
        }
        #endregion

        #region General
        private void setupUi()
        {
            // Called with ColumnHeaderAutoResizeStyle.None, so the columns keep their set widths.
            contact_lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);

            contact_lv.AllowSortByColumn = true;

            if (!mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                faxNumber_lbl.Visible = false;
                faxNumber_tb.Visible = false;
                faxNumber_tb.Enabled = false;

                // faxNumber_col is the last column added in InitializeComponent. Removing it
                // leaves Name, Company and Email, which matches the three subitems that
                // contact_lv_load builds outside Kno2 mode.
                faxNumber_col.ListView.Columns.Remove(faxNumber_col);
            }

            // Clears every edit field and sets currentContact to null before any data arrives.
            loadContact(null);
        }
        #endregion

        #region Load
        /// <summary>
        /// The overlay is created and docked on the UI thread before the task starts, so
        /// load_complete always has one to remove. It is also passed to the task in the task data's
        /// object list. The task reads from and writes into the mode's shared handler containers
        /// through their lock objects. Kno2 also passes its rolodex and extended contact lists.
        /// </summary>
        private void load()
        {
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
            {
                // A new overlay is made on each load. The previous one was already removed and
                // disposed by load_complete on both the error and success paths.
                loadingProgressCtrl = new LoadingProgressCtrl();
                loadingProgressCtrl.Dock = DockStyle.Fill;
                Controls.Add(loadingProgressCtrl);
                loadingProgressCtrl.BringToFront();
            }));

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                DirectMail_Task task = new DirectMail_Task(true);
                DirectMail_Task.TaskData taskData = new DirectMail_Task.TaskData(DirectMail_Task.retrieveContacts, DirectMail_Task.taskCompleted, DirectMail_Task.Task.RetrieveContacts, true,
                    DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj, DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                    DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list, DirectMail_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                    new DirectMail_Task.TaskData.TaskComplete(load_complete),
                    new List<object>(new LoadingProgressCtrl[] { loadingProgressCtrl }));

                task.runTask(taskData);
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                Kno2_Task task = new Kno2_Task(true);
                Kno2_Task.TaskData taskData = new Kno2_Task.TaskData(Kno2_Task.retrieveContacts, Kno2_Task.taskCompleted, Kno2_Task.Task.RetrieveContacts, true,
                    Kno2_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj, Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont,
                    Kno2_DataHandler_ValvaRel.MainDataHandler.contactRolodexList_lockObj, Kno2_DataHandler_ValvaRel.MainDataHandler.ContactRolodexList,
                    Kno2_DataHandler_ValvaRel.MainDataHandler.contactExtendedList_lockObj, Kno2_DataHandler_ValvaRel.MainDataHandler.ContactExtendedList,
                    Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_emailSorted_list, Kno2_DataHandler_ValvaRel.MainDataHandler.Contact_faxSorted_list,
                    new Kno2_Task.TaskData.TaskComplete(load_complete),
                    new List<object>(new LoadingProgressCtrl[] { loadingProgressCtrl }));

                task.runTask(taskData);
            }
        }

        /// <summary>
        /// Called with the finished task's data. Nothing checks the mode on the fatal error path;
        /// there the list is left as it was and only the overlay is taken away before the error is
        /// shown.
        /// </summary>
        private void load_complete(NORMETOTaskData data)
        {
            if (data.errorTracker != null && data.errorTracker.ContainsFatalError)
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                {
                    Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);

                    CustomMessageBox.ShowBox("Error", data.errorTracker.ErrorMsg);
                }));
            }
            else
            {
                // The list is rebuilt before outsideContact is resolved, so a match found below is
                // an object that is also tagged on a list item.
                contact_lv_load();

                if (outsideContact != null)
                {
                    // A contact with an id is swapped for the cached object with the same id, when
                    // one exists. Edits and deletes then act on the shared cached copy. A contact
                    // without an id, or with no match, is edited as it was passed in.
                    if (outsideContact.id.HasValue)
                    {
                        DirectMail_Base_Contact match = null;
                        if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                            match = NORMETOObjectListContainer_Base<DirectMail_Contact>.search_getFirstMatching((DirectMail_Contact)outsideContact, DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont, NORMETOObject.CompareId());
                        else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                            match = NORMETOObjectListContainer_Base<Kno2_Contact>.search_getFirstMatching((Kno2_Contact)outsideContact, Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont, NORMETOObject.CompareId());

                        if (match != null)
                            loadContact(match);
                        else
                            loadContact(outsideContact);
                    }
                    else
                        loadContact(outsideContact);

                    outsideContact = null;
                }

                // The overlay is removed only after the list and edit fields are filled, so the
                // form is not shown half loaded.
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                {
                Controls.Remove(loadingProgressCtrl);
                    BasicUtilities.Dispose(loadingProgressCtrl);
                }));
            }
        }

        /// <summary>
        /// The items are cleared on the UI thread first. New ListViewItems are then built off the
        /// UI thread while the container is locked, and all of them are added in one AddRange call.
        /// </summary>
        private void contact_lv_load()
        {
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
            {
                contact_lv.Items.Clear();
            }));

            // lviList starts as null and is passed by ref to ValneVo.Add. If no contact is added
            // it stays null, and the NotNullOrEmpty check at the end skips the AddRange.
            List<ListViewItem> lviList = null;
            ListViewItem lvi = null;
            string[] lviSubItemsArr = null;

            if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
            {
                lock (DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont)
                {
                    if (NORMETOObjectListContainer_Base<DirectMail_Contact>.NotNullOrEmpty(DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont))
                    {
                        foreach (DirectMail_Contact contact in DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont.list)
                        {
                            // The subitems follow the column order Name, Company, Email. The Tag
                            // keeps the contact object so selection and picking can get it back
                            // without a lookup.
                            lviSubItemsArr = new string[] { contact.getDescription(), contact.company_name, contact.email_address };

                            lvi = new ListViewItem(lviSubItemsArr);
                            lvi.Tag = contact;

                            ValneVo.Add(ref lviList, lvi);
                        }
                    }
                }
            }
            else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
            {
                lock (Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont)
                {
                    if (NORMETOObjectListContainer_Base<Kno2_Contact>.NotNullOrEmpty(Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont))
                    {
                        foreach (Kno2_Contact contact in Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont.list)
                        {
                            // The fourth subitem fills the Fax column, which is kept only in Kno2
                            // mode.
                            lviSubItemsArr = new string[] { contact.getDescription(), contact.company_name, contact.email_address, contact.fax_number };

                            lvi = new ListViewItem(lviSubItemsArr);
                            lvi.Tag = contact;

                            ValneVo.Add(ref lviList, lvi);
                        }
                    }
                }
            }

            if (ValneVo.NotNullOrEmpty(lviList))
            {
                UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
                {
                    contact_lv.Items.AddRange(ValneVo.ToArray(lviList));
                }));
            }
        }
        #endregion

        #region Data
        /// <summary>
        /// currentContact is set before the fields change, so a later save or delete acts on this
        /// contact. Null clears every field. The fax box is written only in Kno2 mode, where it is
        /// visible.
        /// </summary>
        private void loadContact(DirectMail_Base_Contact contact)
        {
            currentContact = contact;

            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
            {
                if (contact != null)
                {
                    emailAddress_tb.Text = contact.email_address;
                    if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                        faxNumber_tb.Text = contact.fax_number;
                    lastName_tb.Text = contact.last_name;
                    firstName_tb.Text = contact.first_name;
                    middleName_tb.Text = contact.middle_name;
                    prefixName_tb.Text = contact.prefix_name;
                    suffixName_tb.Text = contact.suffix_name;
                    companyName_tb.Text = contact.company_name;
                }
                else
                {
                    emailAddress_tb.Text = String.Empty;
                    if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                        faxNumber_tb.Text = String.Empty;
                    lastName_tb.Text = String.Empty;
                    firstName_tb.Text = String.Empty;
                    middleName_tb.Text = String.Empty;
                    prefixName_tb.Text = String.Empty;
                    suffixName_tb.Text = String.Empty;
                    companyName_tb.Text = String.Empty;
                }
            }));
        }

        private void newContact()
        {
            loadContact(null);
        }

        /// <summary>
        /// At least one of email or fax must be non-empty; names and company can be blank. Outside
        /// Kno2 mode the fax box is never written by this code, so there the email field alone
        /// decides.
        /// </summary>
        private void saveContact()
        {
            if (emailAddress_tb.Text.Equals(String.Empty) && faxNumber_tb.Text.Equals(String.Empty))
            {
                CustomMessageBox.ShowBox("Warning", "An email address or fax number is required to create a contact.");
            }
            else
            {
                // With no current contact a new subclass object is created to match the mode.
                // Leaving it null would make the field copies below throw.
                if (currentContact == null)
                {
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                        currentContact = new DirectMail_Contact();
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                        currentContact = new Kno2_Contact();
                }

                // The values are copied onto currentContact before the save is tried. If
                // sqlInsertUpdate fails, the object already holds the edited values, including a
                // cached object that came from the list.
                currentContact.email_address = emailAddress_tb.Text;
                if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    currentContact.fax_number = faxNumber_tb.Text;
                currentContact.last_name = lastName_tb.Text;
                currentContact.first_name = firstName_tb.Text;
                currentContact.middle_name = middleName_tb.Text;
                currentContact.prefix_name = prefixName_tb.Text;
                currentContact.suffix_name = suffixName_tb.Text;
                currentContact.company_name = companyName_tb.Text;

                bool success = false;
                if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    success = currentContact.sqlInsertUpdate<DirectMail_Contact>(false);
                else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    success = currentContact.sqlInsertUpdate<Kno2_Contact>(false);

                // On success the whole list is fetched again through load, so the saved contact
                // appears with its stored values.
                if (!success)
                {
                    CustomMessageBox.ShowBox("Error", "Failed to save contact.");
                }
                else
                    load();
            }
        }

        /// <summary>
        /// Only a contact with an id, meaning one already stored, is deleted. After the database
        /// delete succeeds, every cached contact with the same id is removed under the handler's
        /// lock and then the list is reloaded.
        /// </summary>
        private void deleteContact()
        {
            if (currentContact != null && currentContact.id.HasValue)
            {
                if (currentContact.sqlDelete())
                {
                    if (mode.Equals(DirectMail_Base_Message.Mode.DirectMail))
                    {
                        lock (DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj)
                        {
                            NORMETOObjectListContainer<DirectMail_Contact>.RemoveAllMatching(DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont, (DirectMail_Contact)currentContact, NORMETOObject.CompareId());
                        }
                    }
                    else if (mode.Equals(DirectMail_Base_Message.Mode.Kno2))
                    {
                        lock (Kno2_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj)
                        {
                            NORMETOObjectListContainer<Kno2_Contact>.RemoveAllMatching(Kno2_DataHandler_ValvaRel.MainDataHandler.ContactListCont, (Kno2_Contact)currentContact, NORMETOObject.CompareId());
                        }
                    }

                    load();
                }
            }

            // Runs on every path, so pressing Delete always clears the edit fields, even when
            // nothing was deleted.
            loadContact(null);
        }

        /// <summary>
        /// Called from the Select button and from a double click on the list. Items whose Tag is
        /// not a DirectMail_Base_Contact are skipped. A warning is shown if nothing is selected or
        /// no valid contact remains.
        /// </summary>
        private void selectContacts()
        {
            selectedContactList = null;

            if (contact_lv.SelectedItems == null || contact_lv.SelectedItems.Count < 1)
            {
                CustomMessageBox.ShowBox("Warning", "No contacts have been selected.");
                return;
            }

            foreach (ListViewItem lvi in contact_lv.SelectedItems)
            {
                if (lvi.Tag == null || (!(lvi.Tag is DirectMail_Base_Contact)))
                    continue;

                DirectMail_Base_Contact contact = (DirectMail_Base_Contact)lvi.Tag;

                ValneVo.Add(ref selectedContactList, contact);
            }

            if (!ValneVo.NotNullOrEmpty(selectedContactList))
            {
                CustomMessageBox.ShowBox("Warning", "No valid contacts have been selected.");
                return;
            }

            // DialogResult is set to OK before Close, so a caller that opened this form can read
            // SelectedContactList. For a shared form the static closing handler cancels the close
            // and hides it instead.
            this.DialogResult = DialogResult.OK;

            this.Close();
        }
        #endregion

        #region UI Controls - Click, DoubleClick, TextChanged, SelectedIndexChanged  
        /// <summary>
        /// Only the first selected item is loaded into the edit fields. With several rows selected,
        /// Save and Delete act on that first one.
        /// </summary>
        private void contact_lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (contact_lv.SelectedItems == null || contact_lv.SelectedItems.Count < 1 || contact_lv.SelectedItems[0].Tag == null
                    || (!(contact_lv.SelectedItems[0].Tag is DirectMail_Base_Contact)))
            {
                loadContact(null);
            }
            else
                loadContact((DirectMail_Base_Contact)contact_lv.SelectedItems[0].Tag);
        }

        private void contact_lv_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            selectContacts();
        }

        private void select_btn_Click(object sender, EventArgs e)
        {
            selectContacts();
        }

        private void new_btn_Click(object sender, EventArgs e)
        {
            newContact();
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            saveContact();
        }

        private void delete_btn_Click(object sender, EventArgs e)
        {
            deleteContact();
        }
        #endregion
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the layout: the contact list and Select button on the left panel, and the edit
        /// group box with New, Save, Delete and the field boxes on the right. The Name, Company,
        /// Email and Fax columns are added in that order, which setupUi and contact_lv_load rely on
        /// when they drop the fax column.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DirectMail_Base_AddressBook));
            this.splitContainer1 = new SplitContainer();
            this.select_btn = new Button();
            this.contact_lv = new NORMETOListView();
            this.name_col = new ColumnHeader();
            this.companyName_col = new ColumnHeader();
            this.emailAddress_col = new ColumnHeader();
            this.faxNumber_col = new ColumnHeader();
            this.cniPanel1 = new NORMETOPanel();
            this.contact_gb = new NORMETOGroupBox();
            this.suffixName_tb = new NORMETOTextBox();
            this.suffixName_lbl = new Label();
            this.prefixName_tb = new NORMETOTextBox();
            this.prefixName_lbl = new Label();
            this.companyName_tb = new NORMETOTextBox();
            this.companyName_lbl = new Label();
            this.faxNumber_tb = new MaskedTextBoxEditingControl();
            this.faxNumber_lbl = new Label();
            this.emailAddress_tb = new MaskedTextBoxEditingControl();
            this.directMailAddress_lbl = new Label();
            this.new_btn = new Button();
            this.delete_btn = new Button();
            this.middleName_tb = new NORMETOTextBox();
            this.middleName_lbl = new Label();
            this.save_btn = new Button();
            this.firstName_tb = new NORMETOTextBox();
            this.firstName_lbl = new Label();
            this.lastName_tb = new NORMETOTextBox();
            this.lastName_lbl = new Label();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cniPanel1.SuspendLayout();
            this.contact_gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.select_btn);
            this.splitContainer1.Panel1.Controls.Add(this.contact_lv);
            this.splitContainer1.Panel2.Controls.Add(this.cniPanel1);
            this.splitContainer1.Size = new Size(726, 524);
            this.splitContainer1.SplitterDistance = 265;
            this.splitContainer1.TabIndex = 13;
            // 
            // select_btn
            // 
            this.select_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.select_btn.BackColor = Color.Navy;
            this.select_btn.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.select_btn.ForeColor = Color.White;
            this.select_btn.Location = new Point(3, 490);
            this.select_btn.Name = "select_btn";
            this.select_btn.Size = new Size(257, 29);
            this.select_btn.TabIndex = 1;
            this.select_btn.Text = "Select";
            this.select_btn.UseVisualStyleBackColor = false;
            this.select_btn.Click += new EventHandler(this.select_btn_Click);
            // 
            // contact_lv
            // 
            this.contact_lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.contact_lv.Columns.AddRange(new ColumnHeader[] {
            this.name_col,
            this.companyName_col,
            this.emailAddress_col,
            this.faxNumber_col});
            this.contact_lv.FullRowSelect = true;
            this.contact_lv.GridLines = true;
            this.contact_lv.HideSelection = false;
            this.contact_lv.Location = new Point(0, 0);
            this.contact_lv.Name = "contact_lv";
            this.contact_lv.Size = new Size(263, 487);
            this.contact_lv.TabIndex = 0;
            this.contact_lv.UseCompatibleStateImageBehavior = false;
            this.contact_lv.View = View.Details;
            this.contact_lv.SelectedIndexChanged += new EventHandler(this.contact_lv_SelectedIndexChanged);
            this.contact_lv.MouseDoubleClick += new MouseEventHandler(this.contact_lv_MouseDoubleClick);
            // 
            // name_col
            // 
            this.name_col.Text = "Name";
            // 
            // companyName_col
            // 
            this.companyName_col.Text = "Company";
            // 
            // emailAddress_col
            // 
            this.emailAddress_col.Text = "Email";
            // 
            // faxNumber_col
            // 
            this.faxNumber_col.Text = "Fax";
            // 
            // cniPanel1
            // 
            this.cniPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cniPanel1.AutoScroll = true;
            this.cniPanel1.Controls.Add(this.contact_gb);
            this.cniPanel1.Location = new Point(0, 0);
            this.cniPanel1.Name = "cniPanel1";
            this.cniPanel1.Size = new Size(455, 522);
            this.cniPanel1.TabIndex = 12;
            // 
            // contact_gb
            // 
            this.contact_gb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.contact_gb.Controls.Add(this.suffixName_tb);
            this.contact_gb.Controls.Add(this.suffixName_lbl);
            this.contact_gb.Controls.Add(this.prefixName_tb);
            this.contact_gb.Controls.Add(this.prefixName_lbl);
            this.contact_gb.Controls.Add(this.companyName_tb);
            this.contact_gb.Controls.Add(this.companyName_lbl);
            this.contact_gb.Controls.Add(this.faxNumber_tb);
            this.contact_gb.Controls.Add(this.faxNumber_lbl);
            this.contact_gb.Controls.Add(this.emailAddress_tb);
            this.contact_gb.Controls.Add(this.directMailAddress_lbl);
            this.contact_gb.Controls.Add(this.new_btn);
            this.contact_gb.Controls.Add(this.delete_btn);
            this.contact_gb.Controls.Add(this.middleName_tb);
            this.contact_gb.Controls.Add(this.middleName_lbl);
            this.contact_gb.Controls.Add(this.save_btn);
            this.contact_gb.Controls.Add(this.firstName_tb);
            this.contact_gb.Controls.Add(this.firstName_lbl);
            this.contact_gb.Controls.Add(this.lastName_tb);
            this.contact_gb.Controls.Add(this.lastName_lbl);
            this.contact_gb.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.contact_gb.ForeColor = Color.Navy;
            this.contact_gb.Location = new Point(0, 0);
            this.contact_gb.Name = "contact_gb";
            this.contact_gb.Size = new Size(451, 519);
            this.contact_gb.TabIndex = 12;
            this.contact_gb.TabStop = false;
            this.contact_gb.Text = "Contact:";
            // 
            // suffixName_tb
            // 
            this.suffixName_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.suffixName_tb.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.suffixName_tb.Location = new Point(127, 240);
            this.suffixName_tb.Name = "suffixName_tb";
            this.suffixName_tb.Size = new Size(317, 22);
            this.suffixName_tb.TabIndex = 11;
            // 
            // suffixName_lbl
            // 
            this.suffixName_lbl.AutoSize = true;
            this.suffixName_lbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.suffixName_lbl.ForeColor = Color.Navy;
            this.suffixName_lbl.Location = new Point(7, 243);
            this.suffixName_lbl.Name = "suffixName_lbl";
            this.suffixName_lbl.Size = new Size(89, 16);
            this.suffixName_lbl.TabIndex = 27;
            this.suffixName_lbl.Text = "Suffix Name:";
            // 
            // prefixName_tb
            // 
            this.prefixName_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.prefixName_tb.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.prefixName_tb.Location = new Point(127, 212);
            this.prefixName_tb.Name = "prefixName_tb";
            this.prefixName_tb.Size = new Size(317, 22);
            this.prefixName_tb.TabIndex = 10;
            // 
            // prefixName_lbl
            // 
            this.prefixName_lbl.AutoSize = true;
            this.prefixName_lbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.prefixName_lbl.ForeColor = Color.Navy;
            this.prefixName_lbl.Location = new Point(7, 215);
            this.prefixName_lbl.Name = "prefixName_lbl";
            this.prefixName_lbl.Size = new Size(90, 16);
            this.prefixName_lbl.TabIndex = 25;
            this.prefixName_lbl.Text = "Prefix Name:";
            // 
            // companyName_tb
            // 
            this.companyName_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.companyName_tb.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.companyName_tb.Location = new Point(127, 268);
            this.companyName_tb.Name = "companyName_tb";
            this.companyName_tb.Size = new Size(317, 22);
            this.companyName_tb.TabIndex = 12;
            // 
            // companyName_lbl
            // 
            this.companyName_lbl.AutoSize = true;
            this.companyName_lbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.companyName_lbl.ForeColor = Color.Navy;
            this.companyName_lbl.Location = new Point(7, 271);
            this.companyName_lbl.Name = "companyName_lbl";
            this.companyName_lbl.Size = new Size(112, 16);
            this.companyName_lbl.TabIndex = 23;
            this.companyName_lbl.Text = "Company Name:";
            // 
            // faxNumber_tb
            // 
            this.faxNumber_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.faxNumber_tb.EditingControlDataGridView = null;
            this.faxNumber_tb.EditingControlFormattedValue = "";
            this.faxNumber_tb.EditingControlRowIndex = 0;
            this.faxNumber_tb.EditingControlValueChanged = true;
            this.faxNumber_tb.Location = new Point(127, 97);
            this.faxNumber_tb.Name = "faxNumber_tb";
            this.faxNumber_tb.Size = new Size(317, 25);
            this.faxNumber_tb.TabIndex = 6;
            // 
            // faxNumber_lbl
            // 
            this.faxNumber_lbl.AutoSize = true;
            this.faxNumber_lbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.faxNumber_lbl.ForeColor = Color.Navy;
            this.faxNumber_lbl.Location = new Point(7, 101);
            this.faxNumber_lbl.Name = "faxNumber_lbl";
            this.faxNumber_lbl.Size = new Size(89, 16);
            this.faxNumber_lbl.TabIndex = 20;
            this.faxNumber_lbl.Text = "Fax Number:";
            // 
            // emailAddress_tb
            // 
            this.emailAddress_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.emailAddress_tb.EditingControlDataGridView = null;
            this.emailAddress_tb.EditingControlFormattedValue = "";
            this.emailAddress_tb.EditingControlRowIndex = 0;
            this.emailAddress_tb.EditingControlValueChanged = true;
            this.emailAddress_tb.Location = new Point(127, 66);
            this.emailAddress_tb.Name = "emailAddress_tb";
            this.emailAddress_tb.Size = new Size(317, 25);
            this.emailAddress_tb.TabIndex = 5;
            // 
            // directMailAddress_lbl
            // 
            this.directMailAddress_lbl.AutoSize = true;
            this.directMailAddress_lbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.directMailAddress_lbl.ForeColor = Color.Navy;
            this.directMailAddress_lbl.Location = new Point(7, 70);
            this.directMailAddress_lbl.Name = "directMailAddress_lbl";
            this.directMailAddress_lbl.Size = new Size(79, 16);
            this.directMailAddress_lbl.TabIndex = 17;
            this.directMailAddress_lbl.Text = "Direct Mail:";
            // 
            // new_btn
            // 
            this.new_btn.BackColor = Color.Navy;
            this.new_btn.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.new_btn.ForeColor = Color.White;
            this.new_btn.Location = new Point(11, 24);
            this.new_btn.Name = "new_btn";
            this.new_btn.Size = new Size(75, 29);
            this.new_btn.TabIndex = 2;
            this.new_btn.Text = "New";
            this.new_btn.UseVisualStyleBackColor = false;
            this.new_btn.Click += new EventHandler(this.new_btn_Click);
            // 
            // delete_btn
            // 
            this.delete_btn.BackColor = Color.Navy;
            this.delete_btn.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.delete_btn.ForeColor = Color.White;
            this.delete_btn.Location = new Point(175, 24);
            this.delete_btn.Name = "delete_btn";
            this.delete_btn.Size = new Size(75, 29);
            this.delete_btn.TabIndex = 4;
            this.delete_btn.Text = "Delete";
            this.delete_btn.UseVisualStyleBackColor = false;
            this.delete_btn.Click += new EventHandler(this.delete_btn_Click);
            // 
            // middleName_tb
            // 
            this.middleName_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.middleName_tb.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.middleName_tb.Location = new Point(127, 184);
            this.middleName_tb.Name = "middleName_tb";
            this.middleName_tb.Size = new Size(317, 22);
            this.middleName_tb.TabIndex = 9;
            // 
            // middleName_lbl
            // 
            this.middleName_lbl.AutoSize = true;
            this.middleName_lbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.middleName_lbl.ForeColor = Color.Navy;
            this.middleName_lbl.Location = new Point(7, 187);
            this.middleName_lbl.Name = "middleName_lbl";
            this.middleName_lbl.Size = new Size(95, 16);
            this.middleName_lbl.TabIndex = 14;
            this.middleName_lbl.Text = "Middle Name:";
            // 
            // save_btn
            // 
            this.save_btn.BackColor = Color.Navy;
            this.save_btn.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.save_btn.ForeColor = Color.White;
            this.save_btn.Location = new Point(92, 24);
            this.save_btn.Name = "save_btn";
            this.save_btn.Size = new Size(75, 29);
            this.save_btn.TabIndex = 3;
            this.save_btn.Text = "Save";
            this.save_btn.UseVisualStyleBackColor = false;
            this.save_btn.Click += new EventHandler(this.save_btn_Click);
            // 
            // firstName_tb
            // 
            this.firstName_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.firstName_tb.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.firstName_tb.Location = new Point(127, 156);
            this.firstName_tb.Name = "firstName_tb";
            this.firstName_tb.Size = new Size(317, 22);
            this.firstName_tb.TabIndex = 8;
            // 
            // firstName_lbl
            // 
            this.firstName_lbl.AutoSize = true;
            this.firstName_lbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.firstName_lbl.ForeColor = Color.Navy;
            this.firstName_lbl.Location = new Point(7, 159);
            this.firstName_lbl.Name = "firstName_lbl";
            this.firstName_lbl.Size = new Size(79, 16);
            this.firstName_lbl.TabIndex = 12;
            this.firstName_lbl.Text = "First Name:";
            // 
            // lastName_tb
            // 
            this.lastName_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lastName_tb.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lastName_tb.Location = new Point(127, 128);
            this.lastName_tb.Name = "lastName_tb";
            this.lastName_tb.Size = new Size(317, 22);
            this.lastName_tb.TabIndex = 7;
            // 
            // lastName_lbl
            // 
            this.lastName_lbl.AutoSize = true;
            this.lastName_lbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lastName_lbl.ForeColor = Color.Navy;
            this.lastName_lbl.Location = new Point(7, 131);
            this.lastName_lbl.Name = "lastName_lbl";
            this.lastName_lbl.Size = new Size(78, 16);
            this.lastName_lbl.TabIndex = 4;
            this.lastName_lbl.Text = "Last Name:";
            // 
            // DirectMail_Base_AddressBook
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(726, 524);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(742, 563);
            this.Name = "DirectMail_Base_AddressBook";
            this.Text = "Address Book";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.cniPanel1.ResumeLayout(false);
            this.contact_gb.ResumeLayout(false);
            this.contact_gb.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
