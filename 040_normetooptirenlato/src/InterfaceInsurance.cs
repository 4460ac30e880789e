/*
 * Carries one insurance plan as a nullable number and a name.
 */
namespace normeto.opti.renlato
{
    public class InterfaceInsurance : WebBase
    {
        public int? planNumber;
        public string planName;
    }
}
