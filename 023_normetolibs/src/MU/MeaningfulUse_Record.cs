/*
 * Defines the MeaningfulUse_Record entity stored in the mu_record table. It covers the data type
 * and message id fields, value equality and copying, the mapping between fields and columns, sort
 * comparers, and the DataType enum of tracked event kinds. Location, employee, account and event
 * date values are set and mapped here together with those fields. SqlColumnListStatic is the one
 * lazily built, name-sorted column list that ListContainer and ObjectSqlHandler also search by
 * name. A new column therefore needs an entry there and in the read and write methods below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.MU
{
    public partial class MeaningfulUse_Record : NORMETOObject
    {
        #region Public Members
        /// <summary>
        /// With the parameterless constructor, dataType starts as DataType.None (0) and messageId
        /// starts as null.
        /// </summary>
        public DataType dataType;
        public string messageId;
        #endregion

        #region Constructors

        public MeaningfulUse_Record() : base()
        {
        }

        /// <summary>
        /// messageId is optional and stays null when omitted; this constructor does not set id or
        /// created_datetime.
        /// </summary>
        public MeaningfulUse_Record(int locid, int empid, int acctid, DateTime date, DataType dataType, string messageId = null):
            base()
        {
            this.locid = locid;
            this.empid = empid;
            this.acctid = acctid;
            this.date = date;
            this.dataType = dataType;
            this.messageId = messageId;
        }

        #endregion
        #region System.Object Function Overrides
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is MeaningfulUse_Record)) return false;

            return (Equals((MeaningfulUse_Record)obj));
        }
        public virtual bool Equals(MeaningfulUse_Record other)
        {
            if (other == null) return false;
            return (MeaningfulUse_Record.Equals(this, other));
        }
        /// <summary>
        /// Two nulls count as equal and a single null as unequal. The two fields declared here are
        /// then compared, and the rest is delegated to NORMETOObject. string.Equals is ordinal and
        /// case-sensitive, and it treats two null message ids as equal.
        /// </summary>
        public static bool Equals(MeaningfulUse_Record a, MeaningfulUse_Record b)
        {
            if (a == null && b == null)
                return (true);
            else if ((a == null && b != null) || (a != null && b == null))
                return (false);


            if (!a.dataType.Equals(b.dataType))
                return (false);

            if (!string.Equals(a.messageId, b.messageId))
                return (false);

            // The casts to NORMETOObject select the base static overload. Without them this call
            // would resolve back to this same method and recurse forever.
            return (NORMETOObject.Equals((NORMETOObject)a, (NORMETOObject)b));
        }
        public override void Copy(NORMETOObject source)
        {
            // A source that is null or of another type is ignored silently and leaves this record
            // unchanged.
            if (source == null || !(source is MeaningfulUse_Record)) return;

            // The one-argument form copies the id as well and does a full, not partial, copy.
            Copy((MeaningfulUse_Record)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is MeaningfulUse_Record)) return;

            Copy((MeaningfulUse_Record)source, copyId, partialClone);
        }
        public virtual void Copy(MeaningfulUse_Record source, bool copyId, bool partialClone)
        {
            if (source == null) return;

            // copyId and partialClone do not affect these two fields, which are always copied; the
            // flags are only passed on to BaseCopy.
            this.dataType = source.dataType;
            this.messageId = source.messageId;

            BaseCopy(source, copyId, partialClone);
        }
        /// <summary>
        /// The hash comes from the base part alone; dataType and messageId do not feed into it
        /// here.
        /// </summary>
        public override int GetHashCode()
        {
            return (BaseGetHashCode());
        }
        #endregion

        #region NORMETOObject Function Overrides
        /// <summary>
        /// Table name used for this record's SQL.
        /// </summary>
        public override string TableName { get { return "mu_record"; } }
        [NonSerialized, XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore]
        static readonly object sqlColumnList_lockObj = new object();
        [NonSerialized, XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            // Double-checked locking. The flag is tested outside the lock so later calls skip
            // locking, and again inside so only the first thread builds the list. The flag is set
            // only after the list is filled and sorted.
            get
            {
                //Only check if is not init, only check for lock while is not init
                //i.e., don't keep checking for locks once we have initialized
                if (!sqlColumnList_isInit)
                {
                    // ReSharper disable once InconsistentlySynchronizedField
                    lock (sqlColumnList_lockObj)
                    {
                        //We need to recheck if is not init, because we are double checking
                        // ReSharper disable once InconsistentlySynchronizedField
                        if (!sqlColumnList_isInit)
                        {
                            //ASSUMING these are added in the order they are defined in table def, AND sorted
                            sqlColumnList = new List<SqlColumn>();
                            // Eight columns are added and then sorted with CompareName, so the
                            // final order is by name, not the order written here. Lookups
                            // elsewhere search this list with the same comparer.
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn("id",                 SqlColumn.DataType.Int64),
                                new SqlColumn("created_datetime",   SqlColumn.DataType.DateTime),
                                new SqlColumn("event_datetime",     SqlColumn.DataType.DateTime),
                                new SqlColumn("locid",              SqlColumn.DataType.Int32),
                                new SqlColumn("empid",              SqlColumn.DataType.Int32),
                                new SqlColumn("acctid",             SqlColumn.DataType.Int32),
                                new SqlColumn("data_type",          SqlColumn.DataType.Int32),
                                new SqlColumn("message_id",         SqlColumn.DataType.String)
                            }));

                            //Sort
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());

                            //init is done
                            sqlColumnList_isInit = true;
                        }
                    }
                }

                return (sqlColumnList);
            }
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return (SqlColumnListStatic); } }
        /// <summary>
        /// Maps one column value onto the record. data_type, event_datetime and message_id are
        /// handled here; every other column, such as id, created_datetime, locid, empid and acctid,
        /// goes to setBaseMemberFromSqlValue.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case ("data_type"):
                    // The value must be a boxed int: the inner cast unboxes it and the outer one
                    // turns it into the enum. Any int converts, even one with no named DataType
                    // member.
                    dataType = (DataType)(int)colVal.value;
                    break;
                case ("event_datetime"):
                    // date is nullable, so a null column value leaves date null.
                    date = (DateTime?)colVal.value;
                    break;
                case ("message_id"):
                    messageId = (string)colVal.value;
                    break;
                default:
                    setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        /// <summary>
        /// Adds locid, empid and acctid as column values for Insert and Update, and for Select only
        /// when idNotIncluded is true. Other action types add nothing. Unlike getDerivedSqlValues,
        /// this method does not create queryCondColl when it is null.
        /// </summary>
        public override void getBaseSqlValues2(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded, ref DateTime? nowDateTime)//NORMETOObject
        {
            bool addId = (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update));
            if (addId || (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded))
            {
                SqlColumn currSqlCol;

                //Locid
                currSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(currSqlCol, locid)));

                //Empid
                currSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(currSqlCol, empid)));

                //Acctid
                currSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(currSqlCol, acctid)));
            }//End if (addId || (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded))
        }
        /// <summary>
        /// Uses the same action rule to add event_datetime, data_type and message_id. A null
        /// collection is replaced by a new one and handed back through ref.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)//NORMETOObject
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            bool addId = (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update));
            if (addId || (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded))
            {
                SqlColumn currSqlCol;

                //Date
                currSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("event_datetime"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(currSqlCol, date)));

                //Data Type
                currSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_type"), SqlColumnList, SqlColumn.CompareName());
                // The enum is written as its int, the same form setMemberFromSqlValue reads back.
                // The enum numbers are therefore what the table stores.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(currSqlCol, (int)dataType)));

                //Message Id
                currSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(currSqlCol, messageId)));
            }//End if (addId || (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded))
        }
        #endregion
        
        #region Sorting Functions
        #region References
        /// <summary>
        /// Cached comparer instances, each created the first time its matching Compare method below
        /// is called and reused after that.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static IComparer<MeaningfulUse_Record> DataTypeComparer = null;
        [NonSerialized, XmlIgnore]
        private static IComparer<MeaningfulUse_Record> MessageIdComparer = null;
        [NonSerialized, XmlIgnore]
        private static IComparer<MeaningfulUse_Record> MessageIdAndDateTimeAndIdComparer = null;
        [NonSerialized, XmlIgnore]
        private static IComparer<MeaningfulUse_Record> EmpidAndLocidAndDataTypeComparer = null;
        [NonSerialized, XmlIgnore]
        private static IComparer<MeaningfulUse_Record> EmpidAndLocidAndDataTypeAndDateTimeAndIdComparer = null;
        #endregion


        #region Helper Static Sorters
        /// <summary>
        /// The comparer is created on first request without locking. Concurrent first calls may
        /// each create an instance; they all behave the same because the comparer classes have no
        /// fields.
        /// </summary>
        public static IComparer<MeaningfulUse_Record> CompareDataType()
        {
            if (DataTypeComparer == null)
                DataTypeComparer = new ComparerClasses.CompareDataType();

            return (DataTypeComparer);
        }
        public static IComparer<MeaningfulUse_Record> CompareMessageId()
        {
            if (MessageIdComparer == null)
                MessageIdComparer = new ComparerClasses.CompareMessageId();

            return (MessageIdComparer);
        }
        public static IComparer<MeaningfulUse_Record> CompareMessageIdAndDateTimeAndId()
        {
            if (MessageIdAndDateTimeAndIdComparer == null)
                MessageIdAndDateTimeAndIdComparer = new ComparerClasses.CompareMessageIdAndDateTimeAndId();

            return (MessageIdAndDateTimeAndIdComparer);
        }
        public static IComparer<MeaningfulUse_Record> CompareEmpidAndLocidAndDataType()
        {
            if (EmpidAndLocidAndDataTypeComparer == null)
                EmpidAndLocidAndDataTypeComparer = new ComparerClasses.CompareEmpidAndLocidAndDataType();

            return (EmpidAndLocidAndDataTypeComparer);
        }
        public static IComparer<MeaningfulUse_Record> CompareEmpidAndLocidAndDataTypeAndDateTimeAndId()
        {
            if (EmpidAndLocidAndDataTypeAndDateTimeAndIdComparer == null)
                EmpidAndLocidAndDataTypeAndDateTimeAndIdComparer = new ComparerClasses.CompareEmpidAndLocidAndDataTypeAndDateTimeAndId();

            return (EmpidAndLocidAndDataTypeAndDateTimeAndIdComparer);
        }
        #endregion

        #region Sorting Classes
        /// <summary>
        /// In each nested comparer, Compare forwards to a static CompareStatic, so callers can sort
        /// with an instance or call the static method directly.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareDataType : IComparer<MeaningfulUse_Record>
            {
                public int Compare(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    return (CompareStatic(a, b));
                }

                public static int CompareStatic(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    // Compares the numeric enum values, so the order follows enum numbers. For
                    // example, SummaryOfCareTransmitted against SummaryOfCareReceived is compared
                    // as 7 against 9.
                    return (NORMETOInt.CompareNormal().Compare((int)a.dataType, (int)b.dataType));
                }
            }

            public class CompareMessageId : IComparer<MeaningfulUse_Record>
            {
                public int Compare(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    return (CompareStatic(a, b));
                }

                public static int CompareStatic(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    // Delegates to NORMETOString's comparer, which therefore decides how a null
                    // messageId sorts.
                    return (NORMETOString.CompareNormal().Compare(a.messageId, b.messageId));
                }
            }

            public class CompareMessageIdAndDateTimeAndId : IComparer<MeaningfulUse_Record>
            {
                public int Compare(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    return (CompareStatic(a, b));
                }

                public static int CompareStatic(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    // A key is consulted only when every earlier key ties. For two records with
                    // the same messageId but different dates, the date decides and the id is never
                    // checked.
                    int comp = MeaningfulUse_Record.CompareMessageId().Compare(a, b);
                    if (comp != 0)
                        return (comp);

                    comp = CompareDate().Compare(a, b);
                    if (comp != 0)
                        return (comp);

                    return (CompareId().Compare(a, b));
                }
            }

            public class CompareEmpidAndLocidAndDataType : IComparer<MeaningfulUse_Record>
            {
                public int Compare(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    return (CompareStatic(a, b));
                }

                public static int CompareStatic(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    // Orders by empid, then locid, then dataType. Records that differ only in
                    // date, id or message id compare as equal here, so this comparer does not fix
                    // their relative order.
                    int comp = CompareEmpid().Compare(a, b);
                    if (comp != 0)
                        return (comp);

                    comp = CompareLocid().Compare(a, b);
                    if (comp != 0)
                        return (comp);

                    return (MeaningfulUse_Record.CompareDataType().Compare(a, b));
                }
            }

            public class CompareEmpidAndLocidAndDataTypeAndDateTimeAndId : IComparer<MeaningfulUse_Record>
            {
                public int Compare(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    return (CompareStatic(a, b));
                }

                public static int CompareStatic(MeaningfulUse_Record a, MeaningfulUse_Record b)
                {
                    // Extends the empid, locid and dataType chain with date and then id, so
                    // records within one employee, location and data type group are further
                    // ordered by date and id.
                    int comp = CompareEmpid().Compare(a, b);
                    if (comp != 0)
                        return (comp);

                    comp = CompareLocid().Compare(a, b);
                    if (comp != 0)
                        return (comp);

                    comp = MeaningfulUse_Record.CompareDataType().Compare(a, b);
                    if (comp != 0)
                        return (comp);

                    comp = CompareDate().Compare(a, b);
                    if (comp != 0)
                        return (comp);

                    return (CompareId().Compare(a, b));
                }
            }
        }
        #endregion
        #endregion

        #region Public Enumerations
        /// <summary>
        /// These values are stored as ints in data_type. Renumbering a member or reusing a number
        /// changes the meaning of rows already stored, so new kinds need new numbers.
        /// </summary>
        public enum DataType
        {
            /// <summary>
            /// Zero is the default for new records and for any record whose data type was never
            /// set.
            /// </summary>
            None = 0,
            ProviderGavePatientOrAuthRepAccessToData = 1,
            PatientAccessedHealthInformationThroughAPI = 2,
            ProviderSendsSecureMessageToPatientOrAuthRep = 3,
            ProviderSendsSecureMessageReplyToPatientOrAuthRep = 4,
            ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRep = 5,
            PatientGeneratedHealthDataIncorporated = 6,
            SummaryOfCareTransmitted = 7,
            SummaryOfCareRequestTransmitted = 8,
            SummaryOfCareReceived = 9,
            SummaryOfCareIncorporated = 10,
            MedicationReconciliation = 11,
            MedicationAllergyReconciliation = 12,
            ProblemListReconciliation = 13,
 
        }
        #endregion
    }
}
