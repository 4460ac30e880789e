using System.Windows.Controls;
using System.Windows.Media;

namespace NORMETO_WPF_UI.CustomBaseControls
{
    /// <summary>
    /// A button with a gradient background. With noClick the gradient stays as it is while the
    /// button is pressed.
    /// </summary>
    public class UI_WPF_Button : Button
    {
        public enum GradientOptions
        {
            Normal,
            noClick
        }

        private static readonly Brush NormalBackground = new LinearGradientBrush(Colors.White, Colors.LightSteelBlue, 90);

        public UI_WPF_Button()
        {
            Background = NormalBackground;
            PreviewMouseLeftButtonDown += (s, e) => { if (Gradient == GradientOptions.Normal) Background = Brushes.LightSteelBlue; };
            PreviewMouseLeftButtonUp += (s, e) => Background = NormalBackground;
        }

        public GradientOptions Gradient { get; set; } = GradientOptions.Normal;
    }
}
