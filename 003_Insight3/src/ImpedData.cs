using System;
using System.Drawing;
using Newtonsoft.Json;

namespace Insight3
{
    /// <summary>
    /// The impedance test of one ear that the NOAH import finds beside its file
    /// (RALNEDOR&lt;acctid&gt;.ImpedanceRight / .ImpedanceLeft, JSON): the tympanogram's values and
    /// curve, and the acoustic reflexes (ipsilateral and contralateral at 500, 1000, 2000 Hz).
    /// </summary>
    public class ImpedData
    {
        public string Volume, Compliance, Pressure, Gradient;

        /// <summary>The tympanogram: pressure (daPa) as X, compliance (ml) as Y.</summary>
        public PointF[] Points;

        public string reflexI500, reflexI1000, reflexI2000, reflexC500, reflexC1000, reflexC2000;

        /// <summary>null when the text is not an impedance test.</summary>
        public static ImpedData fromJSON(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<ImpedData>(json);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Draws the curve of data onto image (a new blank chart when image is null), red for the
        /// right ear and blue for the left, and returns the image.
        /// </summary>
        public static Image getTypanogramImage(Image image, ImpedData data, bool right)
        {
            const int width = 400, height = 300;
            const float minPressure = -400, maxPressure = 200, maxCompliance = 3;
            if (image == null)
            {
                image = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    float zeroX = (0 - minPressure) / (maxPressure - minPressure) * (width - 1);
                    g.DrawRectangle(Pens.Black, 0, 0, width - 1, height - 1);
                    g.DrawLine(Pens.LightGray, zeroX, 0, zeroX, height - 1);
                }
            }
            if (data == null || data.Points == null || data.Points.Length < 2) return image;
            PointF[] curve = new PointF[data.Points.Length];
            for (int i = 0; i < curve.Length; i++)
            {
                float x = (data.Points[i].X - minPressure) / (maxPressure - minPressure) * (image.Width - 1);
                float y = (image.Height - 1) - Math.Min(data.Points[i].Y, maxCompliance) / maxCompliance * (image.Height - 1);
                curve[i] = new PointF(x, y);
            }
            using (Graphics g = Graphics.FromImage(image))
            using (Pen pen = new Pen(right ? Color.Red : Color.Blue, 2))
            {
                g.DrawLines(pen, curve);
            }
            return image;
        }
    }
}
