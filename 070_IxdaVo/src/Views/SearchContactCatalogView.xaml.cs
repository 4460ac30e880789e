/*
 * Window that lists catalog search results from its view model and, on double-click, passes the
 * chosen product to an optional handler from the caller, then closes.
 */
using IxdaVo.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using cliblib = normeto.libs.CLProduct;
using libs = normeto.libs;

namespace IxdaVo.Views
{

    /// <summary>
    /// Interaction logic for SearchContactCatalogView.xaml
    /// </summary>
    public partial class SearchContactCatalogView : Window
    {
        private normeto.libs.searchEventHandler searchHandler = null;
        private SearchContactCatalogViewModel viewModel = null;

        /// <summary>
        /// The view model gets the window's Close as its CloseAction so it can shut the window
        /// itself; seh may be null, in which case a double-click sends nothing back.
        /// </summary>
        public SearchContactCatalogView(cliblib.ProductType productCatalog, normeto.libs.searchEventArgs.eyeType eyeType = normeto.libs.searchEventArgs.eyeType.BOTH, normeto.libs.searchEventArgs.mode mode = normeto.libs.searchEventArgs.mode.NAME, normeto.libs.searchEventHandler seh = null)
        {
            InitializeComponent();

            this.searchHandler = seh;
            this.viewModel = new SearchContactCatalogViewModel(productCatalog, eyeType, mode);
            this.viewModel.CloseAction = new System.Action(() => { this.Close(); });
            this.DataContext = viewModel;
        }


        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListView listView = sender as ListView;

                // Uses only the first selected item; a double-click with nothing selected does
                // nothing.
                if (listView != null && listView.SelectedItems.Count > 0 && listView.Items.Count > 0)
                {
                    SearchContactCatalogViewModel.SearchResult selectedResult = listView.SelectedItems[0] as SearchContactCatalogViewModel.SearchResult;

                    if (this.searchHandler != null)
                    {
                        if (selectedResult?.Product != null)
                        {
                            // The event args carry the view model's eye type and catalog. The
                            // window closes only after the handler returns, and if the handler
                            // throws, the exception is swallowed and the window stays open.
                            this.searchHandler(selectedResult.Product, new normeto.libs.searchEventArgs(this.viewModel.EyeType, this.viewModel.ProductCatalog, null));
                            this.Close();
                        }
                    }
                }
            }
            catch
            {
                //ignored
            }
        }
    }
}
