using System.Collections.Generic;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// The print state of one control that CNIPrinter spreads over pages: the next list row to
    /// print, whether all rows are printed, and whether it was drawn on the current page.
    /// </summary>
    public class ControlPrintContainer
    {
        public Control ctrl;
        public int nextRow;
        public bool complete;
        public bool passed;

        public ControlPrintContainer(Control ctrl, int nextRow)
        {
            this.ctrl = ctrl;
            this.nextRow = nextRow;
        }

        /// <summary>
        /// The container kept for item in list, or null when there is none.
        /// </summary>
        public static ControlPrintContainer findContainer(Control item, List<ControlPrintContainer> list)
        {
            if (item == null || list == null)
                return null;
            foreach (ControlPrintContainer cpc in list)
                if (cpc != null && cpc.ctrl == item)
                    return cpc;
            return null;
        }
    }
}
