/*
 * Wraps a FontStyle value in a class with a public field, so it can be serialized and offered as a
 * list of choices. Equality compares the enum value, and a static helper builds wrappers for the
 * five individual styles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using normeto.opti.utilities;
using System.Xml.Serialization;

namespace normeto.libs
{

    /// <summary>
    /// Wrapper class for winforms objects that also included definitions 
    /// we need for serialization of such objects.
    /// </summary>
    public class NORMETOFontStyle
    {

        /// <summary>
        /// This is a flag value. The parameterless constructor leaves it at 0, which is
        /// FontStyle.Regular.
        /// </summary>
        public FontStyle fontStyle;

        public NORMETOFontStyle()
        {

        }

        public NORMETOFontStyle(FontStyle fontStyle)
            : this()
        {
            this.fontStyle = fontStyle;
        }

        public override string ToString()
        {
            return fontStyle.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is NORMETOFontStyle)) return false;
            return Equals((NORMETOFontStyle)obj);
        }

        public bool Equals(NORMETOFontStyle other)
        {
            if (other == null) return false;
            // The whole flag value is compared, so Bold|Italic does not equal Bold.
            if (!this.fontStyle.Equals(other.fontStyle)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static List<NORMETOFontStyle> getFontStyleWrapperList()
        {
            // Only single styles are listed, in this order. Combinations such as Bold|Italic are
            // not offered.
            List<FontStyle> ffs = new List<FontStyle>(new FontStyle[5] { FontStyle.Bold, FontStyle.Italic, FontStyle.Regular, FontStyle.Strikeout, FontStyle.Underline });
            List<NORMETOFontStyle> temp = new List<NORMETOFontStyle>();
            foreach (FontStyle fs in ffs) temp.Add(new NORMETOFontStyle(fs));
            if (ValneVo.NotNullOrEmpty<NORMETOFontStyle>(temp)) return temp;
            return null;
        }

    }
}
