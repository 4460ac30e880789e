/*
 * Models audit-log rows stored in the tampering_audit_log table, adding an original table number
 * and original id to the inherited record. The column list is built once from the parent's columns
 * plus these two and sorted by name. The SQL hooks use that list: they read the two values from
 * result columns, write them on insert, and add them to id-select conditions. Copy and equality
 * accept only this type and defer to the base for everything else. The record's id string is its
 * original id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs
{
    [Serializable]
    public class AuditLog_RecordAction_Tampering : AuditLog_RecordAction
    {
        public override string TableName { get { return "tampering_audit_log"; } }

        [NonSerialized, XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized, XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        [NonSerialized, XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        /// <summary>
        /// Uses double-checked locking. The flag is rechecked inside the lock so concurrent first
        /// readers build the list only once. The flag is set only after the list is filled and
        /// sorted.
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
                            // Parent columns come first, then the two extra Int64 columns. The
                            // whole list is sorted with CompareName, the same comparer the lookups
                            // below use.
                            sqlColumnList.AddRange(AuditLog_RecordAction.SqlColumnListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                    new SqlColumn("original_table_number", SqlColumn.DataType.Int64),
                                    new SqlColumn("original_id", SqlColumn.DataType.Int64),
                            }));
                            normeto.opti.utilities.ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }
        /// <summary>
        /// Every instance returns the one shared static list, so a change to it is seen by all
        /// instances.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get { return SqlColumnListStatic; }
        }

        public AuditLog_RecordAction_Tampering() : base()
        {
        }

        /// <summary>
        /// Unboxing to long? succeeds for a boxed long or null. Any other boxed type throws
        /// InvalidCastException. Names not matched here fall through to the base mapping.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "original_table_number":
                    originalTableNumber = (long?)colVal.value;
                    break;
                case "original_id":
                    originalId = (long?)colVal.value;
                    break;
                default:
                    base.setMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        /// <summary>
        /// The base is always called with forceAll false, whatever the argument. The two extra
        /// columns are added only for Insert, so other action types never write them.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("original_table_number"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, originalTableNumber)));
                col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("original_id"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, originalId)));
            }
        }
        /// <summary>
        /// Both extra values join the base id conditions even when null, so lookups match on the
        /// original table and id as well.
        /// </summary>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            base.getSqlSelectIdColumnInfo(ref colColl, ref condColl);
            if (condColl == null)
                condColl = new SqlQueryConditionCollection();
            SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("original_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, originalTableNumber)));
            col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("original_id"), SqlColumnListStatic, SqlColumn.CompareName());
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, originalId)));
        }
        /// <summary>
        /// A null source or a source of another type is ignored silently. The one-argument form
        /// copies the id and does a full copy.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is AuditLog_RecordAction_Tampering))
                return;
            Copy((AuditLog_RecordAction_Tampering)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is AuditLog_RecordAction_Tampering))
                return;
            Copy((AuditLog_RecordAction_Tampering)source, copyId, partialClone);
        }
        /// <summary>
        /// No fields are copied at this level; the whole copy is left to the base.
        /// </summary>
        public void Copy(AuditLog_RecordAction_Tampering other, bool copyId, bool partialClone)
        {
            if (other == null)
                return;
            base.Copy(other, copyId, partialClone);
        }
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is AuditLog_RecordAction_Tampering))
                return false;
            return Equals((AuditLog_RecordAction_Tampering)obj);
        }
        public bool Equals(AuditLog_RecordAction_Tampering other)
        {
            if (other == null)
                return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and one null is unequal. The two extra values are compared with
        /// Object.Equals, so two null values count as equal, and only then do the base fields
        /// decide.
        /// </summary>
        public static bool Equals(AuditLog_RecordAction_Tampering a, AuditLog_RecordAction_Tampering b)
        {
            if (a == null && b == null)
                return true;
            else if (a == null && b != null || a != null && b == null)
                return false;
            else if (!Object.Equals(a.originalTableNumber, b.originalTableNumber))
                return false;
            else if (!Object.Equals(a.originalId, b.originalId))
                return false;
            return AuditLog_RecordAction.Equals(a, b);
        }
        /// <summary>
        /// The hash comes from the base alone; the two extra columns do not change it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Reports the original record's id rather than this row's own id.
        /// </summary>
        public override string getIdStr()
        {
            return getOriginalIdStr();
        }
        /// <summary>
        /// Restricts the inherited list container to tampering records and their subtypes.
        /// </summary>
        public class ListContainer2<T> : AuditLog_RecordAction.ListContainer<T> where T : AuditLog_RecordAction_Tampering, new()
        {
            public ListContainer2() : base()
            {
            }
        }
    }
}
