using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// A text box written into with a pen on a tablet. The handwriting pad is one control shared
    /// by all of them (like NORMETOListTextBox.lb): the page that closes takes it off its parent.
    /// </summary>
    public class NORMETOTabletTextBox : NORMETOTextBox
    {
        public static Control handWriting;
    }
}
