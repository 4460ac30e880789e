/*
 * Edits the text and page-visibility flags of one alert. A patient alert is saved through the
 * admin object, and an insurance alert is handed back to the caller through an event. For a stored
 * alert, the constructor logs a view in the audit trail and keeps a deep copy before the form
 * loads it. The button copies the form's values back into that same Alert object before saving or
 * raising the event.
 */
using System;

namespace Insight3
{
    using System.Windows.Forms;
    using normeto.opti.utilities;

    using normeto.libs;
    /// <summary>
    /// Summary description for patPage_viewAlert.
    /// </summary>
    public partial class patPage_viewAlert : System.Windows.Forms.Form
    {
        /// <summary>
        /// Chooses where the button sends the edited alert: insurance raises alertUpdated, patient
        /// saves through the admin object.
        /// </summary>
        public enum AlertType
        {
            patient,
            insurance
        }

        private Alert alert;
        /// <summary>
        /// Deep copy of the alert as loaded, passed to createAlert next to the edited alert; stays
        /// null when the alert has no alertid above zero.
        /// </summary>
        Alert oldAlert;
        AlertType alertType;
        
        public System.EventHandler<AlertEventArgs> alertUpdated; // for Insurance Alerts
        
        NORMETOAdmin admin;
        bool update;
        public bool readOnly;

        /// <summary>
        /// Shorthand for the full constructor that shows the form at once and allows editing.
        /// </summary>
        public patPage_viewAlert(NORMETOAdmin _admin, Alert _alert, bool _update, AlertType at, System.EventHandler<AlertEventArgs> eventHandler, bool startWithDate) : this(_admin, _alert, _update, at, eventHandler, startWithDate, true, false)
        {
        }


        public patPage_viewAlert(NORMETOAdmin _admin, Alert _alert, bool _update, AlertType at, System.EventHandler<AlertEventArgs> eventHandler, bool startWithDate, bool show, bool readOnly)
        {
            update = _update;
            admin = _admin;
            alert = _alert;
            alertType = at;
            alertUpdated = eventHandler;
            this.readOnly = readOnly;
            // Only stored alerts (alertid above zero) are audited and copied, and the view is
            // logged only when the form is editable and the alert belongs to an account.
            if (alert != null && alert.alertid > 0)
            {
                if (!this.readOnly && alert.acctid > 0)
                {
                    AuditLog_RecordAction ara = new AuditLog_RecordAction(alert.acctid, null, false, (long?)alert.alertid, null, "alerts", 0, NORMETOAdmin.DataType.Alert, NORMETOAdmin.DataActionType.View);
                    ara.description = "Displaying Alert";
                    AuditLog_RecordAction.add(ara);
                }
                // The copy is taken before any edit because button1_Click writes into the same
                // Alert object.
                oldAlert = VelteRix.BasicUtilities.clone<Alert>(alert, true, true, null);
            }
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            if (update)
            {
                this.button1.Text = "Update Alert";
            }
            else if (startWithDate)
                text.Text = normeto.libs.NORMETOAdmin.displayDate(DateTime.Today) + ": ";
            // When a date prefix was added it stays ahead of the existing text; in update mode no
            // prefix is ever added.
            if (alert != null)
            {
                text.Text += alert.text;
                checkBox1.Checked = alert.patPage;
                checkBox2.Checked = alert.billPage;
                checkBox3.Checked = alert.schedPage;
                checkBox4.Checked = alert.recPage;
            }
            // Puts the caret at the end so typing continues after the prefix and the existing
            // text.
            text.SelectionStart = text.Text.Length;
            if (show)
                this.Show();
        }


        private void button1_Click(object sender, System.EventArgs e)
        {
            alert.text = text.Text;
            alert.patPage = checkBox1.Checked;
            alert.billPage = checkBox2.Checked;
            alert.schedPage = checkBox3.Checked;
            alert.recPage = checkBox4.Checked;
            // With the insurance type and no handler, nothing is raised or saved before the form
            // closes.
            if (alertType == AlertType.insurance && alertUpdated != null)
                alertUpdated(this, new AlertEventArgs(alert));
            else if (alertType == AlertType.patient)
            {
                admin.createAlert(alert, oldAlert);
                admin.reloadMP();
            }

            Close();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            checkBox1.Checked = true;
            checkBox2.Checked = true;
            checkBox3.Checked = true;
            checkBox4.Checked = true;
        }

        
    }
}
