using System;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.Canadian_Claim_Integrations.Ontario;

namespace Callaren
{
    /// <summary>
    /// Ontario OHIP claim, edited like the H-Link claim, with Ontario's number checks.
    /// </summary>
    public class OHIPClaimForm : hLinkClaimForm
    {
        public OHIPClaimForm(NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, hLinkBatch.ScheduleCode[][] selections)
            : this(admin, batchNumber, saveTrans, selections, null) { }

        public OHIPClaimForm(NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, hLinkBatch.ScheduleCode[][] selections, OhipTransaction trans)
            : base(admin, batchNumber, saveTrans, selections, trans ?? new OhipTransaction())
        {
            cadType = NORMETOAdmin.CadType.Ohip;
            Text = "OHIP Claim";
        }

        /// <summary>
        /// Health card number: empty text is accepted; answering Yes returns focus.
        /// </summary>
        public static new void checkDigitOnLeave(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t.Text == "") return;
            if (!OhipTransaction.isCheckDigitValid(t.Text))
            {
                if (MessageBox.Show("Health Number invalid.  Would you like to change the number?", "Invalid Health Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    t.Focus();
                    t.SelectAll();
                }
            }
        }

        /// <summary>
        /// The version code is one or two letters, kept in upper case.
        /// </summary>
        public static void checkVersionCode(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t.Text == "") return;
            if (t.Text.Length > 2)
                MessageBox.Show("The Version Code is too long.");
            else if (!System.Text.RegularExpressions.Regex.IsMatch(t.Text, @"^[a-zA-Z]+$"))
                MessageBox.Show("Version Code must only contain letters");
            else
                t.Text = t.Text.ToUpper();
        }

        public static void checkProviderULIOnLeave(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            if (t.Text == "") return;
            if (!OhipTransaction.verifyProviderULI(t.Text))
            {
                if (MessageBox.Show("Provider Number is invalid.  Would you like to change the number?", "Invalid Provider Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    t.Focus();
                    t.SelectAll();
                }
            }
        }
    }
}
