/*
 * Static helpers that write and read flat tag-delimited strings such as <a>1</a><b>x</b>, with no
 * root element, nesting or escaping. The makexml overloads leave an element out for false, zero,
 * null or blank values. The typed readers all go through getStrFromXML and turn a missing element
 * back into false, zero, a space or null. updateXML uses makexml to replace an element, append it,
 * or re-add it.
 */
using System;
using System.Linq;
using System.Text;
using normeto.libs;
using NORMETO.CDate;

namespace normeto.libs
{
    using Libraries1;

    public class CNIcomponent
    {
        #region xml functions to create and parse components

        /// <summary>
        /// A missing element, empty text and the text "0" read as false; any other text, such as
        /// "1" or "yes", reads as true.
        /// </summary>
        public static bool getBoolFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            if (str == null || string.Equals(str, "") || string.Equals(str, "0")) return false;
            else return true;
        }//getBoolFromXML

        public static char getCharFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            if (str == null || string.Equals(str, "")) return ' ';
            else return Strings.DoCharAt(str, 0);
        }//getCharFromXML

        /// <summary>
        /// Parsing is left to CDate.valueOf, and any exception it throws is caught and returned as
        /// null, the same as a missing or empty element.
        /// </summary>
        public static DateTime? getDateFromXML(string xml, string pattern)
        {
            string str;
            DateTime? dt;

            try
            {
                str = getStrFromXML(xml, pattern);
                if (str == null || string.Equals(str, "")) return null;
                dt = CDate.valueOf(str);
            }
            catch (Exception)
            {
                return null;
            }

            return dt;
        }//getDateFromXML

        /// <summary>
        /// Unlike getIntFromXML, text that float.Parse rejects throws to the caller; only a missing
        /// or empty element gives 0.
        /// </summary>
        public static float getFloatFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            if (str == null || string.Equals(str, "")) return 0.0f;
            else return float.Parse(str);
        }//getFloatFromXML

        /// <summary>
        /// Any failure, including non-numeric text or a value outside the Int32 range, returns 0,
        /// so a stored 0 and a bad value look the same.
        /// </summary>
        public static int getIntFromXML(string xml, string pattern)
        {
            try
            {
                string str = getStrFromXML(xml, pattern);
                if (str == null || string.Equals(str, "")) return 0;
                else return int.Parse(str);

            }
            catch (Exception)
            {
                return 0;
            }

        }//getIntFromXML

        public static long getLongFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            if (str == null || string.Equals(str, "")) return 0L;
            else return Int64.Parse(str);
        }//getLongFromXML

        public static long getMoneyFromXML(string xml, string pattern)
        {
            string str = getStrFromXML(xml, pattern);
            if (str == null || string.Equals(str, "")) return 0L;
            else return NORMETOAdmin.getMoneyValue(str);
        }//getMoneyFromXML

        /// <summary>
        /// Finds the first opening tag and the first closing tag by plain text search and takes the
        /// text between them. The start is index plus the pattern length plus 2, which skips "&lt;"
        /// and "&gt;". For pattern "d" in "&lt;c&gt;x&lt;/c&gt;&lt;d&gt;hi&lt;/d&gt;", index is 8,
        /// the start is 11 and eindex is 13, giving "hi". A missing tag on either side returns
        /// null, and the literal text "null" also becomes null.
        /// </summary>
        public static string getStrFromXML(string xml, string pattern)
        {
            if (xml == null) return null;
            int index = xml.IndexOf("<" + pattern + ">");
            int eindex = xml.IndexOf("</" + pattern + ">");
            if (index == -1 || eindex == -1) return null;
            else
            {
                string ret = Strings.DoSubString(xml, index + Strings.DoLength(pattern) + 2, eindex);
                if (string.Equals(ret, "null")) return null;
                else return ret;
            }
        }//getStrFromXML

        /// <summary>
        /// Expects hh:mm:ss text and puts it on today's date, so "09:30:15" becomes 09:30:15 on the
        /// current day. Fewer than three parts, non-numeric parts or out-of-range values land in
        /// the catch and return null.
        /// </summary>
        public static DateTime? getTimeFromXML(string xml, string pattern)
        {
            string str;
            try
            {
                str = getStrFromXML(xml, pattern);

                if (str == null || string.Equals(str, "")) return null;
                string[] tstr = str.Split(new Char[] { ':' });
                DateTime datetime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                                 Convert.ToInt32(tstr[0]), Convert.ToInt32(tstr[1]), Convert.ToInt32(tstr[2]));
                return datetime;
            }
            catch (Exception)
            {
                return null;
            }
        }//getTimeFromXML

        /// <summary>
        /// True is written as the text 1 and false writes nothing, which getBoolFromXML reads back
        /// as false.
        /// </summary>
        public static string makexml(bool value, string pattern)
        {
            if (!value) return "";
            else return "<" + pattern + ">" + 1 + "</" + pattern + ">";
        }//makexml

        public static string makexml(char value, string pattern)
        {
            return "<" + pattern + ">" + value + "</" + pattern + ">";
        }//makexml

        public static string makexml(double value, string pattern)
        {
            if (value == 0.0) return "";
            else return "<" + pattern + ">" + value + "</" + pattern + ">";
        }//makexml

        public static string makexml(long value, string pattern)
        {
            if (value == 0L) return "";
            else return "<" + pattern + ">" + value + "</" + pattern + ">";
        }//makexml

        /// <summary>
        /// Handles types without their own overload, such as DateTime?; a null value or an empty
        /// ToString result writes nothing.
        /// </summary>
        public static string makexml(object value, string pattern)
        {
            if (value == null || string.Equals(value.ToString(), "")) return "";
            else return "<" + pattern + ">" + value.ToString() + "</" + pattern + ">";
        }//makexml

        /// <summary>
        /// The value is trimmed before writing, so whitespace-only text is dropped and surrounding
        /// spaces do not survive a round trip.
        /// </summary>
        public static string makexml(string value, string pattern)
        {
            if (value == null) return "";
            value = Strings.DoTrim(value);
            if (string.Equals(value, "")) return "";
            else return "<" + pattern + ">" + value + "</" + pattern + ">";
        }//makexml

        /// <summary>
        /// Pairs pattern[i] with values[i] in order. Null arrays or differing lengths give an empty
        /// string.
        /// </summary>
        public static string newXML(string[] pattern, string[] values)
        {
            if (pattern == null || values == null || pattern.Length != values.Length) return "";
            StringBuilder sb = new StringBuilder();
            sb.Append("");
            for (int i = 0; i < pattern.Length; i++)
            {
                sb.Append(makexml(values[i], pattern[i]));
            }
            return sb.ToString();
        }//newXML

        /// <summary>
        /// When both tags are found, the whole element is replaced; the tail starts at eindex plus
        /// the pattern length plus 3, which skips "&lt;/" and "&gt;". For
        /// "&lt;a&gt;x&lt;/a&gt;&lt;b&gt;1&lt;/b&gt;" with pattern "b" and true, index is 8, eindex
        /// is 12 and the tail starts at 16, so the text is unchanged. With false the element is
        /// removed, because makexml writes nothing.
        /// </summary>
        public static string updateXML(string xml, string pattern, bool value)
        {
            if (xml == null) return makexml(value, pattern);
            int index = xml.IndexOf("<" + pattern + ">");

            if (index == -1) // add to the end of the xml string
                return xml + makexml(value, pattern);

            int eindex = xml.IndexOf("</" + pattern + ">");

            // The tail is kept from index plus the pattern length plus 2, which drops the
            // unmatched opening tag; the new element is then appended.
            if (eindex == -1) // mal formed xml but indext was found return the xml with the new entry at the end with the comment
                return Strings.DoSubString(xml, 0, index) + Strings.DoSubString(xml, index + 2 + Strings.DoLength(pattern))
                       + makexml(value, pattern);

            return Strings.DoSubString(xml, 0, index) + makexml(value, pattern)
                + Strings.DoSubString(xml, eindex + 3 + Strings.DoLength(pattern));
        }//updateXML

        /// <summary>
        /// Same steps as the bool overload, but a blank or whitespace-only value writes nothing and
        /// so deletes the element.
        /// </summary>
        public static string updateXML(string xml, string pattern, string value)
        {
            if (xml == null) return makexml(value, pattern);
            int index = xml.IndexOf("<" + pattern + ">");

            if (index == -1) // add to the end of the xml string
                return xml + makexml(value, pattern);

            int eindex = xml.IndexOf("</" + pattern + ">");

            if (eindex == -1) // mal formed xml but indext was found return the xml with the new entry at the end with the comment
                return Strings.DoSubString(xml, 0, index) + Strings.DoSubString(xml, index + 2 + Strings.DoLength(pattern))
                       + makexml(value, pattern);

            return Strings.DoSubString(xml, 0, index) + makexml(value, pattern) 
                + Strings.DoSubString(xml, eindex + 3 + Strings.DoLength(pattern));
        }//updateXML

        #endregion xml functions to create and parse components

    }//CNIcomponent
}
