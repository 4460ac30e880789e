/*
 * Window listing suppliers of one type, with an optional supplier preselected by name; the view
 * model can close it through CloseAction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxdaVo.ViewModels;

namespace IxdaVo.Views
{
    /// <summary>
    /// Interaction logic for SupplierListView.xaml
    /// </summary>
    public partial class SupplierListView : Window
    {
        private SupplierListViewModel viewModel;

        public SupplierListView(normeto.libs.Inventory.SupplierType supplierType, string selectedSupplierName = null)
        {
            InitializeComponent();

            viewModel = new SupplierListViewModel(supplierType);
            viewModel.CloseAction = new System.Action(() => { this.Close(); });
            this.DataContext = viewModel;

            // The selection runs after DataContext is set; a null or empty name leaves nothing
            // preselected.
            if (!string.IsNullOrEmpty(selectedSupplierName))
            {
                viewModel.SelectByName(selectedSupplierName);
            }

            // Keyboard focus starts in the filter box.
            FilterTextBox.Focus();
        }
        
    }
}
