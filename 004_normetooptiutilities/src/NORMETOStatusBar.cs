/*
 * A WinForms StatusBar that routes its DrawItem event to an overridable hook, this_DrawItem2, and
 * afterwards records the width of the drawn bounds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public class NORMETOStatusBar : StatusBar
    {
        protected readonly object lockObj = new object();

        /// <summary>
        /// Width of the bounds passed to the most recent DrawItem; it stays null until the first
        /// draw.
        /// </summary>
        protected Nullable<int> lastBoundX;

        public NORMETOStatusBar()
        {
            DrawItem += this_DrawItem;
        }

        private void this_DrawItem(object sender, StatusBarDrawItemEventArgs sbdevent)
        {
            // While the hook runs, the handler is detached, so a DrawItem raised during the hook
            // does not reach this handler. It is reattached afterwards.
            DrawItem -= this_DrawItem;
            this_DrawItem2(sender, sbdevent);
            lastBoundX = sbdevent.Bounds.Width;
            DrawItem += this_DrawItem;
        }

        protected virtual void this_DrawItem2(object sender, StatusBarDrawItemEventArgs sbdevent)
        {
        }

        public void addControl(List<Control> ctrlList)
        {
            if (!ValneVo.NotNullOrEmpty(ctrlList)) ;
        }

    }
}
