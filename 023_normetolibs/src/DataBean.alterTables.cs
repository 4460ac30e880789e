using System;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs
{
    public partial class DataBean
    {
        #region Schema self-repair
        // Set once the schema repair below has run in this process. A second run would find
        // nothing new to add, so later errors are handed back to the caller unrepaired.
        private static bool runDBUpdate_alterTablesRan = false;
        private static readonly object runDBUpdate_lockObj = new object();

        /// <summary>
        /// Called through NORMETOAdmin.runDBUpdate when a command on the main database fails with
        /// an error that ShouldRetryCommand accepts. Only a schema the upgrade steps can mend is
        /// repaired: an unknown column (a step adds it) or a missing key (a step adds the lookup
        /// index). The steps run once per process, on their own connection, and true is returned
        /// when they ran without error, so the caller retries its command. Errors of the web bean
        /// or of an external database, and every other error, return false: these steps only
        /// alter the main database's tables.
        /// </summary>
        public bool runDBUpdate(DatabaseException e, string query, bool useCbean, ExternalDB? externalDb, ref DatabaseConnection con, bool leaveConnectionOpen)
        {
            if (e == null || string.IsNullOrEmpty(e.Message) || useCbean || externalDb.HasValue)
                return false;

            string lcMessage = e.Message.ToLower();
            bool unknownColumn = lcMessage.Contains("unknown column");
            bool missingKey = lcMessage.StartsWith("key ") && lcMessage.Contains("doesn't exist in table");
            if (!unknownColumn && !missingKey)
                return false;

            lock (runDBUpdate_lockObj)
            {
                // The steps' own statements come back here if they fail; the flag is set first so
                // they are not repaired in a loop.
                if (runDBUpdate_alterTablesRan)
                    return false;
                runDBUpdate_alterTablesRan = true;
            }

            return perform_alterTables(null);
        }
        #endregion

        #region Upgrade steps
        // Columns of the tables kept through their object classes (insert_guid, dates, xml).
        private static readonly string[] alterTables_objectColumns = new string[] {
            "insert_guid varchar(255)", "created_datetime datetime", "last_modified_datetime datetime", "xml text" };

        // Columns every meaningful-use record table shares (MeaningfulUse_Record.SqlColumnListStatic).
        private static readonly string[] alterTables_muRecordColumns = new string[] {
            "created_datetime datetime", "event_datetime datetime", "locid int", "empid int", "acctid int", "data_type int", "message_id text" };

        // Lookups of MeaningfulUse_Record.ListContainer: by date and data type, by patient, by
        // employee, by location; message_id is text and stays unindexed.
        private static readonly string[][] alterTables_muRecordIndexes = new string[][] {
            new string[] { "Index_1", "event_datetime", "data_type" },
            new string[] { "Index_2", "acctid", "data_type", "event_datetime" },
            new string[] { "Index_3", "empid", "event_datetime" },
            new string[] { "Index_4", "locid", "event_datetime" } };

        private static T[] alterTables_join<T>(params T[][] lists)
        {
            List<T> ret = new List<T>();
            foreach (T[] list in lists)
                ret.AddRange(list);
            return ret.ToArray();
        }

        /// <summary>
        /// hl7_submission: the service, submission and response columns hl7_submission reads and
        /// writes, and the lookups of its condition lists (by service record, by patient and HIE,
        /// by insert guid, by submission date and file).
        /// </summary>
        private void alterTables_hl7_submission(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("hl7_submission", false,
                alterTables_join(alterTables_objectColumns, new string[] {
                    "gartelix_id int", "patient_acctid int",
                    "service_id bigint", "service_table_number bigint", "service_patient_id bigint", "service_patient_table_number bigint",
                    "service_action_id bigint", "service_action_table_number bigint", "hie_type int",
                    "submission_datetime datetime", "submission_status varchar(255)", "submission_error tinyint(1)",
                    "submission_file_name varchar(255)", "submission_file_extension text", "submission_data_1 longblob",
                    "response_datetime datetime", "response_status varchar(255)", "response_error tinyint(1)",
                    "response_file_name varchar(255)", "response_file_extension text", "response_data_1 longblob" }),
                new string[][] {
                    new string[] { "Index_1", "service_table_number", "service_id", "hie_type" },
                    new string[] { "Index_2", "patient_acctid", "hie_type", "submission_datetime" },
                    new string[] { "Index_3", "gartelix_id", "hie_type", "submission_datetime" },
                    new string[] { "Index_4", "insert_guid(64)", "gartelix_id", "patient_acctid" },
                    new string[] { "Index_5", "submission_file_name(64)" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// hl7_record: the record columns and lookups (by type, processed state and date; by
        /// patient). The columns of received HL7 messages (HIE type, outside patient id, message
        /// xml, status, associated items, message control ids) and their lookup are only added
        /// when an HL7 integration is on, as they are only filled by one.
        /// </summary>
        public void alterTables_hl7_record(bool integration_enabled, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string[] columns = alterTables_join(alterTables_objectColumns, new string[] {
                "acctid int", "locid int", "date datetime", "type int",
                "processed tinyint(1)", "processing_error tinyint(1) default 0", "processing_error_msg text" });
            List<string[]> indexes = new List<string[]>(new string[][] {
                new string[] { "Index_2", "type", "processed", "date" },
                new string[] { "Index_3", "acctid", "type", "date" },
                new string[] { "Index_4", "processed", "processing_error", "date" } });

            if (integration_enabled)
            {
                columns = alterTables_join(columns, new string[] {
                    "hie_type int", "patient_id text", "hl7_message_xml text", "status_list text", "assoc_info_list text", "msg_ctrl_id_list text" });
                indexes.Add(new string[] { "Index_5", "hie_type", "type", "processed", "date" });
            }

            alterTables_addMissing("hl7_record", false, columns, indexes.ToArray(), wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// audit_log: the columns of AuditLog_RecordAction.SqlColumnListStatic and the lookups of
        /// its repository and chain checks. These tables grow large, so progress is counted per
        /// table and a cancelled thread stops before the next table.
        /// </summary>
        public void alterTables_audit_log(ProgressTracker progTrack = null, ThreadWrapper threadWrap = null, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("audit_log", false,
                alterTables_join(alterTables_objectColumns, new string[] {
                    "empid int", "locid int", "date datetime", "source_type int", "computer_name varchar(255)", "hash text",
                    "complete tinyint(1)", "description text", "pre_data longblob", "pre_data_diff text", "post_data longblob", "post_data_diff text",
                    "increment_count int", "prev_id bigint", "prev_table_number bigint", "table_name varchar(255)", "table_number bigint",
                    "data_type_enum int", "data_type_list text", "sub_data_type_list text", "view_type int", "view_type_2 int", "action_type int",
                    "acctid int", "acctid_list text", "all_patients tinyint(1)", "data_id bigint", "data_id_2 bigint", "data_id_3 bigint",
                    "data_date datetime", "data_date_list text", "sql_command text", "change_to_user_priv tinyint(1)", "data_zipped tinyint(1)",
                    "data_setup_version_number int", "data_cleanup_version_number int" }),
                new string[][] {
                    new string[] { "Index_1", "date", "empid" },
                    new string[] { "Index_2", "acctid", "date" },
                    new string[] { "Index_3", "prev_table_number", "prev_id", "increment_count" },
                    new string[] { "Index_4", "data_type_enum", "data_id", "date" },
                    new string[] { "Index_5", "data_cleanup_version_number", "date" },
                    new string[] { "Index_6", "complete", "date" } },
                wait, tempDbHandler, closeTempDbHandler, progTrack, threadWrap);
        }

        /// <summary>
        /// audit_log_status: the AuditLog_Base columns plus disabled, and the lookups of
        /// AuditLog_Status (disabled and date, employee and date).
        /// </summary>
        private void alterTables_audit_log_status(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("audit_log_status", false,
                alterTables_join(alterTables_objectColumns, new string[] {
                    "empid int", "locid int", "date datetime", "source_type int", "computer_name varchar(255)", "hash text",
                    "complete tinyint(1)", "description text", "pre_data longblob", "pre_data_diff text", "post_data longblob", "post_data_diff text",
                    "disabled tinyint(1)" }),
                new string[][] {
                    new string[] { "Index_1", "disabled", "date" },
                    new string[] { "Index_2", "empid", "disabled", "date" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// patient_portal_credential_log: the PatientPortal_CredentialHistory_Log columns and its
        /// lookups (by patient, by portal user and access result, each over a date range).
        /// </summary>
        private void alterTables_patient_portal_credential_log(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("patient_portal_credential_log", false,
                new string[] { "acctid int", "datet datetime", "user_type int", "refid int", "gained_access tinyint(1)" },
                new string[][] {
                    new string[] { "Index_1", "acctid", "user_type", "datet" },
                    new string[] { "Index_2", "refid", "user_type", "gained_access", "datet" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// file_users_local: the FileUsers_Local columns and its lookups (by patient and user
        /// type, by referring id and user type, by user type and sent e-mail).
        /// </summary>
        private void alterTable_file_users_local(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("file_users_local", false,
                alterTables_join(alterTables_objectColumns, new string[] {
                    "acctid int", "datet datetime", "user_type int", "refid int", "username varchar(255)", "notes text",
                    "email varchar(255)", "sent_email tinyint(1)", "patient_last_name varchar(255)", "patient_first_name varchar(255)", "birthday date" }),
                new string[][] {
                    new string[] { "Index_1", "acctid", "user_type" },
                    new string[] { "Index_2", "refid", "user_type" },
                    new string[] { "Index_3", "user_type", "sent_email" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// mu_record: the MeaningfulUse_Record columns and lookups.
        /// </summary>
        private void alterTable_mu_record(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("mu_record", false, alterTables_muRecordColumns, alterTables_muRecordIndexes, wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// mu_record_file: the MeaningfulUse_Record columns and lookups, plus the source and
        /// destination file columns of MeaningfulUse_Record_File and a lookup on each file.
        /// </summary>
        private void alterTable_mu_record_file(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("mu_record_file", false,
                alterTables_join(alterTables_muRecordColumns, new string[] {
                    "source_file_table_type int", "source_file_id int", "source_file_table_number int",
                    "dest_file_table_type int", "dest_file_id int", "dest_file_table_number int", "dest_file_deleted_datetime datetime",
                    "is_health_info tinyint(1)", "is_edu_rsrc tinyint(1)", "edu_rsrc_identified_datetime datetime" }),
                alterTables_join(alterTables_muRecordIndexes, new string[][] {
                    new string[] { "Index_5", "source_file_table_type", "source_file_id", "source_file_table_number" },
                    new string[] { "Index_6", "dest_file_table_type", "dest_file_id", "dest_file_table_number" } }),
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// mu_record_secure_email: the MeaningfulUse_Record columns and lookups, plus
        /// receipt_received.
        /// </summary>
        private void alterTable_mu_record_secure_email(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("mu_record_secure_email", false,
                alterTables_join(alterTables_muRecordColumns, new string[] { "receipt_received tinyint(1)" }),
                alterTables_muRecordIndexes, wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// prescription_record_mu: the MeaningfulUse_Record_EprescribePrescription columns and
        /// its lookups by prescription date (alone, per patient, per prescriber).
        /// </summary>
        private void alterTable_prescription_record_mu(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("prescription_record_mu", false,
                new string[] { "created_datetime datetime", "rx_datetime datetime", "locid int", "empid int", "acctid int",
                    "control_schedule int", "transmission_method int" },
                new string[][] {
                    new string[] { "Index_1", "rx_datetime" },
                    new string[] { "Index_2", "acctid", "rx_datetime" },
                    new string[] { "Index_3", "empid", "rx_datetime" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// reminders, one table under its plain name: the columns the reminder queries select
        /// (recurrence, due date, patient, location, xml, dates, employee) and their lookups (by
        /// day and sign-off employee, by recurrence and day, by patient).
        /// </summary>
        private void alterTable_reminders(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("reminders", true,
                new string[] { "recid int default 0", "reminders_due_date datetime", "acctid int", "locid int", "rem_xml text",
                    "createdt datetime", "last_modified datetime", "empid int", "msg_datetime datetime" },
                new string[][] {
                    new string[] { "Index_2", "day", "soempid" },
                    new string[] { "Index_3", "recid", "day" },
                    new string[] { "Index_4", "acctid", "day" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// directemail, one table under its plain name: acctid and ported_to_version, which the
        /// direct e-mail updates set, and the lookup by location.
        /// </summary>
        private void alterTable_directemail(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("directemail", true,
                new string[] { "acctid int", "ported_to_version int" },
                new string[][] {
                    new string[] { "Index_1", "directid" },
                    new string[] { "Index_2", "locid", "uid" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// kno2_message: the Kno2_Message columns added to the direct-mail message (with the base
        /// columns its lookups need), and the lookups
        /// of the message lists (by application, draft, sent and complete state and date; by
        /// status; by scan version; by patient).
        /// </summary>
        private void alterTable_kno2_message(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("kno2_message", false,
                new string[] { "originating_application int", "acctid int", "is_draft tinyint(1)", "is_sent tinyint(1)", "complete tinyint(1)",
                    "date datetime", "stat_scan_performed_version_num int",
                    "kno2_id text", "comments text", "reason_for_disclosure text", "message_status int", "processed_type int",
                    "priority int", "message_type text", "message_resource_data longblob", "message_reference_list_data longblob" },
                new string[][] {
                    new string[] { "Index_1", "message_status", "complete" },
                    new string[] { "Index_2", "originating_application", "is_draft", "is_sent", "complete", "date" },
                    new string[] { "Index_3", "originating_application", "stat_scan_performed_version_num", "date" },
                    new string[] { "Index_4", "acctid", "date" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// kno2_message_to_address: its columns and the lookup by message.
        /// </summary>
        private void alterTable_kno2_message_to_address(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            alterTables_addMissing("kno2_message_to_address", false,
                new string[] { "message_table_number bigint", "message_id bigint", "to_address text", "complete tinyint(1)" },
                new string[][] { new string[] { "Index_1", "message_table_number", "message_id", "complete" } },
                wait, tempDbHandler, closeTempDbHandler);
        }

        /// <summary>
        /// The steps above in one: for every existing table of the standard name (through
        /// SqlHandler.getTables, or the one table of that name when plainTable), adds each column
        /// of columnDefs ("name type") whose name the table lacks, and each index of indexDefs
        /// (name, then its columns; "col(n)" for a prefix) whose name and ordered columns do not
        /// appear. An index of that name over other columns is dropped and rebuilt, since a
        /// table cannot hold two keys of one name. The definition is read once per table before
        /// any change, as in the other steps. A handler this method opens itself is stopped and
        /// disposed at the end when closeTempDbHandler is set.
        /// </summary>
        private void alterTables_addMissing(string standardTableName, bool plainTable, string[] columnDefs, string[][] indexDefs,
            bool wait, DatabaseHandler tempDbHandler, bool closeTempDbHandler, ProgressTracker progTrack = null, ThreadWrapper threadWrap = null)
        {
            List<string> tableNames = new List<string>();
            if (plainTable)
                tableNames.Add(standardTableName);
            else
            {
                // get only the existed tableNames
                List<SqlTableWrapper> tables = SqlHandler.getTables(standardTableName);
                if (!ValneVo.NotNullOrEmpty(tables))
                    return;
                foreach (SqlTableWrapper table in tables)
                {
                    bool exists = false;
                    string tableName = table.getTableName(null, out exists);
                    if (exists)
                        tableNames.Add(tableName);
                }
            }
            if (tableNames.Count == 0)
                return;

            DatabaseHandler dbHandler = null;
            bool openedHere = false;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    openedHere = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();

            if (progTrack != null)
                progTrack.TotalActions = tableNames.Count;

            try
            {
                foreach (string tableName in tableNames)
                {
                    if (ThreadWrapper.cancelled(threadWrap))
                        return;

                    string result = showCreateTable(tableName);
                    // if command results empty don't make any changes
                    if (string.IsNullOrEmpty(result))
                        return;
                    result = NORMETOString.ToUpper(result);

                    foreach (string columnDef in columnDefs)
                    {
                        string columnName = columnDef.Substring(0, columnDef.IndexOf(' '));
                        if (!result.Contains("`" + NORMETOString.ToUpper(columnName) + "` "))
                            dbHandler.runUpdate("alter table " + tableName + " add column " + columnDef + ";", !wait);
                    }

                    foreach (string[] indexDef in indexDefs)
                    {
                        string keyName = "KEY `" + NORMETOString.ToUpper(indexDef[0]) + "` (";
                        StringBuilder keyText = new StringBuilder(keyName);
                        StringBuilder columnList = new StringBuilder();
                        for (int i = 1; i < indexDef.Length; i++)
                        {
                            string col = NORMETOString.ToUpper(indexDef[i]);
                            int prefixPos = col.IndexOf('(');
                            if (i > 1)
                            {
                                keyText.Append(',');
                                columnList.Append(", ");
                            }
                            // A prefix prints after the quoted name, e.g. `INSERT_GUID`(64).
                            keyText.Append(prefixPos < 0 ? "`" + col + "`" : "`" + col.Substring(0, prefixPos) + "`" + col.Substring(prefixPos));
                            columnList.Append(indexDef[i]);
                        }
                        keyText.Append(')');

                        if (!result.Contains(keyText.ToString()))
                        {
                            StringBuilder update = new StringBuilder();
                            if (result.Contains(keyName))
                                update.Append("alter table " + tableName + " drop index " + indexDef[0] + ";");
                            update.Append("alter table " + tableName + " add index " + indexDef[0] + " (" + columnList + ");");
                            dbHandler.runUpdate(update.ToString(), !wait);
                        }
                    }

                    ProgressTracker.incrementAction(progTrack);
                }
            }
            finally
            {
                if (openedHere && closeTempDbHandler && dbHandler != null)
                {
                    dbHandler.stopAndWait();
                    VelteRix.BasicUtilities.Dispose(dbHandler);
                }
            }
        }
        #endregion
    }
}
