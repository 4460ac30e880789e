// Placeholder: the value-set text resources (CSV) are not in the repository, so there is no data to put in; every member is an empty string.
namespace AwsConsoleApp1.Properties
{
    internal class Resources
    {
        internal static string CurrentMedsDocumentEncounter { get { return string.Empty; } }
        internal static string CurrentMedsDocumented { get { return string.Empty; } }
        internal static string CurrentMedsNotDocumented { get { return string.Empty; } }
        internal static string DiagnosisDiabeticRetinopathy { get { return string.Empty; } }
        internal static string DiagnosisForDiabetes { get { return string.Empty; } }
        internal static string DiagnosisGlaucoma { get { return string.Empty; } }
        internal static string DilatedExamEncounter { get { return string.Empty; } }
        internal static string DilatedExamNotPerformed { get { return string.Empty; } }
        internal static string DilatedExamPerformed { get { return string.Empty; } }
        internal static string EyeExamEncounter { get { return string.Empty; } }
        internal static string EyeExamNotPerformed { get { return string.Empty; } }
        internal static string EyeExamPerformed { get { return string.Empty; } }
        internal static string FindingsCommunicated { get { return string.Empty; } }
        internal static string FindingsNotCommunicated { get { return string.Empty; } }
        internal static string OpticNerveEncounter { get { return string.Empty; } }
        internal static string OpticNerveEvalNotPerformed { get { return string.Empty; } }
        internal static string OpticNerveEvalPerformed { get { return string.Empty; } }
    }
}
