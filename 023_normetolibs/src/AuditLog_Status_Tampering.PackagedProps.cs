/*
 * Maps audit-log status rows of the "tampering_audit_log_status" table onto objects that add two
 * Int64 fields, an original table number and an original id, to the columns of AuditLog_Status. A
 * static column list is built once from the base columns plus these two and kept sorted by name,
 * so lookups by name can search it with the same comparer. Reading a row routes each column
 * through setMemberFromSqlValue, while inserts and id-based selects append both fields as
 * conditions after the base has added its own. Copy and Equals handle the two fields and then hand
 * off to the base class.
 */
using System;
namespace normeto.libs
{
	[System.Serializable]
	public partial class AuditLog_Status_Tampering : AuditLog_Status
	{
		// SQL ##### Package =====
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static System.Collections.Generic.List<normeto.libs.SqlColumn> sqlColumnList;
		public override string TableName
		{
			get { return "tampering_audit_log_status"; }
		}
		[System.Xml.Serialization.XmlIgnore]
		public static System.Collections.Generic.List<normeto.libs.SqlColumn> SqlColumnListStatic
		{
			get
			{
				// The flag is checked once without the lock to skip locking after setup, and again
				// inside it so only one thread builds the list.
				if (!sqlColumnList_isInit)
				{
					lock (sqlColumnList_lockObj)
					{
						if (!sqlColumnList_isInit)
						{
							sqlColumnList = new System.Collections.Generic.List<normeto.libs.SqlColumn>();
							// Base columns come first; the sort below then orders the combined
							// list by name.
							sqlColumnList.AddRange(AuditLog_Status.SqlColumnListStatic);
							sqlColumnList.AddRange(new System.Collections.Generic.List<normeto.libs.SqlColumn>(
								new normeto.libs.SqlColumn[] {
									
									new normeto.libs.SqlColumn("original_table_number", normeto.libs.SqlColumn.DataType.Int64),
									
									new normeto.libs.SqlColumn("original_id", normeto.libs.SqlColumn.DataType.Int64),
									
								}));
							normeto.opti.utilities.ValneVo.Sort<normeto.libs.SqlColumn>(ref sqlColumnList, normeto.libs.SqlColumn.CompareName());
							// will have been sorted, but we pick up anything directly added above and make sure it's in alphabetical order.
							
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public override System.Collections.Generic.List<normeto.libs.SqlColumn> SqlColumnList
		{
			get { return SqlColumnListStatic; }
		}
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static bool sqlColumnList_isInit = false;
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static readonly object sqlColumnList_lockObj = new object();
		public AuditLog_Status_Tampering()
		{
		}
		// ===== SQL
		
		public override void setMemberFromSqlValue(normeto.libs.SqlColumn col, normeto.libs.SqlColumnValue colVal)
		{
			switch (col.name)
			{
				
				case "original_table_number":
					// The nullable cast turns a null column value into null; a boxed value of any
					// type other than Int64 makes the cast throw.
					originalTableNumber = (System.Int64?) colVal.value;
					break;
				
				case "original_id":
					originalId = (System.Int64?) colVal.value;
					break;
				
				// Any column not named above, including every base column, is handled by the base
				// class.
				default:
					base.setMemberFromSqlValue(col, colVal);
					break;
			}
		}
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref normeto.libs.SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
			// The base adds its own columns first, with forceAll passed as false; this class then
			// appends its two columns only for an Insert.
			base.getDerivedSqlValues(sqlActionType, ref queryCondColl, false, idNotIncluded);
			if (queryCondColl == null)
				queryCondColl = new normeto.libs.SqlQueryConditionCollection();
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
			{
				// The column object is looked up by name in the sorted list, so the condition
				// carries the column's declared Int64 type.
				normeto.libs.SqlColumn c = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<normeto.libs.SqlColumn>(
					new normeto.libs.SqlColumn("original_table_number"), SqlColumnList, normeto.libs.SqlColumn.CompareName());
				queryCondColl.setColumn(new normeto.libs.SqlQueryCondition(new normeto.libs.SqlColumnValue(c, originalTableNumber)));
				c = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<normeto.libs.SqlColumn>(
					new normeto.libs.SqlColumn("original_id"), SqlColumnList, normeto.libs.SqlColumn.CompareName());
				queryCondColl.setColumn(new normeto.libs.SqlQueryCondition(new normeto.libs.SqlColumnValue(c, originalId)));
			}
		}
		public override void getSqlSelectIdColumnInfo(ref normeto.libs.SqlColumnCollection colColl,
			ref normeto.libs.SqlQueryConditionCollection condColl)
		{
			// Both fields are appended after the base id conditions, so a select matches on the
			// base id plus the original table number and original id.
			base.getSqlSelectIdColumnInfo(ref colColl, ref condColl);
			if (condColl == null)
				condColl = new normeto.libs.SqlQueryConditionCollection();
			normeto.libs.SqlColumn a = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<normeto.libs.SqlColumn>(
				new normeto.libs.SqlColumn("original_table_number"), SqlColumnListStatic, normeto.libs.SqlColumn.CompareName());
			condColl.setColumn(new normeto.libs.SqlQueryCondition(new normeto.libs.SqlColumnValue(a, originalTableNumber)));
			a = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<normeto.libs.SqlColumn>(
				new normeto.libs.SqlColumn("original_id"), SqlColumnListStatic, normeto.libs.SqlColumn.CompareName());
			condColl.setColumn(new normeto.libs.SqlQueryCondition(new normeto.libs.SqlColumnValue(a, originalId)));
		}
		
		
		
		public override void Copy(normeto.libs.NORMETOObject source)
		{
			// A null source or one of another type is ignored and leaves this object unchanged.
			if (source == null || !(source is AuditLog_Status_Tampering))
				return;
			// The one-argument form always copies the id and does a full rather than a partial
			// copy.
			Copy((AuditLog_Status_Tampering)source, true, false);
		}
		public override void Copy(normeto.libs.NORMETOObject source, bool copyId, bool partialClone)
		{
			if (source == null || !(source is AuditLog_Status_Tampering))
				return;
			Copy((AuditLog_Status_Tampering)source, copyId, partialClone);
		}
		public void Copy(AuditLog_Status_Tampering other, bool copyId, bool partialClone)
		{
			if (other == null)
				return;
			
			
				// These two fields are copied whatever copyId and partialClone say; only the base
				// copy uses those flags.
				originalTableNumber = other.originalTableNumber;
				originalId = other.originalId;
			
			base.Copy((AuditLog_Status)other, copyId, partialClone);
		}
		
		public override bool Equals(object obj)
		{
			if(obj == null || !(obj is AuditLog_Status_Tampering))
				return false;
			return Equals((AuditLog_Status_Tampering) obj);
		}
		public bool Equals(AuditLog_Status_Tampering other)
		{
			if (other == null)
				return false;
			return Equals(this, other);
		}
		public static bool Equals(AuditLog_Status_Tampering a, AuditLog_Status_Tampering b)
		{
			// Two nulls count as equal and exactly one null as unequal; the two fields are then
			// compared before the base members.
			if (a is  null && b is  null)
				return true;
			else if ((a is null && !(b is null)) || (!(a is null) && b is  null))
				return false;
			else if (!object.Equals(a.originalTableNumber, b.originalTableNumber))
				return false;
			else if (!object.Equals(a.originalId, b.originalId))
				return false;
			return AuditLog_Status.Equals((AuditLog_Status)a, (AuditLog_Status)b); // calls equals for members of current base
		}
		
		public override int GetHashCode()
		{
			unchecked
			{
				// The hash comes only from the base, so objects that Equals treats as equal, which
				// also requires equal base members, share a hash code.
				int hash = base.GetHashCode();
				return hash;
			}
		}
		
		
		
		
		
		
		
		// ===== Package
		
		
		// ========== UniqueIdObject ==========
		
		public override string getIdStr()
		{
			// The id string comes from getOriginalIdStr.
			return getOriginalIdStr();
		}
		
		public class ListContainer2<T> : AuditLog_Status.ListContainer<T>
			where T : AuditLog_Status_Tampering, new()
		{
		}
	}
}
