using System;

namespace normeto.libs
{
    /// <summary>
    /// A persisted object whose selects, inserts, updates and deletes are written to the audit log.
    /// </summary>
    public interface I_AuditLog_Data
    {
        AuditLog_RecordAction getAuditLog(SqlHandler.SqlActionType sqlActionType, NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection condColl, Object preDataObj, Object postDataObj);

        AuditLog_RecordAction getAuditLogForMultiSelect(SqlQueryConditionCollection condColl);
    }
}
