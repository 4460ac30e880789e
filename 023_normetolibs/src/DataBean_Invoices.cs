/*
 * Reads invoice rows from the main database into Invoice objects: by id, by account list and date
 * range, by recent count, and as the last matching invoice. It also finds the last exam date and
 * loads the per-location invoice view settings. Every invoice query selects the same twelve
 * columns in the same order, so the shared private getInvoice can map any row, either at the
 * reader's current position or at an explicit row index. Most lookups also register an audit-log
 * query entry and hand it back through out parameters only when data was found. The bulk lookup
 * maps rows in parallel, can be cancelled through a BackgroundWorker, sorts the result, and can
 * attach transaction and payment data.
 */
namespace normeto.libs
{
    using normeto.opti.utilities;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public partial class DataBean
    {
        #region EXTRACT INVOICE DATA FROM RDR
        /// <summary>
        /// Maps one row of the twelve-column invoice select. The column order must match every
        /// select list below: 0 invoiceid, 1 acctid, 2 day, 3 void_day, 4 pat_bal, 5 ins_bal, 6
        /// xml, 7 empid, 8 locid, 9 quote, 10 optid, 11 createdate. With row null it reads the
        /// reader's current row; the parallel path passes a row index so that each iteration reads
        /// its own row.
        /// </summary>
        private Invoice getInvoice(DatabaseReader dr, int? row = null)
        {
            int invoice = dr.GetInt32(0, row);
            int acctid = dr.GetInt32(1, row);
            DateTime? day = getDate(dr, 2, row);
            DateTime? delDay = getDate(dr, 3, row);
            long pat_bal = dr.GetInt64(4, row);
            long ins_bal = dr.GetInt64(5, row);
            string xml_str = getString(dr, 6, row);
            // quote is stored as a small integer, and only the value 1 counts as a quote.
            bool quote = dr.GetInt16(9, row) == 1;
            int optid = dr.GetInt32(10, row);
            // Wrapping the non-nullable result means createDate always has a value, unlike day and
            // delDay.
            DateTime? createDate = new Nullable<DateTime>(getDateTime(dr, 11, row));
            Invoice inv = new Invoice(invoice, acctid, day, delDay, pat_bal, ins_bal, xml_str, dr.GetInt32(7, row),
                                      dr.GetInt32(8, row), quote, optid, createDate);
            return inv;
        }
        #endregion

        /// <summary>
        /// Loads one invoice by id with no filter on void_day or quote. The lookup is audited even
        /// when no row is found, with account 0 because the account is unknown then. Only a
        /// successful lookup returns the wrapper through alAddWrap, and only while the audit log is
        /// enabled.
        /// </summary>
        public Invoice getInvoice(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql = new StringBuilder().Append("select invoiceid,acctid,day,void_day,pat_bal,ins_bal,xml,empid,locid,quote,optid,createdate" +
                                                    " from invoice where invoiceid=").Append(invoiceid).ToString();
            DatabaseReader drInv = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if(drInv == null || !drInv.Read())
            {
                DatabaseReader.close(drInv);
                if(AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.add(0, invoiceid, "invoice", 0, NORMETOAdmin.DataType.Invoice, sql, NORMETOAdmin.DataActionType.Query);
                return null;
            }
            Invoice inv = getInvoice(drInv);
            drInv.Close();
            if(AuditLog_Status.auditLogIsEnabled())
                alAddWrap = AuditLog_RecordAction.add(inv.acctid, invoiceid, "invoice", 0, NORMETOAdmin.DataType.Invoice, sql, NORMETOAdmin.DataActionType.Query);
            return inv;
        }
        
        /// <summary>
        /// Same as the overload below with ignoreAuditLog false.
        /// </summary>
        public Invoice[] getInvoices(int[] acctid, bool dateEqualTo, DateTime? startDate, DateTime? endDate, bool add_trans, bool get_quotes, BackgroundWorker bw,
                                     out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            return getInvoices(acctid, dateEqualTo, startDate, endDate, add_trans, get_quotes, false, bw, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        /// <summary>
        /// Loads non-voided invoices, optionally limited to a set of accounts and a date range;
        /// quotes are excluded unless get_quotes is set, and dateEqualTo makes both date bounds
        /// inclusive. Rows are mapped in parallel and then sorted with
        /// NORMETOObject.CompareDateDayDescAndIdDesc. A cancellation request on bw, seen during
        /// mapping or between the later steps, or any exception, yields an empty array. When
        /// add_trans is set, addTransToInvoices attaches transactions and payments and fills the
        /// second and third out wrappers.
        /// </summary>
        public Invoice[] getInvoices(int[] acctid, bool dateEqualTo, DateTime? startDate, DateTime? endDate, bool add_trans, bool get_quotes, bool ignoreAuditLog, BackgroundWorker bw,
                                     out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            alAddWrapInv = null;
            alAddWrapInvTrans = null;
            alAddWrapInvTransP = null;
            try
            {
                StringBuilder sb = new StringBuilder().Append("select invoiceid,acctid,day,void_day,pat_bal,ins_bal,xml,empid,locid,quote,optid,createdate" +
                                                              " from invoice where void_day is null");
                StringBuilder sbExtra = new StringBuilder();
                // The base query already contains a where, so every appended condition begins with
                // " and".
                bool hasOther = true;
                if(NORMETOArray.NotNullOrEmpty(acctid))
                {
                    if(hasOther)
                        sbExtra.Append(" and");
                    // For example, acctid {3, 7} appends " and ( acctid in (3,7))".
                    sbExtra.Append(" ( acctid in (");
                    for(int i=0; i<acctid.Length; i++)
                    {
                        if(i!=0) sbExtra.Append(",");
                        sbExtra.Append(acctid[i]);
                    }
                    sbExtra.Append("))");
                    hasOther = true;
                }
                if(startDate != null)
                {
                    if(hasOther)
                        sbExtra.Append(" and");
                    sbExtra.Append(" day>");
                    // dateEqualTo turns > into >= here, and < into <= for the end date.
                    if(dateEqualTo) sbExtra.Append("=");
                    sbExtra.Append(validateDate(startDate));
                }
                if(endDate != null)
                {
                    if(hasOther)
                        sbExtra.Append(" and");
                    sbExtra.Append(" day<");
                    if(dateEqualTo) sbExtra.Append("=");
                    sbExtra.Append(validateDate(endDate));
                }
                if(!get_quotes)
                {
                    if(hasOther)
                        sbExtra.Append(" and");
                    sbExtra.Append(" quote=0");
                }
                // With no account list, no dates and get_quotes set, sbExtra stays empty and the
                // base query runs unfiltered.
                if(NORMETOStringBuilder.isReady(sbExtra, true))
                    sb.Append(sbExtra.ToString());
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // The audit entry is recorded before the query runs and is only handed back later,
                // once rows were read, with its account list narrowed to the accounts actually
                // found.
                if(!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
                {
                    List<int> acctidList = NORMETOArray.ToList(acctid, false);
                    // The third argument is true when no account list was given.
                    alAddWrap = AuditLog_RecordAction.add(0, acctidList, !ValneVo.NotNullOrEmpty(acctidList), null, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sb.ToString(), NORMETOAdmin.DataActionType.Query);
                    AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Invoices");
                }
                DatabaseReader drInv = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                if(drInv == null || !drInv.Read())
                {
                    DatabaseReader.close(drInv);
                    goto Error;
                }
                // A null value leaves Parallel.For at its default; the same setting is passed to
                // the sort below.
                int? MaxDegreeOfParallelism = NORMETOAdmin.Admin.MaxDegreeOfParallelism;
                ConcurrentBag<Invoice> invBag = new ConcurrentBag<Invoice>();
                var acctidList2 = new List_ThreadSafe<int>();
                // Mapping iterates over drInv.dt row indices rather than advancing the reader.
                // When dt is null or empty, nothing is mapped and the sort below returns an empty
                // array.
                if(EvvoNixTable.NotNullOrEmpty(drInv.dt))
                {
                    // lockObj and sw exist only when bw is given, so every use below is guarded by
                    // bw != null.
                    object lockObj = null;
                    Stopwatch sw = null;
                    if(bw != null)
                    {
                        lockObj = new object();
                        sw = new Stopwatch();
                        sw.Start();
                    }
                    var cancellationTokenSource = new CancellationTokenSource();
                    ParallelOptions po = new ParallelOptions
                    {
                        CancellationToken = cancellationTokenSource.Token
                    };
                    if(MaxDegreeOfParallelism != null)
                        po.MaxDegreeOfParallelism = MaxDegreeOfParallelism.Value;
                    try
                    {
                        // ConcurrentBag and List_ThreadSafe let all iterations add results
                        // concurrently. The bag's order is arbitrary, which is why the list is
                        // sorted afterwards.
                        Parallel.For(0, drInv.dt.Rows.Count, po, (row) =>
                        {
                            Invoice inv = getInvoice(drInv, row);
                            invBag.Add(inv);
                            // Only positive account ids are collected, kept sorted by
                            // insertSorted. This list later replaces the audit entry's account
                            // list.
                            if(inv.acctid > 0)
                                acctidList2.insertSorted(inv.acctid, NORMETOInt.CompareNormal());
                            // Cancellation is polled about once per second. The unlocked check
                            // skips most iterations, and the second check inside the lock keeps
                            // threads that passed it together from polling twice. Calling Cancel
                            // makes Parallel.For throw OperationCanceledException, which is caught
                            // below.
                            if(bw != null && sw.ElapsedMilliseconds > 1000)
                            {
                                lock(lockObj)
                                {
                                    if(sw.ElapsedMilliseconds > 1000)
                                    {
                                        if(bw.CancellationPending)
                                        {
                                            cancellationTokenSource.Cancel();
                                            // Reset stops the stopwatch at zero, so no thread
                                            // polls again after cancelling.
                                            sw.Reset();
                                        }
                                        else
                                            sw.Restart();
                                    }
                                }
                            }
                        });
                    }
                    catch(OperationCanceledException)
                    {
                        goto Error;
                    }
                    if(bw != null) sw.Stop();
                }
                drInv.Close();
                // A cancel requested after the last poll still discards the results here.
                if(bw != null && bw.CancellationPending)
                    goto Error;
                List<Invoice> invList = invBag.ToList();
                var p = new ValneVo.Parallel<Invoice>();
                invList = p.Sort(invList, NORMETOObject.CompareDateDayDescAndIdDesc(), null, MaxDegreeOfParallelism);
                Invoice[] invArr = invList.ToArray();
                // The wrapper is returned only when at least one positive account id was read. Its
                // account fields are overwritten so the entry names exactly those accounts instead
                // of all patients.
                if(!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled() && alAddWrap != null && alAddWrap.auditLog != null && acctidList2.Count > 0)
                {
                    alAddWrap.auditLog.acctid = 0;
                    alAddWrap.auditLog.acctidList = acctidList2.List;
                    alAddWrap.auditLog.allPatients = false;
                    alAddWrapInv = alAddWrap;
                }
                if(bw != null && bw.CancellationPending)
                    goto Error;
                // Transactions are attached after sorting, to the same array that is returned.
                if(add_trans)
                    addTransToInvoices(invArr, ignoreAuditLog, bw, out alAddWrapInvTrans, out alAddWrapInvTransP, null);
                if(bw != null && bw.CancellationPending)
                    goto Error;
                return invArr;
            }
            catch(Exception) {}
            // Reached on an empty result, on cancellation, and after any caught exception.
            Error:
            return new Invoice[0];
        }

        /// <summary>
        /// A missing row yields a view with empty strings for the given location rather than null.
        /// </summary>
        public Invoice_View getInvoiceView(int locid)
        {
            string sql = "select left_box,right_box,header,footer,xml,locid from invoice_view where locid=" + locid;
            DatabaseReader drInvView = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if(drInvView == null || !drInvView.Read())
            {
                DatabaseReader.close(drInvView);
                return new Invoice_View(locid, "", "", "", "", "");
            }
            string left = getString(drInvView, 0);
            string right = getString(drInvView, 1);
            string header = getString(drInvView, 2);
            string footer = getString(drInvView, 3);
            string xml = getString(drInvView, 4);
            drInvView.Close();
            return new Invoice_View(locid, left, right, footer, header, xml);
        }
        
        /// <summary>
        /// With no rows, a single empty view for location 1 is returned; otherwise the do-while
        /// adds one view per row. Either way, callers get at least one element.
        /// </summary>
        public Invoice_View[] getInvoiceViews()
        {
            string sql = "select left_box,right_box,header,footer,xml,locid from invoice_view";
            DatabaseReader drInvView = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if(drInvView == null || !drInvView.Read())
            {
                DatabaseReader.close(drInvView);
                return new Invoice_View[] { new Invoice_View(1, "", "", "", "", "") };
            }
            List<Invoice_View> viewList = new List<Invoice_View>();
            do
            {
                string left = getString(drInvView, 0);
                string right = getString(drInvView, 1);
                string header = getString(drInvView, 2);
                string footer = getString(drInvView, 3);
                string xml = getString(drInvView, 4);
                int locid = drInvView.GetInt32(5);
                viewList.Add(new Invoice_View(locid, left, right, footer, header, xml));
            }
            while(drInvView.Read());
            drInvView.Close();
            return viewList.ToArray();
        }

        /// <summary>
        /// Loads the invoice, then its transactions and payments. alAddWrap is reused as the out
        /// target for all three calls, and each wrapper joins alAddWrapList right after its own
        /// call, only when that lookup produced data. When the invoice is missing, both the result
        /// and the list are null.
        /// </summary>
        public Invoice getInvoiceWithTrans(int invoiceid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            Invoice inv = getInvoice(invoiceid, out alAddWrap);
            if(inv != null)
            {
                ValneVo.Add(ref alAddWrapList,alAddWrap);
                inv.trans = getTransData(invoiceid, out alAddWrap);
                if(ValneVo.NotNullOrEmpty(inv.trans))
                    ValneVo.Add(ref alAddWrapList, alAddWrap);
                inv.pays = getTransP(invoiceid, out alAddWrap);
                if(ValneVo.NotNullOrEmpty(inv.pays))
                    ValneVo.Add(ref alAddWrapList, alAddWrap);
            }
            return inv;
        }

        /// <summary>
        /// Loads non-voided, non-quote invoices with day between dt1 and dt2 inclusive. The audit
        /// entry is recorded before the query, with account 0 and the flag argument true, and is
        /// returned only when rows were found.
        /// </summary>
        public Invoice[] getInvs(DateTime? dt1, DateTime? dt2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            try
            {
                string sql = new StringBuilder().Append("select invoiceid,acctid,day,void_day,pat_bal,ins_bal,xml,empid,locid,quote,optid,createdate" +
                                                        " from invoice where day>=").Append(validateDate(dt1)).Append(" and day<=")
                                                                                        .Append(validateDate(dt2)).Append(" and void_day is null and quote=0").ToString();
                AuditLog_RecordAction.AddWrapper alAddWrapAccts = AuditLog_RecordAction.add(0, true, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sql, NORMETOAdmin.DataActionType.Query);
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
                if(dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    goto Error;
                }
                List<Invoice> invList = new List<Invoice>();
                do
                {
                    Invoice inv = getInvoice(dr);
                    invList.Add(inv);
                }
                while(dr.Read());
                dr.Close();
                // The do-while guarantees at least one element here, so the wrapper is returned
                // whenever rows were read.
                if(ValneVo.NotNullOrEmpty(invList))
                    alAddWrap = alAddWrapAccts;
                return invList.ToArray();
			}
			catch(Exception) {}
            Error:
			return new Invoice[0];
        }

        /// <summary>
        /// numinv chooses the window around d. A negative value returns the -numinv earliest
        /// invoices after d, ascending by id. A non-negative value with d returns the numinv latest
        /// invoices on or before d, descending by id. Without d, it returns the first numinv
        /// invoices, ascending. Each returned invoice then gets its own transaction and payment
        /// queries.
        /// </summary>
        public Invoice[] getLastInvoiceNum(int acctid, DateTime? d, int numinv, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            StringBuilder sb = new StringBuilder();
            sb.Append("select invoiceid,acctid,day,void_day,pat_bal,ins_bal,xml,empid,locid,quote,optid,createdate");
            sb.Append(" from invoice where acctid=").Append(acctid).Append(" and void_day is null and quote=0 and day");
            // For example, numinv -3 with d gives "day>d order by invoiceid asc limit 3", while
            // numinv 3 gives "day<=d order by invoiceid desc limit 3".
            if(numinv<0)
                sb.Append(">").Append(validateDate(d)).Append(" order by invoiceid asc limit ").Append(-numinv);
            else if(d != null)
                sb.Append("<=").Append(validateDate(d)).Append(" order by invoiceid desc limit ").Append(numinv);
            else
                sb.Append(" order by invoiceid asc limit ").Append(numinv);
            // The entry is created before the query but joins alAddWrapList only when rows were
            // found.
            AuditLog_RecordAction.AddWrapper alAddWrap = AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sb.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Invoices");
            DatabaseReader drInv = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if(drInv == null || !drInv.Read())
            {
                DatabaseReader.close(drInv);
                return new Invoice[0];
            }
            List<Invoice> invList = new List<Invoice>();
            do
            {
                Invoice inv = getInvoice(drInv);
                invList.Add(inv);
            }
            while(drInv.Read());
            drInv.Close();
            Invoice[] invArr = invList.ToArray();
            if(NORMETOArray.NotNullOrEmpty(invArr))
                ValneVo.Add(ref alAddWrapList, alAddWrap);
            // alAddWrap is reused for every lookup, and a wrapper is added only when its lookup
            // returned data.
            for(int i=0; i<invArr.Length; i++)
            {
                invArr[i].trans = getTransData(invArr[i].invoice, out alAddWrap);
                if(ValneVo.NotNullOrEmpty(invArr[i].trans))
                    ValneVo.Add(ref alAddWrapList, alAddWrap);
                invArr[i].pays = getTransP(invArr[i].invoice, out alAddWrap);
                if(ValneVo.NotNullOrEmpty(invArr[i].pays))
                    ValneVo.Add(ref alAddWrapList, alAddWrap);
            }
            return invArr;
        }
        
        /// <summary>
        /// Finds the day of the newest non-voided, non-quote invoice of the account that has a
        /// transaction of type 0, 2 or 5 whose billing row has full_exam=1. Two audit entries are
        /// recorded, for invoice and for trans_data, but only the invoice one is returned, and only
        /// when a row was found.
        /// </summary>
        public DateTime? getLastExamDate(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql = new StringBuilder().Append("select i.day from invoice as i, trans_data as t, billing as b where i.acctid=").Append(acctid).Append(""+
                                                    " and t.bc=b.billid and b.full_exam=1 and i.invoiceid=t.invoiceid and i.void_day is null and i.quote=0"+
                                                    " and (t.type=0 or t.type=2 or t.type=5) order by i.day desc limit 1").ToString();
            AuditLog_RecordAction.AddWrapper alAddWrap_exam = AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sql, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap_exam, "last exam date from Invoice");
            AuditLog_RecordAction.add(acctid, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionData, sql, NORMETOAdmin.DataActionType.Query);
            DatabaseReader drExam = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if(drExam == null || !drExam.Read())
            {
                DatabaseReader.close(drExam);
                return null;
            }
            DateTime? d = getDate(drExam, 0);
            drExam.Close();
            alAddWrap = alAddWrap_exam;
            return d;
        }

        /// <summary>
        /// Returns the invoice with the highest id for the account that is neither voided nor a
        /// quote. It can optionally require a transaction with one of withBillCodes, and a day on
        /// or before priorToDate. A null or empty withBillCodes drops both the trans_data join and
        /// its condition.
        /// </summary>
        public Invoice getLastInvoice(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap, string[] withBillCodes, DateTime? priorToDate)
        {
            alAddWrap = null;
            StringBuilder sb = new StringBuilder();
            sb.Append("select i.invoiceid,i.acctid,i.day,i.void_day,i.pat_bal,i.ins_bal,i.xml,i.empid,i.locid,i.quote,i.optid,i.createdate");
            sb.Append(" from invoice as i");
            if(withBillCodes != null && withBillCodes.Length != 0)
                sb.Append(", trans_data as td");
            sb.Append(" where i.acctid=").Append(acctid).Append(" and i.void_day is null and i.quote=0");
            if(withBillCodes != null && withBillCodes.Length != 0)
            {
                // The join can repeat an invoice once per matching transaction; the limit 1 below
                // keeps a single row.
                sb.Append(" and td.invoiceid=i.invoiceid and td.bc in (");
                for(int i=0; i<withBillCodes.Length; i++)
                {
                    if(i!=0) sb.Append(',');
                    sb.Append(validateStr(withBillCodes[i]));
                }
                sb.Append(")");
            }
            if(priorToDate != null)
                sb.Append(" and i.day<=" + validateDate(priorToDate));
            sb.Append(" order by i.invoiceid desc limit 1");
            AuditLog_RecordAction.AddWrapper alAddWrap_inv = AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sb.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader drInv = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if(drInv == null || !drInv.Read())
            {
                DatabaseReader.close(drInv);
                return null;
            }
            Invoice inv = getInvoice(drInv);
            drInv.Close();
            alAddWrap = alAddWrap_inv;
            return inv;
        }
    }
}
