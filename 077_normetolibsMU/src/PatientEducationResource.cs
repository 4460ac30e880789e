/*
 * Education-resource payload holding two flags that the constructor sets together and nothing else
 * changes.
 */
namespace normeto.libs.MU
{
    public class PatientEducationResource : Data
    {
        public bool identifiedByProvider;
        public bool providedElectronicAccessToPatient;

        public PatientEducationResource(bool identifiedByProvider, bool providedElectronicAccessToPatient)
        {
            this.identifiedByProvider = identifiedByProvider;
            this.providedElectronicAccessToPatient = providedElectronicAccessToPatient;
        }
    }
}
