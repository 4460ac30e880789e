/*
 * Base type for drawable items, with position p, size s, colour c and a float f that Line and Rect
 * use as pen width. Subclasses override draw, ToString and getName, and override getControl where
 * an item can become a WinForms control. The defaults draw nothing, give an empty record and
 * return no control. The type also holds a static HSL-to-RGB converter.
 */
namespace normeto.opti.drug
{
    public class PaintObj
    {
        public System.Drawing.Point p;
        public System.Drawing.Size s;
        public System.Drawing.Color c;
        public float f;

        public PaintObj()
        {
            this.p = System.Drawing.Point.Empty;
            this.s = System.Drawing.Size.Empty;
            this.c = System.Drawing.Color.Empty;
            this.f = 0.0F;
        }

        public PaintObj(System.Drawing.Point _p, System.Drawing.Size _s,System.Drawing.Color _c, float _f)
        {
            this.p = _p; this.s = _s; this.c = _c; this.f = _f;
        }

        public virtual System.Windows.Forms.Control getControl() { return null; }
        public virtual void draw(System.Drawing.Graphics g) { }
        public override string ToString() { return ""; }
        /// <summary>
        /// Takes h, s and l in the range 0 to 1 and scales each channel by 255, truncating. For h
        /// 0, s 1 and l 0.5, temp2 is 1 and temp1 is 0. The red hue of 1/3 falls in the second band
        /// and gives 1. Green at 0 gives 0. Blue wraps to 2/3 and gives 0. The result is (255, 0,
        /// 0).
        /// </summary>
        public static System.Drawing.Color HSL_to_RGB(float h, float s, float l)
        {
            double r = 0;
            double g = 0;
            double b = 0;

            if (l == 0) {
                r = g = b = 0;
            } else {
                if (s == 0)
                {
                    r = g = b = l;
                }
                else {
                    double temp2;
                    if (l <= 0.5)
                        temp2 = l * (1.0 + s);
                    else
                        temp2 = l + s - (l * s);

                    double temp1 = 2.0 * l - temp2;

                    double[] temp3=new double[3]{h+1.0/3,h,h-1.0/3};
                    double[] clr = new double[3];
                    for(int i=0;i<3;i++) {
                        // Each channel's hue is wrapped only once into 0 to 1 before its band is
                        // chosen.
                        if (temp3[i] < 0)
                            temp3[i] += 1.0;
                        if (temp3[i] > 1)
                            temp3[i] -= 1.0;
                        
                        if ((6.0 * temp3[i]) < 1)
                            clr[i] = temp1 + (temp2 - temp1) * temp3[i] * 6.0;
                        else if ((2.0 * temp3[i]) < 1)
                            clr[i] = temp2;
                        else if ((3.0 * temp3[i]) < 2)
                            clr[i] = (temp1 + (temp2 - temp1) * ((2.0/3.0) - temp3[i]) * 6.0);
                        else   
                            clr[i] = temp1;
                    }
                    r=clr[0];
                    g=clr[1];
                    b=clr[2];
               }
            }
            return System.Drawing.Color.FromArgb((int)(255 * r), (int)(255 * g), (int)(255 * b));
        }

        public virtual string getName() { return this.ToString(); }
    }
}
