/*
 * Builds the routing_slip control for an audit-log entry. dataObj is used as the Rslip only when
 * it is one. The account id comes from auditLog, the UISettings come from the parent collection,
 * and the admin comes from NORMETOAdmin.Admin.
 */
using System.Windows.Forms;
using normeto.libs;



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class RoutingSlip_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                Rslip rslip = null;

                if (dataObj != null && dataObj is Rslip)
                    rslip = (Rslip)dataObj;

                return new routing_slip(normeto.libs.NORMETOAdmin.Admin, auditLog.acctid, rslip, null, null, true, (UISettings)ctrlWrap.parentColl.uiSettings);
            }
        }
    }
}
