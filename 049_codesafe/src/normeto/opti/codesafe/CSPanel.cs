using System.Windows.Forms;

using normeto.libs;

namespace normeto.opti.codesafe
{
    /// <summary>
    /// The CodeSafe panel of the records and billing pages.
    /// </summary>
    public partial class CSPanel : Panel
    {
        /// <summary>
        /// Whether CodeSafe is switched on for the location: the settings keep one flag per
        /// location, under "t" followed by its id.
        /// </summary>
        public static bool getUseCodeSafe(string csxml, int locid)
        {
            return CNIcomponent.getBoolFromXML(csxml, "t" + locid);
        }
    }
}
