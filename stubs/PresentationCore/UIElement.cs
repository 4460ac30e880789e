// Stand-in for System.Windows.UIElement and the routed events of WPF (Mono run time only): the types that the WPF
// controls of the pages' WinForms hosts (WindowsFormsIntegration's ElementHost) name, so that their classes load.
// Nothing is drawn and no routed event is raised.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    public sealed class RoutedEvent
    {
        public RoutedEvent(string name) { Name = name; }

        public string Name { get; }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object Source { get; set; }

        public object OriginalSource { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public event Input.MouseButtonEventHandler PreviewMouseLeftButtonDown;

        public event Input.MouseButtonEventHandler PreviewMouseLeftButtonUp;

        public void AddHandler(RoutedEvent routedEvent, Delegate handler)
        {
        }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
