/*
 * Holds a string array and a ComboBox together as one object, with no behaviour of its own.
 */
namespace Insight3
{
    using System.Windows.Forms;

    public class LinkHelper
    {
        public ComboBox c;
        public string[] data;

        public LinkHelper(string[] _data, ComboBox _c)
        {
            this.data = _data;
            this.c = _c;
        }
    }
}
