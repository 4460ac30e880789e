/*
 * Plain data holder describing a contact lens; isSoft is nullable, so it can stay unset.
 */
namespace normeto.libs
{
    public class ExternalContactLens
    {
        public string manufacturerName;
        public string seriesName;
        public string material;
        public bool? isSoft;
    }
}
