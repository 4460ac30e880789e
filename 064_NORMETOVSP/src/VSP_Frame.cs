/*
 * Frame catalog records. A VSP_Frame gathers its options, images, shape, brand and manufacturer;
 * each option pairs a color, a size with its supported prescription range, prices and an image.
 * VSP_Frame_Shape builds its fixed shape list locally and uses each entry's list position as the
 * shape id. The enum fields on VSP_Frame use StringEnumConverter, so they are read and written as
 * member names rather than numbers.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace NORMETO.VSP
{
    // INTEGRATION : API.Services.Catalogs.Frames.FrameImage
    public class VSP_Image
    {
        public int id;
        public string name;
        public VSP_ImageType type;
        public string mainUrl;
        public string thumbnailUrl;
    }

    // INTEGRATION : API.Services.Catalogs.Frames.FrameOption.ColorOption
    public class VSP_Frame_Option_Color
    {
        public string code;
        public string hexCode;
        public string name;
        public string description;
    }

    // INTEGRATION : API.Services.Catalogs.Frames.FrameOption.SizeOption.SupportedRx
    public class VSP_Frame_SupportedRx
    {
        /// <summary>
        /// The limits are kept as the strings received; nothing here parses or compares them.
        /// </summary>
        public string minSphere;
        public string maxSphere;
        public string minCylinder;
        public string maxCylinder;
        public string minMonoPd;
        public string minTotalPower;
        public string maxTotalPower;
    }

    // INTEGRATION : API.Services.Catalogs.Frames.FrameOption.SizeOption
    public class VSP_Frame_Option_Size
    {
        public string code;
        public string eye;
        public string a;
        public string b;
        public string ed; // Dradevo Addition = (A+dbl)
        public string dbl;
        public string bridge;
        public string temple;
        public string wrap;
        public string panto;
        public string addPower;
        public VSP_Frame_SupportedRx supportedRx;
        public string shortDescription;
    }

    // INTEGRATION : API.Services.Catalogs.Frames.FrameOption
    public class VSP_Frame_Option
    {
        public VSP_Frame_Option_Color color;
        public VSP_Frame_Option_Size size;
        public string sku;
        public string upc;
        public string internalId;
        public string ebuyUpc;
        public string jobsonProductCode;
        /// <summary>
        /// Retail and sale prices are doubles, while the wholesale price stays a string.
        /// </summary>
        public double retailPrice;
        public double salePrice;
        public string wholeSalePrice;
        public VSP_Image image;
    }

    // INTEGRATION : API.Services.Catalogs.Frames.Frame.Shape
    public class VSP_Frame_Shape : VSP_Catalog_Item
    {
        public int mappedShapeId;
        public string shape;

        /// <summary>
        /// Returns the numeric shape id as text, for example "3" for AVIATOR.
        /// </summary>
        public override string getIDCode()
        {
            return mappedShapeId.ToString();
        }

        public override string ToString()
        {
            return shape;
        }

        /// <summary>
        /// Each call builds new items whose mappedShapeId is the array index: "UNKNOWN" is 0,
        /// "SQUARE" is 1, and so on up to "TAPERED_OVAL" at 11. Inserting or reordering names would
        /// change the ids of every name after the change.
        /// </summary>
        public static VSP_Frame_Shape[] getFrameShapes()
        {
            string[] shapes = new string[]{"UNKNOWN", "SQUARE", "MODERATE", "AVIATOR", "CAT", "OVAL", 
                "GOGGLE", "RECTANGLE", "LADY", "P3", "CORNERED_RECT", "TAPERED_OVAL"};
            VSP_Frame_Shape[] items = 
                new VSP_Frame_Shape[shapes.Length];
            for (int i = 0; i < shapes.Length; i++)
            {
                VSP_Frame_Shape item = new VSP_Frame_Shape(); 
                item.mappedShapeId = i;
                item.shape = shapes[i];
                items[i] = item;
            }

            return items;
        }
    }

    // INTEGRATION : API.Services.Catalogs.Brands.Brand
    public class VSP_Frame_Brand
    {
        public string name;
        public string description;
        public VSP_Image logo;
    }

    // INTEGRATION : API.Services.Catalogs.Frames.Frame
    public class VSP_Frame
    {
        /// <summary>
        /// Nullable, so an absent frame type can stay null instead of taking the enum's first
        /// member.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_FrameType? frameType;
        public VSP_Frame_Option[] options;
        /// <summary>
        /// Holds a single option alongside the full options array.
        /// </summary>
        public VSP_Frame_Option option;
        public VSP_Image[] images;
        public VSP_Frame_Shape shape;
        public string keywords;
        public string ebuyInd;
        public string catalogSource;
        public string genderType;
        public string ageGroup;
        public string activeStatus;
        public string rimType;
        public string colorCode;
        public string productGroupName;
        public object self;
        public VSP_Frame_Option_Color[] colors;
        public VSP_Frame_Option_Size[] sizes;
        public string[] upcs;
        public string[] skus;
        public string name;
        public string description;
        public VSP_Frame_Brand brand;
        public string materialDescription;
        public string expandedDescription;
        public VSP_Frame_Brand manufacturer;
        /// <summary>
        /// Not nullable, so a missing material takes the enum's default value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_Frame_MaterialType material;
        public string dateIntroduced;
        public int mappedMaterialId;
        public string id;
        public int internalId;
    }
} // end namespace
