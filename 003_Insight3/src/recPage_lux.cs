using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The ESSILOR import of a records button: lists the instrument's result files (pictures,
    /// PDF reports, XML measurements) in the folder the button names (element "a" of its
    /// settings) and hands the checked ones to the records page through its handler.
    /// buttonCommands is the button's settings, where each measurement kind (AKR, ALM, APH,
    /// TONO) names the button commands to run after its XML is read.
    /// </summary>
    public class recPage_lux : Form
    {
        public string buttonCommands;
        private string folder;
        private EventHandler importEH;
        private ListView filesLV;

        public recPage_lux(string buttonSettings, EventHandler importEH)
        {
            this.buttonCommands = buttonSettings;
            this.importEH = importEH;
            this.folder = CNIcomponent.getStrFromXML(buttonSettings, "a");

            this.Text = "Import ESSILOR" + (string.IsNullOrEmpty(folder) ? "" : " - " + folder);
            this.ClientSize = new Size(460, 360);
            filesLV = new ListView() { View = View.Details, CheckBoxes = true, FullRowSelect = true, Location = new Point(10, 10), Size = new Size(440, 305) };
            filesLV.Columns.Add("File", 280);
            filesLV.Columns.Add("Date", 140);
            Button refreshBtn = new Button() { Text = "Refresh", Location = new Point(10, 325), Size = new Size(75, 25) };
            Button importBtn = new Button() { Text = "Import", Location = new Point(290, 325), Size = new Size(75, 25) };
            Button cancelBtn = new Button() { Text = "Cancel", Location = new Point(375, 325), Size = new Size(75, 25) };
            refreshBtn.Click += (s, e) => listFiles();
            importBtn.Click += (s, e) => { if (this.importEH != null) this.importEH(this, EventArgs.Empty); };
            cancelBtn.Click += (s, e) => this.Close();
            this.Controls.AddRange(new Control[] { filesLV, refreshBtn, importBtn, cancelBtn });
            listFiles();
            this.Show();
        }

        private void listFiles()
        {
            filesLV.Items.Clear();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                MessageBox.Show("The import folder \"" + folder + "\" was not found.");
                return;
            }
            foreach (string f in Directory.GetFiles(folder))
            {
                string ext = Path.GetExtension(f).ToLower();
                if (!ext.Equals(".jpg") && !ext.Equals(".pdf") && !ext.Equals(".xml")) continue;
                filesLV.Items.Add(new ListViewItem(new string[] { Path.GetFileName(f), System.IO.File.GetLastWriteTime(f).ToString("MM/dd/yyyy h:mm tt") }) { Tag = f, Checked = true });
            }
        }

        /// <summary>The full paths of the checked files.</summary>
        public string[] getFiles()
        {
            List<string> files = new List<string>();
            foreach (ListViewItem i in filesLV.CheckedItems) files.Add((string)i.Tag);
            return files.ToArray();
        }
    }
}
