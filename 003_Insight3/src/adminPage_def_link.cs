using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Picks the linked entry ("c") of one default row from the entries of the list it links to.
    /// Opens itself; OK hands the row back as xml (a, b, c) to the caller's handler as sender.
    /// </summary>
    public class adminPage_def_link : Form
    {
        private readonly string row;
        private readonly EventHandler returncall;
        private readonly ListBox linksListBox = new ListBox();
        private readonly Button okButton = new Button();
        private readonly Button clearButton = new Button();
        private readonly Button cancelButton = new Button();

        public adminPage_def_link(NORMETOAdmin admin, string row, string[] links, EventHandler returncall)
        {
            this.row = row;
            this.returncall = returncall;

            Text = "Link";
            ClientSize = new Size(320, 330);
            StartPosition = FormStartPosition.CenterParent;
            linksListBox.SetBounds(10, 10, 300, 270);
            linksListBox.DoubleClick += okButton_Click;
            okButton.SetBounds(10, 292, 90, 26);
            okButton.Text = "OK";
            okButton.Click += okButton_Click;
            clearButton.SetBounds(115, 292, 90, 26);
            clearButton.Text = "No Link";
            clearButton.Click += clearButton_Click;
            cancelButton.SetBounds(220, 292, 90, 26);
            cancelButton.Text = "Cancel";
            cancelButton.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { linksListBox, okButton, clearButton, cancelButton });
            CancelButton = cancelButton;

            // An entry stored as xml shows its name ("a"); a plain entry shows as it is.
            string current = CNIcomponent.getStrFromXML(row, "c");
            if (links != null)
                foreach (string link in links)
                {
                    if (string.IsNullOrEmpty(link)) continue;
                    string name = CNIcomponent.getStrFromXML(link, "a");
                    if (string.IsNullOrEmpty(name)) name = link;
                    int i = linksListBox.Items.Add(name);
                    if (name == current) linksListBox.SelectedIndex = i;
                }
            Show();
        }

        private void giveBack(string link)
        {
            if (returncall != null)
                returncall(CNIcomponent.updateXML(row, "c", link), EventArgs.Empty);
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (linksListBox.SelectedItem == null) return;
            giveBack(linksListBox.SelectedItem.ToString());
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            giveBack(string.Empty);
        }
    }
}
