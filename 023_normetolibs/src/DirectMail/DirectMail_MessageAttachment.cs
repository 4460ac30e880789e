/*
 * Stores one mail attachment as a row of the "directmail_message_attachment" table, linked to its
 * message by message_tableNumber and message_id. The three generateFrom overloads convert between
 * forms. One builds records from the MimeData that DirectMail_Message.copyFrom hands back, after
 * the message has an id. One turns stored records into System.Net.Mail attachments for sending.
 * One wraps a raw file. The base columns are extended with directmail_id, which holds the MIME
 * content id.
 */
using System;

using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Net.Mail;
using Limilabs.Mail.MIME;

using NORMETO_Interface;
using normeto.opti.utilities;
using VelteRix;
using normeto.libs;
using normeto.libs.DirectMail_Base;

namespace normeto.libs.DirectMail
{
	[System.Serializable]
	public class DirectMail_MessageAttachment
		: DirectMail_Base_MessageAttachment, System.ComponentModel.INotifyPropertyChanged
    {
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

		#region Constructors

		public DirectMail_MessageAttachment() {}

		#endregion

		#region Utility

		/// <summary>
		/// Returns null when the message or its id is missing or the list is empty. Parts without a
		/// file name or without data are skipped, so if every part is skipped the result is also
		/// null.
		/// </summary>
		public static List<DirectMail_MessageAttachment> generateFrom(DirectMail_Message directmail_msg, List<MimeData> attachmentResourceList) {
			if (!(directmail_msg != null && directmail_msg.id != null) || !ValneVo.NotNullOrEmpty<MimeData>(attachmentResourceList)) return null;
			List<DirectMail_MessageAttachment> directmail_msg_attachmentList = null;
			foreach (MimeData attachmentResource in attachmentResourceList) {
				if (!string.IsNullOrEmpty(attachmentResource.FileName) && NORMETOArray.NotNullOrEmpty<byte>(attachmentResource.Data)) {
				    DirectMail_MessageAttachment directmail_msg_attachment = new DirectMail_MessageAttachment();
				    directmail_msg_attachment.message_tableNumber = directmail_msg.sourceTableNumber;
				    directmail_msg_attachment.message_id = directmail_msg.id;
					// The MIME ContentId goes into directmail_id. An attachment without one gets a
					// null value here.
					directmail_msg_attachment.directmail_id = attachmentResource.ContentId;
				    directmail_msg_attachment.fileName = attachmentResource.FileName;
				    // The size comes from the data length in bytes. For example, a 2048-byte part
				    // gives sizeInBytes 2048.
				    directmail_msg_attachment.sizeInBytes = NORMETOArray.getLength<byte>(attachmentResource.Data, false);
				    directmail_msg_attachment.fileData = attachmentResource.Data;

				    ValneVo.Add<DirectMail_MessageAttachment>(ref directmail_msg_attachmentList, directmail_msg_attachment);
				}
			}
			return directmail_msg_attachmentList;
		}
		
		/// <summary>
		/// Returns null for a null or empty input. Otherwise it returns one Attachment for each
		/// record, in order.
		/// </summary>
		public static List<Attachment> generateFrom(List<DirectMail_MessageAttachment> messageAttachmentList) {
			if (!ValneVo.NotNullOrEmpty<DirectMail_MessageAttachment>(messageAttachmentList)) return null;
			List<Attachment> attachmentList = null;
			foreach (DirectMail_MessageAttachment messageAttachment in messageAttachmentList) {
				string mimeType = null;
				// The MIME type is chosen from the file-name ending, and the match is
				// case-sensitive. So "scan.tiff" gives image/tiff, while "Report.PDF" or
				// "data.csv" fall through to application/octet-stream.
				if (!string.IsNullOrEmpty(messageAttachment.fileName)) { // make an educated guess as to the mime type
					if (messageAttachment.fileName.EndsWith(".pdf")) mimeType = "application/pdf";
					else if (messageAttachment.fileName.EndsWith(".rtf")) mimeType = "application/rtf";
					else if (messageAttachment.fileName.EndsWith(".zip")) mimeType = "application/zip";
					else if (messageAttachment.fileName.EndsWith(".xml")) mimeType = "text/xml";
					else if (messageAttachment.fileName.EndsWith(".html")) mimeType = "text/html";
					else if (messageAttachment.fileName.EndsWith(".txt")) mimeType = "text/plain";
					else if (messageAttachment.fileName.EndsWith("jpg") || messageAttachment.fileName.EndsWith(".jpeg")) mimeType = "image/jpeg";
					else if (messageAttachment.fileName.EndsWith(".gif")) mimeType = "image/gif";
					else if (messageAttachment.fileName.EndsWith(".tif") || messageAttachment.fileName.EndsWith(".tiff")) mimeType = "image/tiff";
				}
				if (string.IsNullOrEmpty(mimeType)) mimeType = "application/octet-stream";
				// The content is read from a stream made from fileData, and the file name becomes
				// the attachment name.
				Attachment attachment = new Attachment(BasicUtilities.convertByteArrToStream(messageAttachment.fileData), messageAttachment.fileName, mimeType);
				ValneVo.Add<Attachment>(ref attachmentList, attachment);
			}
			return attachmentList;
		}

		/// <summary>
		/// Builds a stand-alone record with no message link. The caller must set
		/// message_tableNumber and message_id before it can be tied to a message.
		/// </summary>
		public static DirectMail_MessageAttachment generateFrom(string fileName, byte[] fileData, DateTime? fileCreatedDateTime) {
			DirectMail_MessageAttachment directmail_msg_attachment = new DirectMail_MessageAttachment();
		    directmail_msg_attachment.fileName = fileName;
		    directmail_msg_attachment.fileData = fileData;
			directmail_msg_attachment.sizeInBytes = NORMETOArray.getLength<byte>(fileData, false);
		    directmail_msg_attachment.fileCreatedDateTime = fileCreatedDateTime;
			return directmail_msg_attachment;
		}

		#endregion

		#region NORMETOObject Methods

		/// <summary>
		/// A source that is not a DirectMail_MessageAttachment is ignored silently. Otherwise this
		/// is a full copy that includes the id.
		/// </summary>
		public sealed override void Copy(NORMETOObject source) {
			if (source == null || !(source is DirectMail_MessageAttachment)) return;
			Copy((DirectMail_MessageAttachment)source, true, false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
			if (source == null || !(source is DirectMail_MessageAttachment)) return;
			Copy((DirectMail_MessageAttachment)source, copyId, partialClone);
		}

		/// <summary>
		/// Sets this object to be a copy of the specified object
		/// </summary>
		/// <param name="source">The object whose properties are copied</param>
		/// <param name="copyId">If true, then the ID (if available) will also be copied</param>
		/// <param name="partialClone">If true, you are only copying the core properties that are need for the Equals method</param>
		public virtual void Copy(DirectMail_MessageAttachment source, bool copyId, bool partialClone) {
			// Only these metadata fields are assigned here, and then the base Copy runs with the
			// same flags.
			if (source == null) return;
			this.message_tableNumber = source.message_tableNumber;
			this.message_id = source.message_id;
			this.directmail_id = source.directmail_id;
			this.documentTitle = source.documentTitle;
			this.documentDescription = source.documentDescription;
			this.fileName = source.fileName;
			this.sizeInBytes = source.sizeInBytes;
			this.fileCreatedDateTime = source.fileCreatedDateTime;
			this.complete = source.complete;
			
			base.Copy(source, copyId, partialClone);
		}

		// Object Methods

		public override int GetHashCode() {
			// The hash comes from the base alone, which matches Equals because that also relies on
			// the base comparison only.
			return base.GetHashCode();
		}

		public override bool Equals(object obj) {
			if (obj == null || !(obj is DirectMail_MessageAttachment)) return false;
			else return this.Equals((DirectMail_MessageAttachment)obj);
		}

		public bool Equals(DirectMail_MessageAttachment other) {
			if (other == null) return false;
			else return Equals(this, other);
		}

		/// <summary>
		/// Determines whether the specified two objects are value equal
		/// </summary>
		/// <param name="a">Object to compare to b</param>
		/// <param name="b">Object to compare to a</param>
		/// <returns>True if the specified objects are equal, False otherwise</returns>
		public static bool Equals(DirectMail_MessageAttachment a, DirectMail_MessageAttachment b) {
			if (a == null && b == null)
				return true;
			else if ((a != null && b == null) || (a == null && b != null))
				return false;
				
			// Equality is decided entirely by the base comparison; this class adds no fields to
			// it.
			return DirectMail_Base_MessageAttachment.Equals(a, b);
		}

		#endregion

		#region SQL Database Methods

		[XmlIgnore]
		public override string TableName {get{return "directmail_message_attachment";}}

		[XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic { 
			get {
				if (!sqlColumnList_isInit) {
					lock (sqlColumnList_lockObj) {
						if (!sqlColumnList_isInit) {
							sqlColumnList = new List<SqlColumn>();
							sqlColumnList.AddRange(DirectMail_Base_MessageAttachment.SqlColumnListStatic);
							sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
								new SqlColumn("directmail_id", SqlColumn.DataType.String)
							}));
							ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
							// The flag is set only after sorting, so readers that skip the lock
							// never see an unfinished list.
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
		/// Only directmail_id is read here; every other column goes to the base.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) {
			switch (col.name) {
				case "directmail_id": this.directmail_id = (string)colVal.value; break;
				default: base.setMemberFromSqlValue(col, colVal); break;
			}
		}

		/// <summary>
		/// directmail_id is written on Insert and Update only; Select and other actions add nothing
		/// here before the base runs.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded) {
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) {
				SqlColumn derivedColumn = null;
				derivedColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("directmail_id"), this.SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(derivedColumn, this.directmail_id)));
			}

			base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);
		}
	
		/// <summary>
		/// Utility class for performing SQL table operations and transaction on a sequence of objects
		/// </summary>
		public class ObjSqlHandler : DirectMail_Base_MessageAttachment.ObjSqlHandler<DirectMail_MessageAttachment>
		{	
			/// <summary>
			/// Adds nothing to the generic base handler apart from fixing its type to this class.
			/// </summary>
			public ObjSqlHandler() {}
		}

		/// <summary>
		/// Utility class for performing SQL table operations and transaction on a sequence of objects - doesn't get nested message data so things run faster (like creating list selectors)
		/// </summary>
		public class ListContainer : DirectMail_Base_MessageAttachment.ListContainer<DirectMail_MessageAttachment>
		{
			/// <summary>
			/// Adds nothing to the generic base container apart from fixing its type to this class.
			/// </summary>
			public ListContainer() {}
		}

		#endregion
	}
}
