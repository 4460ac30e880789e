/*
 * A modal dialog for entering or editing another company's name, address, country code, phone and
 * NPI. The constructor copies the given company into the text boxes. OK builds a new OtherCompany
 * from those boxes and stores it in Comp, while Cancel leaves Comp as it was passed in, possibly
 * null.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Adds or edits another company (name, address, country code, phone, NPI). After OK, Comp
    /// holds the edited company; the original is left as it was.
    /// </summary>
    public class CompanyForm : Form
    {
        /// <summary>
        /// Holds the company passed in until OK succeeds, and the edited copy after that.
        /// </summary>
        private OtherCompany comp;

        private TextBox name_tb, address_tb, countryCode_tb, phone_tb, npi_tb;
        private Button ok_btn, cancel_btn;

        public OtherCompany Comp { get { return comp; } }

        public CompanyForm(OtherCompany company)
        {
            InitializeComponent();
            if (company != null)
            {
                name_tb.Text = company.name;
                address_tb.Text = company.address;
                countryCode_tb.Text = company.countryCode;
                phone_tb.Text = company.phone;
                npi_tb.Text = company.npi;
            }
            comp = company;
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            // A name of only spaces is rejected as well, and the dialog stays open.
            if (string.IsNullOrEmpty(name_tb.Text.Trim()))
            {
                MessageBox.Show("Please enter the company's name.");
                return;
            }
            OtherCompany edited = new OtherCompany();
            // Starts from a Copy of the original when there is one. The five fields below then
            // overwrite it, and the original object itself is never changed.
            if (comp != null) edited.Copy(comp, true, false);
            edited.name = name_tb.Text.Trim();
            edited.address = address_tb.Text.Trim();
            edited.countryCode = countryCode_tb.Text.Trim();
            edited.phone = phone_tb.Text.Trim();
            edited.npi = npi_tb.Text.Trim();
            comp = edited;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        private TextBox addField(string label, int row)
        {
            Label l = new Label();
            l.Text = label;
            l.AutoSize = true;
            // Rows are 27 pixels apart. Each label sits 3 pixels lower than its box so the texts
            // line up; row 2 puts the label at y 69 and the box at y 66.
            l.Location = new System.Drawing.Point(12, 15 + row * 27);
            TextBox t = new TextBox();
            t.Location = new System.Drawing.Point(110, 12 + row * 27);
            t.Size = new System.Drawing.Size(260, 20);
            Controls.Add(l);
            Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            name_tb = addField("Name", 0);
            address_tb = addField("Address", 1);
            countryCode_tb = addField("Country Code", 2);
            phone_tb = addField("Phone", 3);
            npi_tb = addField("NPI", 4);
            ok_btn = new Button();
            ok_btn.Text = "OK";
            ok_btn.Location = new System.Drawing.Point(214, 150);
            ok_btn.Click += new EventHandler(ok_btn_Click);
            cancel_btn = new Button();
            cancel_btn.Text = "Cancel";
            cancel_btn.Location = new System.Drawing.Point(295, 150);
            cancel_btn.DialogResult = DialogResult.Cancel;
            Controls.Add(ok_btn);
            Controls.Add(cancel_btn);
            AcceptButton = ok_btn;
            CancelButton = cancel_btn;
            ClientSize = new System.Drawing.Size(384, 185);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Company";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
