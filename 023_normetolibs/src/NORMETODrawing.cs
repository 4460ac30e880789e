namespace normeto.libs
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Size conversion and image scaling for the page printouts.
    /// </summary>
    public static class NORMETODrawing
    {
        /// <summary>
        /// The device a size is measured on; it decides what GraphicsUnit.Display means
        /// (1/100 inch on a printer, one pixel on a screen).
        /// </summary>
        public enum Device
        {
            Printer,
            Screen,
        }

        /// <summary>
        /// Converts size from one unit to another at the given dots per inch. World cannot be
        /// converted and gives false.
        /// </summary>
        public static bool convertSize(Device device, GraphicsUnit fromUnit, GraphicsUnit toUnit, SizeF dpi, SizeF size, out SizeF result)
        {
            result = size;
            float fromX, fromY, toX, toY;
            if (!inchesPerUnit(device, fromUnit, dpi, out fromX, out fromY) || !inchesPerUnit(device, toUnit, dpi, out toX, out toY))
                return false;
            result = new SizeF(size.Width * fromX / toX, size.Height * fromY / toY);
            return true;
        }

        private static bool inchesPerUnit(Device device, GraphicsUnit unit, SizeF dpi, out float x, out float y)
        {
            x = y = 1f;
            switch (unit)
            {
                case GraphicsUnit.Inch: return true;
                case GraphicsUnit.Point: x = y = 1f / 72f; return true;
                case GraphicsUnit.Document: x = y = 1f / 300f; return true;
                case GraphicsUnit.Millimeter: x = y = 1f / 25.4f; return true;
                case GraphicsUnit.Pixel:
                    if (dpi.Width <= 0 || dpi.Height <= 0) return false;
                    x = 1f / dpi.Width; y = 1f / dpi.Height; return true;
                case GraphicsUnit.Display:
                    if (device == Device.Printer) { x = y = 1f / 100f; return true; }
                    if (dpi.Width <= 0 || dpi.Height <= 0) return false;
                    x = 1f / dpi.Width; y = 1f / dpi.Height; return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A copy of image drawn at the given size; highQuality uses bicubic interpolation.
        /// </summary>
        public static Bitmap ResizeImage(Bitmap image, SizeF size, bool highQuality)
        {
            Bitmap result = new Bitmap((int)size.Width, (int)size.Height);
            using (Graphics g = Graphics.FromImage(result))
            {
                if (highQuality)
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                }
                g.DrawImage(image, 0, 0, size.Width, size.Height);
            }
            return result;
        }

        /// <summary>
        /// The largest rectangle with the proportions of size that fits in rect, at rect's
        /// top-left corner.
        /// </summary>
        public static RectangleF FitToRect(RectangleF rect, SizeF size)
        {
            if (size.Width <= 0 || size.Height <= 0) return new RectangleF(rect.Location, SizeF.Empty);
            float scale = System.Math.Min(rect.Width / size.Width, rect.Height / size.Height);
            return new RectangleF(rect.X, rect.Y, size.Width * scale, size.Height * scale);
        }
    }
}
