// Stand-in for System.Windows.Media of WPF (Mono run time only): ScheduleApptType keeps its colour as a Brush; the WPF
// button of the pages' WinForms hosts sets a gradient background.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public abstract class Brush
    {
    }

    public sealed class LinearGradientBrush : Brush
    {
        public LinearGradientBrush(Color startColor, Color endColor, double angle) { }
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }

        public Color Color { get; set; }
    }

    public static class Brushes
    {
        public static SolidColorBrush White { get; } = new SolidColorBrush(Colors.White);

        public static SolidColorBrush LightSteelBlue { get; } = new SolidColorBrush(Colors.LightSteelBlue);
    }

    public static class Colors
    {
        public static Color White { get; } = Color.FromArgb(255, 255, 255, 255);

        public static Color LightSteelBlue { get; } = Color.FromArgb(255, 176, 196, 222);
    }
}
