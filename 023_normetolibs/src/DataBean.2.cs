/*
 * Reads and writes claim audit logs, outstanding Canadian insurance invoices and employee
 * schedules, and runs a schema update that only one host performs at a time. Every query is built
 * as a SQL string and run through SqlHandler.MainDatabaseHandler(), and each reader is closed with
 * DatabaseReader.close or Close once its rows are read. attempt_alterTables uses the
 * AlterTables_Sync INI record as a claim: it writes an ownership token, reads the record back to
 * confirm the claim, then calls perform_alterTables and stores the outcome. Per-day schedule rows
 * live in empschedday and weekly templates in empsched, and most schedule readers build each
 * EmpSched from a row through the private getEmpSched(dr).
 */
using normeto.opti.uts;
using normeto.libs.Canadian_Claim_Integrations;
using normeto.libs.Canadian_Claim_Integrations.Objects;
using normeto.libs.Canadian_Claim_Integrations.Objects.Ohip;
using ICSharpCode.SharpZipLib.Zip;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using NHapi.Model.V231;
using NHapi.Base.Model;
using MySql.Data.MySqlClient.Replication;
using NHapi.Model.V251.Datatype;

namespace normeto.libs
{
	public partial class DataBean
	{
        //Claim web logs are stored together with the API action type and the CadType, so they can be queried by either.
        public List<webLog> getCadWebLogs(DateTime start, DateTime end, webActionType actionType, NORMETOAdmin.CadType cadType)
        {
            // When the end day is today, the bound moves one day later so entries stamped later
            // today still pass "date <= end"; for example an end of today 00:00 becomes tomorrow
            // 00:00, which includes a row stamped today at 14:30.
            if (end.Date.Equals(DateTime.Today)) end = end.AddDays(1);
            string q = "Select * from cad_audit_log where date >= " + validateDate(start) + " and date <= " + validateDate(end) + " and CAD_Type_id=" + ((int)cadType).ToString();
            // GetAll adds no action filter, so every action type logged for this CadType is
            // returned.
            if (actionType != webActionType.GetAll) q += " and action=" + ((int)actionType).ToString();

            List<webLog> logs = new List<webLog>();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);

            if (dr != null)
                while (dr.Read())
                {
                    webLog log = new webLog();
                    log.requestAuditId = dr["transaction_id"].ToString();
                    log.responseAuditId = dr["response_id"].ToString();
                    log.serviceUser = dr["service_user_id"].ToString();
                    log.endUserId = dr["end_user_id"].ToString();
                    // The timestamp (ordinal 1) and requestSuccess (ordinal 10) are read by
                    // position from a "select *", so they depend on the column order of
                    // cad_audit_log.
                    log.timeStamp = dr.GetDateTime(1);
                    // The action column holds the integer value of webActionType and is cast back
                    // here.
                    log.actionType = (webActionType)int.Parse(dr["action"].ToString());
                    log.request_message = dr["request_message"].ToString();
                    if (dr["response_message"] != null)
                        log.results = NORMETOAdmin.Deserialize<List<HcvPatient>>(dr["response_message"].ToString(), true);
                    log.requestSuccess = dr.GetBoolean(10);
                    log.error_message = dr["error_message"].ToString();

                    logs.Add(log);
                }

            DatabaseReader.close(dr);

            return logs;
        }

        public bool checkCadWebLogGuidExists(string guid)
        {
            // A null guid is searched as an empty string; the value is escaped and placed in
            // single quotes.
            string q = "Select * from cad_audit_log where transaction_id='" + MySqlHelper.EscapeString(guid ?? "") + "'";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);
            // Existence is decided by HasRows alone, with no row read; a null reader counts as not
            // found.
            bool exists = dr != null && dr.HasRows;
            DatabaseReader.close(dr);
            if (exists)
                return true;
            else
                return false;
        }

        public Invoice[] getAllInvsWithBalsCanada(NORMETOAdmin.CadType cadType)
        {
            // Only invoices whose transactions belong to the insurer id mapped to this CadType are
            // considered.
            int canadaInsid = getCanadaInsid(cadType);
            string cadStr = cadType.ToString().ToLower();

            string q = "";
            // Keeps invoices that are not voided, not quotes and have an insurance balance above
            // zero, joined to transactions of type below 999, whose xml does not contain the
            // lower-cased CadType name.
            q = "select i.invoiceid,i.acctid,i.day,i.void_day,i.pat_bal,i.ins_bal,i.xml,i.empid,i.locid,i.quote,i.optid,i.createdate from trans_data as t, invoice as i where i.invoiceid = t.invoiceid and t.insid = " + canadaInsid.ToString() + " and i.void_day is null and i.quote = 0 and t.type < 999 and i.ins_bal>0 and i.xml NOT LIKE'%" + cadStr + "%'";

            List<Invoice> invoices = new List<Invoice>();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);
            // A null reader makes the method return null rather than an empty array, so callers
            // must handle null.
            if (dr != null)
                while (dr.Read())
                {
                    // Each row is turned into an Invoice by getInvoice, which reads the columns
                    // listed in the select above.
                    Invoice invoice = getInvoice(dr);
                    invoices.Add(invoice);
                }
            else return null;

            DatabaseReader.close(dr);

            Invoice[] invoicesIn = invoices.ToArray();
            AuditLog_RecordAction.AddWrapper auditWrapper = null;
            // Transactions are added to the invoice array before it is returned; both audit
            // outputs go to the same local and are then ignored.
            addTransToInvoices(invoicesIn, false, null, out auditWrapper, out auditWrapper, null);

            return invoicesIn;
        }

        #region Update - alterTables
        /// <summary>
        /// The record is read, and shouldRunUpdate decides whether to start; the claim is written,
        /// read back and confirmed with shouldRunUpdate2 before perform_alterTables runs; the
        /// outcome and the released claim are then written back.
        /// </summary>
        public void attempt_alterTables(normeto.opti.utilities.NORMETOTaskData data)
        {
            StringBuilder sb = null;
            {
                sb = new StringBuilder();
                // Logs the calling type and method followed by "started".
                sb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)).Append("started");
                normeto.opti.utilities.NORMETOLog.printToLog(sb.ToString());

                AlterTables_SyncObj syncObj = null;
                string host = NORMETOAdmin.getHostName();
                long token = 0;

                //Check if we should enter
                string str = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.AlterTables_Sync);
                syncObj = NORMETOAdmin.XmlDeserializeFromString<AlterTables_SyncObj>(str);
                bool runUpdate = false;
                // No stored record, or one that does not deserialize, is treated as never run, so
                // a new record is made and the update proceeds.
                if (syncObj == null)
                {
                    syncObj = new AlterTables_SyncObj();
                    runUpdate = true;
                }
                else
                {
                    // With a stored record, the record itself decides from the current WS time
                    // whether an update is due.
                    runUpdate = syncObj.shouldRunUpdate(NORMETOAdmin.Admin.getWStime());
                }

                //if not, return
                if (!runUpdate) return;

                bool setSyncStarted = false;
                if (runUpdate)
                {
                    //manage ref variable
                    syncObj.hostName = host;
                    syncObj.ownershipTaken = true;
                    // lastUpdate is cleared while the run is in progress; it is set again only on
                    // success.
                    syncObj.lastUpdate = null;
                    syncObj.lastStatusUpdate = NORMETOAdmin.Admin.getWStime();
                    // The token is raised on each claim and kept locally; for example, a stored 4
                    // becomes 5 and token holds 5, so the read-back below can be checked against
                    // this host and token.
                    syncObj.ownershipToken++;
                    syncObj.complete = false;
                    token = syncObj.ownershipToken;
                    //save to db
                    NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.AlterTables_Sync, NORMETOAdmin.XmlSerializeToString(syncObj));

                    //make sure no one else saved data
                    str = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.AlterTables_Sync);
                    // Reading back after the write means the check is done on whatever record is
                    // stored now, not on this host's own copy.
                    syncObj = NORMETOAdmin.XmlDeserializeFromString<AlterTables_SyncObj>(str);
                    // If the read-back does not deserialize, syncObj is null and setSyncStarted
                    // below is false, so the update is skipped.
                    if (syncObj != null)
                        runUpdate = syncObj.shouldRunUpdate2(host, true, token);

                    //check like everything is good
                    setSyncStarted = (runUpdate && syncObj != null);
                }

                // no need to go any further...
                if (!setSyncStarted) return;

                //perform update
                bool lNoErrorsFound = perform_alterTables(data);

                //if no error was found, update INI value
                if (!lNoErrorsFound)
                {
                    syncObj.lastUpdate = null;   //we want to run again on failure, so clear the date of last update
                    // lastStatusUpdate is also cleared on failure, along with the last update
                    // time.
                    syncObj.lastStatusUpdate = null;
                    syncObj.complete = false;
                }
                else
                {
                    // On success the run time and the completed flag are stored.
                    syncObj.lastUpdate = NORMETOAdmin.Admin.getWStime();
                    syncObj.complete = true;

                    // performedVersion records the version the run applied, taken from
                    // PerformedCurrentVersion.
                    syncObj.performedVersion = syncObj.PerformedCurrentVersion;
                }

                //cleanup
                syncObj.hostName = "";
                // The claim is released before the final write; the record written is the one read
                // back, so its token is the stored value.
                syncObj.ownershipTaken = false;

                //Save results to db
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.AlterTables_Sync, NORMETOAdmin.XmlSerializeToString(syncObj));
            }
        }

        /// <summary>
        /// Returns false when any step throws; all steps share one try block, so the first
        /// exception also skips every step after it.
        /// </summary>
        public bool perform_alterTables(normeto.opti.utilities.NORMETOTaskData data)
        {
            bool lNoErrorsFound = true;
            DatabaseHandler lDhandler = null;

            try
            {
                // pauseThreads is always false here, so the temporary handler is always created
                // and passed to every step.
                bool pauseThreads = false; // no need to pause query now that we have separate connection

                // Separate connection for main update (queries pause all updates during their duration
                if (!pauseThreads)
                    lDhandler = SqlHandler.GetTemporaryMainDatabaseHandler(1);

                // Both integration flags are read once from the "enabled" value of their INI xml
                // and passed to the steps that take them; the hl7_record step gets true when
                // either flag is on.
                bool FeelTEC = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.EyecareLeadersIntegrationEnabled), "enabled");
                bool MI7 = CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.MI7IntegrationEnabled), "enabled");
                // The steps run in this fixed order on the same handler; a new table update needs
                // its own call in this list.
                alterTables_locations(MI7, pauseThreads, lDhandler);
                alterTables_employees(MI7, pauseThreads, lDhandler);
                alterTables_patients(FeelTEC, MI7, pauseThreads, lDhandler);
                alterTables_mc("mcs", pauseThreads, lDhandler);
                alterTables_mc("mcrx", pauseThreads, lDhandler);
                alterTables_ehr_file("ehr_file", pauseThreads, lDhandler);
                alterTables_appts("appts", FeelTEC, MI7, pauseThreads, lDhandler);
                alterTables_invoice("invoice", pauseThreads, lDhandler);
                alterTables_rslip("rslip", pauseThreads, lDhandler);
                alterTables_insurance(FeelTEC, MI7, pauseThreads, lDhandler);
                alterTables_hl7_entity(pauseThreads, lDhandler);
                alterTables_hl7_submission(pauseThreads, lDhandler);
                alterTables_hl7_record(FeelTEC || MI7, pauseThreads, lDhandler);
                alterTables_audit_log(null, null, pauseThreads, lDhandler);
                alterTables_audit_log_status(pauseThreads, lDhandler);
                alterTables_patient_portal_credential_log(pauseThreads, lDhandler);
                alterTable_file_users_local(pauseThreads, lDhandler);
                alterTable_mu_record(pauseThreads, lDhandler);
                alterTable_mu_record_file(pauseThreads, lDhandler);
                alterTable_mu_record_secure_email(pauseThreads, lDhandler);
                alterTable_prescription_record_mu(pauseThreads, lDhandler);
                alterTable_reminders(pauseThreads, lDhandler);
                alterTable_directemail(pauseThreads, lDhandler);
                alterTable_kno2_message(pauseThreads, lDhandler);
                alterTable_kno2_message_to_address(pauseThreads, lDhandler);
                alterTable_kno2_message_reference(pauseThreads, lDhandler);
                alterTable_kno2_message_user_action(pauseThreads, lDhandler);
                alterTable_kno2_message_attachment(pauseThreads, lDhandler);
                alterTable_kno2_contact(pauseThreads, lDhandler);
                alterTable_kno2_release_type(pauseThreads, lDhandler);
                alterTable_kno2_message_log(pauseThreads, lDhandler);
                alterTable_directmail_message(pauseThreads, lDhandler);
                alterTable_directmail_message_to_address(pauseThreads, lDhandler);
                alterTable_directmail_message_reference(pauseThreads, lDhandler);
                alterTable_directmail_message_user_action(pauseThreads, lDhandler);
                alterTable_directmail_message_attachment(pauseThreads, lDhandler);
                alterTable_directmail_contact(pauseThreads, lDhandler);
                alterTable_directmail_message_log(pauseThreads, lDhandler);
                alterTable_cpmmessages(pauseThreads, lDhandler);
                alterTable_cpmmessage_thread(pauseThreads, lDhandler);
                alterTable_cpmmessage_mail_v2(pauseThreads, lDhandler);
                alterTable_cpmmessage_mail_thread_v2(pauseThreads, lDhandler);
                alterTable_cpmmessage_mail_message_member_v2(pauseThreads, lDhandler);
                alterTable_cpmmessage_mail_user_action_v2(pauseThreads, lDhandler);
                alterTable_cpmmessage_im_v2(pauseThreads, lDhandler);
                alterTable_cpmmessage_im_thread_v2(pauseThreads, lDhandler);
                alterTable_cpmmessage_im_thread_member_v2(pauseThreads, lDhandler);
                alterTable_cpmmessage_im_user_action_v2(pauseThreads, lDhandler);
                alterTable_cpmmessage_im_thread_user_action_v2(pauseThreads, lDhandler);
                /* Customer Analytics v2 Copied x3 */
                alterTable_customer_analytics_granular_bymonth_local(pauseThreads, lDhandler);
                alterTable_customer_analytics_survey_by_emp_and_day_local(pauseThreads, lDhandler);
                alterTable_customer_analytics_action_local(pauseThreads, lDhandler);
            }
            catch (Exception)
            {
                // The exception itself is dropped; only the boolean result reports the failure.
                lNoErrorsFound = false;
            }
            finally
            {
                if (lDhandler != null)
                {
                    // The temporary handler is stopped and waited on, then disposed, in finally,
                    // so this happens whether the steps succeed or throw.
                    lDhandler.stopAndWait();                    
                }

                VelteRix.BasicUtilities.Dispose(lDhandler);
                lDhandler = null;
            }

            return lNoErrorsFound;
        }
        #endregion


        /// <summary>
        /// Returns true only when exactly one row was deleted, so zero matches or several matches
        /// both give false.
        /// </summary>
        public bool deleteEmpSched(int empid, DateTime? day, int locid)
        {
            string q = new StringBuilder().Append("delete from empsched where empid=").Append(empid).Append(" and day=").Append(validateDate(day)).Append(" and locid=").Append(locid).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(q, false) == 1; //pausethreads = false
        }

        /// <summary>
        /// Same rule as deleteEmpSched, applied to the per-day table: true only for exactly one
        /// deleted row.
        /// </summary>
        public bool deleteEmpSchedDay(int empid, DateTime? day, int locid)
        {
            string q = new StringBuilder().Append("delete from empschedday where empid=").Append(empid).Append(" and day=").Append(validateDate(day)).Append(" and locid=").Append(locid).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(q, false) == 1; //pausethreads = false
        }

        /// <summary>
        /// Insert or Update emp sched
        /// </summary>
        public bool empSchedChangeDay(EmpSchedDay d, int currLocId, int currEmpId)
        {
            // Works as an upsert keyed by empid, day, locid and esdtype: a select decides whether
            // the row is inserted or updated.
            int numChanged = 0;
            string q = new StringBuilder().Append("select empid from empschedday where empid=").Append(d.empid).Append(" and day=").Append(validateDate(d.day)).Append(" and locid=").Append(d.locid).Append(" and esdtype=").Append((int)d.type).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);
            // A null reader is handled like a missing row, so an insert is attempted.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // On insert, created_date and last_modified_date are both set to now(); the day
                // xml goes through validateStr.
                string q2 = new StringBuilder().Append("insert into empschedday (empid,day,xml,locid,esdtype,created_date,last_modified_date) values (").Append(d.empid).Append(',').Append(validateDate(d.day)).Append(',').Append(validateStr(d.dayxml)).Append(',').Append(d.locid).Append(',').Append((int)d.type).Append(",now(),now()").Append(')').ToString();
                numChanged = SqlHandler.MainDatabaseHandler().runUpdate(q2, false); //pausethreads = false
                return numChanged == 1;
            }
            else
            {
                // The reader is closed before the update runs.
                dr.Close();
                // The update changes only xml and last_modified_date, so created_date keeps its
                // first value; success means exactly one row changed.
                string q2 = new StringBuilder().Append("update empschedday set xml=").Append(validateStr(d.dayxml)).Append(",last_modified_date=now()").Append(" where empid=").Append(d.empid).Append(" and day=").Append(validateDate(d.day)).Append(" and locid=").Append(d.locid).Append(" and esdtype=").Append((int)d.type).ToString();
                numChanged = SqlHandler.MainDatabaseHandler().runUpdate(q2, false);
                return numChanged == 1;
            }
        }

        public EmpSchedDay[] getDayEmpSched(DateTime? dt, int locid, bool activeOnly)
        {
            // Uses Schedule mode by default.
            return getDayEmpSched(dt, locid, EmpSched.Mode.Schedule, activeOnly);
        }

        public EmpSchedDay[] getDayEmpSched(DateTime? dt, int locid, EmpSched.Mode type, bool activeOnly)
        {
            // Joins employees and keeps those whose xml contains <u>1</u>; activeOnly also
            // requires emp.active=1.
            StringBuilder q = new StringBuilder().Append("select e.empid,e.xml,e.locid,e.esdtype,e.created_date,e.last_modified_date from empschedday as e, employees as emp where " + (activeOnly ? "emp.active=1 and" : "") + " e.day=").Append(validateDate(dt)).Append(" and emp.xml like '%<u>1</u>%' and emp.empid=e.empid and e.esdtype=").Append((int)type);
            // A locid of 0 adds no location filter, so all locations are returned.
            if (locid != 0) q.Append(" and locid=" + locid.ToString());

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q.ToString());
            // Read() here already moves to the first row, so the do/while below handles that row
            // before reading again.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new EmpSchedDay[0];
            }
            else
            {
                List<EmpSchedDay> days = new List<EmpSchedDay>();
                do
                {
                    // The day is taken from the dt argument, not from the row, because every row
                    // matches that day.
                    EmpSchedDay d = new EmpSchedDay(dr.GetInt32(0), dt, getString(dr, 1), dr.GetInt32(2), (EmpSched.Mode)dr.GetInt32(3));
                    d.createdDateTime = getDate(dr, 4);
                    d.lastModifiedDateTime = getDate(dr, 5);
                    days.Add(d);
                } while (dr.Read());
                dr.Close();
                return days.ToArray();
            }
        }

        public EmpSchedDay getDayEmpSchedSearch(int empid, DateTime dt, int locid)
        {
            // Uses Schedule mode by default.
            return getDayEmpSchedSearch(empid, dt, locid, EmpSched.Mode.Schedule);
        }
        public EmpSchedDay getDayEmpSchedSearch(int empid, DateTime dt, int locid, EmpSched.Mode type)
        {
            StringBuilder q = new StringBuilder().Append("select empid,day,xml,locid,esdtype,created_date,last_modified_date from empschedday where day=").Append(validateDate(dt)).Append(" and esdtype=").Append((int)type);
            // An empid or locid of 0 drops that filter.
            if (empid != 0) q.Append(" and empid=").Append(empid);
            if (locid != 0) q.Append(" and locid=").Append(locid);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q.ToString());
            // Returns null when nothing matches; otherwise only the first row is used, and the
            // query has no ORDER BY.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            else
            {
                EmpSchedDay d = new EmpSchedDay(dr.GetInt32(0), getDate(dr, 1), getString(dr, 2), dr.GetInt32(3), (EmpSched.Mode)dr.GetInt32(4));
                d.createdDateTime = getDate(dr, 5);
                d.lastModifiedDateTime = getDate(dr, 6);
                dr.Close();
                return d;
            }
        }

        public DateTime[] getDayEmpSched(int empid, DateTime dt, bool add)
        {
            // Uses Schedule mode by default.
            return getDayEmpSched(empid, dt, add, EmpSched.Mode.Schedule);
        }
        public DateTime[] getDayEmpSched(int empid, DateTime dt, bool add, EmpSched.Mode type)
        {
            // The pattern is the first 8 characters of dt's default string form followed by %,
            // matched with LIKE against day.
            string s = new StringBuilder().Append(dt.ToString().Substring(0, 8)).Append('%').ToString();
            string not = "";
            // add=true selects rows whose xml is not null; add=false selects rows whose xml is
            // null.
            if (add) not = "not";
            string q = new StringBuilder().Append("select day from empschedday where (xml is ").Append(not).Append(" null) and day like '").Append(s).Append("' and empid=").Append(empid).Append(" and esdtype=").Append((int)type).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new DateTime[0];
            }
            else
            {
                List<DateTime?> days = new List<DateTime?>();
                do
                {
                    days.Add(getDate(dr, 0));
                } while (dr.Read());
                dr.Close();
                DateTime[] d2 = new DateTime[days.Count];
                for (int i = 0; i < d2.Length; i++)
                {
                    // A null day stays at the DateTime default value in the result array.
                    if (days[i].HasValue) d2[i] = days[i].Value;
                }
                return d2;
            }
        }

        public EmpSchedDay[] getDayEmpScheds(int empid, DateTime? dt, DateTime? dt2, int? locid)
        {
            // Uses Schedule mode by default.
            return getDayEmpScheds(empid, dt, dt2, locid, EmpSched.Mode.Schedule);
        }

        public EmpSchedDay[] getDayEmpScheds(int? empid, DateTime? dt, DateTime? dt2, int? locid, EmpSched.Mode type)
        {
            StringBuilder q = new StringBuilder().Append("select empid,day,xml,locid,esdtype,created_date,last_modified_date from empschedday");
            StringBuilder sbWhere = new StringBuilder();
            // isFirstWhere is true once any condition has been written, and it decides whether "
            // and" goes first.
            bool isFirstWhere = false;
            // Null or non-positive empid and locid are ignored; dt and dt2 are inclusive bounds.
            if (empid.HasValue) if (empid.Value > 0)
                {
                    if (isFirstWhere) sbWhere.Append(" and");
                    sbWhere.Append(" empid=").Append(empid.Value); isFirstWhere = true;
                }
            if (dt != null)
            {
                if (isFirstWhere) sbWhere.Append(" and");
                sbWhere.Append(" day>=").Append(validateDate(dt));
                isFirstWhere = true;
            }
            if (dt2 != null)
            {
                if (isFirstWhere) sbWhere.Append(" and");
                sbWhere.Append(" day<=").Append(validateDate(dt2));
                isFirstWhere = true;
            }
            if (locid != null) if (locid.Value > 0)
                {
                    if (isFirstWhere) sbWhere.Append(" and");
                    sbWhere.Append(" locid=").Append(locid.Value.ToString()); isFirstWhere = true;
                }
            if (isFirstWhere) sbWhere.Append(" and");
            // esdtype is always added, so a where clause is always present; for example empid=5
            // with only dt2 set gives " empid=5 and day<=... and esdtype=...".
            sbWhere.Append(" esdtype=").Append((int)type); isFirstWhere = true;
            if (sbWhere.Length > 0) q.Append(" where").Append(sbWhere.ToString());

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q.ToString());

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new EmpSchedDay[0];
            }
            else
            {
                List<EmpSchedDay> days = new List<EmpSchedDay>();
                do
                {
                    EmpSchedDay d = new EmpSchedDay(dr.GetInt32(0), getDate(dr, 1), getString(dr, 2), dr.GetInt32(3), (EmpSched.Mode)dr.GetInt32(4));
                    d.createdDateTime = getDate(dr, 5);
                    d.lastModifiedDateTime = getDate(dr, 6);
                    days.Add(d);
                } while (dr.Read());
                dr.Close();
                return days.ToArray();
            }
        }

        /// <summary>
        /// Days off: the days in the range with no day xml, of active employees whose xml contains
        /// <u>1</u>, ordered by employee, then day.
        /// </summary>
        public EmpSchedDay[] getEmpSchedDaysOffs(DateTime? d1, DateTime? d2)
        {
            string query = "select e.empid, e.day, e.xml, e.locid from empschedday as e, employees as emp where emp.active=1 and e.day>="
                + validateDate(d1) + " and e.day<=" + validateDate(d2) + " and emp.xml like '%<u>1</u>%' and emp.empid=e.empid and e.xml is null order by e.empid,e.day";

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new EmpSchedDay[0];
            }
            List<EmpSchedDay> days = new List<EmpSchedDay>();
            do
            {
                // Built with the four-argument constructor, so mode and the created and modified
                // times are left as that constructor sets them.
                days.Add(new EmpSchedDay(dr.GetInt32(0), getDate(dr, 1), getString(dr, 2), dr.GetInt32(3)));
            } while (dr.Read());
            dr.Close();
            return days.ToArray();
        }

        public EmpSched getEmpSched(DateTime? dt, int empid, int? locid)
        {
            // Uses Schedule mode by default.
            return getEmpSched(dt, empid, locid, EmpSched.Mode.Schedule);
        }

        public EmpSched getEmpSched(DateTime? dt, int empid, int? locid, EmpSched.Mode type)
        {
            // Picks the weekly templates in effect on dt: rows dated on or before dt, newest
            // first, then by descending locid.
            StringBuilder q = new StringBuilder().Append("select xml,day,empid,locid,estype,created_date,last_modified_date from empsched where empid=").Append(empid).Append(" and day<=").Append(validateDate(dt)).Append(" and estype=").Append((int)type);
            if (locid != null && locid.Value != 0) q.Append(" and locid=" + locid.Value.ToString());
            q.Append(" order by day desc, locid desc");
            // The limit applies only when one location is chosen, so that case gets just the
            // newest template; otherwise every earlier row is returned.
            if (locid != null && locid.Value != 0) q.Append(" limit 1");

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // With no rows, an empty schedule for the employee is returned instead of null.
                return new EmpSched(empid, null, locid, "", type); // return object with empty strings
            }
            else
            {
                EmpSched sumS = new EmpSched(empid, null, locid, "", type);
                int prevLocId = -1; // initialize location id
                do
                {
                    EmpSched singleS = getEmpSched(dr);
                    // A row is merged only when its locid differs from the row just before it.
                    if (prevLocId != singleS.locid) // for each location only
                    {
                        prevLocId = singleS.locid;
                        // loop through days (0 to 6) and add single days
                        if (locid != null && locid.Value == 0)
                        {
                            for (int i = 0; i < 7; i++)
                            {
                                EmpSchedDay sumD = sumS.getDay(i);
                                EmpSchedDay singleD = singleS.getDay(i);
                                sumD.addDay(singleD);
                                sumS.Add(sumD, i);
                            }
                        }
                        else sumS.Add(singleS);

                        // locid and interval are overwritten by each merged row, while day keeps
                        // the first merged row's day, which is the newest given the descending
                        // sort.
                        sumS.locid = singleS.locid;
                        if (sumS.day == null)
                        {
                            sumS.day = singleS.day;
                        }
                        sumS.interval = singleS.interval;
                    }
                } while (dr.Read());
                dr.Close();
                return sumS;
            }
        }

        private EmpSched getEmpSched(DatabaseReader dr)
        {
            // Columns are read by position in the order xml, day, empid, locid, estype,
            // created_date, last_modified_date, which every empsched select in this class uses.
            string xml = dr.GetString(0);
            // The interval comes from the SchedInterval element of the xml and may be null.
            int? interval = CNIcomponent.getIntNullableFromXml(xml, "SchedInterval");
            DateTime? dt = getDate(dr, 1);
            int empid = dr.GetInt32(2);
            int locid = dr.GetInt32(3);
            EmpSched.Mode type = (EmpSched.Mode)dr.GetInt32(4);
            DateTime? created = getDate(dr, 5);
            DateTime? modified = getDate(dr, 6);
            EmpSched singleS = new EmpSched(empid, dt, locid, xml);
            singleS.interval = interval;
            singleS.createdDateTime = created;
            singleS.lastModifiedDateTime = modified;
            return singleS;
        }

        public EmpSched[] getEmpScheds(DateTime? dt, bool only_active, int? locid, EmpSched.Mode type)
        {
            // Runs one getEmpSched query per scheduling employee, and per location when locid is
            // 0; schedules that are null or empty are dropped.
            Employee[] emps = getAllEmps(only_active);
            List<EmpSched> empScheds = new List<EmpSched>();
            NORMETOLocation[] locs = new NORMETOLocation[0];
            if (locid != null && locid.Value == 0)
            {
                locs = getLocs(false); // no main
                if (locs == null || locs.Length < 1)
                {
                    // With no locations, a single location with id 1 is used so that schedules can
                    // still be found.
                    locs = new NORMETOLocation[] { new NORMETOLocation(1, "Primary Location") };
                }
            }

            for (int i = 0; i < emps.Length; i++)
            {
                Employee emp = emps[i];
                if (emp.schedAppts)
                {
                    // A null locid takes this else branch and passes null on, which filters by no
                    // location.
                    if (locid != null && locid.Value == 0)
                    {
                        foreach (NORMETOLocation loc in locs)
                        {
                            EmpSched empS = getEmpSched(dt, emp.empid, loc.locid, type);
                            if (empS != null && !empS.isEmpty())
                            {
                                empScheds.Add(empS);
                            }
                        }
                    }
                    else
                    {
                        EmpSched empS = getEmpSched(dt, emp.empid, locid, type);
                        if (empS != null && !empS.isEmpty())
                        {
                            empScheds.Add(empS);
                        }
                    }
                }
            }

            return empScheds.ToArray();
        }

        /// <summary>
        /// Gets the same kind of result with one query instead of one query per employee; here a
        /// null locid also means all locations.
        /// </summary>
        public EmpSched[] getEmpSchedsUnion(DateTime? dt, bool only_active, int? locid, EmpSched.Mode type)
        {
            Employee[] emps = getAllEmps(only_active);
            if (emps.Length == 0) return new EmpSched[0];

            List<EmpSched> empScheds = new List<EmpSched>();
            NORMETOLocation[] locs = new NORMETOLocation[0];
            if (locid == null || locid.Value == 0)
            {
                locs = getLocs(false); // no main
                if (locs == null || locs.Length < 1)
                {
                    locs = new NORMETOLocation[] { new NORMETOLocation(1, "Primary Location") };
                }
            }

            StringBuilder sbUnion = new StringBuilder();
            // Only employees with schedAppts are listed; with none, an empty result is returned
            // before any query is built.
            string inList = string.Join(",", emps.Where(e => e.schedAppts).Select(e => e.empid).ToArray());
            if (inList == "") return empScheds.ToArray();

            if (locid == null || locid.Value == 0)
            {
                for (int i = 0; i < locs.Length; i++)
                {
                    // " UNION " goes before every subquery except the first.
                    if (!string.IsNullOrEmpty(sbUnion.ToString())) sbUnion.Append(" UNION ");  // start a union
                    // The left self-join keeps a row m only when no row n for the same employee
                    // and location has a later day up to dt; for example with rows on day 10 and
                    // day 20 and dt on day 25, day 10 has a later n and is dropped, so day 20 is
                    // kept.
                    sbUnion.Append("(select m.xml,m.day,m.empid,m.locid,m.estype,m.created_date,m.last_modified_date from empsched as m left join empsched as n on n.empid=m.empid and n.day > m.day and n.estype=1 and n.locid=").Append(locs[i].locid).Append(" and n.day<=").Append(validateDate(dt)).Append(" where n.day is null and m.day is not null and m.estype=1 and m.empid in (").Append(inList).Append(") and m.locid=").Append(locs[i].locid).Append(" and m.day<=").Append(validateDate(dt)).Append(")");
                }
            }
            else
            {
                sbUnion.Append("(select m.xml,m.day,m.empid,m.locid,m.estype,m.created_date,m.last_modified_date from empsched as m left join empsched as n on n.empid=m.empid and n.day > m.day and n.estype=1 and n.locid=").Append(locid).Append(" and n.day<=").Append(validateDate(dt)).Append(" where n.day is null and m.day is not null and m.estype=1 and m.empid in (").Append(inList).Append(") and m.locid=").Append(locid).Append(" and m.day<=").Append(validateDate(dt)).Append(")");
            }

            if (!string.IsNullOrEmpty(sbUnion.ToString()))
            {
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sbUnion.ToString());
                // With no rows, every employee returned by getAllEmps, not only those with
                // schedAppts, gets an empty placeholder schedule with the given locid.
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    foreach (Employee emp in emps)
                    {
                        empScheds.Add(new EmpSched(emp.empid, null, locid, "", type));
                    }
                    return empScheds.ToArray();
                }
                do
                {
                    // Each row becomes its own EmpSched, and rows with an empty template are
                    // skipped.
                    EmpSched sumS = new EmpSched(0, null, locid, "", type);
                    int prevLocId = -1; // initialize location id
                    EmpSched tmpS = getEmpSched(dr);
                    if (prevLocId != tmpS.locid && !tmpS.isEmpty())
                    {
                        prevLocId = tmpS.locid;
                        sumS.empid = tmpS.empid;
                        sumS.Add(tmpS);
                        sumS.locid = tmpS.locid;
                        if (sumS.day == null)
                        {
                            sumS.day = tmpS.day;
                        }
                        sumS.interval = tmpS.interval;
                        empScheds.Add(sumS);
                    }
                } while (dr.Read());
                dr.Close();
            }
            return empScheds.ToArray();
        }

        public EmpSched[] getEmpScheds(int empid, DateTime? sdate, DateTime? edate, int? locid)
        {
            // Uses Schedule mode by default.
            return getEmpScheds(empid, sdate, edate, locid, EmpSched.Mode.Schedule);
        }

        /// <summary>
        /// Result has two parts: first, for every employee and location pair, the template in
        /// effect on sdate, kept even when empty; then every raw empsched row matching the filters.
        /// The same template can appear in both parts.
        /// </summary>
        public EmpSched[] getEmpScheds(int? empid, DateTime? sdate, DateTime? edate, int? locid, EmpSched.Mode type)
        {
            List<EmpSched> empScheds = new List<EmpSched>();
            bool singleE = false;
            // A null or non-positive empid means all employees, loaded through
            // employeeSelectEmpid.
            if (empid.HasValue) if (empid.Value > 0) singleE = true;
            List<Employee> emps = null;
            if (singleE) normeto.opti.utilities.ValneVo.Add<Employee>(ref emps, new Employee(empid.Value));
            else employeeSelectEmpid(out emps);

            bool singleL = false;
            // A null or non-positive locid means all locations from getLocs(false).
            if (locid.HasValue) if (locid.Value > 0) singleL = true;
            List<NORMETOLocation> locs = null;
            
            if (singleL) normeto.opti.utilities.ValneVo.Add<NORMETOLocation>(ref locs, new NORMETOLocation(locid.Value));
            else
            {
                locs = new List<NORMETOLocation>();
                locs.AddRange(getLocs(false));
            }

            // If either list is null or empty, the first part adds nothing.
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty<NORMETOLocation>(locs) && normeto.opti.utilities.ValneVo.NotNullOrEmpty<Employee>(emps))
            {
                foreach (NORMETOLocation loc in locs)
                {
                    foreach (Employee emp in emps)
                    {
                        // One query per pair, so the cost grows with employees times locations.
                        EmpSched schd = getEmpSched(sdate, emp.empid, loc.locid, type);
                        empScheds.Add(schd);
                    }
                }
            }

            StringBuilder q = new StringBuilder().Append("select xml,day,empid,locid,estype,created_date,last_modified_date from empsched");
            StringBuilder sbWhere = new StringBuilder();
            // Builds the where clause the same way getDayEmpScheds does; sdate and edate are
            // inclusive and estype is always added.
            bool isFirstWhere = false;
            if (empid.HasValue) if (empid.Value > 0)
            {
                if (isFirstWhere) sbWhere.Append(" and");
                sbWhere.Append(" empid=").Append(empid.Value); isFirstWhere = true;
            }
            if (sdate != null)
            {
                if (isFirstWhere) sbWhere.Append(" and");
                sbWhere.Append(" day>=").Append(validateDate(sdate));
                isFirstWhere = true;
            }
            if (edate != null)
            {
                if (isFirstWhere) sbWhere.Append(" and");
                sbWhere.Append(" day<=").Append(validateDate(edate));
                isFirstWhere = true;
            }
            if (locid != null) if (locid.Value > 0)
            {
                if (isFirstWhere) sbWhere.Append(" and");
                sbWhere.Append(" locid=").Append(locid.Value); isFirstWhere = true;
            }
            if (isFirstWhere) sbWhere.Append(" and");
            sbWhere.Append(" estype=").Append((int)type); isFirstWhere = true;
            if (sbWhere.Length > 0) q.Append(" where").Append(sbWhere.ToString());

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(q.ToString());

            if (dr != null && dr.Read())
            {
                do
                {
                    empScheds.Add(getEmpSched(dr));
                } while (dr.Read());
            }
            // The reader is closed whether or not any rows were read.
            DatabaseReader.close(dr);
            return empScheds.ToArray();
        }
    }//end class
}//end namespace
