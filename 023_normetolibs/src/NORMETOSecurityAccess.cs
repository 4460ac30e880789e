namespace normeto.libs
{
    /// <summary>
    /// The company security levels that NORMETOAdmin.getSecurityAccess returns (company.security).
    /// </summary>
    public static class NORMETOSecurityAccess
    {
        /// <summary>Level 0: no log-in; every user works with the regular employee's rights.</summary>
        public const int noAccess = 0;
    }
}
