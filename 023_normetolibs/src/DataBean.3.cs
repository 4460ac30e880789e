/*
 * Reads and writes rows for several feature areas through string-built SQL: employee schedules,
 * inventory snapshots, QuickBooks client tokens, VSP tokens, logs, authorizations, claims,
 * eligibility and downloaded code lists. Most reads run a query on the main database handler,
 * return an empty result or null when the reader is null or has no first row, and then walk the
 * rows in a do/while loop, because the first Read() has already been used up by that check. Writes
 * return true, or 1, only when the handler reports exactly one affected row. The QuickBooks
 * methods use the HieDB web handler instead of the main one. The VSP methods that touch patient
 * accounts also record audit-log entries beside the SQL.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Globalization;
using System.Text;
using System.Windows.Controls;
using normeto.opti.utilities;
using System.Windows;
using System.Data.Common;

#pragma warning disable CS0612
namespace normeto.libs {
    public partial class DataBean {
        #region EmpSched
        /// <summary>
        /// Saves a schedule by comparing it with the stored one for the same day, employee,
        /// location and type: if both days render to the same string, the XML is updated in place;
        /// otherwise a new row is inserted. Success means exactly one affected row, and any
        /// exception, including one from the lookup or from writeXML, yields false.
        /// </summary>
        public bool updateES(EmpSched sched, int currLocId, int currEmpId) {
            try {
                string insertquery = "";
                EmpSched prevSched = getEmpSched(sched.day, sched.empid, sched.locid, sched.type);
                // The days are compared through ToString(), so two values that render to the same
                // text count as the same day.
                if (sched.day != null && prevSched.day != null && sched.day.ToString().Equals(prevSched.day.ToString()))
                    //if day of the event has not been changed, then perform update
                    insertquery = "update empsched set xml =" + validateStr(sched.writeXML()) + ",last_modified_date=now()"
                                 + " where empid=" + sched.empid
                                 + " and day=" + validateDate(sched.day)
                                 + " and locid=" + sched.locid
                                 + " and estype=" + (int)sched.type;
                else
                    insertquery = "insert into empsched (empid, day, xml, locid, estype, created_date, last_modified_date)"
                                 + " values (" + sched.empid + ',' + validateDate(sched.day) + ','
                                 + validateStr(sched.writeXML()) + ','
                                 + sched.locid + ',' + (int)sched.type + ",now(),now()" + ')';
                // The second argument is false here, unlike most runUpdate calls in this file,
                // which pass only the query.
                int res = SqlHandler.MainDatabaseHandler().runUpdate(insertquery, false);
                return (res == 1);
            } catch (Exception) {
                return false;
            }
        }
        #endregion

        #region Inventory
        /// <summary>
        /// Returns the date and name of every stored snapshot, oldest first, without loading the
        /// snapshot data itself.
        /// </summary>
        public static IList<Inventory.SnapshotV1> GetSnapshotsList() {
            string squeryInvSnapList = "select date,name from inv_snap";
            List<Inventory.SnapshotV1> results = new List<Inventory.SnapshotV1>();
            using (DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(squeryInvSnapList)) {
                // An empty table or a failed query gives an empty list, not null.
                if (dbReader == null || !dbReader.Read()) { DatabaseReader.close(dbReader); return results; }
                do {
                    DateTime? date = getDate(dbReader, 0);
                    // A null date becomes DateTimeOffset.MinValue, so such rows sort to the front
                    // of the list.
                    DateTimeOffset dtoffset = date.HasValue ? (DateTimeOffset)date.Value : DateTimeOffset.MinValue;
                    string name = dbReader.GetString(1);
                    results.Add(new Inventory.SnapshotV1(dtoffset, name));
                } while (dbReader.Read());
                dbReader.Close();
            }
            results.Sort((Inventory.SnapshotV1 a, Inventory.SnapshotV1 b) => a.DateTime.CompareTo(b.DateTime));
            // The sorted list is returned as an array, which callers see through IList.
            return results.ToArray();
        }

        /// <summary>
        /// Inserts one snapshot row whose size column holds the decompressed length and whose
        /// invdata column is passed separately as bytes.
        /// </summary>
        public static bool SaveSnapshot(Inventory.SnapshotV1 snapshot) {
            string squeryInvSnapSave = "insert into inv_snap (date,name,size,invdata) values (" +
                validateDateTime(snapshot.DateTime.DateTime) + "," +
                validateStr(snapshot.Name) + "," +
                snapshot.DecompressedDataSize.ToString(CultureInfo.InvariantCulture) + "," + "?" + ")";
            return SqlHandler.MainDatabaseHandler().runSaveFile(squeryInvSnapSave, snapshot.CompressedData) == 1;
        }

        /// <summary>
        /// Loads the snapshot whose date matches exactly and returns null when no row matches. If
        /// several rows match, only the first row is read.
        /// </summary>
        public static Inventory.SnapshotV1 LoadSnapshot(DateTimeOffset dateTime) {
            string squeryInvSnapLoad = "select date,name,size,invdata from inv_snap where date=" +
                validateDateTime(dateTime.DateTime);
            using (DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(squeryInvSnapLoad)) {
                if (dbReader == null || !dbReader.Read()) { DatabaseReader.close(dbReader); return null; }
                // Calls .Value without checking, so a row whose date is null throws here.
                DateTimeOffset dtoffset = getDate(dbReader, 0).Value;
                string name = dbReader.GetString(1);
                int origSize = dbReader.GetInt32(2);
                byte[] compressed = new byte[origSize];
                // Copies up to origSize bytes of the invdata column into the buffer, starting at
                // offset 0.
                dbReader.GetBytes(3, 0, compressed, 0, origSize);
                dbReader.Close();
                return new Inventory.SnapshotV1(dtoffset, name, origSize, compressed);
            }
        }

        /// <summary>
        /// Deletes by the snapshot's own timestamp and returns false for a null snapshot without
        /// touching the database.
        /// </summary>
        public static bool DeleteSnapshot(Inventory.SnapshotV1 snapshot) {
            if (snapshot == null) return false;
            return DeleteSnapshot(snapshot.DateTime);
        }

        /// <summary>
        /// Returns true only when exactly one row had the given date.
        /// </summary>
        public static bool DeleteSnapshot(DateTimeOffset dateTime) {
            string squeryInvSnapDelete = "delete from inv_snap where date=" + validateDateTime(dateTime.DateTime);
            return SqlHandler.MainDatabaseHandler().runUpdate(squeryInvSnapDelete) == 1;
        }
        #endregion

        #region QuickBooks afterlife
        /// <summary>
        /// When no row exists for a non-zero cpmid, an empty row is created first and a token
        /// holding only ralnedorId is returned. Returns null for cpmid 0, or when that insert does not
        /// add exactly one row. With several rows, the last one read wins.
        /// </summary>
        public QuickBooks.Web.ClientToken QB_GetClientToken(int cpmid) {
            // Stays null unless a row is read or a new empty row is created.
            QuickBooks.Web.ClientToken res = null;
            string query1 = "SELECT * FROM qb_userinfo WHERE cpmid=" + cpmid;
            DatabaseConnection dbConn = null;
            // The query runs against the external HieDB database on the web handler, which takes
            // the connection by ref.
            using (DatabaseReader dbReader = SqlHandler.getWebDatabaseHandler_MySql687(NORMETO_SSH_DB.ExternalDB.HieDB).run5Query(query1, NORMETO_SSH_DB.ExternalDB.HieDB, false, ref dbConn)) {
                if (dbReader == null || !dbReader.Read()) {
                    if (cpmid != 0)
                        if (createUser(cpmid))
                            res = new QuickBooks.Web.ClientToken { ralnedorId = cpmid };
                    return res;
                }
                // Each row overwrites res, so the value returned comes from the last row.
                do {
                    res = new QuickBooks.Web.ClientToken {
                        ralnedorId = getInt32(dbReader, 0),
                        realmId = getString(dbReader, 1),
                        refresh_Token = getString(dbReader, 2),
                        refresh_Expiration = getDate(dbReader, 3),
                        access_token = QuickBooks.Web.ClientToken.decodeToken(getString(dbReader, 4)),
                        access_Expiration = getDate(dbReader, 5)
                    };
                } while (dbReader.Read());
            }
            return res;
        }
        /// <summary>
        /// Inserts a row for the account with empty strings for the text fields and null for both
        /// expiration dates.
        /// </summary>
        public static bool createUser(int cpmid) {
            return createUser(cpmid, "", "", null, "", null);
        }
        /// <summary>
        /// Returns true only when the HieDB insert reports one row; the access token is encoded
        /// before it is stored.
        /// </summary>
        public static bool createUser(int cpmid, string realmid, string refresh_token, DateTime? refresh_token_expiration_date, string access_token, DateTime? access_token_expiration_date) {
            string query = "INSERT INTO qb_userinfo (cpmid, realmid, refresh_token, refresh_token_expire_date, access_token, access_token_expire_date) VALUES ("
                            + cpmid + "," +
                            validateStr(realmid) + "," +
                            validateStr(refresh_token) + "," +
                            validateDate(refresh_token_expiration_date) + "," +
                            validateStr(QuickBooks.Web.ClientToken.encodeToken(access_token)) + "," +
                            validateDate(access_token_expiration_date) + ")";
            DatabaseConnection dbConn = null;
            var res = SqlHandler.getWebDatabaseHandler_MySql687(NORMETO_SSH_DB.ExternalDB.HieDB).run5Update(query, NORMETO_SSH_DB.ExternalDB.HieDB, false, ref dbConn);
            return res == 1;
        }
        /// <summary>
        /// Builds an UPDATE that sets only the fields that are filled, with commas placed by the
        /// somethingSet flag. For example, a token with ralnedorId 5, realmId "r" and only
        /// access_Expiration also set produces "UPDATE qb_userinfo SET realmid=… ,
        /// access_token_expire_date=… WHERE cpmid = 5". Empty strings and null dates leave the
        /// stored values unchanged.
        /// </summary>
        public bool QB_UpdateClientToken(QuickBooks.Web.ClientToken token) {
            string query = "UPDATE qb_userinfo SET";
            bool somethingSet = false;

            if (!string.IsNullOrEmpty(token.realmId)) {
                query += " realmid=" + validateStr(token.realmId);
                somethingSet = true;
            }

            if (!string.IsNullOrEmpty(token.refresh_Token)) {
                if (somethingSet) query += ",";
                query += " refresh_token=" + validateStr(token.refresh_Token);
                somethingSet = true;
            }

            if (token.refresh_Expiration != null) {
                if (somethingSet) query += ",";
                query += " refresh_token_expire_date=" + validateDate(token.refresh_Expiration);
                somethingSet = true;
            }

            if (!string.IsNullOrEmpty(token.access_token)) {
                if (somethingSet) query += ",";
                query += " access_token=" + validateStr(QuickBooks.Web.ClientToken.encodeToken(token.access_token));
                somethingSet = true;
            }

            // The flag is not updated after this last optional field because nothing that needs a
            // comma follows it.
            if (token.access_Expiration != null) {
                if (somethingSet) query += ",";
                query += " access_token_expire_date=" + validateDate(token.access_Expiration);
            }

            query += " WHERE cpmid = " + token.ralnedorId;

            DatabaseConnection dbConn = null;
            var res = SqlHandler.getWebDatabaseHandler_MySql687(NORMETO_SSH_DB.ExternalDB.HieDB).run5Update(query, NORMETO_SSH_DB.ExternalDB.HieDB, false, ref dbConn);
            return res == 1;
        }
        #endregion

        #region VSP
        /// <summary>
        /// Returns the stored token for a phone number. When none exists, it first inserts an empty
        /// row and returns a token that holds only the phone number, or null if that insert fails.
        /// With several rows, the last one read wins.
        /// </summary>
        public NORMETO.VSP.VSP_Auth_Token VSP_GetClientToken(string phone_number) {
            NORMETO.VSP.VSP_Auth_Token res = null;
            string query = "SELECT `phone_number`, `token_type`, `id_token`, `refresh_token`, `access_token`, `access_token_expire_date` FROM vspef_user_token WHERE phone_number=" +
                validateStr(phone_number);
            using (DatabaseReader dbReader = SqlHandler.MainDatabaseHandler().runQuery(query)) {
                if (dbReader == null || !dbReader.Read()) {
                    if (VSP_CreateUser(phone_number))
                        res = new NORMETO.VSP.VSP_Auth_Token { phone_number = phone_number };
                    return res;
                }
                do {
                    res = new NORMETO.VSP.VSP_Auth_Token {
                        phone_number = getString(dbReader, 0),
                        token_type = getString(dbReader, 1),
                        id_token = getString(dbReader, 2),
                        refresh_token = getString(dbReader, 3),
                        access_token = getString(dbReader, 4),
                        expiration = getDateTime(dbReader, 5)
                    };
                } while (dbReader.Read());
            }
            return res;
        }

        /// <summary>
        /// Inserts an empty token row with blank strings and a null expiration date.
        /// </summary>
        private static bool VSP_CreateUser(string phone_number) {
            return VSP_CreateUser(phone_number, "", "", null, "", null);
        }

        /// <summary>
        /// Returns true only when the main database reports exactly one inserted row.
        /// </summary>
        private static bool VSP_CreateUser(string phone_number, string token_type, string id_token, string refresh_token,
            string access_token, DateTime? access_token_expiration_date) {
            string query = "INSERT INTO vspef_user_token (phone_number, token_type, id_token, refresh_token, access_token, access_token_expire_date) VALUES ("
                            + validateStr(phone_number) + "," +
                            validateStr(token_type) + "," +
                            validateStr(id_token) + "," +
                            validateStr(refresh_token) + "," +
                            validateStr(access_token) + "," +
                            validateDate(access_token_expiration_date) + ")";
            var res = SqlHandler.MainDatabaseHandler().runUpdate(query, false);
            return res == 1;
        }

        /// <summary>
        /// Works like the QuickBooks update: only non-empty token fields are written, joined by
        /// commas, and the row is matched by phone number.
        /// </summary>
        public bool VSP_UpdateClientToken(NORMETO.VSP.VSP_Auth_Token token) {
            string query = "UPDATE vspef_user_token SET";
            bool somethingSet = false;

            if (!string.IsNullOrEmpty(token.token_type)) {
                query += " token_type=" + validateStr(token.token_type);
                somethingSet = true;
            }

            if (!string.IsNullOrEmpty(token.id_token)) {
                if (somethingSet) query += ",";
                query += " id_token=" + validateStr(token.id_token);
                somethingSet = true;
            }

            if (!string.IsNullOrEmpty(token.refresh_token)) {
                if (somethingSet) query += ",";
                query += " refresh_token=" + validateStr(token.refresh_token);
                somethingSet = true;
            }

            if (!string.IsNullOrEmpty(token.access_token)) {
                if (somethingSet) query += ",";
                query += " access_token=" + validateStr(token.access_token);
                somethingSet = true;
            }

            // The expiration is written only when it lies after the local current time, so a past
            // or default date leaves the stored expiration as it is.
            if (token.expiration > DateTime.Now) {
                if (somethingSet) query += ",";
                query += " access_token_expire_date=" + validateDateTime(token.expiration);
            }

            query += " WHERE phone_number = " + validateStr(token.phone_number);
            var res = SqlHandler.MainDatabaseHandler().runUpdate(query, false);
            return res == 1;
        }

        /// <summary>
        /// Returns true when at least one row was deleted, so an already empty table gives false.
        /// Exceptions are shown in a message box and also give false.
        /// </summary>
        public bool VSP_RemoveAllTokens() {
            try {
                return 0 < SqlHandler.MainDatabaseHandler().runUpdate("DELETE FROM vspef_user_token;");
            } catch (Exception e) {
                Logger.MessageBoxShow(e);
                return false;
            }
        }

        /// <summary>
        /// True when at least one row for the phone number was removed.
        /// </summary>
        public bool VSP_RemoveToken(string phone_number) {
            return 0 < SqlHandler.MainDatabaseHandler().runUpdate("DELETE FROM vspef_user_token WHERE phone_number = " + validateStr(phone_number) + ";");
        }

        /// <summary>
        /// Collects the four vsp_user columns into one dictionary keyed by column name, or returns
        /// null when the query yields no rows.
        /// </summary>
        public Dictionary<string, string> VSP_GetOldUserInfo() {
            const string query = "SELECT active, vsp_insids, vsp_insid, office_phone2 FROM vsp_user";
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) return null;
            var dict = new Dictionary<string, string>();
            do {
                int k = 0;
                while (k < reader.FieldCount) {
                    try {
                        // Adding a key that is already present throws and is swallowed, so for
                        // each column the value from the first row read is kept.
                        dict.Add(reader.dt.Columns[k].ColumnName, reader.getString(k));
                    } catch (Exception) {
                    }
                    ++k;
                }
            } while (reader.Read());
            return dict;
        }

        /// <summary>
        /// Clears the whole vsp_user table and reports whether any row was removed.
        /// </summary>
        public bool VSP_RemoveOldUserInfo() {
            return 0 < SqlHandler.MainDatabaseHandler().runUpdate("DELETE FROM vsp_user;");
        }

        /// <summary>
        /// True when at least one active vsp_user row has a non-empty vsp_insids; any error is
        /// logged and treated as false.
        /// </summary>
        public bool VSP_hasOldVSP() {
            try {
                string q = "SELECT count(*) FROM vsp_user where active=1 and vsp_insids <> ''";
                DatabaseReader r = SqlHandler.MainDatabaseHandler().runQuery(q);
                if (r == null || !r.Read()) return false;
                return 0 < getInt32(r, 0);
            } catch (Exception exc) {
                Logger.WriteError(exc);
                return false;
            }
        }

        /// <summary>
        /// Appends a log row stamped by the database with now(6) and returns true when one row was
        /// inserted.
        /// </summary>
        public bool addVSPLog(string host, string user, int type, string notes, int empid) {
            // Notes longer than 63500 characters are cut, so a 70000-character note keeps only its
            // first 63500 characters.
            if (!string.IsNullOrEmpty(notes) && notes.Length > 63500)
                notes = notes.Substring(0, 63500);

            string query = new StringBuilder().Append("insert into vspef_log (host,user,time,type,notes,empid)").Append(" values (").Append(validateStr(host)).Append(',').Append(validateStr(user)).Append(",now(6),").Append(type).Append(',').Append(validateStr(notes)).Append(',').Append(empid).Append(')').ToString();
            return 1 == SqlHandler.MainDatabaseHandler().runUpdate(query);
        }

        /// <summary>
        /// Stores the whole authorization as JSON next to its account, transaction time and
        /// vsrNumber, and returns 1 when one row was inserted, otherwise 0.
        /// </summary>
        public int saveVSP_ServiceRequest(int acctid, NORMETO.VSP.VSP_ServiceRequest authorization, DateTime transactionDate) {
            string ptblName = "vspef_auths";

            bool needAuditLog = AuditLog_Status.auditLogIsEnabled();
            string insertNote = "INSERT INTO " + ptblName + " (acctid, datetime, vsrnumber, data)";

            insertNote += " VALUES (" + acctid + ", " + validateDateTime(transactionDate) + ", " +
                validateStr(authorization.vsrNumber) + ", " + validateStr(Utilities.obj2json(authorization)) + ")";

            // The audit entry is added before the insert runs, so it is recorded whether or not
            // the insert succeeds.
            AuditLog_RecordAction.add(acctid, null, ptblName, 0, NORMETOAdmin.DataType.VspClaim, insertNote, NORMETOAdmin.DataActionType.Insert);

            if (SqlHandler.MainDatabaseHandler().runUpdate(insertNote) == 1) return 1; else return 0;
        }

        /// <summary>
        /// Returns the account's saved authorizations from the last year, newest first,
        /// deserialized from their JSON.
        /// </summary>
        public List<NORMETO.VSP.VSP_ServiceRequest> getVSP_SavedServiceRequests(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            string ptblName = "vspef_auths";

            string query = "SELECT data FROM " + ptblName + " WHERE acctid=" + acctid +
                           " and datetime>DATE_SUB(NOW(),INTERVAL 1 YEAR)";
            query += " ORDER BY datetime DESC";

            AuditLog_RecordAction.AddWrapper audit = AuditLog_RecordAction.add(acctid, null, ptblName, 0, NORMETOAdmin.DataType.VspAuthorization, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return new List<NORMETO.VSP.VSP_ServiceRequest>();
            }
            // The audit wrapper goes to the caller only when at least one row was found; with no
            // rows, alAddWrap stays null.
            alAddWrap = audit;

            var list = new List<NORMETO.VSP.VSP_ServiceRequest>();
            do {
                var d = Utilities.json2obj<NORMETO.VSP.VSP_ServiceRequest>(getString(reader, 0));
                list.Add(d);
            } while (reader.Read());

            reader.Close();
            return list;
        }

        /// <summary>
        /// Looks up authorizations by VSR number and returns the newest one, or a new empty object
        /// when none match. The audit entry uses account 0 because no account is known.
        /// </summary>
        public NORMETO.VSP.VSP_ServiceRequest getVSP_SavedServiceRequest(string vsr, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            string ptblName = "vspef_auths";

            string query = "SELECT data FROM " + ptblName + " WHERE vsrnumber=" + validateStr(vsr);
            query += " ORDER BY datetime DESC";

            AuditLog_RecordAction.AddWrapper audit = AuditLog_RecordAction.add(0, null, ptblName, 0, NORMETOAdmin.DataType.VspAuthorization, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return new NORMETO.VSP.VSP_ServiceRequest();
            }
            alAddWrap = audit;

            var list = new List<NORMETO.VSP.VSP_ServiceRequest>();
            do {
                var d = Utilities.json2obj<NORMETO.VSP.VSP_ServiceRequest>(getString(reader, 0));
                list.Add(d);
            } while (reader.Read());

            reader.Close();
            // Index 0 is the newest row because of the descending datetime order.
            return list[0];
        }

        /// <summary>
        /// Stores a claim as JSON with its account, invoice, service date and trackingNumber in the
        /// vsrnumber column, and returns 1 on one inserted row, otherwise 0.
        /// </summary>
        public int saveVSP_Claim(int acctid, NORMETO.VSP.VSP_Claim claim, int invoiceid, DateTime servicedate) {
            string ptblName = "vspef_claims";

            bool needAuditLog = AuditLog_Status.auditLogIsEnabled();
            string insertNote = "INSERT INTO " + ptblName + " (acctid, invoiceid, datetime, vsrnumber, data)";

            insertNote += " VALUES (" + acctid + ", " + invoiceid + ", " + validateDateTime(servicedate) + ", " +
                validateStr(claim.trackingNumber) + ", " + validateStr(Utilities.obj2json(claim)) + ")";

            AuditLog_RecordAction.add(acctid, null, ptblName, 0, NORMETOAdmin.DataType.VspClaim, insertNote, NORMETOAdmin.DataActionType.Insert);

            if (SqlHandler.MainDatabaseHandler().runUpdate(insertNote) == 1) return 1; else return 0;
        }

        /// <summary>
        /// Returns every claim whose datetime lies between the two bounds, both included, newest
        /// first. Each object's JSON is supplemented with the row's own columns.
        /// </summary>
        public List<NORMETO.VSP.VSP_Claim_Extend> getVSP_SavedClaims(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddwrap) {
            alAddwrap = null;
            string ptblName = "vspef_claims";

            string query = "SELECT acctid, invoiceid, datetime, vsrnumber, data FROM " + ptblName +
                           " WHERE datetime>=" + validateDate(sdate) + " and datetime<=" + validateDate(edate);
            query += " ORDER BY datetime DESC";

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return new List<NORMETO.VSP.VSP_Claim_Extend>();
            }

            var list = new List<NORMETO.VSP.VSP_Claim_Extend>();
            do {
                // The fields set below overwrite any values of the same name that came from the
                // JSON.
                var d = Utilities.json2obj<NORMETO.VSP.VSP_Claim_Extend>(getString(reader, 4));
                d.acctid = reader.getInt32(0);
                d.invoiceid = reader.getInt32(1);
                d.datet = getDateTime(reader, 2);
                d.vsrnumber = getString(reader, 3);
                list.Add(d);
            } while (reader.Read());

            reader.Close();

            // The audit record is built after reading and only when audit logging is on. It lists
            // every account that appears in the result, so an account with three claims appears
            // three times.
            if (AuditLog_Status.auditLogIsEnabled()) {
                List<int> acctids = new List<int>();
                acctids.AddRange(list.Select(o => o.acctid));
                var audit = new AuditLog_RecordAction(0, acctids, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.VspClaim, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                audit.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new[] { NORMETOAdmin.SubDataType.Demographics });
                alAddwrap = new AuditLog_RecordAction.AddWrapper(audit);
            }

            return list;
        }

        /// <summary>
        /// Returns all saved claims for one account, newest first, and hands back the audit wrapper
        /// only when rows were found.
        /// </summary>
        public List<NORMETO.VSP.VSP_Claim> getVSP_SavedClaims(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            string ptblName = "vspef_claims";

            string query = "SELECT data FROM " + ptblName + " WHERE acctid=" + acctid;
            query += " ORDER BY datetime DESC";

            AuditLog_RecordAction.AddWrapper audit = AuditLog_RecordAction.add(acctid, null, ptblName, 0, NORMETOAdmin.DataType.VspClaim, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return new List<NORMETO.VSP.VSP_Claim>();
            }
            alAddWrap = audit;

            var list = new List<NORMETO.VSP.VSP_Claim>();
            do {
                var d = Utilities.json2obj<NORMETO.VSP.VSP_Claim>(getString(reader, 0));
                list.Add(d);
            } while (reader.Read());

            reader.Close();
            return list;
        }

        /// <summary>
        /// Reads a downloaded code list from its table in this bean's database, ordered by name,
        /// and deserializes each row's JSON into T.
        /// </summary>
        public List<T> getVSP_ListGeneric<T>(NORMETO.VSP.NORMETOWebRequest.DownloadListType t, string idFilter) {
            string tableName = NORMETO.VSP.NORMETOWebRequest.getListTypeTableName(t);

            string query = "SELECT code, name, data FROM `" + this.database + "`.`" + tableName + "` ";
            // The filter matches by prefix, so "12" also returns codes such as "120" and "12A".
            if (!string.IsNullOrEmpty(idFilter)) {
                query += " WHERE code LIKE " + validateStr(idFilter + "%");
            }
            query += " ORDER BY name ASC";

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return new List<T>();
            }

            var list = new List<T>();
            do {
                // Code and name are read but not used; only the JSON becomes the result.
                string code = getString(reader, 0);
                string name = getString(reader, 1);
                string jsonData = getString(reader, 2);
                T obj = Utilities.json2obj<T>(jsonData);
                list.Add(obj);
            } while (reader.Read());

            reader.Close();

            return list;
        }

        /// <summary>
        /// Returns the code of the first row with the given name, or an empty string when there is
        /// none.
        /// </summary>
        public string getVSP_ListCode(NORMETO.VSP.NORMETOWebRequest.DownloadListType t, string name) {
            string tableName = NORMETO.VSP.NORMETOWebRequest.getListTypeTableName(t);

            string query = "SELECT code FROM " + tableName + " WHERE name=" + validateStr(name) + " LIMIT 1";

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return string.Empty;
            }

            string val = getString(reader, 0);

            reader.Close();

            return val;
        }

        /// <summary>
        /// Reverse lookup: the name of the first row with the given code, or an empty string.
        /// </summary>
        public string getVSP_ListValue(NORMETO.VSP.NORMETOWebRequest.DownloadListType t, string code) {
            string tableName = NORMETO.VSP.NORMETOWebRequest.getListTypeTableName(t);

            string query = "SELECT name FROM " + tableName + " WHERE code=" + validateStr(code) + " LIMIT 1";

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return string.Empty;
            }

            string val = getString(reader, 0);

            reader.Close();

            return val;
        }

        /// <summary>
        /// Uses the prefix filter of getVSP_ListGeneric, so with code "A1" the result is the first
        /// match by name among all codes starting with "A1", not necessarily "A1" itself. Returns
        /// default(T) when nothing matches.
        /// </summary>
        public T getVSP_ListObject<T>(NORMETO.VSP.NORMETOWebRequest.DownloadListType t, string code) {
            List<T> l = getVSP_ListGeneric<T>(t, code);
            if (l.Count > 0) return l[0];
            return default(T);
        }

        /// <summary>
        /// Maps a numeric list number to its table and returns the latest downloaded value as a
        /// string, or an empty string when no row comes back.
        /// </summary>
        public string getVSP_ListVersion(Int32 listnum) {
            string tableName = NORMETO.VSP.NORMETOWebRequest.getListTypeTableName(NORMETOAdmin.convertPMIlist(listnum));
            // Throws when the list number maps to no table.
            if (string.IsNullOrEmpty(tableName)) throw new ApplicationException("no match");

            string query = "SELECT max(downloaded) FROM " + tableName + " LIMIT 1";

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (reader == null || !reader.Read()) {
                DatabaseReader.close(reader);
                return string.Empty;
            }

            string val = getString(reader, 0);

            reader.Close();
            return val;
        }

        /// <summary>
        /// Replaces a list's whole contents: all rows are deleted, then the items are inserted in
        /// multi-row INSERTs of 50, followed by one INSERT for the remainder. An empty collection
        /// leaves the table untouched. Returns -1 when the delete reports a negative count and 0
        /// when a batch inserts no rows.
        /// </summary>
        public int saveVSP_ListCatalogItem(List<NORMETO.VSP.VSP_Catalog_Item> collection, NORMETO.VSP.NORMETOWebRequest.DownloadListType t) {
            try {
                // Every row in this download gets today's date at midnight as its downloaded
                // value.
                DateTime now = DateTime.Today.Date;
                string tableName = NORMETO.VSP.NORMETOWebRequest.getListTypeTableName(t);

                if (collection.Count > 0) {
                    string query1 = "DELETE FROM `" + this.database + "`.`" + tableName + "`";
                    if (0 > SqlHandler.MainDatabaseHandler().runUpdate(query1)) return -1;

                    int perQueryMax = 50;
                    // Integer division gives the number of full batches. For example, 120 items
                    // make 2 full batches (items 0–49 and 50–99), and the remainder INSERT below
                    // takes items 100–119.
                    int numQueries = (int)Math.Floor((double)(collection.Count / perQueryMax));

                    for (int i = 0; i < numQueries; i++) {
                        StringBuilder insertEmp = new StringBuilder().Append("INSERT INTO `" + this.database + "`.`" + tableName + "` (code, name, downloaded, data) VALUES ");
                        foreach (var item in collection.GetRange(i * perQueryMax, perQueryMax))
                            insertEmp.Append('(')
                                .Append(validateStr(item.getIDCode())).Append(", ")
                                .Append(validateStr(item.ToString())).Append(", ")
                                .Append(validateDateTime(now)).Append(", ")
                                .Append(validateStr(item.toJSON()))
                                .Append("),");
                        // Removes the trailing comma after the last value tuple.
                        insertEmp = insertEmp.Remove(insertEmp.Length - 1, 1);
                        if (1 > SqlHandler.MainDatabaseHandler().runUpdate(insertEmp.ToString())) return 0;
                    }

                    StringBuilder insertRemainder = new StringBuilder().Append("INSERT INTO `" + this.database + "`.`" + tableName + "` (code, name, downloaded, data) VALUES ");
                    // Starts right after the last full batch and takes whatever items are left.
                    foreach (var item in collection.GetRange(numQueries * perQueryMax, collection.Count - (numQueries * perQueryMax)))
                        insertRemainder.Append('(')
                            .Append(validateStr(item.getIDCode())).Append(", ")
                            .Append(validateStr(item.ToString())).Append(", ")
                            .Append(validateDateTime(now)).Append(", ")
                            .Append(validateStr(item.toJSON()))
                            .Append("),");
                    insertRemainder = insertRemainder.Remove(insertRemainder.Length - 1, 1);
                    if (1 > SqlHandler.MainDatabaseHandler().runUpdate(insertRemainder.ToString())) return 0;
                }
            } catch (Exception x) {
                Logger.WriteError(x);
            }
            return 1;
        }

        /// <summary>
        /// Stores an eligibility response as JSON, keyed by account and the membership's
        /// consumerId, with the database time as datetime.
        /// </summary>
        public int saveVSP_Eligibility(NORMETO.VSP.VSP_Eligibility elig, int acctid) {
            string ptblName = "vspef_eligibility";

            string insertNote = "INSERT INTO " + ptblName + " (acctid, datetime, memberid, data)";

            insertNote += " VALUES (" + acctid + ", now(), " +
                validateStr(elig.membership.consumerId) + ", " + validateStr(Utilities.obj2json(elig)) + ")";


            // Unlike the authorization and claim saves, this one writes an audit entry only when
            // audit logging is enabled.
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.add(acctid, null, ptblName, 0, NORMETOAdmin.DataType.VspEligibility, insertNote, NORMETOAdmin.DataActionType.Insert);

            if (SqlHandler.MainDatabaseHandler().runUpdate(insertNote) == 1) return 1; else return 0;
        }

        /// <summary>
        /// Deletes eligibility rows older than the given time, with an audit entry for account 0
        /// when logging is on.
        /// </summary>
        public int deleteVSP_Eligibility(DateTime t) {
            string ptblName = "vspef_eligibility";

            string deleteNote = "DELETE FROM " + ptblName + " WHERE datetime < " + validateDateTime(t);

            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.add(0, null, ptblName, 0, NORMETOAdmin.DataType.VspEligibility, deleteNote, NORMETOAdmin.DataActionType.Delete);

            // The result is 1 only when runUpdate reports exactly one deleted row.
            if (SqlHandler.MainDatabaseHandler().runUpdate(deleteNote) == 1) return 1; else return 0;
        }
        #endregion
    }
}
#pragma warning restore CS0612
