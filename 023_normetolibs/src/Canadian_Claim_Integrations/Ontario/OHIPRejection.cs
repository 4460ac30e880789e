/*
 * Translates OHIP explanation codes and claim error codes into readable text, and marks the stored
 * OHIP transaction behind an invoice as refused. Each instance builds both lookup tables by
 * calling the static builders ExplanCodes and ClaimCodes when it is constructed. The two getters
 * read only those tables and return the code itself when there is no entry. updateClaimErrors does
 * not use the tables: it loads the invoice, reads the OHIP transaction reference from the invoice
 * XML, loads that transaction through NORMETOAdmin.Admin, appends the error text and saves it
 * back. It returns 0 once the save is reached and -1 on any early exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.libs.Canadian_Claim_Integrations;

namespace normeto.libs.Canadian_Claim_Integrations.Ontario
{
    /// <summary>
    /// Every new instance rebuilds both dictionaries, so code that translates many codes should
    /// reuse one instance instead of creating one per lookup.
    /// </summary>
    public class OHIPRejection
    {
        /// <summary>
        /// Explanation-code table built at construction; every key in it is exactly two characters,
        /// for example "EA" or "09".
        /// </summary>
        private Dictionary<string, string> Explanations = ExplanCodes();
        /// <summary>
        /// Claim error table built at construction; every key in it is exactly three characters, so
        /// a two-character explanation code passed to getClaimError never matches and comes back
        /// unchanged.
        /// </summary>
        private Dictionary<string, string> Claim_Errors = ClaimCodes();

        /// <summary>
        /// invoiceid must be a decimal integer string: int.Parse throws FormatException on other
        /// text and OverflowException outside the Int32 range, before any lookup. error is appended
        /// to the existing reason with one trailing space, so repeated calls build up, e.g. "EH1"
        /// then "V22" adds "EH1 V22 " after whatever text was already there.
        /// </summary>
        public static int updateClaimErrors(string error, string invoiceid)
        {
            AuditLog_RecordAction.AddWrapper lcWrapper = null;
            // Uses the shared NORMETOAdmin.Admin instance rather than an admin passed in by the
            // caller, unlike getErrorReport in OhipErrorReport.
            Invoice lcInv = NORMETOAdmin.Admin.getInvoice(int.Parse(invoiceid), out lcWrapper);

            // A missing invoice fails with -1 and shows the user no message.
            if (lcInv == null)
                return -1;

            // This is a case-sensitive ordinal substring test on the whole XML, so any occurrence
            // of "ohip" passes, not only the element that getStrFromXML reads next.
            if (!lcInv.xml.Contains("ohip"))
            {
                // The dialog is modal, so the call blocks until the user dismisses it; this is the
                // only failure path that tells the user anything.
                System.Windows.Forms.MessageBox.Show("Cannot Find Claim for Invoice: " + invoiceid);
                return -1;
            }

            // The text stored under "ohip" in the invoice XML is the key for fetching the
            // transaction; the cast throws InvalidCastException if the lookup returns a non-null
            // object of another transaction type.
            OhipTransaction lcTrans = (OhipTransaction)NORMETOAdmin.Admin.getCanadaTrans(NORMETOAdmin.CadType.Ohip, CNIcomponent.getStrFromXML(lcInv.xml, "ohip"));

            // A missing transaction also returns -1 without a message, unlike the missing-"ohip"
            // case above.
            if (lcTrans == null)
                return -1;

            // Appends rather than replaces, so earlier reasons stay; the trailing space separates
            // this text from the next appended code.
            lcTrans.BaseSegment.InterceptReason += error + " ";
            // Refused is set whatever the error text is, and it overwrites any earlier status,
            // such as the Error status set by getErrorReport.
            lcTrans.Status = hLinkTransaction.TransStatus.Refused;

            // Saves under the transaction's own Locid; none of the changes above are persisted
            // unless execution reaches this line.
            NORMETOAdmin.Admin.saveCanadaTrans(NORMETOAdmin.CadType.Ohip, lcTrans, lcTrans.BaseSegment.Locid);

            return 0;
        }
        /// <summary>
        /// Returns the description, or the input unchanged when it is unknown: "E1" gives its text,
        /// while "e1" or "X9" come back as "e1" or "X9". Matching is exact and case-sensitive, and
        /// a null code makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public string getExplanationError(String code)
        {
            if (Explanations.ContainsKey(code))
                return Explanations[code];
            else return code;


        }
        /// <summary>
        /// Uses the same fallback for three-character claim error codes, so a caller can tell an
        /// unknown code only by comparing the result with the input. Many stored descriptions end
        /// in a space, and that space is returned as is.
        /// </summary>
        public string getClaimError(String code)
        {
            if (Claim_Errors.ContainsKey(code))
                return Claim_Errors[code];
            else return code;
        }
        #region codelist
        /// <summary>
        /// Builds a new table on every call. Dictionary.Add throws ArgumentException on a repeated
        /// key, and because the instance field initializer calls this method, one repeated key
        /// would make every OHIPRejection construction throw; each code must be added once.
        /// </summary>
        public static Dictionary<string, string> ExplanCodes()
                {


                    // Lookups use only the key, so the grouping of entries below is for reading
                    // and has no effect on results.
                    Dictionary<string, string> lcCodes = new Dictionary<string, string>();

                    // Eligibility codes: the E-prefixed entries cover the health card version code
                    // and service dates that fall outside the eligibility period.
                    lcCodes.Add("EA", "Service date is not within an eligible period - services provided on or after the 20th of " +
          "this month will not be paid unless eligibility status changes");
                    lcCodes.Add("EV", "Check health card for current version");
                    lcCodes.Add("EF", "Incorrect version code - services provided on or after the 20th of this month will " +
          "not be paid unless the current version code is provided");
                    lcCodes.Add("E1", "Service date is prior to start of eligibility");
                    lcCodes.Add("E2", "Incorrect version code for service date");
                    lcCodes.Add("E4", "Service date is after the eligibility termination date");
                    lcCodes.Add("E5", "Service date is not within an eligible period");
                    // J7 concerns a claim submitted late relative to its service date.
                    lcCodes.Add("J7", "Claim submitted six months after service date");
                    lcCodes.Add("GF", "Coverage lapsed - bill patient for future claims");
                    // Numeric codes are stored as two-character strings, so "09" must be looked up
                    // with its leading zero; "9" is not found and is returned unchanged.
                    lcCodes.Add("09", "Fee Schedule Code(s) used is not correct – resubmit using appropriate code(s) from " +
          "OHIP Schedule of Benefits");
                    // "16" and "I6" carry the same text under different keys, which Add accepts.
                    lcCodes.Add("16", "Premium not applicable");
                    lcCodes.Add("30", "This service is not a benefit of the ministry");
                    lcCodes.Add("32", "Ministry records show that this service has already been claimed for payment to the " +
          "patient");
                    lcCodes.Add("35", "Ministry records show this service rendered by you has been claimed previously");
                    lcCodes.Add("36", "Ministry records show this service has been rendered by another practitioner, " +
          "group, lab");
                    lcCodes.Add("37", "Effective April, 1993 the listed benefit for this code is 0 LMS units");
                    lcCodes.Add("40", "This service or related service allowed only once for same patient");
                    lcCodes.Add("41", "FSC billed – no evidence in supporting documentation provided");
                    lcCodes.Add("42", "FSC billed included in other procedure");
                    lcCodes.Add("46", "Paid per 2nd review by MA");
                    lcCodes.Add("47", "Not paid per 2nd review by MA");
                    lcCodes.Add("48", "Paid as submitted - clinical records may be requested for verification purposes");
                    lcCodes.Add("49", "Paid according to the average fee for this service - independent consideration will be " +
          "given if clinical records/operative reports are presented");
                    lcCodes.Add("50", "Fee allowed according to the appropriate item in the current ministry Schedule of " +
          "Benefits for Physician Services");
                    lcCodes.Add("51", "Fee allowed according to the appropriate item in the current ministry Schedule of");
                    lcCodes.Add("52", "Fee for service assessed by medical consultant");
                    lcCodes.Add("53", "Fee allowed according to appropriate item in a previous ministry Schedule of " +
          "Benefits");
                    lcCodes.Add("54", "Interim payment claim under review");
                    lcCodes.Add("55", "This deduction is an adjustment on an earlier account");
                    lcCodes.Add("56", "Claim under review");
                    lcCodes.Add("57", "This payment is an adjustment on an earlier account");
                    lcCodes.Add("58", "Claimed by another physician within your group");
                    lcCodes.Add("59", "Health Care Provider’s notification - WCB claims");
                    // The dollar amount is part of the stored description and is returned as
                    // written; nothing is calculated from it.
                    lcCodes.Add("61", "OOC claim paid at greater than $9999.99 (prior approval on file)");
                    lcCodes.Add("62", "Claim assessed by assessment officer");
                    lcCodes.Add("65", "Service included in approved hospital payment");
                    lcCodes.Add("68", "Hospital accommodation paid at standard ward rate");
                    lcCodes.Add("69", "Elective services paid at 75% of insured costs");
                    lcCodes.Add("70", "OHIP records show corresponding procedure(s)/visit(s) on this day claimed previously");
                    lcCodes.Add("80", "Technical fee adjustment for hospitals and IHFs");
                    // Letter codes for payment adjustments and service eligibility, placed before
                    // the grouped series that follow.
                    lcCodes.Add("AH", "Not allowed in addition to health exam");
                    lcCodes.Add("AP", "This payment is in accordance with legislation-if you disagree with the payment you " +
          "may appeal");
                    // EB shares its description with FF in the H group further down; the keys
                    // differ, so both are kept.
                    lcCodes.Add("EB", "Additional payment for the claim shown");
                    lcCodes.Add("IA", "Services billed are not eligible for premium");
                    lcCodes.Add("I2", "Service is globally funded");
                    lcCodes.Add("J3", "Approved for stale date processing");
                    lcCodes.Add("MR", "Minimum service requirements have not been met");
                    lcCodes.Add("Q8", "Laboratory not licensed to perform this test on date of service");
                    lcCodes.Add("SR", "Fee reduced based on ministry utilization adjustment - contact your physician/ " +
          "practitioner");
                    lcCodes.Add("TH", "Fee reduced per ministry Payment Policy - contact your physician");

                    // C series: consultation and assessment outcomes.
                    lcCodes.Add("C1", "Allowed as repeat/limited consultation/midwife-requested emergency assessment");
                    lcCodes.Add("C2", "Allowed at reassessment fee");
                    lcCodes.Add("C3", "Allowed at minor assessment fee");
                    lcCodes.Add("C4", "Consultation not allowed with this service - paid as assessment");
                    lcCodes.Add("C5", "Allowed as multiple systems assessment");
                    lcCodes.Add("C6", "Allowed as Type 2 Admission Assessment");
                    lcCodes.Add("C7", "An admission assessment C003A or general re-assessment C004A may not be claimed by " +
          "any physician within 30 days following a pre-dental/pre-operative assessment");
                    lcCodes.Add("C8", "Payment reduced to geriatric consultation fee – maximum number of comprehensive " +
          "geriatric consultations has been reached");
                    lcCodes.Add("C9", "Allowed as in-patient interim admission orders – initial assessment already claimed by " +
          "other physician");
                    // Codes for e-assessments and for the visits or time-based services in the
                    // days that follow one.
                    lcCodes.Add("KA", "K-prefix time based service paid in the 30 day period following the e-assessment");
                    lcCodes.Add("UA", "E-Assessment with same diagnosis paid in previous 60 days. Claim reduced to " +
          "specific/partial assessment");
                    lcCodes.Add("UK", "E-Assessment paid within the previous 30 days – fee reduced");
                    lcCodes.Add("UV", "Visit other than a specific/partial assessment with same diagnosis paid within 60 " +
          "days following the e-assessment");

                    lcCodes.Add("G1", "Other critical/comprehensive care already paid");
                    lcCodes.Add("T1", "Fee allowed according to surgery claim");
                    // D series: how procedures combine with visits, other procedures, limits and
                    // hospital budgets.
                    lcCodes.Add("D1", "Allowed as repeat procedure; initial procedure previously claimed");
                    lcCodes.Add("D2", "Additional procedures allowed at 50%");
                    lcCodes.Add("D3", "Not allowed in addition to visit fee");
                    lcCodes.Add("D4", "Procedure allowed at 50% with visit");
                    lcCodes.Add("D5", "Procedure already allowed - visit fee adjusted");
                    lcCodes.Add("D6", "Limit of payment for this procedure reached");
                    lcCodes.Add("D7", "Not allowed in addition to other procedure");
                    lcCodes.Add("D8", "Allowed with specific procedures only");
                    lcCodes.Add("D9", "Not allowed to a hospital department");
                    lcCodes.Add("DA", "Maximum for this procedure reached - paid as repeat/chronic procedure");
                    lcCodes.Add("DB", "Other dialysis procedure already paid");
                    lcCodes.Add("DC", "Procedure paid previously not allowed in addition to this procedure - fee adjusted to " +
          "pay the difference");
                    lcCodes.Add("DD", "Not allowed as diagnostic code is unrelated to original major eye exam");
                    lcCodes.Add("DE", "Laboratory tests already paid - visit fee adjusted");
                    lcCodes.Add("DF", "Corresponding fee code has not been claimed or was approved at zero");
                    lcCodes.Add("DG", "Diagnostic/miscellaneous services for hospital patients are payable on a fee-for-service " +
          "basis - included in hospital global budget");
                    lcCodes.Add("DH", "Ventilatory support allowed with Haemodialysis");
                    lcCodes.Add("DL", "Allowed as laboratory test in private office");
                    lcCodes.Add("DM", "Paid/disallowed in accordance with MOH policy regarding an Emergency Department " +
          "Equivalent");
                    lcCodes.Add("DN", "Allowed as pudendal block in addition to procedure as per stated policy");
                    lcCodes.Add("DP", "Procedure paid previously allowed at 50% in addition to this procedure - fee adjusted " +
          "to pay the difference");
                    lcCodes.Add("DS", "Not allowed – mutually exclusive code billed");
                    lcCodes.Add("DT", "In-patient technical fee not allowed");
                    lcCodes.Add("DV", "Service is included in Monthly Management Fee for Long-Term Care Patients");
                    lcCodes.Add("DW", "Procedure paid previously not allowed in addition to monthly management for " +
          "long-term care patients, fee adjusted to pay the difference");
                    lcCodes.Add("DX", "Diagnostic code not eligible with FSC");

                    // F series: fracture care; R1 after it limits health exams to one per 12
                    // months.
                    lcCodes.Add("F1", "Additional fractures/dislocations allowed at 85%");
                    lcCodes.Add("F2", "Allowed in accordance with transferred care");
                    lcCodes.Add("F3", "Previous attempted reductions (open or closed) allowed at 85%");
                    lcCodes.Add("F5", "Two weeks aftercare included in fracture fee");
                    lcCodes.Add("F6", "Allowed as Minor/Partial Assessment");
                    lcCodes.Add("R1", "Only one health exam allowed in a 12-month period");

                    // H series: hospital admission, subsequent visits and concurrent care.
                    lcCodes.Add("H1", "Admission assessment or ER assessment already paid");
                    lcCodes.Add("H2", "Allowed as subsequent visit; initial visit previously claimed");
                    lcCodes.Add("H3", "Maximum fee allowed per week after 5th week");
                    lcCodes.Add("H4", "Maximum fee allowed per week after 6th week to paediatricians");
                    lcCodes.Add("H5", "Maximum fee allowed per month after 13th week");
                    lcCodes.Add("H6", "Allowed as supportive or concurrent care");
                    lcCodes.Add("H7", "Allowed as chronic care");
                    lcCodes.Add("H8", "Master number and/or admission date required for in-hospital service");
                    lcCodes.Add("H9", "Concurrent care already claimed by another doctor");
                    lcCodes.Add("HA", "Admission assessment claimed by another physician - hospital visit fee applied");
                    lcCodes.Add("HB", "Subsequent visit already paid same day");
                    lcCodes.Add("HF", "Concurrent or Supportive Care already claimed in period");
                    lcCodes.Add("HM", "Invalid master number used on date of service");
                    lcCodes.Add("FF", "Additional payment for the claim shown");
                    lcCodes.Add("I3", "FSC is not on the IHF licence profile for the date specified");
                    lcCodes.Add("I4", "Records show this service has been rendered by another practitioner, group or IHF");
                    lcCodes.Add("I5", "Service is globally funded and FSC is not on IHF licence profile");
                    lcCodes.Add("I6", "Premium not applicable");
                    lcCodes.Add("I7", "Claim date does not match patient enrolment date");
                    lcCodes.Add("I8", "Confirmation not received");
                    lcCodes.Add("I9", "Payment not applicable/expired");

                    // L series: laboratory payment rules.
                    lcCodes.Add("L1", "This service paid to another laboratory");
                    lcCodes.Add("L2", "Not allowed to non-medical laboratory director");
                    lcCodes.Add("L3", "Not allowed in addition to this laboratory procedure");
                    lcCodes.Add("L4", "Not allowed to attending physicians");
                    lcCodes.Add("L5", "Not allowed in addition to other procedure paid to another laboratory");
                    lcCodes.Add("L6", "Procedure paid previously to another laboratory, not allowed in addition to this " +
          "procedure - fee adjusted to pay difference");
                    lcCodes.Add("L7", "Not allowed - referred specimen");
                    lcCodes.Add("L8", "Not to be claimed with prenatal/fetal assessment as of July 1, 1993");
                    lcCodes.Add("L9", "Laboratory services for hospital in-patients are not payable on a fee-for-service " +
          "basis-included in the hospital global budget");
                    lcCodes.Add("LA", "Lab service is funded by special lab agreement");
                    lcCodes.Add("LS", "Paid in accordance to Special Lab Agreement");

                    // M series: maximum fees, services, sessions or units reached.
                    lcCodes.Add("M1", "Maximum fee allowed or maximum number of services has been reached same/any provider");
                    lcCodes.Add("M2", "Maximum allowance for radiographic examination(s) by one or more practitioners");
                    lcCodes.Add("M3", "Maximum fee allowed for prenatal care");
                    lcCodes.Add("M4", "Maximum fee allowed for these services by one or more practitioners has been reached");
                    lcCodes.Add("M5", "Monthly maximum has been reached");
                    lcCodes.Add("M6", "Maximum fee allowed for special visit premium - additional patient seen");
                    lcCodes.Add("MA", "Maximum number of sessions has been reached");
                    lcCodes.Add("MC", "Maximum of 2 patient case conferences has been reached in a 12-month period");
                    lcCodes.Add("ME", "Maximum number of e-assessments paid");
                    // MN and MS differ only by the hyphen in "12-month" and are stored as separate
                    // keys.
                    lcCodes.Add("MN", "Maximum allowable for sleep studies in a 12-month period by one physician has been " +
          "reached");
                    lcCodes.Add("MO", "Maximun number of OCT services has been reached");
                    lcCodes.Add("MS", "Maximum allowable for sleep studies in a 12 month period by one physician has been " +
          "reached");
                    lcCodes.Add("MU", "Maximum units exceeded");
                    lcCodes.Add("MX", "Maximum of 2 arthroscopy ‘R’ codes with E595 has been reached");

                    // O series: obstetric and prenatal care.
                    lcCodes.Add("O1", "Fee for obstetric care apportioned");
                    lcCodes.Add("O2", "Previous prenatal care already claimed");
                    lcCodes.Add("O3", "Previous prenatal care already claimed by another doctor");
                    lcCodes.Add("O4", "Office visits relating to pregnancy and claimed prior to delivery included in obstetric " +
          "fee");
                    lcCodes.Add("O5", "Not allowed in addition to delivery");
                    lcCodes.Add("O6", "Medical induction/stimulation of labour allowed once per pregnancy");
                    lcCodes.Add("O7", "Allowed as subsequent prenatal visit. Initial prenatal visit already claimed");
                    lcCodes.Add("O8", "Allowed once per pregnancy");
                    lcCodes.Add("O9", "Not allowed in addition to post-natal care");

                    // V series: visit rules and oculo-visual assessment limits.
                    lcCodes.Add("V1", "Allowed as repeat assessment - initial assessment previously claimed");
                    lcCodes.Add("V2", "Allowed as extra patient seen in the home");
                    lcCodes.Add("V3", "Not allowed in addition to procedural fee");
                    lcCodes.Add("V4", "Date of service was not a Saturday, Sunday, or a statutory holiday");
                    lcCodes.Add("V5", "Only one oculo-visual assessment (OVA) allowed within a 12-month period for age 19 " +
          "and under or 65 and over and one within 24 months for age 20-64");
                    lcCodes.Add("V6", "Allowed as minor assessment - initial assessment already claimed");
                    lcCodes.Add("V7", "Allowed at medical/specific reassessment fee");
                    lcCodes.Add("V8", "This service paid at lower fee as per stated ministry policy");
                    lcCodes.Add("V9", "Only one initial office visit allowed within 12-month period");
                    lcCodes.Add("VA", "Procedure fee reduced. Consultation/visit fees not allowed in addition");
                    lcCodes.Add("VB", "Additional OVA is allowed once within the second year for patients aged 20-64, " +
          "following a periodic OVA");
                    lcCodes.Add("VC", "Procedure paid previously not allowed in addition to visit fee. Fee adjusted to pay " +
          "the difference");
                    lcCodes.Add("VG", "Only one geriatric general assessment premium per patient per 12-month period");
                    lcCodes.Add("VM", "Oculo-visual minor assessment is allowed within 12 consecutive months following a " +
          "major eye exam");
                    lcCodes.Add("VP", "Allowed with specific visit only");
                    lcCodes.Add("VS", "Date of service was a Saturday, Sunday or statutory holiday");
                    lcCodes.Add("VX", "Complexity Premium not applicable to visit fee");

                    // P series: newborn, low-birth-weight and paediatric limits.
                    lcCodes.Add("P2", "Maximum fee allowed for low-birth weight care");
                    lcCodes.Add("P3", "Maximum fee allowed for newborn care");
                    lcCodes.Add("P4", "Fee for newborn/low-birth weight care is not billable with neonatal intensive care");
                    lcCodes.Add("P5", "Over-age for paediatric rates of payment");
                    lcCodes.Add("P6", "Over-age for well baby care");

                    // "60" sits with the RMB code RD rather than with the other numeric codes;
                    // where it is added does not affect lookup.
                    lcCodes.Add("60", "Not a benefit of RMB agreement");
                    lcCodes.Add("RD", "Duplicate, paid by RMB");

                    // S series: surgical fees and pre- and post-operative care.
                    lcCodes.Add("S1", "Bilateral surgery, one stage, allowed at 85% higher than unilateral");
                    lcCodes.Add("S2", "Bilateral surgery, two stage, allowed at 85% higher than unilateral");
                    lcCodes.Add("S3", "Second surgical procedure allowed at 85%");
                    lcCodes.Add("S4", "Procedure fee reduced when paid with related surgery or anaesthetic");
                    lcCodes.Add("S5", "Not allowed in addition to major surgical fee");
                    lcCodes.Add("S6", "Allowed as subsequent procedure-initial procedure previously claimed");
                    lcCodes.Add("S7", "Normal pre-operative and post-operative care included in surgical fee");
                    lcCodes.Add("S9", "Initial procedure not found");
                    lcCodes.Add("SA", "Surgical procedure allowed at consultation fee");
                    lcCodes.Add("SB", "Normal pre/post-operative visit(s) included in surgical fee - visit fee previously paid" +
          "-surgical fee adjusted");
                    lcCodes.Add("SC", "Not allowed major pre-operative visit already claimed");
                    lcCodes.Add("SD", "Not allowed-team/assist fee already claimed");
                    lcCodes.Add("SE", "Major pre-operative visit previously paid and admission assessment previously paid - " +
          "surgery fee reduced by the admission assessment");
                    lcCodes.Add("SF", "MRP visit not allowed during post-operative period, surgical fee adjusted");
                    lcCodes.Add("SM", "Multiple surgical assist. Documentation of separate surgeries same day/same patient " +
          "required");
                    lcCodes.Add("SV", "MRP visit not allowed during post-operative period, fee reduced to subsequent visit fee");
                    lcCodes.Add("SW", "ICU per diem code paid to another physician-MRP subsequent visit reduced to subsequent " +
          "visit");
                    lcCodes.Add("SX", "ICU per diem code paid to another physician – MRP premium not allowed");

                    // A fresh dictionary is returned on each call, so changing one instance's
                    // table does not affect any other instance.
                    return lcCodes;
                   
                }

        /// <summary>
        /// Builds the three-character claim error table under the same Add rule: a repeated key
        /// throws ArgumentException and breaks every OHIPRejection construction.
        /// </summary>
        public static Dictionary<string, string> ClaimCodes()
        {


            Dictionary<string, string> lcCodes = new Dictionary<string, string>();
            // A-prefixed codes cover visit type, admission data, patient age and sex, service code
            // validity and duplicates.
            lcCodes.Add("ADM", "Emergency Equivalant/Other Visits");
            lcCodes.Add("AHA", "Fee schedule code and time period mismatch ");
            lcCodes.Add("AEV", "\u0083Visit only allowed ");
            lcCodes.Add("AH5", "Admit date mismatch");
            lcCodes.Add("AH8", "In-Patient Admission Date and/or Master Number are missing and are required for this service code ");
            lcCodes.Add("AH9", "Diagnostic/miscellaneous service for hospital patient is not allowed on a fee-for service basis - included in the hospital global budget ");
            lcCodes.Add("A2A", "Patient is underage or overage for this service code ");
            lcCodes.Add("A2B", "This service is not normally performed for this sex - please check your records ");
            lcCodes.Add("A3E", "No such service code for date of service ");
            lcCodes.Add("A3F", "No fee exists for this service code on this date of service ");
            lcCodes.Add("A34", "Multiple duplicate claims ");
            lcCodes.Add("A4D", "\u0083Invalid specialty for this service code ");
            // EH codes repeat the meaning of the explanation codes E1, E2, E4 and E5, but they
            // live in this separate table under three-character keys.
            lcCodes.Add("EH1", "Service date is prior to eligibility start date ");
            lcCodes.Add("EH2", "Version code does not match health number version code for service date ");
            lcCodes.Add("EH4", "Service date is greater than eligibility end date");
            lcCodes.Add("EH5", "\u0083Service date is not within an eligible period ");
            // EP codes concern PCN billing, rostering and program eligibility.
            lcCodes.Add("EPA", "PCN billing not approved ");
            lcCodes.Add("EPC", "\u0083Patient not rostered/rostered to another PCN");
            lcCodes.Add("EPD", "Roster/HRR payment discrepancy");
            lcCodes.Add("EPS", "\u0083Patient not eligible for program ");
            // EQ codes: registration of providers, groups, specialties and laboratories with the
            // ministry on the date of service.
            lcCodes.Add("EQ1", "Solo or affiliated Health Care Provider is not registered with the ministry ");
            lcCodes.Add("EQ2", "Specialty Code is inactive or not registered on date of service ");
            lcCodes.Add("EQ3", "Health Care Provider is registered as OPTED-IN for date of service Claim submitted as Pay Patient");
            lcCodes.Add("EQ4", "Health Care Provider is registered as OPTED-OUT for date of service. Claim submitted as Pay Provider ");
            lcCodes.Add("EQ5", "Laboratory Licence Number not actively registered with the ministry on this date of service ");
            lcCodes.Add("EQ6", "Referring/Requisitioning Health Care Provider Number is not registered with the ministry ");
            lcCodes.Add("EQ9", "Laboratory Licence Number is not registered with the ministry ");
            lcCodes.Add("EQB", "Solo Health Care Provider Number is not actively registered with the ministry on this date of service Practitioner number is Midwife (700000-722899) referral only");
            lcCodes.Add("EQC", "Group Number is not registered with the ministry ");
            lcCodes.Add("EQD", "Group Number is not actively registered with the ministry on this date of Service ");
            lcCodes.Add("EQE", "Health Care Provider is not registered with the ministry as an affiliate of this Group on this date of service ");
            lcCodes.Add("EQF", "Health Care Provider is not actively registered with the ministry as an affiliate of this Group on date of service ");
            lcCodes.Add("EQG", "Referring Laboratory is not registered with the ministry ");
            lcCodes.Add("EQS", "Pract criteria not met ");
            lcCodes.Add("ERF", "Referring physician number is currently ineligible for referrals ");
            lcCodes.Add("ESD", "APP group affiliation on service date ");
            lcCodes.Add("ESF", "A non-encounter service claim submitted by a physician not eligible to bill FSC Group number is in the range CAAA – CAJ9 and the FSC is not K400A ");
            // V-prefixed codes report field validation failures in the submitted claim, such as
            // malformed numbers, codes and dates.
            lcCodes.Add("VJ7", "Date of Service is six (6) months prior to ministry system run date ");
            lcCodes.Add("V02", "\u0083Incorrect ministry office code. Missing/not D, E, F, G, J, N, P, R, or U");
            lcCodes.Add("V05", "\u0083Date of service is greater than Ministry of Health system run date ");
            lcCodes.Add("V07", "Health Care Provider number is missing/not 6 numerics ");
            lcCodes.Add("V17", "Payee must be P (Provider) or S (Patient) ");
            lcCodes.Add("V21", "Diagnostic Code is required for this service");
            lcCodes.Add("V22", "Diagnostic Code is not a valid code ");
            lcCodes.Add("V23", "\u0083Service code ends in B or C and the number of services is not greater than 01 (refer to Section 5.10 – Fee Schedule Code Suffix B/C Exceptions)");
            lcCodes.Add("V28", "Master Number is not four (4) numerics or is not a valid master number on date of service ");
            lcCodes.Add("V30", "\u0083FSC/DX Code Combination NAB");
            lcCodes.Add("V31", "Missing all of the following: Group Number, Health Care Provider Number, Specialty Code, Health Number");
            lcCodes.Add("V36", "Check input criteria required for sessional billing");
            lcCodes.Add("V39", "Number of Items exceeds the maximum (99) ");
            lcCodes.Add("V70", "Date of Service is greater than the file/batch creation date");


            // A14 and the EF series concern IHF billing and licensing.
            lcCodes.Add("A14", "Records show this service has been rendered by another practitioner, group or IHF ");
            lcCodes.Add("EF1", "IHF number not approved for billing on the date specified");
            lcCodes.Add("EF2", "\u0083IHF not licensed or grandfathered to bill FSC on the date specified ");
            lcCodes.Add("EF3", "Insured services are excluded from IHF billings ");
            lcCodes.Add("EF4", "\u0083Provider is not approved to bill IHF fee on date specified");
            lcCodes.Add("EF5", "\u0083IHF practitioner 991000 is not allowed to bill insured services");
            lcCodes.Add("EF7", "Referring physician number is required for the IHF facility fee billed ");
            lcCodes.Add("EF8", "I Service codes are exclusive to IHFs ");
            lcCodes.Add("EF9", "Mobile site number required ");

            // R series: RMB checks on health service number, province code, provider and pay type.
            lcCodes.Add("R01", "Missing HSN ");
            lcCodes.Add("R02", "Invalid HSN ");
            lcCodes.Add("R03", "Province Code missing or Not a valid Province Code (refer to Section 5.14 – Province Codes and Numbering)");
            lcCodes.Add("R04", "Fee Schedule Code excluded from RMB");
            lcCodes.Add("R05", "‘ON’ (Ontario Province Code) not valid for RMB");
            lcCodes.Add("R06", "Wrong Health Care Provider for RMB (begins with 3, 4, 8, or 9)");
            lcCodes.Add("R07", "Invalid pay type for RMB (must be ‘P’) ");
            lcCodes.Add("R08", "Invalid referral number (applies to Outaouais Region, Quebec only) or Not 7 numerics ");
            lcCodes.Add("R09", "Claim Header-2 is missing and the payment program is RMB");

            // VW1 and the VH series: WCB validity and health number checks.
            lcCodes.Add("VW1", "Service not valid for WCB");
            lcCodes.Add("VHB", "A non-encounter service claim submitted with a Health Number");
            lcCodes.Add("VHO", "\u0083Claim Header-2 present on MRI claim submitted with Health Number in Claim Header-1 ");
            lcCodes.Add("VH1", "Health Number is missing/invalid (does not pass MOD 10 Check routine) Health Number is a number reserved for testing purposes (refer to Section 3.1 – Initial Claims File) ");
            lcCodes.Add("VH2", "Health Number is not present (Payment program is HCP or WCB) ");
            lcCodes.Add("VH3", "The payment program is missing or is not equal to HCP, RMB, WCB");
            lcCodes.Add("VH4", "Invalid Version Code");
            lcCodes.Add("VH5", "Claim Header-2 is missing (service is before January 1, 1991 and Payment Program is HCP) ");
            lcCodes.Add("VH8", "Date of birth does not match the Health Number submitted ");
            lcCodes.Add("VH9", "\u0083Health Number is not registered with ministry ");
            // Returns a new dictionary per call, as ExplanCodes does.
            return lcCodes;

        }
        #endregion
    }
}
