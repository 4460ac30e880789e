/*
 * Holds the patient's details and the CoolDoc connection given by the caller and offers three
 * actions on them. These are opening the EyeCareLive appointments in a browser, sending the
 * patient with CoolDoc.sendPatient, and picking a local file to hand back to the caller. The
 * window shows itself from the constructor. A picked file is not stored here: it is wrapped in a
 * new File and FileData and passed as the sender of saveFileEH, which does the saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.cooldoc;

namespace Insight3
{
    /// <summary>
    /// EyeCareLive for the patient on screen: opens the employee's EyeCareLive appointments,
    /// sends the patient there, and saves a file taken from a visit (its report or recording,
    /// as downloaded) to the patient's files through the caller's handler, which gets a FileData.
    /// </summary>
    public class displayAppts : Form
    {
        private CoolDoc cd;
        private EventHandler saveFileEH;
        private string email, first, last, address, city, state, zip, country, phone;
        private DateTime? birthday;
        private char sex;

        public displayAppts(CoolDoc cd, string email, EventHandler saveFileEH, string first, string last, DateTime? birthday, char sex,
            string address, string city, string state, string zip, string country, string phone)
        {
            this.cd = cd;
            this.email = email;
            this.saveFileEH = saveFileEH;
            this.first = first;
            this.last = last;
            this.birthday = birthday;
            this.sex = sex;
            this.address = address;
            this.city = city;
            this.state = state;
            this.zip = zip;
            this.country = country;
            this.phone = phone;

            this.Text = "EyeCareLive - " + first + " " + last;
            this.ClientSize = new Size(380, 110);
            // The email is added in angle brackets only when it is not empty.
            Label patLbl = new Label() { Text = first + " " + last + (string.IsNullOrEmpty(email) ? "" : " <" + email + ">"), Location = new Point(10, 10), Size = new Size(360, 20) };
            Button apptsBtn = new Button() { Text = "Show Appointments", Location = new Point(10, 40), Size = new Size(115, 25) };
            Button sendBtn = new Button() { Text = "Send Patient", Location = new Point(132, 40), Size = new Size(115, 25) };
            Button fileBtn = new Button() { Text = "Save File...", Location = new Point(255, 40), Size = new Size(115, 25) };
            Button closeBtn = new Button() { Text = "Close", Location = new Point(295, 78), Size = new Size(75, 25) };
            apptsBtn.Click += (s, e) => CoolDoc.loadBrowser(this.cd);
            sendBtn.Click += sendBtn_Click;
            fileBtn.Click += fileBtn_Click;
            closeBtn.Click += (s, e) => this.Close();
            this.Controls.AddRange(new Control[] { patLbl, apptsBtn, sendBtn, fileBtn, closeBtn });
            this.Show();
        }

        private void sendBtn_Click(object sender, EventArgs e)
        {
            // sendPatient reports success as a bool; the result is only shown to the user and
            // nothing else changes.
            if (CoolDoc.sendPatient(cd, first, last, email, birthday, sex, address, city, state, zip, country, phone))
                MessageBox.Show("Patient sent to EyeCareLive");
            else
                MessageBox.Show("The patient could not be sent to EyeCareLive.");
        }

        private void fileBtn_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                if (ofd.ShowDialog() != DialogResult.OK) return;
                // Only the file name without its folder is kept as the stored name.
                string name = System.IO.Path.GetFileName(ofd.FileName);
                // The shown text is the file name prefixed with "EyeCareLive - ", dated today, and
                // the numeric arguments are passed as 0.
                normeto.libs.File f = new normeto.libs.File(0, 0, 0, name, "EyeCareLive - " + name, DateTime.Today, "EyeCareLive", 0, null);
                // The whole file is read into memory; a read error is not caught and leaves this
                // click handler.
                f.data = System.IO.File.ReadAllBytes(ofd.FileName);
                // The FileData travels as the sender, not in the EventArgs, so the handler must
                // cast sender; with no handler the file is dropped.
                if (saveFileEH != null) saveFileEH(new FileData(f, null), EventArgs.Empty);
            }
        }
    }
}
