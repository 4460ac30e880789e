using System;
using System.Linq;

namespace Libraries1
{
    /// <summary>
    /// Thin wrappers over the matching System.String members. Each throws NullReferenceException on
    /// a null string and keeps the framework's culture rules.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// This method is used to cut off any space from the beggining and end of an string
        /// </summary>
        /// <param name="trimString"></param>
        /// <returns></returns>
        public static string DoTrim(string trimString)
        {
            return trimString.Trim();
        }

        /// <summary>
        /// This method is used to change a string all to lower Captical characters.
        /// </summary>
        /// <param name="lowerString"></param>
        /// <returns></returns>
        public static string DoLower(string lowerString)
        {
            // ToLower with no argument uses the current culture, so the result can vary with the
            // machine's regional settings.
            return lowerString.ToLower();
        }

        public static char[] DoToCharArray(string toCharArrayString)
        {
            return toCharArrayString.ToCharArray();
        }

        public static int DoLength(string lengthString)
        {
            return lengthString.Length;
        }
        public static char DoCharAt(string toCharAtString, int index)
        {
            return toCharAtString[index];
        }

        /// <summary>
        /// Takes an exclusive end index and turns it into a length, so ("abcdef", 1, 4) returns
        /// "bcd".
        /// </summary>
        public static string DoSubString(string doSubStringArray, int start, int end)
        {
            return doSubStringArray.Substring(start, end - start);
        }
        /// <summary>
        /// The parameter is really a start index: ("abcdef", 2) returns "cdef".
        /// </summary>
        public static string DoSubString(string doSubStringArray, int end)
        {
            return doSubStringArray.Substring(end);
        }

        public static bool DoStartsWith(string startsWithString, string pattern)
        {
            return startsWithString.StartsWith(pattern);
        }

        public static bool DoEndsWith(string endsWithString, string pattern)
        {
            return endsWithString.EndsWith(pattern);
        }
    }
}
