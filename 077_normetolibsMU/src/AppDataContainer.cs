/*
 * Abstract base whose constructor calls the overridable refresh hook when shouldInit is true;
 * refresh and refreshAll do nothing here, so subclasses supply any loading.
 */
using normeto.libs.MU;
using normeto.opti.utilities;
using System.Data.SqlClient;

namespace normeto.libs.MU
{
    public abstract class AppDataContainer
    {
        public AppDataContainer(bool shouldInit)
        {
            // refresh is virtual, so a subclass override runs here before that subclass's own
            // constructor body has executed.
            if (shouldInit)
                this.refresh();
        }

        public virtual void refresh()
        {
        }

        public virtual void refreshAll(bool force)
        {
        }
    }
}
