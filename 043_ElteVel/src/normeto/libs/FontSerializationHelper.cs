using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace normeto.libs
{
    [System.ComponentModel.TypeConverter(typeof(System.Drawing.FontConverter))]
    public class FontSerializationHelper
    {

        /// <summary>
        /// Sometimes font defintions get kind of messy. We were having
        /// problems with font definition where we wanted quotation
        /// marks, so that we could show the test results for an optometric test
        /// in a report. We were storing the font in the property section and 
        /// were breaking the deserialization beacause of the quotation marks.
        /// 
        /// This method deserializes a class of form FontFamil,FontSize,FontStype (R, B, BI,
        /// BUI, I, etc) into a System.Drawing.Font object.
        /// </summary>
        /// <param name="value">String representing a seialized form of a font object.</param>
        /// <returns>Seraizlied Font Object</returns>
        public static Font Deserialize(string value)
        {
            try
            {
                // Format is Name,Size[,Style], for example "Arial,12,BI". The name may hold only
                // letters, digits, underscores and spaces, so a name with a hyphen does not parse.
                Match match = Regex.Match(value, @"^(?<Font>[\w ]+),(?<Size>(\d+(\.\d+)?))(,(?<Style>(R|[BIU]{1,3})))?$", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                if (match.Success)
                {
                    if (match.Groups.Count < 4 || match.Groups[3].Value == "R")
                    {
                        return new Font(match.Groups["Font"].Value, float.Parse(match.Groups["Size"].Value));
                    }
                    else
                    {
                        // FontStyle flags are Bold = 1, Italic = 2 and Underline = 4, so "BI"
                        // gives 3.
                        FontStyle fs = (FontStyle)((match.Groups[3].Value.IndexOf("B") >= 0 ? 1 : 0) |
                                            (match.Groups[3].Value.IndexOf("I") >= 0 ? 2 : 0) |
                                            (match.Groups[3].Value.IndexOf("U") >= 0 ? 4 : 0));
                        return new Font(match.Groups["Font"].Value, float.Parse(match.Groups["Size"].Value), fs);
                    }
                }
                // Every failure is swallowed and null is returned, including a null value and this
                // format error.
                throw new FormatException("Value is not properly formatted.");
            } catch (Exception) { }

            return null;
        }

        public static string Serialize(Font value)
        {
            try
            {
                // Example: Arial at 12 in bold italic becomes "Arial,12,BI", and regular becomes
                // "Arial,12,R".
                var serialized = value.Name + "," + value.Size + ",";
                if (value.Style == System.Drawing.FontStyle.Regular)
                {
                    serialized += "R";
                }
                else
                {
                    if (value.Bold) serialized += "B";
                    if (value.Italic) serialized += "I";
                    if (value.Underline) serialized += "U";
                }
                return serialized;
            } catch (Exception) { }
            // Null on any failure, for example a null font.
            return null;
        }
    }
}
