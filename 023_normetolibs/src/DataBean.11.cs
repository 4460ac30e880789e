/*
 * Reads and writes HL7 entity rows, and runs a few one-off MySQL administration statements,
 * through the shared SqlHandler main database handler. The HL7 paths first resolve three settings
 * from the requested DatabaseLocation and the global app info: the table name, the optional
 * external database and the FID type. These settings are passed together into SqlHandler's
 * create-statement and runStatment calls. Insert and update catch MySQL exceptions from either
 * client library and can retry the insert into another table, or move a row by inserting a copy
 * and deleting the original. The typed select methods at the end all delegate to the general
 * hl7EntitySelect and convert each returned base entity into its subtype.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Returns null for null input, so callers concatenating the result into SQL get an empty
        /// segment rather than an exception.
        /// </summary>
        private static string escapeSqlValue(string value)
        {
            return value == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Sets the root password from NORMETOAdmin.RootPassword and returns true only when the
        /// update reports a result of exactly 1.
        /// </summary>
        public bool changeRootPassword()
        {
            //Mysql 5.7 Syntax Change
            int updateResult = SqlHandler.MainDatabaseHandler().runUpdate("UPDATE mysql.user SET Password=PASSWORD('" + escapeSqlValue(NORMETOAdmin.RootPassword) + "') WHERE User='root'; FLUSH PRIVILEGES;", false);
            // The first statement targets the Password column; on any other result the same
            // statement is tried against authentication_string, the column the 5.7 syntax note
            // refers to.
            if (updateResult != 1)
                updateResult = SqlHandler.MainDatabaseHandler().runUpdate("UPDATE mysql.user SET authentication_string=PASSWORD('" + escapeSqlValue(NORMETOAdmin.RootPassword) + "') WHERE User='root'; FLUSH PRIVILEGES;", false);
            return updateResult == 1;
        }

        /// <summary>
        /// Builds one multi-statement string and runs it in a single runUpdate call; an empty or
        /// null version returns false before anything is sent.
        /// </summary>
        public bool createUserWithPrivileges(string dbName, string userid, string password, bool ssl, bool createUser, string mysqlVersion)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(mysqlversion))
            {
                return false;
            }
            // Only the user id and password pass through escapeSqlValue; dbName is concatenated as
            // given.
            string safeUserid = escapeSqlValue(userid);
            string safePassword = escapeSqlValue(password);
            //Mysql 5.7 Syntax Change
            if (mysqlversion[0].Equals('5'))
            {
                // For a version whose first character is '5' with createUser and ssl true, user
                // "app" on "db1" yields CREATE USER 'app' IDENTIFIED BY '...'; then GRANT ALL
                // PRIVILEGES ON db1.* TO 'app' REQUIRE SSL; then UPDATE mysql.user SET ssl_type =
                // 'ANY' WHERE user = 'app';.
                if (createUser)
                    sb.Append("CREATE USER '" + safeUserid + "' IDENTIFIED BY '" + safePassword + "';");
                sb.Append("GRANT ALL PRIVILEGES ON " + dbName + ".* TO '" + safeUserid + "'");
                if (ssl)
                    sb.Append(" REQUIRE SSL");
                sb.Append(";");
                if (ssl)
                    sb.Append("UPDATE mysql.user SET ssl_type = 'ANY' WHERE user = '" + safeUserid + "';");
            }
            else
            {
                // Any other version folds user creation into the GRANT through IDENTIFIED BY, and
                // the ssl flag is not used in this branch.
                sb.Append("GRANT ALL ON " + dbName + ".* TO '" + safeUserid + "'");
                if (createUser)
                    sb.Append(" IDENTIFIED BY '" + safePassword + "'");
                sb.Append(";");
            }
            bool exceptionOccurred = false;
            int r = SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false, out exceptionOccurred);

            // Success depends only on whether runUpdate flagged an exception; the affected-row
            // count in r is not checked.
            return !exceptionOccurred;
        }
        /// <summary>
        /// Adds the updated tinyint column with default 0 to cpmupdates, and reports false only
        /// when runUpdate flags an exception.
        /// </summary>
        public bool addUpdated()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ALTER TABLE cpmupdates ADD updated tinyint(1) DEFAULT 0;");
            bool exceptionOccurred = false;
            int r = SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false, out exceptionOccurred);

            return !exceptionOccurred;
        }


        /// <summary>
        /// tableName2 is chosen only when the caller asks for the Web location and the app config
        /// is ExclusiveLocalSimulation; every other combination uses tableName.
        /// </summary>
        public static string hl7EntityGetTableName(RensaFen.DatabaseLocation dbLoc)
        {
            if (dbLoc.Equals(RensaFen.DatabaseLocation.Web) && RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
                return HL7BaseEntity.tableName2;
            return HL7BaseEntity.tableName;
        }

        /// <summary>
        /// Local gives null. Web gives null when the app itself runs on Web with LocalWebDb equal
        /// to 4, or under ExclusiveLocalSimulation. Otherwise Web gives HieDB or PatientPortal
        /// according to UseHieWebDatabase_hl7Tables. Any other location throws.
        /// </summary>
        public static ExternalDB? getHieExternalDb(RensaFen.DatabaseLocation dbLoc)
        {
            if (dbLoc.Equals(RensaFen.DatabaseLocation.Local))
                return null;
            else if (dbLoc.Equals(RensaFen.DatabaseLocation.Web))
            {
                if ((RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Web) && RensaFen.getAppInfo().LocalWebDb.HasValue &&
                    RensaFen.getAppInfo().LocalWebDb.Equals(4)) || RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
                    return null;
                if (RensaFen.getAppInfo().UseHieWebDatabase_hl7Tables)
                    return ExternalDB.HieDB;
                else
                    return ExternalDB.PatientPortal;
            }
            else
                throw new Exception();
        }

        /// <summary>
        /// HL7Entity2_Count is returned only under ExclusiveLocalSimulation, and even then not when
        /// both the app DbLoc and the requested dbLoc are Local. For example, app Web with config
        /// ExclusiveLocalSimulation gives HL7Entity2_Count for either dbLoc.
        /// </summary>
        public static NORMETOAdmin.INI_FID_Types getFidType(RensaFen.DatabaseLocation dbLoc)
        {
            if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local))
            {
                if (dbLoc.Equals(RensaFen.DatabaseLocation.Local))
                    return NORMETOAdmin.INI_FID_Types.HL7Entity_Count;
                else
                {
                    if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
                        return NORMETOAdmin.INI_FID_Types.HL7Entity2_Count;
                    else
                        return NORMETOAdmin.INI_FID_Types.HL7Entity_Count;
                }
            }
            else
            {
                if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
                    return NORMETOAdmin.INI_FID_Types.HL7Entity2_Count;
                else
                    return NORMETOAdmin.INI_FID_Types.HL7Entity_Count;
            }
        }

        /// <summary>
        /// Fills hl7EntityList and returns true only when at least one row came back. A false
        /// result can mean that no rows matched, that SqlHandler flagged the tables to be ignored,
        /// or that runStatment returned null. A failed statement build throws instead.
        /// </summary>
        public bool hl7EntitySelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, bool? orderTablesDesc, int? limit, HL7BaseEntity hl7Entity, SqlColumnCollection colColl, 
            SqlQueryConditionCollection queryCondColl, bool data, out List<HL7BaseEntity> hl7EntityList)
        {
            // The out list stays null on every early false return, so callers must test the return
            // value before using it.
            hl7EntityList = null;
            //Error if something went wrong
            if (hl7Entity == null)
                throw new Exception();
            //If trying to retrieve rows from all tables but we already know which table
            //to be looking in
            if (selectFromAllTbls && hl7Entity.id.HasValue && hl7Entity.tableIndex.HasValue)
                selectFromAllTbls = false;
            //Retrieve base and subclass table names and values
            HL7BaseEntity.getBaseSelectColumnColl(dbLoc, ref colColl);
            // Base select columns are added before the subclass columns, so both end up in the
            // same collection.
            hl7Entity.getSelectColumnColl(dbLoc, ref colColl, data);
            bool uniqueValue = true;
            // uniqueValue from the base conditions is passed on to the subclass so it can decide
            // which extra conditions to add.
            hl7Entity.getBaseColumnNamesAndValues(SqlHandler.SqlActionType.Select, dbLoc, ref queryCondColl, out uniqueValue);
            hl7Entity.getSubColumnNamesAndValues(SqlHandler.SqlActionType.Select, dbLoc, ref queryCondColl, uniqueValue, data);
            string tableName = hl7EntityGetTableName(dbLoc);
            ExternalDB? eDb = getHieExternalDb(dbLoc);
            //Set limit if necessary
            if (limit != null && limit > 0)
                queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.Limit, null, "[LIMIT_VALUE]"));
            //Set forceIndex if necessary
            if ((eDb.HasValue && eDb.Value.Equals(ExternalDB.HieDB)) || (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Web) &&
                    RensaFen.getAppInfo().LocalWebDb.HasValue && RensaFen.getAppInfo().LocalWebDb.Equals(4)))
            {
                // Picks the HieDB index that best matches the collected conditions; when none
                // matches, no ForceIndex condition is added and the statement runs without a hint.
                int? indexEnumInt = SqlTableIndex.getBestMatchFromList_indexEnumInt(HL7BaseEntity.SqlTableIndexList_HieWebDb, queryCondColl);
                if (indexEnumInt.HasValue)
                    queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(
                        (HL7BaseEntity.Indexes_HieWebDb)indexEnumInt.Value)), (List<int?>)null);
            }
            //If selecting from all tables get the list of valid tables before building the
            //select statement
            if (!selectFromAllTbls)
            {
                // An entity without a tableIndex is searched in table 0 in this single-table
                // branch.
                long tableIndex = 0;
                if (hl7Entity.tableIndex.HasValue)
                    tableIndex = hl7Entity.tableIndex.Value;
                SqlQueryOutput output = SqlHandler.createSelectStatement(tableName, tableIndex, getFidType(dbLoc), orderTablesDesc, dbLoc, 
                    eDb, colColl, queryCondColl);
                // ignoreTables is a normal "nothing to query" outcome and returns false, unlike a
                // failed build, which throws.
                if (output.ignoreTables)
                    return false;
                if (!output.success)
                    throw new Exception();
                output = SqlHandler.runStatment(auditLog: null, admin: NORMETOAdmin.Admin, dbLoc: dbLoc, externalDb: eDb,
                    sqlActionType: SqlHandler.SqlActionType.Select, colColl: colColl, queryCondColl: queryCondColl, 
                    sqlWrapList: output.tableWrapList, limit: limit, tablesDesc: false, bwWrap: null);
                // runStatment replaces output, so a null result leaves hl7EntityList null and the
                // method returns false.
                if (output != null)
                    HL7BaseEntity.getListFromRowValColl(output.rowValColl, out hl7EntityList);
            }
            else
            {
                // Passing a null table index lets createSelectStatement span every table it finds
                // valid, with orderTablesDesc controlling the table order.
                SqlQueryOutput output = SqlHandler.createSelectStatement(tableName, null, getFidType(dbLoc), orderTablesDesc, dbLoc, eDb, colColl, queryCondColl);
                if (output.ignoreTables)
                    return false;
                if (!output.success)
                    throw new Exception();
                output = SqlHandler.runStatment(auditLog: null, admin: NORMETOAdmin.Admin, dbLoc: dbLoc, externalDb: eDb, sqlActionType: SqlHandler.SqlActionType.Select,
                    colColl: colColl, queryCondColl: queryCondColl, sqlWrapList: output.tableWrapList, limit: limit, tablesDesc: false, bwWrap: null);
                if (output != null)
                    HL7BaseEntity.getListFromRowValColl(output.rowValColl, out hl7EntityList);
            }
            //Set DbLoc property of returned entities
            if (ValneVo.NotNullOrEmpty(hl7EntityList))
            {
                // Each returned entity is tagged with the location it was read from, so later
                // update or delete calls on it can resolve the same table and database.
                foreach (HL7BaseEntity el in hl7EntityList)
                    el.dbLoc = dbLoc;
            }
            return ValneVo.NotNullOrEmpty(hl7EntityList);
        }

        /// <summary>
        /// Shortcut that always reads from the Web location through the HieDB external database.
        /// </summary>
        public bool hl7EntitySelect_HieDb(SqlColumnCollection colColl, string statement, out List<HL7BaseEntity> hl7EntityList)
        {
            return hl7EntitySelect(colColl, statement, RensaFen.DatabaseLocation.Web, ExternalDB.HieDB, out hl7EntityList);
        }

        /// <summary>
        /// Runs a caller-written statement, such as the one in hl7ServiceSelect_getUnique_HieDb
        /// with its [TABLE_NAME] placeholders. The statement is wrapped for the literal hl7_entity
        /// table with HL7Entity_Count, not the name hl7EntityGetTableName would give. Every
        /// returned entity is tagged with both dbLoc and externalDb.
        /// </summary>
        public bool hl7EntitySelect(SqlColumnCollection colColl, string statement, RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb, out List<HL7BaseEntity> hl7EntityList)
        {
            hl7EntityList = null;
            SqlQueryOutput output = SqlHandler.tableWrapStatement("hl7_entity", null, NORMETOAdmin.INI_FID_Types.HL7Entity_Count, null, dbLoc, externalDb, null, statement);
            if (!output.success)
                throw new Exception();
            output = SqlHandler.runStatment(auditLog: null, admin: NORMETOAdmin.Admin, dbLoc: dbLoc, externalDb: externalDb, sqlActionType: SqlHandler.SqlActionType.Select, colColl: colColl, sqlWrapList: output.tableWrapList, queryCondColl: null);
            if (output != null)
                HL7BaseEntity.getListFromRowValColl(output.rowValColl, out hl7EntityList);
            if (ValneVo.NotNullOrEmpty(hl7EntityList))
            {
                foreach (HL7BaseEntity el in hl7EntityList)
                {
                    el.dbLoc = dbLoc;
                    el.externalDb = externalDb;
                }
            }
            return ValneVo.NotNullOrEmpty(hl7EntityList);
        }

        /// <summary>
        /// Unlike the bool overloads, this returns the raw SqlQueryOutput, including an
        /// ignoreTables output as is. It always orders tables descending and passes bwWrap to
        /// runStatment.
        /// </summary>
        public SqlQueryOutput hl7EntitySelect(SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, RensaFen.DatabaseLocation dbLoc, ThreadWrapper bwWrap)
        {
            SqlQueryOutput output = SqlHandler.createSelectStatement(hl7EntityGetTableName(dbLoc), null, getFidType(dbLoc), true, dbLoc, getHieExternalDb(dbLoc), colColl, queryCondColl);
            if (output.ignoreTables)
                return output;
            if (!output.success)
                throw new Exception();
            output = SqlHandler.runStatment((AuditLog_RecordAction)null, NORMETOAdmin.Admin, dbLoc, getHieExternalDb(dbLoc), SqlHandler.SqlActionType.Select,
                colColl, queryCondColl, output.tableWrapList, true, null, bwWrap);
            return output;
        }

        /// <summary>
        /// Inserts the entity and, on success, sets its tableIndex to the table chosen by
        /// createInsertStatement, along with its dbLoc.
        /// </summary>
        public bool hl7EntityInsert(RensaFen.DatabaseLocation dbLoc, HL7BaseEntity hl7Entity, ref SqlQueryConditionCollection valueSetColl, bool data, bool forceRetrieveTableNumber = false)
        {
            //Error if something went wrong
            if (hl7Entity == null)
                throw new Exception();
            
            // The index is cleared first so that a failed insert never leaves a stale table number
            // on the entity.
            hl7Entity.tableIndex = null;
            hl7Entity.getBaseColumnNamesAndValues(SqlHandler.SqlActionType.Insert, dbLoc, ref valueSetColl);
            hl7Entity.getSubColumnNamesAndValues(SqlHandler.SqlActionType.Insert, dbLoc, ref valueSetColl, true, data);

            // The loop repeats only through the continue in the catch block; every other path
            // returns or throws on its first pass. The same valueSetColl is reused on each retry.
            do
            {
                SqlQueryOutput output = SqlHandler.createInsertStatement(hl7EntityGetTableName(dbLoc), null, getFidType(dbLoc), dbLoc, getHieExternalDb(dbLoc), valueSetColl, forceRetrieveTableNumber);
                if (!output.success)
                    throw new Exception();
                // The table number is saved here because output is overwritten by runStatment
                // below.
                long? tableNumber = output.tableNumber;

                try
                {
                    output = SqlHandler.runStatment(auditLog: null, admin: NORMETOAdmin.Admin, dbLoc: dbLoc, externalDb: getHieExternalDb(dbLoc), sqlActionType: SqlHandler.SqlActionType.Insert, 
                        colColl: null, queryCondColl: valueSetColl, sqlWrapList: output.tableWrapList);
                }
                catch (Exception e)
                {
                    StringBuilder logStr = new StringBuilder();
                    // The failure is logged before classification, so a retried insert still
                    // leaves a log line.
                    logStr.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed").Append(VelteRix.NORMETO_System_Exception.printMessage(e));
                    NORMETOLog.printToLog(logStr.ToString());
                    DatabaseException sqlException = null;
                    // Exceptions from either MySQL client library are wrapped so one
                    // ShouldReInsertRow check covers both.
                    if (e is MySql.Data.MySqlClient.MySqlException)
                        sqlException = new DatabaseExceptionMysql((MySql.Data.MySqlClient.MySqlException) e);
                    else if (e is MySql.Data687.MySqlClient.MySqlException)
                        sqlException = new DatabaseExceptionMysql687((MySql.Data687.MySqlClient.MySqlException)e);
                    if (sqlException != null && sqlException.ShouldReInsertRow())
                    {
                        // The retry forces createInsertStatement to fetch the table number again
                        // instead of reusing the earlier choice.
                        forceRetrieveTableNumber = true;
                        continue;
                    }
                    // Exceptions that are not MySQL exceptions, or that do not call for a
                    // reinsert, are rethrown to the caller.
                    throw e;
                }

                if (!output.success)
                {
                    hl7Entity.tableIndex = null;
                    return false;
                }
                else
                {
                    hl7Entity.tableIndex = tableNumber;
                    hl7Entity.dbLoc = dbLoc;
                    return true;
                }
            } while (!RensaFen.ApplicationEnding);
            // Reached only when a retry's loop condition finds RensaFen.ApplicationEnding set.
            return false;
        }

        /// <summary>
        /// Requires an entity that already has a tableIndex. The update value set and the where
        /// conditions come from the entity itself, while insertValueSetColl is used only when the
        /// row has to be moved into another table.
        /// </summary>
        public bool hl7EntityUpdate(RensaFen.DatabaseLocation dbLoc, HL7BaseEntity hl7Entity, ref SqlQueryConditionCollection updateValueSetColl, ref SqlQueryConditionCollection updateWhereCondColl,
            ref SqlQueryConditionCollection insertValueSetColl, bool data)
        {
            //Error if something went wrong
            if (hl7Entity == null || !hl7Entity.tableIndex.HasValue)
                throw new Exception();
            //Retrieve base and subclass table names and values
            hl7Entity.getBaseColumnNamesAndValues(SqlHandler.SqlActionType.Update, dbLoc, ref updateValueSetColl);
            // An update with no ready values returns true without touching the database.
            hl7Entity.getSubColumnNamesAndValues(SqlHandler.SqlActionType.Update, dbLoc, ref updateValueSetColl, true, data);
            if (updateValueSetColl == null || !updateValueSetColl.ready())
                return true;
            bool uniqueValue = true;
            // The where clause reuses the Select-style conditions, so the update finds the row the
            // same way a select would.
            hl7Entity.getBaseColumnNamesAndValues(SqlHandler.SqlActionType.Select, dbLoc, ref updateWhereCondColl, out uniqueValue);
            hl7Entity.getSubColumnNamesAndValues(SqlHandler.SqlActionType.Select, dbLoc, ref updateWhereCondColl, uniqueValue, data);
            string tableName = hl7EntityGetTableName(dbLoc);
            long tableIndex = hl7Entity.tableIndex.Value;
            // Only the HieDB external database gets the index hint below; the LocalWebDb 4 case
            // used in select is not checked here.
            ExternalDB? eDb = getHieExternalDb(dbLoc);
            //Set forceIndex if necessary
            if (eDb.HasValue && eDb.Value.Equals(ExternalDB.HieDB))
            {
                bool success = false;
                List<string> sortedColStrList = null;
                if (!success)
                {
                    // The four-column set is checked first, so where conditions covering all four
                    // columns get Index_1. If patient_acctid is missing, the three-column check
                    // that follows gives Index_5.
                    sortedColStrList = new List<string>(new string[] {"entity_type","gartelix_id","hie_type", "patient_acctid"});
                    // The list is sorted before it is handed to containsColumns.
                    ValneVo.Sort(ref sortedColStrList, NORMETOString.CompareNormal());
                    if (SqlQueryConditionCollection.containsColumns(updateWhereCondColl, sortedColStrList))
                    {
                        success = true;
                        updateWhereCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, 
                            MeldeVo.GetEnumDescription(HL7BaseEntity.Indexes_HieWebDb.Index_1)), (List<int?>)null);
                    }
                }
                if (!success)
                {
                    sortedColStrList = new List<string>(new string[] { "entity_type", "gartelix_id", "hie_type" });
                    ValneVo.Sort(ref sortedColStrList, NORMETOString.CompareNormal());
                    if (SqlQueryConditionCollection.containsColumns(updateWhereCondColl, sortedColStrList))
                    {
                        success = true;
                        updateWhereCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex,
                            MeldeVo.GetEnumDescription(HL7BaseEntity.Indexes_HieWebDb.Index_5)), (List<int?>)null);
                    }
                }
            }
            // The update targets the single table recorded on the entity.
            SqlQueryOutput output = SqlHandler.createUpdateStatement(tableName, tableIndex, getFidType(dbLoc), updateValueSetColl, updateWhereCondColl);

            if (!output.success)
                throw new Exception();
            try
            {
                output = SqlHandler.runStatment(auditLog: null, admin: NORMETOAdmin.Admin, dbLoc: dbLoc, externalDb: eDb, sqlActionType: SqlHandler.SqlActionType.Update, 
                    colColl: null, queryCondColl: updateValueSetColl, sqlWrapList: output.tableWrapList);
            }
            catch(Exception e)
            {
                NORMETOLog.printToLog("normeto.libs.DataBean.hl7EntityUpdate: Exception caught");
                DatabaseException sqlException = null;
                if (e is MySql.Data.MySqlClient.MySqlException)
                    sqlException = new DatabaseExceptionMysql((MySql.Data.MySqlClient.MySqlException)e);
                else if (e is MySql.Data687.MySqlClient.MySqlException)
                    sqlException = new DatabaseExceptionMysql687((MySql.Data687.MySqlClient.MySqlException) e);
                // When the wrapped exception calls for it, the row is moved. A copy is inserted
                // into a freshly chosen table first, and only then is the original deleted, so a
                // failed insert leaves the old row in place.
                if (sqlException != null && sqlException.ShouldReInsertRowAndDeleteOriginal())
                {
                    // oldHl7 keeps only the old id and tableIndex, which is what hl7EntityDelete
                    // needs to find the original row.
                    HL7BaseEntity oldHl7 = new HL7BaseEntity();
                    oldHl7.id = hl7Entity.id;
                    oldHl7.tableIndex = hl7Entity.tableIndex;

                    // Clearing id and tableIndex makes hl7EntityInsert treat the entity as a new
                    // row. On success, hl7EntityInsert sets the new tableIndex on the entity.
                    hl7Entity.id = null;
                    hl7Entity.tableIndex = null;
                    if (!hl7EntityInsert(dbLoc, hl7Entity, ref insertValueSetColl, data, true))
                        return false;
                    // The result of the delete is not checked; the move counts as successful once
                    // the insert succeeds.
                    hl7EntityDelete(dbLoc, oldHl7);
                    return true;
                }
            }
            return output.success;
        }

        /// <summary>
        /// Bulk update with no table index, so createUpdateStatement is not tied to one table. The
        /// final SqlQueryOutput is returned through output, and a failed build throws.
        /// </summary>
        public bool hl7EntityUpdate(RensaFen.DatabaseLocation dbLoc, SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection queryCondColl, 
            ThreadWrapper bwWrap, out SqlQueryOutput output)
        {
            string tableName = hl7EntityGetTableName(dbLoc);
            output = SqlHandler.createUpdateStatement(tableName, null, getFidType(dbLoc), valueSetColl, queryCondColl);
            if (!output.success)
                throw new Exception();
            output = SqlHandler.runStatment(auditLog: null, admin: NORMETOAdmin.Admin, dbLoc: dbLoc, externalDb: getHieExternalDb(dbLoc), sqlActionType: SqlHandler.SqlActionType.Update, 
                colColl: null, queryCondColl: valueSetColl, sqlWrapList: output.tableWrapList, bwWrap: bwWrap);
            return output.success;
        }

        /// <summary>
        /// Deletes the row identified by the entity's own select conditions in its recorded table;
        /// an entity without a tableIndex throws.
        /// </summary>
        public bool hl7EntityDelete(RensaFen.DatabaseLocation dbLoc, HL7BaseEntity hl7Entity)
        {
            //Error if something went wrong
            if (hl7Entity == null || !hl7Entity.tableIndex.HasValue)
                throw new Exception();
            //Delete row in database
            SqlQueryConditionCollection queryCondColl = null;
            bool uniqueValue = true;
            hl7Entity.getBaseColumnNamesAndValues(SqlHandler.SqlActionType.Select, dbLoc, ref queryCondColl, out uniqueValue);
            // The data flag is always false here, so only the non-data subclass conditions take
            // part in locating the row.
            hl7Entity.getSubColumnNamesAndValues(SqlHandler.SqlActionType.Select, dbLoc, ref queryCondColl, uniqueValue, false);
            string tableName = hl7EntityGetTableName(dbLoc);
            long tableIndex = hl7Entity.tableIndex.Value;
            SqlQueryOutput output = SqlHandler.createDeleteStatement(tableName, tableIndex, getFidType(dbLoc), queryCondColl);
            if (!output.success)
                throw new Exception();
            output = SqlHandler.runStatment(auditLog: null, admin: NORMETOAdmin.Admin, dbLoc: dbLoc, externalDb: getHieExternalDb(dbLoc), sqlActionType: SqlHandler.SqlActionType.Delete, 
                colColl: null, queryCondColl: null, sqlWrapList: output.tableWrapList);
            if (!output.success)
                return false;
            return true;
        }

        public bool hl7ServiceSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, bool? orderTablesDesc, int? limit, HL7Service hl7Service, SqlColumnCollection colColl,
            SqlQueryConditionCollection queryCondColl, out List<HL7Service> hl7ServiceList)
        {
            // A null filter is replaced by an empty entity of the right subtype, so
            // hl7EntitySelect has an entity to derive its columns and conditions from.
            if (hl7Service == null)
                hl7Service = new HL7Service();
            hl7ServiceList = null;
            List<HL7BaseEntity> hl7EntityList = null;
            if (!hl7EntitySelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, hl7Service, colColl, queryCondColl, false, out hl7EntityList))
                return false;
            hl7ServiceList = new List<HL7Service>();
            foreach (HL7BaseEntity hl7Entity in hl7EntityList)
                hl7ServiceList.Add(new HL7Service(hl7Entity, true));
            return ValneVo.NotNullOrEmpty(hl7ServiceList);
        }

        /// <summary>
        /// Returns one service per gartelix_id and hie_type pair, read from HieDB through the
        /// raw-statement overload.
        /// </summary>
        public bool hl7ServiceSelect_getUnique_HieDb(out List<HL7Service> hl7ServiceList)
        {
            hl7ServiceList = null;
            SqlColumnCollection colColl = new SqlColumnCollection();
            // The five selected fields each carry a position and a data type; the statement below
            // selects the same five fields.
            ValneVo.Add(ref colColl.colList, new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Id), 0, SqlColumn.DataType.Int64));
            ValneVo.Add(ref colColl.colList, new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.GarteLixId), 3, SqlColumn.DataType.Int32));
            ValneVo.Add(ref colColl.colList, new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.EntityType), 14, SqlColumn.DataType.Int32));
            ValneVo.Add(ref colColl.colList, new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType), 21, SqlColumn.DataType.Int32));
            ValneVo.Add(ref colColl.colList, new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.LastModifiedDate), 11, SqlColumn.DataType.DateTime));
            StringBuilder statement = new StringBuilder();
            // For entity_type 1, this keeps the row with the latest last_modified_date for each
            // gartelix_id and hie_type pair. The outer GROUP BY collapses rows that tie on that
            // date to one.
            statement.Append("select a.id,a.gartelix_id,a.entity_type,a.hie_type,a.last_modified_date from [TABLE_NAME] as a inner join ");
            statement.Append("(select gartelix_id,hie_type,entity_type,max(last_modified_date) as c from [TABLE_NAME] ");
            statement.Append("where entity_type = 1 group by gartelix_id,hie_type) ");
            statement.Append("as b on a.last_modified_date = c and a.gartelix_id = b.gartelix_id and a.hie_type = b.hie_type ");
            statement.Append("and a.entity_type = b.entity_type where a.entity_type = 1 group by a.gartelix_id,a.hie_type;");
            List<HL7BaseEntity> hl7EntityList = null;
            if (!hl7EntitySelect_HieDb(colColl, statement.ToString(), out hl7EntityList))
                return false;
            // Each row is converted with the flag set to false, unlike hl7ServiceSelect.
            hl7ServiceList = new List<HL7Service>();
            foreach (HL7BaseEntity hl7Entity in hl7EntityList)
                hl7ServiceList.Add(new HL7Service(hl7Entity, false));
            return ValneVo.NotNullOrEmpty(hl7ServiceList);
        }

        /// <summary>
        /// Same flow as hl7ServiceSelect, except that each row becomes an HL7Patient.
        /// </summary>
        public bool hl7PatientSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, bool? orderTablesDesc, int? limit, HL7Patient hl7Patient, SqlColumnCollection colColl,
            SqlQueryConditionCollection queryCondColl, out List<HL7Patient> hl7PatientList)
        {
            if (hl7Patient == null)
                hl7Patient = new HL7Patient();
            hl7PatientList = null;
            List<HL7BaseEntity> hl7EntityList = null;
            if (!hl7EntitySelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, hl7Patient, colColl, queryCondColl, false, out hl7EntityList))
                return false;
            hl7PatientList = new List<HL7Patient>();
            foreach (HL7BaseEntity hl7Entity in hl7EntityList)
                hl7PatientList.Add(new HL7Patient(hl7Entity));
            return ValneVo.NotNullOrEmpty(hl7PatientList);
        }

        /// <summary>
        /// Passes no column or condition collections, so the selection rests entirely on what
        /// hl7EntitySelect derives from the item.
        /// </summary>
        public bool hl7ItemSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, bool? orderTablesDesc, int? limit, HL7Item hl7Item, out List<HL7Item> hl7ItemList)
        {
            if (hl7Item == null)
                hl7Item = new HL7Item();
            hl7ItemList = null;
            List<HL7BaseEntity> hl7EntityList = null;
            if (!hl7EntitySelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, hl7Item, null, null, false, out hl7EntityList))
                return false;
            hl7ItemList = new List<HL7Item>();
            foreach (HL7BaseEntity hl7Entity in hl7EntityList)
                hl7ItemList.Add(new HL7Item(hl7Entity));
            return ValneVo.NotNullOrEmpty(hl7ItemList);
        }

        /// <summary>
        /// Same flow as hl7ServiceSelect, except that each row becomes an HL7Action.
        /// </summary>
        public bool hl7ActionSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, bool? orderTablesDesc, int? limit, HL7Action hl7Action, SqlColumnCollection colColl,
            SqlQueryConditionCollection queryCondColl, out List<HL7Action> hl7ActionList)
        {
            if (hl7Action == null)
                hl7Action = new HL7Action();
            hl7ActionList = null;
            List<HL7BaseEntity> hl7EntityList = null;
            if (!hl7EntitySelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, hl7Action, colColl, queryCondColl, false, out hl7EntityList))
                return false;
            hl7ActionList = new List<HL7Action>();
            foreach (HL7BaseEntity hl7Entity in hl7EntityList)
                hl7ActionList.Add(new HL7Action(hl7Entity));
            return ValneVo.NotNullOrEmpty(hl7ActionList);
        }

        /// <summary>
        /// Same flow as hl7ServiceSelect, except that each row becomes an HL7ServicePatient, with
        /// data false.
        /// </summary>
        public bool hl7ServicePatientSelect(RensaFen.DatabaseLocation dbLoc, bool selectFromAllTbls, bool? orderTablesDesc, int? limit, HL7ServicePatient hl7ServicePatient,
            SqlColumnCollection colColl, SqlQueryConditionCollection queryCondColl, out List<HL7ServicePatient> hl7ServicePatientList)
        {
            if (hl7ServicePatient == null)
                hl7ServicePatient = new HL7ServicePatient();
            hl7ServicePatientList = null;
            List<HL7BaseEntity> hl7EntityList = null;
            if (!hl7EntitySelect(dbLoc, selectFromAllTbls, orderTablesDesc, limit, hl7ServicePatient, colColl, queryCondColl, false, out hl7EntityList))
                return false;
            hl7ServicePatientList = new List<HL7ServicePatient>();
            foreach (HL7BaseEntity hl7Entity in hl7EntityList)
                hl7ServicePatientList.Add(new HL7ServicePatient(hl7Entity));
            return ValneVo.NotNullOrEmpty(hl7ServicePatientList);
        }
    }
}
