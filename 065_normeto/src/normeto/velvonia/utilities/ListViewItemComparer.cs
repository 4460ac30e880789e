/*
 * Orders ListViewItem objects by the text of one sub-item column; descending order negates the
 * ascending result. Unless font checks are off, font style is compared first: bold items sort
 * after normal ones, and struck-out items sort before others. Texts that both parse as dates
 * compare as dates. Otherwise getNum reduces each text to a leading number, and equal numbers fall
 * back to case-insensitive ordinal text order. The string overload of Compare applies only the
 * text rules, with no items or fonts involved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public class ListViewItemComparer: IComparer, IComparer<string>
    {
        /// <summary>
        /// Sub-item index to compare; index 0 is the item's own text.
        /// </summary>
        private int col;
        private bool ascend;
        /// <summary>
        /// False in the first three constructors, so font ordering applies unless the four-argument
        /// constructor turns it off.
        /// </summary>
        private bool ignore_font;

        public ListViewItemComparer()
        {
            col = 0;
            ascend = true;
        }

        public ListViewItemComparer(int column)
        {
            col = column;
            ascend = true;
        }

        public ListViewItemComparer(int column, bool ascend)
        {
            col = column;
            this.ascend = ascend;
        }

        public ListViewItemComparer(int column, bool ascend, bool ignoreFont)
        {
            col = column;
            this.ascend = ascend;
            ignore_font = ignoreFont;
        }

        public int Compare(object x, object y)
        {
            if (ascend) return test(x, y);
            else return -test(x, y);
        }

        public int Compare(string x, string y)
        {
            // Overload resolution sends the strings straight to the string test, so column and
            // font rules are skipped here.
            if (ascend) return test(x, y);
            else return -test(x, y);
        }

        private int test(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;
            // bold text goes after normal text, struck-out text before it
            if (!ignore_font)
            {
                if (itemX.Font.Bold != itemY.Font.Bold)
                {
                    if (itemX.Font.Bold) return 1;
                    else return -1;
                }
                if (itemX.Font.Strikeout != itemY.Font.Strikeout)
                {
                    if (itemX.Font.Strikeout) return -1;
                    else return 1;
                }
            }

            // If x lacks the column, it is reported as greater, whatever y has. If only y lacks
            // it, x is reported as smaller.
            if (itemX.SubItems.Count <= col) return 1;
            else if (itemY.SubItems.Count <= col) return -1;

            // do the actual comparison
            string strX = itemX.SubItems[col].Text;
            string strY = itemY.SubItems[col].Text;

            return test(strX, strY);
        }

        private int test(string a, string b)
        {
            DateTime dateA, dateB;

            // Both texts must parse as dates under the current culture. In a month/day culture,
            // "1/2/2020" against "12/31/2019" yields 1, whereas plain text order would put it
            // first.
            if (DateTime.TryParse(a, out dateA) && DateTime.TryParse(b, out dateB))
            {
                return DateTime.Compare(dateA, dateB);
            }
            else
            {
                // Texts that aren't both dates compare by leading number. "10 kg" against "9 kg"
                // gives 10 > 9, so 1, where text order would put "10" first.
                float strA = getNum(a); // parse the number from each string
                float strB = getNum(b);
                int result = 0;

                if (strA > strB) result = 1;        // compare the two numbers
                else if (strA < strB) result = -1;
                else if (strA == strB)
                {                          // or compare them alphabetically
                    // Equal numbers fall back to case-insensitive ordinal order. Two plain words
                    // both read as 0, so they always end up here.
                    result = String.Compare(a, b, StringComparison.OrdinalIgnoreCase);
                }

                return result;
            }
        }

        /// <summary>
        /// Reads the number at the start of a string, ignoring commas and outer spaces, and returns
        /// 0 when none can be read. A leading minus is kept, and parentheses around the whole text
        /// mean negative. A second dot or any other non-digit ends the number. With '.' as the
        /// culture's decimal point, "(1,234.5)" becomes -1234.5, "12.5.3" becomes 12.5, and "(12)x"
        /// becomes 0.
        /// </summary>
        private static float getNum(string temp)
        {
            if (temp == null || temp.Length == 0 || string.IsNullOrEmpty(temp)) return 0.0f;

            try
            {
                temp = temp.Replace(",", "").Trim();
                char[] strchar = temp.ToCharArray();
                // A lone minus or dot counts as 0.
                if (strchar.Length == 1 && (strchar[0] == '-' || strchar[0] == '.'))
                    return 0.0f;
                bool dec = false;
                bool isneg = false;
                for (int i = 0; i < strchar.Length; i++)
                {
                    // A minus is accepted only as the first character; it stays in temp and is
                    // parsed along with the digits.
                    if (i == 0 && strchar[i] == '-') { }
                    else if (i == 0 && strchar[i] == '(') isneg = true;
                    else if (isneg && i == strchar.Length - 1 && strchar[i] == ')')
                    {
                        return float.Parse("-" + temp.Substring(1, temp.Length - 2));
                    }
                    else if (char.IsDigit(strchar[i])) continue;
                    else if (strchar[i] == '.')
                    {
                        if (!dec) dec = true;
                        else
                        {
                            if (i == 1)
                                return 0.0f;
                            return float.Parse(temp.Substring(0, i));
                        }
                    }
                    else
                    {
                        // Nothing readable comes before the stopping character, as in "abc" or
                        // "-x", so there is no number.
                        if (i == 0 || (i == 1 && strchar[0] == '-'))
                            return 0.0f;
                        // Inside an opening parenthesis, any stop other than a final ")" gives 0.
                        if (isneg)
                            return 0.0f;
                        string test = temp.Substring(0, i);
                        if (test.Equals("(") || test.Equals("."))
                            return 0.0f;
                        return float.Parse(test);
                    }
                }

                // The loop ended without meeting a closing parenthesis in the last position, as in
                // "(12", so the value is 0.
                if (isneg)
                    return 0.0f;

                float temp2 = 0.0f;
                // Only digits, at most one dot and an optional leading minus remain here. TryParse
                // leaves 0 if parsing still fails.
                float.TryParse(temp, out temp2);
                return temp2;
            }
            catch (Exception)
            {
                return 0.0f;
            }
        }
    }
}
