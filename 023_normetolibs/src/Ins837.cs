/*
 * Validates Windows Forms input and supplies fixed code-and-label tables for claim data entry.
 * Each isEmpty overload decides emptiness for one kind of input: a combo box by the code
 * SelectableItem.getCode returns, a text box after trimming, and a raw string without trimming.
 * requireOne runs isEmpty over an array and stops at the first decisive element, and the two
 * contains overloads scan an array for an exact code match. The tables are public static arrays
 * shared by all callers, apart from claimtypeItems, which each Ins837 object builds for itself. No
 * method keeps state between calls, so they can be called in any order.
 */
using System;
using normeto.opti.utilities;

namespace normeto.libs
{
	/// <summary>
	/// Only claimtypeItems is an instance member; every other field and method shown is static and
	/// is reached as Ins837.member without creating an object. Static field initializers run once,
	/// when the type is first used, and the arrays then last for the life of the application
	/// domain. Each new Ins837, by contrast, builds its own claimtypeItems array of fresh
	/// SelectableItem objects. That is the only work a constructor call does here.
	/// </summary>
	public class Ins837
	{
		/// <summary>
		/// The result depends entirely on the string SelectableItem.getCode returns for the box:
		/// null or "" gives true, anything else gives false. What getCode does for a null box or a
		/// box with no selection is decided inside getCode.
		/// </summary>
		public static bool isEmpty(System.Windows.Forms.ComboBox c)
		{
			// No trimming happens here, unlike the TextBox overload, so a code made only of
			// spaces, such as " ", counts as filled and the method returns false.
			return string.IsNullOrEmpty(SelectableItem.getCode(c));
		}

		/// <summary>
		/// Whitespace-only text counts as empty. For example "   " or a lone tab gives true, while
		/// " A " gives false because "A" survives the trim. The box itself must not be null, since
		/// its Text is read unconditionally and a null reference throws NullReferenceException.
		/// </summary>
		public static bool isEmpty(System.Windows.Forms.TextBox t)
		{
			// Trim returns a new string and leaves t.Text untouched, so the box keeps any
			// surrounding spaces. Code that later stores t.Text directly still gets them.
			return string.IsNullOrEmpty(t.Text.Trim());
		}

		/// <summary>
		/// Unlike the TextBox overload, this one does not trim. null and "" give true, but " "
		/// gives false. Callers that want whitespace ignored must trim before calling.
		/// </summary>
		public static bool isEmpty(string s)
		{
			// Nothing is thrown for null input; string.IsNullOrEmpty treats null the same as "".
			return string.IsNullOrEmpty(s);
		}

		/// <summary>
		/// Returns true as soon as one box holds text that is not just whitespace, and false when
		/// none do. Example: boxes holding "", "  " and "X" give true when the third is reached. An
		/// empty array gives false because the loop body never runs. Boxes after the first filled
		/// one are never examined, so a null entry placed after it goes unnoticed.
		/// </summary>
		public static bool requireOne(System.Windows.Forms.TextBox[] t)
		{
			// Each element goes through isEmpty(TextBox), so a null entry reached by the loop
			// throws. A null array throws at the foreach itself.
			foreach (System.Windows.Forms.TextBox c in t)
				if (!isEmpty(c))
					return true;
			// Reached only when every box was empty after trimming, or the array had no elements.
			return false;
		}

		/// <summary>
		/// The result sense is: {null, ""} gives true, {"", "A"} gives false, and an empty array
		/// gives true. Strings are not trimmed, so {" "} gives false because " " is not empty to
		/// isEmpty(string). The scan stops at the first string with content.
		/// </summary>
		public static bool requireOne(string[] t)
		{
			// A null array throws at the foreach. Null elements are fine, because isEmpty(string)
			// accepts null and reports it as empty.
			foreach (string c in t)
				if (!isEmpty(c))
					return false;
			// Reached when no element had content, including when the array is empty.
			return true;
		}

		/// <summary>
		/// Reports whether any element's Code equals c. A null or empty c returns false before the
		/// array is touched, so in that case t may even be null without an exception. Otherwise t
		/// and every element visited must be non-null, because e.Code is read for each one.
		/// </summary>
		public static bool contains(SelectableObject[] t, string c)
		{
			// This guard also means an element whose Code is "" can never be reported as a match,
			// even if one exists in t.
			if (string.IsNullOrEmpty(c))
				return false;
			else
			{
				// c.Equals(e.Code) is true only when Code is a string with exactly the same
				// characters, compared ordinally. Case and leading zeros matter: "mb" does not
				// match "MB", and "1" does not match "01". The scan returns at the first hit, so
				// duplicate codes in t never change the answer.
				foreach (SelectableObject e in t)
					if (c.Equals(e.Code))
						return true;
				// No element matched, or t had no elements.
				return false;
			}
		}

		/// <summary>
		/// Same shape as the SelectableObject overload, but c is compared with the array strings
		/// themselves, which fits plain lists such as namesuffixItems and nameprefixItems. Example:
		/// contains(namesuffixItems, "Jr") is true, while "JR" and "Jr." are both false because the
		/// comparison is exact and ordinal.
		/// </summary>
		public static bool contains(string[] t, string c)
		{
			// A null or empty c gives false even when t holds "" or null, so an empty entry can
			// never be found. t may be null in this case, since the array is not read.
			if (string.IsNullOrEmpty(c))
				return false;
			else
			{
				// A null element is passed over harmlessly, because c.Equals(null) is false. A
				// null t throws when the foreach starts.
				foreach (string e in t)
					if (c.Equals(e))
						return true;
				// Reached when no element equals c exactly, including when t is empty.
				return false;
			}
		}


		public static string getDefaultInsuranceType(string claimType)
		{
			return string.Empty;
		}

		/// <summary>
		/// Unlike every other table, this is an instance field. It can only be reached through an
		/// Ins837 object, and each object gets its own array built from new SelectableItem
		/// instances, so replacing an entry in one object's array does not show in another's. Codes
		/// mix two-digit numbers such as "09" and two-letter codes such as "BL". They are strings,
		/// so the leading zero in "09" is kept and an exact lookup needs "09", not "9".
		/// </summary>
		public SelectableItem[] claimtypeItems = new SelectableItem[] {
			new SelectableItem("09","Self-pay"),
			new SelectableItem("10","Central Certification"),
			new SelectableItem("11","Other Non-Federal Programs"),
			new SelectableItem("12","Preferred Provider Organization(PPO)"),
			new SelectableItem("13","Point of Service (POS)"),
			new SelectableItem("14","Exclusive Provider Organization(EPO)"),
			new SelectableItem("15","Indemnity Insurance"),
			new SelectableItem("16","Health Maintenance Organization(HMO)Medicare Risk"),
			new SelectableItem("AM","Automobile Medical"),
			new SelectableItem("BL","Blue Cross/Blue Shield"),
			new SelectableItem("CH","Champus"),
			new SelectableItem("CI","Commercial Insurance Co."),
			new SelectableItem("DS","Disability"),
			new SelectableItem("HM","Health Maintenance Organization"),
			new SelectableItem("LI","Liability"),
			new SelectableItem("LM","Liability Medical"),
			new SelectableItem("MB","Medicare Part B"),
			new SelectableItem("MC","Medicaid"),
			new SelectableItem("OF","Other Federal Program"),
			new SelectableItem("TV","Title V"),
			new SelectableItem("VA","Veteran Administration Plan"),
			new SelectableItem("WC","Workers’ Compensation Health Claim"),
			new SelectableItem("ZZ","Unknown"),
		};
		/// <summary>
		/// Like the tables that follow, this is a public static array. Any code can replace the
		/// array or one of its elements, and every reader sees the change. Code "M" here means
		/// Married, while genderItems uses "M" for Male, so a code only has meaning together with
		/// the table it came from.
		/// </summary>
		public static SelectableItem[] maritalstatusItems = new SelectableItem[] {
			new SelectableItem("S","Single"),
			new SelectableItem("M","Married"),
			new SelectableItem("D","Divorced"), };
		/// <summary>
		/// Three one-letter codes. "U" gives a non-empty code for an unknown gender, which keeps
		/// such a value distinct from a blank selection under a null-or-empty test like isEmpty.
		/// </summary>
		public static SelectableItem[] genderItems = new SelectableItem[] {
			new SelectableItem("F","Female"),
			new SelectableItem("M","Male"),
			new SelectableItem("U","Unknown"), };
		/// <summary>
		/// Codes naming which kind of identifier follows, for example "XX" for the National
		/// Provider Identifier. "XX" also appears in providerqualifierItems with the same label.
		/// "24" here is unrelated to "24" in facilityItems or relationshipItems, since each table
		/// defines its own meanings.
		/// </summary>
		public static SelectableItem[] providerprimaryqualifierItems = new SelectableItem[] {
			new SelectableItem("XX","National Provider Identifier (NPI)"),
			new SelectableItem("46","Electronic Transmitter Identification Number (ETIN)"),
			new SelectableItem("34","Social Security Number (SSN)"),
			new SelectableItem("24","Employer’s Identification Number (EIN)"), };
		/// <summary>
		/// Codes mix letters and digits, such as "BI", "82" and "77". All are strings, so "77" here
		/// and "77" in paperworkTypeCode are the same text with different meanings. Which table a
		/// value is checked against decides what it means.
		/// </summary>
		public static SelectableItem[] providertypeItems = new SelectableItem[] {
			new SelectableItem("BI","Billing Provider"),
			new SelectableItem("PT","Pay-To Provider"),
			new SelectableItem("82","Rendering Provider"),
			new SelectableItem("DN","Referring Provider"),
			new SelectableItem("P3","Primary Care Provider"),
			new SelectableItem("DQ","Supervising Physician"),
			new SelectableItem("DK","Ordering Physician"),
			new SelectableItem("77","Service Facility"), };
		/// <summary>
		/// Each label repeats its code in parentheses, for example "(G1)Prior Authorization
		/// Number", so text taken from a label still shows the code. A new entry needs the same
		/// prefix to match its neighbours. "F5" here is a claim qualifier, unrelated to "F5 -
		/// Patient Amount Paid" in claimAdjustmentCodes.
		/// </summary>
		public static SelectableItem[] claimqualifierItems = new SelectableItem[] {
			new SelectableItem("4N","(4N)Special Payment Reference Number"),
			new SelectableItem("F5","(F5)Medicare Version Code"),
			new SelectableItem("EW","(EW)Mammography Certification Number"),
			new SelectableItem("9F","(9F)Referral Number"),
			new SelectableItem("G1","(G1)Prior Authorization Number"),
			new SelectableItem("F8","(F8)Original Reference Number"),
			new SelectableItem("X4","(X4)Clinical Lab Improvement Amendment(CLIA)"),
			new SelectableItem("9A","(9A)Repriced Claim Reference Number"),
			new SelectableItem("9C","(9C)Adjusted Repriced Claim Reference Number"),
			new SelectableItem("LX","(LX)Qualified Products List"),
			new SelectableItem("1S","(1S)Ambulatory Patient Group (APG) Number"),
			new SelectableItem("EA","(EA)Medical Record Identification Number"),
			new SelectableItem("P4","(P4)Project Code"), };
		/// <summary>
		/// Twenty qualifier codes. Some collide with other tables under different meanings: "ZZ" is
		/// Taxonomy Code here but Unknown in claimtypeItems, and "SY" matches the Social Security
		/// entry in subscriberqualifierItems. "0B" begins with the digit zero, so under exact
		/// string comparison it differs from "OB" (letter O) in paperworkTypeCode.
		/// </summary>
		public static SelectableItem[] providerqualifierItems = new SelectableItem[] {
			new SelectableItem("1A","Blue Cross Provider Number"),
			new SelectableItem("1B","Blue Shield Provider Number"),
			new SelectableItem("1H","CHAMPUS Identification Number"),
			new SelectableItem("FH","Clinic Number"),
			new SelectableItem("EI","Employer’s Identification Number (EIN)"),
			new SelectableItem("1J","Facility ID Number"),
			new SelectableItem("LU","Location Number"),
			new SelectableItem("BQ","Health Maintenance Organization Code Number"),
			new SelectableItem("XX","National Provider Identifier (NPI)"),
			new SelectableItem("ZZ","Taxonomy Code"),
			new SelectableItem("1D","Medicaid Provider Number"),
			new SelectableItem("1C","Medicare Provider Number"),
			new SelectableItem("B3","Preferred Provider Organization Number"),
			new SelectableItem("G2","Provider Commercial Number"),
			new SelectableItem("G5","Provider Site Number"),
			new SelectableItem("SY","Social Security Number"),
			new SelectableItem("X5","State Industrial Accident Provider Number"),
			new SelectableItem("0B","State License Number"),
			new SelectableItem("U3","Unique Supplier Identification Number (USIN)"),
			new SelectableItem("1G","UPIN Number"), };
		/// <summary>
		/// Five identifier qualifiers for a subscriber. "SY" carries the same Social Security
		/// meaning as in providerqualifierItems, while "23" is qualified in its label with a
		/// restricted use, shown as the text states.
		/// </summary>
		public static SelectableItem[] subscriberqualifierItems = new SelectableItem[] {
			new SelectableItem("1W","Member Identification Number"),
			new SelectableItem("SY","Social Security Number"),
			new SelectableItem("23","Client Number - (IHS/CHS only)"),
			new SelectableItem("IG","Insurance Policy Number"),
			new SelectableItem("Y4","Agency Claim Number"), };
		/// <summary>
		/// Four payor identifier qualifiers. "NF" and "TJ" are letter codes, while "2U" starts with
		/// a digit. All are compared as plain strings, never as numbers.
		/// </summary>
		public static SelectableItem[] payorqualifierItems = new SelectableItem[] {
			new SelectableItem("2U","Payor Identification"),
			new SelectableItem("FY","Claim Office Number"),
			new SelectableItem("NF","National Association of Insurance Commissioners"),
			new SelectableItem("TJ","Federal Taxpayer’s Identification Number"), };
		/// <summary>
		/// Contact method codes. "EM" means Electronic Mail here, Employment in causecodeItems and
		/// E-Mail in paperworkTransmitCode, and "FX" also appears in paperworkTransmitCode. A value
		/// is only meaningful against the table it was chosen from.
		/// </summary>
		public static SelectableItem[] communicationItems = new SelectableItem[] {
			new SelectableItem("EM","Electronic Mail"),
			new SelectableItem("FX","Facsimile"),
			new SelectableItem("TE","Telephone"),
			new SelectableItem("EX","Telephone Extension"), };
		/// <summary>
		/// Single-letter codes whose array order follows their labels: Primary, then Secondary,
		/// then Tertiary. "S" here is unrelated to "S" (Single) in maritalstatusItems.
		/// </summary>
		public static SelectableItem[] payerSequenceItems = new SelectableItem[] {
			new SelectableItem("P","Primary"),
			new SelectableItem("S","Secondary"),
			new SelectableItem("T","Tertiary (indicates ‘payer of last resort’)"), };
		/// <summary>
		/// Twenty-six relationship codes, not sorted by code: "18" (Self) comes first and "21"
		/// (Unknown) last. Codes such as "01", "04" and "09" keep their leading zero as strings, so
		/// an exact lookup with "1" would not find Spouse. "G8" is the only code with a letter.
		/// </summary>
		public static SelectableItem[] relationshipItems = new SelectableItem[] {
			new SelectableItem("18","Self"),
			new SelectableItem("19","Child"),
			new SelectableItem("17","Stepchild"),
			new SelectableItem("09","Adopted Child"),
			new SelectableItem("10","Foster Child"),
			new SelectableItem("05","Grandchild"),
			new SelectableItem("24","Dependent of a Minor Dependent"),
			new SelectableItem("07","Nephew or Niece"),
			new SelectableItem("15","Ward"),
			new SelectableItem("43","Child Where Insured Has No Financial Responsibility"),
			new SelectableItem("22","Handicapped Dependent"),
			new SelectableItem("23","Sponsored Dependent"),
			new SelectableItem("36","Emancipated Minor"),
			new SelectableItem("01","Spouse"),
			new SelectableItem("53","Life Partner"),
			new SelectableItem("29","Significant Other"),
			new SelectableItem("32","Mother"),
			new SelectableItem("33","Father"),
			new SelectableItem("04","Grandparent"),
			new SelectableItem("34","Other Adult"),
			new SelectableItem("20","Employee"),
			new SelectableItem("39","Organ Donor"),
			new SelectableItem("40","Cadaver Donor"),
			new SelectableItem("41","Injured Plaintiff"),
			new SelectableItem("G8","Other Relationship"),
			new SelectableItem("21","Unknown"), };
		/// <summary>
		/// Thirty-four two-digit facility codes, kept as strings so "01", "04" and "09" retain
		/// their leading zero. A linear scan such as contains reads every entry in order, so the
		/// position of an entry never affects whether it is found.
		/// </summary>
		public static SelectableItem[] facilityItems = new SelectableItem[] {
			new SelectableItem("01","Pharmacy"),
			new SelectableItem("04","Homeless Shelter"),
			new SelectableItem("09","Prison/Correctional Facility"),
			new SelectableItem("11","Office"),
			new SelectableItem("12","Home"),
			new SelectableItem("13","Assisted Living Facility"),
			new SelectableItem("14","Group Home"),
			new SelectableItem("21","Inpatient Hospital"),
			new SelectableItem("22","Outpatient Hospital"),
			new SelectableItem("23","Emergency Room - Hospital"),
			new SelectableItem("24","Ambulatory Surgical Center"),
			new SelectableItem("25","Birthing Center"),
			new SelectableItem("26","Military Treatment Facility"),
			new SelectableItem("31","Skilled Nursing Facility"),
			new SelectableItem("32","Nursing Facility"),
			new SelectableItem("33","Custodial Care Facility"),
			new SelectableItem("34","Hospice"),
			new SelectableItem("41","Ambulance - Land"),
			new SelectableItem("42","Ambulance - Air or Water"),
			new SelectableItem("51","Inpatient Psychiatric Facility"),
			new SelectableItem("52","Psychiatric Facility Partial Hospitalization"),
			new SelectableItem("53","Community Mental Health Center"),
			new SelectableItem("54","Intermediate Care Facility/Mentally Retarded"),
			new SelectableItem("55","Residential Substance Abuse Treatment Facility"),
			new SelectableItem("56","Psychiatric Residential Treatment Center"),
			new SelectableItem("50","Federally Qualified Health Center"),
			new SelectableItem("60","Mass Immunization Center"),
			new SelectableItem("61","Comprehensive Inpatient Rehabilitation Facility"),
			new SelectableItem("62","Comprehensive Outpatient Rehabilitation Facility"),
			new SelectableItem("65","End Stage Renal Disease Treatment Facility"),
			new SelectableItem("71","State or Local Public Health Clinic"),
			new SelectableItem("72","Rural Health Clinic"),
			new SelectableItem("81","Independent Laboratory"),
			new SelectableItem("99","Other Unlisted Facility"), };
		/// <summary>
		/// Nine entries, each with a long descriptive label. The codes "12" through "16" also
		/// appear in claimtypeItems with unrelated labels, so a value from one list cannot be read
		/// through the other.
		/// </summary>
		public static SelectableItem[] insuranceTypeItems = new SelectableItem[] {
			new SelectableItem("12","Medicare Secondary Working Aged Beneficiary or  Spouse with Employer Group Health Plan"),
			new SelectableItem("13","Medicare Secondary End-Stage Renal Disease Beneficiary in the 12 month coordination period with an employer’s group health plan"),
			new SelectableItem("14","Medicare Secondary, No-fault Insurance including Auto is Primary"),
			new SelectableItem("15","Medicare Secondary Worker’s Compensation"),
			new SelectableItem("16","Medicare Secondary Public Health Service (PHS) or Other Federal Agency"),
			new SelectableItem("41","Medicare Secondary Black Lung"),
			new SelectableItem("42","Medicare Secondary Veteran’s Administration"),
			new SelectableItem("43","Medicare Secondary Disabled Beneficiary Under Age 65 with Large Group Health Plan (LGHP)"),
			new SelectableItem("47","Medicare Secondary, Other Liability Insurance is Primary"), };
		/// <summary>
		/// Fifteen payer type codes. "MB" and "MC" repeat claimtypeItems entries with the same
		/// labels, "HM" repeats one with a slightly different label, and "AP" means Auto Insurance
		/// Policy here but Another Party Responsible in causecodeItems.
		/// </summary>
		public static SelectableItem[] payertypeItems = new SelectableItem[] {
			new SelectableItem("AP","Auto Insurance Policy"),
			new SelectableItem("C1","Commercial"),
			new SelectableItem("CP","Medicare Conditionally Primary"),
			new SelectableItem("GP","Group Policy"),
			new SelectableItem("HM","Health Maintenance Organization (HMO)"),
			new SelectableItem("IP","Individual Policy"),
			new SelectableItem("LD","Long Term Policy"),
			new SelectableItem("LT","Litigation"),
			new SelectableItem("MB","Medicare Part B"),
			new SelectableItem("MC","Medicaid"),
			new SelectableItem("MI","Medigap Part B"),
			new SelectableItem("MP","Medicare Primary"),
			new SelectableItem("OT","Other"),
			new SelectableItem("PP","Personal Payment (Cash - No Insurance)"),
			new SelectableItem("SP","Supplemental Policy"), };

		/// <summary>
		/// A plain string array, so each suffix is both the stored value and the displayed text,
		/// and it works directly with contains(string[], string). The comparison is exact, so "II"
		/// matches but "ii" or "Jr." do not.
		/// </summary>
		public static string[] namesuffixItems = new string[] {
			"II",
			"III",
			"IV",
			"Jr",
			"Sr",
			"OD",
			"MD", };

		/// <summary>
		/// Four prefixes written without a trailing period. contains(nameprefixItems, "Dr.") is
		/// false while "Dr" is true, so input with punctuation must be normalised before the check.
		/// </summary>
		public static string[] nameprefixItems = new string[] {
			"Dr",
			"Mr",
			"Mrs",
			"Ms", };

		/// <summary>
		/// Codes "1", "6", "7" and "8", with labels that begin with the code and a hyphen, such as
		/// "1-Original". Values 2 to 5 have no entry, so a lookup for them finds nothing.
		/// </summary>
		public static SelectableItem[] submissionItems = new SelectableItem[] {
			new SelectableItem("1","1-Original"),
			new SelectableItem("6","6-Corrected, Adjustment of prior claim"),
			new SelectableItem("7","7-Replacement of prior claim"),
			new SelectableItem("8","8-VOID, cancel of prior claim"), };
		/// <summary>
		/// One-letter codes A, B, C and P. "A" here is unrelated to "A" in releaseItems; the two
		/// tables share letters but not meanings.
		/// </summary>
		public static SelectableItem[] assignmentItems = new SelectableItem[] {
			new SelectableItem("A","Assigned"),
			new SelectableItem("B","Assignment Accepted on Clinical Lab Services Only"),
			new SelectableItem("C","Not Assigned"),
			new SelectableItem("P","Patient Refuses to Assign"), };
		/// <summary>
		/// Six one-letter codes. "O" is the letter O, not zero, and under string comparison "0"
		/// would not match it. The labels carry the full wording of each release condition.
		/// </summary>
		public static SelectableItem[] releaseItems = new SelectableItem[] {
			new SelectableItem("A","Appropriate Release of Information on File at Health Care Service Provider or at Utilization Review Organization"),
			new SelectableItem("I","Informed Consent to Release Medical Information for Conditions or Diagnoses Regulated by Federal Statutes"),
			new SelectableItem("M","The Provider has Limited or Restricted Ability to Release Data Related to a Claim"),
			new SelectableItem("N","No, Provider is Not Allowed to Release Data"),
			new SelectableItem("O","On file at Payor or at Plan Sponsor"),
			new SelectableItem("Y","Yes, Provider has a Signed Statement Permitting Release of Medical Billing Data Related to a Claim"), };
		/// <summary>
		/// Five one-letter codes whose labels cite blocks 12 and 13 of the HCFA-1500 Claim Form.
		/// "B" covers both blocks, "M" only block 13 and "S" only block 12, while "P" covers a
		/// patient who was not physically present.
		/// </summary>
		public static SelectableItem[] sigsourceItems = new SelectableItem[] {
			new SelectableItem("B","Signed signature authorization form or forms for both HCFA-1500 Claim Form block 12 and block 13 are on file"),
			new SelectableItem("C","Signed HCFA-1500 Claim Form on file"),
			new SelectableItem("M","Signed signature authorization form for HCFA-1500 Claim Form block 13 on file"),
			new SelectableItem("P","Signature generated by provider because the patient was not physically present for services"),
			new SelectableItem("S","Signed signature authorization form for HCFA-1500 Claim Form block 12 on file"), };
		/// <summary>
		/// Four two-letter codes. "OA" here means Other Accident, while claimAmountQualifiers uses
		/// "OA" for Other adjustments, and "EM" and "AP" also recur elsewhere with other meanings.
		/// </summary>
		public static SelectableItem[] causecodeItems = new SelectableItem[] {
			new SelectableItem("AA","Auto-Accident"),
			new SelectableItem("AP","Another Party Responsible"),
			new SelectableItem("EM","Employment"),
			new SelectableItem("OA","Other Accident"), };
		/// <summary>
		/// Seven two-digit codes with a leading zero: 01, 02, 03, 05, 07, 08 and 09. The numbers
		/// are not contiguous, so no code can be derived by counting positions. Index 3 holds "05",
		/// not "04".
		/// </summary>
		public static SelectableItem[] specialprogramItems = new SelectableItem[] {
			new SelectableItem("01","Early & Periodic Screening, Diagnosis, and Treatment (EPSDT) or Child Health Assessment Program (CHAP)"),
			new SelectableItem("02","Physically Handicapped Children’s Program"),
			new SelectableItem("03","Special Federal Funding"),
			new SelectableItem("05","Disability"),
			new SelectableItem("07","Induced Abortion - Danger to Life"),
			new SelectableItem("08","Induced Abortion - Rape or Incest"),
			new SelectableItem("09","Second Opinion or Surgery"), };
		/// <summary>
		/// Eleven codes "1" to "11" without leading zeros, unlike specialprogramItems. The array
		/// keeps numeric order by position; a plain string sort would instead give "1", "10", "11",
		/// "2", which would move Administration Delay and Other between the first two entries.
		/// </summary>
		public static SelectableItem[] delayreasonItems = new SelectableItem[] {
			new SelectableItem("1","Proof of Eligibility Unknown or Unavailable"),
			new SelectableItem("2","Litigation"),
			new SelectableItem("3","Authorization Delays"),
			new SelectableItem("4","Delay in Certifying Provider"),
			new SelectableItem("5","Delay in Supplying Billing Forms"),
			new SelectableItem("6","Delay in Delivery of Custom-made Appliances"),
			new SelectableItem("7","Third Party Processing Delay"),
			new SelectableItem("8","Delay in Eligibility Determination"),
			new SelectableItem("9","Original Claim Rejected or Denied Due to a Reason Unrelated to the Billing Limitation Rules"),
			new SelectableItem("10","Administration Delay in the Prior Approval Process"),
			new SelectableItem("11","Other"), };
		/// <summary>
		/// Five codes L1 to L5 for the reason a replacement was made. The letter prefix keeps them
		/// distinct from numeric codes in the other tables.
		/// </summary>
		public static SelectableItem[] replacementreasonItems = new SelectableItem[] {
			new SelectableItem("L1","General Standard of 20 Degree or .5 Diopter Sphere or Cylinder Change Met"),
			new SelectableItem("L2","Replacement Due to Loss or Theft"),
			new SelectableItem("L3","Replacement Due to Breakage or Damage"),
			new SelectableItem("L4","Replacement Due to Patient Preference"),
			new SelectableItem("L5","Replacement Due to Medical Reason"), };
		/// <summary>
		/// Codes such as "231H00000X" are ten characters ending in X. The first seven entries come
		/// before the grouped run that follows, and two of their codes, "156FX1800X" and
		/// "261QS0132X", occur again later. A scan that stops at the first match returns the
		/// earlier entry. Labels are not unique either: "173000000X" and "209800000X" both read
		/// Legal Medicine, so a label alone cannot recover its code.
		/// </summary>
		public static SelectableItem[] taxonomyItems = new SelectableItem[] {
			new SelectableItem("231H00000X","Audiologist"),
			new SelectableItem("152W00000X","Optometrist"),
			new SelectableItem("207W00000X","Ophthalmology"),
			new SelectableItem("156F00000X","Technician/Technologist"),
			new SelectableItem("156FX1800X","Technician/Technologist-Optician"),
			new SelectableItem("261QS0132X","Ophthalmologic Surgery"),
			new SelectableItem("193400000X","Single Specialty"),
			new SelectableItem("101Y00000X","Counselor"),
			new SelectableItem("101YA0400X","Counselor-Addiction"),
			new SelectableItem("101YM0800X","Counselor-Mental Health"),
			new SelectableItem("101YP1600X","Counselor-Pastoral"),
			new SelectableItem("101YP2500X","Counselor-Professional"),
			new SelectableItem("101YS0200X","Counselor-School"),
			new SelectableItem("102L00000X","Psychoanalyst"),
			new SelectableItem("102X00000X","Poetry Therapist"),
			new SelectableItem("103G00000X","Clinical Neuropsychologist"),
			new SelectableItem("103GC0700X","Clinical Neuropsychologist-Clinical"),
			new SelectableItem("103K00000X","Behavior Analyst"),
			new SelectableItem("103T00000X","Psychologist"),
			new SelectableItem("103TA0400X","Psychologist-Addiction"),
			new SelectableItem("103TA0700X","Psychologist-Adult Development & Aging"),
			new SelectableItem("103TB0200X","Psychologist-Cognitive & Behavioral"),
			new SelectableItem("103TC0700X","Psychologist-Clinical"),
			new SelectableItem("103TC1900X","Psychologist-Counseling"),
			new SelectableItem("103TC2200X","Psychologist-Clinical Child & Adolescent"),
			new SelectableItem("103TE1000X","Psychologist-Educational"),
			new SelectableItem("103TE1100X","Psychologist-Exercise & Sports"),
			new SelectableItem("103TF0000X","Psychologist-Family"),
			new SelectableItem("103TF0200X","Psychologist-Forensic"),
			new SelectableItem("103TH0004X","Psychologist-Health"),
			new SelectableItem("103TH0100X","Psychologist-Health Service"),
			new SelectableItem("103TM1700X","Psychologist-Men & Masculinity"),
			new SelectableItem("103TM1800X","Psychologist-Mental Retardation & Developmental Disabilities"),
			new SelectableItem("103TP0016X","Psychologist-Prescribing (Medical)"),
			new SelectableItem("103TP0814X","Psychologist-Psychoanalysis"),
			new SelectableItem("103TP2700X","Psychologist-Psychotherapy"),
			new SelectableItem("103TP2701X","Psychologist-Group Psychotherapy"),
			new SelectableItem("103TR0400X","Psychologist-Rehabilitation"),
			new SelectableItem("103TS0200X","Psychologist-School"),
			new SelectableItem("103TW0100X","Psychologist-Women"),
			new SelectableItem("104100000X","Social Worker"),
			new SelectableItem("1041C0700X","Social Worker-Clinical"),
			new SelectableItem("1041S0200X","Social Worker-School"),
			new SelectableItem("106E00000X","Assistant Behavior Analyst"),
			new SelectableItem("106H00000X","Marriage & Family Therapist"),
			new SelectableItem("106S00000X","Behavior Technician"),
			new SelectableItem("111N00000X","Chiropractor"),
			new SelectableItem("111NI0013X","Chiropractor-Independent Medical Examiner"),
			new SelectableItem("111NI0900X","Chiropractor-Internist"),
			new SelectableItem("111NN0400X","Chiropractor-Neurology"),
			new SelectableItem("111NN1001X","Chiropractor-Nutrition"),
			new SelectableItem("111NP0017X","Chiropractor-Pediatric Chiropractor"),
			new SelectableItem("111NR0200X","Chiropractor-Radiology"),
			new SelectableItem("111NR0400X","Chiropractor-Rehabilitation"),
			new SelectableItem("111NS0005X","Chiropractor-Sports Physician"),
			new SelectableItem("111NT0100X","Chiropractor-Thermography"),
			new SelectableItem("111NX0100X","Chiropractor-Occupational Health"),
			new SelectableItem("111NX0800X","Chiropractor-Orthopedic"),
			new SelectableItem("122300000X","Dentist"),
			new SelectableItem("1223D0001X","Dentist-Dental Public Health"),
			new SelectableItem("1223D0004X","Dentist-Dentist Anesthesiologist"),
			new SelectableItem("1223E0200X","Dentist-Endodontics"),
			new SelectableItem("1223G0001X","Dentist-General Practice"),
			new SelectableItem("1223P0106X","Dentist-Oral and Maxillofacial Pathology"),
			new SelectableItem("1223P0221X","Dentist-Pediatric Dentistry"),
			new SelectableItem("1223P0300X","Dentist-Periodontics"),
			new SelectableItem("1223P0700X","Dentist-Prosthodontics"),
			new SelectableItem("1223S0112X","Dentist-Oral and Maxillofacial Surgery"),
			new SelectableItem("1223X0008X","Dentist-Oral and Maxillofacial Radiology"),
			new SelectableItem("1223X0400X","Dentist-Orthodontics and Dentofacial Orthopedics"),
			new SelectableItem("1223X2210X","Dentist-Orofacial Pain"),
			new SelectableItem("122400000X","Denturist"),
			new SelectableItem("124Q00000X","Dental Hygienist"),
			new SelectableItem("125J00000X","Dental Therapist"),
			new SelectableItem("125K00000X","Advanced Practice Dental Therapist"),
			new SelectableItem("125Q00000X","Oral Medicinist"),
			new SelectableItem("126800000X","Dental Assistant"),
			new SelectableItem("126900000X","Dental Laboratory Technician"),
			new SelectableItem("132700000X","Dietary Manager"),
			new SelectableItem("133N00000X","Nutritionist"),
			new SelectableItem("133NN1002X","Nutritionist-Nutrition, Education"),
			new SelectableItem("133V00000X","Dietitian, Registered"),
			new SelectableItem("133VN1004X","Dietitian, Registered-Nutrition, Pediatric"),
			new SelectableItem("133VN1005X","Dietitian, Registered-Nutrition, Renal"),
			new SelectableItem("133VN1006X","Dietitian, Registered-Nutrition, Metabolic"),
			new SelectableItem("133VN1101X","Dietitian, Registered-Nutrition, Gerontological"),
			new SelectableItem("133VN1201X","Dietitian, Registered-Nutrition, Obesity and Weight Management"),
			new SelectableItem("133VN1301X","Dietitian, Registered-Nutrition, Oncology"),
			new SelectableItem("133VN1401X","Dietitian, Registered-Nutrition, Pediatric Critical Care"),
			new SelectableItem("133VN1501X","Dietitian, Registered-Nutrition, Sports Dietetics"),
			new SelectableItem("136A00000X","Dietetic Technician, Registered"),
			new SelectableItem("146D00000X","Personal Emergency Response Attendant"),
			new SelectableItem("146L00000X","Emergency Medical Technician, Paramedic"),
			new SelectableItem("146M00000X","Emergency Medical Technician, Intermediate"),
			new SelectableItem("146N00000X","Emergency Medical Technician, Basic"),
			new SelectableItem("152WC0802X","Optometrist-Corneal and Contact Management"),
			new SelectableItem("152WL0500X","Optometrist-Low Vision Rehabilitation"),
			new SelectableItem("152WP0200X","Optometrist-Pediatrics"),
			new SelectableItem("152WS0006X","Optometrist-Sports Vision"),
			new SelectableItem("152WV0400X","Optometrist-Vision Therapy"),
			new SelectableItem("152WX0102X","Optometrist-Occupational Vision"),
			new SelectableItem("156FC0800X","Technician/Technologist-Contact Lens"),
			new SelectableItem("156FC0801X","Technician/Technologist-Contact Lens Fitter"),
			new SelectableItem("156FX1100X","Technician/Technologist-Ophthalmic"),
			new SelectableItem("156FX1101X","Technician/Technologist-Ophthalmic Assistant"),
			new SelectableItem("156FX1201X","Technician/Technologist-Optometric Assistant"),
			new SelectableItem("156FX1202X","Technician/Technologist-Optometric Technician"),
			new SelectableItem("156FX1700X","Technician/Technologist-Ocularist"),
			new SelectableItem("156FX1800X","Technician/Technologist-Optician"),
			new SelectableItem("156FX1900X","Technician/Technologist-Orthoptist"),
			new SelectableItem("163W00000X","Registered Nurse"),
			new SelectableItem("163WA0400X","Registered Nurse-Addiction"),
			new SelectableItem("163WA2000X","Registered Nurse-Administrator"),
			new SelectableItem("163WC0200X","Registered Nurse-Critical Care Medicine"),
			new SelectableItem("163WC0400X","Registered Nurse-Case Management"),
			new SelectableItem("163WC1400X","Registered Nurse-College Health"),
			new SelectableItem("163WC1500X","Registered Nurse-Community Health"),
			new SelectableItem("163WC1600X","Registered Nurse-Continuing Education/Staff Development"),
			new SelectableItem("163WC2100X","Registered Nurse-Continence Care"),
			new SelectableItem("163WC3500X","Registered Nurse-Cardiac Rehabilitation"),
			new SelectableItem("163WD0400X","Registered Nurse-Diabetes Educator"),
			new SelectableItem("163WD1100X","Registered Nurse-Dialysis, Peritoneal"),
			new SelectableItem("163WE0003X","Registered Nurse-Emergency"),
			new SelectableItem("163WE0900X","Registered Nurse-Enterostomal Therapy"),
			new SelectableItem("163WF0300X","Registered Nurse-Flight"),
			new SelectableItem("163WG0000X","Registered Nurse-General Practice"),
			new SelectableItem("163WG0100X","Registered Nurse-Gastroenterology"),
			new SelectableItem("163WG0600X","Registered Nurse-Gerontology"),
			new SelectableItem("163WH0200X","Registered Nurse-Home Health"),
			new SelectableItem("163WH0500X","Registered Nurse-Hemodialysis"),
			new SelectableItem("163WH1000X","Registered Nurse-Hospice"),
			new SelectableItem("163WI0500X","Registered Nurse-Infusion Therapy"),
			new SelectableItem("163WI0600X","Registered Nurse-Infection Control"),
			new SelectableItem("163WL0100X","Registered Nurse-Lactation Consultant"),
			new SelectableItem("163WM0102X","Registered Nurse-Maternal Newborn"),
			new SelectableItem("163WM0705X","Registered Nurse-Medical-Surgical"),
			new SelectableItem("163WM1400X","Registered Nurse-Nurse Massage Therapist (NMT)"),
			new SelectableItem("163WN0002X","Registered Nurse-Neonatal Intensive Care"),
			new SelectableItem("163WN0003X","Registered Nurse-Neonatal, Low-Risk"),
			new SelectableItem("163WN0300X","Registered Nurse-Nephrology"),
			new SelectableItem("163WN0800X","Registered Nurse-Neuroscience"),
			new SelectableItem("163WN1003X","Registered Nurse-Nutrition Support"),
			new SelectableItem("163WP0000X","Registered Nurse-Pain Management"),
			new SelectableItem("163WP0200X","Registered Nurse-Pediatrics"),
			new SelectableItem("163WP0218X","Registered Nurse-Pediatric Oncology"),
			new SelectableItem("163WP0807X","Registered Nurse-Psychiatric/Mental Health, Child & Adolescent"),
			new SelectableItem("163WP0808X","Registered Nurse-Psychiatric/Mental Health"),
			new SelectableItem("163WP0809X","Registered Nurse-Psychiatric/Mental Health, Adult"),
			new SelectableItem("163WP1700X","Registered Nurse-Perinatal"),
			new SelectableItem("163WP2201X","Registered Nurse-Ambulatory Care"),
			new SelectableItem("163WR0006X","Registered Nurse-Registered Nurse First Assistant"),
			new SelectableItem("163WR0400X","Registered Nurse-Rehabilitation"),
			new SelectableItem("163WR1000X","Registered Nurse-Reproductive Endocrinology/Infertility"),
			new SelectableItem("163WS0121X","Registered Nurse-Plastic Surgery"),
			new SelectableItem("163WS0200X","Registered Nurse-School"),
			new SelectableItem("163WU0100X","Registered Nurse-Urology"),
			new SelectableItem("163WW0000X","Registered Nurse-Wound Care"),
			new SelectableItem("163WW0101X","Registered Nurse-Women's Health Care, Ambulatory"),
			new SelectableItem("163WX0002X","Registered Nurse-Obstetric, High-Risk"),
			new SelectableItem("163WX0003X","Registered Nurse-Obstetric, Inpatient"),
			new SelectableItem("163WX0106X","Registered Nurse-Occupational Health"),
			new SelectableItem("163WX0200X","Registered Nurse-Oncology"),
			new SelectableItem("163WX0601X","Registered Nurse-Otorhinolaryngology & Head-Neck"),
			new SelectableItem("163WX0800X","Registered Nurse-Orthopedic"),
			new SelectableItem("163WX1100X","Registered Nurse-Ophthalmic"),
			new SelectableItem("163WX1500X","Registered Nurse-Ostomy Care"),
			new SelectableItem("164W00000X","Licensed Practical Nurse"),
			new SelectableItem("164X00000X","Licensed Vocational Nurse"),
			new SelectableItem("167G00000X","Licensed Psychiatric Technician"),
			new SelectableItem("170100000X","Medical Genetics, Ph.D. Medical Genetics"),
			new SelectableItem("170300000X","Genetic Counselor, MS"),
			new SelectableItem("171000000X","Military Health Care Provider"),
			new SelectableItem("1710I1002X","Military Health Care Provider-Independent Duty Corpsman"),
			new SelectableItem("1710I1003X","Military Health Care Provider-Independent Duty Medical Technicians"),
			new SelectableItem("171100000X","Acupuncturist"),
			new SelectableItem("171M00000X","Case Manager/Care Coordinator"),
			new SelectableItem("171R00000X","Interpreter"),
			new SelectableItem("171W00000X","Contractor"),
			new SelectableItem("171WH0202X","Contractor-Home Modifications"),
			new SelectableItem("171WV0202X","Contractor-Vehicle Modifications"),
			new SelectableItem("172A00000X","Driver"),
			new SelectableItem("172M00000X","Mechanotherapist"),
			new SelectableItem("172P00000X","Naprapath"),
			new SelectableItem("172V00000X","Community Health Worker"),
			new SelectableItem("173000000X","Legal Medicine"),
			new SelectableItem("173C00000X","Reflexologist"),
			new SelectableItem("173F00000X","Sleep Specialist, PhD"),
			new SelectableItem("174200000X","Meals"),
			new SelectableItem("174400000X","Specialist"),
			new SelectableItem("1744G0900X","Specialist-Graphics Designer"),
			new SelectableItem("1744P3200X","Specialist-Prosthetics Case Management"),
			new SelectableItem("1744R1102X","Specialist-Research Study"),
			new SelectableItem("1744R1103X","Specialist-Research Data Abstracter/Coder"),
			new SelectableItem("174H00000X","Health Educator"),
			new SelectableItem("174M00000X","Veterinarian"),
			new SelectableItem("174MM1900X","Veterinarian-Medical Research"),
			new SelectableItem("174N00000X","Lactation Consultant, Non-RN"),
			new SelectableItem("174V00000X","Clinical Ethicist"),
			new SelectableItem("175F00000X","Naturopath"),
			new SelectableItem("175L00000X","Homeopath"),
			new SelectableItem("175M00000X","Midwife, Lay"),
			new SelectableItem("175T00000X","Peer Specialist"),
			new SelectableItem("176B00000X","Midwife"),
			new SelectableItem("176P00000X","Funeral Director"),
			new SelectableItem("177F00000X","Lodging"),
			new SelectableItem("183500000X","Pharmacist"),
			new SelectableItem("1835C0205X","Pharmacist-Critical Care"),
			new SelectableItem("1835G0000X","Pharmacist-General Practice"),
			new SelectableItem("1835G0303X","Pharmacist-Geriatric"),
			new SelectableItem("1835N0905X","Pharmacist-Nuclear"),
			new SelectableItem("1835N1003X","Pharmacist-Nutrition Support"),
			new SelectableItem("1835P0018X","Pharmacist-Pharmacist Clinician (PhC)/ Clinical Pharmacy Specialist"),
			new SelectableItem("1835P0200X","Pharmacist-Pediatrics"),
			new SelectableItem("1835P1200X","Pharmacist-Pharmacotherapy"),
			new SelectableItem("1835P1300X","Pharmacist-Psychiatric"),
			new SelectableItem("1835P2201X","Pharmacist-Ambulatory Care"),
			new SelectableItem("1835X0200X","Pharmacist-Oncology"),
			new SelectableItem("183700000X","Pharmacy Technician"),
			new SelectableItem("193200000X","Multi-Specialty"),
			new SelectableItem("202C00000X","Independent Medical Examiner"),
			new SelectableItem("202K00000X","Phlebology"),
			new SelectableItem("204C00000X","Neuromusculoskeletal Medicine, Sports Medicine"),
			new SelectableItem("204D00000X","Neuromusculoskeletal Medicine & OMM"),
			new SelectableItem("204E00000X","Oral & Maxillofacial Surgery"),
			new SelectableItem("204F00000X","Transplant Surgery"),
			new SelectableItem("204R00000X","Electrodiagnostic Medicine"),
			new SelectableItem("207K00000X","Allergy & Immunology"),
			new SelectableItem("207KA0200X","Allergy & Immunology-Allergy"),
			new SelectableItem("207KI0005X","Allergy & Immunology-Clinical & Laboratory Immunology"),
			new SelectableItem("207L00000X","Anesthesiology"),
			new SelectableItem("207LA0401X","Anesthesiology-Addiction Medicine"),
			new SelectableItem("207LC0200X","Anesthesiology-Critical Care Medicine"),
			new SelectableItem("207LH0002X","Anesthesiology-Hospice and Palliative Medicine"),
			new SelectableItem("207LP2900X","Anesthesiology-Pain Medicine"),
			new SelectableItem("207LP3000X","Anesthesiology-Pediatric Anesthesiology"),
			new SelectableItem("207N00000X","Dermatology"),
			new SelectableItem("207ND0101X","Dermatology-MOHS-Micrographic Surgery"),
			new SelectableItem("207ND0900X","Dermatology-Dermatopathology"),
			new SelectableItem("207NI0002X","Dermatology-Clinical & Laboratory Dermatological Immunology"),
			new SelectableItem("207NP0225X","Dermatology-Pediatric Dermatology"),
			new SelectableItem("207NS0135X","Dermatology-Procedural Dermatology"),
			new SelectableItem("207P00000X","Emergency Medicine"),
			new SelectableItem("207PE0004X","Emergency Medicine-Emergency Medical Services"),
			new SelectableItem("207PE0005X","Emergency Medicine-Undersea and Hyperbaric Medicine"),
			new SelectableItem("207PH0002X","Emergency Medicine-Hospice and Palliative Medicine"),
			new SelectableItem("207PP0204X","Emergency Medicine-Pediatric Emergency Medicine"),
			new SelectableItem("207PS0010X","Emergency Medicine-Sports Medicine"),
			new SelectableItem("207PT0002X","Emergency Medicine-Medical Toxicology"),
			new SelectableItem("207Q00000X","Family Medicine"),
			new SelectableItem("207QA0000X","Family Medicine-Adolescent Medicine"),
			new SelectableItem("207QA0401X","Family Medicine-Addiction Medicine"),
			new SelectableItem("207QA0505X","Family Medicine-Adult Medicine"),
			new SelectableItem("207QB0002X","Family Medicine-Obesity Medicine"),
			new SelectableItem("207QG0300X","Family Medicine-Geriatric Medicine"),
			new SelectableItem("207QH0002X","Family Medicine-Hospice and Palliative Medicine"),
			new SelectableItem("207QS0010X","Family Medicine-Sports Medicine"),
			new SelectableItem("207QS1201X","Family Medicine-Sleep Medicine"),
			new SelectableItem("207R00000X","Internal Medicine"),
			new SelectableItem("207RA0000X","Internal Medicine-Adolescent Medicine"),
			new SelectableItem("207RA0001X","Internal Medicine-Advanced Heart Failure and Transplant Cardiology"),
			new SelectableItem("207RA0002X","Internal Medicine-Adult Congenital Heart Disease"),
			new SelectableItem("207RA0201X","Internal Medicine-Allergy & Immunology"),
			new SelectableItem("207RA0401X","Internal Medicine-Addiction Medicine"),
			new SelectableItem("207RB0002X","Internal Medicine-Obesity Medicine"),
			new SelectableItem("207RC0000X","Internal Medicine-Cardiovascular Disease"),
			new SelectableItem("207RC0001X","Internal Medicine-Clinical Cardiac Electrophysiology"),
			new SelectableItem("207RC0200X","Internal Medicine-Critical Care Medicine"),
			new SelectableItem("207RE0101X","Internal Medicine-Endocrinology, Diabetes & Metabolism"),
			new SelectableItem("207RG0100X","Internal Medicine-Gastroenterology"),
			new SelectableItem("207RG0300X","Internal Medicine-Geriatric Medicine"),
			new SelectableItem("207RH0000X","Internal Medicine-Hematology"),
			new SelectableItem("207RH0002X","Internal Medicine-Hospice and Palliative Medicine"),
			new SelectableItem("207RH0003X","Internal Medicine-Hematology & Oncology"),
			new SelectableItem("207RH0005X","Internal Medicine-Hypertension Specialist"),
			new SelectableItem("207RI0001X","Internal Medicine-Clinical & Laboratory Immunology"),
			new SelectableItem("207RI0008X","Internal Medicine-Hepatology"),
			new SelectableItem("207RI0011X","Internal Medicine-Interventional Cardiology"),
			new SelectableItem("207RI0200X","Internal Medicine-Infectious Disease"),
			new SelectableItem("207RM1200X","Internal Medicine-Magnetic Resonance Imaging (MRI)"),
			new SelectableItem("207RN0300X","Internal Medicine-Nephrology"),
			new SelectableItem("207RP1001X","Internal Medicine-Pulmonary Disease"),
			new SelectableItem("207RR0500X","Internal Medicine-Rheumatology"),
			new SelectableItem("207RS0010X","Internal Medicine-Sports Medicine"),
			new SelectableItem("207RS0012X","Internal Medicine-Sleep Medicine"),
			new SelectableItem("207RT0003X","Internal Medicine-Transplant Hepatology"),
			new SelectableItem("207RX0202X","Internal Medicine-Medical Oncology"),
			new SelectableItem("207SC0300X","Medical Genetics-Clinical Cytogenetics"),
			new SelectableItem("207SG0201X","Medical Genetics-Clinical Genetics (M.D.)"),
			new SelectableItem("207SG0202X","Medical Genetics-Clinical Biochemical Genetics"),
			new SelectableItem("207SG0203X","Medical Genetics-Clinical Molecular Genetics"),
			new SelectableItem("207SG0205X","Medical Genetics-Ph.D. Medical Genetics"),
			new SelectableItem("207SM0001X","Medical Genetics-Molecular Genetic Pathology"),
			new SelectableItem("207T00000X","Neurological Surgery"),
			new SelectableItem("207U00000X","Nuclear Medicine"),
			new SelectableItem("207UN0901X","Nuclear Medicine-Nuclear Cardiology"),
			new SelectableItem("207UN0902X","Nuclear Medicine-Nuclear Imaging & Therapy"),
			new SelectableItem("207UN0903X","Nuclear Medicine-In Vivo & In Vitro Nuclear Medicine"),
			new SelectableItem("207V00000X","Obstetrics & Gynecology"),
			new SelectableItem("207VB0002X","Obstetrics & Gynecology-Obesity Medicine"),
			new SelectableItem("207VC0200X","Obstetrics & Gynecology-Critical Care Medicine"),
			new SelectableItem("207VE0102X","Obstetrics & Gynecology-Reproductive Endocrinology"),
			new SelectableItem("207VF0040X","Obstetrics & Gynecology-Female Pelvic Medicine and Reconstructive Surgery"),
			new SelectableItem("207VG0400X","Obstetrics & Gynecology-Gynecology"),
			new SelectableItem("207VH0002X","Obstetrics & Gynecology-Hospice and Palliative Medicine"),
			new SelectableItem("207VM0101X","Obstetrics & Gynecology-Maternal & Fetal Medicine"),
			new SelectableItem("207VX0000X","Obstetrics & Gynecology-Obstetrics"),
			new SelectableItem("207VX0201X","Obstetrics & Gynecology-Gynecologic Oncology"),
			new SelectableItem("207WX0009X","Ophthalmology-Glaucoma Specialist"),
			new SelectableItem("207WX0107X","Ophthalmology-Retina Specialist"),
			new SelectableItem("207WX0108X","Ophthalmology-Uveitis and Ocular Inflammatory Disease"),
			new SelectableItem("207WX0109X","Ophthalmology-Neuro-ophthalmology"),
			new SelectableItem("207WX0110X","Ophthalmology-Pediatric Ophthalmology and Strabismus Specialist"),
			new SelectableItem("207WX0120X","Ophthalmology-Cornea and External Diseases Specialist"),
			new SelectableItem("207WX0200X","Ophthalmology-Ophthalmic Plastic and Reconstructive Surgery"),
			new SelectableItem("207XP3100X","Orthopaedic Surgery-Pediatric Orthopaedic Surgery"),
			new SelectableItem("207XS0106X","Orthopaedic Surgery-Hand Surgery"),
			new SelectableItem("207XS0114X","Orthopaedic Surgery-Adult Reconstructive Orthopaedic Surgery"),
			new SelectableItem("207XS0117X","Orthopaedic Surgery-Orthopaedic Surgery of the Spine"),
			new SelectableItem("207XX0004X","Orthopaedic Surgery-Foot and Ankle Surgery"),
			new SelectableItem("207XX0005X","Orthopaedic Surgery-Sports Medicine"),
			new SelectableItem("207XX0801X","Orthopaedic Surgery-Orthopaedic Trauma"),
			new SelectableItem("207Y00000X","Otolaryngology"),
			new SelectableItem("207YP0228X","Otolaryngology-Pediatric Otolaryngology"),
			new SelectableItem("207YS0012X","Otolaryngology-Sleep Medicine"),
			new SelectableItem("207YS0123X","Otolaryngology-Facial Plastic Surgery"),
			new SelectableItem("207YX0007X","Otolaryngology-Plastic Surgery within the Head & Neck"),
			new SelectableItem("207YX0602X","Otolaryngology-Otolaryngic Allergy"),
			new SelectableItem("207YX0901X","Otolaryngology-Otology & Neurotology"),
			new SelectableItem("207YX0905X","Otolaryngology-Otolaryngology/Facial Plastic Surgery"),
			new SelectableItem("207ZB0001X","Pathology-Blood Banking & Transfusion Medicine"),
			new SelectableItem("207ZC0006X","Pathology-Clinical Pathology"),
			new SelectableItem("207ZC0008X","Pathology-Clinical Informatics"),
			new SelectableItem("207ZC0500X","Pathology-Cytopathology"),
			new SelectableItem("207ZD0900X","Pathology-Dermatopathology"),
			new SelectableItem("207ZF0201X","Pathology-Forensic Pathology"),
			new SelectableItem("207ZH0000X","Pathology-Hematology"),
			new SelectableItem("207ZI0100X","Pathology-Immunopathology"),
			new SelectableItem("207ZM0300X","Pathology-Medical Microbiology"),
			new SelectableItem("207ZN0500X","Pathology-Neuropathology"),
			new SelectableItem("207ZP0007X","Pathology-Molecular Genetic Pathology"),
			new SelectableItem("207ZP0101X","Pathology-Anatomic Pathology"),
			new SelectableItem("207ZP0102X","Pathology-Anatomic Pathology & Clinical Pathology"),
			new SelectableItem("207ZP0104X","Pathology-Chemical Pathology"),
			new SelectableItem("207ZP0105X","Pathology-Clinical Pathology/Laboratory Medicine"),
			new SelectableItem("207ZP0213X","Pathology-Pediatric Pathology"),
			new SelectableItem("208000000X","Pediatrics"),
			new SelectableItem("2080A0000X","Pediatrics-Adolescent Medicine"),
			new SelectableItem("2080B0002X","Pediatrics-Obesity Medicine"),
			new SelectableItem("2080C0008X","Pediatrics-Child Abuse Pediatrics"),
			new SelectableItem("2080H0002X","Pediatrics-Hospice and Palliative Medicine"),
			new SelectableItem("2080I0007X","Pediatrics-Clinical & Laboratory Immunology"),
			new SelectableItem("2080N0001X","Pediatrics-Neonatal-Perinatal Medicine"),
			new SelectableItem("2080P0006X","Pediatrics-Developmental - Behavioral Pediatrics"),
			new SelectableItem("2080P0008X","Pediatrics-Neurodevelopmental Disabilities"),
			new SelectableItem("2080P0201X","Pediatrics-Pediatric Allergy/Immunology"),
			new SelectableItem("2080P0202X","Pediatrics-Pediatric Cardiology"),
			new SelectableItem("2080P0203X","Pediatrics-Pediatric Critical Care Medicine"),
			new SelectableItem("2080P0204X","Pediatrics-Pediatric Emergency Medicine"),
			new SelectableItem("2080P0205X","Pediatrics-Pediatric Endocrinology"),
			new SelectableItem("2080P0206X","Pediatrics-Pediatric Gastroenterology"),
			new SelectableItem("2080P0207X","Pediatrics-Pediatric Hematology-Oncology"),
			new SelectableItem("2080P0208X","Pediatrics-Pediatric Infectious Diseases"),
			new SelectableItem("2080P0210X","Pediatrics-Pediatric Nephrology"),
			new SelectableItem("2080P0214X","Pediatrics-Pediatric Pulmonology"),
			new SelectableItem("2080P0216X","Pediatrics-Pediatric Rheumatology"),
			new SelectableItem("2080S0010X","Pediatrics-Sports Medicine"),
			new SelectableItem("2080S0012X","Pediatrics-Sleep Medicine"),
			new SelectableItem("2080T0002X","Pediatrics-Medical Toxicology"),
			new SelectableItem("2080T0004X","Pediatrics-Pediatric Transplant Hepatology"),
			new SelectableItem("208100000X","Physical Medicine & Rehabilitation"),
			new SelectableItem("2081H0002X","Physical Medicine & Rehabilitation-Hospice and Palliative Medicine"),
			new SelectableItem("2081N0008X","Physical Medicine & Rehabilitation-Neuromuscular Medicine"),
			new SelectableItem("2081P0004X","Physical Medicine & Rehabilitation-Spinal Cord Injury Medicine"),
			new SelectableItem("2081P0010X","Physical Medicine & Rehabilitation-Pediatric Rehabilitation Medicine"),
			new SelectableItem("2081P0301X","Physical Medicine & Rehabilitation-Brain Injury Medicine"),
			new SelectableItem("2081P2900X","Physical Medicine & Rehabilitation-Pain Medicine"),
			new SelectableItem("2081S0010X","Physical Medicine & Rehabilitation-Sports Medicine"),
			new SelectableItem("208200000X","Plastic Surgery"),
			new SelectableItem("2082S0099X","Plastic Surgery-Plastic Surgery Within the Head and Neck"),
			new SelectableItem("2082S0105X","Plastic Surgery-Surgery of the Hand"),
			new SelectableItem("2083A0100X","Preventive Medicine-Aerospace Medicine"),
			new SelectableItem("2083A0300X","Preventive Medicine-Addiction Medicine"),
			new SelectableItem("2083B0002X","Preventive Medicine-Obesity Medicine"),
			new SelectableItem("2083C0008X","Preventive Medicine-Clinical Informatics"),
			new SelectableItem("2083P0011X","Preventive Medicine-Undersea and Hyperbaric Medicine"),
			new SelectableItem("2083P0500X","Preventive Medicine-Preventive Medicine/Occupational Environmental Medicine"),
			new SelectableItem("2083P0901X","Preventive Medicine-Public Health & General Preventive Medicine"),
			new SelectableItem("2083S0010X","Preventive Medicine-Sports Medicine"),
			new SelectableItem("2083T0002X","Preventive Medicine-Medical Toxicology"),
			new SelectableItem("2083X0100X","Preventive Medicine-Occupational Medicine"),
			new SelectableItem("2084A0401X","Psychiatry & Neurology-Addiction Medicine"),
			new SelectableItem("2084A2900X","Psychiatry & Neurology-Neurocritical Care"),
			new SelectableItem("2084B0002X","Psychiatry & Neurology-Obesity Medicine"),
			new SelectableItem("2084B0040X","Psychiatry & Neurology-Behavioral Neurology & Neuropsychiatry"),
			new SelectableItem("2084D0003X","Psychiatry & Neurology-Diagnostic Neuroimaging"),
			new SelectableItem("2084F0202X","Psychiatry & Neurology-Forensic Psychiatry"),
			new SelectableItem("2084H0002X","Psychiatry & Neurology-Hospice and Palliative Medicine"),
			new SelectableItem("2084N0008X","Psychiatry & Neurology-Neuromuscular Medicine"),
			new SelectableItem("2084N0400X","Psychiatry & Neurology-Neurology"),
			new SelectableItem("2084N0402X","Psychiatry & Neurology-Neurology with Special Qualifications in Child Neurology"),
			new SelectableItem("2084N0600X","Psychiatry & Neurology-Clinical Neurophysiology"),
			new SelectableItem("2084P0005X","Psychiatry & Neurology-Neurodevelopmental Disabilities"),
			new SelectableItem("2084P0015X","Psychiatry & Neurology-Psychosomatic Medicine"),
			new SelectableItem("2084P0301X","Psychiatry & Neurology-Brain Injury Medicine"),
			new SelectableItem("2084P0800X","Psychiatry & Neurology-Psychiatry"),
			new SelectableItem("2084P0802X","Psychiatry & Neurology-Addiction Psychiatry"),
			new SelectableItem("2084P0804X","Psychiatry & Neurology-Child & Adolescent Psychiatry"),
			new SelectableItem("2084P0805X","Psychiatry & Neurology-Geriatric Psychiatry"),
			new SelectableItem("2084P2900X","Psychiatry & Neurology-Pain Medicine"),
			new SelectableItem("2084S0010X","Psychiatry & Neurology-Sports Medicine"),
			new SelectableItem("2084S0012X","Psychiatry & Neurology-Sleep Medicine"),
			new SelectableItem("2084V0102X","Psychiatry & Neurology-Vascular Neurology"),
			new SelectableItem("2085B0100X","Radiology-Body Imaging"),
			new SelectableItem("2085D0003X","Radiology-Diagnostic Neuroimaging"),
			new SelectableItem("2085H0002X","Radiology-Hospice and Palliative Medicine"),
			new SelectableItem("2085N0700X","Radiology-Neuroradiology"),
			new SelectableItem("2085N0904X","Radiology-Nuclear Radiology"),
			new SelectableItem("2085P0229X","Radiology-Pediatric Radiology"),
			new SelectableItem("2085R0001X","Radiology-Radiation Oncology"),
			new SelectableItem("2085R0202X","Radiology-Diagnostic Radiology"),
			new SelectableItem("2085R0203X","Radiology-Therapeutic Radiology"),
			new SelectableItem("2085R0204X","Radiology-Vascular & Interventional Radiology"),
			new SelectableItem("2085R0205X","Radiology-Radiological Physics"),
			new SelectableItem("2085U0001X","Radiology-Diagnostic Ultrasound"),
			new SelectableItem("208600000X","Surgery"),
			new SelectableItem("2086H0002X","Surgery-Hospice and Palliative Medicine"),
			new SelectableItem("2086S0102X","Surgery-Surgical Critical Care"),
			new SelectableItem("2086S0105X","Surgery-Surgery of the Hand"),
			new SelectableItem("2086S0120X","Surgery-Pediatric Surgery"),
			new SelectableItem("2086S0122X","Surgery-Plastic and Reconstructive Surgery"),
			new SelectableItem("2086S0127X","Surgery-Trauma Surgery"),
			new SelectableItem("2086S0129X","Surgery-Vascular Surgery"),
			new SelectableItem("2086X0206X","Surgery-Surgical Oncology"),
			new SelectableItem("208800000X","Urology"),
			new SelectableItem("2088F0040X","Urology-Female Pelvic Medicine and Reconstructive Surgery"),
			new SelectableItem("2088P0231X","Urology-Pediatric Urology"),
			new SelectableItem("208C00000X","Colon & Rectal Surgery"),
			new SelectableItem("208D00000X","General Practice"),
			new SelectableItem("208G00000X","Thoracic Surgery (Cardiothoracic Vascular Surgery)"),
			new SelectableItem("208M00000X","Hospitalist"),
			new SelectableItem("208U00000X","Clinical Pharmacology"),
			new SelectableItem("208VP0000X","Pain Medicine-Pain Medicine"),
			new SelectableItem("208VP0014X","Pain Medicine-Interventional Pain Medicine"),
			new SelectableItem("209800000X","Legal Medicine"),
			new SelectableItem("211D00000X","Assistant, Podiatric"),
			new SelectableItem("213E00000X","Podiatrist"),
			new SelectableItem("213EG0000X","Podiatrist-General Practice"),
			new SelectableItem("213EP0504X","Podiatrist-Public Medicine"),
			new SelectableItem("213EP1101X","Podiatrist-Primary Podiatric Medicine"),
			new SelectableItem("213ER0200X","Podiatrist-Radiology"),
			new SelectableItem("213ES0000X","Podiatrist-Sports Medicine"),
			new SelectableItem("213ES0103X","Podiatrist-Foot & Ankle Surgery"),
			new SelectableItem("213ES0131X","Podiatrist-Foot Surgery"),
			new SelectableItem("221700000X","Art Therapist"),
			new SelectableItem("222Q00000X","Developmental Therapist"),
			new SelectableItem("222Z00000X","Orthotist"),
			new SelectableItem("224900000X","Mastectomy Fitter"),
			new SelectableItem("224L00000X","Pedorthist"),
			new SelectableItem("224P00000X","Prosthetist"),
			new SelectableItem("224Y00000X","Clinical Exercise Physiologist"),
			new SelectableItem("224Z00000X","Occupational Therapy Assistant"),
			new SelectableItem("224ZE0001X","Occupational Therapy Assistant-Environmental Modification"),
			new SelectableItem("224ZF0002X","Occupational Therapy Assistant-Feeding, Eating & Swallowing"),
			new SelectableItem("224ZL0004X","Occupational Therapy Assistant-Low Vision"),
			new SelectableItem("224ZR0403X","Occupational Therapy Assistant-Driving and Community Mobility"),
			new SelectableItem("225000000X","Orthotic Fitter"),
			new SelectableItem("225100000X","Physical Therapist"),
			new SelectableItem("2251C2600X","Physical Therapist-Cardiopulmonary"),
			new SelectableItem("2251E1200X","Physical Therapist-Ergonomics"),
			new SelectableItem("2251E1300X","Physical Therapist-Electrophysiology, Clinical"),
			new SelectableItem("2251G0304X","Physical Therapist-Geriatrics"),
			new SelectableItem("2251H1200X","Physical Therapist-Hand"),
			new SelectableItem("2251H1300X","Physical Therapist-Human Factors"),
			new SelectableItem("2251N0400X","Physical Therapist-Neurology"),
			new SelectableItem("2251P0200X","Physical Therapist-Pediatrics"),
			new SelectableItem("2251S0007X","Physical Therapist-Sports"),
			new SelectableItem("2251X0800X","Physical Therapist-Orthopedic"),
			new SelectableItem("225200000X","Physical Therapy Assistant"),
			new SelectableItem("225400000X","Rehabilitation Practitioner"),
			new SelectableItem("225500000X","Specialist/Technologist"),
			new SelectableItem("2255A2300X","Specialist/Technologist-Athletic Trainer"),
			new SelectableItem("2255R0406X","Specialist/Technologist-Rehabilitation, Blind"),
			new SelectableItem("225600000X","Dance Therapist"),
			new SelectableItem("225700000X","Massage Therapist"),
			new SelectableItem("225800000X","Recreation Therapist"),
			new SelectableItem("225A00000X","Music Therapist"),
			new SelectableItem("225B00000X","Pulmonary Function Technologist"),
			new SelectableItem("225C00000X","Rehabilitation Counselor"),
			new SelectableItem("225CA2400X","Rehabilitation Counselor-Assistive Technology Practitioner"),
			new SelectableItem("225CA2500X","Rehabilitation Counselor-Assistive Technology Supplier"),
			new SelectableItem("225CX0006X","Rehabilitation Counselor-Orientation and Mobility Training Provider"),
			new SelectableItem("225X00000X","Occupational Therapist"),
			new SelectableItem("225XE0001X","Occupational Therapist-Environmental Modification"),
			new SelectableItem("225XE1200X","Occupational Therapist-Ergonomics"),
			new SelectableItem("225XF0002X","Occupational Therapist-Feeding, Eating & Swallowing"),
			new SelectableItem("225XG0600X","Occupational Therapist-Gerontology"),
			new SelectableItem("225XH1200X","Occupational Therapist-Hand"),
			new SelectableItem("225XH1300X","Occupational Therapist-Human Factors"),
			new SelectableItem("225XL0004X","Occupational Therapist-Low Vision"),
			new SelectableItem("225XM0800X","Occupational Therapist-Mental Health"),
			new SelectableItem("225XN1300X","Occupational Therapist-Neurorehabilitation"),
			new SelectableItem("225XP0019X","Occupational Therapist-Physical Rehabilitation"),
			new SelectableItem("225XP0200X","Occupational Therapist-Pediatrics"),
			new SelectableItem("225XR0403X","Occupational Therapist-Driving and Community Mobility"),
			new SelectableItem("226000000X","Recreational Therapist Assistant"),
			new SelectableItem("226300000X","Kinesiotherapist"),
			new SelectableItem("227800000X","Respiratory Therapist, Certified"),
			new SelectableItem("2278C0205X","Respiratory Therapist, Certified-Critical Care"),
			new SelectableItem("2278E0002X","Respiratory Therapist, Certified-Emergency Care"),
			new SelectableItem("2278E1000X","Respiratory Therapist, Certified-Educational"),
			new SelectableItem("2278G0305X","Respiratory Therapist, Certified-Geriatric Care"),
			new SelectableItem("2278G1100X","Respiratory Therapist, Certified-General Care"),
			new SelectableItem("2278H0200X","Respiratory Therapist, Certified-Home Health"),
			new SelectableItem("2278P1004X","Respiratory Therapist, Certified-Pulmonary Diagnostics"),
			new SelectableItem("2278P1005X","Respiratory Therapist, Certified-Pulmonary Rehabilitation"),
			new SelectableItem("2278P1006X","Respiratory Therapist, Certified-Pulmonary Function Technologist"),
			new SelectableItem("2278P3800X","Respiratory Therapist, Certified-Palliative/Hospice"),
			new SelectableItem("2278P3900X","Respiratory Therapist, Certified-Neonatal/Pediatrics"),
			new SelectableItem("2278P4000X","Respiratory Therapist, Certified-Patient Transport"),
			new SelectableItem("2278S1500X","Respiratory Therapist, Certified-SNF/Subacute Care"),
			new SelectableItem("227900000X","Respiratory Therapist, Registered"),
			new SelectableItem("2279C0205X","Respiratory Therapist, Registered-Critical Care"),
			new SelectableItem("2279E0002X","Respiratory Therapist, Registered-Emergency Care"),
			new SelectableItem("2279E1000X","Respiratory Therapist, Registered-Educational"),
			new SelectableItem("2279G0305X","Respiratory Therapist, Registered-Geriatric Care"),
			new SelectableItem("2279G1100X","Respiratory Therapist, Registered-General Care"),
			new SelectableItem("2279H0200X","Respiratory Therapist, Registered-Home Health"),
			new SelectableItem("2279P1004X","Respiratory Therapist, Registered-Pulmonary Diagnostics"),
			new SelectableItem("2279P1005X","Respiratory Therapist, Registered-Pulmonary Rehabilitation"),
			new SelectableItem("2279P1006X","Respiratory Therapist, Registered-Pulmonary Function Technologist"),
			new SelectableItem("2279P3800X","Respiratory Therapist, Registered-Palliative/Hospice"),
			new SelectableItem("2279P3900X","Respiratory Therapist, Registered-Neonatal/Pediatrics"),
			new SelectableItem("2279P4000X","Respiratory Therapist, Registered-Patient Transport"),
			new SelectableItem("2279S1500X","Respiratory Therapist, Registered-SNF/Subacute Care"),
			new SelectableItem("229N00000X","Anaplastologist"),
			new SelectableItem("231HA2400X","Audiologist-Assistive Technology Practitioner"),
			new SelectableItem("231HA2500X","Audiologist-Assistive Technology Supplier"),
			new SelectableItem("235500000X","Specialist/Technologist"),
			new SelectableItem("2355A2700X","Specialist/Technologist-Audiology Assistant"),
			new SelectableItem("2355S0801X","Specialist/Technologist-Speech-Language Assistant"),
			new SelectableItem("235Z00000X","Speech-Language Pathologist"),
			new SelectableItem("237600000X","Audiologist-Hearing Aid Fitter"),
			new SelectableItem("237700000X","Hearing Instrument Specialist"),
			new SelectableItem("242T00000X","Perfusionist"),
			new SelectableItem("243U00000X","Radiology Practitioner Assistant"),
			new SelectableItem("246Q00000X","Specialist/Technologist, Pathology"),
			new SelectableItem("246QB0000X","Specialist/Technologist, Pathology-Blood Banking"),
			new SelectableItem("246QC1000X","Specialist/Technologist, Pathology-Chemistry"),
			new SelectableItem("246QC2700X","Specialist/Technologist, Pathology-Cytotechnology"),
			new SelectableItem("246QH0000X","Specialist/Technologist, Pathology-Hematology"),
			new SelectableItem("246QH0401X","Specialist/Technologist, Pathology-Hemapheresis Practitioner"),
			new SelectableItem("246QH0600X","Specialist/Technologist, Pathology-Histology"),
			new SelectableItem("246QI0000X","Specialist/Technologist, Pathology-Immunology"),
			new SelectableItem("246QL0900X","Specialist/Technologist, Pathology-Laboratory Management"),
			new SelectableItem("246QL0901X","Specialist/Technologist, Pathology-Laboratory Management, Diplomate"),
			new SelectableItem("246QM0706X","Specialist/Technologist, Pathology-Medical Technologist"),
			new SelectableItem("246QM0900X","Specialist/Technologist, Pathology-Microbiology"),
			new SelectableItem("246R00000X","Technician, Pathology"),
			new SelectableItem("246RH0600X","Technician, Pathology-Histology"),
			new SelectableItem("246RM2200X","Technician, Pathology-Medical Laboratory"),
			new SelectableItem("246RP1900X","Technician, Pathology-Phlebotomy"),
			new SelectableItem("246W00000X","Technician, Cardiology"),
			new SelectableItem("246X00000X","Specialist/Technologist Cardiovascular"),
			new SelectableItem("246XC2901X","Specialist/Technologist Cardiovascular-Cardiovascular Invasive Specialist"),
			new SelectableItem("246XC2903X","Specialist/Technologist Cardiovascular-Vascular Specialist"),
			new SelectableItem("246XS1301X","Specialist/Technologist Cardiovascular-Sonography"),
			new SelectableItem("246Y00000X","Specialist/Technologist, Health Information"),
			new SelectableItem("246YC3301X","Specialist/Technologist, Health Information-Coding Specialist, Hospital Based"),
			new SelectableItem("246YC3302X","Specialist/Technologist, Health Information-Coding Specialist, Physician Office Based"),
			new SelectableItem("246YR1600X","Specialist/Technologist, Health Information-Registered Record Administrator"),
			new SelectableItem("246Z00000X","Specialist/Technologist, Other"),
			new SelectableItem("246ZA2600X","Specialist/Technologist, Other-Art, Medical"),
			new SelectableItem("246ZB0301X","Specialist/Technologist, Other-Biomedical Engineering"),
			new SelectableItem("246ZB0302X","Specialist/Technologist, Other-Biomedical Photographer"),
			new SelectableItem("246ZB0500X","Specialist/Technologist, Other-Biochemist"),
			new SelectableItem("246ZB0600X","Specialist/Technologist, Other-Biostatistician"),
			new SelectableItem("246ZC0007X","Specialist/Technologist, Other-Surgical Assistant"),
			new SelectableItem("246ZE0500X","Specialist/Technologist, Other-EEG"),
			new SelectableItem("246ZE0600X","Specialist/Technologist, Other-Electroneurodiagnostic"),
			new SelectableItem("246ZG0701X","Specialist/Technologist, Other-Graphics Methods"),
			new SelectableItem("246ZG1000X","Specialist/Technologist, Other-Geneticist, Medical (PhD)"),
			new SelectableItem("246ZI1000X","Specialist/Technologist, Other-Illustration, Medical"),
			new SelectableItem("246ZN0300X","Specialist/Technologist, Other-Nephrology"),
			new SelectableItem("246ZS0410X","Specialist/Technologist, Other-Surgical Technologist"),
			new SelectableItem("246ZX2200X","Specialist/Technologist, Other-Orthopedic Assistant"),
			new SelectableItem("247000000X","Technician, Health Information"),
			new SelectableItem("2470A2800X","Technician, Health Information-Assistant Record Technician"),
			new SelectableItem("247100000X","Radiologic Technologist"),
			new SelectableItem("2471B0102X","Radiologic Technologist-Bone Densitometry"),
			new SelectableItem("2471C1101X","Radiologic Technologist-Cardiovascular-Interventional Technology"),
			new SelectableItem("2471C1106X","Radiologic Technologist-Cardiac-Interventional Technology"),
			new SelectableItem("2471C3401X","Radiologic Technologist-Computed Tomography"),
			new SelectableItem("2471C3402X","Radiologic Technologist-Radiography"),
			new SelectableItem("2471M1202X","Radiologic Technologist-Magnetic Resonance Imaging"),
			new SelectableItem("2471M2300X","Radiologic Technologist-Mammography"),
			new SelectableItem("2471N0900X","Radiologic Technologist-Nuclear Medicine Technology"),
			new SelectableItem("2471Q0001X","Radiologic Technologist-Quality Management"),
			new SelectableItem("2471R0002X","Radiologic Technologist-Radiation Therapy"),
			new SelectableItem("2471S1302X","Radiologic Technologist-Sonography"),
			new SelectableItem("2471V0105X","Radiologic Technologist-Vascular Sonography"),
			new SelectableItem("2471V0106X","Radiologic Technologist-Vascular-Interventional Technology"),
			new SelectableItem("247200000X","Technician, Other"),
			new SelectableItem("2472B0301X","Technician, Other-Biomedical Engineering"),
			new SelectableItem("2472D0500X","Technician, Other-Darkroom"),
			new SelectableItem("2472E0500X","Technician, Other-EEG"),
			new SelectableItem("2472R0900X","Technician, Other-Renal Dialysis"),
			new SelectableItem("2472V0600X","Technician, Other-Veterinary"),
			new SelectableItem("247ZC0005X","Pathology-Clinical Laboratory Director, Non-physician"),
			new SelectableItem("251300000X","Local Education Agency (LEA)"),
			new SelectableItem("251B00000X","Case Management"),
			new SelectableItem("251C00000X","Day Training, Developmentally Disabled Services"),
			new SelectableItem("251E00000X","Home Health"),
			new SelectableItem("251F00000X","Home Infusion"),
			new SelectableItem("251G00000X","Hospice Care, Community Based"),
			new SelectableItem("251J00000X","Nursing Care"),
			new SelectableItem("251K00000X","Public Health or Welfare"),
			new SelectableItem("251S00000X","Community/Behavioral Health"),
			new SelectableItem("251T00000X","Program of All-Inclusive Care for the Elderly (PACE) Provider Organization"),
			new SelectableItem("251V00000X","Voluntary or Charitable"),
			new SelectableItem("251X00000X","Supports Brokerage"),
			new SelectableItem("252Y00000X","Early Intervention Provider Agency"),
			new SelectableItem("253J00000X","Foster Care Agency"),
			new SelectableItem("253Z00000X","In Home Supportive Care"),
			new SelectableItem("261Q00000X","Clinic/Center"),
			new SelectableItem("261QA0005X","Clinic/Center-Ambulatory Family Planning Facility"),
			new SelectableItem("261QA0006X","Clinic/Center-Ambulatory Fertility Facility"),
			new SelectableItem("261QA0600X","Clinic/Center-Adult Day Care"),
			new SelectableItem("261QA0900X","Clinic/Center-Amputee"),
			new SelectableItem("261QA1903X","Clinic/Center-Ambulatory Surgical"),
			new SelectableItem("261QA3000X","Clinic/Center-Augmentative Communication"),
			new SelectableItem("261QB0400X","Clinic/Center-Birthing"),
			new SelectableItem("261QC0050X","Clinic/Center-Critical Access Hospital"),
			new SelectableItem("261QC1500X","Clinic/Center-Community Health"),
			new SelectableItem("261QC1800X","Clinic/Center-Corporate Health"),
			new SelectableItem("261QD0000X","Clinic/Center-Dental"),
			new SelectableItem("261QD1600X","Clinic/Center-Developmental Disabilities"),
			new SelectableItem("261QE0002X","Clinic/Center-Emergency Care"),
			new SelectableItem("261QE0700X","Clinic/Center-End-Stage Renal Disease (ESRD) Treatment"),
			new SelectableItem("261QE0800X","Clinic/Center-Endoscopy"),
			new SelectableItem("261QF0050X","Clinic/Center-Family Planning, Non-Surgical"),
			new SelectableItem("261QF0400X","Clinic/Center-Federally Qualified Health Center (FQHC)"),
			new SelectableItem("261QG0250X","Clinic/Center-Genetics"),
			new SelectableItem("261QH0100X","Clinic/Center-Health Service"),
			new SelectableItem("261QH0700X","Clinic/Center-Hearing and Speech"),
			new SelectableItem("261QI0500X","Clinic/Center-Infusion Therapy"),
			new SelectableItem("261QL0400X","Clinic/Center-Lithotripsy"),
			new SelectableItem("261QM0801X","Clinic/Center-Mental Health (Including Community Mental Health Center)"),
			new SelectableItem("261QM0850X","Clinic/Center-Adult Mental Health"),
			new SelectableItem("261QM0855X","Clinic/Center-Adolescent and Children Mental Health"),
			new SelectableItem("261QM1000X","Clinic/Center-Migrant Health"),
			new SelectableItem("261QM1100X","Clinic/Center-Military/U.S. Coast Guard Outpatient"),
			new SelectableItem("261QM1101X","Clinic/Center-Military and U.S. Coast Guard Ambulatory Procedure"),
			new SelectableItem("261QM1102X","Clinic/Center-Military Outpatient Operational (Transportable) Component"),
			new SelectableItem("261QM1103X","Clinic/Center-Military Ambulatory Procedure Visits Operational (Transportable)"),
			new SelectableItem("261QM1200X","Clinic/Center-Magnetic Resonance Imaging (MRI)"),
			new SelectableItem("261QM1300X","Clinic/Center-Multi-Specialty"),
			new SelectableItem("261QM2500X","Clinic/Center-Medical Specialty"),
			new SelectableItem("261QM2800X","Clinic/Center-Methadone"),
			new SelectableItem("261QM3000X","Clinic/Center-Medically Fragile Infants and Children Day Care"),
			new SelectableItem("261QP0904X","Clinic/Center-Public Health, Federal"),
			new SelectableItem("261QP0905X","Clinic/Center-Public Health, State or Local"),
			new SelectableItem("261QP1100X","Clinic/Center-Podiatric"),
			new SelectableItem("261QP2000X","Clinic/Center-Physical Therapy"),
			new SelectableItem("261QP2300X","Clinic/Center-Primary Care"),
			new SelectableItem("261QP2400X","Clinic/Center-Prison Health"),
			new SelectableItem("261QP3300X","Clinic/Center-Pain"),
			new SelectableItem("261QR0200X","Clinic/Center-Radiology"),
			new SelectableItem("261QR0206X","Clinic/Center-Radiology, Mammography"),
			new SelectableItem("261QR0207X","Clinic/Center-Radiology, Mobile Mammography"),
			new SelectableItem("261QR0208X","Clinic/Center-Radiology, Mobile"),
			new SelectableItem("261QR0400X","Clinic/Center-Rehabilitation"),
			new SelectableItem("261QR0401X","Clinic/Center-Rehabilitation, Comprehensive Outpatient Rehabilitation Facility (CORF)"),
			new SelectableItem("261QR0404X","Clinic/Center-Rehabilitation, Cardiac Facilities"),
			new SelectableItem("261QR0405X","Clinic/Center-Rehabilitation, Substance Use Disorder"),
			new SelectableItem("261QR0800X","Clinic/Center-Recovery Care"),
			new SelectableItem("261QR1100X","Clinic/Center-Research"),
			new SelectableItem("261QR1300X","Clinic/Center-Rural Health"),
			new SelectableItem("261QS0112X","Clinic/Center-Oral and Maxillofacial Surgery"),
			new SelectableItem("261QS0132X","Clinic/Center-Ophthalmologic Surgery"),
			new SelectableItem("261QS1000X","Clinic/Center-Student Health"),
			new SelectableItem("261QS1200X","Clinic/Center-Sleep Disorder Diagnostic"),
			new SelectableItem("261QU0200X","Clinic/Center-Urgent Care"),
			new SelectableItem("261QV0200X","Clinic/Center-VA"),
			new SelectableItem("261QX0100X","Clinic/Center-Occupational Medicine"),
			new SelectableItem("261QX0200X","Clinic/Center-Oncology"),
			new SelectableItem("261QX0203X","Clinic/Center-Oncology, Radiation"),
			new SelectableItem("273100000X","Epilepsy Unit"),
			new SelectableItem("273R00000X","Psychiatric Unit"),
			new SelectableItem("273Y00000X","Rehabilitation Unit"),
			new SelectableItem("275N00000X","Medicare Defined Swing Bed Unit"),
			new SelectableItem("276400000X","Rehabilitation, Substance Use Disorder Unit"),
			new SelectableItem("281P00000X","Chronic Disease Hospital"),
			new SelectableItem("281PC2000X","Chronic Disease Hospital-Children"),
			new SelectableItem("282E00000X","Long Term Care Hospital"),
			new SelectableItem("282J00000X","Religious Nonmedical Health Care Institution"),
			new SelectableItem("282N00000X","General Acute Care Hospital"),
			new SelectableItem("282NC0060X","General Acute Care Hospital-Critical Access"),
			new SelectableItem("282NC2000X","General Acute Care Hospital-Children"),
			new SelectableItem("282NR1301X","General Acute Care Hospital-Rural"),
			new SelectableItem("282NW0100X","General Acute Care Hospital-Women"),
			new SelectableItem("283Q00000X","Psychiatric Hospital"),
			new SelectableItem("283X00000X","Rehabilitation Hospital"),
			new SelectableItem("283XC2000X","Rehabilitation Hospital-Children"),
			new SelectableItem("284300000X","Special Hospital"),
			new SelectableItem("286500000X","Military Hospital"),
			new SelectableItem("2865C1500X","Military Hospital-Community Health"),
			new SelectableItem("2865M2000X","Military Hospital-Military General Acute Care Hospital"),
			new SelectableItem("2865X1600X","Military Hospital-Military General Acute Care Hospital. Operational (Transportable)"),
			new SelectableItem("287300000X","Christian Science Sanitorium"),
			new SelectableItem("291900000X","Military Clinical Medical Laboratory"),
			new SelectableItem("291U00000X","Clinical Medical Laboratory"),
			new SelectableItem("292200000X","Dental Laboratory"),
			new SelectableItem("293D00000X","Physiological Laboratory"),
			new SelectableItem("302F00000X","Exclusive Provider Organization"),
			new SelectableItem("302R00000X","Health Maintenance Organization"),
			new SelectableItem("305R00000X","Preferred Provider Organization"),
			new SelectableItem("305S00000X","Point of Service"),
			new SelectableItem("310400000X","Assisted Living Facility"),
			new SelectableItem("3104A0625X","Assisted Living Facility-Assisted Living, Mental Illness"),
			new SelectableItem("3104A0630X","Assisted Living Facility-Assisted Living, Behavioral Disturbances"),
			new SelectableItem("310500000X","Intermediate Care Facility, Mental Illness"),
			new SelectableItem("311500000X","Alzheimer Center (Dementia Center)"),
			new SelectableItem("311Z00000X","Custodial Care Facility"),
			new SelectableItem("311ZA0620X","Custodial Care Facility-Adult Care Home"),
			new SelectableItem("313M00000X","Nursing Facility/Intermediate Care Facility"),
			new SelectableItem("314000000X","Skilled Nursing Facility"),
			new SelectableItem("3140N1450X","Skilled Nursing Facility-Nursing Care, Pediatric"),
			new SelectableItem("315D00000X","Hospice, Inpatient"),
			new SelectableItem("315P00000X","Intermediate Care Facility, Mentally Retarded"),
			new SelectableItem("317400000X","Christian Science Facility"),
			new SelectableItem("320600000X","Residential Treatment Facility, Mental Retardation and/or Developmental Disabilities"),
			new SelectableItem("320700000X","Residential Treatment Facility, Physical Disabilities"),
			new SelectableItem("320800000X","Community Based Residential Treatment Facility, Mental Illness"),
			new SelectableItem("320900000X","Community Based Residential Treatment Facility, Mental Retardation and/or Developmental Disabilities"),
			new SelectableItem("322D00000X","Residential Treatment Facility, Emotionally Disturbed Children"),
			new SelectableItem("323P00000X","Psychiatric Residential Treatment Facility"),
			new SelectableItem("324500000X","Substance Abuse Rehabilitation Facility"),
			new SelectableItem("3245S0500X","Substance Abuse Rehabilitation Facility-Substance Abuse Treatment, Children"),
			new SelectableItem("331L00000X","Blood Bank"),
			new SelectableItem("332000000X","Military/U.S. Coast Guard Pharmacy"),
			new SelectableItem("332100000X","Department of Veterans Affairs (VA) Pharmacy"),
			new SelectableItem("332800000X","Indian Health Service/Tribal/Urban Indian Health (I/T/U) Pharmacy"),
			new SelectableItem("332900000X","Non-Pharmacy Dispensing Site"),
			new SelectableItem("332B00000X","Durable Medical Equipment & Medical Supplies"),
			new SelectableItem("332BC3200X","Durable Medical Equipment & Medical Supplies-Customized Equipment"),
			new SelectableItem("332BD1200X","Durable Medical Equipment & Medical Supplies-Dialysis Equipment & Supplies"),
			new SelectableItem("332BN1400X","Durable Medical Equipment & Medical Supplies-Nursing Facility Supplies"),
			new SelectableItem("332BP3500X","Durable Medical Equipment & Medical Supplies-Parenteral & Enteral Nutrition"),
			new SelectableItem("332BX2000X","Durable Medical Equipment & Medical Supplies-Oxygen Equipment & Supplies"),
			new SelectableItem("332G00000X","Eye Bank"),
			new SelectableItem("332H00000X","Eyewear Supplier"),
			new SelectableItem("332S00000X","Hearing Aid Equipment"),
			new SelectableItem("332U00000X","Home Delivered Meals"),
			new SelectableItem("333300000X","Emergency Response System Companies"),
			new SelectableItem("333600000X","Pharmacy"),
			new SelectableItem("3336C0002X","Pharmacy-Clinic Pharmacy"),
			new SelectableItem("3336C0003X","Pharmacy-Community/Retail Pharmacy"),
			new SelectableItem("3336C0004X","Pharmacy-Compounding Pharmacy"),
			new SelectableItem("3336H0001X","Pharmacy-Home Infusion Therapy Pharmacy"),
			new SelectableItem("3336I0012X","Pharmacy-Institutional Pharmacy"),
			new SelectableItem("3336L0003X","Pharmacy-Long Term Care Pharmacy"),
			new SelectableItem("3336M0002X","Pharmacy-Mail Order Pharmacy"),
			new SelectableItem("3336M0003X","Pharmacy-Managed Care Organization Pharmacy"),
			new SelectableItem("3336N0007X","Pharmacy-Nuclear Pharmacy"),
			new SelectableItem("3336S0011X","Pharmacy-Specialty Pharmacy"),
			new SelectableItem("335E00000X","Prosthetic/Orthotic Supplier"),
			new SelectableItem("335G00000X","Medical Foods Supplier"),
			new SelectableItem("335U00000X","Organ Procurement Organization"),
			new SelectableItem("335V00000X","Portable X-ray and/or Other Portable Diagnostic Imaging Supplier"),
			new SelectableItem("341600000X","Ambulance"),
			new SelectableItem("3416A0800X","Ambulance-Air Transport"),
			new SelectableItem("3416L0300X","Ambulance-Land Transport"),
			new SelectableItem("3416S0300X","Ambulance-Water Transport"),
			new SelectableItem("341800000X","Military/U.S. Coast Guard Transport"),
			new SelectableItem("3418M1110X","Military/U.S. Coast Guard Transport-Military or U.S. Coast Guard Ambulance, Ground Transport"),
			new SelectableItem("3418M1120X","Military/U.S. Coast Guard Transport-Military or U.S. Coast Guard Ambulance, Air Transport"),
			new SelectableItem("3418M1130X","Military/U.S. Coast Guard Transport-Military or U.S. Coast Guard Ambulance, Water Transport"),
			new SelectableItem("343800000X","Secured Medical Transport (VAN)"),
			new SelectableItem("343900000X","Non-emergency Medical Transport (VAN)"),
			new SelectableItem("344600000X","Taxi"),
			new SelectableItem("344800000X","Air Carrier"),
			new SelectableItem("347B00000X","Bus"),
			new SelectableItem("347C00000X","Private Vehicle"),
			new SelectableItem("347D00000X","Train"),
			new SelectableItem("347E00000X","Transportation Broker"),
			new SelectableItem("363A00000X","Physician Assistant"),
			new SelectableItem("363AM0700X","Physician Assistant-Medical"),
			new SelectableItem("363AS0400X","Physician Assistant-Surgical"),
			new SelectableItem("363L00000X","Nurse Practitioner"),
			new SelectableItem("363LA2100X","Nurse Practitioner-Acute Care"),
			new SelectableItem("363LA2200X","Nurse Practitioner-Adult Health"),
			new SelectableItem("363LC0200X","Nurse Practitioner-Critical Care Medicine"),
			new SelectableItem("363LC1500X","Nurse Practitioner-Community Health"),
			new SelectableItem("363LF0000X","Nurse Practitioner-Family"),
			new SelectableItem("363LG0600X","Nurse Practitioner-Gerontology"),
			new SelectableItem("363LN0000X","Nurse Practitioner-Neonatal"),
			new SelectableItem("363LN0005X","Nurse Practitioner-Neonatal, Critical Care"),
			new SelectableItem("363LP0200X","Nurse Practitioner-Pediatrics"),
			new SelectableItem("363LP0222X","Nurse Practitioner-Pediatrics, Critical Care"),
			new SelectableItem("363LP0808X","Nurse Practitioner-Psychiatric/Mental Health"),
			new SelectableItem("363LP1700X","Nurse Practitioner-Perinatal"),
			new SelectableItem("363LP2300X","Nurse Practitioner-Primary Care"),
			new SelectableItem("363LS0200X","Nurse Practitioner-School"),
			new SelectableItem("363LW0102X","Nurse Practitioner-Women's Health"),
			new SelectableItem("363LX0001X","Nurse Practitioner-Obstetrics & Gynecology"),
			new SelectableItem("363LX0106X","Nurse Practitioner-Occupational Health"),
			new SelectableItem("364S00000X","Clinical Nurse Specialist"),
			new SelectableItem("364SA2100X","Clinical Nurse Specialist-Acute Care"),
			new SelectableItem("364SA2200X","Clinical Nurse Specialist-Adult Health"),
			new SelectableItem("364SC0200X","Clinical Nurse Specialist-Critical Care Medicine"),
			new SelectableItem("364SC1501X","Clinical Nurse Specialist-Community Health/Public Health"),
			new SelectableItem("364SC2300X","Clinical Nurse Specialist-Chronic Care"),
			new SelectableItem("364SE0003X","Clinical Nurse Specialist-Emergency"),
			new SelectableItem("364SE1400X","Clinical Nurse Specialist-Ethics"),
			new SelectableItem("364SF0001X","Clinical Nurse Specialist-Family Health"),
			new SelectableItem("364SG0600X","Clinical Nurse Specialist-Gerontology"),
			new SelectableItem("364SH0200X","Clinical Nurse Specialist-Home Health"),
			new SelectableItem("364SH1100X","Clinical Nurse Specialist-Holistic"),
			new SelectableItem("364SI0800X","Clinical Nurse Specialist-Informatics"),
			new SelectableItem("364SL0600X","Clinical Nurse Specialist-Long-Term Care"),
			new SelectableItem("364SM0705X","Clinical Nurse Specialist-Medical-Surgical"),
			new SelectableItem("364SN0000X","Clinical Nurse Specialist-Neonatal"),
			new SelectableItem("364SN0800X","Clinical Nurse Specialist-Neuroscience"),
			new SelectableItem("364SP0200X","Clinical Nurse Specialist-Pediatrics"),
			new SelectableItem("364SP0807X","Clinical Nurse Specialist-Psychiatric/Mental Health, Child & Adolescent"),
			new SelectableItem("364SP0808X","Clinical Nurse Specialist-Psychiatric/Mental Health"),
			new SelectableItem("364SP0809X","Clinical Nurse Specialist-Psychiatric/Mental Health, Adult"),
			new SelectableItem("364SP0810X","Clinical Nurse Specialist-Psychiatric/Mental Health, Child & Family"),
			new SelectableItem("364SP0811X","Clinical Nurse Specialist-Psychiatric/Mental Health, Chronically Ill"),
			new SelectableItem("364SP0812X","Clinical Nurse Specialist-Psychiatric/Mental Health, Community"),
			new SelectableItem("364SP0813X","Clinical Nurse Specialist-Psychiatric/Mental Health, Geropsychiatric"),
			new SelectableItem("364SP1700X","Clinical Nurse Specialist-Perinatal"),
			new SelectableItem("364SP2800X","Clinical Nurse Specialist-Perioperative"),
			new SelectableItem("364SR0400X","Clinical Nurse Specialist-Rehabilitation"),
			new SelectableItem("364SS0200X","Clinical Nurse Specialist-School"),
			new SelectableItem("364ST0500X","Clinical Nurse Specialist-Transplantation"),
			new SelectableItem("364SW0102X","Clinical Nurse Specialist-Women's Health"),
			new SelectableItem("364SX0106X","Clinical Nurse Specialist-Occupational Health"),
			new SelectableItem("364SX0200X","Clinical Nurse Specialist-Oncology"),
			new SelectableItem("364SX0204X","Clinical Nurse Specialist-Oncology, Pediatrics"),
			new SelectableItem("367500000X","Nurse Anesthetist, Certified Registered"),
			new SelectableItem("367A00000X","Advanced Practice Midwife"),
			new SelectableItem("367H00000X","Anesthesiologist Assistant"),
			new SelectableItem("372500000X","Chore Provider"),
			new SelectableItem("372600000X","Adult Companion"),
			new SelectableItem("373H00000X","Day Training/Habilitation Specialist"),
			new SelectableItem("374700000X","Technician"),
			new SelectableItem("3747A0650X","Technician-Attendant Care Provider"),
			new SelectableItem("3747P1801X","Technician-Personal Care Attendant"),
			new SelectableItem("374J00000X","Doula"),
			new SelectableItem("374K00000X","Religious Nonmedical Practitioner"),
			new SelectableItem("374T00000X","Religious Nonmedical Nursing Personnel"),
			new SelectableItem("374U00000X","Home Health Aide"),
			new SelectableItem("376G00000X","Nursing Home Administrator"),
			new SelectableItem("376J00000X","Homemaker"),
			new SelectableItem("376K00000X","Nurse's Aide"),
			new SelectableItem("385H00000X","Respite Care"),
			new SelectableItem("385HR2050X","Respite Care-Respite Care Camp"),
			new SelectableItem("385HR2055X","Respite Care-Respite Care, Mental Illness, Child"),
			new SelectableItem("385HR2060X","Respite Care-Respite Care, Mental Retardation and/or Developmental Disabilities"),
			new SelectableItem("385HR2065X","Respite Care-Respite Care, Physical Disabilities, Child"),
			new SelectableItem("390200000X","Student in an Organized Health Care Education/Training Program"),
			new SelectableItem("405300000X","Prevention Professional"), };
		/// <summary>
		/// Twenty-one date kind codes. Most are three digits, kept as strings so "096", "090" and
		/// "091" retain their leading zero; converting one to an integer would turn "096" into 96
		/// and lose the exact code. "ABC" is the only letter code.
		/// </summary>
		public static SelectableItem[] dateTypeItems = new SelectableItem[] {
			new SelectableItem("472","Service Date"),
			new SelectableItem("471","Vision or Hearing Prescription Date"),
			new SelectableItem("938","Order Date"),
			new SelectableItem("330","Referral Date"),
			new SelectableItem("439","Accident Date"),
			new SelectableItem("360","Disability Begin Date"),
			new SelectableItem("374","Disability End Date"),
			new SelectableItem("297","Last Worked Date"),
			new SelectableItem("296","Authorized Return to Work Date"),
			new SelectableItem("454","Initial Treatment Date"),
			new SelectableItem("304","Latest Visit Date"),
			new SelectableItem("455","Last X-ray Date"),
			new SelectableItem("431","Onset of Symptoms Date"),
			new SelectableItem("453","Acute Manifestation Date"),
			new SelectableItem("438","Onset of Similar Symptoms or Illness Date"),
			new SelectableItem("484","Last Mentration Date"),
			new SelectableItem("ABC","Estimated Birth Date"),
			new SelectableItem("435","Hospital Admission Date"),
			new SelectableItem("096","Hospital Discharge Date"),
			new SelectableItem("090","Assumed Care Date"),
			new SelectableItem("091","Relinquished Care Date"), };
		/// <summary>
		/// Two three-letter currency codes. With so few entries, any value outside "USA" and "CAN"
		/// has no label in this table.
		/// </summary>
		public static SelectableItem[] currencyItems = new SelectableItem[] {
			new SelectableItem("USA","US Dollars"),
			new SelectableItem("CAN","Canadian Dollars"), };

		/// <summary>
		/// Twelve codes of varying length, from "D" to "AAE", each with a label in the form "code -
		/// text". "CO" also appears in claimAmountQualifiers with an identical label, so the two
		/// tables overlap on that one value.
		/// </summary>
		public static SelectableItem[] claimAdjustmentCodes = new SelectableItem[] {
			new SelectableItem("D","D - Payor Amount Paid"),
			new SelectableItem("CO","CO - Contractual Obligations"),
			new SelectableItem("AAE","AAE - Approved Amount"),
			new SelectableItem("B6","B6 - Allowed - Actual"),
			new SelectableItem("F2","F2 - Patient Responsibility - Actual"),
			new SelectableItem("AU","AU - Coverage Amount"),
			new SelectableItem("D8","D8 - Discount Amount"),
			new SelectableItem("DY","DY - Per Day Limit"),
			new SelectableItem("F5","F5 - Patient Amount Paid"),
			new SelectableItem("T","T - Tax"),
			new SelectableItem("T2","T2 - Total Claim Before Taxes"),
			new SelectableItem("F4","F4 - Postage Claimed"), };

		/// <summary>
		/// Five two-letter group codes labelled as "code - text". "OA" means Other adjustments here
		/// but Other Accident in causecodeItems.
		/// </summary>
		public static SelectableItem[] claimAmountQualifiers = new SelectableItem[] {
			new SelectableItem("CO","CO - Contractual Obligations"),
			new SelectableItem("CR","CR - Correction and Reversals"),
			new SelectableItem("OA","OA - Other adjustments"),
			new SelectableItem("PI","PI - Payor Initiated Reductions"),
			new SelectableItem("PR","PR - Patient Responsibility"), };

		/// <summary>
		/// Twenty attachment type codes labelled as "code - text". "OB" uses the letter O and so
		/// differs from "0B" in providerqualifierItems. "DS" and "B3" also occur in claimtypeItems
		/// and providerqualifierItems with unrelated meanings.
		/// </summary>
		public static SelectableItem[] paperworkTypeCode = new SelectableItem[] {
			new SelectableItem("77","77 - Support Data for Verification"),
			new SelectableItem("AS","AS - Admission Summary"),
			new SelectableItem("B2","B2 - Prescription"),
			new SelectableItem("B3","B3 - Physician Order"),
			new SelectableItem("B4","B4 - Referral Form"),
			new SelectableItem("CT","CT - Certification"),
			new SelectableItem("DA","DA - Dental Models"),
			new SelectableItem("DG","DG - Diagnostic Report"),
			new SelectableItem("DS","DS - Discharge Summary"),
			new SelectableItem("EB","EB - Explanation of Benefits "),
			new SelectableItem("MT","MT - Models"),
			new SelectableItem("NN","NN - Nursing Notes"),
			new SelectableItem("OB","OB - Operative Note"),
			new SelectableItem("OZ","OZ - Support Data for Claim"),
			new SelectableItem("PN","PN - Physical Therapy Notes"),
			new SelectableItem("PO","PO - Prosthetics or Orthotic Certification"),
			new SelectableItem("PZ","PZ - Physical Therapy Certification"),
			new SelectableItem("RB","RB - Radiology Films"),
			new SelectableItem("RR","RR - Radiology Reports"),
			new SelectableItem("RT","RT - Report of Tests and Analysis Report"), };

		/// <summary>
		/// Five codes for how an attachment is delivered. "EM" and "FX" also appear in
		/// communicationItems, and "AA" in causecodeItems, each with that table's own label, so a
		/// value must be checked against this table to mean a delivery method.
		/// </summary>
		public static SelectableItem[] paperworkTransmitCode = new SelectableItem[] {
			new SelectableItem("AA","AA - Available on Request at Provider Site"),
			new SelectableItem("BM","BM - By Mail"),
			new SelectableItem("EL","EL - Electronically Only"),
			new SelectableItem("EM","EM - E-Mail"),
			new SelectableItem("FX","FX - By Fax"), };
	}
}
