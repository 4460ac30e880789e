/*
 * Edits the Apex payer id of each insurance and the Apex provider id of each employee in two
 * side-by-side grids. The constructor reads the APEXSettings ini xml once and fills each row from
 * the entry keyed "ins" plus the insurance id or "emp" plus the employee id, keeping that id in
 * the row's Tag. Saving reads the ini xml again, writes every row's second cell back under the key
 * rebuilt from its Tag, and stores the whole xml. The form shows itself at the end of the
 * constructor.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace normeto.opti.apex
{
    /// <summary>
    /// Apex EDI settings: the Apex payer id of each insurance and the Apex provider id of each employee, kept
    /// in the APEXSettings ini data as &lt;insN&gt;payer&lt;/insN&gt; and &lt;empN&gt;provider&lt;/empN&gt; entries.
    /// </summary>
    public class AssignInsuranceAndEmps : Form
    {
        private NORMETOAdmin admin;
        private DataGridView insGrid;
        private DataGridView empGrid;

        public AssignInsuranceAndEmps(NORMETOAdmin _admin, string apexUser, string apexPass)
        {
            admin = _admin;
            Text = "Apex EDI Settings" + (string.IsNullOrEmpty(apexUser) ? "" : " - " + apexUser);
            Width = 760;
            Height = 480;
            StartPosition = FormStartPosition.CenterScreen;

            insGrid = makeGrid("Insurance", "Apex Payer ID", 10);
            empGrid = makeGrid("Employee", "Apex Provider ID", 380);
            Button save = new Button { Text = "Save", Left = 560, Top = 410, Width = 85 };
            Button cancel = new Button { Text = "Cancel", Left = 655, Top = 410, Width = 85 };
            save.Click += save_Click;
            cancel.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { insGrid, empGrid, save, cancel });

            // With no stored settings the xml is empty, so each id cell is filled from an empty
            // string.
            string xml = admin.getINIData(NORMETOAdmin.INI_FID_Types.APEXSettings) ?? "";
            foreach (Insurance ins in admin.getInsurances(true))
                insGrid.Rows[insGrid.Rows.Add(ins.ToString(), xml.getStrFromXML("ins" + ins.insid))].Tag = ins.insid;
            foreach (Employee emp in admin.getAllEmps(true))
                empGrid.Rows[empGrid.Rows.Add(emp.ToString(), xml.getStrFromXML("emp" + emp.empid))].Tag = emp.empid;

            Show();
        }

        /// <summary>
        /// Only the second column can be edited, so names stay fixed; the grids are 360 wide, one
        /// at left 10 and the other at 380.
        /// </summary>
        private static DataGridView makeGrid(string nameHeader, string idHeader, int left)
        {
            DataGridView grid = new DataGridView { Left = left, Top = 10, Width = 360, Height = 390, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            grid.Columns.Add("name", nameHeader);
            grid.Columns.Add("id", idHeader);
            grid.Columns[0].ReadOnly = true;
            grid.Columns[0].Width = 200;
            grid.Columns[1].Width = 140;
            return grid;
        }

        private void save_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell that is still being typed in; without it that value would not
            // yet be in Cells[1].Value.
            insGrid.EndEdit();
            empGrid.EndEdit();
            string xml = admin.getINIData(NORMETOAdmin.INI_FID_Types.APEXSettings) ?? "";
            foreach (DataGridViewRow row in insGrid.Rows)
                xml = xml.updateXML("ins" + row.Tag, Convert.ToString(row.Cells[1].Value));
            foreach (DataGridViewRow row in empGrid.Rows)
                xml = xml.updateXML("emp" + row.Tag, Convert.ToString(row.Cells[1].Value));
            // On a failed write the form stays open, so the edits are kept for another try.
            if (admin.writeINIData(NORMETOAdmin.INI_FID_Types.APEXSettings, xml))
                Close();
            else
                MessageBox.Show("Unable to save the Apex settings");
        }
    }
}
