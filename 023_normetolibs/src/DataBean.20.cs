/*
 * Loads contact lens orders, office update settings, server time, diagnosis codes, DVI records,
 * email settings, employees, files and frames from the main database. Most methods build SQL text,
 * passing strings and dates through validateStr or validateDate. They run it with
 * SqlHandler.MainDatabaseHandler().runQuery, read the first or every row by column position, and
 * close the reader before returning. The contact-order readers register an AuditLog_RecordAction
 * entry built from the final SQL. Three of them hand the wrapper back through an out parameter,
 * and only when rows were found. getCurrentTime keeps a cached server time shared under a lock.
 * Frame lookups by UPC fall back to the frameupccd catalog.
 */
using System;
using System.Data.Common;

using MySql.Data.MySqlClient;
using MySql.Data.Types;

using normeto.opti.utilities;
using normeto.opti.allscript;
using normeto.opti.aims;
using static normeto.libs.NORMETOAdmin;
using normeto.opti.topconrdx;
using normeto.opti.uts;
using WelneVex;
using ImportZenvedexUPCCD;

namespace normeto.libs
{
    public partial class DataBean
    {
        //----------------------------------------
        // ContactOrder
        //----------------------------------------
        public ContactOrder[] getContOrders(int acctid, DateTime? sdate, DateTime? edate, string status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            var sql = new System.Text.StringBuilder("select acctid, orderid, orderdt, duedt, xml, createdt,status,locid, reorderdate, last_updated from contorders where cldeleted=0");
            // acctid doubles as a mode selector. A positive value filters to that account, newest
            // order first. -1, -2 and -3 pick orderdt, createdt or reorderdate as the range
            // column, but only when both dates are given. -4 keeps rows whose xml contains '<n>'.
            // Otherwise a non-null status filters by status. If both dates are set and acctid is
            // 0, -4 or lower, the date branch is taken but adds no condition, so status is ignored
            // and every undeleted order is returned.
            if (acctid > 0)
            {
                sql.Append(" and acctid=").Append(acctid).Append(" order by orderdt desc, orderid desc").ToString();
            }
            else if (sdate.HasValue && edate.HasValue)
            {
                if (acctid == -1) sql.Append(" and orderdt>=").Append(validateDate(sdate)).Append(" and orderdt<=").Append(validateDate(edate));
                else if (acctid == -2) sql.Append(" and createdt>=").Append(validateDate(sdate)).Append(" and createdt<=").Append(validateDate(edate));
                else if (acctid == -3) sql.Append(" and reorderdate>=").Append(validateDate(sdate)).Append(" and reorderdate<=").Append(validateDate(edate));
            }
            else if (acctid == -4)
                sql.Append(" and xml like '%<n>%'");
            else if (status != null)
                sql.Append(" and status=").Append(validateStr(status));
            // The audit key is the account id for a single-account query, else 0 with isPkAll set.
            // Example: acctid 17 gives key 17 and isPkAll false, while acctid -2 gives key 0 and
            // isPkAll true.
            var primaryKey = acctid > 0 ? acctid : 0;
            var isPkAll = primaryKey == 0;

            // The audit entry is built from the finished SQL text before the query runs and is
            // labelled "Contact Lens Order".
            var addWrap = AuditLog_RecordAction.add(primaryKey, isPkAll, null, "contorders", 0, NORMETOAdmin.DataType.ContactLensOrder, sql.ToString(), DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(addWrap, "Contact Lens Order");

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());

            // With no reader or no first row, whatever came back is closed and an empty array is
            // returned rather than null; alAddWrap stays null.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new ContactOrder[0];
            }
            System.Collections.Generic.List<ContactOrder> list = new System.Collections.Generic.List<ContactOrder>();
            // This is a do/while because the first Read already happened in the check above.
            // Columns are read by position in select order, so changing the select list needs
            // matching indexes here. The acctid and status parameters are reused to hold each
            // row's values.
            do
            {
                acctid = dr.GetInt32(0);
                int orderid = dr.GetInt32(1);
                DateTime? orderdt = getDate(dr, 2);
                DateTime? duedt = getDate(dr, 3);
                string xml = getString(dr, 4);
                DateTime? createdt = getDate(dr, 5);
                status = getString(dr, 6);
                int locid = dr.GetInt32(7);
                DateTime? reorderdate = getDate(dr, 8);
                DateTime? last_updated = getDate(dr, 9);

                list.Add(new ContactOrder(acctid, orderid, orderdt, duedt, xml, createdt, status, locid, reorderdate, false, last_updated));
            } while (dr.Read());
            dr.Close();

            // The audit wrapper is handed to the caller only once orders were actually read.
            if (ValneVo.NotNullOrEmpty(list)) alAddWrap = addWrap;
            return list.ToArray();
        }
        /// <summary>
        /// Unlike getContOrders, these filters combine instead of choosing one mode. They cover a
        /// positive acctid, a positive locid, separate lower and upper createdt bounds, and status.
        /// Results come newest orderid first.
        /// </summary>
        public ContactOrder[] getContOrders2(int? acctid, int? locid, DateTime? sdate, DateTime? edate, string status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            var sql = new System.Text.StringBuilder("select acctid, orderid, orderdt, duedt, xml, createdt, status, locid, reorderdate, last_updated from contorders where cldeleted=0");
            // prevClause starts true and is never cleared, so every clause is prefixed with " and"
            // and joins onto "cldeleted=0". Example: acctid 5 with only sdate gives "... where
            // cldeleted=0 and acctid=5 and createdt>=<date> order by orderid desc".
            var prevClause = true;
            if (acctid != null && acctid > 0) { if (prevClause) sql.Append(" and"); sql.Append(" acctid=").Append(acctid); prevClause = true; }
            if (locid != null && locid > 0) { if (prevClause) sql.Append(" and"); sql.Append(" locid=").Append(locid); prevClause = true; }

            if (sdate.HasValue) { if (prevClause) sql.Append(" and"); sql.Append(" createdt>=").Append(validateDate(sdate)); prevClause = true; }
            // The status filter is the else branch of the end-date check, so it applies only when
            // edate is null, whether or not sdate is set.
            if (edate.HasValue) { if (prevClause) sql.Append(" and"); sql.Append(" createdt<=").Append(validateDate(edate)); prevClause = true; }
            else if (status != null) { if (prevClause) sql.Append(" and"); sql.Append(" status=").Append(validateStr(status)); prevClause = true; }
            sql.Append(" order by orderid desc");
            // Same audit key rule as getContOrders: the account id when positive, else 0 with
            // isPkAll true.
            var primaryKey = acctid != null && acctid > 0 ? (int)acctid : 0;
            var isPkAll = primaryKey == 0;

            var addWrap = AuditLog_RecordAction.add(primaryKey, isPkAll, null, "contorders", 0, NORMETOAdmin.DataType.ContactLensOrder, sql.ToString(), DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(addWrap, "Contact Lens Order");

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new ContactOrder[0];
            }
            System.Collections.Generic.List<ContactOrder> list = new System.Collections.Generic.List<ContactOrder>();
            do
            {
                // The nullable acctid and locid parameters are overwritten with each row's values
                // and cast back to int for the constructor.
                acctid = dr.GetInt32(0);
                var orderid = dr.GetInt32(1);
                DateTime? orderdt = getDate(dr, 2);
                DateTime? duedt = getDate(dr, 3);
                string xml = getString(dr, 4);
                DateTime? createdt = getDate(dr, 5);
                status = getString(dr, 6);
                locid = dr.GetInt32(7);
                DateTime? reorderdate = getDate(dr, 8);
                DateTime? last_updated = getDate(dr, 9);

                list.Add(new ContactOrder((int)acctid, orderid, orderdt, duedt, xml, createdt, status, (int)locid, reorderdate, false, last_updated));
            } while (dr.Read());
            dr.Close();

            if (ValneVo.NotNullOrEmpty(list)) alAddWrap = addWrap;
            return list.ToArray();
        }
        /// <summary>
        /// Returns account ids, not order ids, of undeleted orders with the given status, one per
        /// result row. An account with several matching orders, or several joined log rows, appears
        /// more than once.
        /// </summary>
        public System.Collections.Generic.List<int> getContOrderIDs(string status, DateTime? sdate, DateTime? edate)
        {
            string sql;
            var isDetailed = false;
            if (sdate != null && edate != null)
            {
                // With both dates, each order is left-joined to its cl_log rows of type 3 whose
                // fpid equals the orderid. A row qualifies if there is no such log entry and
                // orderdt is in range. It also qualifies if a log entry is dated in range and its
                // notes end with " » " plus the status. Example: for status "Received", notes
                // "Ordered » Received" on a day in range qualify even when orderdt falls outside.
                sql = "select c.acctid from contorders as c left join cl_log as l on (c.acctid=l.acctid and c.orderid=l.fpid and l.type=3) where c.cldeleted=0 and c.status=" + validateStr(status) + " and ((l.day is null and c.orderdt>=" + validateDate(sdate) + " and c.orderdt<=" + validateDate(edate) + ") or (l.day>=" + validateDate(sdate) + " and l.day<=" + validateDate(edate) + " and l.notes like " + validateStr("% » " + status) + "))";
                isDetailed = true;
            }
            else
                sql = "select acctid from contorders where cldeleted=0 and status=" + validateStr(status);

            // Here the audit entries are added after the query has run and no wrapper is returned.
            // The detailed form also records an entry against cl_log.
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            AuditLog_RecordAction.add(0, true, null, "contorders", 0, NORMETOAdmin.DataType.ContactLensOrder, sql, DataActionType.Query);
            if (isDetailed)
                AuditLog_RecordAction.add(0, true, null, "cl_log", 0, NORMETOAdmin.DataType.ContactLensLog, sql, DataActionType.Query);

            System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();

            // An empty list, not null, comes back when nothing matches.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return list;
            }
            do
            {
                var acctid = dr.GetInt32(0);

                list.Add(acctid);
            } while (dr.Read());
            dr.Close();
            return list;
        }
        /// <summary>
        /// Loads one undeleted order by account and order id, or null when absent. The audit entry
        /// uses the overload taking both acctid and coid.
        /// </summary>
        public ContactOrder getContOrder(int acctid, int coid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            string sql = "select acctid, orderid, orderdt, duedt, xml, createdt, status, locid, reorderdate, last_updated from contorders where cldeleted=0 and acctid=" + acctid.ToString() + " and orderid=" + coid.ToString();

            var addWrap = AuditLog_RecordAction.add(acctid, coid, "contorders", 0, NORMETOAdmin.DataType.ContactLensOrder, sql, DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(addWrap, "Contact Lens Order");


            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }

            // Column 0 is not read; the acctid argument is used for the result since the where
            // clause fixes it.
            int orderid = dr.GetInt32(1);
            DateTime? orderdt = getDate(dr, 2);
            DateTime? duedt = getDate(dr, 3);
            string xml = getString(dr, 4);
            DateTime? createdt = getDate(dr, 5);
            string status = getString(dr, 6);
            int locid = dr.GetInt32(7);
            DateTime? reorderdate = getDate(dr, 8);
            DateTime? last_updated = getDate(dr, 9);
            dr.Close();

            // The wrapper is only handed out on the found path.
            alAddWrap = addWrap;
            return new ContactOrder(acctid, orderid, orderdt, duedt, xml, createdt, status, locid, reorderdate, false, last_updated);
        }

        // RALNEDOR Updates
        public RALNEDORUpdates getCPMU()
        {
            // Only the first row of cpmupdates is read; any further rows are ignored.
            string sql = "select gartelixid,sharemr,sharepl,cversion, share_notes, requestbeta, sendemail,email, expire_date, license_type, promptupdate from cpmupdates";

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }

            int ralnedorId = dr.GetInt32(0);
            // Flag columns are read as Int16, and only exactly 1 counts as true.
            bool shareMr = dr.GetInt16(1) == 1;
            bool sharePl = dr.GetInt16(2) == 1;
            string cversion = getString(dr, 3);
            string share_notes = getString(dr, 4);
            bool requestbeta = dr.GetInt16(5) == 1;
            bool sendemail = dr.GetInt16(6) == 1;
            string email = getString(dr, 7);
            // expire_date is fetched as text and parsed with the "yyyy-MM-dd" pattern after the
            // reader is closed, into a nullable DateTime.
            string expire_datestr = getString(dr, 8);
            // The stored integer is cast straight to the enum without a range check.
            RALNEDORUpdates.OfficeLicenseType license_type = (RALNEDORUpdates.OfficeLicenseType)dr.GetInt16(9);
            bool promptupdate = dr.GetInt16(10) == 1;

            dr.Close();

            DateTime? expire_date = DateTimeHelpers.Parse(expire_datestr, "yyyy-MM-dd");
            // The constructor takes license_type before expire_date, which is not the select
            // order.
            return new RALNEDORUpdates(ralnedorId, shareMr, sharePl, cversion, share_notes, requestbeta, sendemail, email, license_type, expire_date, promptupdate);
        }
        public string getCPMU_cversion()
        {
            // Any exception, such as a failed connection, yields null, the same result as an empty
            // table.
            try
            {
                string sql = "select cversion from cpmupdates";
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return null;
                }
                string cversion = getString(dr, 0);
                dr.Close();
                return cversion;
            }
            catch (Exception) { }
            return null;
        }

        // SQL LIBRARY
        public DateTime getCurrentTime(bool throwErrors = false)
        {
            // The lock keeps serverTime_last and serverTime_lastTickCount updated as a pair and
            // lets only one caller query the database at a time.
            lock (serverTime_lockObj)
            {
                DateTime output;
                if (serverTime_last.HasValue && serverTime_lastTickCount.HasValue)
                {
                    // Elapsed time since the last database read comes from Environment.TickCount,
                    // and the integer division truncates it to whole seconds. Example: a cached
                    // 10:00:00.000 at tick 1,000,000, read again at tick 1,002,500, counts 2
                    // seconds. If that is below RECHECK_SECS, 10:00:02.500 is returned with no
                    // query.
                    var secSinceLastTick = (decimal)((Environment.TickCount - serverTime_lastTickCount.Value) / 1000);
                    if (secSinceLastTick < RECHECK_SECS)
                        return serverTime_last.Value.AddMilliseconds(Environment.TickCount - serverTime_lastTickCount.Value);
                }
                // MinValue marks "no database time obtained", and every check below relies on it.
                output = DateTime.MinValue;

                try {
                    // now(4) keeps four fractional second digits before the cast to DateTime.
                    using (var dr = SqlHandler.MainDatabaseHandler().runQuery("select CAST(now(4) as DateTime)", true))
                    {
                        // With throwErrors false, an empty result falls through with output still
                        // at MinValue.
                        if (dr == null || !dr.Read())
                        {
                            DatabaseReader.close(dr);
                            if (throwErrors)
                                throw new ApplicationException("Unable to select now(4) from DB");
                        }
                        else
                        {
                            output = getDateTime(dr, 0);

                            // A MinValue from getDateTime is treated as the database having
                            // returned null.
                            if (DateTime.MinValue.Equals(output))
                                if (throwErrors)
                                    throw new ApplicationException("DB return null from select now(4)");
                        }
                    }
                } catch (Exception)
                {
                    // Exceptions, including the ones thrown just above, propagate only when
                    // throwErrors is set; otherwise they are swallowed and the fallbacks below
                    // apply.
                    if (throwErrors) throw;
                }
                // A successful read refreshes the cached pair, so calls within RECHECK_SECS skip
                // the query.
                if (output != DateTime.MinValue) {
                    this.serverTime_last = output;
                    this.serverTime_lastTickCount = Environment.TickCount;
                    return output;
                }

                // When the database gave nothing, the last known server time is extrapolated, even
                // if it is older than RECHECK_SECS.
                if (serverTime_last != null && serverTime_lastTickCount != null)
                    return serverTime_last.Value.AddMilliseconds(Environment.TickCount - serverTime_lastTickCount.Value);

                if (throwErrors)
                    throw new ApplicationException("Unable to determine a time");

                // This returns the local machine clock rather than a database time, and callers
                // get no sign of which source was used.
                return DateTime.Now; // last resort
            }
        }
        /// <summary>
        /// The MySqlDataReader overloads check DBNull themselves. The DatabaseReader overloads
        /// delegate to the reader's own methods and pass the optional row index through.
        /// </summary>
        public static Int64? getInt64(MySqlDataReader dr, int num)
        {
            if (dr.IsDBNull(num))
                return null;
            return dr.GetInt64(num);
        }
        public static Int64? getInt64(DatabaseReader dr, int num)
        {
            return dr.GetNullableInt64(num);
        }
        /// <summary>
        /// DBNull maps to 0, so a null column and a stored zero look the same to callers.
        /// </summary>
        public static int getInt32(MySqlDataReader dr, int num)
        {
            if (dr.IsDBNull(num))
                return 0;
            return dr.GetInt32(num);
        }
        public static int getInt32(DatabaseReader dr, int num, int? row = null)
        {
            return dr.getInt32(num, row);
        }
        public static DateTime? getDate(MySqlDataReader dr, int num)
        {
            if (dr.IsDBNull(num))
                return null;

            // Null is returned for DBNull, for values whose text starts with "00/" or "0/", and
            // whenever conversion throws. This keeps MySQL zero dates, which DateTime cannot hold,
            // from reaching callers.
            MySqlDateTime md = dr.GetMySqlDateTime(num);
            try
            {
                if (!md.ToString().StartsWith("00/") && !md.ToString().StartsWith("0/"))
                    return md.GetDateTime();
            }
            catch (Exception) { }
            return null;
        }
        public static DateTime? getDate(DatabaseReader dr, int num, int? row = null)
        {
            return dr.getDate(num, row);
        }
        public static DateTime getDateTime(DatabaseReader dr, int num, int? row = null)
        {
            return dr.GetDateTime(num, row);
        }
        public static DateTime? getTime(DatabaseReader dr, int num, int? row = null)
        {
            return dr.getTime(num, row);
        }

        // DiagCode
        public DiagCode getDiagCode(string code)
        {
            // Returns null when the code is not found. The search and rslip flags are true only
            // when their column equals 1.
            string sql = (new System.Text.StringBuilder("select code,diag,search,rslip,xml from diag_code_icd10 where code=")).Append(validateStr(code)).ToString();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }

            DiagCode dc = new DiagCode(getString(dr, 0), getString(dr, 1), dr.GetInt16(2) == 1, dr.GetInt16(3) == 1, getString(dr, 4), DiagCode.diagType.icd9);
            dr.Close();
            return dc;
        }

        //EXTERNAL DIAGCODES
        public DiagCode addExternalDiagCode(DiagCode diagCode)
        {
            // Looks in billing twice, first through the replace on dots and then by exact code,
            // and returns the first match built from its code and diag. Only when neither lookup
            // finds a row does it insert the code into diag_code.
            DiagCode dc = null;
            string sql = "select code,diag from billing where replace(code, '.', '') code = " + validateStr(diagCode.code);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
                DatabaseReader.close(dr);
            else
            {
                dc = new DiagCode(dr.GetString(0), dr.GetString(1));
                dr.Close();
                return dc;
            }

            if (dc != null)
                return dc;
            else
            {
                sql = "select code,diag from billing where code = " + validateStr(diagCode.code);
                dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
                if (dr == null || !dr.Read())
                    DatabaseReader.close(dr);
                else
                {
                    dc = new DiagCode(dr.GetString(0), dr.GetString(1));
                    dr.Close();
                    return dc;
                }

                sql = (new System.Text.StringBuilder("insert into diag_code (code, diag) values (")).Append(validateStr(diagCode.code)).Append(',').Append(validateStr(diagCode.diag)).Append(')').ToString();
                // The insert's result is compared with 1; any other value leads to the null
                // return.
                int result = SqlHandler.MainDatabaseHandler().runUpdate(sql, false);
                if (result == 1)
                    return dc;
                else
                    return null;
            }
        }
        public Dvi[] getDVI()
        {
            // All DVI rows are returned as manid plus xml, or an empty array when there are none.
            string sql = "select manid,xml from dvi";

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Dvi[0];
            }
            System.Collections.Generic.List<Dvi> list = new System.Collections.Generic.List<Dvi>();
            do
            {
                list.Add(new Dvi(dr.GetInt32(0), getString(dr, 1)));
            } while (dr.Read());
            dr.Close();
            return list.ToArray();
        }
        public Dvi getDVI(int manid)
        {
            string sql = (new System.Text.StringBuilder("select xml from dvi where manid=")).Append(manid).ToString();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }

            // Only xml is selected, so the requested manid is copied into the result.
            Dvi dvi = new Dvi(manid, getString(dr, 0));
            dr.Close();
            return dvi;
        }

        // Email
        public Email getEmailSettings(int id)
        {
            string sql = "select server,auth,username,password,fromname,fromemail from email where emailid=" + id.ToString();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // A missing id still gives a non-null Email with blank text fields and auth false,
                // so callers must inspect the fields to tell it apart.
                return new Email("", false, "", "", "", "", 0);
            }

            Email email = new Email(getString(dr, 0), dr.GetInt16(1) == 1, getString(dr, 2), getString(dr, 3), getString(dr, 4), getString(dr, 5));
            dr.Close();
            return email;
        }

        // Employee
        public Employee getEmployee(int empid)
        {
            // Both public lookups hand their query to the private reader, so their select list
            // must keep the order empid, xml, active, last_updated.
            string sql = (new System.Text.StringBuilder("select empid, xml,active,last_updated from employees where empid=")).Append(empid).ToString();

            return getEmployee(sql);
        }
        public Employee getRandomDoc()
        {
            // Picks one active, non-API employee whose xml contains <d>1</d>, chosen at random by
            // the database.
            string sql = "select empid,xml,active,last_updated from employees where active=1 and api_user<1 and xml like '%<d>1</d>%' order by rand() limit 1;";

            return getEmployee(sql);
        }
        private Employee getEmployee(string query)
        {
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // No row gives a default Employee rather than null.
                return new Employee();
            }

            int id = dr.GetInt32(0);
            string xml = getString(dr, 1);
            bool active = dr.GetInt16(2) == 1;

            DateTime? last_updated = getDate(dr, 3);

            dr.Close();

            Employee employee = new Employee(id, xml, active);
            // last_updated is assigned after construction because the constructor does not take
            // it.
            employee.last_updated = last_updated;
            return employee;


        }
        public Employee[] getEmployees(int[] empids)
        {
            System.Collections.Generic.List<Employee> list = new System.Collections.Generic.List<Employee>();
            // The result always starts with a default Employee at index 0, so it is one longer
            // than the number found. An empty input returns just that entry.
            list.Add(new Employee());

            if (empids.Length == 0)
            {
                return list.ToArray();
            }

            // The ids are appended as plain integers, so {3, 8, 12} becomes "in (3,8,12)". Found
            // employees follow database order, not input order. Unknown ids are simply absent, and
            // a repeated id yields one row.
            System.Text.StringBuilder sql = new System.Text.StringBuilder("select empid, xml, active from employees where empid in (");
            sql.Append(empids[0]);
            for (int i = 1; i < empids.Length; i++)
            {
                sql.Append(",").Append(empids[i]);
            }
            sql.Append(')');

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return list.ToArray();
            }
            do
            {
                // last_updated is not selected here and stays unset on these employees.
                list.Add(new Employee(dr.GetInt32(0), getString(dr, 1), dr.GetInt16(2) == 1));
            } while (dr.Read());
            dr.Close();

            return list.ToArray();
        }
        public byte[] getEmployeeSig(int empid)
        {
            string sql = (new System.Text.StringBuilder("select signature from employees where empid=")).Append(empid).ToString();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // No row gives null, not an empty array.
                return null;
            }
            byte[] rtn = getBlob(dr, 0);
            dr.Close();
            return rtn;
        }

        // EXRP (on User Defined)
        public string getExpr(string text)
        {
            // The text is appended after "select " unchanged, so it must be a complete select
            // list; "1+2" becomes "select 1+2". Only the first column of the first row comes back,
            // or "" when there is none.
            string sql = (new System.Text.StringBuilder("select ")).Append(text).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql, false);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return "";
            }

            string i = getString(dr, 0);
            dr.Close();
            return i;
        }

        // FILES

        public File getFile(DatabaseReader dr)
        {
            // Reads the row the caller's reader is already on. The caller must have called Read
            // and selected id, acctid, fid, type, ft, date, image, locid, notes, eyeContext in
            // that order. The reader is neither advanced nor closed.
            int id = dr.GetInt32(0);
            int acctid = dr.GetInt32(1);
            int fid = dr.GetInt32(2);
            string type = getString(dr, 3);
            string ft = getString(dr, 4);
            string image = getString(dr, 6);
            int locid = dr.GetInt32(7);
            string notes = getString(dr, 8);
            int eyeContext = dr.GetInt32(9);
            return new File(id, acctid, fid, eyeContext, type, ft, getDate(dr, 5), image, locid, notes);
        }

        // FRAMES

        public Frame getFrame(DatabaseReader dr)
        {
            // Expects the column order cniframeid, quantity, upc, frame_is_deleted, xml used by
            // the frame queries below. upc is read as Int64 with no null check.
            int frameId = dr.GetInt32(0);
            int quantity = dr.GetInt32(1);
            long upc = dr.GetInt64(2);
            bool frameIsDeleted = dr.GetBoolean(3);
            string xml = getString(dr, 4);
            return new Frame(frameId, quantity, upc, frameIsDeleted, xml);
        }
        public Frame getFrame(long upc, bool wildcard, bool includeDeleted = false)
        {
            DatabaseReader dr = null;
            try
            {
                System.Text.StringBuilder sql = (new System.Text.StringBuilder("select cniframeid, quantity, upc, frame_is_deleted, xml from cniframes where "));

                // MySQL REGEXP is unanchored, so in wildcard mode 12345 matches any stored upc
                // containing "12345" followed by at least one more character, such as 123456 or
                // 9123450.
                if (wildcard)
                    sql.Append("upc regexp " + validateStr(upc.ToString() + "."));
                else
                    sql.Append("upc=").Append(upc);
                if(!includeDeleted)
                    sql.Append(" and frame_is_deleted=0");
                // Deleted frames sort last, so an undeleted frame wins when includeDeleted is set;
                // only the first row is used.
                sql.Append(" order by frame_is_deleted asc");

                dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());

                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    // With no cniframes match, the frameupccd catalog is tried. This call is
                    // inside the try, so its exceptions also end in null.
                    return getFrameFromUPCCD(upc);
                }
                Frame rtn = getFrame(dr);
                dr.Close();
                return rtn;
            }
            catch (Exception) { }

            // Any exception closes the reader, if one was opened, and returns null.
            DatabaseReader.close(dr);
            return null;
        }

        public Frame getFrameRFID(string rfid)
        {
            // A null or empty rfid returns null without querying.
            if (string.IsNullOrEmpty(rfid))
                return null;

            DatabaseReader dr = null;
            try
            {
                // Finds the frame whose inventory item carries this rfid; only the first match is
                // used.
                System.Text.StringBuilder sql = (new System.Text.StringBuilder("select f.cniframeid, f.quantity, f.upc, f.frame_is_deleted, f.xml from cniframes as f inner join inv_items as i on f.cniframeid=i.cniframeid where i.rfid=" + validateStr(rfid)));

                dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());

                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return null;
                }
                Frame rtn = getFrame(dr);
                dr.Close();
                return rtn;
            }
            catch (Exception) { }

            DatabaseReader.close(dr);
            return null;
        }

        public Frame getFrameSearch(string searchText)
        {
            DatabaseReader dr = null;
            try
            {
                System.Text.StringBuilder sql = (new System.Text.StringBuilder("select cniframeid, quantity, upc, frame_is_deleted, xml from cniframes where "));

                // The search text is wrapped between "s>" and "</s", so "ABC" matches xml
                // containing "<s>ABC</s>". Only the first matching frame is returned.
                sql.Append("xml like " + validateStr("%s>" + searchText + "</s%"));

                dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());

                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return null;
                }
                Frame rtn = getFrame(dr);
                dr.Close();
                return rtn;
            }
            catch (Exception) { }

            DatabaseReader.close(dr);
            return null;
        }

        public string[] getFrameColorFromUPCCD(string man, string collection, string name)
        {
            try
            {
                string sql = "SELECT color FROM frameupccd";

                // "<ALL>" means no filter for that field. When any field differs, a WHERE clause
                // is built from conditions that each end in " AND ".
                if (!man.Equals("<ALL>") || !collection.Equals("<ALL>") || !name.Equals("<ALL>"))
                {
                    sql += " WHERE ";

                    if (!man.Equals("<ALL>"))
                        sql = (new System.Text.StringBuilder(sql)).Append("man=").Append(validateStr(man)).Append(" AND ").ToString();

                    if (!collection.Equals("<ALL>"))
                        sql = (new System.Text.StringBuilder(sql)).Append("collection=").Append(validateStr(collection)).Append(" AND ").ToString();

                    if (!name.Equals("<ALL>"))
                        sql = (new System.Text.StringBuilder(sql)).Append("style=").Append(validateStr(name)).Append(" AND ").ToString();

                    // Drops the trailing five-character " AND ". Example: man "X" with the rest
                    // "<ALL>" gives "... WHERE man=" plus the validated X. GROUP BY color then
                    // returns each colour once.
                    sql = sql.Substring(0, sql.Length - 5);
                }

                sql = (new System.Text.StringBuilder(sql)).Append(" GROUP BY color").ToString();

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return new string[0];
                }
                do
                {
                    list.Add(getString(dr, 0));
                } while (dr.Read());
                dr.Close();
                return list.ToArray();
            }
            catch (Exception) { }

            // A null argument throws inside the Equals checks and, like any query failure, ends
            // here as an empty array.
            return new string[0];
        }
        public string[] getFrameEyeFromUPCCD(string man, string collection, string name, string color)
        {
            try
            {
                string sql = "SELECT eye FROM frameupccd";

                // Same construction as the colour lookup, with colour as a fourth filter and one
                // entry per distinct eye size.
                if (!man.Equals("<ALL>") || !collection.Equals("<ALL>") || !name.Equals("<ALL>") || !color.Equals("<ALL>"))
                {
                    sql += " WHERE ";


                    if (!man.Equals("<ALL>"))
                        sql += "man=" + validateStr(man)+" AND ";

                    if (!collection.Equals("<ALL>"))
                        sql += "collection=" + validateStr(collection)+" AND ";

                    if (!name.Equals("<ALL>"))
                        sql += "style=" + validateStr(name)+" AND ";

                    if (!color.Equals("<ALL>"))
                        sql += "color=" + validateStr(color)+" AND ";


                    sql = sql.Substring(0, sql.Length - 5);
                }

                sql = (new System.Text.StringBuilder(sql)).Append(" GROUP BY eye").ToString();

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();

                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return new string[0];
                }
                do
                {
                    list.Add(getString(dr, 0));
                } while (dr.Read());
                dr.Close();
                return list.ToArray();
            }
            catch (Exception) { }

            return new string[0];
        }

        public Frame getFrameFromUPCCD(long upc)
        {
            // Matches the number against either fpcid or upc and converts only the first row with
            // getFrameUPC, returning null when nothing matches. There is no try here, so failures
            // propagate unless the caller catches them.
            string sql = (new System.Text.StringBuilder("select upc, fpcid, man, collection, style, color, material,pg,eye, dbl,tmpls, a, b, ed, fcwprice,lcolor,bridge,edangle,circ,gender,age,rt,fshape,country,mansku,year from frameupccd where fpcid=")).Append(upc).Append(" or upc=").Append(upc).ToString();

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }

            Frame frame = getFrameUPC(dr);
            dr.Close();
            return frame;
        }
    }

}
