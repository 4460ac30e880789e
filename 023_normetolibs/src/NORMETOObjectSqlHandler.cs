using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs
{
    /// <summary>
    /// Base of the per-class SQL handlers (ObjSqlHandler, ObjectSqlHandler). It holds the database
    /// the handler works on; the derived handlers write their own statements against it.
    /// </summary>
    public class NORMETOObjectSqlHandler<T> where T : NORMETOObject, new()
    {
        protected RensaFen.DatabaseLocation dbLoc = RensaFen.DatabaseLocation.Local;
        protected System.Nullable<NORMETO_SSH_DB.ExternalDB> externalDb = null;
        protected string customTableName = null;

        /// <summary>
        /// The local database and T's own table.
        /// </summary>
        public NORMETOObjectSqlHandler() : this(RensaFen.DatabaseLocation.Local, null)
        {
        }
        /// <summary>
        /// A null or empty customTableName means T's own table is used.
        /// </summary>
        public NORMETOObjectSqlHandler(RensaFen.DatabaseLocation dbLoc, System.Nullable<NORMETO_SSH_DB.ExternalDB> externalDb = null, string customTableName = null)
        {
            this.dbLoc = dbLoc;
            this.externalDb = externalDb;
            this.customTableName = customTableName;
        }

        /// <summary>
        /// customTableName when set, otherwise T's own table.
        /// </summary>
        protected string getTableName()
        {
            if (!String.IsNullOrEmpty(customTableName))
                return customTableName;
            return new T().TableName;
        }

        /// <summary>
        /// Sets valueSetColl on every row that matches queryCondColl. auditLog may be null.
        /// Returns false when the statement can't be built or doesn't run.
        /// </summary>
        protected bool update(AuditLog_RecordAction auditLog, SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection queryCondColl)
        {
            SqlQueryOutput sqlOutput = SqlHandler.createUpdateStatement(getTableName(), null, null, valueSetColl, queryCondColl);
            if (sqlOutput == null || !sqlOutput.success)
                return false;
            sqlOutput = SqlHandler.runStatment(auditLog, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Update, null,
                valueSetColl, sqlOutput.tableWrapList);
            return sqlOutput != null && sqlOutput.success;
        }

        /// <summary>
        /// The same update, on the table with this number (an object's sourceTableNumber).
        /// </summary>
        protected bool update(long tableNumber, SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection queryCondColl)
        {
            SqlQueryOutput sqlOutput = SqlHandler.createUpdateStatement(getTableName(), tableNumber, null, valueSetColl, queryCondColl);
            if (sqlOutput == null || !sqlOutput.success)
                return false;
            sqlOutput = SqlHandler.runStatment(null, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Update, null,
                valueSetColl, sqlOutput.tableWrapList);
            return sqlOutput != null && sqlOutput.success;
        }

        /// <summary>
        /// Reads colColl from the rows that match queryCondColl. Returns null when the statement
        /// can't be built.
        /// </summary>
        protected SqlQueryOutput select(SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, ThreadWrapper bwWrap)
        {
            SqlQueryOutput sqlOutput = SqlHandler.createSelectStatement(getTableName(), null, null, null, dbLoc, externalDb, colColl, queryCondColl);
            if (sqlOutput == null || !sqlOutput.success || sqlOutput.ignoreTables)
                return null;
            return SqlHandler.runStatment(null, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Select, colColl,
                queryCondColl, sqlOutput.tableWrapList, bwWrap);
        }

        /// <summary>
        /// The same read from the numbered table of a split table.
        /// </summary>
        protected SqlQueryOutput select(SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, long tableNumber)
        {
            return select(colColl, queryCondColl, (long?)tableNumber, null);
        }

        protected SqlQueryOutput select(SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, long? tableNumber, ThreadWrapper bwWrap)
        {
            SqlQueryOutput sqlOutput = SqlHandler.createSelectStatement(getTableName(), tableNumber, null, null, dbLoc, externalDb, colColl, queryCondColl);
            if (sqlOutput == null || !sqlOutput.success || sqlOutput.ignoreTables)
                return null;
            return SqlHandler.runStatment(null, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Select, colColl,
                queryCondColl, sqlOutput.tableWrapList, bwWrap);
        }

        /// <summary>
        /// Reads colColl with a query built elsewhere, from the table the identifier names.
        /// </summary>
        protected SqlQueryOutput select(SqlTableIdentifier tableIdentifier, SqlColumnCollection colColl, string query, ThreadWrapper bwWrap)
        {
            SqlQueryOutput sqlOutput = SqlHandler.createSelectStatement(new List<SqlTableIdentifier> { tableIdentifier }, null, dbLoc, externalDb, colColl, query);
            if (sqlOutput == null || !sqlOutput.success || sqlOutput.ignoreTables)
                return null;
            return SqlHandler.runStatment(null, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Select, colColl,
                null, sqlOutput.tableWrapList, bwWrap);
        }

        /// <summary>
        /// Deletes the matching rows of the numbered table of a split table.
        /// </summary>
        protected bool delete(long tableNumber, SqlQueryConditionCollection queryCondColl, out int rowsAffected)
        {
            rowsAffected = 0;
            SqlQueryOutput sqlOutput = SqlHandler.createDeleteStatement(getTableName(), tableNumber, null, queryCondColl);
            if (sqlOutput == null || !sqlOutput.success)
                return false;
            sqlOutput = SqlHandler.runStatment(null, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Delete, sqlOutput.tableWrapList);
            if (sqlOutput == null)
                return false;
            rowsAffected = sqlOutput.rowsAffected;
            return sqlOutput.success;
        }

        /// <summary>
        /// Deletes every row that matches queryCondColl; rowsAffected tells how many. auditLog may
        /// be null.
        /// </summary>
        protected bool delete(AuditLog_RecordAction auditLog, SqlQueryConditionCollection queryCondColl, out int rowsAffected)
        {
            rowsAffected = 0;
            SqlQueryOutput sqlOutput = SqlHandler.createDeleteStatement(getTableName(), null, null, queryCondColl);
            if (sqlOutput == null || !sqlOutput.success)
                return false;
            sqlOutput = SqlHandler.runStatment(auditLog, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Delete, sqlOutput.tableWrapList);
            if (sqlOutput == null)
                return false;
            rowsAffected = sqlOutput.rowsAffected;
            return sqlOutput.success;
        }
    }
}
