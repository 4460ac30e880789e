// Stand-in for Aga.Controls (TreeViewAdv): the numeric text box of the library.
using System.Windows.Forms;

namespace Aga.Controls
{
    public class NumericTextBox : TextBox
    {
    }
}
