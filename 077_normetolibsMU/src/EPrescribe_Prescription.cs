/*
 * Prescription payload holding four independent flags, all set together by the constructor and
 * stored without any checks between them.
 */
namespace normeto.libs.MU
{
    public class EPrescribe_Prescription : Data
    {
        public bool controlled;
        public bool generated;
        public bool transmittedElectronically;
        public bool queriedForDrugFormulary;

        public EPrescribe_Prescription(bool controlled, bool generated, bool transmittedElectronically, bool queriedForDrugFormulary)
        {
            this.controlled = controlled;
            this.generated = generated;
            this.transmittedElectronically = transmittedElectronically;
            this.queriedForDrugFormulary = queriedForDrugFormulary;
        }
    }
}
