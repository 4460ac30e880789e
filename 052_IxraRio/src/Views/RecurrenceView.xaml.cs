using System.Windows;
using System.Windows.Controls;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for RecurrenceView.xaml
    /// </summary>
    public partial class RecurrenceView : UserControl
    {
        /// <summary>
        /// Only loads the XAML-defined layout and has no code-behind logic.
        /// </summary>
        public RecurrenceView()
        {
            InitializeComponent();
        }
    }
}
