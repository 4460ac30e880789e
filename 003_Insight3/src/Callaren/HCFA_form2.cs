using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The CMS-1500 claim form for claims saved without a version or as 02/12. It shows a claim's boxes
    /// (field id and value) for editing; Save stores the claim into the e-claims batch. The print-image
    /// claim file needs the form's box layout, which is not part of this build.
    /// </summary>
    public partial class HCFA_form2 : Form
    {
        private readonly NORMETOAdmin admin;
        private HCFA_data data;
        private ListViewItem lvi;
        private DataGridView boxes;

        public HCFA_form2(NORMETOAdmin admin)
        {
            this.admin = admin;
            Text = "CMS-1500 Claim";
            Width = 420;
            Height = 560;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Shows the claim of data for editing, the batch list's item lvi (null from the Billing page, which
        /// makes the claim); show opens the window at once.
        /// </summary>
        public HCFA_form2(NORMETOAdmin admin, HCFA_data data, ListViewItem lvi, bool show)
            : this(admin)
        {
            this.data = data;
            this.lvi = lvi;
            Text = "CMS-1500 Claim - Invoice " + data.invoiceid;
            boxes = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            boxes.Columns.Add("Box", "Box");
            boxes.Columns.Add("Value", "Value");
            boxes.Columns[0].ReadOnly = true;
            boxes.Columns[1].Width = 260;
            foreach (Match m in Regex.Matches(data.xml ?? "", @"<([^/>]+)>([^<]*)</\1>"))
                boxes.Rows.Add(m.Groups[1].Value, CNIcomponent.getStrFromXML(data.xml, m.Groups[1].Value));
            Button save = new Button { Text = "Save to Batch", Dock = DockStyle.Bottom };
            save.Click += (s, e) => saveToBatch();
            Controls.Add(boxes);
            Controls.Add(save);
            if (show)
                Show();
        }

        /// <summary>Writes the boxes back into the claim, drops its cached sections so they are made again from the boxes, and stores it in the batch.</summary>
        public void saveToBatch()
        {
            boxes.EndEdit();
            foreach (DataGridViewRow r in boxes.Rows)
                data.xml = CNIcomponent.updateXML(data.xml, (string)r.Cells[0].Value, r.Cells[1].Value as string ?? "");
            data.regenerate();
            data.batch = true;
            if (!admin.createHCFA_data(data)) return;
            if (lvi != null) lvi.Tag = data;
            Close();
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
