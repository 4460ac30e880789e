/*
 * Pairs a validity flag with error content; PatientValidator stores newline-separated messages in
 * it.
 */
namespace normeto.libs
{
    public class PatientValidationResult
    {
        public bool IsValid;
        public object ErrorContent;
        public PatientValidationResult(bool isValid, object errorContent)
        {
            IsValid = isValid;
            ErrorContent = errorContent;
        }
    }
}
