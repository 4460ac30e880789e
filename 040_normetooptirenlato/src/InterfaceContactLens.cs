/*
 * Carries one contact lens record: a nullable numeric id plus name, manufacturer, series and brand
 * strings.
 */
namespace normeto.opti.renlato
{
    public class InterfaceContactLens : WebBase
    {
        public int? contactLensId;
        public string contactLensName;
        public string contactLensManufacturer;
        public string contactLensSeries;
        public string contactLensBrand;
    }
}
