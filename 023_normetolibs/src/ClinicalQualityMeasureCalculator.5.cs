using CCD_SDTC;
using System;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace normeto.libs
{
    public partial class ClinicalQualityMeasureCalculator
    {
        /// <summary>
        /// Puts patients with a diabetic retinopathy diagnosis into the initial population when a
        /// visit has a qualifying encounter. They join the denominator when such a visit has the
        /// macular exam answered "Yes", and the numerator when that same visit also has both
        /// communication fields answered "Yes".
        /// </summary>
        private List<MeasureResult> RetinopathyCommunication2(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // All four maps are keyed by acctid. A patient gets entries in medcomps and diagnoses
            // only once a retinopathy code is found, and an entry in qrdas only when at least one
            // qualifying encounter exists.
            Dictionary<int, POCD_MT000040ClinicalDocument> qrdas = new Dictionary<int, POCD_MT000040ClinicalDocument>();
            Dictionary<int, Patient> patients = new Dictionary<int, Patient>();
            Dictionary<int, MedComp[]> medcomps = new Dictionary<int, MedComp[]>();
            Dictionary<int, POCD_MT000040Entry> diagnoses = new Dictionary<int, POCD_MT000040Entry>();

            //Field Names
            int macularFieldID = arg.MedRecFields["Macular or Fundus Exam"];
            // The three field names must be present in arg.MedRecFields; the IDs are later passed
            // to getValue on each visit.
            int declineNeedMacularFieldID = arg.MedRecFields["Communicated to Diabetic Care Provider Macular Exam Findings"];
            int declineNeedRetinopathyFieldID = arg.MedRecFields["Communicated to Diabetic Care Provider Severity of Retinopathy"];

            // Every data call below overwrites wrapper through its out parameter; no shown code in
            // this method reads it.
            AuditLog_RecordAction.AddWrapper wrapper = null;
            // bdayStart is null, so there is no lower birth bound; the latest birthday passed is
            // StartDate minus 18 years, so the age floor is taken at the start of the period.
            List<MedComp> medComps = NORMETOArray.ToList(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, bdayStart: null, bdayEnd: arg.StartDate.AddYears(-18)), false);
            medComps = getMedCompList(arg.EmployeeList, medComps);
            MeasureResult result = new MeasureResult();
            result.Denominator = new MeasurePopulation();
            // Several visits can share one acctid; the ContainsKey check makes getPatient run once
            // per patient.
            if (ValneVo.NotNullOrEmpty(medComps))
            {
                for (int i = 0; i < medComps.Count; i++)
                {
                    MedComp sel = medComps[i];
                    if (!patients.ContainsKey(sel.acctid))
                        patients.Add(sel.acctid, getPatient(sel.acctid, out wrapper));
                }
            }
            foreach (Patient p in patients.Values)
            {
                // Loads the patient's full visit history, not only in-period visits. It is used
                // here only to find the diagnosis.
                MedComp[] mcs = _admin.getMedComp(p.acctid, out wrapper);
                // Scans from the highest index down, so the first visit reached that is dated on
                // or before EndDate and has a retinopathy code wins. Every visit needs a date,
                // because .Value is read unconditionally.
                for (int i = mcs.Length - 1; i >= 0; i--)
                {
                    if (mcs[i].date.Value <= arg.EndDate)
                    {
                        bool diagBreak = false;
                        string[] diags = GetDiagCodes(mcs[i], true);
                        for (int d = 0; d < diags.Length; d++)
                        {
                            if (ValueSet.DiabeticRetinopathy.Contains(diags[d]))
                            {
                                // Stores the patient's visits from the in-period medComps list,
                                // matched on acctid, rather than the full history in mcs. Only
                                // these visits are walked below.
                                medcomps.Add(p.acctid, ValneVo.ToArray(ValneVo.SearchList_GetAllMatching(new MedComp(p.acctid), medComps, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()))));
                                // The diagnosis entry uses the matching code and that visit's
                                // date, with ICD9CM as the code system.
                                diagnoses.Add(p.acctid, CreateDiagnosis(ValueSet.DiabeticRetinopathy.Text, ValueSet.DiabeticRetinopathy.OID, diags[d], ICD9CM, mcs[i].date.Value));
                                diagBreak = true;
                                break;
                            }
                        }
                        // diagBreak leaves both loops after the first match. Each patient
                        // therefore adds one entry at most, which keeps Add from failing on a
                        // duplicate key.
                        if (diagBreak)
                        {
                            break;
                        }
                    }
                }
            }
            int prog = 0;
            foreach (KeyValuePair<int, MedComp[]> kvp in medcomps)
            {
                int acctid = kvp.Key;
                MedComp[] mcs = kvp.Value;
                // Always found, since every key in medcomps came from iterating patients.
                Patient p = patients[acctid];
                List<POCD_MT000040Entry> sdtcDiags = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> sdtcEncounters = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> sdtcCommunications = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> sdtcObsResults = new List<POCD_MT000040Entry>();
                // The qualifying diagnosis is added first, so it leads the document's entry list.
                sdtcDiags.Add(diagnoses[acctid]);
                bool inDenom = false;
                bool inNum = false;
                for (int line = mcs.Length - 1; line >= 0; line--)
                {
                    string code = null;
                    bool contains = false;
                    // The six value sets are tested independently. A visit whose CPT codes fall in
                    // two sets yields two encounter entries, and contains records whether any of
                    // them matched.
                    code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.Ophthalmology.Contains);
                    if (!string.IsNullOrEmpty(code))
                    {
                        sdtcEncounters.Add(CreateEncounter(ValueSet.Ophthalmology.Text, ValueSet.Ophthalmology.OID, code, mcs[line].date));
                        contains = true;
                    }
                    code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.CareServicesInLongTermResidentialFacility.Contains);
                    if (!string.IsNullOrEmpty(code))
                    {
                        sdtcEncounters.Add(CreateEncounter(ValueSet.CareServicesInLongTermResidentialFacility.Text, ValueSet.CareServicesInLongTermResidentialFacility.OID, code, mcs[line].date));
                        contains = true;
                    }
                    code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.NursingFacilityVisit.Contains);
                    if (!string.IsNullOrEmpty(code))
                    {
                        sdtcEncounters.Add(CreateEncounter(ValueSet.NursingFacilityVisit.Text, ValueSet.NursingFacilityVisit.OID, code, mcs[line].date));
                        contains = true;
                    }
                    code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.OfficeVisit.Contains);
                    if (!string.IsNullOrEmpty(code))
                    {
                        sdtcEncounters.Add(CreateEncounter(ValueSet.OfficeVisit.Text, ValueSet.OfficeVisit.OID, code, mcs[line].date));
                        contains = true;
                    }
                    code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.OutpatientConsultation.Contains);
                    if (!string.IsNullOrEmpty(code))
                    {
                        sdtcEncounters.Add(CreateEncounter(ValueSet.OutpatientConsultation.Text, ValueSet.OutpatientConsultation.OID, code, mcs[line].date));
                        contains = true;
                    }
                    code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.FaceToFaceInteraction.Contains);
                    if (!string.IsNullOrEmpty(code))
                    {
                        sdtcEncounters.Add(CreateEncounter(ValueSet.FaceToFaceInteraction.Text, ValueSet.FaceToFaceInteraction.OID, code, mcs[line].date));
                        contains = true;
                    }
                    // Macular and communication fields count only on visits that produced an
                    // encounter from these six sets.
                    if (contains)
                    {
                        string hasMacular = mcs[line].getValue(macularFieldID);
                        string findingsAbsent = mcs[line].getValue(-36);
                        // inDenom is never reset, so one qualifying visit is enough for the
                        // denominator.
                        if (string.Equals(hasMacular, "Yes", StringComparison.InvariantCultureIgnoreCase))
                        {
                            inDenom = true;
                            // Start 2019 Change: Macular Edema Findings (Yes Special Value Set)
                            CD value = new CD();
                            // A field -36 value of "No" selects the absent code and "Yes" the
                            // present code. Any other value, including empty, leaves value without
                            // a code, and the observation below is still added.
                            if (string.Equals(findingsAbsent, "No", StringComparison.InvariantCultureIgnoreCase))
                            {
                                value.code = "428341000124108"; //Macular Edema Absent
                                value.codeSystem = SNOMEDCT;
                                value.valueSet = "2.16.840.1.113883.3.526.3.1286";
                                value.originalText = new ED();
                                value.originalText.Text = new string[] { "Macular Edema Findings Absent" };
                            }
                            else if (string.Equals(findingsAbsent, "Yes", StringComparison.InvariantCultureIgnoreCase))
                            {
                                value.code = "312912001"; //Macular Edema Present
                                value.codeSystem = SNOMEDCT;
                                value.valueSet = "2.16.840.1.113883.3.526.3.1323";
                                value.originalText = new ED();
                                value.originalText.Text = new string[] { "Macular Edema Findings Present" };
                            }
                            // One macular exam observation is added per visit whose macular field
                            // is "Yes", using the LOINC code and value set shown.
                            sdtcObsResults.Add(CreateObservationWithResult("Diagnostic Study Result: Macular Exam", "2.16.840.1.113883.3.526.3.1251", "32451-7", LOINC, mcs[line].date.Value, value));
                            // End 2019 Change: Macular Edema Findings (Yes Special Value Set)

                            // Start 2020 Change 
                            string findingsDeclined = mcs[line].getValue(declineNeedMacularFieldID);
                            string declinedRetinopathy = mcs[line].getValue(declineNeedRetinopathyFieldID);
                            // Both communication fields must equal "Yes", ignoring case. Because
                            // this sits inside the macular "Yes" branch, inNum can only be set on
                            // a visit that also set inDenom.
                            if (string.Equals(findingsDeclined, "Yes", StringComparison.InvariantCultureIgnoreCase) && string.Equals(declinedRetinopathy, "Yes", StringComparison.InvariantCultureIgnoreCase))
                            {
                                inNum = true;
                                // The communication defaults to the absent code. It switches to
                                // the present code only when field -36 is "Yes", so an empty or
                                // "No" value communicates absent.
                                string desc = "Communication: From Provider to Provider: Macular Edema Findings Absent";
                                string valueset = "2.16.840.1.113883.3.526.3.1286";
                                string communicationCode = "428341000124108";
                                if (string.Equals(findingsAbsent, "Yes", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    desc = "Communication: From Provider to Provider: Macular Edema Findings Present";
                                    valueset = "2.16.840.1.113883.3.526.3.1323";
                                    communicationCode = "312912001";
                                }
                                // Maps the field -35 display value to a code through the severity
                                // list. When nothing maps, the code falls back to the one
                                // commented below.
                                string severity = SelectableItem.getCode(SelectableItem.getSeverityOfRetinopathyArr(), mcs[line].getValue(-35));
                                if (string.IsNullOrEmpty(severity))
                                    severity = "193349004"; // No apparent retinopathy
                                // An extra diagnosis is added only for a real code in the
                                // DiabeticRetinopathy value set. The severity communication below
                                // is added in every case, including when the code is "NA".
                                if (severity != "NA" && ValueSet.DiabeticRetinopathy.Contains(severity))
                                {
                                    sdtcDiags.Add(CreateDiagnosis(ValueSet.DiabeticRetinopathy.Text, ValueSet.DiabeticRetinopathy.OID, severity, SNOMEDCT, mcs[line].date.Value));
                                }
                                sdtcCommunications.Add(CreateCommunication("Communication: From Provider to Provider: Level of Severity of Retinopathy Findings", "2.16.840.1.113883.3.526.3.1324", severity, SNOMEDCT, mcs[line].date.Value));
                                sdtcCommunications.Add(CreateCommunication(desc, valueset, communicationCode, SNOMEDCT, mcs[line].date.Value));
                            }
                            // End 2020 Change 
                        }
                    }
                }
                // A patient with no qualifying encounter is dropped completely: no document is
                // built and the patient joins no population.
                if (sdtcEncounters.Count > 0)
                {
                    // createPatientRole receives a list of the in-period visits sorted by start
                    // date-time, using the third argument given to ValneVo.Sort.
                    List<MedComp> mcsSorted = NORMETOArray.ToList(mcs, false);
                    ValneVo.Sort(ref mcsSorted, MedComp.CompareStartDateTime(), true);
                    POCD_MT000040PatientRole pr = ccdWrap.createPatientRole(p, _comp, this.currentLocation, false, mcsSorted, out wrapper);
                    string fname, lname, bday, insuranceCode;
                    ResolveDemographicIds(p, pr.patient, out fname, out lname, out bday, out insuranceCode); //Can't trust patient list entries for e.g. insurance after appying special chars filtration
                    // Entry order in the document is diagnoses, encounters, communications,
                    // observations, then the payer characteristic built from the resolved
                    // insurance code.
                    List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();
                    entries.AddRange(sdtcDiags);
                    entries.AddRange(sdtcEncounters);
                    entries.AddRange(sdtcCommunications);
                    entries.AddRange(sdtcObsResults);
                    entries.Add(CreatePatientCharacteristicPayer(insuranceCode));
                    POCD_MT000040ClinicalDocument doc = QRDACat1("142", arg, pr, entries);
                    qrdas.Add(p.acctid, doc);
                    // The nesting keeps numerator inside denominator and denominator inside the
                    // initial population.
                    result.InitialPatientPopulation.AddWithDemographics(p, fname, lname, bday, insuranceCode);
                    if (inDenom)
                    {
                        result.Denominator.AddWithDemographics(p, fname, lname, bday, insuranceCode);
                        if (inNum)
                        {
                            result.Numerator.AddWithDemographics(p, fname, lname, bday, insuranceCode);
                        }
                    }
                }
                // Checked once per patient. Returning null discards every document and population
                // built so far.
                if (bw.CancellationPending)
                {
                    return null;
                }
                // prog is read before it is incremented. With 4 patients the reports are 0, 25, 50
                // and 75, so 100 is never reported from here.
                bw.ReportProgress(prog * 100 / medcomps.Values.Count);
                prog++;
            }
            // Documents are serialized only after every patient is processed, keyed by acctid.
            foreach (KeyValuePair<int, POCD_MT000040ClinicalDocument> kvp in qrdas)
            {
                result.PatientSummaries[kvp.Key] = SerializeQRDA(kvp.Value);
            }
            List<MeasureResult> returnList = new List<MeasureResult>();
            returnList.Add(result);
            return returnList;
        }

        /// <summary>
        /// Groups in-period visits by patient for ages 18 to 75 relative to EndDate. It puts
        /// diabetic patients with at least two visits into the initial population, and adds them to
        /// the numerator when any visit records a retinal exam. It builds no documents and no
        /// denominator.
        /// </summary>
        private List<MeasureResult> DiabetesExam(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // Three parallel lists share one index per patient: the visits, the acctid, and
            // whether any visit carried a diabetes code.
            List<List<MedComp>> eyeExamPatients = new List<List<MedComp>>();
            List<int> patAcctids = new List<int>();
            List<bool> patHasDiabetes = new List<bool>();
            AuditLog_RecordAction.AddWrapper wrapper = null;
            // The birthday bounds are relative to EndDate. When EndDate is the last day of year Y,
            // the earliest birthday passed is Jan 1 of Y-75 and the latest is Dec 31 of Y-18.
            List<MedComp> medComps = NORMETOArray.ToList(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, bdayStart: arg.EndDate.AddYears(-76).AddDays(1), bdayEnd: arg.EndDate.AddYears(-18)), false);
            medComps = getMedCompList(arg.EmployeeList, medComps);
            if (ValneVo.NotNullOrEmpty(medComps))
            {
                for (int i = 0; i < medComps.Count; i++)
                {
                    MedComp sel = medComps[i];
                    string[] diags = GetDiagCodes(sel, true);
                    bool found = false;
                    // A linear search over existing groups. Acctids are appended only when not
                    // found, so at most one group matches.
                    for (int j = 0; j < patAcctids.Count; j++)
                    {
                        if (sel.acctid == patAcctids[j])
                        {
                            found = true;
                            // The diabetes flag is only ever raised, so one diabetic visit marks
                            // the whole patient.
                            if (Array.Exists(diags, ValueSet.Diabetes.Contains))
                                patHasDiabetes[j] = true;
                            // List.Contains uses MedComp's equality, so a visit equal to one
                            // already in the group is not added twice.
                            if (!eyeExamPatients[j].Contains(sel))
                                eyeExamPatients[j].Add(sel);
                        }
                    }
                    if (!found)
                    {
                        patAcctids.Add(sel.acctid);
                        patHasDiabetes.Add(Array.Exists(diags, ValueSet.Diabetes.Contains));
                        List<MedComp> newList = new List<MedComp>();
                        newList.Add(sel);
                        eyeExamPatients.Add(newList);
                    }
                    if (bw.CancellationPending)
                    {
                        return null;
                    }
                    // The first phase reports 0 to below 70. For example, with 10 visits the last
                    // report is 9 * 70 / 10 = 63.
                    bw.ReportProgress(i * 70 / medComps.Count);
                }
            }
            int fldid = arg.MedRecFields["Retinal/Dilated Eye Exam"];
            MeasureResult result = new MeasureResult();
            for (int i = 0; i < eyeExamPatients.Count; i++)
            {
                // Both conditions are needed. A diabetic patient with a single in-period visit is
                // left out of every population.
                if (patHasDiabetes[i] && eyeExamPatients[i].Count > 1)
                {
                    // Any visit in the group gives the same acctid; the first is used to load the
                    // patient.
                    Patient p = getPatient(eyeExamPatients[i][0].acctid, out wrapper);
                    result.InitialPatientPopulation.Add(p);
                    bool isHadRetinalExam = false;
                    for (int j = 0; j < eyeExamPatients[i].Count; j++)
                    {
                        string val = eyeExamPatients[i][j].getValue(fldid);
                        // Any non-empty value other than exactly "Negative" or "No" counts as an
                        // exam. The test is case-sensitive, so "no" counts.
                        if (val != null && val != "" && val != "Negative" && val != "No")
                        {
                            isHadRetinalExam = true;
                            break;
                        }
                    }
                    if (isHadRetinalExam)
                    {
                        result.Numerator.Add(p);
                    }
                }
                if (bw.CancellationPending)
                {
                    return null;
                }
                // The second phase maps onto 70 to below 100, continuing where the grouping
                // progress stopped.
                bw.ReportProgress(70 + i * 30 / eyeExamPatients.Count);
            }
            List<MeasureResult> returnList = new List<MeasureResult>();
            returnList.Add(result);
            return returnList;
        }

        /// <summary>
        /// For diabetic patients aged 18 to 75 at period start, builds QRDA documents from
        /// encounters, gestational diabetes diagnoses and eye exam observations. Gestational
        /// diabetes sends a patient to exclusions. Otherwise the patient joins the numerator when
        /// an exam was given in the period, or in the prior year with field -35 empty.
        /// </summary>
        private List<MeasureResult> DiabetesExam2(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            Dictionary<int, POCD_MT000040ClinicalDocument> qrdas = new Dictionary<int, POCD_MT000040ClinicalDocument>();
            Dictionary<int, Patient> patients = new Dictionary<int, Patient>();
            Dictionary<int, MedComp[]> medcomps = new Dictionary<int, MedComp[]>();
            Dictionary<int, POCD_MT000040Entry> diagnoses = new Dictionary<int, POCD_MT000040Entry>();
            // Both field names must be present in arg.MedRecFields.
            int fldid = arg.MedRecFields["Retinal/Dilated Eye Exam Given"];
            int typeFldId = arg.MedRecFields["Exam Type"];

            AuditLog_RecordAction.AddWrapper wrapper = null;
            // Unlike DiabetesExam, the birthday bounds here are relative to StartDate, so age is
            // judged at the start of the period.
            List<MedComp> medComps = NORMETOArray.ToList(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, bdayStart: arg.StartDate.AddYears(-76).AddDays(1), bdayEnd: arg.StartDate.AddYears(-18)), false);
            medComps = getMedCompList(arg.EmployeeList, medComps);
            MeasureResult result = new MeasureResult();

            if (ValneVo.NotNullOrEmpty(medComps))
            {
                for (int i = 0; i < medComps.Count; i++)
                {
                    MedComp sel = medComps[i];
                    if (!patients.ContainsKey(sel.acctid))
                        patients.Add(sel.acctid, getPatient(sel.acctid, out wrapper));
                }
            }
            int prog = 0;
            foreach (Patient p in patients.Values)
            {
                // Full history for the diagnosis search. Unlike RetinopathyCommunication2, this
                // whole array is kept for the walk below, so visits outside the period are visited
                // too.
                MedComp[] mcs = _admin.getMedComp(p.acctid, out wrapper);
                for (int i = mcs.Length - 1; i >= 0; i--)
                {
                    if (mcs[i].date.Value <= arg.EndDate)
                    {
                        bool diagBreak = false;
                        string[] diags = GetDiagCodes(mcs[i], true);
                        for (int d = 0; d < diags.Length; d++)
                        {
                            // The first diabetes code on the latest qualifying visit becomes the
                            // diagnosis, with ICD9CM as the code system, and the search stops for
                            // this patient.
                            if (ValueSet.Diabetes.Contains(diags[d]))
                            {
                                medcomps.Add(p.acctid, mcs);
                                diagnoses.Add(p.acctid, CreateDiagnosis(ValueSet.Diabetes.Text, ValueSet.Diabetes.OID, diags[d], ICD9CM, mcs[i].date.Value));
                                diagBreak = true;
                                break;
                            }
                        }
                        if (diagBreak)
                        {
                            break;
                        }
                    }
                }
                // The first phase fills 0 to below 50 of the progress range.
                bw.ReportProgress(prog * 50 / patients.Values.Count);
                prog++;
            }
            prog = 0;
            foreach (KeyValuePair<int, MedComp[]> kvp in medcomps)
            {
                int acctid = kvp.Key;
                MedComp[] mcs = kvp.Value;
                Patient p = patients[acctid];
                // hasGest, inNum and inIpp2 are never reset inside the visit loop, so any single
                // visit can set them for the patient.
                bool hasGest = false;
                bool inNum = false;
                bool inIpp2 = false;
                List<POCD_MT000040Entry> sdtcDiags = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> sdtcEncounters = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> sdtcObsResults = new List<POCD_MT000040Entry>();
                sdtcDiags.Add(diagnoses[p.acctid]);
                for (int line = mcs.Length - 1; line >= 0; line--)
                {
                    string DilatedEyeExamGiven = string.Empty;
                    string ExamType = string.Empty;
                    // Encounters, gestational diagnoses and the in-period exam test apply only to
                    // visits dated within [StartDate, EndDate].
                    if (mcs[line].date.Value >= arg.StartDate && mcs[line].date.Value <= arg.EndDate)
                    {
                        string code = null;
                        // Seven value sets are checked independently; one visit can add several
                        // encounter entries.
                        code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.OfficeVisit.Contains);
                        if (!string.IsNullOrEmpty(code))
                            sdtcEncounters.Add(CreateEncounter(ValueSet.OfficeVisit.Text, ValueSet.OfficeVisit.OID, code, mcs[line].date));
                        code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.FaceToFaceInteraction.Contains);
                        if (!string.IsNullOrEmpty(code))
                            sdtcEncounters.Add(CreateEncounter(ValueSet.FaceToFaceInteraction.Text, ValueSet.FaceToFaceInteraction.OID, code, mcs[line].date));
                        code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.PreventiveCareEstablished.Contains);
                        if (!string.IsNullOrEmpty(code))
                            sdtcEncounters.Add(CreateEncounter(ValueSet.PreventiveCareEstablished.Text, ValueSet.PreventiveCareEstablished.OID, code, mcs[line].date));
                        code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.PreventiveCareInitial.Contains);
                        if (!string.IsNullOrEmpty(code))
                            sdtcEncounters.Add(CreateEncounter(ValueSet.PreventiveCareInitial.Text, ValueSet.PreventiveCareInitial.OID, code, mcs[line].date));
                        code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.HomeHealthcareServices.Contains);
                        if (!string.IsNullOrEmpty(code))
                            sdtcEncounters.Add(CreateEncounter(ValueSet.HomeHealthcareServices.Text, ValueSet.HomeHealthcareServices.OID, code, mcs[line].date));
                        code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.AnnualWellnessVisit.Contains);
                        if (!string.IsNullOrEmpty(code))
                            sdtcEncounters.Add(CreateEncounter(ValueSet.AnnualWellnessVisit.Text, ValueSet.AnnualWellnessVisit.OID, code, mcs[line].date));
                        code = Array.Find(CPTCodesFromMedComp(mcs[line], dic), ValueSet.Ophthalmology.Contains);
                        if (!string.IsNullOrEmpty(code))
                            sdtcEncounters.Add(CreateEncounter(ValueSet.Ophthalmology.Text, ValueSet.Ophthalmology.OID, code, mcs[line].date));
                        string[] diags = GetDiagCodes(mcs[line], true);
                        // Only the first gestational code per visit is used. A code starting with
                        // "O" is written as ICD10CM, anything else as SNOMEDCT.
                        string gest = Array.Find(diags, ValueSet.GestationalDiabetes.Contains);
                        if (!string.IsNullOrEmpty(gest))
                        {
                            hasGest = true;
                            string gestCoding = SNOMEDCT;
                            if (gest.StartsWith("O"))
                                gestCoding = ICD10CM;
                            sdtcDiags.Add(CreateDiagnosis(ValueSet.GestationalDiabetes.Text, ValueSet.GestationalDiabetes.OID, gest, gestCoding, mcs[line].date.Value));
                        }
                        DilatedEyeExamGiven = mcs[line].getValue(fldid);
                        // The exam type is read only when the exam was given, so ExamType stays
                        // empty otherwise.
                        if (string.Equals(DilatedEyeExamGiven, "Yes", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ExamType = mcs[line].getValue(typeFldId);
                            inNum = true;
                        }
                    }
                    else if (mcs[line].date.Value >= arg.StartDate.AddYears(-1) && mcs[line].date.Value <= arg.EndDate.AddYears(-1))
                    {
                        // For visits dated between StartDate and EndDate each moved back one year,
                        // a "Yes" exam counts only when field -35 is empty.
                        DilatedEyeExamGiven = mcs[line].getValue(fldid);
                        string severity = mcs[line].getValue(-35);
                        if (string.Equals(DilatedEyeExamGiven, "Yes", StringComparison.InvariantCultureIgnoreCase) && string.IsNullOrEmpty(severity))
                        {
                            ExamType = mcs[line].getValue(typeFldId);
                            inIpp2 = true;
                        }
                    }
                    // Because both flags stay set, once one visit sets either of them every later
                    // visit in the walk also adds an observation. Those visits include ones
                    // outside both windows, and when their ExamType is empty they get the default
                    // code.
                    if (inNum | inIpp2)
                    {
                        // Maps the exam type display value to a code; an empty result falls back
                        // to the fixed SNOMEDCT code below.
                        string examCode = SelectableItem.getCode(SelectableItem.getRetinalOrDilatedEyeExamArr(), ExamType);
                        if (string.IsNullOrEmpty(examCode))
                            examCode = "427478009";
                        CD value = new CD();
                        // The result value is left unknown by nullFlavor "UNK"; only the exam code
                        // carries information.
                        value.nullFlavor = "UNK";
                        sdtcObsResults.Add(CreateObservationWithResult("Physical Exam, Performed: Retinal or Dilated Eye Exam", "2.16.840.1.113883.3.464.1003.115.12.1088", examCode, SNOMEDCT, mcs[line].date.Value, value));
                    }
                }
                // As in RetinopathyCommunication2, a patient with no in-period encounter gets no
                // document and joins no population.
                if (sdtcEncounters.Count > 0)
                {
                    List<MedComp> mcsSorted = NORMETOArray.ToList(mcs, false);
                    ValneVo.Sort(ref mcsSorted, MedComp.CompareStartDateTime(), true);
                    POCD_MT000040PatientRole pr = ccdWrap.createPatientRole(p, _comp, this.currentLocation, false, mcsSorted, out wrapper);
                    string fname, lname, bday, insuranceCode;
                    ResolveDemographicIds(p, pr.patient, out fname, out lname, out bday, out insuranceCode); //Can't trust patient list entries for e.g. insurance after appying special chars filtration
                    List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();
                    entries.AddRange(sdtcDiags);
                    entries.AddRange(sdtcEncounters);
                    entries.AddRange(sdtcObsResults);
                    entries.Add(CreatePatientCharacteristicPayer(insuranceCode));
                    // The document is built with identifier "131" from the patient role and the
                    // entries in the order of diagnoses, encounters, observations, then payer.
                    POCD_MT000040ClinicalDocument doc = QRDACat1("131", arg, pr, entries);
                    qrdas.Add(p.acctid, doc);
                    result.InitialPatientPopulation.AddWithDemographics(p, fname, lname, bday, insuranceCode);
                    // Exclusion is checked first, so a patient with a gestational code never
                    // reaches the numerator. This method fills no denominator.
                    if (hasGest)
                    {
                        result.Exclusions.AddWithDemographics(p, fname, lname, bday, insuranceCode);
                    }
                    else if (inNum | inIpp2)
                    {
                        result.Numerator.AddWithDemographics(p, fname, lname, bday, insuranceCode);
                    }
                }
                if (bw.CancellationPending)
                {
                    return null;
                }
                // The second phase maps onto 50 to below 100. medcomps is non-empty whenever this
                // loop runs, so the division is safe from zero.
                bw.ReportProgress(50 + prog * 50 / medcomps.Values.Count);
                prog++;
            }
            foreach (KeyValuePair<int, POCD_MT000040ClinicalDocument> kvp in qrdas)
            {
                // Serialization runs after all patients, so a cancellation earlier leaves nothing
                // serialized.
                result.PatientSummaries[kvp.Key] = SerializeQRDA(kvp.Value);
            }
            List<MeasureResult> returnList = new List<MeasureResult>();
            returnList.Add(result);
            return returnList;
        }
    }
}
