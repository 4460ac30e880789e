using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The CMS-1500 claim form for claims saved without a version or as 02/12. It shows a batched claim's saved
    /// boxes; the print-image claim file needs the form's box layout, which is not part of this build.
    /// </summary>
    public partial class HCFA_form2 : Form
    {
        private readonly NORMETOAdmin admin;

        public HCFA_form2(NORMETOAdmin admin)
        {
            this.admin = admin;
            Text = "CMS-1500 Claim";
            Width = 420;
            Height = 560;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Shows the claim of data, the batch list's item lvi; show opens the window at once.
        /// </summary>
        public HCFA_form2(NORMETOAdmin admin, HCFA_data data, ListViewItem lvi, bool show)
            : this(admin)
        {
            Text = "CMS-1500 Claim - Invoice " + data.invoiceid;
            ListView boxes = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            boxes.Columns.Add("Box", 120);
            boxes.Columns.Add("Value", 260);
            foreach (Match m in Regex.Matches(data.xml ?? "", @"<([^/>]+)>(.*?)</\1>", RegexOptions.Singleline))
                boxes.Items.Add(new ListViewItem(new string[] { m.Groups[1].Value, m.Groups[2].Value }));
            Controls.Add(boxes);
            if (show)
                Show();
        }

        /// <summary>
        /// The print-image lines of the claim saved in xml, billed by empid.
        /// </summary>
        public System.Text.StringBuilder[] getElectronicClaim(string xml, int empid)
        {
            throw new NORMETOException("Electronic Claims", "Print-image claims need the CMS-1500 box layout, which is not part of this build; use ANSI 5010 claims (Admin > Company).");
        }
    }
}
