namespace normeto.libs.AuditLog
{
    /// <summary>
    /// The names of the tables that audit entries name.
    /// </summary>
    public static class tablenames
    {
        public const string patients = "patients";
        public const string mcs = "mcs";
    }
}
