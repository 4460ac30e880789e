/*
 * Models an order record tied to an account (acctid) and an fpid, carrying order, due and creation
 * dates plus an xml payload that getValue reads by pattern. createDT and orderDt are views over
 * the inherited createdDateTime and date fields. Equality and every Copy overload compare or copy
 * the three fields declared here (dueDt, fpid, usedFlag) and then defer to the NORMETOObject base
 * for the rest. Loading from SQL goes through setMemberFromSqlValue against a column list that is
 * built and sorted once, on first use, and then shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    public class FrameOrder : NORMETOObject, IEquatable<FrameOrder>, ICloneable
    {
        /// <summary>
        /// No storage of its own: reads and writes go to the inherited createdDateTime, so setting
        /// either name changes the other.
        /// </summary>
        public System.Nullable<DateTime> createDT { get { return this.createdDateTime; } set { this.createdDateTime = value; } }
        public System.Nullable<DateTime> dueDt;
        public int fpid;
        /// <summary>
        /// Aliases the inherited date field in the same way.
        /// </summary>
        public System.Nullable<DateTime> orderDt { get { return this.date; } set { this.date = value; } }
        public bool usedFlag;
        
        public FrameOrder() { }
        /// <summary>
        /// acctid and xml are inherited members, so this constructor fills base state as well.
        /// usedFlag keeps its default of false.
        /// </summary>
        public FrameOrder(int acctid, int fpid, System.Nullable<DateTime> orderDt, System.Nullable<DateTime> dueDT, string xml, System.Nullable<DateTime> createDT)
            : this()
        {
            this.acctid = acctid;
            this.fpid = fpid;
            this.orderDt = orderDt;
            this.dueDt = dueDT;
            this.xml = xml;
            this.createDT = createDT;
        }
            
        /// <summary>
        /// MemberwiseClone is shallow, so reference-typed members are shared between the clone and
        /// the original.
        /// </summary>
        public object Clone() { return this.MemberwiseClone(); }

        public override int GetHashCode() { return BaseGetHashCode(); }
        public override Boolean Equals(object obj) {
            // The is-check also rejects null, and other types compare unequal rather than
            // throwing.
            if (obj == null || !(obj is FrameOrder)) return false;
            return Equals((FrameOrder)obj);
        }
        public Boolean Equals(FrameOrder other) {
            if (other == null) return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and exactly one null is unequal. Otherwise the fields declared here
        /// are compared first, and the base comparison decides the rest.
        /// </summary>
        public static bool Equals(FrameOrder a, FrameOrder b) {
            if (a == null && b == null) return true;
            else if (a != null && b == null) return false;
            else if (a == null && b != null) return false;

            // object.Equals boxes the nullable dates, so two null dueDt values count as equal, and
            // null versus any date counts as unequal.
            if (!object.Equals(a.dueDt, b.dueDt)) return false;
            if (!object.Equals(a.fpid, b.fpid)) return false;
            if (!object.Equals(a.usedFlag, b.usedFlag)) return false;
            return NORMETOObject.Equals(a, b);
        }

        /// <summary>
        /// A source that is not a FrameOrder is silently ignored. This overload always copies the
        /// id (copyId true) and does a full copy (partialClone false).
        /// </summary>
        public override void Copy(NORMETOObject source) {
            if (source == null) return;
            if (!(source is FrameOrder)) return;
            this.Copy((FrameOrder)source, true, false);
        }
        public override void Copy(NORMETOObject source, Boolean copyId, Boolean partialClone) { 
            if (source == null) return;
            if (!(source is FrameOrder)) return;
            this.Copy((FrameOrder)source, copyId, partialClone);
        }
        
        /// <summary>
        /// The three local fields are copied regardless of the flags. copyId and partialClone only
        /// reach BaseCopy, which runs last for inherited state.
        /// </summary>
        public virtual void Copy(FrameOrder source, Boolean copyId, Boolean partialClone) {
            if (source == null) return;
            this.dueDt = source.dueDt;
            this.fpid = source.fpid;
            this.usedFlag = source.usedFlag;
            this.BaseCopy(source, copyId, partialClone);
        }
        
        public virtual string getValue(string pattern) { return CNIcomponent.getStrFromXML(this.xml, pattern); }

        #region SqlColumnList stuff
        /// <summary>
        /// The flag is set only after the list is fully built and sorted, so readers that see it
        /// true outside the lock never get a half-filled list.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static Boolean sqlColumnList_isInit = false;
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
                // Double-checked locking: the outer test skips the lock once the list exists, and
                // the inner test stops a second thread that was waiting on the lock from building
                // it again.
                if (!sqlColumnList_isInit)             {
                    lock (sqlColumnList_lockObj) {
                        if (!sqlColumnList_isInit) {
                            sqlColumnList = new List<SqlColumn>();
                            // The "orderid" column is the one loaded into fpid (see
                            // setMemberFromSqlValue).
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                    new SqlColumn("acctid", SqlColumn.DataType.Int32),
                                    new SqlColumn("orderid", SqlColumn.DataType.Int32),

                                    new SqlColumn("orderdt", SqlColumn.DataType.Date),
                                    new SqlColumn("duedt", SqlColumn.DataType.Date),
                                    new SqlColumn("xml", SqlColumn.DataType.String),
                                    new SqlColumn("createdt", SqlColumn.DataType.Date)
                            }));
                            // The list is sorted by column name, so the order written above does
                            // not matter. The same static list is handed to every caller, so
                            // changing it affects all FrameOrder instances.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
           
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return FrameOrder.SqlColumnListStatic; } }

        /// <summary>
        /// Builds a new list on each read, holding two Id identifiers: acctid first, then fpid.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.acctid));
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.fpid));
                return idList;
            }
        }
        #endregion
        /// <summary>
        /// A null or wrongly typed value resets the member (dates to null, fpid to 0) rather than
        /// throwing. For example, an orderid arriving as a boxed long is not an int, so fpid
        /// becomes 0. Columns not listed here, acctid and xml included, go to
        /// setBaseMemberFromSqlValue.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal){
            switch (col.name)
            { // convert from sql types to code types
                case "createdt": if (colVal.value != null && colVal.value is DateTime) this.createDT = (DateTime)colVal.value; else this.createDT = null; break;
                case "duedt": if (colVal.value != null && colVal.value is DateTime) this.dueDt = (DateTime)colVal.value; else this.dueDt = null; break;
                case "orderid": if (colVal.value != null && colVal.value is int) this.fpid = (int)colVal.value; else this.fpid = 0; break;
                case "orderdt": if (colVal.value != null && colVal.value is DateTime) this.orderDt = (DateTime)colVal.value; else this.orderDt = null; break;
                default: this.setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// Deserialization is a no-op for this type.
        /// </summary>
        protected override void deserialize<T>(string xml) { }
        
        #region Comparer
        public class ComparerClasses
        {
            public class CompareOrderId : IComparer<FrameOrder>
            {
                public int Compare(FrameOrder a, FrameOrder b) { return CompareStatic(a, b); }
                /// <summary>
                /// Compares by fpid only. A null argument throws because fpid is read directly.
                /// </summary>
                public static int CompareStatic(FrameOrder a, FrameOrder b) { return a.fpid.CompareTo(b.fpid); }
            }
            public class CompareAcctidAndOrderId : IComparer<FrameOrder>
            {
                public int Compare(FrameOrder a, FrameOrder b) { return CompareStatic(a, b); }
                /// <summary>
                /// Sorts by acctid first and uses fpid only to break ties. For example, (acctid 1,
                /// fpid 9) sorts before (acctid 2, fpid 1).
                /// </summary>
                public static int CompareStatic(FrameOrder a, FrameOrder b) {
                    int comp = NORMETOObject.CompareAcctid().Compare(a, b);
                    if (comp != 0) return comp;
                    return FrameOrder.CompareOrderId().Compare(a, b);
                }
            }
        }
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<FrameOrder> OrderIdComparer = null;
        /// <summary>
        /// Creates the comparer on the first call and returns the same instance afterwards.
        /// </summary>
        public static IComparer<FrameOrder> CompareOrderId()
        {
            if (OrderIdComparer == null) OrderIdComparer = new ComparerClasses.CompareOrderId();
            return OrderIdComparer;
        }
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<FrameOrder> AcctidAndOrderIdComparer = null;
        public static IComparer<FrameOrder> CompareAcctidAndOrderId()
        {
            if (AcctidAndOrderIdComparer == null) AcctidAndOrderIdComparer = new ComparerClasses.CompareAcctidAndOrderId();
            return AcctidAndOrderIdComparer;
        }
        #endregion
    }
}
