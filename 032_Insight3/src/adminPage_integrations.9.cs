/*
 * Handlers for the admin integrations page. Two test buttons build a CodeSafe client from the user
 * key and office address fields and query the fixed code "H40.001": one lists its paired CPT
 * entries, the other shows its description. Holding Ctrl+Alt+Shift in the user key box reveals a
 * hidden panel, and a "+"/"-" label resizes groupBox2.
 */
using normeto.opti.codesafe;
using normeto.opti.utilities;
using Callaren;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations : AdminUserControl
    {
        #region Enumerations

        /// <summary>
        /// Enumeration that holds all of the possible types of transactions to be run
        /// </summary>
        private enum RunType
        {
            ReadDiagCodes = 1,
            ReadBillCodes = 2,
            GetABBCatalog = 3,
            RunNotifications = 4,
            GetODGCatalog = 5
        }

        #endregion

        private void button34_Click(object sender, EventArgs e)
        {
            CodeSafe codeSafe = new CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string dcode = "H40.001";
            // Nothing is shown when the result is null or empty.
            string[][] cpts = codeSafe.cptsForICD10(dcode);
            if (cpts != null && cpts.Length > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string[] cpt in cpts)
                    sb.Append(cpt[0] + " " + cpt[1]).AppendLine();
                CustomMessageBox.ShowBox("Possible CPTS", sb.ToString());
            }
        }

        private void button35_Click(object sender, EventArgs e)
        {
            CodeSafe codeSafe = new CodeSafe(csUserKey.Text, csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            string dcode = "H40.001";
            string dx = codeSafe.lookupICD10(dcode);
            // A null or empty lookup result shows no message.
            if (!string.IsNullOrEmpty(dx))
            {
                CustomMessageBox.ShowBox(dcode, dx);
            }
        }

        private void csUserKey_KeyDown(object sender, KeyEventArgs e)
        {
            // All three modifiers must be held at once, and this handler only shows panel2, never
            // hides it.
            if (e.Control && e.Alt && e.Shift)
            {
                panel2.Visible = true;
            }
        }

        private void button36_Click(object sender, EventArgs e)
        {
            CodeSafeForm codeSafeForm = new CodeSafeForm(admin.getGarteLixID(), getCSLocationID(), csOfficeAddress.Text, csOfficeZip.Text, csOfficeZip4.Text);
            codeSafeForm.Show();
        }

        private void pictureBox10_Click(object sender, EventArgs e)
        {
            tabControl5.SelectedTab = tabPage7;
        }

        
        private void listView1_VisibleChanged(object sender, EventArgs e)
        {
            // The toggle label is offered only while listView1 is visible.
            label63.Visible = listView1.Visible;
        }

        private void label63_Click(object sender, EventArgs e)
        {
            // The label's own text records the state: "+" means groupBox2 is collapsed.
            if(label63.Text.Equals("+"))
            {
                groupBox2.Location = new Point(5, 5);
                groupBox2.Size = new Size(848, 531);
                label63.Text = "-";
                // It is brought to front only when expanding so the enlarged box covers the
                // controls it overlaps.
                groupBox2.BringToFront();
            }
            else
            {
                groupBox2.Size = new Size(848, 183);
                groupBox2.Location = new Point(7,366);
                label63.Text = "+";
            }
        }
    }
}
