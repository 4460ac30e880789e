/*
 * Date picker form with two entry paths sharing the private constructor, which sets the prompt,
 * button text, picker format and start value. The public constructor uses the default prompt,
 * shows the form modeless and sends the value to eh on OK. getDate builds a date-only instance
 * with its own prompt and button text and shows it modally.
 */
using System;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Asks for a date (and a time unless dateOnly). The chosen DateTime goes to the handler as
    /// sender; getDate asks modally and returns it, or null on cancel.
    /// </summary>
    public class admin_pu_date : Form
    {
        private EventHandler eh;

        private Label prompt_lbl;
        private DateTimePicker date_dtp;
        private Button ok_btn;
        private Button cancel_btn;

        public DateTime Value { get { return date_dtp.Value; } }

        /// <summary>
        /// Shown at once; format is the picker's custom format.
        /// </summary>
        public admin_pu_date(EventHandler eh, bool dateOnly, string format = null)
            : this("Please select a date:", "OK", dateOnly, format)
        {
            this.eh = eh;
            Show();
        }

        private admin_pu_date(string prompt, string buttonText, bool dateOnly, string format)
        {
            InitializeComponent();
            prompt_lbl.Text = prompt;
            ok_btn.Text = buttonText;
            date_dtp.Format = DateTimePickerFormat.Custom;
            // A given format wins; otherwise date only, or date with 12-hour time and AM/PM.
            date_dtp.CustomFormat = !string.IsNullOrEmpty(format) ? format : (dateOnly ? "MM/dd/yyyy" : "MM/dd/yyyy h:mm tt");
            // Date-only starts at today's midnight; otherwise at the current time.
            date_dtp.Value = dateOnly ? DateTime.Today : DateTime.Now;
        }

        public static DateTime? getDate(string prompt, string buttonText)
        {
            using (admin_pu_date f = new admin_pu_date(prompt, buttonText, true, null))
            {
                // Cancel, Esc and closing the window all give a result other than OK, so null is
                // returned.
                if (f.ShowDialog() != DialogResult.OK) return null;
                // Read before the using block disposes the form.
                return f.Value;
            }
        }

        private void ok_btn_Click(object sender, EventArgs e)
        {
            // Set first so a modal caller sees OK; Close covers the modeless case.
            DialogResult = DialogResult.OK;
            if (eh != null) eh(date_dtp.Value, EventArgs.Empty);
            Close();
        }

        private void InitializeComponent()
        {
            this.prompt_lbl = new Label();
            this.date_dtp = new DateTimePicker();
            this.ok_btn = new Button();
            this.cancel_btn = new Button();
            this.SuspendLayout();
            this.prompt_lbl.Location = new System.Drawing.Point(12, 12);
            this.prompt_lbl.Size = new System.Drawing.Size(260, 20);
            this.date_dtp.Location = new System.Drawing.Point(12, 36);
            this.date_dtp.Size = new System.Drawing.Size(260, 20);
            this.ok_btn.Location = new System.Drawing.Point(116, 68);
            this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.Location = new System.Drawing.Point(197, 68);
            this.cancel_btn.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(284, 103);
            this.Controls.AddRange(new Control[] { this.prompt_lbl, this.date_dtp, this.ok_btn, this.cancel_btn });
            this.AcceptButton = this.ok_btn;
            this.CancelButton = this.cancel_btn;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Date";
            this.ResumeLayout(false);
        }
    }
}
