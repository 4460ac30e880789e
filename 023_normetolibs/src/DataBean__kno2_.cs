/*
 * Adds missing secondary indexes to the kno2, directmail and cpmmessage tables so that each
 * matches a fixed set of keys. Each private method on this part of DataBean handles one base table
 * name. It asks SqlHandler for the matching table wrappers and keeps only those reported as
 * existing. For each one it reads the definition through showCreateTable, uppercases it, and looks
 * for each expected KEY clause as a substring, sending an alter table statement through a single
 * handler for every clause it does not find. Two keys, Index_5 on directmail_message and Index_1
 * on cpmmessages, are dropped and re-added in one update when a key of that name exists over other
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto;
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;
using System.Text;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Adds Index_1 and Index_2 to each existing table that SqlHandler.getTables returns for
        /// kno2_message_reference, skipping any key whose exact text is already in the definition.
        /// With wait left at true, the statements go through SqlHandler.MainDatabaseHandler() and a
        /// passed tempDbHandler is not used. With wait false, they go through tempDbHandler, or
        /// through a temporary main handler fetched here when none is passed. On a later call, keys
        /// that were added are found by the checks and nothing is sent for them.
        /// </summary>
        private void alterTable_kno2_message_reference(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "kno2_message_reference";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            // Returns before any handler is taken when ValneVo.NotNullOrEmpty rejects the list, so
            // a name with no matching tables costs only the getTables lookup.
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            // The handler is picked once here and reused for every table and every statement in
            // the loop below.
            DatabaseHandler defaultDbHandler = null;
            // Only the non-waiting path looks at tempDbHandler; when wait is true this block is
            // skipped and the main-handler fallback below applies.
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    // Sets the flag on the method's own parameter copy when the handler is
                    // obtained here rather than passed in by the caller.
                    closeTempDbHandler = true;
                    // The argument 1 is passed to SqlHandler as it stands, and the handler it
                    // returns becomes both the temporary and the default handler.
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            // Reached with null when wait is true, and also if GetTemporaryMainDatabaseHandler
            // returned null, so the main handler is the fallback in both cases.
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            // One base name can yield several wrappers, and each is checked and altered on its own
            // with the same handler.
            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                // The first argument is passed as null; wrappers for which getTableName reports
                // exists as false are skipped without reading a definition.
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                // The definition is read once per table and not re-read after the alters below, so
                // every check is judged against the state before this pass. An empty result ends
                // the whole method with return rather than continue, so any later wrappers in the
                // list are left unchecked too.
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                // Uppercasing lets the checks use one fixed spelling: a definition line such as
                // KEY `Index_1` (`message_table_number`,`message_id`,`kno2_id`) becomes exactly
                // the text searched for below.
                result = NORMETOString.ToUpper(result);

                // Contains matches a substring, so this test passes only when the same name, the
                // same columns and the same column order appear, with backticks and no space after
                // each comma. An Index_1 over these columns in another order counts as missing,
                // and the add statement is sent.
                if (!result.Contains("KEY `INDEX_1` (`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`,`KNO2_ID`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (message_table_number, message_id, kno2_id);", !wait);

                // Checked independently of Index_1, so a table missing both gets two separate
                // runUpdate calls, each passed the inverse of wait as its second argument.
                if (!result.Contains("KEY `INDEX_2` (`DELIVERY_STATUS`,`PINGED_COUNT`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_2 (delivery_status, pinged_count);", !wait);

            }
        }
        /// <summary>
        /// Same flow as alterTable_kno2_message_reference, with one expected key: Index_1 over
        /// message_table_number, message_id and action_type.
        /// </summary>
        private void alterTable_kno2_message_user_action(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "kno2_message_user_action";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                // As above, an empty definition returns from the method instead of moving on to
                // the next wrapper.
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Only this one key is checked, so other indexes on the table are neither verified
                // nor changed. The same check string appears in
                // alterTable_directmail_message_user_action.
                if (!result.Contains("KEY `INDEX_1` (`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`,`ACTION_TYPE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (message_table_number, message_id, action_type);", !wait);

            }
        }
        /// <summary>
        /// Expects two keys on kno2_message_attachment: Index_1 over message_table_number,
        /// message_id and complete, and Index_2, which puts insert_guid in front of those same
        /// three columns.
        /// </summary>
        private void alterTable_kno2_message_attachment(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "kno2_message_attachment";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Found only when Index_1 has exactly these three columns in this order, closed by
                // the parenthesis.
                if (!result.Contains("KEY `INDEX_1` (`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`,`COMPLETE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (message_table_number, message_id, complete);", !wait);

                // Index_2 is tested on its own full column list. Finding Index_1 does not satisfy
                // this check even though Index_1's columns appear inside it, because the searched
                // text starts with KEY `INDEX_2` and insert_guid.
                if (!result.Contains("KEY `INDEX_2` (`INSERT_GUID`,`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`,`COMPLETE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_2 (insert_guid, message_table_number, message_id, complete);", !wait);

            }
        }
        /// <summary>
        /// Expects Index_1 over created_datetime and insert_guid, and a single-column Index_2 over
        /// last_modified_datetime, on each kno2_contact table.
        /// </summary>
        private void alterTable_kno2_contact(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "kno2_contact";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Column order counts here too: a key listed as (`INSERT_GUID`,`CREATED_DATETIME`)
                // under this name does not match, and an add is sent.
                if (!result.Contains("KEY `INDEX_1` (`CREATED_DATETIME`,`INSERT_GUID`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (created_datetime, insert_guid);", !wait);

                // The closing parenthesis in the searched text keeps a longer key from matching:
                // KEY `INDEX_2` (`LAST_MODIFIED_DATETIME`,`INSERT_GUID`) does not contain this
                // string and leads to an add.
                if (!result.Contains("KEY `INDEX_2` (`LAST_MODIFIED_DATETIME`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_2 (last_modified_datetime);", !wait);
            }
        }
        /// <summary>
        /// Expects a single-column Index_1 over name on each kno2_release_type table.
        /// </summary>
        private void alterTable_kno2_release_type(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "kno2_release_type";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Because the match is a substring, a definition line reading UNIQUE KEY `INDEX_1`
                // (`NAME`) also contains this text, and no index is added.
                if (!result.Contains("KEY `INDEX_1` (`NAME`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (name);", !wait);

            }
        }
        /// <summary>
        /// Expects Index_1 over message_table_number and message_id on each kno2_message_log table;
        /// alterTable_directmail_message_log uses the same check.
        /// </summary>
        private void alterTable_kno2_message_log(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "kno2_message_log";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Only this two-column key satisfies the check; a three-column Index_1 that starts
                // with these columns has a comma, not a parenthesis, after MESSAGE_ID` and leads
                // to an add.
                if (!result.Contains("KEY `INDEX_1` (`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (message_table_number, message_id);", !wait);

            }
        }

        /// <summary>
        /// Checks five keys on each directmail_message table. The first four are added only when
        /// missing, while Index_5 is rebuilt when a key of that name exists with a different column
        /// list.
        /// </summary>
        private void alterTable_directmail_message(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "directmail_message";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Index_1 pairs directmail_id with complete; it is matched only with exactly these
                // two columns in this order.
                if (!result.Contains("KEY `INDEX_1` (`DIRECTMAIL_ID`,`COMPLETE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (directmail_id, complete);", !wait);
                // Index_2 and Index_3 hold the same six columns and differ only in the order of
                // from_address and date. Because the match includes column order, each check finds
                // only its own key.
                if (!result.Contains("KEY `INDEX_2` (`ORIGINATING_APPLICATION`,`IS_DRAFT`,`IS_SENT`,`COMPLETE`,`FROM_ADDRESS`,`DATE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_2 (originating_application, is_draft, is_sent, complete, from_address, date);", !wait);
                if (!result.Contains("KEY `INDEX_3` (`ORIGINATING_APPLICATION`,`IS_DRAFT`,`IS_SENT`,`COMPLETE`,`DATE`,`FROM_ADDRESS`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_3 (originating_application, is_draft, is_sent, complete, date, from_address);", !wait);
                // Index_4 leads with insert_guid, so none of the keys checked above can satisfy
                // it.
                if (!result.Contains("KEY `INDEX_4` (`INSERT_GUID`,`ORIGINATING_APPLICATION`,`DATE`,`COMPLETE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_4 (insert_guid, originating_application, date, complete);", !wait);
                // This check fails both when Index_5 is absent and when it exists over other
                // columns, and the inner test below tells the two cases apart.
                if (!result.Contains("KEY `INDEX_5` (`ORIGINATING_APPLICATION`,`STAT_SCAN_PERFORMED_VERSION_NUM`,`DATE`)"))
                {
                    // Both statements go into one string, so they reach the database through a
                    // single runUpdate call, drop first and add second.
                    StringBuilder dropIndex = new StringBuilder();
                    // For example, with KEY `INDEX_5` (`ORIGINATING_APPLICATION`,`DATE`) in the
                    // definition, the full check above failed but this one passes. The text then
                    // becomes a drop of Index_5 followed by the add. With no Index_5 at all, only
                    // the add part is sent.
                    if (result.Contains("KEY `INDEX_5`"))
                        dropIndex.Append("alter table " + tableName + " drop index Index_5;");
                    // Appended in either case, after the drop when one was added; the two
                    // statements are joined only by the semicolon that ends the first, with no
                    // space.
                    dropIndex.Append("alter table " + tableName + " add index Index_5 (originating_application, stat_scan_performed_version_num, date);");
                    // Passed the inverse of wait like the single-statement updates, through the
                    // same handler chosen before the loop.
                    defaultDbHandler.runUpdate(dropIndex.ToString(), !wait);
                }
            }
        }
        /// <summary>
        /// Expects one four-column Index_1 over message_table_number, message_id, complete and
        /// to_address on each directmail_message_to_address table.
        /// </summary>
        private void alterTable_directmail_message_to_address(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "directmail_message_to_address";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // All four columns, in this order, must appear for the check to pass; a key
                // without to_address under this name counts as missing.
                if (!result.Contains("KEY `INDEX_1` (`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`,`COMPLETE`,`TO_ADDRESS`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (message_table_number, message_id, complete, to_address);", !wait);

            }
        }
        /// <summary>
        /// Expects Index_1 over directmail_id and to_address on each directmail_message_reference
        /// table; unlike the kno2 reference method, only one key is checked.
        /// </summary>
        private void alterTable_directmail_message_reference(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "directmail_message_reference";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Matches the whole key text including the closing parenthesis, so extra columns
                // after to_address make it count as missing.
                if (!result.Contains("KEY `INDEX_1` (`DIRECTMAIL_ID`,`TO_ADDRESS`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (directmail_id, to_address);", !wait);

            }
        }
        /// <summary>
        /// Same single Index_1 check as alterTable_kno2_message_user_action, applied to the
        /// directmail_message_user_action tables.
        /// </summary>
        private void alterTable_directmail_message_user_action(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "directmail_message_user_action";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Any other indexes on these tables are left as they are; only this key is looked
                // for.
                if (!result.Contains("KEY `INDEX_1` (`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`,`ACTION_TYPE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (message_table_number, message_id, action_type);", !wait);

            }
        }
        /// <summary>
        /// Same two keys as alterTable_kno2_message_attachment, applied to the
        /// directmail_message_attachment tables.
        /// </summary>
        private void alterTable_directmail_message_attachment(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "directmail_message_attachment";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Checked against the definition read before any alter, so an add of Index_1 here
                // does not affect the Index_2 check that follows.
                if (!result.Contains("KEY `INDEX_1` (`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`,`COMPLETE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (message_table_number, message_id, complete);", !wait);

                // Sent as its own runUpdate call, separate from any Index_1 add.
                if (!result.Contains("KEY `INDEX_2` (`INSERT_GUID`,`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`,`COMPLETE`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_2 (insert_guid, message_table_number, message_id, complete);", !wait);

            }
        }
        /// <summary>
        /// Same two keys as alterTable_kno2_contact, applied to the directmail_contact tables.
        /// </summary>
        private void alterTable_directmail_contact(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "directmail_contact";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                if (!result.Contains("KEY `INDEX_1` (`CREATED_DATETIME`,`INSERT_GUID`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (created_datetime, insert_guid);", !wait);

                // Single-column key; the closing parenthesis keeps a longer key under this name
                // from matching.
                if (!result.Contains("KEY `INDEX_2` (`LAST_MODIFIED_DATETIME`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_2 (last_modified_datetime);", !wait);
            }
        }
        /// <summary>
        /// Expects Index_1 over message_table_number and message_id on each directmail_message_log
        /// table.
        /// </summary>
        private void alterTable_directmail_message_log(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "directmail_message_log";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                if (!result.Contains("KEY `INDEX_1` (`MESSAGE_TABLE_NUMBER`,`MESSAGE_ID`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (message_table_number, message_id);", !wait);

            }
        }

        /// <summary>
        /// Expects Index_1 over thread_type, thread_id and ported_to_version, and Index_2 over
        /// thread_type and ported_to_version, on each cpmmessages table; Index_1 is rebuilt when
        /// its columns differ.
        /// </summary>
        private void alterTable_cpmmessages(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "cpmmessages";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);
                // Unlike most keys in these methods, an existing Index_1 with another column list
                // is dropped before the add, in the same update string.
                if (!result.Contains("KEY `INDEX_1` (`THREAD_TYPE`,`THREAD_ID`,`PORTED_TO_VERSION`)"))
                {
                    StringBuilder dropIndex = new StringBuilder();
                    // For example, with KEY `INDEX_1` (`THREAD_TYPE`,`THREAD_ID`) present, this
                    // test passes and the drop is queued ahead of the add. With no Index_1 at all,
                    // only the add is sent.
                    if (result.Contains("KEY `INDEX_1`"))
                        dropIndex.Append("alter table " + tableName + " drop index Index_1;");
                    dropIndex.Append("alter table " + tableName + " add index Index_1 (thread_type, thread_id, ported_to_version);");
                    defaultDbHandler.runUpdate(dropIndex.ToString(), !wait);
                }
                // Index_2 is only added, never dropped, and is judged against the definition read
                // before the Index_1 rebuild. The rebuild statement touches only Index_1.
                if (!result.Contains("KEY `INDEX_2` (`THREAD_TYPE`,`PORTED_TO_VERSION`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_2 (thread_type, ported_to_version);", !wait);

            }
        }
        /// <summary>
        /// Expects Index_1 over type and ported_to_version on each cpmmessage_thread table.
        /// </summary>
        private void alterTable_cpmmessage_thread(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "cpmmessage_thread";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Only this key is checked, and only added when missing; no drop is issued for a
                // differently shaped Index_1.
                if (!result.Contains("KEY `INDEX_1` (`TYPE`,`PORTED_TO_VERSION`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (type, ported_to_version);", !wait);

            }
        }

        /// <summary>
        /// Expects six keys on each cpmmessage_mail_v2 table, each added separately when missing:
        /// two thread keys, one sender key and three single-column datetime keys.
        /// </summary>
        private void alterTable_cpmmessage_mail_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "cpmmessage_mail_v2";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;


            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // Index_1 pairs the thread columns with insert_guid, in this order.
                if (!result.Contains("KEY `INDEX_1` (`THREAD_TABLE_NUMBER`,`THREAD_ID`,`INSERT_GUID`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (thread_table_number, thread_id, insert_guid);", !wait);

                // Index_2 starts with the same two thread columns as Index_1 but continues with
                // the three sender columns, so each key needs its own match.
                if (!result.Contains("KEY `INDEX_2` (`THREAD_TABLE_NUMBER`,`THREAD_ID`,`FROM_ENTITY_TYPE`,`FROM_EMPID`,`FROM_COMPUTER_NAME`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_2 (thread_table_number, thread_id, from_entity_type, from_empid, from_computer_name);", !wait);

                // Index_3 repeats the last three columns of Index_2 without the thread columns.
                // Index_2 does not satisfy this check, because the searched text begins with KEY
                // `INDEX_3` and from_entity_type.
                if (!result.Contains("KEY `INDEX_3` (`FROM_ENTITY_TYPE`,`FROM_EMPID`,`FROM_COMPUTER_NAME`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_3 (from_entity_type, from_empid, from_computer_name);", !wait);

                // The three datetime keys below each cover one column, so a key under the same
                // name with an extra column counts as missing.
                if (!result.Contains("KEY `INDEX_4` (`LAST_MODIFIED_DATETIME`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_4 (last_modified_datetime);", !wait);

                // Checked independently; a missing Index_4 and a missing Index_5 lead to two
                // separate runUpdate calls.
                if (!result.Contains("KEY `INDEX_5` (`SENT_DATETIME`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_5 (sent_datetime);", !wait);

                // The last check for this table; all six are judged against the definition read at
                // the top of the loop.
                if (!result.Contains("KEY `INDEX_6` (`CREATED_DATETIME`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_6 (created_datetime);", !wait);

            }
        }
        /// <summary>
        /// Expects a single-column Index_1 over insert_guid on each cpmmessage_mail_thread_v2
        /// table.
        /// </summary>
        private void alterTable_cpmmessage_mail_thread_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string cStandardTableName = "cpmmessage_mail_thread_v2";
            List<SqlTableWrapper> phiTables = null;
            // get only the existed tableNames
            phiTables = SqlHandler.getTables(cStandardTableName);
            if (!ValneVo.NotNullOrEmpty(phiTables))
                return;

            DatabaseHandler defaultDbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    defaultDbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    defaultDbHandler = tempDbHandler;
            }
            if (defaultDbHandler == null)
                defaultDbHandler = SqlHandler.MainDatabaseHandler();

            foreach (SqlTableWrapper sqlTables in phiTables)
            {
                bool exists = false;
                string tableName = sqlTables.getTableName(null, out exists);
                if (!exists)
                    continue;
                string result = this.showCreateTable(tableName);

                // if command results empty don't make any changes
                if (string.IsNullOrEmpty(result))
                    return;
                result = NORMETOString.ToUpper(result);

                // The closing parenthesis keeps a multi-column Index_1 that starts with
                // insert_guid from matching, so such a key leads to an add.
                if (!result.Contains("KEY `INDEX_1` (`INSERT_GUID`)"))
                    defaultDbHandler.runUpdate("alter table " + tableName + " add index Index_1 (insert_guid);", !wait);

            }
        }
    }
}
