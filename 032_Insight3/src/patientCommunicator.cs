using System;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// The Patient Communicator account: the user name and password kept in the ini file
    /// (PCUsername, PCpassword). Creating it shows the window.
    /// </summary>
    public class patientCommunicator : Form
    {
        private TextBox userTB;
        private TextBox passTB;

        public patientCommunicator()
        {
            Text = "Patient Communicator";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 110);
            Controls.Add(new Label { Text = "User name", Left = 10, Top = 13, Width = 80 });
            Controls.Add(new Label { Text = "Password", Left = 10, Top = 43, Width = 80 });
            userTB = new TextBox { Left = 95, Top = 10, Width = 190 };
            passTB = new TextBox { Left = 95, Top = 40, Width = 190, UseSystemPasswordChar = true };
            userTB.Text = IniSettings.GetIniValue<string>(IniSettings.Settings.PatCommunicator_Username);
            passTB.Text = IniSettings.GetIniValue<string>(IniSettings.Settings.PatCommunicator_UserPassword);
            Button ok = new Button { Text = "OK", Left = 129, Top = 75, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 210, Top = 75, DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            Controls.Add(userTB);
            Controls.Add(passTB);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Show();
        }

        private void ok_Click(object sender, EventArgs e)
        {
            IniSettings.SetIniValue(IniSettings.Settings.PatCommunicator_Username, userTB.Text);
            IniSettings.SetIniValue(IniSettings.Settings.PatCommunicator_UserPassword, passTB.Text);
            Close();
        }
    }
}
