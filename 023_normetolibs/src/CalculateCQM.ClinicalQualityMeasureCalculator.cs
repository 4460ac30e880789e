/*
 * Computes clinical quality measure results for a chosen set of measures over a reporting period,
 * run from a BackgroundWorker that receives progress and can request cancellation. Calculate
 * stores the run's settings on the instance and calls each selected measure's own Calculate. For
 * Stage 2 and MIPS, it first groups billing transactions by account into the shared dic field,
 * which the per-record CPT lookups in Hypertension2 read, and it ends by building a QRDA Category
 * III summary. The measure methods load encounter records, narrow them to the selected providers
 * through getMedCompList, tally flags for each patient and fill MeasureResult populations. Each
 * measure method returns null when cancelled.
 */
using normeto.opti.utilities;
using System.ComponentModel;
using System.Collections.Generic;
using System;

namespace normeto.libs
{
    using _String = normeto.opti.utilities.NORMETOString;

    public partial class ClinicalQualityMeasureCalculator
    {
        /// <summary>
        /// Stage 1 treats every selected measure as a Stage 1 type. Stage 2 and MIPS run only Stage
        /// 2 types and also produce _summary. Any other stage computes nothing and leaves _summary
        /// empty. Every measure id must be a key in _cqms. A cancel stops before the next measure
        /// and leaves the Results of earlier measures in place.
        /// </summary>
        public void Calculate(List<string> measureIds, Employee mainEmp, List<Employee> empList, string npi, string tin, ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType, DateTime startDate, DateTime endDate, BackgroundWorker bw)
        {
            // Cleared first so that a Stage 1 run, or a run in another stage, never keeps the
            // summary from an earlier run.
            this._summary = String.Empty;
            this._selectedMeasures = measureIds;
            this.mainEmp = mainEmp;
            this.empList = empList;
            this.npi = npi;
            this.tin = tin;
            this.mipsSubmissionType = mipsSubmissionType;
            this._startDate = startDate;
            this._endDate = endDate;
            AuditLog_RecordAction.AddWrapper trans_addw = null;

            // Keeps only the digits, then drops the value unless exactly nine remain. For example,
            // "12-3456789" becomes "123456789", and "12345" becomes null.
            this.tin = _String.getNumericStr(this.tin);
            if (!(_String.getLength(this.tin) == 9)) this.tin = null;

            // The same rule applies to the NPI, which needs exactly ten digits.
            this.npi = _String.getNumericStr(this.npi);
            if (!(_String.getLength(this.npi) == 10)) this.npi = null;

            if (_stage == Standard.Stage1)
            {
                for (int i = 0; i < measureIds.Count; i++)
                {
                    // Checked before each measure, so a measure that is already running must
                    // handle cancellation itself.
                    if (bw.CancellationPending)
                    {
                        // Cancel the asynchronous operation.
                        break;
                    }

                    // This is a direct cast, so a selected id that maps to a measure of another
                    // type throws InvalidCastException here.
                    ClinicalQualityMeasureStage1 cqm = (ClinicalQualityMeasureStage1)this._cqms[measureIds[i]];
                    // Progress value 0 with the title tells the worker's listener which measure is
                    // running.
                    bw.ReportProgress(0, cqm.Title);
                    CalculateCQMArgument args = new CalculateCQMArgument(_stage, cqm.MedRecFields, mainEmp, empList, npi, tin, startDate, endDate);
                    // Results are stored on the measure object in _cqms, which is where callers
                    // read them afterwards.
                    cqm.Results = cqm.Calculate(bw, args);
                }
            }
            else if (_stage == Standard.Stage2 || _stage == Standard.MIPS)
            {
                // Rebuilt on every Stage 2 or MIPS run, so CPT lookups only see transactions from
                // this period.
                dic = new Dictionary<int, dateCPTs>();

                bw.ReportProgress(0, "Gathering Data...");
                // Loads the billing transactions between the start and end dates; trans_addw
                // receives the audit wrapper.
                Trans[] tArray = NORMETOAdmin.Admin.getTrans(startDate, endDate, out trans_addw);
                for (int i = 0; i < tArray.Length; i++)
                {
                    // Reports on every 400th transaction. With 1000 transactions, i = 400 gives
                    // 400*100/1000 = 40 and the text "40%". Integer division keeps the value
                    // between 0 and 99.
                    if (i % 400 == 0) bw.ReportProgress(i * 100 / tArray.Length, (i * 100 / tArray.Length).ToString() + "%");

                    string cpt = tArray[i].get_HCFACPT();
                    // A transaction with no CPT but with an invoice date is skipped; the others
                    // are filed under their invoice date.
                    if (String.IsNullOrEmpty(cpt) && tArray[i].invoicedt.HasValue)
                    {
                        continue;
                    }
                    // Each account id gets one dateCPTs bucket, created the first time the account
                    // is seen.
                    if (!dic.ContainsKey(tArray[i].acctid)) dic.Add(tArray[i].acctid, new dateCPTs());
                    dic[tArray[i].acctid].add(tArray[i].invoicedt.Value, cpt);
                }

                for (int i = 0; i < measureIds.Count; i++)
                {
                    if (bw.CancellationPending)
                    {
                        // Cancel the asynchronous operation.
                        break;
                    }
                    // Uses a type test rather than a cast, so selected measures of other types are
                    // skipped in these stages.
                    if (this._cqms[measureIds[i]] is ClinicalQualityMeasureStage2)
                    {
                        ClinicalQualityMeasureStage2 cqm = (ClinicalQualityMeasureStage2)(this._cqms[measureIds[i]]);
                        bw.ReportProgress(0, cqm.Title);
                        CalculateCQMArgument args = new CalculateCQMArgument(_stage, cqm.MedRecFields, mainEmp, empList, npi, tin, startDate, endDate);
                        cqm.Results = cqm.Calculate(bw, args);
                    }
                }

                // The summary is still built after a cancel break, and it covers whatever Results
                // the measures hold.
                bw.ReportProgress(80, "Creating Summary");
                _summary = QRDACat3(_stage);
            }
        }
        
        /// <summary>
        /// Collects diagnosis codes from a record's XML, using only the fields in _diagFields whose
        /// link_row is 0, in array order. Each field's code is stored under its fid, and its status
        /// under the fid followed by "s". With activeOnly set, a code is dropped only when a status
        /// exists and is not exactly "Active"; a missing status counts as active. Empty codes are
        /// never returned.
        /// </summary>
        private string[] GetDiagCodes(MedComp mc, bool activeOnly)
        {
            string strXML = mc.xml;
            List<string> strList = new List<string>();
            for (int j = 0; j < _diagFields.Length; j++)
            {
                if (_diagFields[j].link_row == 0)
                {
                    string value = CNIcomponent.getStrFromXML(strXML, _diagFields[j].fid.ToString());
                    if (string.IsNullOrEmpty(value)) continue;
                    string status = CNIcomponent.getStrFromXML(strXML, _diagFields[j].fid.ToString() + "s");
                    if (status != null && status != "Active" && activeOnly) continue;
                    strList.Add(value);
                }
            }
            return strList.ToArray();
        }

        /// <summary>
        /// Searches _insurances in order and returns the ToString text of the first match. An id of
        /// 0, or an id with no match, returns an empty string.
        /// </summary>
        private string GetInsuranceName(int insid)
        {
            if (insid != 0)
            {
                for (int k = 0; k < this._insurances.Length; k++)
                {
                    if (insid == this._insurances[k].insid)
                    {
                        return this._insurances[k].ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Narrows records to those of the listed employees and returns them in account and
        /// start-time order, which the per-account searches in the measures work over. When no
        /// employees are given, every record is kept, taken through getNewList and sorted the same
        /// way.
        /// </summary>
        public static List<MedComp> getMedCompList(List<Employee> empList, List<MedComp> mcList)
        {
            List<MedComp> listRes = null;
            if (!empList.NotNullOrEmpty())
            {
                listRes = mcList.getNewList();
                ValneVo.Sort(ref listRes, MedComp.CompareAcctidAndStartDateTime());
                return listRes;
            }

            //sort the medcomps by empid
            ValneVo.Sort(ref mcList, MedComp.CompareEmpidAndStartDateTime());
            // Each employee's records are found by empid in the list sorted by empid just above,
            // then merged into listRes so that it stays in account and start-time order.
            foreach (Employee emp in empList)
            {
                // This search key holds only the employee id.
                MedComp medCompTemp = new MedComp(0, null, emp.empid);

                //search for the employee's medcomps
                List<MedComp> listTemp = ValneVo.SearchList_GetAllMatching(medCompTemp, mcList, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareEmpid()));

                //add the found to the end of the sorted list and sort to get final list;
                ValneVo.InsertListIntoSortedList(ref listRes, listTemp, MedComp.CompareAcctidAndStartDateTime(), true);
            }

            return listRes;
        }

        /// <summary>
        /// Counts each patient's records in the period and flags whether any record documents
        /// hypertension and whether any records a blood pressure. Patients with two or more records
        /// and the hypertension flag form the initial population. Those who also have a blood
        /// pressure form the numerator. Returns a single "BP Recorded" result, or null on cancel.
        /// </summary>
        private List<MeasureResult> Hypertension(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // Eighteen years before the period end, passed as the birthday bound of the record
            // query.
            DateTime dt = arg.EndDate.AddYears(-18);
            // These four lists are parallel: index j in each one refers to the account at
            // acctids[j].
            List<int> acctids = new List<int>();
            List<int> recordCounts = new List<int>(); //used to ensure there are at least 2 blood pressure exams
            List<bool> bColl = new List<bool>();
            List<bool> bBP = new List<bool>();
            int htFid = arg.MedRecFields["Hypertension"];
            int bpFid = arg.MedRecFields["Blood Pressure"];
            AuditLog_RecordAction.AddWrapper trans_addw = null;

            //Consider encounter-diagnostic data from the EHR
            List<MedComp> mcs = _admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, dt).ToList(false);
            mcs = getMedCompList(arg.EmployeeList, mcs);

            MeasureResult resInitial;
            if (mcs.NotNullOrEmpty())
            {
                for (int i = 0; i < mcs.Count; i++)
                {
                    MedComp mc = mcs[i];
                    bool bFound = false;
                    string bHt = mc.getValue(htFid);
                    string bp = mc.getValue(bpFid);

                    //do they exist in the collection?
                    for (int j = 0; j < acctids.Count; j++)
                    {
                        // Account ids are unique in acctids, so at most one j matches, though the
                        // loop still scans the whole list.
                        if (mc.acctid == acctids[j])
                        {
                            bFound = true;
                            recordCounts[j] = recordCounts[j] + 1;
                            // Any value other than "NO", in any letter case, counts as documented
                            // hypertension; an absent field does not.
                            if (bHt != null && bHt.ToUpperInvariant() != "NO") bColl[j] = true;
                            if (bp != null) bBP[j] = true;
                        }
                    }
                    if (!bFound)
                    {
                        acctids.Add(mc.acctid);
                        recordCounts.Add(1);
                        bColl.Add(bHt != null && bHt.ToUpperInvariant() != "NO");
                        bBP.Add(bp != null);
                    }

                    if (bw.CancellationPending)
                    {
                        // Cancel the asynchronous operation.
                        return null;
                    }
                    // Scanning records takes the first 90% of progress. For example, record 45 of
                    // 100 reports 45*90/100 = 40.
                    bw.ReportProgress(i * 90 / mcs.Count);
                }
            }

            resInitial = new MeasureResult("BP Recorded");
            for (int j = 0; j < acctids.Count; j++)
            {
                // The patient is loaded for every account, including accounts that end up in
                // neither population.
                Patient _p = this.getPatient(acctids[j], out trans_addw);

                // Counts records of any content. For example, three records with one hypertension
                // "Yes" and no pressure put the patient in the initial population but not the
                // numerator.
                if ((recordCounts[j] >= 2) && bColl[j]) //at least two diagnoses and diagnoses documented
                {
                    resInitial.InitialPatientPopulation.Add(_p);
                    if (bBP[j])
                    {
                        resInitial.Numerator.Add(_p);
                    }
                }



                if (bw.CancellationPending)
                {
                    // Cancel the asynchronous operation.
                    return null;
                }
                // Evaluating patients takes the last 10% of progress.
                bw.ReportProgress(90 + j * 10 / acctids.Count);
            }

            List<MeasureResult> resList = new List<MeasureResult>();
            resList.Add(resInitial);
            return resList;
        }

        private List<MeasureResult> Hypertension2(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            // Keyed by account id; each document stored here is serialized into PatientSummaries
            // at the end.
            Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument> posInitialCases = new Dictionary<int, CCD_SDTC.POCD_MT000040ClinicalDocument>();
            Dictionary<int, Patient> patients = new Dictionary<int, Patient>(); //possible inital cases
            // Holds the full record array only for patients with a qualifying hypertension
            // diagnosis, and phase two iterates over it.
            Dictionary<int, MedComp[]> patMCs = new Dictionary<int, MedComp[]>();
            Dictionary<int, CCD_SDTC.POCD_MT000040Entry> htDiags = new Dictionary<int, CCD_SDTC.POCD_MT000040Entry>();
            int sFid = arg.MedRecFields["Systolic Pressure"];
            int dFid = arg.MedRecFields["Diastolic Pressure"];
            AuditLog_RecordAction.AddWrapper trans_addw = null;

            //Consider encounter-diagnostic data from the EHR
            List<MedComp> mcsU18 = _admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, arg.StartDate.AddYears(-85), arg.StartDate.AddYears(-18)).ToList(false);
            // After this call the list is in account and start-time order, which the per-patient
            // account search in phase two works over.
            mcsU18 = getMedCompList(arg.EmployeeList, mcsU18);

            List<MeasureResult> resList = new List<MeasureResult>();
            MeasureResult resInitial = new MeasureResult();

            if (mcsU18.NotNullOrEmpty())
                for (int i = 0; i < mcsU18.Count; i++)
                {
                    MedComp mc = mcsU18[i];
                    // The dictionary loads each patient once, even when the patient has many
                    // records.
                    if (!patients.ContainsKey(mc.acctid)) patients.Add(mc.acctid, getPatient(mc.acctid, out trans_addw));
                }

            int index = 0;
            foreach (Patient patient in patients.Values)
            {
                // Fetches all of the patient's records, not just those in the period, so that
                // diagnoses before the period count.
                MedComp[] mcs = _admin.getMedComp(patient.acctid, out trans_addw);
                for (int j = 0; j < mcs.Length; j++)
                {
                    //1. Identify all patients age 18 and older on or before the first day of the measurement period
                    //2. Find their first diagnosis of essential hypertension
                    if (mcs[j].date <= arg.StartDate.AddMonths(6))
                    {
                        // The date test above is false for a record without a date, so such
                        // records are skipped.
                        bool diagn = false;
                        string[] strs = GetDiagCodes(mcs[j], true);
                        for (int k = 0; k < strs.Length; k++)
                        {
                            // The first matching code wins. The scan for this patient stops right
                            // after, so patMCs.Add never meets a duplicate key.
                            if (ValueSet.EssentialHypertension.Contains(strs[k]))
                            {
                                patMCs.Add(patient.acctid, mcs);
                                // The diagnosis entry is coded as ICD-9-CM and dated with the
                                // record's date.
                                htDiags.Add(patient.acctid, CreateDiagnosis(ValueSet.EssentialHypertension.Text, ValueSet.EssentialHypertension.OID, strs[k], ICD9CM, mcs[j].date.Value));
                                diagn = true;
                                break;
                            }
                        }
                        if (diagn) break;
                    }
                }

                if (bw.CancellationPending)
                {
                    // Cancel the asynchronous operation.
                    return null;
                }
                // For example, patient 10 of 40 reports 10*50/40 = 12.
                bw.ReportProgress(index * 50 / patients.Values.Count);
                index++;
            }

            index = 0;
            foreach (KeyValuePair<int, MedComp[]> patMC in patMCs)
            {
                int acctid = patMC.Key;
                MedComp[] mcs = patMC.Value;
                Patient patient = patients[acctid];
                bool exStage = false;
                bool exPregPalCare = false;
                List<CCD_SDTC.POCD_MT000040Entry> diagEntries = new List<CCD_SDTC.POCD_MT000040Entry>();
                List<CCD_SDTC.POCD_MT000040Entry> actEntries = new List<CCD_SDTC.POCD_MT000040Entry>();
                List<CCD_SDTC.POCD_MT000040Entry> obsEntries = new List<CCD_SDTC.POCD_MT000040Entry>();
                List<CCD_SDTC.POCD_MT000040Entry> vsEntries = new List<CCD_SDTC.POCD_MT000040Entry>();

                // The hypertension diagnosis always leads the document's list of diagnoses.
                diagEntries.Add(htDiags[patient.acctid]);
                // Scans every record dated up to the period end, including records from before the
                // period.
                for (int j = mcs.Length - 1; j >= 0; j--)
                {
                    if (mcs[j].date <= arg.EndDate)
                    {
                        string[] strs = GetDiagCodes(mcs[j], true);
                        for (int k = 0; k < strs.Length; k++)
                        {
                            // ESRD is checked before chronic kidney disease, so a code found in
                            // both value sets yields only the ESRD entry. Either one excludes the
                            // patient.
                            if (ValueSet.EndStageRenalDisease.Contains(strs[k])) //ESRD, Chronic Renal Failure
                            {
                                exStage = true;
                                diagEntries.Add(CreateDiagnosis(ValueSet.EndStageRenalDisease.Text, ValueSet.EndStageRenalDisease.OID, strs[k], ICD9CM, mcs[j].date.Value));
                            }
                            else if (ValueSet.ChronicKidneyDisease.Contains(strs[k])) //ESRD, Chronic Renal Disease
                            {
                                exStage = true;
                                diagEntries.Add(CreateDiagnosis(ValueSet.ChronicKidneyDisease.Text, ValueSet.ChronicKidneyDisease.OID, strs[k], ICD9CM, mcs[j].date.Value));
                            }
                        }

                        // The CPT codes come from the billing data in dic for this record. The
                        // first code found in the dialysis value set marks an exclusion.
                        string cpt = Array.Find(CPTCodesFromMedComp(mcs[j], dic), ValueSet.Dialysis.Contains);
                        if (!string.IsNullOrEmpty(cpt))
                        {
                            exStage = true;
                            // The new encounter has its second template id replaced with a fixed
                            // identifier before it is added.
                            CCD_SDTC.POCD_MT000040Entry dialEntry = CreateEncounter(ValueSet.Dialysis.Text, ValueSet.Dialysis.OID, cpt, mcs[j].date.Value);
                            ((CCD_SDTC.POCD_MT000040Encounter)(dialEntry.Item)).templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.64");
                            actEntries.Add(dialEntry);
                        }

                        // Pregnancy counts only on records within the period, and only from the
                        // active codes found above.
                        if (mcs[j].date >= arg.StartDate)
                        {
                            string pregnancyCode = Array.Find(strs, ValueSet.Pregnancy.Contains);
                            if (!string.IsNullOrEmpty(pregnancyCode))
                            {
                                exPregPalCare = true;
                                diagEntries.Add(CreateDiagnosis(ValueSet.Pregnancy.Text, ValueSet.Pregnancy.OID, pregnancyCode, ICD9CM, mcs[j].date.Value));
                            }
                        }
                    }
                }

                MedComp medCompTemp = new MedComp(patient.acctid, null);
                // Picks this patient's in-period records out of mcsU18 by account id. These
                // records, not the full history, supply the visits and pressures.
                List<MedComp> medCompsTemp = ValneVo.SearchList_GetAllMatching(medCompTemp, mcsU18, new NORMETOComparer.ComparerConverter<NORMETOObject, MedComp>(NORMETOObject.CompareAcctid()));

                // Zero means no usable reading was seen.
                int mostRecentSBP = 0;
                int mostRecentDBP = 0;
                for (int j = medCompsTemp.Count - 1; j >= 0; j--)
                {
                    MedComp mc = medCompsTemp[j];
                    string cpt = null;
                    bool bAddBP = false;

                    // Each of the six visit value sets is tried separately, so one record can add
                    // several encounter entries. Any match makes that record's pressures eligible.
                    cpt = Array.Find(CPTCodesFromMedComp(mc, dic), ValueSet.OfficeVisit.Contains);
                    if (!string.IsNullOrEmpty(cpt))
                    {
                        actEntries.Add(CreateEncounter(ValueSet.OfficeVisit.Text, ValueSet.OfficeVisit.OID, cpt, mc.date));
                        bAddBP = true;
                    }
                    cpt = Array.Find(CPTCodesFromMedComp(mc, dic), ValueSet.FaceToFaceInteraction.Contains);
                    if (!string.IsNullOrEmpty(cpt))
                    {
                        actEntries.Add(CreateEncounter(ValueSet.FaceToFaceInteraction.Text, ValueSet.FaceToFaceInteraction.OID, cpt, mc.date));
                        bAddBP = true;
                    }
                    cpt = Array.Find(CPTCodesFromMedComp(mc, dic), ValueSet.PreventiveCareServicesEstablished.Contains);
                    if (!string.IsNullOrEmpty(cpt))
                    {
                        actEntries.Add(CreateEncounter(ValueSet.PreventiveCareServicesEstablished.Text, ValueSet.PreventiveCareServicesEstablished.OID, cpt, mc.date));
                        bAddBP = true;
                    }
                    cpt = Array.Find(CPTCodesFromMedComp(mc, dic), ValueSet.PreventiveCareServicesInitial.Contains);
                    if (!string.IsNullOrEmpty(cpt))
                    {
                        actEntries.Add(CreateEncounter(ValueSet.PreventiveCareServicesInitial.Text, ValueSet.PreventiveCareServicesInitial.OID, cpt, mc.date));
                        bAddBP = true;
                    }
                    cpt = Array.Find(CPTCodesFromMedComp(mc, dic), ValueSet.HomeHealthcareServices.Contains);
                    if (!string.IsNullOrEmpty(cpt))
                    {
                        actEntries.Add(CreateEncounter(ValueSet.HomeHealthcareServices.Text, ValueSet.HomeHealthcareServices.OID, cpt, mc.date));
                        bAddBP = true;
                    }
                    cpt = Array.Find(CPTCodesFromMedComp(mc, dic), ValueSet.AnnualWellnessVisit.Contains);
                    if (!string.IsNullOrEmpty(cpt))
                    {
                        actEntries.Add(CreateEncounter(ValueSet.AnnualWellnessVisit.Text, ValueSet.AnnualWellnessVisit.OID, cpt, mc.date));
                        bAddBP = true;
                    }

                    // Pressures are read only from records that have a qualifying visit.
                    if (bAddBP)
                    {
                        string systolic = mc.getValue(sFid);
                        string diastolic = mc.getValue(dFid);
                        int nSystolic;
                        int nDiastolic;
                        // A failed parse sets the number to 0, so a blank or non-numeric reading
                        // adds no observation.
                        if (int.TryParse(systolic, out nSystolic))
                        {
                            if (nSystolic != 0)
                            {
                                CCD_SDTC.PQ sPQ = ccdWrapper.createPQ(nSystolic.ToString(), "mmHg");
                                vsEntries.Add(CreateObservationWithResult("Physical Exam, Finding: Systolic Blood Pressure", "2.16.840.1.113883.3.526.3.1032", "8480-6", LOINC, mc.date.Value, sPQ));
                            }
                        }
                        if (int.TryParse(diastolic, out nDiastolic))
                        {
                            if (nDiastolic != 0)
                            {
                                CCD_SDTC.PQ dPQ = ccdWrapper.createPQ(nDiastolic.ToString(), "mmHg");
                                vsEntries.Add(CreateObservationWithResult("Physical Exam, Finding: Diastolic Blood Pressure", "2.16.840.1.113883.3.526.3.1033", "8462-4", LOINC, mc.date.Value, dPQ));
                            }
                        }

                        // Both values are taken from the same record. A record with systolic 130
                        // and a blank diastolic stores a diastolic of 0, which fails the numerator
                        // test. Each later match in this backward loop overwrites the pair.
                        if (nSystolic != 0 || nDiastolic != 0)
                        {
                            mostRecentSBP = nSystolic;
                            mostRecentDBP = nDiastolic;
                        }
                    }
                }

                // A patient gets a document and joins the initial population only with at least
                // one encounter entry, from either a visit or dialysis.
                if (actEntries.Count > 0)
                {
                    List<MedComp> medCompListU18 = mcs.ToList(false);
                    // A copy of the full history is sorted by start time for building the patient
                    // role.
                    ValneVo.Sort(ref medCompListU18, MedComp.CompareStartDateTime(), true);
                    CCD_SDTC.POCD_MT000040PatientRole cdaPatientRole = ccdWrap.createPatientRole(patient, _comp, currentLocation, false, medCompListU18, out trans_addw);
                    string patientId;
                    string patientFirstName;
                    string patientLastName;
                    string patientPayer;
                    // The id, names and payer come back through out parameters and are reused for
                    // every population entry.
                    this.ResolveDemographicIds(patient, cdaPatientRole.patient, out patientId, out patientFirstName, out patientLastName, out patientPayer);

                    List<CCD_SDTC.POCD_MT000040Entry> allEntries = new List<CCD_SDTC.POCD_MT000040Entry>();
                    allEntries.AddRange(diagEntries);
                    allEntries.AddRange(actEntries);
                    allEntries.AddRange(vsEntries);
                    // The payer characteristic goes last, after the diagnoses, encounters and
                    // vital signs.
                    allEntries.Add(CreatePatientCharacteristicPayer(patientPayer));
                    CCD_SDTC.POCD_MT000040ClinicalDocument cda = QRDACat1("165", arg, cdaPatientRole, allEntries);


                    posInitialCases.Add(patient.acctid, cda);
                    resInitial.InitialPatientPopulation.AddWithDemographics(patient, patientId, patientFirstName, patientLastName, patientPayer);
                    // Exclusion takes precedence, so an excluded patient never reaches the
                    // numerator test. The numerator needs both values positive, with systolic
                    // below 140 and diastolic below 90. For example, 138/88 counts but 140/85 does
                    // not.
                    if (exStage || exPregPalCare)
                    {
                        // Exclusions
                        resInitial.Exclusions.AddWithDemographics(patient, patientId, patientFirstName, patientLastName, patientPayer);
                    }
                    else if (mostRecentSBP > 0 && mostRecentSBP < 140 && mostRecentDBP > 0 && mostRecentDBP < 90)
                    {
                        //// Numerator
                        resInitial.Numerator.AddWithDemographics(patient, patientId, patientFirstName, patientLastName, patientPayer);
                    }
                }

                if (bw.CancellationPending)
                {
                    // Cancel the asynchronous operation.
                    return null;
                }
                bw.ReportProgress(50 + index * 50 / patMCs.Count);
                index++;
            }

            foreach (KeyValuePair<int, CCD_SDTC.POCD_MT000040ClinicalDocument> pair in posInitialCases)
            {
                // Serialization waits until all patients are processed, and the summaries are
                // keyed by account id.
                resInitial.PatientSummaries[pair.Key] = this.SerializeQRDA(pair.Value);
            }

            // Returns a single result with no title.
            resList.Add(resInitial);
            return resList;
        }

        /// <summary>
        /// Tallies each patient's records from the birthday-bounded query. It tracks whether any
        /// record has a smoking status, shows a current smoker or notes a cessation discussion, and
        /// whether any record is dated on or after the period start. Patients with fewer than two
        /// records are dropped. Returns two results, the first for recorded smoking status and the
        /// second for cessation among smokers, or null when nothing is found or the run is
        /// cancelled.
        /// </summary>
        private List<MeasureResult> TobaccoUse(BackgroundWorker bw, CalculateCQMArgument arg)
        {
            List<int> acctids = new List<int>();
            List<int> recordCounts = new List<int>(); //used to ensure there are at least 2 records
            // These lists are parallel to acctids. usBool means any status was recorded,
            // smokerBool means a current smoker, cessBool means cessation was discussed, and inE
            // means a record falls on or after the start.
            List<bool> usBool = new List<bool>();
            List<bool> smokerBool = new List<bool>();
            List<bool> cessBool = new List<bool>();
            List<bool> inE = new List<bool>();
            int smokeFid = arg.MedRecFields["Smoking Status"];
            int cessFid = arg.MedRecFields["Discussed Cessation"];
            AuditLog_RecordAction.AddWrapper trans_addw = null;

            //Consider encounter-diagnostic data from the EHR
            List<MedComp> mcs = _admin.getMedCompWherePatBday(arg.StartDate, arg.EndDate, null, arg.EndDate.AddYears(-18)).ToList(false);
            mcs = getMedCompList(arg.EmployeeList, mcs);

            if (mcs.NotNullOrEmpty())
            {
                for (int i = 0; i < mcs.Count; i++)
                {
                    MedComp mc = mcs[i];
                    bool bFound = false;
                    string smoke = mc.getValue(smokeFid);
                    // A null value becomes empty and the rest is upper-cased, so the prefix checks
                    // ignore case; for example, "Never smoker" matches "NEVER SMOKER".
                    smoke = smoke != null ? smoke.ToUpperInvariant() : string.Empty;
                    string cess = mc.getValue(cessFid);

                    //do they exist in the collection?
                    for (int j = 0; j < acctids.Count; j++)
                    {
                        if (mc.acctid == acctids[j])
                        {
                            bFound = true;
                            // inE becomes true once any of the account's records is dated on or
                            // after the start.
                            if (mc.date >= arg.StartDate) inE[j] = true;
                            recordCounts[j] = recordCounts[j] + 1;
                            if (!string.IsNullOrEmpty(smoke))
                            {
                                usBool[j] = true;
                                // Any status other than one starting with the never-smoker or
                                // former-smoker prefix, such as "CURRENT EVERY DAY SMOKER", marks
                                // a current smoker.
                                if (!smoke.StartsWith("NEVER SMOKER") && !smoke.StartsWith("FORMER SMOKER"))
                                {
                                    smokerBool[j] = true;
                                    // The cessation answer must be exactly "Yes", which is
                                    // case-sensitive. It counts only on a record whose own status
                                    // does not start with either non-smoker prefix.
                                    if (cess == "Yes") cessBool[j] = true;
                                }
                            }
                        }
                    }
                    if (!bFound)
                    {
                        acctids.Add(mc.acctid);
                        usBool.Add(!string.IsNullOrEmpty(smoke));
                        smokerBool.Add(!string.IsNullOrEmpty(smoke) && !smoke.StartsWith("NEVER SMOKER") && !smoke.StartsWith("FORMER SMOKER"));
                        cessBool.Add(cess == "Yes" && (!smoke.StartsWith("NEVER SMOKER") && !smoke.StartsWith("FORMER SMOKER")));
                        inE.Add(mc.date >= arg.StartDate);
                        recordCounts.Add(1);
                    }

                    if (bw.CancellationPending)
                    {
                        // Cancel the asynchronous operation.
                        return null;
                    }
                    bw.ReportProgress((i * 90) / mcs.Count);
                }
            }
            // Unlike the hypertension measures, an empty set of accounts returns null rather than
            // empty results.
            if (acctids.Count == 0) return null;

            //create results
            MeasureResult resWithS = new MeasureResult("Recorded Smoking Status");
            MeasureResult resWithSC = new MeasureResult("Discussed Cessation if Smoker");

            for (int i = 0; i < acctids.Count; i++)
            {
                // For example, a patient with only one record is skipped entirely, even if that
                // record has a status.
                if (recordCounts[i] < 2) //minimum of two records
                {
                    continue;
                }
                Patient patient = this.getPatient(acctids[i], out trans_addw);

                // Each result's population and numerator come from separate flags and are checked
                // independently.
                if (inE[i])
                {
                    resWithS.InitialPatientPopulation.Add(patient);
                }
                if (usBool[i])
                {
                    resWithS.Numerator.Add(patient);
                }

                if (smokerBool[i])
                {
                    resWithSC.InitialPatientPopulation.Add(patient);
                }
                if (cessBool[i])
                {
                    resWithSC.Numerator.Add(patient);
                }

                if (bw.CancellationPending)
                {
                    // Cancel the asynchronous operation.
                    return null;
                }
                // The final 10% of progress covers building the results.
                bw.ReportProgress(90 + i * 10 / acctids.Count);
            }

            List<MeasureResult> resList = new List<MeasureResult>();
            resList.Add(resWithS);
            resList.Add(resWithSC);
            return resList;
        }
    }
}
