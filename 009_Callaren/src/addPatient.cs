/*
 * A code-built form that collects a patient's details, requires first and last names, and creates
 * the patient through NORMETOAdmin.Admin.createPatient. Fields can be filled from a Patient in the
 * constructor. setPatientKioskInfo can then fill any that are still empty from kiosk XML. After a
 * successful save the form closes first. The new id then goes to the owner's loadPatient when the
 * owner is a findPat, otherwise to eh.
 */
using System;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Creates a patient from name, sex, birth date, phone and address. The new account is
    /// opened through the patient search that owns the form (its handler gets the account id
    /// as a string), or handed to eh directly.
    /// </summary>
    public class addPatient : Form
    {
        /// <summary>
        /// Parent for Show or ShowDialog, and checked after save to decide who receives the new
        /// account id.
        /// </summary>
        private Form owner;
        private EventHandler eh;
        /// <summary>
        /// Last XML given to setPatientKioskInfo, kept even when it is null or empty.
        /// </summary>
        private string kioskXml;

        private TextBox first_tb, middle_tb, last_tb, phone_tb, address_tb, city_tb, state_tb, zip_tb;
        private ComboBox sex_cb;
        private CheckBox birthday_cb;
        private DateTimePicker birthday_dtp;
        private Button save_btn, cancel_btn;

        /// <summary>
        /// Opens modeless at once, with no patient to fill from and no handler.
        /// </summary>
        public addPatient(Form owner)
            : this(owner, true, null, false, null) { }

        /// <summary>
        /// createPat, when given, fills the fields. show opens the form at once, as a dialog of
        /// owner when modal is set.
        /// </summary>
        public addPatient(Form owner, bool show, Patient createPat, bool modal, EventHandler eh)
        {
            this.owner = owner;
            this.eh = eh;
            // The text boxes only exist after this call, so filling from createPat has to come
            // after it.
            InitializeComponent();
            if (createPat != null)
            {
                first_tb.Text = createPat.patient_first_name;
                middle_tb.Text = createPat.patient_middle_name;
                last_tb.Text = createPat.patient_last_name;
                phone_tb.Text = createPat.patient_home_phone;
                address_tb.Text = createPat.patient_address1;
                city_tb.Text = createPat.patient_city;
                state_tb.Text = createPat.patient_state;
                zip_tb.Text = createPat.patient_zip;
                // Only 'M' or 'F' selects an item; any other value leaves the selection null, so a
                // later save leaves patient_sex unset.
                sex_cb.SelectedItem = createPat.patient_sex == 'M' ? "M" : createPat.patient_sex == 'F' ? "F" : null;
                if (createPat.birthday.HasValue)
                {
                    birthday_cb.Checked = true;
                    birthday_dtp.Value = createPat.birthday.Value;
                }
            }
            // With modal true, ShowDialog blocks, so the constructor returns only after the form
            // is saved or cancelled.
            if (show)
            {
                if (modal) ShowDialog(owner); else Show(owner);
            }
        }

        /// <summary>
        /// The kiosk's record of the patient: its first and last name and phone fill the empty
        /// fields.
        /// </summary>
        public void setPatientKioskInfo(string xml)
        {
            kioskXml = xml;
            if (string.IsNullOrEmpty(xml)) return;
            // Each field is taken from the XML only if still empty: with a first name already
            // filled from createPat but no last name, only last and phone come from the kiosk.
            if (string.IsNullOrEmpty(first_tb.Text)) first_tb.Text = CNIcomponent.getStrFromXML(xml, "first");
            if (string.IsNullOrEmpty(last_tb.Text)) last_tb.Text = CNIcomponent.getStrFromXML(xml, "last");
            if (string.IsNullOrEmpty(phone_tb.Text)) phone_tb.Text = CNIcomponent.getStrFromXML(xml, "phone");
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            // Trim makes a name of spaces count as missing.
            if (string.IsNullOrEmpty(first_tb.Text.Trim()) || string.IsNullOrEmpty(last_tb.Text.Trim()))
            {
                MessageBox.Show("Please enter the patient's first and last name.");
                return;
            }
            Patient pat = new Patient();
            pat.patient_first_name = first_tb.Text.Trim();
            pat.patient_middle_name = middle_tb.Text.Trim();
            pat.patient_last_name = last_tb.Text.Trim();
            pat.patient_home_phone = phone_tb.Text.Trim();
            pat.patient_address1 = address_tb.Text.Trim();
            pat.patient_city = city_tb.Text.Trim();
            pat.patient_state = state_tb.Text.Trim();
            pat.patient_zip = zip_tb.Text.Trim();
            // The items are "M" and "F", so their first character is the sex code.
            if (sex_cb.SelectedItem != null) pat.patient_sex = sex_cb.SelectedItem.ToString()[0];
            // .Date drops the time of day the picker may hold.
            if (birthday_cb.Checked) pat.birthday = birthday_dtp.Value.Date;

            int acctid = NORMETOAdmin.Admin.createPatient(pat);
            // An id of zero or below counts as failure, and the form stays open so the user can
            // retry.
            if (acctid <= 0)
            {
                MessageBox.Show("Could not create the patient.");
                return;
            }
            // OK lets a ShowDialog caller see success; the form is closed before the id is handed
            // on.
            DialogResult = DialogResult.OK;
            Close();
            if (owner is findPat)
                ((findPat)owner).loadPatient(acctid);
            else if (eh != null)
                eh(acctid.ToString(), null);
        }

        /// <summary>
        /// Rows are 27 px apart, with the label 3 px lower than its box so the text lines up: row 2
        /// puts the label at y 69 and the box at y 66.
        /// </summary>
        private TextBox addField(string label, int row)
        {
            Label l = new Label();
            l.Text = label;
            l.AutoSize = true;
            l.Location = new System.Drawing.Point(12, 15 + row * 27);
            TextBox t = new TextBox();
            t.Location = new System.Drawing.Point(110, 12 + row * 27);
            t.Size = new System.Drawing.Size(220, 20);
            Controls.Add(l);
            Controls.Add(t);
            return t;
        }

        /// <summary>
        /// Rows 3 and 4 are skipped for addField: the sex combo sits at y 93 (12 + 3 × 27) and the
        /// birth date controls at y 120 (12 + 4 × 27). Cancel is both CancelButton and a
        /// Cancel-result button, so Esc closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            first_tb = addField("First Name", 0);
            middle_tb = addField("Middle Name", 1);
            last_tb = addField("Last Name", 2);
            phone_tb = addField("Home Phone", 5);
            address_tb = addField("Address", 6);
            city_tb = addField("City", 7);
            state_tb = addField("State", 8);
            zip_tb = addField("Zip", 9);
            Label sex_lbl = new Label();
            sex_lbl.Text = "Sex";
            sex_lbl.AutoSize = true;
            sex_lbl.Location = new System.Drawing.Point(12, 96);
            sex_cb = new ComboBox();
            sex_cb.DropDownStyle = ComboBoxStyle.DropDownList;
            sex_cb.Items.AddRange(new object[] { "M", "F" });
            sex_cb.Location = new System.Drawing.Point(110, 93);
            sex_cb.Size = new System.Drawing.Size(60, 21);
            birthday_cb = new CheckBox();
            birthday_cb.Text = "Birth Date";
            birthday_cb.Location = new System.Drawing.Point(12, 120);
            birthday_cb.Size = new System.Drawing.Size(95, 20);
            birthday_dtp = new DateTimePicker();
            birthday_dtp.Format = DateTimePickerFormat.Short;
            birthday_dtp.Location = new System.Drawing.Point(110, 120);
            birthday_dtp.Size = new System.Drawing.Size(120, 20);
            save_btn = new Button();
            save_btn.Text = "Save";
            save_btn.Location = new System.Drawing.Point(174, 290);
            save_btn.Click += new EventHandler(save_btn_Click);
            cancel_btn = new Button();
            cancel_btn.Text = "Cancel";
            cancel_btn.Location = new System.Drawing.Point(255, 290);
            cancel_btn.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { sex_lbl, sex_cb, birthday_cb, birthday_dtp, save_btn, cancel_btn });
            AcceptButton = save_btn;
            CancelButton = cancel_btn;
            ClientSize = new System.Drawing.Size(344, 325);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Add Patient";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
