using System.Windows;
using System.Windows.Controls;

namespace NORMETO_WPF_UI.CustomBaseControls.SubControls
{
    /// <summary>
    /// A grid view column that carries a Tag, as a FrameworkElement does (the callers keep the
    /// bound path or the saved width there).
    /// </summary>
    public class UI_WPF_GridViewColumn : GridViewColumn
    {
        public object Tag { get; set; }
    }
}
