using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Net.Mail;
using System.IO;
using System.Xml;

using normeto.opti.utilities;
using normeto.libs.Sync;
using normeto.libs.MU;
using normeto.libs.DirectMail_Base;
using ICSharpCode.SharpZipLib.Zip;
using VelteRix;
using Limilabs.Mail;
using CCD = CCD_SDTC;

namespace normeto.libs.DirectMail
{
	/// <summary>
	/// Groups the static task entry points; an instance only forwards willWaitOn to NORMETOTask,
	/// and all real work happens in the static methods, which receive their state through TaskData.
	/// </summary>
	public class DirectMail_Task : NORMETOTask
	{
		/// <summary>
		/// Identifies which operation a TaskData was built for. Each member has an explicit number,
		/// so reordering the list does not change any stored or compared value; add new members
		/// with new numbers.
		/// </summary>
		public enum Task
		{
			RetrieveUnreadMessageCount = 0,
			Attempt_RetrieveNewMessages = 1,
			PortMessagesFromOldVersion = 2,
			RetrieveNewMessages = 3,
			RetrieveMessages = 4,
			SendMessage = 5,
			RetrieveAddresses = 6,
			RetrieveMessages_Manual = 7,
            RetrieveContacts = 8,
		}

		/// <summary>
		/// Input and output bag for one task run. Every constructor passes the same fixed flags to
		/// the base and sets only the fields its operation needs, so the other fields keep their
		/// defaults (null, false or 0). The base-class async field is assigned after the base call
		/// in every constructor.
		/// </summary>
		public class TaskData : NORMETOTaskData_ValvaRel
		{
			private DirectMail_Task.Task task;
			private bool integrationActive;

			public DirectMail_Task.Task TaskProp
			{
				get { return this.task; }
			}

			public bool IntegrationActive
			{
				get { return this.integrationActive; }
				set { this.integrationActive = value; }
			}

			/// <summary>
			/// Only the constructor that takes refreshFromApi sets this; it stays false for every
			/// other way of building TaskData.
			/// </summary>
			private bool refreshFromApi;

			public bool RefreshFromApi
			{
				get { return this.refreshFromApi; }
			}

			/// <summary>
			/// Output of retrieveUnreadMessageCount, replaced on each run that gets past the
			/// permission checks; when those checks return early, the previous value is left in
			/// place.
			/// </summary>
			private List<string> unreadMessageIdList;

			public List<string> UnreadMessageIdList
			{
				get { return this.unreadMessageIdList; }
				set { this.unreadMessageIdList = value; }
			}

			private List<DirectMail_Message> msgList;

			public List<DirectMail_Message> MsgList
			{
				get { return this.msgList; }
			}

			/// <summary>
			/// Output of retrieveMessages: the selected messages, sorted by id, with a date
			/// comparer added through addSub.
			/// </summary>
			private DirectMail_Message.ListContainer msgListCont;

			public DirectMail_Message.ListContainer MsgListCont
			{
				get { return this.msgListCont; }
				set { this.msgListCont = value; }
			}
			/// <summary>
			/// Patient cache ordered by Patient.CompareAcctid. retrieveMessages searches it and
			/// merges newly loaded patients into it by ref, so the list must keep that order.
			/// Passing the same list on later calls avoids reselecting patients already loaded.
			/// </summary>
			public	List<Patient>	patAcctidSortedList;

			/// <summary>
			/// Search filters forwarded unchanged to DirectMail_Message.ListContainer.select by
			/// retrieveMessages; this field and the ones down to endDate are set only by the long
			/// retrieveMessages constructor.
			/// </summary>
			private DirectMail_Message.MessageSearchMode messageSearchMode;

			public DirectMail_Message.MessageSearchMode MessageSearchModeProp
			{
				get { return this.messageSearchMode; }
			}

			private DirectMail_Message.OriginatingApplication origApp;

			public DirectMail_Message.OriginatingApplication OrigApp
			{
				get { return this.origApp; }
			}

			private List<string> fromAddressList;

			public List<string> FromAddressList
			{
				get { return this.fromAddressList; }
			}

			private List<string> toAddressList;

			public List<string> ToAddressList
			{
				get { return this.toAddressList; }
			}

			private int? userAction_empid;

			public int? UserAction_empid
			{
				get { return this.userAction_empid; }
			}

			private List<string> userAction_directAddressList;

			public List<string> UserAction_directAddressList
			{
				get { return this.userAction_directAddressList; }
			}

			private DateTime? startDate;

			public DateTime? StartDate
			{
				get { return this.startDate; }
			}

			private DateTime? endDate;

			public DateTime? EndDate
			{
				get { return this.endDate; }
			}

			/// <summary>
			/// The message sendMessage transmits and saves. A non-null id makes sendMessage update
			/// that existing row; a null id makes it insert a new one.
			/// </summary>
			private DirectMail_Message message;

			public DirectMail_Message Message
			{
				get { return this.message; }
			}

			/// <summary>
			/// Attachments for sendMessage. Entries without fileData are filled in place from their
			/// stored data rows before sending, so the objects held here are modified.
			/// </summary>
			private List<DirectMail_MessageAttachment> messageAttachmentList;

			public List<DirectMail_MessageAttachment> MessageAttachmentList
			{
				get { return this.messageAttachmentList; }
			}

			private bool updateUi;

			public bool UpdateUi
			{
				get { return this.updateUi; }
			}

			/// <summary>
			/// Set by attempt_retrieveNewMessages to the sync object read back from INI data after
			/// a claim, or to null when that read-back cannot be deserialized.
			/// </summary>
			private SyncObject syncObj;

			public SyncObject SyncObj
			{
				get { return this.syncObj; }
				set { this.syncObj = value; }
			}

			/// <summary>
			/// Result of attempt_retrieveNewMessages: true only when a claim was written and the
			/// read-back copy confirmed it for this host and token. It stays unchanged when no
			/// claim was attempted.
			/// </summary>
			private bool shouldPerform;

			public bool ShouldPerform
			{
				get { return this.shouldPerform; }
				set { this.shouldPerform = value; }
			}

			/// <summary>
			/// retrieveContacts locks on this object while it rebuilds the contact container and
			/// both sorted lists, so every other user of those lists must lock the same object. A
			/// null value makes the lock statement throw.
			/// </summary>
			private object contactListCont_lockObj;
			public object ContactListCont_lockObj
			{
				get { return this.contactListCont_lockObj; }
				set { this.contactListCont_lockObj = value; }
			}

			/// <summary>
			/// Contact cache that retrieveContacts either fills completely or refreshes with rows
			/// changed since its LastRefreshDateTime.
			/// </summary>
			private DirectMail_Contact.ListContainer contactListCont;
			public DirectMail_Contact.ListContainer ContactListCont
			{
				get { return this.contactListCont; }
			}

			/// <summary>
			/// Views of the contact list ordered by email address and by fax number.
			/// retrieveContacts calls Clear on both directly, so they must be non-null lists when
			/// passed in.
			/// </summary>
			public List<DirectMail_Contact>		contact_emailSorted_list;
			public List<DirectMail_Contact>		contact_faxSorted_list;

			/// <summary>
			/// Stored by the message-and-delay constructor only; nothing in these methods reads it.
			/// </summary>
			private int delayInMs;

			public int DelayInMs
			{
				get { return this.delayInMs; }
			}

			/// <summary>
			/// Caller callback that taskCompleted invokes with this TaskData once the task has
			/// finished.
			/// </summary>
			public delegate void TaskComplete(DirectMail_Task.TaskData data);
			private TaskComplete taskComplete;

			public TaskComplete TaskCompleteProp
			{
				get { return this.taskComplete; }
			}

			/// <summary>
			/// Minimal form: no callback, no controls and no inputs beyond the task kind.
			/// </summary>
			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async)
				: base(taskAction, taskCompleted, null, false, true, false, null)
			{
				this.task = task;
				this.async = async;
			}

			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async, TaskComplete taskComplete)
				: base(taskAction, taskCompleted, null, false, true, false, null)
			{
				this.task = task;
				this.async = async;
				this.taskComplete = taskComplete;
			}

			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async, TaskComplete taskComplete, List<object> ctrlList)
				: base(taskAction, taskCompleted, null, false, true, false, ctrlList)
			{
				this.task = task;
				this.async = async;
				this.taskComplete = taskComplete;
			}

			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async, List<DirectMail_Message> msgList, TaskComplete taskComplete, List<object> ctrlList)
				: base(taskAction, taskCompleted, null, false, true, false, ctrlList)
			{
				this.task = task;
				this.async = async;
				this.msgList = msgList;
				this.taskComplete = taskComplete;
			}

			/// <summary>
			/// Used when the caller needs RefreshFromApi; callback and controls are also supplied.
			/// </summary>
			public TaskData( TaskAction taskAction, TaskCompleted taskCompleted, Task task, bool async, bool refreshFromApi, TaskComplete taskComplete, List<object> ctrlList )
				: base( taskAction, taskCompleted, null, false, true, false, ctrlList )
			{
				this.task = task;
				this.async = async;
				this.refreshFromApi = refreshFromApi;
				this.taskComplete = taskComplete;
			}

			/// <summary>
			/// Contact-refresh form: the lock object, the container and both sorted lists must all
			/// refer to the caller's shared instances, because retrieveContacts modifies them in
			/// place.
			/// </summary>
			public TaskData( TaskAction taskAction, TaskCompleted taskCompleted, Task task, bool async, object contactListCont_lockObj, DirectMail_Contact.ListContainer contactListCont, List<DirectMail_Contact> contact_emailSorted_list, List<DirectMail_Contact> contact_faxSorted_list, TaskComplete taskComplete, List<object> ctrlList )
				: base( taskAction, taskCompleted, null, false, true, false, ctrlList )
			{
				this.task = task;
				this.async = async;
				this.contactListCont_lockObj = contactListCont_lockObj;
				this.contactListCont = contactListCont;
				this.contact_emailSorted_list = contact_emailSorted_list;
				this.contact_faxSorted_list = contact_faxSorted_list;
				this.taskComplete = taskComplete;
			}

			/// <summary>
			/// Sync form: carries a SyncObject but no callback or controls.
			/// </summary>
			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async, SyncObject syncObj)
				: base(taskAction, taskCompleted, null, false, true, false, null)
			{
				this.task = task;
				this.async = async;
				this.syncObj = syncObj;
			}

			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async, bool updateUi, TaskComplete taskComplete)
				: base(taskAction, taskCompleted, null, false, true, false, null)
			{
				this.task = task;
				this.async = async;
				this.updateUi = updateUi;
				this.taskComplete = taskComplete;
			}

			/// <summary>
			/// Query form for retrieveMessages. The patient list is kept by reference so the cache
			/// it holds is extended in place.
			/// </summary>
			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async, DirectMail_Message.ListContainer msgListCont, List<Patient> patAcctidSortedList, DirectMail_Message.MessageSearchMode messageSearchMode, DirectMail_Message.OriginatingApplication origApp, List<string> fromAddressList, List<string> toAddressList, int? userAction_empid, List<string> userAction_directAddressList, DateTime? startDate, DateTime? endDate, TaskComplete taskComplete, List<object> ctrlList)
				: base(taskAction, taskCompleted, null, false, true, false, ctrlList)
			{
				this.task = task;
				this.async = async;
				this.msgListCont = msgListCont;
				this.patAcctidSortedList = patAcctidSortedList;
				this.messageSearchMode = messageSearchMode;
				this.origApp = origApp;
				this.fromAddressList = fromAddressList;
				this.toAddressList = toAddressList;
				this.userAction_empid = userAction_empid;
				this.userAction_directAddressList = userAction_directAddressList;
				this.startDate = startDate;
				this.endDate = endDate;
				this.taskComplete = taskComplete;
			}

			/// <summary>
			/// Message-and-delay form. It sets no TaskComplete, so taskCompleted does nothing for
			/// data built this way.
			/// </summary>
			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async, DirectMail_Message message, int delayInMs, List<object> ctrlList)
				: base(taskAction, taskCompleted, null, false, true, false, ctrlList)
			{
				this.task = task;
				this.async = async;
				this.message = message;
				this.delayInMs = delayInMs;
			}

			/// <summary>
			/// Send form: the message plus its attachment list, a callback and the controls that
			/// may contain a LoadingProgressCtrl.
			/// </summary>
			public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, DirectMail_Task.Task task, bool async, DirectMail_Message message, List<DirectMail_MessageAttachment> messageAttachmentList, TaskComplete taskComplete, List<object> ctrlList)
				: base(taskAction, taskCompleted, null, false, true, false, ctrlList)
			{
				this.task = task;
				this.async = async;
				this.message = message;
				this.messageAttachmentList = messageAttachmentList;
				this.taskComplete = taskComplete;
			}
		}

		/// <summary>
		/// All behaviour lives in the static methods; the instance only passes willWaitOn to the
		/// base task.
		/// </summary>
		public DirectMail_Task(bool willWaitOn)
			: base(willWaitOn)
		{
		}

		/// <summary>
		/// Looks up the IDs of unread messages addressed to this installation's mailbox address and
		/// stores them in UnreadMessageIdList. The lookup runs only for a permitted current
		/// employee who has not switched off notifications. The address comes from the IMAP
		/// settings and falls back to the SMTP settings.
		/// </summary>
		public static void retrieveUnreadMessageCount(NORMETOTaskData data)
		{
			// A null or foreign data object is a programming error and throws a plain Exception;
			// every entry point except taskCompleted, which returns quietly, starts this way.
			if (data == null || !(data is DirectMail_Task.TaskData)) throw new Exception();
			DirectMail_Task.TaskData taskData = (DirectMail_Task.TaskData)data;
			// Cancellation is checked before any work, so a cancelled run leaves TaskData
			// untouched.
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			// Takes the first LoadingProgressCtrl found in ctrlList. When none is found,
			// loadingCtrl stays null and the tracker is still built with it.
			LoadingProgressCtrl loadingCtrl = null;
			if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
			{
				foreach (object obj in (List<object>)taskData.ctrlList)
				{
					if (!(obj is LoadingProgressCtrl)) continue;
					loadingCtrl = (LoadingProgressCtrl)obj;
					break;
				}
			}
			ProgressTracker progressTracker = new ProgressTracker(loadingCtrl, 1);

			// Permission rule: allowed when the employee setting is EnabledWithApproval, or when
			// it is DefaultFromEmpSetting and the employee is a master admin or has both tab 7 and
			// admin page 12. For example, a non-admin on DefaultFromEmpSetting with tab 7 but
			// without page 12 is refused.
			bool userIsPermittedToUseDirectMail =
				NORMETOAdmin.Admin.currentEmp != null &&
				(NORMETOAdmin.Admin.currentEmp.directMail_enabledForUser == DirectMail_EmpIntegrationBase.DirectMail_EmpIntegrationBase_EnabledForUser.EnabledWithApproval ||
				(NORMETOAdmin.Admin.currentEmp.directMail_enabledForUser == DirectMail_EmpIntegrationBase.DirectMail_EmpIntegrationBase_EnabledForUser.DefaultFromEmpSetting &&
				(NORMETOAdmin.Admin.currentEmp.master_admin ||
				(NORMETOArray.Contains(NORMETOAdmin.Admin.currentEmp.getTabs(), 7) && NORMETOArray.Contains(NORMETOAdmin.Admin.currentEmp.getAdminPages(), 12)))));
			// Returning here leaves UnreadMessageIdList at its previous value rather than clearing
			// it.
			if (!(NORMETOAdmin.Admin.currentEmp != null && userIsPermittedToUseDirectMail)) return;
			// Employees who turned off the notification get no count at all, even though they are
			// permitted.
			if (NORMETOAdmin.Admin.currentEmp.directMail_dontShowNotification) return;

			StringBuilder strB = null;
			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());

			List<string> addressList = null;

			string emailAddress = null;
			// The address is taken from the username if that is a valid address, otherwise from
			// fromEmail. IMAP is checked first and SMTP only when IMAP gave nothing. For example,
			// an IMAP username that is not an address but a valid IMAP fromEmail yields that
			// fromEmail, and SMTP is never read.
			Email imapSettings = DirectMail_DataHandler_ValvaRel.MainDataHandler.ImapSettings(false);
			if (imapSettings != null)
			{
				if (NORMETOEmail.testEmailAddressIsValid(imapSettings.username)) emailAddress = imapSettings.username;
				else if (NORMETOEmail.testEmailAddressIsValid(imapSettings.fromEmail)) emailAddress = imapSettings.fromEmail;
			}
			if (string.IsNullOrEmpty(emailAddress))
			{
				Email smtpSettings = DirectMail_DataHandler_ValvaRel.MainDataHandler.SmtpSettings(false);
				if (smtpSettings != null)
				{
					if (NORMETOEmail.testEmailAddressIsValid(smtpSettings.username)) emailAddress = smtpSettings.username;
					else if (NORMETOEmail.testEmailAddressIsValid(smtpSettings.fromEmail)) emailAddress = smtpSettings.fromEmail;
				}
			}
			// addressList starts as null and is created by this insert, giving a one-entry list
			// ordered by NORMETOString.CompareNormal.
			ValneVo.InsertIntoSortedList<string>(ref addressList, emailAddress, NORMETOString.CompareNormal());

			DirectMail_Message.ObjSqlHandler onlineMsgSqlHn = new DirectMail_Message.ObjSqlHandler();
			// The same one-address list is passed as both the first and third arguments, with null
			// between them.
			taskData.UnreadMessageIdList = onlineMsgSqlHn.getUnread_directmailIds(addressList, null, addressList, taskData.threadWrap);
		}

		/// <summary>
		/// Claim record for the periodic inbox poll, serialized as XML under the element name "so"
		/// and stored in INI data so that separate running instances read the same record.
		/// </summary>
		[System.Serializable]
		[System.Xml.Serialization.XmlType("so")]
		[System.Xml.Serialization.XmlRoot("so")]
		public class DirectMail_RetrieveNewMessages_SyncObj : SyncObject
		{
			/// <summary>
			/// Lazily built shared instance. The outer flag check skips locking once it is set; the
			/// second check inside the lock stops two threads that both saw false from each
			/// creating a template.
			/// </summary>
			private static bool templateIsInit = false;
			private static readonly object templateLockObj = new object();
			private static DirectMail_RetrieveNewMessages_SyncObj template = null;

			public static DirectMail_RetrieveNewMessages_SyncObj Template
			{
				get
				{
					if (!templateIsInit)
					{
						lock (templateLockObj)
						{
							if (!templateIsInit)
							{
								template = new DirectMail_RetrieveNewMessages_SyncObj();
								templateIsInit = true;
							}
						}
					}

					return template;
				}
			}

			/// <summary>
			/// These interval settings carry XmlIgnore, so they are never written to the INI XML;
			/// every deserialized copy reports continuous mode with a status update every 1 minute
			/// and a status check every 5 minutes.
			/// </summary>
			[System.Xml.Serialization.XmlIgnore]
			public override bool Continuous
			{
				get { return true; }
			}

			[System.Xml.Serialization.XmlIgnore]
			public override SyncObject.IntervalType Continuous_StatusUpdate_IntervalType
			{
				get { return SyncObject.IntervalType.Minutes; }
			}

			[System.Xml.Serialization.XmlIgnore]
			public override int Continuous_StatusUpdate_IntervalValue
			{
				get { return 1; }
			}

			[System.Xml.Serialization.XmlIgnore]
			public override SyncObject.IntervalType Continuous_StatusCheck_IntervalType
			{
				get { return SyncObject.IntervalType.Minutes; }
			}

			[System.Xml.Serialization.XmlIgnore]
			public override int Continuous_StatusCheck_IntervalValue
			{
				get { return 5; }
			}

			/// <summary>
			/// XmlSerializer needs a public parameterless constructor to rebuild this object from
			/// the stored XML.
			/// </summary>
			public DirectMail_RetrieveNewMessages_SyncObj()
			{
			}
		}

        /// <summary>
        /// Decides whether this instance should run the inbox poll, recording the answer in
        /// ShouldPerform and SyncObj. It reads the shared record from INI data and claims it when
        /// the record is missing or shouldRunUpdate says an update is due. It writes the claim
        /// back, re-reads it, and trusts only the re-read copy. When no claim is made,
        /// ShouldPerform and SyncObj are left as they were.
        /// </summary>
        public static void attempt_retrieveNewMessages( NORMETOTaskData data )
        {
            if( data == null || !(data is TaskData) ) throw new Exception();
            TaskData taskData = (TaskData)data;
            if( ThreadWrapper.cancelled( taskData.threadWrap ) ) return;

            LoadingProgressCtrl loadingCtrl = null;
            if( ValneVo.NotNullOrEmpty( taskData.ctrlList ) )
            {
                foreach( object obj in (List<object>)taskData.ctrlList )
                {
                    if( !(obj is LoadingProgressCtrl) ) continue;
                    loadingCtrl = (LoadingProgressCtrl)obj;
                    break;
                }
            }
            ProgressTracker progressTracker = new ProgressTracker( loadingCtrl, 1 );

            StringBuilder strB = null;
            strB = new StringBuilder();
            strB.Append( NORMETOStackTrace.getTypeAndMethodStr( true ) ).Append( "started" );
            progressTracker.addLog( strB.ToString() );
            NORMETOLog.printToLog( strB.ToString() );

            DirectMail_RetrieveNewMessages_SyncObj syncObj = null;
            
            string hostName = NORMETOAdmin.getHostName();
            // Stays 0 unless a claim is written; it then holds the token value this instance
            // wrote.
            long ownershipToken = 0;
            string xmlString = NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.DirectMailIntegration_RetrieveUnread_Sync );
            syncObj = NORMETOAdmin.XmlDeserializeFromString<DirectMail_RetrieveNewMessages_SyncObj>( xmlString );
            bool shouldRunUpdate = false;
            // A missing or unparseable record counts as due, so the first instance to run creates
            // and claims it.
            if( syncObj == null )
            {
                syncObj = new DirectMail_RetrieveNewMessages_SyncObj();
                shouldRunUpdate = true;
            }
            else shouldRunUpdate = syncObj.shouldRunUpdate( NORMETOAdmin.Admin.getWStime() );
            // The claim sets this host, marks ownership taken, clears lastUpdate, stamps the
            // status time, marks the record incomplete and tags it with this app instance's guid.
            if( shouldRunUpdate )
            {
                syncObj.hostName = hostName;
                syncObj.ownershipTaken = true;
                syncObj.lastUpdate = null;
                syncObj.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                // Bumping the token lets the read-back tell this write apart from earlier ones: a
                // stored token of 4 becomes 5, and 5 is what shouldRunUpdate2 is later given to
                // check.
                syncObj.ownershipToken++;
                syncObj.complete = false;
                syncObj.appInstanceGuid2 = SyncObject.AppInstanceGuid;

                ownershipToken = syncObj.ownershipToken;

                NORMETOAdmin.Admin.writeINIData(
                        NORMETOAdmin.INI_FID_Types.DirectMailIntegration_RetrieveUnread_Sync,
                        NORMETOAdmin.XmlSerializeToString( syncObj ) );

                // The record is read again rather than reusing the in-memory object, so a claim
                // written by another instance between the write and this read shows up here.
                xmlString = NORMETOAdmin.Admin.getINIData( NORMETOAdmin.INI_FID_Types.DirectMailIntegration_RetrieveUnread_Sync );
                syncObj = NORMETOAdmin.XmlDeserializeFromString<DirectMail_RetrieveNewMessages_SyncObj>( xmlString );

                // shouldRunUpdate2 checks the re-read record against this host name and the token
                // just written; when the re-read fails, shouldRunUpdate keeps its earlier true
                // value.
                if( syncObj != null )
                    shouldRunUpdate = syncObj.shouldRunUpdate2( hostName, true, ownershipToken );

                // The null test keeps ShouldPerform false when the re-read could not be
                // deserialized, even though shouldRunUpdate may still be true.
                taskData.ShouldPerform = shouldRunUpdate && (syncObj != null);
                taskData.SyncObj = syncObj;
            }
        }

        /// <summary>
        /// Moves legacy email records into the Direct Mail tables batch by batch, marking each
        /// source record as ported to version 2. getAllEmails is called with 1, 2 and 10 until it
        /// returns an empty batch, so the loop relies on ported records no longer being returned.
        /// Per message, the steps match retrieveNewMessages: a duplicate check, demographics taken
        /// from an attached clinical document, parent-first inserts and child-first completion
        /// flags.
        /// </summary>
        public static void portMessagesFromOldVersion(NORMETOTaskData data)
		{
			if (data == null || !(data is DirectMail_Task.TaskData)) throw new Exception();
			DirectMail_Task.TaskData taskData = (DirectMail_Task.TaskData)data;
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			LoadingProgressCtrl loadingCtrl = null;
			if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
			{
				foreach (object obj in (List<object>)taskData.ctrlList)
				{
					if (!(obj is LoadingProgressCtrl)) continue;
					loadingCtrl = (LoadingProgressCtrl)obj;
					break;
				}
			}
			ProgressTracker progressTracker = new ProgressTracker(loadingCtrl, 1);

			StringBuilder strB = null;
			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());

			DirectMail_Message.ObjSqlHandler locMsgSqlHn = new DirectMail_Message.ObjSqlHandler();
			DirectMail_Message_ToAddress.ObjSqlHandler locMsgToAddrSqlHn = new DirectMail_Message_ToAddress.ObjSqlHandler();
			DirectMail_MessageAttachment.ObjSqlHandler locMsgAttachSqlHn = new DirectMail_MessageAttachment.ObjSqlHandler();
			DirectMail_MessageAttachment_Data.ObjSqlHandler locMsgAttachDataSqlHn = new DirectMail_MessageAttachment_Data.ObjSqlHandler();

			NORMETOEmail[] msgs = null;
			do
			{
				// The do-while runs at least once and ends only when a call returns null or an
				// empty array.
				msgs = NORMETOAdmin.Admin.getAllEmails(1, 2, 10);
				if (NORMETOArray.NotNullOrEmpty(msgs))
				{
					for (int i = 0; i < msgs.Length; i++)
					{
						NORMETOEmail msg = msgs[i];
						
						DirectMail_Message locMsg = new DirectMail_Message();
						List<Limilabs.Mail.MIME.MimeData> mimeDataList = null;
						// copyFrom fills the message from the stored mail and uid and hands back
						// its MIME parts, which are later scanned for a clinical document and
						// turned into attachments.
						locMsg.copyFrom(msg.mail, msg.uid, out mimeDataList);
						locMsg.origApp = DirectMail_Message.OriginatingApplication.DirectMail;
						locMsg.isSent = true;
						// The date is converted to local time only when present, so a message
						// without a date stays null here.
						if( locMsg.date != null ) locMsg.date = locMsg.date.Value.ToLocalTime();
						locMsg.acctid = msg.acctid;
						locMsg.locid = msg.locid;
						// When a row with the same origin and directmail_id already exists, the
						// legacy record is only marked as ported and no new rows are written.
						if (locMsgSqlHn.getCount(locMsg.origApp, locMsg.directmail_id, true, taskData.threadWrap) > 0)
						{
							NORMETOAdmin.Admin.updateEmail_portedToVersion(msg.directid, 2);
							continue;
						}

						if (ValneVo.NotNullOrEmpty(mimeDataList))
						{
							foreach (Limilabs.Mail.MIME.MimeData mimeData in mimeDataList)
							{
								if (!NORMETOArray.NotNullOrEmpty(mimeData.Data)) continue;
								// Tries each non-empty MIME part in order and stops at the first
								// one accepted as a clinical document, so later parts never
								// overwrite the demographics.
								if (attemptSetPatientDemographicsFromCcd(locMsg, mimeData.Data)) break;
							}
						}

						// The message row is inserted before its recipients and attachments, which
						// are generated from locMsg afterwards. A failed insert here uses break,
						// which leaves this record unmarked and ends the pass over the current
						// batch.
						if (!locMsg.sqlInsert<DirectMail_Message>(false))
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Message in database");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							break;
						}

						// A count above one after the insert means a row with the same
						// directmail_id appeared between the first check and this insert. This
						// copy is deleted so that only one remains, and the legacy record is still
						// marked as ported.
						if (locMsgSqlHn.getCount(locMsg.origApp, locMsg.directmail_id, true, taskData.threadWrap) > 1)
						{
							if (!locMsg.sqlDelete())
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to delete Message in database after duplicate was found");
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								break;
							}

							NORMETOAdmin.Admin.updateEmail_portedToVersion(msg.directid, 2);

							continue;
						}

						// Recipient rows are built from the message and the original mail object.
						List<DirectMail_Message_ToAddress> locMsgToAddrList = DirectMail_Message_ToAddress.generateFrom(locMsg, msg.mail);

						if (ValneVo.NotNullOrEmpty(locMsgToAddrList))
						{
							foreach (DirectMail_Message_ToAddress locMsgToAddr in locMsgToAddrList)
							{
								if (!locMsgToAddr.sqlInsert<DirectMail_Message_ToAddress>(false))
								{
									strB = new StringBuilder();
									strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Message ToAddress in database");
									NORMETOLog.printToLog(strB.ToString());
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
									// Failures while inserting child rows return from the whole
									// method, while failures on the message row or on the
									// completion flags only break out of the batch.
									return;
								}
							}
						}

						List<DirectMail_MessageAttachment> locMsgAttachList = DirectMail_MessageAttachment.generateFrom(locMsg, mimeDataList);

						if (ValneVo.NotNullOrEmpty(locMsgAttachList))
						{
							foreach (DirectMail_MessageAttachment locMsgAttach in locMsgAttachList)
							{
								if (!locMsgAttach.sqlInsert<DirectMail_MessageAttachment>(false))
								{
									strB = new StringBuilder();
									strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Message Attachment");
									NORMETOLog.printToLog(strB.ToString());
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
									return;
								}
							}
						}

						// Attachment data rows are produced from the attachment list just
						// inserted, so their generation follows the attachment inserts.
						List<DirectMail_MessageAttachment_Data> locMsgAttachDataList = DirectMail_Base_MessageAttachment_Data.generateFrom<DirectMail_MessageAttachment, DirectMail_MessageAttachment_Data>(locMsgAttachList);

						if (ValneVo.NotNullOrEmpty(locMsgAttachDataList))
						{
							foreach (DirectMail_MessageAttachment_Data locMsgAttachData in locMsgAttachDataList)
							{
								if (!locMsgAttachData.sqlInsert<DirectMail_MessageAttachment_Data>(false))
								{
									strB = new StringBuilder();
									strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Message Attachment Data");
									NORMETOLog.printToLog(strB.ToString());
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
									return;
								}
							}
						}

						// Completion flags are set child-first: attachment data, then attachments,
						// then recipients, and the message row last, so the message is the final
						// row marked complete.
						if (ValneVo.NotNullOrEmpty(locMsgAttachList))
						{
							foreach (DirectMail_MessageAttachment locMsgAttach in locMsgAttachList)
							{
								if (!locMsgAttachDataSqlHn.update_complete_true<DirectMail_MessageAttachment>(locMsgAttach, locMsgAttachDataList, taskData.threadWrap, ref taskData.errorTracker))
								{
									strB = new StringBuilder();
									strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Message Attachment Data rows as complete");
									NORMETOLog.printToLog(strB.ToString());
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
									return;
								}
							}
						}

						if (!locMsgAttachSqlHn.update_complete_true(locMsgAttachList, taskData.threadWrap, ref taskData.errorTracker))
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Message Attachment rows as complete");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							break;
						}

						if (!locMsgToAddrSqlHn.update_complete_true<DirectMail_Message>(locMsg, locMsgToAddrList, taskData.threadWrap, ref taskData.errorTracker))
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Message ToAddress rows as complete");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							break;
						}

						if (!locMsgSqlHn.update_complete_true(new List<DirectMail_Message>() { locMsg }, taskData.threadWrap, ref taskData.errorTracker))
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Message row as complete");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							break;
						}

						// The legacy record is marked as ported only after every insert and
						// completion flag has succeeded.
						NORMETOAdmin.Admin.updateEmail_portedToVersion(msg.directid, 2);
					}
				}
			}
			while (NORMETOArray.NotNullOrEmpty(msgs));
		}

		/// <summary>
		/// Imports every message in the configured IMAP inbox into the database and deletes each
		/// from the server once it is stored. It connects, logs in, selects the inbox and lists
		/// UIDs. For each UID it downloads and parses the mail, handles undeliverable notices
		/// against stored references, skips duplicates, writes rows parent-first, flags them
		/// child-first, and finally deletes the server copy. Any failure is logged and ends the
		/// run.
		/// </summary>
		public static void retrieveNewMessages(NORMETOTaskData data)
		{
            // Support users return before the argument check, so they neither poll nor raise the
            // wrong-data exception.
            if( NORMETOAdmin.supportUser ) return;

            if (data == null || !(data is DirectMail_Task.TaskData)) throw new Exception();
			DirectMail_Task.TaskData taskData = (DirectMail_Task.TaskData)data;
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			LoadingProgressCtrl loadingCtrl = null;
			if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
			{
				foreach (object obj in (List<object>)taskData.ctrlList)
				{
					if (!(obj is LoadingProgressCtrl)) continue;
					loadingCtrl = (LoadingProgressCtrl)obj;
					break;
				}
			}
			ProgressTracker progressTracker = new ProgressTracker(loadingCtrl, 1);

			StringBuilder strB = null;
			string str = null;

			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());

			Email imapSettings = DirectMail_DataHandler_ValvaRel.MainDataHandler.ImapSettings(true);

			if (imapSettings == null)
			{
				strB = new StringBuilder();
				strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Direct Mail IMAP settings are missing");
				NORMETOLog.printToLog(strB.ToString());
				NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
				return;
			}

			// Server, port of at least 1, username and password are all required; any one missing
			// stops the run before a connection is attempted.
			if (string.IsNullOrEmpty(imapSettings.server) || imapSettings.port < 1 || string.IsNullOrEmpty(imapSettings.username) || string.IsNullOrEmpty(imapSettings.password))
			{
				strB = new StringBuilder();
				strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Direct Mail IMAP settings are invalid");
				NORMETOLog.printToLog(strB.ToString());
				NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
				return;
			}

			DirectMail_Message.ObjSqlHandler locMsgSqlHn = new DirectMail_Message.ObjSqlHandler();
			DirectMail_Message_ToAddress.ObjSqlHandler locMsgToAddrSqlHn = new DirectMail_Message_ToAddress.ObjSqlHandler();
			DirectMail_MessageAttachment.ObjSqlHandler locMsgAttachSqlHn = new DirectMail_MessageAttachment.ObjSqlHandler();
			DirectMail_MessageAttachment_Data.ObjSqlHandler locMsgAttachDataSqlHn = new DirectMail_MessageAttachment_Data.ObjSqlHandler();
			
			SqlColumn messageIdSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
				new SqlColumn("id"),
				DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());

			// Used by the undeliverable-notice branch to update receipt state for the bounced
			// message id.
			MeaningfulUse_Record_SecureEmail.ObjectSqlHandler mu_secureEmailSqlHn = new MeaningfulUse_Record_SecureEmail.ObjectSqlHandler();
			
			// Both columns are looked up once before the loop and reused for the narrow select and
			// update of bounced messages.
			SqlColumn msgDeliveryConfirmedSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
				new SqlColumn( "delivery_confirmed" ),
				DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName() );

			SqlColumn msgMsgRefListDataSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
				new SqlColumn( "message_reference_list_data" ),
				DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName() );

			// Counts only newly imported messages; duplicates deleted from the server are not
			// counted.
			int count = 0;
			try
			{
				// The using block disposes the IMAP client on every return path inside it,
				// including the early returns after failed steps.
				using (Limilabs.Client.IMAP.Imap imap = new Limilabs.Client.IMAP.Imap())
				{
					if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
					str = NORMETOStackTrace.getTypeAndMethodStr(true) + "connecting to " + imapSettings.server + " port:" + imapSettings.port.ToString();
					progressTracker.addLog(str);
					NORMETOLog.printToLog(str);
					// ConnectSSL opens an SSL connection to the configured server and port; each
					// IMAP step has its own catch so the log names the step that failed.
					try { imap.ConnectSSL(imapSettings.server, imapSettings.port); }
					catch (Exception ex)
					{
						strB = new StringBuilder();
						strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to connect to mail server").Append(NORMETO_System_Exception.printMessage(ex, false));
						NORMETOLog.printToLog(strB.ToString());
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
						return;
					}

					if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
					str = NORMETOStackTrace.getTypeAndMethodStr(true) + "logging in with username: " + imapSettings.username;
					progressTracker.addLog(str);
					NORMETOLog.printToLog(str);
					try { imap.Login(imapSettings.username, imapSettings.password); }
					catch (Exception ex)
					{
						strB = new StringBuilder();
						strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to login to mail server with username and password").Append(NORMETO_System_Exception.printMessage(ex, false));
						NORMETOLog.printToLog(strB.ToString());
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
						return;
					}

					if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
					str = NORMETOStackTrace.getTypeAndMethodStr(true) + "get unretrieved messages from inbox";
					progressTracker.addLog(str);
					NORMETOLog.printToLog(str);
					try { imap.SelectInbox(); }
					catch (Exception ex)
					{
						strB = new StringBuilder();
						strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to select inbox on mail server").Append(NORMETO_System_Exception.printMessage(ex, false));
						NORMETOLog.printToLog(strB.ToString());
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
						return;
					}

					if(ThreadWrapper.cancelled(taskData.threadWrap)) return;
					List<long> uidList = null;
					// All UIDs in the inbox are fetched. Because this method deletes each message
					// from the server after importing it, what remains there is mail not yet
					// imported or mail whose deletion failed.
					try { uidList = imap.GetAll(); }
					catch (Exception ex)
					{
						strB = new StringBuilder();
						strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to get UIDs of unretrieved messages from mail server").Append(NORMETO_System_Exception.printMessage(ex, false));
						NORMETOLog.printToLog(strB.ToString());
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
						return;
					}
					str = NORMETOStackTrace.getTypeAndMethodStr(true) + "found " + ValneVo.getCount(uidList).ToString() + " unretrieved messages";
					progressTracker.addLog(str);
					NORMETOLog.printToLog(str);

					if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

					// uidList is non-null here because a failed GetAll already returned.
					for (int j = 0; j < uidList.Count; j++)
					{
						if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

						// Any unexpected exception while handling one message ends the whole run,
						// not just that message, so later UIDs wait for the next poll.
						try
						{
							long uid = uidList[j];
							str = NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving message " + (j + 1).ToString() + " of " + uidList.Count.ToString();
							progressTracker.addLog(str);
							NORMETOLog.printToLog(str);

							byte[] msgData = null;
							// Downloads the raw message bytes, which MailBuilder.CreateFromEml
							// parses below.
							try { msgData = imap.GetMessageByUID(uid); }
							catch (Exception ex)
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve message based on UID from mail server").Append(NORMETO_System_Exception.printMessage(ex, false));
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}
							if (msgData == null)
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve message based on UID from mail server");
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}

							IMail msg = null;
							try { msg = new MailBuilder().CreateFromEml(msgData); }
							catch (Exception ex)
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to convert message data into object").Append(NORMETO_System_Exception.printMessage(ex, false));
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}
							if (msg == null)
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to convert message data into object");
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}

							// Every incoming mail is first offered to the read-receipt matcher,
							// before the duplicate check and whether or not it is later imported.
							Email.attemptMeaningfulUseMatchReadReceiptMail(msg as IMail);

							//compare Headers: to "toAddress"; in-reply-to "directMail_id" and subject like "%Undeliverable%"
							DirectMail_Message locMsg = new DirectMail_Message();
							List<Limilabs.Mail.MIME.MimeData> mimeDataList = null;
							locMsg.copyFrom(msg as IMail, uid, out mimeDataList);
							// A message counts as a bounce when its subject contains
							// "Undeliverable" (a case-sensitive match) and it has non-empty "to"
							// and "in-reply-to" headers. For example, an "Undeliverable: results"
							// mail whose in-reply-to equals a sent message's id marks that
							// recipient's reference as failed.
							if (locMsg.subject != null && locMsg.subject.Contains("Undeliverable") && msg.Headers != null && msg.Headers.Count > 0 && msg.Headers.AllKeys != null && msg.Headers.AllKeys.Contains("to") && msg.Headers.AllKeys.Contains("in-reply-to") && !string.IsNullOrEmpty(msg.Headers["to"]) && !string.IsNullOrEmpty(msg.Headers["in-reply-to"]))
							{
								// in-reply-to holds the Message-ID that sendMessage generated for
								// one recipient, and "to" is used as that recipient's address when
								// matching references.
								string directMailId = msg.Headers["in-reply-to"];
								string toAddress = msg.Headers["to"];

								//find messages and update message_reference_list_data
								List<DirectMail_Message> msgList = null;

								DirectMail_Message_Reference.ObjSqlHandler msgRefSqlHn = new DirectMail_Message_Reference.ObjSqlHandler();
								// Sets the delivery status of the stored reference rows matching
								// this id and address to Failure.
								msgRefSqlHn.update_deliveryStatus( directMailId, toAddress, DirectMail_Base_Message_Reference.DeliveryStatusType.Failure );

								DirectMail_Message_Reference.ListContainer locMsgRefListCont = new DirectMail_Message_Reference.ListContainer();
								// Collects the messages that own the matching references as stub
								// objects carrying only id and table number, kept in id order.
								if( locMsgRefListCont.select( null, null, directMailId, toAddress ) )
								{
									foreach( DirectMail_Message_Reference msgRef in locMsgRefListCont.list )
									{
										if( msgRef.message_id == null || msgRef.message_tableNumber == null ) continue;
										DirectMail_Message tmpMsg = new DirectMail_Message();
										tmpMsg.id = msgRef.message_id;
										tmpMsg.sourceTableNumber = msgRef.message_tableNumber.Value;
										ValneVo.InsertIntoSortedList<DirectMail_Message>( ref msgList, tmpMsg, NORMETOObject.CompareId() );
									}
								}

								if( ValneVo.NotNullOrEmpty( msgList ) )
								{
									// Walks backwards so RemoveAt does not shift entries not yet
									// visited. Only delivery_confirmed and the reference list are
									// loaded, and stubs whose select fails are dropped.
									for( int i = msgList.Count-1; i >= 0; i-- )
									{
										DirectMail_Message msg2 = msgList[i];
										SqlColumnCollection sqlColCollForSelect2 = new SqlColumnCollection();
										sqlColCollForSelect2.disableAutoColumn = true;
										sqlColCollForSelect2.setColumn( msgDeliveryConfirmedSqlCol );
										sqlColCollForSelect2.setColumn( msgMsgRefListDataSqlCol );
										
										if( !msg2.sqlSelect<DirectMail_Message>( sqlColCollForSelect2, null ) ) ValneVo.RemoveAt<DirectMail_Message>( msgList, i );
									}
								}

								if( ValneVo.NotNullOrEmpty( msgList ) )
								{
									// For each owning message, the in-memory reference with this
									// directMail_id (matched by id alone) is marked Failure.
									// delivery_confirmed is set false, and both columns are
									// written back with the reference list serialized and zipped
									// as sendMessage stores it.
									foreach( DirectMail_Message msg2 in msgList )
									{
										//update Message msgRefList for matching referenceList
										DirectMail_Message_Reference refLookup = new DirectMail_Message_Reference();
										refLookup.directMail_id = directMailId;
										DirectMail_Message_Reference refFound = ValneVo.SearchList_GetFirstMatching<DirectMail_Message_Reference>(
											refLookup,
											msg2.referenceList,
											DirectMail_Base_Message_Reference.CompareDirectmailId() );
										if( refFound == null ) continue;

										refFound.delivery_status = DirectMail_Message_Reference.DeliveryStatusType.Failure;
										msg2.deliveryConfirmed = false;

										SqlQueryConditionCollection sqlQueryCollForUpdate2 = new SqlQueryConditionCollection();
										sqlQueryCollForUpdate2.disableAutoColumn = true;

										SqlQueryCondition sqlQueryCond = null;

										//mark DeliveryConfirmed to false
										sqlQueryCond = new SqlQueryCondition( new SqlColumnValue( msgDeliveryConfirmedSqlCol, msg2.deliveryConfirmed ) );
										sqlQueryCollForUpdate2.setColumn( sqlQueryCond );

										//udpate referenceList
										sqlQueryCond = new SqlQueryCondition( new SqlColumnValue( msgMsgRefListDataSqlCol, CNIGZip.Zip( NORMETOAdmin.BinarySerializeToString( msg2.referenceList ) ) ) );
										sqlQueryCollForUpdate2.setColumn( sqlQueryCond );
										
										msg2.sqlUpdate<DirectMail_Message>( sqlQueryCollForUpdate2, null, false, false );
									}
								}

								if (!string.IsNullOrEmpty(directMailId)) mu_secureEmailSqlHn.update_receiptReceived_matchMessageId(new List<string>() { directMailId }, false);
							}

                            // Bounce notices continue past this point and are stored like any
                            // other incoming message.
                            locMsg.origApp = DirectMail_Message.OriginatingApplication.DirectMail;
							locMsg.isSent = true;
							// Incoming dates are stored in local time, as in the port from legacy
							// records.
							locMsg.date = locMsg.date.Value.ToLocalTime();
							
							// An already-imported message is only deleted from the server and
							// skipped, so a server delete that failed on an earlier run is
							// completed here.
							if (locMsgSqlHn.getCount(locMsg.origApp, locMsg.directmail_id, true, taskData.threadWrap) > 0)
							{
								try { imap.DeleteMessageByUID(uid); }
								catch (Exception ex)
								{
									strB = new StringBuilder();
									strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to remove message based on UID from mail server, after it was found this message has already been imported").Append(NORMETO_System_Exception.printMessage(ex, false));
									NORMETOLog.printToLog(strB.ToString());
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
									return;
								}
								continue;
							}

							if (ValneVo.NotNullOrEmpty(mimeDataList))
							{
								foreach (Limilabs.Mail.MIME.MimeData mimeData in mimeDataList)
								{
									if (!NORMETOArray.NotNullOrEmpty(mimeData.Data)) continue;
									if (attemptSetPatientDemographicsFromCcd(locMsg, mimeData.Data)) break;
								}
							}

							// The message row must exist before recipient and attachment rows are
							// generated from it, and any insert failure ends the run without
							// deleting the server copy.
							if (!locMsg.sqlInsert<DirectMail_Message>(false))
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Message in database");
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}

							// As in the port step, a count above one after insert means a
							// concurrent copy exists. This row is deleted and the server copy is
							// removed as well.
							if (locMsgSqlHn.getCount(locMsg.origApp, locMsg.directmail_id, true, taskData.threadWrap) > 1)
							{
								if (!locMsg.sqlDelete())
								{
									strB = new StringBuilder();
									strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to delete Message in database after duplicate was found");
									NORMETOLog.printToLog(strB.ToString());
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
									return;
								}
								try { imap.DeleteMessageByUID(uid); }
								catch (Exception ex)
								{
									strB = new StringBuilder();
									strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to remove message based on UID from mail server, after it was found this message has already been imported").Append(NORMETO_System_Exception.printMessage(ex, false));
									NORMETOLog.printToLog(strB.ToString());
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
									return;
								}
								continue;
							}

							List<DirectMail_Message_ToAddress> locMsgToAddrList = DirectMail_Message_ToAddress.generateFrom(locMsg, msg);

							if (ValneVo.NotNullOrEmpty(locMsgToAddrList))
							{
								foreach (DirectMail_Message_ToAddress locMsgToAddr in locMsgToAddrList)
								{
									if (!locMsgToAddr.sqlInsert<DirectMail_Message_ToAddress>(false))
									{
										strB = new StringBuilder();
										strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Message ToAddress in database");
										NORMETOLog.printToLog(strB.ToString());
										NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
										return;
									}
								}
							}

							// Attachments come from the MIME parts returned by copyFrom, and their
							// data rows are generated from the attachments just inserted.
							List<DirectMail_MessageAttachment> locMsgAttachList = DirectMail_MessageAttachment.generateFrom(locMsg, mimeDataList);

							if (ValneVo.NotNullOrEmpty(locMsgAttachList))
							{
								foreach (DirectMail_MessageAttachment locMsgAttach in locMsgAttachList)
								{
									if (!locMsgAttach.sqlInsert<DirectMail_MessageAttachment>(false))
									{
										strB = new StringBuilder();
										strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Message Attachment");
										NORMETOLog.printToLog(strB.ToString());
										NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
										return;
									}
								}
							}

							List<DirectMail_MessageAttachment_Data> locMsgAttachDataList = DirectMail_Base_MessageAttachment_Data.generateFrom<DirectMail_MessageAttachment, DirectMail_MessageAttachment_Data>(locMsgAttachList);

							if( ValneVo.NotNullOrEmpty( locMsgAttachDataList ) )
							{
								foreach (DirectMail_MessageAttachment_Data locMsgAttachData in locMsgAttachDataList)
								{
									if (!locMsgAttachData.sqlInsert<DirectMail_MessageAttachment_Data>(false))
									{
										strB = new StringBuilder();
										strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert Message Attachment Data");
										NORMETOLog.printToLog(strB.ToString());
										NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
										return;
									}
								}
							}

							// Flags are set child-first, ending with the message row, before the
							// server copy is deleted.
							if (ValneVo.NotNullOrEmpty(locMsgAttachList))
							{
								foreach (DirectMail_MessageAttachment locMsgAttach in locMsgAttachList)
								{
									if (!locMsgAttachDataSqlHn.update_complete_true<DirectMail_MessageAttachment>(locMsgAttach, locMsgAttachDataList, taskData.threadWrap, ref taskData.errorTracker))
									{
										strB = new StringBuilder();
										strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Message Attachment Data rows as complete");
										NORMETOLog.printToLog(strB.ToString());
										NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
										return;
									}
								}
							}

							if (!locMsgAttachSqlHn.update_complete_true(locMsgAttachList, taskData.threadWrap, ref taskData.errorTracker))
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Message Attachment rows as complete");
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}

							if (!locMsgToAddrSqlHn.update_complete_true(locMsg, locMsgToAddrList, taskData.threadWrap, ref taskData.errorTracker))
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Message ToAddress rows as complete");
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}

							if (!locMsgSqlHn.update_complete_true(new List<DirectMail_Message>() { locMsg }, taskData.threadWrap, ref taskData.errorTracker))
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update Message row as complete");
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}

							// The server copy is deleted only after every row is stored and
							// flagged. If this delete fails, the next run finds the row through
							// getCount and deletes the server copy then.
							try { imap.DeleteMessageByUID(uid); }
							catch (Exception ex)
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to remove message based on UID from mail server after the message was imported").Append(NORMETO_System_Exception.printMessage(ex, false));
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}

							count++;
						}
						catch (Exception ex)
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve message based on UID from mail server").Append(NORMETO_System_Exception.printMessage(ex, false));
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							return;
						}

						continue;
					}

					str = NORMETOStackTrace.getTypeAndMethodStr(true) + "logging off";
					// Close failures are swallowed, so a run that imported every message still
					// reaches the success log.
					try { imap.Close(); }
					catch (Exception) { }
				}
			}
			catch (Exception ex)
			{
				// Catches failures outside the per-message block, such as an exception while
				// creating or disposing the IMAP client.
				strB = new StringBuilder();
				strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve message from mail server").Append(NORMETO_System_Exception.printMessage(ex, false));
				NORMETOLog.printToLog(strB.ToString());
				NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
				return;
			}

			// Reached only when the loop finishes; for example, 3 UIDs of which 1 was already
			// imported log 2 imported messages.
			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Successfully retrieved and imported ").Append(count).Append(" messages from mail server");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());
		}

		/// <summary>
		/// Reads patient first name, last name, gender, birth date and postal code from an
		/// attachment that is a ClinicalDocument XML and copies them onto msg. It returns true once
		/// a document deserializes and has a patient name list, even if a later field fails to
		/// parse, leaving the fields set so far. It returns false for null input, non-XML data,
		/// text without "&lt;ClinicalDocument", or a document with no usable patient name.
		/// </summary>
		public static bool attemptSetPatientDemographicsFromCcd(DirectMail_Message msg, byte[] fileData)
		{
			if (msg == null || !NORMETOArray.NotNullOrEmpty(fileData)) return false;

			string xmlStr = null;
			{
				XmlDocument xmlDoc = null;
				try
				{
					xmlDoc = new XmlDocument();
					// With XmlResolver set to null, loading the attachment does not resolve
					// external DTDs or entities.
					xmlDoc.XmlResolver = null;
					try { using (MemoryStream stream = new MemoryStream(fileData)) { xmlDoc.Load(stream); } }
					catch (Exception) { return false; }

					// The loaded document is written back to a string for the substring test and
					// for the string-based deserializer.
					using (StringWriter stringWriter = new StringWriter())
					using (XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter))
					{
						xmlDoc.WriteTo(xmlTextWriter);
						xmlStr = stringWriter.ToString();
					}
				}
				catch (Exception) { return false; }
			}

			// A cheap text check that skips deserialization for XML that is not a
			// ClinicalDocument.
			if (string.IsNullOrEmpty(xmlStr) || !xmlStr.Contains("<ClinicalDocument")) return false;

			//SDTC CCD
			{
				// Deserialization errors are swallowed, and a null result falls through to the
				// next block.
				CCD_SDTC.POCD_MT000040ClinicalDocument ccdClinicalDoc_SDTC = null;
				try { ccdClinicalDoc_SDTC = NORMETOAdmin.Deserialize<CCD_SDTC.POCD_MT000040ClinicalDocument>(xmlStr, true); }
				catch (Exception) { }
				if (ccdClinicalDoc_SDTC != null)
				{
					try
					{
						// Requires recordTarget[0].patientRole.patient.name[0].Items to exist and
						// be non-empty; only the first record target and its first name entry are
						// ever read.
						if (!NORMETOArray.NotNullOrEmpty(ccdClinicalDoc_SDTC.recordTarget) || ccdClinicalDoc_SDTC.recordTarget[0].patientRole == null || ccdClinicalDoc_SDTC.recordTarget[0].patientRole.patient == null || !NORMETOArray.NotNullOrEmpty(ccdClinicalDoc_SDTC.recordTarget[0].patientRole.patient.name) || !NORMETOArray.NotNullOrEmpty(ccdClinicalDoc_SDTC.recordTarget[0].patientRole.patient.name[0].Items)) return false;

						CCD_SDTC.POCD_MT000040PatientRole ccdPatientRole = ccdClinicalDoc_SDTC.recordTarget[0].patientRole;
						CCD_SDTC.POCD_MT000040Patient ccdPatient = ccdClinicalDoc_SDTC.recordTarget[0].patientRole.patient;

						bool patFnameIsSet = false;
						bool patLnameIsSet = false;
						// Keeps the first non-empty given and family parts and stops once both are
						// set. For example, Items [given X, given Y, family Z] yields first name X
						// and last name Z, and Y is ignored.
						foreach (CCD_SDTC.ENXP ccdPatName in ccdPatient.name[0].Items)
						{
							if (ccdPatName is CCD_SDTC.engiven && !patFnameIsSet)
							{
								CCD_SDTC.engiven ccdPatNameGiven = (CCD_SDTC.engiven)ccdPatName;
								if (NORMETOArray.NotNullOrEmpty(ccdPatNameGiven.Text) && !string.IsNullOrEmpty(ccdPatNameGiven.Text[0]))
								{
									msg.patientFirstName = ccdPatNameGiven.Text[0];
									patFnameIsSet = true;
								}
							}
							else if (ccdPatName is CCD_SDTC.enfamily && !patLnameIsSet)
							{
								CCD_SDTC.enfamily ccdPatNameFamily = (CCD_SDTC.enfamily)ccdPatName;
								if (NORMETOArray.NotNullOrEmpty(ccdPatNameFamily.Text) && !string.IsNullOrEmpty(ccdPatNameFamily.Text[0]))
								{
									msg.patientLastName = ccdPatNameFamily.Text[0];
									patLnameIsSet = true;
								}
							}
							if (patFnameIsSet && patLnameIsSet) break;
						}

						// Only the exact codes "M" and "F" are copied; any other code leaves
						// patientGender unchanged.
						if (ccdPatient.administrativeGenderCode != null && !string.IsNullOrEmpty(ccdPatient.administrativeGenderCode.code))
						{
							if (ccdPatient.administrativeGenderCode.code.Equals("M")) msg.patientGender = "M";
							else if (ccdPatient.administrativeGenderCode.code.Equals("F")) msg.patientGender = "F";
						}

						if (ccdPatient.birthTime != null && !string.IsNullOrEmpty(ccdPatient.birthTime.value))
						{
							try
							{
								// The value goes through getNumericStr, is cut to its first eight
								// characters and parsed as yyyyMMdd; for example, 19800215103000
								// becomes 19800215, which is 15 Feb 1980. A parse failure leaves
								// patientBirthDate unset.
								string ccdPatientBirthDateStr = ccdPatient.birthTime.value;
								ccdPatientBirthDateStr = NORMETOString.getNumericStr(ccdPatientBirthDateStr);
								ccdPatientBirthDateStr = NORMETOString.substring(ccdPatientBirthDateStr, 0, 8);
								msg.patientBirthDate = DateTimeHelpers.Parse(ccdPatientBirthDateStr, "yyyyMMdd");
							}
							catch (Exception) { }
						}

						// Uses the first non-empty postal code in the first address only.
						if (NORMETOArray.NotNullOrEmpty(ccdPatientRole.addr) && NORMETOArray.NotNullOrEmpty(ccdPatientRole.addr[0].Items))
						{
							foreach (CCD_SDTC.ADXP ccdAddr in ccdPatientRole.addr[0].Items)
							{
								if (ccdAddr is CCD_SDTC.adxppostalCode)
								{
									CCD_SDTC.adxppostalCode ccdAddrPostalCode = (CCD_SDTC.adxppostalCode)ccdAddr;
									if (NORMETOArray.NotNullOrEmpty(ccdAddrPostalCode.Text) && !string.IsNullOrEmpty(ccdAddrPostalCode.Text[0]))
									{
										msg.patientZip = ccdAddrPostalCode.Text[0];
										break;
									}
								}
							}
						}
					}
					catch (Exception) { }
					// Returns true even when the try block above was interrupted by an exception,
					// so a partly filled msg still counts as success.
					return true;
				}
			}


			//STANDARD CCD
			{
				// Repeats the same deserialize-and-extract steps through the CCD alias declared in
				// the using directives, and is reached only when the first block produced no
				// document.
				CCD.POCD_MT000040ClinicalDocument ccdClinicalDoc = null;
				try { ccdClinicalDoc = NORMETOAdmin.Deserialize<CCD.POCD_MT000040ClinicalDocument>(xmlStr, true); }
				catch (Exception) { }
				if (ccdClinicalDoc != null)
				{
					try
					{
						if (!NORMETOArray.NotNullOrEmpty(ccdClinicalDoc.recordTarget) || ccdClinicalDoc.recordTarget[0].patientRole == null || ccdClinicalDoc.recordTarget[0].patientRole.patient == null || !NORMETOArray.NotNullOrEmpty(ccdClinicalDoc.recordTarget[0].patientRole.patient.name) || !NORMETOArray.NotNullOrEmpty(ccdClinicalDoc.recordTarget[0].patientRole.patient.name[0].Items)) return false;

						CCD.POCD_MT000040PatientRole ccdPatientRole = ccdClinicalDoc.recordTarget[0].patientRole;
						CCD.POCD_MT000040Patient ccdPatient = ccdClinicalDoc.recordTarget[0].patientRole.patient;

						bool patFnameIsSet = false;
						bool patLnameIsSet = false;
						foreach (CCD.ENXP ccdPatName in ccdPatient.name[0].Items)
						{
							if (ccdPatName is CCD.engiven && !patFnameIsSet)
							{
								CCD.engiven ccdPatNameGiven = (CCD.engiven)ccdPatName;
								if (NORMETOArray.NotNullOrEmpty(ccdPatNameGiven.Text) && !string.IsNullOrEmpty(ccdPatNameGiven.Text[0]))
								{
									msg.patientFirstName = ccdPatNameGiven.Text[0];
									patFnameIsSet = true;
								}
							}
							else if (ccdPatName is CCD.enfamily && !patLnameIsSet)
							{
								CCD.enfamily ccdPatNameFamily = (CCD.enfamily)ccdPatName;
								if (NORMETOArray.NotNullOrEmpty(ccdPatNameFamily.Text) && !string.IsNullOrEmpty(ccdPatNameFamily.Text[0]))
								{
									msg.patientLastName = ccdPatNameFamily.Text[0];
									patLnameIsSet = true;
								}
							}
							if (patFnameIsSet && patLnameIsSet) break;
						}

						if (ccdPatient.administrativeGenderCode != null && !string.IsNullOrEmpty(ccdPatient.administrativeGenderCode.code))
						{
							if (ccdPatient.administrativeGenderCode.code.Equals("M")) msg.patientGender = "M";
							else if (ccdPatient.administrativeGenderCode.code.Equals("F")) msg.patientGender = "F";
						}

						if (ccdPatient.birthTime != null && !string.IsNullOrEmpty(ccdPatient.birthTime.value))
						{
							try
							{
								string ccdPatientBirthDateStr = ccdPatient.birthTime.value;
								ccdPatientBirthDateStr = NORMETOString.getNumericStr(ccdPatientBirthDateStr);
								ccdPatientBirthDateStr = NORMETOString.substring(ccdPatientBirthDateStr, 0, 8);
								msg.patientBirthDate = DateTimeHelpers.Parse(ccdPatientBirthDateStr, "yyyyMMdd");
							}
							catch (Exception) { }
						}

						if (NORMETOArray.NotNullOrEmpty(ccdPatientRole.addr) && NORMETOArray.NotNullOrEmpty(ccdPatientRole.addr[0].Items))
						{
							foreach (CCD.ADXP ccdAddr in ccdPatientRole.addr[0].Items)
							{
								if (ccdAddr is CCD.adxppostalCode)
								{
									CCD.adxppostalCode ccdAddrPostalCode = (CCD.adxppostalCode)ccdAddr;
									if (NORMETOArray.NotNullOrEmpty(ccdAddrPostalCode.Text) && !string.IsNullOrEmpty(ccdAddrPostalCode.Text[0]))
									{
										msg.patientZip = ccdAddrPostalCode.Text[0];
										break;
									}
								}
							}
						}
					}
					catch (Exception) { }
					return true;
				}
			}

			// Neither block produced a document, so msg is left untouched.
			return false;
		}

		/// <summary>
		/// Selects stored messages matching the TaskData filters into MsgListCont. It then loads
		/// names for any patient accounts on those messages that the caller's patient cache does
		/// not yet hold, merging them into patAcctidSortedList.
		/// </summary>
		public static void retrieveMessages(NORMETOTaskData data)
		{
			if (data == null || !(data is DirectMail_Task.TaskData)) throw new Exception();
			DirectMail_Task.TaskData taskData = (DirectMail_Task.TaskData)data;
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			LoadingProgressCtrl loadingCtrl = null;
			if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
			{
				foreach (object obj in (List<object>)taskData.ctrlList)
				{
					if (!(obj is LoadingProgressCtrl)) continue;
					loadingCtrl = (LoadingProgressCtrl)obj;
					break;
				}
			}
			ProgressTracker progressTracker = new ProgressTracker(loadingCtrl, 1);

			StringBuilder strB = null;

			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());

			DirectMail_Message.ListContainer msgListCont = new DirectMail_Message.ListContainer();
			// Every filter comes from the long query constructor; when the other constructors are
			// used these fields are null or default.
			msgListCont.select(taskData.MessageSearchModeProp, taskData.OrigApp, taskData.FromAddressList, taskData.ToAddressList, taskData.UserAction_empid, taskData.UserAction_directAddressList, taskData.StartDate, taskData.EndDate, taskData.threadWrap);
			// Sorted by id first, then a date comparer is added with addSub before the container
			// is published to the caller.
			msgListCont.sort(NORMETOObject.CompareId(), false);
			msgListCont.addSub(NORMETOObject.CompareDate(), null);
			taskData.MsgListCont = msgListCont;

			if( NORMETOObjectListContainer_Base<DirectMail_Message>.NotNullOrEmpty(msgListCont) )
			{
				List<int> acctidList = msgListCont.getUniqueAcctidList();
				if( ValneVo.NotNullOrEmpty( acctidList ) )
				{
					List<int> acctidListToSel = null;
					// Only account ids missing from the cache are collected. For example, messages
					// for accounts 5, 7 and 9 with 7 already cached select only 5 and 9.
					foreach( int acctid in acctidList )
					{
						Patient patLookup = new Patient();
						patLookup.acctid = acctid;
						//only insert acctid to look up if this acctid does not yet exist and is valid
						if( ValneVo.SearchList_GetFirstMatching<Patient>( patLookup, taskData.patAcctidSortedList, Patient.CompareAcctid() ) == null ) ValneVo.InsertIntoSortedList<int>( ref acctidListToSel, acctid, NORMETOInt.CompareNormal() );
					}

					if( ValneVo.NotNullOrEmpty( acctidListToSel ) )
					{
						Patient.ListContainer patListCont = new Patient.ListContainer( true );
						// Limits the patient select to acctid and the three name columns.
						SqlColumnCollection sqlColColl = new SqlColumnCollection();
						SqlColumn sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "acctid" ), Patient.SqlColumnListStatic, SqlColumn.CompareName() );
						sqlColColl.setColumn( sqlCol );
						sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "patient_last_name" ), Patient.SqlColumnListStatic, SqlColumn.CompareName() );
						sqlColColl.setColumn( sqlCol );
						sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "patient_first_name" ), Patient.SqlColumnListStatic, SqlColumn.CompareName() );
						sqlColColl.setColumn( sqlCol );
						sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "patient_middle_name" ), Patient.SqlColumnListStatic, SqlColumn.CompareName() );
						sqlColColl.setColumn( sqlCol );
						patListCont.select( sqlColColl, acctidListToSel, data.threadWrap );

						// Merges the new patients into the cache by ref while keeping it ordered
						// by acctid, which the lookup above depends on.
						ValneVo.InsertListIntoSortedList<Patient>( ref taskData.patAcctidSortedList, patListCont.list, Patient.CompareAcctid(), false );
					}
				}
			}
		}

		/// <summary>
		/// Pairs one recipient address with the Message-ID header generated for the copy sent to
		/// that recipient.
		/// </summary>
		private class SentMessage
		{
			public string toAddress;
			public string messageId;

			public SentMessage(string toAddress, string messageId)
			{
				this.toAddress = toAddress;
				this.messageId = messageId;
			}
		}

		/// <summary>
		/// Sends TaskData.Message through SMTP as one email per recipient and then saves it. The
		/// first recipient's Message-ID becomes the message's directmail_id. Each recipient gets a
		/// reference row with Delivered status, attachments are linked and stored, and for
		/// patient-linked messages the Meaningful Use records are written. Every failure is logged
		/// and ends the method.
		/// </summary>
		public static void sendMessage(NORMETOTaskData data)
		{
			if (data == null || !(data is DirectMail_Task.TaskData)) throw new Exception();
			DirectMail_Task.TaskData taskData = (DirectMail_Task.TaskData)data;
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			LoadingProgressCtrl loadingCtrl = null;
			if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
			{
				foreach (object obj in (List<object>)taskData.ctrlList)
				{
					if (!(obj is LoadingProgressCtrl)) continue;
					loadingCtrl = (LoadingProgressCtrl)obj;
					break;
				}
			}
			ProgressTracker progressTracker = new ProgressTracker(loadingCtrl, 1);

			StringBuilder strB = null;

			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());

			Email smtpSettings = DirectMail_DataHandler_ValvaRel.MainDataHandler.SmtpSettings(true);

			if (smtpSettings == null)
			{
				strB = new StringBuilder();
				strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Direct Mail SMTP settings are missing");
				NORMETOLog.printToLog(strB.ToString());
				NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
				return;
			}

			// Server, port of at least 1, username and password are required before anything is
			// sent.
			if (string.IsNullOrEmpty(smtpSettings.server) || smtpSettings.port < 1 || string.IsNullOrEmpty(smtpSettings.username) || string.IsNullOrEmpty(smtpSettings.password))
			{
				strB = new StringBuilder();
				strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Direct Mail SMTP settings are invalid");
				NORMETOLog.printToLog(strB.ToString());
				NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
				return;
			}

			if (ValneVo.NotNullOrEmpty(taskData.MessageAttachmentList))
			if (ValneVo.NotNullOrEmpty(taskData.MessageAttachmentList))
			{
				// Attachments that already carry fileData are used as they are. The others are
				// rebuilt from their stored data rows, which requires their id to be set.
				foreach (DirectMail_MessageAttachment messageAttachment in taskData.MessageAttachmentList)
				{
					if (NORMETOArray.NotNullOrEmpty(messageAttachment.fileData)) continue;

					DirectMail_MessageAttachment_Data.ListContainer messageAttachmentDataListCont = new DirectMail_MessageAttachment_Data.ListContainer();
					if (!messageAttachmentDataListCont.select(messageAttachment.sourceTableNumber, messageAttachment.id.Value))
					{
						strB = new StringBuilder();
						strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to select Message Attachment Data");
						NORMETOLog.printToLog(strB.ToString());
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
						return;
					}
					
					// getFileData writes the reassembled bytes straight into the attachment's own
					// fileData field.
					if (!DirectMail_Base_MessageAttachment_Data.getFileData<DirectMail_MessageAttachment_Data>(messageAttachmentDataListCont.list, out messageAttachment.fileData, ref taskData.errorTracker))
					{
						strB = new StringBuilder();
						strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to get file data for Message Attachment");
						NORMETOLog.printToLog(strB.ToString());
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
						return;
					}
					
					if (messageAttachment.fileData == null)
					{
						strB = new StringBuilder();
						strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("messageAttachment.fileData == null");
						NORMETOLog.printToLog(strB.ToString());
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
						return;
					}
				}
			}

			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Sending Direct Mail message");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());

			// Uses the SMTP username when it is a valid address, otherwise fromEmail; if neither
			// is valid the sender stays null.
			string fromEmailAddress = null;
			if (NORMETOEmail.testEmailAddressIsValid(smtpSettings.username)) fromEmailAddress = smtpSettings.username;
			else if (NORMETOEmail.testEmailAddressIsValid(smtpSettings.fromEmail)) fromEmailAddress = smtpSettings.fromEmail;

			// The send time is stamped before sending, and the same value is later written to the
			// row's date column.
			taskData.Message.date = NORMETOAdmin.Admin.getWStime();

			string directmailId = null;
			List<SentMessage> sentMessages = null;
			// Each recipient gets a separate email with its own header collection. For example,
			// three recipients mean three sends and three Message-IDs, and the first becomes
			// directmail_id.
			foreach (string toAddress in taskData.Message.toAddressList)
			{
				NameValueCollection headerColl = new NameValueCollection();
				string messageId = Email.addMessageId(headerColl);
				if (directmailId == null) directmailId = messageId;
				
				// A fresh attachment array is built for every send and disposed after it.
				System.Net.Mail.Attachment[] attachments = ValneVo.ToArray<System.Net.Mail.Attachment>(DirectMail_MessageAttachment.generateFrom(taskData.MessageAttachmentList));

				// A failed send ends the method at once, before any database write.
				if (!smtpSettings.sendEmail(fromEmailAddress, smtpSettings.fromName, taskData.Message.subject, taskData.Message.body, toAddress, headerColl, attachments, true, true, false, taskData.errorTracker))
				{
					strB = new StringBuilder();
					strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to send message");
					NORMETOLog.printToLog(strB.ToString());
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
					return;
				}
				ValneVo.Add<SentMessage>(ref sentMessages, new SentMessage(toAddress, messageId));
				
				BasicUtilities.Dispose<System.Net.Mail.Attachment>(attachments);
			}

			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Sucessfully sent message");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());
			
			taskData.Message.directmail_id = directmailId;
			
			SqlColumn sqlCol = null;
			SqlQueryConditionCollection sqlQueryColl_forUpdate = null;
			SqlQueryConditionCollection sqlQueryColl_whereUpdate = null;

			// The flags are set in memory before the write, so both the update and the insert
			// below store them.
			taskData.Message.isDraft = false;
			taskData.Message.isSent = true;
			taskData.Message.complete = true;

			// The summary-of-care flag is set only for a patient-linked message (acctid above 0)
			// that has at least one attachment with isSocCcd.
			if( taskData.Message.acctid > 0 && ValneVo.NotNullOrEmpty( taskData.MessageAttachmentList ) )
			{
				foreach( DirectMail_MessageAttachment msgAttachment in taskData.MessageAttachmentList )
				{
					if( msgAttachment.isSocCcd )
					{
						taskData.Message.summaryOfCareCcdIsAttached = true;
						break;
					}
				}
			}

			// An existing row, such as a saved draft, is updated column by column; a message
			// without an id is inserted whole.
			if (taskData.Message.id != null)
			{
				sqlQueryColl_forUpdate = new SqlQueryConditionCollection();
				sqlQueryColl_forUpdate.disableAutoColumn = true;

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, taskData.Message.date.Value)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_draft"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, taskData.Message.isDraft)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_sent"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, taskData.Message.isSent)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, taskData.Message.complete)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("directmail_id"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, taskData.Message.directmail_id)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_resource_data"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				// The mail object is stored serialized and zipped in message_resource_data.
				sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString(taskData.Message.mail)))));
				
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn( "is_request_for_soc_ccd" ), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, taskData.Message.isRequestForSummaryofCareCcd)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn( "soc_ccd_is_attached" ), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, taskData.Message.summaryOfCareCcdIsAttached)));

				sqlQueryColl_whereUpdate = new SqlQueryConditionCollection();
				sqlQueryColl_whereUpdate.disableAutoColumn = true;

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
				sqlQueryColl_whereUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, (long)taskData.Message.id)));

				if (!taskData.Message.sqlUpdate<DirectMail_Message>(sqlQueryColl_forUpdate, sqlQueryColl_whereUpdate, false, false))
				{
					strB = new StringBuilder();
					strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update Message after sending");
					NORMETOLog.printToLog(strB.ToString());
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
					return;
				}
			}
			else
			{
				if (!taskData.Message.sqlInsert<DirectMail_Message>(false))
				{
					strB = new StringBuilder();
					strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Message after sending");
					NORMETOLog.printToLog(strB.ToString());
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
					return;
				}
			}
			
			// One Delivered reference per recipient is inserted and also added to the in-memory
			// referenceList in directMail_id order, the list and order that bounce handling in
			// retrieveNewMessages searches.
			foreach (SentMessage sentMsg in sentMessages)
			{
				DirectMail_Message_Reference msgRef = new DirectMail_Message_Reference( taskData.Message.sourceTableNumber, taskData.Message.id, sentMsg.messageId, sentMsg.toAddress, DirectMail_Base_Message_Reference.DeliveryStatusType.Delivered );
				ValneVo.InsertIntoSortedList<DirectMail_Message_Reference>( ref taskData.Message.referenceList, msgRef, DirectMail_Base_Message_Reference.CompareDirectmailId() );
				if( !msgRef.sqlInsert<DirectMail_Message_Reference>( true ) )
				{
					strB = new StringBuilder();
					strB.Append( NORMETOStackTrace.getTypeAndMethodStr( true ) ).Append( "failed to insert Message Reference after sending" );
					NORMETOLog.printToLog( strB.ToString() );
					NORMETOErrorTracker.addStr( ref taskData.errorTracker, strB.ToString(), true );
					return;
				}
			}

			// The reference list is written back to the row, serialized and zipped, which requires
			// Message.id to be set by now.
			sqlQueryColl_forUpdate = new SqlQueryConditionCollection();
			sqlQueryColl_forUpdate.disableAutoColumn = true;

			sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_reference_list_data"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
			sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString(taskData.Message.referenceList)))));

			sqlQueryColl_whereUpdate = new SqlQueryConditionCollection();
			sqlQueryColl_whereUpdate.disableAutoColumn = true;

			sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), DirectMail_Message.SqlColumnListStatic, SqlColumn.CompareName());
			sqlQueryColl_whereUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, (long)taskData.Message.id)));

			if (!taskData.Message.sqlUpdate<DirectMail_Message>(sqlQueryColl_forUpdate, sqlQueryColl_whereUpdate, false, false))
			{
				strB = new StringBuilder();
				strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update Message with Message Reference Data after sending");
				NORMETOLog.printToLog(strB.ToString());
				NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
				return;
			}

			// Each attachment is linked to this message and marked complete. Existing rows get
			// those three columns updated; new rows are inserted together with their generated
			// data rows.
			if (ValneVo.NotNullOrEmpty(taskData.MessageAttachmentList))
			{
				foreach (DirectMail_MessageAttachment messageAttachment in taskData.MessageAttachmentList)
				{
					messageAttachment.message_tableNumber = taskData.Message.sourceTableNumber;
					messageAttachment.message_id = taskData.Message.id;
					messageAttachment.complete = true;

					if( messageAttachment.id != null )
					{
						sqlQueryColl_forUpdate = new SqlQueryConditionCollection();
						sqlQueryColl_forUpdate.disableAutoColumn = true;

						sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_table_number"), DirectMail_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
						sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, (long)messageAttachment.message_tableNumber)));

						sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), DirectMail_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
						sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, (long)messageAttachment.message_id)));

						sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), DirectMail_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
						sqlQueryColl_forUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, messageAttachment.complete)));

						sqlQueryColl_whereUpdate = new SqlQueryConditionCollection();
						sqlQueryColl_whereUpdate.disableAutoColumn = true;

						sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), DirectMail_MessageAttachment.SqlColumnListStatic, SqlColumn.CompareName());
						sqlQueryColl_whereUpdate.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, (long)messageAttachment.id)));

						if( !messageAttachment.sqlUpdate<DirectMail_MessageAttachment>( sqlQueryColl_forUpdate, sqlQueryColl_whereUpdate, false, false ) )
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update Message Attachment row");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							return;
						}
					}
					else
					{
						if (!messageAttachment.sqlInsert<DirectMail_MessageAttachment>(false))
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Message Attachment row");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							return;
						}

						// Data rows are generated from the attachment's fileData. An empty result
						// counts as a failure, and each row is marked complete before insert.
						List<DirectMail_MessageAttachment_Data> msgAttachDataList = DirectMail_Base_MessageAttachment_Data.generateFrom<DirectMail_MessageAttachment, DirectMail_MessageAttachment_Data>(messageAttachment);
						if (!ValneVo.NotNullOrEmpty(msgAttachDataList))
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to generate MessageAttachment Data for Message Attachments");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							return;
						}
						
						foreach (DirectMail_MessageAttachment_Data messageAttachmentData in msgAttachDataList)
						{
							messageAttachmentData.complete = true;

							if (!messageAttachmentData.sqlInsert<DirectMail_MessageAttachment_Data>(true))
							{
								strB = new StringBuilder();
								strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Message Attachment Data row");
								NORMETOLog.printToLog(strB.ToString());
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
								return;
							}
						}
					}
				}
			} //if (ValneVo.NotNullOrEmpty(taskData.MessageAttachmentList))

			// Meaningful Use records are written only for patient-linked messages, with one record
			// per recipient reference.
			if (taskData.Message.acctid > 0)
			{
				// accessDatetime is taken once, so both record kinds start from the same clock
				// reading. Each block passes its own copy by ref to
				// doctorOwnershipAssignment.attempt, which may change that copy.
				int? doctorEmpid = null;
				int? doctorNonAbeoid = null;
				DateTime? accessDatetime = null;

				if( taskData.Message.summaryOfCareCcdIsAttached )
				{
					if( accessDatetime == null ) accessDatetime = NORMETOClock.getNow();
					DateTime tmpDt_accessDatetime = (DateTime)accessDatetime;
					doctorOwnershipAssignment.attempt( taskData.Message.acctid, out doctorEmpid, out doctorNonAbeoid, ref tmpDt_accessDatetime );
					foreach( DirectMail_Message_Reference msgRef in taskData.Message.referenceList )
					{
						// Records a summary-of-care transmission tied to this recipient's
						// Message-ID, so a later receipt can be matched to the same id.
						MeaningfulUse_Record_SecureEmail meaningfulUseRecord = new MeaningfulUse_Record_SecureEmail( (int)doctorEmpid, (int)doctorNonAbeoid, taskData.Message.acctid, tmpDt_accessDatetime, MeaningfulUse_Record.DataType.SummaryOfCareTransmitted, msgRef.directMail_id, true );
						if( !meaningfulUseRecord.sqlInsert<MeaningfulUse_Record_SecureEmail>( true ) )
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Meaningful Use record of sending secure message with Summary of Care CCD included");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							return;
						}
					}
				}

				if( taskData.Message.isRequestForSummaryofCareCcd )
				{
					if( accessDatetime == null ) accessDatetime = NORMETOClock.getNow();
					DateTime tmpDt_accessDatetime = (DateTime)accessDatetime;
					doctorOwnershipAssignment.attempt( taskData.Message.acctid, out doctorEmpid, out doctorNonAbeoid, ref tmpDt_accessDatetime );
					foreach( DirectMail_Message_Reference msgRef in taskData.Message.referenceList )
					{
						// Records a summary-of-care request sent to this recipient, again keyed by
						// that recipient's Message-ID.
						MeaningfulUse_Record_SecureEmail meaningfulUseRecord = new MeaningfulUse_Record_SecureEmail( (int)doctorEmpid, (int)doctorNonAbeoid, taskData.Message.acctid, tmpDt_accessDatetime, MeaningfulUse_Record.DataType.SummaryOfCareRequestTransmitted, msgRef.directMail_id, true );
						if( !meaningfulUseRecord.sqlInsert<MeaningfulUse_Record_SecureEmail>( true ) )
						{
							strB = new StringBuilder();
							strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to insert Meaningful Use record of sending secure message as a request for a Summary of Care CCD");
							NORMETOLog.printToLog(strB.ToString());
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, strB.ToString(), true);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Manual refresh that chains the legacy port, the IMAP import and the unread count on one
		/// TaskData, so errors gather in a single tracker and UnreadMessageIdList comes from the
		/// last step. Cancellation is checked between steps, and the UI refresh happens only when
		/// none was requested.
		/// </summary>
		public static void retrieveNewMessages_manual(NORMETOTaskData data)
		{
			if (data == null || !(data is DirectMail_Task.TaskData)) throw new Exception();
			DirectMail_Task.TaskData taskData = (DirectMail_Task.TaskData)data;
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			LoadingProgressCtrl loadingCtrl = null;
			if( ValneVo.NotNullOrEmpty( taskData.ctrlList ) )
			{
				foreach( object obj in (List<object>)taskData.ctrlList )
				{
					if( !(obj is LoadingProgressCtrl) ) continue;
					loadingCtrl = (LoadingProgressCtrl)obj;
					break;
				}
			}
			ProgressTracker progressTracker = new ProgressTracker( loadingCtrl, 1 );

			portMessagesFromOldVersion(taskData);
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			// For support users this step returns at once, but the unread count and UI refresh
			// still run.
			retrieveNewMessages(taskData);
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			retrieveUnreadMessageCount(taskData);
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			DirectMail_DataHandler_ValvaRel.MainDataHandler.refreshUi_fromTaskData(taskData);
		}

		/// <summary>
		/// Refreshes the shared contact cache under the caller's lock and rebuilds the
		/// email-ordered and fax-ordered views from it. The first call, when LastRefreshDateTime is
		/// null, loads every contact; later calls fetch only rows changed since the last refresh
		/// and merge them in.
		/// </summary>
		public static void retrieveContacts(NORMETOTaskData data)
		{
			if (data == null || !(data is DirectMail_Task.TaskData)) throw new Exception();
			DirectMail_Task.TaskData taskData = (DirectMail_Task.TaskData)data;
			if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

			LoadingProgressCtrl loadingCtrl = null;
			if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
			{
				foreach (object obj in (List<object>)taskData.ctrlList)
				{
					if (!(obj is LoadingProgressCtrl)) continue;
					loadingCtrl = (LoadingProgressCtrl)obj;
					break;
				}
			}
			ProgressTracker progressTracker = new ProgressTracker(loadingCtrl, 1);

			StringBuilder strB = null;

			strB = new StringBuilder();
			strB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
			progressTracker.addLog(strB.ToString());
			NORMETOLog.printToLog(strB.ToString());

			lock (taskData.ContactListCont_lockObj)
			{
				DateTime? lastRefreshDateTime = taskData.ContactListCont.LastRefreshDateTime;
				// The stamp is read before the full select, so the next incremental select starts
				// from a point no later than this query.
				if (lastRefreshDateTime == null)
				{
					taskData.ContactListCont.clear();
					taskData.ContactListCont.LastRefreshDateTime = NORMETOAdmin.Admin.getWStime();

					taskData.ContactListCont.select(null, false);
				}
				else
				{
					// Likewise taken before the incremental select and handed to
					// refreshFromUtdList as the new refresh point.
					DateTime tmpDt = NORMETOAdmin.Admin.getWStime();

					DirectMail_Contact.ListContainer utdListCont = new DirectMail_Contact.ListContainer();
					utdListCont.select(taskData.ContactListCont.LastRefreshDateTime, true);

					NORMETOObjectRefresh<DirectMail_Contact> refreshData = new NORMETOObjectRefresh<DirectMail_Contact>(utdListCont.list, null, false);
					//Note that this 'select' call is fetches recently updated or inserted rows from the server, which means that refreshing must be coordinated across the solvatorFollow clients to avoid inadvertantly refreshing the client when the row is already refreshed on that client.
					taskData.ContactListCont.refreshFromUtdList(refreshData, tmpDt);
				}

				// Both views are rebuilt from the whole container on every call, so they always
				// hold the same contacts in two orders.
				taskData.contact_emailSorted_list.Clear();
				ValneVo.AddRange<DirectMail_Contact>(ref taskData.contact_emailSorted_list, taskData.ContactListCont.list);
				ValneVo.Sort<DirectMail_Contact>(ref taskData.contact_emailSorted_list, DirectMail_Contact.CompareEmailAddress());

				taskData.contact_faxSorted_list.Clear();
				ValneVo.AddRange<DirectMail_Contact>(ref taskData.contact_faxSorted_list, taskData.ContactListCont.list);
				ValneVo.Sort<DirectMail_Contact>(ref taskData.contact_faxSorted_list, DirectMail_Contact.CompareFaxNumber());
			}
		}
		/// <summary>
		/// Hands the finished TaskData to the caller's callback. Wrong or null data is ignored here
		/// rather than thrown, and constructors without a TaskComplete leave nothing to call.
		/// </summary>
		public static void taskCompleted(NORMETOTaskData data)
		{
			if (data == null || !(data is DirectMail_Task.TaskData)) return;
			DirectMail_Task.TaskData taskData = (DirectMail_Task.TaskData)data;
			if (taskData.TaskCompleteProp != null) taskData.TaskCompleteProp(taskData);
		}
	}
}
