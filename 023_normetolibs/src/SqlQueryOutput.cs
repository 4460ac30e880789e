/*
 * Carries the result of a SQL call: a success flag, the tables returned, rows affected, row
 * values, a table number and audit log records. The constructors set only success and the table
 * list; callers fill the other fields.
 */
using System.Collections.Generic;
namespace normeto.libs
{
    public class SqlQueryOutput
    {
        public bool success;
        public bool ignoreTables;
        public List<SqlTableWrapper> tableWrapList;
        public int rowsAffected;
        public RowValueCollection rowValColl;
        public long? tableNumber;
        public List<AuditLog_RecordAction> auditLogList;
        public List<AuditLog_RecordAction.AddWrapper> alAddWrapList;

        /// <summary>
        /// A failed output with an empty table list.
        /// </summary>
        public SqlQueryOutput() : this(false)
        {
        }
        public SqlQueryOutput(bool success) : this(success, new List<SqlTableWrapper>())
        {
        }
        public SqlQueryOutput(bool success, SqlTableWrapper sqlStatementWrap)
        {
            this.success = success;
            // Wraps the single table in a new one-element list; a null argument gives a list
            // holding one null.
            this.tableWrapList = new List<SqlTableWrapper>(new SqlTableWrapper[] { sqlStatementWrap });
        }
        public SqlQueryOutput(bool success, List<SqlTableWrapper> sqlStatementList)
        {
            this.success = success;
            this.tableWrapList = sqlStatementList;
        }
    }
}
