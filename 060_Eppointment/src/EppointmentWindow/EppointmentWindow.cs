using System;
using System.ServiceProcess;
using System.Windows.Forms;
using normeto.libs;

namespace EppointmentWindow
{
    /// <summary>
    /// The Eppointment window of the admin integrations page: it tells whether the appointment
    /// sync service (CrystalEppointmentSync, 060) is installed on this computer and running.
    /// The scheduler asks the same through isInstalled and isSynchronizing.
    /// </summary>
    public class EppointmentWindow : Form
    {
        /// <summary>
        /// The service is installed under the name of its executable.
        /// </summary>
        public const string ServiceName = "CrystalEppointmentSync";

        private readonly NORMETOAdmin admin;
        private readonly Label statusLabel;

        public EppointmentWindow(NORMETOAdmin admin)
        {
            this.admin = admin;
            Text = "Eppointment";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 90);
            statusLabel = new Label() { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(296, 40) };
            Button closeButton = new Button() { Text = "Close", Location = new System.Drawing.Point(233, 58), DialogResult = DialogResult.Cancel };
            closeButton.Click += (s, e) => Close();
            Controls.Add(statusLabel);
            Controls.Add(closeButton);
            CancelButton = closeButton;
            Load += (s, e) => statusLabel.Text = !isInstalled() ? "The Eppointment sync service is not installed."
                : isSynchronizing() ? "The Eppointment sync service is running." : "The Eppointment sync service is installed but not running.";
        }

        /// <summary>
        /// Whether the sync service is installed here. False where services cannot be listed.
        /// </summary>
        public static bool isInstalled()
        {
            return GetService() != null;
        }

        /// <summary>
        /// Whether the sync service is installed and running.
        /// </summary>
        public static bool isSynchronizing()
        {
            ServiceController service = GetService();
            return service != null && service.Status == ServiceControllerStatus.Running;
        }

        private static ServiceController GetService()
        {
            try
            {
                foreach (ServiceController service in ServiceController.GetServices())
                {
                    if (service.ServiceName.Equals(ServiceName))
                        return service;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
