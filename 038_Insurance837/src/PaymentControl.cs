/*
 * Edits one InsPayment: a payment date, a list of decimal amounts coded with the claim adjustment
 * codes, and up to three adjustment rows, each a PaymentDetailControl. The Load handler and the
 * Value setter copy the held payment into the controls; the Value getter checks the rows, writes
 * the controls back into that same payment object and returns it. errorString gathers this
 * control's own checks and each row's messages for display.
 */
using System;
using System.Windows.Forms;

using normeto.opti.utilities;
using normeto.libs;
using System.Collections.Generic;

namespace Insurance837
{
    public partial class PaymentControl : UserControl
    {
        /// <summary>
        /// The payment being edited; the getter changes and returns this same instance, so a caller
        /// holding it sees every read-back.
        /// </summary>
        InsPayment pd;

        public PaymentControl()
        {
            InitializeComponent();

            listOfDecimal1.CodeList = Ins837_5010.claimAdjustmentCodes;
            listOfDecimal1.ListChanged += listOfDecimal1_ListChanged;
        }

        private void listOfDecimal1_ListChanged(object sender, ListOfSelectableItems.ItemListArgs e)
        {
        }

        public PaymentControl(InsPayment pd)
            : this()
        {
            this.pd = pd;
        }

        public string errorString
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Compared with midnight at the start of tomorrow, so any time today passes and
                // anything later fails.
                if (this.dateTimePicker1.Value > DateTime.Today.AddDays(1))
                    sb.AppendLine("Payment date cannot be a future date.");

                if (this.Enabled && (listOfDecimal1.Value == null || listOfDecimal1.Value.Count < 1))
                    sb.AppendLine("Primary payer payment information is missing.");

                sb.Append(paymentDetailControl1.errorString);
                sb.Append(paymentDetailControl2.errorString);
                sb.Append(paymentDetailControl3.errorString);

                return sb.ToString();
            }
        }

        public InsPayment Value
        {
            get
            {
                if (pd == null)
                    pd = new InsPayment();

                // Rows are checked in order and the first bad one throws before pd is written, so
                // a failed read leaves the payment as it was, apart from its creation above.
                if (!string.IsNullOrEmpty(paymentDetailControl1.errorString))
                {
                    throw new NORMETOException("Payment", "On the first detail line.\n" + paymentDetailControl1.errorString);
                }
                else if (!string.IsNullOrEmpty(paymentDetailControl2.errorString))
                {
                    throw new NORMETOException("Payment", "On the second detail line.\n" + paymentDetailControl2.errorString);
                }
                else if (!string.IsNullOrEmpty(paymentDetailControl3.errorString))
                {
                    throw new NORMETOException("Payment", "On the third detail line.\n" + paymentDetailControl3.errorString);
                }

                pd.PayDate = new SelectableObject("573", dateTimePicker1.Value);

                pd.Amounts = listOfDecimal1.Value;

                // Rows with an empty reason are dropped, so the list keeps the filled rows in
                // screen order; rows one and three filled give a two-item list that reloads into
                // rows one and two.
                List<InsPaymentDetail> l = new List<InsPaymentDetail>();
                
                InsPaymentDetail d = paymentDetailControl1.Value;
                if(d!=null)
                    if (!string.IsNullOrEmpty(d.Reason))
                        l.Add(d);

                d = paymentDetailControl2.Value;
                if (d != null)
                    if (!string.IsNullOrEmpty(d.Reason))
                        l.Add(d);

                d = paymentDetailControl3.Value;
                if (d != null)
                    if (!string.IsNullOrEmpty(d.Reason))
                        l.Add(d);


                pd.PaymentDetails = l;

                return pd;
            }
            // Reloads at once so the controls show the new payment; a null value becomes a blank
            // payment and leaves the controls unchanged.
            set { pd = value; PaymentControl_Load(null, null); }
        }

        private void PaymentControl_Load(object sender, EventArgs e)
        {
            if (pd == null)
            {
                pd = new InsPayment(); // blank
            }
            else
            {
                // Any failure, such as a PayDate whose Data is not a DateTime, is logged and stops
                // the remaining steps, leaving those controls as they were.
                try
                {
                    if (!string.IsNullOrEmpty(pd.PayDate.Code))
                        dateTimePicker1.Value = (DateTime)pd.PayDate.Data;

                    if (!NORMETOAdmin.areEqual(pd.Amounts, listOfDecimal1.Value))
                        listOfDecimal1.Value = pd.Amounts;

                    // Only the first three details are shown, and because the getter rebuilds
                    // PaymentDetails from the rows, any later details are dropped on the next
                    // read.
                    int i = pd.PaymentDetails.Count;
                    InsPaymentDetail[] ds = pd.PaymentDetails.ToArray();
                    if(i>0)
                        paymentDetailControl1.Value = ds[0];

                    if (i > 1)
                        paymentDetailControl2.Value = ds[1];

                    if (i > 2)
                        paymentDetailControl3.Value = ds[2];
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                }
            }
        }
    }
}
