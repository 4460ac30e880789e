/*
 * A PictureBox holding a public ToolTip, which it passes with itself to NORMETOToolTip.Dispose
 * before the base disposal.
 */
using System.Windows.Forms;
using normeto.opti.utilities;

namespace DORSAREN
{
    public class NORMETOPictureBox : PictureBox
    {
        public ToolTip toolTip;

        protected override void Dispose(bool disposing)
        {
            NORMETOToolTip.Dispose(toolTip, this);
            base.Dispose(disposing);
        }
    }
}
