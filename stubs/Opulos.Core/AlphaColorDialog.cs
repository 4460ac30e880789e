// Stand-in for Opulos.Core.UI.AlphaColorDialog: the WinForms colour dialog (no alpha slider); the callers use AnyColor, Color, FullOpen and ShowDialog.
namespace Opulos.Core.UI
{
    public class AlphaColorDialog : System.Windows.Forms.ColorDialog
    {
    }
}
