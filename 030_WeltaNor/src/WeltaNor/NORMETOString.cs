/*
 * Collects static string and list helpers that mostly return null, empty or false on null or empty
 * input instead of throwing. Character-class checks and extractors scan the string one char at a
 * time. The search helpers wrap IndexOf and report a miss as null. The split and join helpers
 * build lists and separated strings. getPhoneNumberList and getNameParts parse free text with the
 * scanning and splitting helpers. The string comparers are cached on first use by static getters,
 * and NpiValidator checks a ten-digit identifier with the Luhn algorithm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace normeto.opti.utilities
{
    public static class NORMETOString
    {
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
                    // string.Compare is culture-sensitive. A null sorts before any non-null
                    // string, and two nulls compare equal.
                    return string.Compare(a, b);
                }
            }

            public class CompareIgnoreCase : IComparer<string>
            {
                public int Compare(string a, string b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(string a, string b)
                {
                    // The true argument ignores case, so "abc" and "ABC" compare as 0.
                    return string.Compare(a, b, true);
                }
            }
        }

        #region private vars
        private static IComparer<string> ComparerNormal;
        private static IComparer<string> ComparerIgnoreCase;
        #endregion private vars

        public static T SafeCast<T>(object obj)
        {
            // Returns default(T) instead of throwing when obj is null or of another type; for
            // example, SafeCast<int>("5") yields 0.
            if (obj == null || !(obj is T)) return default(T);
            return (T)obj;
        }

        public static bool ArrayNotNullOrEmpty<T>(T[] arr)
        {
            if (arr == null) return false;
            if (arr.Length < 1) return false;
            return true;
        }

        public static bool ListNotNullOrEmpty<T>(List<T> list)
        {
            if (list == null) return false;
            if (list.Count < 1) return false;
            return true;
        }

        public static List<T> ArrayToList<T>(T[] arr)
        {
            // Returns null, not an empty list, for a null or empty array.
            if (!ArrayNotNullOrEmpty<T>(arr)) return null;
            return new List<T>(arr);
        }

        public static int getLength(string str)
        {
            if (string.IsNullOrEmpty(str)) return 0;
            else return str.Length;
        }

        public static bool containsNumeric(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            bool found = false;
            for (int a = 0; a < str.Length; a++)
            {
                if (char.IsDigit(str[a]))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        public static bool containsOnlyNumeric(string str)
        {
            // Null or empty input gives false. char.IsDigit accepts any Unicode decimal digit, not
            // just 0-9.
            if (string.IsNullOrEmpty(str)) return false;
            bool valid = true;
            for (int a = 0; a < str.Length; a++)
            {
                if (!char.IsDigit(str[a]))
                {
                    valid = false;
                    break;
                }
            }
            return valid;
        }

        public static bool containsOnlyAlpha(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            bool valid = true;
            for (int a = 0; a < str.Length; a++)
            {
                if (!char.IsLetter(str[a]))
                {
                    valid = false;
                    break;
                }
            }
            return valid;
        }

        public static bool containsOnlyAlphaNumeric(string str)
        {
            return containsOnlyAlphaNumeric(str, null);
        }

        public static bool containsOnlyAlphaNumeric(string str, List<char> ignoredCharList)
        {
            if (string.IsNullOrEmpty(str)) return false;
            bool valid = true;
            for (int a = 0; a < str.Length; a++)
            {
                // A char that is neither a letter nor a digit fails the check unless it appears in
                // ignoredCharList. With ['-'], "ab-12" passes but "ab_12" does not.
                if (!char.IsLetterOrDigit(str[a]))
                {
                    bool canContinue = false;
                    if (ignoredCharList != null && ignoredCharList.Count > 0)
                    {
                        foreach (char ignoredChar in ignoredCharList)
                        {
                            if (ignoredChar.Equals(str[a]))
                            {
                                canContinue = true;
                                break;
                            }
                        }
                    }
                    if (canContinue) continue;

                    valid = false;
                    break;
                }
            }
            return valid;
        }

        public static bool containsOnlyWhitespace(string str, List<char> ignoredCharList = null)
        {
            // Unlike the other containsOnly checks, null or empty input counts as true here. Chars
            // in ignoredCharList are accepted as if they were whitespace.
            if (string.IsNullOrEmpty(str)) return true;
            bool valid = true;
            for (int a = 0; a < str.Length; a++)
            {
                if (!char.IsWhiteSpace(str[a]))
                {
                    bool canContinue = false;
                    if (ignoredCharList != null && ignoredCharList.Count > 0)
                    {
                        foreach (char ignoredChar in ignoredCharList)
                        {
                            if (ignoredChar.Equals(str[a]))
                            {
                                canContinue = true;
                                break;
                            }
                        }
                    }
                    if (canContinue) continue;

                    valid = false;
                    break;
                }
            }
            return valid;
        }

        public static string getNumericStr(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;

            StringBuilder sb = new StringBuilder();
            for (int x = 0; x < str.Length; x++)
            {
                if (!char.IsDigit(str[x])) continue;
                sb.Append(str[x]);
            }
            // Keeps only the digits, so "(555) 123-4567" becomes "5551234567". A string with no
            // digits gives null.
            return sb.Length > 0 ? sb.ToString() : null;
        }

        public static string getAlphaNumericStr(string str, bool toUpper = false)
        {
            if (string.IsNullOrEmpty(str)) return null;

            string ret = "";
            for (int x = 0; x < str.Length; x++)
            {
                // Letters and digits are kept in their original order. An empty result becomes
                // null below, so "--" yields null.
                if (!char.IsLetter(str[x]) && !char.IsDigit(str[x])) continue;
                ret += str[x].ToString();
            }

            if (toUpper) ret = ToUpper(ret);

            return !string.IsNullOrEmpty(ret) ? ret : null;
        }

        /// <summary>
        /// As above, then lower-cased when toLower is set and cut to maxLength characters.
        /// </summary>
        public static string getAlphaNumericStr(string str, bool toUpper, bool toLower, int? maxLength = null)
        {
            string ret = getAlphaNumericStr(str, toUpper);
            if (ret == null) return null;
            if (toLower) ret = ret.ToLower();
            // A negative maxLength is ignored. A maxLength of 0 cuts the text to an empty string,
            // which the next line turns into null. Example: "ab-12" with maxLength 3 gives "ab1".
            if (maxLength.HasValue && maxLength.Value >= 0 && ret.Length > maxLength.Value) ret = ret.Substring(0, maxLength.Value);
            return ret.Length > 0 ? ret : null;
        }

        public static string replaceAllNumeric(string str, string replacmentStr)
        {
            if (string.IsNullOrEmpty(str)) return str;
            // A null replacement deletes the digits: ("a1b2", null) gives "ab", and ("a1b2", "x")
            // gives "axbx".
            if (replacmentStr == null) replacmentStr = string.Empty;

            StringBuilder sb = new StringBuilder();
            for (int x = 0; x < str.Length; x++)
            {
                char current = str[x];
                if (char.IsDigit(current))
                    sb.Append(replacmentStr);
                else sb.Append(current);
            }
            return sb.ToString();
        }

        public static string replace(string str, List<string> oldValueList, string newValue)
        {
            if (string.IsNullOrEmpty(str) || !ListNotNullOrEmpty<string>(oldValueList)) return str;
            // Replacements run in list order on the running result, so a later old value can match
            // text made by an earlier one. A null newValue removes the matches, and an empty entry
            // in the list makes string.Replace throw.
            foreach (string oldValue in oldValueList)
            {
                // Stops as soon as earlier replacements have emptied the string.
                if (string.IsNullOrEmpty(str)) return str;
                str = str.Replace(oldValue, newValue);
            }
            return str;
        }

        public static string convertWhereEmptyIsNull(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;
            return str;
        }

        public static string convertWhereNullIsEmpty(string str)
        {
            if (str == null) return string.Empty;
            return str;
        }

        public static List<string> getPhoneNumberList(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;

            // Each line is parsed on its own, so a number never spans a line break.
            string[] separatedStrArr = str.Split(new string[] { Environment.NewLine, "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);

            List<string> retPhoneNumList = null;
            foreach (string eachStr in separatedStrArr)
            {
                // currentPhoneNum collects a run of digits and the chars ( ) + - while counting
                // its digits. Whitespace is skipped without ending the run, so "(555) 123-4567" is
                // gathered as "(555)123-4567".
                StringBuilder currentPhoneNum = null;
                int currentPhoneNumDigits = 0;
                for (int x = 0; x < eachStr.Length; x++)
                {
                    char current = eachStr[x];
                    if (char.IsWhiteSpace(current)) continue;

                    if (!char.IsDigit(current) && !current.Equals('(') && !current.Equals(')') && !current.Equals('+') && !current.Equals('-'))
                    {
                        // Any other char ends the run. The run is kept only if it held at least
                        // seven digits, and it is then reset.
                        if (currentPhoneNum != null && currentPhoneNum.Length > 0 && currentPhoneNumDigits >= 7)
                        {
                            if (retPhoneNumList == null) retPhoneNumList = new List<string>();
                            retPhoneNumList.Add(currentPhoneNum.ToString());
                        }
                        currentPhoneNum = null;
                        currentPhoneNumDigits = 0;
                        continue;
                    }

                    if (char.IsDigit(current)) currentPhoneNumDigits++;
                    if (currentPhoneNum == null) currentPhoneNum = new StringBuilder();
                    currentPhoneNum.Append(current);
                    // A run that reaches the line's last char is saved here, because no
                    // terminating char will follow it.
                    if (currentPhoneNumDigits >= 7 && x + 1 == eachStr.Length)
                    {
                        if (retPhoneNumList == null) retPhoneNumList = new List<string>();
                        retPhoneNumList.Add(currentPhoneNum.ToString());
                    }
                }
            }

            // This second pass walks backwards so that RemoveAt drops entries without shifting the
            // ones still to be checked.
            if (retPhoneNumList != null && retPhoneNumList.Count > 0)
            {
                for (int x = retPhoneNumList.Count - 1; x >= 0; x--)
                {
                    string curNumVal = retPhoneNumList[x];
                    // Plain digit strings of 7, 10 or 11 digits are kept as they are, for example
                    // "5551234567".
                    if (containsOnlyNumeric(curNumVal) && (curNumVal.Length == 7 || curNumVal.Length == 10 || curNumVal.Length == 11)) continue;

                    // Any other candidate must match one of the masks below once every digit
                    // becomes x. "(555)123-4567" masks to "(xxx)xxx-xxxx" and stays, while
                    // "55-55-555" is removed.
                    string numMask = replaceAllNumeric(curNumVal, "x");

                    if (string.Equals(numMask, "xxx-xxxx")) continue;
                    if (string.Equals(numMask, "(xxx)xxx-xxxx")) continue;
                    if (string.Equals(numMask, "+x(xxx)xxx-xxxx")) continue;
                    if (string.Equals(numMask, "xxx-xxx-xxxx")) continue;
                    if (string.Equals(numMask, "+x-xxx-xxx-xxxx")) continue;
                    if (string.Equals(numMask, "x-xxx-xxx-xxxx")) continue;

                    retPhoneNumList.RemoveAt(x);
                }
            }

            // Returns null when no line produced a candidate. It can return an empty list if every
            // candidate was filtered out.
            return retPhoneNumList;
        }

        public static string ToUpper(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            return str.ToUpper();
        }

        public static string ToLower(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            return str.ToLower();
        }

        public static bool Equals(string a, string b, bool emptyEqualsNull)
        {
            // With emptyEqualsNull set, null and "" are treated as equal. Otherwise the comparison
            // is ordinal, so null and "" differ.
            if (emptyEqualsNull && string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b)) return true;
            return string.Equals(a, b);
        }

        public static bool EncodeToBase64(string str, out string base64Str)
        {
            base64Str = null;
            if (string.IsNullOrEmpty(str)) return false;

            byte[] byteArrVal = new byte[str.Length];
            int index = 0;
            // Each char is cast to one byte, keeping only its low 8 bits. DecodeFromBase64 maps
            // each byte back to one char, so only text from U+0000 to U+00FF round-trips.
            foreach (char c in str.ToCharArray()) byteArrVal[index++] = (byte)c;
            if (!ArrayNotNullOrEmpty<byte>(byteArrVal)) return false;

            base64Str = Convert.ToBase64String(byteArrVal);
            if (string.IsNullOrEmpty(base64Str)) return false;
            return true;
        }

        public static bool DecodeFromBase64(string base64Str, out string str)
        {
            str = null;
            if (string.IsNullOrEmpty(base64Str)) return false;

            byte[] byteArrVal = null;
            try
            {
                // Malformed Base64 throws FormatException, which becomes a false result.
                byteArrVal = Convert.FromBase64String(base64Str);
            }
            catch (Exception)
            {
                return false;
            }
            if (!ArrayNotNullOrEmpty(byteArrVal)) return false;

            StringBuilder sb = new StringBuilder(byteArrVal.Length);
            foreach (byte b in byteArrVal) sb.Append((char)b);
            str = sb.ToString();
            if (string.IsNullOrEmpty(str)) return false;
            return true;
        }

        public static int? FirstIndexOf(string str, string value, int startIndex)
        {
            return FirstIndexOf(str, value, startIndex, StringComparison.InvariantCulture);
        }

        public static int? FirstIndexOf(string str, string value, int startIndex, StringComparison stringComparison)
        {
            // A startIndex outside the string returns null instead of throwing, and a miss returns
            // null instead of -1.
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(value) || startIndex < 0 || startIndex >= str.Length) return null;

            int index = str.IndexOf(value, startIndex, stringComparison);
            if (index == -1) return null;
            return index;
        }

        public static List<int> AllIndexesOf(string str, string value)
        {
            return AllIndexesOf(str, value, StringComparison.InvariantCulture);
        }

        public static List<int> AllIndexesOf(string str, string value, StringComparison stringComparison)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(value)) return null;

            List<int> indexes = new List<int>();
            // Moving ahead by value.Length after each hit finds only non-overlapping matches:
            // "aaaa" with "aa" gives [0, 2], not [0, 1, 2]. IndexOf accepts a start equal to the
            // string length, so the loop ends there with -1.
            for (int index = 0; ; index += value.Length)
            {
                index = str.IndexOf(value, index, stringComparison);
                if (index == -1) return indexes;
                indexes.Add(index);
            }
        }

        public static List<int> AllIndexesOfAny(string str, char[] values)
        {
            return AllIndexesOfAny(str, values, StringComparison.InvariantCulture);
        }

        public static List<int> AllIndexesOfAny(string str, char[] values, StringComparison stringComparison)
        {
            if (string.IsNullOrEmpty(str) || !ArrayNotNullOrEmpty<char>(values)) return null;

            List<int> indexes = new List<int>();
            // Each search resumes one char past the previous hit, so every position holding any of
            // the chars is listed in ascending order: "a(b)c" with ['(', ')'] gives [1, 3].
            for (int index = 0; ; index++)
            {
                index = str.IndexOfAny(values, index);
                if (index == -1) return indexes;
                indexes.Add(index);
            }
        }

        public static string substring(string str, int startIndex, int length)
        {
            // The whole range must lie inside the string, or null is returned. For "abcde", start
            // 3 with length 2 gives "de", and start 3 with length 3 gives null.
            if (string.IsNullOrEmpty(str) || startIndex < 0 || startIndex >= str.Length || startIndex + length - 1 >= str.Length) return null;
            return str.Substring(startIndex, length);
        }

        public static List<string> Split(string str, int maxChunkSize)
        {
            // Chunks are taken left to right and the last one may be shorter: "abcdefg" with size
            // 3 gives "abc", "def", "g". An empty string gives null.
            IEnumerable<string> list = Split2(str, maxChunkSize);
            if (list != null)
            {
                List<string> chunks = new List<string>(list);
                if (ListNotNullOrEmpty(chunks)) return chunks;
            }
            return null;
        }

        static IEnumerable<string> Split2(string str, int maxChunkSize)
        {
            // This is a lazy iterator, so nothing runs until Split copies it into a list.
            for (int i = 0; i < str.Length; i += maxChunkSize)
                yield return str.Substring(i, Math.Min(maxChunkSize, str.Length - i));
        }

        public static List<string> Split(string str, string[] separators, StringSplitOptions stringSplitOptions)
        {
            if (string.IsNullOrEmpty(str) || !ArrayNotNullOrEmpty<string>(separators)) return null;
            // ArrayToList turns an empty split result into null, for example ",," with
            // RemoveEmptyEntries.
            return ArrayToList<string>(str.Split(separators, stringSplitOptions));
        }

        public static List<string> SplitByAlphaNumeric(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;
            List<string> retList = null;
            StringBuilder sb = new StringBuilder();
            // wasLetter records whether the last letter or number seen was a letter. A change
            // between letters and numbers, or any other char, closes the current token. Example:
            // "ab12cd-3" gives "ab", "12", "cd", "3".
            bool wasLetter = false;
            for (int x = 0; x < str.Length; x++)
            {
                char current = str[x];
                bool addToList = false;
                bool toBuilder = false;
                if (char.IsLetter(current))
                {
                    if (!wasLetter) addToList = true;
                    wasLetter = true;
                    toBuilder = true;
                }
                else if (char.IsNumber(current))
                {
                    if (wasLetter) addToList = true;
                    wasLetter = false;
                    toBuilder = true;
                }
                else
                {
                    addToList = true;
                }

                if (addToList && sb.Length > 0)
                {
                    if (retList == null) retList = new List<string>();
                    retList.Add(sb.ToString());
                    sb.Clear();
                }

                if (toBuilder)
                {
                    sb.Append(current);
                    // The final char has no successor to trigger the flush, so its token is added
                    // here.
                    if (x == str.Length - 1)
                    {
                        if (retList == null) retList = new List<string>();
                        retList.Add(sb.ToString());
                        sb.Clear();
                    }
                }
            }
            return retList;
        }

        public static string getStrFromList<T>(List<T> list, string separator = ", ", bool canBeNull = false, bool isDbList = false, string toStringFormat = null)
        {
            // An empty list or an empty separator gives "", or null when canBeNull is set.
            if (!ListNotNullOrEmpty<T>(list) || string.IsNullOrEmpty(separator)) return canBeNull ? null : string.Empty;
            StringBuilder sb = new StringBuilder();
            // isDbList also writes the separator before the first item and after the last one, so
            // [1, 2] with "," gives ",1,2,".
            if (isDbList) sb.Append(separator);
            for (int x = 0; x < list.Count; x++)
            {
                // DateTime items are formatted with toStringFormat when one is given. A null item
                // adds no text, but its separator is still written.
                if (typeof(T).Equals(typeof(DateTime)) && !string.IsNullOrEmpty(toStringFormat))
                {
                    DateTime dt = SafeCast<DateTime>(list[x]);
                    sb.Append(dt.ToString(toStringFormat));
                }
                else if (list[x] != null) sb.Append(list[x].ToString());
                if (x < list.Count - 1 || isDbList) sb.Append(separator);
            }
            return sb.ToString();
        }

        public static string getConjunctiveStrFromList(List<string> strList)
        {
            if (!ListNotNullOrEmpty(strList)) return null;

            StringBuilder sb = new StringBuilder();
            for (int x = 0; x < strList.Count; x++)
            {
                if (x != 0)
                {
                    // Commas are added only when there are three or more items: ["a", "b"] gives
                    // "a and b", and ["a", "b", "c"] gives "a, b, and c".
                    if (strList.Count > 2 && x < strList.Count - 1) sb.Append(",");
                    if (x == strList.Count - 1) sb.Append(" and");
                    sb.Append(" ");
                }
                sb.Append(strList[x]);
            }

            return sb.ToString();
        }

        public static string removeNewLinesInXmlStr(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            int length = str.Length;
            for (int x = 0; x < length; x++)
            {
                // Stops when fewer than two chars remain, which keeps Substring(x, 2) in range.
                if (x + 1 > str.Length - 1)
                {
                    break;
                }
                string substr = str.Substring(x, 2);
                // Only a newline directly after '>' is removed, together with any spaces after it,
                // so "<a>\n  <b>" becomes "<a><b>". A carriage return before the newline prevents
                // the match.
                if (!substr.Equals(">\n")) continue;

                int ind = x + 1;
                int len = 1;
                int spacesToRemove = 0;
                if (x + 2 < str.Length && str[x + 2].Equals(' '))
                {
                    for (int y = x + 2; y < str.Length; y++)
                    {
                        if (!str[y].Equals(' '))
                        {
                            break;
                        }
                        spacesToRemove++;
                    }
                }
                len += spacesToRemove;
                str = str.Remove(ind, len);
                // length is refreshed because Remove shortened the string. The next pass then
                // checks the char that followed the removed text.
                length = str.Length;
            }
            return str;
        }

        public static string combineArray(string[] strArr, string separatorStr, bool removeNewlineAndTabChar)
        {
            if (strArr == null || strArr.Length < 1) return null;

            StringBuilder sb = new StringBuilder();
            for (int x = 0; x < strArr.Length; x++)
            {
                // Skips null and empty entries. With removeNewlineAndTabChar set, it also skips
                // entries that are empty once \r, \n and \t are stripped. The separator therefore
                // appears only between kept items, and having no kept items gives null.
                if (string.IsNullOrEmpty(strArr[x])) continue;
                string toBuilder = strArr[x];
                if (removeNewlineAndTabChar)
                {
                    toBuilder = toBuilder.Replace("\r", string.Empty);
                    toBuilder = toBuilder.Replace("\n", string.Empty);
                    toBuilder = toBuilder.Replace("\t", string.Empty);
                }
                if (string.IsNullOrEmpty(toBuilder)) continue;
                if (sb.Length > 0) sb.Append(separatorStr);
                sb.Append(toBuilder);
            }
            if (sb.Length < 1) return null;
            return sb.ToString();
        }

        public static string RemoveHex(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            string pattern = @"[^\x09\x0A\x0D\x20-\xD7FF\xE000-\xFFFD\x10000-x10FFFF]";
            return Regex.Replace(str, pattern, "");
        }

        public static bool getIndexOfClosingChar(string str, char openingChar, int openingCharIndex, out int? closingCharIndex)
        {
            closingCharIndex = null;
            // Only '(', '[' and '{' are accepted, and that opening char must actually be at
            // openingCharIndex.
            if (string.IsNullOrEmpty(str) || openingCharIndex >= str.Length || str[openingCharIndex] != openingChar ||
                (openingChar != '(' && openingChar != '[' && openingChar != '{')) return false;
            if (openingCharIndex >= str.Length) return false;

            char closingChar = ')';
            if (openingChar == '[') closingChar = ']';
            else if (openingChar == '{') closingChar = '}';

            // Lists the positions of every opening and closing char in ascending order. The loop
            // walks to the entry for openingCharIndex, then counts nesting depth forward until it
            // returns to zero. Example: "(a(b)c)" from index 0 lists [0, 2, 4, 6], the depth goes
            // 1, 2, 1, 0, and the result is 6.
            List<int> indexOfOpeningAndClosingCharList = AllIndexesOfAny(str, new char[] { openingChar, closingChar });
            for (int x = 0; x < indexOfOpeningAndClosingCharList.Count; x++)
            {
                int index = indexOfOpeningAndClosingCharList[x];
                if (index > openingCharIndex) return false;
                if (index == openingCharIndex)
                {
                    int insideCount = 1;
                    for (int y = x + 1; y < indexOfOpeningAndClosingCharList.Count; y++)
                    {
                        int curIndex = indexOfOpeningAndClosingCharList[y];
                        char curChar = str[curIndex];
                        if (curChar == openingChar) insideCount++;
                        else if (curChar == closingChar) insideCount--;
                        else throw new Exception();
                        if (insideCount == 0)
                        {
                            closingCharIndex = curIndex;
                            return true;
                        }
                    }
                }
            }
            // Returns false when the bracket is never closed.
            return false;
        }

        public static string repeat(string value, int count)
        {
            // An empty value or a count below 1 gives an empty string.
            if (string.IsNullOrEmpty(value) || count < 1) return string.Empty;
            string retStr = string.Empty;
            for (int x = 0; x < count; x++) retStr += value;
            return retStr;
        }

        public static void getNameParts(string value, out string first, out string middle, out string last)
        {
            first = null;
            middle = null;
            last = null;

            if (string.IsNullOrEmpty(value)) return;

            List<string> splitStrList = null;
            StringBuilder sb = null;
            // A comma selects the "last, first middle" order: "A, B C D" gives last "A", first "B"
            // and middle "C D". The part before the first comma becomes last unchanged, including
            // any spaces.
            if (value.Contains(","))
            {
                splitStrList = Split(value, new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (ValneVo.getCount<string>(splitStrList) >= 1) last = splitStrList[0];
                if (ValneVo.getCount<string>(splitStrList) >= 2)
                {
                    List<string> splitStrList1 = Split(splitStrList[1], new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    if (ValneVo.getCount<string>(splitStrList1) >= 1) first = splitStrList1[0];
                    if (ValneVo.getCount<string>(splitStrList1) >= 2)
                    {
                        sb = new StringBuilder();
                        for (int x = 1; x < splitStrList1.Count; x++)
                        {
                            if (x > 1) sb.Append(" ");
                            sb.Append(splitStrList1[x]);
                        }
                        middle = sb.ToString();
                    }
                }
            }
            else
            {
                // Without a comma, the first word becomes first, the final word becomes last, and
                // any words between are joined as middle. "A B C D" gives first "A", middle "B C",
                // last "D", and a single word sets only first.
                splitStrList = Split(value, new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (ValneVo.getCount<string>(splitStrList) >= 1) first = splitStrList[0];
                if (ValneVo.getCount<string>(splitStrList) >= 3)
                {
                    sb = new StringBuilder();
                    for (int x = 1; x < splitStrList.Count - 1; x++)
                    {
                        if (x > 1) sb.Append(" ");
                        sb.Append(splitStrList[x]);
                    }
                    middle = sb.ToString();
                }
                if (ValneVo.getCount<string>(splitStrList) >= 2) last = splitStrList[splitStrList.Count - 1];
            }
        }

        public static IComparer<string> CompareNormal()
        {
            // Created on the first request and reused afterwards.
            if (ComparerNormal == null) ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }

        public static IComparer<string> CompareIgnoreCase()
        {
            if (ComparerIgnoreCase == null) ComparerIgnoreCase = new ComparerClasses.CompareIgnoreCase();
            return ComparerIgnoreCase;
        }

        /// <summary>
        /// An NPI is ten digits whose last digit is the Luhn check digit of "80840" followed by the
        /// first nine.
        /// </summary>
        public static class NpiValidator
        {
            public static bool validate(string npi)
            {
                if (npi == null || npi.Length != 10) return false;
                string digits = "80840" + npi;
                int sum = 0;
                bool dbl = false;
                // Walks from the right and doubles every second digit, starting with the one left
                // of the check digit. The prefix sits on the left, so the ten digits keep their
                // positions from the right.
                for (int i = digits.Length - 1; i >= 0; i--)
                {
                    // Any non-digit char rejects the value.
                    if (digits[i] < '0' || digits[i] > '9') return false;
                    int d = digits[i] - '0';
                    // A doubled digit above 9 counts as the sum of its digits, so 7 doubled is 14
                    // and counts as 5.
                    if (dbl) { d *= 2; if (d > 9) d -= 9; }
                    sum += d;
                    dbl = !dbl;
                }
                return sum % 10 == 0;
            }
        }
    }
}
