/*
 * An Ontario claim form built on the H-Link claim form; it sets the claim type to OHIP and
 * replaces the claim check. Before verification, checkClaim fills the first person segment from
 * the stored patient. It also defaults the member and version numbers from the patient's first
 * policy when they are blank. The base segment's single service becomes a HealthServiceCodes
 * table. The static handlers take a TextBox as sender and warn about invalid health, version and
 * provider numbers.
 */
using System;
using System.Data;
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

        /// <summary>
        /// Without a transaction, the form gets a new OhipTransaction numbered from the admin's
        /// OHIP counter. A given transaction is edited as it is.
        /// </summary>
        public OHIPClaimForm(NORMETOAdmin admin, long batchNumber, EventHandler saveTrans, hLinkBatch.ScheduleCode[][] selections, OhipTransaction trans)
            : base(admin, batchNumber, saveTrans, selections, trans ?? new OhipTransaction { TransID = admin.getCanadaTransNumber(NORMETOAdmin.CadType.Ohip) })
        {
            cadType = NORMETOAdmin.CadType.Ohip;
            Text = "OHIP Claim";
        }

        /// <summary>
        /// The OHIP batch reads the patient from the first person segment and the services from
        /// HealthServiceCodes: they are made from the claim's patient (Acctid) and its health
        /// service, as OhipTransaction.createOhipClaim makes them from an invoice. Then Ontario's
        /// checks (verifyFields) show what is wrong and keep the form open.
        /// </summary>
        protected override bool checkClaim()
        {
            OhipTransaction ohip = (OhipTransaction)currentTrans;
            AuditLog_RecordAction.AddWrapper wrapper = null;
            Patient pat = admin.getPatient(ohip.Acctid, out wrapper);
            // Ensures a first segment exists so that index 0 can be filled. Its fields are
            // overwritten only when the patient is found.
            if (ohip.PersonSegments.Count == 0) ohip.PersonSegments.Add(new hLinkPersonSegment());
            if (pat != null)
            {
                hLinkPersonSegment subscriber = ohip.PersonSegments[0];
                subscriber.Address1 = pat.patient_address1;
                subscriber.Address2 = pat.patient_address2;
                // A missing birthday leaves the segment's birthdate as it was.
                if (pat.birthday != null)
                    subscriber.Birthdate = pat.birthday.Value;
                subscriber.City = pat.patient_city;
                subscriber.FirstName = pat.patient_first_name;
                subscriber.Gender = pat.patient_sex.ToString();
                subscriber.MiddleName = pat.patient_middle_name;
                subscriber.PostalCode = pat.patient_zip;
                subscriber.ProvinceCode = pat.patient_state;
                subscriber.Surname = pat.patient_last_name;
                // Only empty values are filled in. The first policy's member id loses its dashes,
                // so 1234-567-890 becomes 1234567890, and the group number becomes the upper-case
                // version code.
                if (ohip.BaseSegment.RecipientULI == "") ohip.BaseSegment.RecipientULI = pat.getMemberID(0).Replace("-", "");
                if (string.IsNullOrEmpty(ohip.BaseSegmentOHIP.VersionCode)) ohip.BaseSegmentOHIP.VersionCode = pat.getPolGroupNum(0).ToUpper();
            }
            // A null master number becomes empty text before verification.
            if (ohip.BaseSegmentOHIP.MasterNum == null) ohip.BaseSegmentOHIP.MasterNum = "";
            // One row is made from the base segment. The columns are renamed after they are added,
            // and the row values follow the order service, diagnosis, fee modifier, amount. With
            // no service code, the previous HealthServiceCodes is kept.
            if (ohip.BaseSegment.HealthServiceCode != "")
            {
                DataTable dt = new DataTable();
                dt.TableName = "HealthServiceCodes";
                dt.Columns.Add("Service_Code", typeof(string)).ColumnName = "Service Code";
                dt.Columns.Add("Diag_Code", typeof(string)).ColumnName = "Diagnosis Code";
                dt.Columns.Add("Fee_Mods", typeof(string)).ColumnName = "Fee Mods";
                dt.Columns.Add("Charge_Amt", typeof(string)).ColumnName = "Charge Amount";
                dt.Rows.Add(ohip.BaseSegment.HealthServiceCode, ohip.BaseSegment.Diag1, ohip.BaseSegment.FeeMod1, ohip.BaseSegment.ClaimedAmount);
                ohip.BaseSegmentOHIP.HealthServiceCodes = dt;
            }
            // The result of verifyFields decides the check.
            return ohip.verifyFields(false);
        }

        /// <summary>
        /// Health card number: empty text is accepted; answering Yes returns focus.
        /// </summary>
        public static new void checkDigitOnLeave(object sender, EventArgs e)
        {
            // The sender must be a TextBox. Empty text passes, and answering No keeps the invalid
            // number.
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
            // Length is checked before letters, so "ABC" is reported as too long and "1" as not
            // letters; a valid "ab" becomes "AB".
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
            // Follows the health number pattern: empty text passes, an invalid number prompts, and
            // Yes selects the text for retyping.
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
