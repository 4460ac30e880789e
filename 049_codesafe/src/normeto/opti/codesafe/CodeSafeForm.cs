/*
 * A look-up window around one CodeSafe object. A typed code goes through the CPT button, which
 * fills the label with its description and the list with matching ICD-10 codes, or through the
 * ICD-10 button, which does the reverse. Enter triggers the CPT button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.codesafe
{
    /// <summary>
    /// CodeSafe look-up window: a CPT or ICD-10 code, its description and the codes that go with it.
    /// Opened from the routing slip and the billing and integrations admin pages.
    /// </summary>
    public class CodeSafeForm : Form
    {
        private CodeSafe cs;
        private TextBox codeTB;
        private Button cptBtn;
        private Button icdBtn;
        private Label descLabel;
        private ListView resultsLV;

        public CodeSafeForm(CodeSafe cs, string code)
        {
            this.cs = cs;
            // Must run before the Text assignment, because it is what creates codeTB.
            InitializeComponent();
            codeTB.Text = code;
        }

        /// <summary>
        /// Opens the form on the account of this office and location ("ralnedor" id "-" location),
        /// set up with the office address.
        /// </summary>
        public CodeSafeForm(int gartelixid, int locid, string address, string zip, string zip4)
            : this(new CodeSafe("ralnedor" + gartelixid.ToString() + "-" + locid.ToString(), address, zip, zip4), "")
        {
        }

        private void InitializeComponent()
        {
            codeTB = new TextBox();
            cptBtn = new Button();
            icdBtn = new Button();
            descLabel = new Label();
            resultsLV = new ListView();
            SuspendLayout();
            codeTB.Location = new Point(12, 12);
            codeTB.Size = new Size(120, 20);
            cptBtn.Location = new Point(140, 10);
            cptBtn.Size = new Size(90, 23);
            cptBtn.Text = "CPT";
            cptBtn.Click += new EventHandler(cptBtn_Click);
            icdBtn.Location = new Point(236, 10);
            icdBtn.Size = new Size(90, 23);
            icdBtn.Text = "ICD-10";
            icdBtn.Click += new EventHandler(icdBtn_Click);
            descLabel.Location = new Point(12, 40);
            descLabel.Size = new Size(560, 40);
            descLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            resultsLV.Location = new Point(12, 84);
            resultsLV.Size = new Size(560, 265);
            resultsLV.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            resultsLV.View = View.Details;
            resultsLV.FullRowSelect = true;
            resultsLV.Columns.Add("Code", 100);
            resultsLV.Columns.Add("Description", 350);
            resultsLV.Columns.Add("", 100);
            ClientSize = new Size(584, 361);
            Controls.Add(codeTB);
            Controls.Add(cptBtn);
            Controls.Add(icdBtn);
            Controls.Add(descLabel);
            Controls.Add(resultsLV);
            AcceptButton = cptBtn;
            Text = "CodeSafe";
            ResumeLayout(false);
            PerformLayout();
        }

        private void cptBtn_Click(object sender, EventArgs e)
        {
            string code = codeTB.Text.Trim();
            // A blank entry returns at once and leaves the previous description and rows showing.
            if (code.Length == 0) return;
            descLabel.Text = cs.lookupCPTs(code);
            fill(cs.ICD10forCPTs(code));
        }

        private void icdBtn_Click(object sender, EventArgs e)
        {
            string code = codeTB.Text.Trim();
            if (code.Length == 0) return;
            descLabel.Text = cs.lookupICD10(code);
            fill(cs.cptsForICD10(code));
        }

        /// <summary>
        /// Clears the list first, so a null result shows an empty list. Each row's cells fill the
        /// columns in order: code, description, then the unnamed third column. Null or empty rows
        /// are skipped.
        /// </summary>
        private void fill(string[][] rows)
        {
            resultsLV.Items.Clear();
            if (rows == null) return;
            foreach (string[] row in rows)
            {
                if (row == null || row.Length == 0) continue;
                resultsLV.Items.Add(new ListViewItem(row));
            }
        }
    }
}
