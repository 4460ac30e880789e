/*
 * Binds one numbered import slot to a stored machine and a result file, then writes that choice to
 * the matching ini setting. The constructor fills the machine list from the admin object and shows
 * the form itself. The combo box and the path box are the only state that the save step reads.
 * Nothing is written until Save builds the comma-joined value and closes the form, so Cancel
 * discards every choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Sets up one of the records page's "Import Machine n" slots: pick one of the stored machine
    /// definitions and the file its results are read from. The slot is saved as the ini setting
    /// Machine1..machine8, "macid,name,path", which the records page reads when it builds its
    /// import menu.
    /// </summary>
    public class recPage_machine : Form
    {
        /// <summary>
        /// Chooses the ini setting at save time. Only 1 to 8 map to a setting, and any other number
        /// is refused there with a message.
        /// </summary>
        private int machineNumber;
        private ComboBox machinesCB;
        private TextBox pathTB;

        public recPage_machine(NORMETOAdmin admin, int machineNumber)
        {
            this.machineNumber = machineNumber;
            this.Text = "Import Machine " + machineNumber;
            this.ClientSize = new Size(420, 130);
            this.StartPosition = FormStartPosition.CenterParent;
            Label machineLbl = new Label() { Text = "Machine", Location = new Point(10, 14), AutoSize = true };
            machinesCB = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(80, 10), Size = new Size(330, 21) };
            Label pathLbl = new Label() { Text = "Result file", Location = new Point(10, 48), AutoSize = true };
            pathTB = new TextBox() { Location = new Point(80, 44), Size = new Size(250, 21) };
            Button browse = new Button() { Text = "Browse...", Location = new Point(335, 43), Size = new Size(75, 23) };
            Button save = new Button() { Text = "Save", Location = new Point(250, 92), Size = new Size(75, 25) };
            Button cancel = new Button() { Text = "Cancel", Location = new Point(335, 92), Size = new Size(75, 25) };
            browse.Click += browse_Click;
            save.Click += save_Click;
            cancel.Click += (s, e) => this.Close();
            this.Controls.AddRange(new Control[] { machineLbl, machinesCB, pathLbl, pathTB, browse, save, cancel });

            // A null list and null entries are skipped. With no stored machines the combo box
            // stays empty, and Save then asks for a choice.
            Machine[] machines = admin.getMachines();
            if (machines != null)
                foreach (Machine m in machines)
                    if (m != null) machinesCB.Items.Add(new MachineItem(m));
            // The first machine is preselected before the change handler below is attached, so
            // this preselection leaves the path box empty.
            if (machinesCB.Items.Count > 0) machinesCB.SelectedIndex = 0;
            machinesCB.SelectedIndexChanged += (s, e) =>
            {
                MachineItem mi = machinesCB.SelectedItem as MachineItem;
                // Fills the path only while the box is empty, so a typed or browsed path is never
                // overwritten. The default path and the file name are joined as plain strings,
                // with no separator added between them.
                if (mi != null && pathTB.Text.Length == 0) pathTB.Text = mi.machine.getDefaultPath() + mi.machine.getDefaultFilename();
            };
            this.Show();
        }

        private class MachineItem
        {
            public Machine machine;
            public MachineItem(Machine m) { machine = m; }
            /// <summary>
            /// This text is both what the combo box shows and the name written into the setting,
            /// after its commas become spaces.
            /// </summary>
            public override string ToString() { return machine.man + " " + machine.name; }
        }

        private void browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // The path changes only when the dialog ends with OK; cancelling keeps the earlier
                // text.
                if (ofd.ShowDialog() == DialogResult.OK) pathTB.Text = ofd.FileName;
            }
        }

        private void save_Click(object sender, EventArgs e)
        {
            // This is null when nothing is selected, which happens when no machines were loaded.
            MachineItem mi = machinesCB.SelectedItem as MachineItem;
            if (mi == null)
            {
                MessageBox.Show("Please choose a machine.");
                return;
            }
            Enum setting;
            switch (machineNumber)
            {
                case 1: setting = IniSettings.Settings.Machine1; break;
                case 2: setting = IniSettings.Settings.Machine2; break;
                case 3: setting = IniSettings.Settings.Machine3; break;
                case 4: setting = IniSettings.Settings.Machine4; break;
                case 5: setting = IniSettings.Settings.Machine5; break;
                case 6: setting = IniSettings.Settings.Machine6; break;
                case 7: setting = IniSettings.Settings.Machine7; break;
                case 8: setting = IniSettings.Settings.machine8; break;
                default: MessageBox.Show("There is no import machine " + machineNumber + "."); return;
            }
            // The name may not hold the comma that separates the parts.
            IniSettings.SetIniValue(setting, mi.machine.macid + "," + mi.ToString().Replace(',', ' ') + "," + pathTB.Text);
            // The saved slot shows only once the records page rebuilds its import menu, and this
            // form does not trigger that rebuild.
            MessageBox.Show("Leave the records and come back for the new machine to show in the menu.");
            this.Close();
        }
    }
}
