/*
 * Defines the Kno2 message log record as a subclass of the DirectMail base message log that adds
 * no fields of its own, so copying, equality and hashing defer to the base class after type
 * checks. It differs from the base only in its table name and in binding the base's generic list
 * container and SQL handler to itself. Its SQL column list is the base list copied into a new list
 * and sorted, built once under a lock and then shared by every instance.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using VelteRix;
using normeto.libs.DirectMail_Base;
using normeto.opti.utilities;

namespace normeto.libs.Kno2
{
    [Serializable]
    public class Kno2_Message_Log : DirectMail_Base_Message_Log
    {
        #region Constructor
        public Kno2_Message_Log() : base()
        { }

        public Kno2_Message_Log(long? message_tableNumber, long? message_id, int empid, int acctid, String log_message) : base(message_tableNumber, message_id, empid, acctid, log_message)
        { }
        #endregion
        #region Copy, Clone
        /// <summary>
        /// Sealed entry point for untyped copies. A null or non-Kno2 source is ignored without
        /// error; otherwise the whole object is copied, including its id, as a full clone.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            if (source == null || source is Kno2_Message_Log == false) return;
            Copy(source: (Kno2_Message_Log)source, copyId: true, partialClone: false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || source is Kno2_Message_Log == false) return;
            Copy(source: (Kno2_Message_Log)source, copyId: copyId, partialClone: partialClone);
        }
        /// <summary>
        /// Both untyped overloads route here. It copies nothing beyond what base.Copy copies, so
        /// any field added to this class would not be copied unless it is added to this method.
        /// </summary>
        public virtual void Copy(Kno2_Message_Log source, bool copyId, bool partialClone)
        {
            if (source == null) return;

            base.Copy(source: source, copyId: copyId, partialClone: partialClone);
        }
        #endregion
        #region Hashcode, Equals
        /// <summary>
        /// Delegates to the base hash so it stays consistent with Equals, which also compares only
        /// base state.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(Object obj)
        {
            // A base-class instance that is not a Kno2_Message_Log never compares equal from this
            // side.
            if (obj == null || obj is Kno2_Message_Log == false) return false;
            return Equals(other: (Kno2_Message_Log)obj);
        }
        public bool Equals(Kno2_Message_Log other)
        {
            if (other == null) return false;
            return Equals(a: this, b: other);
        }
        /// <summary>
        /// Two nulls are equal and one null is unequal; otherwise the base static Equals decides.
        /// </summary>
        public static bool Equals(Kno2_Message_Log a, Kno2_Message_Log b)
        {
            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;

            return DirectMail_Base_Message_Log.Equals(a: a, b: b);
        }
        #endregion

        #region Public Members

        #region Table Name
        [XmlIgnore]
        public override string TableName
        {
            get
            {
                return STR_TABLE_NAME;
            }
        }
        public const String STR_TABLE_NAME = "kno2_message_log";
        #endregion

        #region SqlColumnList
        [NonSerialized]
        [XmlIgnore]
        static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        static readonly Object sqlColumnList_lockObj = new Object();
        /// <summary>
        /// Uses double-checked locking. The unlocked check skips the lock once the list is built,
        /// and the locked check stops a thread that waited on the lock from building it again. The
        /// base columns go into a new list before sorting with SqlColumn.CompareName, so the base
        /// list keeps its own order.
        /// </summary>
        [XmlIgnore]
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
                            sqlColumnList.AddRange(DirectMail_Base_Message_Log.SqlColumnListStatic);
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        /// <summary>
        /// Every instance returns the same static list object, so a change to it is seen by all
        /// instances.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                return SqlColumnListStatic;
            }
        }
        [NonSerialized]
        [XmlIgnore]
        static List<SqlColumn> sqlColumnList;
        #endregion
        #endregion

        #region ListContainer
        #region Member
        public class ListContainer : DirectMail_Base_Message_Log.ListContainer<Kno2_Message_Log>
        {
            #region Constructor
            public ListContainer() : base()
            { }
            #endregion
        }
        #endregion
        #endregion

        #region ObjSqlHandler
        #region Member
        public class ObjSqlHandler : DirectMail_Base_Message_Log.ObjSqlHandler<Kno2_Message_Log>
        {
            #region Constructor
            public ObjSqlHandler() : base()
            { }
            #endregion
        }
        #endregion
        #endregion
    }
}
