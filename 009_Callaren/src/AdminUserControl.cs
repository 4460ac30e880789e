using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Base of the pages shown in the admin screen. A page that holds changes sets savable;
    /// the admin screen calls save() for it and reload() to show the stored values again.
    /// </summary>
    public class AdminUserControl : UserControl
    {
        public bool savable = false;

        public AdminUserControl() : base()
        {
        }

        /// <summary>
        /// Stores the page's changes; false when they could not be stored.
        /// </summary>
        public virtual bool save()
        {
            return true;
        }

        public virtual void reload()
        {
        }
    }
}
