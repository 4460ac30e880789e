/*
 * These DataBean methods build SQL text by concatenation, run it through
 * SqlHandler.MainDatabaseHandler(), and turn the results into domain objects, id arrays or success
 * flags. The delete methods that keep an audit trail first load the rows they are about to change,
 * build AuditLog_RecordAction entries holding before and after copies, run the update or delete,
 * and add the entries only once rows were affected. The query methods log a Query audit entry, and
 * some hand the AddWrapper back through an out parameter only when rows were found. Reading
 * follows one pattern throughout: runQuery, then close and return early when the reader is null or
 * its first Read fails, otherwise consume rows in a do/while loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

using normeto.opti.utilities;
using ImportZenvedexUPCCD;

namespace normeto.libs
{
    public partial class DataBean
    {
        #region Delete

        /// <returns>true if schedule was actually deleted, false otherwise</returns>
        public bool deleteRecurSched(int reschedid, DateTime? date)
        {
            // Soft delete: every appointment in the series dated on or after date is flagged
            // deleted=1 rather than removed.
            string update = new StringBuilder().Append("update appts set deleted=1").Append(" where reschedid=").Append(reschedid).Append(" and mdate>=").Append(validateDate(date)).ToString();

            // Uses the same reschedid and mdate filter as the update, so the schedules loaded here
            // are exactly the rows the update is about to flag.
            StringBuilder query = new StringBuilder("select ").Append(getAppointmentStr()).Append(" from appts where reschedid=").Append(reschedid).Append(" and mdate>=").Append(validateDate(date));
            AuditLog_RecordAction.AddWrapper alAddWrap;
            Schedule[] scheds = getScheds(query.ToString(), 0, null, out alAddWrap);
            // When nothing matches, the method returns false without running the update.
            if (!NORMETOArray.NotNullOrEmpty(scheds))
            {
                return false;
            }
            List<AuditLog_RecordAction> ars = null;
            List<int> acctids = null;
            foreach (Schedule sch in scheds)
            {
                if (sch.acctid > 0)
                    ValneVo.InsertIntoSortedList(ref acctids, sch.acctid, NORMETOInt.CompareNormal());

                // The copy flagged deleted is the after state and sch stays the before state for
                // the audit entry.
                Schedule s = NORMETOObject.MakeCopy<Schedule>(sch, true, true);
                s.deleted = true;
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    // Logged as an Update rather than a Delete because the rows stay in the table.
                    // Each entry carries the whole series update text.
                    AuditLog_RecordAction ar = new AuditLog_RecordAction(sch.acctid, null, false, sch.schedid, null, "appts", 0L, update, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, true, false, sch, s);
                    ValneVo.Add(ref ars, ar);
                }
            }

            // Runs only after every before state has been captured from the loaded schedules.
            int rows = SqlHandler.MainDatabaseHandler().runUpdate(update, false);
            // ars stays null when audit logging is off, and entries are added only when at least
            // one row changed.
            if (rows > 0)
            {
                if (ValneVo.NotNullOrEmpty(ars))
                {
                    foreach (AuditLog_RecordAction ar in ars)
                        AuditLog_RecordAction.add(ar);
                }
            }
            // Any positive count is success; for example, three flagged appointments give rows=3
            // and true.
            return rows > 0;
        }

        /// <summary>
        /// Hard-deletes one reminder by id. Returns true only when exactly one row was removed.
        /// </summary>
        public bool deleteRem(int remid)
        {
            string update = new StringBuilder().Append("delete from reminders where remid=").Append(remid).ToString();

            AuditLog_RecordAction.AddWrapper alAddWrap;
            AuditLog_RecordAction aRecord = null;

            // Loaded before the delete because the row is gone afterwards. The audit after state
            // is null.
            Reminder r = getRem(remid, out alAddWrap);
            // aRecord stays null when logging is off or no reminder with that id exists.
            if (AuditLog_Status.auditLogIsEnabled() && r != null)
                aRecord = new AuditLog_RecordAction(r.acctid, null, false, r.remid, null, "reminders", 0L, update, NORMETOAdmin.DataType.Reminder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Delete, false, null, r, null);

            int rows = SqlHandler.MainDatabaseHandler().runUpdate(update, false);
            // The entry is written only after a confirmed single-row delete.
            if (AuditLog_Status.auditLogIsEnabled() && 1 == rows)
                AuditLog_RecordAction.add(aRecord);
            return 1 == rows;
        }

        /// <summary>
        /// Hard-deletes every reminder of recurrence recid dated on or after day.
        /// </summary>
        public bool deleteRemRecurring(int recid, DateTime? day)
        {
            string query = new StringBuilder().Append("delete from reminders where recid=").Append(recid).Append(" and day>=").Append(validateDate(day)).ToString();

            List<AuditLog_RecordAction> ars = null;
            // Uses the same WHERE clause as the delete, so one audit entry is built per reminder
            // about to be removed.
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery("select remid, day, text, signoff, soempid, reminders_due_date, recid, acctid, locid, rem_xml, createdt, last_modified, empid, msg_datetime from reminders where recid=" + recid + " and day>=" + validateDate(day));
            if (reader != null && reader.Read())
            {
                do
                {
                    // The constructor takes column 12 (empid) before column 9 (rem_xml), and
                    // column 13 (msg_datetime) last. Its argument order differs from the select
                    // order, so reordering the select means updating these indexes.
                    Reminder r = new Reminder(reader.GetInt32(0), getDate(reader, 1), getString(reader, 2), getTime(reader, 3), reader.GetInt32(4), getDate(reader, 5), reader.GetInt32(6), reader.GetInt32(7), reader.GetInt32(8), reader.GetInt32(12), getString(reader, 9), getDate(reader, 10), getDate(reader, 11), getDate(reader, 13));

                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction ar = new AuditLog_RecordAction(r.acctid, null, false, r.remid, null, "reminders", 0L, query, NORMETOAdmin.DataType.Reminder, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Delete, false, null, r, null);
                        ValneVo.Add(ref ars, ar);
                    }
                }
                while (reader.Read());
            }
            // Called on every path, including when runQuery returned null. The reader is released
            // before the delete runs.
            DatabaseReader.close(reader);

            int rows = SqlHandler.MainDatabaseHandler().runUpdate(query, false);
            // Entries are added only when at least one reminder was deleted.
            if (rows > 0 && ValneVo.NotNullOrEmpty(ars))
            {
                foreach (AuditLog_RecordAction ar in ars)
                    AuditLog_RecordAction.add(ar);
            }
            return rows > 0;
        }

        /// <summary>
        /// Deletes by r.repid with no audit entry, so r must not be null. Succeeds only when
        /// exactly one row goes.
        /// </summary>
        public bool deleteReport(Report r)
        {

            string query = new StringBuilder().Append("delete from reports where repid=").Append(r.repid).ToString();

            return 1 == SqlHandler.MainDatabaseHandler().runUpdate(query, false);
        }

        public bool deleteRslip(Rslip rs)
        {
            // Day must have a value, or .Value throws. These two lines change the caller's Rslip
            // in place, while the delete below uses only acctid and rslip.
            rs.Day = rs.Day.Value.Date;
            rs.notes = validateStr(rs.notes, true);
            // Matching both acctid and rslipid means a slip id belonging to another account
            // removes nothing.
            string delete = new StringBuilder().Append("delete from rslip where acctid=").Append(rs.acctid).Append(" and rslipid=").Append(rs.rslip).ToString();

            AuditLog_RecordAction.AddWrapper alAddWrap;
            // Loaded before the delete to serve as the audit before state.
            Rslip r1 = getRslip(rs.acctid, rs.rslip, out alAddWrap);

            int rows = SqlHandler.MainDatabaseHandler().runUpdate(delete, false);
            // Any count other than one returns false, and no audit entry is written.
            if (1 != rows)
            {
                return false;
            }
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction ar1 = new AuditLog_RecordAction(rs.acctid, null, false, rs.rslip, null, "rslip", 0L, delete, NORMETOAdmin.DataType.RoutingSlip, NORMETOAdmin.DataViewType.RoutingSlip, NORMETOAdmin.DataActionType.Delete, false, null, r1, null);
                // Marks the logged deletion as also covering the slip's billing and diagnosis
                // codes.
                ar1.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.BillingCodes, NORMETOAdmin.SubDataType.DiagnosisCodes };
                AuditLog_RecordAction.add(ar1);
            }

            return true;
        }

        public bool deleteSched(int schedid)
        {
            DateTime now = NORMETOClock.getNow();
            // The same now value stamps last_updated and the audit copy's lastModifiedDate, so the
            // logged after state matches what is written.
            string update = new StringBuilder().Append("update appts set deleted=1, last_updated=" + validateDateTime(now) + " where schedid=").Append(schedid).ToString();

            AuditLog_RecordAction.AddWrapper alAddWrap;
            Schedule s1 = getSched(schedid, out alAddWrap);
            Schedule s2 = NORMETOObject.MakeCopy<Schedule>(s1, true, true);
            s2.deleted = true;
            s2.lastModifiedDate = now;

            int rows = SqlHandler.MainDatabaseHandler().runUpdate(update, false);
            // The result depends only on the row count. The audit entry also needs the prior
            // schedule to have been found.
            if (1 == rows && s1 != null)
            {
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(s1.acctid, s1.schedid, "appts", 0L, update, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, s1, s2);
            }
            return 1 == rows;
        }

        /// <summary>
        /// Removes one misc_inv row keyed by cniframeid, with no audit entry.
        /// </summary>
        public bool deleteInventoryItem(int frameid)
        {
            StringBuilder query = new StringBuilder("delete from misc_inv where cniframeid=").Append(frameid);
            return 1 == SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(), false);
        }

        /// <summary>
        /// Same single-row delete pattern for a vendor in cnivendors.
        /// </summary>
        public bool deleteVen(int manid)
        {
            StringBuilder query = new StringBuilder("delete from cnivendors where manid=").Append(manid);

            return 1 == SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(), false);
        }
        #endregion

        public bool diagCode(string code, string diag)
        {
            // Any exception thrown while building or running the insert is swallowed and reported
            // as false, the same result as an insert that affected no row.
            try
            {
                string insert = new StringBuilder().Append("insert into diag_code (code, diag) values (").Append(validateStr(code)).Append(',').Append(validateStr(diag)).Append(')').ToString();

                return 1 == SqlHandler.MainDatabaseHandler().runUpdate(insert, false);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// A UPC counts as taken if a non-deleted frame in cniframes, or any misc_inv item, already
        /// uses it. The item with the given cniframeid is excluded, so an item never clashes with
        /// itself. Example: if UPC 123 belongs only to item 7, (123, 7) gives false and (123, 8)
        /// gives true.
        /// </summary>
        public bool doesUpcExist(long upc, int cniframeid)
        {
            StringBuilder query = new StringBuilder("SELECT upc FROM cniframes WHERE upc=").Append(upc);
            query.Append(" and frame_is_deleted=0 AND cniframeid<>").Append(cniframeid);
            DatabaseReader r1 = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            // The misc_inv query runs only when cniframes had no match. The first reader is closed
            // before it is replaced.
            if (null == r1 || !r1.Read())
            {
                DatabaseReader.close(r1);
                query = new StringBuilder("SELECT upc FROM misc_inv WHERE upc=").Append(upc);
                // Unlike the cniframes check, this one has no deleted filter.
                query.Append(" AND cniframeid<>").Append(cniframeid);
                r1 = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
                if (null == r1 || !r1.Read())
                {
                    DatabaseReader.close(r1);
                    return false;
                }
            }
            // Reached when either table returned a row; this closes whichever reader is current.
            DatabaseReader.close(r1);
            return true;
        }

        /// <summary>
        /// Returns the patient's family_id, or 0 when no patient row exists. The audit entry is
        /// recorded before the query runs.
        /// </summary>
        public int findLink(int acctid)
        {
            StringBuilder query = new StringBuilder("select family_id from patients where acctid=").Append(acctid);


            if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(acctid, null, "patients", 0L, NORMETOAdmin.DataType.Patient, query.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                return 0;
            }

            int famid = reader.GetInt32(0);
            reader.Close();
            return famid;
        }

        public string findMain(int page, int acctid, string hostname)
        {
            // Finds a comp_log entry for the same page and acctid whose ip differs from hostname.
            // Only the first such row's ip is returned, and null when there is none.
            string select = new StringBuilder().Append("select ip from comp_log where page=").Append(page).Append(" and acctid=").Append(acctid).Append(" and ip!=").Append(validateStr(hostname)).ToString();

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(select);
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                return null;
            }

            string ip = getString(reader, 0);
            reader.Close();
            return ip;
        }

        /// <summary>
        /// given date range and array of bils ranges, return the acctids for all patients matching query
        /// </summary>
        public int[] getAcctidFromBillids(DateTime? d1, DateTime? d2, string[] billids)
        {
            // Both date bounds are inclusive. Voided invoices and quotes are excluded, and only
            // transaction types 0, 2 and 5 count.
            StringBuilder query = new StringBuilder("select i.acctid from trans_data as t, invoice as i where t.invoiceid=i.invoiceid and i.day>=").Append(validateDate(d1)).Append(" and i.day<=").Append(validateDate(d2)).Append(" and i.void_day is null and i.quote=0 and (t.type=0 or t.type=2  or t.type=5) ");
            // An empty billids adds no code filter, so every account in the date range matches,
            // while a null array throws at Length. Two codes produce " and (t.bc in (x,y))", where
            // x and y are the validateStr forms of the codes.
            if (0 != billids.Length)
            {
                query.Append(" and (t.bc in (");
                for (int i = 0; i < billids.Length; ++i)
                {
                    if (0 != i)
                        query.Append(",");
                    query.Append(validateStr(billids[i]));
                }
                query.Append("))");
            }
            // Grouping returns each acctid once, in ascending order.
            query.Append(" group by i.acctid order by i.acctid");

            // A query spanning many patients is logged against acctid 0, once per table it reads.
            AuditLog_RecordAction.add(0, true, null, "trans_data", 0L, NORMETOAdmin.DataType.TransactionData, query.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(0, true, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query.ToString(), NORMETOAdmin.DataActionType.Query);

            return getIntArrayFromQuery(query.ToString());
        }

        public int[] getInvoiceidFromBillids(DateTime? d1, DateTime? d2, string[] billids)
        {
            // Same filter as getAcctidFromBillids but with no grouping. An invoice with several
            // matching transactions appears once per matching row.
            StringBuilder query = new StringBuilder("select i.invoiceid from trans_data as t, invoice as i where t.invoiceid=i.invoiceid and i.day>=").Append(validateDate(d1)).Append(" and i.day<=").Append(validateDate(d2)).Append(" and i.void_day is null and i.quote=0 and (t.type=0 or t.type=2  or t.type=5) ");
            if (0 != billids.Length)
            {
                query.Append(" and (t.bc in (");
                for (int i = 0; i < billids.Length; ++i)
                {
                    if (0 != i)
                        query.Append(",");
                    query.Append(validateStr(billids[i]));
                }
                query.Append("))");
            }

            AuditLog_RecordAction.add(0, true, null, "trans_data", 0L, NORMETOAdmin.DataType.TransactionData, query.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(0, true, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query.ToString(), NORMETOAdmin.DataActionType.Query);

            return getIntArrayFromQuery(query.ToString());
        }

        public int getAcctidFromInvoice(int invoiceid)
        {
            StringBuilder query = new StringBuilder("select acctid from invoice where invoiceid=").Append(invoiceid);

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                // The lookup is logged even when no invoice matches, with acctid 0.
                AuditLog_RecordAction.add(0, invoiceid, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query.ToString(), NORMETOAdmin.DataActionType.Query);
                return 0;
            }

            int acctid = reader.GetInt32(0);
            reader.Close();
            AuditLog_RecordAction.add(acctid, invoiceid, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query.ToString(), NORMETOAdmin.DataActionType.Query);
            return acctid;
        }

        public Alert[] getAlerts(int acctid, int page, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            // page -1, or any value other than 1 through 4, returns all of the account's alerts.
            // Values 1 to 4 keep only alerts whose patPage, billPage, schedPage or recPage flag is
            // set.
            StringBuilder query = new StringBuilder("select alertid,text,patPage,billPage,schedPage,recPage from alerts where acctid=").Append(acctid);
            if (-1 != page)
            {
                if (1 == page)
                {
                    query = new StringBuilder(query.ToString()).Append(" and patPage=1");
                }
                else if (2 == page)
                {
                    query = new StringBuilder(query.ToString()).Append(" and billPage=1");
                }
                else if (3 == page)
                {
                    query = new StringBuilder(query.ToString()).Append(" and schedPage=1");
                }
                else if (4 == page)
                {
                    query = new StringBuilder(query.ToString()).Append(" and recPage=1");
                }
            }
            AuditLog_RecordAction.AddWrapper alawLocal;
            // The query is logged before it runs. The wrapper is passed out only if at least one
            // alert comes back.
            alawLocal = AuditLog_RecordAction.add(acctid, null, "alerts", 0L, NORMETOAdmin.DataType.Alert, query.ToString(), NORMETOAdmin.DataActionType.Query);

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                return new Alert[0];
            }

            List<Alert> tmp = new List<Alert>();
            do
            {
                // The four page flags are smallint columns and count as true only when equal to 1.
                tmp.Add(new Alert(acctid, reader.GetInt32(0), getString(reader, 1), reader.GetInt16(2) == 1, reader.GetInt16(3) == 1, reader.GetInt16(4) == 1, reader.GetInt16(5) == 1));
            }
            while (reader.Read());
            reader.Close();

            if (ValneVo.NotNullOrEmpty(tmp))
                alAddWrap = alawLocal;

            return tmp.ToArray();
        }

        public string[][] getAllConnections()
        {
            string query = "select ip,page,acctid,day,empid from comp_log";
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                return new string[0][];
            }

            List<string[]> tmp = new List<string[]>();
            do
            {
                // Each row becomes six strings: ip, page name, acctid, day, empid, and acctid
                // again at index 5. A null day becomes the default DateTime's string.
                string[] tmp1 = new string[6];
                tmp1[0] = getString(reader, 0);
                tmp1[1] = getPageName(reader.GetInt16(1));
                tmp1[2] = reader.GetInt32(2).ToString();
                tmp1[3] = getDate(reader, 3).GetValueOrDefault().ToString();
                tmp1[4] = reader.GetInt32(4).ToString();
                tmp1[5] = reader.GetInt32(2).ToString();
                tmp.Add(tmp1);
            }
            while (reader.Read());
            reader.Close();

            return tmp.ToArray();
        }

        public List<Computer> getComps()
        {
            string query = "select ip,page,acctid,day,empid from comp_log";
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                // Returns null, not an empty list, when comp_log has no rows.
                return null;
            }

            List<Computer> tmp = null;
            do
            {
                Computer c = new Computer();
                c.name = getString(reader, 0);
                c.page = reader.GetInt16(1);
                c.acctid = reader.GetInt32(2);
                c.lastLoginDateTime = getDate(reader, 3);
                c.empid = reader.GetInt32(4);
                ValneVo.Add(ref tmp, c);
            }
            while (reader.Read());
            reader.Close();

            if (!ValneVo.NotNullOrEmpty(tmp))
                return null;

            // Each name is split on '_'. Leading segments with no lowercase letter are kept, the
            // first segment holding a lowercase letter ends the scan, and the kept part is
            // rejoined with '_' and uppercased. "OFFICE_PC1_john" becomes "OFFICE_PC1". "john_PC"
            // keeps nothing and stays unchanged.
            for (int i = 0; i < tmp.Count; ++i)
            {
                Computer c = tmp[i];
                if (string.IsNullOrEmpty(c.name))
                    continue;

                string[] split = c.name.Split('_');
                if (!NORMETOArray.NotNullOrEmpty(split))
                    continue;

                StringBuilder sb = new StringBuilder();
                for (int j = 0; j < split.Length; ++j)
                {
                    string s = split[j];
                    bool lower = false;
                    for (int k = 0; k < s.Length; ++k)
                    {
                        char c1 = s[k];
                        if (!char.IsLetter(c1))
                            continue;

                        if (char.IsLower(c1))
                            lower = true;
                    }

                    if (lower)
                        break;

                    if (j > 0)
                        sb.Append("_");

                    sb.Append(s);
                }

                if (1 > sb.Length)
                    continue;

                c.name = sb.ToString().ToUpper();
            }

            if (ValneVo.NotNullOrEmpty(tmp))
            {
                // Sorting groups equal names next to each other, and the backward walk keeps, for
                // each name, the entry that sorts last. Removing while walking from the end never
                // shifts entries not yet visited.
                ValneVo.Sort(ref tmp, Computer.CompareNameLastLoginDate());
                Computer prev = null;
                for (int i = tmp.Count - 1; 0 <= i; --i)
                {
                    Computer c = tmp[i];
                    bool notEqual = false;
                    if (null == prev)
                        notEqual = true;
                    else if (!prev.name.Equals(c.name))
                        notEqual = true;

                    if (notEqual)
                    {
                        prev = c;
                    }
                    else
                        tmp.RemoveAt(i);
                }
            }

            return tmp;
        }

        public bool diagCodeExists(DiagCode.diagType codeType, Code code)
        {
            // A null code is reported as missing. The id "-1" is accepted without querying.
            if (null == code)
                return false;
            if (code.id == "-1")
                return true;

            StringBuilder select = new StringBuilder("select diag from diag_code");
            // ICD-10 codes live in diag_code_icd10, and other types in diag_code.
            if (codeType == DiagCode.diagType.icd10)
                select.Append("_icd10");

            select.Append(" where code = " + validateStr(code.id) + " limit 1");

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(select.ToString());
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                return false;
            }

            // When found, this writes the stored description into the caller's Code.
            code.Description = reader.GetString(0);
            reader.Close();
            return true;
        }

        public List<DiagCode> getAllDiagCodes(DiagCode.diagType codeType, NORMETOAdmin.diagsearch dsearch, BackgroundWorker bw)
        {
            StringBuilder query = new StringBuilder("select code,diag,search,rslip,xml from diag_code");
            if (codeType == DiagCode.diagType.icd10)
                query.Append("_icd10");

            // Any value not listed is treated like all, with no filter. The search and rslip flags
            // narrow the list, and results are ordered by description.
            switch (dsearch)
            {
                case NORMETOAdmin.diagsearch.all:
                default:
                    break;
                case NORMETOAdmin.diagsearch.search_rslip:
                    query.Append(" where search=1 or rslip=1");
                    break;
                case NORMETOAdmin.diagsearch.rslip:
                    query.Append(" where rslip=1");
                    break;
                case NORMETOAdmin.diagsearch.search:
                    query.Append(" where search=1");
                    break;
            }
            query.Append(" order by diag");
            return runDiagQuery(codeType, query.ToString(), bw);
        }

        /// <summary>
        /// Always returns a list, empty when nothing matches. Each row reports progress with
        /// percentage 0 and the code as user state, so a non-null bw needs WorkerReportsProgress
        /// set. A cancellation request stops the loop early and returns the codes read so far.
        /// </summary>
        private List<DiagCode> runDiagQuery(DiagCode.diagType codeType, string query, BackgroundWorker bw = null)
        {
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
            List<DiagCode> diagCodes = new List<DiagCode>();

            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                return diagCodes;
            }

            do
            {
                DiagCode dc = new DiagCode(getString(reader, 0), getString(reader, 1), reader.GetInt16(2) == 1, reader.GetInt16(3) == 1, getString(reader, 4), codeType);
                diagCodes.Add(dc);
                if (null != bw)
                    bw.ReportProgress(0, dc.code);
            } while (reader.Read() && (null == bw || !bw.CancellationPending));
            reader.Close();
            return diagCodes;
        }

        public Employee[] getAllEmps(bool only_active)
        {
            StringBuilder query = new StringBuilder();
            query.Append("select empid,xml,active,last_login_datetime from employees");

            StringBuilder whereQuery = new StringBuilder();
            bool needAnd = false;
            if (only_active)
            {
                whereQuery.Append(" active=1");
                needAnd = true;
            }
            if (needAnd)
                whereQuery.Append(" and");
            // The api_user condition is always added, so the WHERE clause is never empty.
            // only_active=true gives " where active=1 and api_user < 1".
            whereQuery.Append(" api_user < 1");

            if (whereQuery.Length > 0)
                query.Append(" where").Append(whereQuery.ToString());

            query.Append(" order by empid asc");
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                return new Employee[0];
            }

            List<Employee> employees = new List<Employee>();
            if (null != reader)
            {
                do
                {
                    Employee e = new Employee(reader.GetInt32(0), getString(reader, 1), reader.GetInt16(2) == 1);
                    e.lastLoginDateTime = getDate(reader, 3);

                    employees.Add(e);
                } while (reader.Read());
                reader.Close();
            }
            // LINQ to Objects sorting is stable, so the later descending sort on doctor becomes
            // the primary order. Doctors come first, and each group stays ordered by last name.
            // The empid order from SQL is not kept.
            employees = employees.OrderBy(e => e.last).OrderByDescending(e => e.doctor).ToList();
            return employees.ToArray();
        }

        public Frame[] getAllFrames(bool getDeleted)
        {
            try
            {
                // Frames with frame_is_deleted set are included only when getDeleted is true.
                string query = "select cniframeid, quantity, upc, frame_is_deleted, xml from cniframes";
                if (!getDeleted)
                    query += " where frame_is_deleted = 0";

                DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query);
                if (reader == null || !reader.Read())
                {
                    DatabaseReader.close(reader);
                    return new Frame[0];
                }

                var frames = new List<Frame>();
                do
                {
                    // A row that getFrame cannot read is skipped and the rest are still returned.
                    // Any other failure yields an empty array.
                    try
                    {
                        Frame frame = getFrame(reader);
                        frame.itemType = InventoryItemType.Frame;
                        frames.Add(frame);
                    }
                    catch (Exception)
                    {
                    }
                }
                while (reader.Read());
                reader.Close();
                return frames.ToArray();
            }
            catch (Exception)
            {
            }
            return new Frame[0];
        }

        public int[] getAllFutureInvoices(DateTime? date)
        {
            // Strictly after date. Grouping gives each acctid once, and voided invoices and quotes
            // are excluded.
            StringBuilder query = new StringBuilder("select acctid from invoice where day>" + validateDate(date) + " and void_day is null and quote=0 group by acctid");
            AuditLog_RecordAction.add(0, true, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query.ToString(), NORMETOAdmin.DataActionType.Query);
            return getIntArrayFromQuery(query.ToString());
        }

        public Invoice[] getAllInsBalance(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            StringBuilder query = new StringBuilder("select invoiceid,acctid,day,void_day,pat_bal,ins_bal,xml,empid,locid,quote,optid,createdate from invoice where quote=0 and (void_day is null) and acctid=").Append(acctid).Append(" and ins_bal!=0");

            AuditLog_RecordAction.AddWrapper alAddWrapLocal;
            alAddWrapLocal = AuditLog_RecordAction.add(acctid, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query.ToString(), NORMETOAdmin.DataActionType.Query);

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (null == reader || !reader.Read())
            {
                DatabaseReader.close(reader);
                return new Invoice[0];
            }

            List<Invoice> invoices = new List<Invoice>();
            // bal is a running total of ins_balance in the order the rows arrive. Each time it
            // lands exactly on 0, the list is emptied and that row is dropped, so only invoices
            // after the last zero point are returned. For insurance balances 50, -50 and 30 in
            // that order, the first is added, the second brings bal to 0 and clears the list, and
            // the result holds only the third.
            long bal = 0;
            do
            {
                Invoice inv = getInvoice(reader);
                bal += inv.ins_balance;
                if (0 == bal)
                {
                    invoices.Clear();
                    continue;
                }
                invoices.Add(inv);
            } while (reader.Read());
            reader.Close();
            // The wrapper is passed out only when at least one invoice is returned.
            if (ValneVo.NotNullOrEmpty(invoices))
                alAddWrap = alAddWrapLocal;
            return invoices.ToArray();
        }
    }
}
