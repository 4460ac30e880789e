/*
 * Code-behind for the openings search view. Double-clicking a result item runs the view model's
 * SearchResultPressedCommand with a null parameter, and does nothing if the DataContext is not a
 * SearchOpeningsViewModel or has no command.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxraRio.ViewModels;

#endregion

namespace IxraRio.Views
{
    /// <summary>
    ///   Interaction logic for SearchOpeningsView.xaml
    /// </summary>
    public partial class SearchOpeningsView : UserControl
    {
        public SearchOpeningsView()
        {
            InitializeComponent();
        }

        private void SearchResultsListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as SearchOpeningsViewModel)?.SearchResultPressedCommand?.Execute(null);
        }
    }
}
