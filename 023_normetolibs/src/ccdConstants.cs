namespace normeto.libs
{
    /// <summary>
    /// Fixed values the CDA documents share: the data-retrieval names that PatientWithInfo loads,
    /// the CDA typeId root and the code systems.
    /// </summary>
    public static class ccdConstants
    {
        public const string PATIENT = "Patient";
        public const string MEDCOMPS_ALL = "MedComp-All";
        public const string MEDCOMPS_RACE = "MedComp-Race";
        public const string MEDCOMPS_ETHNICITY = "MedComp-Ethnicity";
        public const string MEDCOMPS_DIAGSANDPROBLEMS = "MedComp-DiagsAndProblems";
        public const string MEDICATIONS_ALL = "Medications-All";

        public const string BASE_TYPEID = "2.16.840.1.113883.1.3";
        public const string OBSERVATION_CLASSCODE = "OBS";

        public const string LOINC = "LOINC";
        public const string LOINC_OID = "2.16.840.1.113883.6.1";
        public const string SNOMED_OID_CODING_SYSTEM = "2.16.840.1.113883.6.96";

        // Column headings of the problem tables in the narrative blocks.
        public const string ICD9_CODE = "ICD9 Code";
        public const string SNOMED_CODE = "SNOMED Code";
        public const string PATIENT_PROBLEM = "Patient Problem";
        public const string STATUS = "Status";
        public const string DATE_DIAGNOSED = "Date Diagnosed";
    }
}
