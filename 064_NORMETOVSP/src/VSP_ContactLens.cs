/*
 * Contact lens catalog entries held as plain code/name and code/description pairs. They do not
 * derive from VSP_Catalog_Item, so they have no getIDCode or display override.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace NORMETO.VSP
{
    // INTEGRATION :  API.Services.Catalogs.ContactLenses.ContactLensManufacturer
    public class VSP_ContactLens_Manufacturer
    {
        public string code;
        public string name;
    }

    // INTEGRATION :  API.Services.Catalogs.ContactLenses.ContactLensOption
    public class VSP_ContactLens_Option
    {
        public string code;
        public string description;
    }
}
