/*
 * Part of the DataBean class. It reads and updates locations through the SqlHandler statement
 * builders, and its constructor builds the connection string and then tries several credential
 * pairs until a connection check passes. It also inserts rows into four log tables and audits each
 * one, updates patient links and capitalization, and keeps a cached mcs_log table number that
 * rolls over to a new table when the current one nears its size limit. Further methods check
 * whether file or medical-record rows exist, close routing slips, and insert or update alerts.
 * Most methods send SQL through SqlHandler.MainDatabaseHandler(), whose connection string only the
 * constructor sets, and record changes through AuditLog_RecordAction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using normeto.opti.utilities;
using normeto.opti.uts;
using normeto.opti.allscript;
using Google.Authenticator;

namespace normeto.libs
{
    public partial class DataBean
    {
        // Indicates if the database is doing an interactive function.
        private bool userlognum_isInit = false;
        private readonly object userlognum_lockObj = new object();
        public bool interactive = true;
        
        /// <summary>
        /// Set to true once Mcslognum or Mcs_log_count has finished initializing under
        /// mcslognum_lockObj. After that, both properties return the cached values without entering
        /// the lock.
        /// </summary>
        private bool mcslognum_isInit = false;
        /// <summary>
        /// One lock shared by both properties, so concurrent first reads run the table-size check
        /// and possible rollover in getMCSLogFileNumber at most once.
        /// </summary>
        private readonly object mcslognum_lockObj = new object();

        private readonly object serverTime_lockObj = new object();
        // Database content.
        private string[] pastduetext = { "Printed Full Transaction History", "Printed Past Due Statement", "Sent Past Due Statement", "Printed Past Due w/o Pay and Insurance", "Printed Selected History", "Saved Past Due Data File", "Uploaded Trizetto Past Due Data File", "Uploaded BillFlash Past Due Data File" };

        // Location functions.
        #region Location functions

        /// <summary>
        /// Selects the id and name of every location.
        /// </summary>
        /// <param name="locList">The locations found.</param>
        /// <param name="threadWrap">The thread the statement runs on.</param>
        /// <returns>If the select worked.</returns>
        public bool locationSelect(out List<NORMETOLocation> locList, ThreadWrapper threadWrap = null)
        {
            // An out parameter must be assigned before any return, so callers see null when the
            // select is skipped or fails.
            locList = null;
            SqlColumnCollection colColl = new SqlColumnCollection();
            // Requests only the id and name columns, in that order, and passes a null condition
            // collection to the general overload, so no WHERE filter is applied and every location
            // row is read.
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(NORMETOLocation.SqlTableFields.Locid),
                0, SqlColumn.DataType.Int32));
            colColl.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(NORMETOLocation.SqlTableFields.Name),
                1, SqlColumn.DataType.String));
            return locationSelect(colColl, null, out locList, threadWrap);
        }

        /// <summary>
        /// Selects the given columns of the locations that meet the conditions.
        /// </summary>
        /// <param name="colColl">The columns to select.</param>
        /// <param name="condColl">The conditions of the select.</param>
        /// <param name="locList">The locations found.</param>
        /// <param name="threadWrap">The thread the statement runs on.</param>
        /// <returns>If the select worked.</returns>
        public bool locationSelect(SqlColumnCollection colColl, SqlQueryConditionCollection condColl,
            out List<NORMETOLocation> locList, ThreadWrapper threadWrap = null)
        {
            locList = null;
            // Builds the select against the local database. The output carries the table wrappers
            // that the run step below needs, so building must come first.
            SqlQueryOutput output = SqlHandler.createSelectStatement(NORMETOLocation.tableName, null, null, null,
                RensaFen.DatabaseLocation.Local, null, colColl, condColl);
            // Three outcomes: ignored tables return false quietly, a failed build throws, and a
            // failed run (below) returns false. Callers must handle both a false result and an
            // exception.
            if (output.ignoreTables) return false;
            if (!output.success) throw new ApplicationException();

            // Runs the built statement under NORMETOAdmin.Admin. It passes the same column and
            // condition collections used for building, together with the tableWrapList from the
            // build output.
            output = SqlHandler.runStatment(null, NORMETOAdmin.Admin, RensaFen.DatabaseLocation.Local, null,
                SqlHandler.SqlActionType.Select, colColl, condColl, output.tableWrapList, threadWrap);
            if (!output.success) return false;

            // Only a successful run reaches this line, which turns the returned row values into
            // NORMETOLocation objects in locList.
            NORMETOLocation.getListFromRowValColl(output.rowValColl, out locList);
            return true;
        }

        /// <summary>
        /// Updates the locations that meet the conditions.
        /// </summary>
        /// <param name="valueSetColl">The values to set.</param>
        /// <param name="condColl">The conditions of the update.</param>
        /// <param name="threadWrap">The thread the statement runs on.</param>
        /// <returns>If the update worked.</returns>
        public bool locationUpdate(SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection condColl,
            ThreadWrapper threadWrap = null)
        {
            // Follows the same build-then-run order as the select: valueSetColl holds the columns
            // to set and condColl the rows to match.
            SqlQueryOutput output = SqlHandler.createUpdateStatement(NORMETOLocation.tableName, null, null,
                valueSetColl, condColl);
            // Ignored tables give false and a build failure throws, mirroring locationSelect, so
            // both paths need handling by callers.
            if (output.ignoreTables) return false;
            if (!output.success) throw new ApplicationException();

            // The result is only the run's success flag. No row count is checked, so an update
            // that matches no rows still depends on how runStatment reports it.
            output = SqlHandler.runStatment(null, NORMETOAdmin.Admin, RensaFen.DatabaseLocation.Local, null,
                SqlHandler.SqlActionType.Update, null, valueSetColl, output.tableWrapList, threadWrap);
            return output.success;
        }
        #endregion

        // Constructor and initilization functions.

        /// <summary>
        /// Sets up the MySQL connection string and verifies the connection to the database.
        /// </summary>
        /// <param name="Host">The MySQL server host.</param>
        /// <param name="Database">The database.</param>
        /// <param name="UserID">The MySQL user.</param>
        /// <param name="Password">The MySQL password.</param>
        public DataBean(NORMETOAdmin admin, string Host, string Database, string UserID, string Password, string Port, out bool success)
            : base()
        {
            // success stays false until a checkConnection call passes. A null admin returns at
            // once, before any global connection state is changed.
            success = false;
            if (admin == null) return;

            try
            {
                // The admin is linked to this bean up front. Both the failure branch and the
                // finally block unlink it again, so the admin keeps the link only when the
                // connection works.
                admin.Data2 = this;
                database = Database; // Can't replace. May not be exactly NORMETOAdmin.MYSQLdatabase.
                // Pooling is off and a zero datetime is allowed. For example, Host "h", Database
                // "d" and a null Port give "Data Source=h;Database=d;User
                // ID=...;Password=...;Allow Zero Datetime=true;Connection
                // Lifetime=0;Pooling=false", and the port segment is appended only when one is
                // given.
                connectionString = "Data Source=" + Host + ";" + "Database=" + Database + ";" + "User ID=" + UserID + ";" + "Password=" + Password + ";Allow Zero Datetime=true"+ ";Connection Lifetime=0;Pooling=false";
                if (Port != null) connectionString += ";" + "Port=" + Port;
                // Every SqlHandler.MainDatabaseHandler() call in this class goes through this
                // handler, so all later queries use this connection string.
                SqlHandler.MainDatabaseHandler().connectionString = connectionString;

                // Both wrappers are static on NORMETOAdmin, so building another DataBean replaces
                // them. The root wrapper uses the same host, database and port with
                // NORMETOAdmin.OldUserID and OldPassword.
                NORMETOAdmin.userConWrap = new MySqlConnectionWrapper(Host, Database, UserID, Password, Port);
                NORMETOAdmin.rootConWrap = new MySqlConnectionWrapper(Host, Database, NORMETOAdmin.OldUserID, NORMETOAdmin.OldPassword, Port);
                bool invalidPass = false;
                // The first attempt uses the credentials as given, with both flags false.
                // invalidPass comes back from checkConnection and, together with success, decides
                // whether the fallbacks below run.
                success = checkConnection(
                    NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap,
                    false, false, out invalidPass);
                // When the first check fails, the branches below set this flag, which opens the
                // credential fallback steps further down.
                bool mightBeNewConnection = false;
                if (!success)
                {
                    if (NORMETOAdmin.RootPassword == NORMETOAdmin.OldPassword)
                    {
                        mightBeNewConnection = true;
                    }
                    else if (NORMETOAdmin.RootPassword == NORMETOAdmin.RootPassword)
                    {
                        mightBeNewConnection = true;
                    }
                }
                // On the MySql687 connector type, each failed attempt is retried once with both
                // flags true. The same retry follows every credential change below.
                if (!success && SqlHandler.MainDatabaseConnectorType()
                    .Equals(SqlHandler.ConnectorType.MySql687))
                    success = checkConnection(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap,
                    true, true, out invalidPass);
                // First fallback: it runs only while the connection may be new and no attempt has
                // cleanly passed. It swaps in a credential set chosen by comparing RootPassword
                // with OldPassword and checks again with the first flag true and the second false.
                if (mightBeNewConnection && (!success || invalidPass))
                {
                    if (NORMETOAdmin.RootPassword == NORMETOAdmin.OldPassword)
                    {
                        NORMETOAdmin.userConWrap.userid = NORMETOAdmin.RALNEDORUserID;
                        NORMETOAdmin.userConWrap.password = NORMETOAdmin.RALNEDORPassword;
                        NORMETOAdmin.rootConWrap.password = NORMETOAdmin.RootPassword;
                    }
                    else if (NORMETOAdmin.RootPassword == NORMETOAdmin.RootPassword)
                    {
                        NORMETOAdmin.userConWrap.userid = NORMETOAdmin.OldUserID;
                        NORMETOAdmin.userConWrap.password = NORMETOAdmin.OldPassword;
                        NORMETOAdmin.rootConWrap.password = NORMETOAdmin.OldPassword;
                    }
                    success = checkConnection(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap,
                        true, false, out invalidPass);
                }
                if (!success && SqlHandler.MainDatabaseConnectorType()
                    .Equals(SqlHandler.ConnectorType.MySql687))
                    success = checkConnection(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap,
                    true, true, out invalidPass);
                // Second fallback, under the same guard: the user wrapper takes OldUserID with the
                // RALNEDOR password, and the root wrapper takes the same password.
                if (mightBeNewConnection && (!success || invalidPass))
                {
                    NORMETOAdmin.userConWrap.userid = NORMETOAdmin.OldUserID;
                    NORMETOAdmin.userConWrap.password = NORMETOAdmin.RALNEDORPassword;
                    NORMETOAdmin.rootConWrap.password = NORMETOAdmin.RALNEDORPassword;
                    success = checkConnection(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap,
                        true, false, out invalidPass);
                }
                if (!success && SqlHandler.MainDatabaseConnectorType()
                    .Equals(SqlHandler.ConnectorType.MySql687))
                    success = checkConnection(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap,
                    true, true, out invalidPass);
                // Third fallback: unlike the earlier ones, it also runs whenever invalidPass is
                // set, even if mightBeNewConnection is false. Both wrappers switch to
                // RootPassword, with OldUserID as the user.
                if ((mightBeNewConnection && !success) || invalidPass)
                {
                    NORMETOAdmin.userConWrap.userid = NORMETOAdmin.OldUserID;
                    NORMETOAdmin.userConWrap.password = NORMETOAdmin.RootPassword;
                    NORMETOAdmin.rootConWrap.password = NORMETOAdmin.RootPassword;
                    success = checkConnection(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap,
                        true, false, out invalidPass);
                }
                if (!success && SqlHandler.MainDatabaseConnectorType()
                    .Equals(SqlHandler.ConnectorType.MySql687))
                    success = checkConnection(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap,
                    true, true, out invalidPass);
                // On success, the user wrapper's open DatabaseConnection is added to the main
                // handler's thread-sorted list. The list's own lock is held during the add so
                // other threads using that list do not see it half-changed.
                if (success) {
                    if (NORMETOAdmin.userConWrap.dbConn != null)
                    {
                        lock (SqlHandler.MainDatabaseHandler().dbConn_threadIdSorted_list_lockObj)
                        {
                            ValneVo.Add<DatabaseConnection>(ref 
                                SqlHandler.MainDatabaseHandler().dbConn_threadIdSorted_list,
                                NORMETOAdmin.userConWrap.dbConn);
                        }
                    }
                }
                // A failed check, or a pass with invalidPass set, unlinks the bean. When admin is
                // NORMETOAdmin.Admin2, it also clears NORMETOAdmin.Admin's link and sets Admin to
                // null.
                if (!success || invalidPass) {
                    admin.Data2 = null;
                    if (ReferenceEquals(admin, NORMETOAdmin.Admin2))
                    {
                        NORMETOAdmin.Admin.Data2 = null;
                        NORMETOAdmin.Admin = null;
                    }

                    // An UNKNOWN source shows a message box naming the host, database and port,
                    // then returns. Other sources throw instead, so callers on those paths receive
                    // an exception rather than a false success flag.
                    if (RensaFen.getAppInfo().AppSourceType
                        .Equals(RensaFen.ApplicationSourceType.UNKNOWN))
                    {
                        // If unknown source, it is likely running on the server, in any case if
                        //   the connection fails, it should fail regardless.
                        CustomMessageBox.ShowBox("Unable to connect to database",
                            "Please check your network connection, and verify the server is running. (" + Host + ") " + Database + ":" + Port);
                    }
                    else
                    {
                        // If the application is running on client side, throw the exception (to keep failing)
                        //   so it can retry connecting to db connections.
                        if (NORMETOAdmin.userConWrap != null && NORMETOAdmin.userConWrap.exception != null)
                            throw NORMETOAdmin.userConWrap.exception;
                        throw new Exception();
                    }
                    return;
                }
                // Reached only after a clean connection. The version string is read through
                // getXMLfromRset on the connection just configured.
                mysqlversion = getMySQLVersion();
            }
            catch (Exception e)
            {
                // Every exception is written to the activity log with the current type and method
                // name before being thrown again to the caller.
                if (NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) +
                    VelteRix.NORMETO_System_Exception.printMessage(e, false)))
                {
                    // Data loaded into the activity log.
                }

                if (e != null)
                {
                    throw e;
                }
            }
            finally
            {
                // finally runs on every exit, including the throws above, so the admin is unlinked
                // even when an exception skips the failure branch.
                if (!success)
                {
                    admin.Data2 = null;
                    if (ReferenceEquals(admin, NORMETOAdmin.Admin2))
                    {
                        NORMETOAdmin.Admin.Data2 = null;
                        NORMETOAdmin.Admin = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a string of the version number.
        /// </summary>
        /// <returns>MySQL version.</returns>
        public string getMySQLVersion()
        {
            // The server's version() result is returned in whatever form getXMLfromRset produces
            // for a single-value query.
            string sql = "select version();";
            return getXMLfromRset(sql);
        }

        // Appointment log functions.
        #region Appointment log

        /// <summary>
        /// Adds an entry to the appt_log table.
        /// </summary>
        /// <param name="fpid">The frame's fpid.</param>
        /// <param name="acctid">The patient's acctid.</param>
        /// <param name="type">The type of action stored against the entry.</param>
        /// <param name="notes">Information about the entry.</param>
        /// <param name="empid">The employee's identification number.</param>
        /// <returns>The success of the insert.</returns>
        public bool addApptLog(int fpid, int acctid, int type, string notes, int empid)
        {
            // One timestamp feeds the day column, the time column and the audit record, so the log
            // row and its audit entry agree.
            System.DateTime now = NORMETOClock.getNow();
            // Text goes through validateStr and the date and time through validateDate and
            // validateTime. The integer ids are concatenated directly into the insert.
            string sql = "insert into appt_log (fpid,acctid,day,dtime,type,notes,empid) " + "values (" + fpid + ',' + acctid
                + "," + validateDate(now) + "," + validateTime(now) + "," + type + "," + validateStr(notes) + ","
                + empid + ")";
            // runUpdate returns the affected row count, and only exactly 1 counts as success for
            // both the audit step and the return value.
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);

            // Auditing needs the new row's logid, so it runs only when the audit log is enabled
            // and the insert affected one row.
            if (AuditLog_Status.auditLogIsEnabled() && result == 1)
            {
                // Get the id of the insert.
                string idQuery = "select max(logid) from appt_log where fpid=" + fpid
                    + " and acctid=" + acctid
                    + " and type=" + type
                    + " and empid=" + empid
                    + " group by fpid, acctid, logid";
                int idResult = 0;
                DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(idQuery);
                // If the reader is null or returns no row, idResult stays 0.
                if (rs != null && rs.Read()) idResult = rs.GetInt32(0, null);
                DatabaseReader.close(rs);

                // When no id is found, the method returns false and writes no audit record, even
                // though runUpdate already inserted the row.
                if (idResult < 1) return false;
                // The audit payload reuses the insert's values, with type narrowed to short. The
                // logid found above goes into dataId2 so the audit entry points at the inserted
                // row.
                Frame_Log log = new Frame_Log(fpid, acctid, now, now, (short)type, notes, empid, idResult);
                AuditLog_RecordAction ral = new AuditLog_RecordAction(log.acctid, null, false, log.fpid, null, "appt_log",
                    0, sql, NORMETOAdmin.DataType.AppointmentLog, NORMETOAdmin.DataViewType.None,
                    NORMETOAdmin.DataActionType.Insert, false, null, null, log);
                ral.dataId2 = log.logid;
                AuditLog_RecordAction.add(ral);
            }

            return (result == 1);
        }
        #endregion

        // Contact lens log functions.
        #region Contact lens log functions
        /// <summary>
        /// Adds an entry to the cl_log table.
        /// </summary>
        /// <param name="fpid">The contact lens's fpid.</param>
        /// <param name="acctid">The patient's acctid.</param>
        /// <param name="type">The type of action stored against the entry.</param>
        /// <param name="notes">Information about the entry.</param>
        /// <param name="empid">The employee's identification number.</param>
        /// <returns>The success of the insert.</returns>
        public bool addContactLog(int fpid, int acctid, int type, string notes, int empid)
        {
            // Same steps as addApptLog, applied to cl_log and audited as ContactLensLog.
            System.DateTime now = NORMETOClock.getNow();
            string sql = "insert into cl_log (fpid,acctid,day,dtime,type,notes,empid) " + "values (" + fpid + ',' + acctid
                + "," + validateDate(now) + "," + validateTime(now) + "," + type + "," + validateStr(notes) + ","
                + empid + ")";
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (AuditLog_Status.auditLogIsEnabled() && result == 1)
            {
                // Get the id of the insert.
                string idQuery = "select max(logid) from cl_log where fpid=" + fpid
                    + " and acctid=" + acctid
                    + " and type=" + type
                    + " and empid=" + empid
                    + " group by fpid, acctid, logid";
                int idResult = 0;
                DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(idQuery);
                // A missing reader or empty result leaves idResult at 0, which makes the method
                // return false after the insert has already run.
                if (rs != null && rs.Read()) idResult = rs.GetInt32(0, null);
                DatabaseReader.close(rs);

                if (idResult < 1) return false;
                Frame_Log log = new Frame_Log(fpid, acctid, now, now, (short)type, notes, empid, idResult);
                AuditLog_RecordAction ral = new AuditLog_RecordAction(log.acctid, null, false, log.fpid, null, "cl_log",
                    0, sql, NORMETOAdmin.DataType.ContactLensLog, NORMETOAdmin.DataViewType.None,
                    NORMETOAdmin.DataActionType.Insert, false, null, null, log);
                ral.dataId2 = log.logid;
                AuditLog_RecordAction.add(ral);
            }

            return (result == 1);
        }
        #endregion

        // Frame log functions.
        #region Frame log functions
        /// <summary>
        /// Adds an entry to the fp_log table.
        /// </summary>
        /// <param name="fpid">The frame's fpid.</param>
        /// <param name="acctid">The patient's acctid.</param>
        /// <param name="type">The type of action stored against the entry.</param>
        /// <param name="notes">Information about the entry.</param>
        /// <param name="empid">The employee's identification number.</param>
        /// <returns>The success of the insert.</returns>
        public bool addFrameLog(int fpid, int acctid, int type, string notes, int empid)
        {
            // Same steps as addApptLog, applied to fp_log and audited as FramePageLog.
            System.DateTime now = NORMETOClock.getNow();
            string sql = "insert into fp_log (fpid,acctid,day,dtime,type,notes,empid) " + "values (" + fpid + ',' + acctid
                + "," + validateDate(now) + "," + validateTime(now) + "," + type + "," + validateStr(notes) + ","
                + empid + ")";
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (AuditLog_Status.auditLogIsEnabled() && result == 1)
            {
                // Get the id of the insert.
                string idQuery = "select max(logid) from fp_log where fpid=" + fpid
                    + " and acctid=" + acctid
                    + " and type=" + type
                    + " and empid=" + empid
                    + " group by fpid, acctid, logid";
                int idResult = 0;
                DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(idQuery);
                if (rs != null && rs.Read()) idResult = rs.GetInt32(0, null);
                DatabaseReader.close(rs);

                // The row is already inserted at this point. Returning false here only means no
                // audit record could be written.
                if (idResult < 1)
                {
                    return false;
                }
                Frame_Log log = new Frame_Log(fpid, acctid, now, now, (short)type, notes, empid, idResult);
                AuditLog_RecordAction ral = new AuditLog_RecordAction(log.acctid, null, false, log.fpid, null, "fp_log",
                    0, sql, NORMETOAdmin.DataType.FramePageLog, NORMETOAdmin.DataViewType.None,
                    NORMETOAdmin.DataActionType.Insert, false, null, null, log);
                ral.dataId2 = log.logid;
                AuditLog_RecordAction.add(ral);
            }

            return (result == 1);
        }
        #endregion

        // Inventory log functions.
        #region Inventory log functions

        /// <summary>
        /// Adds an entry to the inv_log table.
        /// </summary>
        /// <param name="fpid">The frame's fpid.</param>
        /// <param name="acctid">The patient's acctid.</param>
        /// <param name="type">The type of action stored against the entry.</param>
        /// <param name="notes">Information about the entry.</param>
        /// <param name="empid">The employee's identification number.</param>
        /// <returns>The success of the insert.</returns>
        public bool addInvLog(int fpid, int acctid, int type, string notes, int empid)
        {
            // Same steps as addApptLog, applied to inv_log and audited as InventoryLog.
            System.DateTime now = NORMETOClock.getNow();
            string sql = "insert into inv_log (fpid,acctid,day,dtime,type,notes,empid) " + "values (" + fpid + ',' + acctid
                + "," + validateDate(now) + "," + validateTime(now) + "," + type + "," + validateStr(notes) + ","
                + empid + ")";
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (AuditLog_Status.auditLogIsEnabled() && result == 1)
            {
                // Get the id of the insert.
                string idQuery = "select max(logid) from inv_log where fpid=" + fpid
                    + " and acctid=" + acctid
                    + " and type=" + type
                    + " and empid=" + empid
                    + " group by fpid, acctid, logid";
                int idResult = 0;
                DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(idQuery);
                if (rs != null && rs.Read()) idResult = rs.GetInt32(0, null);
                DatabaseReader.close(rs);

                // The method returns false without auditing when the new logid cannot be found,
                // even though the insert itself succeeded.
                if (idResult < 1) return false;
                Frame_Log log = new Frame_Log(fpid, acctid, now, now, (short)type, notes, empid, idResult);
                AuditLog_RecordAction ral = new AuditLog_RecordAction(log.acctid, null, false, log.fpid, null,
                    "inv_log", 0, sql, NORMETOAdmin.DataType.InventoryLog, NORMETOAdmin.DataViewType.None,
                    NORMETOAdmin.DataActionType.Insert, false, null, null, log);
                ral.dataId2 = log.logid;
                AuditLog_RecordAction.add(ral);
            }

            return (result == 1);
        }
        #endregion
        
        /// <summary>
        /// Appends ", " + label + value only for a non-null, non-empty value. For example, label
        /// "Note: " and value "x" add ", Note: x". A whitespace-only value is still appended, and
        /// the label must carry its own separator.
        /// </summary>
        private void addNotes(StringBuilder sb, string label, string value)
        {
            if (value != null && !String.Equals(value, ""))
            {
                sb.Append(", " + label + value);
            }
        }

        // Link functions.
        #region Link functions

        /// <summary>
        /// Adds the patient's family_id number so that the patient can be associated with
        /// this other patients.
        /// </summary>
        /// <param name="acctid">The patient's (to be changed) acctid.</param>
        /// <param name="family_id">The patient that the patient will be associated to.</param>
        /// <returns>If the update worked.</returns>
        public bool addPatToLink(int acctid, int family_id)
        {
            // Changes only family_id for one acctid, so a patient is linked by giving it the same
            // family_id as the target.
            string sql = "update patients set family_id=" + family_id
                + " where acctid=" + acctid;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The current patient is loaded before the update. If none is found, the method
            // returns false and nothing is written.
            Patient origInfo = NORMETOAdmin.Admin.getPatient(acctid, out alAddWrap);
            if (origInfo == null) return false;
            // The copy, with the new family_id, serves as the after-state so the audit record
            // holds both before and after values.
            Patient info2 = NORMETOObject.MakeCopy<Patient>(origInfo, true, true);
            info2.family_id = family_id;
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (result == 1) AuditLog_RecordAction.add(origInfo.acctid, null, "patients", 0,
               sql, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None,
                NORMETOAdmin.DataActionType.Update, origInfo, info2);
            return (result == 1);
        }
        #endregion
        public string Mcslognum
        {
            get
            {
                // Double-checked lock: the flag is tested without the lock and again inside it. If
                // mcslognum was already set, the file-number lookup is skipped but the flag is
                // still marked.
                if (!mcslognum_isInit)
                {
                    lock (mcslognum_lockObj)
                    {
                        if (!mcslognum_isInit)
                        {
                            if (mcslognum == null) mcslognum = getMCSLogFileNumber();
                            mcslognum_isInit = true;
                        }
                    }
                }
                return mcslognum;
            }
        }

        /// <summary>
        /// Initializes through the same path as Mcslognum, because getMCSLogFileNumber sets
        /// mcs_log_count as a side effect. If mcslognum was non-null before the first read, the
        /// count is returned without being loaded here.
        /// </summary>
        public int Mcs_log_count
        {
            get
            {
                if (!mcslognum_isInit)
                {
                    lock (mcslognum_lockObj)
                    {
                        if (!mcslognum_isInit)
                        {
                            if (mcslognum == null) mcslognum = getMCSLogFileNumber();
                            mcslognum_isInit = true;
                        }
                    }
                }
                return mcs_log_count;
            }
        }

        private string getMCSLogFileNumber()
        {
            // The count is stored as text in the INI entry for MCS_LOG_Count. A missing or empty
            // value writes "0" back and starts at 0, while non-numeric text makes int.Parse throw.
            string num = getINIdata(
                (int)NORMETOAdmin.INI_FID_Types.MCS_LOG_Count);
            if (string.IsNullOrEmpty(num))
            {
                updateINIFile(
                    (int)NORMETOAdmin.INI_FID_Types.MCS_LOG_Count, 1, "0");
                num = "0";
                mcs_log_count = 0;
            }
            else mcs_log_count = int.Parse(num);

            mcslognum = mcs_log_count.ToString();
            // Count 0 means the base table "mcs_log". Any other count becomes a suffix, so count 3
            // selects "mcs_log3".
            if (mcs_log_count == 0) mcslognum = ""; // Use the default mcs_log.

            // Check for size, and start a new table if needed.
            long curFileSize = getTableSize("mcs_log" + mcslognum);
            long max_file_size = DataBean.max_file_size;
            // A new table is started when fewer than 500,000,000 units remain, in the same units
            // as getTableSize. For example, a maximum of 4,000,000,000 and a current size of
            // 3,600,000,000 give 400,000,000 − 500,000,000 ≤ 0, so the code rolls to count + 1.
            if ((max_file_size - curFileSize - 500000000) <= 0)
            {
                int toAddNum = mcs_log_count + 1;
                bool success = false;
                string errMsg = null;
                // The next table, for example mcs_log4 after mcs_log3, is created from the base
                // mcs_log table. The outcome comes back through success and errMsg.
                createTableFromFullTable(
                    "mcs_log", "mcs_log" + toAddNum,
                    false, null, out success, out errMsg);

                // On success, an error message containing "exists" switches the in-memory number
                // to the new table without updating the INI. Any other message only shows a box
                // for UNKNOWN sources, and the number is left as it was.
                if (success)
                {
                    if (errMsg != null && errMsg.Contains("exists"))
                    {
                        mcslognum = toAddNum.ToString();
                        mcs_log_count = toAddNum;
                    }
                    else if (RensaFen.getAppInfo().AppSourceType.Equals(
                        RensaFen.ApplicationSourceType.UNKNOWN))
                    {
                        MessageBox.Show("Unable to create mcs_log" + toAddNum + ". Please contact customer support." + errMsg);
                    }
                }
                else
                {
                    // When success is false, the in-memory number moves to the new table and the
                    // INI count is updated to match.
                    mcslognum = toAddNum.ToString();
                    updateINIFile((int)NORMETOAdmin.INI_FID_Types.MCS_LOG_Count, 1, toAddNum.ToString());
                    mcs_log_count = toAddNum;
                }
            }

            return mcslognum;
        }

        public string capFirst(string temp)
        {
            // Null, empty or whitespace-only input returns "".
            if (temp == null || temp.Trim().Equals(""))
                return "";
            char[] def = temp.Trim().ToCharArray();
            bool cap = true;
            // Trims the input, uppercases the first character and each character after a space,
            // and lowercases the rest. For example, "  mARY ann " becomes "Mary Ann". With two
            // spaces in a row, the second space takes the capital turn, so "a  b" becomes "A  b".
            for (int a = 0; a < def.Length; a++)
            {
                if (cap)
                {
                    def[a] = char.ToUpper(def[a]);
                    cap = false;
                }
                else if (def[a] == ' ')
                {
                    cap = true;
                }
                else
                    def[a] = char.ToLower(def[a]);
            }
            return new string(def);
        }

        public bool capitalizePats(bool flag, BackgroundWorker bw)
        {
            // Reports progress through the BackgroundWorker, so bw must be non-null and allow
            // progress reporting.
            bw.ReportProgress(0, "Gathering data from database... (may take several min)");
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // MinValue is passed for both dates. An empty or null result returns true without
            // updating anything.
            Patient[] pts = getPats(System.DateTime.MinValue, System.DateTime.MinValue, out alAddWrap);
            if (!NORMETOArray.NotNullOrEmpty(pts))
            {
                return true;
            }
            StringBuilder sql = new StringBuilder("update patients set");
            StringBuilder sql2;
            string[] values;
            int a;
            // In uppercase mode, the SET clause is built once from ten UPPER(column) expressions,
            // so the database does the conversion. In title-case mode, the base stays "update
            // patients set" and literal values are appended for each patient.
            if (flag)
            {
                values = new string[] { "patient_first_name", "patient_last_name", "patient_middle_name", "patient_address1", "patient_address2", "patient_city", "patient_state", "patient_suffix", "patient_title", "patient_nickname" };
                for (a = 0; a < values.Length; a++)
                {
                    if (a != 0) sql.Append(",");
                    sql.Append(" ");
                    sql.Append(values[a]).Append("=UPPER(")
                        .Append(values[a]).Append(")");
                }
            }
            for (int i = 0; i < pts.Length; ++i)
            {
                Patient pt = pts[i];
                // The changed copy mirrors what the SQL will write, so it can be compared against
                // the original and serve as the audit after-state.
                Patient pt2 = NORMETOObject.MakeCopy<Patient>(pt, true, true);
                if (flag)
                {
                    pt2.patient_first_name = NORMETOString.ToUpper(pt.patient_first_name);
                    pt2.patient_last_name = NORMETOString.ToUpper(pt.patient_last_name);
                    pt2.patient_middle_name = NORMETOString.ToUpper(pt.patient_middle_name);
                    pt2.patient_address1 = NORMETOString.ToUpper(pt.patient_address1);
                    pt2.patient_address2 = NORMETOString.ToUpper(pt.patient_address2);
                    pt2.patient_city = NORMETOString.ToUpper(pt.patient_city);
                    pt2.patient_state = NORMETOString.ToUpper(pt.patient_state);
                    pt2.patient_suffix = NORMETOString.ToUpper(pt.patient_suffix);
                    pt2.patient_title = NORMETOString.ToUpper(pt.patient_title);
                    pt2.patient_nickname = NORMETOString.ToUpper(pt.patient_nickname);
                }
                else
                {
                    pt2.patient_first_name = capFirst(pt.patient_first_name);
                    pt2.patient_last_name = capFirst(pt.patient_last_name);
                    pt2.patient_middle_name = capFirst(pt.patient_middle_name);
                    pt2.patient_address1 = capFirst(pt.patient_address1);
                    pt2.patient_address2 = capFirst(pt.patient_address2);
                    pt2.patient_city = capFirst(pt.patient_city);
                    pt2.patient_state = capFirst(pt.patient_state);
                    pt2.patient_suffix = capFirst(pt.patient_suffix);
                    pt2.patient_title = capFirst(pt.patient_title);
                    pt2.patient_nickname = capFirst(pt.patient_nickname);
                }
                // Patients whose fields would not change are skipped, with no update and no audit.
                // Progress is i*100/length, so with 200 patients, i = 5 reports 2 and the last
                // patient reports 99.
                if (pt.Equals2(pt2))
                {
                    bw.ReportProgress(i * 100 / pts.Length, new StringBuilder("Skipping Patient ").Append(pt.acctid).ToString());
                    continue;
                }
                // A fresh copy of the base SQL is made for each patient, because the per-row
                // clauses and WHERE clause differ.
                sql2 = new StringBuilder(sql.ToString());
                if (!flag)
                {
                    sql2.Append(" patient_first_name=").Append(validateStr(pt2.patient_first_name));
                    sql2.Append(", patient_last_name=").Append(validateStr(pt2.patient_last_name));
                    sql2.Append(", patient_middle_name=").Append(validateStr(pt2.patient_middle_name));
                    sql2.Append(", patient_address1=").Append(validateStr(pt2.patient_address1));
                    sql2.Append(", patient_address2=").Append(validateStr(pt2.patient_address2));
                    sql2.Append(", patient_city=").Append(validateStr(pt2.patient_city));
                    sql2.Append(", patient_state=").Append(validateStr(pt2.patient_state));
                    sql2.Append(", patient_suffix=").Append(validateStr(pt2.patient_suffix));
                    sql2.Append(", patient_title=").Append(validateStr(pt2.patient_title));
                    sql2.Append(", patient_nickname=").Append(validateStr(pt2.patient_nickname));
                }
                // One timestamp is written to last_update and to the copy's lastModifiedDateTime,
                // so the audit after-state matches the row.
                System.DateTime dt = NORMETOClock.getNow();
                sql2.Append(", last_update=").Append(validateDateTime(dt));
                sql2.Append(" where acctid=").Append(pt2.acctid);
                pt2.lastModifiedDateTime = dt;
                int update = SqlHandler.MainDatabaseHandler().runUpdate(sql2.ToString(), false);
                if (update == 1)
                {
                    AuditLog_RecordAction.add(pt.acctid, null, "patients", 0,
                        sql2.ToString(), NORMETOAdmin.DataType.Patient, NORMETOAdmin.SubDataTypes(NORMETOAdmin.SubDataType.Demographics),
                        NORMETOAdmin.DataViewType.None,
                        NORMETOAdmin.DataActionType.Update, pt, pt2);
                    bw.ReportProgress(i * 100 / pts.Length, new StringBuilder("Updated Patient ").Append(pt.acctid).ToString());
                    continue;
                }
                // A failed update is only reported. The loop continues, and the method still
                // returns true at the end.
                bw.ReportProgress(i * 100 / pts.Length, new StringBuilder("Failed to update Patient ").Append(pt.acctid).ToString());
            }
            return true;
        }

        public bool checkForFiles(int acctid, File.splitTableType type) {
            // The table comes from the split table type. Medical images are limited to rows with
            // storelocation=0.
            string table = File.getInfoTable(type);
            string additionalOptions = null;
            if (type == File.splitTableType.medImages)
                additionalOptions = " and storelocation=0";
            return checkForMedRec(acctid, table, additionalOptions
                , File.getFileInfoDataType(type));
        }

        private bool checkForMedRec(int acctid, string table, string additionalOptions,
            NORMETOAdmin.DataType dataType)
        {
            // Builds "select acctid from <table> where acctid=N", then adds any extra options
            // directly, so they must start with " and ". It ends with " limit 1", making it a pure
            // existence test.
            StringBuilder sql = new StringBuilder("select acctid from ")
                    .Append(table).Append(" where acctid=").Append(acctid);
            if (!string.IsNullOrEmpty(additionalOptions))
                sql.Append(additionalOptions);
            sql.Append(" limit 1");
            // The audit query record is added before the query runs, so it is logged even when no
            // row is found.
            AuditLog_RecordAction.add(acctid, null, table, 0, dataType, sql.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());

            // A null reader or an empty result returns false, and the reader is closed on both the
            // found and not-found paths.
            if (rs == null || !rs.Read())
            {
                DatabaseReader.close(rs);
                return false;
            }
            rs.Close();
            return true;
        }

        /// <summary>
        /// Checks med_images with no storelocation filter, so it can return true where
        /// checkForFiles for medImages returns false.
        /// </summary>
        public bool checkForMedRecImage(int acctid){
            return checkForMedRec(acctid, "med_images", null,
                NORMETOAdmin.DataType.MedicalImageInfo);
        }

        public Patient[] checkUser(string last, string first, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Matches both names exactly after validateStr, reading the columns listed by
            // getPatientStr(null).
            string sql = "select " + getPatientStr(null) + " from patients where patient_last_name=" + validateStr(last) + " and patient_first_name=" + validateStr(first);
            return getPatients(sql, null, out alAddWrap);
        }
        
        // Routing slip functions.
        #region Routing slip functions

        public bool closeRslip(Rslip rs)
        {
            // These changes to the caller's Rslip happen first and stay on it even if the method
            // later returns false. The SQL itself writes only open and invoiceid.
            rs.Day = rs.Day.Value.Date;
            rs.notes = validateStr(rs.notes, true);
            rs.active = false;
            string sql;
            AuditLog_RecordAction.AddWrapper alAddWrap;            
            sql = "update rslip set open=0, invoiceid=" + rs.invoiceid + " where acctid="
                + rs.acctid + " and rslipid=" + rs.rslip;
            alAddWrap = null;
            // The stored slip is loaded as the audit before-state. If none is found, the method
            // returns false without updating.
            Rslip origInfo = getRslip(rs.acctid, rs.rslip, out alAddWrap);
            if (origInfo == null) return false;
            
            int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
            if (result == 1)
            {
                AuditLog_RecordAction ral = new AuditLog_RecordAction(rs.acctid, null, false, rs.rslip, null, "rslip",
                    0, sql, NORMETOAdmin.DataType.RoutingSlip, NORMETOAdmin.DataViewType.RoutingSlip,
                    NORMETOAdmin.DataActionType.Update, false, null, origInfo, rs);
                // Tags the audit entry with the billing-code and diagnosis-code subtypes.
                ral.subDataTypeList = NORMETOAdmin.SubDataTypes(
                    NORMETOAdmin.SubDataType.BillingCodes,
                    NORMETOAdmin.SubDataType.DiagnosisCodes);
                AuditLog_RecordAction.add(ral);
            }
            return (result == 1);
        }
        #endregion

        /// <summary>
        /// Adds an entry to the alerts table.
        /// </summary>
        /// <param name="alert">The Alert object of an alert.</param>
        /// <returns>The success of the insert.</returns>
        public bool createAlert(Alert alert, Alert oldAlert)
        {
            int result;
            string sql;

            // alertid 0 marks a new alert, which is inserted with alertid 0 in the insert. A
            // non-zero id updates the existing row matched by acctid and alertid.
            if (alert.alertid == 0)
            {
                sql = "insert into alerts (acctid,alertid,text,patPage,billPage,schedPage,recPage) "
                    + "values ("
                        + alert.acctid + ','
                        + alert.alertid + ','
                        + validateStr(alert.text) + ','
                        + getBool(alert.patPage) + ','
                        + getBool(alert.billPage) + ','
                        + getBool(alert.schedPage) + ','
                        + getBool(alert.recPage) + ')';
                if (SqlHandler.MainDatabaseHandler().runUpdate(sql, false) != 1)
                    return false;

                // The new id is taken as the largest alertid for the account and written back into
                // alert.alertid. If this read fails, the method returns false even though the row
                // was inserted.
                string newIdSql = "select max(alertid) from alerts where acctid=" + alert.acctid;
                DatabaseReader rs = SqlHandler.MainDatabaseHandler().runQuery(newIdSql);
                if (rs == null || !rs.Read())
                {
                    DatabaseReader.close(rs);
                    return false;
                }
                alert.alertid = rs.GetInt32(0, null);
                rs.Close();

                // Insert audits carry only the new alert, so oldAlert is not used on this path.
                AuditLog_RecordAction.add(alert.acctid, alert.alertid,
                    "alerts", 0, sql,
                    NORMETOAdmin.DataType.Alert, NORMETOAdmin.DataViewType.Alert,
                    NORMETOAdmin.DataActionType.Insert, alert);

                return true;
            }
            else
            {
                // Updates the text and the four page flags, converted through getBool. acctid and
                // alertid are used only to find the row.
                sql = "update alerts set "
                        + "text=" + validateStr(alert.text) + ", "
                        + "patPage=" + getBool(alert.patPage) + ", "
                        + "billPage=" + getBool(alert.billPage) + ","
                        + "schedPage=" + getBool(alert.schedPage) + ","
                        + "recPage=" + getBool(alert.recPage)
                    + " where "
                        + "acctid=" + alert.acctid + " and alertid=" + alert.alertid;
                result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);

                // The audit records oldAlert as the before-state and alert as the after-state, and
                // only when exactly one row changed.
                if (result == 1)
                    AuditLog_RecordAction.add(
                        alert.acctid, alert.alertid, "alerts", 0,
                        sql, NORMETOAdmin.DataType.Alert, NORMETOAdmin.DataViewType.Alert,
                        NORMETOAdmin.DataActionType.Update, oldAlert,
                        alert);
                return (result == 1);
            }
        }
    }
}
