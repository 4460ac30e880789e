/*
 * Lets the user pick a billing code from a list, reports it to the caller through
 * BillCodeSelected, then closes. The constructor wires the view model's close and selection
 * callbacks before binding it. The key and mouse handlers run the view model's SelectedCommand on
 * a second Enter in a row or on a double-click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for BillCodeSearchView.xaml
    /// </summary>
    public partial class BillCodeSearchView : Window
    {
        public event EventHandler<normeto.libs.Billing>? BillCodeSelected;
        /// <summary>
        /// Set by a Return key press and cleared by any other key or when the list loses focus, so
        /// only two Returns in a row run the selection.
        /// </summary>
        private bool enterPressed = false;
        private ViewModels.BillCodeSearchViewModel viewModel;

        public BillCodeSearchView()
        {
            InitializeComponent();
            viewModel = new ViewModels.BillCodeSearchViewModel();
            viewModel.CloseAction = () => this.Close();
            viewModel.SelectedAction = () =>
            {
                var billing = viewModel.GetBilling(viewModel?.BillingSelected?.Code);
                // A code with no matching billing shows a message and returns, leaving the window
                // open for another choice.
                if (billing == null)
                {
                    MessageBox.Show("This is not a valid Billing code");
                    return;
                }

                BillCodeSelected?.Invoke(this, billing!);
                this.Close();
            };
            DataContext = viewModel;
            FilterTextBox.Focus();
        }

        private void LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            if (enterPressed && e.Key == Key.Return)
            {
                viewModel.SelectedCommand?.Execute(null);
                return;
            }

            if (e.Key == Key.Return)
            {
                enterPressed = true;
                return;
            }

            enterPressed = false;
        }

        private void ListView_LostFocus(object sender, RoutedEventArgs e)
        {
            enterPressed = false;
        }

        private void ListView_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(sender is ListView listView && listView.SelectedItem != null)
            {
                viewModel.SelectedCommand?.Execute(null);
            }
        }
    }
}
