/*
 * Result group record stored in the result_groups table, with list support through its nested
 * ListContainer. It supplies the columns and conditions used to select its identifying row, and
 * helpers for user-list items: one deletes a result group, the other reloads it and reports
 * whether it was deleted outside this instance. It builds audit-log entries only while auditing is
 * enabled, and returns null otherwise.
 */
using normeto.opti.utilities;
using System;

namespace normeto.libs
{
	[Serializable]
	public class ResultGroup : ItemizedGroup, I_AuditLog_Data
	{
		#region "Structors"
		#region Sub Classes
		public class ListContainer : ListContainer<ResultGroup>
		{
			public ListContainer() : base() { }
		}
		#endregion

		public ResultGroup() : base() { }
		#endregion

		#region "SQL Query Functions"
		/// <summary>
		/// Replaces both collections passed in. It selects the id and the created and last-modified
		/// times, and matches the row by insert_guid equal to sqlInsertGuid and order_num equal to
		/// orderName. Each column is looked up by name in SqlColumnListStatic.
		/// </summary>
		public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
		{
			colColl = new SqlColumnCollection();
			SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
			colColl.setColumn(col);
			col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
			colColl.setColumn(col);
			col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_modified_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
			colColl.setColumn(col);
			condColl = new SqlQueryConditionCollection();
			col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));
			col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("order_num"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, orderName)));
		}
		#endregion

		#region Audit Log
		#region "Static Functions"
		/// <summary>
		/// Null items and items of any other type are ignored silently.
		/// </summary>
		public static void delete(IUserListItem item)
		{
			if (item == null || !(item is ResultGroup)) return;
			ResultGroup rg = (ResultGroup)item;
			rg.sqlDelete(NORMETOAdmin.DataViewType.ResultGroup);
		}

		/// <summary>
		/// outsideDelete is false on every path except a reload that finds the record marked
		/// Deleted. In that case the flag is set and a warning box is shown.
		/// </summary>
		public static void check(IUserListItem item, out bool outsideDelete)
		{
			outsideDelete = false;
			if (item == null || !(item is ResultGroup)) return;
			ResultGroup rg = (ResultGroup)item;
			// Reloads this instance from the database, which refreshes outsideSave before it is
			// tested.
			rg.sqlSelect<ResultGroup>();
			if (rg.outsideSave.Equals(OutsideSave.Deleted))
			{
				outsideDelete = true;
				CustomMessageBox.ShowBox("Warning", "This Result Group has been deleted.", true);
			}
		}
		#endregion

		/// <summary>
		/// Returns null when auditing is disabled. Otherwise the first setAuditLog call fills the
		/// common entry fields, and the second adds the action, the conditions and the before/after
		/// objects.
		/// </summary>
		public AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType, NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection condColl, Object preDataObj, Object postDataObj)
		{
			if (!AuditLog_Status.auditLogIsEnabled()) return null;
			AuditLog_RecordAction alRecAct = new AuditLog_RecordAction(true);
			alRecAct.dataType = NORMETOAdmin.DataType.ResultGroup;
			alRecAct.dataViewType = dataViewType;
			setAuditLog(alRecAct);
			setAuditLog(alRecAct, sqlActionType, condColl, preDataObj, postDataObj);
			return alRecAct;
		}

		/// <summary>
		/// Like getAuditLog, but it records only the data type and the query conditions, with no
		/// view type or before/after data.
		/// </summary>
		public AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl)
		{
			if (!AuditLog_Status.auditLogIsEnabled()) return null;
			AuditLog_RecordAction alRecAct = new AuditLog_RecordAction(true);
			alRecAct.dataType = NORMETOAdmin.DataType.ResultGroup;
			setAuditLogForMultiSelect(alRecAct, condColl);
			return alRecAct;
		}
		#endregion

		/// <summary>
		/// Sealed, so subclasses of ResultGroup cannot point to another table.
		/// </summary>
		public sealed override string TableName
		{
			get { return "result_groups"; }
		}
	}
}
