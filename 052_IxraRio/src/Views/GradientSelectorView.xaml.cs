/*
 * Shows gradient buttons; clicking one raises GradientSelected with that button's background brush
 * and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IxraRio.Views
{
    /// <summary>
    /// Interaction logic for GradientSelectorView.xaml
    /// </summary>
    public partial class GradientSelectorView : Window
    {
        public event EventHandler<Brush>? GradientSelected;

        public GradientSelectorView()
        {
            InitializeComponent();
        }

        private void GradientButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button btn && btn.Background is Brush brush)
            {
                GradientSelected?.Invoke(this, brush);
            }

            // Close runs even when the sender's background is not a Brush, so the window shuts
            // without raising the event.
            Close();
        }
    }
}
