// Placeholder: the measure specification XML documents (CMS*), the PQRS standard XML and the button images are not in the repository, so there is no data to put in; every text member is an empty string and every image a blank bitmap.
namespace Files1.Properties
{
    /// <summary>
    /// Every member is a static property with only a getter. No member stores anything, and none
    /// reads a file, stream or resource manager, so a value is computed on each call and no state
    /// is shared between calls.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each read builds a new 16 by 16 bitmap, so two reads give two separate objects. Callers
        /// should dispose the one they keep, since Bitmap holds a GDI+ handle.
        /// </summary>
        internal static System.Drawing.Bitmap AddFile { get { return new System.Drawing.Bitmap(16, 16); } }
        /// <summary>
        /// The string members return the same value on every call. Code that parses them gets the
        /// same input each time, whatever order they are read in.
        /// </summary>
        internal static string CMS122v10 { get { return string.Empty; } }
        internal static string CMS122v5_2 { get { return string.Empty; } }
        internal static string CMS122v6 { get { return string.Empty; } }
        internal static string CMS122v8 { get { return string.Empty; } }
        internal static string CMS122v9 { get { return string.Empty; } }
        internal static string CMS131v10 { get { return string.Empty; } }
        internal static string CMS131v2 { get { return string.Empty; } }
        internal static string CMS131v5_2 { get { return string.Empty; } }
        internal static string CMS131v6 { get { return string.Empty; } }
        internal static string CMS131v7 { get { return string.Empty; } }
        internal static string CMS131v8 { get { return string.Empty; } }
        internal static string CMS131v9 { get { return string.Empty; } }
        internal static string CMS138v10 { get { return string.Empty; } }
        internal static string CMS138v2 { get { return string.Empty; } }
        internal static string CMS138v5_3 { get { return string.Empty; } }
        internal static string CMS138v6 { get { return string.Empty; } }
        internal static string CMS138v7 { get { return string.Empty; } }
        internal static string CMS138v8 { get { return string.Empty; } }
        internal static string CMS138v9 { get { return string.Empty; } }
        internal static string CMS139v10 { get { return string.Empty; } }
        internal static string CMS139v9 { get { return string.Empty; } }
        internal static string CMS142v10 { get { return string.Empty; } }
        internal static string CMS142v2 { get { return string.Empty; } }
        internal static string CMS142v5_3 { get { return string.Empty; } }
        internal static string CMS142v6 { get { return string.Empty; } }
        internal static string CMS142v7 { get { return string.Empty; } }
        internal static string CMS142v8 { get { return string.Empty; } }
        internal static string CMS142v9 { get { return string.Empty; } }
        internal static string CMS143v10 { get { return string.Empty; } }
        internal static string CMS143v2 { get { return string.Empty; } }
        internal static string CMS143v5_2 { get { return string.Empty; } }
        internal static string CMS143v6 { get { return string.Empty; } }
        internal static string CMS143v7 { get { return string.Empty; } }
        internal static string CMS143v8 { get { return string.Empty; } }
        internal static string CMS143v9 { get { return string.Empty; } }
        internal static string CMS147v10 { get { return string.Empty; } }
        internal static string CMS147v11 { get { return string.Empty; } }
        internal static string CMS155v2 { get { return string.Empty; } }
        internal static string CMS155v5_3 { get { return string.Empty; } }
        internal static string CMS156v10 { get { return string.Empty; } }
        internal static string CMS156v9 { get { return string.Empty; } }
        internal static string CMS165v10 { get { return string.Empty; } }
        internal static string CMS165v2 { get { return string.Empty; } }
        internal static string CMS165v5_2 { get { return string.Empty; } }
        internal static string CMS165v6 { get { return string.Empty; } }
        internal static string CMS165v8 { get { return string.Empty; } }
        internal static string CMS167v2 { get { return string.Empty; } }
        internal static string CMS167v5_2 { get { return string.Empty; } }
        internal static string CMS167v6 { get { return string.Empty; } }
        internal static string CMS22v10 { get { return string.Empty; } }
        internal static string CMS22v9 { get { return string.Empty; } }
        internal static string CMS2v10 { get { return string.Empty; } }
        internal static string CMS2v11 { get { return string.Empty; } }
        internal static string CMS50v10 { get { return string.Empty; } }
        internal static string CMS50v2 { get { return string.Empty; } }
        internal static string CMS50v5_2 { get { return string.Empty; } }
        internal static string CMS50v6 { get { return string.Empty; } }
        internal static string CMS50v7 { get { return string.Empty; } }
        internal static string CMS50v8 { get { return string.Empty; } }
        internal static string CMS50v9 { get { return string.Empty; } }
        internal static string CMS68v10 { get { return string.Empty; } }
        internal static string CMS68v11 { get { return string.Empty; } }
        internal static string CMS68v3 { get { return string.Empty; } }
        internal static string CMS68v6_2 { get { return string.Empty; } }
        internal static string CMS68v7 { get { return string.Empty; } }
        internal static string CMS68v8 { get { return string.Empty; } }
        internal static string CMS68v9 { get { return string.Empty; } }
        internal static string CMS69v10 { get { return string.Empty; } }
        internal static string CMS69v2 { get { return string.Empty; } }
        internal static string CMS69v5_2 { get { return string.Empty; } }
        internal static string CMS69v9 { get { return string.Empty; } }
        /// <summary>
        /// Like AddFile, every read returns a new bitmap object. Comparing two reads by reference
        /// is always false, and each one is owned by its caller.
        /// </summary>
        internal static System.Drawing.Bitmap FullSizeArrow { get { return new System.Drawing.Bitmap(16, 16); } }
        internal static System.Drawing.Bitmap MinSizeArrow3 { get { return new System.Drawing.Bitmap(16, 16); } }
        /// <summary>
        /// This getter, like the string members named with a version suffix, does no work beyond
        /// returning its value. It can be called as often as needed without cost.
        /// </summary>
        internal static string PqrsStandardXml { get { return string.Empty; } }
        /// <summary>
        /// A new 16 by 16 bitmap is returned on each read; keep one instance rather than reading it
        /// repeatedly in a paint loop.
        /// </summary>
        internal static System.Drawing.Bitmap refresh { get { return new System.Drawing.Bitmap(16, 16); } }
        internal static System.Drawing.Bitmap resize { get { return new System.Drawing.Bitmap(16, 16); } }
        /// <summary>
        /// These members come after the image members rather than in name order. They behave
        /// exactly like the string members above.
        /// </summary>
        internal static string CMS122v7 { get { return string.Empty; } }
        internal static string CMS155v10 { get { return string.Empty; } }
        internal static string CMS165v7 { get { return string.Empty; } }
        internal static string CMS165v9 { get { return string.Empty; } }
    }
}
