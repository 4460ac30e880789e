/*
 * Lists tabs in a checked list box, ticking those already in the saving list. On OK it passes the
 * ticked names to the caller's handler as sender and then closes; Cancel closes without calling
 * the handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Chooses which tabs of today's record are saved: every tab is listed and those to be saved
    /// are ticked. OK hands the list of ticked tab names to the caller's handler as sender.
    /// </summary>
    public class recPage_savedTabs : Form
    {
        private CheckedListBox tabsList;
        private EventHandler eh;

        public recPage_savedTabs(List<string> tabs, List<string> saving, EventHandler eh)
        {
            this.eh = eh;
            InitializeComponent();
            foreach (string tab in tabs)
                tabsList.Items.Add(tab, saving != null && saving.Contains(tab));
            Show();
        }

        private void ok_Click(object sender, EventArgs e)
        {
            List<string> checkedTabs = new List<string>();
            foreach (object item in tabsList.CheckedItems)
                checkedTabs.Add((string)item);
            // Names come back in list order, not in the order they were ticked; an empty list is
            // passed when nothing is ticked.
            if (eh != null) eh(checkedTabs, EventArgs.Empty);
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Tabs to Save";
            tabsList = new CheckedListBox();
            tabsList.CheckOnClick = true;
            tabsList.Location = new Point(12, 12);
            tabsList.Size = new Size(260, 250);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(116, 270);
            ok.Click += new EventHandler(ok_Click);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Location = new Point(197, 270);
            cancel.Click += (s, e) => Close();
            Controls.Add(tabsList);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(284, 302);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
