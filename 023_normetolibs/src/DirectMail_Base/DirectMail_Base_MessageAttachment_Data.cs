/*
 * Stores an attachment's file bytes as a series of numbered rows and rebuilds them again.
 * generateFrom turns an attachment's fileData into a string with NORMETOAdmin.ByteArrayToStr and
 * passes it through CNIGZip.Zip. It cuts the result with NORMETOArray.split at
 * RennoZa.maxFilePieceSize and emits one row per piece, keyed by the attachment's table number and
 * id plus a zero-based orderId. getFileData reverses this by sorting rows by orderId, merging
 * their bytes and applying CNIGZip.UnZip and NORMETOAdmin.StrToByteArray, and saveFile writes that
 * result to a file. The static column list, setMemberFromSqlValue, getDerivedSqlValues and
 * IdListDerived map the six fields to columns, ListContainer loads rows for one or many
 * attachments, and ObjSqlHandler sets their complete flag.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using DORSAREN;
using VelteRix;
using static normeto.libs.NORMETO_SSH_DB;
using normeto.opti.utilities;
using normeto.opti.uts;

using normeto.opti.aims;

namespace normeto.libs.DirectMail_Base
{
	/// <summary>
	/// Each instance holds one piece of one attachment's stored bytes, and the triple of table
	/// number, id and orderId is what IdListDerived reports as its identity.
	/// </summary>
	[Serializable]
    public class DirectMail_Base_MessageAttachment_Data : NORMETOObject
    {
        /// <summary>
        /// Copied from the parent attachment's sourceTableNumber by generateFrom, so together with
        /// messageAttachment_id it names the attachment every piece belongs to. XmlIgnore on this
        /// and the other five fields keeps them out of XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public System.Nullable<System.Int64> messageAttachment_tableNumber;
        /// <summary>
        /// The parent attachment's id, read through id.Value, so an attachment without an id never
        /// produces rows.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public System.Nullable<System.Int64> messageAttachment_id;
        /// <summary>
        /// Zero-based position of this piece within its attachment; getFileData sorts by it before
        /// merging, so rows may arrive in any order.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public System.Nullable<System.Int64> orderId;
        /// <summary>
        /// Length of this piece's bytes, not of the original file: for pieces of 100, 100 and 40
        /// bytes the three rows carry 100, 100 and 40.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public System.Int64 sizeInBytes;
        /// <summary>
        /// generateFrom never sets this, so new rows keep the default false until
        /// ObjSqlHandler.update_complete_true writes true to the stored rows.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public System.Boolean complete;
        /// <summary>
        /// The piece's bytes as cut from the zipped data, not a slice of the original file content.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public System.Byte[] fileData;
        #region Constructor
        /// <summary>
        /// Parameterless constructor needed by the new() constraints on generateFrom, ListContainer
        /// and ObjSqlHandler.
        /// </summary>
        public DirectMail_Base_MessageAttachment_Data()
            : base()
        { }
        #endregion
        #region Methods
        /// <summary>
        /// Splits one attachment into rows. Returns null when the attachment is null or has no id.
        /// Unlike the list overload it does not skip an attachment whose fileData is empty, so such
        /// data still goes through ByteArrayToStr and Zip.
        /// </summary>
        public static List<U> generateFrom<T, U>(T msgAttachment)
            where T : DirectMail_Base_MessageAttachment, new() 
            where U : DirectMail_Base_MessageAttachment_Data, new()
        {
            // The id check comes before any zipping, so nothing is converted for an attachment
            // without an id.
            if (msgAttachment == null || !msgAttachment.id.HasValue) return null;
            // retList stays null until ValneVo.Add receives it by ref along with the first row.
            List<U> retList = null;
            // The bytes become a string before CNIGZip.Zip, so getFileData must undo both steps in
            // reverse order, UnZip first and then StrToByteArray.
            byte[] zippedFileData = CNIGZip.Zip(NORMETOAdmin.ByteArrayToStr(msgAttachment.fileData));
            // The number of pieces returned here decides how many rows this attachment gets.
            List<byte[]> fileDataSplit = NORMETOArray.split(zippedFileData, RennoZa.maxFilePieceSize);
            // When splitting yields no pieces, a single placeholder row with orderId 0,
            // sizeInBytes 0 and an empty byte array is returned, so the attachment still has one
            // row.
            if (!ValneVo.NotNullOrEmpty(fileDataSplit))
            {
                byte[] tmpData = new byte[0];
                U tmpSjcAttach = new U();
                tmpSjcAttach.messageAttachment_tableNumber = msgAttachment.sourceTableNumber;
                tmpSjcAttach.messageAttachment_id = msgAttachment.id.Value;
                tmpSjcAttach.orderId = 0;
                tmpSjcAttach.sizeInBytes = tmpData.Length;
                tmpSjcAttach.fileData = tmpData;
                ValneVo.Add(ref retList, tmpSjcAttach);
                return retList;
            }
            // Row i carries piece i: with three pieces the rows get orderId 0, 1 and 2, which is
            // the order getFileData restores.
            for (int i = 0; i < fileDataSplit.Count; i++)
            {
                byte[] tmpData = fileDataSplit[i];
                U tmpSjcAttach = new U();
                tmpSjcAttach.messageAttachment_tableNumber = msgAttachment.sourceTableNumber;
                tmpSjcAttach.messageAttachment_id = msgAttachment.id.Value;
                tmpSjcAttach.orderId = i;
                tmpSjcAttach.sizeInBytes = tmpData.Length;
                tmpSjcAttach.fileData = tmpData;
                ValneVo.Add(ref retList, tmpSjcAttach);
            }
            return retList;
        }
        /// <summary>
        /// Applies the same splitting to many attachments and gathers every row into one list.
        /// Returns null for a null or empty input list. It also returns null when every attachment
        /// is skipped because it has no id or its fileData is null or empty per
        /// NORMETOArray.NotNullOrEmpty, since retList is only ever set by ValneVo.Add.
        /// </summary>
        public static List<U> generateFrom<T, U>(List<T> msgAttachmentList) 
            where T : DirectMail_Base_MessageAttachment, new()
            where U : DirectMail_Base_MessageAttachment_Data, new()
        {
            if (!ValneVo.NotNullOrEmpty(msgAttachmentList)) return null;
            List<U> retList = null;
            // orderId restarts at 0 for each attachment, so rows from different attachments differ
            // only in their table number and id.
            foreach (T msgAttachment in msgAttachmentList)
            {
                if (!msgAttachment.id.HasValue
                    || !NORMETOArray.NotNullOrEmpty(msgAttachment.fileData))
                { continue; }
                byte[] zippedFileData = CNIGZip.Zip(NORMETOAdmin.ByteArrayToStr(msgAttachment.fileData));
                List<byte[]> fileDataSplit = NORMETOArray.split(zippedFileData, RennoZa.maxFilePieceSize);
                // An attachment whose split yields no pieces still gets one empty row with orderId
                // 0. The continue then moves on to the next attachment instead of running the
                // piece loop.
                if (!ValneVo.NotNullOrEmpty(fileDataSplit))
                {
                    byte[] tmpData = new byte[0];
                    U tmpSjcAttach = new U();
                    tmpSjcAttach.messageAttachment_tableNumber = msgAttachment.sourceTableNumber;
                    tmpSjcAttach.messageAttachment_id = msgAttachment.id.Value;
                    tmpSjcAttach.orderId = 0;
                    tmpSjcAttach.sizeInBytes = tmpData.Length;
                    tmpSjcAttach.fileData = tmpData;
                    ValneVo.Add(ref retList, tmpSjcAttach);
                    continue;
                }
                for (int i = 0; i < fileDataSplit.Count; i++)
                {
                    byte[] tmpData = fileDataSplit[i];
                    U tmpSjcAttach = new U();
                    tmpSjcAttach.messageAttachment_tableNumber = msgAttachment.sourceTableNumber;
                    tmpSjcAttach.messageAttachment_id = msgAttachment.id.Value;
                    tmpSjcAttach.orderId = i;
                    tmpSjcAttach.sizeInBytes = tmpData.Length;
                    tmpSjcAttach.fileData = tmpData;
                    ValneVo.Add(ref retList, tmpSjcAttach);
                }
            }
            return retList;
        }
        /// <summary>
        /// Rebuilds the original bytes from the rows of one attachment. It returns false, logging
        /// to errorTracker, only for a null or empty list; otherwise it returns true with fileData
        /// set to a non-null array. Rows are not checked to share one table number and id, so
        /// passing pieces of several attachments merges them all into one buffer.
        /// </summary>
        public static bool getFileData<T>(List<T> msgAttachmentDataList, out byte[] fileData, ref NORMETOErrorTracker errorTracker)
            where T : DirectMail_Base_MessageAttachment_Data
        {
            // An out parameter must be assigned on every path, including the early false return,
            // so it is cleared first.
            fileData = null;
            StringBuilder errorStrB = null;
            if (!ValneVo.NotNullOrEmpty(msgAttachmentDataList))
            {
                errorStrB = new StringBuilder();
                errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("msgAttachmentDataList is null or empty");
                NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                return false;
            }
            // Sorting by orderId restores piece order: rows loaded as orderId 2, 0, 1 are merged
            // as 0, 1, 2.
            ValneVo.Sort(ref msgAttachmentDataList, DirectMail_Base_MessageAttachment_Data.CompareOrderId());
            List<byte[]> zippedFileDataSplit = null;
            foreach (T data in msgAttachmentDataList)
            { ValneVo.Add(ref zippedFileDataSplit, data.fileData); }
            // A null merge result becomes an empty array, so UnZip always receives an array.
            byte[] zippedFileData = NORMETOArray.merge(zippedFileDataSplit);
            if (zippedFileData == null) zippedFileData = new byte[0];
            // UnZip yields the string and StrToByteArray turns it back into bytes. A null result
            // becomes an empty array rather than a failure, so this path always returns true.
            byte[] tmpFileData = NORMETOAdmin.StrToByteArray(CNIGZip.UnZip(zippedFileData));
            if (tmpFileData == null) tmpFileData = new byte[0];
            fileData = tmpFileData;
            return true;
        }
        /// <summary>
        /// Rebuilds one attachment's bytes with getFileData and writes them to filePath through
        /// RennoZa.saveFile. The checks run in order (list, path, rebuild, null result, write), and
        /// each failing step adds its own message to errorTracker and returns false.
        /// </summary>
        public static bool saveFile<T>(List<T> msgAttachmentDataList, String filePath, ref NORMETOErrorTracker errorTracker)
            where T : DirectMail_Base_MessageAttachment_Data
        {
            StringBuilder errorStrB = null;
            if (!ValneVo.NotNullOrEmpty(msgAttachmentDataList))
            {
                errorStrB = new StringBuilder();
                errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("msgAttachmentDataList is null or empty");
                NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                return false;
            }
            if (String.IsNullOrEmpty(filePath))
            {
                errorStrB = new StringBuilder();
                errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("filePath is null or empty");
                NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                return false;
            }
            byte[] byteArr = null;
            // errorTracker is passed on by ref, so any messages getFileData adds sit in the same
            // tracker as this method's own.
            if (!DirectMail_Base_MessageAttachment_Data.getFileData(msgAttachmentDataList, out byteArr, ref errorTracker))
            {
                errorStrB = new StringBuilder();
                errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to get file data");
                NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                return false;
            }
            if (byteArr == null)
            {
                errorStrB = new StringBuilder();
                errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("byteArr == null");
                NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                return false;
            }
            // RennoZa.saveFile also receives errorTracker by ref, so its messages and the one
            // below accumulate together.
            if (!RennoZa.saveFile(filePath, byteArr, ref errorTracker, null, true))
            {
                errorStrB = new StringBuilder();
                errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to save file data to file");
                NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                return false;
            }
            return true;
        }
        #region Copy
        /// <summary>
        /// Copies from a general NORMETOObject, passing copyId true and partialClone false. A null
        /// source or one of another type leaves this instance unchanged.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is DirectMail_Base_MessageAttachment_Data)) return;
            Copy((DirectMail_Base_MessageAttachment_Data)source, true, false);
        }
        /// <summary>
        /// Applies the same type guard as the overload above, but passes the caller's copyId and
        /// partialClone through.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is DirectMail_Base_MessageAttachment_Data)) return;
            Copy((DirectMail_Base_MessageAttachment_Data)source, copyId, partialClone);
        }
        /// <summary>
        /// Assigns all six fields whatever partialClone is, then lets BaseCopy handle the base
        /// members with the same flags. fileData is assigned by reference, so both objects share
        /// one byte array and a change to its contents shows in both.
        /// </summary>
        public virtual void Copy(DirectMail_Base_MessageAttachment_Data source, Boolean copyId, Boolean partialClone)
        {
            if (source == null) return;
            messageAttachment_tableNumber = source.messageAttachment_tableNumber;
            messageAttachment_id = source.messageAttachment_id;
            orderId = source.orderId;
            sizeInBytes = source.sizeInBytes;
            complete = source.complete;
            fileData = source.fileData;
            BaseCopy(source, copyId, partialClone);
        }
        #endregion Copy
        #region Equals
        /// <summary>
        /// The hash comes from base members only, so none of the six fields here affect it.
        /// </summary>
        public override Int32 GetHashCode() { return BaseGetHashCode(); }
        public override Boolean Equals(Object obj)
        {
            if (obj == null || !(obj is DirectMail_Base_MessageAttachment_Data)) return false;
            return this.Equals((DirectMail_Base_MessageAttachment_Data)obj);
        }
        public Boolean Equals(DirectMail_Base_MessageAttachment_Data other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Compares field by field and then the base members through NORMETOObject.Equals. fileData
        /// goes through Object.Equals, which compares arrays by reference, so two rows holding
        /// equal bytes in separate arrays are not equal. Nullable ids that are both null compare
        /// equal.
        /// </summary>
        public static Boolean Equals(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b)
        {
            if (a == null && b == null) return true;
            if (a == null && b != null
                || a != null && b == null) return false;
            if (!Object.Equals(a.messageAttachment_tableNumber, b.messageAttachment_tableNumber)) return false;
            if (!Object.Equals(a.messageAttachment_id, b.messageAttachment_id)) return false;
            if (!Object.Equals(a.orderId, b.orderId)) return false;
            if (!Object.Equals(a.sizeInBytes, b.sizeInBytes)) return false;
            if (!Object.Equals(a.complete, b.complete)) return false;
            if (!Object.Equals(a.fileData, b.fileData)) return false;
            return NORMETOObject.Equals(a, b);
        }
        #endregion Equals
        #endregion Methods
        #region Other
        #region SqlColumn
        /// <summary>
        /// Built once on the first access to SqlColumnListStatic, then shared by every instance and
        /// by ListContainer and ObjSqlHandler.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] [NonSerialized] private static List<SqlColumn> sqlColumnList;
        /// <summary>
        /// Set to true last, inside the lock, after the list has been filled and sorted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] [NonSerialized] private static Boolean sqlColumnList_isInit = false;
        [System.Xml.Serialization.XmlIgnore] [NonSerialized] private static readonly object sqlColumnList_lockObj = new object();
        /// <summary>
        /// Double-checked initialization: the second check inside the lock stops two threads that
        /// both saw false from building the list twice.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(
                                new List<SqlColumn>(
                                    new SqlColumn[]
                                    {
                                        new SqlColumn("message_attachment_table_number", SqlColumn.DataType.Int64),
                                        new SqlColumn("message_attachment_id", SqlColumn.DataType.Int64),
                                        new SqlColumn("order_id", SqlColumn.DataType.Int64),
                                        new SqlColumn("size_in_bytes", SqlColumn.DataType.Int64),
                                        new SqlColumn("complete", SqlColumn.DataType.Bool),
                                        new SqlColumn("file_data", SqlColumn.DataType.LongBlob),
                                    }
                                )
                            );
                            // Sorted by name with SqlColumn.CompareName, the same comparer each
                            // SearchList_GetFirstMatching call in this file uses to find a column
                            // by name.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        [System.Xml.Serialization.XmlIgnore] public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }
        #endregion SqlColumn
        #region Id
        /// <summary>
        /// Reports the identity in the order table number, id, orderId. Including orderId gives the
        /// pieces of one attachment distinct identities.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, messageAttachment_tableNumber));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, messageAttachment_id));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, orderId));
                return idList;
            }
        }
        #endregion Id
        #region SqlHandler
        /// <summary>
        /// Maps one column value onto a field by column name and hands unknown names to
        /// setBaseMemberFromSqlValue. The casts to Int64 and Boolean are unboxing conversions, so
        /// the value must be boxed as exactly that type; a boxed Int32 or a DBNull throws
        /// InvalidCastException.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "message_attachment_table_number": messageAttachment_tableNumber = (Int64)colVal.value; break;
                case "message_attachment_id": messageAttachment_id = (Int64)colVal.value; break;
                case "order_id": orderId = (Int64)colVal.value; break;
                case "size_in_bytes": sizeInBytes = (Int64)colVal.value; break;
                case "complete": complete = (Boolean)colVal.value; break;
                case "file_data": fileData = (Byte[])colVal.value; break;
                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// Adds this row's values to queryCondColl, creating the collection if the caller passed
        /// null. Select also gets a ForceIndex on the primary index, and Select, Insert and Update
        /// get the five scalar columns. Only Insert and Update add file_data, so a Select built
        /// here carries no blob value, and any other action type adds nothing.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, Boolean forceAll, Boolean idNotIncluded)
        {
            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select))
                queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Primary)));
            
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn tmp;
                tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_table_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, messageAttachment_tableNumber)));
                tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, messageAttachment_id)));
                tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("order_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, orderId)));
                tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("size_in_bytes"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, sizeInBytes)));
                tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, complete)));
            }

            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
                || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn tmp;
                tmp = ValneVo.SearchList_GetFirstMatching(new SqlColumn("file_data"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmp, fileData)));
            }
        }
        /// <summary>
        /// Always reports the key as set, whatever the three identity fields hold, nulls included.
        /// </summary>
        protected override Boolean primaryKeyIsSet() { return true; }
        #endregion SqlHandler
        #region IComparer<T>
        /// <summary>
        /// Each comparer is created on its first request and reused afterwards; the getters below
        /// build them without locking.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] [System.NonSerialized] static IComparer<DirectMail_Base_MessageAttachment_Data> MsgAttachTableNumberComparer = null;
        [System.Xml.Serialization.XmlIgnore] [System.NonSerialized] static IComparer<DirectMail_Base_MessageAttachment_Data> MsgAttachIdComparer = null;
        [System.Xml.Serialization.XmlIgnore] [System.NonSerialized] static IComparer<DirectMail_Base_MessageAttachment_Data> MsgAttachTableNumberAndIdComparer = null;
        [System.Xml.Serialization.XmlIgnore] [System.NonSerialized] static IComparer<DirectMail_Base_MessageAttachment_Data> OrderIdComparer = null;
        [System.Xml.Serialization.XmlIgnore] [System.NonSerialized] static IComparer<DirectMail_Base_MessageAttachment_Data> MsgAttachTableNumberAndIdAndOrderIdComparer = null;
        public static IComparer<DirectMail_Base_MessageAttachment_Data> CompareMsgAttachTableNumber()
        {
            if (MsgAttachTableNumberComparer == null) MsgAttachTableNumberComparer = new ComparerClasses.CompareMsgAttachTableNumber();
            return MsgAttachTableNumberComparer;
        }
        public static IComparer<DirectMail_Base_MessageAttachment_Data> CompareMsgAttachId()
        {
            if (MsgAttachIdComparer == null) MsgAttachIdComparer = new ComparerClasses.CompareMsgAttachId();
            return MsgAttachIdComparer;
        }
        public static IComparer<DirectMail_Base_MessageAttachment_Data> CompareMsgAttachTableNumberAndId()
        {
            if (MsgAttachTableNumberAndIdComparer == null) MsgAttachTableNumberAndIdComparer = new ComparerClasses.CompareMsgAttachTableNumberAndId();
            return MsgAttachTableNumberAndIdComparer;
        }
        public static IComparer<DirectMail_Base_MessageAttachment_Data> CompareOrderId()
        {
            if (OrderIdComparer == null) OrderIdComparer = new ComparerClasses.CompareOrderId();
            return OrderIdComparer;
        }
        public static IComparer<DirectMail_Base_MessageAttachment_Data> CompareMsgAttachTableNumberAndIdAndOrderId()
        {
            if (MsgAttachTableNumberAndIdAndOrderIdComparer == null) MsgAttachTableNumberAndIdAndOrderIdComparer = new ComparerClasses.CompareMsgAttachTableNumberAndIdAndOrderId();
            return MsgAttachTableNumberAndIdAndOrderIdComparer;
        }
        /// <summary>
        /// The composite comparers chain the single-field CompareStatic methods, moving to the next
        /// key only on a tie.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareMsgAttachTableNumber : IComparer<DirectMail_Base_MessageAttachment_Data>
            {
                public Int32 Compare(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b) { return CompareStatic(a, b); }
                public static Int32 CompareStatic(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b)
                {
                    // Null table numbers are ordered by NORMETOLong.CompareNullable.
                    return NORMETOLong.CompareNullable().Compare(a.messageAttachment_tableNumber, b.messageAttachment_tableNumber);
                }
            }
            public class CompareMsgAttachId : IComparer<DirectMail_Base_MessageAttachment_Data>
            {
                public Int32 Compare(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b) { return CompareStatic(a, b); }
                public static Int32 CompareStatic(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b)
                {
                    return NORMETOLong.CompareNullable().Compare(a.messageAttachment_id, b.messageAttachment_id);
                }
            }
            /// <summary>
            /// Orders by table number, then by id when the table numbers tie.
            /// </summary>
            public class CompareMsgAttachTableNumberAndId : IComparer<DirectMail_Base_MessageAttachment_Data>
            {
                public Int32 Compare(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b) { return CompareStatic(a, b); }
                public static Int32 CompareStatic(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b)
                {
                    Int32 comp = CompareMsgAttachTableNumber.CompareStatic(a, b);
                    if (comp != 0) return comp;
                    return CompareMsgAttachId.CompareStatic(a, b);
                }
            }
            /// <summary>
            /// Compares orderId only; getFileData sorts with it to put pieces back in sequence.
            /// </summary>
            public class CompareOrderId : IComparer<DirectMail_Base_MessageAttachment_Data>
            {
                public Int32 Compare(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b) { return CompareStatic(a, b); }
                public static Int32 CompareStatic(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b)
                {
                    return NORMETOLong.CompareNullable().Compare(a.orderId, b.orderId);
                }
            }
            /// <summary>
            /// Full key order of table number, id, orderId, so rows of one attachment are grouped
            /// together and then ordered by orderId.
            /// </summary>
            public class CompareMsgAttachTableNumberAndIdAndOrderId : IComparer<DirectMail_Base_MessageAttachment_Data>
            {
                public Int32 Compare(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b) { return CompareStatic(a, b); }
                public static Int32 CompareStatic(DirectMail_Base_MessageAttachment_Data a, DirectMail_Base_MessageAttachment_Data b)
                {
                    Int32 comp = CompareMsgAttachTableNumber.CompareStatic(a, b);
                    if (comp != 0) return comp;
                    comp = CompareMsgAttachId.CompareStatic(a, b);
                    if (comp != 0) return comp;
                    return CompareOrderId.CompareStatic(a, b);
                }
            }
        }
        #endregion IComparer<T>
        #region Enums
        /// <summary>
        /// The Description attribute holds the index name text. Each ForceIndex condition in this
        /// file passes Indexes.Primary through MeldeVo.GetEnumDescription.
        /// </summary>
        public enum Indexes
        {
            [System.ComponentModel.Description("primary")] Primary
        };
        #endregion Enums
        #region ListContainer
        /// <summary>
        /// Loads rows through sqlSelect, always requesting every column in SqlColumnListStatic and
        /// forcing the primary index.
        /// </summary>
        public abstract class ListContainer<T> : NORMETOObjectListContainer<T>
            where T : DirectMail_Base_MessageAttachment_Data, new()
        {
            #region Constructor
            public ListContainer()
                : base() { }
            #endregion
            #region Methods
            /// <summary>
            /// Loads the pieces of one attachment by filtering on its table number and id. orderId
            /// is not filtered, so every piece is returned.
            /// </summary>
            public bool select(Int64 messageAttachment_tableNumber, Int64 messageAttachment_id)
            {
                SqlColumn tmpSqlColumn = null;
                // The collection wraps a list from ValneVo.getNewList rather than the shared
                // static list itself.
                SqlColumnCollection sqlColumnCollection = new SqlColumnCollection(ValneVo.getNewList(DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic));
                SqlQueryConditionCollection sqlQueryCondColl = new SqlQueryConditionCollection();
                sqlQueryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Primary)));
                tmpSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_table_number"), DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic, SqlColumn.CompareName());
                sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpSqlColumn, messageAttachment_tableNumber)));
                tmpSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_id"), DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic, SqlColumn.CompareName());
                sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpSqlColumn, messageAttachment_id)));
                return sqlSelect(null, sqlColumnCollection, sqlQueryCondColl, false);
            }
            /// <summary>
            /// Loads pieces of several attachments in one query. Returns false without querying for
            /// a null or empty list. An element without an id throws InvalidOperationException at
            /// id.Value, and a null element throws NullReferenceException.
            /// </summary>
            public bool select(List<DirectMail_Base_MessageAttachment> attachmentList)
            {
                if (!ValneVo.NotNullOrEmpty(attachmentList)) return false;
                SqlColumn tmpSqlColumn = null;
                SqlColumnCollection sqlColumnCollection = new SqlColumnCollection(ValneVo.getNewList(DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic));
                SqlQueryConditionCollection sqlQueryCondColl = new SqlQueryConditionCollection();
                sqlQueryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Primary)));
                // Attachment i adds two EqualTo conditions, table number and id, tagged with the
                // position lists {i, 0} and {i, 1}. Each uses And as its inner and Or as its outer
                // conjunction, so two attachments yield four tagged conditions.
                for (int i = 0; i < attachmentList.Count; i++)
                {
                    DirectMail_Base_MessageAttachment attach = attachmentList[i];
                    tmpSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_table_number"), DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(
                        new SqlQueryCondition(
                            new SqlColumnValue(tmpSqlColumn, attach.sourceTableNumber), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                            SqlQueryCondition.ConjunctionOperator.Or,
                            new List<int?>(new int?[] { i, 0 })
                        );
                    tmpSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_id"), DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic, SqlColumn.CompareName());
                    sqlQueryCondColl.setColumn(
                        new SqlQueryCondition(
                            new SqlColumnValue(tmpSqlColumn, attach.id.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And),
                            SqlQueryCondition.ConjunctionOperator.Or,
                            new List<int?>(new int?[] { i, 1 })
                        );
                }
                return sqlSelect(null, sqlColumnCollection, sqlQueryCondColl, false);
            }
            #endregion
        }
        #endregion
        #region ObjSqlHandler
        public abstract class ObjSqlHandler<T> : NORMETOObjectSqlHandler<T> where T : DirectMail_Base_MessageAttachment_Data, new()
        {
            // =====  Constructor =====
            /// <summary>
            /// Constructor
            /// </summary>
            public ObjSqlHandler() : base() { }
            // =====  Method =====
            #region Sql
            // ===== Update =====
            public bool update_complete_true<U>(U attachment, List<T> list, ThreadWrapper bwWrap, ref NORMETOErrorTracker errorTracker)
                where U : DirectMail_Base_MessageAttachment, new()
            {
                // Sets the complete flag on the stored rows of one attachment. An empty or null
                // list counts as nothing to do and returns true. A null attachment, or one without
                // an id, is logged and returns false.
                if (!ValneVo.NotNullOrEmpty(list)) return true;
                StringBuilder errorStrB = null;

                if (attachment == null)
                {
                    errorStrB = new StringBuilder();
                    errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("attachment == null");
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                    return false;
                }
                if (!attachment.id.HasValue)
                {
                    errorStrB = new StringBuilder();
                    errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("attachment.id == null");
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                    return false;
                }

                // This first collection carries the value written, complete = true, and is reused
                // for every table.
                SqlQueryConditionCollection sqlQueryCondColl = new SqlQueryConditionCollection();
                SqlColumn tmpSqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic, SqlColumn.CompareName());
                sqlQueryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpSqlColumn, true)));

                SqlColumn tmpSqlColumn01 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_table_number"), DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic, SqlColumn.CompareName());
                SqlColumn tmpSqlColumn02 = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_attachment_id"), DirectMail_Base_MessageAttachment_Data.SqlColumnListStatic, SqlColumn.CompareName());

                List<Int64> sourceTableNumberList = null;
                // Collects the source table numbers of the rows in list into a sorted list. If
                // none come out, the method returns false without adding a message to
                // errorTracker.
                foreach (T data in list) ValneVo.InsertIntoSortedList<Int64>(ref sourceTableNumberList, data.sourceTableNumber, null, NORMETOLong.CompareNormal(), false, -1, bwWrap);
                if (!ValneVo.NotNullOrEmpty(sourceTableNumberList)) return false;

                // Sorts tmpDataList by source table with the same comparer that
                // SearchList_GetAllMatching uses next to find one table's rows.
                List<T> tmpDataList = ValneVo.getNewList(list);
                ValneVo.Sort(ref tmpDataList, NORMETOObject.CompareSourceTable(), bwWrap);

                // Makes one update call per source table, so table numbers 3 and 5 mean two calls.
                // The matching rows only confirm that the table has rows; the update's conditions
                // come from attachment, not from them.
                foreach (Int64 sourceTableNumber in sourceTableNumberList)
                {
                    T tmpData = new T();
                    tmpData.sourceTableNumber = sourceTableNumber;
                    List<T> matchingList = ValneVo.SearchList_GetAllMatching<T>(tmpData, tmpDataList, NORMETOObject.CompareSourceTable(), bwWrap);
                    if (!ValneVo.NotNullOrEmpty(matchingList))
                    {
                        errorStrB = new StringBuilder();
                        errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("matchingList is null or empty");
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                        return false;
                    }
                    // The second collection holds the primary index hint and the attachment's
                    // table number and id as conditions. No orderId is given, so pieces are not
                    // picked out individually.
                    SqlQueryConditionCollection sqlQueryCondColl02 = new SqlQueryConditionCollection();
                    sqlQueryCondColl02.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(DirectMail_Base_MessageAttachment_Data.Indexes.Primary)));
                    sqlQueryCondColl02.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpSqlColumn01, attachment.sourceTableNumber)));
                    sqlQueryCondColl02.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpSqlColumn02, attachment.id.Value)));
                    // A failure stops the loop and returns false; updates already made for earlier
                    // tables are not reverted here.
                    if (!update(sourceTableNumber, sqlQueryCondColl, sqlQueryCondColl02))
                    {
                        errorStrB = new StringBuilder();
                        errorStrB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to update Message Attachment Data row(s) as complete");
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStrB.ToString(), true);
                        return false;
                    }
                }

                return true;
            }
            #endregion Sql
        }
        #endregion
        #endregion
    }
}
