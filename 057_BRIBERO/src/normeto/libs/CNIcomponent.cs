using System;
using System.Text;
using System.Globalization;
using VelteRix;
using normeto.opti.utilities;
using System.Web;
using BRIBERO;

namespace normeto.libs {
	/// <summary>
    /// Warning this is an intensive operation that always creates a StringBuilder, it never persists it...
	/// </summary>
    [Serializable]
	public class CNIcomponent {

		public CNIcomponent() {

		}

        public static int? getFidFromPattern(string pattern)
        {
            if (String.IsNullOrEmpty(pattern)) return null;
            bool isIdExist = false;
            StringBuilder _fidSB = new StringBuilder();

            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i].Equals('-'))//minus
                {
                    if (i > 0)
                    {
                        break;
                    }
                    else
                    {
                        _fidSB.Append("-");
                        continue;
                    }
                }
                if (char.IsDigit(pattern[i]))
                {
                    isIdExist = true;
                    _fidSB.Append(pattern[i]);
                }
                else
                {
                    break;
                }
            }
            if(!isIdExist)
                return null;

            var fid = 0;
            if (!int.TryParse(_fidSB.ToString(), out fid))
                return null;

            return fid;
        }

        /// <summary>
        /// Gets the bool from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static bool getBoolFromXML(string xml, string pattern) {
            string val = getStrFromXML(xml, pattern);
            if (val == null || string.Equals(val, string.Empty) || string.Equals(val, "0") )
                return false;

            return true;
        }


        public static bool? getBoolNullableFromXml(string xml, string pattern) {
            string val = getStrFromXML(xml, pattern);

            if (val == null || string.Equals(val, string.Empty) )
                return null;

            if (string.Equals(val, "0"))
                return false;

            return true;
        }

		public static string removeXML(string xml, string pattern) {

            if (xml == null || xml.Equals(string.Empty))
				return string.Empty;

            int sPos = xml.IndexOf("<" + pattern + ">");
			if(sPos == -1)
				return xml;

            int ePos = xml.IndexOf("</" + pattern + ">", sPos + 1);
			if(ePos == -1)
				return xml;

			string val = xml.Substring(0, sPos) + xml.Substring(ePos + pattern.Length + 3);
			val = System.Web.HttpUtility.HtmlDecode(val);
			return val;
		}

        /// <summary>
        /// Gets the char from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static char getCharFromXML(string xml, string pattern) {
            string val = getStrFromXML(xml, pattern);
            
            if (val == null || string.Equals(val, string.Empty) )
                return ' ';

            return (char)val[0];
        }

        /// <summary>
        /// Gets the date from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static DateTime? getDateFromXML(string xml, string pattern) 
        {
            return getDateFromXML(xml, pattern, null);
        }
        public static DateTime? getDateFromXML(string xml, string pattern, string dateFormat){
            try {
                string val = getStrFromXML(xml, pattern);
                if (val == null || string.Equals(val, string.Empty) || string.Equals(val, "/  /"))
                    return null;

                if (string.IsNullOrEmpty(dateFormat))
                {
                    return CDate.valueOf(val);
                }
                else {
                    return DateTime.ParseExact(val, dateFormat, CultureInfo.InvariantCulture);
                }
            } catch(Exception) {
                return null;
            }
        }
        
        /// <summary>
        /// Gets the float from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static float getFloatFromXML(string xml, string pattern){
            bool success = false;
            return getFloatFromXML(xml, pattern, out success);
        }

        /// <summary>
        /// Gets the float from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="success">The success.</param>
        /// <returns></returns>
        public static float getFloatFromXML(string xml, string pattern, out bool success) {
            success = false;
            string val = getStrFromXML(xml, pattern);
            if (val == null || string.Equals(val, string.Empty) )
                return 0;

            float v ;
            success = float.TryParse (val, NumberStyles.Any, CultureInfo.CurrentCulture, out v );
            return v;
        }

        /// <summary>
        /// Gets the decimal from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static decimal? getDecimalFromXML(string xml, string pattern)
        {
            bool success=false;
            decimal value = getDecimalFromXML(xml, pattern, out success);
            if (success)
                return value;

            return null;

        }
        
        /// <summary>
        /// Gets the decimal from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="success">The success.</param>
        /// <returns></returns>
        public static decimal getDecimalFromXML(string xml, string pattern, out bool success)
        {
            success = false;
            string val = getStrFromXML(xml, pattern);
            if (val == null || string.Equals(val, string.Empty))
                return 0;

            decimal v;
            success = decimal.TryParse(val, NumberStyles.Any, CultureInfo.CurrentCulture, out v);
            return v;
        }

        /// <summary>
        /// Gets the int from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static int? getIntNullableFromXml(string xml, string pattern) 
        {
            string val = getStrFromXML(xml, pattern);
            if (val == null || string.Equals(val, ""))
                return null;

            int v;
            bool pass = int.TryParse(val, NumberStyles.Any, CultureInfo.CurrentCulture, out v);
            if (pass)
                return v;

            return null;
        }

        /// <summary>
        /// Gets the int from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static int getIntFromXML(string xml, string pattern) {
            string val = getStrFromXML(xml, pattern);
            if (val == null || string.Equals(val, string.Empty) )
                return 0;

            int outValue=0;
            int.TryParse(val, NumberStyles.Any, CultureInfo.CurrentCulture, out outValue);
            return outValue;
        }
        public static long? getLongNullableFromXml(string xml, string pattern) 
        {
            string val = getStrFromXML(xml, pattern);
            if (val == null || string.Equals(val, ""))
                return null;

            long v;
            bool pass = long.TryParse(val, NumberStyles.Any, CultureInfo.CurrentCulture, out v);
            if (pass)
                return v;

            return null;
        }
        /// <summary>
        /// Gets the int from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static long getLongFromXML(string xml, string pattern) {
            string val = getStrFromXML(xml, pattern);
            if (val == null || string.Equals(val, string.Empty))
                return 0;

            long outValue=0;
            long.TryParse(val, NumberStyles.Any, CultureInfo.CurrentCulture, out outValue);
            return outValue;
        }

        public static long getMoneyFromXML(string xml, string pattern) {
            string val = getStrFromXML(xml, pattern);
            if (val == null || string.Equals(val, string.Empty))
                return 0;

            return VelteRix.BasicUtilities.getMoneyValue(val);
        }

        /// <summary>
        /// Gets the string from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string getStrFromXML(string xml, string pattern) {
            return getStrFromXML(xml, pattern, false);
        }

        public static string getLastStrFromXML(string xml, string pattern) {
            return BRIBERO.Utilities.getLastStrFromXML(xml, pattern);
        }

        public static string getStrFromXML(string xml, string pattern, bool dontReturnNull) {
            string val = BRIBERO.Utilities.getStrFromXML(xml, pattern);

            if (dontReturnNull && val == null)
                val = string.Empty;

            return val;
        }

        public static DateTime? getDateTimeFromXML(string xml, string pattern) {
            return getTimeFromXML(xml, pattern);
        }

        public static DateTime? getTimeFromXML(string xml, string pattern) {
            return getTimeFromXML(xml, pattern, new string[] { "yyyy-MM-dd HH:mm:ss" });
        }
        
        public static DateTime? getTimeFromXML(string xml, string pattern, string[] formats) {
            try {
                string val = getStrFromXML(xml, pattern);
                if (string.IsNullOrEmpty(val)) {
                    return null;
                }
                DateTime dt;
                if (DateTime.TryParseExact(val, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    return dt;
            } catch (Exception ex) {
                normeto.opti.utilities.Logger.Write("NORMETOComponent:getTimeFromXML() Failed to parse DateTime (" + formats.ToString() + ") xml - ERROR: " + ex.Message);
            }

            try {
                string val = getStrFromXML(xml, pattern);

                if (string.IsNullOrEmpty(val))
                {
                    return null;
                }
                string[] time = (val).Split(new char[1] { ':' });
                var dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt32(time[0]), Convert.ToInt32(time[1]), Convert.ToInt32(time[2]));
                return dt;
            } catch (Exception) {
                return null;
            }
        }


        public static string makexml(bool value, string pattern) {
            return BRIBERO.Utilities.makexml(value, pattern);
        }


        public static string makexml(bool? value, string pattern) {
            if (value.HasValue)
                return makexml(value.Value, pattern);

            return "";
        }

        /// <summary>
        /// Makes the XML string with the specified value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string makexml(char value, string pattern) {
            return new StringBuilder().Append('<').Append(pattern).Append('>').Append(value.ToString()).Append("</")
                .Append(pattern).Append('>').ToString();
        }

        /// <summary>
        /// Makes the XML string with the specified value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string makexml(double value, string pattern) {
            if (value == (double)0)
                return string.Empty;

            return new StringBuilder().Append('<').Append(pattern).Append('>').Append(value).Append("</").Append(pattern)
                .Append('>').ToString();
        }

        /// <summary>
        /// Makes the XML string with the specified value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string makexml(long value, string pattern) {
            return BRIBERO.Utilities.makexml(value, pattern);
        }
        
        /// <summary>
        /// Makes the XML string with the specified value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string makexml(DateTime? value, string pattern) {
            if (value == null || !value.HasValue)
                return "";

            return new StringBuilder().Append('<').Append(pattern).Append('>').Append(value.Value.ToString("yyyy-MM-dd"))
                .Append("</").Append(pattern).Append('>').ToString();
        }

        /// <summary>
        /// Makes the XML string with the specified value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="pattern">The pattern.</param>
        /// <returns></returns>
        public static string makexml(object value, string pattern) {
            if (value == null)
                return "";

            return makexml(value.ToString(), pattern);
        }
		
		/// <summary>
		/// Makes an XMl string element with the specified value
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="pattern">The element.</param>
		/// <returns></returns>
		public static string makexml(string value, string pattern) {
            return BRIBERO.Utilities.makexml(value, pattern);
		}
		
		/// <summary>
		/// Makes an XMl string element with the specified value. Does not html encode ie instert.aspx
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="pattern">The element.</param>
		/// <returns></returns>
        public static string makexmlIns(string value, string pattern)
        {
            if (value == null)
                return string.Empty;

            value = value.Trim();
            return new StringBuilder().Append('<').Append(pattern).Append('>').Append(value).Append("</").Append(pattern).Append('>').ToString();
        }

        /// <summary>
        /// News the XML.
        /// </summary>
        /// <param name="pattern">The pattern.</param>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public static string newXML(string[] pattern, string[] values) {
            if (!(pattern != null && values != null) || !(pattern.Length == values.Length))
                return string.Empty;

            StringBuilder rs = new StringBuilder();
            for(int i=0;i<pattern.Length;i++)
                rs.Append(makexml(values[i], pattern[i]));

            return rs.ToString();
        }
        
        /// <summary>
        /// Updates the XML value.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="dt">The dt.</param>
        /// <returns></returns>
        public static string updateXML(string xml, string pattern, DateTime? dt) {
            if(dt == null || !dt.HasValue )
                return updateXML(xml, pattern, "");

            return updateXML(xml, pattern, dt.Value.ToString("yyyy-MM-dd"));            
        }

        /// <summary>
        /// Updates the XML value.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string updateXML(string xml, string pattern, long? value) {
            if (value == null || !value.HasValue)
                return updateXML(xml, pattern, "");

            return updateXML(xml, pattern, value.Value.ToString());
        }

        /// <summary>
        /// Updates the XML value.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string updateXML(string xml, string pattern, bool value)
        {
            if (xml == null)
            {
                return makexml(value, pattern);
            }
            else
            {
                int num = xml.IndexOf(new StringBuilder().Append('<').Append(pattern).Append('>').ToString());

                if (num == -1)
                {
                    return new StringBuilder().Append(xml).Append(makexml(value, pattern)).ToString();
                }
                int num2 = xml.IndexOf(new StringBuilder().Append("</").Append(pattern).Append('>').ToString());

                if (num2 == -1)
                {
                    return new StringBuilder().Append(xml.Substring(0, num)).Append(xml.Substring(num + 2 + pattern.Length))
                        .Append(makexml(value, pattern)).ToString();
                }
                return new StringBuilder().Append(xml.Substring(0, num)).Append(makexml(value, pattern)).Append(xml.Substring(num2 + 3 + pattern.Length)).ToString();
            }
        }
        
        /// <summary>
        /// Updates the XML value.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string updateXML(string xml, string pattern, string value) {
			if (xml == null) {
				return makexml(value, pattern);
			} else {
                int num = xml.IndexOf(new StringBuilder().Append('<').Append(pattern).Append('>').ToString());
                
				if (num == -1) {
					return new StringBuilder().Append(xml).Append(makexml(value, pattern)).ToString();
				}
                int num2 = xml.IndexOf("</" + pattern + ">", num + pattern.Length);
                
				if (num2 == -1) {
					return new StringBuilder().Append(xml.Substring(0, num)).Append(xml.Substring(num + 2 + pattern.Length)).Append(makexml(value, pattern)).ToString();
				}
				return new StringBuilder().Append(xml.Substring(0, num)).Append(makexml(value, pattern)).Append(xml.Substring(num2 + 3 + pattern.Length)).ToString();
			}
		}

        /// <summary>
        /// Updates the XML value; patternAndValue holds the pattern first and the value second.
        /// </summary>
        public static string updateXML(string xml, string[] patternAndValue) {
            if (patternAndValue == null || patternAndValue.Length < 2) return xml;
            return updateXML(xml, patternAndValue[0], patternAndValue[1]);
        }

        public static string updateXMLIns(string xml, string pattern, string value)
        {
            if (xml == null)
            {
                return makexmlIns(value, pattern);
            }
            else
            {
                int num = xml.IndexOf(new StringBuilder().Append('<').Append(pattern).Append('>').ToString());

                if (num == -1)
                {
                    return new StringBuilder().Append(xml).Append(makexmlIns(value, pattern)).ToString();
                }
                int num2 = xml.IndexOf("</" + pattern + ">", num + pattern.Length);

                if (num2 == -1)
                {
                    return new StringBuilder().Append(xml.Substring(0, num)).Append(xml.Substring(num + 2 + pattern.Length)).Append(makexml(value, pattern)).ToString();
                }
                return new StringBuilder().Append(xml.Substring(0, num)).Append(makexml(value, pattern)).Append(xml.Substring(num2 + 3 + pattern.Length)).ToString();
            }
        }

        /// <summary>
        /// Returns all patterns within the xml
        /// </summary>
        /// <param name="xml">The XML.</param>
        public static string[] getPatternFromXML(string xml)
        {
            if (xml == null)
                return null;

            System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
            int sPos = xml.IndexOf("</");

            if (sPos == -1)
                return new string[0];

            int ePos = xml.IndexOf('>', sPos);

            while (sPos != -1)
            {
                try
                {
                    try
                    {
                        string value = xml.Substring(sPos + 2, ePos - sPos - 2);
                        if (value.Length == 0)
                        {
                            sPos = xml.IndexOf("</", ePos);
                            if (sPos == -1)
                            {
                                continue;
                            }
                            ePos = xml.IndexOf('>', sPos);
                            continue;
                        }
                        values.Add(value);
                    }
                    catch (System.OverflowException)
                    {
                    }

                    sPos = xml.IndexOf("</", ePos);
                    if (sPos == -1)
                    {
                        continue;
                    }
                    ePos = xml.IndexOf('>', sPos);
                }
                catch (Exception)
                {
                    break;
                }
            }
            return values.ToArray();
        }

	}
}//END namespace
