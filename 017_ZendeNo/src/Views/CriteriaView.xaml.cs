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
        /// Bindings expect DateRangesSelected, EmployeesSelected, LocationsSelected, Providers and
        /// Locations.
        /// </summary>
        public CriteriaView()
        {
            InitializeComponent();
        }
    }
}
