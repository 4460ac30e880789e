/*
 * Pairs one diagnosis code string with its text description.
 */
namespace normeto.opti.renlato
{
    public class InterfaceDiagnosisCode : WebBase
    {
        public string diagnosisCode;
        public string description;
    }
}
