namespace normeto.libs
{
    /// <summary>
    /// Numbers of the med comp fields the online-scheduling sync reads; a field's key is its
    /// number followed by "r" (the customer language is "45r").
    /// </summary>
    public static class MedCompValues
    {
        public enum MedInfo
        {
            CustomerLanguage = 45
        }
    }
}
