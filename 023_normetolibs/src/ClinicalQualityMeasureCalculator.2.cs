using System;
using System.Collections.Generic;
using System.ComponentModel;
using normeto.opti.utilities;
using CCD_SDTC;

namespace normeto.libs
{
    public partial class ClinicalQualityMeasureCalculator
    {
        #region Measure - Tobacco Use

        /// <summary>
        /// Produces one MeasureResult. A patient enters the initial population when any visit
        /// records a tobacco-user status and the patient has at least two encounter entries. The
        /// patient also enters the numerator when there is a cessation counseling intervention or
        /// an active cessation medication.
        /// </summary>
        private List<MeasureResult> TobaccoUse2(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // Documents are kept per account id and serialized only after every patient has been
            // classified.
            Dictionary<int, POCD_MT000040ClinicalDocument> QRDAList = new Dictionary<int, POCD_MT000040ClinicalDocument>();
            // Keyed by account id, so a patient with many visits is loaded by getPatient only
            // once.
            Dictionary<int, Patient> patientList = new Dictionary<int, Patient>();

            // Column indexes of the configured fields, later read from each visit through
            // mc.getValue.
            int i_smoke_status = arg.MedRecFields["Smoking Status"];
            int i_discussed_cessation = arg.MedRecFields["Discussed Cessation"];
            AuditLog_RecordAction.AddWrapper ar = null;

            #region Patient and Encounter Load

            // Visits between StartDate and EndDate, with StartDate minus 18 years passed as the
            // birthday bound; getMedCompList then keeps only records for arg.EmployeeList.
            List<MedComp> mL = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, arg.StartDate.AddYears(-18)), false);
            mL = getMedCompList(arg.EmployeeList, mL);

            if (ValneVo.NotNullOrEmpty(mL))
            {
                for (int i = 0; i < mL.Count; i++)
                {
                    MedComp mc = mL[i];

                    if (!patientList.ContainsKey(mc.acctid))
                    {
                        patientList.Add(mc.acctid, getPatient(mc.acctid, out ar));
                    }
                }
            }

            #endregion

            MeasureResult mr = new MeasureResult();
            int count = 0;

            foreach (Patient p in patientList.Values)
            {
                // The filter carries only the account id, so matching with CompareAcctid collects
                // every visit of this patient from mL.
                MedComp filter = new MedComp(p.acctid, null, 0, null);
                List<MedComp> pmL = ValneVo.SearchList_GetAllMatching<MedComp>(filter, mL, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()));

                bool hasSmokingRecord = false;
                List<POCD_MT000040Entry> patChars = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> encounters = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> intervention = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> medications = new List<POCD_MT000040Entry>();

                if (ValneVo.NotNullOrEmpty(pmL))
                {
                    // Walks the patient's visits from the last index to the first, so the first
                    // smoker visit met here is the highest-index one.
                    for (int i = pmL.Count - 1; i >= 0; i--)
                    {
                        MedComp mc = pmL[i];

                        // CreateEncounter may return null; such a visit does not count toward the
                        // two-encounter requirement.
                        POCD_MT000040Entry enc = CreateEncounter(mc);
                        if (enc != null)
                        {
                            encounters.Add(enc);
                        }

                        //Get Smoking status
                        string val = mc.getValue(i_smoke_status);
                        // The raw field text is mapped to a code through the smoking-status list
                        // before the value-set lookup.
                        val = SelectableItem.getCode(SelectableItem.getSmokingStatusArr(), val);

                        //Check if smoker
                        if (ValueSet.TobaccoUser.Contains(val))
                        {
                            hasSmokingRecord = true;

                            // Only one tobacco-user characteristic is kept per patient, taken from
                            // the first matching visit in the backward walk.
                            if (patChars.Count == 0)
                            {
                               	patChars.Add(CreatePatientCharacteristic(ValueSet.TobaccoUser.Text, ValueSet.TobaccoUser.OID, val, SNOMEDCT, mc.date.Value));
                            }
                        }

                        //Check for cessation counseling
                        string discussedCessation = mc.getValue(i_discussed_cessation);
                        // Exact, case-sensitive match on "Yes"; each such visit adds its own
                        // counseling intervention.
                        if (discussedCessation == "Yes")
                        {
                            intervention.Add(CreateIntervention("Intervention, Performed: Tobacco Use Cessation Counseling", 
                                "2.16.840.1.113883.3.526.3.509", "225323000", SNOMEDCT, mc.date.Value));
                        }
                    }
                }

                if (hasSmokingRecord)
                {
                    // Medication orders are queried only for patients already flagged as tobacco
                    // users.
                    List<orderWrapper> ows = orderWrapper.retrieveMedicationsFromDatabase(p.acctid, out ar);
                    for (int i = 0; i < ows.Count; i++)
                    {
                        // Orders whose item is not a MedicationOrder, or that have no drug, are
                        // skipped.
                        MedicationOrder med = ows[i].Order.Item as MedicationOrder;
                        if ((med != null) && (med.Drug != null))
                        {
                            string rxcode = med.Drug.RxCode;
                            string status = ows[i].Order.Status;
                            if (ValueSet.TobaccoCessation.Contains(rxcode))
                            {
                                // Only these two statuses are rejected; any other status,
                                // including null, keeps the order.
                                if (!(string.Equals(status, "Prior History")) && !(string.Equals(status, "No Longer Active")))
                                {
                                    medications.Add(CreateMedicationOrder(ValueSet.TobaccoCessation.Text, ValueSet.TobaccoCessation.OID, med.Drug.RxCode,
                                        "2.16.840.1.113883.6.88", ows[i].Order.Date));
                                }
                            }
                        }
                    }
                }

                //Add results to Initial Patient Population, Numerator, Patient Summaries 
                if (hasSmokingRecord && (encounters.Count >= 2))
                {
                    // Sorts a copy so that pmL keeps its original order.
                    List<MedComp> med_comps = ValneVo.getNewList(pmL);
                    ValneVo.Sort(ref med_comps, MedComp.CompareStartDateTime(), true);

                    POCD_MT000040PatientRole role = ccdWrap.createPatientRole(p, _comp, currentLocation, false, med_comps, out ar);

                    //Resolve demographic identifiers
                    string gender_id, ethnicity_id, race_id, payer_id;
                    ResolveDemographicIds(p, role.patient, out gender_id, out ethnicity_id, out race_id, out payer_id);

                    // Entries go in this order: encounters, characteristics, medications,
                    // interventions, then the payer characteristic.
                    List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();
                    entries.AddRange(encounters);
                    entries.AddRange(patChars);
                    entries.AddRange(medications);
                    entries.AddRange(intervention);

                    entries.Add(CreatePatientCharacteristicPayer(payer_id));

                    POCD_MT000040ClinicalDocument qrda = QRDACat1("138", arg, role, entries);

                    // patientList keys are unique, so each account is added here at most once.
                    QRDAList.Add(p.acctid, qrda);

                    mr.InitialPatientPopulation.AddWithDemographics(p, gender_id, ethnicity_id, race_id, payer_id);

                    // The numerator is always a subset of the initial population, because this
                    // check sits inside the population branch.
                    if (hasSmokingRecord && ((medications.Count > 0) || (intervention.Count > 0)))
                    {
                        mr.Numerator.AddWithDemographics(p, gender_id, ethnicity_id, race_id, payer_id);
                    }
                }

                // Cancelling discards all partial results; callers receive null instead of a list.
                if (bw.CancellationPending) { return null; }
                // Progress is computed before the increment. For example, with 4 patients it
                // reports 0, 25, 50 and 75.
                bw.ReportProgress((100 * count) / patientList.Values.Count);
                count++;
            }

            // Each stored document is serialized into the summaries under the patient's account
            // id.
            foreach (KeyValuePair<int, POCD_MT000040ClinicalDocument> p in QRDAList)
            {
                mr.PatientSummaries[p.Key] = SerializeQRDA(p.Value);
            }

            List<MeasureResult> mrs = new List<MeasureResult>();
            mrs.Add(mr);

            return mrs;
        }

        #endregion

        #region Measure - Weight Screening

        /// <summary>
        /// Produces two results. The first covers visits in the reporting period, loaded with
        /// EndDate minus 65 years as the birthday bound. The second covers patients whose birthdays
        /// fall between EndDate minus 65 and minus 18 years, including a six-month lookback.
        /// Per-patient state lives in parallel lists indexed like pL.
        /// </summary>
        private List<MeasureResult> AdultWeight(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // Denominator
            List<int> pL = new List<int>();
            // Entry i of every list belongs to account pL[i], so each new patient must append
            // exactly one value to each list.
            List<bool> hasBMI = new List<bool>();
            List<bool> hasBMIFollow = new List<bool>();
            List<bool> BMIConfirmed = new List<bool>();
            List<bool> isTerminal = new List<bool>();
            List<bool> pregnantAny = new List<bool>();

            //MedComp Search List
            int i_bmi_val = arg.MedRecFields["BMI"];
            int i_bmi_follow = arg.MedRecFields["BMI Follow Up"];
            // A zero index is treated below as "field not configured", and the terminal-illness
            // check is then skipped.
            int i_terminal = arg.MedRecFields["Terminal Illness (optional)"];
            AuditLog_RecordAction.AddWrapper ar = null;

            List<MedComp> mL = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, arg.EndDate.AddYears(-65)), false);

            mL = getMedCompList(arg.EmployeeList, mL);
            if (ValneVo.NotNullOrEmpty(mL))
            {
                for (int i = 0; i < mL.Count; i++)
                {
                    MedComp mc = mL[i];

                    bool fa = false;
                    string bmi_follow = mc.getValue(i_bmi_follow);
                    string bmi_val = mc.getValue(i_bmi_val);

                    // Linear scan for an existing slot for this account. Flags are only ever set
                    // to true, so any single visit is enough to raise them.
                    for (int j = 0; j < pL.Count; j++)
                    {
                        if (pL[j] == mc.acctid)
                        {
                            fa = true;

                            if ((bmi_follow == "Yes") && (mc.date >= mc.date.Value.AddMonths(-6))) { BMIConfirmed[j] = true; }
                            if (((bmi_val != null) && (mc.date >= mc.date.Value.AddMonths(-6))))
                            {
                                hasBMI[j] = true;
                                int val;
                                if (!int.TryParse(bmi_val, out val)) { val = 0; }
                                // For this group, a BMI of 30 or more or below 22 marks the
                                // patient as needing a follow-up.
                                if ((val >= 30) || (val < 22)) hasBMIFollow[j] = true;
                            }

                            if (IsPregnant(mc)) pregnantAny[j] = true;
                            if ((i_terminal != 0) && (mc.getValue(i_terminal) == "Yes")) isTerminal[j] = true;
                        }
                    }

                    // First visit of this account: opens a new slot with this visit's values in
                    // every parallel list.
                    if (!fa)
                    {
                        pL.Add(mc.acctid);

                        BMIConfirmed.Add((bmi_follow == "Yes") && (mc.date >= mc.date.Value.AddMonths(-6)));

                        pregnantAny.Add(IsPregnant(mc));

                        isTerminal.Add((i_terminal != 0) && (mc.getValue(i_terminal) == "Yes"));

                        if ((bmi_val != null) && (mc.date >= mc.date.Value.AddMonths(-6)))
                        {
                            hasBMI.Add(true);
                            decimal val;
                            if (!decimal.TryParse(bmi_val, out val)) { val = 0; }
                            // For example, 31.2 gives true (needs follow-up) and 25 gives false.
                            hasBMIFollow.Add((val < 22) || (val >= 30));
                        }
                        else
                        {
                            hasBMI.Add(false);
                            hasBMIFollow.Add(false);
                        }
                    }

                    if (bw.CancellationPending) { return null; }
                    // The first group fills the 0–29 part of the progress range.
                    bw.ReportProgress((30 * i) / mL.Count);
                }
            }

            MeasureResult mr = new MeasureResult("(>=65 yo)");
            for (int i = 0; i < pL.Count; i++)
            {
                Patient p = getPatient(pL[i], out ar);
                mr.InitialPatientPopulation.Add(p);
                // Exclusion takes precedence, so a pregnant or terminal patient never reaches the
                // numerator. Otherwise the patient needs a BMI, and either no out-of-range value
                // or a "Yes" follow-up on some visit.
                if (pregnantAny[i] || isTerminal[i])
                {
                    mr.Exclusions.Add(p);
                }
                else if (hasBMI[i] && ((!hasBMIFollow[i]) || BMIConfirmed[i]))
                {
                    mr.Numerator.Add(p);
                }


                if (bw.CancellationPending) { return null; }
            }


            // Fresh lists for the second group. hasMC additionally records whether any visit lies
            // inside the reporting period itself.
            pL = new List<int>();
            hasBMI = new List<bool>();
            hasBMIFollow = new List<bool>();
            BMIConfirmed = new List<bool>();
            isTerminal = new List<bool>();
            pregnantAny = new List<bool>();
            List<bool> hasMC = new List<bool>();


            // Starts six months before StartDate as a lookback, with birthday bounds of EndDate
            // minus 65 years and EndDate minus 18 years.
            mL = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(arg.StartDate.AddMonths(-6), arg.EndDate, arg.EndDate.AddYears(-65), arg.EndDate.AddYears(-18)), false);

            mL = getMedCompList(arg.EmployeeList, mL);
            if (ValneVo.NotNullOrEmpty(mL))
            {
                for (int i = 0; i < mL.Count; i++)
                {
                    MedComp mc = mL[i];

                    bool fa = false;
                    string bmi_follow = mc.getValue(i_bmi_follow);
                    string bmi_val = mc.getValue(i_bmi_val);

                    for (int j = 0; j < pL.Count; j++)
                    {
                        if (pL[j] == mc.acctid)
                        {
                            fa = true;

                            // Lookback visits still feed the BMI flags, but only a visit on or
                            // after StartDate sets hasMC.
                            if (mc.date.Value >= arg.StartDate) hasMC[j] = true;
                            if ((bmi_follow == "Yes") && (mc.date >= mc.date.Value.AddMonths(-6))) { BMIConfirmed[j] = true; }
                            if (((bmi_val != null) && (mc.date >= mc.date.Value.AddMonths(-6))))
                            {
                                hasBMI[j] = true;
                                decimal val = 0;
                                decimal.TryParse(bmi_val, out val);
                                // For this group, a BMI of 25 or more or below 18 marks the
                                // patient as needing a follow-up.
                                if ((val >= 25) || (val < 18)) hasBMIFollow[j] = true;
                            }
                            if (IsPregnant(mc)) pregnantAny[j] = true;
                            if ((i_terminal != 0) && (mc.getValue(i_terminal) == "Yes")) isTerminal[j] = true;

                            // Stops scanning once the patient's slot is found.
                            break;
                        }
                    }

                    if (!fa)
                    {
                        pL.Add(mc.acctid);

                        hasMC.Add(mc.date.Value >= arg.StartDate);

                        BMIConfirmed.Add((bmi_follow == "Yes") && (mc.date >= mc.date.Value.AddMonths(-6)));

                        pregnantAny.Add(IsPregnant(mc));

                        isTerminal.Add((i_terminal != 0) && (mc.getValue(i_terminal) == "Yes"));

                        if ((bmi_val != null) && (mc.date >= mc.date.Value.AddMonths(-6)))
                        {
                            hasBMI.Add(true);
                            int BMI_rounded = 0;
                            try
                            {
                                // Convert.ToInt32 on a decimal rounds half to even: 24.5 gives 24
                                // (not flagged) and 24.6 gives 25 (flagged). Unparseable text
                                // throws, falls back to 0 and is flagged.
                                BMI_rounded = Convert.ToInt32(Convert.ToDecimal(bmi_val));
                            }
                            catch (Exception) { BMI_rounded = 0; }
                            hasBMIFollow.Add((BMI_rounded >= 25) || (BMI_rounded < 18));
                        }
                        else
                        {
                            hasBMI.Add(false);
                            hasBMIFollow.Add(false);
                        }
                    }

                    if (bw.CancellationPending) { return null; }
                    // The second group fills the 30–99 part of the progress range.
                    bw.ReportProgress(30 + ((70 * i) / mL.Count));
                }
            }

            MeasureResult mr2 = new MeasureResult("(18-64 yo)");
            for (int i = 0; i < pL.Count; i++)
            {
                // Patients seen only during the lookback never enter the denominator.
                if (hasMC[i])
                {
                    Patient p = getPatient(pL[i], out ar);

                    mr2.Denominator.Add(p);

                    // A pregnant or terminal patient fails this test, so the exclusion branch only
                    // ever receives patients left out of the numerator.
                    if (hasBMI[i] && ((!hasBMIFollow[i]) || ((hasBMIFollow[i]) && BMIConfirmed[i])) && (!pregnantAny[i]) && (!isTerminal[i]))
                    {
                        mr2.Numerator.Add(p);
                    }
                    else if (pregnantAny[i] || isTerminal[i]) mr2.Exclusions.Add(p);
                }
            }

            // The 65-and-over result comes first, then the 18–64 result.
            List<MeasureResult> mrs = new List<MeasureResult>();
            mrs.Add(mr);
            mrs.Add(mr2);

            return mrs;
        }

        /// <summary>
        /// Single-pass BMI measure that builds QRDA documents. The patient's age at StartDate picks
        /// the 65+ or 18-64 result. Only visits with a qualifying encounter code contribute BMI
        /// values and follow-ups, and pregnancy diagnoses send the patient to exclusions.
        /// </summary>
        private List<MeasureResult> AdultWeight2(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            //Dictionary of Patients meeting requirements, with their QRDAs
            Dictionary<int, POCD_MT000040ClinicalDocument> QRDAList = new Dictionary<int, POCD_MT000040ClinicalDocument>();
            Dictionary<int, Patient> patientList = new Dictionary<int, Patient>();

            //MedComp Search List
            int i_bmi_val = arg.MedRecFields["BMI"];
            int i_bmi_follow = arg.MedRecFields["BMI Follow Up"];
            AuditLog_RecordAction.AddWrapper ar = null;

            //Measurement start date (-6 months)
            DateTime st = arg.StartDate.AddMonths(-6);
            DateTime ed = arg.EndDate;

            #region Patient and Encounter Load

            // Includes visits from the six-month lookback, with StartDate minus 18 years as the
            // birthday bound.
            List<MedComp> mL = NORMETOArray.ToList<MedComp>(_admin.getMedCompWherePatBday(st, ed, null, arg.StartDate.AddYears(-18)), false);
            mL = getMedCompList(arg.EmployeeList, mL);

            MeasureResult mr = new MeasureResult("65+");
            MeasureResult mr2 = new MeasureResult("18-64");

            if (ValneVo.NotNullOrEmpty(mL))
            {
                for (int i = 0; i < mL.Count; i++)
                {
                    MedComp mc = mL[i];

                    // Only accounts with a visit on or after StartDate become patients, but their
                    // earlier lookback visits remain in mL and are still used below.
                    if ((!patientList.ContainsKey(mc.acctid)) && (mc.date.Value >= arg.StartDate))
                    {
                        patientList.Add(mc.acctid, getPatient(mc.acctid, out ar));
                    }
                }
            }

            #endregion

            int count = 0;

            foreach (Patient p in patientList.Values)
            {
                MedComp filter = new MedComp(p.acctid, null, 0, null);
                List<MedComp> pmL = ValneVo.SearchList_GetAllMatching<MedComp>(filter, mL, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()));

                // Age is measured at StartDate: a patient turning 65 on StartDate or earlier goes
                // to mr, anyone younger to mr2.
                int patFinalAge = NORMETOAdmin.getAge(p.birthday, arg.StartDate);
                MeasureResult cmr = (patFinalAge >= 65) ? mr : mr2;

                //Parameters to determine patient conditions from QRDA
                bool bmiConfirmed = false; //Follow up observed and BMI in right range
                // In this method the flag is set only by a pregnancy diagnosis.
                bool preg_terminal = false;
                // Stays null until a visit with a qualifying encounter has a parseable BMI.
                double? final_bmi_val = null;

                //Patient panel
                List<POCD_MT000040Entry> patConditions = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> encounter = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> intervention = new List<POCD_MT000040Entry>();
                List<POCD_MT000040Entry> observation = new List<POCD_MT000040Entry>();

                if (ValneVo.NotNullOrEmpty(pmL))
                {
                    // The walk runs backward, so final_bmi_val ends up holding the value from the
                    // lowest-index qualifying visit in pmL.
                    for (int i = pmL.Count - 1; i >= 0; i--)
                    {
                        MedComp mc = pmL[i];

                        //Diagnostic filter
                        string[] diagCodes = GetDiagCodes(mc, true);

                        //Filter for pregnancy (exclusion)
                        string pregnantFound = Array.Find(diagCodes, ValueSet.PregnancyDx.Contains);
                        if (!string.IsNullOrEmpty(pregnantFound))
                        {
                            // Codes beginning with "O" are tagged as ICD-10-CM; all other codes
                            // are tagged as ICD-9-CM.
                            string codeSystem = ICD9CM;
                            if (pregnantFound.StartsWith("O")) codeSystem = ICD10CM;

                            patConditions.Add(CreateDiagnosis(ValueSet.PregnancyDx.Text, ValueSet.PregnancyDx.OID,
                                pregnantFound, codeSystem, mc.date.Value));

                            preg_terminal = true;
                        }

                        //Filter CPT for encounter
                        string[] CPTs = CPTCodesFromMedComp(mc, dic);
                        // Array.Find returns the first CPT code in the value set, or null. Without
                        // one, this visit's BMI and follow-up are ignored.
                        string reqEncounter = Array.Find(CPTs, ValueSet.BMIEncounter.Contains);
                        if (!string.IsNullOrEmpty(reqEncounter))
                        {
                            //Create encounter
                            encounter.Add(CreateEncounter(ValueSet.BMIEncounter.Text, ValueSet.BMIEncounter.OID, reqEncounter, mc.date.Value));

                            //Aggregate Body mass Index
                            double pat_age_bmi_val;
                            if (!string.IsNullOrEmpty(mc.getValue(i_bmi_val)) &&
                                double.TryParse(mc.getValue(i_bmi_val), out pat_age_bmi_val))
                            {
                                final_bmi_val = pat_age_bmi_val;

                                PQ pq = ccdWrapper.createPQ(pat_age_bmi_val.ToString(), "kg/m2");
                                observation.Add(CreateObservationWithResult("Physical Exam, Finding: BMI LOINC Value",
                                    "2.16.840.1.113883.3.600.1.681", "39156-5", LOINC, mc.date.Value, pq));

                                // Low range is below 23 at age 65 or more, and below 18.5 at any
                                // age. High range is 25 or more under 65, and 30 or more at any
                                // age. For example, age 70 with BMI 22 is low, age 40 with BMI 26
                                // is high, and age 70 with BMI 27 is neither.
                                string preFollowUp = mc.getValue(i_bmi_follow);

                                //Apply correct BMI ranges
                                //Follow-up requirements for patient equal or greater than 65 yo
                                if (((patFinalAge >= 65) && (pat_age_bmi_val < 23)) ||
                                    (pat_age_bmi_val < 18.5))
                                {
                                    if (string.Equals(preFollowUp, "Yes", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // Once any visit confirms a follow-up, the flag stays set
                                        // for the patient.
                                        bmiConfirmed = true;
                                        intervention.Add(CreateIntervention("Intervention, Order: Below Normal Follow-up",
                                            "2.16.840.1.113883.3.600.1.1528", "424753004", SNOMEDCT, mc.date.Value));
                                    }
                                }
                                else if (((patFinalAge < 65) && (pat_age_bmi_val >= 25)) ||
                                    pat_age_bmi_val >= 30)
                                {
                                    if (string.Equals(preFollowUp, "Yes", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        bmiConfirmed = true;
                                        intervention.Add(CreateIntervention("Intervention, Order: Above Normal Follow-up",
                                            "2.16.840.1.113883.3.600.1.1525", "424753004", SNOMEDCT, mc.date.Value));
                                    }
                                }
                            }
                        }
                    }
                }

                // Only patients with at least one qualifying encounter get a document and enter
                // the initial population.
                if (encounter.Count > 0)
                {
                    List<MedComp> med_comps = ValneVo.getNewList(pmL);
                    ValneVo.Sort(ref med_comps, MedComp.CompareStartDateTime(), true);

                    POCD_MT000040PatientRole role = ccdWrap.createPatientRole(p, _comp, currentLocation, false, med_comps, out ar);

                    string gender_id, ethnicity_id, race_id, payer_id;
                    ResolveDemographicIds(p, role.patient, out gender_id, out ethnicity_id, out race_id, out payer_id);

                    List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();
                    entries.AddRange(patConditions);
                    entries.AddRange(encounter);
                    entries.AddRange(intervention);
                    entries.AddRange(observation);

                    entries.Add(CreatePatientCharacteristicPayer(payer_id));

                    POCD_MT000040ClinicalDocument qrda = QRDACat1("69", arg, role, entries);

                    QRDAList.Add(p.acctid, qrda);
               
                    cmr.InitialPatientPopulation.AddWithDemographics(p, gender_id, ethnicity_id, race_id, payer_id);

                    // A pregnancy diagnosis puts the patient in exclusions and keeps them out of
                    // the numerator.
                    if (preg_terminal)
                    {
                        cmr.Exclusions.AddWithDemographics(p, gender_id, ethnicity_id, race_id, payer_id);
                    }
                    else if (final_bmi_val.HasValue)
                    {
                        // Numerator when the final BMI lies in [18.5, 25) or a follow-up was
                        // confirmed. For example, 24.9 qualifies, while 25 without a follow-up
                        // does not. A patient with no parsed BMI stays only in the initial
                        // population.
                        if ((final_bmi_val.Value >= 18.5 && final_bmi_val.Value < 25) || bmiConfirmed)
                        {
                            cmr.Numerator.AddWithDemographics(p, gender_id, ethnicity_id, race_id, payer_id);
                        }
                    }
                }

                if (bw.CancellationPending) { return null; }
                // Progress runs from 0 up to just under 100, computed before the increment.
                bw.ReportProgress((100 * count) / patientList.Values.Count);
                count++;
            }

            foreach (KeyValuePair<int, POCD_MT000040ClinicalDocument> p in QRDAList)
            {
                // Serialized once, and the same string is stored in both results, so each result's
                // summaries include patients from both age groups.
                string qrda = SerializeQRDA(p.Value);
                mr.PatientSummaries[p.Key] = qrda;
                mr2.PatientSummaries[p.Key] = qrda;
            }

            List<MeasureResult> mrs = new List<MeasureResult>();
            mrs.Add(mr);
            mrs.Add(mr2);

            return mrs;
        }
        #endregion
    }
}
