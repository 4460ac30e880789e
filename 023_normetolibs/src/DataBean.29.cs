/*
 * Brings a set of MySQL tables up to a required layout by reading each table's current definition
 * with showCreateTable, upper-casing it, and issuing ALTER TABLE statements only for columns,
 * indexes, primary keys or engine settings whose exact text is absent from that definition. Most
 * methods expand a base name through SqlHandler.getTables into a list of table wrappers, skip
 * wrappers whose getTableName reports idIsInt as false, and check each remaining physical table
 * the same way; alterTables_insurance instead works on its one named table. Every method picks its
 * handler by the same rule: when wait is false it uses the caller's temporary handler or obtains
 * one, otherwise the main handler, and it passes !wait to every runUpdate. Integration flags
 * decide which optional vendor-specific columns and indexes are added. alterTables starts
 * attempt_alterTables as a task with async set to true.
 */
using static normeto.libs.NORMETO_SSH_DB;
using System;
using System.Collections.Generic;
using System.Text;

using MySql.Data.MySqlClient;

using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using System.Linq;
using static normeto.opti.utilities.RensaFen;
using static normeto.opti.utilities.NORMETOTaskData;
using static normeto.libs.SqlHandler;
namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Returns as soon as the task is handed to NORMETOTask; the work itself happens in
        /// attempt_alterTables, so callers get no result and no exception from the schema changes
        /// here.
        /// </summary>
        public void alterTables()
        {
           
                // Wraps the method group attempt_alterTables in a delegate so the task runner can
                // invoke it later.
                NORMETOTaskData.TaskAction atd = new NORMETOTaskData.TaskAction(attempt_alterTables);
            NORMETOTask task = new NORMETOTask(false);
            // The object initializer sets async to true on the task data after its constructor
            // runs, so this flag is applied whatever the positional arguments set up.
            task.runTask(new NORMETOTaskData(atd, null, null, false, true, false, null, false)
            {
                  async = true
                });
        }

        /// <summary>
        /// Adds the provider id column and its index to every employees table when the mi7 flag is
        /// set; with the flag off, the method still loads the table list and each definition but
        /// issues no statement.
        /// </summary>
        public void alterTables_employees(bool mi7_integration_enabled, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {

            string tableName = "employees";



            // An empty or null list means there is nothing to check, so the method returns before
            // any handler is obtained.
            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            // Handler choice: wait false with no handler passed in obtains a temporary main
            // handler; wait false with one passed in reuses it; wait true ignores tempDbHandler
            // and uses the main handler.
            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    // The temporary handler is stored in both tempDbHandler and dbHandler, so the
                    // later null check leaves it in place.
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                // getTableName returns the physical name for this wrapper and reports through
                // idIsInt whether it applies; wrappers reporting false are skipped without reading
                // their definition.
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                // An empty definition ends the whole method with return rather than continue, so
                // tables later in the list are not checked on this call.
                string query = showCreateTable(TABLE);
                if (string.IsNullOrEmpty(query)) return;

                // Upper-casing makes each test below independent of the case the server used,
                // which is why every fragment is written in capitals while the ALTER statements
                // use any case.
                query = NORMETOString.ToUpper(query);



                // Each test is an exact substring match that includes type and default, so a
                // column already present with a different definition does not count as present.
                if (mi7_integration_enabled)
                {
                    if (!query.Contains("`MI7_HL7_PROVIDER_ID` VARCHAR(50) DEFAULT NULL"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column mi7_hl7_provider_id varchar(50) default null;", !wait);
                    if (!query.Contains("KEY `MI7_HL7_PROVIDER_ID_INDEX` (`MI7_HL7_PROVIDER_ID`)"))
                        dbHandler.runUpdate("alter table " + TABLE + " add index Mi7_hl7_provider_id_index (mi7_hl7_provider_id);", !wait);
                }

            }
        }
        /// <summary>
        /// Same flow as alterTables_employees applied to the locations tables, adding the mi7
        /// location id column and its index when the flag is set.
        /// </summary>
        public void alterTables_locations(bool mi7_integration_enabled, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {

            string tableName = "locations";



            // An empty or null table list returns at once, before a temporary handler could be
            // obtained.
            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            DatabaseHandler dbHandler = null;
            // When wait is true the tempDbHandler argument is ignored and the main handler is
            // used.
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                // The definition is read once per table before any change, so every test in this
                // iteration sees the table as it was before this pass.
                string query = showCreateTable(TABLE);
                if (string.IsNullOrEmpty(query)) return;

                query = NORMETOString.ToUpper(query);



                if (mi7_integration_enabled)
                {
                    // The column is added before its index is checked; when both are missing, the
                    // add column runs first so the add index statement can name it.
                    if (!query.Contains("`MI7_HL7_LOCATION_ID` VARCHAR(50) DEFAULT NULL"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column mi7_hl7_location_id varchar(50) default null;", !wait);
                    if (!query.Contains("KEY `MI7_HL7_LOCATION_ID_INDEX` (`MI7_HL7_LOCATION_ID`)"))
                        dbHandler.runUpdate("alter table " + TABLE + " add index Mi7_hl7_location_id_index (mi7_hl7_location_id);", !wait);
                }

            }
        }
        /// <summary>
        /// Adds optional eyecare-leaders and mi7 patient id columns with indexes, and always makes
        /// sure the two composite indexes Index_2 and Index_3 exist with the expected columns.
        /// </summary>
        public void alterTables_patients(bool eyecareLeaders_integration_enabled, bool mi7_integration_enabled, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            // Reused for each table that needs the two-part Index_3 statement; it stays null when
            // no table needs it.
            StringBuilder query = null;

            string tableName = "patients";



            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                string table_create_query = showCreateTable(TABLE);
                // An empty definition returns from the method, so remaining patient tables are
                // left untouched.
                if (string.IsNullOrEmpty(table_create_query)) return;

                table_create_query = NORMETOString.ToUpper(table_create_query);

                // The two integration blocks are independent: either, both or neither may run for
                // a table, each adding its own column and index.
                if (eyecareLeaders_integration_enabled)
                {
                    if (!table_create_query.Contains("`EYECARE_LEADERS_HL7_PATIENT_ID` VARCHAR(50) DEFAULT NULL"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column eyecare_leaders_hl7_patient_id varchar(50) default null;", !wait);
                    if (!table_create_query.Contains("KEY `EYECARE_LEADERS_HL7_PATIENT_ID_INDEX` (`EYECARE_LEADERS_HL7_PATIENT_ID`)"))
                        dbHandler.runUpdate("alter table " + TABLE + " add index Eyecare_leaders_hl7_patient_id_index (eyecare_leaders_hl7_patient_id);", !wait);
                }

                if (mi7_integration_enabled)
                {
                    if (!table_create_query.Contains("`MI7_HL7_PATIENT_ID` VARCHAR(50) DEFAULT NULL"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column mi7_hl7_patient_id varchar(50) default null;", !wait);
                    if (!table_create_query.Contains("KEY `MI7_HL7_PATIENT_ID_INDEX` (`MI7_HL7_PATIENT_ID`)"))
                        dbHandler.runUpdate("alter table " + TABLE + " add index Mi7_hl7_patient_id_index (mi7_hl7_patient_id);", !wait);
                }

                // Index_2 is only added, never dropped first, so an existing Index_2 on other
                // columns does not match the fragment and the add is still issued.
                if (!table_create_query.Contains("KEY `INDEX_2` (`ACCTID`,`IS_TEST_PATIENT`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_2 (acctid, is_test_patient);", !wait);

                // Index_3 is rebuilt when its columns differ: the full fragment misses but the
                // bare key name matches, so a drop is placed ahead of the add.
                if (!table_create_query.Contains("KEY `INDEX_3` (`BIRTHDAY`,`IS_TEST_PATIENT`)"))
                {
                    query = new StringBuilder();
                    // Example: a definition holding KEY `INDEX_3` (`BIRTHDAY`) fails the full test
                    // but passes this one, so the batch becomes drop index Index_3; followed by
                    // add index Index_3 (birthday, is_test_patient); in a single runUpdate.
                    if (table_create_query.Contains("KEY `INDEX_3`"))
                        query.Append("alter table " + TABLE + " drop index Index_3;");
                    query.Append("alter table " + TABLE + " add index Index_3 (birthday, is_test_patient);");
                    dbHandler.runUpdate(query.ToString(), !wait);
                }
            }
        }
        /// <summary>
        /// Gives each table found for tableName an auto-increment id primary key and up to five
        /// composite indexes on account, employee, record date and start time columns.
        /// </summary>
        private void alterTables_mc(string tableName, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            StringBuilder query = null;

            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                string query2 = showCreateTable(TABLE);
                if (string.IsNullOrEmpty(query2)) return;

                query2 = NORMETOString.ToUpper(query2);

                // With no primary key at all, any existing BIGINT(20) id column is dropped so the
                // new id column can be added under the same name as the primary key.
                if (!query2.Contains("PRIMARY KEY"))
                {
                    // Contains also matches an id column that has more after BIGINT(20), such as
                    // UNSIGNED, so such a column is dropped as well.
                    if (query2.Contains("`ID` BIGINT(20)")) dbHandler.runUpdate("alter table " + TABLE + " drop column id;", !wait);

                    dbHandler.runUpdate("alter table " + TABLE + " add column id bigint(20) unsigned not null auto_increment primary key;", !wait);
                }
                else if (!query2.Contains("PRIMARY KEY (`ID`)") && !query2.Contains("PRIMARY KEY  (`ID`)"))
                {
                    // Order is drop id column, drop the old primary key, then add the new id; the
                    // old key must go first because a table can hold only one PRIMARY KEY.
                    if (query2.Contains("`ID` BIGINT(20)")) dbHandler.runUpdate("alter table " + TABLE + " drop column id;", !wait);

                    dbHandler.runUpdate("alter table " + TABLE + " drop primary key;", !wait);
                    dbHandler.runUpdate("alter table " + TABLE + " add column id bigint(20) unsigned not null auto_increment primary key;", !wait);
                }

                // Index_2 is handled like patients Index_3: if the key name exists with other
                // columns it is dropped and re-added in one batched statement.
                if (!query2.Contains("KEY `INDEX_2` (`ACCTID`,`MEDICAL_RECORD_DATE`,`MR_START_TIME`)"))
                {
                    query = new StringBuilder();
                    if (query2.Contains("KEY `INDEX_2`"))
                        query.Append("alter table " + TABLE + " drop index Index_2;");
                    query.Append("alter table " + TABLE + " add index Index_2 (acctid, medical_record_date, mr_start_time);");
                    dbHandler.runUpdate(query.ToString(), !wait);
                }

                // Index_3 through Index_6 are only added when their exact column lists are absent;
                // none of them is dropped first.
                if (!query2.Contains("KEY `INDEX_3` (`ACCTID`,`LAST_UPDATED`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_3 (acctid, last_updated);", !wait);

                if (!query2.Contains("KEY `INDEX_4` (`MEDICAL_RECORD_DATE`,`ACCTID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_4 (medical_record_date, acctid);", !wait);

                if (!query2.Contains("KEY `INDEX_5` (`EMPID`,`MEDICAL_RECORD_DATE`,`MR_START_TIME`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_5 (empid, medical_record_date, mr_start_time);", !wait);
                if (!query2.Contains("KEY `INDEX_6` (`EMPID`,`ACCTID`,`MEDICAL_RECORD_DATE`,`MR_START_TIME`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_6 (empid, acctid, medical_record_date, mr_start_time);", !wait);
            }
        }
        /// <summary>
        /// Adds the last_modified_datetime column and five composite indexes to each table found
        /// for tableName.
        /// </summary>
        private void alterTables_ehr_file(string tableName, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {

            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                string query2 = showCreateTable(TABLE);
                // An empty definition stops the method, so later tables in the list are not
                // reached.
                if (string.IsNullOrEmpty(query2)) return;

                query2 = NORMETOString.ToUpper(query2);

                // The column must be in place before Index_2, which names it; this order makes
                // both statements valid when both are missing.
                if (!query2.Contains("`LAST_MODIFIED_DATETIME` DATETIME DEFAULT NULL"))
                    dbHandler.runUpdate("alter table " + TABLE + " add column last_modified_datetime datetime null default null;", !wait);
                // The check against the unchanged snapshot means Index_2 is requested even when
                // its column was added a line above in the same pass.
                if (!query2.Contains("KEY `INDEX_2` (`ACCTID`,`TYPE`,`LAST_MODIFIED_DATETIME`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_2 (acctid, type, last_modified_datetime);", !wait);
                if (!query2.Contains("KEY `INDEX_3` (`ACCTID`,`DATET`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_3 (acctid, datet);", !wait);
                if (!query2.Contains("KEY `INDEX_4` (`TYPE`,`DATET`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_4 (type, datet);", !wait);
                if (!query2.Contains("KEY `INDEX_5` (`EMPID`,`TYPE`,`DATET`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_5 (empid, type, datet);", !wait);
                if (!query2.Contains("KEY `INDEX_6` (`ACCTID`,`TYPE`,`DATET`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_6 (acctid, type, datet);", !wait);
            }
        }
        /// <summary>
        /// Ensures date, account and employee indexes on each appointment table, with the
        /// integration flags adding visit-tracking columns and indexes.
        /// </summary>
        public void alterTables_appts(string tableName, bool eyecareLeaders_integration_enabled, bool mi7_integration_enabled, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            // Built only when Index_3 needs replacing; each such table gets a fresh builder.
            StringBuilder query = null;

            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                string query2 = showCreateTable(TABLE);
                if (string.IsNullOrEmpty(query2)) return;

                query2 = NORMETOString.ToUpper(query2);

                // Index_2 and Index_4 through Index_7 are add-only; only Index_3 is dropped and
                // re-added when its columns differ.
                if (!query2.Contains("KEY `INDEX_2` (`MDATE`,`MTIME`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_2 (mdate, mtime);", !wait);
                if (!query2.Contains("KEY `INDEX_3` (`ACCTID`,`MDATE`)"))
                {
                    // Example: KEY `INDEX_3` (`ACCTID`) present gives drop index Index_3; add
                    // index Index_3 (acctid, mdate); sent together.
                    query = new StringBuilder();
                    if (query2.Contains("KEY `INDEX_3`"))
                        query.Append("alter table " + TABLE + " drop index Index_3;");
                    query.Append("alter table " + TABLE + " add index Index_3 (acctid, mdate);");
                    dbHandler.runUpdate(query.ToString(), !wait);
                }
                if (!query2.Contains("KEY `INDEX_4` (`MDATE`,`ACCTID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_4 (mdate, acctid);", !wait);
                if (!query2.Contains("KEY `INDEX_5` (`MDATE`,`EMPID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_5 (mdate, empid);", !wait);
                if (!query2.Contains("KEY `INDEX_6` (`EMPID`,`MDATE`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_6 (empid, mdate);", !wait);
                if (!query2.Contains("KEY `INDEX_7` (`MDATE`,`DELETED`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_7 (mdate, deleted);", !wait);

                // The four columns are checked before the two indexes that reference them, so on a
                // bare table all columns are added first and the indexes then name existing
                // columns.
                if (eyecareLeaders_integration_enabled)
                {
                    if (!query2.Contains("`ECL_IMW_VISIT_ID` VARCHAR(20) DEFAULT NULL"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column ecl_imw_visit_id varchar(20) default null;", !wait);
                    // The expected text includes DEFAULT '0' in quotes, the form in which the
                    // definition is matched, so the fragment must keep those quotes.
                    if (!query2.Contains("`ECL_IMW_SUBMITTED` TINYINT(1) DEFAULT '0'"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column ecl_imw_submitted tinyint(1) default '0';", !wait);
                    if (!query2.Contains("`ECL_IMW_APPT_ACTION` INT(10) DEFAULT '0'"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column ecl_imw_appt_action int(10) default '0';", !wait);
                    if (!query2.Contains("`ECL_IMW_APPT_DATA` LONGBLOB"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column ecl_imw_appt_data longblob;", !wait);
                    if (!query2.Contains("KEY `ECL_IMW_INDEX_1` (`ACCTID`,`ECL_IMW_VISIT_ID`)"))
                        dbHandler.runUpdate("alter table " + TABLE + " add index ecl_imw_index_1 (acctid, ecl_imw_visit_id);", !wait);
                    if (!query2.Contains("KEY `ECL_IMW_INDEX_2` (`ACCTID`,`MDATE`,`ECL_IMW_VISIT_ID`,`ECL_IMW_SUBMITTED`,`ECL_IMW_APPT_ACTION`)"))
                        dbHandler.runUpdate("alter table " + TABLE + " add index ecl_imw_index_2 (acctid, mdate, ecl_imw_visit_id, ecl_imw_submitted, ecl_imw_appt_action);", !wait);
                }

                // The mi7 block works on the same ecl_imw_visit_id column and ecl_imw_index_1
                // index as the eyecare-leaders block, not on mi7-named ones.
                if (mi7_integration_enabled)
                {
                    if (!query2.Contains("`ECL_IMW_VISIT_ID` VARCHAR(20) DEFAULT NULL"))
                        dbHandler.runUpdate("alter table " + TABLE + " add column ecl_imw_visit_id varchar(20) default null;", !wait);
                    if (!query2.Contains("KEY `ECL_IMW_INDEX_1` (`ACCTID`,`ECL_IMW_VISIT_ID`)"))
                        dbHandler.runUpdate("alter table " + TABLE + " add index ecl_imw_index_1 (acctid, ecl_imw_visit_id);", !wait);
                }
            }
        }
        /// <summary>
        /// Ensures eight composite indexes combining invoice id, account, day and employee on each
        /// table found for tableName.
        /// </summary>
        private void alterTables_invoice(string tableName, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {

            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                string query2 = showCreateTable(TABLE);
                // An empty definition returns, skipping the remaining tables.
                if (string.IsNullOrEmpty(query2)) return;

                query2 = NORMETOString.ToUpper(query2);

                // Each index is tested on its exact column order; an index with the same name but
                // another order counts as missing and is added again.
                if (!query2.Contains("KEY `INDEX_2` (`INVOICEID`,`ACCTID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_2 (invoiceid, acctid);", !wait);
                if (!query2.Contains("KEY `INDEX_3` (`DAY`,`INVOICEID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_3 (day, invoiceid);", !wait);
                if (!query2.Contains("KEY `INDEX_4` (`ACCTID`,`DAY`,`INVOICEID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_4 (acctid, day, invoiceid);", !wait);
                if (!query2.Contains("KEY `INDEX_5` (`DAY`,`EMPID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_5 (day, empid);", !wait);
                if (!query2.Contains("KEY `INDEX_6` (`EMPID`,`DAY`,`INVOICEID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_6 (empid, day, invoiceid);", !wait);
                if (!query2.Contains("KEY `INDEX_7` (`ACCTID`,`DAY`,`EMPID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_7 (acctid, day, empid);", !wait);
                if (!query2.Contains("KEY `INDEX_8` (`ACCTID`,`EMPID`,`DAY`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_8 (acctid, empid, day);", !wait);
                if (!query2.Contains("KEY `INDEX_9` (`EMPID`,`ACCTID`,`DAY`,`INVOICEID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_9 (empid, acctid, day, invoiceid);", !wait);
            }
        }
        /// <summary>
        /// Ensures a single day-and-account index on each table found for tableName.
        /// </summary>
        private void alterTables_rslip(string tableName, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {

            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                string query2 = showCreateTable(TABLE);
                // As elsewhere, an empty definition ends the method rather than skipping only this
                // table.
                if (string.IsNullOrEmpty(query2)) return;

                query2 = NORMETOString.ToUpper(query2);

                if (!query2.Contains("KEY `INDEX_2` (`DAY`,`ACCTID`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_2 (day, acctid);", !wait);
            }
        }

        /// <summary>
        /// Works on the single table named insurance without expanding it through getTables, adding
        /// company and plan id columns and a pair index for each enabled integration.
        /// </summary>
        public void alterTables_insurance(bool eyecareLeaders_integration_enabled, bool mi7_integration_enabled, bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            // With both flags off nothing can change, so the method returns before reading the
            // definition or obtaining a handler.
            if (!eyecareLeaders_integration_enabled && !mi7_integration_enabled) return;

            string tableName = "insurance";

            // The definition is read before the handler is chosen, so an empty result returns
            // without obtaining a temporary handler.
            string query2 = showCreateTable(tableName);

            if (string.IsNullOrEmpty(query2)) return;

            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();

            query2 = NORMETOString.ToUpper(query2);

            // Each block adds its two columns before the index that combines them, so the index
            // statement names existing columns.
            if (eyecareLeaders_integration_enabled)
            {
                if (!query2.Contains("`ECL_IMW_INS_COMP_ID` VARCHAR(20) DEFAULT NULL"))
                    dbHandler.runUpdate("alter table " + tableName + " add column ecl_imw_ins_comp_id varchar(20) default null;", !wait);
                if (!query2.Contains("`ECL_IMW_INS_PLAN_ID` VARCHAR(20) DEFAULT NULL"))
                    dbHandler.runUpdate("alter table " + tableName + " add column ecl_imw_ins_plan_id varchar(20) default null;", !wait);
                if (!query2.Contains("KEY `ECL_IMW_INDEX_1` (`ECL_IMW_INS_COMP_ID`,`ECL_IMW_INS_PLAN_ID`)"))
                    dbHandler.runUpdate("alter table " + tableName + " add index ecl_imw_index_1 (ecl_imw_ins_comp_id, ecl_imw_ins_plan_id);", !wait);
            }

            if (mi7_integration_enabled)
            {
                if (!query2.Contains("`MI7_INS_COMP_ID` VARCHAR(20) DEFAULT NULL"))
                    dbHandler.runUpdate("alter table " + tableName + " add column mi7_ins_comp_id varchar(20) default null;", !wait);
                if (!query2.Contains("`MI7_INS_PLAN_ID` VARCHAR(20) DEFAULT NULL"))
                    dbHandler.runUpdate("alter table " + tableName + " add column mi7_ins_plan_id varchar(20) default null;", !wait);
                if (!query2.Contains("KEY `MI7_INDEX_1` (`MI7_INS_COMP_ID`,`MI7_INS_PLAN_ID`)"))
                    dbHandler.runUpdate("alter table " + tableName + " add index mi7_index_1 (mi7_ins_comp_id, mi7_ins_plan_id);", !wait);
            }
        }


        /// <summary>
        /// Adds five entity-type indexes to each hl7_entity table and, under one narrow local
        /// setup, converts an InnoDB table to MyISAM.
        /// </summary>
        private void alterTables_hl7_entity(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false)
        {
            string tableName = "hl7_entity";
            // The extra argument passed to getTables is specific to this table family; the other
            // methods call it with the name alone.
            List<SqlTableWrapper> Tables = SqlHandler.getTables(tableName, INI_FID_Types.HL7Entity_Count);
            if (!ValneVo.NotNullOrEmpty(Tables)) return;

            DatabaseHandler dbHandler = null;
            if (!wait)
            {
                if (tempDbHandler == null)
                {
                    closeTempDbHandler = true;
                    tempDbHandler = dbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
                }
                else
                    dbHandler = tempDbHandler;
            }
            if (dbHandler == null)
                dbHandler = SqlHandler.MainDatabaseHandler();
            foreach (SqlTableWrapper Table in Tables)
            {
                bool idIsInt = false;
                string TABLE = Table.getTableName(null, out idIsInt);
                if (!idIsInt)
                    continue;
                string query2 = showCreateTable(TABLE);
                // An empty definition returns, so later hl7_entity tables are neither indexed nor
                // converted.
                if (string.IsNullOrEmpty(query2)) return;

                query2 = NORMETOString.ToUpper(query2);

                if (!query2.Contains("KEY `INDEX_2` (`ENTITY_TYPE`,`PATIENT_ACCTID`,`HIE_TYPE`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_2 (entity_type, patient_acctid, hie_type);", !wait);
                if (!query2.Contains("KEY `INDEX_3` (`ENTITY_TYPE`,`COMPLETE`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_3 (entity_type, complete);", !wait);
                if (!query2.Contains("KEY `INDEX_4` (`ENTITY_TYPE`,`UPLOAD_COMPLETE`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_4 (entity_type, upload_complete);", !wait);
                if (!query2.Contains("KEY `INDEX_5` (`ENTITY_TYPE`,`HIE_TYPE`,`ACTIVE`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_5 (entity_type, hie_type, active);", !wait);
                if (!query2.Contains("KEY `INDEX_6` (`ENTITY_TYPE`,`COMPLETE`,`LAST_MODIFIED_DATE`)"))
                    dbHandler.runUpdate("alter table " + TABLE + " add index Index_6 (entity_type, complete, last_modified_date);", !wait);

                // The application info is fetched once per table inside the loop, after that
                // table's indexes have been requested.
                ApplicationInfo appInfo = getAppInfo();
                // Conversion needs all of these: local database, one of the two listed
                // applications, no local web database, the exclusive local simulation config, sync
                // debugging off, and the snapshot showing InnoDB under either the TYPE= or ENGINE=
                // spelling.
                if (appInfo.DbLoc.Equals(DatabaseLocation.Local) && (appInfo.ApplicationProp.Equals(RensaFen.Application.PMRFE) || appInfo.ApplicationProp.Equals(RensaFen.Application.PMRSE)) && appInfo.LocalWebDb == null && appInfo.Config.Equals(WebDatabaseConfig.ExclusiveLocalSimulation) && !appInfo.Hl7SyncDebug
                    && (query2.Contains("TYPE=INNODB") || query2.Contains("ENGINE=INNODB")))
                {
                    // Looks for a statement already running that matches either spelling of the
                    // conversion, so a second conversion of the same table is not started while
                    // one is in progress.
                    bool alreadyRunning = matchingRunningCommand(null, new List<string>
                    {
                        "ALTER TABLE " + NORMETOString.ToUpper(TABLE) + " ENGINE = MYISAM",
                        "ALTER TABLE " + NORMETOString.ToUpper(TABLE) + " TYPE = MYISAM"
                    });

                    if (!alreadyRunning)
                    {
                        // Built in the older TYPE= form and upper-cased; for example table
                        // hl7_entity gives ALTER TABLE HL7_ENTITY TYPE=MYISAM;.
                        string statement = NORMETOString.ToUpper("alter table " + TABLE + " type=MyISAM;");

                        // A null version or one starting with 4. keeps TYPE=; one starting with 5.
                        // turns the example into ALTER TABLE HL7_ENTITY ENGINE=MYISAM;; any other
                        // prefix leaves TYPE= unchanged.
                        if (mysqlversion == null || mysqlversion.StartsWith("4."))
                            statement = statement.Replace("ENGINE=", "TYPE=");
                        else if (mysqlversion.StartsWith("5."))
                            statement = statement.Replace("TYPE=", "ENGINE=");

                        // Runs the conversion through the same handler and wait rule as the index
                        // statements above.
                        dbHandler.runUpdate(statement, !wait);
                    }

                }
            }
        }

    }
}
