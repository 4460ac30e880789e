/*
 * Defines a set of five colors (axis, interval line, label, border, background) and a type choice
 * of None, Pie or Bar.
 */
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.utilities;
using System.Drawing.Text;

namespace RennoZo
{
    public struct RennoZoColors
    {
        public Color axisColor;
        public Color intervalLineColor;
        public Color labelColor;
        public Color borderColor;
        public Color backgroundColor;
    }

    public enum RennoZoType
    {
        None,
        Pie,
        Bar
    }
} // end namespace RennoZo
