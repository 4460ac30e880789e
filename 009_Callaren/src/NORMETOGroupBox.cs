using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// The group box the program's forms use; it adds nothing to the standard one.
    /// </summary>
    public class NORMETOGroupBox : GroupBox
    {
        public NORMETOGroupBox() : base()
        {
        }
    }
}
