/*
 * Reads and writes appointment rows in the appts table and their log tables, keeps settings and
 * per-host request logs in the sye and tab tables, and runs a one-time database security upgrade.
 * Appointment lookups build a SQL string and pass it to the private getScheds. getScheds can add
 * an audit entry, reads every row through getSched(DatabaseReader, ...) in a fixed column order,
 * and, when audit logging is on, hands back the audit wrapper narrowed to the accounts actually
 * returned. The web-service change queries compare last_updated with ws_updated, and
 * updateScheduleWSxml moves that stamp. The security path runs updateDatabase on the current
 * database, then checkOtherDatabases, then a final checkConnection. Each rewriting checkConnection
 * replaces the main handler's connection string, so the call order decides which database and
 * account the main handler ends on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;
using normeto.opti.uts;
using normeto.opti.aims;
using normeto.opti.allscript;
using normeto.opti.topconrdx;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using CYDERO;
using VelteRix;
using ElteVel;
using ICSharpCode.SharpZipLib.Zip;
using MySql.Data.MySqlClient;
using Tamir.SharpSsh;
using Newtonsoft.Json;
namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Runs a ready-made appointment query and turns its rows into Schedule objects. The audit
        /// account comes from acctid when it is positive, otherwise from a lookup of the
        /// appointment named by schedId, and stays 0 when neither gives one; 0 marks the entry as
        /// covering all patients. alAddWrap is set only when logging is enabled, a wrapper was made
        /// and at least one returned row has a positive acctid; otherwise it comes back null. An
        /// empty or failed query returns an empty array, not null.
        /// </summary>
        private Schedule[] getScheds(string query,
                                     int acctid,
                                     int? schedId,
                                     bool ignoreAuditLog,
                                     out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The out parameter must be assigned on every path, including the early empty return
            // below.
            alAddWrap = null;

            int listAcctid = 0;
            if (acctid > 0)
                listAcctid = acctid;
            else if (schedId != null && schedId > 0)
            {
                // Looks up the owning account of a single appointment so the audit entry names it
                // instead of all patients; if no row comes back, listAcctid stays 0.
                DatabaseReader dr1 = SqlHandler.MainDatabaseHandler().runQuery("select acctid from appts where schedid=" + schedId);
                if (dr1 != null && dr1.Read())
                    listAcctid = dr1.GetInt32(0);
                DatabaseReader.close(dr1);
            }
            AuditLog_RecordAction.AddWrapper aw = null;
            // With ignoreAuditLog set, no audit entry is made, aw stays null and the narrowing
            // step after the loop is skipped.
            if (!ignoreAuditLog)
                aw = AuditLog_RecordAction.add(listAcctid, listAcctid == 0, schedId, "appts", 0, NORMETOAdmin.DataType.Appointment,
                                                 query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

            // The first Read happens here so an empty result can return early; the do/while below
            // must therefore handle the current row before calling Read again.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Schedule[0];
            }

            // Queries that select max(...) return the date column as text, so getSched parses it
            // from a string instead of reading a date. The test is case-insensitive over the whole
            // query text, so a max( anywhere in it switches the date parsing for every row.
            bool usesMaxForDate = query.ToLower().Contains("max(");

            List<int> acctidList = null;
            List<Schedule> scheds = new List<Schedule>();
            do
            {
                Schedule s = getSched(dr, 0, usesMaxForDate);
                scheds.Add(s);
                // Rows with acctid 0 or less add nothing, so a result made only of such rows
                // leaves acctidList null and the audit entry unchanged.
                if (s.acctid > 0)
                    ValneVo.Add<int>(ref acctidList, s.acctid);
            } while (dr.Read());
            dr.Close();

            // The entry made before the query is rewritten to name the accounts actually returned:
            // the single acctid is cleared and allPatients is turned off. For example, a query by
            // location that returned rows for accounts 7 and 9 ends up logged against that list
            // rather than against all patients.
            if (AuditLog_Status.auditLogIsEnabled() && aw != null && aw.auditLog != null && ValneVo.NotNullOrEmpty(acctidList))
            {
                aw.auditLog.acctid = 0;
                aw.auditLog.acctidList = acctidList;
                aw.auditLog.allPatients = false;
                alAddWrap = aw;
            }

            return scheds.ToArray();
        }

        /// <summary>
        /// Lists undeleted appointments in date-then-time order. A null date, or a zero empid,
        /// acctid or locid, means no filter on that column, so with all four unset it lists every
        /// undeleted appointment. acctid is also passed on so the audit entry names that account.
        /// </summary>
        public Schedule[] getScheds(DateTime? date, int empid, int acctid, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("select ").Append(this.getAppointmentStr()).Append(" from appts where deleted=0");

            if (date != null)
                sb.Append(" and mdate=").Append(DataBean.validateDate(date));
            if (empid != 0)
                sb.Append(" and empid=").Append(empid);
            if (acctid != 0)
                sb.Append(" and acctid=").Append(acctid);
            if (locid != 0)
                sb.Append(" and locid=").Append(locid);

            sb.Append(" order by mdate,mtime");
            return getScheds(sb.ToString(), acctid, null, out alAddWrap);
        }

        /// <summary>
        /// Fetches one appointment by its id, passing the id on so the audit entry can be tied to
        /// that appointment's account.
        /// </summary>
        public Schedule getSched(int schedid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select ").Append(this.getAppointmentStr()).Append(" FROM appts ");

            sb.Append("WHERE schedid=").Append(schedid).ToString();
            return getSched(sb.ToString(), 0, schedid, out alAddWrap);
        }
        /// <summary>
        /// Builds a Schedule from the current reader row, reading columns by position from num
        /// upward: schedid, empid, acctid, date, time, xml, the flags and copay, deleted, locid,
        /// adid, loi, extId, three timestamps and a hash. This order must match the column list
        /// from getAppointmentStr; adding or moving a column there shifts every later read. Flag
        /// columns are read as 16-bit integers, and only the value 1 counts as true.
        /// </summary>
        private Schedule getSched(DatabaseReader dr, int num, bool usesMaxForDate)
        {
            int schedid = dr.GetInt32(num++);
            int empid = dr.GetInt32(num++);
            int acctid = dr.GetInt32(num++);

            DateTime? mdate = null;
            if (!usesMaxForDate)
                mdate = getDate(dr, num++);
            else
            {
                // num is advanced inside the null test, so the string is read back at num - 1. A
                // NULL column leaves mdate null and still moves on to the next column.
                if (!dr.IsDBNull(num++))
                {
                    String st = dr.GetString(num - 1);
                    if (!string.IsNullOrEmpty(st))
                    {
                        try
                        {
                            // Text with a hyphen must match year-month-day exactly; other text
                            // goes to Utilities.readDateTime. Any parse failure is swallowed and
                            // leaves mdate null rather than failing the whole row.
                            if (st.Contains("-"))
                                mdate = DateTime.ParseExact(st, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None);
                            else
                                mdate = Utilities.readDateTime(st);
                        }
                        catch (Exception) { }
                    }
                }
            }

            DateTime? mtime = this.getTime(getString(dr, num++));
            string xml = getString(dr, num++);
            bool present = dr.GetInt16(num++) == 1;
            bool si = dr.GetInt16(num++) == 1;
            int copay = dr.GetInt32(num++);
            bool si_tech = dr.GetInt16(num++) == 1;
            bool si_clin = dr.GetInt16(num++) == 1;
            bool deleted = dr.GetInt16(num++) == 1;
            int locid = dr.GetInt32(num++);
            int adid = dr.GetInt32(num++);
            string loi = getString(dr, num++);
            string extId = getString(dr, num++);
            DateTime? last_updated = getDate(dr, num++);
            DateTime? created = getDate(dr, num++);
            DateTime? ws_updated = getDate(dr, num++);

            string hash = getString(dr, num++);

            Schedule s = new Schedule(schedid, empid, mdate, mtime, acctid, present, si,
                                     xml, copay, si_tech, si_clin, deleted, locid, adid,
                                     loi, extId, last_updated);
            s.createdDate = created;
            s.lastModifiedDate = ws_updated;
            // Marks the object as loaded from the database rather than new.
            Schedule.setAsExisting(s);
            s.SYEhash = hash;
            return s;
        }

        //for web services
        public Schedule[] getSchedSignedIn(int locid, bool allSignedIn, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Signed-in means si=1 and not deleted. Unless allSignedIn is set, only today's rows
            // are kept, and a positive locid limits them to one location.
            StringBuilder sb = new StringBuilder("select ").Append(this.getAppointmentStr()).Append(" from appts where si=1 and deleted=0");

            if (!allSignedIn)
                sb.Append(" and mdate=CURRENT_DATE");
            if (locid > 0)
                sb.Append(" and locid=" + locid.ToString());
            sb.Append(" order by mdate,mtime asc");

            return getScheds(sb.ToString(), 0, null, out alAddWrap);
        }

        //for web services
        public Schedule[] getFuturePatientScheds()
        {
            // Appointments of active patients with acctid above 2, dated later than one day before
            // the current date, sorted by location. The audit wrapper is not passed back to the
            // caller.
            string q = "select " + this.getAppointmentStr("a") + " from appts as a  , patients as p where p.active=1 and a.acctid>2 and a.acctid = p.acctid and a.mdate >  date_sub(curdate(), interval 1 day)  order by a.locid";
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getScheds(q, 0, null, out alAddWrap);
        }

        //for updates
        public Schedule[] getSchedsWithBadTABNotes()
        {
            // Selects appointments whose xml matches either of the two LIKE patterns, where %
            // stands for any run of characters, sorted by location.
            string q = "select " + this.getAppointmentStr("a") + " from appts as a where a.xml like '%Ã?%' or a.xml like '%Â?%' order by a.locid";
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getScheds(q, 0, null, out alAddWrap);
        }

        //for updates
        public Patient[] getPatientsWithBadTABNotes()
        {
            // Applies the same pattern test as getSchedsWithBadTABNotes to patient xml, sorts by
            // account, and reads the rows through getPatients instead.
            string q = "select " + this.getPatientStr("a") + " from patients as a where a.xml like '%Ã?%' or a.xml like '%Â?%' order by a.acctid";
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getPatients(q, null, out alAddWrap);
        }

        //for alert check
        public Schedule[] getSkippedScheds()
        {
            // Appointments from today on that have no eppointid, for active patients whose patient
            // row does have a nonzero eppointid.
            string q = "select " + this.getAppointmentStr("a") + " from appts as a  , patients as p where p.active=1 and a.eppointid=0 and a.acctid>2 and a.acctid = p.acctid and p.eppointid !=0 and a.mdate >  date_sub(curdate(), interval 1 day) order by a.locid";
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getScheds(q, 0, null, out alAddWrap);
        }

        //for alert check
        public Schedule[] getSkippedEvents()
        {
            // Rows with acctid 0 belong to no patient; this finds those rows from today on that
            // have no eppointid and are not deleted.
            string q = "select " + this.getAppointmentStr("a") + " from appts as a where a.acctid=0 and a.eppointid=0 and a.mdate >  date_sub(curdate(), interval 1 day) and a.deleted < 1 order by a.locid";
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getScheds(q, 0, null, out alAddWrap);
        }

        //web services uses
        public Schedule[] getStatusChangedScheds(string status, int? schedid, DateTime? d)
        {
            // Joins appointments to their log rows of type 14 whose notes equal status. It keeps
            // only rows whose logged moment, built from the day plus the time of day and shifted
            // by a fixed number of seconds, is later than the appointment's ws_updated. An
            // appointment with several matching log rows can appear once per row.
            string q = "SELECT " + this.getAppointmentStr("a") + " FROM appt_log l, appts a where a.schedid = l.fpid and l.type = 14 and unix_timestamp(a.ws_updated) < unix_timestamp(l.day)+unix_timestamp(concat('1970-01-01 ',l.dtime))-18000 and l.notes = " + DataBean.validateStr(status);
            int acctid = 0;
            //if the schedid is used then use that to find the acctid for the audit log
            if (schedid != null)
            {
                // Restricting to one appointment also lets its acctid be looked up for the audit
                // entry; without schedid, acctid stays 0.
                q = q + " and a.schedid = " + schedid.Value.ToString();
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select acctid from appts where schedid=" + schedid.Value.ToString());
                if (dr == null || !dr.Read())
                    DatabaseReader.close(dr);
                else
                    acctid = dr.GetInt32(0);
                DatabaseReader.close(dr);
            }
            if (d != null)
                q = q + " and unix_timestamp(l.day)+unix_timestamp(concat('1970-01-01 ',l.dtime))-18000 < unix_timestamp(" + DataBean.validateDate(d) + ")";
            AuditLog_RecordAction.AddWrapper aw = null;
            return getScheds(q, acctid, schedid, out aw);
        }

        //for web services
        public Schedule[] getDeletedScheds(DateTime? d)
        {
            // Deleted appointments with an eppointid whose last_updated is newer than their
            // ws_updated stamp; when d is given, only those last updated before it.
            string q = "select " + this.getAppointmentStr() + " from appts where deleted = 1 and eppointid <> 0 and last_updated > ws_updated";
            if (d != null)
                q = q + " and last_updated < " + DataBean.validateDateTime(d);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getScheds(q, 0, null, out alAddWrap);
        }

        //for web services
        public Schedule[] getCanceledScheds(DateTime? d)
        {
            // Uses the same change test as getDeletedScheds but without the deleted filter, for
            // rows whose xml contains the given tag text.
            string q = "select " + this.getAppointmentStr() + " from appts where eppointid <> 0 and last_updated > ws_updated and xml like '%<l>1</l>%'";
            if (d != null)
                q = q + " and last_updated < " + DataBean.validateDateTime(d);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getScheds(q, 0, null, out alAddWrap);
        }

        //for web services
        public Schedule[] getWSupdates(DateTime? d)
        {
            // Every appointment with an eppointid changed since its ws_updated stamp, sorted by
            // location. updateScheduleWSxml moves ws_updated forward, which removes a row from
            // this result once the stamp reaches its last_updated.
            string q = "select " + this.getAppointmentStr() + " from appts where eppointid <> 0 and last_updated > ws_updated";
            if (d != null)
                q = q + " and last_updated < " + DataBean.validateDateTime(d);
            q += " order by locid";
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            return getScheds(q, 0, null, out alAddWrap);
        }

        /// <summary>
        /// Finds undeleted appointments by eppointid, account and exact date and time, applying
        /// each filter only when it is set (nonzero or non-null). An audit entry is added here for
        /// the account, or for all patients when acctid is 0.
        /// </summary>
        public Schedule[] getSchedsEappoint(int eppointid, int acctid, DateTime? datetime, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string q = "SELECT " + this.getAppointmentStr() + " FROM appts ";
            string where = " WHERE deleted < 1 ";
            if (eppointid != 0)
                where = where + " AND eppointid=" + eppointid.ToString();
            if (acctid != 0)
                where = where + " AND acctid=" + acctid.ToString();
            if (datetime != null)
                where = where + " AND mdate=" + DataBean.validateDate(datetime) + " AND mtime=" + DataBean.validateTime(datetime);

            q += where;
            int listAcctid = acctid > 0 ? acctid : 0;
            bool allPatients = listAcctid == 0;
            alAddWrap = AuditLog_RecordAction.add(listAcctid, allPatients, null, "appts", 0, NORMETOAdmin.DataType.Appointment,
                                                    q, NORMETOAdmin.DataActionType.Query);

            List<Schedule> list = new List<Schedule>();
            // Keeps rows only when acctid is 0 or at least 2, so rows with acctid 1 or a negative
            // acctid are dropped.
            foreach (Schedule s in getScheds(q, 0, null, out alAddWrap))
                if (s.acctid >= 2 || s.acctid == 0)
                    list.Add(s);

            return list.ToArray();
        }
        /// <summary>
        /// Undeleted appointments of one account, excluding rows whose xml is exactly 'Spot
        /// Holder', optionally limited to one date, in date and time order.
        /// </summary>
        internal Schedule[] getScheds(int acctid, DateTime? date, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select " + this.getAppointmentStr("a") + " from appts as a where a.acctid = " + acctid.ToString() + " and a.xml!='Spot Holder' and a.deleted=0");
            if (date != null)
                sb.Append(" and a.mdate=").Append(DataBean.validateDate(date));

            sb.Append(" order by a.mdate,a.mtime asc");
            
            Schedule[] scheds = getScheds(sb.ToString(), 0, null, out alAddWrap);
            Schedule.setAllAsExisting(scheds);
            return scheds;
        }

        /// <summary>
        /// Lists appointments sharing the recurrence id reschedid; when afterDate is given, only
        /// those dated strictly after it. The appointment id passed on is 0.
        /// </summary>
        public Schedule[] getSchedsRecurring(int reschedid, DateTime? afterDate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string q = "SELECT " + this.getAppointmentStr() + " FROM appts where reschedid=" + reschedid.ToString();

            if (afterDate != null)
                q = q + " and mdate>" + DataBean.validateDate(afterDate);

            return getScheds(q, 0, 0, out alAddWrap);
        }

        /// <summary>
        /// Returns each account with at least one undeleted appointment dated after today; group by
        /// gives one row per account, and the strict comparison leaves out today. An audit entry
        /// for all patients is added and its wrapper is discarded.
        /// </summary>
        public int[] getAllFutureExams()
        {
            string q = "select acctid from appts where mdate>CURRENT_DATE and acctid!=0 and deleted=0 group by acctid";
            AuditLog_RecordAction.add(0, true, null, "appts", 0, NORMETOAdmin.DataType.Appointment,
                                        q, NORMETOAdmin.DataActionType.Query);
            return getIntArrayFromQuery(q);
        }
        /// <summary>
        /// Returns log rows for one appointment logged after its ws_updated stamp, using the same
        /// shifted day-plus-time test as getStatusChangedScheds but with no type filter. Two audit
        /// entries are written, one for appt_log and one for appts; only the appt_log wrapper is
        /// returned.
        /// </summary>
        public Frame_Log[] getApptChanges(int schedid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string q = "SELECT l.fpid, l.acctid, l.day, l.dtime, l.type, l.notes, l.empid, l.logid ";
            q = q + " FROM appt_log l, appts a ";
            q = q + " where a.schedid = l.fpid and unix_timestamp(a.ws_updated) < unix_timestamp(l.day)+unix_timestamp(concat('1970-01-01 ',l.dtime))-18000";
            q = q + " and a.schedid = " + schedid.ToString();

            int acctid = 0;
            // acctid stays 0 if the appointment is not found, so both audit entries then carry
            // account 0.
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery("select acctid from appts where schedid=" + schedid.ToString());
            if (dr != null && dr.Read())
                acctid = dr.GetInt32(0);
            DatabaseReader.close(dr);
            alAddWrap = AuditLog_RecordAction.add(acctid, schedid, "appt_log", 0, NORMETOAdmin.DataType.AppointmentLog,
                                                    q, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(acctid, schedid, "appts", 0, NORMETOAdmin.DataType.Appointment,
                                        q, NORMETOAdmin.DataActionType.Query);

            return getFrameLog(q);
        }

        /// <summary>
        /// Settings are never overwritten: each call inserts a new row stamped with now(), and the
        /// readers take the newest. Success means exactly one row was affected.
        /// </summary>
        public bool addScheduleYourExamSetting(int type, string sname, string svalue, int empid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO sye_settings (empid, time, type, sname, svalue) values ");
            sb.Append("(").Append(empid);
            sb.Append(",now()");
            sb.Append(",").Append(type);
            sb.Append(",").Append(DataBean.validateStr(sname));
            sb.Append(",").Append(DataBean.validateStr(svalue));
            sb.AppendLine(");");
            return SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false) == 1;
        }

        /// <summary>
        /// Returns the svalue of the newest row for this type and name. With no row, or if reading
        /// fails, it returns an empty string, so callers cannot tell an empty stored value from a
        /// missing one.
        /// </summary>
        public string getScheduleYourExamSetting(int type, string sname)
        {
            string query = new StringBuilder().Append("select svalue from sye_settings where type=").Append(type).Append(" and sname=").Append(validateStr(sname)).Append(" order by time desc limit 1;").ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return String.Empty;
            }
            try
            {
                return getString(dr, 0);
            }
            catch (Exception) { }
            return String.Empty;
        }

        public List<string> getScheduleYourExamSettingList(int type, string sname)
        {
            // Collects the newest value of every setting named sname plus a hyphen and anything,
            // for example sname-1 and sname-2. The first query finds each name's latest time; the
            // second fetches the value stored at that exact time, which returns several rows if
            // two inserts share the timestamp. Any exception ends the loops and returns what was
            // collected so far.
            string query = new StringBuilder().Append("SELECT sname, max(time) as maxtime FROM sye_settings WHERE type=").Append(type).Append(" AND sname LIKE ").Append(DataBean.validateStr(sname + "-%")).Append(" GROUP BY sname").ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            List<string> list = new List<string>();
            try
            {
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return list;
                }
                do
                {
                    string maxDate = getString(dr, 1);
                    string sname_prefix_number = getString(dr, 0);
                    string query2 = new StringBuilder().Append("SELECT svalue FROM sye_settings WHERE time=").Append(DataBean.validateStr(maxDate)).Append(" AND sname = ").Append(DataBean.validateStr(sname_prefix_number)).Append(" ").ToString();
                    DatabaseReader dr2 = SqlHandler.MainDatabaseHandler().runQuery(query2);
                    if (dr2 == null || !dr2.Read())
                    {
                        DatabaseReader.close(dr2);
                        return list;
                    }
                    do
                    {
                        list.Add(getString(dr2, 0));
                    } while (dr2.Read());
                } while (dr.Read());
            }
            catch (Exception) { }
            return list;
        }

        /// <summary>
        /// Appends one request record to sye_log. now(6) keeps microseconds, so entries made within
        /// the same second still sort by time. Returns true only when one row was inserted.
        /// </summary>
        public bool addScheduleYourExamLog(string host, string user, int type, string notes, int empid)
        {
            string query = new StringBuilder().Append("insert into sye_log (host,user,time,type,notes,empid) values (").Append(DataBean.validateStr(host)).Append(',').Append(DataBean.validateStr(user)).Append(",now(6),").Append(type).Append(',').Append(validateStr(notes)).Append(',').Append(empid).Append(')').ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(query, false) == 1;
        }

        //for spam check
        public List<string[]> getScheduleYourExamLog(string host)
        {
            // Returns every entry for one host, newest first, each row as a string array in the
            // column order of the select.
            string query = new StringBuilder().Append("select host,user,time,type,notes,empid,logid from sye_log where host=").Append(DataBean.validateStr(host)).Append(" order by time desc").ToString();
            return this.getData(query);
        }

        public bool addTheAppointmentBookLog(string host, string user, int type, string notes, int empid)
        {
            // Same record layout as addScheduleYourExamLog, written to tab_log instead of sye_log.
            string query = new StringBuilder().Append("insert into tab_log (host,user,time,type,notes,empid) values (").Append(DataBean.validateStr(host)).Append(',').Append(DataBean.validateStr(user)).Append(",now(6),").Append(type).Append(',').Append(validateStr(notes)).Append(',').Append(empid).Append(')').ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(query, false) == 1;
        }

        //for spam check
        public List<string[]> getTheAppointmentBookLog(string host)
        {
            // Host history from tab_log, newest first, in the same column order as
            // getScheduleYourExamLog.
            string query = new StringBuilder().Append("select host,user,time,type,notes,empid,logid from tab_log where host=").Append(DataBean.validateStr(host)).Append(" order by time desc").ToString();
            return this.getData(query);
        }

        //for web services
        public bool updateScheduleXML(int schedid, string xml, DateTime n)
        {
            // Replaces the appointment xml and leaves ws_updated unchanged.
            string query = new StringBuilder().Append("update appts set xml=").Append(DataBean.validateStrNotNull(xml)).Append(" where schedid=").Append(schedid).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(query, false) == 1;
        }

        public bool updateScheduleWSxml(int schedid, string xml, DateTime n)
        {
            // Writes the xml and stamps ws_updated with n in one statement. The change queries
            // compare last_updated against ws_updated, so this stamp decides whether the row still
            // shows up in them.
            string query = new StringBuilder().Append("update appts set xml=").Append(validateStrNotNull(xml)).Append(", ws_updated=").Append(validateDateTime(n)).Append(" where schedid=").Append(schedid).ToString();
            return SqlHandler.MainDatabaseHandler().runUpdate(query, false) == 1;
        }
        /// <summary>
        /// Fills the caller's dictionary with appointment id to employee id pairs taken from
        /// appt_log rows of type 1 for the ids in list. An id already in dic keeps its value, and
        /// when several log rows match one id, the first row read wins. Ids with no log row are
        /// left out.
        /// </summary>
        public void getSchedBookEmpid(Dictionary<int, int> dic, List<int> list)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select fpid,empid from appt_log where type=1 and fpid in (");
            for (int i = 0; i < list.Count; i++)
            {
                if (i != 0)
                    sb.Append(',');
                sb.Append(list[i]);
            }
            sb.Append(')');

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (dr != null && dr.Read())
            {
                do
                {
                    int fpid = dr.GetInt32(0);
                    int empid = dr.GetInt32(1);
                    if (!dic.ContainsKey(fpid))
                        dic[fpid] = empid;
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
        }
        /// <summary>
        /// The steps run in order. First the current database is updated, which changes the root
        /// password and creates the users. Then the other easyopti databases are updated. Last, the
        /// main connection is switched to the restricted RALNEDOR account with SSL. This also returns
        /// false when the update had already been applied.
        /// </summary>
        public bool checkSecurity()
        {
            // Passes true for both the root password change and the RALNEDOR creation flag; only
            // the current database gets these, while checkOtherDatabases passes false for both.
            bool updateComplete = this.updateDatabase(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap, true, true);
            if (updateComplete)
            {
                //go through all other easyopti databases, update tables in them
                this.checkOtherDatabases(NORMETOAdmin.userConWrap.database);

                // From here the shared user wrapper carries the RALNEDOR account instead of the account
                // it had before.
                NORMETOAdmin.userConWrap.userid = NORMETOAdmin.RALNEDORUserID;
                NORMETOAdmin.userConWrap.password = NORMETOAdmin.RALNEDORPassword;

                bool incorrectPassword = false;
                // Rewrites the main connection string once more, now as RALNEDOR with SSL. This
                // also points it back at this database after checkOtherDatabases pointed it at
                // each other database in turn.
                updateComplete = this.checkConnection(NORMETOAdmin.userConWrap, NORMETOAdmin.rootConWrap, true, true, out incorrectPassword);
                // An access-denied login as RALNEDOR counts as failure even if other steps succeeded.
                if (incorrectPassword)
                    updateComplete = false;
            }
            return updateComplete;
        }
        /// <summary>
        /// Opens a test connection and reports whether it succeeded. With rewriteConnString false
        /// it reuses the stored connectionString. With it true it builds a new string from
        /// userConWrap and stores it here and on the main handler, so later queries through
        /// MainDatabaseHandler use this account and database. A ready rootConWrap adds a root
        /// handler that only sets wait_timeout and is disposed before returning. incorrectPassword
        /// is set only for a MySQL access-denied error.
        /// </summary>
        public bool checkConnection(MySqlConnectionWrapper userConWrap, MySqlConnectionWrapper rootConWrap, bool rewriteConnString, bool ssl, out bool incorrectPassword)
        {
            DatabaseHandler dhRoot = null;
            incorrectPassword = false;
            try
            {
                DatabaseConnection dc = null;
                if (!rewriteConnString)
                {
                    //use existing connection string
                    dc = SqlHandler.MainDatabaseHandler().getNewDatabaseConnection(connectionString);
                }
                else
                {
                    // A null or not-ready wrapper returns false before any connection string is
                    // changed.
                    if (userConWrap == null || !userConWrap.isReady())
                        return false;
                    connectionString = null;

                    //setup new connection string
                    StringBuilder csSb = new StringBuilder().Append("Data Source=").Append(userConWrap.host).Append(";Database=").Append(userConWrap.database).Append(";")
                                                            .Append("User ID=").Append(userConWrap.userid).Append(";Password=").Append(userConWrap.password)
                                                            .Append(";Allow Zero Datetime=true;Connection Lifetime=0;Pooling=false");
                    // SSL settings are added only for the MySql687 connector; with the other
                    // connector, ssl has no effect on the string.
                    if (ssl)
                    {
                        if (SqlHandler.MainDatabaseConnectorType().Equals(SqlHandler.ConnectorType.MySql687))
                            csSb.Append(";Certificate Store Location=LocalMachine;SSL Mode=Required");
                    }
                    if (!String.IsNullOrEmpty(userConWrap.port))
                        csSb.Append(";Port=").Append(userConWrap.port);

                    // From here the main handler and this object hold the same new string, even if
                    // the open below fails.
                    SqlHandler.MainDatabaseHandler().connectionString = connectionString = csSb.ToString();
                    dc = SqlHandler.MainDatabaseHandler().getNewDatabaseConnection(connectionString);

                    //create root connections ready to update tables with root user 
                    if (rootConWrap != null && rootConWrap.isReady())
                    {
                        // Root connections get a connection lifetime of 100 seconds and no
                        // pooling, unlike the user string's lifetime of 0.
                        StringBuilder sbRoot = new StringBuilder().Append("Data Source=").Append(rootConWrap.host).Append(";Database=").Append(rootConWrap.database).Append(";")
                                                                    .Append("User ID=").Append(rootConWrap.userid).Append(";Password=").Append(rootConWrap.password).Append(";Allow Zero Datetime=true;Connection Lifetime=100;Pooling=false");
                        if (ssl)
                        {
                            if (SqlHandler.MainDatabaseConnectorType().Equals(SqlHandler.ConnectorType.MySql687))
                                sbRoot.Append(";Certificate Store Location=LocalMachine;SSL Mode=Required");
                        }
                        if (!String.IsNullOrEmpty(rootConWrap.port))
                            sbRoot.Append(";Port=").Append(rootConWrap.port);
                        string rootConnStr = sbRoot.ToString();
                        if (SqlHandler.MainDatabaseConnectorType().Equals(SqlHandler.ConnectorType.MySql))
                            dhRoot = new DatabaseHandlerMySql(RensaFen.DatabaseLocation.Local, null, false, false, 1, false, 30 * 1000, ThreadWrapper.QueueType.CALLING_THREAD, false);
                        else if (SqlHandler.MainDatabaseConnectorType().Equals(SqlHandler.ConnectorType.MySql687))
                            dhRoot = new DatabaseHandlerMySql687(RensaFen.DatabaseLocation.Local, null, false, false, 1, false, 30 * 1000, ThreadWrapper.QueueType.CALLING_THREAD, false);
                        dhRoot.connectionString = rootConnStr;
                    }
                }

                bool connected = false;
                try
                {
                    // dbConn on the wrapper is set only after the open succeeds, so a failed
                    // attempt leaves the previous connection object in place.
                    dc.OpenWithTimeout();
                    connected = true;
                    userConWrap.dbConn = dc;

                    //now that connection is confirmed, attempt to set wait time
                    try
                    {
                        // wait_timeout is set as root when a root handler was built, otherwise
                        // through the main handler on the new account. A failure here is only
                        // logged and does not change connected.
                        if (dhRoot != null)
                        {
                            try
                            {
                                dhRoot.runUpdate("SET wait_timeout = 100;", false);
                            }
                            catch (Exception) { NORMETOLog.printToLog(this.GetType().ToString() + ".checkConnection(...): ERROR: failed update as root: SET wait_timeout = 100;"); }
                        }
                        else
                        {
                            try
                            {
                                SqlHandler.MainDatabaseHandler().runUpdate("SET wait_timeout = 100;", false);
                            }
                            catch (Exception) { NORMETOLog.printToLog(this.GetType().ToString() + ".checkConnection(...): ERROR: failed update as " + userConWrap.userid + ": SET wait_timeout = 100;"); }
                        }
                    }
                    catch (Exception) { }
                }
                catch (Exception exc)
                {
                    // The exception is kept on the wrapper so the caller can inspect why the
                    // connection failed.
                    if (userConWrap != null)
                        userConWrap.exception = exc;

                    // Exceptions from both connector versions count. Any other exception leaves
                    // incorrectPassword false, and connected stays false.
                    bool isMySQLException = true;
                    if(exc == null)
                        isMySQLException = false;
                    else if(! (exc is MySqlException) && ! (exc is MySql.Data687.MySqlClient.MySqlException))
                        isMySQLException = false;

                    if (isMySQLException)
                    {
                        if (exc.Message.Contains("Access denied for user"))
                        {
                            incorrectPassword = true;
                            connected = false;
                        }
                    }
                }
                return connected;
            }
            finally
            {
                // The root handler exists only for this call, so it is disposed on every path,
                // including the early return.
                VelteRix.BasicUtilities.Dispose(dhRoot);
            }
        }

        /// <summary>
        /// Upgrades one database and returns true only when every step succeeds. It connects
        /// without SSL using userConWrap and stops if the update marker is present or cannot be
        /// checked. It then optionally changes the root password and reconnects with it, creates
        /// the RALNEDOR and support users, and records the marker last. A failure partway leaves
        /// the earlier steps applied and the marker unwritten, so a later run tries again.
        /// </summary>
        private bool updateDatabase(MySqlConnectionWrapper userConWrap, MySqlConnectionWrapper rootConWrap, bool rootUserUpdate,
                                    bool createRalnedorUser)
        {
            bool connected = false;
            bool incorrectPassword = false;
            // A null root wrapper means no root handler is made. This call also points the main
            // connection string at userConWrap's database, which the later queries in this method
            // run against.
            connected = this.checkConnection(userConWrap, null, true, false, out incorrectPassword);
            if (!connected || incorrectPassword)
                return false;

            //determine mysql version
            string mysqlVersion = this.getMySQLVersion();

            //check if update router table exists and all updates were applied already
            bool failedQuery = false;
            // An error while checking the marker table also stops the update, so nothing changes
            // when that state cannot be read.
            bool updated = this.isUpdated(out failedQuery);
            if (updated || failedQuery)
                return false;

            if (rootUserUpdate)
            {
                //change root password to more secure password
                bool passwordWasChanged = this.changeRootPassword();
                if (!passwordWasChanged)
                    return false;

                //check root connection with more secure password and reset wrappers
                userConWrap.password = NORMETOAdmin.RootPassword;
                if (rootConWrap != null)
                    rootConWrap.password = NORMETOAdmin.RootPassword;
                connected = this.checkConnection(userConWrap, null, true, false, out incorrectPassword);
                if (!connected)
                    return false;
            }

            //update security user - ralnedor
            bool complete = createUserWithPrivileges(userConWrap.database, NORMETOAdmin.RALNEDORUserID, NORMETOAdmin.RALNEDORPassword, true, createRalnedorUser, mysqlVersion);
            if (!complete)
                return false;

            //update security user - support
            complete = createUserWithPrivileges(userConWrap.database, NORMETOAdmin.SolvatorUserID, NORMETOAdmin.SolvatorPassword, false, createRalnedorUser, mysqlVersion);
            if (!complete)
                return false;

            //add update to router table
            bool updateAdded = this.addUpdated();
            if (!updateAdded)
                return false;
            return true;
        }

        /// <summary>
        /// Runs updateDatabase on every other database whose name contains easyopti, skipping
        /// dbIgnoreName. Each gets a clone of the shared user wrapper with only the database
        /// changed, so the shared wrapper keeps naming the current database. The loop stops at the
        /// first database that returns false, including one already marked as updated, and later
        /// databases are not tried.
        /// </summary>
        private bool checkOtherDatabases(string dbIgnoreName)
        {
            bool failedQuery = false;
            List<string> dbl = null;
            bool complete = false;
            //get list of easyopti databases                
            complete = this.getEasyoptiTables(dbIgnoreName, out failedQuery, out dbl);

            if (!complete || failedQuery)
                return false;

            //update security users and add to router tables within each valid database
            foreach (string dbn in dbl)
            {
                MySqlConnectionWrapper u = VelteRix.BasicUtilities.clone(NORMETOAdmin.userConWrap, true, true);
                u.database = dbn;
                // Each call skips the root password change and passes false for the user creation
                // flag, and each rewrites the main connection string to this database.
                complete = this.updateDatabase(u, null, false, false);

                if (!complete)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Lists database names containing easyopti (case-sensitive), minus dbIgnoreName.
        /// failedQuery is set when the query throws or the list is empty before or after filtering.
        /// A null or empty reader returns false with failedQuery left false and dbList null.
        /// </summary>
        public bool getEasyoptiTables(string dbIgnoreName, out bool failedQuery, out List<string> dbList)
        {
            failedQuery = false;
            dbList = null;
            string cmd = "show databases;";
            try
            {
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(cmd);
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return false;
                }
                dbList = new List<string>();
                do
                {
                    dbList.Add(getString(dr, 0));
                } while (dr.Read());
                dr.Close();
            }
            catch (Exception exc)
            {                
                failedQuery = true;
                return false;
            }
            if (!ValneVo.NotNullOrEmpty(dbList))
            {
                failedQuery = true;
                return false;
            }
            //remove non easyopti databases and ignoreable easyopti databases from list
            for (int i = dbList.Count - 1; i >= 0; i--)
            {
                if (!dbList[i].Contains("easyopti") || dbList[i].Equals(dbIgnoreName))
                    dbList.RemoveAt(i);
            }
            if (!ValneVo.NotNullOrEmpty(dbList))
            {
                failedQuery = true;
                return false;
            }
            return true;
        }        

        /// <summary>
        /// Returns true only when the cpmupdates table has a column named exactly updated, compared
        /// case-sensitively. A thrown error sets failedQuery. A null reader or no rows returns
        /// false with failedQuery left false, which updateDatabase treats as not yet updated.
        /// </summary>
        public bool isUpdated(out bool failedQuery)
        {
            failedQuery = false;
            string cmd = "show columns in cpmupdates;";

            List<string> cl = null;
            try
            {
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(cmd);
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return false;
                }
                cl = new List<string>();
                do
                {
                    cl.Add(DataBean.getString(dr, 0));
                } while (dr.Read());
                dr.Close();
            }
            catch (Exception exc)
            {
                failedQuery = true;
                return false;
            }
            if (!ValneVo.NotNullOrEmpty(cl))
            {
                failedQuery = true;
                return false;
            }
            bool updated = false;
            foreach (string normeto in cl)
                if (normeto.Equals("updated"))
                {
                    updated = true;
                    break;
                }            
            return updated;
        }   
    }
}
