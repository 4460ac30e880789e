using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// A pick-list text box whose values are chosen from its F9 list only: several at once when
    /// multiSelect is set, none when it is read-only.
    /// </summary>
    public class CNIListBox : NORMETOListTextBox
    {
        public CNIListBox(bool show_new, int width, int height, Control parent, object[][] f9s, BorderStyle bs, bool multiSelect, bool readOnly)
            : base(show_new, width, height, parent, f9s, bs)
        {
            this.MultiSelect = multiSelect;
            this.ReadOnly = readOnly;
        }
    }
}
