/*
 * Static string and collection helpers: emptiness checks, digit and letter filtering, phone number
 * extraction, Base64 round-tripping, searching, splitting and joining. Many helpers answer null
 * for null or empty input instead of throwing, and several return null instead of an empty result,
 * so callers test for null. getPhoneNumberList builds on replaceAllNumeric and containsOnlyNumeric
 * to match candidate runs against fixed digit layouts. The comparer is created on first request
 * and then reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace normeto.opti.utilities
{
    public class NORMETOString
    {
        #region Lists
        public class ComparerClasses
        {
            public class CompareNormal : IComparer<string>
            {
                public int Compare(string a, string b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(string a, string b)
                {
                    // String.Compare with no options is culture-sensitive and orders null before
                    // any string, so null and empty entries sort first.
                    return String.Compare(a, b);
                }
            }
        }

        /// <summary>
        /// Cached instance handed out by CompareNormal, created on its first call.
        /// </summary>
        private static IComparer<string> ComparerNormal = null;
        public static IComparer<string> CompareNormal()
        {
            if (ComparerNormal == null) ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }
        #endregion Lists

        public static bool ArrayNotNullOrEmpty<T>(T[] arr)
        {
            if (arr == null) return false;
            else if (arr.Length < 1) return false;
            return true;
        }

        public static bool ListNotNullOrEmpty<T>(List<T> list)
        {
            if (list == null) return false;
            else if (list.Count < 1) return false;
            return true;
        }
        public static List<T> ArrayToList<T>(T[] arr)
        {
            // An empty array yields null, not an empty list.
            if (!ArrayNotNullOrEmpty(arr)) return null;
            return new List<T>(arr);
        }

        public static bool containsNumeric(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;

            bool val = false;
            for (int i = 0; i < str.Length; i++)
            {
                if (Char.IsDigit(str[i]))
                {
                    val = true;
                    break;
                }
            }
            return val;
        }

        public static bool containsOnlyNumeric(string str)
        {
            // An empty string is false here rather than vacuously true; Char.IsDigit accepts any
            // Unicode decimal digit, not only 0-9.
            if (string.IsNullOrEmpty(str)) return false;

            bool val = true;
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsDigit(str[i]))
                {
                    val = false;
                    break;
                }
            }
            return val;
        }

        public static bool containsOnlyAlphaNumeric(string str)
        {
            return containsOnlyAlphaNumeric(str, null);
        }

        public static bool containsOnlyAlphaNumeric(string str, List<char> ignoredCharList)
        {
            if (string.IsNullOrEmpty(str)) return false;

            bool val = true;
            for (int i = 0; i < str.Length; i++)
            {
                // A character that is not a letter or digit fails the check unless it appears in
                // ignoredCharList. With ['-'] ignored, "ab-12" is true and "ab_12" is false.
                if (!Char.IsLetterOrDigit(str[i]))
                {
                    bool ignore = false;
                    if (ListNotNullOrEmpty(ignoredCharList))
                    {
                        foreach (char cIg in ignoredCharList)
                        {
                            if (cIg.Equals(str[i]))
                            {
                                ignore = true; break;
                            }
                        }
                    }
                    if (ignore) continue;
                    val = false; break;
                }
            }
            return val;
        }

        public static string getNumericStr(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsDigit(str[i]))
                {
                    continue;
                }
                sb.Append(str[i]);
            }
            // Returns null, not an empty string, when no digits are found; "a1b2" gives "12".
            return sb.Length > 0 ? sb.ToString() : null;
        }

        public static string getAlphaNumericStr(string str, bool toUpper)
        {
            if (string.IsNullOrEmpty(str)) return null;

            string val = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsLetter(str[i]) && !Char.IsDigit(str[i]))
                {
                    continue;
                }
                val += str[i].ToString();
            }

            if (toUpper) val = ToUpper(val);
            // Keeps letters and digits only: "ab-1 c" with toUpper gives "AB1C". Returns null when
            // nothing is left.
            return !string.IsNullOrEmpty(val) ? val : null;
        }

        public static string replaceAllNumeric(string str, string replacmentStr)
        {
            if (string.IsNullOrEmpty(str)) return str;
            // A null replacement removes the digits. Each digit is replaced by the whole
            // replacement string, so "a12" with "x" gives "axx".
            if (replacmentStr == null) replacmentStr = string.Empty;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (Char.IsDigit(c)) sb.Append(replacmentStr);
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static string convertWhereEmptyIsNull(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;
            return str;
        }

        #region phone
        public static List<string> getPhoneNumberList(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;

            const string replaceStr = "x";
            const string phFormat1 = "xxx-xxxx";
            const string phFormat2 = "(xxx)xxx-xxxx";
            const string phFormat3 = "xxx-xxx-xxxx";
            const string phFormat4 = "+x-xxx-xxx-xxxx";
            const string phFormat5 = "x-xxx-xxx-xxxx";


            List<String> phoneNumberList = null;
            StringBuilder tempPhoneSb = null;

            int curDigitCt = 0;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                // Whitespace is skipped without ending the current run, so "555 1234" is collected
                // as "5551234".
                if (Char.IsWhiteSpace(c))
                {
                    continue;
                }
                else if (!Char.IsDigit(c) && !c.Equals('(') && !c.Equals(')') && !c.Equals('+') && !c.Equals('-'))
                {
                    // Any character other than a digit, a parenthesis, plus or minus ends the run,
                    // and the run is kept only if it held at least seven digits.
                    if (tempPhoneSb != null && tempPhoneSb.Length > 0 && curDigitCt >= 7)
                    {
                        if (phoneNumberList == null) phoneNumberList = new List<String>();
                        phoneNumberList.Add(tempPhoneSb.ToString());
                    }
                    tempPhoneSb = null;
                    curDigitCt = 0;
                    continue;
                }

                if (Char.IsDigit(c)) curDigitCt++;

                if (tempPhoneSb == null) tempPhoneSb = new StringBuilder();
                tempPhoneSb.Append(c);

                // Keeps a qualifying run that reaches the last character, since no terminating
                // character follows it.
                if (curDigitCt >= 7 && i+1 == str.Length)
                {
                    if (phoneNumberList == null) phoneNumberList = new List<String>();
                    phoneNumberList.Add(tempPhoneSb.ToString());
                }
            }

            if (ListNotNullOrEmpty(phoneNumberList))
            {
                // Walks backwards so that RemoveAt does not shift entries not yet checked.
                for (int i = phoneNumberList.Count-1; i >= 0; i--)
                {
                    string pNStr = phoneNumberList[i];
                    bool uselessPh = false;
                    // Runs of only digits with length 7, 10 or 11 are kept. Otherwise each digit
                    // becomes "x" and the layout must equal one of the five formats. Example:
                    // "call 555-1234 now" collects "555-1234", whose layout "xxx-xxxx" matches the
                    // first format.
                    if (!(containsOnlyNumeric(pNStr) && (pNStr.Length == 7 || pNStr.Length == 10 || pNStr.Length == 11)))
                    {
                        string phoneFormat = replaceAllNumeric(pNStr, replaceStr);
                        uselessPh = !string.Equals(phoneFormat, phFormat1)
                            && !string.Equals(phoneFormat, phFormat2)
                            && !string.Equals(phoneFormat, phFormat3)
                            && !string.Equals(phoneFormat, phFormat4)
                            && !string.Equals(phoneFormat, phFormat5);
                    }
                    if(uselessPh)phoneNumberList.RemoveAt(i);
                }
            }

            // Null when nothing was collected, but an empty list when every candidate was removed.
            return phoneNumberList;
        } 
        #endregion phone

        public static string ToUpper(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            return str.ToUpper();
        }

        public static bool Equals(string a, string b, bool emptyEqualsNull)
        {
            // With emptyEqualsNull, null and "" compare equal. Otherwise string.Equals compares
            // ordinally, and null equals only null.
            if (emptyEqualsNull
                && string.IsNullOrEmpty(a)
                && string.IsNullOrEmpty(b))
            {
                return true;
            }
            return string.Equals(a, b);
        }

        public static bool EncodeToBase64(string str, out string base64Str)
        {
            base64Str = null;
            if (string.IsNullOrEmpty(str)) return false;
            else
            {
                // Each char is narrowed to one byte, so text round-trips through DecodeFromBase64
                // only when every char is below 256. Example: "Hi" gives bytes 72 and 105, which
                // encode as "SGk=".
                byte[] str_ba = new byte[str.Length]; 
                int i = 0;
                foreach (char c in str.ToCharArray())
                    str_ba[i++] = (byte)c;

                if (!ArrayNotNullOrEmpty(str_ba)) return false;

                base64Str = Convert.ToBase64String(str_ba);
                if (string.IsNullOrEmpty(base64Str)) return false;
                return true;
            }
        }

        public static bool DecodeFromBase64(string base64Str, out string str)
        {
            str = null;
            if (string.IsNullOrEmpty(base64Str)) return false;
            else
            {
                byte[] str_ba = null;
                // Malformed Base64 is reported as false instead of thrown.
                try { str_ba = Convert.FromBase64String(base64Str); }
                catch (Exception) { return false; }

                if (!ArrayNotNullOrEmpty(str_ba)) return false;

                StringBuilder sb = new StringBuilder(str_ba.Length);
                // Each byte is widened back to a char, the inverse of the narrowing in
                // EncodeToBase64.
                foreach (byte b in str_ba)
                    sb.Append((char)b);
                str = sb.ToString();

                if (string.IsNullOrEmpty(str)) return false;

                return true;
            }
        }

        public static List<int> AllIndexesOf(string str, string value)
        {
            // Uses culture-sensitive invariant-culture matching.
            return AllIndexesOf(str, value, StringComparison.InvariantCulture);
        }

        public static List<int> AllIndexesOf(string str, string value, StringComparison stringComparison)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(value))
                return null;

            List<int> indexesList = new List<int>();
            // Advancing by value.Length after each match gives non-overlapping hits: "aaaa" with
            // "aa" yields [0, 2], not [0, 1, 2].
            for (int index = 0; ; index += value.Length)
            {
                index = str.IndexOf(value, index, stringComparison);
                if (index == -1)
                {
                    return indexesList;
                }
                indexesList.Add(index);
            }
        }

        public static List<string> Split(string str, int maxChunkSize)
        {
            // Split2 is lazy, so the chunks are produced only when the list is built here. An
            // empty string gives no chunks and so returns null. Example: "abcde" with 2 gives
            // "ab", "cd", "e".
            var val = Split2(str, maxChunkSize);
            if (val != null)
            {
                List<string> valList = new List<string>(val);
                if (ListNotNullOrEmpty(valList)) return valList;
            }
            return null;
        }

        private static IEnumerable<string> Split2(string str, int maxChunkSize)
        {
            for (int i = 0; i < str.Length; i += maxChunkSize)
                yield return str.Substring(i, Math.Min(maxChunkSize, str.Length - i));
        }

        public static List<string> Split(string str, string[] separators, StringSplitOptions stringSplitOptions)
        {
            // Null for empty input or no separators. Otherwise returns string.Split's pieces,
            // where ArrayToList turns an empty result into null.
            if (string.IsNullOrEmpty(str) || !ArrayNotNullOrEmpty(separators)) return null;
            return ArrayToList(str.Split(separators, stringSplitOptions));
        }

        public static string getStrFromList<T>(List<T> list, string separator, bool canBeNull)
        {
            return getStrFromList(list, separator, canBeNull, false);
        }

        public static string getStrFromList<T>(List<T> list, string separator, bool canBeNull, bool isDbList)
        {
            // An empty list or separator gives null or "" depending on canBeNull.
            if (!ListNotNullOrEmpty(list) || string.IsNullOrEmpty(separator)) return canBeNull ? null : string.Empty;
            StringBuilder sb = new StringBuilder();
            // With isDbList the separator also opens and closes the string: [1, 2] with "," gives
            // ",1,2," rather than "1,2". A null item still gets its separator, leaving an empty
            // slot.
            if (isDbList) sb.Append(separator);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null) sb.Append(list[i].ToString());
                if (i < list.Count - 1 || isDbList) sb.Append(separator);
            }
            return sb.ToString();
        }

        public static string getConjunctiveStrFromList(List<string> strList)
        {
            if (!ListNotNullOrEmpty(strList)) return null;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < strList.Count; i++)
            {
                if (i != 0)
                {
                    // Commas are added only in lists of three or more, and "and" goes before the
                    // last item: ["a","b"] gives "a and b", and ["a","b","c"] gives "a, b, and c".
                    if (strList.Count > 2 && i < strList.Count - 1) sb.Append(",");
                    if (i == strList.Count - 1) sb.Append(" and");
                    sb.Append(" ");
                }
                sb.Append(strList[i]);
            }
            return sb.ToString();
        }

        public static string removeNewLinesInXmlStr(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            int strLen = str.Length;
            for (int i = 0 ; i < strLen ; i++)
            {
                // Stops when fewer than two characters remain, since a two-character window no
                // longer fits.
                if(i + 1 > str.Length-1) {break;}
                string char2 = str.Substring(i,2);
                if(!char2.Equals(">\n")) continue;

                // For each ">\n", the newline and the run of spaces right after it are removed, so
                // "<a>\n  <b>" becomes "<a><b>".
                int remStart = i+1;
                int remLen = 1;
                int spacesInbetween = 0;
                if(i + 2 < str.Length && str[i+2].Equals(' '))
                {
                    for (int j = i+2 ; j < str.Length; j++)
                    {
                        if(!str[j].Equals(' ')) {break;}
                        spacesInbetween++;
                    }
                }
                remLen += spacesInbetween;

                str = str.Remove(remStart, remLen);
                // strLen is refreshed after each removal so the loop bound follows the shortened
                // string.
                strLen = str.Length;
            }
            return str;
        }

        public static string combineArray(string[] strArr, string seporatorStr, bool removeNewlineAndTabChar)
        {
            if (strArr == null || strArr.Length < 1) return null;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < strArr.Length; i++)
            {
                if (string.IsNullOrEmpty(strArr[i])) continue;
                string val = strArr[i];
                if (removeNewlineAndTabChar)
                {
                    val = val.Replace("\r", string.Empty);
                    val = val.Replace("\n", string.Empty);
                    val = val.Replace("\t", string.Empty);
                }
                // Entries that are null or empty, before or after stripping, are skipped. The
                // separator goes only between kept entries, so ["a", "", "\n", "b"] with ";" and
                // stripping gives "a;b".
                if (string.IsNullOrEmpty(val)) continue;
                if (sb.Length > 0) sb.Append(seporatorStr);
                sb.Append(val);
            }
            // Null when no entry was kept.
            if (sb.Length < 1) return null;
            return sb.ToString();
        }
    }
}
