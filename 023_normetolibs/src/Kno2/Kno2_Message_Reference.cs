/*
 * Keeps one Kno2 delivery record per message recipient. Each record extends the shared direct-mail
 * message reference with a ping timestamp, a ping count and a delivery status object. generateFrom
 * turns one Kno2 message and its API message resource into one record per recipient address.
 * Records map to kno2_message_reference through a lazily built, name-sorted column list that all
 * instances, the ListContainer and the ObjSqlHandler share. setMemberFromSqlValue reads columns
 * into fields and getDerivedSqlValues writes them back, and both hand unknown columns or the
 * remaining work to the base class. ListContainer.selectUndelivered loads rows filtered on
 * delivery_status and pinged_count.
 */
using Kno2.ApiTestClient.Core.Resources;
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Xml.Serialization;
using normeto.libs.DirectMail_Base;
using normeto.opti.utilities;

namespace normeto.libs.Kno2
{
    [Serializable]
    public class Kno2_Message_Reference : normeto.libs.DirectMail_Base.DirectMail_Base_Message_Reference
    {
        /// <summary>
        /// Nullable and persisted in the pinged_last_datetime column. generateFrom leaves it null.
        /// </summary>
        [XmlIgnore]
        public DateTime? pinged_last_datetime;

        /// <summary>
        /// Persisted in pinged_count. selectUndelivered only returns rows where this is at most 5.
        /// </summary>
        [XmlIgnore]
        public int pinged_count;

        /// <summary>
        /// Excluded from .NET binary serialization of this object, but still persisted to the
        /// database as a zipped blob in message_delivery_status_data.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public MessageDeliveryStatus messageDeliveryStatus;

        public Kno2_Message_Reference() : base() { }
        public Kno2_Message_Reference(long? message_tableNumber, long? message_id, string directMail_id, string to_address) : base(message_tableNumber, message_id, directMail_id, to_address) { }

        public static List<Kno2_Message_Reference> generateFrom(Kno2_Message kno2_msg, MessageResource msgResource)
        {
            // Returns null, not an empty list, when the message is missing or has no id, or when
            // the resource or its ToAddress is missing or empty.
            if ((kno2_msg == null) || !kno2_msg.id.HasValue || (msgResource == null) || string.IsNullOrEmpty(msgResource.ToAddress))
                return null;

            //  10/06/2020 - Because messages may have multiple destinations.  Message_Reference table needs to have the multiple recipients.  
            //               Therefore, will split the message resource's "to_address" into recipients and create multiple records of 
            //               message_reference, one for each recipient.
            //               Split on semicolon or comma.

            List<string> toAddresses = NORMETOString.Split(msgResource.ToAddress, new string[] { "; ", ", ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
            // A ToAddress made only of separators leaves no entries, and that case also returns
            // null.
            if (!ValneVo.NotNullOrEmpty(toAddresses))
                return null;

            // Starts null and is passed by ref, so ValneVo.Add can create it when the first
            // recipient is added.
            List<Kno2_Message_Reference> contCol_message_reference = null;
            foreach (string toAddress in toAddresses)
            {
                // Purely numeric recipients are normalised, while any address containing letters
                // is stored exactly as split. For example, "1-555-123-4567" is judged numeric,
                // loses its leading "1-", and then keeps only its digits, giving "5551234567".
                string toAddress_final = toAddress;

                //  Check if purely numeric.
                //  If so, may need to strip off the "1-".
                if (NORMETOString.containsOnlyNumeric(NORMETOString.getAlphaNumericStr(toAddress_final)))
                {
                    // Only the exact prefix "1-" is removed. A number written as "1 555 123 4567"
                    // or "+1-555-123-4567" still keeps its leading 1 after the digits are stripped
                    // out.
                    if (toAddress_final.StartsWith("1-"))
                        toAddress_final = toAddress_final.Remove(0, 2);

                    //  Either way, strip it down to numerics only.  
                    //  After all, it was determined to be a purely numeric address.
                    toAddress_final = NORMETOString.getNumericStr(toAddress_final);
                }


                // Each recipient gets its own record, and all of them share the message's source
                // table number and id. directMail_id is not set here.
                Kno2_Message_Reference curr_message_reference = new Kno2_Message_Reference();
                curr_message_reference.message_tableNumber = kno2_msg.sourceTableNumber;
                curr_message_reference.message_id = kno2_msg.id.Value;
                curr_message_reference.to_address = toAddress_final;
                ValneVo.Add(ref contCol_message_reference, curr_message_reference);
            }

            return contCol_message_reference;
        }

        /// <summary>
        /// Implements the method from the abstract.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is Kno2_Message_Reference))
                return;

            // A source that is null or of another type is ignored. Otherwise it is copied with its
            // id and as a full clone.
            Copy((Kno2_Message_Reference)source, true, false);
        }
        /// <summary>
        /// Implements the method from the abstract.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Kno2_Message_Reference))
                return;

            Copy((Kno2_Message_Reference)source, copyId, partialClone);
        }
        public virtual void Copy(Kno2_Message_Reference source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            // The three Kno2 fields are copied whatever copyId and partialClone say; those flags
            // only reach the base copy.
            this.pinged_last_datetime = source.pinged_last_datetime;
            this.pinged_count = source.pinged_count;
            this.messageDeliveryStatus = source.messageDeliveryStatus;

            //  busiobj information
            base.Copy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is Kno2_Message_Reference)))
                return false;
            else
                return Equals((Kno2_Message_Reference)obj);
        }

        /// <summary>
        /// Avoids boxing/unboxing in comparision.
        /// </summary>
        public bool Equals(Kno2_Message_Reference other)
        {
            if (other == null)
                return false;
            else
                return Equals(this, other);
        }

        /// <summary>
        /// Two objects are equal if they are the same type and their primary table properties are equal.
        /// </summary>
        public static bool Equals(Kno2_Message_Reference a, Kno2_Message_Reference b)
        {
            // The three Kno2 fields are compared first, and the base comparison runs only when all
            // of them match. messageDeliveryStatus goes through Object.Equals, so that type's own
            // Equals decides.
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;
            else if (!Object.Equals(a.pinged_last_datetime, b.pinged_last_datetime))
                return false;
            else if (!Object.Equals(a.pinged_count, b.pinged_count))
                return false;
            else if (!Object.Equals(a.messageDeliveryStatus, b.messageDeliveryStatus))
                return false;
            else
                return DirectMail_Base.DirectMail_Base_Message_Reference.Equals(a, b);
        }

        [XmlIgnore]
        public override string TableName
        {
            get
            {
                return "kno2_message_reference";
            }
        }

        //  May 30 2020  -  Making static to save memory space so not duplicated so much.
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked locking. The unlocked test skips the lock once the list is built,
                // and the second test inside the lock stops two threads that both saw false from
                // building it twice. The flag is set only after the list is filled and sorted.
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            // Base columns are followed by the four Kno2 columns. kno2_id holds
                            // the directMail_id field, as setMemberFromSqlValue and
                            // getDerivedSqlValues show.
                            sqlColumnList.AddRange(DirectMail_Base_Message_Reference.SqlColumnListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>
                            {
                                new SqlColumn("kno2_id", SqlColumn.DataType.String),
                                new SqlColumn("pinged_last_datetime", SqlColumn.DataType.DateTime),
                                new SqlColumn("pinged_count", SqlColumn.DataType.Int32),
                                new SqlColumn("message_delivery_status_data", SqlColumn.DataType.LongBlob)
                            });
                            // Sorted by name, using the same comparer that every column lookup in
                            // this class passes to SearchList_GetFirstMatching.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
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
            get
            {
                // Each instance returns the one shared static list rather than a list of its own.
                return SqlColumnListStatic;
            }
        }
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // Cases match the Kno2 column names in SqlColumnListStatic. Any other column,
            // including delivery_status, is handled by the base class.
            switch (col.name)
            {
                case "kno2_id":
                    directMail_id = (string)colVal.value;
                    break;
                case "message_delivery_status_data":
                    // Reverses the write in getDerivedSqlValues: the stored bytes are unzipped to
                    // a string, and that string is binary-deserialized into a
                    // MessageDeliveryStatus. The two steps must stay in this order to mirror the
                    // write.
                    messageDeliveryStatus = NORMETOAdmin.BinaryDeserializeFromString<MessageDeliveryStatus>(CNIGZip.UnZip((byte[])colVal.value));
                    break;
                case "pinged_last_datetime":
                    pinged_last_datetime = (DateTime?)colVal.value;
                    break;
                case "pinged_count":
                    pinged_count = (int)colVal.value;
                    break;
                default:
                    base.setMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // Creates the collection when the caller passes null, so every setColumn call below
            // has a target and the ref argument comes back filled.
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            SqlColumn curr_sqlColumn = null;
            // kno2_id is written here only on Insert; an Update leaves that column out.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("kno2_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, directMail_id)));
            }

            // The ping fields and the status blob are written on both Insert and Update. The
            // status is binary-serialized to a string and then zipped, the mirror of
            // setMemberFromSqlValue. The base call that follows always receives forceAll as false,
            // whatever value was passed in.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pinged_last_datetime"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, pinged_last_datetime)));

                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pinged_count"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, pinged_count)));

                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_delivery_status_data"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString<MessageDeliveryStatus>(messageDeliveryStatus)))));
            }

            //  Parent class:  process last.
            base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);
        }

        /// <summary>
        /// Gives the generic base container this type's column list and names kno2_id as the column
        /// that holds the direct-mail id.
        /// </summary>
        public class ListContainer : DirectMail_Base_Message_Reference.ListContainer<Kno2_Message_Reference>
        {
            public override List<SqlColumn> SqlColumnList
            {
                get
                {
                    return SqlColumnListStatic;
                }
            }

            public override string ColumnName_DirectMailId
            {
                get
                {
                    return "kno2_id";
                }
            }

            public ListContainer() : base() { }

            /// <summary>
            /// Selects undelivered messages.
            /// </summary>
            /// <returns>True if successful.</returns>
            public bool selectUndelivered()
            {
                SqlColumn curr_sqlColumn = null;
                // Selects every column of this type. The column set is built from
                // ValneVo.getNewList over the shared static list rather than from the shared list
                // itself.
                SqlColumnCollection sqlColl_cols = new SqlColumnCollection(ValneVo.getNewList(Kno2_Message_Reference.SqlColumnListStatic));
                SqlQueryConditionCollection sqlQCondCol_filter = new SqlQueryConditionCollection();
                // Combined with the pinged_count test added next, the filter selects rows whose
                // delivery_status is 0 or 1 and whose pinged_count is at most 5. The two
                // delivery_status tests carry Or conjunctions and the index lists {0,0} and {0,1},
                // joined by And to the rest.
                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("delivery_status"), Kno2_Message_Reference.SqlColumnListStatic, SqlColumn.CompareName());
                sqlQCondCol_filter.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, 0), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                                             SqlQueryCondition.ConjunctionOperator.And,
                                             new List<int?> { 0, 0 });
                sqlQCondCol_filter.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, 1), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or),
                                             SqlQueryCondition.ConjunctionOperator.And,
                                             new List<int?> { 0, 1 });
                curr_sqlColumn = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pinged_count"), Kno2_Message_Reference.SqlColumnListStatic, SqlColumn.CompareName());
                // A record with a pinged_count of 6 or more drops out of this selection.
                sqlQCondCol_filter.setColumn(new SqlQueryCondition(new SqlColumnValue(curr_sqlColumn, 5), SqlQueryCondition.Operator.LessThanOrEqualTo));

                return sqlSelect(null, sqlColl_cols, sqlQCondCol_filter, false);
            }
        }

        /// <summary>
        /// Single-object SQL handler bound to this type. Like ListContainer, it supplies the shared
        /// column list and the kno2_id column name.
        /// </summary>
        public class ObjSqlHandler : DirectMail_Base_Message_Reference.ObjSqlHandler<Kno2_Message_Reference>
        {
            public override List<SqlColumn> SqlColumnList
            {
                get
                {
                    return SqlColumnListStatic;
                }
            }

            public override string ColumnName_DirectMailId
            {
                get
                {
                    return "kno2_id";
                }
            }

            public ObjSqlHandler() : base() { }
        }
        public enum Indexes
        {
            [System.ComponentModel.Description("primary")]
            Primary = 0,
            [System.ComponentModel.Description("Index_1")]
            Index_1 = 1,
            [System.ComponentModel.Description("Index_2")]
            Index_2 = 2
        }
    }
}
