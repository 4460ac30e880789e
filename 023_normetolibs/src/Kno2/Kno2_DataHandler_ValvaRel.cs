using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.Kno2
{
    /// <summary>
    /// The program-wide Kno2 data: the shared contact lists (each read and rebuilt under its own
    /// lock object), the unread message ids of the last check and the view told whether the
    /// integration is reachable.
    /// </summary>
    public class Kno2_DataHandler_ValvaRel
    {
        #region shared instance

        private static readonly object mainDataHandler_lockObj = new object();
        private static Kno2_DataHandler_ValvaRel mainDataHandler;

        public static Kno2_DataHandler_ValvaRel MainDataHandler
        {
            get
            {
                if (mainDataHandler == null)
                {
                    lock (mainDataHandler_lockObj)
                    {
                        if (mainDataHandler == null)
                            mainDataHandler = new Kno2_DataHandler_ValvaRel();
                    }
                }
                return mainDataHandler;
            }
        }

        #endregion

        #region contacts

        public readonly object contactListCont_lockObj = new object();
        public Kno2_Contact.ListContainer ContactListCont { get; } = new Kno2_Contact.ListContainer();
        public List<Kno2_Contact> Contact_emailSorted_list = new List<Kno2_Contact>();
        public List<Kno2_Contact> Contact_faxSorted_list = new List<Kno2_Contact>();

        public readonly object contactRolodexList_lockObj = new object();
        public List<Kno2_Contact> ContactRolodexList = new List<Kno2_Contact>();

        public readonly object contactExtendedList_lockObj = new object();
        public List<Kno2_Contact> ContactExtendedList = new List<Kno2_Contact>();

        #endregion

        #region view

        private readonly object updateUi_lockObj = new object();
        private Action<bool> updateUi;

        /// <summary>
        /// Sets the view told, after each check, whether the integration is reachable; null for
        /// none.
        /// </summary>
        public void init(Action<bool> updateUi)
        {
            lock (updateUi_lockObj)
                this.updateUi = updateUi;
        }

        private readonly object unreadMessageKno2IdList_lockObj = new object();
        private List<string> unreadMessageKno2IdList;

        /// <summary>
        /// A copy of the Kno2 ids of the unread messages of the last check; null before the first.
        /// </summary>
        public List<string> UnreadMessageKno2IdList
        {
            get
            {
                lock (unreadMessageKno2IdList_lockObj)
                    return unreadMessageKno2IdList == null ? null : new List<string>(unreadMessageKno2IdList);
            }
        }

        /// <summary>
        /// Raised, on the task's thread, after a check has stored new unread message ids.
        /// </summary>
        public event EventHandler UnreadMessagesChanged;

        /// <summary>
        /// Takes the unread message ids a finished check found, tells the view whether the
        /// integration is reachable and raises UnreadMessagesChanged. A cancelled check changes
        /// nothing.
        /// </summary>
        public void refreshUi_fromTaskData(Kno2_Task.TaskData taskData)
        {
            if (taskData == null || ThreadWrapper.cancelled(taskData.threadWrap))
                return;
            lock (unreadMessageKno2IdList_lockObj)
                unreadMessageKno2IdList = taskData.UnreadMessageKno2IdList == null ? new List<string>() : new List<string>(taskData.UnreadMessageKno2IdList);

            Action<bool> view;
            lock (updateUi_lockObj)
                view = updateUi;
            if (view != null)
                view(taskData.IntegrationActive);

            EventHandler handler = UnreadMessagesChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// The message window, set when it is first created.
        /// </summary>
        public static CNI_Interface.IDirectMail_Base_View IKnow2View;
    }
}
