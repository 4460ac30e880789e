/*
 * Builds the form and fills it from diagCode when one is given. On Save it makes a new DiagCode
 * from the fields and stores it with createDiagCode for a new code or updateDiagCode for an
 * existing one. Only a successful store calls eh with the code and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Adds a diagnosis code to the practice's list, or changes one: code, description, ICD-9 or
    /// ICD-10, and whether it is offered in the search and on the routing slip. After saving, the
    /// code goes to the caller's handler as sender.
    /// </summary>
    public class adminPage_diag_pu : Form
    {
        private NORMETOAdmin admin;
        private DiagCode diagCode;
        private EventHandler eh;
        private TextBox codeTB, descTB;
        private ComboBox typeCB;
        private CheckBox searchCB, rslipCB;

        public adminPage_diag_pu(NORMETOAdmin admin, DiagCode diagCode, EventHandler eh)
        {
            this.admin = admin;
            this.diagCode = diagCode;
            this.eh = eh;
            InitializeComponent();
            if (diagCode != null)
            {
                codeTB.Text = diagCode.code;
                // An existing code cannot be edited, so the update carries the code it was loaded
                // with.
                codeTB.ReadOnly = true;
                descTB.Text = diagCode.diag;
                // The type list's order (ICD-9, ICD-10) must match the numbering of
                // DiagCode.diagType, as the index is cast both ways.
                typeCB.SelectedIndex = (int)diagCode.type;
                searchCB.Checked = diagCode.search;
                rslipCB.Checked = diagCode.rslip;
            }
            Show();
        }

        private void save_Click(object sender, EventArgs e)
        {
            if (codeTB.Text.Trim().Length == 0)
            {
                MessageBox.Show("Enter the code.", "Diagnosis Code");
                return;
            }
            bool isNew = diagCode == null;
            DiagCode dc = new DiagCode(codeTB.Text.Trim(), descTB.Text.Trim(), searchCB.Checked, rslipCB.Checked,
                isNew ? null : diagCode.xml, (DiagCode.diagType)typeCB.SelectedIndex);
            bool saved = isNew ? admin.createDiagCode(dc) : admin.updateDiagCode(dc);
            // On a failed store the form stays open with the entries as typed.
            if (!saved)
            {
                MessageBox.Show("The code could not be saved.", "Diagnosis Code");
                return;
            }
            if (eh != null) eh(dc, EventArgs.Empty);
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Diagnosis Code";
            Label codeLabel = new Label();
            codeLabel.Text = "Code";
            codeLabel.Location = new Point(12, 15);
            codeLabel.AutoSize = true;
            codeTB = new TextBox();
            codeTB.Location = new Point(95, 12);
            codeTB.Size = new Size(120, 20);
            Label descLabel = new Label();
            descLabel.Text = "Description";
            descLabel.Location = new Point(12, 41);
            descLabel.AutoSize = true;
            descTB = new TextBox();
            descTB.Location = new Point(95, 38);
            descTB.Size = new Size(300, 20);
            typeCB = new ComboBox();
            typeCB.DropDownStyle = ComboBoxStyle.DropDownList;
            typeCB.Items.AddRange(new object[] { "ICD-9", "ICD-10" });
            typeCB.SelectedIndex = 1;
            typeCB.Location = new Point(95, 64);
            searchCB = new CheckBox();
            searchCB.Text = "Show in search";
            searchCB.Checked = true;
            searchCB.Location = new Point(95, 92);
            searchCB.AutoSize = true;
            rslipCB = new CheckBox();
            rslipCB.Text = "Show on routing slip";
            rslipCB.Location = new Point(220, 92);
            rslipCB.AutoSize = true;
            Button save = new Button();
            save.Text = "Save";
            save.Location = new Point(239, 122);
            save.Click += new EventHandler(save_Click);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Location = new Point(320, 122);
            cancel.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { codeLabel, codeTB, descLabel, descTB, typeCB, searchCB, rslipCB, save, cancel });
            AcceptButton = save;
            CancelButton = cancel;
            ClientSize = new Size(407, 157);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
