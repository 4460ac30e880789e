using System;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs
{
  public partial class AuditLog_RecordAction : AuditLog_Base
  {
    #region column names
    // Column names of the audit_log table, for ListContainer<T>.getAndCheckSqlColumn.
    public const string actionTypeStatic = "action_type";
    public const string backedUpIdStatic = "backed_up_id";
    public const string backedUpSqlInsertGuidStatic = "backed_up_sql_insert_guid";
    public const string backedUpTableTypeNameOrTableNumberStatic = "backed_up_table_type_name_or_table_number";
    public const string backedUpTableTypeOrTableNumberStatic = "backed_up_table_type_or_table_number";
    public const string computerNameStatic = "computer_name";
    public const string connectedUserIdStatic = "connected_user_id";
    public const string connectedUserTypeStatic = "connected_user_type";
    public const string dataCleanupVersionNumberStatic = "data_cleanup_version_number";
    public const string dataZippedStatic = "data_zipped";
    public const string dateTimeOffsetStatic = "date_time_offset";
    public const string extraStatic = "extra";
    public const string hashStatic = "hash";
    public const string idStatic = "id";
    public const string incrementCountStatic = "increment_count";
    public const string ipStatic = "ip";
    public const string mainUserIdStatic = "main_user_id";
    public const string mainUserTypeStatic = "main_user_type";
    public const string methodNameStatic = "method_name";
    public const string objectIdStatic = "object_id";
    public const string objectTableTypeStatic = "object_table_type";
    public const string patientIdStatic = "patient_id";
    public const string patientSqlInsertGuidStatic = "patient_sql_insert_guid";
    public const string patientTableTypeNameOrTableNumberStatic = "patient_table_type_name_or_table_number";
    public const string patientTableTypeOrTableNumberStatic = "patient_table_type_or_table_number";
    public const string postDataDiffStatic = "post_data_diff";
    public const string postDataStatic = "post_data";
    public const string preDataDiffStatic = "pre_data_diff";
    public const string preDataStatic = "pre_data";
    public const string prevIdStatic = "prev_id";
    public const string prevTableNumberStatic = "prev_table_number";
    public const string recordIdStatic = "record_id";
    public const string recordSqlInsertGuidStatic = "record_sql_insert_guid";
    public const string recordTableTypeNameOrTableNumberStatic = "record_table_type_name_or_table_number";
    public const string recordTableTypeOrTableNumberStatic = "record_table_type_or_table_number";
    public const string relatedIdListStatic = "related_id_list";
    public const string relatedSqlInsertGuidListStatic = "related_sql_insert_guid_list";
    public const string relatedTableNameListStatic = "related_table_name_list";
    public const string relatedTableNumberListStatic = "related_table_number_list";
    public const string sqlInsertGuidStatic = "insert_guid";
    public const string timestampDataTypeStatic = "timestamp_data_type";
    public const string timestampIdStatic = "timestamp_id";
    public const string transactionGroupIdStatic = "transaction_group_id";
    #endregion

    public partial class ListContainer<T> where T : AuditLog_RecordAction, new()
    {
      /// <summary>
      /// Returns the column of SqlColumnListStatic with the given name. A name the table does
      /// not have throws, so a select never runs with a missing column.
      /// </summary>
      public static SqlColumn getAndCheckSqlColumn(string columnName)
      {
        SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn(columnName), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
        if (col == null)
        {
          throw new Exception(NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: audit_log has no column " + columnName);
        }
        return col;
      }
    }
  }
}
