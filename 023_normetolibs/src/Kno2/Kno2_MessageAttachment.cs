/*
 * Kno2_MessageAttachment adds Kno2 fields to the direct-mail attachment base and maps them to and
 * from the "kno2_message_attachment" table: a key, document type, file type, confidentiality,
 * sender organization id and a stored copy of the service's AttachmentResource. Static
 * generateFrom overloads build attachments from a saved message plus its AttachmentResource list,
 * or from raw file bytes. A third overload converts attachments into
 * ZenviBex.Kno2_Message_Attachment_SolvatorLibs entries. The DocumentType and ConfidentialityStr
 * setters raise change notifications, and PropertyChanged_Occurred turns those two names into a
 * one-column UPDATE for rows that already have an id. The column list is built once, shared by all
 * instances, and drives both setMemberFromSqlValue (reading) and getDerivedSqlValues (writing),
 * where the resource is kept as zipped binary-serialized bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs.Kno2
{
    [Serializable]
    public class Kno2_MessageAttachment : DirectMail_Base.DirectMail_Base_MessageAttachment, INotifyPropertyChanged
    {
        // CONSTRUCTORS
        public Kno2_MessageAttachment()
            : base()
        {
        }


        // INotifyPropertyChanged - used as opposed to SqlPropertyChanged.OnPropertyChanged due to difficulations overriding the owner SqlMemberChanged's virtual OnPropertyChanged function from a member object...
        protected override void PropertyChanged_Occurred(object sender, PropertyChangedEventArgs e)
        {
            // Nothing is written for an empty property name or for an object without an id of at
            // least 1, since there is no row to update yet. Both columns are still sent on insert,
            // because getDerivedSqlValues includes them for Insert.
            if (String.IsNullOrEmpty(e.PropertyName) || !id.HasValue || id.Value < 1) return;


            // "UPDATE" SQL query
            SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
            queryCondColl.disableAutoColumn = true;
            SqlColumn col = null;

            // Only these two notification names lead to an UPDATE. Any other name returns before
            // sqlUpdate, so other field changes are not saved by this handler.
            if (e.PropertyName.Equals("DocumentType"))
            {
                // The column is found by name in the shared sorted column list using the same
                // comparer the list was sorted with. The value written is the backing field, which
                // the DocumentType setter has already updated.
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("document_type"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.documentType)));
            }
            else if (e.PropertyName.Equals("ConfidentialityStr"))
            {
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("confidentiality"), this.SqlColumnList, SqlColumn.CompareName());
                // Confidentiality is stored as its integer enum value, matching the Int32 type
                // declared for the "confidentiality" column.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (Int32)this.confidentiality)));
            }
            else return;

            // The condition collection holds only the single column chosen above, so only that
            // column is sent with the update.
            this.sqlUpdate<Kno2_MessageAttachment>(queryCondColl, null);
        }



        // STATIC GENERATEFROM FUNCTIONS
        public static List<Kno2_MessageAttachment> generateFrom(Kno2_Message kno2_msg, List<global::Kno2.ApiTestClient.Core.Resources.AttachmentResource> attachmentResourceList)
        {
            // Returns null, not an empty list, when the message is null or unsaved, or the
            // resource list is null or empty. Every attachment built below needs the message's id
            // as its link.
            if (kno2_msg == null || !kno2_msg.id.HasValue || !ValneVo.NotNullOrEmpty(attachmentResourceList))
                return null;

            // The list stays null until the first Add. So a non-empty input where no resource has
            // both a file name and bytes still returns null.
            List<Kno2_MessageAttachment> kno2_attachments = null;
            // Each resource yields zero, one or two attachments: one for the native file and one
            // for the PDF, each only when it has both a name and non-empty bytes. For example, a
            // resource with native "a.docx" (1,200 bytes) and "a.pdf" (3,400 bytes) gives two
            // attachments. They share Id, Key, DocumentType and metadata but differ in fileName,
            // sizeInBytes and fileData.
            foreach (global::Kno2.ApiTestClient.Core.Resources.AttachmentResource attachmentResource in attachmentResourceList)
            {
                // "native" fileData/fileName
                if (!String.IsNullOrEmpty(attachmentResource.NativeFileName) && NORMETOArray.NotNullOrEmpty(attachmentResource.NativeFileBytes))
                {
                    Kno2_MessageAttachment kno2_attachment = new Kno2_MessageAttachment();
                    // These two fields link the attachment to the owning message's table and row.
                    kno2_attachment.message_tableNumber = kno2_msg.sourceTableNumber;
                    kno2_attachment.message_id = kno2_msg.id.Value;

                    // The service's attachment Id is kept in directmail_id, which is stored in the
                    // "kno2_id" column.
                    kno2_attachment.directmail_id = attachmentResource.Id;
                    kno2_attachment.key = attachmentResource.Key;
                    kno2_attachment.documentType = attachmentResource.DocumentType;
                    kno2_attachment.senderOrganizationId = attachmentResource.SenderOrganizationId;

                    kno2_attachment.fileName = attachmentResource.NativeFileName;
                    kno2_attachment.sizeInBytes = NORMETOArray.getLength(attachmentResource.NativeFileBytes);
                    // The bytes are cleared on the stored attachmentResource so that the copy
                    // serialized into attachment_resource_data carries metadata only. The file
                    // content goes into fileData instead, read from the incoming resource.
                    kno2_attachment.attachmentResource = VelteRix.BasicUtilities.clone<global::Kno2.ApiTestClient.Core.Resources.AttachmentResource>(attachmentResource, true, true);
                        kno2_attachment.attachmentResource.NativeFileBytes = null;
                        kno2_attachment.attachmentResource.PdfFileBytes = null;
                    kno2_attachment.fileData = attachmentResource.NativeFileBytes;

                    // AttachmentMeta is optional. When it is null, title and description keep
                    // their defaults and confidentiality keeps the enum's default value.
                    if (attachmentResource.AttachmentMeta != null)
                    {
                        kno2_attachment.documentTitle = attachmentResource.AttachmentMeta.DocumentTitle;
                        kno2_attachment.documentDescription = attachmentResource.AttachmentMeta.DocumentDescription;
                        kno2_attachment.confidentiality = attachmentResource.AttachmentMeta.Confidentiality;
                    }

                    ValneVo.Add<Kno2_MessageAttachment>(ref kno2_attachments, kno2_attachment);
                }

                // "PDF" fileData/fileName
                if (!String.IsNullOrEmpty(attachmentResource.PdfFileName) && NORMETOArray.NotNullOrEmpty(attachmentResource.PdfFileBytes))
                {
                    // Same mapping as the native branch, except that name, size and data come from
                    // the PDF fields.
                    Kno2_MessageAttachment kno2_attachment = new Kno2_MessageAttachment();
                    kno2_attachment.message_tableNumber = kno2_msg.sourceTableNumber;
                    kno2_attachment.message_id = kno2_msg.id.Value;

                    kno2_attachment.directmail_id = attachmentResource.Id;
                    kno2_attachment.key = attachmentResource.Key;
                    kno2_attachment.documentType = attachmentResource.DocumentType;
                    kno2_attachment.senderOrganizationId = attachmentResource.SenderOrganizationId;

                    kno2_attachment.fileName = attachmentResource.PdfFileName;
                    kno2_attachment.sizeInBytes = attachmentResource.PdfFileBytes.Length;
                    kno2_attachment.attachmentResource = VelteRix.BasicUtilities.clone<global::Kno2.ApiTestClient.Core.Resources.AttachmentResource>(attachmentResource, true, true);
                        kno2_attachment.attachmentResource.NativeFileBytes = null;
                        kno2_attachment.attachmentResource.PdfFileBytes = null;
                    kno2_attachment.fileData = attachmentResource.PdfFileBytes;

                    if (attachmentResource.AttachmentMeta != null)
                    {
                        kno2_attachment.documentTitle = attachmentResource.AttachmentMeta.DocumentTitle;
                        kno2_attachment.documentDescription = attachmentResource.AttachmentMeta.DocumentDescription;
                        kno2_attachment.confidentiality = attachmentResource.AttachmentMeta.Confidentiality;
                    }

                    ValneVo.Add<Kno2_MessageAttachment>(ref kno2_attachments, kno2_attachment);
                }
            }

            return kno2_attachments;
        }

        public static List<ZenviBex.Kno2_Message_Attachment_SolvatorLibs> generateFrom(List<Kno2_MessageAttachment> messageAttachmentList)
        {
            // Maps stored attachments to Kno2_Message_Attachment_SolvatorLibs entries. Key, sender
            // organization and the service record are not carried over. Returns null for a null or
            // empty list.
            if (!ValneVo.NotNullOrEmpty(messageAttachmentList)) return null;

            // Each input element is read without a null check, so the list must not contain null
            // entries.
            List<ZenviBex.Kno2_Message_Attachment_SolvatorLibs> messageAttachments = null;
            foreach (Kno2_MessageAttachment indvMessageAttachment in messageAttachmentList)
            {
                ZenviBex.Kno2_Message_Attachment_SolvatorLibs messageAttachment = new ZenviBex.Kno2_Message_Attachment_SolvatorLibs();

                // For an unsaved attachment, gartelix_sourceTableNumber and gartelix_id keep
                // their defaults.
                if (indvMessageAttachment.id.HasValue)
                {
                    // The saved attachment's table number and id are carried across so the entry
                    // can point back to its row.
                    messageAttachment.gartelix_sourceTableNumber = indvMessageAttachment.sourceTableNumber;
                    messageAttachment.gartelix_id = indvMessageAttachment.id.Value;
                }
                messageAttachment.fileName = indvMessageAttachment.fileName;
                messageAttachment.documentType = indvMessageAttachment.documentType;
                messageAttachment.documentTitle = indvMessageAttachment.documentTitle;
                messageAttachment.documentDescription = indvMessageAttachment.documentDescription;
                messageAttachment.fileType = indvMessageAttachment.fileType;
                messageAttachment.confidentiality = indvMessageAttachment.confidentiality;
                messageAttachment.fileCreatedDateTime = indvMessageAttachment.fileCreatedDateTime;

                // The fileData array reference is passed on, not copied. sizeInBytes and
                // directmail_id are not carried over either.
                messageAttachment.fileData = indvMessageAttachment.fileData;

                ValneVo.Add<ZenviBex.Kno2_Message_Attachment_SolvatorLibs>(ref messageAttachments, messageAttachment);
            }

            return messageAttachments;
        }



        // STATIC GENERATEFROM FUNCTIONS
        public static Kno2_MessageAttachment generateFrom(
            String fileName, Byte[] fileData,
            DateTime? fileCreatedDateTime,
            String documentType, global::Kno2.ApiTestClient.Core.Resources.Confidentiality confidentiality)
        {
            // Builds an unsaved attachment from raw content, with no id, message link, key or
            // attachmentResource. It is tied to a message only once message_tableNumber and
            // message_id are set. sizeInBytes is computed here and is not refreshed if fileData is
            // replaced later.
            Kno2_MessageAttachment messageAttachment = new Kno2_MessageAttachment();
            messageAttachment.fileName = fileName;
            messageAttachment.fileData = fileData;
            messageAttachment.sizeInBytes = NORMETOArray.getLength(fileData);
            messageAttachment.fileCreatedDateTime = fileCreatedDateTime;
            messageAttachment.documentType = documentType;
            messageAttachment.confidentiality = confidentiality;

            return messageAttachment;
        }



        // XML SERIALIZE
        [XmlIgnore]
        public String key;
        /// <summary>
        /// Assigning this public field directly raises no notification. Only the DocumentType
        /// setter produces the "DocumentType" name that PropertyChanged_Occurred turns into an
        /// UPDATE.
        /// </summary>
        [XmlIgnore]
        public String documentType;
            [XmlIgnore]
            public String DocumentType
            {
                get { return this.documentType; }
                set
                {
                    // Setting the current value again, including null over null, returns early, so
                    // no notification and no UPDATE follow.
                    if (Object.Equals(value, this.documentType)) return;
                    this.documentType = value;
                    NotifyPropertyChanged("DocumentType");
                }
            }
        /// <summary>
        /// Written to "file_type" as an Int32 on insert and update. It is not read back in
        /// setMemberFromSqlValue.
        /// </summary>
        [XmlIgnore]
        public global::Kno2.ApiTestClient.Core.FileType fileType;
        [XmlIgnore]
        public global::Kno2.ApiTestClient.Core.Resources.Confidentiality confidentiality;
            [XmlIgnore]
            public String ConfidentialityStr
            {
                // Exposes confidentiality as its enum description text, the same strings the
                // setter accepts.
                get { return this.confidentiality.GetEnumDescription(); }
                set
                {
                    // A null value is ignored. A string matching none of the Normal, Important or
                    // Critical descriptions leaves confidentiality unchanged, and then nothing is
                    // raised because tmp still equals the field.
                    if (value == null) return;
                    global::Kno2.ApiTestClient.Core.Resources.Confidentiality tmp = this.confidentiality;
                    if (value.Equals(global::Kno2.ApiTestClient.Core.Resources.Confidentiality.Normal.GetEnumDescription())) this.confidentiality = global::Kno2.ApiTestClient.Core.Resources.Confidentiality.Normal;
                    else if (value.Equals(global::Kno2.ApiTestClient.Core.Resources.Confidentiality.Important.GetEnumDescription())) this.confidentiality = global::Kno2.ApiTestClient.Core.Resources.Confidentiality.Important;
                    else if (value.Equals(global::Kno2.ApiTestClient.Core.Resources.Confidentiality.Critical.GetEnumDescription())) this.confidentiality = global::Kno2.ApiTestClient.Core.Resources.Confidentiality.Critical;
                    // Notifies only on a real change. For example, setting Important's description
                    // while confidentiality is already Important raises nothing.
                    if (!Object.Equals(tmp, this.confidentiality))
                        NotifyPropertyChanged("ConfidentialityStr");
                }
            }
        [XmlIgnore]
        public Int32? senderOrganizationId;
        /// <summary>
        /// Holds the service resource, serialized and zipped into attachment_resource_data.
        /// Attachments made by the first generateFrom have its byte arrays cleared.
        /// </summary>
        [XmlIgnore]
        public global::Kno2.ApiTestClient.Core.Resources.AttachmentResource attachmentResource;


        // Equality / Copy
        public sealed override void Copy(NORMETOObject source)
        {
            // A source that is null or of another type is ignored, leaving this object unchanged.
            // The one-argument form copies the id and asks for a full (non-partial) copy.
            if (source == null || !(source is Kno2_MessageAttachment)) return;
            Copy((Kno2_MessageAttachment)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Kno2_MessageAttachment)) return;
            Copy((Kno2_MessageAttachment)source, copyId, partialClone);
        }
        public virtual void Copy(Kno2_MessageAttachment source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            this.key = source.key;
            this.documentType = source.documentType;
            this.fileType = source.fileType;
            this.confidentiality = source.confidentiality;
            this.senderOrganizationId = source.senderOrganizationId;
            // The resource is assigned by reference, so after Copy both objects share the same
            // AttachmentResource instance.
            this.attachmentResource = source.attachmentResource;

            // The base then copies the inherited members, using the id and partial-copy flags as
            // given.
            base.Copy((DirectMail_Base.DirectMail_Base_MessageAttachment)source, copyId, partialClone);
        }
        protected override void CopyXmlSerializedMembers(NORMETOObject source)
        {
            // Every Kno2 member is XmlIgnore, so this override only checks the type and defers to
            // the base.
            if (source == null || !(source is Kno2_MessageAttachment)) return;

            base.CopyXmlSerializedMembers(source);
        }

        /// <summary>
        /// The hash comes from base members only, so the Kno2 fields do not affect it.
        /// </summary>
        public override Int32 GetHashCode() { return base.GetHashCode(); }
        public override bool Equals(Object obj)
        {
            if (obj == null || !(obj is Kno2_MessageAttachment)) return false;
            else return Equals((Kno2_MessageAttachment)obj);
        }
        public bool Equals(Kno2_MessageAttachment other)
        {
            if (other == null) return false;
            else return Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal, and one null is unequal. Otherwise the five Kno2 fields are
        /// compared and then the base state. attachmentResource is left out of the comparison.
        /// </summary>
        public static bool Equals(Kno2_MessageAttachment a, Kno2_MessageAttachment b)
        {
            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;
            else
            {
                if (!String.Equals(a.key, b.key)) return false;
                if (!String.Equals(a.documentType, b.documentType)) return false;
                if (!Object.Equals(a.fileType, b.fileType)) return false;
                if (!Object.Equals(a.confidentiality, b.confidentiality)) return false;
                if (!Object.Equals(a.senderOrganizationId, b.senderOrganizationId)) return false;

                return NORMETOObject.Equals((NORMETOObject)a, (NORMETOObject)b);
            }
        }



        //  I/O - SQL //

        // "tableName" member -- connects this object to a specific SQL table.
        [XmlIgnore]
        public override string TableName
        {
            // This is the table name used for this object's rows. PropertyChanged_Occurred updates
            // rows here through sqlUpdate.
            get { return "kno2_message_attachment"; } 
        }

        // "sqlColumnList" member -- outlines which columns from which a SQL-object may be instantialized (likely from such a class's constructor).
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the list is built,
                // and the inner check stops a second waiting thread from rebuilding it. The flag
                // is set only after the list is filled and sorted.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // Base columns are added first and the Kno2 columns appended. The
                            // whole list is then sorted by name with the same comparer the name
                            // lookups use.
                            sqlColumnList.AddRange(DirectMail_Base.DirectMail_Base_MessageAttachment.SqlColumnListStatic);

                            // "kno2_id" holds the inherited directmail_id and "key_str" holds key.
                            // "attachment_resource_data" holds the zipped serialized resource.
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[]
                            {
                                new SqlColumn("kno2_id", SqlColumn.DataType.String),
                                new SqlColumn("key_str", SqlColumn.DataType.String),

                                new SqlColumn("document_type", SqlColumn.DataType.String),
                                new SqlColumn("file_type", SqlColumn.DataType.Int32),
                                new SqlColumn("confidentiality", SqlColumn.DataType.Int32),
                                new SqlColumn("sender_organization_id", SqlColumn.DataType.Int32),

                                new SqlColumn("attachment_resource_data", SqlColumn.DataType.LongBlob)
                            }));

                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            // Every instance returns the same static list object.
            get { return Kno2_MessageAttachment.SqlColumnListStatic; }
        }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                // The "kno2_id" column fills the inherited directmail_id field.
                case "kno2_id": this.directmail_id = (String)colVal.value; break;
                case "key_str": this.key = (String)colVal.value; break;
                case "document_type": this.documentType = (String)colVal.value; break;
                // The stored integer is cast back to the enum, the reverse of the (Int32) cast
                // used when writing.
                case "confidentiality": this.confidentiality = (global::Kno2.ApiTestClient.Core.Resources.Confidentiality)colVal.value; break;
                case "sender_organization_id": this.senderOrganizationId = (Int32?)colVal.value; break;

                // This reverses the write in getDerivedSqlValues: the bytes are unzipped, then
                // binary-deserialized into an AttachmentResource.
                case "attachment_resource_data": this.attachmentResource = NORMETOAdmin.BinaryDeserializeFromString<global::Kno2.ApiTestClient.Core.Resources.AttachmentResource>(CNIGZip.UnZip((Byte[])colVal.value)); break;

                // Columns not handled here, including all base columns, go to the base class.
                default: base.setMemberFromSqlValue(col, colVal); break;
            }
        }
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // Creating the collection when null is visible to the caller, because the parameter is
            // passed by ref.
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            // Kno2 columns are added only for Insert and Update. Any other action goes straight to
            // the base with the collection unchanged.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("kno2_id"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.directmail_id)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("key_str"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.key)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("document_type"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.documentType)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_type"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (Int32)this.fileType)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("confidentiality"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (Int32)this.confidentiality)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("sender_organization_id"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.senderOrganizationId)));

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("attachment_resource_data"), this.SqlColumnList, SqlColumn.CompareName());
                // The resource is binary-serialized and then zipped, matching the
                // unzip-then-deserialize order in setMemberFromSqlValue.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString(this.attachmentResource)))));
            }

            // The base is always called with forceAll false, whatever value the caller passed.
            base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);
        }



        // "ListContainer" and "ObjSqlHandler" child classes -- enables/outlines how a "group" of this object may be requested from the SQL database.
        public class ListContainer : DirectMail_Base.DirectMail_Base_MessageAttachment.ListContainer<Kno2_MessageAttachment>
        {
            // CONSTRUCTORS
            public ListContainer()
                : base()
            {
            }
        }
        /// <summary>
        /// Adds nothing, so all query handling comes from the base generic handler closed over this
        /// type.
        /// </summary>
        public class ObjSqlHandler : DirectMail_Base.DirectMail_Base_MessageAttachment.ObjSqlHandler<Kno2_MessageAttachment>
        {
        }
    }
}
