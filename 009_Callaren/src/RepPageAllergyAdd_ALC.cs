/*
 * Rebuilds an allergy entry page from a stored File. The file's bytes are turned into a string and
 * deserialized into a DrugAllergy. That allergy is wrapped with the audit-log account id and
 * tagged with the file's fid. A dataObj that is not a File gives the page a null wrapper.
 */
using System.Windows.Forms;
using normeto.libs;



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class RepPageAllergyAdd_ALC : AuditLogControl
        {
            protected override Control initOriginalControl()
            {
                drugallergyWrapper wrap = null;

                if (dataObj != null && dataObj is normeto.libs.File)
                {
                    normeto.libs.File file = (normeto.libs.File)dataObj;

                    DrugAllergy allergy = normeto.libs.NORMETOAdmin.Deserialize<DrugAllergy>(normeto.libs.Wrapper.ByteArrayToStr(file.data), true);
                    wrap = new drugallergyWrapper(allergy, auditLog.acctid);
                    wrap.fid = file.fid;
                }

                return new repPage_AllergyAdd(normeto.libs.NORMETOAdmin.Admin, auditLog.acctid, null, wrap, true, ctrlWrap);
            }
        }
    }
}
