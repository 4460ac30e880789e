using System;
using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// The patient's clinical summary in the clinical document viewer, in a window of its own.
    /// Printing it counts as giving the summary to the patient: the viewer's Print Document
    /// button then also calls provided (the records page marks its clinical summary field).
    /// </summary>
    public class customClinicalSummary : Form
    {
        private customCDAViewer viewer;
        private EventHandler provided;

        public customClinicalSummary(NORMETOAdmin admin, int acctid, Employee emp, EventHandler provided)
        {
            this.provided = provided;
            Text = "Clinical Summary";
            ShowIcon = false;
            ClientSize = new System.Drawing.Size(962, 408);
            viewer = new customCDAViewer(admin, acctid, emp);
            viewer.Dock = DockStyle.Fill;
            foreach (Control c in viewer.Controls)
                if (c is Button && c.Text == "Print Document")
                    c.Click += printed;
            Controls.Add(viewer);
            Show();
        }

        private void printed(object sender, EventArgs e)
        {
            if (provided != null) provided(this, EventArgs.Empty);
        }
    }
}
