/*
 * Holds one mail message taken from a Limilabs IMail with its IMAP uid and stores it as a row of
 * the "directmail_message" table. copyFrom fills the base fields from the mail, removes the
 * attachments from it and hands them back to the caller, so they can become
 * DirectMail_MessageAttachment records once the message has an id. SqlColumnListStatic builds the
 * column list once and shares it with the nested handlers. setMemberFromSqlValue reads a row back,
 * and getDerivedSqlValues writes these columns; the full message is gzip-compressed and written
 * only on insert. The audit-log methods build records that leave out the bulky message content.
 */
using System;

using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Limilabs.Client.IMAP;
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using Limilabs.Mail.MIME;

using normeto.opti.utilities;
using NORMETO_Interface;
using VelteRix;
using normeto.libs;
using normeto.libs.DirectMail_Base;

namespace normeto.libs.DirectMail
{
	[System.Serializable]
	public class DirectMail_Message
		: DirectMail_Base_Message, I_AuditLog_Data
	{
		[XmlIgnore]
		public long? uid;
		[XmlIgnore]
		public IMail mail;
		[XmlIgnore]
		public List<DirectMail_Message_Reference> referenceList;

		// Note: Fields need to be set in the SqlColumnListStatic property
		[NonSerialized]
		[XmlIgnore]
		static List<SqlColumn> sqlColumnList = null;
		[NonSerialized]
		[XmlIgnore]
		static bool sqlColumnList_isInit = false;
		[NonSerialized]
		[XmlIgnore]
		static readonly object sqlColumnList_lockObj = new object();
		
		public DirectMail_Message() {}

		/// <summary>
		/// Returns with attachmentList null and this object unchanged when mail is null. The sender
		/// is the first From mailbox with a non-empty address. The To entries are flattened through
		/// GetMailboxes, so a group address adds each of its member mailboxes.
		/// </summary>
		public void copyFrom(IMail mail, long uid, out List<MimeData> attachmentList) {
			attachmentList = null;
			if (mail == null) return;
			this.directmail_id = mail.MessageID;
			this.uid = uid;
			string fromAddress = null;
			if (mail.From != null && mail.From.Count > 0) {
				foreach (MailBox mb in mail.From) {
					if (string.IsNullOrEmpty(mb.Address)) continue;
					fromAddress = mb.Address;
					break;
				}
			}
			// When no From mailbox has an address, this assigns null and overwrites any earlier
			// fromAddress.
			this.fromAddress = fromAddress;
			
			if (mail.To != null && mail.To.Count > 0) {
				foreach (MailAddress ma in mail.To) {
					List<MailBox> mailBoxList = ma.GetMailboxes();
					if (ValneVo.NotNullOrEmpty(mailBoxList)) {
						foreach (MailBox mb in mailBoxList) {
							if (string.IsNullOrEmpty(mb.Address)) continue;
							// toAddressList is never cleared first, so addresses already in it
							// remain, and each new address goes in at its sorted position under
							// CompareNormal.
							ValneVo.InsertIntoSortedList<string>(ref this.toAddressList, mb.Address, NORMETOString.CompareNormal());
						}
					}
				}
			}
			
			string senderDisplayName, newSubject;
			// Only the parsed subject is used here; when it comes back empty, the raw mail.Subject
			// is kept instead.
			NORMETOEmail.parseDataFromLimilabsImail(mail, out senderDisplayName, out newSubject);
			if (!string.IsNullOrEmpty(newSubject)) this.subject = newSubject;
			else this.subject = mail.Subject;
			this.body = mail.GetBodyAsText();
			this.date = mail.Date;
			// Identifiers are recorded while the attachments are still on the mail, because
			// RemoveAttachments below takes them off.
			if (mail.Attachments != null && mail.Attachments.Count > 0) {
				foreach (MimeData attachment in mail.Attachments)
					ValneVo.AddRange<DirectMail_Base_MessageAttachment_Identifier>(ref this.attachmentIdentList, DirectMail_Base_MessageAttachment_Identifier.generateFrom(attachment));
			}
			// ToList takes the attachments into a separate list before removal, so the caller
			// still receives them through attachmentList.
			if (mail.Attachments != null && mail.Attachments.Count > 0)
				attachmentList = mail.Attachments.ToList();
			// The caller's IMail object is changed in place. The stored mail, and therefore the
			// message_resource_data rendered on insert, no longer contains the attachments.
			mail.RemoveAttachments();
			this.mail = mail;
		}
		
		/// <summary>
		/// A source that is not a DirectMail_Message is ignored silently. Otherwise this is a full
		/// copy that includes the id.
		/// </summary>
		public sealed override void Copy(NORMETOObject source) {
			if (source == null || !(source is DirectMail_Message)) return;
			Copy((DirectMail_Message)source, true, false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
			if (source == null || !(source is DirectMail_Message)) return;
			Copy((DirectMail_Message)source, copyId, partialClone);
		}

		/// <summary>
		/// Sets this object to be a copy of the specified object
		/// </summary>
		/// <param name="source">The object whose properties are copied</param>
		/// <param name="copyId">If true, then the ID (if available) will also be copied</param>
		/// <param name="partialClone">If true, you are only copying the core properties that are need for the Equals method</param>
		public virtual void Copy(DirectMail_Message source, bool copyId, bool partialClone) {
			if (source == null) return;

			// uid is a value copy. mail and referenceList are references, so after the copy both
			// objects share the same IMail and the same list.
			this.uid = source.uid;
			this.mail = source.mail;
			this.referenceList = source.referenceList;

			base.Copy(source, copyId, partialClone);
		}

		/// <summary>
		/// Copies all members marked as XmlIgnore.
		/// Useful when copying objects that are XML serialized.
		/// </summary>
		/// <param name="source">The object whose properties are copied</param>
		protected override void CopyXmlSerializedMembers(NORMETOObject source) {
			if (source == null || !(source is DirectMail_Message)) return;
			DirectMail_Message sourceObj = (DirectMail_Message)source;
			base.CopyXmlSerializedMembers(source);
		}

		/// <summary>
		/// The hash comes from the base alone. This stays consistent with Equals, which only adds a
		/// uid check on top of the base comparison.
		/// </summary>
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override bool Equals(object obj) {
			if (obj == null || !(obj is DirectMail_Message)) return false;
			else return this.Equals((DirectMail_Message)obj);
		}

		public bool Equals(DirectMail_Message other) {
			if (other == null) return false;
			else return Equals(this, other);
		}

		/// <summary>
		/// Determines whether the specified two objects are value equal
		/// </summary>
		/// <param name="a">Object to compare to b</param>
		/// <param name="b">Object to compare to a</param>
		/// <returns>True if the specified objects are equal, False otherwise</returns>
		public static bool Equals(DirectMail_Message a, DirectMail_Message b) {
			if (a == null && b == null)
				return true;
			else if ((a != null && b == null) || (a == null && b != null))
				return false;

			// Object.Equals on the boxed long? treats two nulls as equal and null against a value
			// as unequal, so a uid of 5 matches only 5. mail and referenceList take no part in
			// equality.
			if (!Object.Equals(a.uid, b.uid)) return false;

			return DirectMail_Base_Message.Equals(a, b);
		}

		[XmlIgnore]
		public override string TableName {get{return "directmail_message";}}

		[XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic { 
			get {
				if (!sqlColumnList_isInit) {
					lock (sqlColumnList_lockObj) {
						if (!sqlColumnList_isInit) {
							sqlColumnList = new List<SqlColumn>();
							// Base columns come first, then the four columns this class reads and
							// writes. The sort by name puts the list in the order that the
							// CompareName lookups in getDerivedSqlValues work with.
							sqlColumnList.AddRange(DirectMail_Base_Message.SqlColumnListStatic);
							sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
								new SqlColumn("directmail_id", SqlColumn.DataType.String),
								new SqlColumn("uid", SqlColumn.DataType.Int64),
								new SqlColumn("message_resource_data", SqlColumn.DataType.LongBlob),
								new SqlColumn("message_reference_list_data", SqlColumn.DataType.LongBlob)
							}));
							ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
							// The flag is set only after the list is complete and sorted, so a
							// thread that skips the lock never gets a partly built list.
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		}

		[XmlIgnore]
		public override List<SqlColumn> SqlColumnList { 
			get { return SqlColumnListStatic; }
		}

		/// <summary>
		/// Each name handled here maps to one field, and any other column goes to the base. The
		/// value for uid must be a boxed long or null for the cast to succeed.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
			switch (col.name) {
				case "directmail_id": this.directmail_id = (string)colVal.value; break;
				case "uid": this.uid = (long?)colVal.value; break;
				case "message_resource_data":
					// This reverses the insert path. The blob is unzipped to text, encoded as
					// UTF-8 bytes and parsed as EML. An empty result leaves mail as null.
					string messageResourceText = CNIGZip.UnZip((byte[])colVal.value);
					if (!string.IsNullOrEmpty(messageResourceText)) {
						byte[] messageByteArr = System.Text.Encoding.UTF8.GetBytes(messageResourceText);
						if (NORMETOArray.NotNullOrEmpty<byte>(messageByteArr)) {
							this.mail = new MailBuilder().CreateFromEml(messageByteArr);
						} else this.mail = null;
					} else {
						this.mail = null;
					}
					break;
				// Unzipped text is binary-deserialized into the reference list. This method never
				// writes this column.
				case "message_reference_list_data": this.referenceList = NORMETOAdmin.BinaryDeserializeFromString<List<DirectMail_Message_Reference>>(CNIGZip.UnZip((byte[])colVal.value)); break;
				default: base.setMemberFromSqlValue(col, colVal); break;
			}
		}

		/// <summary>
		/// For Select, an index hint is forced: Index_4 when the id is not part of the query,
		/// otherwise the primary index. For Insert and Update, directmail_id and uid are added.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded) {
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			SqlColumn derivedColumn = null;
			
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select)) {
				if (idNotIncluded) queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Index_4)));
				else queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Primary)));
			}
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				derivedColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("directmail_id"), this.SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(derivedColumn, this.directmail_id)));

				derivedColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("uid"), this.SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(derivedColumn, this.uid)));
			}
            // On Update, message_resource_data gets no value from this method.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)) { // only set this on insert because message resources can be huge!
				byte[] messageResourceData = null;
				if (this.mail != null) {
					// The rendered EML bytes are turned into UTF-8 text and zipped. The column
					// stays null when mail is null or renders to an empty string.
					string messageResourceText = System.Text.Encoding.UTF8.GetString(this.mail.Render());
					if (!string.IsNullOrEmpty(messageResourceText))
						messageResourceData = CNIGZip.Zip(messageResourceText);
				}
				derivedColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_resource_data"), this.SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(derivedColumn, messageResourceData)));
			}

			base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);
		}

		/// <summary>
		/// Returns null when audit logging is disabled. A pre or post value that is not a
		/// DirectMail_Message becomes a null snapshot.
		/// </summary>
		public AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType, NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection condColl, object preDataObj, object postDataObj) {
			if (!AuditLog_Status.auditLogIsEnabled())
				return null;

			AuditLog_RecordAction al = new AuditLog_RecordAction(true);
			al.dataType = NORMETOAdmin.DataType.DirectMailMessage;
			al.dataViewType = dataViewType;
			
			DirectMail_Message preData = null;
			if (preDataObj != null && preDataObj is DirectMail_Message) {
				preData = (DirectMail_Message)preDataObj;
				// The snapshot comes from MakeCopy with the id, and its body, attachment
				// identifiers, references and mail are then cleared so the audit entry carries no
				// message content.
				preData = preData.MakeCopy<DirectMail_Message>(true, false);
				preData.body = null;
				preData.attachmentIdentList = null;
				preData.referenceList = null;
				preData.mail = null;
			}

			DirectMail_Message postData = null;
			if (postDataObj != null && postDataObj is DirectMail_Message) {
				postData = (DirectMail_Message)postDataObj;
				postData = postData.MakeCopy<DirectMail_Message>(true, false);
				postData.body = null;
				postData.attachmentIdentList = null;
				postData.referenceList = null;
				postData.mail = null;
			}

			this.setAuditLog(al);
			NORMETOObject.setAuditLog(al, sqlActionType, condColl, preData, postData);
			return al;
		}

		/// <summary>
		/// Returns null when audit logging is disabled. Otherwise only the query conditions are
		/// recorded for a select across many rows.
		/// </summary>
		public AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl) {
			if (!AuditLog_Status.auditLogIsEnabled())
				return null;

			AuditLog_RecordAction al = new AuditLog_RecordAction(true);
			al.dataType = NORMETOAdmin.DataType.DirectMailMessage;
			NORMETOObject.setAuditLogForMultiSelect(al, condColl);
			return al;
		}

        /// <summary>
        /// The Description strings are the index names used in the ForceIndex hints and returned by
        /// the nested handlers. Renaming one changes the SQL sent.
        /// </summary>
        public enum Indexes
		{
			[Description("primary")] Primary = 0,
			[Description("Index_1")] Index_1 = 1,
			[Description("Index_2")] Index_2 = 2,
			[Description("Index_3")] Index_3 = 3,
			[Description("Index_4")] Index_4 = 4
		}
		
		/// <summary>
		/// Utility class for performing SQL table operations and transaction on a sequence of objects
		/// </summary>
		public class ObjSqlHandler : DirectMail_Base_Message.ObjSqlHandler<DirectMail_Message>
		{
			/// <summary>
			/// Supplies the table, column and index names to the generic base handler, which also
			/// covers the to-address, user-action and reference tables. The table names must match
			/// TableName.
			/// </summary>
			public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }
			public override string TableName_Message {get{ return "directmail_message";}}
			public override string TableName_Message_ToAddress {get{ return "directmail_message_to_address";}}
			public override string TableName_Message_UserAction {get{ return "directmail_message_user_action";}}
			public override string TableName_Message_Reference {get{ return "directmail_message_reference";}}
			public override string ColumnName_DirectMailId {get{ return "directmail_id";}}
			public override string TableIndexName_Primary {get{ return MeldeVo.GetEnumDescription(Indexes.Primary);}}
			public override string TableIndexName_Index1 {get{ return MeldeVo.GetEnumDescription(Indexes.Index_1);}}
			public override string TableIndexName_Index2 {get{ return MeldeVo.GetEnumDescription(Indexes.Index_2);}}
			public override string TableIndexName_Index3 {get{ return MeldeVo.GetEnumDescription(Indexes.Index_3);}}
		}

		/// <summary>
		/// Utility class for performing SQL table operations and transaction on a sequence of objects - doesn't get nested message data so things run faster (like creating list selectors)
		/// </summary>
		public class ListContainer : DirectMail_Base_Message.ListContainer<DirectMail_Message>
		{
			/// <summary>
			/// Same names as ObjSqlHandler except for the reference table, which this container
			/// does not use.
			/// </summary>
			public override List<SqlColumn> SqlColumnList { get { return DirectMail_Message.SqlColumnListStatic; } }
			public override string TableName_Message {get{ return "directmail_message";}}
			public override string TableName_Message_ToAddress {get{ return "directmail_message_to_address";}}
			public override string TableName_Message_UserAction {get{ return "directmail_message_user_action";}}
			public override string ColumnName_DirectMailId {get{ return "directmail_id";}}
			public override string TableIndexName_Primary {get{ return MeldeVo.GetEnumDescription(Indexes.Primary);}}
			public override string TableIndexName_Index1 {get{ return MeldeVo.GetEnumDescription(Indexes.Index_1);}}
			public override string TableIndexName_Index2 {get{ return MeldeVo.GetEnumDescription(Indexes.Index_2);}}
			public override string TableIndexName_Index3 {get{ return MeldeVo.GetEnumDescription(Indexes.Index_3);}}
		}
	}
}
