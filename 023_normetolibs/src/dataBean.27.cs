/*
 * Reads reminders, routing slips, patients due for sync, workstation names, stored files and
 * transaction rows from the main database, building SQL text by string concatenation and turning
 * result rows into domain objects. Most query methods follow the same sequence: build the SQL,
 * record an audit-log query entry if auditing is enabled, run the query, map rows, then return the
 * audit wrapper through the out parameter only when something was actually returned. Multi-row
 * readers that use dr.dt are mapped with Parallel.For into a ConcurrentBag, whose order is
 * unspecified, so callers that need order re-sort afterwards. Admin.MaxDegreeOfParallelism caps
 * both the loops and the sorts when it is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;

using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;
using System.Collections;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// acctid of -1 or less means no account filter, but 0 is still applied as a filter. A
        /// locid of 0 means no location filter. Returns null if any exception is thrown, and an
        /// empty array when the query finds no rows.
        /// </summary>
        public Reminder[] getRems(DateTime? date, int acctid, int locid, String searchText, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            
            try
            {

                StringBuilder sb = new StringBuilder("select remid,day,text,signoff,soempid,reminders_due_date,recid,rem_xml,acctid,locid,createdt,last_modified,empid,msg_datetime from reminders");

                IComparer<Reminder> reminderSortComparer = null;
                // Sorting is only set up when at least one filter is present. With no filter,
                // reminderSortComparer stays null and the array comes back in whatever order the
                // ConcurrentBag yields.
                if (date != null || acctid > -1 || locid!=0 || !String.IsNullOrEmpty(searchText))
                {
                    sb.Append(" where ");
                    bool needAnd = false;

                    if (date != null)
                    {
                        // Matches reminders on the given day, plus those with soempid -3 or -5
                        // dated on or before it, so such rows keep appearing on later days.
                        sb.Append("(day=").Append(validateDate(date)).Append(" or ((soempid=-3 or soempid=-5) and day<=").Append(validateDate(date)).Append("))");
                        needAnd = true;
                    }
                    if (acctid>-1)
                    {
                        if (needAnd) sb.Append(" and ");
                        sb.Append("acctid=").Append(acctid);
                        needAnd = true;
                    }
                    if (locid != 0)
                    {
                        if (needAnd) sb.Append(" and ");
                        sb.Append("(locid=").Append(locid).Append(" or locid=0)");
                        needAnd = true;
                    }
                    if (!String.IsNullOrEmpty(searchText))
                    {
                        if (needAnd) sb.Append(" and ");
                        // Every space-separated word must appear in the text because the terms are
                        // ANDed. For example, "flu shot" becomes (text like … and text like …).
                        // Consecutive spaces produce empty terms that are still appended.
                        String[] searchArray = searchText.Split(' ');
                        sb.Append('(');

                        for (int x = 0; x < searchArray.Length; x++)
                        {
                            if (x!=0) sb.Append(" and ");
                            sb.Append("text like ").Append(validateStr(searchArray[x],true,true));
                        }
                        sb.Append(')');

                        // Text searches list the highest ids first; other filtered queries list
                        // ids in ascending order.
                        reminderSortComparer = NORMETOObject.CompareIdDesc();
                    }
                    else 
                        reminderSortComparer = NORMETOObject.CompareId();
                }
                // Negative and zero account ids are logged as 0 with allPats true, which marks the
                // query as touching all patients.
                int acctidAuditLog = acctid > 0 ? acctid : 0;
                bool allPats = acctidAuditLog == 0;
                AuditLog_RecordAction.AddWrapper al = null;
                if (AuditLog_Status.auditLogIsEnabled()) al = AuditLog_RecordAction.add(acctidAuditLog, allPats, null, "reminders", 0, DataType.Reminder, sb.ToString(), DataActionType.Query);

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                // This Read only checks that a row exists; the parallel loop below maps every row
                // by index from dr.dt, including the first.
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return new Reminder[0];
                }
                int? maxDegreeOfParallelism = Admin.MaxDegreeOfParallelism;

                ConcurrentBag<Reminder> remBag = new ConcurrentBag<Reminder>();
                if (EvvoNixTable.NotNullOrEmpty(dr.dt))
                {
                    ParallelOptions loopOp = new ParallelOptions();
                    if (maxDegreeOfParallelism != null) loopOp.MaxDegreeOfParallelism = maxDegreeOfParallelism.Value;

                    Parallel.For(0, dr.dt.Rows.Count, loopOp, (row) =>
                    {
                        // getReminder is called concurrently on the same reader, once for each row
                        // index.
                        remBag.Add(getReminder(dr, row));
                    });
                }
                dr.Close();
                List<Reminder> remList = remBag.ToList();
                if (reminderSortComparer != null)
                {
                    ValneVo.Parallel<Reminder> c = new ValneVo.Parallel<Reminder>();
                    remList = c.Sort(remList, reminderSortComparer, null, maxDegreeOfParallelism);
                }
                // The audit wrapper is handed back only when reminders were returned, so an empty
                // query gives the caller nothing to finalise.
                if (ValneVo.NotNullOrEmpty(remList)) alAddWrap = al;

                return remList.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first open routing slip (open=1) for the account, or null when there is
        /// none. The audit wrapper is set only once a row has been read.
        /// </summary>
        public Rslip getRslip(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            String sql = new StringBuilder().Append("select acctid, rslipid, day, open, bill_codes, diag_codes, notes, invoiceid, empid, optiid from rslip where acctid=").Append(acctid).Append(" and open=1").ToString();

            AuditLog_RecordAction.AddWrapper al = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction cal = new AuditLog_RecordAction(acctid, null, false, null, null, "rslip", 0, sql, DataType.RoutingSlip);
                // Billing and diagnosis codes are recorded as sub data types because the selected
                // columns include bill_codes and diag_codes.
                cal.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.BillingCodes, SubDataType.DiagnosisCodes });

                al = AuditLog_RecordAction.add(cal);
                AuditLog_RecordAction.AddWrapper.set(al, "Routing Slip");
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }

            // Column positions must match the select list; open is stored as a small integer and
            // only the value 1 counts as open.
            Rslip rs = new Rslip(dr.GetInt32(0), dr.GetInt32(1), getDate(dr, 2), dr.GetInt16(3) == 1,
                getString(dr, 4), getString(dr, 5), getString(dr, 6), dr.GetInt32(7), dr.GetInt32(8), dr.GetInt32(9));
            dr.Close();
            alAddWrap = al;
            return rs;
        }
        
        /// <summary>
        /// Looks a slip up by both account and slip id, whether it is open or not. The slip id is
        /// also stored on the audit record.
        /// </summary>
        public Rslip getRslip(int acctid, int rslipid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            String sql = new StringBuilder().Append("select acctid, rslipid, day, open, bill_codes, diag_codes, notes, invoiceid, empid, optiid from rslip where acctid=")
                .Append(acctid).Append(" and rslipid=").Append(rslipid).ToString();

            AuditLog_RecordAction.AddWrapper al = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction cal = new AuditLog_RecordAction(acctid, null, false, rslipid, null, "rslip", 0, sql, DataType.RoutingSlip);
                cal.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.BillingCodes, SubDataType.DiagnosisCodes });

                al = AuditLog_RecordAction.add(cal);
                AuditLog_RecordAction.AddWrapper.set(al, "Routing Slip");
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }

            Rslip rs = new Rslip(dr.GetInt32(0), dr.GetInt32(1), getDate(dr, 2), dr.GetInt16(3) == 1,
                getString(dr, 4), getString(dr, 5), getString(dr, 6), dr.GetInt32(7), dr.GetInt32(8), dr.GetInt32(9));
            dr.Close();
            alAddWrap = al;
            return rs;
        }

        /// <summary>
        /// Returns null both for an account id below 1 and when no rows match, never an empty list.
        /// Both dates are inclusive bounds, and either one may be omitted.
        /// </summary>
        public List<Rslip> getRslips(int acctid, DateTime? startDate, DateTime? endDate, Boolean ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (acctid < 1) return null;

            StringBuilder sb = new StringBuilder().Append("select acctid, rslipid, day, open, bill_codes, diag_codes, notes, invoiceid, empid, optiid from rslip where acctid=").Append(acctid);

            if (startDate != null) sb.Append(" and day >= ").Append(validateDate(startDate));
            if (endDate != null) sb.Append(" and day <= ").Append(validateDate(endDate));

            AuditLog_RecordAction.AddWrapper al = null;
            // Callers can pass ignoreAuditLog to skip the audit entry even when auditing is
            // enabled.
            if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction cal = new AuditLog_RecordAction(acctid, null, false, null, null, "rslip", 0, sb.ToString(), DataType.RoutingSlip);
                cal.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.BillingCodes, SubDataType.DiagnosisCodes });
                al = AuditLog_RecordAction.add(cal);
                AuditLog_RecordAction.AddWrapper.set(al, "Routing Slip");
            }
            
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            int? maxDegreeOfParallelism = Admin.MaxDegreeOfParallelism;

            ConcurrentBag<Rslip> rslipBag = new ConcurrentBag<Rslip>();
            if (EvvoNixTable.NotNullOrEmpty(dr.dt))
            {
                ParallelOptions loopOp = new ParallelOptions();
                if (maxDegreeOfParallelism != null) loopOp.MaxDegreeOfParallelism = maxDegreeOfParallelism.Value;

                Parallel.For(0, dr.dt.Rows.Count, loopOp, (row) =>
                {
                    Rslip rs = null;
                    try
                    {
                        // Each row is read by index from the shared reader. A row that fails to
                        // convert is logged in dark red and skipped rather than failing the whole
                        // call.
                        rs = new Rslip(dr.GetInt32(0, row), dr.GetInt32(1, row), getDate(dr, 2, row), dr.GetInt16(3, row) == 1,
                        getString(dr, 4, row), getString(dr, 5, row), getString(dr, 6, row), dr.GetInt32(7, row), dr.GetInt32(8, row), dr.GetInt32(9, row));
                    }
                    catch (Exception e)
                    {
                        StringBuilder sbE = new StringBuilder("normeto.libs.DataBean.getRslips():Error: failed to init Rslip from database, Exception");
                        if (e != null && !String.IsNullOrEmpty(e.Message)) sbE.Append(":").Append(e.Message);
                        NORMETOLog.printToLog(sbE.ToString(), Color.DarkRed);
                    }

                    if (rs != null) rslipBag.Add(rs);
                });
            }
            List<Rslip> rslipList = rslipBag.ToList();
            ValneVo.Parallel<Rslip> r = new ValneVo.Parallel<Rslip>();
            // Sorting by date is required because the bag's order reflects whichever thread
            // finished first.
            rslipList = r.Sort(rslipList, NORMETOObject.CompareDate(), null, maxDegreeOfParallelism);
            dr.Close();

            if (ValneVo.NotNullOrEmpty(rslipList)) alAddWrap = al;
            return rslipList;
        }

        /// <summary>
        /// Selects active patients with no point id whose data changed since the last web-service
        /// update, or that have never been updated. Rows must also have a past birthday, non-empty
        /// first and last names, and a home phone that does not start with "(0" or "(1". Auditing
        /// and row mapping are done by getPatients.
        /// </summary>
        public Patient[] getSkippedPatients(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            String pstr = getPatientStr(null);

            String s = "select " + pstr + " from patients";

            //include patients that have'nt synced since they have record id
            s = new StringBuilder().Append(s).Append(" where ((ws_updated is null) or (last_update > ws_updated)) and active = 1 and eppointid = 0 "
                + "and birthday is not null and birthday < now() "
                + "and patient_first_name is not null and patient_last_name is not null "
                + "and patient_first_name <> \"\" and patient_last_name <> \"\" "
                + "and patient_home_phone not like \"(0%\" and patient_home_phone not like \"(1%\"").ToString();
            return getPatients(s, null, out alAddWrap);
        }

        /// <summary>
        /// Selects active patients that already have a point id and changed after their last
        /// web-service update. When d is given it is an exclusive upper bound on last_update.
        /// </summary>
        public Patient[] getWSPatientUpdates(DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            StringBuilder sBuilder = new StringBuilder().Append("select " + getPatientStr(null) + " from patients");
            //retrieve everything in patient after WS_updated
            sBuilder.Append(" where active = 1 and eppointid <> 0 and last_update > ws_updated");
            if (d != null)
                sBuilder.Append(" and last_update < ").Append(validateDateTime(d));

            return getPatients(sBuilder.ToString(), null, out alAddWrap);
        }

        /// <summary>
        /// Collects distinct computer names from user_log and from the numbered tables user_log1
        /// through user_logN, where N is Userlognum parsed as an integer. If parsing fails,
        /// TryParse leaves cnt at 0 and only user_log is read.
        /// </summary>
        public String[] getStations()
        {
            List<String> tempList = new List<String>();
            int cnt = 0;
            int.TryParse(Userlognum, out cnt);
            for (int num = 0; num <= cnt; num++)
            {
                String n = "";
                //dont add 0 or you'll get user_log0
                if (num != 0)
                    n = num.ToString();

                String sqlString = "select computer from user_log" + n + " group by computer";

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sqlString);
                // A table with no rows ends the whole scan: names found so far are returned and
                // any higher-numbered tables are not queried.
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return tempList.ToArray();
                }
                do
                {
                    // List.Contains keeps each name once across all tables. Each check scans the
                    // list, which is fine for a short list of stations.
                    if (!tempList.Contains(dr.GetString(0)))
                        tempList.Add(dr.GetString(0));
                } while (dr.Read());
                DatabaseReader.close(dr);
            }
            return tempList.ToArray();
        }
        #region SysFiles
        /// <summary>
        /// Returns the blob stored for the file id, or an empty array when the id is not found.
        /// </summary>
        public Byte[] getSysFile(int fid)
        {
            String sqlString = "select data from sys_files where fid=" + fid;
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sqlString);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Byte[0];
            }
            Byte[] file = getBlob(dr, 0);
            dr.Close();
            return file;
        }
        #endregion
        /// <summary>
        /// Returns null for null or empty input and for any text Convert.ToDateTime cannot parse.
        /// </summary>
        public DateTime? getTime(String temp)
        {
            if (String.IsNullOrEmpty(temp)) return null; try
            {
                int i = temp.IndexOf(' ');
                if (i != -1) return Convert.ToDateTime(temp.Substring(i, i + 8));
                return Convert.ToDateTime(temp);
            }
            catch (Exception) { return null; }
        }
        /// <summary>
        /// Payment rows joined to their invoice, excluding voided invoices, quotes and payment
        /// types of 999 or above. With d2 null only the single day d is matched; otherwise d to d2
        /// inclusive.
        /// </summary>
        public TransP[] getTransP(DateTime? d, DateTime? d2, String[] bill_codes, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            String sqlString = "select t.transid,t.invoiceid,t.day,t.pat_bal,t.ins_bal,t.insid,t.type,t.xml,t.locid,t.cashierid,i.acctid,i.empid,i.day,i.locid from trans_pay as t, invoice as i where t.invoiceid=i.invoiceid and i.void_day is null and i.quote=0 and t.type<999";
            if (d2 == null)
            {
                sqlString = new StringBuilder().Append(sqlString).Append(" and t.day=").Append(validateDate(d)).ToString();
            }
            else
            {
                sqlString = new StringBuilder().Append(sqlString).Append(" and t.day>=").Append(validateDate(d)).Append(" and t.day<=").Append(validateDate(d2)).ToString();
            }

            AuditLog_RecordAction.AddWrapper al = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                // Two audit entries are written, one for each joined table, but only the trans_pay
                // wrapper is handed back to the caller.
                al = AuditLog_RecordAction.add(0, true, null, "trans_pay", 0, DataType.TransactionPayment, sqlString, DataActionType.Query);
                AuditLog_RecordAction.add(0, true, null, "invoice", 0, DataType.Invoice, sqlString, DataActionType.Query);
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sqlString);
            List<TransP> retList = new List<TransP>();
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new TransP[0];
            }
            do
            {
                // Columns 0–9 are mapped by getTransP(dr). Columns 10–13 come from the invoice
                // side of the join and are copied on separately.
                TransP tp = getTransP(dr);
                tp.acctid = dr.GetInt32(10);
                tp.empid = dr.GetInt32(11);
                tp.invoicedt = getDate(dr, 12);
                tp.invoicelocid = dr.GetInt32(13);
                retList.Add(tp);
                // This is called after the object is added, which still affects the listed item
                // because the list holds a reference to it.
                tp.removeExtraInfo(true);
            } while (dr.Read());

            dr.Close();
            if (ValneVo.NotNullOrEmpty(retList)) alAddWrap = al;
            return retList.ToArray();
        }

        /// <summary>
        /// Convenience overload that applies no account, employee or location filter.
        /// </summary>
        public Trans[] getTrans(DateTime? d, DateTime? d2, String[] bill_codes, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getTrans(null, null, null, d, d2, bill_codes, out alAddWrap);
        }

        public Trans[] getTrans(int? acctid, int? empid, int? locid, DateTime? d, DateTime? d2, String[] bill_codes, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            // Transaction types 1, 3 and 6 are always excluded, as are voided invoices and quotes.
            // Dates are matched on the invoice day, not the transaction day.
            StringBuilder sb = new StringBuilder("select t.transid,t.invoiceid,t.pat_bal,t.ins_bal,t.insid,t.bc,t.optiid,t.xml,t.type,i.acctid,i.empid,i.day,i.locid from trans_data as t, invoice as i where t.invoiceid=i.invoiceid and i.void_day is null and i.quote=0 and t.type!=1 and t.type!=3 and t.type!=6");

            if (d2 == null) sb.Append(" and i.day=").Append(validateDate(d)).ToString();
            else sb.Append(" and i.day>=").Append(validateDate(d)).Append(" and i.day<=").Append(validateDate(d2)).ToString();

            if (bill_codes != null && bill_codes.Length != 0)
            {
                // The bill codes form one OR group, so any listed code matches. For example,
                // {"A","B"} becomes " and (t.bc='A' or t.bc='B')", with quoting done by
                // validateStr.
                sb.Append(" and (t.bc=").Append(validateStr(bill_codes[0])).ToString();
                for (int x = 1; x < bill_codes.Length; x++)
                {
                    sb.Append(" or t.bc=").Append(validateStr(bill_codes[x])).ToString();
                }
                sb.Append(')').ToString();
            }

            // This starts as true because the base query already has a where clause, so every
            // later filter must begin with " and".
            bool AndNeeded = true;

            if (acctid != null)
            {
                if (AndNeeded) sb.Append(" and");
                sb.Append(" i.acctid=").Append(acctid);
                AndNeeded = true;
            }
            if (empid != null)
            {
                if (AndNeeded) sb.Append(" and");
                // An employee matches either as the invoice employee or as the transaction's
                // optiid.
                sb.Append(" ( i.empid=").Append(empid).Append(" or t.optiid=").Append(empid).Append(')');
                AndNeeded = true;
            }
            if (locid != null)
            {
                // A location id of 0 or less is treated as no location filter, even though it is
                // non-null.
                if(locid.Value>0) { 

                if (AndNeeded) sb.Append(" and");
                sb.Append(" i.locid=").Append(locid.ToString());
                AndNeeded = true;
                }
            }

            int acctidAuditLog = acctid != null && acctid > 0 ? acctid.Value : 0;
            bool allPats = acctidAuditLog == 0;

            AuditLog_RecordAction.AddWrapper al = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                al = AuditLog_RecordAction.add(acctidAuditLog, allPats, null, "trans_data", 0, DataType.TransactionData, sb.ToString(), DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(al, "Transaction Data");
                AuditLog_RecordAction.add(acctidAuditLog, allPats, null, "invoice", 0, DataType.Invoice, sb.ToString(), DataActionType.Query);
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            List<Trans> translist = new List<Trans>();
            List<int> acctList = null;
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Trans[0];

            }
            do
            {
                Trans t = getTransData(dr);
                t.acctid = dr.GetInt32(9);
                t.in_empid = dr.GetInt32(10);
                t.invoicedt = getDate(dr, 11);
                t.locid = dr.GetInt32(12);
                translist.Add(t);
                // Collects the account ids seen in the results so the audit record can name the
                // affected patients instead of claiming all of them.
                if (t.acctid > 0)
                    ValneVo.Add(ref acctList, t.acctid);
            } while (dr.Read());

            dr.Close();
            // The audit record is rewritten from "all patients" to the collected account list. If
            // every row has account 0, acctList stays empty and no wrapper is returned, even
            // though rows were found.
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(translist) && al != null && al.auditLog != null && ValneVo.NotNullOrEmpty(acctList))
            {
                al.auditLog.acctid = 0;
                al.auditLog.acctidList = acctList;
                al.auditLog.allPatients = false;
                alAddWrap = al;
            }
            return translist.ToArray();
        }

        /// <summary>
        /// Loads transaction rows for the given invoices with one IN query. An empty array returns
        /// an empty list straight away. The BackgroundWorker, if given, is polled about once a
        /// second so the load can be cancelled.
        /// </summary>
        public List<Trans> getTransForAcctid(Invoice[] invs, bool ignoreAuditLog, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            if (invs.Length == 0) return new List<Trans>();

            List<int> sendList = null;
            if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
            {
                // Only account ids of 1 or more are gathered for the audit entry; this work is
                // skipped when auditing is off or ignored.
                foreach (Invoice i in invs)
                {
                    if (i.acctid < 1) continue;
                    ValneVo.AddValue(ref sendList, i.acctid);
                }
            }

            StringBuilder sb = new StringBuilder("SELECT transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml, type FROM trans_data WHERE invoiceid IN (");

            for (int x = 0; x < invs.Length; x++)
            {
                if (x != 0) sb.Append(',');
                // Invoice numbers are appended as raw integers to build the IN list. For example,
                // invoices 5 and 9 give "IN (5,9)".
                sb.Append(invs[x].invoice);
            }
            string sql = sb.Append(')').ToString();

            AuditLog_RecordAction.AddWrapper al = null;
            if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
            {
                // The audit entry reuses the builder text, which by now already ends with the
                // closing parenthesis appended above.
                al = AuditLog_RecordAction.add(0, sendList, false, null, null, "trans_data", 0, DataType.TransactionData, sb.ToString(), DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(al, "Transaction Data");
                AuditLog_RecordAction.add(0, sendList, false, null, null, "invoice", 0, DataType.Invoice, sb.ToString(), DataActionType.Query);
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            List<Trans> rslist;
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                rslist = new List<Trans>();
            }
            else
            {
                ConcurrentBag<Trans> transBag = new ConcurrentBag<Trans>();
                if (EvvoNixTable.NotNullOrEmpty(dr.dt))
                {
                    object lockObj = null;
                    Stopwatch sw = null;
                    if (bw != null)
                    {
                        lockObj = new object();
                        sw = new Stopwatch();
                        sw.Start();
                    }

                    CancellationTokenSource ts = new CancellationTokenSource();
                    ParallelOptions loopOp = new ParallelOptions() { CancellationToken = ts.Token };

                    int? maxDegreeOfParallelism = Admin.MaxDegreeOfParallelism;
                    if (maxDegreeOfParallelism != null) loopOp.MaxDegreeOfParallelism = maxDegreeOfParallelism.Value;
                    try
                    {
                        Parallel.For(0, dr.dt.Rows.Count, loopOp, (row) =>
                        {
                            Trans t = getTransData(dr, row);
                            transBag.Add(t);
                            // The elapsed-time check outside the lock is a cheap pre-test. The
                            // repeat check inside the lock makes sure only one thread polls the
                            // worker and restarts the stopwatch in each interval.
                            if (bw != null && sw.ElapsedMilliseconds > 1000)
                            {
                                lock (lockObj)
                                {
                                    if (sw.ElapsedMilliseconds > 1000)
                                    {
                                        if (bw.CancellationPending)
                                        {
                                            // Cancelling the token makes Parallel.For stop and
                                            // throw OperationCanceledException, which is caught
                                            // below. Reset stops the stopwatch so no other thread
                                            // enters this block again.
                                            ts.Cancel();
                                            sw.Reset();
                                            return;
                                        }

                                        sw.Restart();
                                    }
                                }
                            }
                        });
                    }
                    catch (OperationCanceledException)
                    {
                        // On cancellation the caller gets an empty list rather than the partial
                        // results.
                        return new List<Trans>();
                    }
                    if (bw != null) sw.Stop();

                }

                dr.Close();
                // Rows come back in bag order, not in invoice order.
                if (transBag.Count > 0) alAddWrap = al;

                rslist = transBag.ToList();
            }
            return rslist;
        }

        /// <summary>
        /// Column order must be transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml, type,
        /// as in every trans_data select here. Parallel callers pass a row index; sequential loops
        /// call it without one after dr.Read().
        /// </summary>
        public Trans getTransData(DatabaseReader dr, int? row = null)
        {
            int transid = dr.GetInt32(0, row);
            int invoiceid = dr.GetInt32(1, row);
            long pat_bal = dr.GetInt64(2, row);
            long ins_bal = dr.GetInt64(3, row);
            int insid = dr.GetInt32(4, row);
            String bc = getString(dr, 5, row);
            int optiid = dr.GetInt32(6, row);
            String xml = getString(dr, 7, row);

            // type is read as a 16-bit value here, whereas getTransP reads its type column as a
            // 32-bit value.
            return new Trans(transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml, (int)dr.GetInt16(8, row));
        }

        /// <summary>
        /// Overload that looks up the account from the invoice when auditing needs it.
        /// </summary>
        public List<Trans> getTransData(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getTransData(invoiceid, null, null, out alAddWrap);
        }

        public List<Trans> getTransData(int invoiceid, int? acctid, DateTime? date, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            String sql = new StringBuilder().Append("select transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml, type from trans_data where invoiceid=").Append(invoiceid).ToString();

            AuditLog_RecordAction al = null;
            AuditLog_RecordAction.AddWrapper alWrap = null;
            alAddWrap = null;

            if (AuditLog_Status.auditLogIsEnabled())
            {
                // When no account is supplied, an extra query fetches it from the invoice, but
                // only if auditing is enabled. It stays 0 if the invoice is not found.
                int addAcctid = 0;
                if (acctid == null)
                {
                    DatabaseReader drAcct = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + invoiceid.ToString());
                    if (drAcct != null && drAcct.Read()) addAcctid = drAcct.GetInt32(0);
                    DatabaseReader.close(drAcct);
                }
                else addAcctid = acctid.Value;

                al = new AuditLog_RecordAction(addAcctid, null, false, null, null, "trans_data", 0, sql, DataType.TransactionData);
                // The invoice id is stored as the secondary data id so the audit entry points at
                // that invoice.
                al.dataId2 = invoiceid;
                alWrap = AuditLog_RecordAction.add(al);
            }

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            List<Trans> returnList = new List<Trans>();

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return returnList;
            }

            Trans tax = null;
            Trans tax2 = null;

            do
            {
                Trans trans = getTransData(dr);
                // Only the first tax row and the first tax2 row are held back; any further tax
                // rows stay where they are among the others.
                if (tax == null && trans.isTax())
                    tax = trans;
                else if (tax2 == null && trans.isTax2())
                    tax2 = trans;
                else returnList.Add(trans);
            } while (dr.Read());

            // The held-back tax rows are moved to the end, tax before tax2. For example, rows A,
            // tax, B, tax2 come back as A, B, tax, tax2.
            if (tax != null) returnList.Add(tax);
            if (tax2 != null) returnList.Add(tax2);

            dr.Close();
            // The wrapper is returned only when rows were found; alWrap is null whenever auditing
            // is disabled.
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(returnList))
                alAddWrap = alWrap;
            return returnList;
        }

        /// <summary>
        /// Column order must be transid, invoiceid, day, pat_bal, ins_bal, insid, type, xml, locid,
        /// cashierid, as in the trans_pay select above. Extra joined columns after these are left
        /// to the caller to read.
        /// </summary>
        public TransP getTransP(DatabaseReader dr, int? row = null)
        {
            int transid = dr.GetInt32(0, row);
            int invoiceid = dr.GetInt32(1, row);
            DateTime? day = getDate(dr, 2, row);
            long pat_bal = dr.GetInt64(3, row);
            long ins_bal = dr.GetInt64(4, row);
            int insid = dr.GetInt32(5, row);
            int type = dr.GetInt32(6, row);
            String xml = getString(dr, 7, row);
            int locid = dr.GetInt32(8, row);
            int cashid = dr.GetInt32(9, row);

            return new TransP(transid, day, invoiceid, pat_bal, ins_bal, insid, type, xml, locid, cashid);
        }

        /// <summary>
        /// Delegates with no account or date, following the same pattern as the getTransData
        /// overloads.
        /// </summary>
        public List<TransP> getTransP(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getTransP(invoiceid, null, null, out alAddWrap);
        }
    }
}
