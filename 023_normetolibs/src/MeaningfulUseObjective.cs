using System;
using System.Collections.Generic;

namespace normeto.libs
{
	/// <summary>
	/// The Stage 1/Stage 2 objectives MeaningfulUseCalculator reports on.
	/// </summary>
	public enum Measures
	{
		CPOEforMedications,
		CPOEforMedicationsAlternate,
		DrugInteractions,
		MaintainProblemList,
		EPrescribing,
		MaintainMedicationList,
		MaintainAllergyList,
		Demographics,
		VitalSigns,
		VitalSignsAlternate,
		VitalSignsHeightWeight,
		VitalSignsBloodPressure,
		SmokingStatus,
		ClinicalDecisionSupport,
		TimelyAccessToHealthInformation,
		ProvideClinicalSummaries,
		ProtectElectronicHealthInfo,
		DrugFormulary,
		IncorporateLabTestResults,
		PatientLists,
		SendReminders,
		PatientSpecificEducationResources,
		MedicationReconciliation,
		SummaryOfCareRecordForTransferReferral,
		ImmunizationRegistries,
		SyndromicSurveillance,
		CPOEforRadiology,
		CPOEforLaboratory,
		ViewDownloadTransmit,
		SummaryOfCareElectronicallyTransmitted,
		SecureElectronicMessaging,
		ElectronicNotes,
		IncorporateImagingResults,
		FamilyHealthHistory,
		ReportCancerCases,
		ReportSpecificCases,
		ElectronicCopyOfHealthInformationOnRequest,
		ClinicalDecisionSupportExternalDataAccess
	}

	/// <summary>
	/// Compares Measures values by number, so dictionaries keyed on them do not box.
	/// </summary>
	public sealed class MeasuresComparer : IEqualityComparer<Measures>
	{
		public static readonly MeasuresComparer Instance = new MeasuresComparer();

		private MeasuresComparer() { }

		public bool Equals(Measures x, Measures y) { return x == y; }

		public int GetHashCode(Measures obj) { return (int)obj; }
	}

	/// <summary>
	/// One objective with its texts, whether it is reported as a percentage with a threshold (in
	/// percent), and the result of the last calculation (null until calculated).
	/// </summary>
	public class MeaningfulUseObjective
	{
		public Measures Measure { get; private set; }
		public string Title { get; private set; }
		public bool IsPercentage { get; private set; }
		public int Threshold { get; private set; }
		public bool AllowDuplicatePatients { get; private set; }
		public MeasureResult Result { get; set; }

		private readonly string description;
		private readonly string exclusion;
		private readonly string help;

		public MeaningfulUseObjective(Measures measure, string title, string description, string exclusion, string help, bool isPercentage, int threshold, bool allowDuplicatePatients = false)
		{
			Measure = measure;
			Title = title;
			this.description = description;
			this.exclusion = exclusion;
			this.help = help;
			IsPercentage = isPercentage;
			Threshold = threshold;
			AllowDuplicatePatients = allowDuplicatePatients;
		}

		/// <summary>
		/// The description, the exclusion and the note on where the program records the data, each
		/// left out when empty, separated by a blank line.
		/// </summary>
		public string HelpDescription
		{
			get
			{
				List<string> parts = new List<string>();
				if (!string.IsNullOrEmpty(description)) parts.Add(description);
				if (!string.IsNullOrEmpty(exclusion)) parts.Add("Exclusion: " + exclusion);
				if (!string.IsNullOrEmpty(help)) parts.Add(help);
				return string.Join(Environment.NewLine + Environment.NewLine, parts);
			}
		}
	}
}
