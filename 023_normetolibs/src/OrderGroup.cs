/*
 * Binds the group record to the order_groups table and adds the parts specific to that table: a
 * typed list container, a narrower lookup for reading back an inserted row, static delete and
 * check helpers for list items, and audit-log records. The column list, row mapping, equality and
 * copying all come from ItemizedGroup.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.opti.utilities;
using System;


namespace normeto.libs
{
  [Serializable]
  public class OrderGroup : ItemizedGroup, I_AuditLog_Data 
  {
    #region ListContainer
    /// <summary>
    /// Closes the generic container over OrderGroup so its select builds OrderGroup objects.
    /// </summary>
    public class ListContainer : ItemizedGroup.ListContainer<OrderGroup>
    {
      // don't allow instantiation of ListContainer object w/ nondefault 
      // constructor because of possible default CommonListInfo conflicts
    }
    #endregion

    #region TableName
    public override sealed string TableName { get { return "order_groups"; } }
    #endregion
    #region getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
    /// <summary>
    /// Finds the newly inserted row by insert GUID and order_num only, unlike the base version,
    /// which also matches acctid, lab and the placer and filler numbers.
    /// </summary>
    public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
    {
      colColl = new SqlColumnCollection();
      SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
      colColl.setColumn(col);
      condColl = new SqlQueryConditionCollection();
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));
      col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("order_num"), SqlColumnListStatic, SqlColumn.CompareName());
      condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, orderName)));
    }
    #endregion

    #region class methods
    /// <summary>
    /// Ignores null and non-OrderGroup items; otherwise deletes the row under the OrderGroup data
    /// view type.
    /// </summary>
    public static void delete(IUserListItem item)
    {
      if (item == null || !(item is OrderGroup))
        return;
      OrderGroup profileItem = (OrderGroup)item;
      profileItem.sqlDelete(NORMETOAdmin.DataViewType.OrderGroup);
    }
    /// <summary>
    /// Re-reads the group from the database; when outsideSave reports Deleted, it sets
    /// outsideDelete and shows a warning box. outsideDelete stays false for null items and for
    /// other item types.
    /// </summary>
    public static void check(IUserListItem item, out bool outsideDelete)
    {
      outsideDelete = false;
      if (item == null || !(item is OrderGroup))
        return;
      OrderGroup profileItem = (OrderGroup)item;
      profileItem.sqlSelect<OrderGroup>();
      if (profileItem.outsideSave.Equals(OutsideSave.Deleted))
      {
        outsideDelete = true;
        CustomMessageBox.ShowBox("Warning", "This Order Group has been deleted.", true);
      }
    }
    #endregion

    #region I_AuditLog_Data implementation
    /// <summary>
    /// Returns null when audit logging is disabled. Otherwise it fills in the type fields, then the
    /// object's own details, then the action details, in that order, and returns the record.
    /// </summary>
    public AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType, NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection condColl, object preDataObj, object postDataObj)
    {
      if (!AuditLog_Status.auditLogIsEnabled())
        return null;
      AuditLog_RecordAction rAction = new AuditLog_RecordAction(true);
      rAction.dataType = NORMETOAdmin.DataType.OrderGroup;
      rAction.dataViewType = dataViewType;
      this.setAuditLog(rAction);
      setAuditLog(rAction, sqlActionType, condColl, preDataObj, postDataObj);
      return rAction;
    }
    /// <summary>
    /// Follows the same null rule for multi-row selects; no dataViewType is set, and only condColl
    /// is passed on.
    /// </summary>
    public AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl)
    {
      if (!AuditLog_Status.auditLogIsEnabled())
        return null;
      AuditLog_RecordAction rAction = new AuditLog_RecordAction(true);
      rAction.dataType = NORMETOAdmin.DataType.OrderGroup;
      setAuditLogForMultiSelect(rAction, condColl);
      return rAction;
    }
    #endregion
  }
}
