/*
 * Prescription values for spectacle frames, plus a smaller set for contact lenses. Sphere,
 * cylinder, segment height and optical center height are kept as the strings received, axes as
 * optional ints, and distances and prism amounts as optional decimals. Every measurement is
 * nullable, so a value that is not given stays null. Type-valued fields use StringEnumConverter
 * and travel as enum member names.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace NORMETO.VSP
{
    // INTEGRATION : API.Frames.FramePrescription  
    public class VSP_Frame_Prescription
    {
        public string sphereRight;
        public string sphereLeft;
        public string cylinderRight;
        public string cylinderLeft;
        public int? axisRight;
        public int? axisLeft;
        public decimal? addRight;
        public decimal? addLeft;
        public bool? planoLensSelected;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_PupillaryDistanceType? pupillaryDistanceType;
        /// <summary>
        /// Binocular and monocular pupillary distances are separate fields kept alongside
        /// pupillaryDistanceType; nothing here checks which set is filled.
        /// </summary>
        public decimal? binocularPdDistant;
        public decimal? binocularPdNear;
        public decimal? monocularPdDistantRight;
        public decimal? monocularPdDistantLeft;
        public decimal? monocularPdNearRight;
        public decimal? monocularPdNearLeft;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_SegmentMeasurementType? segmentMeasurementType;
        public string segmentHeightRight;
        public string segmentHeightLeft;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_OpticalCenterMeasurementType? opticalCenterMeasurementType;
        public string opticalCenterHeightRight;
        public string opticalCenterHeightLeft;
        public decimal? horizontalPrismRight;
        public decimal? horizontalPrismLeft;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_HorizontalPrismDirectionType? horizontalPrismDirRight;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_HorizontalPrismDirectionType? horizontalPrismDirLeft;
        public decimal? verticalPrismRight;
        public decimal? verticalPrismLeft;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_VerticalPrismDirectionType? verticalPrismDirRight;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_VerticalPrismDirectionType? verticalPrismDirLeft;
        /// <summary>
        /// The thickness type is a string code, while the thickness itself is an optional decimal.
        /// </summary>
        public string thicknessTypeCode;
        public decimal? thickness;
        public string wrapAngle;
        public string pantoscopicTilt;
        public string backVertexDistance;
    }

    // INTEGRATION : API.Frames.FramePrescription  
    // SIMPLE Contact Lens Prescription
    public class VSP_ContactLens_Prescription
    {
        /// <summary>
        /// Holds only sphere, cylinder and axis for each eye.
        /// </summary>
        public string sphereRight;
        public string sphereLeft;
        public string cylinderRight;
        public string cylinderLeft;
        public int? axisRight;
        public int? axisLeft;
    }
}
