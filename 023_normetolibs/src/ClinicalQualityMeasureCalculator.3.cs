using CCD_SDTC;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace normeto.libs {
    public partial class ClinicalQualityMeasureCalculator {
        #region CQM41ADULTWEIGHTSCREENING

        /// <summary>
        /// Returns one MeasureResult. A patient enters the initial population only with a visit
        /// whose codes fall in the BMI encounter value set. A pregnancy diagnosis at any visit
        /// moves the patient to Exclusions. Otherwise the numerator needs a parsed BMI that is
        /// either normal or has a recorded follow-up.
        /// </summary>
        private List<MeasureResult> AdultWeight3(BackgroundWorker bw, CalculateCQMArgument arg) {
            Dictionary<int, POCD_MT000040ClinicalDocument> dic = new Dictionary<int, POCD_MT000040ClinicalDocument>();
            Dictionary<int, Patient> pats = new Dictionary<int, Patient>();
            // These ids choose which medical-record fields comp.getValue reads below: the BMI
            // value and the follow-up answer.
            int bmiSID = arg.MedRecFields["BMI"]; int bmiFolSID = arg.MedRecFields["BMI Follow Up"];
            AuditLog_RecordAction.AddWrapper wrap = null;
            // Visits are fetched from six months before StartDate, so earlier visits can still
            // supply codes and BMI values. The loop below only admits a patient through a visit
            // dated on or after StartDate.
            List<MedComp> list = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate.AddMonths(-6), arg.EndDate, null, arg.StartDate.AddYears(-18)), false);
            list = getMedCompList(arg.EmployeeList, list);
            // m1 is the only result object. result below is just another reference to it, so every
            // patient's counts accumulate in m1.
            MeasureResult m1 = new MeasureResult();
            if (ValneVo.NotNullOrEmpty(list)) {
                for (int i = 0; i < list.Count; i++) {
                    MedComp medComp = list[i];
                    // Each account is added once, and only through a visit on or after StartDate.
                    // Lookback-only patients never enter pats, but their earlier visits are still
                    // matched to admitted patients below. wrap is overwritten on every call.
                    if (!pats.ContainsKey(medComp.acctid) && medComp.date >= arg.StartDate)
                        pats.Add(medComp.acctid, getPatient(medComp.acctid, out wrap));
                }
            }
            int j = 0;
            foreach (Patient pat in pats.Values) {
                MedComp m = new MedComp(pat.acctid, null);
                // A probe MedComp carrying only the account id is matched against the full list
                // with an account-id comparer. This gathers every visit for the patient, including
                // lookback visits.
                List<MedComp> medComps = ValneVo.SearchList_GetAllMatching(m, list, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()));
                // Age is taken at StartDate. It feeds the age 65 thresholds in the BMI tests
                // below.
                int age = NORMETOAdmin.getAge(pat.birthday, arg.StartDate);
                MeasureResult result = m1;
                bool exclusion = false;
                List<POCD_MT000040Entry> diagnoses = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> encounters = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> interventions = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> observations = new List<POCD_MT000040Entry>();
                double? BMI = null;
                bool BMIFollow = false;
                if (ValneVo.NotNullOrEmpty(medComps)) {
                    // Visits are walked from the last index down to 0. BMI is overwritten each
                    // time a value parses, so the value kept comes from the lowest-index visit
                    // that has a qualifying encounter.
                    for (int k = medComps.Count - 1; k >= 0; k--) {
                        MedComp comp = medComps[k];

                        string[] codes = GetDiagCodes(comp, true);
                        // Array.Find returns the first diagnosis code in the pregnancy value set,
                        // or null when none matches.
                        string pregnant = Array.Find(codes, ValueSet.PregnancyDx.Contains);
                        if (!string.IsNullOrEmpty(pregnant)) {
                            string pregnantCodeSystem = ICD9CM;
                            // Codes starting with "O" are tagged ICD-10-CM and every other match
                            // ICD-9-CM.
                            if (pregnant.StartsWith("O"))
                                pregnantCodeSystem = ICD10CM;
                            diagnoses.Add(CreateDiagnosis(ValueSet.PregnancyDx.Text, ValueSet.PregnancyDx.OID, pregnant, pregnantCodeSystem, comp.date.Value));
                            // The exclusion comes from any visit, whether or not that visit has a
                            // BMI encounter.
                            exclusion = true;
                        }

                        // BMI is only read from visits whose CPT codes include a BMI encounter
                        // code. Other visits contribute only diagnoses.
                        string enc = Array.Find(CPTCodesFromMedComp(comp, this.dic), ValueSet.BMIEncounter.Contains);
                        if (!string.IsNullOrEmpty(enc)) {
                            encounters.Add(CreateEncounter(ValueSet.BMIEncounter.Text, ValueSet.BMIEncounter.OID, enc, comp.date.Value));

                            double bmi;
                            string bmiStr = comp.getValue(bmiSID);
                            // double.TryParse uses the current culture, and empty or non-numeric
                            // text is skipped. BMI then keeps whatever an earlier-processed visit
                            // set.
                            if (!string.IsNullOrEmpty(bmiStr) && double.TryParse(bmiStr, out bmi)) {
                                BMI = bmi;
                                PQ bmiValue = ccdWrapper.createPQ(bmi.ToString(), "kg/m2");
                                observations.Add(CreateObservationWithResult("Physical Exam, Finding: BMI LOINC Value", "2.16.840.1.113883.3.600.1.681", "39156-5", LOINC, comp.date.Value, bmiValue));

                                string followUp = comp.getValue(bmiFolSID);

                                // Below-normal test: age 65 or older with BMI under 23, or any age
                                // under 18.5. For example, age 70 with 22 falls here, while age 40
                                // with 22 falls in neither branch.
                                if ((age >= 65 && bmi < 23) || bmi < 18.5) {
                                    // The match is case-insensitive, and a null answer never
                                    // matches. BMIFollow is never reset for the patient, so a
                                    // follow-up at any qualifying visit counts, even one other
                                    // than the visit whose BMI is kept.
                                    if (String.Equals(followUp, "Yes", StringComparison.InvariantCultureIgnoreCase)) {
                                        BMIFollow = true;
                                        interventions.Add(CreateIntervention("Intervention, Order: Below Normal Follow-up", "2.16.840.1.113883.3.600.1.1528", "424753004", SNOMEDCT, comp.date.Value));
                                    }
                                } else if ((age < 65 && bmi >= 25) || bmi >= 30) {
                                    if (String.Equals(followUp, "Yes", StringComparison.InvariantCultureIgnoreCase)) {
                                        BMIFollow = true;
                                        interventions.Add(CreateIntervention("Intervention, Order: Above Normal Follow-up", "2.16.840.1.113883.3.600.1.1525", "424753004", SNOMEDCT, comp.date.Value));
                                    }
                                }
                            }
                        }
                    }
                }

                // Patients with no qualifying encounter are neither counted nor documented, even
                // if excluded by pregnancy.
                if (encounters.Count > 0) {
                    // The visits are ordered by CompareStartDateTime before createPatientRole
                    // builds the patient header.
                    List<MedComp> copy = ValneVo.getNewList(medComps);
                    ValneVo.Sort(ref copy, MedComp.CompareStartDateTime());
                    POCD_MT000040PatientRole patRole = ccdWrap.createPatientRole(pat, _comp, currentLocation, false, copy, out wrap);
                    string race, ethnicity, gender, payer;
                    // These four ids are resolved once and reused for every population add and for
                    // the payer entry.
                    ResolveDemographicIds(pat, patRole.patient, out race, out ethnicity, out gender, out payer);

                    // Entries go in a fixed order: diagnoses, encounters, interventions,
                    // observations, then the payer characteristic.
                    List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();
                    entries.AddRange(diagnoses);
                    entries.AddRange(encounters);
                    entries.AddRange(interventions);
                    entries.AddRange(observations);
                    entries.Add(CreatePatientCharacteristicPayer(payer));
                    // dic.Add cannot see a duplicate key here, because pats is keyed by account id
                    // and each patient is visited once.
                    POCD_MT000040ClinicalDocument doc = this.QRDACat1("69", arg, patRole, entries);
                    dic.Add(pat.acctid, doc);
                    result.InitialPatientPopulation.AddWithDemographics(pat, race, ethnicity, gender, payer);
                    // Exclusion takes precedence over the numerator. An excluded patient still
                    // stays in the initial population.
                    if (exclusion) {
                        result.Exclusions.AddWithDemographics(pat, race, ethnicity, gender, payer);
                    } else if (BMI != null) {
                        if ((BMI >= 18.5 && BMI < 25) || BMIFollow)
                            result.Numerator.AddWithDemographics(pat, race, ethnicity, gender, payer);
                    }
                }

                // Cancellation is checked after every patient. A partial result is discarded
                // rather than returned.
                if (bw.CancellationPending) {
                    return null;
                }
                // Progress is reported before j increments, so with 3 patients the values are 0,
                // 33 and 66 under integer division.
                bw.ReportProgress(j * 100 / pats.Values.Count);
                j++;
            }

            // Serialization runs only after every patient completes, so a cancelled run never
            // serializes. Summaries are keyed by account id.
            foreach (KeyValuePair<int, POCD_MT000040ClinicalDocument> keyValuePair in dic) {
                string xml = SerializeQRDA(keyValuePair.Value);
                m1.PatientSummaries[keyValuePair.Key] = xml;
            }
            List<MeasureResult> list2 = new List<MeasureResult>();
            list2.Add(m1);
            return list2;
        }
        #endregion
        #region CQM115ADOLESCENTEDPRECOUNSELING
        /// <summary>
        /// Loads the visit's recorded diagnoses for _diagFields and returns true when any code lies
        /// in ValueSet.Pregnancy. The audit wrapper is discarded.
        /// </summary>
        private bool IsPregnant(MedComp mc) {
            AuditLog_RecordAction.AddWrapper wrap;
            List<MedRecProblem> diags = mc.getMedRecDiags(_diagFields, out wrap);
            return diags.Exists(delegate (MedRecProblem diag) { return ValueSet.Pregnancy.Contains(diag.code.Code); });
        }
        /// <summary>
        /// Produces three results: all ages, and two age bands split by birthday. The ids, pcp,
        /// bmi, cou, exe and pregnant lists are parallel, and row j describes the account stored at
        /// ids[j].
        /// </summary>
        private List<MeasureResult> ChildWeight(BackgroundWorker bw, CalculateCQMArgument arg) {
            int bmiSID = arg.MedRecFields["BMI"];
            int couSID = arg.MedRecFields["Nutrition Counseling"];
            int exeSID = arg.MedRecFields["Physical Activity Counseling"];
            int pcpSID = arg.MedRecFields["Visit PCP/OB-GYN"];

            List<int> ids = new List<int>();
            List<bool> pcp = new List<bool>();
            List<bool> bmi = new List<bool>();
            List<bool> cou = new List<bool>();
            List<bool> exe = new List<bool>();
            List<bool> pregnant = new List<bool>();
            AuditLog_RecordAction.AddWrapper wrap;
            // Visits come from the measurement period. The birthday bounds are 17 and 2 years
            // before EndDate.
            List<MedComp> list = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, arg.EndDate.AddYears(-17), arg.EndDate.AddYears(-2)), false);
            list = getMedCompList(arg.EmployeeList, list);
            if (ValneVo.NotNullOrEmpty(list)) {
                for (int i = 0; i < list.Count; i++) {
                    MedComp medComp = list[i];
                    bool found = false;
                    // The linear search over ids makes this loop scale with visits times patients.
                    // Flags only ever switch to true, so each flag is an OR across all of the
                    // account's visits.
                    for (int j = 0; j < ids.Count; j++) {
                        if (medComp.acctid == ids[j]) {
                            found = true;
                            // PCP and BMI count when the field holds any non-null value. The
                            // counseling fields need exactly "Yes", because string == is an
                            // ordinal, case-sensitive comparison.
                            if (medComp.getValue(pcpSID) != null)
                                pcp[j] = true;
                            if (medComp.getValue(bmiSID) != null)
                                bmi[j] = true;
                            if (medComp.getValue(couSID) == "Yes")
                                cou[j] = true;
                            if (medComp.getValue(exeSID) == "Yes")
                                exe[j] = true;
                            if (IsPregnant(medComp))
                                pregnant[j] = true;
                        }
                    }
                    // An account's first visit appends one value to every list, which keeps all
                    // six lists the same length and aligned.
                    if (!found) {
                        ids.Add(medComp.acctid);
                        pcp.Add(medComp.getValue(pcpSID) != null);
                        bmi.Add(medComp.getValue(bmiSID) != null);
                        cou.Add(medComp.getValue(couSID) == "Yes");
                        exe.Add(medComp.getValue(exeSID) == "Yes");
                        pregnant.Add(IsPregnant(medComp));
                    }
                    if (bw.CancellationPending) {
                        return null;
                    }
                    // The first phase reports 0 to 69 percent. The second phase reports from 70
                    // onward.
                    bw.ReportProgress(i * 70 / list.Count);
                }
            }
            MeasureResult allAges = new MeasureResult("(2 - 16 yo)");
            MeasureResult twoToTen = new MeasureResult("(2 - 10 yo)");
            MeasureResult elevenToSixteen = new MeasureResult("(11 -16 yo)");
            for (int k = 0; k < ids.Count; k++) {
                Patient patient = getPatient(ids[k], out wrap);
                // Patients without a birthday are skipped completely, including from the all-ages
                // population.
                if (patient.birthday == null) {
                    continue;
                }
                // The all-ages population takes every patient with a birthday, regardless of PCP
                // or pregnancy. The two bands and every numerator require a PCP value and no
                // pregnancy.
                allAges.InitialPatientPopulation.Add(patient);
                if (pcp[k] && !pregnant[k]) {
                    // Patients born on or after the day ten years before EndDate go to the 2-10
                    // band, and everyone earlier goes to the 11-16 band.
                    if (patient.birthday >= arg.EndDate.AddYears(-10)) {
                        twoToTen.InitialPatientPopulation.Add(patient);
                    } else {
                        elevenToSixteen.InitialPatientPopulation.Add(patient);
                    }
                    // All three flags must be true, but they may come from different visits
                    // because each is ORed across visits.
                    if (bmi[k] && cou[k] && exe[k]) {
                        allAges.Numerator.Add(patient);
                        if (patient.birthday >= arg.EndDate.AddYears(-10)) {
                            twoToTen.Numerator.Add(patient);
                        } else {
                            elevenToSixteen.Numerator.Add(patient);
                        }
                    }
                }
                if (bw.CancellationPending) {
                    return null;
                }
                bw.ReportProgress(70 + k * 30 / ids.Count);
            }
            List<MeasureResult> list2 = new List<MeasureResult>();
            list2.Add(allAges);
            list2.Add(twoToTen);
            list2.Add(elevenToSixteen);
            return list2;
        }
        /// <summary>
        /// Produces three results, one each for BMI recorded, nutrition counseling and physical
        /// activity counseling. Each is built with the same two stratum keys. Every counted patient
        /// also adds 1 to the stratum chosen by age.
        /// </summary>
        private List<MeasureResult> ChildWeight2(BackgroundWorker bw, CalculateCQMArgument arg) {
            Dictionary<int, POCD_MT000040ClinicalDocument> dic = new Dictionary<int, POCD_MT000040ClinicalDocument>();
            Dictionary<int, Patient> pats = new Dictionary<int, Patient>();
            int bmiSID = arg.MedRecFields["BMI"];
            int couSID = arg.MedRecFields["Nutrition Counseling"];
            int exeSID = arg.MedRecFields["Physical Activity Counseling"];
            int pcpSID = arg.MedRecFields["PCP/OB-GYN"];
            AuditLog_RecordAction.AddWrapper wrap;
            // Unlike ChildWeight, the birthday bounds here are relative to StartDate: 17 and 3
            // years before it.
            List<MedComp> list = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, arg.StartDate.AddYears(-17), arg.StartDate.AddYears(-3)), false);
            list = getMedCompList(arg.EmployeeList, list);
            // These two strings equal the keys passed to each MeasureResult below. strata holds
            // one of them and indexes Strata.
            string under12 = "445A44EE-98BC-4614-B8B6-7A9521CD0794";
            string elevenAndOver = "AA764699-1039-4E99-817C-6ED6E9E93735";
            MeasureResult results1 = new MeasureResult("BMI Recorded", new string[] { "445A44EE-98BC-4614-B8B6-7A9521CD0794", "AA764699-1039-4E99-817C-6ED6E9E93735" });
            MeasureResult results2 = new MeasureResult("Nutrition Counseling", new string[] { "445A44EE-98BC-4614-B8B6-7A9521CD0794", "AA764699-1039-4E99-817C-6ED6E9E93735" });
            MeasureResult results3 = new MeasureResult("Physical Activity Counseling", new string[] { "445A44EE-98BC-4614-B8B6-7A9521CD0794", "AA764699-1039-4E99-817C-6ED6E9E93735" });
            if (ValneVo.NotNullOrEmpty(list)) {
                for (int i = 0; i < list.Count; i++) {
                    MedComp medComp = list[i];
                    // Every account with any visit in the list is admitted, with no date check on
                    // the visit.
                    if (!pats.ContainsKey(medComp.acctid))
                        pats.Add(medComp.acctid, getPatient(medComp.acctid, out wrap));
                }
            }
            int j = 0;
            foreach (Patient pat in pats.Values) {
                MedComp m = new MedComp(pat.acctid, null);
                List<MedComp> medComps = ValneVo.SearchList_GetAllMatching(m, list, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()));
                bool pregnant = false;
                bool pcp = false;
                bool bmiRecorded = false;
                bool bmiCounselorRecorded = false;
                bool bmiExerciseRecorded = false;
                // Age is taken at StartDate. Age 11 stays in under12, and 12 or more selects
                // elevenAndOver.
                int age = NORMETOAdmin.getAge(pat.birthday, arg.StartDate);
                string strata = under12;
                if (age > 11)
                    strata = elevenAndOver;

                List<POCD_MT000040Entry> diagnoses = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> encounters = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> interventions = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> observations = new List<POCD_MT000040Entry>();

                if (ValneVo.NotNullOrEmpty(medComps)) {
                    for (int k = medComps.Count - 1; k >= 0; k--) {
                        MedComp medComp = medComps[k];
                        string[] codes = GetDiagCodes(medComp, true);
                        // This uses ValueSet.Pregnancy, not the PregnancyDx set used by
                        // AdultWeight3. The code system is always ICD9CM here. Any visit sets the
                        // flag, with or without an encounter.
                        string pregnantOrNewlyDeliveredCode = Array.Find(codes, ValueSet.Pregnancy.Contains);
                        if (!string.IsNullOrEmpty(pregnantOrNewlyDeliveredCode)) {
                            pregnant = true;
                            diagnoses.Add(CreateDiagnosis(ValueSet.Pregnancy.Text, ValueSet.Pregnancy.OID, pregnantOrNewlyDeliveredCode, ICD9CM, medComp.date.Value));
                        }

                        // PCP counts only when some visit holds "Yes", compared
                        // case-insensitively. Unlike ChildWeight, any other non-null value does
                        // not count.
                        string pcpCode = medComp.getValue(pcpSID);
                        if (String.Equals(pcpCode, "Yes", StringComparison.InvariantCultureIgnoreCase))
                            pcp = true;

                        string enc = null;
                        bool encRecorded = false;
                        // Seven value sets are checked independently, each with a fresh CPT
                        // lookup. A single visit can therefore add several encounter entries.
                        // These calls pass the nullable medComp.date rather than .Value.
                        enc = Array.Find(CPTCodesFromMedComp(medComp, this.dic), ValueSet.FaceToFaceInteraction.Contains);
                        if (!string.IsNullOrEmpty(enc)) {
                            encounters.Add(CreateEncounter(ValueSet.FaceToFaceInteraction.Text, ValueSet.FaceToFaceInteraction.OID, enc, medComp.date));
                            encRecorded = true;
                        }
                        enc = Array.Find(CPTCodesFromMedComp(medComp, this.dic), ValueSet.OfficeVisit.Contains);
                        if (!string.IsNullOrEmpty(enc)) {
                            encounters.Add(CreateEncounter(ValueSet.OfficeVisit.Text, ValueSet.OfficeVisit.OID, enc, medComp.date));
                            encRecorded = true;
                        }
                        enc = Array.Find(CPTCodesFromMedComp(medComp, this.dic), ValueSet.PreventiveCareServicesIndividualCounseling.Contains);
                        if (!string.IsNullOrEmpty(enc)) {
                            encounters.Add(CreateEncounter(ValueSet.PreventiveCareServicesIndividualCounseling.Text, ValueSet.PreventiveCareServicesIndividualCounseling.OID, enc, medComp.date));
                            encRecorded = true;
                        }
                        enc = Array.Find(CPTCodesFromMedComp(medComp, this.dic), ValueSet.PreventiveCareInitial.Contains);
                        if (!string.IsNullOrEmpty(enc)) {
                            encounters.Add(CreateEncounter(ValueSet.PreventiveCareInitial.Text, ValueSet.PreventiveCareInitial.OID, enc, medComp.date));
                            encRecorded = true;
                        }
                        enc = Array.Find(CPTCodesFromMedComp(medComp, this.dic), ValueSet.PreventiveCareEstablished.Contains);
                        if (!string.IsNullOrEmpty(enc)) {
                            encounters.Add(CreateEncounter(ValueSet.PreventiveCareEstablished.Text, ValueSet.PreventiveCareEstablished.OID, enc, medComp.date));
                            encRecorded = true;
                        }
                        enc = Array.Find(CPTCodesFromMedComp(medComp, this.dic), ValueSet.PreventiveCareServicesGroupCounseling.Contains);
                        if (!string.IsNullOrEmpty(enc)) {
                            encounters.Add(CreateEncounter(ValueSet.PreventiveCareServicesGroupCounseling.Text, ValueSet.PreventiveCareServicesGroupCounseling.OID, enc, medComp.date));
                            encRecorded = true;
                        }
                        enc = Array.Find(CPTCodesFromMedComp(medComp, this.dic), ValueSet.HomeHealthcareServices.Contains);
                        if (!string.IsNullOrEmpty(enc)) {
                            encounters.Add(CreateEncounter(ValueSet.HomeHealthcareServices.Text, ValueSet.HomeHealthcareServices.OID, enc, medComp.date));
                            encRecorded = true;
                        }

                        // BMI and counseling are credited only on visits with at least one
                        // qualifying encounter code.
                        if (encRecorded) {
                            double Num;
                            string bmiStr = medComp.getValue(bmiSID);
                            // A BMI that parses to zero is treated as not recorded. For example,
                            // "0" parses but sets nothing.
                            if (!string.IsNullOrEmpty(bmiStr) && double.TryParse(bmiStr, out Num) && Num != 0) {
                                bmiRecorded = true;
                                PQ bmiNum = ccdWrapper.createPQ(Num.ToString(), "kg/m2");
                                observations.Add(CreateObservationWithResult("Physical Exam, Finding: BMI LOINC Value", "2.16.840.1.113883.3.600.1.681", "39156-5", LOINC, medComp.date.Value, bmiNum));
                            }

                            string couStr = medComp.getValue(couSID);
                            if (String.Equals(couStr, "Yes", StringComparison.InvariantCultureIgnoreCase)) {
                                bmiCounselorRecorded = true;
                                interventions.Add(CreateIntervention("Intervention, Performed: Counseling for Nutrition", "2.16.840.1.113883.3.464.1003.195.12.1003", "61310001", SNOMEDCT, medComp.date.Value));
                            }

                            string exeStr = medComp.getValue(exeSID);
                            if (String.Equals(exeStr, "Yes", StringComparison.InvariantCultureIgnoreCase)) {
                                bmiExerciseRecorded = true;
                                interventions.Add(CreateIntervention("Intervention, Performed: Counseling for Physical Activity", "2.16.840.1.113883.3.464.1003.118.12.1035", "183073003", SNOMEDCT, medComp.date.Value));
                            }
                        }
                    }
                }
                // Only patients with a PCP "Yes" and at least one encounter are counted or
                // documented. The same document and demographics serve all three results.
                if (pcp && encounters.Count > 0) {
                    List<MedComp> copy = ValneVo.getNewList(medComps);
                    ValneVo.Sort(ref copy, MedComp.CompareStartDateTime());
                    POCD_MT000040PatientRole patRole = ccdWrap.createPatientRole(pat, _comp, currentLocation, false, copy, out wrap);
                    string race, ethnicity, gender, payer;
                    ResolveDemographicIds(pat, patRole.patient, out race, out ethnicity, out gender, out payer);
                    List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();
                    entries.AddRange(diagnoses);
                    entries.AddRange(encounters);
                    entries.AddRange(interventions);
                    entries.AddRange(observations);
                    entries.Add(CreatePatientCharacteristicPayer(payer));
                    POCD_MT000040ClinicalDocument doc = this.QRDACat1("155", arg, patRole, entries);
                    dic.Add(pat.acctid, doc);
                    // Each population add is paired with a stratum increment, so the stratum
                    // totals track the same patients as the population lists.
                    results1.InitialPatientPopulation.AddWithDemographics(pat, race, ethnicity, gender, payer); results1.InitialPatientPopulation.Strata[strata] += 1;
                    results2.InitialPatientPopulation.AddWithDemographics(pat, race, ethnicity, gender, payer); results2.InitialPatientPopulation.Strata[strata] += 1;
                    results3.InitialPatientPopulation.AddWithDemographics(pat, race, ethnicity, gender, payer); results3.InitialPatientPopulation.Strata[strata] += 1;
                    // Pregnant patients leave all three numerators but stay in each initial
                    // population.
                    if (pregnant) {
                        results1.Exclusions.AddWithDemographics(pat, race, ethnicity, gender, payer); results1.Exclusions.Strata[strata] += 1;
                        results2.Exclusions.AddWithDemographics(pat, race, ethnicity, gender, payer); results2.Exclusions.Strata[strata] += 1;
                        results3.Exclusions.AddWithDemographics(pat, race, ethnicity, gender, payer); results3.Exclusions.Strata[strata] += 1;
                    } else {
                        if (bmiRecorded) {
                            results1.Numerator.AddWithDemographics(pat, race, ethnicity, gender, payer); results1.Numerator.Strata[strata] += 1;
                        }
                        if (bmiCounselorRecorded) {
                            results2.Numerator.AddWithDemographics(pat, race, ethnicity, gender, payer); results2.Numerator.Strata[strata] += 1;
                        }
                        if (bmiExerciseRecorded) {
                            results3.Numerator.AddWithDemographics(pat, race, ethnicity, gender, payer); results3.Numerator.Strata[strata] += 1;
                        }
                    }
                }
                if (bw.CancellationPending) {
                    return null;
                }
                bw.ReportProgress(j * 100 / pats.Values.Count);
                j++;
            }
            // The same serialized document is stored under the same account id in all three
            // results.
            foreach (KeyValuePair<int, POCD_MT000040ClinicalDocument> keyValuePair in dic) {
                string xml = SerializeQRDA(keyValuePair.Value);
                results1.PatientSummaries[keyValuePair.Key] = xml;
                results2.PatientSummaries[keyValuePair.Key] = xml;
                results3.PatientSummaries[keyValuePair.Key] = xml;
            }
            List<MeasureResult> list2 = new List<MeasureResult>();
            list2.Add(results1);
            list2.Add(results2);
            list2.Add(results3);
            return list2;
        }
        #endregion
            #region CQM131INFLUENZAIMMUNIZATION
        /// <summary>
        /// Every account with a visit in the period enters the population, with no birthday check
        /// after loading. The numerator needs any visit whose immunization field is exactly "Yes"
        /// (ordinal, case-sensitive).
        /// </summary>
        private List<MeasureResult> Influenza(BackgroundWorker bw, CalculateCQMArgument arg) {
            DateTime min = arg.EndDate.AddYears(-50);
            AuditLog_RecordAction.AddWrapper wrap;
            // The third birthday bound is null, and the fourth is 50 years before EndDate.
            List<MedComp> list = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, min), false);
            list = getMedCompList(arg.EmployeeList, list);
            List<int> ids = new List<int>();
            List<bool> flags = new List<bool>();
            int flgSID = arg.MedRecFields["Influenza Immunization"];
            if (ValneVo.NotNullOrEmpty(list)) {
                for (int i = 0; i < list.Count; i++) {
                    MedComp medComp = list[i];
                    bool found = false;
                    for (int j = 0; j < ids.Count; j++) {
                        if (medComp.acctid == ids[j]) {
                            found = true;
                            if (medComp.getValue(flgSID) == "Yes")
                                flags[j] = true;
                        }
                    }
                    if (!found) {
                        ids.Add(medComp.acctid);
                        flags.Add(medComp.getValue(flgSID) == "Yes");
                    }
                    if (bw.CancellationPending) {
                        return null;
                    }
                    // The first phase reports 0 to 79 percent, and the patient phase reports from
                    // 80 onward.
                    bw.ReportProgress(i * 80 / list.Count);
                }
            }
            MeasureResult results = new MeasureResult();
            for (int k = 0; k < ids.Count; k++) {
                Patient patient = getPatient(ids[k], out wrap);
                results.InitialPatientPopulation.Add(patient);
                if (flags[k]) {
                    results.Numerator.Add(patient);
                }
                if (bw.CancellationPending) {
                    return null;
                }
                bw.ReportProgress(80 + k * 20 / ids.Count);
            }
            List<MeasureResult> list2 = new List<MeasureResult>();
            list2.Add(results);
            return list2;
        }
        #endregion
        #region CQM133OPTICNERVEEVALUATION
        /// <summary>
        /// The population is accounts with a glaucoma diagnosis at some visit and at least two
        /// listed visits. The numerator needs any of those visits to record an optic nerve
        /// evaluation containing "YES" in any letter case.
        /// </summary>
        private List<MeasureResult> OpticNerveEvaluation(BackgroundWorker bw, CalculateCQMArgument arg) {
            DateTime max = arg.EndDate.AddYears(-18);
            List<int> ids = new List<int>();
            List<List<MedComp>> allVisits = new List<List<MedComp>>();
            List<bool> glaucomaFlags = new List<bool>();
            int optSID = arg.MedRecFields["Optic Nerve Evaluation"];
            AuditLog_RecordAction.AddWrapper wrap;
            List<MedComp> list = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, max), false);
            list = getMedCompList(arg.EmployeeList, list);
            if (ValneVo.NotNullOrEmpty(list)) {
                for (int i = 0; i < list.Count; i++) {
                    MedComp medComp = list[i];
                    // Diagnosis codes are fetched once per visit, before the account lookup, and
                    // tested with the IsGlaucoma predicate.
                    string[] codes = GetDiagCodes(medComp, true);
                    bool found = false;
                    for (int j = 0; j < ids.Count; j++) {
                        if (medComp.acctid == ids[j]) {
                            found = true;
                            // The glaucoma flag is ORed across visits, so one diagnosed visit
                            // qualifies the account.
                            if (Array.Exists(codes, IsGlaucoma))
                                glaucomaFlags[j] = true;
                            // List.Contains, using MedComp's equality, keeps the same visit from
                            // being listed twice for an account.
                            if (!allVisits[j].Contains(medComp))
                                allVisits[j].Add(medComp);
                        }
                    }
                    if (!found) {
                        ids.Add(medComp.acctid);
                        glaucomaFlags.Add(Array.Exists(codes, IsGlaucoma));
                        List<MedComp> visits = new List<MedComp>();
                        visits.Add(medComp);
                        allVisits.Add(visits);
                    }
                    if (bw.CancellationPending) {
                        return null;
                    }
                    bw.ReportProgress(i * 70 / list.Count);
                }
            }
            MeasureResult ret = new MeasureResult();
            for (int k = 0; k < allVisits.Count; k++) {
                // Count > 1 requires at least two listed visits. Element 0 is the visit that
                // created the row, so its acctid equals ids[k].
                if (glaucomaFlags[k] && allVisits[k].Count > 1) {
                    Patient patient = getPatient(allVisits[k][0].acctid, out wrap);
                    ret.InitialPatientPopulation.Add(patient);
                    for (int l = 0; l < allVisits[k].Count; l++) {
                        string opt = allVisits[k][l].getValue(optSID);
                        // ToUpper makes the test case-insensitive, so "yes" and "Yes" both match.
                        // The break keeps the patient from entering the numerator more than once.
                        if (opt != null && opt.ToUpper().Contains("YES")) {
                            ret.Numerator.Add(patient);
                            break;
                        }
                    }
                }
                if (bw.CancellationPending) {
                    return null;
                }
                // ids and allVisits grow together, so ids.Count equals allVisits.Count here.
                bw.ReportProgress(70 + k * 30 / ids.Count);
            }
            List<MeasureResult> list2 = new List<MeasureResult>();
            list2.Add(ret);
            return list2;
        }
        #endregion
    }
}
