namespace normeto.libs
{
    /// <summary>
    /// Indices into the admin defaults (adminPage_def.page_values), as read by readPatientDefaults.
    /// </summary>
    public static class setupVars
    {
        public enum patienttab
        {
            RequiredFields = 16
        }
    }
}
