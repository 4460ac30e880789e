using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
namespace normeto.libs
{
    /// <summary>
    /// A check box column drawn as radio buttons: the grid keeps at most one row at TrueValue.
    /// </summary>
    public class RadioColumn : DataGridViewCheckBoxColumn
    {
        /// <summary>
        /// Draws a radio button, checked or not, centred in the cell bounds.
        /// </summary>
        public static void Paint(Graphics graphics, Rectangle cellBounds, bool isChecked)
        {
            RadioButtonState state = isChecked ? RadioButtonState.CheckedNormal : RadioButtonState.UncheckedNormal;
            Size glyph = RadioButtonRenderer.GetGlyphSize(graphics, state);
            Point location = new Point(cellBounds.X + (cellBounds.Width - glyph.Width) / 2,
                                       cellBounds.Y + (cellBounds.Height - glyph.Height) / 2);
            RadioButtonRenderer.DrawRadioButton(graphics, location, state);
        }
    }
}
