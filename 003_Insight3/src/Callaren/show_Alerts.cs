/*
 * Lists the alerts for an account, one row each, with the pages the alert is flagged for. The
 * viewing is then written to the audit log.
 */
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>All the patient's alerts, with the pages each is shown on.</summary>
    public class show_Alerts : Form
    {
        public show_Alerts(NORMETOAdmin admin, int acctid)
        {
            Text = "Alerts";
            ListView alertsLV = new ListView();
            alertsLV.Dock = DockStyle.Fill;
            alertsLV.View = View.Details;
            alertsLV.FullRowSelect = true;
            alertsLV.GridLines = true;
            alertsLV.Columns.Add("Alert", 420);
            alertsLV.Columns.Add("Shown On", 220);
            Controls.Add(alertsLV);
            ClientSize = new Size(660, 300);
            StartPosition = FormStartPosition.CenterParent;

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // getAlerts also hands back the audit wrapper that convertAndAdd uses below.
            Alert[] alerts = admin.getAlerts(acctid, out alAddWrap);
            if (alerts != null)
                foreach (Alert a in alerts)
                {
                    // If only patPage and recPage are set, this gives "Patient Records". Trim
                    // removes the trailing space left when recPage is false.
                    string pages = (a.patPage ? "Patient " : "") + (a.billPage ? "Billing " : "") + (a.schedPage ? "Schedule " : "") + (a.recPage ? "Records" : "");
                    alertsLV.Items.Add(new ListViewItem(new string[] { a.text, pages.Trim() }));
                }
            // This runs even when no alerts came back, with the wrapper just as getAlerts returned
            // it.
            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying Alerts in list", null);
            Show();
        }
    }
}
