/*
 * Fills an ellipse with a solid color, or with a wave hatch of the color over a lighter shade of
 * it. The shade is computed on the first shaded draw from the color's hue, saturation and 1.2
 * times its lightness. It is converted back through an HSL-to-RGB routine and kept for later
 * draws.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Insight3
{
    public class Ellipse : PaintObj
    {
        public bool shade;
        public Color brightness;

        public Ellipse(Point _p, Size _s, Color _c, bool _shade): base(_p,_s,_c)
        {
            shade = _shade;
        }

        public override void draw(Graphics g)
        {
            Brush b;
            if (shade)
            {
                // brightness stays Color.Empty until the first shaded draw, so the shade is
                // computed once; changing c afterwards keeps the old shade.
                if (Color.Empty.Equals(brightness))
                    brightness = getBright(c);
                b = new HatchBrush(HatchStyle.Wave, c, brightness);
            }
            else
                b = new SolidBrush(c);
            g.FillEllipse(b, p.X, p.Y, s.Width, s.Height);
        }

        public virtual Color getBright(Color c)
        {
            float brightness = (float)(c.GetBrightness() * 1.2);
            if (brightness > 1) brightness = 1;
            // GetHue returns degrees, so it is divided by 360 to fit the 0 to 1 range that
            // HSL_to_RGB expects.
            return HSL_to_RGB(c.GetHue()/360,c.GetSaturation(),brightness);
        }

        public static Color HSL_to_RGB(float h, float s, float l)
        {
            double r, g, b;

            if (l == 0)
            {
                r = g = b = 0;
            }
            else
            {
                if (s == 0)
                {
                    r = g = b = l;
                }
                else
                {
                    // Worked case for pure red: h=0, s=1 and l=0.5 give temp2=1 and temp1=0. The
                    // red channel (1/3) falls in the temp2 band, while green (0) and blue (-1/3,
                    // wrapped to 2/3) come out 0, so the result is (255, 0, 0).
                    double temp2 = l > 0.5 ? l + s - l * s : l * (1 + s);
                    double temp1 = 2 * l - temp2;

                    double[] temp3 = { h + 1.0 / 3.0, h, h - 1.0 / 3.0 };
                    double[] color = { 0, 0, 0 };

                    for (int i = 0; i < 3; i++)
                    {
                        if (temp3[i] < 0)
                            temp3[i] += 1.0;

                        if (temp3[i] > 1)
                            temp3[i] -= 1.0;

                        if ((6 * temp3[i]) < 1)
                            color[i] = temp1 + (temp2 - temp1) * temp3[i] * 6.0;
                        else if ((2 * temp3[i]) < 1)
                            color[i] = temp2;
                        else if ((3 * temp3[i]) < 2)
                            color[i] = temp1 + (temp2 - temp1) * ((2.0 / 3.0) - temp3[i]) * 6.0;
                        else
                            color[i] = temp1;
                    }
                    r = color[0];
                    g = color[1];
                    b = color[2];
                }
            }

            return System.Drawing.Color.FromArgb(
                (int)(255 * r), (int)(255 * g), (int)(255 * b));
        }

    }
}
