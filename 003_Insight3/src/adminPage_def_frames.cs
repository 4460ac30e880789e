/*
 * Shows each stored record as a grid row with its "a" and "b" values, and keeps the full record
 * xml in the row's Tag. On Save the edited values are written back into that xml, rows with an
 * empty name are dropped, and the list goes to returncall as sender before the form closes. Cancel
 * closes with no call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Edits the frames lists: one row a stored record, its name ("a") and value ("b") editable.
    /// Opens itself; Save hands every row back as xml (string[]) to the caller's handler as sender.
    /// Fields of a record other than "a" and "b" are kept as stored.
    /// </summary>
    public class adminPage_def_frames : Form
    {
        private readonly EventHandler returncall;
        private readonly DataGridView grid = new DataGridView();
        private readonly Button saveButton = new Button();
        private readonly Button cancelButton = new Button();

        public adminPage_def_frames(string[] records, EventHandler returncall)
        {
            this.returncall = returncall;

            Text = "Frames Lists";
            ClientSize = new Size(480, 420);
            StartPosition = FormStartPosition.CenterParent;
            grid.SetBounds(10, 10, 460, 360);
            grid.AllowUserToAddRows = true;
            grid.AllowUserToDeleteRows = true;
            grid.Columns.Add("a", "Name");
            grid.Columns.Add("b", "Value");
            grid.Columns[0].Width = 220;
            grid.Columns[1].Width = 200;
            saveButton.SetBounds(10, 382, 90, 26);
            saveButton.Text = "Save";
            saveButton.Click += saveButton_Click;
            cancelButton.SetBounds(380, 382, 90, 26);
            cancelButton.Text = "Cancel";
            cancelButton.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { grid, saveButton, cancelButton });

            if (records != null)
                foreach (string xml in records)
                {
                    int i = grid.Rows.Add(CNIcomponent.getStrFromXML(xml, "a"), CNIcomponent.getStrFromXML(xml, "b"));
                    // Keeping the whole record here lets Save write back fields the grid does not
                    // show.
                    grid.Rows[i].Tag = xml;
                }
            Show();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, so its typed value is in Value when read below.
            grid.EndEdit();
            List<string> records = new List<string>();
            foreach (DataGridViewRow r in grid.Rows)
            {
                // Skips the blank placeholder row the grid keeps for adding.
                if (r.IsNewRow) continue;
                string a = Convert.ToString(r.Cells[0].Value);
                // Blanking a row's name removes that record from the list handed back.
                if (string.IsNullOrEmpty(a)) continue;
                // Rows the user added have no Tag, so their xml starts from null.
                string xml = r.Tag as string;
                xml = CNIcomponent.updateXML(xml, "a", a);
                xml = CNIcomponent.updateXML(xml, "b", Convert.ToString(r.Cells[1].Value));
                records.Add(xml);
            }
            if (returncall != null) returncall(records.ToArray(), EventArgs.Empty);
            Close();
        }
    }
}
