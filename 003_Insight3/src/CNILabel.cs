using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// The label the pages use for field captions and in designer code.
    /// </summary>
    public class CNILabel : Label
    {
        public CNILabel()
        {
        }

        /// <summary>
        /// A label for text that comes from stored data: with useMnemonic false an ampersand in the
        /// text shows as itself.
        /// </summary>
        public CNILabel(bool autoSize, bool useMnemonic)
        {
            this.AutoSize = autoSize;
            this.UseMnemonic = useMnemonic;
        }
    }
}
