/*
 * Edits one claim adjustment row: a group chosen from claimAmountQualifiers, a reason code and an
 * amount. The Value getter copies the three fields into the held InsPaymentDetail and returns it
 * without validating. errorString supplies the validation, requiring a row to be either fully
 * empty or fully filled, and the amount box turns red while it reports anything.
 */
using System;
using System.Windows.Forms;

using normeto.opti.utilities;
using normeto.libs;
using System.Text;
using System.Drawing;

namespace Insurance837
{
    public partial class PaymentDetailControl : UserControl
    {
        InsPaymentDetail pd;

        public PaymentDetailControl()
        {
            InitializeComponent();

            // The blank first entry lets a row have no group; its empty code is what errorString
            // treats as unset.
            comboGroup.Items.Add(new SelectableItem(string.Empty, string.Empty));
            comboGroup.Items.AddRange(Ins837_5010.claimAmountQualifiers);
        }

        public PaymentDetailControl(InsPaymentDetail pd)
            : this()
        {
            this.pd = pd;
        }

        private void PaymentDetailControl_Load(object sender, EventArgs e)
        {
            if (pd == null)
            {
                pd = new InsPaymentDetail(); // blank
            }
            else
            {
                try
                {
                    textBoxReason.Text = pd.Reason;
                    textBoxAmount.Text = pd.Amount.ToString();
                    SelectableItem.setCode(comboGroup, pd.Group);
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                }
            }
        }

        public InsPaymentDetail Value
        {
            get
            {
                if (pd == null)
                    pd = new InsPaymentDetail();

                decimal d = 0;
                // A failed parse leaves 0, so text such as "abc" reads back as an amount of 0, and
                // only errorString reports it.
                decimal.TryParse(textBoxAmount.Text, out d);
                pd.Amount = d;

                // Taken as typed; PaymentControl keeps the row only when this reason is non-empty.
                pd.Reason = textBoxReason.Text;
                pd.Group = SelectableItem.getCode(comboGroup);

                return pd;
            }
            set { pd = value; PaymentDetailControl_Load(null, null); }
        }

        public string errorString
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // The first non-empty field picks a branch in the order reason, amount, group, and
                // each branch requires the other two. For example, reason "45" with no amount and
                // no group yields the missing-group and missing-amount messages.
                if (!string.IsNullOrEmpty(textBoxReason.Text))
                {
                    if (string.IsNullOrEmpty(SelectableItem.getCode(comboGroup)))
                        sb.AppendLine("The type of payment is required.");

                    if (string.IsNullOrEmpty(textBoxAmount.Text))
                        sb.AppendLine("Payment amount is missing or invalid.");

                    else
                    {
                        decimal d = 0;
                        // decimal.Parse uses the current culture and throws on malformed or
                        // out-of-range text, which becomes the invalid-amount message.
                        try { d = decimal.Parse(textBoxAmount.Text);}
                        catch (Exception)
                        {
                            sb.AppendLine("\"" + textBoxAmount.Text + "\" is an invalid payment amount.");
                        }
                    }
                    return sb.ToString();
                }
                else if (!string.IsNullOrEmpty(textBoxAmount.Text))
                {
                    // This branch does not parse the amount, so "abc" entered alone reports only
                    // the missing group and reason.
                    if (string.IsNullOrEmpty(SelectableItem.getCode(comboGroup)))
                        sb.AppendLine("The type of payment is required.");

                    if (string.IsNullOrEmpty(textBoxReason.Text))
                        sb.AppendLine("Reason Code is missing or invalid.");

                    return sb.ToString();
                }
                else if (!string.IsNullOrEmpty(SelectableItem.getCode(comboGroup)))
                {
                    if (string.IsNullOrEmpty(textBoxReason.Text))
                        sb.AppendLine("Reason Code is missing or invalid.");

                    if (string.IsNullOrEmpty(textBoxAmount.Text))
                        sb.AppendLine("Payment amount is missing or invalid.");

                    else
                    {
                        decimal d = 0;
                        try { d = decimal.Parse(textBoxAmount.Text); }
                        catch (Exception)
                        {
                            sb.AppendLine("\"" + textBoxAmount.Text + "\" is an invalid payment amount.");
                        }
                    }
                    return sb.ToString();
                }
                else
                    return string.Empty;
            }
        }

        private void textBoxAmount_TextChanged(object sender, EventArgs e)
        {
            // Reruns every check on each amount edit, so the colour reflects the whole row, but
            // edits to the reason or group alone do not recolour it.
            if (string.IsNullOrEmpty(errorString))
            {
                textBoxAmount.ForeColor = Color.Black;
            }
            else
            {
                textBoxAmount.ForeColor = Color.Red;
            }
        }
    }
}
