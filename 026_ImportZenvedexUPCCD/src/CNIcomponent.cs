/*
 * Static helpers that read typed values out of flat XML strings and build or patch small XML
 * fragments. Every get...FromXML reader goes through getStrFromXML, which hands the lookup to
 * BRIBERO.Utilities. Each reader then turns a missing or empty result into a per-type default (0,
 * false, ' ', or null for the nullable variants) and parses numbers with the current culture.
 * Writers build "<tag>value</tag>" text, either directly or through BRIBERO.Utilities.makexml, and
 * updateXML splices such a fragment into an existing string by finding the literal opening and
 * closing tags. getPatternFromXML lists the names found in closing tags, and getFidFromPattern
 * pulls the leading signed number out of a dash-separated id string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using BRIBERO;
using VelteRix;


namespace ImportZenvedexUPCCD
{
    [Serializable]
    public class CNIcomponent
    {
        public CNIcomponent() { }

        /// <summary>
        /// extract fid from patter, ex:-305567-1-0,-305567-2-1,-305567-2-2
        /// </summary>
        /// <param name="pattern">-305567-1-0,-305567-2-1,-305567-2-2</param>
        /// <returns></returns>
        public static int? getFidFromPattern(string pattern)
        {
            // Null or empty input yields null before any scanning.
            if (string.IsNullOrEmpty(pattern))
                return null;
            bool flag = false;
            StringBuilder fid = new StringBuilder();
            // Only the leading run is read: a '-' at index 0 becomes the sign, and any later '-'
            // or any non-digit stops the scan. For "-305567-1-0" the loop collects "-305567" and
            // stops at the second dash, giving -305567; "305567-2" gives 305567.
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i].Equals('-'))
                {
                    if (i > 0)
                        break;
                    fid.Append("-");
                    continue;
                }
                else if (!Char.IsDigit(pattern[i]))
                    break;
                else
                {
                    // flag records that at least one digit was seen, so input like "-" or "x12"
                    // returns null instead of parsing an empty or sign-only string.
                    flag = true;
                    fid.Append(pattern[i]);
                }
            }
            if (!flag)
                return null;
            int val = 0;
            // A digit run too long for Int32 fails TryParse and also returns null.
            if (!Int32.TryParse(fid.ToString(), out val))
                return null;
            return val;
        }


        public static bool getBoolFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            // Missing, empty and "0" read as false; any other text, including "false", reads as
            // true.
            if (str == null || String.Equals(str, String.Empty) || String.Equals(str, "0"))
                return false;
            return true;
        }

        public static bool? getBoolNullableFromXml(string xml, string pattern)
        {
            string str = CNIcomponent.getStrFromXML(xml, pattern);
            // Unlike getBoolFromXML, a missing or empty element is kept distinct as null, while
            // "0" is false and anything else is true.
            if (str == null || String.Equals(str, String.Empty))
                return null;
            if (string.Equals(str, "0"))
                return false;
            return true;
        }

        public static char getCharFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            // A missing or empty element gives a space; otherwise only the first character is
            // returned.
            if (str == null || String.Equals(str, String.Empty))
                return ' ';
            return str[0];
        }

        public static float getFloatFromXML(string xml, string pattern)
        {
            bool success = false;
            // The success flag is discarded, so 0 comes back both for a missing element and for
            // text that fails to parse.
            return getFloatFromXML(xml, pattern, out success);
        }

        public static float getFloatFromXML(string xml, string pattern, out bool success)
        {
            success = false;
            string str = getStrFromXML(xml, pattern);
            // Missing or empty returns 0 with success left false, so callers can tell an absent
            // value from a real 0 only through success.
            if (str == null || String.Equals(str, String.Empty))
                return 0;
            float f;
            // NumberStyles.Any with the current culture accepts signs, thousands separators,
            // currency symbols and exponents, and the decimal separator depends on the machine's
            // culture; on failure TryParse leaves f at 0.
            success = float.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out f);
            return f;
        }

        public static Decimal getDecimalFromXML(string xml, string pattern, out bool success)
        {
            success = false;
            string str = getStrFromXML(xml, pattern);
            // Same contract as the float reader: missing or empty gives 0 with success false, and
            // a failed parse also yields 0 with success false.
            if (str == null || String.Equals(str, String.Empty))
                return 0.00m;
            decimal d;
            success = decimal.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out d);
            return d;
        }

        public static int? getIntNullableFromXml(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            // Returns null both when the element is missing or empty and when its text does not
            // parse as an Int32, including values out of range.
            if (str == null || String.Equals(str, ""))
                return null;
            int arg;
            if (Int32.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out arg))
                return arg;
            return null;
        }

        public static int getIntFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            if (str == null || String.Equals(str, String.Empty))
                return 0;
            int arg;
            // The TryParse result is ignored; a failed parse leaves arg at 0, so unparsable text
            // and a real 0 look the same to the caller.
            Int32.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out arg);
            return arg;
        }

        public static long? getLongNullableFromXml(string xml, string pattern)
        {
            string str = CNIcomponent.getStrFromXML(xml, pattern);
            // Long counterpart of getIntNullableFromXml: null for missing, empty or unparsable
            // text.
            if (str == null || String.Equals(str, ""))
                return null;
            long arg;
            if (long.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out arg))
                return arg;
            return null;
        }

        public static long getLongFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            if (str == null || String.Equals(str, string.Empty))
                return 0;
            long arg;
            // As in getIntFromXML, a failed parse gives 0.
            long.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out arg);
            return arg;
        }

        public static long getMoneyFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            // Missing or empty gives 0 without calling BasicUtilities.getMoneyValue; non-empty
            // text is passed to it unchanged.
            if (str == null || string.Equals(str, String.Empty))
                return 0;
            return BasicUtilities.getMoneyValue(str);
        }

        public static string getStrFromXML(string xml, string pattern)
        {
            // Passes false, so a missing element comes back exactly as BRIBERO.Utilities returns
            // it.
            return getStrFromXML(xml, pattern, false);
        }

        public static string getStrFromXML(string xml, string pattern, bool dontReturnNull)
        {
            string str = BRIBERO.Utilities.getStrFromXML(xml, pattern);
            // With dontReturnNull set, a null from the lookup becomes an empty string; an empty
            // result is returned as is either way.
            if (dontReturnNull && str == null)
                str = string.Empty;
            return str;
        }

        public static DateTime? getDateTimeFromXML(string xml, string pattern)
        {
            // Same as getTimeFromXML, so date values get the same formats and the same time-only
            // fallback.
            return getTimeFromXML(xml, pattern);
        }

        public static DateTime? getTimeFromXML(string xml, string pattern)
        {
            // The default format is a full date with a 24-hour time, parsed with the invariant
            // culture.
            return getTimeFromXML(xml, pattern, new string[] { "yyyy-MM-dd HH:mm:ss" });
        }

        public static DateTime? getTimeFromXML(string xml, string pattern, string[] formats)
        {
            try
            {
                string str = getStrFromXML(xml, pattern);
                if (string.IsNullOrEmpty(str))
                    return null;
                DateTime dateTimeX;
                // First attempt is an exact match against any of the supplied formats; text that
                // matches none falls through to the time-only attempt below.
                if (DateTime.TryParseExact(str, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTimeX))
                    return dateTimeX;
            }
            catch (Exception)
            {
            }
            try
            {
                string str = getStrFromXML(xml, pattern);
                if (string.IsNullOrEmpty(str))
                    return null;
                // The fallback reads the text as H:M:S and places it on today's local date, e.g.
                // "14:30:05" becomes today at 14:30:05. Fewer than three parts, non-numeric parts
                // or out-of-range values throw and end in null.
                string[] split = str.Split(new char[] { ':' });
                return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt32(split[0]), Convert.ToInt32(split[1]), Convert.ToInt32(split[2]));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string makexml(bool value, string pattern)
        {
            return BRIBERO.Utilities.makexml(value, pattern);
        }

        public static string makexml(bool? value, string pattern)
        {
            // A null bool? produces no element at all, just an empty string.
            if (value.HasValue)
                return makexml(value.Value, pattern);
            return "";
        }

        public static string makexml(char value, string pattern)
        {
            StringBuilder sb = new StringBuilder();
            // The character goes between the tags unchanged.
            sb.Append('<').Append(pattern).Append('>').Append(value.ToString()).Append("</").Append(pattern).Append('>');
            return sb.ToString();
        }

        /// <summary>
        /// Function makexml creates an XML fragment.  It will simply return
        /// a string with the XML formated around it.  Should be combined with other
        /// xml fragements to make needed XML for database.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static string makexml(double value, string pattern)
        {
            // A zero value is left out entirely instead of being written as a 0 element; non-zero
            // values use double.ToString with the current culture.
            if (value == 0)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.Append('<').Append(pattern).Append('>').Append(value.ToString())
            .Append("</").Append(pattern).Append('>');
            return sb.ToString();
        }

        /// <summary>
        /// Function makexml creates an XML fragment.  It will simply return
        /// a string with the XML formated around it.  Should be combined with other
        /// xml fragements to make needed XML for database.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static string makexml(long value, string pattern)
        {

            return BRIBERO.Utilities.makexml(value, pattern);
        }

        public static string makexml(DateTime? value, string pattern)
        {
            // A null date gives an empty string; otherwise only the date part is written as
            // yyyy-MM-dd and the time of day is dropped.
            if (!value.HasValue)
                return "";
            StringBuilder sb = new StringBuilder();
            sb.Append('<').Append(pattern).Append('>').Append(value.Value.ToString("yyyy-MM-dd"))
            .Append("</").Append(pattern).Append('>');
            return sb.ToString();
        }

        public static string makexml(object value, string pattern)
        {
            // Null yields an empty string; any other object is written through its ToString via
            // the string overload.
            if (value == null)
                return "";
            return makexml(value.ToString(), pattern);
        }

        public static string makexml(string value, string pattern)
        {
            return BRIBERO.Utilities.makexml(value, pattern);
        }

        /// <summary>
        /// make xml from the trimmed value, written as it is
        /// </summary>
        public static string makexmlIns(string value, string pattern)
        {
            // Null gives an empty string; otherwise leading and trailing whitespace is trimmed and
            // the text is wrapped here without going through BRIBERO.Utilities.
            if (value == null)
                return string.Empty;
            value = value.Trim();
            StringBuilder sb = new StringBuilder();
            sb.Append('<').Append(pattern).Append('>').Append(value).Append("</").Append(pattern).Append('>');
            return sb.ToString();
        }

        public static string newXML(string[] pattern, string[] values)
        {
            // Tag names and values pair up by index, so null arrays or arrays of different lengths
            // produce an empty string instead of a partial fragment.
            if (pattern == null || values == null || pattern.Length != values.Length)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pattern.Length; ++i)
            {
                // Each pair goes through the string overload of makexml, and the fragments are
                // joined in array order with no enclosing root element.
                sb.Append(makexml(values[i], pattern[i]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// update xml even if it do not exists. Use has update function performance wise
        /// </summary>
        public static string updateXML(string xml, string pattern, DateTime? dt)
        {
            // A null date is written as an empty string value through the string overload;
            // otherwise as yyyy-MM-dd, the same form makexml(DateTime?) uses.
            if (!dt.HasValue)
                return updateXML(xml, pattern, "");
            return updateXML(xml, pattern, dt.Value.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// update xml even if it do not exists. Use has update function performance wise
        /// </summary>
        public static string updateXML(string xml, string pattern, long? value)
        {
            // A null long becomes an empty value; otherwise the number's decimal digits are
            // written.
            if (!value.HasValue)
                return updateXML(xml, pattern, "");
            return updateXML(xml, pattern, value.Value.ToString());
        }

        /// <summary>
        /// update xml even if it do not exists. Use has update function performance wise
        /// </summary>
        public static string updateXML(string xml, string pattern, bool value)
        {
            // A null document becomes just the new element.
            if (xml == null)
                return makexml(value, pattern);
            StringBuilder str = new StringBuilder();
            int pos1 = xml.IndexOf(str.Append('<').Append(pattern).Append('>').ToString());
            // If the opening tag is absent, the new element is appended at the end.
            if (pos1 == -1)
                return (new StringBuilder().Append(xml).Append(makexml(value, pattern)).ToString());
            // Resets the builder so it can be reused for the closing tag text.
            str.Length = 0;
            int pos2 = xml.IndexOf(str.Append("</").Append(pattern).Append('>').ToString());
            if (pos2 == -1)
                return (new StringBuilder()
                    .Append(xml.Substring(0, pos1)).Append(xml.Substring(pos1 + 2 + pattern.Length))
                    .Append(makexml(value, pattern)).ToString());
            // Replaces everything from the opening tag through the closing tag; the 3 skips the
            // "</" and ">" around the name.
            return (new StringBuilder()
                .Append(xml.Substring(0, pos1)).Append(makexml(value, pattern))
                .Append(xml.Substring(pos2 + 3 + pattern.Length)).ToString());
        }

        /// <summary>
        /// update xml even if it do not exists. Use has update function performance wise
        /// </summary>
        public static string updateXML(string xml, string pattern, string value)
        {
            // A null document yields the new element alone.
            if (xml == null)
                return makexml(value, pattern);
            StringBuilder str = new StringBuilder();
            // Matches the literal text "<pattern>", so the first occurrence wins and a tag written
            // with attributes or spaces is not found.
            int pos1 = xml.IndexOf(str.Append('<').Append(pattern).Append('>').ToString());
            if (pos1 == -1)
                return (new StringBuilder().Append(xml).Append(makexml(value, pattern)).ToString());
            // The closing tag is searched from after the opening tag, so an earlier closing tag of
            // the same name is not taken.
            int pos2 = xml.IndexOf("</" + pattern + ">", pos1 + pattern.Length);
            // With an opening tag but no closing tag, the opening tag's 2 + name-length characters
            // are cut out and the new element is appended at the end.
            if (pos2 == -1)
                return (new StringBuilder()
                    .Append(xml.Substring(0, pos1))
                    .Append(xml.Substring(pos1 + 2 + pattern.Length))
                    .Append(makexml(value, pattern)).ToString());
            // Normal case, e.g. xml "<a>1</a><b>2</b>" with pattern "b": pos1 is 8 and pos2 is 12,
            // so the result is "<a>1</a>" followed by the new b element, with nothing after it
            // since pos2 + 3 + 1 reaches the end.
            return (new StringBuilder()
                .Append(xml.Substring(0, pos1)).Append(makexml(value, pattern))
                .Append(xml.Substring(pos2 + 3 + pattern.Length)).ToString());
        }

        /// <summary>
        /// update xml even if it do not exists. Use has update function performance wise
        /// when the pattern is missing, the trimmed value is appended
        /// </summary>
        public static string updateXMLIns(string xml, string pattern, string value)
        {
            // A null document is handled like a missing tag: the trimmed element alone is
            // returned.
            if (xml == null)
                return makexmlIns(value, pattern);
            StringBuilder str = new StringBuilder();
            int pos1 = xml.IndexOf(str.Append('<').Append(pattern).Append('>').ToString());
            if (pos1 == -1)
                return (new StringBuilder().Append(xml).Append(makexmlIns(value, pattern)).ToString());
            int pos2 = xml.IndexOf("</" + pattern + ">", pos1 + pattern.Length);
            if (pos2 == -1)
                return (new StringBuilder()
                    .Append(xml.Substring(0, pos1))
                    .Append(xml.Substring(pos1 + 2 + pattern.Length))
                    .Append(makexml(value, pattern)).ToString());
            return (new StringBuilder()
                .Append(xml.Substring(0, pos1)).Append(makexml(value, pattern))
                .Append(xml.Substring(pos2 + 3 + pattern.Length)).ToString());
        }

        public static string[] getPatternFromXML(string xml)
        {
            // Null input gives null, while a string with no "</" gives an empty array.
            if (xml == null)
                return null;
            List<string> ret = new List<string>();
            int pos1 = xml.IndexOf("</");
            if (pos1 == -1)
                return new String[0];
            int pos2 = xml.IndexOf('>', pos1);
            // Walks the closing tags in order and records the text between "</" and the next '>',
            // so "<a>1</a><b>2</b>" yields ["a", "b"]; repeated tags are listed each time, and
            // self-closing tags such as <c/> are not seen.
            while (pos1 != -1)
            {
                try
                {
                    try
                    {
                        string s = xml.Substring(pos1 + 2, pos2 - pos1 - 2);
                        // An empty name from "</>" is skipped, and the search moves on to the next
                        // closing tag before continuing.
                        if (s.Length == 0)
                        {
                            pos1 = xml.IndexOf("</", pos2);
                            if (pos1 != -1)
                                pos2 = xml.IndexOf('>', pos1);
                            continue;
                        }
                        ret.Add(s);
                    }
                    catch (OverflowException) { }
                    // The next search starts at the '>' just found, so each closing tag is visited
                    // once.
                    pos1 = xml.IndexOf("</", pos2);
                    if (pos1 != -1)
                        pos2 = xml.IndexOf('>', pos1);
                }
                catch (Exception)
                {
                    // When a "</" has no later '>', pos2 is -1 and Substring throws; the loop then
                    // stops and returns the names gathered so far.
                    break;
                }
            }
            return ret.ToArray();
        }
    }
}
