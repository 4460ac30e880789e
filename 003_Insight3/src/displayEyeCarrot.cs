using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.eyecarrot;

namespace Insight3
{
    /// <summary>
    /// Logs the staff member (their stored EyeCarrot log-in) in to EyeCarrot, registers the given
    /// patient when there is one, and lists the practice's EyeCarrot patients. Opens itself; a
    /// failed log-in or call is reported and nothing opens.
    /// </summary>
    public class displayEyeCarrot : Form
    {
        private readonly ListView patientsListView = new ListView();

        public displayEyeCarrot(string empProfile, normeto.opti.eyecarrot.Patient patient)
        {
            Text = "EyeCarrot";
            ClientSize = new Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            patientsListView.Dock = DockStyle.Fill;
            patientsListView.View = View.Details;
            patientsListView.FullRowSelect = true;
            patientsListView.Columns.Add("Last", 150);
            patientsListView.Columns.Add("First", 150);
            patientsListView.Columns.Add("Birth Date", 120);
            patientsListView.Columns.Add("Email", 160);
            Controls.Add(patientsListView);

            try
            {
                EmpProfile ep = new EmpProfile(empProfile);
                Login login = new Login();
                login.username = ep.username;
                login.password = ep.password;
                string token = EyeCarrot.getToken(login);
                if (patient != null)
                    EyeCarrot.registerPatient(token, patient);
                foreach (normeto.opti.eyecarrot.Patient p in EyeCarrot.getPatients(token))
                    patientsListView.Items.Add(new ListViewItem(new string[] { p.last, p.first, p.dob, p.email }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "EyeCarrot Integration");
                Dispose();
                return;
            }
            Show();
        }
    }
}
