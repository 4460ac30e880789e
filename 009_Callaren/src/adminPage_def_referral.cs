/*
 * Edits a referral record as 26 rows, one per letter a to z, each filled with getStrFromXML. Save
 * writes every row back into the original XML with updateXML and passes the result to eh as
 * sender.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Edits one referring provider (professional referral, or primary care when professional is
    /// false) kept as a record of one-letter fields a to z. Save hands the new record to the
    /// handler as a string.
    /// </summary>
    public class adminPage_def_referral : Form
    {
        private NORMETOAdmin admin;
        private string xml;
        private EventHandler eh;

        private DataGridView fields_dgv;
        private Button save_btn;
        private Button cancel_btn;

        /// <summary>
        /// Shown at once; without a handler the record is only shown.
        /// </summary>
        public adminPage_def_referral(NORMETOAdmin admin, string xml, EventHandler eh, bool professional)
        {
            this.admin = admin;
            // Null becomes "" before it is read and later updated.
            this.xml = xml ?? "";
            this.eh = eh;
            InitializeComponent();
            Text = professional ? "Professional Referral" : "Primary Care";
            for (char c = 'a'; c <= 'z'; c++)
                fields_dgv.Rows.Add(c.ToString(), CNIcomponent.getStrFromXML(this.xml, c.ToString()));
            // Without a handler the grid is read-only and Save is hidden, so the form only shows
            // the record.
            fields_dgv.ReadOnly = eh == null;
            save_btn.Visible = eh != null;
            Show();
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited, so its typed value is in Cell.Value before the loop
            // reads it.
            fields_dgv.EndEdit();
            string ret = xml;
            foreach (DataGridViewRow row in fields_dgv.Rows)
            {
                // A cell never filled has a null Value, which is written as "".
                string value = row.Cells[1].Value == null ? "" : row.Cells[1].Value.ToString();
                ret = CNIcomponent.updateXML(ret, row.Cells[0].Value.ToString(), value);
            }
            if (eh != null) eh(ret, EventArgs.Empty);
            Close();
        }

        private void InitializeComponent()
        {
            this.fields_dgv = new DataGridView();
            this.save_btn = new Button();
            this.cancel_btn = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.fields_dgv)).BeginInit();
            this.SuspendLayout();
            this.fields_dgv.AllowUserToAddRows = false;
            this.fields_dgv.AllowUserToDeleteRows = false;
            this.fields_dgv.RowHeadersVisible = false;
            this.fields_dgv.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Field", ReadOnly = true, Width = 50 });
            this.fields_dgv.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Value", Width = 330 });
            this.fields_dgv.Location = new System.Drawing.Point(12, 12);
            this.fields_dgv.Size = new System.Drawing.Size(400, 420);
            this.fields_dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.save_btn.Text = "Save";
            this.save_btn.Location = new System.Drawing.Point(256, 442);
            this.save_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.save_btn.Click += new EventHandler(this.save_btn_Click);
            this.cancel_btn.Text = "Close";
            this.cancel_btn.Location = new System.Drawing.Point(337, 442);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.Click += (s, e) => Close();
            this.ClientSize = new System.Drawing.Size(424, 477);
            this.Controls.AddRange(new Control[] { this.fields_dgv, this.save_btn, this.cancel_btn });
            this.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.fields_dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
