/*
 * Computes eye-care quality measures over a reporting period, each returning a one-element list
 * holding a MeasureResult with an initial patient population and a numerator.
 * OpticNerveEvaluation2 and RetinopathyDocumentation2 first find each patient's qualifying
 * diagnosis. They then turn that patient's qualifying visits into encounter and observation
 * entries, wrap them in a per-patient clinical document and count the patient with demographics.
 * RetinopathyDocumentation and RetinopathyCommunication group period visits by patient in parallel
 * lists and count patients from custom record fields only. Every method reports progress through
 * the BackgroundWorker and returns null as soon as cancellation is seen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.umls;
using GaldeRel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using normeto.opti.umls.restful;

namespace normeto.libs
{
    public partial class ClinicalQualityMeasureCalculator
    {
        /// <summary>
        /// Counts a patient in the initial population only when the patient has a primary
        /// open-angle glaucoma diagnosis and at least two qualifying encounters. The patient is
        /// counted in the numerator when some encounter holds a cup-to-disc ratio and some
        /// encounter holds an optic disc or optic nerve head answer. The two need not be the same
        /// encounter.
        /// </summary>
        private List<MeasureResult> OpticNerveEvaluation2(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // Filled with one document per counted patient inside the main loop, and serialized
            // into result.PatientSummaries only after every patient is done.
            Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument> patientDocumentation = new Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument>();

            // Holds one Patient per distinct acctid seen in the filtered period query, and later
            // gives O(1) lookups by acctid.
            Dictionary<int, Patient> patientsOverEighteen = new Dictionary<int, Patient>();
            // Holds, for diagnosed patients only, every visit of that patient drawn from the
            // filtered period list rather than from the full history. Keys here are always also
            // keys in patientsOverEighteen and primaryOpenAngleGlaucomaDiagnoses.
            Dictionary<int, MedComp[]> patientsWithPrimaryOpenAngleGlaucomaDiagnosisAndMedComps = new Dictionary<int, MedComp[]>();
            // Holds exactly one diagnosis entry per diagnosed patient, filled in the same step as
            // the map above so the two always share keys.
            Dictionary<int, CCD_SDTC.POCD_MT000040Entry> primaryOpenAngleGlaucomaDiagnoses = new Dictionary<int, CCD_SDTC.POCD_MT000040Entry>();

            // Custom med rec fields
            int matchedControlCupDiscRatioMedFldID = -50;
            // These fixed negative field IDs are passed straight to MedComp.getValue. Unlike the
            // retinopathy measures, they are not looked up by name in arg.MedRecFields.
            int unmatchedControlCupDiscRatioMedFldID = -43;
            int opticDiscExamStructuralStabilityMedFldID = -92;
            int opticNerveHeadEvaluationMedFldID = -93;

            AuditLog_RecordAction.AddWrapper addWrap = null;
            NORMETOAdmin admin = this._admin;
            DateTime startDate = arg.StartDate;
            DateTime endDate = arg.EndDate;

            #region Query
            // Queries the reporting period, passing a cutoff eighteen years before the start date.
            // A start in year Y gives a cutoff in year Y-18. The query result is then narrowed
            // through getMedCompList by arg.EmployeeList.
            List<MedComp> medComps = NORMETOArray.ToList(admin.getMedCompWherePatBday(startDate, endDate, null, arg.StartDate.AddYears(-18)));
            medComps = getMedCompList(arg.EmployeeList, medComps);
            #endregion

            //This MeasureResult holds the results of this measure
            MeasureResult result = new MeasureResult();

            // Record the unique patientsOverEighteen
            // All future lookups will be O(1) now
            if (ValneVo.NotNullOrEmpty(medComps))
            {
                // The ContainsKey guard means a patient with five visits in the list triggers one
                // getPatient call, not five.
                for (int i = 0; i < medComps.Count; i++)
                {
                    MedComp medComp = medComps[i];

                    if (!patientsOverEighteen.ContainsKey(medComp.acctid))
                        patientsOverEighteen.Add(medComp.acctid, this.getPatient(medComp.acctid, out addWrap));
                }
            }

            #region Query for Primary Open Angle Glaucoma Diagnosis
            // This pass reads each patient's full history with getMedComp instead of the period
            // list. A diagnosis recorded before the start date still qualifies, as long as it is
            // not after the end date.
            foreach (Patient p in patientsOverEighteen.Values)
            {
                MedComp[] pMedComps = _admin.getMedComp(p.acctid, out addWrap);

                // Walks the history from the last element backward, so the first matching visit
                // found in that order supplies the diagnosis code and date.
                for (int i = pMedComps.Length - 1; i >= 0; i--)
                {
                    // Visits dated after the reporting end date are skipped. There is no lower
                    // bound here.
                    if (pMedComps[i].date.Value <= arg.EndDate)
                    {
                        bool foundCode = false;
                        string[] diagCodes = this.GetDiagCodes(pMedComps[i], true);
                        for (int j = 0; j < diagCodes.Length; j++)
                        {
                            // Only the first code on a visit that belongs to the value set is
                            // used, even if several do.
                            if (ValueSet.PrimaryOpenAngleGlaucoma.Contains(diagCodes[j]))
                            {
                                // Add the first dude we find when we need them
                                patientsWithPrimaryOpenAngleGlaucomaDiagnosisAndMedComps.Add(p.acctid, ValneVo.SearchList_GetAllMatching(new MedComp(p.acctid), medComps, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid())).ToArray());
                                // The diagnosis entry records the matched code under ICD9CM with
                                // the date of the visit it came from. The Add calls cannot see a
                                // duplicate key, because each patient is visited once and the scan
                                // stops after the first match.
                                primaryOpenAngleGlaucomaDiagnoses.Add(p.acctid, CreateDiagnosis(ValueSet.PrimaryOpenAngleGlaucoma.Text, ValueSet.PrimaryOpenAngleGlaucoma.OID, diagCodes[j], ICD9CM, pMedComps[i].date.Value));

                                foundCode = true;

                                // The inner break leaves the code loop; foundCode then lets the
                                // outer loop stop too, so later-scanned visits cannot add a second
                                // diagnosis.
                                break;
                            }
                        }
                        if (foundCode)
                        {
                            break;
                        }
                    }
                }
            }
            #endregion

            // BackgroundWorker Measurements
            int Problems = 0;
            // Each pass builds entries for one diagnosed patient. It only creates a document and
            // counts the patient when the encounter threshold below is met.
            foreach (KeyValuePair<int, MedComp[]> kvp in patientsWithPrimaryOpenAngleGlaucomaDiagnosisAndMedComps)
            {
                // Get the key and value from the kvp
                int acctid = kvp.Key;
                MedComp[] medcomps = kvp.Value;

                // Get the patient
                Patient patientOverEighteenWithPOAGDiagnosis = patientsOverEighteen[acctid];

                // Create entry section list. We won't create clinical document until we are sure all
                // entries exist, meaning at least two encounters must exist.
                List<CCD_SDTC.POCD_MT000040Entry> encounterOpportunities = new List<CCD_SDTC.POCD_MT000040Entry>();
                // Collects the cup-to-disc and optic exam observations from acceptable encounters,
                // in the backward order the visits are scanned.
                List<CCD_SDTC.POCD_MT000040Entry> opticNerveEvaluation = new List<CCD_SDTC.POCD_MT000040Entry>();

                // Initialize bools that will need each other
                bool measureControlCupDiscRatioRequirement = false;
                // Both flags persist across all of the patient's encounters, so they can be set by
                // different visits and are combined only after the loop.
                bool measureOpticDiscExamRequirement = false;

                // Loop through all medcomps from newest to oldest
                for (int i = medcomps.Length - 1; i >= 0; i--)
                {
                    // A visit is acceptable when any one of the six value sets below matches one
                    // of its CPT codes.
                    bool isAcceptableEncounter = false;
                    string code = null;

                    // 99201, 99202, 99203, 99204, 99205, 99212, 99213, 99214, 99215
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.Ophthalmology.Contains))))
                    {
                        // Array.Find returns the first CPT code in the set, or null when none
                        // matches, which the IsNullOrEmpty test rejects. The six checks are
                        // independent, so a code present in two sets adds two encounter entries
                        // from one visit. That can meet the threshold of two by itself.
                        encounterOpportunities.Add(CreateEncounter(ValueSet.Ophthalmology.Text, ValueSet.Ophthalmology.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99324, 99325, 99326, 99327, 99328, 99334, 99335, 99336, 99337
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.CareServicesInLongTermResidentialFacility.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.CareServicesInLongTermResidentialFacility.Text, ValueSet.CareServicesInLongTermResidentialFacility.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99304, 99305, 99306, 99307, 99308, 99309, 99310, 99318
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.NursingFacilityVisit.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.NursingFacilityVisit.Text, ValueSet.NursingFacilityVisit.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.OfficeVisit.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.OfficeVisit.Text, ValueSet.OfficeVisit.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99241, 99242, 99243, 99244, 99245
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.OutpatientConsultation.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.OutpatientConsultation.Text, ValueSet.OutpatientConsultation.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99341, 99342, 99343, 99344, 99345, 99347, 99348, 99349, 99350
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.FaceToFaceInteraction.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.FaceToFaceInteraction.Text, ValueSet.FaceToFaceInteraction.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // Observations are read only from visits that qualified as encounters. Field
                    // values on other visits are ignored.
                    if (isAcceptableEncounter)
                    {
                        double controlCupDiscRatio = 0;
                        double unmatchedCupDiscRatio = 0;
                        // Double.TryParse uses the current culture. A missing, unparsable or zero
                        // value adds nothing; for example "0.6" parses to 0.6 and sets the ratio
                        // flag.
                        if (Double.TryParse(medcomps[i].getValue(matchedControlCupDiscRatioMedFldID), out controlCupDiscRatio) && controlCupDiscRatio != 0)
                        {
                            measureControlCupDiscRatioRequirement = true;
                            // The parsed number is written back with ToString into the physical
                            // quantity, so "0.60" is emitted as 0.6. No unit is given.
                            CCD_SDTC.PQ billablePQ = ccdWrapper.createPQ(controlCupDiscRatio.ToString(), null);
                            opticNerveEvaluation.Add(CreateObservationWithResult("Diagnostic Study, Result: Cup to Disc Ratio", "2.16.840.1.113883.3.526.3.1333", "71484-0", "2.16.840.1.113883.6.1", medcomps[i].date.Value, billablePQ));
                        }
                        // The second ratio field sets the same flag but produces an observation
                        // with a different result code. A visit with both fields filled yields two
                        // observations.
                        if (Double.TryParse(medcomps[i].getValue(unmatchedControlCupDiscRatioMedFldID), out unmatchedCupDiscRatio) && unmatchedCupDiscRatio != 0)
                        {
                            measureControlCupDiscRatioRequirement = true;
                            CCD_SDTC.PQ billablePQ = ccdWrapper.createPQ(unmatchedCupDiscRatio.ToString(), null);
                            opticNerveEvaluation.Add(CreateObservationWithResult("Diagnostic Study, Result: Cup to Disc Ratio", "2.16.840.1.113883.3.526.3.1333", "71485-7", "2.16.840.1.113883.6.1", medcomps[i].date.Value, billablePQ));
                        }

                        // Only "Yes" or "No", compared case-insensitively, produce an observation.
                        // These map to the positive and negative results, and any other value
                        // including null is ignored.
                        string opticDiscExam = medcomps[i].getValue(opticDiscExamStructuralStabilityMedFldID);

                        if (String.Equals(opticDiscExam, "Yes", StringComparison.InvariantCultureIgnoreCase))
                        {
                            measureOpticDiscExamRequirement = true;
                            opticNerveEvaluation.Add(CreateObservationWithResult("Diagnostic Study, Result: Optic Disc Exam for Structural Abnormalities", "2.16.840.1.113883.3.526.3.1334", "71486-5", "2.16.840.1.113883.6.1", medcomps[i].date.Value, ccdWrapper.createString("positive")));
                        }
                        else if (String.Equals(opticDiscExam, "No", StringComparison.InvariantCultureIgnoreCase))
                        {
                            measureOpticDiscExamRequirement = true;
                            opticNerveEvaluation.Add(CreateObservationWithResult("Diagnostic Study, Result: Optic Disc Exam for Structural Abnormalities", "2.16.840.1.113883.3.526.3.1334", "71486-5", "2.16.840.1.113883.6.1", medcomps[i].date.Value, ccdWrapper.createString("negative")));
                        }

                        // The optic nerve head field follows the same Yes/No rule with its own
                        // result code, and it sets the same exam flag as the optic disc field.
                        string opticNerveHeadEvaluation = medcomps[i].getValue(opticNerveHeadEvaluationMedFldID);

                        if (String.Equals(opticNerveHeadEvaluation, "Yes", StringComparison.InvariantCultureIgnoreCase))
                        {
                            measureOpticDiscExamRequirement = true;
                            opticNerveEvaluation.Add(CreateObservationWithResult("Diagnostic Study, Result: Optic Disc Exam for Structural Abnormalities", "2.16.840.1.113883.3.526.3.1334", "71487-3", "2.16.840.1.113883.6.1", medcomps[i].date.Value, ccdWrapper.createString("positive")));
                        }
                        else if (String.Equals(opticNerveHeadEvaluation, "No", StringComparison.InvariantCultureIgnoreCase))
                        {
                            measureOpticDiscExamRequirement = true;
                            opticNerveEvaluation.Add(CreateObservationWithResult("Diagnostic Study, Result: Optic Disc Exam for Structural Abnormalities", "2.16.840.1.113883.3.526.3.1334", "71487-3", "2.16.840.1.113883.6.1", medcomps[i].date.Value, ccdWrapper.createString("negative")));
                        }
                    }
                }

                // If there are fewer than 2 encounter opportunities, we shouldn't even try to create a document.
                if (encounterOpportunities.Count >= 2)
                {
                    // Create POCD wrapper
                    List<MedComp> medcompsList = NORMETOArray.ToList(medcomps);
                    // The patient's period visits are copied to a list and sorted with the
                    // start-date comparer before being handed to createPatientRole.
                    ValneVo.Sort(ref medcompsList, MedComp.CompareStartDateTime(), true);
                    CCD_SDTC.POCD_MT000040PatientRole patientRole = ccdWrap.createPatientRole(patientOverEighteenWithPOAGDiagnosis, this._comp, this.currentLocation, false, medcompsList, out addWrap);

                    // Resolve IDs
                    string patID;
                    string gender;
                    string deceased;
                    string payerType;
                    // ResolveDemographicIds fills four out values that are used for both the payer
                    // entry and the population and numerator counts below.
                    this.ResolveDemographicIds(patientOverEighteenWithPOAGDiagnosis, patientRole.patient, out patID, out gender, out deceased, out payerType);

                    // Create POCD
                    List<CCD_SDTC.POCD_MT000040Entry> entries = new List<CCD_SDTC.POCD_MT000040Entry>();
                    // Entries go in a fixed order: the diagnosis first, then encounters, then
                    // observations, then the payer characteristic. The diagnosis lookup cannot
                    // miss because both maps were filled together.
                    entries.Add(primaryOpenAngleGlaucomaDiagnoses[acctid]);
                    entries.AddRange(encounterOpportunities);
                    entries.AddRange(opticNerveEvaluation);
                    entries.Add(this.CreatePatientCharacteristicPayer(payerType));

                    // Add POCD to patient results
                    patientDocumentation.Add(patientOverEighteenWithPOAGDiagnosis.acctid, this.QRDACat1("143", arg, patientRole, entries));

                    // Increment numerators and denominators
                    result.InitialPatientPopulation.AddWithDemographics(patientOverEighteenWithPOAGDiagnosis, patID, gender, deceased, payerType);
                    // Numerator membership needs both a cup-to-disc ratio and an optic exam answer
                    // somewhere among the acceptable encounters.
                    if (measureControlCupDiscRatioRequirement & measureOpticDiscExamRequirement)
                    {
                        result.Numerator.AddWithDemographics(patientOverEighteenWithPOAGDiagnosis, patID, gender, deceased, payerType);
                    }
                }

                // Check for cancellations
                if (bw.CancellationPending)
                {
                    // Cancellation discards all work and returns null rather than a partial
                    // result, so callers must handle null.
                    return null;
                }
                // Progress is reported before the counter is incremented. With four patients the
                // reported values are 0, 25, 50 and 75. The count cannot be zero here because the
                // loop is running over that same map.
                bw.ReportProgress((Problems * 100 / patientsWithPrimaryOpenAngleGlaucomaDiagnosisAndMedComps.Values.Count));
                Problems++;
            }

            foreach (KeyValuePair<int, CCD_SDTC.POCD_MT000040ClinicalDocument> kvp in patientDocumentation)
            {
                // Every built document is serialized and stored under its patient's acctid.
                result.PatientSummaries[kvp.Key] = this.SerializeQRDA(kvp.Value);
            }

            // The single result is wrapped in a list, matching the list return type shared by
            // these measure methods.
            List<MeasureResult> measureResult = new List<MeasureResult>();
            measureResult.Add(result);
            return measureResult;
        }

        /// <summary>
        /// Matches by code prefix, so "365.11" matches and "366.1" does not.
        /// </summary>
        private bool IsGlaucoma(string code)
        {
            return code.StartsWith("365");
        }

        /// <summary>
        /// Prefix match on "362.0": "362.01" and "362.06" match, while "362.1" does not.
        /// </summary>
        private bool IsRetinopathy(string code)
        {
            return code.StartsWith("362.0");
        }

        /// <summary>
        /// Counts patients with a visit carrying a code accepted by IsRetinopathy. The numerator
        /// needs a visit whose exam field contains YES and which also has non-empty severity and
        /// findings fields. It uses only the visits from the filtered period query and builds no
        /// documents.
        /// </summary>
        private List<MeasureResult> RetinopathyDocumentation(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // Here the cutoff passed to the query is eighteen years before the end date, not the
            // start date.
            DateTime birthDate = arg.EndDate.AddYears(-18);

            // These three lists are parallel. Index j in diagnosed, medComps and recordedGlaucoma
            // always refers to the same patient, because each is appended exactly once per new
            // patient.
            List<int> diagnosed = new List<int>();
            List<List<MedComp>> medComps = new List<List<MedComp>>();
            List<bool> recordedGlaucoma = new List<bool>();

            AuditLog_RecordAction.AddWrapper addWrap = null;

            // Query
            List<MedComp> medCompList = NORMETOArray.ToList(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, birthDate));

            // Filter by the appropriate employees
            medCompList = getMedCompList(arg.EmployeeList, medCompList);

            // Proceed if there are med comps available to us
            if (ValneVo.NotNullOrEmpty(medCompList))
            {
                // Grouping is a linear scan of diagnosed for each visit, so cost grows with visits
                // times patients.
                for (int i = 0; i < medCompList.Count; i++)
                {
                    MedComp medcomp = medCompList[i];

                    string[] diags = this.GetDiagCodes(medcomp, true);

                    bool foundPatientAlready = false;

                    for (int j = 0; j < diagnosed.Count; j++)
                    {
                        if (medcomp.acctid == diagnosed[j])
                        {
                            foundPatientAlready = true;

                            // The flag only ever turns on. One matching visit marks the patient,
                            // whichever position it holds in the list.
                            if (Array.Exists(diags, IsRetinopathy)) recordedGlaucoma[j] = true;
                            // The Contains check keeps the same visit object from being added
                            // twice to a patient's list.
                            if (!medComps[j].Contains(medcomp)) medComps[j].Add(medcomp);
                        }
                    }

                    // A new patient starts a list holding this visit, with the flag set from this
                    // visit's codes alone.
                    if (!foundPatientAlready)
                    {
                        diagnosed.Add(medcomp.acctid);
                        recordedGlaucoma.Add(Array.Exists(diags, IsRetinopathy));
                        medComps.Add(new List<MedComp>() { medcomp });
                    }

                    // Check for cancellations
                    if (bw.CancellationPending)
                    {
                        return null;
                    }

                    // The grouping phase reports 0 to just under 70 percent. For example, ten
                    // visits give 0, 7, 14 and so on up to 63.
                    bw.ReportProgress((i * 70 / medCompList.Count));
                }
            }

            // Custom med rec fields
            int macularFundusExamMedFldID = arg.MedRecFields["Macular or Fundus Exam"];
            // Field IDs are looked up by display name in arg.MedRecFields, after the grouping loop
            // has finished.
            int retinopathySeverityMedFldID = arg.MedRecFields["Retinopathy Severity"];
            int macularExamFindingsMedFldID = arg.MedRecFields["Macular Exam Findings"];

            // This MeasureReport holds the results
            MeasureResult result = new MeasureResult();

            // Patients without a matching code are skipped, but the cancellation check and the
            // progress report still run for them.
            for (int i = 0; i < medComps.Count; i++)
            {
                if (recordedGlaucoma[i] && medComps[i].Count > 0)
                {
                    // The patient is fetched through the acctid of the first grouped visit, which
                    // matches every visit in that group.
                    Patient p = this.getPatient(medComps[i][0].acctid, out addWrap);
                    result.InitialPatientPopulation.Add(p);

                    // Binary operators to be AND'd
                    bool recordedMacularOrFundusExam = false;
                    bool recordedMacularExamFindings = false;

                    // Each visit is checked on its own. The findings flag is set only on a visit
                    // that also set the exam flag, so it can never be true without the exam flag.
                    for (int j = 0; j < medComps[i].Count; j++)
                    {
                        string macularFundusExam = medComps[i][j].getValue(macularFundusExamMedFldID);

                        // Matching is a substring test after ToUpperInvariant, so "yes", "Yes" and
                        // "YES, dilated" all count.
                        if (macularFundusExam != null && macularFundusExam.ToUpperInvariant().Contains("YES"))
                        {
                            recordedMacularOrFundusExam = true;

                            // Both the severity and the findings fields must be non-empty on the
                            // same visit whose exam field matched.
                            if (!String.IsNullOrEmpty(medComps[i][j].getValue(retinopathySeverityMedFldID)) && !String.IsNullOrEmpty(medComps[i][j].getValue(macularExamFindingsMedFldID)))
                            {
                                recordedMacularExamFindings = true;
                            }
                        }
                    }

                    // Increment numerator
                    if (recordedMacularOrFundusExam & recordedMacularExamFindings)
                    {
                        // Unlike the document-building measures, population and numerator entries
                        // here use Add without demographics.
                        result.Numerator.Add(p);
                    }
                }

                // Check for cancellations
                if (bw.CancellationPending)
                {
                    return null;
                }

                // The counting phase adds up to 30 more percent. With three patients it reports
                // 70, 80 and 90.
                bw.ReportProgress((70 + (i * 30 / medComps.Count)));
            }

            List<MeasureResult> measureResult = new List<MeasureResult>();
            measureResult.Add(result);
            return measureResult;
        }

        /// <summary>
        /// Counts patients who have a diabetic retinopathy diagnosis and at least one qualifying
        /// encounter, and builds a document for each. A patient joins the numerator when some
        /// encounter has the exam field equal to "Yes" and a non-empty severity field.
        /// </summary>
        private List<MeasureResult> RetinopathyDocumentation2(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument> patientDocumentation = new Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument>();

            Dictionary<int, Patient> patientsOverEighteen = new Dictionary<int, Patient>();
            Dictionary<int, MedComp[]> patientsWithGlaucomaDiagnosisAndMedComps = new Dictionary<int, MedComp[]>();
            Dictionary<int, CCD_SDTC.POCD_MT000040Entry> diabeticRetinopathyDiagnoses = new Dictionary<int, CCD_SDTC.POCD_MT000040Entry>();

            // Custom med rec fields
            int macularFundusExamMedFldID = arg.MedRecFields["Macular or Fundus Exam"];
            // Field IDs come from arg.MedRecFields by display name, before any query runs.
            int macularExamFindingsMedFldID = arg.MedRecFields["Macular Exam Findings"];
            int retinopathySeverityMedFldID = arg.MedRecFields["Retinopathy Severity"];

            AuditLog_RecordAction.AddWrapper addWrap = null;
            NORMETOAdmin admin = this._admin;
            DateTime startDate = arg.StartDate;
            DateTime endDate = arg.EndDate;

            #region Query
            // The query and employee filter are the same as in OpticNerveEvaluation2, with the
            // cutoff eighteen years before the start date.
            List<MedComp> medComps = NORMETOArray.ToList(admin.getMedCompWherePatBday(startDate, endDate, null, arg.StartDate.AddYears(-18)));
            medComps = getMedCompList(arg.EmployeeList, medComps);
            #endregion

            //This MeasureResult holds the results of this measure
            MeasureResult result = new MeasureResult();

            // Record the unique patientsOverEighteen
            // All future lookups will be O(1) now
            if (ValneVo.NotNullOrEmpty(medComps))
            {
                for (int i = 0; i < medComps.Count; i++)
                {
                    MedComp medComp = medComps[i];

                    if (!patientsOverEighteen.ContainsKey(medComp.acctid))
                        patientsOverEighteen.Add(medComp.acctid, this.getPatient(medComp.acctid, out addWrap));
                }
            }

            #region Query for Diabetic Retinopathy Diagnosis
            // Searches each patient's full history for a diagnosis code in the diabetic
            // retinopathy value set, stopping at the first match while scanning backward.
            foreach (Patient p in patientsOverEighteen.Values)
            {
                MedComp[] pMedComps = _admin.getMedComp(p.acctid, out addWrap);

                for (int i = pMedComps.Length - 1; i >= 0; i--)
                {
                    if (pMedComps[i].date.Value <= arg.EndDate)
                    {
                        bool foundCode = false;
                        string[] diagCodes = this.GetDiagCodes(pMedComps[i], true);
                        for (int j = 0; j < diagCodes.Length; j++)
                        {
                            if (ValueSet.DiabeticRetinopathy.Contains(diagCodes[j]))
                            {
                                // Add the first dude we find when we need them
                                patientsWithGlaucomaDiagnosisAndMedComps.Add(p.acctid, ValneVo.SearchList_GetAllMatching(new MedComp(p.acctid), medComps, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid())).ToArray());
                                // Records the matched code under ICD9CM with the date of the visit
                                // it came from.
                                diabeticRetinopathyDiagnoses.Add(p.acctid, CreateDiagnosis(ValueSet.DiabeticRetinopathy.Text, ValueSet.DiabeticRetinopathy.OID, diagCodes[j], ICD9CM, pMedComps[i].date.Value));

                                foundCode = true;

                                break;
                            }
                        }
                        if (foundCode)
                        {
                            break;
                        }
                    }
                }
            }
            #endregion

            // BackgroundWorker Measurements
            int Problems = 0;
            // Each pass handles one diagnosed patient. A document is built only when at least one
            // encounter matched.
            foreach (KeyValuePair<int, MedComp[]> kvp in patientsWithGlaucomaDiagnosisAndMedComps)
            {
                // Get the key and value from the kvp
                int acctid = kvp.Key;
                MedComp[] medcomps = kvp.Value;

                // Get the patient
                Patient patientWithRetinopathyDiagnosis = patientsOverEighteen[acctid];

                // Create entry section list. We won't create clinical document until we 
                // are sure all entries exist, that there were opportunities for 
                // encounters and we have at least one diagnosis
                List<CCD_SDTC.POCD_MT000040Entry> primaryOpenAngleGlaucoma = new List<CCD_SDTC.POCD_MT000040Entry>();
                List<CCD_SDTC.POCD_MT000040Entry> encounterOpportunities = new List<CCD_SDTC.POCD_MT000040Entry>();
                List<CCD_SDTC.POCD_MT000040Entry> documentation = new List<CCD_SDTC.POCD_MT000040Entry>();
                // This list starts with the patient's diagnosis entry. Severity-derived diagnoses
                // from later visits are appended to it, and it is emitted first in the document.
                primaryOpenAngleGlaucoma.Add(diabeticRetinopathyDiagnoses[patientWithRetinopathyDiagnosis.acctid]);

                // Loop through all medcomps from newest to oldest
                bool measureRequirement = false;
                // The six encounter value-set checks behave as in OpticNerveEvaluation2, each
                // adding its own entry when a CPT code matches.
                for (int i = medcomps.Length - 1; i >= 0; i--)
                {
                    string code = null;
                    bool isAcceptableEncounter = false;

                    // 99201, 99202, 99203, 99204, 99205, 99212, 99213, 99214, 99215
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.Ophthalmology.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.Ophthalmology.Text, ValueSet.Ophthalmology.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99324, 99325, 99326, 99327, 99328, 99334, 99335, 99336, 99337
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.CareServicesInLongTermResidentialFacility.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.CareServicesInLongTermResidentialFacility.Text, ValueSet.CareServicesInLongTermResidentialFacility.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99304, 99305, 99306, 99307, 99308, 99309, 99310, 99318
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.NursingFacilityVisit.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.NursingFacilityVisit.Text, ValueSet.NursingFacilityVisit.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99201, 99202, 99203, 99204, 99205, 99211, 99212, 99213, 99214, 99215
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.OfficeVisit.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.OfficeVisit.Text, ValueSet.OfficeVisit.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99241, 99242, 99243, 99244, 99245
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.OutpatientConsultation.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.OutpatientConsultation.Text, ValueSet.OutpatientConsultation.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    // 99341, 99342, 99343, 99344, 99345, 99347, 99348, 99349, 99350
                    if (!String.IsNullOrEmpty((code = Array.Find(CPTCodesFromMedComp(medcomps[i], this.dic), ValueSet.FaceToFaceInteraction.Contains))))
                    {
                        encounterOpportunities.Add(CreateEncounter(ValueSet.FaceToFaceInteraction.Text, ValueSet.FaceToFaceInteraction.OID, code, medcomps[i].date));

                        isAcceptableEncounter = true;
                    }

                    if (isAcceptableEncounter)
                    {
                        // Despite their names, these three locals hold the exam, findings and
                        // severity fields read by the IDs above.
                        string opticDiscExam = medcomps[i].getValue(macularFundusExamMedFldID);
                        string retinopathySeverityExists = medcomps[i].getValue(macularExamFindingsMedFldID);
                        string retinopathySeverity = medcomps[i].getValue(retinopathySeverityMedFldID);

                        // An observation is produced only when the exam field equals "Yes"
                        // case-insensitively and the severity field is non-empty. Either condition
                        // failing leaves the visit with no observation and no numerator credit.
                        if (String.Equals(opticDiscExam, "Yes", StringComparison.InvariantCultureIgnoreCase) && !String.IsNullOrEmpty(retinopathySeverity))
                        {
                            // Record info for result summary
                            if (!String.IsNullOrEmpty(retinopathySeverity))
                            {
                                // Found a patient that meets the requirement for the -
                                // denominator and the numerator
                                measureRequirement = true;

                                // Add the severity as a diagnosis to be input into the CDA
                                string systemizedSeverity = normeto.opti.utilities.SelectableItem.getCode(normeto.opti.utilities.SelectableItem.getSeverityOfRetinopathyArr(), retinopathySeverity);

                                // The free-text severity is mapped through the severity selection
                                // list. A mapped code is added as a SNOMEDCT diagnosis only when
                                // it is not "NA" and belongs to the diabetic retinopathy value
                                // set; otherwise no extra diagnosis is added, but the numerator
                                // flag stays set.
                                if (systemizedSeverity != "NA" && ValueSet.DiabeticRetinopathy.Contains(systemizedSeverity))
                                    primaryOpenAngleGlaucoma.Add(CreateDiagnosis(ValueSet.DiabeticRetinopathy.Text, ValueSet.DiabeticRetinopathy.OID, systemizedSeverity, SNOMEDCT, medcomps[i].date.Value));
                            }

                            // Create billable PQ concept
                            CCD_SDTC.CD billablePQ = new CCD_SDTC.CD();
                            // The findings field chooses the coded result. "Yes" gives the
                            // findings-present concept and "No" gives the findings-absent concept.
                            if (String.Equals(retinopathySeverityExists, "Yes", StringComparison.InvariantCultureIgnoreCase))
                            {
                                billablePQ.code = "312912001";
                                billablePQ.codeSystem = SNOMEDCT;
                                billablePQ.valueSet = "2.16.840.1.113883.3.526.3.1320";
                                billablePQ.originalText = new CCD_SDTC.ED();
                                billablePQ.originalText.Text = new string[] { "Macular Edema Findings Present" };
                            }
                            else if (String.Equals(retinopathySeverityExists, "No", StringComparison.InvariantCultureIgnoreCase))
                            {
                                billablePQ.code = "428341000124108";
                                billablePQ.codeSystem = SNOMEDCT;
                                billablePQ.valueSet = "2.16.840.1.113883.3.526.3.1284";
                                billablePQ.originalText = new CCD_SDTC.ED();
                                billablePQ.originalText.Text = new string[] { "Macular Edema Findings Absent" };
                            }
                            else
                            {
                                // Any other findings value, including empty or null, still
                                // produces an observation, with nullFlavor UNK and no code.
                                billablePQ.nullFlavor = "UNK";
                            }

                            // The macular exam observation is dated from the visit and carries
                            // whichever coded or UNK value was chosen above.
                            documentation.Add(CreateObservationWithResult("Diagnostic Study Result: Macular Exam", "2.16.840.1.113883.3.526.3.1251", "32451-7", "2.16.840.1.113883.6.1", medcomps[i].date.Value, billablePQ));
                        }
                    }
                }

                // If there are no encounter opportunities, we shouldn't even try to create a document.
                if (encounterOpportunities.Count > 0)
                {
                    // Create POCD wrapper
                    List<MedComp> medcompsList = NORMETOArray.ToList(medcomps);
                    // The visits are sorted with the start-date comparer before the patient role
                    // is created.
                    ValneVo.Sort(ref medcompsList, MedComp.CompareStartDateTime(), true);
                    CCD_SDTC.POCD_MT000040PatientRole patientRole = ccdWrap.createPatientRole(patientWithRetinopathyDiagnosis, this._comp, this.currentLocation, false, medcompsList, out addWrap);

                    // Resolve IDs
                    string patID;
                    string gender;
                    string deceased;
                    string payerType;
                    this.ResolveDemographicIds(patientWithRetinopathyDiagnosis, patientRole.patient, out patID, out gender, out deceased, out payerType);

                    // Create POCD
                    List<CCD_SDTC.POCD_MT000040Entry> entries = new List<CCD_SDTC.POCD_MT000040Entry>();
                    // Entries go in order: the diagnosis list, then encounters, then exam
                    // observations, then the payer characteristic.
                    entries.AddRange(primaryOpenAngleGlaucoma);
                    entries.AddRange(encounterOpportunities);
                    entries.AddRange(documentation);
                    entries.Add(this.CreatePatientCharacteristicPayer(payerType));

                    // Add POCD to patient results
                    patientDocumentation.Add(patientWithRetinopathyDiagnosis.acctid, this.QRDACat1("167", arg, patientRole, entries));

                    // Increment numerators and denominators
                    result.InitialPatientPopulation.AddWithDemographics(patientWithRetinopathyDiagnosis, patID, gender, deceased, payerType);
                    // The numerator needs the same encounter-level condition that produced an
                    // observation. The population needs only one encounter.
                    if (measureRequirement)
                    {
                        result.Numerator.AddWithDemographics(patientWithRetinopathyDiagnosis, patID, gender, deceased, payerType);
                    }
                }

                // Check for cancellations
                if (bw.CancellationPending)
                {
                    return null;
                }
                // Progress runs from 0 toward 100 in equal steps per patient, reported before the
                // counter advances.
                bw.ReportProgress((Problems * 100 / patientsWithGlaucomaDiagnosisAndMedComps.Values.Count));
                Problems++;
            }

            foreach (KeyValuePair<int, CCD_SDTC.POCD_MT000040ClinicalDocument> kvp in patientDocumentation)
            {
                result.PatientSummaries[kvp.Key] = this.SerializeQRDA(kvp.Value);
            }

            List<MeasureResult> measureResult = new List<MeasureResult>();
            measureResult.Add(result);
            return measureResult;
        }

        /// <summary>
        /// Uses the same grouping as RetinopathyDocumentation. A patient counts in the numerator
        /// only when a single visit has YES in the exam field and in both communication fields.
        /// </summary>
        private List<MeasureResult> RetinopathyCommunication(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // The cutoff passed to the query is eighteen years before the end date.
            DateTime birthDate = arg.EndDate.AddYears(-18);

            List<int> diagnosed = new List<int>();
            List<List<MedComp>> medComps = new List<List<MedComp>>();
            List<bool> recordedGlaucoma = new List<bool>();

            AuditLog_RecordAction.AddWrapper addWrap = null;

            // Query
            List<MedComp> medCompList = NORMETOArray.ToList(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, birthDate));

            // Filter by the appropriate employees
            medCompList = getMedCompList(arg.EmployeeList, medCompList);

            // Proceed if there are med comps available to us
            if (ValneVo.NotNullOrEmpty(medCompList))
            {
                for (int i = 0; i < medCompList.Count; i++)
                {
                    MedComp medcomp = medCompList[i];

                    string[] diags = this.GetDiagCodes(medcomp, true);

                    bool foundPatientAlready = false;

                    // The linear search keeps the three parallel lists aligned by index, adding
                    // one slot per new acctid.
                    for (int j = 0; j < diagnosed.Count; j++)
                    {
                        if (medcomp.acctid == diagnosed[j])
                        {
                            foundPatientAlready = true;

                            // The flag is set by any visit of the patient with a code accepted by
                            // IsRetinopathy.
                            if (Array.Exists(diags, IsRetinopathy)) recordedGlaucoma[j] = true;
                            if (!medComps[j].Contains(medcomp)) medComps[j].Add(medcomp);
                        }
                    }

                    if (!foundPatientAlready)
                    {
                        diagnosed.Add(medcomp.acctid);
                        recordedGlaucoma.Add(Array.Exists(diags, IsRetinopathy));
                        medComps.Add(new List<MedComp>() { medcomp });
                    }

                    // Check for cancellations
                    if (bw.CancellationPending)
                    {
                        return null;
                    }

                    bw.ReportProgress((i * 70 / medCompList.Count));
                }
            }

            // Custom med rec fields
            int macularFundusExamMedFldID = arg.MedRecFields["Macular or Fundus Exam"];
            // Both communication fields are looked up by display name in arg.MedRecFields.
            int controlMacularExamFindingsMedFldID = arg.MedRecFields["Communicated to Diabetic Care Provider Macular Exam Findings"];
            int controlRetinopathySeverityMedFldID = arg.MedRecFields["Communicated to Diabetic Care Provider Severity of Retinopathy"];

            // This MeasureReport holds the results
            MeasureResult result = new MeasureResult();

            for (int i = 0; i < medComps.Count; i++)
            {
                // Each grouped list starts with one visit, and the patient is fetched through that
                // visit's acctid.
                if (recordedGlaucoma[i] && medComps[i].Count > 0)
                {
                    Patient p = this.getPatient(medComps[i][0].acctid, out addWrap);
                    result.InitialPatientPopulation.Add(p);

                    // Binary operators to be AND'd
                    bool controlledRetinopathy = false;

                    for (int j = 0; j < medComps[i].Count; j++)
                    {
                        string macularFundusExam = medComps[i][j].getValue(macularFundusExamMedFldID);
                        string macularExamFindings = medComps[i][j].getValue(controlMacularExamFindingsMedFldID);
                        string retinopathySeverity = medComps[i][j].getValue(controlRetinopathySeverityMedFldID);

                        // All three fields must be non-null and contain YES after ToUpper on the
                        // same visit. Matches spread across different visits do not count.
                        if (macularFundusExam != null && macularFundusExam.ToUpper().Contains("YES")
                            && macularExamFindings != null && macularExamFindings.ToUpper().Contains("YES")
                            && retinopathySeverity != null && retinopathySeverity.ToUpper().Contains("YES"))
                        {
                            controlledRetinopathy = true;

                            // The first fully matching visit is enough, so the remaining visits
                            // are not examined.
                            break;
                        }
                    }

                    // Increment numerator
                    if (controlledRetinopathy)
                    {
                        result.Numerator.Add(p);
                    }
                }

                // Check for cancellations
                if (bw.CancellationPending)
                {
                    return null;
                }

                // The second phase covers 70 to just under 100 percent. For example, four patients
                // give 70, 77, 85 and 92.
                bw.ReportProgress((70 + (i * 30 / medComps.Count)));
            }

            List<MeasureResult> measureResult = new List<MeasureResult>();
            measureResult.Add(result);
            return measureResult;
        }
    }
}
