/*
 * A dialog that lists code and description pairs and narrows them as the user types. Each
 * constructor copies the non-null Billing or DiagCode entries into rows as two-string arrays, then
 * redraw rebuilds the list view from rows using the search box text. OK or a double-click copies
 * the first column of every selected row into selections and sets DialogResult to OK, while Cancel
 * leaves selections untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Picks billing codes or diagnosis codes by a text filter. selections holds the chosen
    /// billids or diagnosis codes after OK.
    /// </summary>
    public class routing_slip_search : Form
    {
        public List<string> selections = new List<string>();

        /// <summary>
        /// The unfiltered source, each entry {code, description}; redraw reads it but never changes
        /// it.
        /// </summary>
        private List<string[]> rows = new List<string[]>();
        private TextBox search_tb;
        private ListView codes_lv;
        private Button ok_btn;
        private Button cancel_btn;

        public routing_slip_search(Billing[] bills)
        {
            InitializeComponent();
            Text = "Find Billing Code";
            if (bills != null)
                foreach (Billing b in bills)
                    if (b != null) rows.Add(new string[] { b.billid, b.description });
            redraw();
        }

        public routing_slip_search(DiagCode[] diags)
        {
            InitializeComponent();
            Text = "Find Diagnosis Code";
            if (diags != null)
                foreach (DiagCode d in diags)
                    if (d != null) rows.Add(new string[] { d.code, d.diag });
            redraw();
        }

        private void redraw()
        {
            codes_lv.Items.Clear();
            string filter = search_tb.Text;
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (string[] row in rows)
            {
                // A row is skipped only when the filter is non-empty and neither column contains
                // it, ignoring case, and a null column counts as no match; filter "eye" keeps
                // {"A1", "Eye exam"} and drops {"B2", "Office visit"}.
                if (!string.IsNullOrEmpty(filter)
                    && (row[0] == null || row[0].IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0)
                    && (row[1] == null || row[1].IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0))
                    continue;
                items.Add(new ListViewItem(row));
            }
            codes_lv.Items.AddRange(items.ToArray());
        }

        private void search_tb_TextChanged(object sender, EventArgs e) { redraw(); }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            // Cleared first so that repeated OK clicks or double-clicks replace the earlier picks
            // instead of adding to them.
            selections.Clear();
            foreach (ListViewItem li in codes_lv.SelectedItems)
                selections.Add(li.Text);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.search_tb = new TextBox();
            this.codes_lv = new ListView();
            this.ok_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.search_tb.Location = new System.Drawing.Point(12, 12);
            this.search_tb.Size = new System.Drawing.Size(460, 20);
            this.search_tb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.search_tb.TextChanged += new EventHandler(this.search_tb_TextChanged);
            this.codes_lv.View = View.Details;
            this.codes_lv.FullRowSelect = true;
            this.codes_lv.MultiSelect = true;
            this.codes_lv.Columns.Add("Code", 100);
            this.codes_lv.Columns.Add("Description", 340);
            this.codes_lv.Location = new System.Drawing.Point(12, 40);
            this.codes_lv.Size = new System.Drawing.Size(460, 300);
            this.codes_lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.codes_lv.DoubleClick += new EventHandler(this.ok_btn_Click);
            this.ok_btn.Text = "OK";
            this.ok_btn.Location = new System.Drawing.Point(316, 350);
            this.ok_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(397, 350);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(484, 385);
            this.Controls.AddRange(new Control[] { this.search_tb, this.codes_lv, this.ok_btn, this.cancel_btn });
            this.CancelButton = this.cancel_btn;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
