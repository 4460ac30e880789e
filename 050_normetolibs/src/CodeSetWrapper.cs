/*
 * Bundles a Code with an optional Point location and an existing flag.
 */
using System.Drawing;

namespace normeto.libs
{
    public class CodeSetWrapper
    {
        public Code code;
        /// <summary>
        /// No constructor sets this, so it starts false.
        /// </summary>
        public bool existing;
        public Point? location;

        public CodeSetWrapper()
        {

        }

        /// <summary>
        /// Location stays null with this constructor.
        /// </summary>
        public CodeSetWrapper(Code _code) { code = _code; }

        public CodeSetWrapper(Code code, Point? location)
        {
            this.code = code;
            this.location = location;
        }
    }
}
