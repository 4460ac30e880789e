/*
 * Reads and deletes records for the partial DataBean class: payment transactions, inventory items,
 * patient IDs, users, vendor contacts, invoices, and raw query results. Most readers follow one
 * pattern. Build a SQL string, optionally record it in the audit log, run it on the main database
 * handler, read rows with a do/while after a first Read(), then close the reader. Query methods
 * that expose an out AddWrapper set it only when audit logging is enabled and at least one row
 * came back, so callers get no wrapper for empty results. The private runUpdateCreateTable
 * overloads chain down to one method that rewrites the table-engine clause for the target server
 * before running it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Threading.Tasks;

using normeto.opti.utilities;
namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Returns the payment rows of one invoice. When date is given, it keeps only payments on
        /// or before that day. acctid is only used for the audit log entry. When it is null and
        /// logging is on, the account is looked up from the invoice, and 0 is used if the invoice
        /// is not found.
        /// </summary>
        public List<TransP> getTransP(int invoiceid, int? acctid, DateTime? date, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Cleared first so every return path, including the early empty-result one, leaves the
            // out parameter null.
            alAddWrap = null;
            String query = new StringBuilder("select transid, invoiceid, day, pat_bal, ins_bal, insid, type, xml,locid,cashierid")
                .Append(" from trans_pay where invoiceid=").Append(invoiceid).ToString();
            // The date filter and ordering are appended only when a date is given. Without it,
            // rows come back in whatever order the database returns.
            if (date.HasValue)
                query = new StringBuilder(query).Append(" AND day<=").Append(validateDate(date)).Append("ORDER BY day ASC").ToString();
            
            AuditLog_RecordAction.AddWrapper auditLogWrapper = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                // Stays 0 when the invoice lookup below finds no row, so the audit entry is then
                // recorded against account 0.
                int acct = 0;
                if (acctid == null)
                {
                    DatabaseReader drInvoice = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid=" + invoiceid.ToString());
                    if (drInvoice != null && drInvoice.Read()) acct = drInvoice.GetInt32(0);
                    DatabaseReader.close(drInvoice);
                } //if
                else acct = acctid.Value;

                // The audit entry is created before the query runs. It is handed back to the
                // caller only later, once rows are known to exist.
                auditLogWrapper = AuditLog_RecordAction.add(acct, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, query, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Transaction Payments");
            } //if 

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);

            List<TransP> transPaysList = new List<TransP>();
            // No reader or no first row gives an empty list rather than null. The reader is still
            // closed through the static helper, which is called here with a possibly null reader.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return transPaysList;
            }

            // A do/while is used because the first row was already consumed by the Read() in the
            // check above.
            do
            {
                // Passing null as the row argument makes the shared row mapper read the reader's
                // current row, not an indexed row.
                TransP tp = getTransP(dr, null);
                transPaysList.Add(tp);
            }
            while (dr.Read());
            dr.Close();

            // The wrapper is exposed only for a non-empty result, so an empty lookup produces no
            // "Transaction Payments" record for the caller to finish.
            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(transPaysList))
                alAddWrap = auditLogWrapper;

            return transPaysList;
        }



        /// <summary>
        /// Returns payments across all invoices, joined to their invoice. Payments on voided
        /// invoices, on quotes, and of type 999 or higher are excluded. types and the d/d2 pair
        /// narrow the set further, and each item also gets the invoice's employee, account, date
        /// and location.
        /// </summary>
        public TransP[] getTransP(DateTime? d, DateTime? d2, int[] types, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            StringBuilder query = new StringBuilder("select t.transid,t.invoiceid,t.day,t.pat_bal,t.ins_bal,t.insid,t.type,t.xml,t.locid,t.cashierid,i.empid,i.acctid,i.day,i.locid from trans_pay as t, invoice as i where t.invoiceid=i.invoiceid and i.void_day is null and i.quote=0 and t.type<999");
            // A null or empty types array, or one whose first entry is -1, means "all types". For
            // example, types {1,3} appends " and ( t.type in (1,3))".
            if (types != null && types.Length > 0 && types[0] != -1)
            {
                query.Append(" and ( t.type in (");
                for (int i = 0; i < types.Length; i++)
                {
                    if (i != 0) query.Append(",");
                    query.Append(types[i]);
                }
                query.Append("))");
            }
            // With only d set, the filter matches that single day. With d2 set, it matches the
            // inclusive range d..d2. With neither set, there is no date filter at all.
            if (!d2.HasValue)
            {
                if (d.HasValue) query.Append(" and t.day=").Append(validateDate(d));
            }
            else query.Append(" and t.day>=").Append(validateDate(d)).Append(" and t.day<=").Append(validateDate(d2));

            AuditLog_RecordAction.AddWrapper auditLogWrapper = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                // The account is 0 with the flag set to true here, so this entry is not tied to
                // one patient. Two entries are written because the query reads both trans_pay and
                // invoice.
                auditLogWrapper = AuditLog_RecordAction.add(0, true, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, query.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Transaction Payments");
                // Only the trans_pay entry is kept for the caller. This invoice entry is recorded
                // and not returned.
                AuditLog_RecordAction.add(0, true, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, query.ToString(), NORMETOAdmin.DataActionType.Query);
            } //if

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            List<TransP> transPaysList = new List<TransP>();
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // An empty array, not null, so callers can iterate the result without a null
                // check.
                return new TransP[0];
            }
            do
            {
                // Column indexes 10 to 13 are the invoice columns i.empid, i.acctid, i.day and
                // i.locid, in the order they appear in the select list above.
                TransP tp = getTransP(dr, null);
                tp.invoicedt = getDate(dr, 12);
                tp.empid = dr.GetInt32(10);
                tp.acctid = dr.GetInt32(11);
                tp.invoicelocid = dr.GetInt32(13);
                // Called on every item before it is added, so every element of the returned array
                // has gone through removeExtraInfo(true).
                tp.removeExtraInfo(true);
                transPaysList.Add(tp);
            }
            while (dr.Read());
            dr.Close();

            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(transPaysList))
                alAddWrap = auditLogWrapper;

            return transPaysList.ToArray();
        }

        /// <summary>
        /// Loads the payments of a set of invoices in one IN (...) query, optionally limited to
        /// days on or before date. Rows are mapped in parallel. bw lets a BackgroundWorker cancel
        /// the work, and a cancelled run returns an empty list. The order of the returned list does
        /// not follow the row order of the query.
        /// </summary>
        public List<TransP> getTransPForAcctid(Invoice[] invs, bool ignoreAuditLog, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrap, DateTime? date)
        {
            alAddWrap = null;
            // An empty invoice array returns at once, so the IN list built below always has at
            // least one ID.
            if (invs.Length == 0)
                return new List<TransP>();

            List<int> acctidList = null;
            // The account IDs are only collected when the audit log will actually be written, so
            // acctidList stays null otherwise.
            if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
            {
                foreach (Invoice invoiceId in invs)
                {
                    // Accounts below 1 are skipped so unassigned invoices do not show up in the
                    // audit entry's account list.
                    if (invoiceId.acctid < 1)
                    {
                        continue;
                    } //if

                    ValneVo.AddValue(ref acctidList, invoiceId.acctid);
                } //foreach
            } //if

            StringBuilder query = new StringBuilder("SELECT transid, invoiceid, day, pat_bal, ins_bal, insid, type, xml, locid, cashierid FROM trans_pay WHERE");
            if (date.HasValue) query.Append(" day<=" + validateDate(date) + "AND");
            query.Append(" invoiceid IN (");
            // Builds a comma-separated list of invoice IDs. For example, invoices 5, 8 and 9 give
            // "invoiceid IN (5,8,9)".
            for (int i = 0; i < invs.Length; i++)
            {
                if (i != 0) query.Append(',');
                query.Append(invs[i].invoice);
            } //for
            String queryStr = query.Append(')').ToString();

            AuditLog_RecordAction.AddWrapper auditLogWrapper = null;
            if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
            {
                // The collected acctidList is attached to both audit entries. Only the trans_pay
                // entry is returned to the caller, further down.
                auditLogWrapper = AuditLog_RecordAction.add(0, acctidList, false, null, null, "trans_pay", 0,
                    NORMETOAdmin.DataType.TransactionPayment, query.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(auditLogWrapper, "Transaction Payments");

                AuditLog_RecordAction.add(0, acctidList, false, null, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, query.ToString(), NORMETOAdmin.DataActionType.Query);
            } //if

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(queryStr);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new List<TransP>();
            } //if

            // A ConcurrentBag is used because the parallel loop adds to it from several threads.
            // As a result, the order of the rows is not kept.
            ConcurrentBag<TransP> transpBag = new ConcurrentBag<TransP>();

            List_ThreadSafe<int> acctidListThreadSafe = new List_ThreadSafe<int>();
            // Parallel mapping needs the reader's DataTable, since each iteration reads its row by
            // index rather than by advancing the reader.
            if (EvvoNixTable.NotNullOrEmpty(dr.dt))
            {
                object lockObj = null;
                System.Diagnostics.Stopwatch sw = null;
                // The lock object and stopwatch exist only when a BackgroundWorker is given. The
                // cancellation check below tests bw before touching either one.
                if (bw != null)
                {
                    lockObj = new object();
                    sw = new System.Diagnostics.Stopwatch();
                    sw.Start();
                }

                var cancellationTokenSource = new CancellationTokenSource();
                CancellationToken ct = cancellationTokenSource.Token;

                ParallelOptions po = new ParallelOptions()
                {
                    CancellationToken = ct,
                };

                // A null admin setting leaves MaxDegreeOfParallelism at its default, so the thread
                // count is then chosen by the Parallel runtime.
                int? i = NORMETOAdmin.Admin.MaxDegreeOfParallelism;
                if (i != null) po.MaxDegreeOfParallelism = i.Value;

                try
                {
                    Parallel.For(0, dr.dt.Rows.Count, po, (row) =>
                    {
                        // The row index goes to the mapper overload so each worker reads its own
                        // row without sharing the reader's cursor.
                        TransP tp = this.getTransP(dr, row);
                        transpBag.Add(tp);

                        // Cancellation is polled at most about once a second. The unlocked
                        // elapsed-time test avoids taking the lock on every row.
                        if (bw != null && sw.ElapsedMilliseconds > 1000)
                        {
                            lock (lockObj)
                            {
                                // The test is repeated inside the lock so only one thread acts
                                // when several pass the outer check at the same moment.
                                if (sw.ElapsedMilliseconds > 1000)
                                {
                                    if (bw.CancellationPending)
                                    {
                                        // Cancelling the token stops Parallel.For, which then
                                        // throws OperationCanceledException. That exception is
                                        // caught below and turned into an empty list.
                                        cancellationTokenSource.Cancel();
                                        sw.Reset();
                                    } else sw.Restart();
                                } //if
                            } //lock    
                        } //if
                    }); //Parallel.For
                } catch (OperationCanceledException)
                {
                    return new List<TransP>();
                }

                if (bw != null) sw.Stop();
            } //if

            dr.Close();

            // This second check catches a cancellation that arrives after the loop ends, so a
            // cancelled call always returns an empty list.
            if (bw != null && bw.CancellationPending)
                return new List<TransP>();

            //Add Access Log
            if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled() && auditLogWrapper != null && auditLogWrapper.auditLog != null &&
                acctidListThreadSafe.Count > 0)
            {
                // Account 0 with a list and allPatients false marks the entry as covering several
                // specific accounts instead of one.
                auditLogWrapper.auditLog.acctid = 0;
                auditLogWrapper.auditLog.acctidList = acctidListThreadSafe.List;
                auditLogWrapper.auditLog.allPatients = false;

                alAddWrap = auditLogWrapper;
            } //if

            return transpBag.ToList();
        }



        /// <summary>
        /// Returns one payment, identified by invoice and transaction ID, along with its invoice
        /// fields. It returns null when nothing matches. If several rows match, the last row read
        /// is the one returned.
        /// </summary>
        public TransP GetTransP(int invoiceid, int transid)
        {
            TransP tp = null;
            String query = "select t.transid,t.invoiceid,t.day,t.pat_bal,t.ins_bal,t.insid,t.type,t.xml,t.locid,t.cashierid,i.empid,i.acctid,i.day,i.locid from trans_pay as t, " +
            "invoice as i where t.invoiceid=i.invoiceid and t.invoiceid=" + invoiceid.ToString() + " and t.transid=" + transid.ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read()) return null;
            do
            {
                tp = getTransP(dr, null);
                // Same invoice-column mapping as the date-range overload: indexes 10 to 13 are
                // empid, acctid, invoice day and invoice location.
                tp.invoicedt = getDate(dr, 12);
                tp.empid = dr.GetInt32(10);
                tp.acctid = dr.GetInt32(11);
                tp.invoicelocid = dr.GetInt32(13);
            }
            while (dr.Read());
            dr.Close();

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The audit entry is written after the query has run, and only the trans_pay table is
            // recorded, not invoice.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                alAddWrap = AuditLog_RecordAction.add(0, false, null, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, query, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Transaction Payments");
            }

            return tp;
        }


        /// <summary>
        /// Maps the current reader row to an inventory object. The expected column order is
        /// location, quantity, UPC, XML, type. Misc items become a plain InventoryClass and every
        /// other type becomes a Contact.
        /// </summary>
        public InventoryClass getInventoryClass(DatabaseReader dr)
        {
            int locationid = dr.GetInt32(0);
            int amount = dr.GetInt32(1);
            long upc = dr.GetInt64(2);
            string xml = getString(dr, 3);
            InventoryItemType type = (InventoryItemType)dr.GetInt32(4);
            if (type == InventoryItemType.Misc) return new InventoryClass(locationid, amount, upc, xml, type);
            else return new Contact(locationid, amount, upc, xml, type);
        }



        /// <summary>
        /// Looks up one misc_inv row by UPC and returns null when there is none. Its cniframeid
        /// column is the first column, so it is passed where the mapper expects the location.
        /// </summary>
        public InventoryClass getInventoryClass(long upc)
        {
            String query = new StringBuilder().Append("select cniframeid, quantity, upc, xml,type from misc_inv where upc=").Append(upc).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            InventoryClass ic = getInventoryClass(dr);
            dr.Close();
            return ic;
        }


        /// <summary>
        /// Collects the IDs of accounts touched on one calendar day in any of three tables: patient
        /// updates, mcs records and mcrx records. Each window is half-open, from date's midnight up
        /// to the next midnight. An ID appears once, in the order it was first seen.
        /// </summary>
        public List<int> getPatientsByDate(DateTime date)
        {
            StringBuilder query = null;
            DatabaseReader dr = null;
            List<int> res = new List<int>();
            query = new StringBuilder();
            query.Append(" select acctid from patients where last_update >= ");
            // Using date.Date and date.Date.AddDays(1) drops the time of day from the argument, so
            // the whole day is covered whatever time was passed.
            query.Append(validateDate(date.Date) + " and last_update < " + validateDate(date.Date.AddDays(1)));
            if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, query.ToString(), NORMETOAdmin.DataActionType.Query);
            dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (dr != null && dr.Read())
            {
                do
                {
                    // Only values that come back as UInt32 are collected. Any other type,
                    // including DBNull, is silently skipped.
                    if (dr[0] is UInt32)
                    {
                        int u = (int)(UInt32)dr[0];
                        // Contains on a List is a linear scan. It is what keeps each account ID
                        // unique across all three tables.
                        if (!res.Contains(u)) res.Add(u);
                    }
                } while (dr.Read());
            }
            dr.Close();

            query = new StringBuilder();
            query.Append("select acctid from mcs where medical_record_date >= ");
            query.Append(validateDate(date.Date) + " and medical_record_date < " + validateDate(date.Date.AddDays(1)));
            if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(0, true, null, "mcs", 0, NORMETOAdmin.DataType.MedComp, query.ToString(), NORMETOAdmin.DataActionType.Query);
            dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (dr != null && dr.Read())
            {
                do
                {
                    if (dr[0] is UInt32)
                    {
                        int u = (int)(UInt32)dr[0];
                        if (!res.Contains(u)) res.Add(u);
                    }
                }
                while (dr.Read());
            }
            dr.Close();

            query = new StringBuilder();
            query.Append("select acctid from mcrx where medical_record_date >= ");
            query.Append(validateDate(date.Date) + " and medical_record_date < " + validateDate(date.Date.AddDays(1)));
            if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(0, true, null, "mcrx", 0, NORMETOAdmin.DataType.MedCompRx, query.ToString(), NORMETOAdmin.DataActionType.Query);
            dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
            if (dr != null && dr.Read())
            {
                do
                {
                    if (dr[0] is UInt32)
                    {
                        int u = (int)(UInt32)dr[0];
                        if (!res.Contains(u)) res.Add(u);
                    }
                }
                while (dr.Read());
            }
            dr.Close();
            return res;
        }



        /// <summary>
        /// Returns the distinct employee IDs, as strings, found in user_log and its numbered
        /// copies. Userlognum gives the highest suffix. For example, a value of 2 queries user_log,
        /// user_log1 and user_log2. A Userlognum that does not parse leaves 0, so only user_log is
        /// read.
        /// </summary>
        public String[] getUsers()
        {
            List<String> users = new List<String>();
            int usernum = 0;
            int.TryParse(Userlognum, out usernum);
            for (int i = 0; i <= usernum; i++)
            {
                String num = "";
                if (i != 0) num = i.ToString();
                String query = "select empid from user_log" + num + " group by empid";
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
                // A table with no rows ends the whole scan at once. Tables with higher numbers are
                // then not queried.
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return users.ToArray();
                }
                do
                {
                    if (!users.Contains(dr.GetInt32(0).ToString())) users.Add(dr.GetInt32(0).ToString());
                }
                while (dr.Read());
                dr.Close();
            }
            return users.ToArray();
        }


        /// <summary>
        /// Finds a vendor by exact name and returns the contact number taken from its XML by
        /// Manufacturer.getContactNum. It returns an empty string when the vendor is not found.
        /// </summary>
        public String getVenContactNum(String name)
        {
            String qr = new StringBuilder().Append("select xml from cnivendors where name=").Append(validateStr(name)).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(qr);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return "";
            }
            String xmls = Manufacturer.getContactNum(getString(dr, 0));
            dr.Close();
            return xmls;
        }


        /// <summary>
        /// Returns invoices of one kind together with their item and payment transactions. The
        /// kinds are voided invoices in a date range, all open quotes, or unvoided invoices edited
        /// in a range. Every audit wrapper produced along the way is gathered into alAddWrapList,
        /// which stays null when nothing was found.
        /// </summary>
        public Invoice[] getVoidedOrQuoteorEditedInvoice(DateTime? d1, DateTime? d2, invSearchTypes istype, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            StringBuilder qrBase = new StringBuilder()
            .Append("select invoiceid,acctid,day,void_day,pat_bal,ins_bal,xml,empid,locid,quote,optid,createdate from invoice where ");
            if (istype == invSearchTypes.Void)
            {
                // Void search: quotes are excluded. With only d1 set, the match is on that void
                // day. With d2 set, it covers the inclusive range. d1 is passed to validateDate
                // even if it is null.
                qrBase.Append(" quote = 0");
                if (!d2.HasValue)
                {
                    qrBase.Append(" and void_day=").Append(validateDate(d1));
                }
                else
                {
                    qrBase.Append(" and void_day>=").Append(validateDate(d1)).Append(" and void_day<=").Append(validateDate(d2));
                }
            }
            else if (istype == invSearchTypes.Quote) qrBase.Append(" void_day is null and quote=1");
            else if (istype == invSearchTypes.Edit)
            {
                qrBase.Append(" void_day is null and");
                // The edit window runs one day past its end date so that edits made during that
                // last day are included. With only d1 set, it covers d1 through d1 plus one day,
                // and d1.Value requires d1 to be set.
                if (!d2.HasValue) qrBase.Append(" lastedited>=").Append(validateDate(d1)).Append(" and lastedited<=").Append(validateDate(d1.Value.AddDays(1)));
                else qrBase.Append(" lastedited>=").Append(validateDate(d1)).Append(" and lastedited<=").Append(validateDate(d2.Value.AddDays(1)));
            }
            var query = qrBase.ToString();

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            if (AuditLog_Status.auditLogIsEnabled())
                alAddWrap = AuditLog_RecordAction.add(0, true, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Invoice[0];
            }
            var invs = new List<Invoice>();
            do
            {
                // Each invoice is mapped from the current row. The transactions are loaded only
                // after the reader is closed, so the per-invoice queries do not overlap it.
                invs.Add(getInvoice(dr, null));
            } while (dr.Read());
            dr.Close();

            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(invs))
                ValneVo.Add(ref alAddWrapList, alAddWrap);

            for (var i = 0; i < invs.Count; i++)
            {
                var inv = invs[i];
                // The same alAddWrap variable is reused for each sub-query. Each wrapper is added
                // to the list right away, and only when its result is non-empty.
                inv.trans = getTransData(inv.invoice, out alAddWrap);

                if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(inv.trans))
                    ValneVo.Add(ref alAddWrapList, alAddWrap);

                inv.pays = getTransP(inv.invoice, out alAddWrap);

                if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(inv.pays))
                    ValneVo.Add(ref alAddWrapList, alAddWrap);
            }
            return invs.ToArray();
        }


        /// <summary>
        /// Returns the XML stored in the visionweb table for a given ID, or an empty string when
        /// there is no such row.
        /// </summary>
        public String getVWdata(int fid)
        {
            String qr = new StringBuilder().Append("select xml from visionweb where fid=").Append(fid).ToString();
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(qr);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return "";
            }
            String xml = getString(dr, 0);
            dr.Close();
            return xml;
        }


        /// <summary>
        /// Builds a webLink from the first eppointment row. It returns null when the table is
        /// empty. last_updated is passed as its default string form, or null when the column is
        /// null.
        /// </summary>
        public webLink getWebLink()
        {
            String query = "select xml,last_updated from eppointment";
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            String xmls = getString(dr, 0);
            String dt = null;
            if (dr[1] != null && !dr.IsDBNull(1))
            {
                dt = dr.GetDateTime(1).ToString();
            }
            dr.Close();
            return new webLink(xmls, dt);
        }



        /// <summary>
        /// Returns column 0 of the first row as a string. It returns an empty string when there are
        /// no rows and also when any exception is thrown, so callers cannot tell "empty" from
        /// "failed".
        /// </summary>
        public String getXMLfromRset(String query)
        {
            try
            {
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
                if (!dr.HasRows)
                {
                    DatabaseReader.close(dr);
                    return "";
                }
                dr.Read();
                String x = getString(dr, 0);
                dr.Close();
                return x;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Returns column 0 of every row. There is a difference from the single-value version: no
        /// rows gives an empty array, while an exception gives null.
        /// </summary>
        public String[] getXMLsfromRset(String query)
        {
            try
            {
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return new String[0];
                }
                List<String> xmls = new List<String>();
                do
                {
                    xmls.Add(getString(dr, 0));
                }
                while (dr.Read());
                dr.Close();
                return xmls.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sums the insurance portion of item transactions for one account and insurer on invoices
        /// dated from startdate onward. Voided invoices, quotes and types of 999 or higher are left
        /// out. A null SUM, meaning no matching rows, gives 0.
        /// </summary>
        public long getYearlyInsuranceTotals(int acctid, int insid, DateTime startdate)
        {
            String query = new StringBuilder().Append("select sum(td.ins_bal) from trans_data as td, invoice as i where td.insid=")
                .Append(insid).Append(" and td.type<999 and i.invoiceid=td.invoiceid and i.acctid=").Append(acctid).Append(" and i.day>=")
                .Append(validateDate(startdate)).Append(" and i.void_day is null and i.quote=0").ToString();
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction.add(acctid, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionData, query, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, query, NORMETOAdmin.DataActionType.Query);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return 0;
            }
            long num = 0;
            // The sum is read through its string form and then parsed into a long.
            if (dr[0] != null && !dr[0].Equals(DBNull.Value)) num = long.Parse(getString(dr, 0));
            dr.Close();
            return num;
        }



        /// <summary>
        /// Deletes the comp_log rows for one host. It returns true whatever the number of rows
        /// deleted.
        /// </summary>
        public bool removeCon(String hostname)
        {
            String query = new StringBuilder().Append("delete from comp_log where ip=").Append(validateStr(hostname)).ToString();
            SqlHandler.MainDatabaseHandler().runUpdate(query);
            return true;
        }



        /// <summary>
        /// Clears the batch flag of one HCFA record, identified by invoice and insurer. It returns
        /// false when the record does not exist, and otherwise true only if exactly one row was
        /// updated. On success, the in-memory hcfa object is updated too.
        /// </summary>
        public bool removeFromBatch(HCFA_data hcfa)
        {
            String qr = new StringBuilder().Append("update hcfa_data set batch=0 where invoiceid=").Append(hcfa.invoiceid)
                .Append(" and insid=").Append(hcfa.insid).ToString();
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The stored record is read before the update. This both checks that it exists and
            // supplies the "before" state for the audit entry, with hcfa as the "after" state.
            HCFA_data tmp = getHCFA_data(hcfa.invoiceid, hcfa.insid, out alAddWrap);
            if (tmp == null) return false;
            int i = SqlHandler.MainDatabaseHandler().runUpdate(qr);
            if (i == 1)
            {
                hcfa.batch = false;
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    // The account is looked up from the invoice only for the audit entry. It stays
                    // 0 when the invoice is missing.
                    int acctid = 0;
                    DatabaseReader dr2 = SqlHandler.MainDatabaseHandler().runQuery("select acctid from invoice where invoiceid="
                        + hcfa.invoiceid.ToString());
                    if (dr2 != null && dr2.Read()) acctid = dr2.GetInt32(0);
                    DatabaseReader.close(dr2);

                    AuditLog_RecordAction a = new AuditLog_RecordAction(acctid, (List<int>)null, false, hcfa.invoiceid, null, "hcfa_data",
                    0, qr, NORMETOAdmin.DataType.HcfaData, NORMETOAdmin.DataViewType.None,
                    NORMETOAdmin.DataActionType.Update, false, null, tmp, hcfa);
                    // The insurer ID is set as a second data ID because the record is keyed by
                    // both invoice and insurer.
                    a.dataId2 = hcfa.insid;
                    AuditLog_RecordAction.add(a);
                }
            }
            return ((i == 1) ? true : false);
        }
        /// <summary>
        /// Removes every row from insight_files with no filter.
        /// </summary>
        public void clearInsightFiles()
        {
            StringBuilder sb = new StringBuilder("delete from insight_files");
            SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString());
        }
        /// <summary>
        /// Returns true only when exactly one file row was deleted. Zero rows, or several rows with
        /// the same name, both give false.
        /// </summary>
        public bool removeInsightFile(String filename)
        {
            String query = new StringBuilder().Append("delete from insight_files where name=").Append(validateStr(filename)).ToString();
            int i = SqlHandler.MainDatabaseHandler().runUpdate(query);
            return i == 1;
        }
        /// <summary>
        /// The data value is left as a ? placeholder for runSaveFile, which receives the bytes.
        /// True means exactly one row was replaced.
        /// </summary>
        public bool replaceInsightFile(String filename, byte[] bytes)
        {
            String query = new StringBuilder().Append("update insight_files set data=? where name=").Append(validateStr(filename)).ToString();
            int i = SqlHandler.MainDatabaseHandler().runSaveFile(query, bytes);
            return i == 1;
        }



        /// <summary>
        /// Empties comp_log and then runs MySQL's "flush hosts" and "flush privileges". It always
        /// returns true. The results of the three statements are not checked.
        /// </summary>
        public bool resetCons()
        {
            String query = "delete from comp_log";
            SqlHandler.MainDatabaseHandler().runUpdate(query);
            query = "flush hosts";
            SqlHandler.MainDatabaseHandler().runUpdate(query);
            query = "flush privileges";
            SqlHandler.MainDatabaseHandler().runUpdate(query);
            return true;
        }



        /// <summary>
        /// returns an array of arrays where arr[0] is always the headers and arr[1:n] are the elements
        /// </summary>
        public String[][] runQueryWithHeaders(String query, RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb)
        {
            // When dbLoc is Web, externalDb must have a value, because it is cast to its
            // non-nullable type to pick the web handler.
            DatabaseReader dr = null;
            if (dbLoc.Equals(RensaFen.DatabaseLocation.Web))
            {
                dr = SqlHandler.getWebDatabaseHandler_MySql((NORMETO_SSH_DB.ExternalDB)externalDb).runQuery(query, (NORMETO_SSH_DB.ExternalDB)externalDb);
            }
            else dr = SqlHandler.MainDatabaseHandler().runQuery(query);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // When there are no rows, a fixed two-row message is returned in place of data, so
                // the first row still works as a header row.
                return new String[][] { new String[] { "Returns nothing" }, new String[] { "Check Syntax" } };
            }
            var list = new List<String[]>();
            // Header names are read once from the field metadata. Every data row is then sized to
            // the same column count.
            var headers = new String[dr.FieldCount];
            for (int i = 0; i < headers.Length; i++)
            {
                headers[i] = dr.GetName(i);
            }
            list.Add(headers);
            do
            {
                var arr = new String[headers.Length];
                for (int i = 0; i < arr.Length; i++)
                {
                    arr[i] = getString(dr, i);
                }
                list.Add(arr);
            }
            while (dr.Read());

            dr.Close();
            return list.ToArray();
        }

        /// <summary>
        /// Executes the query and returns the results in a DataTable
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable runQueryWithDataTableResult(String query, RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb)
        {
            DatabaseReader dr = null;
            if (dbLoc.Equals(RensaFen.DatabaseLocation.Web))
            {
                dr = SqlHandler.getWebDatabaseHandler_MySql((NORMETO_SSH_DB.ExternalDB)externalDb).runQuery(query, (NORMETO_SSH_DB.ExternalDB)externalDb);
            }
            else
            {
                dr = SqlHandler.MainDatabaseHandler().runQuery(query);
            }
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            DataTable headerTable = new DataTable();
            if (dr.DataReader is MySql.Data.MySqlClient.MySqlDataReader)
                headerTable.Load((MySql.Data.MySqlClient.MySqlDataReader)dr.DataReader);
            else if (dr.DataReader is MySql.Data687.MySqlClient.MySqlDataReader)
                headerTable.Load((MySql.Data687.MySqlClient.MySqlDataReader)dr.DataReader);
            else throw new Exception();
            
            dr.Close();
            return headerTable;
        }

        /// <summary>
        /// Convenience overload that discards the error details and targets the main database.
        /// </summary>
        private int runUpdateCreateTable(String update)
        {
            bool ignore;
            String mySqlErr;
            return runUpdateCreateTable(update, out ignore, out mySqlErr);
        }

        /// <summary>
        /// Forwards to the full overload with useCbean false and no external database, meaning the
        /// main database.
        /// </summary>
        private int runUpdateCreateTable(String update, out bool exceptionCaught, out String mySqlErr)
        {
            exceptionCaught = false;
            mySqlErr = null;
            return runUpdateCreateTable(update, false, null, out exceptionCaught, out mySqlErr);
        }

        /// <summary>
        /// Rewrites the storage-engine clause of a CREATE statement for the target server and then
        /// runs it. It returns 1 on success and also when the table already exists, and 0 when the
        /// main-database update caught an exception.
        /// </summary>
        private int runUpdateCreateTable(String update, bool useCbean, NORMETO_SSH_DB.ExternalDB? externalDb, out bool exceptionCaught, out String mySqlErr)
        {
            exceptionCaught = false;
            mySqlErr = null;
            if (useCbean)
            {
                // On the cbean path, HieDB gets "ENGINE=" and every other external database gets
                // the older "TYPE=" form.
                if (externalDb != null && externalDb.HasValue && externalDb.Value.Equals(NORMETO_SSH_DB.ExternalDB.HieDB))
                    update = update.Replace("TYPE=", "ENGINE=");
                else update = update.Replace("ENGINE=", "TYPE=");
            }
            else
            {
                // On the main path, a null version or 4.x uses "TYPE=", while 5.x or a MariaDB
                // server uses "ENGINE=". Any other version string leaves the statement unchanged.
                if (mysqlversion == null || mysqlversion.StartsWith("4.")) update = update.Replace("ENGINE=", "TYPE=");
                else if (mysqlversion.StartsWith("5.") || mysqlversion.ToLower().Contains("maria")) update = update.Replace("TYPE=", "ENGINE=");
            }
            int i = 0;
            if (!useCbean) i = SqlHandler.MainDatabaseHandler().runUpdate(update, false, out exceptionCaught, out mySqlErr);
            else i = NORMETOAdmin.Admin.getCbean(false).runUpdate(update, (NORMETO_SSH_DB.ExternalDB)externalDb);
            if (!String.IsNullOrEmpty(mySqlErr))
            {
                // An "already exists" error counts as success, so re-running a create for an
                // existing table reports 1.
                if (mySqlErr.Contains("already exists")) return 1;
            }
            return exceptionCaught ? 0 : 1;
        }
    }
}
