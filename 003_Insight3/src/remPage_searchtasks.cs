/*
 * Collects a search text and an optional patient for a task search. The form never shows itself,
 * so the caller shows it modally and reads SearchText and EmpidReturn after it returns OK. The
 * Search and Cancel buttons carry DialogResult values, so they end ShowDialog without click
 * handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Callaren;

namespace Insight3
{
    /// <summary>
    /// Asks for the text to look for in the tasks and, optionally, the patient they belong to.
    /// EmpidReturn is the chosen patient's account id, -1 for none.
    /// </summary>
    public class remPage_searchtasks : Form
    {
        /// <summary>
        /// The text is read live from the box, so it holds whatever was typed when the dialog
        /// closed, untrimmed.
        /// </summary>
        public string SearchText { get { return textBox1.Text; } }
        public int EmpidReturn { get; private set; }

        private TextBox textBox1;
        private Label patientLabel;

        public remPage_searchtasks()
        {
            // -1 stands for no patient until a valid one is chosen.
            EmpidReturn = -1;
            this.Text = "Search Tasks";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 110);

            Label label1 = new Label();
            label1.Text = "Text:";
            label1.Location = new Point(10, 12);
            label1.AutoSize = true;
            textBox1 = new TextBox();
            textBox1.Location = new Point(70, 10);
            textBox1.Width = 280;
            Button patButton = new Button();
            patButton.Text = "Patient...";
            patButton.Location = new Point(10, 40);
            patButton.Click += (s, e) => findPat.getPat(new EventHandler(patientSelected), true);
            patientLabel = new Label();
            patientLabel.Location = new Point(100, 45);
            patientLabel.AutoSize = true;
            Button ok = new Button();
            ok.Text = "Search";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(190, 78);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(275, 78);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.AddRange(new Control[] { label1, textBox1, patButton, patientLabel, ok, cancel });
        }

        /// <summary>findPat hands the chosen account id as a string.</summary>
        private void patientSelected(object sender, EventArgs e)
        {
            int id;
            // Non-numeric, zero or negative ids are ignored and leave the earlier choice in place.
            // For example, "1234" sets EmpidReturn to 1234 and shows "Account 1234".
            if (sender is string && int.TryParse((string)sender, out id) && id > 0)
            {
                EmpidReturn = id;
                patientLabel.Text = "Account " + id;
            }
        }
    }
}
