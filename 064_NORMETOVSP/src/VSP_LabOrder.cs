/*
 * Lab order payload holding the frame, lens, prescription and lab choice, plus one
 * VSP_Lens_FormularyAssessment for each coating, edge, bevel and tint selection. Enum-valued
 * fields are nullable and use StringEnumConverter, so an unset choice stays null and a set one
 * travels as a member name.
 */
using System.Xml.Serialization;
using normeto.opti.utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace NORMETO.VSP
{
    // INTEGRATION : API.Services.Labs.LabOrderInformation.LabSpecialInstructions
    // SUB item of : API.Services.Labs.LabOrderInformation.LabSpecialInstructions
    public class VSP_LabInstructions
    {
        public string type;
        public string redoOrderNumber;
        public string details;
        public bool backsideAntiReflectiveOnly;
    }

    // INTEGRATION : API.Services.Labs.LabOrderInformation
    // SUB item of : API.Services.ServiceRequest
    public class VSP_Lab_Order_Information
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_RightLeft_Type? balanceLens;
        public VSP_Frame frame;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_Lab_FrameSupplierType? frameSupplier;
        public string labNumber;
        public VSP_LabInstructions labSpecialInstructions;
        public VSP_Claim_Lab[] labs;
        public VSP_Lens lens;
        public VSP_Lens_FormularyAssessment lensAntiReflectiveCoating;
        /// <summary>
        /// The base curve for each eye is an optional decimal; null means none was given.
        /// </summary>
        public decimal? lensBaseCurveLeft;
        public decimal? lensBaseCurveRight;
        public VSP_Lens_FormularyAssessment lensBevel;
        public VSP_Lens_FormularyAssessment lensEdge;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_LensFinishing? lensFinishing;
        public VSP_Lens_FormularyAssessment lensGlassCoating;
        public VSP_Lens_FormularyAssessment lensMirrorSkiCoating;
        public VSP_Frame_Prescription lensPrescription;
        public VSP_Lens_FormularyAssessment lensScratchCoating;
        public VSP_Lens_FormularyAssessment lensTintColor;
        public string lensTintSample;
        /// <summary>
        /// The tint sample is a string and its percentage an optional int.
        /// </summary>
        public int? lensTintSamplePercentage;
        public VSP_Lens_FormularyAssessment lensTintType;
        public VSP_Lens_FormularyAssessment lensUltraVioletCoating;
        /// <summary>
        /// Nose pads, press-on prism and slab off are carried as frame option objects.
        /// </summary>
        public VSP_Frame_Option nosePads;
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_RightLeft_Type? oneLens; // Render Right, Left, both
        public VSP_Frame_Option pressOnPrism;
        public VSP_Frame_Option slabOff;

    }
}
