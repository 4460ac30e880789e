/*
 * Reads and writes single XML-like elements by plain string search instead of an XML parser, and
 * cleans text before it is put into such markup. The getters find an opening tag written exactly
 * as "<name>" and the nearest closing tag after it, so tags with attributes or extra whitespace
 * are not found. The makexml overloads build the same simple form and return an empty string for
 * values they treat as absent. cleanXml escapes stray angle brackets, while cleanValue
 * HTML-encodes text and strips characters that XML cannot hold.
 */
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;

namespace BRIBERO {
    public class Utilities {

        /// <summary>
        /// Set once, when the class is first initialized, from the culture of the thread that
        /// triggers it; later culture changes do not update it.
        /// </summary>
        public static bool rtl = System.Globalization.CultureInfo.CurrentCulture.TextInfo.IsRightToLeft;

        /// <summary>
        /// Gets the string from XML between the given pattern.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string getStrFromXML(string xml, string pattern ) {
            if (xml == null || string.IsNullOrEmpty(pattern))
                return null;

            // Only the first occurrence counts: for pattern "a" in "<a>5</a><a>6</a>", sPos is 0,
            // the search for "</a>" starts at 3, ePos is 4 and the result is "5".
            int sPos = xml.IndexOf(new StringBuilder().Append('<').Append(pattern).Append('>').ToString());

            if (sPos == -1)
                return null;

            // The search for the closing tag starts just past the opening tag (the pattern length
            // plus two brackets), so nested elements of the same name end at the first inner
            // closing tag.
            int ePos = xml.IndexOf(new StringBuilder().Append("</").Append(pattern).Append('>').ToString(), sPos + pattern.Length+2);

            if (sPos == -1 || ePos == -1)
                return null;

            int startPos = sPos + pattern.Length + 2;
            string value = xml.Substring(startPos, ePos - startPos);
            // Element text that is exactly the word null comes back as C# null, the same as a
            // missing element.
            if (string.Equals(value, "null"))
                return null;

            return value;
        }

        public static string getLastStrFromXML(string xml, string pattern) {
            if (xml == null || string.IsNullOrEmpty(pattern))
                return null;

            // Differs from getStrFromXML only here: the last opening tag is used, so repeated
            // elements give the final value.
            int sPos = xml.LastIndexOf(new StringBuilder().Append('<').Append(pattern).Append('>').ToString());

            if (sPos == -1)
                return null;

            int ePos = xml.IndexOf(new StringBuilder().Append("</").Append(pattern).Append('>').ToString(), sPos + pattern.Length + 2);

            if (sPos == -1 || ePos == -1)
                return null;

            int startPos = sPos + pattern.Length + 2;
            string value = xml.Substring(startPos, ePos - startPos);
            if (string.Equals(value, "null"))
                return null;

            return value;
        }


        public static string getStrFromXML_HTMLEncoded(string xml, string pattern ) {
            if (xml == null || string.IsNullOrEmpty(pattern))
                return null;

            int sPos = xml.IndexOf(new StringBuilder().Append('<').Append(pattern).Append('>').ToString());

            if (sPos == -1)
                return null;

            int ePos = xml.IndexOf(new StringBuilder().Append("</").Append(pattern).Append('>').ToString(), sPos + pattern.Length + 2);

            if (sPos == -1 || ePos == -1)
                return null;

            int startPos = sPos + pattern.Length + 2;
            string value = xml.Substring(startPos, ePos - startPos);
            // Decoding comes before the null test, so text that decodes to the word null also
            // returns null.
            value = HttpUtility.HtmlDecode(value);
            if (string.Equals(value, "null"))
                return null;

            return value;
        }

        /// <summary>
        /// Makes the XML string with the specified value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string makexml(long value, string pattern) {
            // Zero counts as absent and produces no element, so a reader sees a missing tag rather
            // than 0.
            if (value == 0 || string.IsNullOrEmpty(pattern)) {
                return "";
            }
            return new StringBuilder().Append('<').Append(pattern).Append('>').Append(value).Append("</").Append(pattern).Append('>').ToString();
        }

        /// <summary>
        /// Makes the XML string with the specified value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string makexml(bool value, string pattern)
        {
            // False is left out entirely, and true is written as the digit 1.
            if (!value)
                return "";

            return new StringBuilder().Append('<').Append(pattern).Append('>').Append(1).Append("</").Append(pattern).Append('>').ToString();
        }

        /// <summary>
        /// Makes an XMl string element with the specified value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="pattern">The element.</param>
        /// <returns></returns>
        public static string makexml(string value, string pattern) {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(pattern))
                return string.Empty;

            // Trimming happens after the emptiness check, so a whitespace-only value still gives
            // an empty element such as "<a></a>"; the value is inserted without encoding.
            value = value.Trim();
            return string.Format("<" + pattern + ">{0}</" + pattern + ">", value);
        }

        public static string cleanXml(string value) {
            return cleanXml(value, false);
        }


        public static string cleanXml(string value, bool isInternal) {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            int currentIndex = 0;
            //Look for "<"
            do {
                // Each pass finds the next '<' from currentIndex; a flagged one is replaced by
                // "&lt;", which makes the string three characters longer.
                int indexOfA = value.IndexOf("<", currentIndex);
                if (indexOfA == -1) {
                    break;
                }

                bool isNotValidXmlElement = false;

                // The flag is set from the positions of the next '<' and '>' searched from
                // currentIndex + 1, and is always set once that start reaches the end of the
                // string.
                if (currentIndex + 1 < value.Length) {
                    int c = value.IndexOf("<", currentIndex + 1);
                    int d = value.IndexOf(">", currentIndex + 1);

                    if ((c != -1 && d == -1) || c < d)
                        isNotValidXmlElement = true;
                }
                else
                    isNotValidXmlElement = true;


                if (isNotValidXmlElement) {
                    value = value.Remove(indexOfA, 1);
                    value = value.Insert(indexOfA, HttpUtility.HtmlEncode("<"));
                }

                // Resuming one past the replaced position works because "&lt;" contains no '<', so
                // an escaped bracket is never visited again.
                currentIndex = indexOfA + 1;
            } while (currentIndex < value.Length);

            currentIndex = 0;
            //Look for ">"
            do {
                // The same scan is done for '>', which is escaped to "&gt;"; the "&lt;" text added
                // by the first pass holds no '>' and so is never matched here.
                int indexOfB = value.IndexOf(">", currentIndex);
                if (indexOfB == -1) {
                    break;
                }

                bool isNotValidXmlElement = false;

                if (currentIndex + 1 < value.Length) {
                    int c = value.IndexOf(">", currentIndex + 1);

                    if ((c != -1 && indexOfB == -1) || c < indexOfB)
                        isNotValidXmlElement = true;
                }

                if (isNotValidXmlElement) {
                    value = value.Remove(indexOfB, 1);
                    value = value.Insert(indexOfB, HttpUtility.HtmlEncode(">"));
                }

                currentIndex = indexOfB + 1;
            } while (currentIndex < value.Length);

            return value;
        }
        public static string cleanValue(string value, bool removeHex) {

            // Unlike cleanXml, empty or null input gives null here.
            if (string.IsNullOrEmpty(value))
                return null;

            // Encoding runs first, so markup characters are already entities before the
            // invalid-character filter and the removals below.
            value = HttpUtility.HtmlEncode(value);

            value = removeInvalidCharacters(value);

            if (removeHex)
                value = normeto.opti.utilities.NORMETOString.RemoveHex(value);

            // Removes the literal entity text for a vertical tab if any is left after the earlier
            // steps.
            value = value.Replace(@"&#xB;", string.Empty);
            return value;
        }

        public static string removeInvalidCharacters(string value) {
            if (string.IsNullOrEmpty(value))
                return value;

            // Each char is tested on its own, and XmlConvert.IsXmlChar rejects surrogate halves,
            // so characters outside the Basic Multilingual Plane are dropped along with disallowed
            // control characters.
            var a = value.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray();
            return new string(a);
        }
    }
}
