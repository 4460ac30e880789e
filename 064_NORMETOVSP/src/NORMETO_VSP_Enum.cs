/*
 * Enumerations for the fixed values exchanged with the VSP/Eyefinity service: claim actions,
 * frame, lens and prism options, insurance and provider codes, encounter states, service kinds,
 * and the numbered list types used for catalog downloads. None of them sets explicit values except
 * the download list type, so the others number their members from zero in declaration order.
 */
namespace NORMETO.VSP
{
	/// <summary>
	/// Upper-case and mixed-case spellings are separate members with different numeric values, so
	/// SAVE and Save are not equal, and a default Enum.Parse by name is case-sensitive.
	/// </summary>
	public  enum VSP_Claim_Action
	{
		SAVE,
		SUBMIT,
		CALCULATE,
		VALIDATE,
		Save,
		Calculate,
		Validate,

	}
	
	public  enum VSP_FrameType
	{
		OPHTHALMIC,
		OPHTHALMICFASHION,
		SUNRX,
		PLANO,

	}
	
	public  enum VSP_Frame_MaterialType
	{
		METAL,
		ZYL,
		DRILLED_RIMLESS,
		GROOVED_RIMLESS,

	}
	
	public  enum VSP_HorizontalPrismDirectionType
	{
		IN,
		OUT,

	}
	
	public  enum VSP_ImageType
	{
		Frontview,
		Main,
		Templeview,

	}
	
	public  enum VSP_InsuranceType_Code
	{
		MEDICARE,
		MEDICAID,
		TRICARE,
		CHAMPVA,
		GROUP_HEALTH_PLAN,
		FECA_BLK_LUNG,
		OTHER,

	}
	
	public  enum VSP_Lab_FrameSupplierType
	{
		LENS_ONLY,
		LAB,
		DOCTOR,
		PATIENT,

	}
	
	public  enum VSP_LensFinishing
	{
		LAB_FINISHED_LENS,
		IN_OFFICE_UNCUT_LENS,
		IN_OFFICE_STOCK_LENS,
		BLANK,

	}
	
	/// <summary>
	/// Has the same member names as VSP_SegmentMeasurementType, but the two are distinct types, so
	/// a value of one needs an explicit cast to become the other.
	/// </summary>
	public  enum VSP_OpticalCenterMeasurementType
	{
		BOTTOM_OF_FRAME,
		GEOMETRIC_CENTER,

	}
	
	public  enum VSP_PatientEncounter_Status
	{
		SAVED,
		SUBMITTED_CLAIM,
		SUBMITTED_LAB,
		VOIDED,
		CALCULATED,
		VALIDATED,
		CALCULATE_ERROR,
		VALIDATE_ERROR,

	}
	
	public  enum VSP_ProviderTaxID_Type
	{
		S,
		E,

	}
	
	public  enum VSP_PupillaryDistanceType
	{
		BINOCULAR,
		MONOCULAR,

	}
	
	public  enum VSP_RightLeft_Type
	{
		RIGHT,
		LEFT,

	}
	
	public  enum VSP_SegmentMeasurementType
	{
		BOTTOM_OF_FRAME,
		GEOMETRIC_CENTER,

	}
	
	public  enum VSP_VerticalPrismDirectionType
	{
		UP,
		DOWN,

	}
	
	/// <summary>
	/// Unknown is the first member, so it is the value an unassigned field of this type holds.
	/// </summary>
	public  enum VspServiceType
	{
        Unknown,
		Exam,
		Lens,
		Frame,
        ContactLens

	}


	/// <summary>
	/// The VSP lists that DownloadList.getList fetches. The numbers are the indexes of
	/// NORMETOAdmin.listsdb, under which the lists are kept.
	/// </summary>
	public  enum VSP_List_Download_Type
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 of this type matches no named member.
		/// </summary>
		VSP_Lab_Lists = 1,
		VSP_Lens_List = 2,
		VSP_Relationship_Code_List = 3,
		VSP_Lens_Materials_List = 4,
		VSP_Lens_Styles_1_List = 5,
		VSP_Lens_Styles_2_List = 6,
		VSP_Lens_Styles_3_List = 7,
		VSP_Lens_Tints_List = 8,
		VSP_Tint_Types_List = 9,
		VSP_Tint_Types_Sample_List = 10,
		VSP_Bevels_List = 11,
		VSP_Edge_List = 12,
		VSP_Thickness_List = 13,
		VSP_Post_Auth_Replacement_Repair_Reason_List = 14,
		VSP_Contact_Lens_Material_List = 15,
		VSP_Contact_Lens_Reason_List = 16,
		VSP_Contact_Lens_Service_List = 17,
		VSP_Contact_Lens_Supply_Program_List = 18,
		VSP_Exam_Types_List = 19,
		VSP_Exam_CPT_Codes_List = 20,
		VSP_Frame_Suppliers_List = 21,
		VSP_Frame_Item_Types_List = 22,
		VSP_Frame_Shapes_List = 23,
		VSP_Anti_Reflective_Lens_Coating_Options_List = 24,
		VSP_Scratch_Coat_Options_List = 25,
		VSP_Glass_Coating_Options_List = 26,
		VSP_Mirror_Sky_Coating_Options_List = 27,
		VSP_UV_Coating_Options_List = 28,
		VSP_Press_on_Prism_List = 29,
		VSP_Nose_Pads_List = 30,
		VSP_Slab_Off_List = 31,
		VSP_Manufacturers_List = 32,
		VSP_Newsletter_List = 33,
	}

}
