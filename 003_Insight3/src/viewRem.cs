/*
 * Builds a read-only view of one reminder when it is constructed and opens it without blocking.
 * The label shows the dates and account number, and the text box holds the reminder's text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Shows one task (reminder): its day, due date, sign-off and text. The callers only create
    /// it, so it shows itself.
    /// </summary>
    public class viewRem : Form
    {
        private NORMETOAdmin admin;
        private Reminder rem;
        private TextBox textBox1;
        private Label label1;

        public viewRem(NORMETOAdmin _admin, Reminder _rem)
        {
            admin = _admin;
            rem = _rem;
            this.Text = "Task";
            this.Size = new Size(420, 300);
            this.StartPosition = FormStartPosition.CenterParent;

            label1 = new Label();
            label1.Dock = DockStyle.Top;
            label1.Height = 48;
            textBox1 = new TextBox();
            textBox1.Multiline = true;
            textBox1.ReadOnly = true;
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Dock = DockStyle.Fill;
            // The Fill text box is added before the Top label because docking lays out the
            // last-added control first. That way the label takes the top strip and the text box
            // gets the rest of the form.
            this.Controls.Add(textBox1);
            this.Controls.Add(label1);

            // A null reminder still opens the form, with an empty label and empty text.
            if (rem != null)
            {
                // The sign-off date appears only when signoff has a value, and the account line
                // only when acctid is above zero. With acctid 0 the label holds just the date
                // parts.
                label1.Text = "Date: " + NORMETOAdmin.displayDate(rem.day)
                    + "    Due: " + NORMETOAdmin.displayDate(rem.duedate)
                    + (rem.signoff.HasValue ? "    Signed off: " + NORMETOAdmin.displayDate(rem.signoff) : "")
                    + (rem.acctid > 0 ? Environment.NewLine + "Account: " + rem.acctid : "");
                textBox1.Text = rem.text;
            }
            // Show is modeless, so the constructor returns at once and the form stays open after
            // it.
            this.Show();
        }
    }
}
