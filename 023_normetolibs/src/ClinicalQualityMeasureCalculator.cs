/*
 * Builds the catalogue of clinical quality measures for one reporting standard and holds the state
 * a report run works from. The constructor reads context from the shared NORMETOAdmin instance:
 * the diagnosis field layout, the company, the location list and the current location. It then
 * dispatches on the Standard value to exactly one builder, which fills _cqms keyed by each
 * measure's MeasureId. Stage 1 measures are defined from literal identifiers and descriptions,
 * while Stage 2 and MIPS measures are built from embedded resources. Every measure is paired with
 * a calculation method, help text and usually a MedRecFields map from a display label to an
 * integer field key. The date range, NPI, TIN, selected measures and submission type are not set
 * by the constructor and keep their defaults until assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.aims;
using normeto.opti.uts;
using normeto.opti.utilities;
using ICSharpCode.SharpZipLib.Zip;

namespace normeto.libs
{
    public partial class ClinicalQualityMeasureCalculator
    {
        #region Stage 1 Fields and Properties

        /// <summary>
        /// Dictionaly containing each Clinical Quality Measure possible. 
        /// </summary>
        private Dictionary<string, ClinicalQualityMeasure> _cqms = new Dictionary<string, ClinicalQualityMeasure>();

        /// <summary>
        /// Returns a collection of the Clinical Quality Measures
        /// </summary>
        public IEnumerable<ClinicalQualityMeasure> ClinicalQualityMeasures { get { return _cqms.Values; } }

        #endregion

        /// <summary>
        /// The current admin login.
        /// </summary>
        private NORMETOAdmin _admin;

        /// <summary>
        /// The current company.
        /// </summary>
        private Company _comp;

        /// <summary>
        /// The diagnosis fields, what field containes what data type
        /// </summary>
        private Field[] _diagFields;

        /// <summary>
        /// The insurances used by the practice
        /// </summary>
        private Insurance[] _insurances;

        /// <summary>
        /// List of all locations.
        /// </summary>
        private List<NORMETOLocation> locationList;

        /// <summary>
        /// The currently selected location for reporting.
        /// </summary>
        private NORMETOLocation currentLocation;

        /// <summary>
        /// List of all available employees.
        /// </summary>
        private List<Employee> empList;

        /// <summary>
        /// The employee selected from the locale.
        /// </summary>
        private Employee mainEmp;

        /// <summary>
        /// The reporting NPI, may vary from that of real values.
        /// </summary>
        private string npi;

        /// <summary>
        /// The TIN as read by the user.
        /// </summary>
        private string tin;

        /// <summary>
        /// The two value MIPS submission type storage.
        /// </summary>
        private ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType = null;

        /// <summary>
        /// The selected items to include in export.
        /// </summary>
        private List<string> _selectedMeasures;

        /// <summary>
        /// The stage items refer to.
        /// </summary>
        private Standard _stage;

        /// <summary>
        /// The starting date for the report.
        /// </summary>
        private DateTime _startDate;

        /// <summary>
        /// The ending date for the report.
        /// </summary>
        private DateTime _endDate;

        /// <summary>
        /// The summary.
        /// </summary>
        private string _summary;

        /// <summary>
        /// The add aud wrap list
        /// </summary>
        public List<AuditLog_RecordAction.AddWrapper> alAddWrapList;

        /// <summary>
        /// The ccd wrap
        /// </summary>
        public ccdWrapper ccdWrap;

        //Constants
        private const string ICD9CM = "2.16.840.1.113883.6.103";
        /// <summary>
        /// Together with ICD9CM above, these are the dotted HL7 code-system object identifiers for
        /// the vocabularies their names give. A coded value in an exported document carries one of
        /// them to say which system the code belongs to, so a changed digit would place codes in a
        /// different system.
        /// </summary>
        private const string ICD10CM = "2.16.840.1.113883.6.90";
        private const string LOINC = "2.16.840.1.113883.6.1";
        private const string SNOMEDCT = "2.16.840.1.113883.6.96";
        private const string CPT = "2.16.840.1.113883.6.12";
        private const string HCPCS = "2.16.840.1.113883.6.285";
        /// <summary>
        /// Date-only pattern with no separators: four-digit year, then two-digit month and day,
        /// giving eight characters.
        /// </summary>
        private const string DATE_FORMAT_SHORT = "yyyyMMdd";
        /// <summary>
        /// Extends the short pattern with hours, minutes and seconds, giving fourteen characters.
        /// HH is the 24-hour specifier, so afternoon times are written as 13–23 and do not collide
        /// with morning times.
        /// </summary>
        private const string DATE_FORMAT_LONG = "yyyyMMddHHmmss";

        /// <summary>
        /// The dic
        /// </summary>
        private Dictionary<int, dateCPTs> dic;
        /// <summary>
        /// The pat dic
        /// </summary>
        private Dictionary<int, Patient> patDic;


        #region Constructors



        /// <summary>
        /// Initializes a new instance of the <see cref="ClinicalQualityMeasureCalculator"/> class.
        /// </summary>
        /// <param name="stage">The stage to run. Only values are 1 and 2. AOA Mips.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Stage must be either 1 or 2 or AOA Mips.</exception>
        public ClinicalQualityMeasureCalculator(Standard stage)
        {
            // A new wrapper is created for each calculator, so each instance starts with its own
            // object rather than one shared between instances.
            ccdWrap = new ccdWrapper(0);
            // Every read below depends on this admin object, so the admin context must already be
            // set up before a calculator is constructed.
            _admin = NORMETOAdmin.Admin;
            //Get the encounter/billing fields, used to find diagnoses
            _diagFields = _admin.readCurrentDiagFields(null);
            // _stage is stored for every accepted stage, before any builder runs. _insurances, by
            // contrast, is filled only on the Stage 2 and MIPS paths.
            _stage = stage;

            // The company record is read once here and kept in _comp for the life of the
            // calculator.
            _comp = _admin.getComp();

            // Both flags are passed as false. The returned list is kept as the pool from which the
            // current location is chosen on the next line.
            locationList = NORMETOAdmin.Admin.AppDataCont.getLocations(false, false);
            // A probe NORMETOLocation is built from the admin's locid, so the CompareLocid
            // comparer can match on location id alone. The first list entry that compares equal
            // becomes the reporting location.
            currentLocation = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(NORMETOAdmin.Admin.locid), locationList, NORMETOLocation.CompareLocid());
            //Create measures based on what stage the user selected
            if (stage == Standard.Stage1)
            {
                // Stage 1 loads no insurances, so _insurances stays null on this path. Any
                // Standard other than the three handled here reaches the
                // ArgumentOutOfRangeException, and no calculator is returned.
                CreateStage1();
            }
            else if (stage == Standard.Stage2)
            {
                // Insurances are fetched before the builder runs, so they are already in place
                // once the Stage 2 measures exist.
                _insurances = _admin.getInsurances();
                CreateStage2();
            }
            else if (stage == Standard.MIPS)
            {
                _insurances = _admin.getInsurances();
                // The MIPS builder reuses most of the Stage 2 calculation methods but binds them
                // to different embedded resources. Adult weight is the one measure that takes a
                // different method.
                CreateStageMips();
            }
            else
                throw new ArgumentOutOfRangeException("Stage must be either 1 or 2 or AOA More.");
        }

        /// <summary>
        /// Loads Stage 1 measures into <see cref="_cqms"/>.
        /// </summary>
        private void CreateStage1()
        {

            // Stage 1 measures take two identifier strings, a title, a description and the method
            // that computes the result. Here both identifiers are the same, while later entries
            // such as 128/0421 use different pairs.
            ClinicalQualityMeasureStage1 m = new ClinicalQualityMeasureStage1("0013",
                "0013",
                "Hypertension",
                "Percentage of patient visits for patients aged 18 years and older with a diagnosis of hypertension who have been seen for at least 2 office visits, with blood pressure (BP) recorded.",
                Hypertension
                );

            // GarteLixHelp is the user-facing guidance that names the Medical Records fields which
            // place a patient in the population or the numerator.
            m.GarteLixHelp = "GarteLix records blood pressure on the ARRA tab of Medical Records. Enter \"Yes\" in the Hypertension field to include the patient in the initial population for this measure, and non-zero values in the blood pressure fields to include them in the numerator.";
            // MedRecFields maps a display label to an integer field key. The same key is reused
            // wherever measures read the same field: BMI is -18 in every builder, and this Blood
            // Pressure key -19 reappears as Systolic Pressure in Stage 2 and MIPS.
            m.MedRecFields.Add("Hypertension", -25);
            m.MedRecFields.Add("Blood Pressure", -19);

            // Dictionary.Add throws ArgumentException on a repeated key. If two measures in one
            // builder reported the same MeasureId, the constructor would throw and no calculator
            // would be returned.
            _cqms.Add(m.MeasureId, m);

            // m is only a construction handle reused for each measure. The dictionary already
            // holds a reference to the previous object, so reassigning m does not affect it.
            m = new ClinicalQualityMeasureStage1("0028",
                "0028",
                "Tobbacco Use and Cessation Intervention",
                "a) Percentage of patients aged 18 years or older who have been seen for at least 2 office visits, who were queried about tobacco use one or more times within 24 months." + Environment.NewLine + "b) Percentage of patients aged 18 years and older identified as tobacco users within the past 24 months who received cessation intervention.",
                TobaccoUse
                );
            m.GarteLixHelp = "GarteLix records smoking status on the ARRA tab of Medical Records. For tobacco users, enter \"Yes\" in the Discussed Cessation field to include the patient in the numerator for this measure.";
            // Smoking Status -31 and Discussed Cessation -32 are the same keys the Stage 2 and
            // MIPS tobacco measures register.
            m.MedRecFields.Add("Smoking Status", -31);
            m.MedRecFields.Add("Discussed Cessation", -32);

            _cqms.Add(m.MeasureId, m);

            // The two identifiers differ here (128 and 0421). Whichever of the pair MeasureId
            // returns, the nine keys in this builder remain distinct.
            m = new ClinicalQualityMeasureStage1("128",
                "0421",
                "Adult Weight Screening",
                "Percentage of patients aged 18 years and older with a calculated BMI in the past six months or during the current visit documented in the medical record AND if the most recent BMI is outside parameters, a follow-up plan is documented.",
                AdultWeight
                );
            m.GarteLixHelp = "GarteLix records BMI on the ARRA tab of Medical Records. For patients with a BMI outside of normal range, enter \"Yes\" in the BMI Follow Up field to include the patient in the numerator for this measure.";
            m.MedRecFields.Add("BMI", -18);
            m.MedRecFields.Add("BMI Follow Up", -24);
            // This is the only entry in the file registered with key 0 rather than a negative key.
            m.MedRecFields.Add("Terminal Illness (optional)", 0);

            _cqms.Add(m.MeasureId, m);

            m = new ClinicalQualityMeasureStage1("0024",
                "0024",
                "Weight Assessment and Counseling for Children",
                "Percentage of patients aged 18 years and older with a calculated BMI in the past six months or during the current visit documented in the medical record AND if the most recent BMI is outside parameters, a follow-up plan is documented.",
                ChildWeight
                );
            // Unlike the 0028 description, which joins its lines with Environment.NewLine, this
            // help text embeds literal CRLF pairs, so it keeps Windows line breaks on any
            // platform.
            m.GarteLixHelp = "GarteLix records BMI on the ARRA tab of Medical Records, and calculates patient age automatically. Enter \"Yes\" in the PCP field if the current provider is the patient's primary care provider to include them in the denominator. For patients with a BMI outside of normal range, enter \"Yes\" in the Counseled for Physical Activity and/or Counseled for Nutrition fields to include the patient in the respective numerators." +
            "\r\n\r\nAdditional Info: a visit is defined as the following CPT or HCPCS encounter codes either on the medical records or on the invoice for that day of service: 90801, 90802, 90804, 90805, 90806, 90807, 90808, 90809, 97001, 97003, 97802, 97803, 98960, 99201, 99202, 99203, 99204, 99205, 99212, 99213, 99214, 99215, D7140, D7210, G0101, G0108, G0270, G0271, G0402, G0438, G0439";
            // The label here is Visit PCP/OB-GYN, while the Stage 2 and MIPS child weight measures
            // use PCP/OB-GYN. Both map to key -41, so the labels differ but the field is the same.
            m.MedRecFields.Add("Visit PCP/OB-GYN", -41);
            m.MedRecFields.Add("BMI", -18);
            m.MedRecFields.Add("Nutrition Counseling", -26);
            m.MedRecFields.Add("Physical Activity Counseling", -27);

            _cqms.Add(m.MeasureId, m);

            // The flu measure registers a single field key. Its age and season limits are stated
            // only in the description text above.
            m = new ClinicalQualityMeasureStage1("110",
                "0041",
                "Preventative Care and Screening: Influenza >50 years old",
                "Percentage of patients aged 50 years and older who received an influenza immunization during the flu season (September through February).",
                Influenza
                );
            m.GarteLixHelp = "GarteLix calculates patient age automatically. Enter \"Yes\" in the Received Flu Vaccination field to include the patient in the numerator for this measure.";
            // -28 is registered only by this measure in this file.
            m.MedRecFields.Add("Influenza Immunization", -28);

            _cqms.Add(m.MeasureId, m);

            // The 12/0086 pair is keyed like the others by MeasureId. Its lone field key -33 is
            // not reused by the later builders, whose optic nerve measures register no fields.
            m = new ClinicalQualityMeasureStage1("12",
                "0086",
                "Primary Open Angle Glaucoma: Optic Nerve Evaluation",
                "Percentage of patients aged 18 years and older with a diagnosis of POAG who have been seen for at least 2 office visits, who have an optic nerve head evaluation during one or more office visits within 12 months.",
                OpticNerveEvaluation
                );
            m.GarteLixHelp = "GarteLix can record a diagnosis of primary open angle glaucoma in fields of type \"Diagnosis Code.\" Enter \"Yes\" in the Optic Nerve Evaluation field on the ARRA tab of Medical Records to include the patient in the numerator for this measure.";
            // Only the evaluation field is listed. The glaucoma diagnosis itself is described in
            // the help text as coming from Diagnosis Code fields rather than from a MedRecFields
            // entry.
            m.MedRecFields.Add("Optic Nerve Evaluation", -33);

            _cqms.Add(m.MeasureId, m);

            m = new ClinicalQualityMeasureStage1("18",
                "0088",
                "Diabetic Retinopathy: Documentation of Macular Edema and Level of Severity",
                "Percentage of patients aged 18 years and older with a diagnosis of diabetic retinopathy who had a dilated macular or fundus exam performed which included documentation of the level of severity of retinopathy and the presence or absence of macular edema during one or more office visits within 12 months.",
                RetinopathyDocumentation
                );

            // This help text asks for three entries, and the three MedRecFields entries below
            // correspond to them.
            m.GarteLixHelp = "GarteLix can record a diagnosis of diabetic retinopathy in fields of type \"Diagnosis Code.\" On the ARRA tab of Medical Records, enter \"Yes\" in the Dilated Macular/Fundus Exam field, a non-blank value in the Retinopathy Severity field, and a non-blank value in the Macular Edema field to include the patient in the numerator for this measure.";
            // The keys are added in the order -34, -36, -35 rather than in numeric order. The same
            // three label and key pairs are repeated in the Stage 2 and MIPS retinopathy
            // documentation measures.
            m.MedRecFields.Add("Macular or Fundus Exam", -34);
            m.MedRecFields.Add("Macular Exam Findings", -36);
            m.MedRecFields.Add("Retinopathy Severity", -35);

            _cqms.Add(m.MeasureId, m);

            m = new ClinicalQualityMeasureStage1("19",
                "0089",
                "Diabetic Retinopathy: Communication with Physician Managing Diabetes Care",
                "Percentage of patients aged 18 years and older with a diagnosis of diabetic retinopathy who had a dilated macular or fundus exam performed with documented communication to the physician who manages the on-going care of the patient with diabetes mellitus regarding the findings of the macular or fundus exam at least once within 12 months.",
                RetinopathyCommunication
                );

            // This measure shares the exam key -34 with 0088 but adds two communication fields,
            // -38 and -39, that no other Stage 1 measure uses.
            m.GarteLixHelp = "GarteLix records values for this measure on the ARRA tab of Medical Records. Enter \"Yes\" in the Dilated Macular/Fundus Exam, Macular Exam Findings, and Severity of Retinopathy fields to include the patient in the numerator for this measure.";
            m.MedRecFields.Add("Macular or Fundus Exam", -34);
            m.MedRecFields.Add("Communicated to Diabetic Care Provider Macular Exam Findings", -38);
            // The three communication-measure pairs here recur unchanged in Stage 2 and MIPS, so
            // renaming a label in one builder leaves the others showing the old text.
            m.MedRecFields.Add("Communicated to Diabetic Care Provider Severity of Retinopathy", -39);

            _cqms.Add(m.MeasureId, m);

            // Last of the nine Stage 1 measures. Its eye exam key -40 is reused by the Stage 2 and
            // MIPS diabetes measures under the label Retinal/Dilated Eye Exam Given.
            m = new ClinicalQualityMeasureStage1("117",
                "0055",
                "Diabetes: Eye Exam",
                "The percentage of patients 18–75 years of age with diabetes (type 1 or type 2) who had a retinal or dilated eye exam or a negative retinal exam (no evidence of retinopathy) by an eye care professional.",
                DiabetesExam
                );

            m.GarteLixHelp = "GarteLix can record a diagnosis of diabetes in fields of type \"Diagnosis Code.\" On the ARRA Tab of Medical Records, enter \"Yes\" in the Retinal/Dilated Eye Exam field to include the patient in the numerator for this measure.";
            // The only field key for this measure. The diabetes diagnosis is described as coming
            // from Diagnosis Code fields.
            m.MedRecFields.Add("Retinal/Dilated Eye Exam", -40);

            _cqms.Add(m.MeasureId, m);

        }

        /// <summary>
        /// Loads stage 2 measures into <see cref="_cqms"/>.
        /// </summary>
        private void CreateStage2()
        {
            // Stage 2 measures take an embedded resource plus a calculation method, so the
            // identifier, title and description come from the resource content. The MeasureId used
            // as the dictionary key therefore depends on what each resource holds.
            ClinicalQualityMeasureStage2 m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS68v3,
                DocumentationOfMedication2
                );
            // The help text deliberately ends with a trailing space after "CPT Codes", because the
            // loop below appends the code list directly to it.
            m.GarteLixHelp = "GarteLix has a medication list field on the ARRA tab of Medical Records, or \"No current medications\" may be checked to include the patient in the numerator for this measure." +
                    "\r\n\r\nAdditional Information: Medications encounters include CPT Codes ";
            // The code list is built from ValueSet.MedicationsEncounter at construction time, so
            // the help text always matches that value set rather than a typed-in list.
            StringBuilder sb = new StringBuilder();
            // Each code's CodeStr is followed by one space, so codes A and B give "A B " with a
            // trailing space. An empty value set leaves the text ending at "CPT Codes ".
            for (int i = 0; i < ValueSet.MedicationsEncounter.Codes.Count; i++)
                sb.Append(ValueSet.MedicationsEncounter.Codes[i].CodeStr).Append(' ');
            // The codes are appended to GarteLixHelp after the literal text is assigned, so they
            // appear at the end of the Additional Information paragraph.
            m.GarteLixHelp += sb.ToString();

            // Medications -6 is the only key this measure registers, and MIPS registers the same
            // pair.
            m.MedRecFields.Add("Medications", -6);

            _cqms.Add(m.MeasureId, m);

            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS165v2,
                Hypertension2
                );
            // The visit codes and hypertension diagnosis codes in this text are written out
            // literally. Editing either list here changes only the guidance shown, and the MIPS
            // copy below has to be edited separately.
            m.GarteLixHelp = "GarteLix can record a diagnosis of hypertension in fields of type \"Diagnosis Code.\" Blood pressure may be recorded on the ARRA tab of Medical Records. Patients with blood pressure less than 140/90 during the most recent visit will be included in the numerator for this message. Patients with a diagnosis of end stage renal disease, other kidney disease, or pregnancy will be excluded." +
            "\r\n\r\nAdditional Information:  An office visit exam code must be recorded as well [Office Visit codes: 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215]" +
            "\r\n\r\nHypertension Diagnosis include 10725009, 1201005, 276789009, 371125006, 429198000, 429457004, 46481004, 48146000, 52698002, 56218007, 59621000, 59720008, 62275004, 65118004, 78975002, 401.0, 401.1, 401.9, I10";
            // Systolic -19 and diastolic -20 are registered as two separate keys, unlike the
            // single Blood Pressure entry in Stage 1.
            m.MedRecFields.Add("Systolic Pressure", -19);
            m.MedRecFields.Add("Diastolic Pressure", -20);

            _cqms.Add(m.MeasureId, m);

            // TobaccoUse2 is shared with the MIPS builder, which binds it to a different resource.
            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS138v2,
                TobaccoUse2
                );
            // The help text mentions a medication list route into the numerator, but only the two
            // ARRA fields are registered below.
            m.GarteLixHelp = "GarteLix records smoking status on the ARRA tab of Medical Records. For tobacco users, enter \"Yes\" in the Discussed Cessation field, or enter a form of Tobacco Use Cessation Pharmacotherapy in the patient's medication list to include the patient in the numerator for this measure." +
                    "\r\n\r\nAdditional Information: Patient must have 2 or more office visits over the reporting period";
            m.MedRecFields.Add("Smoking Status", -31);
            m.MedRecFields.Add("Discussed Cessation", -32);

            _cqms.Add(m.MeasureId, m);

            // AdultWeight2 is used only here; the MIPS adult weight measure binds AdultWeight3 to
            // the same two field keys.
            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS69v2,
                AdultWeight2
                );
            m.GarteLixHelp = "GarteLix records BMI on the ARRA tab of Medical Records. For patients with a BMI outside of normal range, enter \"Yes\" in the BMI Follow Up field to include the patient in the numerator for this measure. Patients with a diagnosis of pregnancy will be excluded." +
                    "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 90791, 90792, 90832, 90834, 90837, 90839, 96150, 96151, 96152, 97001, 97003, 97802, 97803, 98960, 99201, 99202, 99203, 99204, 99205, 99212, 99213, 99214, 99215 ";

            // BMI -18 and BMI Follow Up -24 are the same keys as the Stage 1 adult weight measure,
            // which also had an optional key 0 entry that is not carried over here.
            m.MedRecFields.Add("BMI", -18);
            m.MedRecFields.Add("BMI Follow Up", -24);

            _cqms.Add(m.MeasureId, m);

            // ChildWeight2 is reused unchanged by the MIPS builder with the same four field keys.
            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS155v2,
                ChildWeight2
                );
            m.GarteLixHelp = "GarteLix records BMI on the ARRA tab of Medical Records, and calculates patient age automatically. Enter \"Yes\" in the PCP field if the current provider is the patient's primary care provider to include them in the denominator. For patients with a BMI outside of normal range, enter \"Yes\" in the Counseled for Physical Activity and/or Counseled for Nutrition fields to include the patient in the respective numerators. Patients with a diagnosis of pregnancy will be excluded." +
                    "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215, 99381, 99382, 99383, 99384, 99391, 99392, 99393, 99394";
            // -41, -18, -26 and -27 match the Stage 1 child weight keys; only the first label
            // differs.
            m.MedRecFields.Add("PCP/OB-GYN", -41);
            m.MedRecFields.Add("BMI", -18);
            m.MedRecFields.Add("Nutrition Counseling", -26);
            m.MedRecFields.Add("Physical Activity Counseling", -27);

            _cqms.Add(m.MeasureId, m);

            // Closing the referral loop registers two keys, Referral -46 and Consultant Report
            // -57, which the MIPS version repeats.
            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS50v2,
                ClosingReferralLoop2
                );
            m.GarteLixHelp = "GarteLix includes patients with the \"Patient Transferred Out/Referred to Other Provider\" field checked on the ARRA tab of Medical Records in the denominator for this measure. Check \"Received Consultant Report\" to include the patient in the numerator." +
              "\r\n\r\nAdditional Information: An office visit exam code must be recorded as well [Office Visit codes: 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215]";
            m.MedRecFields.Add("Referral", -46);
            m.MedRecFields.Add("Consultant Report", -57);

            _cqms.Add(m.MeasureId, m);

            // DiabetesExam2 is also bound by MIPS to a newer resource with the same two field
            // keys.
            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS131v2,
                DiabetesExam2
                );
            m.GarteLixHelp = "GarteLix can record a diagnosis of diabetes in fields of type \"Diagnosis Code.\" On the ARRA tab of Medical Records, enter \"Yes\" in the Retinal/Dilated Eye Exam field and a non-blank value in the Exam Type field to include the patient in the numerator for this measure." +
                      "\r\n\r\nAdditional Information: An office visit exam code must be recorded as well [Office Visit codes: 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215]";
            // The eye exam key -40 comes from Stage 1; Exam Type -55 is added alongside it in
            // Stage 2 and MIPS.
            m.MedRecFields.Add("Retinal/Dilated Eye Exam Given", -40);
            m.MedRecFields.Add("Exam Type", -55);

            _cqms.Add(m.MeasureId, m);

            // OpticNerveEvaluation2 is shared with the MIPS builder.
            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS143v2,
                OpticNerveEvaluation2
                );
            m.GarteLixHelp = "GarteLix can record a diagnosis of primary open angle glaucoma in fields of type \"Diagnosis Code.\" On the ARRA tab of Medical Records, enter values in the Cup to Disc Ratio fields and the Optic Disc or Retinal Nerve Abnormalities fields to include the patient in the numerator for this measure." +
                      "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 92002, 92004, 92012, 92014, 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215";

            // No MedRecFields entries are added for this measure here or in the MIPS builder, even
            // though its help text names cup to disc and abnormality fields.
            _cqms.Add(m.MeasureId, m);

            // RetinopathyDocumentation2 keeps the three Stage 1 field pairs and is reused by MIPS.
            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS167v2,
                RetinopathyDocumentation2
                );
            m.GarteLixHelp = "GarteLix can record a diagnosis of Diabetic Retinopathy in fields of type \"Diagnosis Code.\" On the ARRA tab of Medical Records, enter \"Yes\" in the Dilated Macular/Fundus Exam field, a non-blank value in the Retinopathy Severity field, and a non-blank value in the Macular Edema field to include the patient in the numerator for this measure." +
                 "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 92002, 92004, 92012, 92014";

            m.MedRecFields.Add("Macular or Fundus Exam", -34);
            m.MedRecFields.Add("Macular Exam Findings", -36);
            m.MedRecFields.Add("Retinopathy Severity", -35);

            _cqms.Add(m.MeasureId, m);

            // RetinopathyCommunication2 is the tenth and last Stage 2 measure. Like the others, it
            // must report a MeasureId distinct from every earlier Stage 2 resource, or Add throws.
            m = new ClinicalQualityMeasureStage2(Files1.Properties.Resources.CMS142v2,
                RetinopathyCommunication2
                );
            m.GarteLixHelp = "GarteLix records values for this measure on the ARRA tab of Medical Records. Enter \"Yes\" in the Dilated Macular/Fundus Exam, Macular Exam Findings, and Severity of Retinopathy fields to include the patient in the numerator for this measure." +
                "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 92002, 92004, 92012, 92014";
            m.MedRecFields.Add("Macular or Fundus Exam", -34);
            m.MedRecFields.Add("Communicated to Diabetic Care Provider Macular Exam Findings", -38);
            m.MedRecFields.Add("Communicated to Diabetic Care Provider Severity of Retinopathy", -39);

            _cqms.Add(m.MeasureId, m);
        }

        /// <summary>
        /// Loads MIPS measures into <see cref="_cqms"/>.
        /// </summary>
        private void CreateStageMips()
        {
            // m is declared before the try, so the same variable can keep being reused after the
            // catch for the remaining measures.
            ClinicalQualityMeasureMips m = null;
            // Only this first MIPS measure is guarded. Any exception while reading its resource,
            // building its help text or adding it is swallowed, and the builder carries on, so the
            // MIPS catalogue may hold nine measures instead of ten. An exception in any later
            // measure is not caught here and propagates out of the constructor.
            try
            {
                // If construction from CMS68v6_2 throws, nothing has been added yet, so the
                // dictionary is left exactly as it was.
                m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS68v6_2,
                    DocumentationOfMedication2
                    );
                m.GarteLixHelp = "GarteLix has a medication list field on the ARRA tab of Medical Records, or \"No current medications\" may be checked to include the patient in the numerator for this measure." +
                        "\r\n\r\nAdditional Information: Medications encounters include CPT Codes ";
                // Same code-list loop as in Stage 2, producing space-separated codes with a
                // trailing space. Because it runs inside the try, a failure while reading the
                // value set also drops only this measure.
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < ValueSet.MedicationsEncounter.Codes.Count; i++)
                    sb.Append(ValueSet.MedicationsEncounter.Codes[i].CodeStr).Append(' ');
                m.GarteLixHelp += sb.ToString();

                m.MedRecFields.Add("Medications", -6);

                // A duplicate MeasureId at this Add would also be swallowed rather than thrown,
                // since it is inside the same try.
                _cqms.Add(m.MeasureId, m);
            }
            catch (Exception)
            {
            }
            // From here on, an exception propagates out of the constructor.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS131v5_2,
                DiabetesExam2
                );
            // The office visit list in this text is longer than the Stage 2 diabetes text, but it
            // is still only display text alongside the same field keys.
            m.GarteLixHelp = "GarteLix can record a diagnosis of diabetes in fields of type \"Diagnosis Code.\" On the ARRA tab of Medical Records, enter \"Yes\" in the Retinal/Dilated Eye Exam field and a non-blank value in the Exam Type field to include the patient in the numerator for this measure." +
                     "\r\n\r\nAdditional Information: An office visit exam code must be recorded as well [Office Visit codes: 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215, 99241, 99242, 99243, 99244, 99245, 99341, 99342, 99343, 99344, 99345, 99347, 99348, 99349, 99350, G0402, G0438, G0439 ]";
            m.MedRecFields.Add("Retinal/Dilated Eye Exam Given", -40);
            m.MedRecFields.Add("Exam Type", -55);

            _cqms.Add(m.MeasureId, m);
            // The exam and communication keys -34, -38 and -39 are added below exactly as in Stage
            // 2.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS142v5_3,
                RetinopathyCommunication2
                );
            m.GarteLixHelp = "GarteLix records values for this measure on the ARRA tab of Medical Records. Enter \"Yes\" in the Dilated Macular/Fundus Exam, Macular Exam Findings, and Severity of Retinopathy fields to include the patient in the numerator for this measure." +
                "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 92002, 92004, 92012, 92014";
            m.MedRecFields.Add("Macular or Fundus Exam", -34);
            m.MedRecFields.Add("Communicated to Diabetic Care Provider Macular Exam Findings", -38);
            m.MedRecFields.Add("Communicated to Diabetic Care Provider Severity of Retinopathy", -39);

            _cqms.Add(m.MeasureId, m);
            // As in Stage 2, the optic nerve measure is added without any MedRecFields entries.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS143v5_2,
                OpticNerveEvaluation2
                );
            m.GarteLixHelp = "GarteLix can record a diagnosis of primary open angle glaucoma in fields of type \"Diagnosis Code.\" On the ARRA tab of Medical Records, enter values in the Cup to Disc Ratio fields and the Optic Disc or Retinal Nerve Abnormalities fields to include the patient in the numerator for this measure." +
                      "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 92002, 92004, 92012, 92014, 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215";

            _cqms.Add(m.MeasureId, m);
                 
            // The referral measure keeps the same help text and both keys, -46 and -57, from Stage
            // 2.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS50v5_2,
                ClosingReferralLoop2
                );
            m.GarteLixHelp = "GarteLix includes patients with the \"Patient Transferred Out/Referred to Other Provider\" field checked on the ARRA tab of Medical Records in the denominator for this measure. Check \"Received Consultant Report\" to include the patient in the numerator." +
              "\r\n\r\nAdditional Information: An office visit exam code must be recorded as well [Office Visit codes: 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215]";
            m.MedRecFields.Add("Referral", -46);
            m.MedRecFields.Add("Consultant Report", -57);

            _cqms.Add(m.MeasureId, m);
            // The retinopathy documentation keys are added in the same -34, -36, -35 order as in
            // the earlier builders.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS167v5_2,
                RetinopathyDocumentation2
                );
            m.GarteLixHelp = "GarteLix can record a diagnosis of Diabetic Retinopathy in fields of type \"Diagnosis Code.\" On the ARRA tab of Medical Records, enter \"Yes\" in the Dilated Macular/Fundus Exam field, a non-blank value in the Retinopathy Severity field, and a non-blank value in the Macular Edema field to include the patient in the numerator for this measure." +
                 "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 92002, 92004, 92012, 92014";

            m.MedRecFields.Add("Macular or Fundus Exam", -34);
            m.MedRecFields.Add("Macular Exam Findings", -36);
            m.MedRecFields.Add("Retinopathy Severity", -35);

            _cqms.Add(m.MeasureId, m);

            // Tobacco keys -31 and -32 are unchanged across all three builders.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS138v5_3,
                TobaccoUse2
                );
            m.GarteLixHelp = "GarteLix records smoking status on the ARRA tab of Medical Records. For tobacco users, enter \"Yes\" in the Discussed Cessation field, or enter a form of Tobacco Use Cessation Pharmacotherapy in the patient's medication list to include the patient in the numerator for this measure." +
                    "\r\n\r\nAdditional Information: Patient must have 2 or more office visits over the reporting period";
            m.MedRecFields.Add("Smoking Status", -31);
            m.MedRecFields.Add("Discussed Cessation", -32);

            _cqms.Add(m.MeasureId, m);

            // The hypertension help text and the systolic -19 and diastolic -20 keys are the same
            // as in Stage 2; only the resource differs.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS165v5_2,
                Hypertension2
                );
            m.GarteLixHelp = "GarteLix can record a diagnosis of hypertension in fields of type \"Diagnosis Code.\" Blood pressure may be recorded on the ARRA tab of Medical Records. Patients with blood pressure less than 140/90 during the most recent visit will be included in the numerator for this message. Patients with a diagnosis of end stage renal disease, other kidney disease, or pregnancy will be excluded." +
            "\r\n\r\nAdditional Information:  An office visit exam code must be recorded as well [Office Visit codes: 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215]" +
            "\r\n\r\nHypertension Diagnosis include 10725009, 1201005, 276789009, 371125006, 429198000, 429457004, 46481004, 48146000, 52698002, 56218007, 59621000, 59720008, 62275004, 65118004, 78975002, 401.0, 401.1, 401.9, I10";
            m.MedRecFields.Add("Systolic Pressure", -19);
            m.MedRecFields.Add("Diastolic Pressure", -20);

            _cqms.Add(m.MeasureId, m);

            // AdultWeight3 is bound here, whereas Stage 2 binds AdultWeight2. The field keys -18
            // and -24 registered below are unchanged, so any difference between the two lies in
            // the calculation method.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS69v5_2,
                AdultWeight3
                );
            m.GarteLixHelp = "GarteLix records BMI on the ARRA tab of Medical Records. For patients with a BMI outside of normal range, enter \"Yes\" in the BMI Follow Up field to include the patient in the numerator for this measure. Patients with a diagnosis of pregnancy will be excluded." +
                    "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 90791, 90792, 90832, 90834, 90837, 90839, 96150, 96151, 96152, 97001, 97003, 97802, 97803, 98960, 99201, 99202, 99203, 99204, 99205, 99212, 99213, 99214, 99215 ";

            m.MedRecFields.Add("BMI", -18);
            m.MedRecFields.Add("BMI Follow Up", -24);

            _cqms.Add(m.MeasureId, m);

            // Last MIPS measure. It reuses ChildWeight2 and the four Stage 2 keys, so this builder
            // ends with ten measures when the guarded first one succeeds.
            m = new ClinicalQualityMeasureMips(Files1.Properties.Resources.CMS155v5_3,
                ChildWeight2
                );
            m.GarteLixHelp = "GarteLix records BMI on the ARRA tab of Medical Records, and calculates patient age automatically. Enter \"Yes\" in the PCP field if the current provider is the patient's primary care provider to include them in the denominator. For patients with a BMI outside of normal range, enter \"Yes\" in the Counseled for Physical Activity and/or Counseled for Nutrition fields to include the patient in the respective numerators. Patients with a diagnosis of pregnancy will be excluded." +
                    "\r\n\r\nAdditional Information: Only applies to Patients with a CPT of 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215, 99381, 99382, 99383, 99384, 99391, 99392, 99393, 99394";
            // Same label PCP/OB-GYN and key -41 as in Stage 2, followed by BMI and the two
            // counseling keys.
            m.MedRecFields.Add("PCP/OB-GYN", -41);
            m.MedRecFields.Add("BMI", -18);
            m.MedRecFields.Add("Nutrition Counseling", -26);
            m.MedRecFields.Add("Physical Activity Counseling", -27);

            _cqms.Add(m.MeasureId, m);

        }


        #endregion


    }
}
