/*
 * Builds a provider entry page from settings supplied at construction. Each initOriginalControl
 * call first copies the employee and location lists from the collection's UISettings into those
 * settings. It then passes the settings and dataObj to repPage_providerAdd.
 */
using System.Windows.Forms;
using normeto.libs;



namespace Callaren
{
    public partial class AbeoLibsExtend
    {
        public class RepPageProviderAdd_ALC : AuditLogControl
        {
            private repPage_providerAdd.Settings settings = null;



            public RepPageProviderAdd_ALC(repPage_providerAdd.Settings settings) : base()
            {
                this.settings = settings;
            }



            protected override Control initOriginalControl()
            {
                settings.empList = ((UISettings)ctrlWrapColl.uiSettings).empList;
                settings.locList = ((UISettings)ctrlWrapColl.uiSettings).locList;

                return new repPage_providerAdd(settings, dataObj, null);
            }
        }
    }
}
