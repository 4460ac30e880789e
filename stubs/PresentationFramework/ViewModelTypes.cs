// Stand-in for the WPF types that the Doctor Report Card's view models and task name (Mono run time only): the types of
// the progress view's fields (its base class stands in Controls.cs), the application whose dispatcher UIHelper asks for, and the popup
// that the criteria commands close. Under Mono no WPF application runs.
namespace System.Windows
{
    public class Application
    {
        public static Application Current { get { return null; } }
    }
}

namespace System.Windows.Controls
{
    public class ProgressBar
    {
    }

    public class TextBlock
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class Popup
    {
        public bool IsOpen { get; set; }
    }
}
