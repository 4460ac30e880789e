using System;
using System.Drawing;
using System.Windows.Forms;

using normeto.libs;

namespace normeto.opti.codesafe
{
    /// <summary>
    /// The CodeSafe panel of the records and billing pages.
    /// </summary>
    public partial class CSPanel : Panel
    {
        /// <summary>
        /// Whether CodeSafe is switched on for the location: the settings keep one flag per
        /// location, under "t" followed by its id.
        /// </summary>
        public static bool getUseCodeSafe(string csxml, int locid)
        {
            return CNIcomponent.getBoolFromXML(csxml, "t" + locid);
        }

        private CodeSafe cs;
        private Label statusLabel;

        /// <summary>A line telling whether the visit's codes go together, and a search button.</summary>
        public CSPanel(CodeSafe cs)
        {
            this.cs = cs;
            Size = new Size(210, 45);
            statusLabel = new Label();
            statusLabel.Location = new Point(3, 3);
            statusLabel.Size = new Size(204, 18);
            statusLabel.Text = "CodeSafe";
            Button searchButton = new Button();
            searchButton.Location = new Point(3, 22);
            searchButton.Size = new Size(100, 20);
            searchButton.Text = "Search";
            searchButton.Click += (s, e) => PopUpSearch();
            Controls.Add(statusLabel);
            Controls.Add(searchButton);
        }

        /// <summary>Opens the CodeSafe search window.</summary>
        public void PopUpSearch()
        {
            new CodeSafeForm(cs, "").Show();
        }

        /// <summary>
        /// Asks CodeSafe which ICD-10 codes support the procedure procid and shows whether diag
        /// (or, with no diag, one of diags) is among them.
        /// </summary>
        public void runCodeSafe(string diag, string[] diags, string procid, string[] procids)
        {
            if (string.IsNullOrEmpty(procid))
            {
                statusLabel.Text = "CodeSafe";
                statusLabel.ForeColor = Color.Black;
                return;
            }
            string[] toCheck = !string.IsNullOrEmpty(diag) ? new string[] { diag } : (diags ?? new string[0]);
            string[][] supported = cs.ICD10forCPTs(procid) ?? new string[0][];
            bool found = false;
            foreach (string code in toCheck)
                foreach (string[] row in supported)
                    if (code != null && row != null && row.Length > 0 && row[0] != null
                        && string.Equals(row[0].Replace(".", "").Trim(), code.Replace(".", "").Trim(), StringComparison.OrdinalIgnoreCase))
                        found = true;
            statusLabel.Text = procid + (found ? ": diagnosis supported" : ": diagnosis not supported");
            statusLabel.ForeColor = found ? Color.Green : Color.Red;
        }
    }
}
