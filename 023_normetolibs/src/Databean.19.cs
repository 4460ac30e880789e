/*
 * Runs read-only SQL queries against the main database and turns the rows into domain objects:
 * insurance-balance patients, past-due invoices with their transactions and payments, reports,
 * inventory, appointment and contact lens logs, batch HCFA rows, billing codes, comments, company
 * data and logos. Most methods follow the same path. They build the query text, record audit
 * entries through AuditLog_RecordAction, call SqlHandler.MainDatabaseHandler().runQuery, and
 * return an empty result when the reader is null or has no first row. Otherwise they read every
 * row, close the reader, and pass the audit wrapper out only when rows were found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Linq;
using MySql.Data.MySqlClient;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// Queries are mostly patient independent
    /// </summary>
    public partial class DataBean
    {
        /// <summary>
        /// Returns every patient whose ins_balance is nonzero, sorted by last then first name, with
        /// each row turned into a Pat by getPatInfo. alAddWrap stays null unless at least one row
        /// was read and at least one account id was collected.
        /// </summary>
        public Pat[] getAllPatsWithInsBalance(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {// patient status, not appt status
            alAddWrap = null;
            StringBuilder query = new StringBuilder("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone, active,day=last_update,patient_address1,eppointid,balance,ins_balance,last_exam,locid from patients where ins_balance!=0");
            query.Append(" order by patient_last_name asc, patient_first_name asc");
            // The audit entry is created before the query runs and uses account 0. After reading,
            // it is filled in with the account ids that were actually returned.
            AuditLog_RecordAction.AddWrapper auditLogWrapper = AuditLog_RecordAction.add2(0, true, null, "patients", 0L, NORMETOAdmin.DataType.Patient, null, query.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            // The static DatabaseReader.close is used because data may be null at this point. The
            // caller gets an empty array, never null.
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return new Pat[0];
            }
            List<int> queriedAcctIDs = null;
            List<Pat> arL = new List<Pat>();
            // A do-while is needed because the Read in the check above already moved to the first
            // row; a plain while would skip that row.
            do
            {
                Pat pat = getPatInfo(data);
                arL.Add(pat);
                // queriedAcctIDs starts null and is passed by ref. The NotNullOrEmpty check below
                // decides whether any ids ended up in it.
                ValneVo.AddValue(ref queriedAcctIDs, pat.acctid);
            } while (data.Read());
            data.Close();
            // The log entry is changed from a single account to the list of account ids read, and
            // allPatients is cleared. Only then is it handed to the caller.
            if (arL.NotNullOrEmpty() && auditLogWrapper != null && auditLogWrapper.auditLog != null &&
                queriedAcctIDs.NotNullOrEmpty())
            {
                auditLogWrapper.auditLog.acctid = 0;
                auditLogWrapper.auditLog.acctidList = queriedAcctIDs;
                auditLogWrapper.auditLog.allPatients = false;
                alAddWrap = auditLogWrapper;
            }
            return arL.ToArray();
        }
        /// <summary>
        /// Uses the same ins_balance filter as getAllPatsWithInsBalance but builds full Patient
        /// objects from the column list given by getPatientStr. getPatients does the reading, sorts
        /// with CompareLastFirstMiddleName, and sets alAddWrap.
        /// </summary>
        public Patient[] getAllPatientsWithInsBalance(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {// patient status, not appt status
            alAddWrap = null;
            StringBuilder query = new StringBuilder("select ").Append(getPatientStr()).Append(" from patients where ins_balance!=0");
            return getPatients(query.ToString(), Patient.CompareLastFirstMiddleName(), out alAddWrap);
        }
        /// <summary>
        /// Returns a dictionary of patients with a balance with each corresponding invoice with trans and pays in order from most recent to oldest.
        /// Backgroundworker is included to be able to log each table queried in the creation of this dictionary.
        /// </summary>
        public Dictionary<int, List<Invoice>> getInsPastDueDictionary(BackgroundWorker bw, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // alAddWrapList stays null unless at least one stage collects account ids. The
            // dictionary is returned empty, never null, when no invoices match.
            alAddWrapList = null;
            Dictionary<int, List<Invoice>> dict = new Dictionary<int, List<Invoice>>();

            bw.ReportProgress(0, "Gathering Data");

            // Only non-void, non-quote invoices of patients with a nonzero ins_balance are
            // selected. Ordering by acctid first makes all invoices of one account arrive
            // together, which the grouping loop below depends on. Within an account, invoices run
            // newest day first.
            string query = "select i.invoiceid,i.acctid,i.day,i.void_day,i.pat_bal,i.ins_bal,i.xml,i.empid,i.locid,i.quote,i.optid,i.createdate from invoice as i, patients as p where i.acctid=p.acctid and i.void_day is null and i.quote=0 and p.ins_balance!=0 order by i.acctid,i.day desc, i.invoiceid desc";

            List<int> queriedInvoiceIDs = new List<int>();
            List<Invoice> queriedInvoices = new List<Invoice>();
            // -1 means no account has been seen yet, so the first row always starts a new group.
            int prevAcctID = -1;
            List<Invoice> invL = null;
            // The invoice wrapper is kept so that account ids can be attached to it later. The
            // patients entry is only recorded, because the join also reads that table.
            AuditLog_RecordAction.AddWrapper auditLogWrapper = AuditLog_RecordAction.add(0, true, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Invoice");
            AuditLog_RecordAction.add(0, true, null, "patients", 0L, NORMETOAdmin.DataType.Patient, query, NORMETOAdmin.DataActionType.Query);
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return dict; //Return empty list
            }
            List<int> queriedAcctIDs = null;
            do
            {
                Invoice inv = getInvoice(data);
                queriedInvoices.Add(inv);
                queriedInvoiceIDs.Add(inv.invoice);
                bw.ReportProgress(0, "Invoices [" + inv.acctid + "] " + inv.invoice);
                // A change of acctid starts a new list, which is added to the dictionary once. For
                // example, rows for accounts 5, 5, 9 give {5: [a, b], 9: [c]}. Because of the
                // ORDER BY, an account cannot reappear after another one, which keeps dict.Add
                // from getting a duplicate key.
                if (prevAcctID == inv.acctid)
                    invL.Add(inv);
                else
                {
                    prevAcctID = inv.acctid;
                    invL = new List<Invoice>();
                    invL.Add(inv);
                    dict.Add(inv.acctid, invL);
                    // Only positive account ids go into the audit list, although every account
                    // still gets a dictionary entry.
                    if (inv.acctid > 0)
                        ValneVo.Add(ref queriedAcctIDs, inv.acctid);
                }
            } while (data.Read());
            data.Close();
            if (auditLogWrapper != null && auditLogWrapper.auditLog != null && queriedAcctIDs.NotNullOrEmpty())
            {
                auditLogWrapper.auditLog.acctid = 0;
                auditLogWrapper.auditLog.acctidList = queriedAcctIDs;
                auditLogWrapper.auditLog.allPatients = false;
                ValneVo.Add(ref alAddWrapList, auditLogWrapper);
            }

            // Both lists are sorted by invoice id. With distinct ids, the position of an id in
            // queriedInvoiceIDs is then the position of its Invoice in queriedInvoices, and the
            // transaction and payment lookups below rely on that pairing.
            queriedInvoiceIDs = queriedInvoiceIDs.OrderBy(q => q).ToList();
            queriedInvoices = queriedInvoices.OrderBy(q => q.invoice).ToList();

            bw.ReportProgress(60, "Gathering Transactions");

            Invoice inv2 = null;
            List<string> invoiceIDLists = new List<string>();
            // The group key is the id's position divided by 500, so positions 0–499 form group 0,
            // 500–999 form group 1, and so on. For example, 1200 ids give batches of 500, 500 and
            // 200, which keeps each IN list bounded.
            IEnumerable<IGrouping<int, int>> queriedInvoiceIDsGroup = queriedInvoiceIDs.GroupBy(i => queriedInvoiceIDs.IndexOf(i) / 500);
            foreach (IGrouping<int, int> grp in queriedInvoiceIDsGroup)
            {
                string curInvoiceIDList = "";
                foreach (int invID in grp)
                {
                    // Builds the id text with a trailing comma that is trimmed next; ids 3, 7, 12
                    // become "3,7,12". A group is never empty, and this point is only reached
                    // after at least one invoice was read, so Remove always has a character to
                    // drop.
                    curInvoiceIDList += invID + ",";
                }
                curInvoiceIDList = curInvoiceIDList.Remove(curInvoiceIDList.Length - 1, 1);
                invoiceIDLists.Add(curInvoiceIDList);
            }
            foreach (string curInvoiceIDList in invoiceIDLists)
            {
                // Each batch reads the transactions of its invoices. Audit entries for trans_data,
                // invoice and patients are recorded once per batch.
                query = "SELECT transid,invoiceid,pat_bal,ins_bal,insid,bc,optiid,xml,type FROM trans_data WHERE invoiceid IN (" + curInvoiceIDList + ") order by invoiceid, transid";
                auditLogWrapper = AuditLog_RecordAction.add(0, true, null, "trans_data", 0L, NORMETOAdmin.DataType.TransactionData, query, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Transaction Data");
                AuditLog_RecordAction.add(0, true, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(0, true, null, "patients", 0L, NORMETOAdmin.DataType.Patient, query, NORMETOAdmin.DataActionType.Query);
                data = SqlHandler.MainDatabaseHandler().runQuery(query);
                // The account id list is reset for every batch. After the loop it holds the ids of
                // the last batch that ran.
                queriedAcctIDs = null;
                if (data == null || !data.Read())
                {
                    DatabaseReader.close(data);
                }
                else
                {
                    do
                    {
                        Trans t = getTransData(data);
                        // In a do-while, continue jumps to the while condition, so a voided
                        // transaction is skipped and reading moves on to the next row.
                        if (t.isVoid()) continue;

                        // Finds the owning invoice through the parallel sorted lists and copies
                        // the invoice's location onto the transaction.
                        inv2 = queriedInvoices[queriedInvoiceIDs.IndexOf(t.invoiceid)];
                        t.locid = inv2.locid;
                        inv2.trans.Add(t);
                        if (t.acctid > 0)
                            ValneVo.Add(ref queriedAcctIDs, t.acctid);
                    } while (data.Read());
                    data.Close();
                }
            }
            // Runs once after all batches, using the wrapper and id list that the last batch left
            // behind.
            if (auditLogWrapper != null && auditLogWrapper.auditLog != null && queriedAcctIDs.NotNullOrEmpty())
            {
                auditLogWrapper.auditLog.acctid = 0;
                auditLogWrapper.auditLog.acctidList = queriedAcctIDs;
                auditLogWrapper.auditLog.allPatients = false;
                ValneVo.Add(ref alAddWrapList, auditLogWrapper);
            }
            inv2 = null;

            bw.ReportProgress(70, "Gathering Payments");

            foreach (string curInvoiceIDList in invoiceIDLists)
            {
                // Payments are read with the same invoice id batches as transactions. Here an
                // empty batch continues before queriedAcctIDs is reset, so ids from an earlier
                // batch remain.
                query = "SELECT transid,invoiceid,day,pat_bal,ins_bal,insid,type,xml,locid,cashierid from trans_pay WHERE invoiceid IN (" + curInvoiceIDList + ") ORDER BY invoiceid, transid";
                auditLogWrapper = AuditLog_RecordAction.add(0, true, null, "trans_pay", 0L, NORMETOAdmin.DataType.TransactionPayment, query, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Transaction Payment");
                AuditLog_RecordAction.add(0, true, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(0, true, null, "patients", 0L, NORMETOAdmin.DataType.Patient, query, NORMETOAdmin.DataActionType.Query);
                data = SqlHandler.MainDatabaseHandler().runQuery(query);
                if (data == null || !data.Read())
                {
                    DatabaseReader.close(data);
                    continue;
                }
                queriedAcctIDs = null;
                do
                {
                    TransP tp = getTransP(data);
                    tp.removeExtraInfo(true); // No reason to waste memory with that info
                    // Same index lookup as for transactions. The invoice's location is stored as
                    // invoicelocid on the payment.
                    inv2 = queriedInvoices[queriedInvoiceIDs.IndexOf(tp.invoiceid)];
                    tp.invoicelocid = inv2.locid;
                    inv2.pays.Add(tp);
                    if (tp.acctid > 0)
                        ValneVo.Add(ref queriedAcctIDs, tp.acctid);
                } while (data.Read());
                data.Close();
            }
            // Attaches the account ids of the last payment batch that returned rows to that
            // batch's wrapper.
            if (auditLogWrapper != null && auditLogWrapper.auditLog != null && queriedAcctIDs.NotNullOrEmpty())
            {
                auditLogWrapper.auditLog.acctid = 0;
                auditLogWrapper.auditLog.acctidList = queriedAcctIDs;
                auditLogWrapper.auditLog.allPatients = false;
                ValneVo.Add(ref alAddWrapList, auditLogWrapper);
            }
            return dict;
        }
        /// <summary>
        /// Builds one Report per row of the reports table from repid, name and xml. Returns an
        /// empty array when there are none.
        /// </summary>
        public Report[] getAllReports()
        {
            string query = "select repid,name,xml from reports";
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return new Report[0];
            }
            List<Report> arL = new List<Report>();
            do
            {
                arL.Add(new Report(data.GetInt32(0), getString(data, 1), getString(data, 2)));
            } while (data.Read());
            data.Close();
            return arL.ToArray();
        }
        /// <summary>
        /// InventoryItemType.All reads every row. Any other value adds a filter on the type column
        /// using the enum's numeric value, (int)type.
        /// </summary>
        public InventoryClass[] getAllInventoryItems(InventoryItemType type)
        {
            string query = "select cniframeid, quantity, upc, xml, type from misc_inv";
            if (!type.Equals(InventoryItemType.All))
            {
                query = "" + query + " where type=" + (int)type + "";
            }
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return new InventoryClass[0];
            }
            // If an exception is thrown while rows are read, it is discarded. The reader is then
            // closed and an empty array is returned, so no partial list escapes.
            try
            {
                List<InventoryClass> arL = new List<InventoryClass>();
                do
                {
                    InventoryClass i = getInventoryClass(data);
                    // When Misc was requested, each item is marked Misc regardless of what
                    // getInventoryClass set.
                    if (type.Equals(InventoryItemType.Misc)) i.itemType = InventoryItemType.Misc;
                    arL.Add(i);
                } while (data.Read());
                data.Close();
                return arL.ToArray();
            }
            catch (Exception)
            { }
            DatabaseReader.close(data);
            return new InventoryClass[0];
        }
        /// <summary>
        /// Null or empty types means no type filter. Otherwise they become an IN list, so {2, 5}
        /// adds " and type in (2,5)". Rows come back oldest first by day and then dtime.
        /// </summary>
        public Frame_Log[] getApptLog(int fpid, out AuditLog_RecordAction.AddWrapper alAddWrap, int[] types = null)
        {
            alAddWrap = null;
            StringBuilder query = new StringBuilder("select fpid,acctid,day,dtime,type,notes,empid,logid from appt_log where fpid=").Append(fpid);
            if (types != null && types.Length > 0) query.Append(" and type in (").Append(String.Join(",", types)).Append(")");
            query.Append(" order by day,dtime");
            Frame_Log[] fl = getFrameLog(query.ToString());
            // The audit entry is created only when AuditLog_Status.auditLogIsEnabled() is true,
            // and only after the query has run. With no rows, alAddWrap stays null.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction.AddWrapper auditLogWrapper = AuditLog_RecordAction.add(0, true, null, "appt_log", 0L, NORMETOAdmin.DataType.AppointmentLog, query.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Appointment Log");
                if (fl.NotNullOrEmpty()) alAddWrap = auditLogWrapper;
            }
            return fl;
        }
        /// <summary>
        /// Reads the hcfa_data rows flagged batch=1, joined to their invoice to get empid, acctid
        /// and locid.
        /// </summary>
        public HCFA_data[] getBatchHCFA(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string query = "select h.invoiceid, h.insid, h.day, h.xml, h.batch, i.empid, i.acctid, i.locid from hcfa_data as h,invoice as i where h.batch=1 and h.invoiceid=i.invoiceid";
            AuditLog_RecordAction.AddWrapper auditLogWrapper = AuditLog_RecordAction.add(0, true, null, "hcfa_data", 0L, NORMETOAdmin.DataType.HcfaData, query, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "HCFA Data");
            AuditLog_RecordAction.add(0, true, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (data == null || !data.Read()) { DatabaseReader.close(data); return new HCFA_data[0]; }
            List<HCFA_data> batch = new List<HCFA_data>();
            do
            {
                // The constructor takes empid from column 5 and locid from column 7. acctid from
                // column 6 is set on the object afterwards. The batch column is a small integer,
                // and only 1 counts as true.
                HCFA_data h = new HCFA_data(data.GetInt32(0), data.GetInt32(1), getDate(data, 2), getString(data, 3), data.GetInt16(4) == 1, data.GetInt32(5), data.GetInt32(7));
                h.acctid = data.GetInt32(6);
                batch.Add(h);
            } while (data.Read());
            data.Close();
            if (batch.NotNullOrEmpty())
                alAddWrap = auditLogWrapper;
            return batch.ToArray();
        }
        /// <summary>
        /// Returns false for a null code. An id of "-1" returns true without any query. When a row
        /// is found, the billing description is also copied into code.Description, so this method
        /// has a side effect on its argument.
        /// </summary>
        public bool billCodeExists(Code code)
        {
            if (code == null) return false;
            if (code.id.Equals("-1")) return true; //This is a custom code and doesn't need to exist in the DB being queried
            string query = "select descr from billing where billid = " + validateStr(code.id) + " limit 1";
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return false;
            }
            code.Description = data.GetString(0);
            data.Close(); return true;
        }
        /// <summary>
        /// Maps the current row by position. The order must match the select lists in
        /// getBill(string) and getBills: billid at 0 through tax2 at 21, with diags (17) and quant
        /// (18) passed straight into the constructor. Flag columns are small integers, and only 1
        /// counts as true.
        /// </summary>
        public Billing getBill(DatabaseReader dr)
        {
            string billid = getString(dr, 0);
            string procid = getString(dr, 1);
            string descr = getString(dr, 2);
            short t_type = dr.GetInt16(3);
            short t_group = dr.GetInt16(4);
            int time = dr.GetInt32(5);
            bool taxable = dr.GetInt16(6) == 1;
            bool rslip = dr.GetInt16(7) == 1;
            string xml = getString(dr, 8);
            bool optician = dr.GetInt16(9) == 1;
            bool full_exam = dr.GetInt16(10) == 1;
            bool frame = dr.GetInt16(11) == 1;
            string place = getString(dr, 12);
            string type = getString(dr, 13);
            bool misc = dr.GetInt16(14) == 1;
            string footer = getString(dr, 15);
            bool mods = dr.GetInt16(16) == 1;
            bool deleted = dr.GetInt16(19) == 1;
            bool include_hl7 = dr.GetInt16(20) == 1;
            bool tax2 = dr.GetInt16(21) == 1;

            return new Billing(billid, procid, descr, t_type, taxable, rslip, time, xml, t_group, optician, full_exam, frame, misc, place, type, footer, mods, getString(dr, 17), dr.GetInt32(18), deleted, include_hl7, tax2);
        }
        /// <summary>
        /// Looks up a single billing row by id, with the id passed through validateStr. Returns
        /// null when no row matches.
        /// </summary>
        public Billing getBill(string billid)
        {
            string query = "select billid,procid,descr,t_type,t_group,time,taxable,rslip,xml,optician,full_exam,frame,place,type,misc,footer,modifiers,diags,quant,deleted,includehl7,tax2 from billing where billid=" + validateStr(billid);
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return null;
            }
            Billing bill = getBill(data);
            data.Close();
            return bill;
        }
        /// <summary>
        /// Returns the empid from a non-deleted appointment for the account on the given date,
        /// where the employee's xml contains "&lt;d&gt;1&lt;/d&gt;". Returns 0 when there is none.
        /// If several appointments match, the first row returned is used, and the query sets no
        /// order.
        /// </summary>
        public int getApptDoctorOnSchedule(int acctid, DateTime today)
        {
            string query = "select a.empid from appts as a,employees as e where a.acctid=" + acctid + " and a.mdate =" + validateDate(today) + " and a.deleted=0 and a.empid=e.empid and e.xml like '%<d>1</d>%'";
            AuditLog_RecordAction.add(acctid, null, "appts", 0L, NORMETOAdmin.DataType.Appointment, query, NORMETOAdmin.DataActionType.Query);
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return 0;
            }
            int empid = data.GetInt32(0);
            data.Close(); return empid;
        }
        /// <summary>
        /// When amaEnabled is explicitly false, the procid column is replaced by an empty string
        /// literal. This keeps procedure codes out of the result while leaving every later column
        /// in the position getBill expects. A null amaEnabled keeps procid.
        /// </summary>
        public Billing[] getBills(bool active_and_inactive)
        {
            string procField = "procid";
            if (NORMETOAdmin.amaEnabled != null && NORMETOAdmin.amaEnabled == false) procField = "''";
            string query = "select billid," + procField + ",descr,t_type,t_group,time,taxable,rslip,xml,optician,full_exam,frame,place,type,misc,footer,modifiers,diags,quant,deleted,includehl7,tax2 from billing";
            // With active_and_inactive false, only rows with deleted=0 are read.
            if (!active_and_inactive) query += " where deleted=0";
            query += " order by billid asc";
            return getBillQuery(query);
        }
        /// <summary>
        /// billname is placed in the SQL text as a billing column, and only transactions whose bill
        /// code has that column set to 1 are selected. Invoices must be non-void, non-quote and
        /// dated within d1..d2 inclusive. Columns 9–11 add the invoice date, account and location
        /// to each Trans.
        /// </summary>
        private Trans[] getBlankTrans(DateTime? d1, DateTime? d2, string billname, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string query = "select t.transid,t.invoiceid,t.pat_bal,t.ins_bal, t.insid,t.bc,t.optiid,t.xml,t.type,i.day,i.acctid,i.locid from trans_data as t, billing as b, invoice as i where t.bc=b.billid and b." + billname + "=1 and i.invoiceid=t.invoiceid and t.type!=1 and t.type!=3 and i.void_day is null and i.quote=0 and i.day>=" + validateDate(d1) + " and i.day<=" + validateDate(d2);
            AuditLog_RecordAction.AddWrapper auditLogWrapper = AuditLog_RecordAction.add(0, true, null, "trans_data", 0L, NORMETOAdmin.DataType.TransactionData, query, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Transaction Data");
            AuditLog_RecordAction.add(0, true, null, "invoice", 0L, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return new Trans[0];
            }
            List<Trans> le = new List<Trans>();
            List<int> queriedAcctIDs = null;
            do
            {
                Trans t = getTransData(data);
                t.invoicedt = getDate(data, 9);
                t.acctid = data.GetInt32(10);
                t.locid = data.GetInt32(11);
                le.Add(t);
                // Only positive account ids are collected for the audit entry that is returned
                // through alAddWrap.
                if (t.acctid > 0)
                    ValneVo.Add(ref queriedAcctIDs, t.acctid);
            } while (data.Read());
            data.Close();
            if (auditLogWrapper != null && auditLogWrapper.auditLog != null && queriedAcctIDs.NotNullOrEmpty())
            {
                auditLogWrapper.auditLog.acctid = 0;
                auditLogWrapper.auditLog.acctidList = queriedAcctIDs;
                auditLogWrapper.auditLog.allPatients = false;
                alAddWrap = auditLogWrapper;
            }
            return le.ToArray();
        }
        /// <summary>
        /// Never returns null. A null or DBNull value gives an empty array. A "text" column is
        /// converted to its UTF-8 bytes. Any other type is cast to byte[], and any exception also
        /// gives an empty array.
        /// </summary>
        public static byte[] getBlob(MySql.Data.MySqlClient.MySqlDataReader dr, int colnum)
        {
            try
            {
                if (dr[colnum] == null || Convert.IsDBNull(dr[colnum])) return new byte[0];
                if (String.Equals(dr.GetDataTypeName(colnum), "text"))
                {
                    return Encoding.UTF8.GetBytes(getString(dr, colnum));
                }
                return (byte[])dr[colnum];
            }
            catch (Exception)
            { }
            return new byte[0];
        }
        /// <summary>
        /// Overload for the wrapper reader; it delegates to its own getBlob.
        /// </summary>
        public static byte[] getBlob(DatabaseReader dr, int colnum)
        {
            return dr.getBlob(colnum);
        }
        /// <summary>
        /// Turns a bool into the character '1' or '0', for example so it can be written into query
        /// text.
        /// </summary>
        public static char getBool(bool val)
        {
            if (val) return '1';
            return '0';
        }
        /// <summary>
        /// A null man or "&lt;ALL&gt;" means no manufacturer filter. GROUP BY returns each
        /// collection once. "&lt;ALL&gt;" is put first only when includeAll is set and at least one
        /// row exists, and any exception gives an empty array.
        /// </summary>
        public string[] getCollectionFromUPCCD(string man, bool includeAll)
        {//includeAll indicates whether <All> is included in the return list
            try
            {
                string query = "SELECT collection FROM frameupccd";
                if (man != null && man != "<ALL>")
                    query = query + " WHERE man=" + validateStr(man);
                query += " GROUP BY collection";
                DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
                if (data == null || !data.Read())
                {
                    DatabaseReader.close(data);
                    return new string[0];
                }
                List<string> tNames = new List<string>();
                if (includeAll)
                {
                    tNames.Add("<ALL>");
                }
                do
                {
                    tNames.Add(getString(data, 0));
                } while (data.Read());
                data.Close();
                return tNames.ToArray();
            }
            catch (Exception)
            { return new string[0]; }
        }
        /// <summary>
        /// Reads the column order used by getComments: acctid, commentid, day, comment, type, xml.
        /// The constructor takes commentid before acctid.
        /// </summary>
        public Comment getComment(DatabaseReader dr)
        {
            int acctid = dr.GetInt32(0);
            int commentid = dr.GetInt32(1);
            DateTime? dt = getDate(dr, 2);
            string c = getString(dr, 3);
            char t = dr.GetChar(4);
            string xml = getString(dr, 5);
            return new Comment(commentid, acctid, dt, c, t, xml);
        }
        /// <summary>
        /// Each requested type becomes an OR term inside parentheses, so {'a', 'b'} adds " and
        /// (type='a' or type='b')". Results come newest first. alAddWrap is set only when at least
        /// one comment was read.
        /// </summary>
        public Comment[] getComments(int acctid, char[] types, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {//if types is either null or empty-- all types.
            alAddWrap = null;
            StringBuilder query = new StringBuilder("select acctid, commentid, day, comment, type, xml from comments where acctid=").Append(acctid);
            if (types != null && types.Length > 0)
            {
                query.Append(" and (");
                for (int i = 0; i < types.Length; i++)
                {
                    if (i != 0)
                    {
                        query.Append(" or ");
                    }
                    query.Append("type='").Append(types[i]).Append('\'');
                }
                query.Append(')');
            }
            query.Append(" order by day desc,commentid desc, comment desc");
            AuditLog_RecordAction.AddWrapper auditLogWrapper = AuditLog_RecordAction.add(acctid, null, "comments", 0L, NORMETOAdmin.DataType.Comment, query.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Comment");
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (data == null || !data.Read())
            {
                DatabaseReader.close(data);
                return new Comment[0];
            }
            List<Comment> c = new List<Comment>();
            do
            {
                c.Add(getComment(data));
            } while (data.Read());
            data.Close();
            if (c.NotNullOrEmpty()) alAddWrap = auditLogWrapper;
            return c.ToArray();
        }
        /// <summary>
        /// Each date bound is added only when it is given, and both are inclusive. LIMIT 1 is
        /// enough because only the existence of a row matters. An audit entry is recorded, but no
        /// wrapper is returned.
        /// </summary>
        public bool hasComments(int acctid, DateTime? sdate, DateTime? edate)
        {
            StringBuilder query = new StringBuilder("select acctid from comments where acctid=").Append(acctid);
            if (sdate != null) query.Append(" and day>=" + validateDate(sdate));
            if (edate != null) query.Append(" and day<=" + validateDate(edate));
            query.Append(" limit 1");
            AuditLog_RecordAction.add(acctid, null, "comments", 0L, NORMETOAdmin.DataType.Comment, query.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (data == null || !data.Read())
            { DatabaseReader.close(data); return false; }
            DatabaseReader.close(data); return true;
        }
        /// <summary>
        /// Reads the first row of the company table. If there is no row, or an exception is
        /// reported through Logger.MessageBoxShow, a Company built from fixed default values is
        /// returned instead, so the result is never null.
        /// </summary>
        public Company getComp()
        {//This will pick up the first record in the company table, we may need to check if this is the correct comp for us. 
            try
            {
                string query = "select comp_name, address, phone, password, taxid, medgroup,mpassword,over_disc,stax2,regemp,limemp,mastemp,log,security,hcfa_zero,xml,npi from company";//select * is not permissible because of txt fields
                DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
                if (data == null || !data.Read())
                {
                    DatabaseReader.close(data);
                }
                else
                {
                    string comp_name = getString(data, 0);
                    string address = getString(data, 1);
                    string phone = getString(data, 2);
                    string password = getString(data, 3);
                    string taxid = getString(data, 4);
                    string medgroup = getString(data, 5);
                    string mpassword = getString(data, 6);
                    int over_disc = data.GetInt32(7);
                    int andms = data.GetInt32(8);
                    string regemp = getString(data, 9);
                    string limemp = getString(data, 10);
                    string mastemp = getString(data, 11);
                    int log = data.GetInt16(12);
                    int security = data.GetInt16(13);
                    bool hcfa_zero = data.GetInt16(14) != 0;
                    string bribero = getString(data, 15);
                    string npi = getString(data, 16);
                    data.Close();
                    Company comp = new Company(comp_name, address, phone, password, taxid,
                        medgroup, mpassword, over_disc, andms, regemp, limemp, mastemp, 1, security, hcfa_zero, bribero, npi);
                    return comp;
                }
            }
            catch (Exception e)
            {
                Logger.MessageBoxShow("Error in getComp:" + e);
            }
            return new Company("", "", "", "Test1234", "",
                "", "Test1234", 20, 0, "", "", "", 1, 0, true, "", "");
        }
        /// <summary>
        /// Tries each value in {locid, 1} in turn. A value below 2 reads the company logo, and
        /// anything higher reads that location's logo. For example, locid 4 tries location 4 and
        /// falls back to the company if that logo is empty.
        /// </summary>
        public byte[] getCompLogo(int locid)
        {//1st attempt @ retrieving company logo will occur from company (comp logo is duplicated in normeto), 
            //If this fails, couldn't read or there's no logo, retrieve based on location
            //2nd check on locid to retrieve the logo for the specific location tied to the patient (which is tied to the invoice).
            //Top of reports will list the location of the owner of accounts being reported on account (all of them may use the same logo).
            int[] q = new int[] { locid, 1 };
            foreach (int i in q)
            {
                string query;
                if (i < 2) query = "select logo from company";
                else query = "select logo from locations where locid=" + i;
                DatabaseReader data = SqlHandler.MainDatabaseHandler().runQuery(query);
                // A null reader or missing row ends the search at once with null, without trying
                // the next source. Only an empty logo moves on to the next source.
                if (data == null || !data.Read()) { DatabaseReader.close(data); return null; }
                byte[] b = getBlob(data, 0);
                data.Close();
                if (b == null || b.Length == 0) continue;
                return b;
            }
            return null;
        }
        /// <summary>
        /// Joins each contact lens log row to its order by account and order id. It keeps log types
        /// 3 and 0 whose order date falls within sday..eday inclusive, and getFrameLog reads the
        /// rows.
        /// </summary>
        public Frame_Log[] getContactLog(DateTime? sday, DateTime? eday, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {//for display in activity reports
            alAddWrap = null;
            string query = "select f.fpid,f.acctid,f.day,f.dtime,f.type,f.notes,f.empid,f.logid from contorders as fp, cl_log as f where f.acctid=fp.acctid and f.fpid=fp.orderid and (f.type=3 or f.type=0) and fp.orderdt>=" + validateDate(sday) + " and fp.orderdt<=" + validateDate(eday);
            AuditLog_RecordAction.add(0, true, null, "contorders", 0L, NORMETOAdmin.DataType.ContactLensOrder, query, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper auditLogWrapper = AuditLog_RecordAction.add(0, true, null, "cl_log", 0L, NORMETOAdmin.DataType.ContactLensLog, query, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Contact Lens Log");
            Frame_Log[] fl = getFrameLog(query);
            if (fl.NotNullOrEmpty()) alAddWrap = auditLogWrapper;
            return fl;
        }
        /// <summary>
        /// Returns the log of a single contact lens order, checked against the account, oldest
        /// first. alAddWrap is set only when rows exist.
        /// </summary>
        public Frame_Log[] getContactLog(int fpid, int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string query = "select fpid,acctid,day,dtime,type,notes,empid,logid from cl_log where fpid=" + fpid + " and acctid=" + acctid + " order by day,dtime";
            AuditLog_RecordAction.AddWrapper auditLogWrapper = AuditLog_RecordAction.add(acctid, null, "cl_log", 0L, NORMETOAdmin.DataType.ContactLensLog, query, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Contact Lens Log");
            Frame_Log[] fl = getFrameLog(query);
            if (fl.NotNullOrEmpty()) alAddWrap = auditLogWrapper;
            return fl;
        }
        /// <summary>
        /// Contact lens transactions are the blank transactions whose bill code has the misc flag
        /// set.
        /// </summary>
        public Trans[] getContactTrans(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        { return getBlankTrans(d1, d2, "misc", out alAddWrap); }
    }
}
