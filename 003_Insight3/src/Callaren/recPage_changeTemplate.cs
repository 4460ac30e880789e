using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Picks the records template for today's record: lists every stored template with the one in
    /// use selected, and hands the chosen template id (a string) to the caller's handler as the
    /// sender when OK is pressed. Cancel hands nothing.
    /// </summary>
    public class recPage_changeTemplate : Form
    {
        private EventHandler eh;
        private ListBox templatesLB;

        public recPage_changeTemplate(NORMETOAdmin admin, string templateid, EventHandler eh)
        {
            this.eh = eh;
            this.Text = "Change Records Template";
            this.ClientSize = new Size(300, 330);
            this.StartPosition = FormStartPosition.CenterParent;
            templatesLB = new ListBox() { Location = new Point(10, 10), Size = new Size(280, 270) };
            Button ok = new Button() { Text = "OK", Location = new Point(130, 292), Size = new Size(75, 25) };
            Button cancel = new Button() { Text = "Cancel", Location = new Point(215, 292), Size = new Size(75, 25) };
            ok.Click += ok_Click;
            templatesLB.DoubleClick += ok_Click;
            cancel.Click += (s, e) => this.Close();
            this.Controls.AddRange(new Control[] { templatesLB, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;

            string[] names = admin.getAllTemplateNames();
            if (names != null)
                foreach (string n in names)
                    if (!string.IsNullOrEmpty(n)) templatesLB.Items.Add(n);
            if (string.IsNullOrEmpty(templateid)) templateid = admin.getCurrentTemplateID();
            templatesLB.SelectedItem = templateid;
            this.Show();
        }

        private void ok_Click(object sender, EventArgs e)
        {
            if (templatesLB.SelectedItem == null) return;
            string templateid = (string)templatesLB.SelectedItem;
            this.Close();
            if (eh != null) eh(templateid, EventArgs.Empty);
        }
    }
}
