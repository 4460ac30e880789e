// Stand-in for System.Windows.Forms.Integration.ElementHost of WPF (Mono run time only): the WinForms host of a WPF element,
// here a blank control that keeps the element it is given.
namespace System.Windows.Forms.Integration
{
    public class ElementHost : Control
    {
        public System.Windows.UIElement Child { get; set; }
    }
}
