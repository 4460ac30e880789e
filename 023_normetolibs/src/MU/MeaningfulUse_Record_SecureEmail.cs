/*
 * Maps a secure-email meaningful-use record onto the mu_record_secure_email table by adding one
 * boolean column, receipt_received, to everything the base record already stores. Equality,
 * copying, SQL column loading and query building each handle that flag and then hand the rest to
 * the base class. A nested handler issues a bulk update that marks rows matching a set of message
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.MU
{
    public class MeaningfulUse_Record_SecureEmail : MU.MeaningfulUse_Record
    {
        public MeaningfulUse_Record_SecureEmail() { }
        /// <summary>
        /// The flag defaults to false, so records created without a receipt state start as not
        /// received.
        /// </summary>
        public MeaningfulUse_Record_SecureEmail(int locid, int empid, int acctid, DateTime date, DataType dataType, string messageId, bool receiptReceived = false) : base(locid, empid, acctid, date, dataType, messageId)
        {
            this.receiptReceived = receiptReceived;
        }

        public override bool Equals(Object obj)
        {
            if (obj == null || !(obj is MeaningfulUse_Record_SecureEmail))
                return false;
            return this.Equals((MeaningfulUse_Record_SecureEmail)obj); 
        }
        public virtual bool Equals(MeaningfulUse_Record_SecureEmail other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Compares the receipt flag first and only then defers to the base comparison, so two
        /// records differing only in receiptReceived are unequal.
        /// </summary>
        public static new bool Equals(MeaningfulUse_Record_SecureEmail a, MeaningfulUse_Record_SecureEmail b)
        {
            if (a == null && b == null) return true;
            else if (a == null && b != null || a != null && b == null) return false;

            if (!a.receiptReceived.Equals(b.receiptReceived)) return false;

            return MeaningfulUse_Record.Equals(a, b);
        }

        public override void Copy(NORMETOObject source)
        {
            // A null or differently typed source leaves this object unchanged; this overload
            // always copies the id and performs a full, not partial, clone.
            if (source == null || !(source is MeaningfulUse_Record_SecureEmail)) return;
            Copy((MeaningfulUse_Record_SecureEmail)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is MeaningfulUse_Record_SecureEmail)) return;
            Copy((MeaningfulUse_Record_SecureEmail)source, copyId, partialClone);
        }
        public virtual void Copy(MeaningfulUse_Record_SecureEmail source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            // The flag is set before the base copy, so the base fields are copied afterwards.
            receiptReceived = source.receiptReceived;
            base.Copy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }


        public override string TableName { get { return "mu_record_secure_email"; } }


        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        static List<SqlColumn> sqlColumnList;
        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        static bool sqlColumnList_isInit = false;
        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        static readonly object sqlColumnList_lockObj = new object();
        [System.Xml.Serialization.XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked locking: the unlocked check skips the lock once built, and the
                // second check inside the lock stops two threads that both saw false from building
                // the list twice.
                if (sqlColumnList_isInit == false)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (sqlColumnList_isInit == false)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(MU.MeaningfulUse_Record.SqlColumnListStatic);

                            sqlColumnList.AddRange(new List<SqlColumn>()
                        {
                            new SqlColumn("receipt_received", SqlColumn.DataType.Bool)
                        });

                            // The merged base and receipt_received columns are sorted by name; the
                            // flag is set only afterwards, so no caller gets a half-built list.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return sqlColumnList;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public override List<normeto.libs.SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "receipt_received":
                    {
                        // The value is cast to bool, so the column is expected to hold a boolean.
                        receiptReceived = (bool)colVal.value; break;
                    }
                default: base.setMemberFromSqlValue(col, colVal); break;
            }
        }

        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            // The base call always passes false for forceAll, whatever the caller asked for.
            base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);

            if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
            // Because & binds tighter than ||, this reads Insert or Update, or (Select and
            // idNotIncluded), so a Select adds the flag as a condition only when the id is not
            // part of the query.
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)) || sqlActionType.Equals(SqlHandler.SqlActionType.Select) & idNotIncluded)
            {
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receipt_received"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, receiptReceived)));
            }
        }

        public class ListContainer : ListContainer<MeaningfulUse_Record_SecureEmail>
        {
            public ListContainer() { }
        }

        public class ObjectSqlHandler : ObjectSqlHandler<MeaningfulUse_Record_SecureEmail>
        {
            public ObjectSqlHandler() { }

            public bool update_receiptReceived_matchMessageId(List<string> messageIdList, bool receiptReceived = true)
            {
                // A null or empty list returns false without touching the database.
                if (!ValneVo.NotNullOrEmpty(messageIdList)) return false;
                SqlQueryConditionCollection queryCondColl_forSetColumn = new SqlQueryConditionCollection();
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receipt_received"), SqlColumnListStatic, SqlColumn.CompareName());
                // The SET clause always writes true; the receiptReceived parameter is used only in
                // the WHERE clause.
                queryCondColl_forSetColumn.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));

                SqlQueryConditionCollection queryCondColl_forWhereClause = new SqlQueryConditionCollection();
                SqlColumn colMessageId = null;
                int conjGroup = -1;

                if (ValneVo.NotNullOrEmpty(messageIdList))
                {
                    // conjGroup moves from -1 to 0, so every message id condition is placed in
                    // group 0.
                    conjGroup++;
                    colMessageId = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), SqlColumnListStatic, SqlColumn.CompareName());
                    for (int i = 0; i < messageIdList.Count; i++)
                    {
                        string messageId = messageIdList[i];
                        // Each id becomes an EqualTo condition joined with Or at path {0, i}, and
                        // the group joins the rest with And; for ["a","b"] the paths are {0,0} and
                        // {0,1}.
                        queryCondColl_forWhereClause.setColumn(new SqlQueryCondition(new SqlColumnValue(colMessageId, messageId), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { conjGroup, i });
                    }
                }

                SqlColumn colReceiptReceived = ValneVo.SearchList_GetFirstMatching(new SqlColumn("receipt_received"), SqlColumnListStatic, SqlColumn.CompareName());
                // Adds receipt_received equal to the parameter with And, so only rows whose flag
                // already has that value are updated.
                queryCondColl_forWhereClause.setColumn(new SqlQueryCondition(new SqlColumnValue(colReceiptReceived, receiptReceived), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.And));

                // The result of the base update is returned; passing null as the first argument
                // means no record object supplies values.
                return update(null, queryCondColl_forSetColumn, queryCondColl_forWhereClause);
            }
        }

        public bool receiptReceived;
    }
}
