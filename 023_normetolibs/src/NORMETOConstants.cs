namespace normeto.libs
{
    /// <summary>
    /// Stored file kind numbers under their names; the numbers are Wrapper's file number
    /// constants.
    /// </summary>
    public static class NORMETOConstants
    {
        public enum FileType
        {
            DrugAllergy = Wrapper.filenumberDrugAllergy,
            DrugAllergyLog = Wrapper.filenumberDrugAllergyHistory,
        }
    }
}
