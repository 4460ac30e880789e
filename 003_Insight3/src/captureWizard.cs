using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Insight3
{
    /// <summary>
    /// Edits the columns of the capture report in one grid: column name, billing codes (as the
    /// defaults list shows them) and equation. Save closes with DialogResult.Yes; getLVIs gives
    /// the rows for the defaults list.
    /// </summary>
    public class captureWizard : Form
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly Button saveButton = new Button();
        private readonly Button cancelButton = new Button();

        public captureWizard(ListView source)
        {
            Text = "Capture Report Columns";
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            grid.SetBounds(10, 10, 620, 360);
            grid.AllowUserToAddRows = true;
            grid.AllowUserToDeleteRows = true;
            grid.Columns.Add("value", "Column Name");
            grid.Columns.Add("codes", "Billing Codes");
            grid.Columns.Add("equation", "Equation");
            grid.Columns[0].Width = 160;
            grid.Columns[1].Width = 260;
            grid.Columns[2].Width = 160;
            saveButton.SetBounds(10, 382, 90, 26);
            saveButton.Text = "Save";
            saveButton.DialogResult = DialogResult.Yes;
            cancelButton.SetBounds(540, 382, 90, 26);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { grid, saveButton, cancelButton });
            AcceptButton = saveButton;
            CancelButton = cancelButton;

            if (source != null)
                foreach (ListViewItem lvi in source.Items)
                {
                    string[] cells = new string[3];
                    for (int i = 0; i < cells.Length; i++)
                        cells[i] = i < lvi.SubItems.Count ? lvi.SubItems[i].Text : string.Empty;
                    grid.Rows.Add(cells);
                }
        }

        /// <summary>
        /// The rows as list items (column name, billing codes, equation); rows without a column
        /// name are left out.
        /// </summary>
        public ListViewItem[] getLVIs()
        {
            grid.EndEdit();
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (DataGridViewRow r in grid.Rows)
            {
                if (r.IsNewRow) continue;
                string name = Convert.ToString(r.Cells[0].Value);
                if (string.IsNullOrEmpty(name)) continue;
                items.Add(new ListViewItem(new string[] { name, Convert.ToString(r.Cells[1].Value), Convert.ToString(r.Cells[2].Value) }));
            }
            return items.ToArray();
        }
    }
}
