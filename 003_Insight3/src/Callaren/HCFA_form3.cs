/*
 * Builds one button per configured claims portal and, when a button is clicked, sends that
 * portal's stored field/value pairs to its URL as a form POST. SendClaimPortal reads the
 * ClaimPortal setting as JSON rows, rebuilds the panel from them and stores each row in its
 * button's Tag. The click handler reads the row back from that Tag. Each row holds the name at
 * index 0, the URL at 1 and, optionally, the serialized pairs at 2.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    /// <summary>
    /// The CMS-1500 (02/12) claim form. This part holds the claims-portal send: the portal buttons
    /// set up under Admin > Integrations (rows of name, URL and serialized field/value pairs).
    /// </summary>
    public partial class HCFA_form3 : Form
    {
        /// <summary>
        /// Source of the ClaimPortal setting, which is read again on every SendClaimPortal call.
        /// </summary>
        private readonly NORMETOAdmin admin;
        private readonly FlowLayoutPanel claimPortalPanel = new FlowLayoutPanel();

        public HCFA_form3(NORMETOAdmin admin)
        {
            this.admin = admin;
            Text = "CMS-1500 Claim";
            ClientSize = new Size(420, 120);
            StartPosition = FormStartPosition.CenterParent;
            claimPortalPanel.Dock = DockStyle.Fill;
            claimPortalPanel.Padding = new Padding(8);
            Controls.Add(claimPortalPanel);
        }

        /// <summary>
        /// Shows one button a claims portal; a button posts its field/value pairs to its URL.
        /// </summary>
        public void SendClaimPortal(object sender, EventArgs e)
        {
            // Clearing first means repeated calls replace the buttons instead of adding
            // duplicates.
            claimPortalPanel.Controls.Clear();
            string[][] portals = Utilities.json2obj<string[][]>(admin.getINIData(NORMETOAdmin.INI_FID_Types.ClaimPortal));
            // When the setting yields no rows, the panel stays empty.
            if (portals == null) return;
            foreach (string[] portal in portals)
            {
                // Rows without a URL are skipped, so every button's Tag has at least two entries,
                // which the click handler relies on when it reads portal[1].
                if (portal == null || portal.Length < 2 || string.IsNullOrEmpty(portal[1])) continue;
                Button b = new Button();
                b.AutoSize = true;
                b.Text = portal[0];
                b.Tag = portal;
                b.Click += claimPortalButton_Click;
                claimPortalPanel.Controls.Add(b);
            }
        }

        private void claimPortalButton_Click(object sender, EventArgs e)
        {
            string[] portal = (string[])((Button)sender).Tag;
            NameValueCollection values = new NameValueCollection();
            // The pairs entry is optional; below, pairs with an empty name or fewer than two
            // entries are dropped.
            string[][] fields = portal.Length > 2 ? Utilities.Deserialize<string[][]>(portal[2], true) : null;
            if (fields != null)
                foreach (string[] f in fields)
                    if (f != null && f.Length > 1 && !string.IsNullOrEmpty(f[0])) values.Add(f[0], f[1]);
            try
            {
                using (WebClient client = new WebClient())
                {
                    // UploadValues is synchronous, so the window waits here until the portal
                    // answers.
                    client.UploadValues(portal[1], "POST", values);
                }
                MessageBox.Show("Sent to " + portal[0] + ".", "Claims Portal");
            }
            catch (Exception ex)
            {
                // Any failure, including an error status from the portal, is shown as its message
                // rather than propagating.
                MessageBox.Show(ex.Message, "Claims Portal");
            }
        }
    }
}
