using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// The F9 pick-list text box of an exam record field; the record page links its value to the
    /// fields that follow it.
    /// </summary>
    public class CNILinkableTextBox : NORMETOListTextBox
    {
        public CNILinkableTextBox(bool show_new, int width, int height, Control parent, object[][] f9s, BorderStyle bs)
            : base(show_new, width, height, parent, f9s, bs)
        {
        }
    }
}
