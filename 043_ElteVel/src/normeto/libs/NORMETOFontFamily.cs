/*
 * Wraps a System.Drawing.FontFamily so it can be stored by XML serialization. Only the family name
 * field is written, while the live FontFamily object is ignored. Setting the FontFamily property
 * keeps that name in step, equality compares names, and a static helper wraps every font family
 * installed on the machine. NORMETOFont later builds a Font from the name alone.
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
    public class NORMETOFontFamily
    {

        /// <summary>
        /// This is the serialized name. After XML deserialization it is the only populated member,
        /// since the ignored FontFamily object stays null.
        /// </summary>
        public String fontFamilyName;
        [XmlIgnore]
        private FontFamily fontFamily;

        [XmlIgnore]
        public FontFamily FontFamily
        {
            get { return fontFamily; }
            set
            {
                fontFamily = value;
                // The name is cleared first so that assigning null, or a family with an empty
                // name, leaves no stale name from an earlier family.
                fontFamilyName = null;
                if(fontFamily != null)
                {
                    if (!String.IsNullOrEmpty(fontFamily.Name)) fontFamilyName = fontFamily.Name;
                }
            }
        }

        public NORMETOFontFamily()
        {

        }

        public NORMETOFontFamily(FontFamily fontFamily)
            : this()
        {
            FontFamily = fontFamily;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is NORMETOFontFamily)) return false;
            return Equals((NORMETOFontFamily)obj);
        }

        public bool Equals(NORMETOFontFamily other)
        {
            // A wrapper with no name never equals another wrapper, so two unnamed wrappers compare
            // as unequal.
            if (other == null || other.fontFamilyName == null) return false;
            if (!String.Equals(this.fontFamilyName, other.fontFamilyName)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            if(String.IsNullOrEmpty(fontFamilyName)) return "Unknown";
            return fontFamilyName;
        }

        /// <summary>
        /// Static method to retrieve all the fonts a certain computer has 
        /// installed,
        /// </summary>
        /// <returns>NORMETOFontFamily representing all fonts that computer has installed.</returns>
        public static List<NORMETOFontFamily> getFontFamilyWrapperList()
        {
            InstalledFontCollection ifc = new InstalledFontCollection();
            FontFamily[] ffs = ifc.Families;
            if (!NORMETOArray.NotNullOrEmpty(ffs)) return null;
            List<NORMETOFontFamily> temp = new List<NORMETOFontFamily>();
            // Each family goes through the constructor, so the property setter fills
            // fontFamilyName.
            foreach (FontFamily ff in ffs) temp.Add(new NORMETOFontFamily(ff));
            if (ValneVo.NotNullOrEmpty<NORMETOFontFamily>(temp)) return temp;
            return null;
        }

    }
}
