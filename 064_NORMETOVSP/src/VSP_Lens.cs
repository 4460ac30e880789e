/*
 * Lens catalog and formulary records. VSP_Lens describes one lens through nested catalog items for
 * design, material, surface, vision type, color and brand descriptions, plus a formulary
 * assessment. Each nested item inherits VSP_Catalog_Item, so getIDCode and ToString are redirected
 * to its own id and name fields. A block of boolean flags classifies the lens; nothing in these
 * classes sets them, so they stay false unless they are read from JSON or assigned.
 * VSP_Lens_Formulary decides from its effective and limit date strings whether a formulary is in
 * force.
 */
using System;
using System.Xml.Serialization;
using normeto.opti.utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace NORMETO.VSP
{
    // INTEGRATION : API.Services.Catalogs.Manufacturers.Manufacturer
    public class VSP_Manufacturuer
    {
        public string name;
        public string description;
    }

    // INTEGRATION : API.Services.Catalogs.Brands.Brand
    public class VSP_Brand
    {
        public string name;
        public string description;
        public VSP_Image background;
        public VSP_Image logo;
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.Design
    public class VSP_CL_MaterialType : VSP_Catalog_Item
    {
        /// <summary>
        /// Prefixes the inherited display text with the identifier. Code "12" with description
        /// "Poly" gives "12 : Poly"; with no description the code appears twice, as "12 : 12".
        /// </summary>
        public override string ToString()
        {
            return this.getIDCode() + " : " + base.ToString();
        }
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.Lens
    public class VSP_Lens
    {
        public VSP_Lens_Design design;
        public double indexValue;
        public VSP_Lens_MaterialType materialType;
        public VSP_Lens_SurfaceType surfaceType;
        public VSP_Lens_VisionType visionType;
        public VSP_Lens_BrandDescription photochromicBrandDescription;
        public bool photochromicIndicator;
        public VSP_Lens_Color color;
        public string designType; // type
        public bool lightFilterIndicator;
        public VSP_Lens_BrandDescription lightFilterBrandDescription;
        public bool requiredArIndicator;
        public VSP_Lens_BrandDescription requiredArBrandDescription;
        public VSP_Lens_Formulary spectacleLensFormularyAssessment;
        public string productDescription;
        public bool polarizedIndicator;
        public VSP_Brand polarizedBrand;
        public string technicalAddOn;
        public string wrap;
        public string externalId;
        public string fittingType;
        public int segmentHeight;
        public string[] channels;
        public object self;

        // Dradevo Additions
        public bool digital; // DESIGN = PPIP* ==> true || SV else false
        /// <summary>
        /// Paired flags such as conventional and notPolarized are separate fields, not computed
        /// from digital and polarized.
        /// </summary>
        public bool conventional;
        public bool polarized; // BRAND = P3 ==> true else false
        public bool notPolarized;
        public bool singleVision; // DESIGN = SV* | DMHV ==> true | DESIGN = Prog* ==> false
        public bool bifocal; // Segment Height >0
        public bool trifocal; // Segment Height >0
        public bool nearVariableFocus; // Design = DNVF
        public bool progressive; // Design = Prog*
        public bool lenticularSv; // (External_Id)=(516)
        public bool lenticularBf; // (External_Id)=(515)
        public bool plastic; // MATERIAL = CR39
        public bool plasticMidIndex; // MATERIAL = MID
        public bool plasticHiIndex; // MATERIAL = Hi
        public bool glass; // MATERIAL = Glass
        public bool glassHiIndex; // MATERIAL = Glass Hi Index
                                  // Polycarbonate: MATERIAL = Polycibonate
        public bool polycarbonate;
        public bool trivex; // MATERIAL = Trivex
        public bool spherical; // TYPE = SPHERICAL
        public bool aspheric; // TYPE = ASPHERICAL

        /// <summary>
        /// Named ToJSON and FromJSON with capitals, unlike the catalog classes' toJSON and
        /// fromJSON, but both pairs go through the same Utilities helpers.
        /// </summary>
        public string ToJSON()
        {
            return Utilities.obj2json(this);
        }

        public static VSP_Lens FromJSON(string json)
        {
            return Utilities.json2obj<VSP_Lens>(json);
        }
    }

    // Catalogs Items and Extentions
    // INTEGRATION : API.Services.Catalogs.Lenses.LensItem
    public class VSP_Lens_Item : VSP_Catalog_Item
    {
        public string name;
        public object self;

        /// <summary>
        /// Shows the name rather than the inherited description or code.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }

        static public VSP_Lens_Item fromJSON(string json)
        {
            return Utilities.json2obj<VSP_Lens_Item>(json);
        }
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.Design 
    public class VSP_Lens_Design : VSP_Lens_Item
    {
        public VSP_Brand brand;
        public string positionOfWearMeasurements;
        public string defaultPantoscopicTilt;
        public string defaultWrapAngle;
        public string defaultVertex;
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.MaterialType
    public class VSP_Lens_MaterialType : VSP_Lens_Item
    {
        /// <summary>
        /// This is an int, so it is 0 when absent from the JSON, and getIDCode then returns "0".
        /// </summary>
        public int externalId;

        public override string getIDCode() // Use External id or name
        {
            return this.externalId.ToString();
        }

        static public VSP_Lens_MaterialType fromJSON(string json)
        {
            return Utilities.json2obj<VSP_Lens_MaterialType>(json);
        }
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.MaterialType
    public class VSP_Lens_SurfaceType : VSP_Lens_Item
    {
        /// <summary>
        /// Surface types use id rather than externalId as their identifier.
        /// </summary>
        public int id;

        public override string getIDCode() // Use External id or name
        {
            return this.id.ToString();
        }
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.VisionType
    public class VSP_Lens_VisionType : VSP_Lens_Item
    {
        public int externalId;

        public override string getIDCode() // Use External id or name
        {
            return this.externalId.ToString();
        }
        
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.VisionType
    public class VSP_Lens_BrandDescription : VSP_Lens_Item
    {
        public int id;
        public VSP_Brand brand;

        /// <summary>
        /// Unlike the other lens items, this one displays the description, not the name.
        /// </summary>
        public override string ToString()
        {
            return this.description;
        }

        public override string getIDCode() // Use External id or name
        {
            return this.id.ToString();
        }
    }

    // TINT: INTEGRATION : API.Services.Catalogs.Lenses.Color
    public class VSP_Lens_Color : VSP_Lens_Item
    {
        public int id;

        public override string getIDCode() // Use External id or name
        {
            return this.id.ToString();
        }
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.FormularyAssessment.LensEnhancement
    public class VSP_Lens_EnhancementCode : VSP_Catalog_Item
    {
        public string lensEnhancementProductPreferenceCode;

        /// <summary>
        /// Displays the product preference code instead of the inherited fields.
        /// </summary>
        public override string ToString()
        {
            return this.lensEnhancementProductPreferenceCode;
        }
    }

    // INTEGRATION : API.Services.Catalogs.Lenses.LensOption.FormularyAssessment
    public class VSP_Lens_FormularyAssessment
    {
        public string labServiceId;
        public string labServiceType;
        public string labServiceDescription;
        public string assessmentCategory;
        public string productPreferenceCode;
        public string arAssessmentCategory;
        public bool backsideUvReimbursementIndicator;
        public VSP_Lens_EnhancementCode[] formularyEnhancements;
    }

    // INTEGRATION : VSP_Catalog_Lens_Option and VSP_Lens.spectacleLensFormularyAssessment
    public class VSP_Lens_Formulary
    {
        // Included in Lens
        public VSP_Lens_EnhancementCode[] allFormularyEnhancements;
        public string formularyEffectiveDate;
        public string formularyLimitDate;
        public string lensProductPreferenceCode;
        public string digitalProductPreferenceCode;
        public string arProductPreferenceCode;

        /// <summary>
        /// The formulary is in force when the effective date parses to a time before DateTime.Now
        /// and the limit date either starts with "9999" or parses to a time after DateTime.Now. An
        /// empty or unparseable date on either side gives false.
        /// </summary>
        public bool isOnFormulary(DateTime d)
        {
            if (string.IsNullOrEmpty(formularyEffectiveDate))
                return false;
            if (!DateTime.TryParse(formularyEffectiveDate, out d))
                return false;
            if(d >= DateTime.Now)
                return false;

            if (string.IsNullOrEmpty(formularyLimitDate))
                return false;
            // Checked before parsing, so any limit starting with "9999" counts as never expiring.
            if (formularyLimitDate.StartsWith("9999"))
                return true;
            if (!DateTime.TryParse(formularyLimitDate, out d))
                return false;
            if (d <= DateTime.Now)
                return false;

            return true;
        }
    }
}
