// Stand-in for the ScottLogic WPF pie chart: a pie and a legend drawn from the items in DataContext.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ScottLogic.ScottLogic.PieChart;

namespace WPFPieChart
{
    /// <summary>
    /// One slice of data: its name (Class), its value (Fund) and that value as text (FundStr).
    /// </summary>
    public class AssetClass
    {
        public string Class { get; set; }

        public double Fund { get; set; }

        public string FundStr { get; set; }
    }
}

namespace ScottLogic.ScottLogic.PieChart
{
    public interface IColorSelector
    {
        Brush SelectBrush(object item, int index);
    }

    /// <summary>
    /// Gives the item at index the brush at the same index, starting over when the brushes run out.
    /// </summary>
    public class IndexedColourSelector : IColorSelector
    {
        public Brush[] Brushes { get; set; }

        public Brush SelectBrush(object item, int index)
        {
            if (Brushes == null || Brushes.Length == 0)
                return System.Windows.Media.Brushes.Gray;
            return Brushes[index % Brushes.Length];
        }
    }
}

namespace ScottLogic.Controls.PieChart
{
    internal static class PieData
    {
        /// <summary>
        /// The items in dataContext with the value of their property plottedProperty.
        /// </summary>
        public static List<KeyValuePair<object, double>> Read(object dataContext, string plottedProperty)
        {
            List<KeyValuePair<object, double>> values = new List<KeyValuePair<object, double>>();
            if (!(dataContext is IEnumerable items) || string.IsNullOrEmpty(plottedProperty))
                return values;
            foreach (object item in items)
            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(item)[plottedProperty];
                double value = prop == null ? 0 : Convert.ToDouble(prop.GetValue(item), CultureInfo.InvariantCulture);
                values.Add(new KeyValuePair<object, double>(item, value));
            }
            return values;
        }
    }

    /// <summary>
    /// Draws the items of DataContext as slices sized by their PlottedProperty, with a hole of
    /// HoleSize (share of the radius) in the middle.
    /// </summary>
    public class PiePlotter : FrameworkElement
    {
        public PiePlotter()
        {
            // Only a new DataContext or a new PlottedProperty redraws the pie. Items added to the
            // collection and changed item values are not watched, unlike the ScottLogic control,
            // which listens for collection and property changes.
            DataContextChanged += (s, e) => InvalidateVisual();
        }

        /// <summary>
        /// HoleSize and PlottedProperty are plain CLR properties here, so XAML cannot bind them,
        /// and setting HoleSize does not redraw. In the ScottLogic control they are dependency
        /// properties.
        /// </summary>
        public double HoleSize { get; set; }

        public IColorSelector ColorSelector { get; set; }

        private string plottedProperty;

        public string PlottedProperty
        {
            get { return plottedProperty; }
            set { plottedProperty = value; InvalidateVisual(); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            List<KeyValuePair<object, double>> values = PieData.Read(DataContext, PlottedProperty);
            double total = 0;
            foreach (KeyValuePair<object, double> v in values)
                total += Math.Max(0, v.Value);
            if (total <= 0)
                return;

            double radius = Math.Min(ActualWidth, ActualHeight) / 2;
            Point center = new Point(ActualWidth / 2, ActualHeight / 2);
            double angle = 0;
            for (int i = 0; i < values.Count; i++)
            {
                double sweep = 360.0 * Math.Max(0, values[i].Value) / total;
                Brush brush = ColorSelector == null ? Brushes.Gray : ColorSelector.SelectBrush(values[i].Key, i);
                dc.DrawGeometry(brush, new Pen(Brushes.White, 1), Slice(center, radius, radius * HoleSize, angle, sweep));
                angle += sweep;
            }
        }

        private static Geometry Slice(Point center, double radius, double holeRadius, double startAngle, double sweep)
        {
            if (sweep >= 360)
                sweep = 359.99;
            Func<double, double, Point> at = (r, a) => new Point(center.X + r * Math.Sin(a * Math.PI / 180), center.Y - r * Math.Cos(a * Math.PI / 180));
            bool large = sweep > 180;
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                ctx.BeginFigure(at(holeRadius, startAngle), true, true);
                ctx.LineTo(at(radius, startAngle), true, false);
                ctx.ArcTo(at(radius, startAngle + sweep), new Size(radius, radius), 0, large, SweepDirection.Clockwise, true, false);
                ctx.LineTo(at(holeRadius, startAngle + sweep), true, false);
                if (holeRadius > 0)
                    ctx.ArcTo(at(holeRadius, startAngle), new Size(holeRadius, holeRadius), 0, large, SweepDirection.Counterclockwise, true, false);
            }
            geometry.Freeze();
            return geometry;
        }
    }

    /// <summary>
    /// Lists the items of DataContext, each with its slice colour, its Class and its PlottedProperty value.
    /// </summary>
    public class Legend : ContentControl
    {
        public Legend()
        {
            DataContextChanged += (s, e) => Refresh();
        }

        public IColorSelector ColorSelector { get; set; }

        private string plottedProperty;

        public string PlottedProperty
        {
            get { return plottedProperty; }
            set { plottedProperty = value; Refresh(); }
        }

        private void Refresh()
        {
            StackPanel panel = new StackPanel();
            List<KeyValuePair<object, double>> values = PieData.Read(DataContext, PlottedProperty);
            for (int i = 0; i < values.Count; i++)
            {
                StackPanel row = new StackPanel() { Orientation = Orientation.Horizontal };
                row.Children.Add(new Border() { Width = 10, Height = 10, Margin = new Thickness(2), Background = ColorSelector == null ? Brushes.Gray : ColorSelector.SelectBrush(values[i].Key, i) });
                PropertyDescriptor name = TypeDescriptor.GetProperties(values[i].Key)["Class"];
                row.Children.Add(new TextBlock() { Text = (name == null ? values[i].Key : name.GetValue(values[i].Key)) + ": " + values[i].Value.ToString(CultureInfo.CurrentCulture) });
                panel.Children.Add(row);
            }
            Content = panel;
        }
    }
}
