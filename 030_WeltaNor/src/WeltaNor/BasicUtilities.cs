/*
 * Disposes any object on a best-effort basis: null and non-disposable objects are ignored, a
 * control's Tag is cleared first, a control that is already disposing or disposed is skipped, a
 * SplitterPanel is never disposed, and any exception is swallowed.
 */
using System;
using System.Windows.Forms;

namespace VelteRix
{
    public static class BasicUtilities
    {
        public static void Dispose(object obj)
        {
            try
            {
                if (obj == null || !(obj is IDisposable)) return;

                if (obj is Control)
                {
                    Control ctrl = (Control)obj;
                    ctrl.Tag = null;
                    if (ctrl.Disposing || ctrl.IsDisposed) return;
                }

                // A SplitterPanel still has its Tag cleared above, but Dispose is not called on it
                // here.
                SplitterPanel sp = obj as SplitterPanel;
                if (sp == null)
                {
                    IDisposable idObj = obj as IDisposable;
                    if (idObj != null) idObj.Dispose();
                }
            }
            catch (Exception) { }
        }
    }
}
