namespace normeto.libs
{
    /// <summary>The fixed values the data export names.</summary>
    public static class NormetoEncrypt
    {
        public static class MU2
        {
            /// <summary>The description of the scheduled C-CDA export task (CCD_ExportScheduler.createTask).</summary>
            public const string CCD_EXPORT_GUID = "e7bbddd1-6c41-4110-adbb-6d351a122050";
        }
    }
}
