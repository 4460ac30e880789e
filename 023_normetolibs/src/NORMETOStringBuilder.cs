using System;
using System.Text;

namespace normeto.libs
{
    /// <summary>
    /// StringBuilder helpers for builders that may not exist yet.
    /// </summary>
    public static class NORMETOStringBuilder
    {
        /// <summary>
        /// Appends str, creating sb first when it is null. A null str appends nothing.
        /// </summary>
        public static void Append(ref StringBuilder sb, string str)
        {
            if (sb == null)
                sb = new StringBuilder();
            if (str != null)
                sb.Append(str);
        }

        /// <summary>
        /// True when sb exists and holds text. With notWhiteSpace, text of spaces only does not
        /// count.
        /// </summary>
        public static bool isReady(StringBuilder sb, bool notWhiteSpace)
        {
            if (sb == null || sb.Length == 0)
                return false;
            if (notWhiteSpace && string.IsNullOrWhiteSpace(sb.ToString()))
                return false;
            return true;
        }
    }
}
