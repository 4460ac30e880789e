namespace normeto.libs
{
    /// <summary>
    /// Field ids that the record views look up by name.
    /// </summary>
    public static class Field_View
    {
        public enum fields
        {
            /// <summary>The family history field (its picker keeps the FamilyHistory in its Tag).</summary>
            fh_celpick_browser = MedComp.FID_FAMILY_HISTORY
        }
    }
}
