using System;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Null-safe disposal of tool tips.
    /// </summary>
    public static class NORMETOToolTip
    {
        /// <summary>
        /// Hides the tip on window (when given), removes its texts and disposes it. Null does nothing.
        /// </summary>
        public static void Dispose(ToolTip toolTip, IWin32Window window)
        {
            if (toolTip == null) return;
            try
            {
                if (window != null) toolTip.Hide(window);
                toolTip.RemoveAll();
                toolTip.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
