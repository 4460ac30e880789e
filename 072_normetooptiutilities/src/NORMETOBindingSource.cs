/*
 * Escapes a value for a LIKE pattern in a filter expression. Each of * % [ ] is wrapped in
 * brackets so it matches literally, and a single quote is doubled.
 */
using System;
using System.Linq;
using System.Text;

namespace normeto.opti.utilities {
    /// <summary>
    /// For BindingSource.Filter.
    /// LIKE '%_%' ok
    /// LIKE '%\\'** didn't work
    /// </summary>
    public static class NORMETOBindingSource {
        public static String EscapeLikeValue(String valueWithoutWildcards) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < valueWithoutWildcards.Length; i++) {
                char c = valueWithoutWildcards[i];
                // Example: "50%" becomes "50[%]" and "a'b" becomes "a''b".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append("[").Append(c).Append("]");
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

    }
}
