/*
 * Computes past-due aging buckets, balance totals and the statement value arrays for the report
 * form. getPastDueInvoices looks at each account's invoices in parallel and keeps only the entries
 * that make up the balance still open after the last point where the running patient balance came
 * back to zero. getVals fills the shared printStatic.vals arrays from the patient, the last
 * invoice and the trans rows, using the getTot* column sums and getPast for the 30/60/90/120
 * buckets. Locations and referral defaults are loaded on first use and cached in the form's locs
 * and pro_refs fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using Aga.Controls.Tree;
using normeto.opti.utilities;
using Callaren;
using normeto.opti.printing;
using System.ComponentModel;
using normeto.opti.eyecarrot;
using Patient = normeto.libs.Patient;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Runtime.Versioning;
using GaldeRel;
using DORSAREN;
using DorsaNex;
using static normeto.libs.Company;


namespace Insight3
{
    #region Class_repPage_pd
    public partial class repPage_pd : Form
    {
        /// <summary>
        /// Returns the location ids a report should cover, based on the location combo box.
        /// </summary>
        private List<int> getLocationID()
        {
            // Single-location setups, or no selection, fall back to location 1. A plain location
            // gives its own id, and a group gives its member ids.
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
                return new List<int> { 1 };
            else if (cmbLocation.SelectedItem is NORMETOLocation)
                return new List<int> { ((NORMETOLocation)cmbLocation.SelectedItem).locid };
            else if (cmbLocation.SelectedItem is NORMETOGroupItem)
            {
                // Returns the group's own ids list, not a copy, so a caller that changes the
                // result also changes the group item. An empty group, or a combo item of any other
                // type, yields {0}.
                if (((NORMETOGroupItem)cmbLocation.SelectedItem).ids.Count > 0)
                    return ((NORMETOGroupItem)cmbLocation.SelectedItem).ids;
                else
                    return new List<int> { 0 };
            }
            return new List<int> { 0 };
        }

        /// <summary>
        /// creates last 30, 60, 90 etc values from Trans payment string values
        /// for past due invoice total statement
        /// num is 1 if trans is pat pay, otherwise 0
        /// returns amounts formatted with 2 decimal places
        /// </summary>
        private static string getPast(int sdays, int edays, int num, string[][] trans)
        {
            // x ends as the index of the last row whose balance column reads exactly "0.00". It
            // stays -1 when no row does, so the run then starts at row 0.
            int x = -1;
            const int INVOICEDT = 14;

            // With no rows, every bucket shows zero.
            if (trans.Length == 0)
            {
                return "0.00";
            }
            for (int i = 0; i < trans.Length; i++)
            {
                // num picks the column: 0 checks column 13 and 1 checks column 12. The same column
                // supplies the returned amount.
                if (num == 0)
                {
                    if (trans[i][13].Equals("0.00"))
                    {
                        x = i;
                    }
                }
                else if (trans[i][12].Equals("0.00"))
                {
                    x = i;
                }
            }
            // A zero balance on the final row means nothing is open, so no bucket gets an amount.
            if (x == trans.Length - 1)
            {
                return "0.00";
            }
            // The age comes from the invoice date of the first row after the last zero balance,
            // which is where the current unpaid run starts. If readDate gives no value, the
            // default DateTime makes days very large, so it lands in the open-ended bucket.
            var startDate = NORMETOAdmin.readDate(trans[x + 1][INVOICEDT]);
            int days = (DateTime.Today.Subtract(startDate.GetValueOrDefault())).Days;
            // An end of -1 marks the last, open-ended bucket, such as 121 and over.
            if (edays == -1)
            {
                edays = Int32.MaxValue;
            }
            // The range is inclusive on both ends. Because getVals passes ranges that do not
            // overlap, at most one bucket per column gets an amount. Example: the last zero is at
            // row 0, row 1 is dated 45 days ago and the last row reads "40.00". The 31–60 call
            // returns "40.00" and the other calls return "0.00".
            if (edays < days || days < sdays)
            {
                return "0.00";
            }
            // The amount returned is the final row's running balance string, shown as is.
            x = trans.Length - 1;
            if (num == 0)
            {
                return trans[x][13];
            }
            return trans[x][12];
        }

        /// <summary>
        /// returns which category an invoice fits in when doing past due statements
        /// 0,30,60 etc
        /// </summary>
        public int getPastDue(DateTime? d)
        {
            return getPastDue(d, fromDate);
        }

        /// <summary>
        /// Returns a bucket code: 0 (same day or no date), 1 (under 30 days), 30, 60, 90 or 120.
        /// The reference date is fromDate, or today when fromDate has no value.
        /// </summary>
        public static int getPastDue(DateTime? d, DateTime? fromDate)
        {
            // A missing date counts as current.
            if (!d.HasValue)
            {
                return 0;
            }
            var d2 = d.Value;
            var date = DateTime.Today;
            if (fromDate.HasValue)
            {
                // Only the reference date is truncated to midnight; d keeps its time. A d later on
                // the same day therefore does not compare equal and falls into bucket 1.
                date = fromDate.Value.Date;
            }
            if (date.CompareTo(d2) == 0)
                return 0;
            // Each check is strict. With a reference date of Jan 31, Jan 10 is after Jan 1 and
            // gives 1. Dec 15 is not after Jan 1 but is after Dec 2, so it gives 30. A date
            // exactly 30 days back moves to the next bucket. Future dates also give 1.
            if (date.AddDays(-30).CompareTo(d2) == -1)
            {
                return 1;
            }
            if (date.AddDays(-60).CompareTo(d2) == -1)
            {
                return 30;
            }
            if (date.AddDays(-90).CompareTo(d2) == -1)
            {
                return 60;
            }
            if (date.AddDays(-120).CompareTo(d2) == -1)
            {
                return 90;
            }
            // Dates 120 or more days back all share the last bucket.
            return 120;
        }

        /// <summary>
        /// List<Invoice> - returns a List of Invoice with patient balance > 0, and past due --> does not consider payment date of Trans
        /// 
        /// Note that a patient could get a second invoice when they still have past due, if the older invoices have completely paid
        /// 
        /// i.e. oct 1 invoice 1 - $100
        /// paid oct 15 1, oct 16 2
        /// no more past due
        /// nov 1 invoice 2 - $65
        /// still past due
        /// </summary>
        private List<BalHelp> getPastDueInvoices(List<Invoice> invList, BackgroundWorker bw)
        {
            // A cancel requested before any work, or no invoices, returns an empty list rather
            // than null.
            if (bw != null && bw.CancellationPending)
                return new List<BalHelp>();

            if (!invList.NotNullOrEmpty())
                return new List<BalHelp>();

            // Each account is processed once, no matter how many of its invoices are in invList.
            var ids = invList.Select(i => i.acctid).Distinct();
            if (!ids.Any())
                return new List<BalHelp>();

            //get ids
            var uniqueAcctidList = ids.ToList();
            if (!uniqueAcctidList.NotNullOrEmpty())
                return new List<BalHelp>();

            if (bw != null)
                bw.ReportProgress(0);

            // Worker threads add results concurrently. ConcurrentBag does not keep insertion
            // order, so the returned list is not grouped or sorted by account.
            ConcurrentBag<BalHelp> pastDuesBag = new ConcurrentBag<BalHelp>();

            long count = 0;

            // The lock and stopwatch exist only when a BackgroundWorker is given. Every later use
            // of them is guarded by bw != null.
            object lockObj = null;
            Stopwatch sw = null;

            if (bw != null)
            {
                lockObj = new object();
                sw = new Stopwatch();
                sw.Start();
            }

            // Cancelling this token makes Parallel.For throw OperationCanceledException, which is
            // turned into an empty result below. The degree of parallelism is capped only when the
            // admin setting has a value.
            var cancellationTokenSource = new CancellationTokenSource();
            ParallelOptions po = new ParallelOptions { CancellationToken = cancellationTokenSource.Token };
            var MaxDegreeOfParallelism = NORMETOAdmin.Admin.MaxDegreeOfParallelism;
            if (MaxDegreeOfParallelism != null)
                po.MaxDegreeOfParallelism = MaxDegreeOfParallelism.Value;

            try
            {
                // Each iteration handles one account on its own: it builds a local list and total
                // and touches shared state only through the bag and the progress counter. A return
                // inside the lambda skips just this account.
                Parallel.For(0, uniqueAcctidList.Count, po, (i) =>
                {
                    try
                    {
                        var acctid = uniqueAcctidList[i];
                        Invoice invFind = new Invoice { acctid = acctid };
                        long tot = 0;
                        List<BalHelp> pastBalHelp = new List<BalHelp>();

                        //get all invoices for acctid
                        List<Invoice> invs = ValneVo.SearchList_GetAllMatching(invFind, invList, NORMETOObject.CompareAcctid());
                        // Voided invoices are ignored completely. tot is the running patient
                        // balance across the account's invoices, in list order.
                        foreach (var inv in invs)
                        {
                            if (!inv.void_date.HasValue)
                            {
                                // When the balance is back at zero before an invoice starts,
                                // everything collected so far is dropped. Older invoices that were
                                // fully paid off therefore never appear as past due.
                                if (tot == 0)
                                {
                                    pastBalHelp.Clear();
                                }

                                // In merge modes, an invoice with no open trans or payment lines
                                // still gets a placeholder entry with zero balance, so it can be
                                // counted as the last invoice.
                                if (compStatic.multiLocation && (compStatic.pastduetype == pastdue_multiloc.merge_last_invoice || compStatic.pastduetype == pastdue_multiloc.merge_last_invoice_with_pay_loc) && hasNoTransOrPaysWithPatBal(inv))
                                {
                                    var transDate = inv.date;
                                    BalHelp tempBalHelp = new BalHelp(inv.locid, transDate, inv.date, inv.invoice, inv.empid, inv.acctid, 0, fromDate, 0);
                                    tempBalHelp.invoice = inv;

                                    pastBalHelp.Add(tempBalHelp);
                                }
                                else
                                {
                                    for (int j = 0; j < inv.trans.Count; j++)
                                    {
                                        Trans transc = inv.trans[j];
                                        if (!transc.isVoid() && transc.pat_bal != 0)
                                        {
                                            // A trans line without its own invoice date uses the
                                            // invoice date. That date is what the entry's aging is
                                            // based on.
                                            var transDate = transc.invoicedt;
                                            if (transDate == null)
                                            {
                                                transDate = inv.date;
                                            }
                                            var tempBalHelp = new BalHelp(inv.locid, transDate, inv.date, transc.invoiceid, inv.empid, inv.acctid, transc.pat_bal, fromDate, transc.transid);
                                            tempBalHelp.invoice = inv;

                                            pastBalHelp.Add(tempBalHelp);
                                            tot += transc.pat_bal;
                                        }
                                    }

                                    for (int j = 0; j < inv.pays.Count; j++)
                                    {
                                        TransP transp = inv.pays[j];
                                        if (!transp.isVoided() && transp.pat_bal != 0)
                                        {
                                            var transDate = transp.day;
                                            if (transDate == null)
                                            {
                                                transDate = inv.date;
                                            }
                                            // Payment entries take the payment's own location in
                                            // the separate and pay-location modes, and the
                                            // invoice's location otherwise.
                                            var tempBalHelp = new BalHelp(((compStatic.pastduetype == pastdue_multiloc.separate || compStatic.pastduetype == pastdue_multiloc.merge_last_invoice_with_pay_loc || compStatic.pastduetype == pastdue_multiloc.merge_patient_loc_with_pay_locs)) ? transp.locid : inv.locid,
                                                transDate, inv.date, inv.invoice, inv.empid, inv.acctid, transp.pat_bal, fromDate, 0);
                                            tempBalHelp.invoice = inv;

                                            pastBalHelp.Add(tempBalHelp);
                                            tot += transp.pat_bal;
                                        }
                                    }
                                }
                            }
                        }

                        // An account that nets to zero, or has nothing collected, adds nothing.
                        if (tot == 0 || pastBalHelp.Count < 1)
                            return;

                        //not internal balancing, exact balancing
                        List<BalHelp> bhList = new List<BalHelp>();
                        // Second pass over the collected entries: the running sum is restarted and
                        // bhList is cleared whenever it hits zero, so only entries after the last
                        // zero point remain. Example: +100, -100, +65 leaves only the +65 entry,
                        // with tot 65.
                        tot = 0;
                        for (int p = 0; p < pastBalHelp.Count; p++)
                        {
                            BalHelp bh = pastBalHelp[p];
                            bhList.Add(bh);
                            tot += bh.pat_bal;
                            if (tot == 0)
                                bhList.Clear();
                        }
                        // Only a non-zero remainder is published to the shared bag.
                        if (tot != 0 && bhList.Count > 0)
                        {
                            foreach (var bhTemp in bhList)
                            {
                                pastDuesBag.Add(bhTemp);
                            }
                        }
                    }
                    finally
                    {
                        // Runs even when the account was skipped by the early return, so the
                        // progress count covers every account.
                        Interlocked.Increment(ref count);

                        // Double-checked: the cheap elapsed-time test avoids the lock on most
                        // iterations. The second test inside the lock stops several threads from
                        // reporting for the same interval.
                        if (bw != null && sw.ElapsedMilliseconds > 1000)
                        {
                            lock (lockObj)
                            {
                                if (sw.ElapsedMilliseconds > 1000)
                                {
                                    // Cancellation is checked here, at most about once a second.
                                    // Reset stops the stopwatch at zero, so no later iteration
                                    // enters this block again.
                                    if (bw.CancellationPending)
                                    {
                                        cancellationTokenSource.Cancel();
                                        sw.Reset();
                                    }
                                    else
                                    {
                                        // Percentage of accounts finished. Example: 250 of 1000
                                        // done reports 25.
                                        bw.ReportProgress((int)(100 * Interlocked.Read(ref count) / uniqueAcctidList.Count));
                                        sw.Restart();
                                    }
                                }
                            }
                        }
                    }
                });
            }
            catch (OperationCanceledException) { return new List<BalHelp>(); }

            // A cancel requested after the loop finished still throws away the collected results.
            if (bw != null)
            {
                sw.Stop();
                if (bw.CancellationPending)
                {
                    return new List<BalHelp>();
                }
            }

            return pastDuesBag.ToList();
        }

        /// <summary>
        /// patient invoice where inv.patbal should match trans.patbal and pays.patbal
        /// </summary>
        public bool hasNoTransOrPaysWithPatBal(Invoice inv)
        {
            //get all trans + pays with pat bal != $0.00
            for (int i = 0; i < inv.trans.Count; i++)
            {
                // Void lines and zero-balance lines do not count as open. An invoice with no lines
                // at all returns true.
                Trans transc = inv.trans[i];
                if (!transc.isVoid() && transc.pat_bal != 0)
                {
                    return false;
                }
            }

            for (int j = 0; j < inv.pays.Count; j++)
            {
                TransP transp = inv.pays[j];
                if (!transp.isVoided() && transp.pat_bal != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads trans by column rather than by row: trans[0] holds dates and trans[5] holds
        /// amounts, indexed by position. The value returned is the summed total, not a row's
        /// string.
        /// </summary>
        private string getPastDuePat(int sdays, int edays, string[][] trans)
        {
            if (trans.Length == 0)
            {
                return "0.00";
            }
            int x = -1;
            long total = 0;
            // x is the last position where the running total of trans[5] is zero. Aging starts at
            // the position after it, as in getPast.
            for (int i = 0; i < trans[0].Length; i++)
            {
                total += NORMETOAdmin.getMoneyValue(trans[5][i]);
                if (total == 0)
                {
                    x = i;
                }
            }
            // A running total that ends at zero means no open balance.
            if (x == trans[0].Length - 1)
            {
                return "0.00";
            }
            // As in getPast, the first entry after the last zero sets the age. The total is
            // returned only when that age falls inside sdays–edays, where -1 means no upper limit.
            var startDate = NORMETOAdmin.readDate(trans[0][x + 1]);
            int days = (DateTime.Today.Subtract(startDate.GetValueOrDefault())).Days;
            if (edays == -1)
            {
                edays = Int32.MaxValue;
            }
            if (edays < days || days < sdays)
            {
                return "0.00";
            }
            return NORMETOAdmin.displayMoney(total, false);
        }

        /// <summary>
        /// Turns a getPastDue code into a label. Code 1 gives "&lt;30", 30 gives "60", 60 gives
        /// "90", 90 gives "120" and 120 gives "120+".
        /// </summary>
        public static string getPastDueText(int i)
        {
            if (i == 0)
                return "today";
            if (i < 30)
            {
                return "<30";
            }

            if (i < 60)
            {
                return "60";
            }
            if (i < 90)
            {
                return "90";
            }
            if (i < 120)
            {
                return "120";
            }
            return "120+";
        }

        /// <summary>
        /// Sets pat - and - alAddWrap which is the aggregation of all read SD and AK fields, for the purpose of auditlog
        /// </summary>
        public virtual Patient getPat(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Virtual, so a derived form can supply patients from elsewhere. The wrapper collects
            // the audit-log data for the fields read.
            return admin.getPatient(acctid, out alAddWrap);
        }

        private string[] getPatVals(Patient pat, bool multiloc, int locid, out AuditLog_RecordAction.AddWrapper alAddWrap,
            bool ignoreCellphone, long? tot_pat)
        {

            // The doctor is looked up from the patient's "u" value. The location list comes from
            // the getLocs cache.
            return Callaren.Utilities3.getPatValsSD(pat, getDoctorName(pat.getIntValue("u")), multiloc,
               locid, getLocs(), out alAddWrap, ignoreCellphone, tot_pat);
        }

        private NORMETOLocation[] getLocs()
        {
            // Loaded once per form instance. Later calls reuse the same array, so locations
            // changed afterwards are not seen here.
            if (locs == null)
                locs = admin.getLocs(false, false);
            return locs;
        }

        private string getLocationName(int locid)
        {
            var locs = getLocs();
            for (int i = 0; i < locs.Length; i++)
                if (locs[i].locid == locid)
                    return locs[i].name;
            // An unknown id falls back to showing the number itself.
            return locid.ToString();
        }

        private string[][] getPatValues(int[] acctids, bool getPortal, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // The list starts null and is passed by ref to ValneVo.Add for each patient found.
            // Account ids with no patient add no row, so the result can be shorter than acctids.
            alAddWrapList = null;
            var res = new List<string[]>();
            for (int i = 0; i < acctids.Length; i++)
            {
                AuditLog_RecordAction.AddWrapper addWrap = null;
                var pat = getPat(acctids[i], out addWrap);
                if (pat != null)
                {
                    res.Add(LinkedFields.getPatValues(pat,
                        getDoctor(pat.getIntValue("u")),
                        null,
                        getInsurance(pat.getInsuranceNameWithPlan(0)),
                        getInsurance(pat.getInsuranceNameWithPlan(1)),
                        getInsurance(pat.getInsuranceNameWithPlan(2)),
                        getProRef(pat.getReferral(), out addWrap), admin,
                        getInsurance(pat.getInsuranceNameWithPlan(3)),
                        getInsurance(pat.getInsuranceNameWithPlan(4)),
                        getInsurance(pat.getInsuranceNameWithPlan(5)),
                        getPrimRef(pat.getValue(Patient.pfields.source), out addWrap), getPortal, null, out addWrap));

                    ValneVo.Add(ref alAddWrapList, addWrap);
                }
            }
            return res.ToArray();
        }

        /// <summary>
        /// Sets and gets Patient's secondary referral info
        /// </summary>
        public virtual string[] getProRef(string referal, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // getProRef and getPrimRef share the pro_refs cache, read from
            // admin.readPatientDefaults on first use.
            if (pro_refs == null)
            {
                pro_refs = admin.readPatientDefaults();
            }

            // Passes the form's acctid field, not a patient's. The true flag selects secondary
            // referral data, and getPrimRef passes false for primary.
            return LinkedFields.getProRefInfo(acctid, referal, pro_refs, true, out alAddWrap);
        }

        /// <summary>
        /// Sets and gets Patient's primary referral info
        /// </summary>
        public virtual string[] getPrimRef(string referal, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            if (pro_refs == null)
            {
                pro_refs = admin.readPatientDefaults();
            }

            return LinkedFields.getProRefInfo(acctid, referal, pro_refs, false, out alAddWrap);
        }

        private static long getTotAdjBals(string[][] vals)
        {
            return getTotBals(vals, 1);
        }

        private static long getTotBals(string[][] vals, int type)
        {
            long total = 0;
            // type picks the money column to sum: 0 gives 7 (fees), 1 gives 9 (adjustments), 2
            // gives 8 (insurance), 3 gives 10 (patient) and 4 gives 15 (paid). Any other type sums
            // column 0.
            int loc = 0; // fees balances
            if (type == 0)
            {
                loc = 7;
            }
            else if (type == 1)
            {
                loc = 9;
            }
            else if (type == 2)
            {
                loc = 8;
            }
            else if (type == 3)
            {
                loc = 10;
            }
            else if (type == 4)
            {
                loc = 15;
            }

            // Rows whose column 2 is null or starts with "VOID" are left out of every total.
            for (int i = 0; i < vals.Length; i++)
            {
                if (vals[i][2] != null && !vals[i][2].StartsWith("VOID"))
                {
                    total += NORMETOAdmin.getMoneyValue(vals[i][loc]);
                }
            }
            return total;
        }

        private static long getTotFeesBals(string[][] vals)
        {
            return getTotBals(vals, 0);
        }

        private static long getTotInsBals(string[][] vals)
        {
            return getTotBals(vals, 2);
        }

        private static long getTotPaid(string[][] vals)
        {
            return getTotBals(vals, 4);
        }

        private static long getTotPatBals(string[][] vals)
        {
            return getTotBals(vals, 3);
        }


        /// <summary>
        /// returns arrays of values to declare arrays in statement file
        /// </summary>
        internal static string[][][] getVals(Patient patient, Employee[] emps, Insurance[] ins, Company c, Invoice_View iv, Invoice last_inv, string[][] trans, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            AuditLog_RecordAction.AddWrapper addWrap = null;

            // When audit logging is on, two read actions are recorded, one for the patient's
            // demographics and one for the last invoice. The caller gets them in alAddWrapList;
            // otherwise the list stays null.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                var al_RecordAction = new AuditLog_RecordAction(patient.acctid, null, false, null, null, AuditLog_RecordAction.TABLE_patients_STR, 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None, false, null, null, null)
                {
                    subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.None },
                    description = "Patient Demographics and balances"
                };
                addWrap = new AuditLog_RecordAction.AddWrapper(al_RecordAction);

                ValneVo.Add(ref alAddWrapList, addWrap);
                al_RecordAction = new AuditLog_RecordAction(last_inv.acctid, null, false, last_inv.invoice, null, AuditLog_RecordAction.TABLE_invoice_STR, 0, null, NORMETOAdmin.DataType.Invoice, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.None, false, null, null, null)
                {
                    description = "Patient Invoice details"
                };
                addWrap = new AuditLog_RecordAction.AddWrapper(al_RecordAction);

                ValneVo.Add(ref alAddWrapList, addWrap);
            }

            // Writes into the shared printStatic.vals arrays and returns that same reference. Each
            // call overwrites the previous statement's values, and any slot not written here keeps
            // its earlier value. Values go into index 2 of each entry.
            var vals = printStatic.vals;
            LinkedFields.setPatientVals(vals[0], patient, getEmpInitialsfromID(patient.getIntValue(Patient.getPattern(Patient.pfields.empid)), emps), out addWrap);
            LinkedFields.setPatientInsVals(vals[1], patient, ins);
            LinkedFields.setCompanyVals(vals[2], iv, c, iv.footer);
            // Section 3 holds the last invoice's own figures. Balance due is patient balance plus
            // insurance balance.
            vals[3][0][2] = last_inv.invoice.ToString();
            vals[3][1][2] = NORMETOAdmin.displayDate(last_inv.date);
            vals[3][2][2] = NORMETOAdmin.displayMoney(last_inv.getFeesTot(), false);
            vals[3][3][2] = NORMETOAdmin.displayMoney(last_inv.pat_balance + last_inv.ins_balance, false);
            vals[3][4][2] = NORMETOAdmin.displayMoney(last_inv.pat_balance, false);
            vals[3][5][2] = NORMETOAdmin.displayMoney(last_inv.ins_balance, false);
            vals[3][6][2] = NORMETOAdmin.displayMoney(last_inv.getAdj(), false);
            vals[3][7][2] = getEmpNameFromID(last_inv.empid, emps);
            vals[3][8][2] = getEmpInitialsfromID(last_inv.empid, emps);
            vals[3][9][2] = last_inv.getNotes();
            vals[3][10][2] = "";
            vals[3][11][2] = "";
            vals[3][12][2] = "";
            vals[3][13][2] = NORMETOAdmin.displayMoney(last_inv.getFeesPatTot(), false);
            vals[3][14][2] = NORMETOAdmin.displayMoney(last_inv.getFeesInsTot(), false);
            vals[3][15][2] = NORMETOAdmin.displayMoney(last_inv.getPaid(), false);
            vals[3][16][2] = NORMETOAdmin.displayMoney(last_inv.getPaidPat(), false);
            vals[3][17][2] = NORMETOAdmin.displayMoney(last_inv.getPaidIns(0), false);
            // Slots 10–12 stay empty unless there are trans rows. In that case they hold the last
            // row's column 12, its column 13 and their sum.
            if (trans != null && trans.Length != 0)
            {
                vals[3][10][2] = trans[trans.Length - 1][12];
                vals[3][11][2] = trans[trans.Length - 1][13];
                vals[3][12][2] = NORMETOAdmin.displayMoney(NORMETOAdmin.getMoneyValue(trans[trans.Length - 1][12]) + NORMETOAdmin.getMoneyValue(trans[trans.Length - 1][13]), false);
            }
            var inb = getTotInsBals(trans);
            var pbt = getTotPatBals(trans);
            var adj = getTotAdjBals(trans);
            // Provider name, licence and NPI are set only when the invoice's employee is found.
            // Otherwise those slots are not touched.
            var emp = getEmp(last_inv.empid, emps);
            if (emp != null)
            {
                vals[3][18][2] = emp.ToString(false, true, true);
                vals[3][19][2] = emp.liscnum;
                vals[3][20][2] = emp.npi;
            }
            vals[3][21][2] = NORMETOAdmin.displayMoney(last_inv.getDiscTot(), false);
            vals[3][22][2] = NORMETOAdmin.displayMoney(last_inv.getDiscPat(), false);
            vals[3][23][2] = NORMETOAdmin.displayMoney(last_inv.getDiscIns(), false);
            vals[3][24][2] = NORMETOAdmin.displayMoney(last_inv.pat_balance + last_inv.ins_balance - last_inv.getDiscTot(), false);
            vals[3][25][2] = NORMETOAdmin.displayMoney(last_inv.pat_balance - last_inv.getDiscPat(), false);
            vals[3][26][2] = NORMETOAdmin.displayMoney(last_inv.ins_balance - last_inv.getDiscIns(), false);

            // Section 4 holds account-wide totals from the trans rows. Slot 0 is patient plus
            // insurance plus adjustments, and slot 1 is patient plus insurance.
            vals[4][0][2] = NORMETOAdmin.displayMoney(pbt + inb + adj, false);
            vals[4][1][2] = NORMETOAdmin.displayMoney(pbt + inb, false);
            vals[4][2][2] = NORMETOAdmin.displayMoney(inb, false);
            vals[4][3][2] = NORMETOAdmin.displayMoney(pbt, false);
            vals[4][4][2] = NORMETOAdmin.displayMoney(adj, false);
            // Slots 5–7 subtract the last invoice's share to give the earlier balance. Example: a
            // patient total of 15000 with a last invoice patient balance of 4000 passes 11000 to
            // displayMoney.
            vals[4][5][2] = NORMETOAdmin.displayMoney(inb - last_inv.ins_balance, false);
            vals[4][6][2] = NORMETOAdmin.displayMoney(pbt - last_inv.pat_balance, false);
            vals[4][7][2] = NORMETOAdmin.displayMoney(adj - last_inv.getAdj(), false);

            // Slots 8–12 age column 13 (num 0) over 0–30, 31–60, 61–90, 91–120 and 121+ days.
            vals[4][8][2] = getPast(0, 30, 0, trans);
            vals[4][9][2] = getPast(31, 60, 0, trans);
            vals[4][10][2] = getPast(61, 90, 0, trans);
            vals[4][11][2] = getPast(91, 120, 0, trans);
            vals[4][12][2] = getPast(121, -1, 0, trans);
            // Slots 13–17 age column 12 (num 1) over the same ranges. Slot 18 is today's date and
            // slot 19 is the total paid from column 15.
            vals[4][13][2] = getPast(0, 30, 1, trans);
            vals[4][14][2] = getPast(31, 60, 1, trans);
            vals[4][15][2] = getPast(61, 90, 1, trans);
            vals[4][16][2] = getPast(91, 120, 1, trans);
            vals[4][17][2] = getPast(121, -1, 1, trans);
            vals[4][18][2] = NORMETOAdmin.displayDate(DateTime.Today);
            vals[4][19][2] = NORMETOAdmin.displayMoney(getTotPaid(trans), false);
            return vals;
        }
    }
    #endregion Class_repPage_pd
}
