/*
 * Imports BillFlash remittances as payments on patients' latest invoices, and defines the
 * balance-row type and comparers used to order balance data. The import handler reads the
 * BillFlash settings, fetches remit records as XML strings and labels each with a patient name and
 * date. After the user confirms them in a selection dialog, it processes each chosen remit
 * independently: it copies the account's last invoice, creates a payment transaction, saves the
 * invoice and recalculates balances. It then tallies each outcome into a summary message and
 * refreshes the form. BalHelp rows carry per-invoice or per-transaction balances, and the two
 * comparers sort them by account, date and id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;
using System.Data.SqlClient;
using System.Windows.Forms;
using Insurance837;
using static normeto.word.ExportToWord;
using NORMETO.VSP;
using normeto.opti.codesafe;
using normeto.opti.remidio;
using normeto.opti.billflash;
using normeto.opti.cooldoc;
using normeto.opti.kiosk;

namespace Insight3
{
    public partial class repPage_pd : Form
    {
        /// <summary>
        /// Each plain print mode has a matching custom_ counterpart in the same order.
        /// </summary>
        public enum print_types
        {
            full,
            past_due,
            past_due_wopayins,
            past_due_lastinv,
            selected,
            custom_full,
            custom_past_due,
            custom_past_due_wopayins,
            custom_past_due_lastinv,
            custom_selected
        };

        private enum saveFileType
        {
            datafile,
            datafile2,
            datatriz,
            billflash,
            zirmed
        };

        private delegate void popupDelegate(Control c, string results, string title);

        /// <summary>
        /// Pulls BillFlash remits, lets the user untick any, and posts the rest as payments. Each
        /// remit is a separate XML string read through the CNIcomponent getters.
        /// </summary>
        private void button11_Click_1(object sender, EventArgs e)
        {
            // A missing INI entry becomes an empty string, so the XML getters below always receive
            // a string.
            string billflashsettings = admin.readINIString(NORMETOAdmin.INI_FID_Types.BillFlash);
            if (billflashsettings == null)
                billflashsettings = "";

            string billerName = CNIcomponent.getStrFromXML(billflashsettings, "a");
            string secretApiKey = CNIcomponent.getStrFromXML(billflashsettings, "b");
            string billerId = CNIcomponent.getStrFromXML(billflashsettings, "d");

            // Only the biller ID is checked up front. A wrong name or key shows up later as a null
            // remit list.
            if (string.IsNullOrWhiteSpace(billerId))
            {
                MessageBox.Show("This BillFlash feature requires your Biller ID."+Environment.NewLine+"Go to Admin->Integrations and type in your Biller ID", "Missing Biller ID");
                return;
            }

            // The result is read in four ways: null means rejected credentials, an empty list
            // means nothing new, a three-item list starting with ERROR carries two message lines,
            // and anything else is a list of remit XML strings.
            List<string> remits = BillFlash.getBillFlashRemit(billerName, secretApiKey, billerId);

            if (remits == null)
            {
                MessageBox.Show("BillFlash username and password are incorrect. Check settings in Admin->Integrations.", "Error");
                return;
            }
            if (remits.Count == 0)
            {
                MessageBox.Show("No payment updates found.", "Remit Returned Nothing");
                return;
            }
            else if (remits.Count == 3 && remits[0] == "ERROR")
            {
                MessageBox.Show(remits[1] + Environment.NewLine + remits[2], "Error Connecting To BillFlash");
                return;
            }

            // The labels are built in a copy so that remits keeps the raw XML, index for index.
            // The dialog shows the labels but returns the raw strings.
            List<string> remitsDisplay = new List<string>(remits);
            AuditLog_RecordAction.AddWrapper opErr = null;
            for (int i = 0; i < remitsDisplay.Count; i++)
            {
                // A numeric AccountNo is replaced by the patient's name, and a non-numeric one is
                // shown as "Acct. Num: " plus its raw text. opErr is overwritten on every pass.
                string acctidIdx = CNIcomponent.getStrFromXML(remitsDisplay[i], "AccountNo", true);

                int acctid;
                if (!Int32.TryParse(acctidIdx, out acctid))
                    acctidIdx = "Acct. Num: " + acctidIdx;
                else
                    acctidIdx = admin.getPatientName(acctid, true, true, out opErr);

                // The date is read from remits[i] rather than the label, because the label at that
                // index has already been altered.
                DateTime? remitDate = CNIcomponent.getDateFromXML(remits[i], "Date");

                if (remitDate != null)
                    acctidIdx = acctidIdx + " " + NORMETOAdmin.displayDate(remitDate);

                remitsDisplay[i] = acctidIdx;
            }

            // Every remit starts ticked, so by default the dialog accepts all of them.
            bool[] startFlagged = new bool[remits.Count];
            for (int i = 0; i < startFlagged.Length; i++)
                startFlagged[i] = true;

            string[] finalArr = NORMETOSimpleSelect.showDialog(remits.ToArray(), "Confirm Payments", false, remitsDisplay.ToArray(), startFlagged);

            remits = new List<string>();
            ValneVo.AddRange(ref remits, finalArr);

            int cancelledPaymentsCount = ValneVo.getCount(remitsDisplay) - ValneVo.getCount(remits);

            if (remits != null && remits.Count > 0)
            {
                List<BillFlashRemitSuccess> remitSuccessList = new List<BillFlashRemitSuccess>();
                string lastThrownError = "";

                // Each remit runs in its own try, so one failure does not stop the rest. A remit
                // with AccountNo 0 or no last invoice adds no entry to remitSuccessList, so it is
                // missing from the summary counts.
                for (int i = 0; i < remits.Count; i++)
                {
                    try
                    {
                        int acctid = CNIcomponent.getIntFromXML(remits[i], "AccountNo");
                        if (acctid != 0)
                        {
                            Invoice invoice = admin.getLastInvoice(acctid, out opErr);
                            if (invoice != null)
                            {
                                // The untouched original invoice is passed to updateInvoice next
                                // to this modified copy.
                                Invoice newInv = NORMETOObject.MakeCopy<Invoice>(invoice, true, true);
                                DateTime? payDate = CNIcomponent.getDateFromXML(remits[i], "Date");
                                // A missing date falls back to today, and any time of day is
                                // dropped.
                                payDate = payDate == null ? DateTime.Today : payDate.Value.Date;
                                long amount = CNIcomponent.getMoneyFromXML(remits[i], "Amount");

                                // A zero amount is counted as NoPayment, and no transaction is
                                // created.
                                if (amount == 0)
                                {
                                    remitSuccessList.Add(BillFlashRemitSuccess.NoPayment);
                                    continue;
                                }

                                // payType stays -1 unless TransactionType exactly matches Cash
                                // (0), Credit (1) or Check (2). The match is case-sensitive.
                                int payType = -1;
                                // The memo is a readable text wrapped in a tags, followed by
                                // numbered XML fields. The closing tag is appended when the TransP
                                // is built.
                                StringBuilder newMemo = new StringBuilder("<a>Imported From BillFlash: ");
                                StringBuilder xmlMemo = new StringBuilder();
                                string internalMemo = CNIcomponent.getStrFromXML(remits[i], "InternalMemo", true);
                                string type = CNIcomponent.getStrFromXML(remits[i], "TransactionType", true);
                                if (type == "Cash")
                                {
                                    payType = 0;
                                    newMemo.Append("Cash");
                                    if (!string.IsNullOrEmpty(internalMemo))
                                        newMemo.Append(" - ").Append(internalMemo);
                                    // For cash, field 0 holds the memo, fields 1 and 2 both hold
                                    // the amount, and field 3 holds zero.
                                    xmlMemo.AppendFormat("<0>{0}</0>", internalMemo);
                                    xmlMemo.AppendFormat("<1>{0}</1>", NORMETOAdmin.displayMoney(amount, false));
                                    xmlMemo.AppendFormat("<2>{0}</2>", NORMETOAdmin.displayMoney(amount, false));
                                    xmlMemo.AppendFormat("<3>{0}</3>", NORMETOAdmin.displayMoney(0, false));
                                }
                                else if (type == "Credit")
                                {
                                    payType = 1;
                                    string cardNum = CNIcomponent.getStrFromXML(remits[i], "MaskedActNum", true);
                                    // Only the last four characters are kept, so "********4321"
                                    // becomes "4321". Strings of four characters or fewer are kept
                                    // whole.
                                    if (cardNum.Length > 4) cardNum = cardNum.Substring(cardNum.Length - 4);
                                    newMemo.Append("Credit Card - ");
                                    if (!string.IsNullOrEmpty(internalMemo))
                                        newMemo.Append(internalMemo).Append(" ");
                                    // Refund memos show [Refund] instead of the card digits.
                                    if (amount < 0) // Refunds come through as a negative amount.
                                        newMemo.Append("[Refund]");
                                    else
                                        newMemo.AppendFormat("[{0}]", cardNum);

                                    xmlMemo.AppendFormat("<1>{0}</1>", internalMemo);
                                    xmlMemo.AppendFormat("<2>{0}</2>", NORMETOAdmin.displayMoney(amount, false));
                                    xmlMemo.AppendFormat("<4>{0}</4>", cardNum);
                                }
                                else if (type == "Check")
                                {
                                    payType = 2;
                                    string checkNum = CNIcomponent.getStrFromXML(remits[i], "MaskedActNum", true);
                                    // This yields, for example, "Check - #1001 " followed by the
                                    // internal memo, even when that memo is empty.
                                    newMemo.Append("Check - #");
                                    newMemo.Append(checkNum).Append(" ");
                                    newMemo.Append(internalMemo);
                                    xmlMemo.AppendFormat("<0>{0}</0>", internalMemo);
                                    xmlMemo.AppendFormat("<1>{0}</1>", checkNum);
                                    xmlMemo.AppendFormat("<2>{0}</2>", NORMETOAdmin.displayMoney(amount, false));
                                }

                                if (payType == -1)
                                {
                                    remitSuccessList.Add(BillFlashRemitSuccess.InvalidType);
                                    continue;
                                }

                                // The amount is negated, so a 5000 payment becomes -5000 on the
                                // transaction and a -2000 refund becomes +2000. acctid is set
                                // through the initializer, not the constructor.
                                TransP pay = new TransP(0, payDate, invoice.invoice, -amount,
                                    0, 0, payType, newMemo + "</a>" + xmlMemo, invoice.locid, admin.getCurrentEmpid())
                                    { acctid = acctid };
                                // The new transaction id is stored on pay before the payment is
                                // attached to the invoice copy.
                                pay.transid = admin.createTransP(pay);

                                newInv.addPay(pay);
                                // The copy's patient balance moves by the transaction's pat_bal
                                // share.
                                newInv.pat_balance += pay.pat_bal;

                                // The transaction already exists at this point, so UpdateFailed
                                // means it was created but the invoice save did not succeed.
                                if (admin.updateInvoice(newInv, invoice))
                                    remitSuccessList.Add(BillFlashRemitSuccess.Success);
                                else
                                    remitSuccessList.Add(BillFlashRemitSuccess.UpdateFailed);

                                // Balances are recalculated whether or not the invoice update
                                // succeeded.
                                admin.updateBalances(newInv.acctid, true);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the first exception's full text is kept for the message; later ones
                        // are only counted.
                        if (string.IsNullOrWhiteSpace(lastThrownError))
                            lastThrownError = ex.ToString();

                        remitSuccessList.Add(BillFlashRemitSuccess.ThrownError);
                    }
                }

                // The title is Error! only when no remit succeeded, even if some failed for other
                // reasons.
                string title = "Payments Added!";
                if (!remitSuccessList.Contains(BillFlashRemitSuccess.Success))
                    title = "Error!";

                StringBuilder message = new StringBuilder();
                // One line per outcome that occurred. For example, 3 successes and 1 bad type give
                // two lines starting with 3 and 1.
                if (remitSuccessList.Contains(BillFlashRemitSuccess.Success))
                    message.Append(remitSuccessList.FindAll(bfrs => bfrs == BillFlashRemitSuccess.Success).Count).Append(" ").AppendLine(" payments successfully added!");
                if (remitSuccessList.Contains(BillFlashRemitSuccess.InvalidType))
                    message.Append(remitSuccessList.FindAll(bfrs => bfrs == BillFlashRemitSuccess.InvalidType).Count).Append(" ").AppendLine(" failed due to invalid payment type!");
                if (remitSuccessList.Contains(BillFlashRemitSuccess.NoPayment))
                    message.Append(remitSuccessList.FindAll(bfrs => bfrs == BillFlashRemitSuccess.NoPayment).Count).Append(" ").AppendLine(" failed due to no payment being made!");
                if (remitSuccessList.Contains(BillFlashRemitSuccess.UpdateFailed))
                    message.Append(remitSuccessList.FindAll(bfrs => bfrs == BillFlashRemitSuccess.UpdateFailed).Count).Append(" ").AppendLine(" failed due to failing to connect to and update the database!");
                if (remitSuccessList.Contains(BillFlashRemitSuccess.ThrownError))
                    message.Append(remitSuccessList.FindAll(bfrs => bfrs == BillFlashRemitSuccess.ThrownError).Count).Append(" ").AppendLine(" failed due to a miscellaneous error being thrown! (See below)").AppendLine(lastThrownError);

                CustomMessageBox.ShowBox(title, message.ToString(), true);
                // Refreshes the form after the import. Null sender and arguments are passed.
                btnRefresh_Click(null, null);
            }
        }

        /// <summary>
        /// Reuses button4_Click, passing the string "email" as the sender.
        /// </summary>
        private void button11_Click_2(object sender, EventArgs e)
        {
            button4_Click("email", e);
        }
        private enum BillFlashRemitSuccess
        {
            Success, ThrownError, InvalidType, NoPayment, UpdateFailed
        }

        /// <summary>
        /// The numeric box is editable only while the checkbox is ticked, and the display is
        /// redrawn on every toggle.
        /// </summary>
        private void chkBalToday_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox1.Enabled = chkBalToday.Checked;
            redrawCheckBox(null, null);
        }

        /// <summary>
        /// Display label used for write-off amounts.
        /// </summary>
        private static string writeoffDisplayString = "Provider Responsibility";

        /// <summary>
        /// One balance row. transactions holds child rows, and dayspast is measured from date.
        /// </summary>
        public class BalHelp
        {
            public int acctid;
            public DateTime? date;
            public DateTime? inv_date;
            public int dayspast;
            public int empid;
            public Invoice invoice;
            public int invoiceid;
            public int locid;
            public List<BalHelp> transactions;
            public long pat_bal;
            public Patient patient;
            public bool showthis;
            public int transid;
            /// <summary>
            /// Rows start visible. dayspast is computed from _date relative to fromDate.
            /// </summary>
            public BalHelp(int _locid, DateTime? _date, DateTime? _inv_date, int _invoiceid, int _empid, int _acctid, long _pat_bal, DateTime? fromDate, int _transid)
            {
                showthis = true;

                locid = _locid;
                pat_bal = _pat_bal;
                date = _date;
                inv_date = _inv_date;
                dayspast = getPastDue(_date, fromDate);
                empid = _empid;
                acctid = _acctid;
                invoiceid = _invoiceid;
                transid = _transid;
                transactions = new List<BalHelp>();
            }

            /// <summary>
            /// True only when all three dates exist and the row date is earlier than the patient's
            /// last payment.
            /// </summary>
            public bool lastPaidAfterTrans()
            {
                if (this.date == null || this.patient == null || this.patient.last_paid == null)
                    return false;

                return this.date.Value.CompareTo(this.patient.last_paid) == -1;
            }

            /// <summary>
            /// Moves the row date to the last payment when that payment is later, provided there is
            /// no fromDate or the payment is not after it. For example, a row on day 10 with a
            /// payment on day 40 and fromDate on day 60 becomes day 40, and dayspast is recomputed
            /// from day 40.
            /// </summary>
            internal void setToLastPayment(DateTime? fromDate)
            {
                if (lastPaidAfterTrans())
                    if (fromDate == null || fromDate.Value.CompareTo(patient.last_paid.Value) > -1)
                    {
                        this.dayspast = getPastDue(this.patient.last_paid, fromDate);
                        date = patient.last_paid;
                    }
            }
        }

        #region COMPARERS
        /// <summary>
        /// Sorts by account, then invoice date, then invoice id. Within one invoice, rows with a
        /// transid come first ordered by transid, and rows with transid 0 follow ordered by date.
        /// </summary>
        private class BalHelpComparer : IComparer<BalHelp>
        {
            public virtual int Compare(BalHelp a, BalHelp b)
            {
                if (a.acctid == b.acctid)
                {
                    // Two null invoice dates count as equal. A null against a real date compares
                    // as DateTime.MinValue, so it sorts first.
                    if (a.inv_date.Equals(b.inv_date)) // Date is equivalent
                        if (a.invoiceid != b.invoiceid)
                            return Compare(a.invoiceid, b.invoiceid);
                        else
                            if (a.transid == 0 && b.transid == 0)
                            return DateTime.Compare(a.date.Value, b.date.Value);
                        else if (a.transid == 0)
                            return 1;
                        else if (b.transid == 0)
                            return -1;
                        else
                            return Compare(a.transid, b.transid);
                    else
                        return DateTime.Compare(a.inv_date.GetValueOrDefault(), b.inv_date.GetValueOrDefault());
                }
                else
                    return Compare(a.acctid, b.acctid);
            }
            /// <summary>
            /// Returns -1, 0 or 1 without subtracting, so large ids cannot overflow.
            /// </summary>
            private int Compare(int x, int y)
            {
                if (x > y)
                {
                    return 1;
                }
                else if (y > x)
                {
                    return -1;
                }
                else
                    return 0;
            }
        }
        /// <summary>
        /// Sorts invoices by account, then date, then invoice number. A missing date compares as
        /// DateTime.MinValue and sorts first.
        /// </summary>
        private class InvoiceComparer : IComparer<Invoice>
        {
            public virtual int Compare(Invoice a, Invoice b)
            {
                if (a.acctid != b.acctid)
                    return Compare(a.acctid, b.acctid);

                if (a.date.GetValueOrDefault().Equals(b.date.GetValueOrDefault())) // Date is equivalent
                    return Compare(a.invoice, b.invoice);
                else
                    return DateTime.Compare((DateTime)a.date.GetValueOrDefault(), (DateTime)b.date.GetValueOrDefault());
            }
            private int Compare(int x, int y)
            {
                if (x > y)
                {
                    return 1;
                }
                else if (y > x)
                {
                    return -1;
                }
                else
                    return 0;
            }
        }
        #endregion

        /// <summary>
        /// Static, so every instance of the form shares it. It starts null.
        /// </summary>
        private static NORMETOErrorTracker post2portal_errorTracker = null;

        /// <summary>
        /// Every edit to the number redraws the display, just as toggling the checkbox does.
        /// </summary>
        private void numericTextBox1_TextChanged(object sender, EventArgs e)
        {
            redrawCheckBox(null, null);
        }
    }
}
