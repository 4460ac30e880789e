/*
 * Loads invoice, transaction, payment, recall, machine and patient records from the main database
 * for the partial DataBean class. Each method builds its SQL as a string from the caller's
 * filters, runs it through SqlHandler.MainDatabaseHandler, and turns rows into entities with row
 * readers such as getInvoice, getTransData, getTransP and getPatInfo2. Most methods first register
 * an audit log entry through AuditLog_RecordAction. They hand that wrapper back in an out
 * parameter only when rows were loaded, often after narrowing it to the account ids that appeared.
 * getAllInvoices runs three queries in order: invoices, then transaction lines, then payments,
 * attaching the last two to the id-sorted invoice list with Parallel.For. It can report progress
 * to a BackgroundWorker and stop when the worker is cancelled.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using normeto.opti.utilities;
using MySql.Data.MySqlClient;

namespace normeto.libs
{
    /// <summary>
    /// This class holds functions generated mainly for Bean purposes, i.e. queries.  It was
    /// generated during the transition from List-based entity classes (Data classes) to NORMETOObject-based classes.
    /// </summary>
    public partial class DataBean
    {
        /// <summary>
        /// Returns an array of all invoices, based on range criteria provided.  Null criteria excludes entity.
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <param name="get_voids"></param>
        /// <param name="bw">Optional background worker to report the loading progress when exceeding 1 second</param>
        public Invoice[] getAllInvoices(DateTime? d1, DateTime? d2, bool get_voids, BackgroundWorker bw, bool includePaymentsAfterDate, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapTrans, out AuditLog_RecordAction.AddWrapper alAddWrapTransP, int[] excludeInv)
        {
            // All three out wrappers start null. Each stays null on every early return, and also
            // when its phase loads no rows tied to a positive account id.
            alAddWrapInv = (AuditLog_RecordAction.AddWrapper)null;
            alAddWrapTrans = (AuditLog_RecordAction.AddWrapper)null;
            alAddWrapTransP = (AuditLog_RecordAction.AddWrapper)null;

            /*
             * Get invoices
             */

            StringBuilder sb = new StringBuilder("select invoiceid,acctid,day,void_day,pat_bal,ins_bal,xml,empid,locid,quote,optid,createdate from invoice where quote=0");
            // Both date bounds are inclusive and optional; a null bound leaves that side open.
            // Quotes are always left out by the quote=0 in the base query.
            if (d1 != null)
                sb.Append(" and day>=").Append(validateDate(d1));
            if (d2 != null)
                sb.Append(" and day<=").Append(validateDate(d2));
            // When voids are not wanted, only invoices without a void day are kept.
            if (!get_voids)
                sb.Append(" and void_day is NULL");
            // A null or empty excludeInv adds no clause. Example: {3, 8} appends "and invoiceid
            // not in (3,8)".
            if (excludeInv != null && excludeInv.Length > 0)
                sb.Append(" and invoiceid not in (" + string.Join(",",excludeInv) + ")");

            // The query is registered in the audit log before it runs. The wrapper reaches the
            // caller through alAddWrapInv only if the loaded invoices carry account ids.
            AuditLog_RecordAction.AddWrapper alAddWrap1 = AuditLog_RecordAction.add(0, true, new long?(), "invoice", 0L, NORMETOAdmin.DataType.Invoice, sb.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap1, "Invoice");
            DatabaseReader databaseReader = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());

            // No reader or no first row means no invoices, so an empty array is returned and the
            // transaction and payment queries never run.
            if (databaseReader == null || !databaseReader.Read())
            {
                DatabaseReader.close(databaseReader);
                return new Invoice[0];
            }
            else
            {
                // The admin setting caps the threads of every Parallel.For here and of the sort
                // below; null keeps the library default.
                int? maxThreads = NORMETOAdmin.Admin.MaxDegreeOfParallelism;
                // Concurrent bags collect results from parallel iterations, so their order depends
                // on thread timing; that is why the invoices are sorted afterwards.
                ConcurrentBag<Invoice> invBag = new ConcurrentBag<Invoice>();
                ConcurrentBag<int> acctidBag = new ConcurrentBag<int>();
                if (EvvoNixTable.NotNullOrEmpty((DataTable)databaseReader.dt))
                {
                    // count, lockObj and sw are shared by all loop threads. The lock and stopwatch
                    // exist only when a BackgroundWorker is given, so each use of them is behind a
                    // bw != null check.
                    long count = 0;
                    object lockObj = null;
                    Stopwatch sw = null;

                    if (bw != null)
                    {
                        lockObj = new object();
                        sw = new Stopwatch();
                        sw.Start();
                    }

                    // Cancelling this token makes Parallel.For stop scheduling rows and throw
                    // OperationCanceledException, which the catch below turns into an empty
                    // result.
                    CancellationTokenSource tokenSource = new CancellationTokenSource();
                    var parallelOptions = new ParallelOptions()
                    {
                        CancellationToken = tokenSource.Token
                    };

                    if (maxThreads != null) parallelOptions.MaxDegreeOfParallelism = maxThreads.Value;

                    try
                    {
                        // Each iteration reads one row of the buffered table by index, so rows are
                        // converted independently and in no fixed order.
                        Parallel.For(0, databaseReader.dt.Rows.Count, parallelOptions, row => 
                        {
                            // The notes are read out of the xml before xml is set to null, then
                            // stored back. Each returned invoice therefore keeps its notes while
                            // its xml field is left null.
                            Invoice inv = getInvoice(databaseReader, row);
                            string notes = inv.getNotes();
                            inv.xml = null;
                            inv.setNotes(notes);
                            invBag.Add(inv);

                            // Only positive account ids go into the audit list. An id is added
                            // once per invoice, so it can repeat.
                            if (inv.acctid > 0)
                                acctidBag.Add(inv.acctid);

                            // Interlocked keeps the shared row count exact across threads for the
                            // progress percentage.
                            Interlocked.Increment(ref count);

                            // The unlocked time check is cheap and lets most rows skip the lock.
                            // The second check inside the lock means only one thread reports per
                            // elapsed second, because that thread restarts the stopwatch.
                            if (bw != null && sw.ElapsedMilliseconds > 1000)
                            {
                                lock (lockObj)
                                {
                                    // Invoices take progress 0 to 20. With 250 of 1000 rows
                                    // counted, the report is 20*250/1000 = 5.
                                    if (sw.ElapsedMilliseconds > 1000)
                                    {
                                        // On cancellation the token is cancelled and the stopwatch
                                        // is reset to zero and stopped. Other threads then fail
                                        // the elapsed-time test and do not enter this block while
                                        // Parallel.For winds down.
                                        if (bw.CancellationPending)
                                        {
                                            tokenSource.Cancel();
                                            sw.Reset();
                                            return;
                                        }

                                        //invoice loading = 20% of total
                                        bw.ReportProgress((int)(20 * Interlocked.Read(ref count) / databaseReader.dt.Rows.Count));

                                        sw.Restart();
                                    }
                                }
                            }
                        });
                    }
                    catch(OperationCanceledException exc)
                    {
                        // A cancelled invoice load returns an empty array, with every out wrapper
                        // still null.
                        return new Invoice[0];
                    }

                    if (bw != null)
                        sw.Stop();
                }

                // The reader is closed once the loop is done, before the variable is reused for
                // the next query.
                databaseReader.Close();

                // A cancellation requested after the last in-loop check still stops the load here.
                if (bw != null && bw.CancellationPending)
                    return new Invoice[0];

                List<Invoice> invList = invBag.ToList();
                // The sort by id is needed: the transaction and payment phases find each row's
                // invoice by searching this list with the same CompareId comparer.
                invList = new ValneVo.Parallel<Invoice>().Sort(invList, NORMETOObject.CompareId(), null, maxThreads);

                // The audit entry is narrowed from all patients to the account ids actually
                // loaded, and only then handed out through alAddWrapInv.
                if (alAddWrap1 != null && alAddWrap1.auditLog != null && acctidBag.Count > 0)
                {
                    alAddWrap1.auditLog.acctid = 0;
                    alAddWrap1.auditLog.acctidList = acctidBag.ToList();
                    alAddWrap1.auditLog.allPatients = false;
                    alAddWrapInv = alAddWrap1;
                }

                /*
                 * Get Trans
                 */

                if(bw != null)
                {
                    // Invoices count as the first 20 percent of progress.
                    bw.ReportProgress(20);
                    if(bw.CancellationPending)
                        return new Invoice[0];
                }
                
                // Transaction lines are selected through a join on invoice. The date, quote and
                // void filters therefore apply to the invoice day and invoice state, not to
                // anything on the line.
                sb = new StringBuilder("select t.transid, t.invoiceid, t.pat_bal, t.ins_bal, t.insid, t.bc, t.optiid, t.xml, t.type from trans_data as t, invoice as i where t.invoiceid=i.invoiceid and i.quote=0");
                if (d1 != null) sb.Append(" and i.day>=").Append(validateDate(d1));
                if (d2 != null) sb.Append(" and i.day<=").Append(validateDate(d2));
                // With voids excluded, only lines of type 0, 2 or 5 are loaded; with voids
                // included, lines of every type are.
                if (!get_voids) sb.Append(" and i.void_day is NULL and (t.type=0 or t.type=2 or t.type=5)");
                sb.Append(" order by invoiceid");

                alAddWrap1 = AuditLog_RecordAction.add(0, true, new long?(), "trans_data", 0L, NORMETOAdmin.DataType.TransactionData, sb.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(alAddWrap1, "Transaction Data");

                // Besides the trans_data entry above, a second audit entry records the same query
                // against the invoice table; its wrapper is not kept.
                AuditLog_RecordAction.add(0, true, new long?(), "invoice", 0L, NORMETOAdmin.DataType.Invoice, sb.ToString(), NORMETOAdmin.DataActionType.Query);
                databaseReader = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                // The account bag is replaced, so this phase's audit entry lists only accounts
                // whose invoices received transaction lines.
                acctidBag = new ConcurrentBag<int>();

                // A failed or empty query skips attachment, so no lines are added to any invoice
                // in this phase.
                if (databaseReader != null && databaseReader.Read())
                {
                    if (EvvoNixTable.NotNullOrEmpty((DataTable)databaseReader.dt))
                    {
                        long count = 0;
                        object lockObj = null;
                        Stopwatch sw = null;

                        if (bw != null)
                        {
                            lockObj = new object();
                            sw = new Stopwatch();
                            sw.Start();
                        }

                        CancellationTokenSource tokenSource = new CancellationTokenSource();
                        var parallelOptions = new ParallelOptions()
                        {
                            CancellationToken = tokenSource.Token
                        };

                        if (maxThreads != null) parallelOptions.MaxDegreeOfParallelism = maxThreads.Value;

                        try
                        {
                            Parallel.For(0, databaseReader.dt.Rows.Count, parallelOptions, row =>
                            {
                                Trans trans = getTransData(databaseReader, row);

                                // A bare Invoice carrying only the id acts as the search key for
                                // the id comparer.
                                Invoice inv = new Invoice();
                                inv.invoice = trans.invoiceid;

                                Invoice invMatch = ValneVo.SearchList_GetFirstMatching<Invoice>(inv, invList, NORMETOObject.CompareId());

                                // A line whose invoice is not in the list is read and then
                                // dropped. This happens, for example, when its invoice was left
                                // out through excludeInv.
                                if (invMatch != null)
                                {
                                    // Several threads can reach the same invoice, so its trans
                                    // list is locked while adding. The order of lines within an
                                    // invoice depends on thread timing.
                                    lock (invMatch.trans)
                                    {
                                        invMatch.trans.Add(trans);
                                    }

                                    if (invMatch.acctid > 0)
                                        acctidBag.Add(invMatch.acctid);                                    
                                }

                                Interlocked.Increment(ref count);

                                if (bw != null && sw.ElapsedMilliseconds > 1000)
                                {
                                    lock (lockObj)
                                    {
                                        // Transaction lines take progress 20 to 60. With 500 of
                                        // 1000 rows counted, the report is 20 + 40*500/1000 = 40.
                                        if (sw.ElapsedMilliseconds > 1000)
                                        {
                                            if (bw.CancellationPending)
                                            {
                                                tokenSource.Cancel();
                                                sw.Reset();
                                                return;
                                            }

                                            //trans loading = 40% of total
                                            bw.ReportProgress((int)(20 + 40 * Interlocked.Read(ref count) / databaseReader.dt.Rows.Count));

                                            sw.Restart();
                                        }
                                    }
                                }
                            });
                        }
                        catch (OperationCanceledException exc)
                        {
                            // Cancelling during this phase discards the invoices already built and
                            // returns an empty array.
                            return new Invoice[0];
                        }

                        if (bw != null)
                            sw.Stop();
                    }                    
                }

                // The static close is called even when the query returned no reader.
                DatabaseReader.close(databaseReader);

                if (bw != null && bw.CancellationPending)
                    return new Invoice[0];

                // The narrowing matches the invoice phase but uses this phase's account list, and
                // the entry is handed out through alAddWrapTrans.
                if (alAddWrap1 != null && alAddWrap1.auditLog != null && acctidBag.Count > 0)
                {
                    alAddWrap1.auditLog.acctid = 0;
                    alAddWrap1.auditLog.acctidList = acctidBag.ToList();                    
                    alAddWrap1.auditLog.allPatients = false;
                    alAddWrapTrans = alAddWrap1;
                }

                /*
                 * Get TransP
                 */

                if (bw != null)
                {
                    // Transaction lines end at 60 percent of progress.
                    bw.ReportProgress(60);
                    if (bw.CancellationPending)
                        return new Invoice[0];
                }

                // Payments join the invoice table like transaction lines, but the date range can
                // test either the invoice day or the payment day.
                sb = new StringBuilder("select t.transid,t.invoiceid,t.day,t.pat_bal,t.ins_bal,t.insid,t.type,t.xml,t.locid,t.cashierid from trans_pay as t, invoice as i where t.invoiceid=i.invoiceid and i.quote=0");
                if (d1 != null)
                {
                    // With includePaymentsAfterDate, the range tests the invoice day, so a payment
                    // posted after d2 on an invoice dated inside the range is still loaded.
                    // Otherwise the payment's own day must be in range, and a payment whose
                    // invoice falls outside the range finds no match below and is dropped.
                    if(includePaymentsAfterDate)
                        sb.Append(" and i.day>=").Append(validateDate(d1));
                    else
                        sb.Append(" and t.day>=").Append(validateDate(d1));
                }
                if (d2 != null)
                {
                    if (includePaymentsAfterDate)
                        sb.Append(" and i.day<=").Append(validateDate(d2));
                    else
                        sb.Append(" and t.day<=").Append(validateDate(d2));
                }
                if (!get_voids)
                {
                    // Excluding voids also drops payments of type 999 or above.
                    sb.Append(" and i.void_day is NULL and t.type<999");
                }
                sb.Append(" order by invoiceid");

                alAddWrap1 = AuditLog_RecordAction.add(0, true, new long?(), "trans_pay", 0L, NORMETOAdmin.DataType.TransactionPayment, sb.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(alAddWrap1, "Transaction Payment");

                // A second audit entry records the payment query against the invoice table; its
                // wrapper is not kept.
                AuditLog_RecordAction.add(0, true, new long?(), "invoice", 0L, NORMETOAdmin.DataType.Invoice, sb.ToString(), NORMETOAdmin.DataActionType.Query);
                // The account bag is reset again, so the payment audit entry lists only accounts
                // whose invoices received payments.
                acctidBag = new ConcurrentBag<int>();

                databaseReader = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                if (databaseReader != null && databaseReader.Read())
                {
                    if (EvvoNixTable.NotNullOrEmpty((DataTable)databaseReader.dt))
                    {
                        long count = 0;
                        object lockObj = null;
                        Stopwatch sw = null;

                        if (bw != null)
                        {
                            lockObj = new object();
                            sw = new Stopwatch();
                            sw.Start();
                        }

                        CancellationTokenSource tokenSource = new CancellationTokenSource();
                        var parallelOptions = new ParallelOptions()
                        {
                            CancellationToken = tokenSource.Token
                        };

                        if (maxThreads != null) parallelOptions.MaxDegreeOfParallelism = maxThreads.Value;

                        try
                        {
                            Parallel.For(0, databaseReader.dt.Rows.Count, parallelOptions, row =>
                            {
                                // Each payment is passed through removeExtraInfo(true) before it
                                // is matched to an invoice.
                                TransP transp = getTransP(databaseReader, row);
                                transp.removeExtraInfo(true);

                                Invoice inv = new Invoice();
                                inv.invoice = transp.invoiceid;

                                Invoice invMatch = ValneVo.SearchList_GetFirstMatching<Invoice>(inv, invList, NORMETOObject.CompareId());

                                if (invMatch != null)
                                {
                                    // The invoice's pays list is locked because threads can attach
                                    // payments to the same invoice at once. The invoice's location
                                    // id is copied onto the payment as invoicelocid.
                                    lock (invMatch.pays)
                                    {
                                        invMatch.pays.Add(transp);
                                        transp.invoicelocid = invMatch.locid;
                                    }

                                    if (invMatch.acctid > 0)
                                        acctidBag.Add(invMatch.acctid);
                                }

                                Interlocked.Increment(ref count);

                                if (bw != null && sw.ElapsedMilliseconds > 1000)
                                {
                                    lock (lockObj)
                                    {
                                        // Payments take progress 60 to 100. With 300 of 600 rows
                                        // counted, the report is 60 + 40*300/600 = 80.
                                        if (sw.ElapsedMilliseconds > 1000)
                                        {
                                            if (bw.CancellationPending)
                                            {
                                                tokenSource.Cancel();
                                                sw.Reset();
                                                return;
                                            }

                                            //payment loading = 40% of total
                                            bw.ReportProgress((int)(60 + 40 * Interlocked.Read(ref count) / databaseReader.dt.Rows.Count));

                                            sw.Restart();
                                        }
                                    }
                                }
                            });
                        }
                        catch (OperationCanceledException exc)
                        {
                            // Cancelling during the payment phase also returns an empty array and
                            // drops all loaded work.
                            return new Invoice[0];
                        }

                        if (bw != null)
                            sw.Stop();
                    }
                }

                // The payment reader is closed even when the query gave no reader or no rows.
                DatabaseReader.close(databaseReader);

                if (bw != null && bw.CancellationPending)
                    return new Invoice[0];

                // The narrowed payment audit entry is returned through alAddWrapTransP only when
                // at least one matched invoice had a positive account id.
                if (alAddWrap1 != null && alAddWrap1.auditLog != null && acctidBag.Count > 0)
                {
                    alAddWrap1.auditLog.acctid = 0;
                    alAddWrap1.auditLog.acctidList = acctidBag.ToList();
                    alAddWrap1.auditLog.allPatients = false;
                    alAddWrapTransP = alAddWrap1;
                }

                // The invoice list is still in id order from the sort, with lines and payments
                // attached.
                if (bw != null && bw.CancellationPending)
                    return new Invoice[0];

                //return sorted list
                return invList.ToArray();
            }
        }

        /// <summary>
        /// Returns one Recall per account holding the date of its most recent non-void, non-quote
        /// invoice that has a transaction line of type 0, 2 or 5. The line's billing code must have
        /// full_exam set.
        /// </summary>
        public Recall[] getAllLastExams(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string qry = "select i.acctid,i.day from invoice as i, trans_data as t, billing as b " +
                         " where t.bc=b.billid and b.full_exam=1 and i.invoiceid=t.invoiceid"+
                         " and i.void_day is null and i.quote=0 "+
                         " and (t.type=0 or t.type=2" +
                         " or t.type=5)" +
                         " order by i.acctid,i.day desc";

            // Two audit entries are created, one for invoice and one for trans_data. Only the
            // invoice wrapper is handed back, and only when at least one Recall was built.
            AuditLog_RecordAction.AddWrapper alAddWrap1 = AuditLog_RecordAction.add(0, true, new long? (),"invoice", 0L, NORMETOAdmin.DataType.Invoice, qry, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap1, "Invoice date");
            AuditLog_RecordAction.add(0, true, new long? (),"trans_data", 0L, NORMETOAdmin.DataType.TransactionData, qry, NORMETOAdmin.DataActionType.Query);

            DatabaseReader databaseReader = SqlHandler.MainDatabaseHandler().runQuery(qry);
            if (databaseReader == null || !databaseReader.Read())
            {
                DatabaseReader.close(databaseReader);
                return new Recall[0];
            }

            List<Recall> list = new List<Recall>();
            // The running acctid starts at 0, so rows with account id 0 never produce a Recall.
            int acctid = 0;

            // The query sorts by account, then by day descending, so the first row seen for an
            // account holds its latest exam date; later rows for it are skipped. Example: rows (5,
            // March), (5, January), (7, February) give Recall(5, March) and Recall(7, February).
            do
            {
                int valueOrDefault = databaseReader.GetInt32(0);

                if (valueOrDefault != acctid)
                {
                    acctid = valueOrDefault;
                    list.Add(new Recall(acctid, getDate(databaseReader, 1)));
                }
            }
            while (databaseReader.Read());

            // The reader is closed only after the whole result set has been read.
            databaseReader.Close();

            if (list.NotNullOrEmpty())
                alAddWrap = alAddWrap1;

            return list.ToArray();
        }

        /// <summary>
        /// Loads every row of the machines table, sorted by the man and name columns. No audit
        /// entry is created, and an empty result gives an empty array.
        /// </summary>
        public Machine[] getAllMachines()
        {
            string qry = "select macid,man,name,version,status,notes,type,xml,helpfile,data " + 
                         " from machines order by man,name";

            DatabaseReader databaseReader = SqlHandler.MainDatabaseHandler().runQuery(qry);

            if (databaseReader == null || !databaseReader.Read())
            {
                DatabaseReader.close(databaseReader);
                return new Machine[0];
            }

            List<Machine> list = new List<Machine>();

            do
            {
                // Column 9 is read as a byte array. It is passed last to the Machine constructor,
                // after the other nine columns in query order.
                byte[] blob = getBlob(databaseReader, 9);
                Machine machine = new Machine(databaseReader.GetInt32(0), getString(databaseReader, 1), getString(databaseReader, 2), getString(databaseReader, 3), getString(databaseReader, 4), getString(databaseReader, 5), databaseReader.GetInt32(6), getString(databaseReader, 7), getString(databaseReader, 8), blob);
                list.Add(machine);
            }
            while (databaseReader.Read());

            databaseReader.Close();
            return list.ToArray();
        }

        /// <summary>
        /// Loads one patient by account id. It returns null when no row matches or when an
        /// exception reaches either catch.
        /// </summary>
        public Pat getPat(int acctid)
        {
            // select
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Column 12 is a literal 0 in the position where getAllPats puts a day comparison
                // when a time is given. The id is an int, so it is appended as plain digits.
                stringBuilder.Append("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone,active,0,patient_address1,eppointid,balance,ins_balance,last_exam,locid, replace(patient_last_name,' ','') as last, replace(patient_first_name,' ','') as first from patients where acctid=" + acctid.ToString());

                DatabaseReader databaseReader = SqlHandler.MainDatabaseHandler().runQuery(stringBuilder.ToString());

                if (databaseReader == null || !databaseReader.Read())
                {
                    DatabaseReader.close(databaseReader);
                    return null;
                }

                Pat patInfo = null;

                // If building the Pat throws, an error message is shown and the reader is still
                // closed before null is returned.
                try
                {
                    patInfo = getPatInfo(databaseReader);
                }
                catch (Exception exc)
                {
                    Logger.MessageBoxShow("Error:" + exc);
                }

                databaseReader.Close();
                return patInfo;
            }
            catch (Exception exc)
            {
                // Any exception from building the query, running it or closing the reader is
                // swallowed, and the caller sees null.
                return null;
            }
        }

        /// <summary>
        /// Returns patients changed after t or, when t is null, all patients or only active ones,
        /// each built by getPatInfo2. The audit wrapper is returned only when at least one patient
        /// was loaded.
        /// </summary>
        public List<Pat> getAllPats(bool active_and_inactive, DateTime? t, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            try
            {
                StringBuilder stringBuilder = new StringBuilder();

                // With t set, only rows whose last_update is after t are returned, active or not,
                // and active_and_inactive is ignored. Column 12 becomes the result of comparing
                // day with t instead of the constant 0.
                if (t != null)
                {
                    stringBuilder.Append("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone,active,day<").Append(validateDate(t.Value)).Append(",patient_address1,eppointid,balance,ins_balance,last_exam,locid");
                    // The hl7 id column is added only while the integration is active, so the
                    // number of columns before last and first changes with that setting.
                    if (normeto.libs.EyecareLeadersSystem.SystemProp.IntegrationActive)
                        stringBuilder.Append(",eyecare_leaders_hl7_patient_id");
                    stringBuilder.Append(", replace(patient_last_name, ' ', '') as last, replace(patient_first_name, ' ', '') as first from patients where last_update > ").Append(validateDateTime(t));
                }
                else
                {
                    stringBuilder.Append("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone,active,0,patient_address1,eppointid,balance,ins_balance,last_exam,locid");
                    if (normeto.libs.EyecareLeadersSystem.SystemProp.IntegrationActive)
                        stringBuilder.Append(",eyecare_leaders_hl7_patient_id");
                    stringBuilder.Append(", replace(patient_last_name,' ','') as last, replace(patient_first_name,' ','') as first from patients");
                    if (!active_and_inactive)
                        stringBuilder.Append(" where active=1");
                }

                //always log when this entity is requested
                AuditLog_RecordAction.AddWrapper alAddWrap1 = null;
                // The audit entry is created only when the audit log is enabled; otherwise
                // alAddWrap stays null whatever is loaded.
                if (AuditLog_Status.auditLogIsEnabled())
                    alAddWrap1 = AuditLog_RecordAction.add2(0, true, new long?(), NORMETOAdmin.DataTables.Patient, 0L, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, stringBuilder.ToString(), NORMETOAdmin.DataActionType.Query);

                DatabaseReader databaseReader = SqlHandler.MainDatabaseHandler().runQuery(stringBuilder.ToString());

                // A failed or empty query gives an empty list, never null.
                if (databaseReader == null || !databaseReader.Read())
                {
                    DatabaseReader.close(databaseReader);
                    return new List<Pat>();
                }

                List<int> acctidList = null;                
                List<Pat> list = new List<Pat>();

                // A row that throws while converting shows an error message and is skipped, so the
                // list can be shorter than the result set.
                do
                {
                    try
                    {
                        Pat patInfo2 = getPatInfo2(databaseReader);
                        // Each loaded account id is added to acctidList, which is passed by
                        // reference to AddValue because it starts out null.
                        list.Add(patInfo2);

                        //maintain a list of acctid logged
                        ValneVo.AddValue(ref acctidList, patInfo2.acctid);
                    }
                    catch (Exception exc)
                    {
                        Logger.MessageBoxShow("Error:" + exc);
                    }
                }
                while (databaseReader.Read());

                databaseReader.Close();

                // The audit entry is narrowed to the account ids actually loaded before it is
                // handed out; it is not handed out if no patient row converted.
                if (list.NotNullOrEmpty() && alAddWrap1 != null && alAddWrap1.auditLog != null && acctidList.NotNullOrEmpty())
                {
                    //update the log info to only show the total patients loaded
                    alAddWrap1.auditLog.acctid = 0;
                    alAddWrap1.auditLog.acctidList = acctidList;
                    alAddWrap1.auditLog.allPatients = false;
                    alAddWrap = alAddWrap1;
                }

                return list;
            }
            catch (Exception exc)
            {
                // An exception outside the per-row handler yields an empty list and leaves
                // alAddWrap null.
                return new List<Pat>();
            }
        }
        
        /// <summary>
        /// Builds one query over active patients from report filters. The char filters use 'B' for
        /// no filter, and the query result is converted by getPatients.
        /// </summary>
        public Patient[] getAllPatsReport(DateTime? start, DateTime? end, char sex, char clSpec, string zip, char newsletter, char statements, string[] diags, DateTime? d1, DateTime? d2, char validAddress, int[] withINS, int[] withoutINS, DateTime? bdays, DateTime? bdaye, char valid_email, int empid, string employer, string misc, string misc2, DateTime? sinvoice, DateTime? einvoice, DateTime? sadded, DateTime? eadded, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // getPatientStr supplies the column list prefixed with the alias p.
            StringBuilder stringBuilder = new StringBuilder("select " + getPatientStr("p") + " from patients as p");
            // The mcrx and invoice tables are joined only when a filter needs them. The group by
            // on account id at the end collapses the repeated patient rows these joins produce.
            if (clSpec != 'B')
            {
                stringBuilder.Append(", mcrx as m");
            }
            if (diags.Length != 0 || (sinvoice != null && einvoice != null))
            {
                stringBuilder.Append(", invoice as i");
            }
            stringBuilder.Append(" where p.active=1");

            // 'Y' keeps patients whose xml has an AA element containing an at sign; any other
            // value except 'B' keeps patients without one.
            if (valid_email != 'B')
            {
                if (valid_email == 'Y')
                {
                    stringBuilder.Append(" and p.xml like '%<AA>%@%</AA>%'");
                }
                else
                {
                    stringBuilder.Append(" and p.xml not like '%<AA>%@%</AA>%'");
                }
            }

            // The added-date range tests the patient's day column and is applied only when sadded
            // is given.
            if (sadded != null)
            {
                stringBuilder.Append(" and p.day >=").Append(validateDate(sadded))
                    .Append(" and p.day<=").Append(validateDate(eadded));
            }

            // Diagnosis filtering joins invoices dated d1 to d2 and keeps patients with such an
            // invoice whose xml holds any listed code as an a element. Example: {"X1","Y2"}
            // appends "and (i.xml like '%<a>X1</a>%' or i.xml like '%<a>Y2</a>%')" through
            // validateStr.
            if (diags.Length != 0)
            {
                stringBuilder.Append(" and i.acctid=p.acctid and i.day>=").Append(validateDate(d1))
                    .Append(" and i.day<=").Append(validateDate(d2));
                if (diags.Length == 0)
                {
                    stringBuilder.Append(" and i.xml like ").Append(validateStr("%<a>" + diags[0] + "</a>%"));
                }
                else
                {
                    stringBuilder.Append(" and (");
                    for (int i = 0; i < diags.Length; i++)
                    {
                        if (i != 0)
                        {
                            stringBuilder.Append(" or ");
                        }
                        stringBuilder.Append("i.xml like ").Append(validateStr("%<a>" + diags[i] + "</a>%"));
                    }
                    stringBuilder.Append(')');
                }
            }

            // This range reuses the same invoice alias. When diagnoses are also given, both date
            // ranges must hold for the same invoice row.
            if (sinvoice != null && einvoice != null)
            {
                stringBuilder.Append(" and i.acctid=p.acctid and i.day>=").Append(validateDate(sinvoice))
                    .Append(" and i.day<=").Append(validateDate(einvoice));
            }

            // 'C' requires an mcrx row whose xml contains a CL element, and 'S' one whose xml
            // contains an SP element.
            if (clSpec == 'C')
            {
                stringBuilder.Append(" and m.acctid=p.acctid and (m.xml like '%<CL>%')");
            }
            else if (clSpec == 'S')
            {
                stringBuilder.Append(" and m.acctid=p.acctid and (m.xml like '%<SP>%')");
            }

            // The end of the birthday range is applied only when a start is also given.
            if (start != null)
            {
                stringBuilder.Append(" and p.birthday>=").Append(validateDate(start));
                if (end != null)
                {
                    stringBuilder.Append(" and p.birthday<=").Append(validateDate(end));
                }
            }

            // Any value other than 'B' must equal patient_sex exactly.
            if (sex != 'B')
            {
                stringBuilder.Append(" and p.patient_sex=").Append(validateStr(sex));
            }

            // A zip of "%" adds no clause; any other value is used as a LIKE pattern on
            // patient_zip.
            if (!string.Equals(zip, "%"))
            {
                stringBuilder.Append(" and p.patient_zip like ").Append(validateStr(zip));
            }

            // 'N' inverts the test; any other value except 'B' requires a BB element containing Y.
            if (newsletter != 'B')
            {
                string newsletterNot = "";
                if (newsletter == 'N')
                {
                    newsletterNot = "not ";
                }
                stringBuilder.Append(" and p.xml ").Append(newsletterNot).Append("like '%<BB>Y</BB>%'");
            }

            // The statements filter follows the same pattern as the newsletter filter, using an A
            // element containing Y.
            if (statements != 'B')
            {
                string statementsNot = "";
                if (statements == 'N')
                {
                    statementsNot = "not ";
                }
                stringBuilder.Append(" and p.xml ").Append(statementsNot).Append("like '%<A>Y</A>%'");
            }

            // The test is inverted: 'Y' keeps patients whose address, city, state and zip are all
            // filled in with a zip other than 0. Any other value except 'B' keeps patients with at
            // least one of those blank or a zip of 0.
            if (validAddress != 'B')
            {
                string addressNot = "";
                if (validAddress == 'Y')
                {
                    addressNot = "not ";
                }
                stringBuilder.Append(" and ").Append(addressNot).Append("(p.patient_address1 ='' or p.patient_city='' or p.patient_state='' or p.patient_zip='' or p.patient_zip='0')");
            }

            // A null employer, misc or misc2 adds no clause. Otherwise the value must be the whole
            // content of the q, GG or JJ element.
            if (employer != null)
            {
                stringBuilder.Append(" and p.xml like ").Append(validateStr("%<q>" + employer + "</q>%"));
            }

            if (misc != null)
            {
                stringBuilder.Append(" and p.xml like ").Append(validateStr("%<GG>" + misc + "</GG>%"));
            }

            if (misc2 != null)
            {
                stringBuilder.Append(" and p.xml like ").Append(validateStr("%<JJ>" + misc2 + "</JJ>%"));
            }

            // Birthdays are matched by month and day, ignoring the year. Example: bdays 10 March
            // and bdaye 5 April give "month after 3, or March with day at least 10" and "month
            // before 4, or April with day at most 5", keeping 10 March through 5 April.
            if (bdays != null)
            {
                int startDay = bdays.GetValueOrDefault().Day;
                int endDay = bdaye.GetValueOrDefault().Day;

                stringBuilder.Append(" and ((month(birthday)>").Append(bdays.Value.Month).Append(" or (month(birthday)=").Append(bdays.Value.Month).Append(" and dayofmonth(birthday)>=").Append(startDay).Append("))");
                stringBuilder.Append(" and (month(birthday)<").Append(bdaye.Value.Month).Append(" or (month(birthday)=").Append(bdaye.Value.Month).Append(" and dayofmonth(birthday)<=").Append(endDay).Append(")))");
            }

            // -1 means any employee; otherwise the id must appear as a u element in the xml.
            if (empid != -1)
            {
                stringBuilder.Append(" and p.xml like '%<u>").Append(empid).Append("</u>%'");
            }

            // Each id in withINS must appear in the aa, ba or ca element. The per-id clauses are
            // joined with and, so every listed id is required.
            for (int withIndex = 0; withIndex < withINS.Length; withIndex++)
            {
                stringBuilder.Append(" and (p.xml like ").Append(validateStr("%<aa>" + withINS[withIndex].ToString() + "</aa>%")).Append(" or p.xml like ").Append(validateStr("%<ba>" + withINS[withIndex].ToString() + "</ba>%")).Append(" or p.xml like ").Append(validateStr("%<ca>" + withINS[withIndex].ToString() + "</ca>%"))
                    .Append(')');
            }

            // Each id in withoutINS must be absent from all three insurance elements.
            for (int withoutIndex = 0; withoutIndex < withoutINS.Length; withoutIndex++)
            {
                stringBuilder.Append(" and (p.xml not like ").Append(validateStr("%<aa>" + withoutINS[withoutIndex].ToString() + "</aa>%")).Append(" and p.xml not like ").Append(validateStr("%<ba>" + withoutINS[withoutIndex].ToString() + "</ba>%")).Append(" and p.xml not like ").Append(validateStr("%<ca>" + withoutINS[withoutIndex].ToString() + "</ca>%"))
                    .Append(')');
            }

            if (clSpec != 'B' || diags.Length != 0 || (sinvoice != null && einvoice != null))
            {
                stringBuilder.Append(" group by p.acctid");
            }

            // getPatients runs the query, sorts with the acctid comparer and sets alAddWrap. The
            // wrapper is then tagged with the Demographics subtype.
            Patient[] patients = getPatients(stringBuilder.ToString(), Patient.CompareAcctid(), out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, (string)null, new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics });
            return patients;
        }
        
        /// <summary>
        /// Returns one four-string row per patient, active or inactive: display name from
        /// Patient.getName, account id, ssn, and "Active" or "Inactive". The rows come out in no
        /// fixed order.
        /// </summary>
        public string[][] getAllPatsTiny(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            string query = "select patient_first_name, patient_last_name, patient_middle_name, patient_suffix, patient_nickname, ssn, acctid, active from patients";

            // The audit entry is always created before the query runs, but it is handed back only
            // when at least one row was built.
            AuditLog_RecordAction.AddWrapper alAddWrap1 = AuditLog_RecordAction.add2(0, true, new long?(), "patients", 0L, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, query, NORMETOAdmin.DataActionType.Query);
            DatabaseReader databaseReader = SqlHandler.MainDatabaseHandler().runQuery(query);

            if (databaseReader == null || !databaseReader.Read())
            {
                DatabaseReader.close(databaseReader);
                return new string[0][];
            }

            ConcurrentBag<string[]> patBag = new ConcurrentBag<string[]>();

            // Rows are converted in parallel, capped by the admin thread setting, and collected in
            // a bag, so the output order does not follow the table.
            if (EvvoNixTable.NotNullOrEmpty((DataTable)databaseReader.dt))
            {
                var parallelOptions = new ParallelOptions();
                int? threads = NORMETOAdmin.Admin.MaxDegreeOfParallelism; 
                if(threads != null) parallelOptions.MaxDegreeOfParallelism = threads.Value;

                Parallel.For(0, databaseReader.dt.Rows.Count, parallelOptions, row =>
                {
                    string firstName = getString(databaseReader, 0, row);
                    string lastName = getString(databaseReader, 1, row);
                    string middleName = getString(databaseReader, 2, row);
                    string suffix = getString(databaseReader, 3, row);
                    string nickName = getString(databaseReader, 4, row);
                    string ssn = getString(databaseReader, 5, row);
                    int acctid = databaseReader.GetInt32(6, row);
                    string acctid2 = acctid.ToString();
                    string active = "Active";

                    // An active value of 0 gives "Inactive"; any other value counts as active.
                    if (databaseReader.GetInt32(7, row) == 0)
                    {
                        active = "Inactive";
                    }

                    string[] patinfo = new string[4];

                    // The audit wrapper produced by getName is not kept.
                    AuditLog_RecordAction.AddWrapper alAddWrap4 = null;
                    patinfo[0] = Patient.getName(acctid, lastName, firstName, middleName, suffix, nickName, out alAddWrap4);
                    patinfo[1] = acctid2;
                    patinfo[2] = ssn;
                    patinfo[3] = active;
                    patBag.Add(patinfo);
                });
            }

            List<string[]> str = patBag.ToList();

            // The reader is closed only after every parallel iteration has finished, since all of
            // them read from its table.
            databaseReader.Close();

            if (str.NotNullOrEmpty())
                alAddWrap = alAddWrap1;

            return str.ToArray();
        }
    }
}
