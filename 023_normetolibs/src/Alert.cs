/*
 * Holds an account alert message with flags for which of four pages it appears on, and shows the
 * matching alerts one by one in a message box. displayAlerts filters the given array against the
 * requested page. For each shown alert with a positive account id, it stages a view record in the
 * audit log before opening the box. AlertEventArgs carries a single alert to event handlers.
 */
using System;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    public class Alert : ICloneable
    {
        public int acctid;
        public int alertid;
        public bool billPage;
        public bool patPage;
        public bool recPage;
        public bool schedPage;
        public string text;

        public enum AlertPage
        {
            patient = 0, billing = 1, schedule = 2, records = 3
        }

        public Alert()
        {
        }

        public Alert(int _acctid, int _alertid, string _text, bool _patPage, bool _billPage, bool _schedPage, bool _recPage)
            : this()
        {
            acctid = _acctid;
            alertid = _alertid;
            text = _text;
            patPage = _patPage;
            billPage = _billPage;
            schedPage = _schedPage;
            recPage = _recPage;
        }

        /// <summary>
        /// MemberwiseClone gives a shallow copy; every field is a value type or an immutable
        /// string, so the copy shares nothing changeable with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        public static void displayAlerts(AlertPage page, Alert[] alerts, string title)
        {
            if (title == null)
                title = "Alert";

            // Read once before the loop, so every alert in this call is either logged or not by
            // the same setting.
            bool auditLogIsEnabled_alert = AuditLog_Status.auditLogIsEnabled();

            for (int i = 0; i < alerts.Length; i++)
            {
                // An alert flagged for several pages is shown on each of them; one with no flag
                // set is never shown.
                if (//show alerts on the page they are selected for
                   (page.Equals(AlertPage.patient) && alerts[i].patPage)
                || (page.Equals(AlertPage.billing) && alerts[i].billPage)
                || (page.Equals(AlertPage.records) && alerts[i].recPage)
                || (page.Equals(AlertPage.schedule) && alerts[i].schedPage)
                )
                {
                    // Alerts with an acctid of zero or less are still shown, just without an audit
                    // record.
                    if (auditLogIsEnabled_alert && alerts[i].acctid > 0)
                    {
                        // Stage AuditLog for RecordAction Alert-Display.
                        AuditLog_RecordAction e2 = new AuditLog_RecordAction(alerts[i].acctid, null, false, alerts[i].alertid, null,
                                                                "alerts", 0, NORMETOAdmin.DataType.Alert, NORMETOAdmin.DataActionType.View);
                        e2.description = "Displaying Alert in Message Box";
                        AuditLog_RecordAction.add(e2);
                    }

                    // Show alert.
                    CustomMessageBox.ShowBox(title, alerts[i].text, new string[] { "OK" }, 1, 0, true);
                }
            }
        }
    }

    public class AlertEventArgs : EventArgs
    {
        public Alert Alert;

        public AlertEventArgs(Alert alert)
        {
            this.Alert = alert;
        }
    }
}
