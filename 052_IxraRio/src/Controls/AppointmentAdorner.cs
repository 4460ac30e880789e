/*
 * Paints a copy of an adorned list item's current visual at a point the caller moves through
 * UpdatePosition, shifted back by an offset fixed at construction.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;

namespace IxraRio.Controls
{
    public class AppointmentAdorner : Adorner
    {
        private Brush _vbrush;
        private Point _location;
        private Point _offset;

        public AppointmentAdorner(UIElement adornElement, Point offset) : base(adornElement) {
            // Hit testing is off so the painted copy does not take mouse input from the elements
            // beneath it.
            this.IsHitTestVisible = false;
            _vbrush = (adornElement as ListBoxItem).Background.Clone();
            _offset = offset;
            _vbrush = new VisualBrush(AdornedElement);
        }

        public void UpdatePosition(Point location) {
            _location = location;
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc) {
            Point point = _location;
            // Example: location (100, 50) with offset (10, 5) draws the copy's top-left corner at
            // (90, 45).
            point.Offset(-_offset.X, -_offset.Y);
            dc.DrawRectangle(_vbrush, null, new Rect(point, this.DesiredSize));
        }
    }
}
