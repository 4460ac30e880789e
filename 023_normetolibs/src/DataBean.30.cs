/*
 * Brings several message and analytics tables up to date and writes single records to the main
 * database. The alterTable methods share one pattern. Each looks up every physical table for a
 * base name, reads its CREATE TABLE text, upper-cases it and matches exact index definitions. Only
 * the indexes whose text is absent are dropped or added. The save, set, update and delete methods
 * build SQL text by concatenation, with string and date values passed through validateStr or
 * validateDate. Most of them count success as exactly one affected row. When auditing is enabled,
 * those touching patients, comments or contact orders record an audit entry with before and after
 * objects, and only after that one-row success.
 */
using System.Collections.Generic;
using System.Data;
using normeto.opti.utilities;

namespace normeto.libs {
  public partial class DataBean {

    /// <summary>
    /// Drops Index_1 from every physical table of this base name that still has one. The same
    /// handler set-up repeats in each alterTable method. With wait false, the statements go to a
    /// temporary handler: the caller's if one was passed, otherwise one fetched here. With wait
    /// true, they go to the main handler. The second argument given to runUpdate is always the
    /// inverse of wait.
    /// </summary>
    private void alterTable_cpmmessage_mail_message_member_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "cpmmessage_mail_message_member_v2";
      var sqlTables = SqlHandler.getTables(table);
      // No matching tables means nothing to alter, so the method returns before any handler is
      // fetched.
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        // Tables whose out flag comes back false are skipped without reading their definition.
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        // An empty CREATE TABLE text ends the whole method, not just this table, so tables later
        // in the list are left unchecked.
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        // The stored text is upper-cased so that every pattern below can be written in upper case,
        // whatever case the server reports names in.
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        // The pattern stops at the closing backtick, so any Index_1 is dropped whatever columns it
        // covers, while a name such as Index_10 does not match.
        if(createTableStr.Contains("KEY `INDEX_1`")) {
          var sb = new System.Text.StringBuilder();
          sb.Append("alter table " + tableName + " drop index Index_1;");
          dbHandler.runUpdate(sb.ToString(), !wait);
        }
      }
    }

    /// <summary>
    /// Same lookup, handler choice and per-table loop as the method above. It drops any Index_1
    /// found on each user-action table of this base name.
    /// </summary>
    private void alterTable_cpmmessage_mail_user_action_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "cpmmessage_mail_user_action_v2";
      var sqlTables = SqlHandler.getTables(table);
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        // The drop runs only when the index is present; running it on a table without Index_1
        // would be a statement against a missing index.
        if(createTableStr.Contains("KEY `INDEX_1`")) {
          var sb = new System.Text.StringBuilder();
          sb.Append("alter table " + tableName + " drop index Index_1;");
          dbHandler.runUpdate(sb.ToString(), !wait);
        }
      }
    }

    /// <summary>
    /// Ensures three indexes per table: Index_1 and Index_2 on thread columns, and Index_3 on
    /// last_modified_datetime. Each is matched against the exact column list the server prints, for
    /// example KEY `INDEX_1` (`THREAD_TABLE_NUMBER`,`THREAD_ID`,`INSERT_GUID`).
    /// </summary>
    private void alterTable_cpmmessage_im_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "cpmmessage_im_v2";
      var sqlTables = SqlHandler.getTables(table);
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        // The match is exact text, with no spaces after commas and columns in order, so an Index_1
        // that differs in any column or order makes this add run.
        if(!createTableStr.Contains("KEY `INDEX_1` (`THREAD_TABLE_NUMBER`,`THREAD_ID`,`INSERT_GUID`)"))
          dbHandler.runUpdate("alter table " + tableName + " add index Index_1 (thread_table_number, thread_id, insert_guid);", !wait);
        // Index_2 is replaced rather than only added. If an Index_2 exists with other columns, say
        // (thread_table_number, thread_id), the full pattern fails but the short one matches. A
        // drop is then put before the add, and both statements go out together in one runUpdate
        // call.
        if(!createTableStr.Contains("KEY `INDEX_2` (`THREAD_TABLE_NUMBER`,`THREAD_ID`,`SENT_DATETIME`)")) {
          var sb = new System.Text.StringBuilder();
          if(createTableStr.Contains("KEY `INDEX_2`")) sb.Append("alter table " + tableName + " drop index Index_2;");
          sb.Append("alter table " + tableName + " add index Index_2 (thread_table_number, thread_id, sent_datetime);");
          dbHandler.runUpdate(sb.ToString(), !wait);
        }
        // Index_3 is added when its single-column definition is not found.
        if(!createTableStr.Contains("KEY `INDEX_3` (`LAST_MODIFIED_DATETIME`)"))
          dbHandler.runUpdate("alter table " + tableName + " add index Index_3 (last_modified_datetime);", !wait);
      }
    }

    /// <summary>
    /// Ensures Index_1 on insert_guid and Index_2 on last_modified_datetime for each thread table.
    /// Each is added on its own only when its exact definition is missing from the CREATE TABLE
    /// text.
    /// </summary>
    private void alterTable_cpmmessage_im_thread_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "cpmmessage_im_thread_v2";
      var sqlTables = SqlHandler.getTables(table);
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        if(!createTableStr.Contains("KEY `INDEX_1` (`INSERT_GUID`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_1 (insert_guid);", !wait);
        if(!createTableStr.Contains("KEY `INDEX_2` (`LAST_MODIFIED_DATETIME`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_2 (last_modified_datetime);", !wait);
      }
    }

    /// <summary>
    /// For each thread-member table, removes any Index_1 and then ensures Index_2 on
    /// last_modified_datetime. Both checks use the same upper-cased text read once before either
    /// statement runs.
    /// </summary>
    private void alterTable_cpmmessage_im_thread_member_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "cpmmessage_im_thread_member_v2";
      var sqlTables = SqlHandler.getTables(table);
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        // The drop is chosen by name alone, so every existing Index_1 goes regardless of its
        // columns.
        if(createTableStr.Contains("KEY `INDEX_1`")) {
          var sb = new System.Text.StringBuilder();
          sb.Append("alter table " + tableName + " drop index Index_1;");
          dbHandler.runUpdate(sb.ToString(), !wait);
        }

        // Index_2 is added when its exact single-column definition is absent.
        if(!createTableStr.Contains("KEY `INDEX_2` (`LAST_MODIFIED_DATETIME`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_2 (last_modified_datetime);", !wait);
      }
    }

    /// <summary>
    /// Drops any Index_1 from each im user-action table of this base name, in the same way as the
    /// mail user-action method.
    /// </summary>
    private void alterTable_cpmmessage_im_user_action_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "cpmmessage_im_user_action_v2";
      var sqlTables = SqlHandler.getTables(table);
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        if(createTableStr.Contains("KEY `INDEX_1`")) {
          var sb = new System.Text.StringBuilder();
          sb.Append("alter table " + tableName + " drop index Index_1;");
          dbHandler.runUpdate(sb.ToString(), !wait);
        }
      }
    }

    private void alterTable_cpmmessage_im_thread_user_action_v2(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
    }

    /// <summary>
    /// Ensures Index_1 on the date column for each monthly granular analytics table. The add is
    /// skipped when the exact definition KEY `INDEX_1` (`DATE`) is already present.
    /// </summary>
    private void alterTable_customer_analytics_granular_bymonth_local(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "customer_analytics_granular_bymonth_local";
      var sqlTables = SqlHandler.getTables(table);
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        if(!createTableStr.Contains("KEY `INDEX_1` (`DATE`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_1 (date);", !wait);
      }
    }

    /// <summary>
    /// Ensures three indexes per survey table: uploaded, (empid, category, sub_category, date) and
    /// (category, sub_category, date). Each add is decided separately against the same upper-cased
    /// definition text.
    /// </summary>
    private void alterTable_customer_analytics_survey_by_emp_and_day_local(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "customer_analytics_survey_by_emp_and_day_local";
      var sqlTables = SqlHandler.getTables(table);
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        if(!createTableStr.Contains("KEY `INDEX_1` (`UPLOADED`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_1 (uploaded);", !wait);
        // Column order matters to the match. An index on (category, empid, sub_category, date)
        // would not satisfy this pattern and the add would run.
        if(!createTableStr.Contains("KEY `INDEX_2` (`EMPID`,`CATEGORY`,`SUB_CATEGORY`,`DATE`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_2 (empid, category, sub_category, date);", !wait);
        if(!createTableStr.Contains("KEY `INDEX_3` (`CATEGORY`,`SUB_CATEGORY`,`DATE`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_3 (category, sub_category, date);", !wait);
      }
    }

    /// <summary>
    /// Ensures Index_1 on uploaded and Index_2 on (category, sub_category, date) for each action
    /// table, each added only when its exact text is missing.
    /// </summary>
    private void alterTable_customer_analytics_action_local(bool wait = true, DatabaseHandler tempDbHandler = null, bool closeTempDbHandler = false) {
      string table = "customer_analytics_action_local";
      var sqlTables = SqlHandler.getTables(table);
      if(!ValneVo.NotNullOrEmpty(sqlTables)) return;

      DatabaseHandler dbHandler = null;
      if(!wait) {
        if(tempDbHandler == null) {
          closeTempDbHandler = true;
          dbHandler = tempDbHandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);
        } else dbHandler = tempDbHandler;
      }
      if(dbHandler == null) dbHandler = SqlHandler.MainDatabaseHandler();

      foreach(var sqlTable in sqlTables) {
        bool tableNameTemp;
        var tableName = sqlTable.getTableName(null, out tableNameTemp);
        if(!tableNameTemp) continue;

        var createTableStrTemp = showCreateTable(tableName);
        if(string.IsNullOrEmpty(createTableStrTemp)) return;
        var createTableStr = NORMETOString.ToUpper(createTableStrTemp);

        if(!createTableStr.Contains("KEY `INDEX_1` (`UPLOADED`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_1 (uploaded);", !wait);
        if(!createTableStr.Contains("KEY `INDEX_2` (`CATEGORY`,`SUB_CATEGORY`,`DATE`)")) dbHandler.runUpdate("alter table " + tableName + " add index Index_2 (category, sub_category, date);", !wait);
      }
    }

    /// <summary>
    /// Stores the byte buffer in the signature column of one employee. The query keeps a ?
    /// placeholder for the bytes, and runSaveFile is given the buffer alongside it, while empid is
    /// written into the text as a number. True only when the call reports exactly one row.
    /// </summary>
    public bool saveEmpSig(int empid, byte[] buffer) {
      var sb = new System.Text.StringBuilder().Append("update employees set signature=? where empid=").Append(empid);
      return SqlHandler.MainDatabaseHandler().runSaveFile(sb.ToString(), buffer) == 1;
    }

    /// <summary>
    /// Replaces the xml of the post_letter row keyed by letter number and type. False when no row,
    /// or more than one, matched.
    /// </summary>
    public bool savePostLetter(int letter, int type, string xml) {
      return SqlHandler.MainDatabaseHandler().runUpdate("update post_letter set xml=" + validateStr(xml) + " where letternum=" + letter + " and type=" + type) == 1;
    }

    /// <summary>
    /// Saves a RecForProc record, choosing insert or update by rfid. An rfid of 0 means a new
    /// record. It is inserted, and the new id is then read back and stored on the object. Any other
    /// rfid updates the row with that id. Returns false when the write does not report exactly one
    /// row.
    /// </summary>
    public bool saveRecForProc(RecForProc rfp) {
      string q = null;

      if(rfp.rfid == 0) {
        // The insert passes 0 as the id, and the real id is taken from the follow-up select rather
        // than from this statement.
        q = new System.Text.StringBuilder().Append("insert into recbyproc (id,name,billc,diagc,xml) values (0,").Append(validateStr(rfp.name)).Append(',').Append(validateStr(rfp.bill_codes)).Append(',').Append(validateStr(rfp.diag_codes)).Append(',').Append(validateStr(rfp.writeXML())).Append(')').ToString();
        // On a failed insert the method returns at once and rfp.rfid stays 0.
        if(SqlHandler.MainDatabaseHandler().runUpdate(q) != 1) {
          return false;
        } else {
          // The new id is found by matching every inserted value and taking the largest id. If two
          // identical records exist with ids 7 and 12, the object gets 12. writeXML is called
          // again here, so it must give the same text as for the insert for the row to match.
          string q2 = new System.Text.StringBuilder().Append("select max(id) from recbyproc where name=").Append(validateStr(rfp.name)).Append(" and billc=").Append(validateStr(rfp.bill_codes)).Append(" and diagc=").Append(validateStr(rfp.diag_codes)).Append(" and xml=").Append(validateStr(rfp.writeXML())).ToString();
          DatabaseReader r = SqlHandler.MainDatabaseHandler().runQuery(q2);

          // No reader, or no row to read, counts as failure, and the reader is closed before
          // returning.
          if(r == null || !r.Read()) {
            DatabaseReader.close(r);
            return false;
          } else {
            rfp.rfid = r.GetInt32(0);
            r.Close();
            return true;
          }
        }
      } else {
        // The existing row is found only by id; every other column is overwritten from the object.
        q = new System.Text.StringBuilder().Append("update recbyproc set name=").Append(validateStr(rfp.name)).Append(",billc=").Append(validateStr(rfp.bill_codes)).Append(",diagc=").Append(validateStr(rfp.diag_codes)).Append(",xml=").Append(validateStr(rfp.writeXML())).Append(" where id=").Append(rfp.rfid).ToString();
        return SqlHandler.MainDatabaseHandler().runUpdate(q) == 1;
      }
    }

    /// <summary>
    /// Records the page, account and employee last seen for an IP address in comp_log. It updates
    /// the existing row for that IP, or inserts a new one when the update does not change exactly
    /// one row.
    /// </summary>
    public bool setMain(int page, int acctid, string ip, int empid) {
      // Negative employee ids are stored as 0; for example, -1 becomes 0.
      if(empid < 0) empid = 0;
      string q = new System.Text.StringBuilder().Append("update comp_log set page=").Append(page).Append(", acctid=").Append(acctid).Append(", day=now(), empid=").Append(empid).Append(" where ip=").Append(validateStr(ip)).ToString();
      // Any count other than one, whether zero rows for a new IP or several rows, leads on to the
      // insert.
      if(SqlHandler.MainDatabaseHandler().runUpdate(q) == 1) {
        return true;
      } else {
        q = new System.Text.StringBuilder().Append("insert into comp_log (ip, day, page, acctid,empid) values (").Append(validateStr(ip)).Append(",now(),").Append(page).Append(',').Append(acctid).Append(',').Append(empid).Append(')').ToString();
        return SqlHandler.MainDatabaseHandler().runUpdate(q) == 1;
      }
    }

    /// <summary>
    /// Sets a patient's active flag and last_update. The patient is loaded first, so a missing
    /// patient returns false and nothing is written. The loaded object also supplies the "before"
    /// side of the audit entry.
    /// </summary>
    public bool setPatActive(int acctid, bool active) {
      AuditLog_RecordAction.AddWrapper addWrapperPat;
      var oldPat = getPatient(acctid, out addWrapperPat);
      if(oldPat == null) return false;

      var q = new System.Text.StringBuilder().Append("update patients set active=").Append(active ? "1" : "0").Append(", last_update=now() where acctid=").Append(acctid).ToString();
      var updateCount = SqlHandler.MainDatabaseHandler().runUpdate(q);
      if(AuditLog_Status.auditLogIsEnabled() && updateCount == 1) {
        // The "after" object is a copy of the loaded patient with only active and
        // lastModifiedDateTime changed. The time comes from the local clock, while the row itself
        // takes the database's now().
        Patient newPat = NORMETOObject.MakeCopy<Patient>(oldPat, true, true);
        newPat.active = active;
        newPat.lastModifiedDateTime = System.DateTime.Now;
        AuditLog_RecordAction.add<Patient>(acctid, null, "patients", 0, q, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, oldPat, newPat);
      }
      return updateCount == 1;
    }

    /// <summary>
    /// Recomputes an account's balances by summing pat_bal and ins_bal over two sources. The first
    /// is trans_data rows of type 0, 2 or 5. The second is trans_pay rows with type below 1000.
    /// Both count only invoices of this account that are not voided and not quotes. The totals and
    /// the payment flag are handed to updatePatBalance, whose result is returned.
    /// </summary>
    public bool updateBalances(int acctid, bool payment) {
      string q = "select t.pat_bal, t.ins_bal from trans_data as t, invoice as i where (t.type=0 or t.type=2  or t.type=5) and t.invoiceid=i.invoiceid and i.void_day is null and i.quote=0 and i.acctid=" + acctid;
      // When auditing is on, each query is logged once per table it reads, here trans_data and
      // invoice.
      if(AuditLog_Status.auditLogIsEnabled()) {
        AuditLog_RecordAction.add(acctid, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionPayment, q, NORMETOAdmin.DataActionType.Query);
        AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, q, NORMETOAdmin.DataActionType.Query);
      }
      DatabaseReader @read = SqlHandler.MainDatabaseHandler().runQuery(q);

      // The totals are longs, so sums of many int columns do not wrap. With rows (100, 50) and
      // (-20, 0) they come to 80 and 50.
      long pat_add = 0;
      long ins_add = 0;
      // A null reader or an empty result leaves the totals unchanged, and the reader is closed
      // either way.
      if(@read != null && @read.Read()) {
        do {
          pat_add += @read.GetInt32(0);
          ins_add += @read.GetInt32(1);
        } while(@read.Read());
      }
      DatabaseReader.close(@read);

      // The second query adds the pay table's amounts into the same running totals.
      q = "select t.pat_bal, t.ins_bal from trans_pay as t, invoice as i where t.type<1000 and t.invoiceid=i.invoiceid and i.void_day is null and i.quote=0 and i.acctid=" + acctid;
      if(AuditLog_Status.auditLogIsEnabled()) {
        AuditLog_RecordAction.add(acctid, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, q, NORMETOAdmin.DataActionType.Query);
        AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, q, NORMETOAdmin.DataActionType.Query);
      }
      @read = SqlHandler.MainDatabaseHandler().runQuery(q);
      if(@read != null && @read.Read()) {
        do {
          pat_add += @read.GetInt32(0);
          ins_add += @read.GetInt32(1);
        } while(@read.Read());
      }
      DatabaseReader.close(@read);

      // Both totals reach updatePatBalance even when neither query returned rows, in which case
      // they are 0 and 0.
      return updatePatBalance(acctid, pat_add, ins_add, payment);
    }

    /// <summary>
    /// Saves a billing code. With no old id, or an old id that getBill cannot find, it creates a
    /// new bill instead. Otherwise it updates the row keyed by the old id, which lets the billid
    /// itself be renamed.
    /// </summary>
    public bool updateBill(Billing bill, string old_billid) {
      if(old_billid == null || getBill(old_billid) == null) {
        return createBill(bill);
      } else {
        // Each bool becomes a ready-made set fragment with a leading comma, so the fragments can
        // be appended straight into the statement.
        string tax = ", taxable=0";
        if(bill.tax) {
          tax = ", taxable=1";
        }
        string rslip = ", rslip=0";
        if(bill.rslip) {
          rslip = ", rslip=1";
        }
        string optV = ", optician=0";
        if(bill.optician) {
          optV = ", optician=1";
        }
        string fe = ", full_exam=0";
        if(bill.full_exam) {
          fe = ", full_exam=1";
        }
        string frame = ", frame=0";
        if(bill.frame) {
          frame = ", frame=1";
        }
        string misc = ", misc=0";
        if(bill.misc) {
          misc = ", misc=1";
        }
        string mods = ", modifiers=0";
        if(bill.modifiers) {
          mods = ", modifiers=1";
        }
        string del = ", deleted=0";
        if (bill.deleted) del = ", deleted=1";
        var tax2 = ", tax2=" + (bill.tax2 ? "1" : "0");
        var includeHL7 = ", includehl7=" + (bill.includeHL7 ? "1" : "0");

        // The where clause uses old_billid while the set clause writes bill.billid. Changing the
        // code therefore moves the row to its new id in one statement.
        string q = new System.Text.StringBuilder().Append("update billing set billid=").Append(validateStr(bill.billid)).Append(",t_group=").Append((int)bill.group).Append(", procid=").Append(validateStr(bill.procid)).Append(",descr=").Append(validateStr(bill.description)).Append(", t_type=").Append((int)bill.t_type).Append(", time=").Append(bill.time).Append(tax).Append(rslip).Append(misc).Append(mods).Append(", xml=").Append(validateStr(bill.feexml)).Append(optV).Append(fe).Append(frame).Append(",place=").Append(validateStr(bill.place)).Append(", type=").Append(validateStr(bill.types)).Append(",diags=").Append(validateStr(bill.diags)).Append(",footer=").Append(validateStr(bill.footer)).Append(",quant=").Append(bill.quant).Append(del).Append(includeHL7).Append(tax2).Append(" where billid=").Append(validateStr(old_billid)).ToString();

        return SqlHandler.MainDatabaseHandler().runUpdate(q) == 1;
      }
    }

    /// <summary>
    /// Updates one comment matched by both account and comment id. The audit entry, with oldComment
    /// as before and comment as after, is written only when exactly one row changed.
    /// </summary>
    public bool updateCom(Comment comment, Comment oldComment) {
      string q = new System.Text.StringBuilder().Append("update comments set comment=").Append(validateStr(comment.text)).Append(", type=").Append(validateStr(comment.type)).Append(",xml=").Append(validateStr(comment.xml)).Append(" where acctid=").Append(comment.acctid).Append(" and commentid=").Append(comment.comid).ToString();
      var updateCount = SqlHandler.MainDatabaseHandler().runUpdate(q);
      if(AuditLog_Status.auditLogIsEnabled() && updateCount == 1)
        AuditLog_RecordAction.add(comment.acctid, comment.comid, "comments", 0, q, NORMETOAdmin.DataType.Comment, NORMETOAdmin.DataViewType.ViewCom, NORMETOAdmin.DataActionType.Update, oldComment, comment);
      return updateCount == 1;
    }

    /// <summary>
    /// Deletes one comment by account and comment id. On a one-row delete with auditing on, it logs
    /// the removed comment as before and null as after.
    /// </summary>
    public bool deleteCom(Comment com) {
      string q = new System.Text.StringBuilder().Append("delete from comments where acctid=").Append(com.acctid).Append(" and commentid=").Append(com.comid).ToString();
      var deleteCount = SqlHandler.MainDatabaseHandler().runUpdate(q);
      if(AuditLog_Status.auditLogIsEnabled() && deleteCount == 1)
        AuditLog_RecordAction.add(com.acctid, com.comid, "comments", 0, q, NORMETOAdmin.DataType.Comment, NORMETOAdmin.DataViewType.ViewCom, NORMETOAdmin.DataActionType.Delete, com, (Comment)null);
      return deleteCount == 1;
    }

    /// <summary>
    /// Writes every company field, including the XML from getXML, in one update. The statement has
    /// no where clause, so it applies to every row in company. Success is any non-zero count rather
    /// than exactly one, and any exception turns into false.
    /// </summary>
    public bool updateComp(Company comp) {
      try {
        string q = new System.Text.StringBuilder().Append("update company set comp_name=").Append(validateStr(comp.name)).Append(", address=").Append(validateStr(comp.address)).Append(", phone=").Append(validateStr(comp.phone)).Append(", password=").Append(validateStr(comp.password)).Append(", taxid=").Append(validateStr(comp.getTaxID(1))).Append(", medgroup=").Append(validateStr(comp.medgroup)).Append(", mpassword=").Append(validateStr(comp.mpassword)).Append(",over_disc=").Append(comp.over_disc).Append(",stax2=").Append(comp.getSTax(1)).Append(",regemp=").Append(validateStr(comp.regEmp)).Append(",limemp=").Append(validateStr(comp.limitedEmp)).Append(",mastemp=").Append(validateStr(comp.mastEmp)).Append(",log=").Append(comp.user_logging).Append(",security=").Append(comp.security_access).Append(",hcfa_zero=").Append(getBool(comp.hcfa_form_zero)).Append(",npi=").Append(validateStr(comp.npi)).Append(",xml=").Append(validateStr(comp.getXML())).ToString();

        return SqlHandler.MainDatabaseHandler().runUpdate(q) != 0;
      } catch(System.Exception) {
      }
      return false;
    }

    /// <summary>
    /// Updates a contact order's dates, xml, status and location, keyed by account and order id,
    /// and stamps last_updated.
    /// </summary>
    public bool updateContOrder(ContactOrder co) {
      AuditLog_RecordAction.AddWrapper addWrapperContOrder;
      string q = new System.Text.StringBuilder().Append("update contorders set orderdt=").Append(validateDate(co.orderDt)).Append(", duedt=").Append(validateDate(co.dueDt)).Append(", xml=").Append(validateStr(co.xml)).Append(", status=").Append(validateStr(co.status)).Append(",locid=").Append(co.locid).Append(", reorderdate=").Append(validateDate(co.reorderDate)).Append(",last_updated=now() where acctid=").Append(co.acctid).Append(" and orderid=").Append(co.fpid).ToString();
      int coret = SqlHandler.MainDatabaseHandler().runUpdate(q);
      if(AuditLog_Status.auditLogIsEnabled() && coret == 1) {
        // The stored order is read back after the update has already run. If that read finds
        // nothing, the method returns false although the row was written.
        var oldContOrder = getContOrder(co.acctid, co.fpid, out addWrapperContOrder);
        if(oldContOrder == null) return false;
        AuditLog_RecordAction.add(co.acctid, co.fpid, "contorders", 0, q, NORMETOAdmin.DataType.ContactLensOrder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, oldContOrder, co);
      }
      return coret == 1;
    }

    /// <summary>
    /// Sets gartelixid in cpmupdates. No where clause is used, so true means the table had exactly
    /// one row.
    /// </summary>
    public bool updateCPMID(int num) {
      string q = new System.Text.StringBuilder().Append("update cpmupdates set gartelixid=").Append(num).ToString();
      return SqlHandler.MainDatabaseHandler().runUpdate(q) == 1;
    }

    /// <summary>
    /// Writes the sharing, beta, prompt and email settings to cpmupdates. The two flags add
    /// optional clauses: updateCversion adds the version, and updateLicense adds the expiry date
    /// and the license type as an int. True only for exactly one affected row.
    /// </summary>
    public bool updateRALNEDORUpdates(RALNEDORUpdates ralnedor, bool updateCversion, bool updateLicense) {
      var q = new System.Text.StringBuilder().Append("update cpmupdates set sharemr=").Append(getBool(ralnedor.sharemr)).Append(", sharepl=").Append(getBool(ralnedor.sharepl));
      q.Append(",share_notes=").Append(validateStr(ralnedor.share_notes)).Append(",requestbeta=").Append(getBool(ralnedor.requestBeta)).Append(",promptupdate=").Append(getBool(ralnedor.promptUpdate));
      q.Append(",sendemail=").Append(getBool(ralnedor.sendEmail)).Append(",email=").Append(validateStr(ralnedor.email));
      if(updateCversion)
        q.Append(",cversion=").Append(validateStr(ralnedor.cversion));
      if(updateLicense)
        q.Append(",expire_date=").Append(validateDate(ralnedor.officeLicenseExpireDT)).Append(",license_type=").Append((int)ralnedor.officeLicenseType);

      return SqlHandler.MainDatabaseHandler().runUpdate(q.ToString()) == 1;
    }

    /// <summary>
    /// Stores a version string in cpmupdates. An empty string, or one that is empty after trimming,
    /// is rejected, and any exception also yields false.
    /// </summary>
    public bool updateRALNEDORUpdates_cversion(string cversion) {
      try {
        if(string.IsNullOrEmpty(cversion)) return false;

        // A leading "2." is cut off; for example, "2.15.3" is stored as "15.3", while "2." alone
        // becomes empty and returns false below.
        if(cversion.StartsWith("2.")) cversion = cversion.Remove(0, 2);

        if(string.IsNullOrEmpty(cversion)) return false;


        string q = new System.Text.StringBuilder().Append("update cpmupdates set cversion=").Append(validateStr(cversion)).ToString();

        return SqlHandler.MainDatabaseHandler().runUpdate(q) == 1;
      } catch(System.Exception) {
      }
      return false;
    }

    /// <summary>
    /// Writes only the license expiry date and type to cpmupdates. It returns true for exactly one
    /// affected row, and false on any other count or on an exception.
    /// </summary>
    public bool updateRALNEDORUpdates_license(RALNEDORUpdates ralnedor) {
      try {
        string q = new System.Text.StringBuilder().Append("update cpmupdates set expire_date=").Append(validateDate(ralnedor.officeLicenseExpireDT)).Append(",license_type=").Append((int)ralnedor.officeLicenseType).ToString();

        return SqlHandler.MainDatabaseHandler().runUpdate(q) == 1;
      } catch(System.Exception) {
      }
      return false;
    }

  } //class end

} //namespace end
