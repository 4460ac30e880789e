/*
 * Reads and writes rows for authorization logs, disclosure records, clinical decision rules,
 * direct emails, billing modifiers, reminders, patients and medical records. Every statement is
 * built by string concatenation and run through SqlHandler.MainDatabaseHandler(). Reads open a
 * DatabaseReader and return an empty array, 0 or null when the first Read fails; otherwise they
 * loop do/while and close the reader. Inserts that need the stored key read it back with a max()
 * query filtered on the inserted values. With the audit log enabled, writes are recorded only
 * after the affected-row count confirms success, while reads create an audit wrapper before
 * querying and pass it back through an out parameter.
 */
using System;
using System.Collections.Generic;
using static normeto.libs.NORMETO_SSH_DB;
using Limilabs.Mail;
using normeto.opti.utilities;
using VelteRix;
using static normeto.opti.utilities.ValneVo;
using static normeto.opti.utilities.NORMETOArray;
using System.Data;
using System.Text;
using System.Linq;

namespace normeto.libs
{
    public partial class DataBean
    {

        /// <summary>
        /// Success means exactly one row matched the acctid and counter pair. A count of 0 or more
        /// than 1 returns false and writes no audit entry.
        /// </summary>
        internal bool deleteHipaaDisclosure(HipaaDisclosure hipaaDisclosure)
        {

            string query = "delete from hippadisc where acctid=" + hipaaDisclosure.acctid + " and counter=" + hipaaDisclosure.counter;
            int returnCnt = SqlHandler.MainDatabaseHandler().runUpdate(query);

            if (AuditLog_Status.auditLogIsEnabled() && returnCnt == 1)
                AuditLog_RecordAction.add(hipaaDisclosure.acctid, hipaaDisclosure.counter, "hippadisc", 0, query, NORMETOAdmin.DataType.HippaDisclosure, NORMETOAdmin.DataViewType.HippaDisclosure, NORMETOAdmin.DataActionType.Delete, hipaaDisclosure);

            return returnCnt == 1;
        }
        /// <summary>
        /// After the insert, log.logid is set from a read-back. If that read-back finds no row, the
        /// method returns false and skips the audit entry, but the inserted row is not removed.
        /// </summary>
        internal bool createAuthLog(AuthLog log)
        {
            // Any id the caller set is overwritten, so the insert always writes logid 0. The value
            // the caller sees afterwards comes from the max(logid) read-back.
            log.logid = 0;
            string query = "insert into authlogs (acctid,logid,datet,data) values (" + log.acctid + "," + log.logid + "," + validateDateTime(log.date) + "," + validateStr(log.notes) + ")";
            int returnCnt = SqlHandler.MainDatabaseHandler().runUpdate(query);
            if ( returnCnt == 1)
            {
                // The read-back matches only account and timestamp. If logids 4 and 7 both exist
                // for this acctid at the same datet, log.logid becomes 7.
                DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery("select max(logid) from authlogs where acctid=" + log.acctid + " and datet=" + validateDateTime(log.date));
                if (dbr != null && dbr.Read())
                {
                    log.logid = dbr.GetInt32(0);
                    DatabaseReader.close(dbr);
                }
                else
                {
                    DatabaseReader.close(dbr);
                    return false;
                }
                // The audit entry carries the logid found by the read-back, not the 0 that was
                // inserted.
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(log.acctid, log.logid, "authlogs", 0, query, NORMETOAdmin.DataType.AuthorizationLog, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, log);
            }

            return returnCnt == 1;
        }
        /// <summary>
        /// Returns every log for the account in whatever order the database yields, since the query
        /// has no ORDER BY. logid is not selected, so the returned objects hold only acctid, date
        /// and notes.
        /// </summary>
        public AuthLog[] getAuthLog(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string query = "select datet,data from authlogs where acctid=" + acctid;

            AuditLog_RecordAction.AddWrapper addWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
                addWrap = AuditLog_RecordAction.add(acctid, null, "authlogs", 0, NORMETOAdmin.DataType.AuthorizationLog, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);
            List<AuthLog> logs = new List<AuthLog>();
            // With no rows the caller gets an empty array and alAddWrap stays null.
            if (dbr == null || !dbr.Read())
            {
                DatabaseReader.close(dbr);
                return logs.ToArray();
            }

            do
            {
                logs.Add(new AuthLog(acctid, getDate(dbr, 0), getString(dbr, 1)));
            } while (dbr.Read());

            dbr.Close();
            alAddWrap = addWrap;
            return logs.ToArray();
        }

        /// <summary>
        /// Rules come back ordered by id ascending. An empty table yields an empty array.
        /// </summary>
        public ClinicalDecision[] getClinicalDecisions()
        {
            string query = "select id, active, name, criteria, source, users, notification,citation,fund,rev from clinicald order by id asc";
            DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);
            List<ClinicalDecision> cd = new List<ClinicalDecision>();
            if (dbr == null || !dbr.Read())
            {
                DatabaseReader.close(dbr);
            }
            else
            {
                do
                {
                    // The active column is read as a 16-bit integer, and only the value 1 maps to
                    // true; 0 or 2 both give false. The users column is read as Int32 and passed
                    // in sixth position.
                    cd.Add(new ClinicalDecision(dbr.GetInt32(0), dbr.GetInt16(1) == 1, dbr.GetString(2), dbr.GetString(3), dbr.GetString(4), dbr.GetInt32(5),
                        dbr.GetString(6), dbr.GetString(7), dbr.GetString(8), dbr.GetString(9)));
                } while (dbr.Read());
                dbr.Close();
            }
            return cd.ToArray();
        }
        /// <summary>
        /// cd.id decides the path: 0 inserts a new rule and any other value updates the row with
        /// that id. An update succeeds only when exactly one row changed, so an id with no row
        /// returns false.
        /// </summary>
        public bool updateClinicalDecision(ClinicalDecision cd)
        {
            string query = null;
            if (cd.id != 0)
            {

                query = "update clinicald set active=" + getBool(cd.active) + ", name=" + validateStr(cd.name) + ", criteria=" + validateStr(cd.criteria) +
                        ",source=" + validateStr(cd.source) + ",users=" + cd.usergroup + ",notification=" + validateStr(cd.notification) 
                        + ",citation=" + validateStr(cd.citation) +",fund=" + validateStr(cd.fund) + ",rev=" + validateStr(cd.rev)+ " where id=" + cd.id;
               
                return SqlHandler.MainDatabaseHandler().runUpdate(query) == 1;
            }
            else
            {
                // The insert writes cd.id, which is 0 on this path. The real id is then taken from
                // the read-back below and stored on the caller's object.
                query = "insert into clinicald (id, active, name, criteria, source, users, notification,citation,fund,rev) values (" + cd.id + "," + getBool(cd.active) + "," + validateStr(cd.name) + "," + validateStr(cd.criteria)
                        + "," + validateStr(cd.source) + "," + cd.usergroup + "," + validateStr(cd.notification) + "," + validateStr(cd.citation) + "," + validateStr(cd.fund) + ","+ validateStr(cd.rev) + ")";
             
                if (SqlHandler.MainDatabaseHandler().runUpdate(query) == 1)
                {
                    // The read-back matches on active flag and name, so duplicates resolve to the
                    // largest id. For example, two active rules named alike with ids 3 and 9 give
                    // cd.id = 9.
                    string q2 = "select max(id) from clinicald where active=" + getBool(cd.active) + " and name=" + validateStr(cd.name);
                    string id = getXMLfromRset(q2);
                    // int.Parse throws if the text returned for the max(id) query is not an
                    // integer.
                    cd.id = int.Parse(id);
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Returns false when no row has that id.
        /// </summary>
        public bool deleteClinicalDecision(int id)
        {
            string query = "delete from clinicald where id=" + id;
            return SqlHandler.MainDatabaseHandler().runUpdate(query) == 1;
        }

        #region direct email
        /// <summary>
        /// The message is rendered to bytes and stored as UTF-8 text in the data column; a null
        /// mail stores an empty string. The directid passed in is inserted as is, and only a
        /// directid of 0 triggers a read-back for the stored id.
        /// </summary>
        public bool createEmail(NORMETOEmail email)
        {
            string mailStr = "";
            if (email.mail != null)
                mailStr = Encoding.UTF8.GetString(email.mail.Render());
            string query = "insert into directemail (directid,locid,uid,data) values (" + email.directid + "," + email.locid + "," + email.uid + "," + validateStr(mailStr) + ")";
            
            // The size check counts the UTF-8 bytes of the whole statement, not only the message.
            // The limit is 8 * 1024 * 1024 = 8,388,608 bytes. The rebuilt statement after
            // attachments are dropped is not measured again.
            if(email.mail != null && Encoding.UTF8.GetByteCount(query) > 8 * 1024 * 1024)
            {
                //see if email can fit without attachments
                if(email.mail.Subject == null)
                    email.mail.Subject = "";
                // These changes are made on the caller's mail object. After the call, email.mail
                // has the suffixed subject and no attachments, and the stored text matches that
                // object.
                email.mail.Subject += " - ATTACHMENTS TOO LARGE";
                email.mail.RemoveAttachments();
                mailStr = Encoding.UTF8.GetString(email.mail.Render());
                query = "insert into directemail (directid,locid,uid,data) values (" + email.directid + "," + email.locid + "," + email.uid + "," + validateStr(mailStr) + ")";
            }

            if (SqlHandler.MainDatabaseHandler().runUpdate(query) == 1)
            {
                // A caller-supplied nonzero directid needs no lookup, so success of the insert
                // alone returns true.
                if(email.directid != 0)
                    return true;
                // The read-back matches the full stored text. Identical messages for the same
                // locid and uid therefore resolve to the largest directid.
                string q2 = "select max(directid) from directemail where locid=" + email.locid + " and uid=" + email.uid + " and data=" + validateStr(mailStr);
                int? directid = getIntFromQuery(q2);
                // If the read-back yields null, email.directid becomes 0 and the method returns
                // false, although the insert reported one row.
                email.directid = directid ?? 0;
                return directid != null;
            }
            return false;
        }

        /// <summary>
        /// Null values, a directId below 1 or a negative acctid are rejected without touching the
        /// database; acctid 0 is accepted. Success means at least one row changed.
        /// </summary>
        public bool updateEmail_acctid(int? directId, int? acctid)
        {
            if (!directId.HasValue || !acctid.HasValue || directId.Value < 1 || acctid.Value < 0)
                return false;
            string query = "update directemail set acctid=" + acctid.Value + " where directid=" + directId.Value;
            return SqlHandler.MainDatabaseHandler().runUpdate(query) > 0;
        }

        /// <summary>
        /// Same bounds as updateEmail_acctid: directId must be at least 1, and a version of 0 is
        /// allowed.
        /// </summary>
        public bool updateEmail_portedToVersion(int directId, int portedToVersion)
        {
            if (directId < 1 || portedToVersion < 0)
                return false;
            string query = "update directemail set ported_to_version=" + portedToVersion + " where directid=" + directId;
            return SqlHandler.MainDatabaseHandler().runUpdate(query) > 0;
        }

        /// <summary>
        /// Reads the stored emails of one location and parses each back into a mail object.
        /// </summary>
        public NORMETOEmail[] getAllEmails(int locid, int? portedToVersion = null, int? limit = null)
        {
            string query = "select directid,locid,acctid,uid,data from directemail where locid=" + locid;
            // Keeps rows never marked as ported or marked with a lower version. With
            // portedToVersion 3, rows with null, 1 or 2 are returned, and rows with 3 or 4 are
            // not.
            if (portedToVersion.HasValue)
                query += " and (ported_to_version is null or ported_to_version < " + portedToVersion.Value + ")";
            // A limit of 0 or below adds no LIMIT clause. There is no ORDER BY, so which rows a
            // limit keeps is up to the database.
            if(limit.HasValue && limit.Value > 0)
                query += " limit " + limit.Value;

            DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);
            List<NORMETOEmail> emails = new List<NORMETOEmail>();
            if (dbr == null || !dbr.Read())
            {
                DatabaseReader.close(dbr);
            }
            else
            {
                do
                {
                    // The data text is re-encoded as UTF-8 and parsed with
                    // MailBuilder.CreateFromEml, reversing the Render and UTF-8 decode used by
                    // createEmail. Column 3 (uid) is read as a 64-bit integer.
                    emails.Add(new NORMETOEmail(dbr.GetInt32(0), dbr.GetInt32(1), dbr.GetInt32(2), dbr.GetInt64(3), new MailBuilder().CreateFromEml(Encoding.UTF8.GetBytes(dbr.GetString(4)))));
                } while (dbr.Read());
                dbr.Close();
            }
            return emails.ToArray();
        }
        /// <summary>
        /// Only directid is used. A directid of 0 or one with no row returns false.
        /// </summary>
        public bool deleteEmail(NORMETOEmail email)
        {
            string query = "delete from directemail where directid=" + email.directid;
            return SqlHandler.MainDatabaseHandler().runUpdate(query) == 1;
        }
        #endregion
        public bool checkForAcctid(int acctid)
        {
            // Passes null as the third argument and Patient as the audit data type.
            return checkForMedRec(acctid, "patients", null, NORMETOAdmin.DataType.Patient);
        }

        internal DiagCode[] convertDiagCode10(DiagCode dc)
        {
            // The LIKE pattern wraps dc.code in % on both sides, so any icdmap row whose code9
            // contains the code anywhere matches. For example, code "25" matches code9 values
            // "250" and "125". Each match is joined to its diag_code_icd10 row, so one input can
            // yield several codes.
            string query10 = "select i.code,i.diag,i.search,i.rslip,i.xml from icdmap as m,diag_code_icd10 as i  where m.code9 like " + validateStr("%" + dc.code + "%") + " and m.code10=i.code;";
            return runDiagQuery(DiagCode.diagType.icd10, query10).ToArray();
        }
        /// <summary>
        /// Returns 0 when the reader is null or no patient row exists, so callers cannot tell a
        /// missing patient from a stored 0.
        /// </summary>
        internal int getEppointIDFromAcctid(int acctid)
        {
            string query = new StringBuilder().Append("select eppointid from patients where acctid=").Append(acctid).ToString(); ;
            // The audit entry is added before the query runs, whether or not a row is found.
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.add(acctid, null, "patients", 0, NORMETOAdmin.DataType.Patient, query, NORMETOAdmin.DataActionType.Query);
            DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dbr == null || !dbr.Read())
            {
                DatabaseReader.close(dbr);
                return 0;
            }
            int eid = dbr.GetInt32(0);
            dbr.Close();
            return eid;
        }

        internal Reminder getRem(int remid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // This first query only finds the owning account so the audit entry can be attributed
            // to it. acctid stays 0 when the reminder does not exist.
            DatabaseReader dbrAcctid = SqlHandler.MainDatabaseHandler().runQuery("select acctid from reminders where remid=" + remid);
            int acctid = 0;
            if (dbrAcctid != null && dbrAcctid.Read())
                acctid = dbrAcctid.GetInt32(0);
            DatabaseReader.close(dbrAcctid);
            string query = "select remid,day,text,signoff,soempid,reminders_due_date,recid,rem_xml,acctid,locid,createdt,last_modified,empid,msg_datetime from reminders where remid=" + remid;

            AuditLog_RecordAction.AddWrapper addWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
                addWrap = AuditLog_RecordAction.add(acctid, null, "reminders", 0, NORMETOAdmin.DataType.Reminder, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);
            // A missing reminder returns null with alAddWrap still null.
            if (dbr == null || !dbr.Read())
            {
                DatabaseReader.close(dbr);
                return null;
            }

            Reminder r = getReminder(dbr);
            dbr.Close();
            alAddWrap = addWrap;
            return r;
        }

        /// <summary>
        /// Lists active patients with at least two mcs rows by employee doctorID whose
        /// medical_record_date falls within both bounds, inclusive. For example, a patient with
        /// records on the 1st and 15th of the range is included, and a patient with one record is
        /// not.
        /// </summary>
        internal Patient[] getPatientCountRemindersStage2(DateTime dateTime, DateTime? endDate, int doctorID, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            string query = "select " + getPatientStr("p") + ",count(p.acctid) as c from patients as p, mcs as m WHERE p.active=1 and p.acctid=m.acctid and m.empid=" + doctorID + " and m.medical_record_date>=" + validateDate(dateTime) + " and m.medical_record_date <=" + validateDate(endDate) + " group by p.acctid having c>=2";

            AuditLog_RecordAction.AddWrapper addWrap = null;
            // Two query audit entries are added, one for patients with the Demographics subtype
            // and one for mcs. Only the patients wrapper is handed back to the caller.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                addWrap = AuditLog_RecordAction.add2(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, query, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(0, true, null, "mcs", 0, NORMETOAdmin.DataType.MedComp, query, NORMETOAdmin.DataActionType.Query);
            }

            DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);

            List<Patient> patient = new List<Patient>();
            if (dbr != null && dbr.Read())
            {
                do
                {
                    patient.Add(getPatient(dbr));
                } while (dbr.Read());
            }
            DatabaseReader.close(dbr);
            // Unlike getAuthLog and getRem, the wrapper is returned even when no patients were
            // found.
            alAddWrap = addWrap;
            return patient.ToArray();
        }

        /// <summary>
        /// Collects one code per transaction row on the account's invoices for that day. Voided
        /// invoices, quotes and rows of type 1 or 3 are excluded.
        /// </summary>
        internal string[] getBillingCPTcodes(int acctid, DateTime? date, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string query = "select t.xml from trans_data as t, invoice as i where t.invoiceid=i.invoiceid and i.void_day is null and i.quote=0 and t.type!=1 and t.type!=3 and i.acctid=" + acctid + " and i.day=" + validateDate(date);

            AuditLog_RecordAction.AddWrapper addWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
                addWrap = AuditLog_RecordAction.add(acctid, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionData, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);
            List<string> cptCodes = new List<string>();
            if (dbr != null && dbr.Read())
            {
                do
                {
                    string xml = dbr.GetString(0);
                    // Rows whose xml yields null or empty for key "b" are skipped. Duplicate codes
                    // are kept, one per row.
                    string cpt = CNIcomponent.getStrFromXML(xml, "b");
                    if (!string.IsNullOrEmpty(cpt))
                        cptCodes.Add(cpt);
                } while (dbr.Read());
            }
            DatabaseReader.close(dbr);
            alAddWrap = addWrap;
            return cptCodes.ToArray();
        }

        /// <summary>
        /// Returns every modifier in database order, or an empty array when the table is empty or
        /// the reader is null.
        /// </summary>
        public Billing_Mod[] getBillMods()
        {
            string query = "select modid,descr from bill_mod2";

            DatabaseReader dbr = SqlHandler.MainDatabaseHandler().runQuery(query);
            List<Billing_Mod> mods = new List<Billing_Mod>();
            if (dbr != null && dbr.Read())
            {
                do
                {
                    string modid = dbr.GetString(0);
                    string descr = dbr.GetString(1);
                    mods.Add(new Billing_Mod(modid, descr));
                } while (dbr.Read());
            }
            DatabaseReader.close(dbr);
            return mods.ToArray();
        }

        public bool deleteBillMod(string modid)
        {
            string query = "delete from bill_mod2 where modid=" + validateStr(modid);
            return SqlHandler.MainDatabaseHandler().runUpdate(query) == 1;
        }

        public bool createBillMod(string modifier, string descr)
        {
            string query = "insert into bill_mod2 (modid,descr) values (" + validateStr(modifier) + "," + validateStr(descr) + ")";
            return SqlHandler.MainDatabaseHandler().runUpdate(query) == 1;
        }
        public bool updateBillMod(string old_mod, string modifier, string descr)
        {
            // modid is the row's key, and this update can change it. Success needs exactly one row
            // with old_mod, so an unknown old_mod returns false.
            string query = "update bill_mod2 set modid=" + validateStr(modifier) + ", descr=" + validateStr(descr) + " where modid=" + validateStr(old_mod);
            return SqlHandler.MainDatabaseHandler().runUpdate(query) == 1;
        }

        /// <summary>
        /// Differs from createMCRX only in the table name, mcs versus mcrx. The HIE sync list
        /// produced by the inner call is discarded.
        /// </summary>
        public bool createMC(MedComp mc, int locid)
        {
            List<HIESystem> syncHiesystemList = null;
            return createMC(mc, "mcs", locid, out syncHiesystemList);
        }
        public bool createMCRX(MedComp mc, int locid)
        {
            List<HIESystem> syncHiesystemList = null;
            return createMC(mc, "mcrx", locid, out syncHiesystemList);
        }
        public bool updateMCInfo(int old_acctid, DateTime? old_date, int new_acctid, DateTime? new_date, DateTime? new_endDate, int locid)
        {
            return updateMCInfo(old_acctid, old_date, new_acctid, new_date, new_endDate, "mcs", locid);
        }
        public bool updateMCRXInfo(int old_acctid, DateTime? old_date, int new_acctid, DateTime? new_date, DateTime? new_endDate, int locid)
        {
            return updateMCInfo(old_acctid, old_date, new_acctid, new_date, new_endDate, "mcrx", locid);
        }
        /// <summary>
        /// Rewrites one record in tname and then its rows in tname + "_log". When new_acctid is not
        /// -1 the record moves to that account; when it is -1 the record's date and time fields
        /// take new_date and new_endDate. Requires old_acctid of at least 1, a value for old_date
        /// and an existing old record; otherwise it returns false before writing.
        /// </summary>
        private bool updateMCInfo(int old_acctid, DateTime? old_date, int new_acctid, DateTime? new_date, DateTime? new_endDate, string tname, int locid)
        {
            if (old_acctid < 1 || old_date.HasValue == false)
                return false;

            NORMETOAdmin.DataType dt1 = NORMETOAdmin.DataType.MedComp;
            NORMETOAdmin.DataType dt2 = NORMETOAdmin.DataType.MedCompLog;
            // Any table name containing "mcrx" switches both audit types to the Rx variants, and
            // the old record is then loaded with getMedCompRX.
            if (tname.Contains("mcrx"))
            {
                dt1 = NORMETOAdmin.DataType.MedCompRx;
                dt2 = NORMETOAdmin.DataType.MedCompRxLog;
            }
                
            
            MedComp oldMC = null;
            AuditLog_RecordAction.AddWrapper addWrap = null;
            // The old record supplies the before-image for auditing and, through its id, the row
            // the update targets.
            if (dt1.Equals(NORMETOAdmin.DataType.MedComp))
                oldMC = getMedComp(old_acctid, old_date, true, out addWrap);
            else if (dt1.Equals(NORMETOAdmin.DataType.MedCompRx))
                oldMC = getMedCompRX(old_acctid, old_date, true, out addWrap);

            if (oldMC == null)
                return false;

            int mc_acctid = old_acctid;
            List<int> dataAcctIds = null;
            // A new_acctid of -1 keeps the account. The two-account list is filled only when the
            // account really changes: old 12 and new 15 give [12, 15], while new 12 still writes
            // acctid=12 but leaves the list null.
            if (new_acctid != -1)
            {
                mc_acctid = new_acctid;
                if (new_acctid != old_acctid)
                {
                    ValneVo.Add(ref dataAcctIds, old_acctid);
                    ValneVo.Add(ref dataAcctIds, new_acctid);
                }
            }

            DateTime? mc_date = new DateTime?(old_date.Value);
            List<DateTime> dataDates = null;
            // mc_date starts as the old date and changes only when new_date differs. The date list
            // is then filled with the old and new values.
            if (new_date.HasValue && !DateTime.Equals(old_date.Value, new_date.Value))
            {
                mc_date = new_date;
                ValneVo.Add(ref dataDates, old_date.Value);
                ValneVo.Add(ref dataDates, new_date.Value);
            }
            // newMC is the after-image for the audit entry only and is never written to the
            // database.
            MedComp newMC = oldMC.MakeCopy<MedComp>(true, true);
            newMC.acctid = mc_acctid;
            newMC.startDateTime = mc_date.Value;
            StringBuilder query = new StringBuilder("update ").Append(tname).Append(" set ");
            // In account mode the SQL changes acctid alone; new_date and new_endDate are not
            // written.
            if (new_acctid != -1)
                query.Append("acctid=").Append(new_acctid);
            else
            {
                // Date mode needs new_date, so a missing one returns false before any statement
                // runs.
                if (new_date.HasValue == false)
                    return false;
                query.Append("medical_record_date=").Append(validateDate(new_date))
                    .Append(",mr_start_time=").Append(validateTime(new_date))
                    .Append(",mr_end_datetime=").Append(validateDateTime(new_endDate));
            }
            query.Append(",locid=").Append(locid)
                .Append(",last_updated=now()");
            query.Append(" where ");
            // A positive id targets exactly that row. Without one, the statement matches on acctid
            // and old date, and any count other than one ends the method with false below.
            if (oldMC.id != null && oldMC.id > 0)
                query.Append("id=").Append(oldMC.id.Value);
            else
            {
                query.Append("acctid =").Append(old_acctid)
                .Append(" and medical_record_date=").Append(validateDate(old_date));
            }

            AuditLog_RecordAction mcLog = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                // The audit entry is built before the update but added only when exactly one row
                // changed.
                mcLog = new AuditLog_RecordAction(mc_acctid, dataAcctIds, false, null, mc_date, tname, 0, query.ToString(), dt1, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldMC, newMC);
                mcLog.dataDateList = dataDates;
            }

            int retCnt = SqlHandler.MainDatabaseHandler().runUpdate(query.ToString());
            
            if (retCnt == 1)
            {
                if (dt1.Equals(NORMETOAdmin.DataType.MedComp))
                {
                    //if the patient changed, record the old row as deleted for sync
                    if (oldMC.id.HasValue && new_acctid != -1 && old_acctid.Equals(new_acctid) == false)
                    {
                        RensaFen.DatabaseLocation dbLoc = RensaFen.DatabaseLocation.Local;
                        new DeletedRowInfo(dbLoc, null, DeletedRowInfo.ItemType.MedComp, 0, oldMC.id, oldMC.acctid, null).sqlInsert();
                    }
                }
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(mcLog);
            }
            else if (retCnt != 1 && dt1.Equals(NORMETOAdmin.DataType.MedCompRx))
                return false;
            else if (retCnt != 1 && dt1.Equals(NORMETOAdmin.DataType.MedComp))
                return false;

            MedCompLog[] oldLogs = null;
            if (dt1.Equals(NORMETOAdmin.DataType.MedComp))
                oldLogs = getMedCompLogs(old_acctid, true, old_date, null, null, out addWrap);
            else
                oldLogs = getMedCompRxLogs(old_acctid, true, old_date, null, null, out addWrap);


            List<MedCompLog> oldMCLogs = oldLogs.ToList();
            List<MedCompLog> mcLogs = BasicUtilities.cloneList(oldMCLogs, true);
            // StringBuilder.Replace edits the builder in place, turning the main statement into
            // the log statement. For example, "update mcs set
            // medical_record_date=D,...,locid=2,last_updated=now() where acctid =12 and
            // medical_record_date=W" becomes "update mcs_log set mc_date=D,...,locid=2 where
            // acctid =12 and mc_date=W".
            query = query.Replace(tname, tname + "_log")
                .Replace("medical_record_date", "mc_date")
                .Replace(",last_updated=now()", string.Empty);

            List<AuditLog_RecordAction> mclogAlList = null;
            // mcLogs is a clone of oldMCLogs in the same order, so index i pairs each old log with
            // its updated copy. Each pair becomes one audit entry carrying the new account and
            // date.
            if (oldMCLogs.NotNullOrEmpty())
            {
                for (int i = 0; i < oldMCLogs.Count; i++)
                {
                    mcLogs[i].acctid = mc_acctid;
                    mcLogs[i].med_rec_date = mc_date.Value;
                    AuditLog_RecordAction mclogLog = null;
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        mclogLog = new AuditLog_RecordAction(mc_acctid, dataAcctIds, false, null, mc_date, tname + "_log", 0, query.ToString(), dt2, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, oldMCLogs[i], mcLogs[i]);
                        mclogLog.dataDateList = dataDates;
                        ValneVo.Add(ref mclogAlList, mclogLog);
                    }
                }
            }
            // The log update runs even when no log rows were loaded. The method returns only this
            // update's outcome, so it gives false when no log rows changed, even though the main
            // row was already updated and audited.
            retCnt = SqlHandler.MainDatabaseHandler().runUpdate(query.ToString());
            // Log audit entries are added only when the log update changed at least one row.
            if (AuditLog_Status.auditLogIsEnabled() && retCnt > 0 && mclogAlList.NotNullOrEmpty())
            {
                foreach (var mclogAl in mclogAlList)
                    AuditLog_RecordAction.add(mclogAl);
            }
            return retCnt > 0;
        }

        /// <summary>
        /// Fills empid with 0 and hostname with an empty string, then continues down the chain to
        /// the overload that takes diagFields.
        /// </summary>
        public bool createMC(MedComp mc, string tname, int locid, out List<HIESystem> syncHieSystemList)
        {
            return createMC(mc, tname, 0, "", locid, out syncHieSystemList);
        }

        public bool createMC(MedComp mc, int empid, string hostname, int locid)
        {
            List<HIESystem> syncHiesystemList = null;
            return createMC(mc, empid, hostname, locid, out syncHiesystemList);
        }
        public bool createMC(MedComp mc, int empid, string hostname, int locid, out List<HIESystem> syncHieSystemList)
        {
            // Always targets the mcs table.
            Logger.Write("Update Medrec - databean");
            return createMC(mc, "mcs", empid, hostname, locid, out syncHieSystemList);
        }
        public bool createMC(MedComp mc, int empid, string hostname, Field[] diagFields, int locid)
        {
            List<HIESystem> syncHiesystemList = null;
            return createMC(mc, empid, hostname, diagFields, locid, out syncHiesystemList);
        }
        public bool createMC(MedComp mc, int empid, string hostname, Field[] diagFields, int locid, out List<HIESystem> syncHieSystemList)
        {
            return createMC(mc, "mcs", empid, hostname, diagFields, locid, out syncHieSystemList);
        }
        /// <summary>
        /// Passes null for diagFields, so every overload without that parameter ends in the same
        /// call.
        /// </summary>
        private bool createMC(MedComp mc, string tname, int empid, string hostname, int locid, out List<HIESystem> syncHieSystemList)
        {
            return createMC(mc, tname, empid, hostname, null, locid, out syncHieSystemList);
        }
    }
}
