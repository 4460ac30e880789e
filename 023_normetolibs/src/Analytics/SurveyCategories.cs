namespace normeto.libs.Analytics
{
    /// <summary>
    /// Survey categories and their subcategories; both are stored by number with each survey
    /// answer.
    /// </summary>
    public class SurveyCategories
    {
        public enum Category
        {
            MIPS_Attestation,
            Immunization_Registries,
            GarteLix_API,
        }

        public enum MIPS_Attestation_SubCategory
        {
            None,
            IsAttesting,
            ReasonForAttestation,
        }

        public enum Immunization_Registries_SubCategory
        {
            None,
            Are_Immunization_Registries_Connected,
            Number_Immunization_Registries_Connected,
        }

        public enum GarteLix_API_SubCategory
        {
            None,
            Are_3rd_Parties_Connected,
            Number_3rd_Parties_Connected,
        }
    }
}
