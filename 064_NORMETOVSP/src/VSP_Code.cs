/*
 * Models coded catalog entries as a code and description pair. VSP_Code turns itself into JSON and
 * back through the Utilities helpers. VSP_Catalog_Item adds getIDCode and ToString, which
 * subclasses override to point at their own identifier and display fields, so a caller can list or
 * look up any catalog entry the same way. The static getters build small fixed catalogs and create
 * new arrays and items on every call, so a caller may change what it receives without affecting
 * later calls.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORMETO.VSP
{
    public class VSP_Code
    {
        public string code;
        public string description;
        public virtual string toJSON()
        {
            return Utilities.obj2json(this);
        }

        public static VSP_Code fromJSON(string json)
        {
            return Utilities.json2obj<VSP_Code>(json);
        }
    }

    // INTEGRATION : services/catalogs/cellulars/patientCondition
    public class VSP_Catalog_Item : VSP_Code
    {
        /// <summary>
        /// Identifier used for lookups. Here it is the code field; the lens option, tint sample,
        /// frame shape and several lens item subclasses return their own id field instead.
        /// </summary>
        public virtual string getIDCode()
        {
            return this.code;
        }

        /// <summary>
        /// Display text is the description, or the code when the description is null or empty. For
        /// example, code "ZYL" with no description shows "ZYL".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.description))
                return this.code;
            return this.description;
        }

        /// <summary>
        /// Declared again on the subclass so that JSON is read into a VSP_Catalog_Item rather than
        /// a plain VSP_Code.
        /// </summary>
        static public VSP_Catalog_Item fromJSON(string json)
        {
            return Utilities.json2obj<VSP_Catalog_Item>(json);
        }

        #region Static Catalog Collections

        /// <summary>
        /// Each name becomes both code and description, in the order listed.
        /// </summary>
        static public VSP_Catalog_Item[] getPatientConditions()
        {
            return convertToCatalog(new string[] { "AgeRelatedMacularDegeneration", "Arcus", "Diabetes", "DiabeticRetinopathy", "Glaucoma", "HighCholesterol", "Hypertension" });
        }

        static public VSP_Catalog_Item[] getFrameSuppliers()
        {
            return convertToCatalog(new string[] { "LENS_ONLY", "LAB", "DOCTOR", "PATIENT" });
        }

        static public VSP_Catalog_Item[] getFrameTypes()
        {
            return convertToCatalog(new string[] { "METAL", "ZYL", "DRILLED_RIMLESS", "GROOVED_RIMLESS" });
        }

        static public VSP_Catalog_Item[] getMemberRelations()
        {
            return convertToCatalog(new string[] { "Member", "Spouse", "Child",
                "Student", "DependentParent", "DomesticPartner", "DisabledDependent",
                "Other", "Unknown" });
        }

        static public VSP_Catalog_Item[] getLensThickness()
        {
            return convertToCatalog(new string[] { "HIGH_IMPACT", "BASIC_IMPACT", "NON_INDUSTRIAL" });
        }

        static public VSP_Catalog_Item[] getNosePads()
        {
            // A single-entry catalog whose code differs from its display text, so ToString shows
            // "Nose Pads" while getIDCode gives "SS".
            return convertToCatalog("SS", "Nose Pads");
        }

        static public VSP_Catalog_Item[] getSlabOff()
        {
            return convertToCatalog("ST", "Slab Off");
        }
        static public VSP_Catalog_Item[] getPressOnPrism()
        {
            return convertToCatalog("SH", "Press-On Prism");

        }

        /// <summary>
        /// The codes come from bool.ToString(), so they are "False" and "True". The "Not
        /// Replacement" entry comes first in the array.
        /// </summary>
        static public VSP_Catalog_Item[] getReplacementReason()
        {
            VSP_Catalog_Item yes = new VSP_Catalog_Item();
            yes.code = true.ToString();
            yes.description = "Replacement";

            VSP_Catalog_Item no = new VSP_Catalog_Item();
            no.code = false.ToString();
            no.description = "Not Replacement";
            return new VSP_Catalog_Item[] { no, yes };

        }

        /// <summary>
        /// Builds a one-item catalog with a separate code and display name.
        /// </summary>
        static VSP_Catalog_Item[] convertToCatalog(string code, string name)
        {
            VSP_Catalog_Item catItem = new VSP_Catalog_Item();
            catItem.code = code;
            catItem.description = name;
            return new VSP_Catalog_Item[] { catItem };

        }
        /// <summary>
        /// Builds one item per input string and uses that string as both code and description. An
        /// empty input array yields an empty catalog.
        /// </summary>
        static VSP_Catalog_Item[] convertToCatalog(string[] names)
        {
            VSP_Catalog_Item[] c = new VSP_Catalog_Item[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                VSP_Catalog_Item catItem = new VSP_Catalog_Item();
                catItem.code = names[i];
                catItem.description = names[i];
                c[i] = catItem;
            }
            return c;
        }

        #endregion Static Catalog Collections
    }



    /// <summary>
    /// Displays its name field instead of the inherited description or code, and carries its brands
    /// as a nested array.
    /// </summary>
    public class VSP_Catalog_Manufacturer : VSP_Catalog_Item
    {
        public string name;

        public VSP_Catalog_Brand[] brands;

        public override string ToString()
        {
            return this.name;
        }


    }

    public class VSP_Catalog_Brand : VSP_Catalog_Item
    {
        public string name;
        /// <summary>
        /// Kept as the string received; nothing here parses it.
        /// </summary>
        public string annualSupplyBoxCount;

        public override string ToString()
        {
            return this.name;
        }

    }

    // INTEGRATION : services/catalogs/lenses
    public class VSP_Catalog_Lens_Option : VSP_Catalog_Item // Lens & Material
    {
        public string labServiceId;
        public string labServiceType;
        public string labServiceDescription;
        public string labServiceEffectiveDate;
        public string labServiceLimitDate;
        public string lastUpdateTimestamp;
        public string createTimestamp;
        /// <summary>
        /// Formulary data attached to this lab service; the lab order uses the same type for its
        /// coatings and edge choices.
        /// </summary>
        public VSP_Lens_FormularyAssessment vspFormularyAssessment;
        public string brandDescription;
        public string brandDisplayDescription;
        public string brand;
        public string manufacturer;
        public bool availableForAddOnSelectionIndicator;
        public bool backsideUvInclusionIndicator;

        /// <summary>
        /// Lens options are identified by their lab service id rather than the inherited code.
        /// </summary>
        override public string getIDCode()
        {
            return this.labServiceId;
        }

        /// <summary>
        /// Prefers the brand description and falls back to the lab service description, which may
        /// itself be null.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.brandDescription))
                return this.brandDescription;

            return this.labServiceDescription;
        }

        public override string toJSON()
        {
            return Utilities.obj2json(this);
        }


    }

    // INTEGRATION : services/catalogs/tintSamples
    public class VSP_Catalog_TintSample : VSP_Catalog_Item // Lens Tint Sample
    {
        public string id;
        public string name;

        /// <summary>
        /// Tint samples are identified by id and shown by name, so neither the inherited code nor
        /// the inherited description is used.
        /// </summary>
        public override string getIDCode()
        {
            return this.id;
        }

        public override string ToString()
        {
            return this.name;
        }
    }
} // end namespace
