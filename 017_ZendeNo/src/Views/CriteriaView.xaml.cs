using ZendeNo.ViewModels;
using System.Windows.Controls;

namespace ZendeNo.Views
{
    /// <summary>
    /// Interaction logic for CriteriaView.xaml
    /// </summary>
    public partial class CriteriaView : UserControl
    {
        /// <summary>
        /// Its DataContext is the report's CriteriaViewModel (ReportView.xaml): the bindings name
        /// that view model's lists, popup selections and commands.
        /// </summary>
        public CriteriaView()
        {
            InitializeComponent();
        }
    }
}
