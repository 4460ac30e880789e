namespace normeto.opti.utilities
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// E-mail address helpers.
    /// </summary>
    public static class NORMETOEmail
    {
        private static readonly Regex emailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        /// <summary>
        /// True for one address of the form name@domain.tld; null, empty or anything else gives
        /// false.
        /// </summary>
        public static bool testEmailAddressIsValid(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;
            return emailRegex.IsMatch(email.Trim());
        }
    }
}
