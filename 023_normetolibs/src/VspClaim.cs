/*
 * Serializable claim record for one account. It holds diagnosis codes, exam, lens, tint, coating,
 * frame, contact-lens and measurement fields, plus repair, work, hospital, referral, Medicaid and
 * other-coverage details. It is marked Obsolete, so every use compiles with a warning that points
 * to VSP_Claim. The long constructor only copies each argument into the field of the same name.
 * The empty constructor leaves strings and dates null, bools false, ints zero and otherSex as the
 * null character. Most values, including amounts and measurements, are kept as strings, so any
 * parsing is left to callers.
 */
using System;

namespace normeto.libs
{
    [Serializable]
    [Obsolete("pre-2021... use VSP_Claim")]
	public class VspClaim
	{
		public int id;

		public bool otherHealthPlan;

		public string secondAuthNum;

		/// <summary>
		/// invoice is an int, so a claim with no invoice reads as zero rather than null.
		/// </summary>
		public int invoice;

		public string lab;

		/// <summary>
		/// There are four fixed diagnosis slots, and any slot left unused stays null when the
		/// object is built empty.
		/// </summary>
		public string diagCode1;

		public string diagCode2;

		public string diagCode3;

		public string diagCode4;

		public bool examService;

		public string examType;

		public string examCpt;

		public bool refraction;

		public bool dilation;

		/// <summary>
		/// amountPaid is text, not a number, so totals cannot be summed without parsing; the text
		/// is stored exactly as given.
		/// </summary>
		public string amountPaid;

		/// <summary>
		/// The dates are nullable, so any of them can be left unset instead of holding
		/// DateTime.MinValue.
		/// </summary>
		public DateTime? medCompDate;

		public int acctid;

		public string authNumber;

		public string lensMaterial;

		public string lensStyle;

		public string lensOther;

		public string edge;

		public string bevel;

		public string tintType;

		public string tintColor;

		public string tintOther;

		public string tintSample;

		public string tintPercent;

		/// <summary>
		/// Each coating is its own string rather than a flag, and the class does not limit which
		/// values these strings hold.
		/// </summary>
		public string coatingAR;

		public string coatingSCR;

		public string coatingUV;

		public string coatingMirror;

		public string coatingGlass;

		public string thickness;

		public string thicknessValue;

		public string baseCurveRight;

		public string baseCurveLeft;

		public string frameSource;

		public string manufacturer;

		public string collection;

		public string frameName;

		public string frameColor;

		public string frameType;

		public string frameShape;

		public string eye;

		public string dbl;

		public string temple;

		public string aMeas;

		public string bMeas;

		public string edMeas;

		public string specialInstr;

		public bool coveredContacts;

		public string clType;

		public string clService;

		public string supplyProgram;

		public string clReason;

		public string priorAuthNum;

        /// <summary>
        /// The three service flags are independent, so a claim can mark all of them or none.
        /// </summary>
        public bool lensService;

        public bool frameService;

        public bool contactService;

		/// <summary>
		/// conditionRelated is an int, not a bool, so it can hold more than two states; this class
		/// does not restrict its range.
		/// </summary>
		public int conditionRelated;

		public string autoState;

		public bool repair;

		public string repairReason;

		/// <summary>
		/// sameIllness, unableToWork, hospital and related each go with their own dates, but they
		/// are all set separately, so a true flag may come with null dates.
		/// </summary>
		public bool sameIllness;

		public DateTime? sameDate;

		public bool unableToWork;

		public DateTime? workStartDate;

		public DateTime? workEndDate;

		public string disability;

		public string referring;

		public string referringNpi;

		public bool hospital;

		public DateTime? hospitalFromDate;

		public DateTime? hospitalToDate;

		public bool related;

		public DateTime? relatedDate;

		public string medicaidCode;

		public string medicaidRefNum;

		public string otherName;

		/// <summary>
		/// otherSex is a char, so a claim built empty has '\0' here, not null.
		/// </summary>
		public char otherSex;

		public string otherGroupNum;

		public string otherPlanName;

		public DateTime? otherDOB;

		public string otherEmployer;

		public bool calculated;

		public string lensType;

		/// <summary>
		/// saveDate is stored exactly as passed in; nothing in this class sets it when the claim is
		/// saved.
		/// </summary>
		public DateTime? saveDate;

		public string whichLens;
        public VspClaim() { }

		/// <summary>
		/// Arguments are positional, and long runs of them are strings or bools, so a call that
		/// swaps two of them still compiles and fills the wrong fields. Matching the parameter
		/// order exactly is the only guard.
		/// </summary>
		public VspClaim(int id, bool otherHealthPlan, string secondAuthNum, int invoice, string lab, string diagCode1, string diagCode2,
			string diagCode3, string diagCode4, bool examService, string examType, string examCpt, bool refraction, bool dilation, string amountPaid,
			DateTime? medCompDate, int acctid, string authNumber, string lensMaterial, string lensStyle, string lensOther, string edge, string bevel,
			string tintType, string tintColor, string tintOther, string tintSample, string tintPercent, string coatingAR, string coatingSCR,
			string coatingUV, string coatingMirror, string coatingGlass, string thickness, string thicknessValue, string baseCurveRight, string baseCurveLeft,
			string frameSource, string manufacturer, string collection, string frameName, string frameColor, string frameType, string frameShape,
			string eye, string dbl, string temple, string aMeas, string bMeas, string edMeas, string specialInstr, bool coveredContacts,
			string clType, string clService, string supplyProgram, string clReason, string priorAuthNum, bool lensService, bool frameService, bool contactService, int conditionRelated,
			string autoState, bool repair, string repairReason, bool sameIllness, DateTime? sameDate, bool unableToWork, DateTime? workStartDate, DateTime? workEndDate, string disability,
			string referring, string referringNpi, bool hospital, DateTime? hospitalFromDate, DateTime? hospitalToDate, bool related, DateTime? relatedDate, string medicaidCode,
			string medicaidRefNum, string otherName, char otherSex, string otherGroupNum, string otherPlanName, DateTime? otherDOB, string otherEmployer,
            bool calculated, string lensType, DateTime? saveDate, string whichLens) : this()
		{
			this.id = id;
			this.otherHealthPlan = otherHealthPlan;
			this.secondAuthNum = secondAuthNum;
			this.invoice = invoice;
			this.lab = lab;
			this.diagCode1 = diagCode1;
			this.diagCode2 = diagCode2;
			this.diagCode3 = diagCode3;
			this.diagCode4 = diagCode4;
			this.examService = examService;
			this.examType = examType;
			this.examCpt = examCpt;
			this.refraction = refraction;
			this.dilation = dilation;
			this.amountPaid = amountPaid;
			this.medCompDate = medCompDate;
			this.acctid = acctid;
			this.authNumber = authNumber;
			this.lensMaterial = lensMaterial;
			this.lensStyle = lensStyle;
			this.lensOther = lensOther;
			this.edge = edge;
			this.bevel = bevel;
			this.tintType = tintType;
			this.tintColor = tintColor;
			this.tintOther = tintOther;
			this.tintSample = tintSample;
			this.tintPercent = tintPercent;
			this.coatingAR = coatingAR;
			this.coatingSCR = coatingSCR;
			this.coatingUV = coatingUV;
			this.coatingMirror = coatingMirror;
			this.coatingGlass = coatingGlass;
			this.thickness = thickness;
			this.thicknessValue = thicknessValue;
			this.baseCurveRight = baseCurveRight;
			this.baseCurveLeft = baseCurveLeft;
			this.frameSource = frameSource;
			this.manufacturer = manufacturer;
			this.collection = collection;
			this.frameName = frameName;
			this.frameColor = frameColor;
			this.frameType = frameType;
			this.frameShape = frameShape;
			this.eye = eye;
			this.dbl = dbl;
			this.temple = temple;
			this.aMeas = aMeas;
			this.bMeas = bMeas;
			this.edMeas = edMeas;
			this.specialInstr = specialInstr;
			this.coveredContacts = coveredContacts;
			this.clType = clType;
			this.clService = clService;
			this.supplyProgram = supplyProgram;
			this.clReason = clReason;
			this.priorAuthNum = priorAuthNum;
            this.lensService = lensService;
            this.frameService = frameService;
            this.contactService = contactService;
            this.conditionRelated = conditionRelated;
			this.autoState = autoState;
			this.repair = repair;
			this.repairReason = repairReason;
			this.sameIllness = sameIllness;
			this.sameDate = sameDate;
			this.unableToWork = unableToWork;
			this.workStartDate = workStartDate;
			this.workEndDate = workEndDate;
			this.disability = disability;
			this.referring = referring;
			this.referringNpi = referringNpi;
			this.hospital = hospital;
			this.hospitalFromDate = hospitalFromDate;
			this.hospitalToDate = hospitalToDate;
			this.related = related;
			this.relatedDate = relatedDate;
			this.medicaidCode = medicaidCode;
			this.medicaidRefNum = medicaidRefNum;
			this.otherName = otherName;
			this.otherSex = otherSex;
			this.otherGroupNum = otherGroupNum;
			this.otherPlanName = otherPlanName;
			this.otherDOB = otherDOB;
			this.otherEmployer = otherEmployer;
			this.calculated = calculated;
			this.lensType = lensType;
			this.saveDate = saveDate;
			this.whichLens = whichLens;
		}
	}
}
