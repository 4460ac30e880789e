/*
 * Rebuilds a medication entry page from a stored File. The file's data is deserialized into a
 * BasicOrder and wrapped in an orderWrapper that carries the audit-log account id and the file's
 * fid. A dataObj that is not a File leaves the wrapper null.
 */
using System.Windows.Forms;
using normeto.libs;



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class RepPageMedAdd_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                orderWrapper wrap = null;

                if (dataObj != null && dataObj is normeto.libs.File)
                {
                    normeto.libs.File file = (normeto.libs.File)dataObj;

                    BasicOrder bOrder = normeto.libs.NORMETOAdmin.Deserialize<BasicOrder>(normeto.libs.Wrapper.ByteArrayToStr(file.data), true);
                    wrap = new orderWrapper(7, bOrder, auditLog.acctid, null);
                    wrap.fid = file.fid;
                }

                return new repPage_MedAdd(auditLog.acctid, null, wrap, true, ctrlWrap, null);
            }
        }
    }
}
