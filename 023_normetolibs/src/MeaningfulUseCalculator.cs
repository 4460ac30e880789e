/*
 * Builds the stage 1 or stage 2 set of reporting objectives for a provider's health record use and
 * counts, for each percentage objective, which patients or items fall in its numerator and
 * denominator over a date range. The constructor fills a dictionary keyed by Measures for the
 * chosen stage. Calculate gives each percentage objective a new MeasureResult and fills it in
 * three passes: visit records for clinical summaries, then each distinct patient from those visits
 * for most objectives, then reminder candidates. The stage decides which keys exist, so Calculate
 * guards the keys that one stage lacks. CheckMU separately audits one patient for one provider and
 * returns error and warning text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using normeto.opti.utilities;

namespace normeto.libs
{
  /// <summary>
  /// Holds one stage's objective set for its whole life. The set is built once in the constructor,
  /// and later calls only replace or update each objective's Result. Several objectives are counted
  /// per patient through Add on the result lists, while others also keep a separate Value count of
  /// items such as prescriptions, orders or visits. Calculate sets both side by side.
  /// </summary>
  public class MeaningfulUseCalculator
  {
    /// <summary>
    /// Captured from NORMETOAdmin.Admin when the object is built and used for most reads in
    /// Calculate. A few calls there still go to NORMETOAdmin.Admin directly. CheckMU is static, so
    /// it takes its own admin argument instead.
    /// </summary>
    private NORMETOAdmin _admin;

    /// <summary>
    /// Set only by the constructor, so it never changes after construction. Calculate compares it
    /// against Standard.Stage1 and Standard.Stage2 to choose which denominators, numerators and
    /// follow-up passes run.
    /// </summary>
    private Standard _stage;
    public Standard Stage { get { return _stage; } }

    /// <summary>
    /// Returns the dictionary's live value collection, so results written by a later Calculate or
    /// Reset show through the same enumerable. Dictionary promises no ordering, so the sequence
    /// need not follow the objective numbering.
    /// </summary>
    public IEnumerable<MeaningfulUseObjective> Objectives { get { return _objectives.Values; } }
    /// <summary>
    /// Index assignment in the Create methods replaces any earlier entry with the same key, so each
    /// Measures value holds at most one objective. A lookup with a key that was never registered
    /// throws KeyNotFoundException. That is why Calculate checks ContainsKey before touching keys
    /// that only one stage registers.
    /// </summary>
    private Dictionary<Measures, MeaningfulUseObjective> _objectives =
      new Dictionary<Measures, MeaningfulUseObjective>(MeasuresComparer.Instance);

    #region Constructors

    /// <summary>
    /// Only Standard.Stage1 and Standard.Stage2 are accepted. Any other value ends in
    /// ArgumentOutOfRangeException after the admin reference and the stage are stored, so no
    /// instance is returned for it.
    /// </summary>
    public MeaningfulUseCalculator(Standard stage)
    {
      // Remember the NORMETOAdmin instance
      _admin = NORMETOAdmin.Admin;

      _stage = stage;

      // Exactly one Create method runs, and the objectives it registers are the instance's full
      // set. Calculate indexes several shared keys without a ContainsKey check, such as
      // Demographics, EPrescribing, IncorporateLabTestResults, SmokingStatus and the three vital
      // sign variants. Both methods must therefore keep registering those keys, or Calculate
      // throws on them.
      if (stage == Standard.Stage1)
        CreateStage1();
      else if (stage == Standard.Stage2)
        CreateStage2();
      else throw new ArgumentOutOfRangeException("Stage must be either 1, 2, or 3");
    }

    /// <summary>
    /// Registers the stage 1 set, one dictionary entry per key. Each entry carries display text
    /// plus two trailing values: a flag that is true for entries described by a numerator and
    /// denominator and false for yes/no measures, and a number that is 0 on every entry whose flag
    /// is false. The lab results entry passes one extra true argument. Stage 1 alone has both
    /// CPOEforMedications and its alternate, plain VitalSigns, and the problem, medication and
    /// allergy lists.
    /// </summary>
    private void CreateStage1()
    {
      // Core #1 CPOE for Medications
      _objectives[Measures.CPOEforMedications] = new MeaningfulUseObjective(
        Measures.CPOEforMedications,
        "Core #1 - CPOE for Medications",
        "Denominator: Number of unique patients with at least one medication prescribed by the EP during the " +
        "EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of patients in the denominator that have at least one medication order entered using " +
        "CPOE.",
        "EPs who write fewer than 100 prescriptions during the EHR reporting period would be excluded from this " +
        "requirement.",
        "GarteLix records medications on the Drug tab of Medical Records.  If medication order outside of crystal use " + 
        "\"MU Measures Outside Of GarteLix\", Medication Orders Box.", 
        true,
        30
      );

      // Core #1 CPOE for Medications (Alt)
      _objectives[Measures.CPOEforMedicationsAlternate] = new MeaningfulUseObjective(
        Measures.CPOEforMedicationsAlternate,
        "Core #1 - CPOE for Medications (Alternate)",
        "Denominator: Number of medication orders created by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "The number of orders in the denominator recorded using CPOE.",
        "Any EP who writes fewer than 100 medication orders during the EHR reporting period.",
        "GarteLix records medications on the Drug tab of Medical Records. The number of orders entered outside " +
        "GarteLix may be recorded on the ARRA tab of Medical Records.",
        true,
        30
      );

      // Core #2 Drug Interaction Checks
      _objectives[Measures.DrugInteractions] = new MeaningfulUseObjective(
        Measures.DrugInteractions,
        "Core #2 - Drug Interaction Checks",
        "Measure: The EP has enabled this functionality for the entire EHR reporting period.",
        String.Empty,
        "GarteLix integrates with Allscripts for drug-drug and drug-allergy interaction checks.",
        false,
        0
      );

      // Core #3 - Problem List
      _objectives[Measures.MaintainProblemList] = new MeaningfulUseObjective(
        Measures.MaintainProblemList, 
        "Core #3 - Problem List",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have at least one entry or an indication that no " +
        "problems are known for the patient recorded in their problem list.",
        String.Empty,
        "GarteLix records problems in fields with the \"Diagnosis Code\" type in Medical Records.",
        true,
        80
      );

      // Core #4 - E-prescribing
      _objectives[Measures.EPrescribing] = new MeaningfulUseObjective(
        Measures.EPrescribing,
        "Core #4 - E-Prescribing",
        "Denominator: Number of prescriptions written for drugs requiring a prescription in order to be dispensed other " +
        "than controlled substances during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of prescriptions in the denominator generated and transmitted electronically.",
        "EPs who write fewer than 100 prescriptions during the EHR reporting period would be excluded from this " +
        "requirement.",
        "GarteLix allows the user to enter prescriptions on the Drug tab of Medical Records. Check the \"E-Prescribed\" checkbox on the ARRA tab to indicate drugs were E-Prescribed.  If Medication Order outside of Crystal enter the number of order on the \"MU Measures Outside Of GarteLix\", Medication Orders Box.",
        true,
        40
      );

      // Core #5 - Medication List
      _objectives[Measures.MaintainMedicationList] = new MeaningfulUseObjective(
        Measures.MaintainMedicationList,
        "Core #5 - Medication List",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have a medication (or an indication that the patient " +
        "is not currently prescribed any medication) recorded.",
        String.Empty,
        "GarteLix has a medication list field on the ARRA tab of Medical Records, or \"No current medications\" may be checked.",
        true,
        80
      );

      // Core #6 - Medication Allergy List
      _objectives[Measures.MaintainAllergyList] = new MeaningfulUseObjective(
        Measures.MaintainAllergyList,
        "Core #6 - Medication Allergy List",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of unique patients in the denominator who have at least one entry (or an indication that " +
        "the patient has no known medication allergies) recorded in their medication allergy list.",
        String.Empty,
        "GarteLix has an allergy list field on the ARRA tab of Medical Records, or \"No known drug allergies\" may be checked.",
        true,
        80
      );

      // Core #7 - Demographics
      _objectives[Measures.Demographics] = new MeaningfulUseObjective(
        Measures.Demographics, 
        "Core #7 - Demographics",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have all the elements of demographics (or a specific " +
        "exclusion if the patient declined to provide one or more elements or if recording an element is contrary " +
        "to state law) recorded.",
        String.Empty,
        "GarteLix records the patient's sex and date of birth on the Patient page. Preferred language, race, and ethnicity are recorded on the ARRA tab of Medical Records.",
        true,
        50
      );

      // Core #8 - Vital Signs (3 bp, 1 others)
      _objectives[Measures.VitalSigns] = new MeaningfulUseObjective(
        Measures.VitalSigns,
        "Core #8 - Vital Signs",
        "Denominator: Number of unique patients age 2 or over seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have at least one entry of their height, weight and " +
        "blood pressure are recorded.",
        "An EP who sees no patients 2 years or older would be excluded from this requirement. " +
        "Additionally, an EP who believes that all three vital signs of height, weight, and blood pressure have no " +
        "relevance to their scope of practice would be excluded from this requirement.",
        "GarteLix records height, weight, and blood pressure on the ARRA tab of Medical Records.",
        true,
        50
      );

      // Core #8 - Vital Signs (2 bp, 1 others) - Alternate, Optional
      _objectives[Measures.VitalSignsAlternate] = new MeaningfulUseObjective(
        Measures.VitalSignsAlternate,
        "Core #8 - Vital Signs (Alternate)",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have at least one entry of their height/length and " +
          "weight (all ages) and/or blood pressure (ages 3 and over) recorded.",
        "Any EP who:\r\n" +
        "(1) Sees no patients 3 years or older is excluded from recording blood pressure.\r\n" +
        "(2) Believes that all 3 vital signs of height/length, weight, and blood pressure have no relevance to their " +
        "scope of practice is excluded from recording them.\r\n" +
        "(3) Believes that height/length and weight are relevant to their scope of practice, but blood pressure is not, " +
        "is excluded from recording blood pressure.\r\n" + 
        "(4) Believes that blood pressure is relevant to their scope of practice, but height/length and weight are not, " +
        "is excluded from recording height/length and weight.",
        "GarteLix records height, weight, and blood pressure on the ARRA tab of Medical Records.",
        true,
        50
      );

      // Shares its description with the alternate vital signs entry but is counted differently in
      // Calculate. Every examined patient joins its denominator. The numerator needs height and
      // weight in one record, and those readings are only looked at for patients with a birth date
      // on file.
      _objectives[Measures.VitalSignsHeightWeight] = new MeaningfulUseObjective(
        Measures.VitalSignsHeightWeight,
        "Core #8 - Vital Signs (BP Out of Scope)",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have at least one entry of their height/length and " +
          "weight (all ages) and/or blood pressure (ages 3 and over) recorded.",
        "Any EP who:\r\n" +
        "(1) Sees no patients 3 years or older is excluded from recording blood pressure.\r\n" +
        "(2) Believes that all 3 vital signs of height/length, weight, and blood pressure have no relevance to their " +
        "scope of practice is excluded from recording them.\r\n" +
        "(3) Believes that height/length and weight are relevant to their scope of practice, but blood pressure is not, " +
        "is excluded from recording blood pressure.\r\n" +
        "(4) Believes that blood pressure is relevant to their scope of practice, but height/length and weight are not, " +
        "is excluded from recording height/length and weight.",
        "GarteLix records height, weight, and blood pressure on the ARRA tab of Medical Records.",
        true,
        50
      );

      // In Calculate, only patients aged 3 or more at the end of the period enter its denominator.
      // The numerator repeats that age test and also needs a blood pressure value in some record
      // dated up to the end date.
      _objectives[Measures.VitalSignsBloodPressure] = new MeaningfulUseObjective(
        Measures.VitalSignsBloodPressure,
        "Core #8 - Vital Signs (Height/Weight Out of Scope)",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have at least one entry of their height/length and " +
          "weight (all ages) and/or blood pressure (ages 3 and over) recorded.",
        "Any EP who:\r\n" +
        "(1) Sees no patients 3 years or older is excluded from recording blood pressure.\r\n" +
        "(2) Believes that all 3 vital signs of height/length, weight, and blood pressure have no relevance to their " +
        "scope of practice is excluded from recording them.\r\n" +
        "(3) Believes that height/length and weight are relevant to their scope of practice, but blood pressure is not, " +
        "is excluded from recording blood pressure.\r\n" +
        "(4) Believes that blood pressure is relevant to their scope of practice, but height/length and weight are not, " +
        "is excluded from recording height/length and weight.",
        "GarteLix records height, weight, and blood pressure on the ARRA tab of Medical Records.",
        true,
        50
      );

      // Core #9 - Smoking Status
      _objectives[Measures.SmokingStatus] = new MeaningfulUseObjective(
        Measures.SmokingStatus,
        "Core #9 - Smoking Status",
        "Denominator: Number of unique patients age 13 or older seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator with smoking status recorded.",
        "An EP who sees no patients 13 years or older would be excluded from this requirement.",
        "GarteLix records smoking status on the ARRA tab of Medical Records.",
        true,
        50
      );

      // Core #10 - Clinical Decision Support
      _objectives[Measures.ClinicalDecisionSupport] = new MeaningfulUseObjective(
        Measures.ClinicalDecisionSupport,
        "Core #10 - Clinical Decision Support",
        "Measure: Implement one clinical decision support rule.",
        String.Empty,
        "GarteLix's Clinical Decision Support is accessible through the EHR Settings -> Page Options -> Clinical Decision Support menu option.",
        false,
        0
      );

      // Core #11 - Timely access to view/download/transmit
      _objectives[Measures.TimelyAccessToHealthInformation] = new MeaningfulUseObjective(
        Measures.TimelyAccessToHealthInformation,
        "Core #11 - View/Download/Transmit (timely access)",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of patients in the denominator who have timely (within 4 business days after the " +
        "information is available to the EP) online access to their health information to view, download, and " +
        "transmit to a third party." + Environment.NewLine,
        "Any EP who neither orders nor creates any of the information listed for inclusion, except for \"" +
        "Patient name\" and \"Provider's name and office contact information.\"",
        "GarteLix can upload medical records to the GarteLix website from the ARRA tab of the Medical Records.",
        true,
        50
      );

      // Core #12 - Clinical Summaries
      _objectives[Measures.ProvideClinicalSummaries] = new MeaningfulUseObjective(
        Measures.ProvideClinicalSummaries,
        "Core #12 - Provide Clinical Summaries",
        "Denominator: Number of office visits by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of office visits in the denominator for which the patient is provided a clinical summary " +
        "within three business days.",
        "EPs who have no office visits during the EHR reporting period would be excluded from this requirement.",
        "GarteLix has a Print Clinical Summary button on the ARRA tab of Medical Records, which creates a clinical summary and records the time automatically. Check the \"Patient received clinical summary\" checkbox to indicate the summary was given to the patient.",
        true,
        50
      );

      // Core #13 - Protect Electronic Health Information
      _objectives[Measures.ProtectElectronicHealthInfo] = new MeaningfulUseObjective(
        Measures.ProtectElectronicHealthInfo,
        "Core #13 - Protect Electronic Health Information",
        "Measure: Conduct or review a security risk analysis in accordance with the requirements under " +
        "45 CFR 164.308(a) (1), including addressing the encryption/security of data stored in CEHRT " +
        "in accordance with requirements under 45 CFR 164.312 (a)(2)(iv) and 45 CFR 164.306(d)(3), and " +
        "implement security updates as necessary and correct identified security deficiencies as part of " +
        "the provider's risk management process for EPs.",
        String.Empty,
        String.Empty,
        false,
        0
      );

      // Menu #1 - Drug Formulary Checks
      _objectives[Measures.DrugFormulary] = new MeaningfulUseObjective(
        Measures.DrugFormulary,
        "Menu #1 - Drug Formulary Checks",
        "Measure: The EP has enabled this functionality and has access to at least one internal or external " +
        "formulary for the entire EHR reporting period.",
        "Any EP who writes fewer than 100 prescriptions during the EHR reporting period.",
        "GarteLix integrates with Allscripts for drug formulary checks.",
        false,
        0
      );

      // Menu #2 - Incorporating Lab Test Results
      _objectives[Measures.IncorporateLabTestResults] = new MeaningfulUseObjective(
        Measures.IncorporateLabTestResults,
        "Menu #2 - Lab Results",
        "Denominator: Number of lab tests ordered during the EHR reporting period by the EP whose results are " +
        "expressed in a positive or negative affirmation or as a number." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of lab test results which are expressed in a positive or negative affirmation or as a numeric " +
        "result which are incorporated in CEHRT as structured data.",
        "Any EP who orders no lab tests where results are either in a positive/negative affirmation or numeric format " +
        "during the EHR reporting period.",
        "GarteLix records laboratory orders in the EHR Settings -> External Data window, on the Orders tab. Enter results on the Test Results tab.\r\n" +
        "The Numerator is the sum of Lab Orders (not Radiologoy/Imaging) + Lab Results.",
        true, 
        40,
        true
      );

      // Menu #3 - Listing Patients By Condition
      _objectives[Measures.PatientLists] = new MeaningfulUseObjective(
        Measures.PatientLists,
        "Menu #3 - Patient Lists",
        "Measure: Generate at least one report listing patients of the EP with a specific condition.",
        String.Empty,
        "GarteLix generates patient lists through the Correspondence Report on the Reports page.",
        false,
        0
      );

      // Menu #4 - Sending Patient Reminders
      _objectives[Measures.SendReminders] = new MeaningfulUseObjective(
        Measures.SendReminders,
        "Menu #4 - Patient Reminders",
        "Denominator: Number of unique patients 65 years old or older or 5 years old or younger." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who were sent the appropriate reminder.",
        "If an EP has no patients 65 years old or older or 5 years old or younger with records maintained using " +
        "certified EHR technology that EP is excluded from this requirement.",
        "GarteLix can create a list of patients in the required age ranges from the Correspondence Report. Checking the \"Sending Patient Reminders\" checkbox will mark those patients as having reminders sent.",
        true,
        20
      );

      // Menu #5 - Providing Education Resources
      _objectives[Measures.PatientSpecificEducationResources] = new MeaningfulUseObjective(
        Measures.PatientSpecificEducationResources,
        "Menu #5 - Patient Specific Education Resources",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who are provided patient-specific education resources.",
        String.Empty,
        "GarteLix has an Info Button on the ARRA tab of Medical Records, which will automatically find patient specific resources. Check the \"Education resources provided\" checkbox to indicate that this was done.",
        true,
        10
      );

      // Menu #6 - Medication Reconciliation
      _objectives[Measures.MedicationReconciliation] = new MeaningfulUseObjective(
        Measures.MedicationReconciliation,
        "Menu #6 - Medication Reconciliation",
        "Denominator: Number of transitions of care during the EHR reporting period for which the EP was the receiving " +
        "party of the transition."  + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of transitions of care in the denominator where medication reconciliation was performed.",
        "If an EP was not on the receiving end of any transition of care during the EHR reporting period they would be excluded from this requirement.",
        String.Empty, 
        true, 
        50
      );

      // Menu #7 - Summary of Care Provided
      _objectives[Measures.SummaryOfCareRecordForTransferReferral] = new MeaningfulUseObjective(
        Measures.SummaryOfCareRecordForTransferReferral,
        "Menu #7 - Summary of Care Provided",
        "Denominator: Number of transitions of care and referrals during the EHR reporting period for which the EP was the transferring or referring provider." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of transitions of care and referrals in the denominator where a summary of care record was provided.",
        "If an EP does not transfer a patient to another setting or refer a patient to another provider during the EHR reporting period then they would be excluded from this requirement.",
        "GarteLix has checkboxes on the ARRA tab of Medical Records to indicate whether a patient was transferred out, and whether a summary of care was provided.",
        true,
        50
      );

      // Menu #8 - Immunization Registries
      _objectives[Measures.ImmunizationRegistries] = new MeaningfulUseObjective(
        Measures.ImmunizationRegistries,
        "Menu #8 - Immunization Registries",
        "Measure: Performed at least one test of certified EHR technology’s capacity to submit electronic data to " +
        "immunization registries and follow up submission if the test is successful.",
        "An EP who administers no immunizations during the EHR reporting period, where no immunization registry has the " +
        "capacity to receive the information electronically, or where it is prohibited.",
        "GarteLix generates electronic immunization messages in the EHR Settings -> External Data window, on the Immunization tab.",
        false,
        0
      );

      // Menu #9 - Syndromic Surveillance Data to Public Health Agencies – Meaningful Use Criterion
      _objectives[Measures.SyndromicSurveillance] = new MeaningfulUseObjective(
        Measures.SyndromicSurveillance,
        "Menu #9 - Syndromic Surveillance",
        "Measure: Performed at least one test of certified EHR technology’s capacity to provide electronic syndromic " +
        "surveillance data to public health agencies and follow-up submission if the test is successful.",
        "An EP who does not collect any reportable syndromic information on their patients during the EHR reporting " +
        "period, does not submit such information to any public health agency that has the capacity to receive the " +
        "information electronically, or if it is prohibited.",
        "GarteLix allows the user to export a patient's data as an ADT message from the EHR Settings -> External Data window, on the Import/Export tab.",
        false,
        0
      );
    }

    /// <summary>
    /// Registers the stage 2 set. The alternate medication CPOE key is reused under the plain
    /// title. Radiology and laboratory CPOE, patient view/download, secure messaging, electronic
    /// notes, imaging results, family history, electronic summary of care and two registry reports
    /// are added. CPOEforMedications, VitalSigns, the drug interaction and formulary entries, and
    /// the problem, medication and allergy lists are not registered. Calculate therefore reaches
    /// those keys only through ContainsKey checks or stage 1 branches.
    /// </summary>
    private void CreateStage2()
    {
      // Core Objectives

      // Core #1 CPOE for Medications (Alt)
      _objectives[Measures.CPOEforMedicationsAlternate] = new MeaningfulUseObjective(
        Measures.CPOEforMedicationsAlternate,
        "Core #1 - CPOE for Medications",
        "Denominator: Number of medication orders created by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of orders in the denominator recorded using CPOE.",
        "Any EP who writes fewer than 100 medication orders during the EHR reporting period.",
        "GarteLix records medications on the Drug tab of Medical Records. The number of orders entered outside " +
        "GarteLix may be recorded on the ARRA tab of Medical Records.",
        true,
        60
      );

      // Core #1 CPOE for Radiology
      _objectives[Measures.CPOEforRadiology] = new MeaningfulUseObjective(
        Measures.CPOEforRadiology,
        "Core #1 - CPOE for Radiology",
        "Denominator: Number of radiology orders created by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of orders in the denominator recorded using CPOE.",
        "Any EP who writes fewer than 100 radiology orders during the EHR reporting period.",
        "GarteLix records imaging orders in the EHR Settings -> External Data window, on the Orders tab. The number of orders entered outside " +
        "GarteLix may be recorded on the ARRA tab of Medical Records.",
        true,
        30
      );

      // Core #1 CPOE for Laboratory
      _objectives[Measures.CPOEforLaboratory] = new MeaningfulUseObjective(
        Measures.CPOEforLaboratory,
        "Core #1 - CPOE for Laboratory",
        "Denominator: Number of laboratory orders created by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of orders in the denominator recorded using CPOE.",
        "Any EP who writes fewer than 100 laboratory orders during the EHR reporting period.",
        "GarteLix records laboratory orders in the EHR Settings -> External Data window, on the Orders tab. The number of orders entered outside " +
        "GarteLix may be recorded on the ARRA tab of Medical Records.\r\n" + 
        "The Numerator is the sum of Lab Orders + External Orders + Lab Results that do not have a matching OrderID (**excludes any orders that are marked as Radiology/Imaging)",
        true,
        30,
        true
      );

      // Core #2 - E-Prescribing (For Permitted Prescriptions)
      _objectives[Measures.EPrescribing] = new MeaningfulUseObjective(
        Measures.EPrescribing,
        "Core #2 - E-Prescribing",
        "Denominator: Number of prescriptions written for drugs requiring a prescription in order to be dispensed other than " + 
        "controlled substances during the EHR reporting period; or" + Environment.NewLine +
        "Number of prescriptions written for drugs requiring a prescription in order to be dispensed during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of prescriptions in the denominator generated, queried for a drug formulary and transmitted " +
        "electronically.",
        "Any EP who:\r\n" +
        "(1) Writes fewer than 100 permissible prescriptions during the EHR reporting period; or\r\n" + 
        "(2) Does not have a pharmacy within their organization and there are no pharmacies that accept electronic " +
        "prescriptions within 10 miles of the EP's practice location at the start of his/her EHR reporting period.",
        "GarteLix allows the user to enter prescriptions on the Drug tab of Medical Records. Check the \"E-Prescribed\" checkbox on the ARRA tab to indicate drugs were E-Prescribed.",
        true,
        50
      );

      // Core #3 - Demographics
      _objectives[Measures.Demographics] = new MeaningfulUseObjective(
        Measures.Demographics,
        "Core #3 - Demographics",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have all the elements of demographics (or a specific " +
        "exclusion if the patient declined to provide one or more elements or if recording an element is contrary " +
        "to state law) recorded.",
        String.Empty,
        "GarteLix records the patient's sex and date of birth are on the Patient page. Preferred language, race, and ethnicity are recorded on the ARRA tab of Medical Records.",
        true,
        80
      );

      // Core #4 - Vital Signs (2 bp, 3 others) - Alternate, Optional
      _objectives[Measures.VitalSignsAlternate] = new MeaningfulUseObjective(
        Measures.VitalSignsAlternate,
        "Core #4 - Vital Signs",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have at least one entry of their height/length and " +
          "weight (all ages) and/or blood pressure (ages 3 and over) recorded.",
        "Any EP who:\r\n" +
        "(1) Sees no patients 3 years or older is excluded from recording blood pressure.\r\n" +
        "(2) Believes that all 3 vital signs of height/length, weight, and blood pressure have no relevance to their " +
        "scope of practice is excluded from recording them.\r\n" +
        "(3) Believes that height/length and weight are relevant to their scope of practice, but blood pressure is not, " +
        "is excluded from recording blood pressure.\r\n" + 
        "(4) Believes that blood pressure is relevant to their scope of practice, but height/length and weight are not, " +
        "is excluded from recording height/length and weight.",
        "GarteLix records height, weight, and blood pressure on the ARRA tab of Medical Records.",
        true,
        80
      );

      // Same description as the stage 1 entry for this key but with 80 in place of 50. Calculate
      // counts it the same way in both stages, since its denominator and numerator lines there
      // have no stage test.
      _objectives[Measures.VitalSignsHeightWeight] = new MeaningfulUseObjective(
        Measures.VitalSignsHeightWeight,
        "Core #4 - Vital Signs (BP Out of Scope)",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have at least one entry of their height/length and " +
          "weight (all ages) and/or blood pressure (ages 3 and over) recorded.",
        "Any EP who:\r\n" +
        "(1) Sees no patients 3 years or older is excluded from recording blood pressure.\r\n" +
        "(2) Believes that all 3 vital signs of height/length, weight, and blood pressure have no relevance to their " +
        "scope of practice is excluded from recording them.\r\n" +
        "(3) Believes that height/length and weight are relevant to their scope of practice, but blood pressure is not, " +
        "is excluded from recording blood pressure.\r\n" +
        "(4) Believes that blood pressure is relevant to their scope of practice, but height/length and weight are not, " +
        "is excluded from recording height/length and weight.",
        "GarteLix records height, weight, and blood pressure on the ARRA tab of Medical Records.",
        true,
        80
      );

      // Counted the same way as in stage 1. The denominator is limited to patients aged 3 or more
      // at the end date, and the numerator also needs a blood pressure reading.
      _objectives[Measures.VitalSignsBloodPressure] = new MeaningfulUseObjective(
        Measures.VitalSignsBloodPressure,
        "Core #4 - Vital Signs (Height/Weight Out of Scope)",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who have at least one entry of their height/length and " +
          "weight (all ages) and/or blood pressure (ages 3 and over) recorded.",
        "Any EP who:\r\n" +
        "(1) Sees no patients 3 years or older is excluded from recording blood pressure.\r\n" +
        "(2) Believes that all 3 vital signs of height/length, weight, and blood pressure have no relevance to their " +
        "scope of practice is excluded from recording them.\r\n" +
        "(3) Believes that height/length and weight are relevant to their scope of practice, but blood pressure is not, " +
        "is excluded from recording blood pressure.\r\n" +
        "(4) Believes that blood pressure is relevant to their scope of practice, but height/length and weight are not, " +
        "is excluded from recording height/length and weight.",
        "GarteLix records height, weight, and blood pressure on the ARRA tab of Medical Records.",
        true,
        80
      );

      // Core #5 - Smoking Status
      _objectives[Measures.SmokingStatus] = new MeaningfulUseObjective(
        Measures.SmokingStatus,
        "Core #5 - Smoking Status",
        "Denominator: Number of unique patients age 13 or older seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator with smoking status recorded.",
        "Any EP that neither sees nor admits any patients 13 years old or older.",
        "GarteLix records smoking status on the ARRA tab of Medical Records.",
        true,
        80
      );

      // Core #6 - Clinical Decision Support
      _objectives[Measures.ClinicalDecisionSupport] = new MeaningfulUseObjective(
        Measures.ClinicalDecisionSupport,
        "Core #6 - Clinical Decision Support",
        "Measure 1: Implement five clinical decision support interventions related to four or more clinical quality " +
        "measures at a relevant point in patient care for the entire EHR reporting period. Absent four clinical quality " +
        "measures related to an EP’s scope of practice or patient population, the clinical decision support " +
        "interventions must be related to high-priority health conditions." + Environment.NewLine +
        "Measure 2: The EP has enabled and implemented the functionality for drug-drug and drug-allergy interaction checks " +
        "for the entire EHR reporting period.",
        String.Empty,
        "GarteLix's Clinical Decision Support is accessible through the EHR Settings -> Page Options -> Clinical Decision Support menu option." + Environment.NewLine +
        "GarteLix integrates with Allscripts for drug-drug and drug-allergy interaction checks.",
        false,
        0
      );

      // Core #7 - Electronic Copy of Health Info (no measure anymore)

      // Core #7 - View/Download/Transmit (Timely Access)
      _objectives[Measures.TimelyAccessToHealthInformation] = new MeaningfulUseObjective(
        Measures.TimelyAccessToHealthInformation,
        "Core #7 - View/Download/Transmit (Timely Access)",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of patients in the denominator who have timely (within 4 business days after the " +
        "information is available to the EP) online access to their health information.",
        "Any EP who neither orders nor creates any of the information listed for inclusion as part of both measures, " +
        "except for \"Patient name\" and \"Provider's name and office contact information,\" may exclude both measures.",
        "GarteLix can upload medical records to the GarteLix website from the ARRA tab of Medical Records. " +
        "The Upload Medical Record button records the date and time of upload automatically.",
        true,
        50
      );

      // Core #7 - View/Download/Transmit (Patient Use)
      _objectives[Measures.ViewDownloadTransmit] = new MeaningfulUseObjective(
        Measures.ViewDownloadTransmit,
        "Core #7 - View/Download/Transmit (Patient Use)",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of unique patients (or their authorized representatives) in the denominator who have " +
        "viewed online, downloaded, or transmitted to a third party the patient's health information.",
        "Any EP that conducts 50 percent or more of his or her patient encounters in a county that does not have 50 " +
        "percent or more of its housing units with 3Mbps broadband availability according to the latest information " +
        "available from the FCC on the first day of the EHR reporting period may exclude only the second measure.",
        "GarteLix can upload medical records to the GarteLix website from the ARRA tab of the Medical Records. The website logs users that have visited and viewed files automatically.",
        true,
        5
      );

      // Core #8 - Clinical Summaries
      _objectives[Measures.ProvideClinicalSummaries] = new MeaningfulUseObjective(
        Measures.ProvideClinicalSummaries,
        "Core #8 - Provide Clinical Summaries",
        "Denominator: Number of office visits by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of office visits in the denominator where the patient or a patient-authorized representative is " +
        "provided a clinical summary of their visit within one (1) business day.",
        "Any EP who has no office visits during the EHR reporting period.",
        "GarteLix has a Print Clinical Summary button on the ARRA tab of Medical Records, which creates a clinical summary and records the time automatically. Check the \"Patient received clinical summary\" checkbox to indicate the summary was given to the patient.",
        true,
        50
      );

      // Core #9 - Protect Electronic Health Information
      _objectives[Measures.ProtectElectronicHealthInfo] = new MeaningfulUseObjective(
        Measures.ProtectElectronicHealthInfo,
        "Core #9 - Protect Electronic Health Information",
        "Measure: Conduct or review a security risk analysis in accordance with the requirements under " +
        "45 CFR 164.308(a) (1), including addressing the encryption/security of data stored in CEHRT " +
        "in accordance with requirements under 45 CFR 164.312 (a)(2)(iv) and 45 CFR 164.306(d)(3), and " +
        "implement security updates as necessary and correct identified security deficiencies as part of " +
        "the provider's risk management process for EPs.",
        String.Empty,
        String.Empty,
        false,
        0
      );

      // Core #10 - Incorporate Lab Test Results
      _objectives[Measures.IncorporateLabTestResults] = new MeaningfulUseObjective(
        Measures.IncorporateLabTestResults,
        "Core #10 - Lab Results",
        "Denominator: Number of lab tests ordered during the EHR reporting period by the EP whose results are " +
        "expressed in a positive or negative affirmation or as a number." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of lab test results which are expressed in a positive or negative affirmation or as a numeric " +
        "result which are incorporated in CEHRT as structured data.",
        "Any EP who orders no lab tests where results are either in a positive/negative affirmation or numeric format " +
        "during the EHR reporting period.",
        "GarteLix records laboratory orders in the EHR Settings -> External Data window, on the Orders tab. Enter results on the Test Results tab.\r\n" +
        "The Numerator is the sum of Lab Orders (not Radiologoy/Imaging) + Lab Results.",
        true,
        55,
        true
      );

      // Core #11 - List Patients (by Condition)
      _objectives[Measures.PatientLists] = new MeaningfulUseObjective(
        Measures.PatientLists,
        "Core #11 - Patient Lists",
        "Measure: Generate at least one report listing patients of the EP with a specific condition.",
        String.Empty,
        "GarteLix generates patient lists through the Correspondence Report on the Reports page.",
        false,
        0
      );

      // Core #12 - Send Patient Reminders
      _objectives[Measures.SendReminders] = new MeaningfulUseObjective(
        Measures.SendReminders,
        "Core #12 - Patient Reminders",
        "Denominator: Number of unique patients who have had two or more office visits with the EP in the 24 months " +
        "prior to the beginning of the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who were sent a reminder per patient preference when " +
        "available during the EHR reporting period.",
        "Any EP who has had no office visits in the 24 months before the EHR reporting period.",
        "GarteLix can mark patients as having been sent reminders from the Correspondence Report or the Recall Report on the Reports page.",
        true,
        10
      );

      // Core #13 - Provide Education Resources
      _objectives[Measures.PatientSpecificEducationResources] = new MeaningfulUseObjective(
        Measures.PatientSpecificEducationResources,
        "Core #13 - Patient Specific Education Resources",
        "Denominator: Number of unique patients with office visits seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of patients in the denominator who were provided patient-specific education resources " +
        "identified by the CEHRT.",
        String.Empty,
        "GarteLix has an Info Button on the ARRA tab of Medical Records, which will automatically find patient specific resources. Check the \"Education resources provided\" checkbox to indicate that this was done.",
        true,
        10
      );

      // Core #14 - Medication Reconciliation (unchanged)
      _objectives[Measures.MedicationReconciliation] = new MeaningfulUseObjective(
        Measures.MedicationReconciliation,
        "Core #14 - Medication Reconciliation",
        "Denominator: Number of transitions of care during the EHR reporting period for which the EP was the receiving " +
        "party of the transition." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of transitions of care in the denominator where medication reconciliation was performed.",
        "Any EP who was not the recipient of any transitions of care during the EHR reporting period.",
        "GarteLix gives the user the ability to reconcile medications with the Import/Export -> Import/View Health Record " +
        "menu option. Check the \"Medication reconciliation done\" checkbox on the ARRA tab of the patient's Medical " +
        "Record to indicate that this was done.",
        true,
        50
      );

      // Core #15 - Summary of Care Provided
      _objectives[Measures.SummaryOfCareRecordForTransferReferral] = new MeaningfulUseObjective(
        Measures.SummaryOfCareRecordForTransferReferral,
        "Core #15 - Summary of Care Provided",
        "Denominator: Number of transitions of care and referrals during the EHR reporting period for which the EP was the transferring or referring provider." + Environment.NewLine + Environment.NewLine +
        "Numerator: Number of transitions of care and referrals in the denominator where a summary of care record was provided.",
        "Any EP who transfers a patient to another setting or refers a patient to another provider less than 100 times " +
        "during the EHR reporting period.",
        "GarteLix has checkboxes on the ARRA tab of Medical Records to indicate whether a patient was transferred out, and whether a summary of care was provided.",
        true,
        50
      );

      // Core #15 - Summary of Care Electronically Transmitted
      _objectives[Measures.SummaryOfCareElectronicallyTransmitted] = new MeaningfulUseObjective(
        Measures.SummaryOfCareElectronicallyTransmitted,
        "Core #15 - Summary of Care Electronically Transmitted",
        "Denominator: Number of transitions of care and referrals during the EHR reporting period for which the EP was the transferring or referring provider." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of transitions of care and referrals in the denominator where a summary of care record was " +
        "a) electronically transmitted using CEHRT to a recipient or b) where the recipient receives the summary of care " +
        "record via exchange facilitated by an organization that is a NwHIN Exchange participant or in a manner that is " +
        "consistent with the governance mechanism ONC establishes for the nationwide health information network.",
        "Any EP who transfers a patient to another setting or refers a patient to another provider less than 100 times " +
        "during the EHR reporting period.",
        "GarteLix gives the user the ability to generate either a CCD or CCR from the EHR Settings -> External Data window. " +
        "Doing so for a transferred patient will automatically add them to the numerator for this measure.",
        true,
        10
      );

      // Core #16 - Immunization Registries
      _objectives[Measures.ImmunizationRegistries] = new MeaningfulUseObjective(
        Measures.ImmunizationRegistries,
        "Core #16 - Immunization Registries",
        "Measure: Successful ongoing submission of electronic immunization data from CEHRT to an immunization registry or immunization information " +
        "system for the entire EHR reporting period.",
        "Any EP that meets one or more of the following criteria may be excluded from this objective:" + Environment.NewLine +
        "(1) the EP does not administer any of the immunizations to any of the populations for which data is collected by their jurisdiction's immunization " +
        "registry or immunization information system during the EHR reporting period" + Environment.NewLine +
        "(2) the EP operates in a jurisdiction for which no immunization registry or immunization information system is capable of accepting the specific " +
        "standards required for CEHRT at the start of their EHR reporting period" + Environment.NewLine +
        "(3) the EP operates in a jurisdiction where no immunization registry or immunization information system provides information timely on " +
        "capability to receive immunization data" + Environment.NewLine +
        "(4) the EP operates in a jurisdiction for which no immunization registry or immunization information system that is capable of accepting the " +
        "specific standards required by CEHRT at the start of their EHR reporting period can enroll additional EPs.",
        "GarteLix generates electronic immunization messages in the EHR Settings -> External Data window, on the Immunization tab.",
        false,
        0
      );

      // Core #17 - Electronic Secure Messaging
      _objectives[Measures.SecureElectronicMessaging] = new MeaningfulUseObjective(
        Measures.SecureElectronicMessaging,
        "Core #17 - Secure Electronic Messaging",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of patients or patient-authorized representatives in the denominator who send a secure electronic message to the EP that is received " +
        "using the electronic messaging function of CEHRT during the EHR reporting period.",
        "Any EP who has no office visits during the EHR reporting period, or any EP who conducts 50 percent or more of his or her patient encounters in a " +
        "county that does not have 50 percent or more of its housing units with 3Mbps broadband availability according to the latest information available from " +
        "the FCC on the first day of the EHR reporting period.",
        "GarteLix allows the user to set up a patient's secure access on the Patient page. On the Files tab, click Online Portal to set up access and view messages that have been sent or received.",
        true,
        5
      );

      // Menu Objectives

      // Menu #1 - Syndromic Surveillance
      _objectives[Measures.SyndromicSurveillance] = new MeaningfulUseObjective(
        Measures.SyndromicSurveillance,
        "Menu #1 - Syndromic Surveillance",
        "Measure: Successful ongoing submission of electronic syndromic surveillance data from " +
        "CEHRT to a public health agency for the entire EHR reporting period.",
        "Any EP that meets one or more of the following criteria may be excluded from this objective:" + Environment.NewLine +
        "(1) the EP is not in a category of providers that collect ambulatory syndromic surveillance information on their patients during the " +
        "EHR reporting period" + Environment.NewLine +
        "(2) the EP operates in a jurisdiction for which no public health agency is capable of receiving electronic syndromic " +
        "surveillance data in the specific standards required by CEHRT at the start of their EHR reporting period" + Environment.NewLine +
        "(3) the EP operates in a jurisdiction where no public health agency provides information timely on capability to receive syndromic " +
        "surveillance data" + Environment.NewLine +
        "(4) the EP operates in a jurisdiction for which no public health agency that is capable of accepting the specific " +
        "standards required by CEHRT at the start of their EHR reporting period can enroll additional EPs.",
        "GarteLix allows the user to export a patient's data as an ADT message from the EHR Settings -> External Data window, on the Import/Export tab.",
        false,
        0
      );

      // Menu #2 - Electronic Notes
      _objectives[Measures.ElectronicNotes] = new MeaningfulUseObjective(
        Measures.ElectronicNotes,
        "Menu #2 - Electronic Notes",
        "Denominator: Number of unique patients with at least one office visit during the EHR reporting period " +
        "for EPs during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of unique patients in the denominator who have at least one electronic " +
        "progress note from an eligible professional recorded as text searchable data.",
        String.Empty,
        "GarteLix records notes for this measure in the Notes field on the ARRA tab of Medical Records.",
        true,
        30
      );

      // Menu #3 - Incorporate Imaging Results
      _objectives[Measures.IncorporateImagingResults] = new MeaningfulUseObjective(
        Measures.IncorporateImagingResults,
        "Menu #3 - Imaging Results",
        "Denominator: Number of tests whose result is one or more images ordered by the EP during the EHR " +
        "reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of results in the denominator that are accessible through CEHRT.",
        "Any EP who orders less than 100 tests whose result is an image during the EHR reporting period; or " +
        "any EP who has no access to electronic imaging results at the start of the EHR reporting period.",
        "Image results are accessed with the Pics button on the Medical Records page. If any images are linked to a 3rd party " + 
        "through Crystal please enter that number on the ARRA tab.  Any radiology imaging done outside of Crystal will count toward this criteria as well.",
        true,
        10
      );

      // Menu #4 - Family Health History
      _objectives[Measures.FamilyHealthHistory] = new MeaningfulUseObjective(
        Measures.FamilyHealthHistory,
        "Menu #4 - Family Health History",
        "Denominator: Number of unique patients seen by the EP during the EHR reporting period." + Environment.NewLine + Environment.NewLine +
        "Numerator: The number of patients in the denominator with a structured data entry for one or more first-degree relatives.",
        "Any EP who has no office visits during the EHR reporting period.",
        "GarteLix has a family history field on the ARRA tab of Medical Records, or \"Unknown family history\" may be checked.",
        true,
        20
      );

      // Menu #5 - Report Cancer Cases
      _objectives[Measures.ReportCancerCases] = new MeaningfulUseObjective(
        Measures.ReportCancerCases,
        "Menu #5 - Report Cancer Cases",
        "Measure: Successful ongoing submission of cancer case information from CEHRT to a public health central cancer " +
        "registry for the entire EHR reporting period.",
        "Any EP that meets at least 1 of the following criteria may be excluded from this objective:" + Environment.NewLine +
        "(1) The EP does not diagnose or directly treat cancer;" + Environment.NewLine +
        "(2) The EP operates in a jurisdiction for which no public health agency is capable of receiving electronic cancer case information in " +
        "the specific standards required for CEHRT at the beginning of their EHR reporting period;" + Environment.NewLine +
        "(3) The EP operates in a jurisdiction where no PHA provides information timely on capability to receive electronic cancer case information; or" + Environment.NewLine +
        "(4) The EP operates in a jurisdiction for which no public health agency that is capable of receiving electronic cancer case information in " +
        "the specific standards required for CEHRT at the beginning of their EHR reporting period can enroll additional EPs.",
        "GarteLix does not support submission of cancer case information.",
        false,
        0
      );

      // Menu #6 - Report Specific Cases
      _objectives[Measures.ReportSpecificCases] = new MeaningfulUseObjective(
        Measures.ReportSpecificCases,
        "Menu #6 - Report Specific Cases",
        "Measure: Successful ongoing submission of specific case information from CEHRT to a specialized registry for the entire " +
        "EHR reporting period.",
        "Any EP that meets at least 1 of the following criteria may be excluded from this objective:" + Environment.NewLine +
        "(1) The EP does not diagnose or directly treat any disease associated with a specialized registry sponsored by a national specialty society for " +
        "which the EP is eligible, or the public health agencies in their jurisdiction;" + Environment.NewLine +
        "(2) The EP operates in a jurisdiction for which no specialized registry sponsored by a public health agency or by a national specialty society for " +
        "which the EP is eligible is capable of receiving electronic specific case information in the specific standards required by CEHRT at the beginning " +
        "of their EHR reporting period;"+
        "(3) The EP operates in a jurisdiction where no public health agency or national specialty society for which the EP is eligible provides information " +
        "timely on capability to receive information into their specialized registries; or" + Environment.NewLine +
        "(4) The EP operates in a jurisdiction for which no specialized registry sponsored by a public health agency or by a national specialty society for " +
        "which the EP is eligible that is capable of receiving electronic specific case information in the specific standards required by CEHRT at the " +
        "beginning of their EHR reporting period can enroll additional EPs.",
        "GarteLix does not support submission of case information to specialized registries.",
        false,
        0
      );
    }
    #endregion

    #region Public Methods

    
    /// <summary>
    /// Resets the results in all of the objectives
    /// </summary>
    public void Reset()
    {
      // Result becomes null on every objective, yes/no ones included. Calculate later assigns a
      // new MeasureResult only to objectives whose IsPercentage is true, so the others keep a null
      // Result after Reset until something else sets it.
      foreach (MeaningfulUseObjective obj in _objectives.Values)
        obj.Result = null;
    }

    /// <summary>
    /// Calculates objectives that are possible to calculate based on the given information.
    /// </summary>
    /// <param name="includeTestPatients">Whether test patients are counted</param>
    /// <param name="empIdSortedList">Providers to calculate for</param>
    /// <param name="startDate">Start of the reporting period</param>
    /// <param name="endDate">End of the reporting period</param>
    /// <param name="bw">Worker that receives progress reports</param>
    public void Calculate(bool includeTestPatients,
                          List<Employee> empIdSortedList, DateTime? startDate, DateTime? endDate,
      BackgroundWorker bw
    )
    {
      // Without providers nothing is done, not even the result reset below. When the list is null
      // or empty, results from an earlier run stay in place.
      if (!ValneVo.NotNullOrEmpty(empIdSortedList))
        return;

      // Shared out target for the data calls below; each call overwrites the previous value.
      AuditLog_RecordAction.AddWrapper wrapMess = null;

      #region --  prepare objectives  --
      // Initialize numerators and denominators for percentage objectives
      foreach (MeaningfulUseObjective mu in _objectives.Values)
      {
        // A fresh MeasureResult per run keeps counts from a previous Calculate from adding into
        // this one. Every objective that Calculate indexes through Result has a true flag in the
        // stage that registers it, so each has a new result before counting starts.
        if (mu.IsPercentage)
        {
          mu.Result = new MeasureResult();
        }
      }
      #endregion


      #region --  query database  --

      // Stays null when test patients are included. Every removal block below starts with
      // !includeTestPatients, so none of them runs in that case. None runs either when the fetched
      // list of test-patient ids is null or empty.
      List<int> patientIdsOfTestPatients = null;
      if (!includeTestPatients)
      {
        NORMETOAdmin.Admin.patientSelectAcctidsOfTestPatients(out  patientIdsOfTestPatients);
      }



      List<MedComp> medWrapList = null;
      // Merges every selected provider's visit records for the period into one list ordered by
      // MedComp.CompareAcctidAndStartDateTime, so a patient's visits lie next to each other in
      // start order. The list starts null and is passed by ref. Later code checks it with
      // NotNullOrEmpty before use, since it can still be null.
      foreach (Employee emp in empIdSortedList)
        ValneVo.InsertListIntoSortedList(
          ref medWrapList,
          NORMETOArray.ToList(_admin.getMedComp(startDate, endDate, emp.empid, out  wrapMess), /* copy = */ false),
          MedComp.CompareAcctidAndStartDateTime()
        );
      // Remove test patients (if needed)...
      if (!includeTestPatients
       && ValneVo.NotNullOrEmpty(patientIdsOfTestPatients)
       && ValneVo.NotNullOrEmpty(medWrapList))
      {
        // Runs from the last index down so RemoveAt never shifts an element the loop has yet to
        // visit. A record stays when the search returns -1, meaning its account id is not among
        // the test patients. Any other index removes it.
        for (int medWrapIndex = medWrapList.Count - 1; medWrapIndex >= 0; medWrapIndex--)
        {
          MedComp medWrap = medWrapList[medWrapIndex];

          var acctid = medWrap.acctid;

          if (ValneVo.SearchList_GetFirstMatching
              (
                acctid,
                patientIdsOfTestPatients,
                NORMETOInt.CompareNormal(),
                -1
              )
            == -1
          )
            continue;

          medWrapList.RemoveAt(medWrapIndex);
        }
      }


      // Progress runs as follows: 15 after the visit records, 30 after the measure log, from 30 to
      // just under 100 across the clinical-summary visit loop, from 30 to below 80 across the
      // patient loop, and from 80 to below 100 across the reminder patients.
      bw.ReportProgress(15);

      //Make Array of all meaningful use data for date ranged passed in
      MU_Measure[] mu_Array = _admin.readMeaningfulUseMeasures(startDate.Value, endDate.Value);
      // Remove test patients (if needed)...
      if (!includeTestPatients
       && ValneVo.NotNullOrEmpty(patientIdsOfTestPatients)
       && NORMETOArray.NotNullOrEmpty(mu_Array))
      {
        // The array is turned into a list (the call passes copy false) so entries can be removed
        // from the end. mu_Array is replaced by a new array only when the count shows that
        // something was removed; otherwise the array already held is kept.
        var muList = NORMETOArray.ToList(mu_Array, /* copy = */ false);
        for (int muIndex = muList.Count - 1; muIndex >= 0; muIndex--)
        {
          MU_Measure mu = muList[muIndex];
          var acctid = mu.acctid;

          if (ValneVo.SearchList_GetFirstMatching
              (
                acctid,
                patientIdsOfTestPatients,
                NORMETOInt.CompareNormal(),
                -1
              )
            == -1
          )
            continue;

          muList.RemoveAt(muIndex);
        }

        if (muList.Count != mu_Array.Length)
          mu_Array = ValneVo.ToArray(muList);
      }


      bw.ReportProgress(30);
      #endregion

      #region --  detail level  --

      //Key must be acctid
      Dictionary<int, Patient> patients = new Dictionary<int, Patient>();

      // For measures that use Diagnosis Code (eg. Problem List entry)
      Field[] currentDiagnosisFields = _admin.readCurrentDiagFields(null);
      // Patients that sent messages during the reporting period
      List<int> patientIdsFoundOnMessageBoard = _admin.getPatIdsFromMessages(startDate, endDate);
      // Remove test patients...
      if (!includeTestPatients
       && ValneVo.NotNullOrEmpty(patientIdsOfTestPatients)
       && ValneVo.NotNullOrEmpty(patientIdsFoundOnMessageBoard))
      {
        // Same backward removal, applied to the account ids found in messages. The list is edited
        // in place, so the later stage 2 Contains test on it no longer sees test patients.
        for (int index = patientIdsFoundOnMessageBoard.Count - 1; index >= 0; index--)
        {
          var acctid = patientIdsFoundOnMessageBoard[index];

          if (ValneVo.SearchList_GetFirstMatching
              (
                acctid,
                patientIdsOfTestPatients,
                NORMETOInt.CompareNormal(),
                -1
              )
            == -1
          )
            continue;

          patientIdsFoundOnMessageBoard.RemoveAt(index);
        }
      }



      // For stage 2 - patients that logged into the website, for viewing their patient.
      List<int> patientsThatViewed = new List<int>();
      // Only stage 2 reads the web log. Stage 1 keeps the empty list created above, so its removal
      // block has nothing to do, and the view check sits in a stage 2 branch anyway.
      if (_stage == Standard.Stage2)
        patientsThatViewed = _admin.getPatIdsFromLog(startDate, endDate);
      // Remove test patients...
      if (!includeTestPatients
       && ValneVo.NotNullOrEmpty(patientIdsOfTestPatients)
       && ValneVo.NotNullOrEmpty(patientsThatViewed))
      {
        for (int index = patientsThatViewed.Count - 1; index >= 0; index--)
        {
          var acctid = patientsThatViewed[index];

          if (ValneVo.SearchList_GetFirstMatching
              (
                acctid,
                patientIdsOfTestPatients,
                NORMETOInt.CompareNormal(),
                -1
              )
            == -1
          )
            continue;

          patientsThatViewed.RemoveAt(index);
        }
      }


      // Clinical summaries (one per office visit)
      _objectives[Measures.ProvideClinicalSummaries].Result.Denominator.Value = 0;
      // Clinical summaries count visits rather than patients. Both Values start at 0 and rise by
      // one per qualifying visit, while Add records the patient each time, so a patient with
      // several visits is added once per visit.
      _objectives[Measures.ProvideClinicalSummaries].Result.Numerator.Value = 0;
      if (ValneVo.NotNullOrEmpty(medWrapList))
      {
        // Besides counting clinical summaries, this loop fills the patients cache that drives the
        // whole patient pass below. Only patients that meet all three conditions are examined
        // there: they have a record from a selected provider in the period, that record is not
        // flagged -74, and getPatient returns them.
        for (int k = 0; k < medWrapList.Count; k++)
        {
          Patient found;

          MedComp mc = medWrapList[k];

          // Integer progress from 30 toward 100. With 200 visits, k = 100 reports 30 + 7000 / 200
          // = 65, and the last visit, k = 199, reports 30 + 13930 / 200 = 99.
          bw.ReportProgress(30 + k * 70 / medWrapList.Count);

          // Records flagged -74 are skipped before the patient lookup. They add nothing to the
          // clinical-summary counts and put no patient into the patient set.
          if (mc.getBoolValue(-74))
            continue;

          found = null;

          #region Get Cached or Recover Patient From DB
          // Each account is loaded from the database once. It is then reused from the dictionary
          // for its later visits and for the patient pass.
          if (patients.ContainsKey(mc.acctid))
          {
            found = patients[mc.acctid];
          }
          else
          {
            // A patient that getPatient cannot return is not cached. Each of its visits therefore
            // queries again and is then skipped at the null check.
            found = _admin.getPatient(mc.acctid, out  wrapMess);
            if (found != null)
              patients.Add(mc.acctid, found);
          }
          #endregion


          if (found == null)
            continue;

          // Every visit that reaches here counts once in the denominator, however it is marked
          // below.
          _objectives[Measures.ProvideClinicalSummaries].Result.Denominator.Add(found);
          _objectives[Measures.ProvideClinicalSummaries].Result.Denominator.Value += 1;

          // Determine the number of days to give the patient a clinical summary
          int daysToProvideSummary = _stage == Standard.Stage1 ? 3 : 1;

          // Check whether a clinical summary was generated in time
          if (Array.Exists(mu_Array, delegate(MU_Measure mu) {return (
            mu.acctid == found.acctid &&
            mu.type == MeaningfulUseFieldType.ClinicalSummaryGenerated &&
            mu.time.AddDays(-daysToProvideSummary) <= mc.date.Value);}))  
          {
            // A visit is matched by a logged ClinicalSummaryGenerated entry for the patient whose
            // time, less the allowed days, is on or before the visit date. Example in stage 1 (3
            // days): a visit on day 10 and a summary logged on day 12 give day 9, which is not
            // after day 10, so the visit counts. A summary logged on day 14 gives day 11, so it
            // does not.
            _objectives[Measures.ProvideClinicalSummaries].Result.Numerator.Add(found);
            _objectives[Measures.ProvideClinicalSummaries].Result.Numerator.Value += 1;
          }
          else if (mc.getBoolValue(-58))
          {
            // This is the second way to mark that a clinical summary was provided to a patient
            _objectives[Measures.ProvideClinicalSummaries].Result.Numerator.Add(found);
            // The -58 flag is checked only when no logged summary matched. The else keeps one
            // visit from counting twice.
            _objectives[Measures.ProvideClinicalSummaries].Result.Numerator.Value += 1;
          }
        }
      }

      _objectives[Measures.EPrescribing].Result.Denominator.Value = 0;
      // E-prescribing Values count prescriptions rather than patients. They start at 0 here and
      // grow per record in the patient pass by the drug and outside-order counts.
      _objectives[Measures.EPrescribing].Result.Numerator.Value = 0;

      // Measurables
      int
        patientIndex = 0,
        otherOrdersFound = 0,
        actualOrdersFound = 0,
        totalLabsToCheck = 0,
        actualLabsFound = 0;

      //Measurables for Stage 2
      int totalImageOrders = 0,
          totalImageOrdersChecked = 0;


      // Each cached patient is processed once. The patient's records are fetched without any date
      // or provider filter and then narrowed to the selected providers. Dates are checked record
      // by record inside the loop.
      foreach (KeyValuePair<int, Patient> keyvalue in patients)    // We need to look at patients...
      {
        Patient pat = keyvalue.Value;

        List<MedComp> comps = NORMETOArray.ToList(_admin.getMedComp(pat.acctid, out  wrapMess), /* copy = */ false);
        // Orders the records by provider and start time; the per-provider search below compares on
        // the same provider key.
        ValneVo.Sort(ref comps, MedComp.CompareEmpidAndStartDateTime());

        // Denominators that depend only on the patient being seen are filled before any record is
        // read. Stage 1 and stage 2 each add their own lists here, and the lists after the branch
        // are shared by both stages.
        if (_stage == Standard.Stage1)
        {
          _objectives[Measures.MaintainProblemList].Result.Denominator.Add(pat);
          _objectives[Measures.MaintainMedicationList].Result.Denominator.Add(pat);
          _objectives[Measures.MaintainAllergyList].Result.Denominator.Add(pat);
        }
        else if (_stage == Standard.Stage2)
        {
          _objectives[Measures.FamilyHealthHistory].Result.Denominator.Add(pat);
          _objectives[Measures.ElectronicNotes].Result.Denominator.Add(pat);
          _objectives[Measures.SecureElectronicMessaging].Result.Denominator.Add(pat);
          _objectives[Measures.ViewDownloadTransmit].Result.Denominator.Add(pat);
        }

        _objectives[Measures.Demographics].Result.Denominator.Add(pat);
        _objectives[Measures.PatientSpecificEducationResources].Result.Denominator.Add(pat);
        _objectives[Measures.TimelyAccessToHealthInformation].Result.Denominator.Add(pat);
        _objectives[Measures.VitalSignsAlternate].Result.Denominator.Add(pat);
        _objectives[Measures.VitalSignsHeightWeight].Result.Denominator.Add(pat);

        var dob = pat.birthday;
        int age = 0;
        if (dob.HasValue)
        {
          // Age is taken at the end of the period. A patient who is 2 at endDate enters only the
          // stage 1 vital signs denominator; at 3 the blood pressure one as well; at 13 also
          // smoking status. With no birth date, age stays 0 and the patient enters none of these
          // three age-based denominators.
          age = NORMETOAdmin.getAge(dob, endDate);

          // Smoking status age is 13 or more
          if (age >= 13)
          {
            _objectives[Measures.SmokingStatus].Result.Denominator.Add(pat);
          }

          if (_stage == Standard.Stage1)
          {
            // Vital Signs age is 2 or more
            if (age >= 2)
            {
              _objectives[Measures.VitalSigns].Result.Denominator.Add(pat);
            }
          }

          if (age >= 3)
          {
            _objectives[Measures.VitalSignsBloodPressure].Result.Denominator.Add(pat);
          }
        }

        // Booleans
        bool
          patientHasBeenTransferredIn = false,
          patientHasBeenTransferredOut = false,
          summaryOfCareTransmitted = false,
          summaryOfCareProvided = false,
          medicationReconciliationDone = false,

          patientHasBloodPressureReading = false,
          patientHasHeightWeightReading = false,
          patientHasTobaccoUseReading = false,
          patientHasFamilyHistory = false,
          patientHasElectronicNote = false,

          patientHasRequestedElectronicCopy = false;

        // Dates
        DateTime?
          electronicCopyRequested = null,
          electronicCopySent = null;

        // Collect the patient's medical records of all selected providers
        List<MedComp> emp_comps = null;
        // For each selected provider, the records carrying that provider's empid are pulled from
        // comps and merged by start time into emp_comps. The record loop therefore sees this
        // patient's visits from all selected providers in date order. The pattern MedComp carries
        // only the provider id, and the comparer adapts NORMETOObject.CompareEmpid to MedComp.
        foreach (Employee emp in empIdSortedList)
        {
          MedComp pattern = new MedComp(0, null, emp.empid, null);
          ValneVo.InsertListIntoSortedList(
            ref emp_comps,
            ValneVo.SearchList_GetAllMatching
            (
              pattern,
              comps,
              new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareEmpid())
            ),
            MedComp.CompareStartDateTime()
          );
        }

        string familyHistory;
        FamilyHistory fHistory;

        // emp_comps can stay null or empty when none of the patient's records belong to the
        // selected providers. In that case every per-record flag keeps its false default.
        if (ValneVo.NotNullOrEmpty(emp_comps))
          for (int j = 0; j < emp_comps.Count; j++)
          {
            MedComp mc = emp_comps[j];

            // Records after the reporting period are skipped
            if (mc.date.Value > endDate)
              continue;

            // Vitals, tobacco and family history are read before the start-date check further
            // down, so records from before the period still count toward them. Every check after
            // that point needs a record inside the period. Height and weight must be in the same
            // record, while blood pressure may come from any record.
            if (dob.HasValue)
            {
              if (
                  !string.IsNullOrEmpty(mc.getValue(/* id = */ -16/* Weight */))
               && !string.IsNullOrEmpty(mc.getValue(/* id = */ -14/* Height */))
                )
                patientHasHeightWeightReading = true;

              if (!string.IsNullOrEmpty(mc.getValue(/* id = */ -19/* Blood pressure */)))
                patientHasBloodPressureReading = true;

              // Uses the age at endDate. Any one of fields -31, -147 or -145 being non-empty marks
              // tobacco use as recorded.
              if (age >= 13)
                if (  !string.IsNullOrEmpty(
                          mc.getValue(/* id = */ -31)
                      )
                   || !string.IsNullOrEmpty(
                          mc.getValue(/* id = */ -147)
                      )
                   || !string.IsNullOrEmpty(
                          mc.getValue(/* id = */ -145)
                      )
                   )
                  patientHasTobaccoUseReading = true;
            }
            // Determine if a patient has a family history entered
            if (_stage == Standard.Stage2)
            {
              // 1st check for the "Unknown family history" checkbox
              if (mc.getBoolValue(/* id = */ -78))
                patientHasFamilyHistory = true;
              else
              {
                // A family history counts only with structured data for relatives
                familyHistory = mc.getValue(/* id = */ -76);
                // The text in -76 is read only when -78 is not set. It counts when FamilyHistory
                // parses it and reports HasRelatives, and an empty value is not parsed at all.
                if (!string.IsNullOrEmpty(familyHistory))
                {
                  fHistory = new FamilyHistory(familyHistory);
                  if (fHistory.HasRelatives)
                    patientHasFamilyHistory = true;
                }
              }
            }

            // Records before the reporting period are skipped
            if (mc.date.Value < startDate)
              continue;

            #region Stage 2
            /// 
            /// Electronic notes
            ///
            if (!string.IsNullOrEmpty(mc.getValue(-13)))
              patientHasElectronicNote = true;
            else
            {
              // Text in -13 sets the flag. Otherwise, and only when ElectronicNotes is registered,
              // hasComments is asked about the whole period for the patient. The numerator is
              // filled only after the record loop, so the Contains test does not stop this query
              // from running again for each later in-period record without -13 text.
              if (_objectives.ContainsKey(Measures.ElectronicNotes))
              {
                if (!_objectives[Measures.ElectronicNotes].Result.Numerator.Contains(pat))
                {
                  if (NORMETOAdmin.Admin.hasComments(
                      pat.acctid,
                      /* startDate */ startDate,
                      /* endDate   */ endDate
                    )
                  )
                    patientHasElectronicNote = true;
                }
              }
            }
            #endregion

            #region Stage 1 & 2
            // Any in-period record with at least one diagnosis among currentDiagnosisFields puts
            // the patient in the numerator. Only stage 1 registers this key.
            if (_objectives.ContainsKey(Measures.MaintainProblemList))
            {
              if (mc.getMedRecDiags(currentDiagnosisFields, out  wrapMess).Count > 0)
                _objectives[Measures.MaintainProblemList].Result.Numerator.Add(pat);
            }
            #endregion

            #region Maintain medication list
            // The -61 flag on the record counts by itself. Otherwise the patient's medication
            // orders are fetched, once per in-period record, and any order dated on or before
            // endDate counts, including one from before the period.
            bool maintainedMed = mc.getBoolValue(-61); // "patientHasNoKnownCurrentMedications"

            if (!maintainedMed)
            {
              List<orderWrapper> medOrders = orderWrapper.retrieveMedicationsFromDatabase(
                pat.acctid, out  wrapMess
              );
              maintainedMed = medOrders.Exists(delegate(orderWrapper wrap)
              {
                return wrap.Order.Date <= endDate;
              });
            }

            if (maintainedMed)
            {
              if (_objectives.ContainsKey(Measures.MaintainMedicationList))
                _objectives[Measures.MaintainMedicationList].Result.Numerator.Add(pat);
            }
            #endregion

            // Only the -60 flag is checked per record; stage 1 also counts stored drug allergies
            // after the record loop. The demographics check that follows needs four things: the
            // patient's sex must not be a space, a birth date must exist, and fields -44, -29 and
            // -30 must all be non-null in the same record.
            if (_objectives.ContainsKey(Measures.MaintainAllergyList))
            {
              // patientHasNoDrugAllergies
              if (mc.getBoolValue(-60))
                _objectives[Measures.MaintainAllergyList].Result.Numerator.Add(pat);
            }

            #region Stage 1 & 2
            /// 
            /// Patient Demographics
            /// 
            //Sex is set, Language is not empty, Race Is not Empty, Ethnicity Is not Empty
            if
              (
                pat.patient_sex != ' '
                && mc.getValue(-44) != null
                && mc.getValue(-29) != null &&
                mc.getValue(-30) != null &&
                pat.birthday != null
              )
              _objectives[Measures.Demographics].Result.Numerator.Add(pat);
            #endregion

            #region Transitions of care
            // Transfer and reconciliation flags gather over all in-period records. A transfer-in
            // on one visit and a reconciliation on another therefore still count together when the
            // patient is scored after the loop.
            if (mc.getBoolValue(-45) /* patientHasBeenTransferredIn */)
              patientHasBeenTransferredIn = true;

            if (mc.getBoolValue(-47) /* medication reconciliation done */)
              medicationReconciliationDone = true;

            if (mc.getBoolValue(-46) /* patientHasBeenTransferredOut */)
              patientHasBeenTransferredOut = true;

            if (mc.getBoolValue(-128) /* summary of care sent as CCD */)
              summaryOfCareTransmitted = true;

            /// 
            /// Provide an electronic copy of health information... on Request
            /// States: A patient had requested the data
            /// 
            if (mc.getBoolValue(-48))
            {
              // A request counts only if its record date is at least 4 days before endDate; with
              // endDate on day 30, requests on day 26 or earlier qualify. Later qualifying
              // requests overwrite electronicCopyRequested, just as later sends overwrite
              // electronicCopySent. Only the last of each is compared after the loop.
              if (mc.date <= endDate.Value.AddDays(-4))
              {
                // Record the original copy date/time
                electronicCopyRequested = mc.date;
                patientHasRequestedElectronicCopy = true;
              }
            }

            /// 
            /// Provide an electronic copy of health information... on Request
            /// States: returned copy
            /// 
            if (mc.getBoolValue(-49))
            {
              electronicCopySent = mc.date;
            }
            #endregion

            /// 
            /// CPOE and e-prescribing
            /// 
            int orderCount = 0, totalPrescribed = 0, totalEPrescribed = 0, totalExternalOrders = 0;

            // These counters restart for every record and are added to the e-prescribing and
            // alternate CPOE Values right after. Each record's drugs and outside orders are
            // therefore counted once.
            List<BasicOrder> medRecDrugz = mc.getMedRecDrugs(out wrapMess);
            #region Stage 1 & 2 - Count Drugs
            // Each drug in the record counts as a CPOE order both in the numerator (orderCount)
            // and in the denominator (totalExternalOrders). Example: 3 drugs and -97 = 2 add 3 to
            // the alternate CPOE numerator Value, 5 to its denominator Value and 5 to the
            // e-prescribing denominator Value. With -59 set, 3 also go to the e-prescribing
            // numerator Value.
            if (medRecDrugz != null && medRecDrugz.Count > 0)
            {
              // Stage 1 only: whenever a record has drugs, the patient joins both lists of the
              // original CPOE measure.
              if (_objectives.ContainsKey(Measures.CPOEforMedications))
              {
                _objectives[Measures.CPOEforMedications].Result.Denominator.Add(pat);
                _objectives[Measures.CPOEforMedications].Result.Numerator.Add(pat);
              }

              totalExternalOrders += medRecDrugz.Count;
              _objectives[Measures.CPOEforMedicationsAlternate].Result.Numerator.Add(pat);
              _objectives[Measures.CPOEforMedicationsAlternate].Result.Denominator.Add(pat);
              orderCount += medRecDrugz.Count;

              totalPrescribed += medRecDrugz.Count;
              _objectives[Measures.EPrescribing].Result.Denominator.Add(pat);

              // The -59 flag marks all of this record's drugs as e-prescribed together. Outside
              // orders from -97 never reach the e-prescribing numerator.
              if (mc.getBoolValue(-59))
              {
                _objectives[Measures.EPrescribing].Result.Numerator.Add(pat);
                totalEPrescribed += medRecDrugz.Count;
              }
            }

            /// 
            /// Provide patient-specific education resources
            /// 
            if (mc.getBoolValue(/* id = */ -62))
              _objectives[Measures.PatientSpecificEducationResources].Result.Numerator.Add(pat);

            /// 
            /// Summary of care provided
            /// 
            if (mc.getBoolValue(/* id = */ -65))
              summaryOfCareProvided = true;
            #endregion

            /// 
            /// Medication orders entered outside the program
            /// 
            int outsideOrderCount;
            // Field -97 must parse as a positive integer; text, empty or zero adds nothing. A
            // positive count puts the patient in the CPOE and e-prescribing denominator lists even
            // when the record has no drugs.
            if (int.TryParse(mc.getValue(-97), out outsideOrderCount) && outsideOrderCount > 0)
            {
              _objectives[Measures.CPOEforMedicationsAlternate].Result.Denominator.Add(pat);
              totalExternalOrders += outsideOrderCount;

              if (_objectives.ContainsKey(Measures.CPOEforMedications))
                _objectives[Measures.CPOEforMedications].Result.Denominator.Add(pat);
              _objectives[Measures.EPrescribing].Result.Denominator.Add(pat);

              totalPrescribed += outsideOrderCount;
            }
            // Unlike the list Adds, these Values accumulate across all records and patients, so
            // the ratio is counted by prescription or order.
            _objectives[Measures.EPrescribing].Result.Denominator.Value += totalPrescribed;
            _objectives[Measures.EPrescribing].Result.Numerator.Value += totalEPrescribed;

            _objectives[Measures.CPOEforMedicationsAlternate].Result.Denominator.Value
              += totalExternalOrders;
            _objectives[Measures.CPOEforMedicationsAlternate].Result.Numerator.Value
              += orderCount;


            /// 
            /// Incorporate Imaging results
            /// Outside orders
            /// 
            int outsideOrder = 0;
            // Stage 2 only, since stage 1 lacks the key. Field -111 adds its count to the imaging
            // denominator Value and the patient to the denominator list, and adds nothing to the
            // numerator.
            if (_objectives.ContainsKey(Measures.IncorporateImagingResults) 
              && int.TryParse(mc.getValue(-111), out outsideOrder) && outsideOrder > 0)
            {
              _objectives[Measures.IncorporateImagingResults].Result.Denominator.Value += outsideOrder;
              _objectives[Measures.IncorporateImagingResults].Result.Denominator.Add(pat);
            }
            
            // Field -110 adds its count to both imaging Values. The patient joins the numerator
            // list only if not already in the denominator list, as -111 on this record, or -111 or
            // -99 on an earlier record, would have left it. The patient then joins the denominator
            // list.
            if (_objectives.ContainsKey(Measures.IncorporateImagingResults) 
              && int.TryParse(mc.getValue(-110), out outsideOrder) && outsideOrder > 0)
            {
              _objectives[Measures.IncorporateImagingResults].Result.Numerator.Value += outsideOrder;
    
              _objectives[Measures.IncorporateImagingResults].Result.Denominator.Value += outsideOrder;
              if (!_objectives[Measures.IncorporateImagingResults].Result.Denominator.Contains(pat))
                _objectives[Measures.IncorporateImagingResults].Result.Numerator.Add(pat);
              _objectives[Measures.IncorporateImagingResults].Result.Denominator.Add(pat);
            }

            /// 
            /// Incorporate lab results
            /// 

            // Lab tests ordered outside the program
            int experiment = 0;
            // Field -98 gives lab tests ordered outside the program. The count adds to
            // otherOrdersFound and totalLabsToCheck, which later become the laboratory CPOE and
            // lab results denominator Values. The loop calls Add once per order.
            if (int.TryParse(mc.getValue(-98), out experiment) && experiment > 0)
            {
              otherOrdersFound += experiment;
              totalLabsToCheck += experiment;

              for (; experiment > 0; experiment--)
              {
                _objectives[Measures.IncorporateLabTestResults].Result.Denominator.Add(pat);

                if (_objectives.ContainsKey(Measures.CPOEforLaboratory))
                  _objectives[Measures.CPOEforLaboratory].Result.Denominator.Add(pat);
              }
            }

            #region Stage 2 : External radiology orders
            if (_stage == Standard.Stage2)
            {
              // Stage 2 only. Field -99 adds its count to totalImageOrders, the later radiology
              // CPOE denominator, and to the imaging denominator Value. The patient leaves the
              // imaging numerator list, while that numerator's Value keeps what it had, and joins
              // the imaging and radiology denominator lists.
              if (int.TryParse(mc.getValue(-99), out experiment) && experiment > 0)
              {
                totalImageOrders += experiment;

                // Remove since radiology is external order
                if (_objectives[Measures.IncorporateImagingResults].Result.Numerator.Contains(pat))
                  _objectives[Measures.IncorporateImagingResults].Result.Numerator.Remove(pat);
                _objectives[Measures.IncorporateImagingResults].Result.Denominator.Value += experiment;
                _objectives[Measures.IncorporateImagingResults].Result.Denominator.Add(pat);

                _objectives[Measures.CPOEforRadiology].Result.Denominator.Add(pat);
              }
            }
            #endregion

            #region Stage 1 & 2
            /// 
            /// Timely access to health information
            /// States: the record was uploaded within 4 business days of the visit
            /// 
            if (!_objectives[Measures.TimelyAccessToHealthInformation].Result.Numerator.Contains(pat))
            {
              // Allow for the weekend unless the visit was on a Monday
              int ajustedCalc = -6;
              // An upload counts when its date, cut to midnight, is on or after the visit date and
              // no more than 6 days later, or 4 days for a Monday visit. Example: a Wednesday
              // visit on day 10 with an upload on Tuesday day 16 gives 16 - 6 = 10, not after day
              // 10, so it counts. An upload on day 17 does not. A Monday visit on day 8 allows
              // uploads through Friday day 12.
              if (mc.date.Value.DayOfWeek == DayOfWeek.Monday)
                ajustedCalc = -4;

              // The loop writes the truncated time back into mu_Array, so every later use of the
              // array in this run sees midnight times; the clinical-summary check ran before any
              // truncation. Each matching entry adds the patient to the numerator again.
              for (int measureIndex = 0; measureIndex < mu_Array.Length; measureIndex++)
              {
                mu_Array[measureIndex].time = new DateTime(
                  mu_Array[measureIndex].time.Year,
                  mu_Array[measureIndex].time.Month,
                  mu_Array[measureIndex].time.Day
                );

                if (
                    mu_Array[measureIndex].acctid == pat.acctid &&
                    mu_Array[measureIndex].type   == MeaningfulUseFieldType.ElectronicAccess &&
                    mu_Array[measureIndex].time.CompareTo(mc.date.Value) != -1 &&
                    mu_Array[measureIndex].time.AddDays(ajustedCalc) <= mc.date
                  )
                  _objectives[Measures.TimelyAccessToHealthInformation].Result.Numerator.Add(pat);
              }
            }//End of Measure Calculation
            #endregion

          }

        /// 
        /// Vital Signs: height and weight
        /// 
        if (patientHasHeightWeightReading)
        {
          // Decided once per patient, after the record loop, from flags gathered over all of the
          // patient's records up to endDate.
          _objectives[Measures.VitalSignsHeightWeight].Result.Numerator.Add(pat);
        }

        /// 
        /// Vital Signs: blood pressure
        /// 
        if (patientHasBloodPressureReading && age >= 3)
        {
          // The age test matches the denominator rule, so a patient younger than 3 cannot reach
          // the numerator without being in the denominator.
          _objectives[Measures.VitalSignsBloodPressure].Result.Numerator.Add(pat);
        }


        if (_stage == Standard.Stage1)
        {
          /// 
          /// Vital Signs
          /// States: patient has been recorded both a blood pressure reading and height/weight reading
          /// 
          if
            (
              patientHasHeightWeightReading
            && patientHasBloodPressureReading
            && age >= 2
            )
            _objectives[Measures.VitalSigns].Result.Numerator.Add(pat);
        }

        /// 
        /// Vital Signs
        /// States: At least had height/weight reading and 
        ///         Either patient has also a blood pressure reading
        ///                       or 
        ///                  patient younger than 3 which is OOS.
        /// 
        if (patientHasHeightWeightReading && (patientHasBloodPressureReading || age < 3))
        {
          // Example: a 2-year-old with height and weight but no blood pressure counts, since age <
          // 3; a 10-year-old needs a blood pressure too. The flags stay false without a birth
          // date, so such a patient never counts here.
          _objectives[Measures.VitalSignsAlternate].Result.Numerator.Add(pat);
        }


        /// 
        /// Record smoking status
        /// States: Patient has any tobacco reading
        /// 
        if (patientHasTobaccoUseReading)
        {
          _objectives[Measures.SmokingStatus].Result.Numerator.Add(pat);
        }

        if (patientHasFamilyHistory)
        {
          // The flag is set only in stage 2, so this unguarded index on a key that stage 1 does
          // not register is reached only in stage 2.
          _objectives[Measures.FamilyHealthHistory].Result.Numerator.Add(pat);
        }

        if (patientHasElectronicNote)
        {
          if (_objectives.ContainsKey(Measures.ElectronicNotes))
            _objectives[Measures.ElectronicNotes].Result.Numerator.Add(pat);
        }


        /// 
        /// Provide an electronic copy of health information... on Request
        /// States: Returned copy received
        /// 
        if
        (
          patientHasRequestedElectronicCopy
        && electronicCopyRequested.HasValue
        )
        {
          // TimeSpan.Days keeps whole days only. A send 2 days and 23 hours after the request
          // gives 2 and counts, while exactly 3 days gives 3 and does not. With no send recorded,
          // the patient can only enter the denominator.
          bool electronicCopyWithin3Days = false;
          
          if
          (
            electronicCopySent.HasValue  &&
            electronicCopySent.Value.Subtract(electronicCopyRequested.Value).Days < 3
          )
            electronicCopyWithin3Days = true;

          MeaningfulUseObjective objective;
          // Looked up with TryGetValue, so a stage without this key adds nothing and raises no
          // exception.
          if (_objectives.TryGetValue(Measures.ElectronicCopyOfHealthInformationOnRequest, out objective))
          {
            objective.Result.Denominator.Add(pat);

            if (electronicCopyWithin3Days)
            {
              objective.Result.Numerator.Add(pat);
            }
          }
        }
        
        // Counts this patient's radiology orders dated in the period. The count feeds the
        // radiology lists and totals after the orders loop.
        int totalRadiologyOrders = 0;

        // Orders
        File[] allOrders = _admin.getEHRFiles(pat.acctid, 3/*Orders*/, out wrapMess);
        // Lab results
        File[] allLabResults = _admin.getEHRFiles(pat.acctid, 1/*LabResults*/, out wrapMess);
        // File kinds 3 and 1 hold orders and lab results, as the inline notes say. Each lab result
        // dated in the period is matched against the patient's orders. A result whose order is
        // radiology or medication is dropped and the rest add to the lab numerator. A result with
        // no matching order also adds one to the lab denominator and the laboratory CPOE
        // denominator.
        for (int i = 0; i < allLabResults.Length; i++)
        {
          LabResult lResult = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(allLabResults[i].data), /* decompress */ true);

          // Using the day after endDate with a strict less-than keeps the whole end day when
          // endDate is at midnight. With endDate on day 30 at 00:00, a result at day 30 23:59
          // counts and one at day 31 00:00 does not.
          if (allLabResults[i].date != null && allLabResults[i].date >= startDate && allLabResults[i].date < endDate.Value.AddDays(1))
          {
            bool hasMatchingOrders = false;
            bool isNotLabOrder = false;

            // Look for the order that belongs to this result
            for (int count = 0; count < allOrders.Length; count++)
            {
              BasicOrder orderLabRes = NORMETOAdmin.Deserialize<BasicOrder>(
                Wrapper.ByteArrayToStr(allOrders[count].data),
                /* decompress */ true);

              bool matches;
              // Only the first observation request's order number is compared. It matches an order
              // whose OrderID equals it; failing that, it may match the order file's fid written
              // as text. Example: EntityID "512" matches an order with OrderID "512", or an order
              // whose OrderID differs but whose fid is 512. A result without an order number
              // matches nothing.
              if (lResult.ObservationRequests != null && lResult.ObservationRequests.Count > 0 &&
                  lResult.ObservationRequests[0].OrderNumber != null)
              {
                if (string.IsNullOrEmpty(orderLabRes.OrderID) ||
                    lResult.ObservationRequests[0].OrderNumber.EntityID != orderLabRes.OrderID)
                  matches = lResult.ObservationRequests[0].OrderNumber.EntityID == allOrders[count].fid.ToString();
                else
                  matches = true;
              }
              else
                matches = false;

              if (!matches)
                continue;

              // The first matching order settles the result, and the loop stops there.
              hasMatchingOrders = true;

              // Results of radiology or medication orders are not lab results
              if (orderLabRes.Item is BasicOrderRadOrder || orderLabRes.Item is MedicationOrder)
                isNotLabOrder = true;
              break;
            }

            if (isNotLabOrder)
              continue;

            // A result with no matching order adds one to otherOrdersFound and totalLabsToCheck
            // and joins both denominator lists. It is then counted in the numerator like any other
            // result that survived the type test.
            if (!hasMatchingOrders)
            {
              otherOrdersFound += 1;
              if (_objectives.ContainsKey(Measures.CPOEforLaboratory))
              {
                _objectives[Measures.CPOEforLaboratory].Result.Denominator.Add(pat);
              }

              _objectives[Measures.IncorporateLabTestResults].Result.Denominator.Add(pat);
              totalLabsToCheck += 1;
            }

            // Every in-period result not tied to a radiology or medication order counts once here,
            // matched or not.
            actualLabsFound += 1;
            _objectives[Measures.IncorporateLabTestResults].Result.Numerator.Add(pat);
          }//End of Lab Result Count

        }

        // For orders dated in the period, each lab order adds one to actualOrdersFound,
        // otherOrdersFound and totalLabsToCheck and joins the CPOE and lab lists. Each radiology
        // order is only counted for this patient. An order that fails to deserialize is skipped by
        // the empty catch.
        for (int j = 0; j < allOrders.Length; j++)
        {
          try
          {
            BasicOrder orderLab = NORMETOAdmin.Deserialize<BasicOrder>(Wrapper.ByteArrayToStr(allOrders[j].data), /* decompress */ true);


            if (orderLab.Date >= startDate && orderLab.Date < endDate.Value.AddDays(1))
            {
              if (orderLab.Item is BasicOrderLabOrder)
              {
                actualOrdersFound += 1;
                otherOrdersFound += 1;

                if (_objectives.ContainsKey(Measures.CPOEforLaboratory))
                {
                  _objectives[Measures.CPOEforLaboratory].Result.Denominator.Add(pat);
                  _objectives[Measures.CPOEforLaboratory].Result.Numerator.Add(pat);
                }

                totalLabsToCheck += 1;
                _objectives[Measures.IncorporateLabTestResults].Result.Denominator.Add(pat);
              }
              else if (orderLab.Item is BasicOrderRadOrder)
              {
                // Let's see how many radiology orders were entered...
                totalRadiologyOrders += 1;
              }
            }
          }
          catch { }
        }

        // Stage 2 only, since stage 1 lacks the key. The denominator Value rises by one per
        // patient here, but after the patient loop the stage 2 block sets that Value to
        // totalImageOrders, replacing it.
        if (totalRadiologyOrders > 0 && _objectives.ContainsKey(Measures.CPOEforRadiology))
        {
          _objectives[Measures.CPOEforRadiology].Result.Denominator.Add(pat);
          _objectives[Measures.CPOEforRadiology].Result.Denominator.Value += 1;
        }
        // totalImageOrders sums the radiology orders from files and the -99 outside counts across
        // all patients.
        totalImageOrders += totalRadiologyOrders;

        if (_stage == Standard.Stage2)
        {
          // Each radiology order from files counts as checked, so only outside -99 orders widen
          // the gap between the two counts. Example: 3 orders from files and -99 = 2 give a
          // radiology denominator of 5 and a numerator of 3.
          if (totalRadiologyOrders > 0)
          {
            totalImageOrdersChecked += totalRadiologyOrders;
            _objectives[Measures.CPOEforRadiology].Result.Numerator.Add(pat);
          }
          #region Stage 2
          List<AuditLog_RecordAction.AddWrapper> imageMessages;
          File[] files1 = _admin.getMedRecImage(pat.acctid, true, out imageMessages);

          // Each image dated from startDate through endDate adds one to both imaging Values and
          // puts the patient in both imaging lists.
          for (int ai = 0; ai < files1.Length; ai++)
          {
            if (files1[ai].date != null && files1[ai].date >= startDate && files1[ai].date <= endDate)
            {
              _objectives[Measures.IncorporateImagingResults].Result.Numerator.Value += 1;
              _objectives[Measures.IncorporateImagingResults].Result.Denominator.Value += 1;
              _objectives[Measures.IncorporateImagingResults].Result.Denominator.Add(pat);
              _objectives[Measures.IncorporateImagingResults].Result.Numerator.Add(pat);
            }
          }
          #endregion
          /// 
          /// Providers that provide patients the ability to view and download... - Core #7
          /// 
          if (patientsThatViewed.Contains(pat.acctid))
          {
            // patientsThatViewed holds the account ids from the web log for the period, with test
            // patients already removed when they are excluded.
            _objectives[Measures.ViewDownloadTransmit].Result.Numerator.Add(pat);
          }

          /// 
          /// Providers that use secure electronic messaging...
          /// 
          if (patientIdsFoundOnMessageBoard.Contains(pat.acctid))
          {
            _objectives[Measures.SecureElectronicMessaging].Result.Numerator.Add(pat);
          }
        }
        else if (_stage == Standard.Stage1)
        {
          // Stage 1 also counts any stored drug allergy for the patient, with no date filter, on
          // top of the -60 flag in the record loop.
          if (drugallergyWrapper.retrieveFromDatabaseForAcctid(pat.acctid, out wrapMess).Count > 0)
            _objectives[Measures.MaintainAllergyList].Result.Numerator.Add(pat);
        }

        /// 
        /// Medication Reconciliation
        /// Check to see if a patient is transferred in and medication reconciliation was done...
        /// 
        if (patientHasBeenTransferredIn)
        {
          // The denominator is patients with a transfer-in flag on any in-period record. The key
          // is indexed directly because both stages register it.
          MeaningfulUseObjective medRecon = _objectives[Measures.MedicationReconciliation];
          medRecon.Result.Denominator.Add(pat);

          if (medicationReconciliationDone)
          {
            medRecon.Result.Numerator.Add(pat);
          }
        }

        /// 
        /// Summary of care - patient transferred out
        /// 
        if (patientHasBeenTransferredOut)
        {
          // Covers patients with a transfer-out flag in the period. The -65 flag, or a logged CCR
          // generation checked further below, can put them in the numerator.
          MeaningfulUseObjective ccrSummary = _objectives[Measures.SummaryOfCareRecordForTransferReferral];
          ccrSummary.Result.Denominator.Add(pat);

          // Check if patient was marked as having received a summary of care
          if (summaryOfCareProvided)
          {
            ccrSummary.Result.Numerator.Add(pat);
          }

          // Stage 2 only. The electronically transmitted measure uses the same denominator, and
          // either -128 on a record or a logged CCR generation puts the patient in its numerator.
          if (_objectives.ContainsKey(Measures.SummaryOfCareElectronicallyTransmitted))
          {
            _objectives[Measures.SummaryOfCareElectronicallyTransmitted].Result.Denominator.Add(pat);
            if (summaryOfCareTransmitted)
            _objectives[Measures.SummaryOfCareElectronicallyTransmitted].Result.Numerator.Add(pat);

          }
        }


        // Scans the period's log entries for this patient. A CCR generation counts for summary of
        // care only when the patient was transferred out in the period, and it is not tied to the
        // transfer's date. A patient-resources entry counts for education on its own.
        for (int i = 0; i < mu_Array.Length; i++)
        {
          if (mu_Array[i].acctid == pat.acctid)
          {
            #region Stage 1 & 2
            switch (mu_Array[i].type)
            {
              /// 
              /// Summary of care generated for a transferred patient
              /// 
              case MeaningfulUseFieldType.CCRGenerated:
                if (patientHasBeenTransferredOut)
                {
                  _objectives[Measures.SummaryOfCareRecordForTransferReferral].Result.Numerator.Add(pat);
                  if (_objectives.ContainsKey(Measures.SummaryOfCareElectronicallyTransmitted))
                    _objectives[Measures.SummaryOfCareElectronicallyTransmitted].Result.Numerator.Add(pat);
                }
                break;
              /// 
              /// Provide patient-specific education resources
              /// 
              case MeaningfulUseFieldType.PatientSpecificResources:
                _objectives[Measures.PatientSpecificEducationResources].Result.Numerator.Add(pat);
                break;

            } 
            #endregion
          }
        }


        // patientIndex is read before it is incremented. With 40 patients, the last one reports 30
        // + 39 * 50 / 40 = 78.
        bw.ReportProgress(30 + patientIndex * 50 / patients.Count);
        patientIndex += 1;
      }



      /// 
      /// Incorporate lab test results
      /// 
      _objectives[Measures.IncorporateLabTestResults].Result.Denominator.Value = totalLabsToCheck;
      // The lab results Values are set from the running totals over all patients, replacing any
      // per-patient Values. Example: one patient with 2 in-period lab orders, 1 matched and 1
      // unmatched result, and -98 = 1 gives totalLabsToCheck 1 + 1 + 2 = 4 and actualLabsFound 2.
      _objectives[Measures.IncorporateLabTestResults].Result.Numerator.Value = actualLabsFound;



      #region Stage 2
      // Stage 2 finishes with the laboratory and radiology CPOE totals. It builds its reminder
      // denominator from past visits rather than from this run's patients.
      if (_stage == Standard.Stage2)
      {
        /// 
        /// CPOE for laboratory
        ///
        _objectives[Measures.CPOEforLaboratory].Result.Denominator.Value = otherOrdersFound;
        // The denominator is lab orders from files plus outside -98 orders plus unmatched lab
        // results; the numerator is lab orders from files only. The example above gives 4 and 2.
        _objectives[Measures.CPOEforLaboratory].Result.Numerator.Value = actualOrdersFound;

        /// 
        /// CPOE for radiology
        /// 
        _objectives[Measures.CPOEforRadiology].Result.Denominator.Value = totalImageOrders;
        // Replaces the per-patient Value set earlier. Radiology orders from files form the
        // numerator, and those plus the -99 orders form the denominator.
        _objectives[Measures.CPOEforRadiology].Result.Numerator.Value   = totalImageOrdersChecked;

        /// 
        /// Send patient reminders - Core 12
        /// 
        List<Patient> patientsWhoVisited = null;
        // Collects, for each provider, the patients returned by getPatientCountRemindersStage2 for
        // the span from two years before startDate up to startDate, merged in account id order.
        foreach (Employee emp in empIdSortedList)
          ValneVo.InsertListIntoSortedList(
            ref patientsWhoVisited,
            NORMETOArray.ToList(
              _admin.getPatientCountRemindersStage2(
                startDate.Value.AddYears(-2), startDate, emp.empid,
                out  wrapMess
              ), /* copy = */ false),
            Patient.CompareAcctid()
          );
        // Remove test patients (if needed)...
        if (!includeTestPatients
         && ValneVo.NotNullOrEmpty(patientIdsOfTestPatients)
         && ValneVo.NotNullOrEmpty(patientsWhoVisited))
        {
          // Same backward removal of test patients as in the earlier blocks.
          for (int pvIndex = patientsWhoVisited.Count - 1; pvIndex >= 0; pvIndex--)
          {
            Patient pat = patientsWhoVisited[pvIndex];

            var acctid = pat.acctid;

            if (ValneVo.SearchList_GetFirstMatching
                (
                  acctid,
                  patientIdsOfTestPatients,
                  NORMETOInt.CompareNormal(),
                  -1
                )
              == -1
            )
              continue;

            patientsWhoVisited.RemoveAt(pvIndex);
          }
        }

        if (ValneVo.NotNullOrEmpty(patientsWhoVisited))
        {
          // Assumes patientsWhoVisited are distinct...
          for (int atI = 0; atI < patientsWhoVisited.Count; atI++)
          {
            // Any PatientReminders entry for the patient in the period's log, whatever its time,
            // puts the patient in the numerator below.
            Patient pat = patientsWhoVisited[atI];


            // Progress runs from 80 toward 100 across these patients.
            bw.ReportProgress(80 + atI * 20 / patientsWhoVisited.Count);

            // Add the patient to the denominator
            _objectives[Measures.SendReminders].Result.Denominator.Add(pat);

            // Then check if set for numerator
            if (Array.Exists(mu_Array, measure => measure.acctid == pat.acctid && measure.type == MeaningfulUseFieldType.PatientReminders))
            {
              // Then the reminder for this patient was marked as being sent
              _objectives[Measures.SendReminders].Result.Numerator.Add(pat);
            }
          }
        }
      }
      #endregion
      #region Stage 1
      else if (_stage == Standard.Stage1)
      {
        /// 
        /// Send patient reminders - patients 5 or younger, or 65 or older
        /// 
        Patient[] reminderPatients = _admin.getPatientCountReminders(endDate, 5, 65, out wrapMess);
        // Remove test patients (if needed)...
        if (!includeTestPatients
         && ValneVo.NotNullOrEmpty(patientIdsOfTestPatients)
         && NORMETOArray.NotNullOrEmpty(reminderPatients))
        {
          // Same list-and-rebuild filtering as for mu_Array: a new array is made only when
          // something was removed.
          List<Patient> reminderList = NORMETOArray.ToList(reminderPatients, /* copy = */ false);
          for (int rpIndex = reminderList.Count - 1; rpIndex >= 0; rpIndex--)
          {
            Patient pat = reminderList[rpIndex];

            if (ValneVo.SearchList_GetFirstMatching
                (
                  pat.acctid,
                  patientIdsOfTestPatients,
                  NORMETOInt.CompareNormal(),
                  -1
                )
              == -1
            )
              continue;

            reminderList.RemoveAt(rpIndex);
          }

          if (reminderList.Count != reminderPatients.Length)
            reminderPatients = ValneVo.ToArray(reminderList);
        }

        if (NORMETOArray.NotNullOrEmpty(reminderPatients))
        {
          // Reminder candidates at the end date, within the bounds passed above, count only when
          // they have a visit record in medWrapList. That list still holds records flagged -74,
          // which only the visit loop skipped.
          for (int rpI = 0; rpI < reminderPatients.Length; rpI++)
          {
            bw.ReportProgress(80 + rpI * 20 / reminderPatients.Length);

            Patient p = reminderPatients[rpI];

            // Only patients seen during the reporting period count
            MedComp pattern = new MedComp(p.acctid, null, 0, null);
            // The pattern carries only the account id. Matching uses NORMETOObject.CompareAcctid
            // against medWrapList, which is ordered by account first.
            List<MedComp> visits = ValneVo.SearchList_GetAllMatching(
              pattern,
              medWrapList,
              new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid())
            );

            if (ValneVo.getCount(visits) > 0)
            {
              _objectives[Measures.SendReminders].Result.Denominator.Add(p);

              if (Array.Exists(mu_Array, measure => measure.acctid == p.acctid && measure.type == MeaningfulUseFieldType.PatientReminders))
              {
                _objectives[Measures.SendReminders].Result.Numerator.Add(p);
              }
            }
          }
        }
      }
      #endregion
      #endregion

      // Calculations complete
    }

    #region Stage 1 checker
    /// <summary>
    /// Audits one patient's stage 1 items for one provider from startDate to today and returns
    /// messages that start with Error or Warning; an empty array means no message applied. It
    /// scores a bool per Measures key, then turns the unmet ones into messages. A patient with no
    /// matching records gets a single message instead.
    /// </summary>
    public static string[] CheckMU(
      NORMETOAdmin admin,
      int acctid,
      int empid,
      DateTime? startDate
    )
    {
      AuditLog_RecordAction.AddWrapper wrapMess = null;
      // Records are loaded with a first argument of 0 for the span from startDate to today. The
      // loop below filters them by acctid and empid.
      MedComp[] medWrapArray = admin.getMedComp(0, startDate, DateTime.Today, out  wrapMess);
      Patient foundPatient = admin.getPatient(acctid, out  wrapMess);

      // Every Measures value starts false, so each results lookup in the error section finds a
      // key.
      Dictionary<Measures, bool> results = DefaultMeasuresDictionary<bool>();
      List<string> errors = new List<string>();

      // For Diagnosis Code measures (eg. Problem List)...
      Field[] currentDiagnosisFields = admin.readCurrentDiagFields(null);

      // A null start becomes DateTime.MinValue for the log query and the lab date test below. The
      // record query above has already run with the value as given.
      if (startDate == null)
        startDate = DateTime.MinValue;

      //Gets all Meaningful Use measures pertaining to date range given
      MU_Measure[] mu_measures = admin.readMeaningfulUseMeasures((DateTime)startDate, DateTime.Today);

      DateTime? dob = foundPatient.birthday;

      bool
        patientHasBeenTransferredIn = false,
        patientHasBeenTransferredOut = false,
        summaryOfCareProvided = false,

        patientHasRequestedElectronicCopy = false,

        patientHasPrescriptions = false,
        hasComps = false;

      DateTime? electronicCopyRequested = null,
                electronicCopySent = null;

      // Holds the start times of the patient's records that lack the -58 flag. Each one becomes a
      // date in the clinical summary error.
      List<DateTime> patientsToSendClinicalSummaries = new List<DateTime>();


      #region Get Patient Parameters From MedRecs
      foreach (MedComp medComp in medWrapArray)
      {
        // Only the given provider's records for this patient count, and records flagged -74 are
        // skipped as in Calculate.
        if (medComp.empid != empid || medComp.acctid != foundPatient.acctid)
          continue;

        if (medComp.getBoolValue(-74))
          continue;


        // This check differs from Calculate in three ways. Ages are measured against today rather
        // than an end date. Vital signs need height, weight and blood pressure in one record. Any
        // record from startDate to today counts, with no separate start-date cut.
        hasComps = true;

        #region Stage 1
        // Check diagnosis (problem list) requirement
        if (medComp.getMedRecDiags(currentDiagnosisFields, out  wrapMess).Count > 0)
          results[Measures.MaintainProblemList] = true;

        // Check presence of medications (to indicate whether e-prescribed should be completed)
        int numberOfMedicationOrders = medComp.getMedRecDrugs(out  wrapMess).Count;
        if (numberOfMedicationOrders > 0)
          patientHasPrescriptions = true;
        // Drugs in the record or the -61 flag satisfy the medication list.
        if (numberOfMedicationOrders > 0 || medComp.getBoolValue(-61))
        {
          results[Measures.MaintainMedicationList] = true;
        }

        // patientHasPrescriptions stays true once set, so every later record also marks CPOE. The
        // default dictionary holds every Measures value, so ContainsKey is true here.
        if (patientHasPrescriptions)
        {
          if (results.ContainsKey(Measures.CPOEforMedications))
            results[Measures.CPOEforMedications] = true;
        }

        // Clinical summary
        if (!medComp.getBoolValue(-58))
          patientsToSendClinicalSummaries.Add((DateTime)medComp.startDateTime);

        // No known drug allergies
        if (medComp.getBoolValue(-60))
          results[Measures.MaintainAllergyList] = true;

        // Demographics recorded
        if (
          foundPatient.patient_sex != ' '
          && medComp.getValue(-44) != null
          && medComp.getValue(-29) != null && medComp.getValue(-30) != null && foundPatient.birthday != null
          )
          results[Measures.Demographics] = true;

        // Vital signs
        if (
           dob != null && dob <= DateTime.Today.AddYears(-2)
        && medComp.getValue(-14)/*HEIGHT*/ != null && medComp.getValue(-16)/*WEIGHT*/ != null &&
           medComp.getValue(-19)/*Blood pressure*/ != null
        )
          results[Measures.VitalSigns] = true;

        // Tobacco status
        if
        (
             dob != null
          && dob <= DateTime.Today.AddYears(-13)
          && (
               !string.IsNullOrEmpty(medComp.getValue(-31))
            || !string.IsNullOrEmpty(medComp.getValue(-147))
            || !string.IsNullOrEmpty(medComp.getValue(-145))
            )
        )
          results[Measures.SmokingStatus] = true;

        // Transfer flags stay true once set. Because the flag is tested as the loop goes,
        // reconciliation below counts only on a record processed with or after a transfer-in flag.
        if (medComp.getBoolValue(-45))
          patientHasBeenTransferredIn = true;

        if (medComp.getBoolValue(-46))
          patientHasBeenTransferredOut = true;

        // Medication reconciliation
        if (patientHasBeenTransferredIn && medComp.getBoolValue(-47/*Medication reconciliation*/))
          results[Measures.MedicationReconciliation] = true;

        // Electronic copy of health information
        if (medComp.getBoolValue(-48))            //On Request
        {
          // A later request overwrites the earlier date, and the error text below shows this last
          // one.
          electronicCopyRequested = medComp.startDateTime;
          patientHasRequestedElectronicCopy = true;
        }

        // Electronic copy of health information
        if (medComp.getBoolValue(-49))
        {
          // A send is compared only with the request seen so far. Example: a request on day 3 and
          // a send on day 5 give Days = 2, which is under 3, so the result is set. A send on day 6
          // gives 3 and does not.
          electronicCopySent = medComp.startDateTime;
          if (electronicCopyRequested.HasValue &&
              electronicCopySent.Value.Subtract(electronicCopyRequested.Value).Days < 3)
            results[Measures.ElectronicCopyOfHealthInformationOnRequest] = true;
        }

        // E-prescribing
        if (patientHasPrescriptions && medComp.getBoolValue(-59))
        {
          // E-prescribing is met once a record with the -59 flag comes at or after the first
          // record with drugs.
          results[Measures.EPrescribing] = true;
        }

        // Education resources provided
        if (medComp.getBoolValue(-62))
          results[Measures.PatientSpecificEducationResources] = true;

        // Summary of care provided
        if (medComp.getBoolValue(-65))
          summaryOfCareProvided = true;
        #endregion
      }
      #endregion

      // Without any matching record, no other check runs and this one message is returned.
      if (!hasComps)
        return new string[] { "Patient has no medical records in the selected date range." };

      #region Stage 1
      // Lab results
      File[] files = admin.getEHRFiles(acctid, 1, out  wrapMess);
      if (files.Length > 0)
      {
        for (int i = 0; i < files.Length; i++)
        {
          LabResult result = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(files[i].data), /* decompress */ true);

          // A lab result counts when its first observation time lies between startDate and one day
          // after it, both ends included. Example: startDate day 1 at 00:00 takes results through
          // day 2 at 00:00.
          if (result.ObservationRequests != null &&
            result.ObservationRequests.Count > 0 &&
            result.ObservationRequests[0].ObsTime >= startDate &&
            result.ObservationRequests[0].ObsTime <= ((DateTime)startDate).AddDays(1))
          {
            results[Measures.IncorporateLabTestResults] = true;
          }//End of Lab Result Count
        }
      }

      // Stage 1 allergy was set using drugAllergy wrapper
      if (drugallergyWrapper.retrieveFromDatabaseForAcctid(acctid, out  wrapMess).Count > 0)
        results[Measures.MaintainAllergyList] = true;

      //Loop through and set any Meaningful Use measures
      for (int i = 0; i < mu_measures.Length; i++)
      {
        if (mu_measures[i].acctid == acctid)
        {
          switch (mu_measures[i].type)
          {
            case MeaningfulUseFieldType.CCRGenerated:
              // This assigns rather than sets true, so a CCR entry for a patient not transferred
              // out writes false. The summaryOfCareProvided test after the loop can still set it
              // true.
              results[Measures.SummaryOfCareRecordForTransferReferral] = patientHasBeenTransferredOut;
              break;

            case MeaningfulUseFieldType.PatientSpecificResources:
              results[Measures.PatientSpecificEducationResources] = true;
              break;

            //If patient is 5 or younger, or 65 or older, and reminders have been sent
            case MeaningfulUseFieldType.PatientReminders:
              // Ages are measured against today. A birth date on or after today minus 5 years, or
              // on or before today minus 65 years, qualifies. The same bounds decide the reminder
              // warning below.
              if (dob.HasValue && ((dob.Value >= DateTime.Today.AddYears(-5)) || (dob.Value <= DateTime.Today.AddYears(-65))))
                results[Measures.SendReminders] = true;
              break;
          }
        }//End of Account Number Check
      }//End of Loop

      // For current meds
      List<orderWrapper> orderWraps = orderWrapper.retrieveMedicationsFromDatabase(acctid, out  wrapMess);
      // Any stored medication order, whatever its date, also satisfies the medication list.
      if (orderWraps.Count > 0)
        results[Measures.MaintainMedicationList] = true;

      // Runs after the log loop, so a CCR entry's false cannot overwrite it.
      if (patientHasBeenTransferredOut && summaryOfCareProvided)
        results[Measures.SummaryOfCareRecordForTransferReferral] = true;
      #endregion

      #region Errors
      // Determine which errors categorize
      if (!results[Measures.MaintainProblemList])
        errors.Add("Error: Problem list not entered.");

      // The e-prescribing error needs drugs on some record; without them the item is not checked
      // at all.
      if (patientHasPrescriptions && !results[Measures.EPrescribing])
        errors.Add("Error: No e-prescribing found and e-prescribing indicator not checked.");

      if (!results[Measures.MaintainMedicationList])
        errors.Add("Error: Medication List not entered and medication indicator not checked.");

      if (!results[Measures.MaintainAllergyList])
        errors.Add("Error: No drug allergies added and no allergy indicator not checked.");

      //Demographics ------------------------------------------------------------------------------------------------------
      if (!results[Measures.Demographics])
        errors.Add("Error: Demographics not recorded.");

      // The result can only be true for patients aged 2 or more today, so younger patients receive
      // this warning whatever their records hold.
      if (!results[Measures.VitalSigns])
        errors.Add("Warning: Vital signs not recorded.");

      // Smoking status is required only for patients aged 13 or older today.
      if (dob != null && dob <= DateTime.Today.AddYears(-13) && !results[Measures.SmokingStatus])
        {

        errors.Add("Error: Smoking status not recorded.");

      }
      if (!patientHasRequestedElectronicCopy)
        errors.Add("Warning: Patient has not asked for electronic copy.");

      // A request with no send at all gives this error. A send that came too late produces no
      // message here.
      if (patientHasRequestedElectronicCopy && !electronicCopySent.HasValue)
        errors.Add("Error: Patient asked for an electronic copy on " + ((DateTime)electronicCopyRequested).ToShortDateString() + " and did not receive one or was not marked");

      if (patientsToSendClinicalSummaries.Count > 0)
      {
        // Builds one message listing every unmarked visit date in list order, separated by comma
        // and space. Example: two unmarked visits give the prefix followed by both short dates
        // joined by ", ".
        string message = "Error: Clinical summaries not provided or indicated for dates: ";
        for (int i = 0; i < patientsToSendClinicalSummaries.Count; i++)
        {
          message += patientsToSendClinicalSummaries[i].ToShortDateString();
          if (i != patientsToSendClinicalSummaries.Count - 1)
            message += ", ";
        }

        errors.Add(message);
      }

      if (!results[Measures.IncorporateLabTestResults])
        errors.Add("Warning: No Lab test results have been incorporated.");

      if (dob != null && ((dob >= DateTime.Today.AddYears(-5)) || (dob <= DateTime.Today.AddYears(-65))) && !results[Measures.SendReminders])
        errors.Add("Warning: Patient was not sent a reminder yet.");

      if (!results[Measures.TimelyAccessToHealthInformation])
        errors.Add("Warning: Patient was not given timely electronic access to health information.");

      if (!results[Measures.PatientSpecificEducationResources])
        errors.Add("Warning: Patient was not given education resources.");

      if (patientHasBeenTransferredIn && !results[Measures.MedicationReconciliation])
        errors.Add("Error: Patient was transferred in and medication reconciliation was not marked.");

      if (patientHasBeenTransferredOut && !results[Measures.SummaryOfCareRecordForTransferReferral])
        errors.Add("Error: Patient was transferred out and a CCR has not been generated.");

      #endregion

      // Messages come out in the order the checks run, so errors and warnings are interleaved.
      return errors.ToArray();
    }
    #endregion

    #endregion

    #region Helpers

    /// <summary>
    /// Creates a dictionary with one entry per Measures value, each set to default(T), using
    /// MeasuresComparer.Instance like the objective dictionary. For bool, every entry starts false.
    /// </summary>
    private static Dictionary<Measures, T> DefaultMeasuresDictionary<T>()
    {
      Measures[] allMeasures = (Measures[])Enum.GetValues(typeof(Measures));

      // Capacity is the count of enum values. Index assignment keeps a single entry when several
      // names share a value.
      var result = new Dictionary<Measures, T>(allMeasures.Length, MeasuresComparer.Instance);

      foreach (Measures m in allMeasures)
        result[m] = default(T);

      return result;
    }
    #endregion
  } 
}
