namespace normeto.libs
{
	/// <summary>
	/// The kind of event a row of mu_measures records. The number of the member is what the type
	/// column stores, so new members go at the end.
	/// </summary>
	public enum MeaningfulUseFieldType
	{
		ClinicalSummaryGenerated,
		ElectronicAccess,
		CCRGenerated,
		PatientSpecificResources,
		PatientReminders,
		RecordsProvidedToAnotherProvider,
		CommCenterTransCareMessage,
		PATIENT_VISIT_CENTER
	}
}
