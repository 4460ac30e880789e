/*
 * Pages through the GUDID device list, 100 devices per page, using runListCmd and filling the list
 * through Helper.populateResultLV. The first page loads when the form loads, and the arrow buttons
 * move the page and reload. OK or a double-click stores the selected row's Tag as SelectedResult
 * and sets DialogResult to OK, which closes the form when it is shown as a dialog.
 */
using System;
using System.Windows.Forms;
using normeto.libs.AccessGudidWS.List;
using normeto.opti.uts;

namespace Callaren
{
    /// <summary>
    /// Pages through the device list of the GUDID web service; the chosen device is
    /// SelectedResult.
    /// </summary>
    public class implantableDevice_Finder : Form
    {
        private const int perPage = 100;
        /// <summary>
        /// The page number starts at 1 and the previous button never takes it below 1.
        /// </summary>
        private int page = 1;

        public result SelectedResult;

        private ListView results_lv;
        private Button prev_btn;
        private Button next_btn;
        private Button ok_btn;
        private Button cancel_btn;

        public implantableDevice_Finder()
        {
            InitializeComponent();
            // Loading waits for Load so the service call runs when the form opens, not when it is
            // constructed.
            Load += (s, e) => loadPage();
        }

        private void loadPage()
        {
            AccessGudidWS.ResponseWrapper responseWrap;
            Cursor = Cursors.WaitCursor;
            bool ok = AccessGudidWS.runListCmd(page, perPage, out responseWrap);
            Cursor = Cursors.Default;
            if (!ok)
            {
                results_lv.Items.Clear();
                // A connection error gets its own message; any other failure is reported as no
                // devices found.
                MessageBox.Show(responseWrap != null && responseWrap.connectionError ? "Could not reach the device database." : "No devices found.");
            }
            else
                Helper.populateResultLV(results_lv, responseWrap.resultCollection);
            // The previous button is disabled on page 1; the next button has no upper limit here.
            prev_btn.Enabled = page > 1;
            Text = "Find Implantable Device - page " + page;
        }

        private void prev_btn_Click(object sender, EventArgs e)
        {
            if (page <= 1) return;
            page--;
            loadPage();
        }

        private void next_btn_Click(object sender, EventArgs e)
        {
            page++;
            loadPage();
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            if (results_lv.SelectedItems.Count < 1) return;
            // Without a selection nothing happens. If the Tag is not a result, SelectedResult is
            // null.
            SelectedResult = results_lv.SelectedItems[0].Tag as result;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A double-click on the list runs the same handler as OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.results_lv = new ListView();
            this.prev_btn = new Button();
            this.next_btn = new Button();
            this.ok_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.results_lv.View = View.Details;
            this.results_lv.FullRowSelect = true;
            this.results_lv.MultiSelect = false;
            this.results_lv.Columns.Add("Device ID", 140);
            this.results_lv.Columns.Add("Issuing Agency", 100);
            this.results_lv.Columns.Add("Brand", 150);
            this.results_lv.Columns.Add("Company", 150);
            this.results_lv.Columns.Add("Version/Model", 100);
            this.results_lv.Location = new System.Drawing.Point(12, 12);
            this.results_lv.Size = new System.Drawing.Size(660, 360);
            this.results_lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.results_lv.DoubleClick += new EventHandler(this.ok_btn_Click);
            this.prev_btn.Text = "<";
            this.prev_btn.Location = new System.Drawing.Point(12, 382);
            this.prev_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.prev_btn.Click += new EventHandler(this.prev_btn_Click);
            this.next_btn.Text = ">";
            this.next_btn.Location = new System.Drawing.Point(93, 382);
            this.next_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.next_btn.Click += new EventHandler(this.next_btn_Click);
            this.ok_btn.Text = "OK";
            this.ok_btn.Location = new System.Drawing.Point(516, 382);
            this.ok_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(597, 382);
            this.cancel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(684, 417);
            this.Controls.AddRange(new Control[] { this.results_lv, this.prev_btn, this.next_btn, this.ok_btn, this.cancel_btn });
            this.CancelButton = this.cancel_btn;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find Implantable Device";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
