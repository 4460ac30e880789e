namespace Insight3
{
    /// <summary>
    /// The frame editor's equation helper, shared by the records page's calculated fields.
    /// </summary>
    public static class invPage_edit_frame
    {
        /// <summary>
        /// Makes a calculation ready to be worked out as one database expression: drops a
        /// leading "=", spaces at the ends and the typographic minus and multiply signs. Gives ""
        /// when the text is empty or is not one expression (a statement separator, a quote or a
        /// comment in it).
        /// </summary>
        public static string fixEquation(string equation)
        {
            if (equation == null) return "";
            string e = equation.Trim();
            if (e.StartsWith("=")) e = e.Substring(1).Trim();
            e = e.Replace('\u2212', '-').Replace('\u00D7', '*').Replace('\u00F7', '/');
            if (e.Length == 0 || e.Contains(";") || e.Contains("'") || e.Contains("\"") || e.Contains("--") || e.Contains("#") || e.Contains("/*"))
                return "";
            return e;
        }
    }
}
