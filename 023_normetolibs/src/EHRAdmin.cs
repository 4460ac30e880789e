namespace normeto.libs
{
    /// <summary>
    /// EHR record kinds as clinical reconciliation names them.
    /// </summary>
    public static class EHRAdmin
    {
        /// <summary>
        /// The stored file kind numbers (Wrapper's file number constants) of the internal records and of the
        /// external (imported) ones that reconciliation consolidates into them.
        /// </summary>
        public enum FILE_TYPE
        {
            /// <summary>Orders (BasicOrder); medication orders are one kind of them.</summary>
            ORDER = Wrapper.filenumberOrder,
            /// <summary>Medications kept in the chart, where reconciled medications are saved.</summary>
            ORDER_RECON_EXTERNAL = Wrapper.filenumberMedicationHistory,
            ALLERGY = Wrapper.filenumberDrugAllergy,
            PROBLEM_CONSOLIDATION = Wrapper.filenumberProblemExternal,
            ORDER_CONSOLIDATION = Wrapper.filenumberMedicationExternal,
            ALLERGY_CONSOLIDATION = Wrapper.filenumberDrugAllergyExternal,
            PROBLEM = Wrapper.filenumberProblem
        }
    }
}
