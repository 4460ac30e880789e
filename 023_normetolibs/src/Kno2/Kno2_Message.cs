/*
 * Turns a MessageResource into a Kno2_Message through copyFrom, which normalises phone-style
 * addresses and keeps a copy of the resource without file bytes. The message is then written to
 * and read back from the kno2_message table. One lazily built column list is shared by the class
 * and its nested ListContainer and ObjSqlHandler. That list drives both directions:
 * getDerivedSqlValues turns fields into query conditions, and setMemberFromSqlValue maps each
 * column back by name, with the resource and the reference list held as zipped serialized blobs.
 * Copy, Equals and getAuditLog handle the fields added here and then hand over to
 * DirectMail_Base_Message.
 */
using System;
using VelteRix;
using Kno2.ApiTestClient.Core.Resources;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using normeto.opti.utilities;
using normeto.libs.DirectMail_Base;

namespace normeto.libs.Kno2
{
   /// <summary>
   /// Persisted mainly through the SQL column framework rather than XML, since every field added
   /// here is marked XmlIgnore.
   /// </summary>
   [System.Serializable()]
   public class Kno2_Message : DirectMail_Base_Message, I_AuditLog_Data
   {

/*====================================================================================================*/
#region ENUM AND CONSTANT DEFINITIONS

      public enum Indexes
      {
         /// <summary>
         /// The Description strings are the database index names; GetEnumDescription reads them
         /// when building ForceIndex conditions and the container index-name properties.
         /// </summary>
         [Description("primary")]
         Primary,
         [Description("Index_1")]
         Index_1,
         [Description("Index_2")]
         Index_2,
         [Description("Index_3")]
         Index_3,
         //---
         [Description("Index_4")]
         Index_4,
      }

#endregion ENUM AND CONSTANT DEFINITIONS

/*====================================================================================================*/
#region MEMBER VARIABLES AND ASSIGNMENTS

      [XmlIgnore()]
      public string comments;


      /// <summary>
      /// Filled from the resource in copyFrom and stored in the reason_for_disclosure column;
      /// cleared in audit-log copies.
      /// </summary>
      [XmlIgnore()]
      public string reasonForDisclosure;


      /// <summary>
      /// Stored as its int value in message_status and cast back from the column value on load, so
      /// the enum's underlying numbers must stay stable.
      /// </summary>
      [XmlIgnore()]
      public MessageStatus messageStatus;


      /// <summary>
      /// Stored as an int in processed_type, the same way as messageStatus.
      /// </summary>
      [XmlIgnore()]
      public ProcessedType processedType;


      /// <summary>
      /// Stored as an int in priority, the same way as messageStatus.
      /// </summary>
      [XmlIgnore()]
      public Priority priority;


      [XmlIgnore()]
      public string messageType;


      /// <summary>
      /// Holds a clone of the source resource whose attachment bytes copyFrom has cleared; saved
      /// zipped and serialized in message_resource_data.
      /// </summary>
      [XmlIgnore()]
      public MessageResource messageResource;


      /// <summary>
      /// Loaded from the zipped blob in message_reference_list_data; Copy shares the list object
      /// instead of cloning it.
      /// </summary>
      [XmlIgnore()]
      public List<Kno2_Message_Reference> referenceList;

#endregion MEMBER VARIABLES AND ASSIGNMENTS

/*====================================================================================================*/
// Constructors

       public Kno2_Message() : base() { }



/*====================================================================================================*/
#region OCCASIONAL FUNCTIONS

      public void copyFrom(MessageResource messageResource)
      {
         // A null resource leaves every field unchanged.
         if (messageResource == null) return;

         this.directmail_id = messageResource.Id;

         string fromAddress = messageResource.FromAddress;
         // An address whose alphanumeric form is all digits is treated as a phone number, and
         // anything else is kept exactly as received. For example, "1-555-123-4567" loses its
         // leading "1-" and is then reduced by getNumericStr, giving "5551234567". A leading 1
         // without the hyphen is not removed.
         if (!NORMETOString.containsOnlyNumeric(NORMETOString.getAlphaNumericStr(fromAddress, false, false))) { } //---fromAddress is an email address
         else { // make 10-digit phone number
            if (fromAddress.StartsWith("1-")) {
               fromAddress = fromAddress.Remove(0, 2);
            }
            fromAddress = NORMETOString.getNumericStr(fromAddress);
         }
         this.fromAddress = fromAddress;

         //---To
         List<string> splitedToList = NORMETOString.Split(messageResource.ToAddress, new string[] { "; ", ", ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
         // Recipients are split on semicolons or commas, with or without a following space, and
         // empty pieces are dropped; each piece gets the same phone normalisation as the sender.
         if (ValneVo.NotNullOrEmpty(splitedToList)) {
            foreach (string toItem in splitedToList) {
               var toStr = toItem;
               if (!NORMETOString.containsOnlyNumeric(NORMETOString.getAlphaNumericStr(toStr, false, false))) { } //---Not phone number
               else {  // make 10-digit phone number
                  if (toStr.StartsWith("1-")) {
                     toStr = toStr.Remove(0, 2);
                  }
                  toStr = NORMETOString.getNumericStr(toStr);
               }
               // Each address is inserted in sorted position with CompareNormal into the existing
               // toAddressList. Entries already present are kept, so repeated calls add to the
               // list rather than replace it.
               ValneVo.InsertIntoSortedList(ref this.toAddressList, toStr, NORMETOString.CompareNormal());
            }
         }


         this.subject = messageResource.Subject;
         this.body = messageResource.Body;

         this.comments = messageResource.Comments;
         this.reasonForDisclosure = messageResource.ReasonForDisclosure;
         this.messageStatus = messageResource.Status;

         this.processedType = messageResource.ProcessedType;
         this.priority = messageResource.Priority;
         this.messageType = messageResource.MessageType;

         this.date = messageResource.CreatedDate;

         // Without a Patient, all patient fields keep whatever values they had before.
         if (messageResource.Patient != null)
         {
            this.patientId = messageResource.Patient.PatientId;
            this.patientFirstName = messageResource.Patient.FirstName;
            this.patientMiddleName = messageResource.Patient.MiddleName;
            this.patientLastName = messageResource.Patient.LastName;
            this.patientGender = messageResource.Patient.Gender;
            // BirthDate is parsed with the fixed "yyyy-MM-dd" format.
            this.patientBirthDate = DateTimeHelpers.Parse(messageResource.Patient.BirthDate, "yyyy-MM-dd");
            this.patientZip = messageResource.Patient.Zip;
         }

         if (ValneVo.NotNullOrEmpty(messageResource.Attachments))
         {
            // Attachment identifiers are built from the caller's attachments, before any bytes are
            // cleared, and appended to attachmentIdentList.
            foreach (AttachmentResource attachmentResource in messageResource.Attachments)
               ValneVo.AddRange(ref this.attachmentIdentList, DirectMail_Base_MessageAttachment_Identifier.generateFrom(attachmentResource));
         }

         // The bytes are cleared only on the object returned by clone, not on the argument. This
         // keeps file content out of the message_resource_data blob that getDerivedSqlValues
         // serializes from this field.
         this.messageResource = BasicUtilities.clone(messageResource, true, true);         
         if (ValneVo.NotNullOrEmpty(this.messageResource.Attachments))
         {
            foreach (AttachmentResource attachmentResource in this.messageResource.Attachments)
            {
               attachmentResource.NativeFileBytes = null;
               attachmentResource.PdfFileBytes = null;
            }
         }


      }

#endregion OCCASIONAL FUNCTIONS

/*====================================================================================================*/
#region COPY FUNCTIONS

      public sealed override void Copy(NORMETOObject source)
      {
         // A source of any other type is ignored. A matching source is copied with its id and as a
         // full, not partial, clone.
         if (source == null || !(source is Kno2_Message)) return;
         this.Copy((Kno2_Message)source, true, false);
      }

      public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
      {
         if (source == null || !(source is Kno2_Message)) return;
         this.Copy((Kno2_Message)source, copyId, partialClone);
      }

      /// <summary>
      /// Fields added by this class are copied first and base.Copy runs last for the inherited
      /// members. partialClone is passed on to cloneList and to the base.
      /// </summary>
      public virtual void Copy(Kno2_Message source, bool copyId, bool partialClone)
      {
         if (source == null) return;

         this.comments = source.comments;
         this.reasonForDisclosure = source.reasonForDisclosure;
         this.messageStatus = source.messageStatus;
         this.processedType = source.processedType;
         this.priority = source.priority;
         this.messageType = source.messageType;

         this.attachmentIdentList = BasicUtilities.cloneList(source.attachmentIdentList, partialClone, !partialClone, partialClone);

         // Plain assignment, so both messages refer to the same resource and reference list
         // objects.
         this.messageResource = source.messageResource;
         this.referenceList = source.referenceList;

         base.Copy((DirectMail_Base_Message)source, copyId, partialClone);

      }

      /// <summary>
      /// No members are copied at this level; the call is passed to the base after the type check.
      /// </summary>
      protected override void CopyXmlSerializedMembers(NORMETOObject source)
      {
         if (source == null || !(source is Kno2_Message)) return;
         Kno2_Message sourceCurr = (Kno2_Message)source;
         base.CopyXmlSerializedMembers(source);
      }

      /// <summary>
      /// Hashing is left to the base class, which matches Equals falling through to the base
      /// comparison after the fields checked here.
      /// </summary>
      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      public override bool Equals(object obj)
      {
         if (obj == null || !(obj is Kno2_Message)) { return false; }
         return this.Equals((Kno2_Message)obj);
      }

      public bool Equals(Kno2_Message other)
      {
         if (other == null) { return false;  }
         return Kno2_Message.Equals(this, other);
      }

      /// <summary>
      /// Two nulls compare equal and a single null is unequal. Otherwise the fields added here and
      /// the attachment identifier list are checked before the base comparison. messageResource and
      /// referenceList play no part in equality.
      /// </summary>
      public static bool Equals(Kno2_Message a, Kno2_Message b)
      {
         if (a == null && b == null) return true;
         if ((a != null && b == null) || (a == null && b != null)) return false;

         if (!String.Equals(a.comments, b.comments)) return false;

         if (!String.Equals(a.reasonForDisclosure, b.reasonForDisclosure)) return false;

         if (!Object.Equals(a.messageStatus, b.messageStatus)) return false;

         if (!Object.Equals(a.processedType, b.processedType)) return false;

         if (!Object.Equals(a.priority, b.priority)) return false;

         if (!String.Equals(a.messageType, b.messageType)) return false;         

         if (!ValneVo.ListEquals(a.attachmentIdentList, b.attachmentIdentList)) return false;

         return DirectMail_Base_Message.Equals((DirectMail_Base_Message)a, (DirectMail_Base_Message)b);      
      }

#endregion COPY FUNCTIONS

/*====================================================================================================*/
#region SQL HANDLING MEMBERS

      [XmlIgnore()]
      public override string TableName
      {
         get{ return "kno2_message"; }
      }

      /// <summary>
      /// Column metadata is static and NonSerialized, so it is shared by every instance and built
      /// only once per process.
      /// </summary>
      [NonSerialized()]
      [XmlIgnore()]
      private static List<SqlColumn> sqlColumnList;
      [NonSerialized()]
      [XmlIgnore()]
      private static bool sqlColumnList_isInit = false;
      [NonSerialized()]
      [XmlIgnore()]
      private static readonly object sqlColumnList_lockObj = new object();

      [XmlIgnore()]
      public static List<SqlColumn> SqlColumnListStatic
      {
         get
         {
            // The flag is tested again inside the lock so that only one caller builds the list. It
            // is set only after the list has been filled and sorted.
            if (!Kno2_Message.sqlColumnList_isInit) //first check without lock to increase performance
            {
               lock (Kno2_Message.sqlColumnList_lockObj)
               {
                  if (!Kno2_Message.sqlColumnList_isInit)
                  {
                     Kno2_Message.sqlColumnList = new List<SqlColumn>();
                     // Base message columns come first, followed by the columns owned by this
                     // table. Sorting by name afterwards means the final order does not depend on
                     // the order of insertion.
                     Kno2_Message.sqlColumnList.AddRange(DirectMail_Base_Message.SqlColumnListStatic);
                     Kno2_Message.sqlColumnList.AddRange(new List<SqlColumn>()
                     {
                        new SqlColumn("kno2_id", SqlColumn.DataType.String),
                        new SqlColumn("comments", SqlColumn.DataType.String),
                        new SqlColumn("reason_for_disclosure", SqlColumn.DataType.String),

                        new SqlColumn("message_status", SqlColumn.DataType.Int32),
                        new SqlColumn("processed_type", SqlColumn.DataType.Int32),
                        new SqlColumn("priority", SqlColumn.DataType.Int32),                        
                        new SqlColumn("message_type", SqlColumn.DataType.String),

                        new SqlColumn("message_resource_data", SqlColumn.DataType.LongBlob),
                        new SqlColumn("message_reference_list_data", SqlColumn.DataType.LongBlob),
                     });
                     // Sorted with CompareName, the same comparer that getDerivedSqlValues passes
                     // to SearchList_GetFirstMatching when it looks up columns by name.
                     ValneVo.Sort(ref Kno2_Message.sqlColumnList, SqlColumn.CompareName());
                     Kno2_Message.sqlColumnList_isInit = true;
                  }
               }
            }
            return sqlColumnList;
         }
      }

      [XmlIgnore()]
      public override List<SqlColumn> SqlColumnList
      {
         get { return Kno2_Message.SqlColumnListStatic; }
      }

      /// <summary>
      /// Each known column name sets one field from its database value, and any other name is
      /// handed to the base class.
      /// </summary>
      public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
      {
         switch(col.name)
         {
            case "kno2_id":
               this.directmail_id = (String)colVal.value;
               break;
            case "comments":
               this.comments = (String)colVal.value;
               break;
            case "reason_for_disclosure":
               this.reasonForDisclosure = (String)colVal.value;
               break;

            case "message_status":
               // colVal.value is unboxed directly to the enum, so the loaded value must be a boxed
               // int of the enum's underlying type.
               this.messageStatus = (MessageStatus)colVal.value;
               break;
            case "processed_type":
               this.processedType = (ProcessedType)colVal.value;
               break;
            case "priority":
               this.priority = (Priority)colVal.value;
               break;

            case "message_type":
               this.messageType = (String)colVal.value;
               break;


            case "message_resource_data":
               // This is the reverse of the write path: the bytes are unzipped, then deserialized
               // into a MessageResource.
               this.messageResource = NORMETOAdmin.BinaryDeserializeFromString<MessageResource>(CNIGZip.UnZip((Byte[])colVal.value));
               break;
            case "message_reference_list_data":
               this.referenceList = NORMETOAdmin.BinaryDeserializeFromString<List<Kno2_Message_Reference>>(CNIGZip.UnZip((Byte[])colVal.value));
               break;
                        
            default:
               base.setMemberFromSqlValue(col, colVal);
               break;
         }
      }

      /// <summary>
      /// The queryCondColl collection is created when null and then added to by this method and by
      /// the base.
      /// </summary>
      public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, Boolean forceAll, Boolean idNotIncluded)
      {
         if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

         if (sqlActionType.Equals(SqlHandler.SqlActionType.Select))
         {
            // For a select without the id, the description of Index_4 is forced as the index; a
            // select with the id forces the primary index.
            if (idNotIncluded) queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Index_4)));
            else queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Primary)));
         }

         // On insert or update, each column owned by this class is looked up by name in the sorted
         // list and paired with the current field value.
         if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
         {
            SqlColumn thisColumn = null;

            thisColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("kno2_id"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thisColumn, this.directmail_id)));

            thisColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_status"), this.SqlColumnList, SqlColumn.CompareName());
            // Enum fields are written as their int values, which setMemberFromSqlValue casts back
            // on load.
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thisColumn, (int)this.messageStatus)));

            thisColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("processed_type"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thisColumn, (int)this.processedType)));
            
            thisColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("priority"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thisColumn, (int)this.priority)));
            
            thisColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("comments"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thisColumn, this.comments)));
              
            thisColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("reason_for_disclosure"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thisColumn, this.reasonForDisclosure)));
            
            thisColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_type"), this.SqlColumnList, SqlColumn.CompareName());
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thisColumn, this.messageType)));

            thisColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_resource_data"), this.SqlColumnList, SqlColumn.CompareName());
            // The resource is serialized to a string and then zipped before it is stored as a
            // LongBlob.
            queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(thisColumn, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString<MessageResource>(this.messageResource)))));
         }

         // The base receives false in the place where this method took forceAll, so the caller's
         // forceAll value is not passed on.
         base.getDerivedSqlValues(sqlActionType, ref queryCondColl, /*useUniqueKey*/false, idNotIncluded);
      }

      public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
      {
         // Both ref arguments are replaced with fresh collections, so anything the caller passed
         // in is discarded before the Index_4 hint is added and the base fills the rest.
         colColl = new SqlColumnCollection();
         condColl = new SqlQueryConditionCollection();
         condColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Index_4)));
         base.getSqlSelectIdColumnInfo(ref colColl, ref condColl);
      }


      /// <summary>
      /// Returns null when audit logging is off. Otherwise it builds a record from copies of the
      /// before and after objects; arguments that are null or not a Kno2_Message are logged as
      /// null.
      /// </summary>
      public AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType, NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection condColl, Object preDataObj, Object postDataObj)
      {
         if (!AuditLog_Status.auditLogIsEnabled()) return null;

         AuditLog_RecordAction recAction = new AuditLog_RecordAction(/*initAuditLogIdColColl*/true);
         recAction.dataType = NORMETOAdmin.DataType.Kno2Message;
         recAction.dataViewType = dataViewType;

         Kno2_Message preSqlObj = null;
         if ((preDataObj != null) && (preDataObj is Kno2_Message))
         {
            preSqlObj = (Kno2_Message)preDataObj;
            // The object is copied before any fields are cleared, so the caller's message keeps
            // its body, comments, attachments and resource.
            preSqlObj = preSqlObj.MakeCopy<Kno2_Message>(true, false);
            // Body, attachments, references, comments, reason and the raw resource are all blanked
            // so that none of this content reaches the audit record.
            preSqlObj.body = null;
            preSqlObj.attachmentIdentList = null;
            preSqlObj.referenceList = null;

            //Auditlog EPHI Comments
            preSqlObj.comments = null;

            preSqlObj.reasonForDisclosure = null;

            preSqlObj.messageResource = null;
         }

         Kno2_Message postSqlObj = null;
         if ((postDataObj != null) && (postDataObj is Kno2_Message))
         {
            postSqlObj = (Kno2_Message)postDataObj;
            postSqlObj = postSqlObj.MakeCopy<Kno2_Message>(true, false);
            postSqlObj.body = null;
            postSqlObj.attachmentIdentList = null;
            postSqlObj.referenceList = null;

            //Auditlog EPHI Comments
            postSqlObj.comments = null;

            postSqlObj.reasonForDisclosure = null;

            postSqlObj.messageResource = null;
         }

         // The record's own fields are set from this instance first, and then the shared static
         // helper adds the action, conditions and the before and after copies.
         this.setAuditLog(recAction);
         NORMETOObject.setAuditLog(recAction, sqlActionType, condColl, preSqlObj, postSqlObj);         

         return recAction;
      }

      /// <summary>
      /// Used for queries that return many rows; no before or after objects are involved, only the
      /// query conditions.
      /// </summary>
      public AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl)
      {
         if (!AuditLog_Status.auditLogIsEnabled()) return null;

         AuditLog_RecordAction recAction = new AuditLog_RecordAction(/*initAuditLogIdColColl*/true);
         recAction.dataType = NORMETOAdmin.DataType.Kno2Message;
         NORMETOObject.setAuditLogForMultiSelect(recAction, condColl);

         return recAction;
      }


      #region Container
      /// <summary>
      /// Supplies table, id-column and index names so that the generic base container can work on
      /// this message type; the Index_4 name is not exposed here.
      /// </summary>
      public class ListContainer : DirectMail_Base_Message.ListContainer<Kno2_Message>
      {
         public override String TableName_Message
         {
            get
            {
               // Must match TableName on the message class and on ObjSqlHandler.
               return "kno2_message";
            }
         }

         public override String TableName_Message_ToAddress
         {
            get
            {
               return "kno2_message_to_address";
            }
         }

         public override String TableName_Message_UserAction
         {
            get
            {
               return "kno2_message_user_action";
            }
         }

         public override String ColumnName_DirectMailId
         {
            get
            {
               return "kno2_id";
            }
         }

         public override String TableIndexName_Primary
         {
            get
            {
               return MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Primary);
            }
         }

         public override String TableIndexName_Index1
         {
            get
            {
               return MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Index_1);
            }
         }

         public override String TableIndexName_Index2
         {
            get
            {
               return MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Index_2);
            }
         }

         public override String TableIndexName_Index3
         {
            get
            {
               return MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Index_3);
            }
         }         

         public override List<SqlColumn> SqlColumnList
         {
            get
            {
               // Returns the same static column list as the message class, so rows and containers
               // stay in step.
               return Kno2_Message.SqlColumnListStatic;
            }
         }
      }
      #endregion Container

      #region ObjSqlHandler
      /// <summary>
      /// Gives the generic base handler the same names as ListContainer, plus the reference table
      /// name.
      /// </summary>
      public class ObjSqlHandler : DirectMail_Base_Message.ObjSqlHandler<Kno2_Message>
      {
         public override String TableName_Message
         {
            get
            {
               return "kno2_message";
            }
         }

         public override String TableName_Message_ToAddress
         {
            get
            {
               return "kno2_message_to_address";
            }
         }

         public override String TableName_Message_UserAction
         {
            get
            {
               return "kno2_message_user_action";
            }
         }


         public override String TableName_Message_Reference
         {
            get
            {
               // Reference rows are kept in their own table, apart from the
               // message_reference_list_data blob in the message row.
               return "kno2_message_reference";
            }
         }

         public override String ColumnName_DirectMailId
         {
            get
            {
               return "kno2_id";
            }
         }

         public override String TableIndexName_Primary
         {
            get
            {
               return MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Primary);
            }
         }

         public override String TableIndexName_Index1
         {
            get
            {
               return MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Index_1);
            }
         }

         public override String TableIndexName_Index2
         {
            get
            {
               return MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Index_2);
            }
         }

         public override String TableIndexName_Index3
         {
            get
            {
               return MeldeVo.GetEnumDescription(Kno2_Message.Indexes.Index_3);
            }
         }         

         public override List<SqlColumn> SqlColumnList
         {
            get
            {
               // Shares the single static column list used by the message class and ListContainer.
               return Kno2_Message.SqlColumnListStatic;
            }
         }
      }
      #endregion ObjSqlHandler

#endregion SQL HANDLING MEMBERS

   } //---end class Kno2_Message

}
