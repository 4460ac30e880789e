namespace NORMETO.VSP
{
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
	
	public  enum VspServiceType
	{
        Unknown,
		Exam,
		Lens,
		Frame,
        ContactLens

	}

}
