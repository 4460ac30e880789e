using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.DirectMail
{
    /// <summary>
    /// The program-wide Direct Mail data: the practice's Direct SMTP and IMAP settings, the shared
    /// contact list with its email- and fax-sorted views, and the unread message ids of the last
    /// check. The contact list and its views are read and rebuilt under contactListCont_lockObj.
    /// </summary>
    public class DirectMail_DataHandler_ValvaRel
    {
        #region shared instance

        private static readonly object mainDataHandler_lockObj = new object();
        private static DirectMail_DataHandler_ValvaRel mainDataHandler;

        public static DirectMail_DataHandler_ValvaRel MainDataHandler
        {
            get
            {
                if (mainDataHandler == null)
                {
                    lock (mainDataHandler_lockObj)
                    {
                        if (mainDataHandler == null)
                            mainDataHandler = new DirectMail_DataHandler_ValvaRel();
                    }
                }
                return mainDataHandler;
            }
        }

        #endregion

        #region contacts

        public readonly object contactListCont_lockObj = new object();
        public DirectMail_Contact.ListContainer ContactListCont { get; } = new DirectMail_Contact.ListContainer();
        public List<DirectMail_Contact> Contact_emailSorted_list = new List<DirectMail_Contact>();
        public List<DirectMail_Contact> Contact_faxSorted_list = new List<DirectMail_Contact>();

        #endregion

        #region settings

        private readonly object settings_lockObj = new object();
        private bool smtpSettings_isInit = false;
        private Email smtpSettings;
        private bool imapSettings_isInit = false;
        private Email imapSettings;

        /// <summary>
        /// The practice's Direct SMTP settings, null when none are set. Read from the database on
        /// first use and again with forceRefresh.
        /// </summary>
        public Email SmtpSettings(bool forceRefresh)
        {
            lock (settings_lockObj)
            {
                if (forceRefresh || !smtpSettings_isInit)
                {
                    smtpSettings = NORMETOAdmin.Admin.getEmailSettingsDirect();
                    smtpSettings_isInit = true;
                }
                return smtpSettings;
            }
        }

        /// <summary>
        /// The practice's Direct IMAP settings, null when none are set. Read from the database on
        /// first use and again with forceRefresh.
        /// </summary>
        public Email ImapSettings(bool forceRefresh)
        {
            lock (settings_lockObj)
            {
                if (forceRefresh || !imapSettings_isInit)
                {
                    imapSettings = NORMETOAdmin.Admin.getEmailSettingsDirectIMAP();
                    imapSettings_isInit = true;
                }
                return imapSettings;
            }
        }

        #endregion

        #region unread messages

        private readonly object unreadMessageIdList_lockObj = new object();
        private List<string> unreadMessageIdList;

        /// <summary>
        /// A copy of the unread message ids of the last check; null before the first one.
        /// </summary>
        public List<string> UnreadMessageIdList
        {
            get
            {
                lock (unreadMessageIdList_lockObj)
                    return unreadMessageIdList == null ? null : new List<string>(unreadMessageIdList);
            }
        }

        /// <summary>
        /// Raised, on the task's thread, after a check has stored new unread message ids.
        /// </summary>
        public event EventHandler UnreadMessagesChanged;

        /// <summary>
        /// Takes the unread message ids a finished check found and tells the views that show them.
        /// A cancelled check changes nothing.
        /// </summary>
        public void refreshUi_fromTaskData(DirectMail_Task.TaskData taskData)
        {
            if (taskData == null || ThreadWrapper.cancelled(taskData.threadWrap))
                return;
            lock (unreadMessageIdList_lockObj)
                unreadMessageIdList = taskData.UnreadMessageIdList == null ? new List<string>() : new List<string>(taskData.UnreadMessageIdList);
            EventHandler handler = UnreadMessagesChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// The message window, set when it is first created.
        /// </summary>
        public static CNI_Interface.IDirectMail_Base_View IDirectMailView;
    }
}
