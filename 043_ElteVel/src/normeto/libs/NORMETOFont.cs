using System;
using System.Drawing;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// This class combines our NORMETOFontFamily and NORMETOFontstyle into one 
    /// usable data structure. This was used to create a more binary-type
    /// object that would be easyer to store within our progress report writer
    /// because the previous set up was making things more complicated for
    /// the class implementations in ProrgessReportWriter.
    /// </summary>
    public class NORMETOFont
    {

        /// <summary>
        /// Public fields so XmlSerializer writes them. The family is stored by its name only.
        /// </summary>
        public NORMETOFontFamily fontFamilyWrap;
        public NORMETOFontStyle fontStyleWrap;
        public int size;

        /// <summary>
        /// Parameterless constructor lets XmlSerializer build instances. Size stays 0 here, so
        /// getFont returns null until a size is set.
        /// </summary>
        public NORMETOFont()
        {

        }

        public NORMETOFont(NORMETOFontFamily fontFamilyWrap, NORMETOFontStyle fontStyleWrap, int size)
            : this()
        {
            this.fontFamilyWrap = fontFamilyWrap;
            this.fontStyleWrap = fontStyleWrap;
            // A size of zero or less falls back to 10.
            if (size > 0) this.size = size;
            else this.size = 10;
        }

        /// <summary>
        /// Static method that returns a system font based off of our NORMETO
        /// wrapped objects. If we were unable to produce that font, send back null.
        /// </summary>
        /// <param name="normetoFont">Our wrapped font objected that we are reading.</param>
        /// <returns>Associated system font.</returns>
        public static Font getFont(NORMETOFont normetoFont)
        {
            if (normetoFont == null) return null;
            // Any missing part, or a size below 1, gives null rather than an exception, so callers
            // must check the result.
            if (normetoFont.fontFamilyWrap == null || normetoFont.fontStyleWrap == null || normetoFont.size < 1) return null;
            if (String.IsNullOrEmpty(normetoFont.fontFamilyWrap.fontFamilyName)) return null;
            // Size is in pixels, not points, so a size of 10 gives a 10-pixel font.
            return new Font(normetoFont.fontFamilyWrap.fontFamilyName, normetoFont.size, normetoFont.fontStyleWrap.fontStyle, GraphicsUnit.Pixel);
        }
        
    }
}
