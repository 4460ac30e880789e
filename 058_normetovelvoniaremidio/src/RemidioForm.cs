namespace normeto.opti.remidio
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Sends the patient on screen to the fundus camera's service as a new exam and fetches the
    /// pictures of the patient's last exam. Shown modally: it returns OK once pictures were
    /// fetched, and getImages then gives them.
    /// </summary>
    public class RemidioForm : Form
    {
        private Remidio remidio;
        private Remidio.Patient patient;
        private long siteId;
        private string userEmail;
        private List<string> files = new List<string>();
        private Label statusLbl;
        private Button okBtn;

        /// <param name="settings">the button's settings: password, site id, token, user (the
        /// ordering user's email) and user name, in that order</param>
        public RemidioForm(string[] settings, Remidio.Patient patient)
        {
            this.patient = patient;
            this.remidio = new Remidio() { username = settings[4], password = settings[0] };
            long.TryParse(settings[1], out siteId);
            this.userEmail = settings[3];

            this.Text = "Remidio - " + patient.firstName + " " + patient.lastName;
            this.ClientSize = new Size(360, 120);
            this.StartPosition = FormStartPosition.CenterScreen;
            Button sendBtn = new Button() { Text = "Send Patient", Location = new Point(10, 10), Size = new Size(110, 25) };
            Button getBtn = new Button() { Text = "Get Pictures", Location = new Point(125, 10), Size = new Size(110, 25) };
            statusLbl = new Label() { Location = new Point(10, 45), Size = new Size(340, 35) };
            okBtn = new Button() { Text = "OK", Location = new Point(190, 88), Size = new Size(75, 25), Enabled = false, DialogResult = DialogResult.OK };
            Button cancelBtn = new Button() { Text = "Cancel", Location = new Point(275, 88), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            sendBtn.Click += sendBtn_Click;
            getBtn.Click += getBtn_Click;
            this.Controls.AddRange(new Control[] { sendBtn, getBtn, statusLbl, okBtn, cancelBtn });
            this.AcceptButton = okBtn;
            this.CancelButton = cancelBtn;
            this.ShowDialog();
        }

        private void sendBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Remidio.CreatingUser user = null;
                Remidio.CreatingUser[] users = remidio.getUsers();
                if (users != null)
                    foreach (Remidio.CreatingUser u in users)
                        if (u != null && string.Equals(u.email, userEmail, StringComparison.OrdinalIgnoreCase)) user = u;
                if (user == null)
                {
                    statusLbl.Text = "The user " + userEmail + " was not found.";
                    return;
                }
                Remidio.OrderingProvider op = new Remidio.OrderingProvider() { firstName = user.firstName, lastName = user.lastName, email = user.email };
                statusLbl.Text = remidio.createPatient(patient, user, op) ? "Patient sent." : "The patient could not be sent.";
            }
            catch (Exception ex)
            {
                statusLbl.Text = "The patient could not be sent: " + ex.Message;
            }
        }

        private void getBtn_Click(object sender, EventArgs e)
        {
            files.Clear();
            try
            {
                foreach (string f in remidio.getImages(siteId, patient.mrn))
                    if (System.IO.File.Exists(f)) files.Add(f);
            }
            catch (Exception ex)
            {
                statusLbl.Text = "No pictures: " + ex.Message;
                return;
            }
            statusLbl.Text = files.Count + " picture(s) found.";
            okBtn.Enabled = files.Count > 0;
        }

        /// <summary>The fetched pictures, in the order the service listed them.</summary>
        public Image[] getImages()
        {
            List<Image> images = new List<Image>();
            foreach (string f in files)
                images.Add(Image.FromFile(f));
            return images.ToArray();
        }
    }
}
