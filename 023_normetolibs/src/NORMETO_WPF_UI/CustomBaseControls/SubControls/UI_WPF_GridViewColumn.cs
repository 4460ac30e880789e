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
        public static readonly DependencyProperty TagProperty =
            DependencyProperty.Register(nameof(Tag), typeof(object), typeof(UI_WPF_GridViewColumn));

        public object Tag
        {
            get { return GetValue(TagProperty); }
            set { SetValue(TagProperty, value); }
        }
    }
}
