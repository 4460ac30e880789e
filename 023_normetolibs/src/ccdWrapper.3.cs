/*
 * Builds the patient's medical-history content by collecting visit records (MedComp), invoices,
 * procedures, smoking statuses, stored EHR files, appointments and clinical notes, and appending
 * each to the matching section object taken from sectionColl. When useSelectedData is set, data
 * comes from the instance's preselected collections (invs, ehrfiles); otherwise it comes from
 * NORMETOAdmin.Admin lookups keyed on acctid. The audit wrappers returned by lookups are folded
 * into the shared alAddWrap, so the audit record reflects the data types that were read. The body
 * runs in a fixed order: it resolves defaults and the visit array first, loops over visits for
 * per-visit sections, then dispatches stored files by type, fills blank sections, and adds future
 * appointments, notes and care teams. mcArr must be non-null by the time the visit loop starts.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs {
    public partial class ccdWrapper : Wrapper {
        /// <summary>
        /// When mcArr is null and useSelectedData is false, the visits are fetched for acctid;
        /// otherwise the given array is used as is.
        /// </summary>
        private void loadMedHistory(Company comp, NORMETOLocation loc, Patient pat, MedComp[] mcArr, DateTime? startDate = null, DateTime? endDate = null) {
            List<int> doctorIds = null;
            List<Employee> employees = NORMETOAdmin.Admin.AppDataCont.getEmployeesAll(false, false);
            if (ValneVo.NotNullOrEmpty<Employee>(employees)) {
                foreach (Employee emp in employees) {
                    if (emp.doctor) ValneVo.InsertIntoSortedList<int>(ref doctorIds, emp.empid, NORMETOInt.CompareNormal());
                }
            }

            // Default provider fallback chain: the patient's primary doctor, else the first
            // employee flagged as doctor in getEmployeesAll order, else the first employee of any
            // kind. For example, if the primary doctor lookup gives 0 and the employees are [empid
            // 4 not doctor, empid 9 doctor], the default is 9. It stays below 1 only when the
            // employee list is null or empty.
            int defaultEmpid = pat.getPrimaryDrEmpid();
            if (defaultEmpid < 1) {
                if (ValneVo.NotNullOrEmpty<Employee>(employees)) {
                    foreach (Employee emp in employees) {
                        if (emp.doctor) {
                            defaultEmpid = emp.empid;
                            break;
                        }
                    }
                    if (defaultEmpid < 1) defaultEmpid = employees[0].empid;
                }
            }

            // The default location is the patient's own locid, and a value of 0 or less falls back
            // to the first entry from getLocations.
            int defaultLocid = pat.locid;
            if (defaultLocid < 1) {
                List<NORMETOLocation> locations = NORMETOAdmin.Admin.AppDataCont.getLocations(false, false);
                if (ValneVo.NotNullOrEmpty<NORMETOLocation>(locations)) defaultLocid = locations[0].empid;
            }

            // mainDate is the calendar date of mcMain's start, with the time dropped. It is
            // compared with immunization dates and used as the start of blank-section intervals,
            // and it stays null when mcMain is null.
            DateTime? mainDate = null;
            if (mcMain != null) {
                mainDate = new DateTime(mcMain.startDateTime.Value.Year, mcMain.startDateTime.Value.Month, mcMain.startDateTime.Value.Day);
            }

            AuditLog_RecordAction.AddWrapper auditWrap = null;
            // There are three cases. Visits not supplied and not in selected mode are fetched
            // together with their audit wrapper. A supplied non-empty array with a patient gets a
            // MedComp audit action built for the patient's account. Otherwise auditWrap stays
            // null.
            if (mcArr == null && !useSelectedData) {
                mcArr = NORMETOAdmin.Admin.getMedComp(acctid, out auditWrap);
            } else if (NORMETOArray.NotNullOrEmpty<MedComp>(mcArr) && mcArr[0] != null && auditWrap == null && pat != null) {
                AuditLog_RecordAction medCompAction = new AuditLog_RecordAction(pat.acctid, (List<int>)null, false, (long?)null, (DateTime?)null, "mcs", 0L, NORMETOAdmin.DataType.MedComp);
                auditWrap = new AuditLog_RecordAction.AddWrapper(medCompAction);
            }

            AuditLog_RecordAction.AddWrapper invoiceWrap = null;
            AuditLog_RecordAction.AddWrapper transWrap = null;
            AuditLog_RecordAction.AddWrapper paymentWrap = null;
            Invoice[] invoices = null;
            // In selected mode the invoices come from invs; otherwise all invoices for the account
            // are fetched.
            if (useSelectedData) invoices = invs;
            else invoices = NORMETOAdmin.Admin.getInvoices(acctid, (DateTime?)null, true, out invoiceWrap, out transWrap, out paymentWrap);

            List<smokingStatusWrapper> smokingStatuses = null;
            if (useSelectedData) smokingStatuses = smokingStatusWrapper.retrieveSmokingStatusesFromEhrFiles(ehrfiles, acctid);
            else smokingStatuses = smokingStatusWrapper.retrieveSmokingStatusesFromDatabase(acctid, out auditWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);

            Dictionary<string, Field[]> templateFields = new Dictionary<string, Field[]>();
            Dictionary<int, Employee> employeesById = new Dictionary<int, Employee>();
            for (int idx = 0; idx < mcArr.Length; idx++) {
                if (!templateFields.ContainsKey(mcArr[idx].templateid)) templateFields.Add(mcArr[idx].templateid, NORMETOAdmin.Admin.readFieldsFile(NORMETOAdmin.MedRecDataType.All, mcArr[idx].templateid));
                if (!employeesById.ContainsKey(mcArr[idx].empid)) employeesById.Add(mcArr[idx].empid, null);
            }
            int[] empids = new int[employeesById.Keys.Count];
            employeesById.Keys.CopyTo(empids, 0);
            foreach (Employee emp in NORMETOAdmin.Admin.getEmployees(empids)) employeesById[emp.empid] = emp;

            Trans[] procedures = null;
            if (useSelectedData) procedures = NORMETOAdmin.Admin.getHL7ProceduresFromTrans(null, invs);
            else procedures = NORMETOAdmin.Admin.getHL7ProceduresForPatient(acctid, out auditWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);

            // getSection<T>(null) hands back the section object of that type from sectionColl, and
            // the entries are appended to it.
            procedureSection procedureSec = sectionColl.getSection<procedureSection>(null);
            if (procedures != null) {
                // A procedure with no invoicedt is added with default(DateTime).
                foreach (Trans tr in procedures) procedureSec.addProcedure(tr, tr.invoicedt.GetValueOrDefault(), comp, loc);
            }

            problemSection problemSec = sectionColl.getSection<problemSection>(null);
            socialHistorySection socialSec = sectionColl.getSection<socialHistorySection>(null);
            // Birth sex is added once per call, before any visit is processed.
            socialSec.addBirthSex(pat.patient_sex.ToString(), pat.birthday);
            List<MedRecProblem> problems = new List<MedRecProblem>();
            medicationAdministeredSection administeredSec = sectionColl.getSection<medicationAdministeredSection>(null);
            admissionDiagnosisSection admissionSec = sectionColl.getSection<admissionDiagnosisSection>(null);
            functionalStatusSection functionalSec = sectionColl.getSection<functionalStatusSection>(null);
            mentalStatusSection mentalSec = sectionColl.getSection<mentalStatusSection>(null);
            List<problemWrapper> ehrDiags = NORMETOAdmin.Admin.getEHRFileDiags(acctid, out auditWrap);

            for (int idx = 0; idx < mcArr.Length; idx++) {
                MedComp medComp = mcArr[idx];
                // empid and locid fall back to the defaults when the visit's value is 0 or
                // negative. encounterEmployee, however, is looked up by the raw medComp.empid.
                int empid = medComp.empid > 0 ? medComp.empid : defaultEmpid;
                int locid = medComp.locid > 0 ? medComp.locid : defaultLocid;
                Field[] fields = templateFields[medComp.templateid];
                DateTime visitDate = medComp.startDateTime.GetValueOrDefault();
                Employee encounterEmployee = employeesById[medComp.empid];

                List<BasicOrder> drugs = medComp.getMedRecDrugs(out auditWrap);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                // Each order item is cast to MedicationOrder, and orders with no Drug are skipped.
                foreach (BasicOrder order in drugs) {
                    MedicationOrder medOrder = (MedicationOrder)order.Item;
                    if (medOrder.Drug != null) {
                        if (medOrder.Drug.Strength == null) medOrder.Drug.Strength = new Amount();
                        if (medOrder.Directions == null) {
                            medOrder.Directions = new List<MedOrderSIG>();
                            medOrder.Directions.Add(new MedOrderSIG());
                        }
                        // The administered entry uses the visit date as both its start and its
                        // end.
                        administeredSec.addMedicationAdministered(medOrder.Drug.RxCode, medOrder.Drug.ToString(Medication.DisplayText.BrandFirst), medOrder.Directions, medOrder.Drug.Strength.Value.ToString(), SelectableObject.ToString(SelectableItem.unitsRxNorm, medOrder.Drug.Strength.Units), medOrder.FreeText, visitDate, visitDate, empid, locid);
                    }
                }

                List<MedRecProblem> medRecProblems = medComp.getMedRecDiags(fields, out auditWrap);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                // uniqueDiags removes repeated diagnoses within one visit using
                // MedRecProblem.Equals, after medRecDate has been stamped with the visit date.
                List<MedRecProblem> uniqueDiags = new List<MedRecProblem>();
                foreach (MedRecProblem mrp in medRecProblems) {
                    if (!shouldAddProblem(mrp)) continue;
                    mrp.medRecDate = visitDate;
                    if (uniqueDiags.Exists((MedRecProblem unique) => unique.Equals(mrp))) continue;
                    uniqueDiags.Add(mrp);
                    // This type-code check is separate from the chain below. A diagnosis that
                    // matches it goes to the admission section and also falls through to the else
                    // branch, so it is added to problems too.
                    if (((SelectableObject)mrp.type).Code.Equals("282291009")) {
                        admissionSec.addDiagnosis(comp, loc, mrp.type, mrp.code, new DateTime?(medComp.startDateTime.Value), new DateTime?(mrp.startDate), mrp.endDate);
                    }
                    // Diagnoses whose type code matches one of these two values go only to the
                    // functional or mental status section. Every other diagnosis is added to
                    // problems when no entry with the same code is already there.
                    if (((SelectableObject)mrp.type).Code.Equals("248536006")) {
                        functionalSec.addFunctionalStatus(mrp.type, mrp.status, medComp.startDateTime.Value, mrp.code, (CCD_SDTC.POCD_MT000040Informant12)null, new DateTime?(mrp.startDate), mrp.endDate);
                    } else if (((SelectableObject)mrp.type).Code.Equals("373930000")) {
                        mentalSec.addMentalStatus(mrp.type, mrp.status, medComp.startDateTime.Value, mrp.code, null, new DateTime?(mrp.startDate), mrp.endDate);
                    } else {
                        if (!shouldAddProblem(mrp)) continue;
                        if (!problems.Exists((MedRecProblem unique) => ((SelectableObject)unique.code).Equals((SelectableObject)mrp.code))) problems.Add(mrp);
                    }
                }

                medRecProblems = medComp.getMedRecProblems(out auditWrap);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                foreach (MedRecProblem mrp in medRecProblems) {
                    if (!shouldAddProblem(mrp)) continue;
                    if (!problems.Exists((MedRecProblem unique) => ((SelectableObject)unique.code).Equals((SelectableObject)mrp.code))) problems.Add(mrp);
                }
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                // ehrDiags is fetched once before the loop. Because of the dedupe by code, its
                // entries are only added on the first visit where their code is not yet present.
                foreach (problemWrapper diag in ehrDiags) {
                    MedRecProblem mrp = diag.Problem;
                    if (!shouldAddProblem(mrp)) continue;
                    if (!problems.Exists((MedRecProblem unique) => ((SelectableObject)unique.code).Equals((SelectableObject)mrp.code))) problems.Add(mrp);
                }
                foreach (MedRecProblem problem in problems) {
                    addMedRecProblemToSections(problem, ref admissionSec, ref problemSec, ref functionalSec, ref mentalSec, medComp, comp, loc, visitDate, empid, locid);
                }

                // The encounter transaction is taken from invoices dated on the same calendar day
                // as the visit. The break exits only the inner loop, so when two same-day invoices
                // both have a transaction with a CPT code, the second invoice's transaction is the
                // one kept.
                Trans encounterTrans = null;
                MedRecProblem primaryProblem = null;
                if (invoices != null) {
                    foreach (Invoice inv in invoices) {
                        if (inv.trans != null && inv.trans.Count > 0) {
                            DateTime invoiceDate = inv.date.GetValueOrDefault();
                            if (visitDate.Date.Equals(invoiceDate.Date)) {
                                foreach (Trans tr in inv.trans) {
                                    if (!string.IsNullOrEmpty(tr.get_HCFACPT())) {
                                        encounterTrans = tr;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // If several problems are flagged primaryDiagnosis, the last one in the list
                // becomes primaryProblem.
                if (medRecProblems != null && medRecProblems.Count > 0) {
                    foreach (MedRecProblem problem in medRecProblems) {
                        if (problem.primaryDiagnosis.HasValue && problem.primaryDiagnosis.Value) primaryProblem = problem;
                    }
                }

                encounterSection encounterSec = sectionColl.getSection<encounterSection>(null);
                Code encounterCode = null;
                // billFields gathers every field of type billCode and billingGridField from the
                // settings' type-sorted field list. The visit's bill codes are read through those
                // fields.
                DataBean.MedRecSettings settings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);
                Field searchField = new Field();
                searchField.type = Field.FieldType.billCode;
                List<Field> billFields = null;
                ValneVo.AddRange<Field>(ref billFields, ValneVo.SearchList_GetAllMatching<Field>(searchField, settings.fieldListTypeSorted, Field.CompareType()));
                searchField = new Field();
                searchField.type = Field.FieldType.billingGridField;
                ValneVo.AddRange<Field>(ref billFields, ValneVo.SearchList_GetAllMatching<Field>(searchField, settings.fieldListTypeSorted, Field.CompareType()));
                if (ValneVo.NotNullOrEmpty<Field>(billFields)) {
                    string[] billCodes = medComp.getBillCodes(billFields.ToArray());
                    if (NORMETOArray.NotNullOrEmpty<string>(billCodes)) {
                        // The first bill code whose Billing has a non-empty procid becomes the
                        // encounter code, passed with the code system given here and the name
                        // "CPT". Later codes are ignored.
                        foreach (string billCode in billCodes) {
                            Billing bill = NORMETOAdmin.Admin.getBill(billCode);
                            if (bill == null || string.IsNullOrEmpty(bill.procid)) continue;
                            encounterCode = new Code(bill.procid, bill.Description, (string)null, "2.16.840.1.113883.6.12", "CPT");
                            break;
                        }
                    }
                }
                // One encounter is added per visit. encounterTrans, primaryProblem and
                // encounterCode may each be null.
                encounterSec.addEncounter(visitDate, pat, encounterEmployee, comp, loc, encounterTrans, primaryProblem, encounterCode);

                vitalSignSection vitalSec = sectionColl.getSection<vitalSignSection>(null);
                List<MedRecVitals> vitals = medComp.getMedRecVitals(out auditWrap);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                vitalSec.addVitalSigns(vitals, visitDate, empid, locid);

                List<smokingStatusWrapper> visitSmoking = null;
                // The visit's value for field -31 is split into codes against the smoking-status
                // array. A code not found in the array produces an item whose Text is the raw
                // stored value.
                string smokingValue = medComp.getValue((-31).ToString(), new bool?(true), new int?(-31), out auditWrap);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                string[] smokingCodes = SelectableObject.getCodeArray(SelectableItem.getSmokingStatusArr(), smokingValue);
                foreach (string smokingCode in smokingCodes) {
                    SelectableItem status = new SelectableItem();
                    int statusIndex = SelectableObject.getIndex(SelectableItem.getSmokingStatusArr(), smokingCode);
                    if (statusIndex < 0) status.Text = smokingValue;
                    else status = SelectableItem.getSmokingStatusArr()[statusIndex];
                    MedRecSmokingStatus smokingStatus = new MedRecSmokingStatus(((SelectableObject)status).Code, (string)null, medComp.startDateTime, (DateTime?)null, medComp.startDateTime, (DateTime?)null);
                    ValneVo.InsertIntoSortedList<smokingStatusWrapper>(ref visitSmoking, new smokingStatusWrapper(smokingStatus, acctid, (Employee)null, new DateTime?(visitDate)), smokingStatusWrapper.CompareCode());
                }
                // Each saved status replaces the visit entry with the same code: the first match
                // is removed and the saved status is inserted in code order. This runs again for
                // every visit, so the saved statuses appear in each visit's list.
                if (ValneVo.NotNullOrEmpty<smokingStatusWrapper>(smokingStatuses)) {
                    foreach (smokingStatusWrapper saved in smokingStatuses) {
                        int? foundIndex = null;
                        smokingStatusWrapper match = ValneVo.SearchList_GetFirstMatching<smokingStatusWrapper>(saved, visitSmoking, smokingStatusWrapper.CompareCode(), false, out foundIndex);
                        if (match != null && foundIndex.HasValue) ValneVo.RemoveAt<smokingStatusWrapper>(visitSmoking, foundIndex.Value);
                        ValneVo.InsertIntoSortedList<smokingStatusWrapper>(ref visitSmoking, saved, smokingStatusWrapper.CompareCode());
                    }
                }
                // At most one ended status (one with an end date) and at most one current status
                // (no end date) are added per visit, taken in code-sort order. Entries whose code
                // is not found in the code-sorted smoking list are skipped.
                if (ValneVo.NotNullOrEmpty<smokingStatusWrapper>(visitSmoking)) {
                    bool endedAdded = false;
                    bool currentAdded = false;
                    foreach (smokingStatusWrapper statusWrap in visitSmoking) {
                        bool hasEnd = statusWrap.SmokingStatus.endDateTime.HasValue;
                        if ((endedAdded && hasEnd) || (currentAdded && !hasEnd)) continue;
                        SelectableItem searchItem = new SelectableItem(statusWrap.SmokingStatus.code, (string)null);
                        SelectableItem statusItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(searchItem, SelectableItem.getSmokingStatusCodeSortedList(), SelectableItem.CompareCode());
                        if (object.ReferenceEquals(statusItem, null)) continue;
                        // A status with no start date is given the visit's StartDateTime as its
                        // start.
                        if (!statusWrap.SmokingStatus.startDateTime.HasValue) {
                            socialSec.addSmokingStatus(statusWrap.date.Value, string.Empty, string.Empty, statusItem, null, new DateTime?(medComp.StartDateTime), statusWrap.SmokingStatus.endDateTime);
                        } else {
                            socialSec.addSmokingStatus(statusWrap.date.Value, string.Empty, string.Empty, statusItem, null, statusWrap.SmokingStatus.startDateTime, statusWrap.SmokingStatus.endDateTime);
                        }
                        if (hasEnd) endedAdded = true;
                        else currentAdded = true;
                    }
                }

                instructionSection instructionSec = sectionColl.getSection<instructionSection>(null);
                List<MedRecClinicalInstruction> instructions = medComp.getMedRecInstructions(fields, out auditWrap);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                // Instructions are read with the template fields cached for this visit's template.
                foreach (MedRecClinicalInstruction instruction in instructions) instructionSec.addInstruction(visitDate, instruction.type, instruction.instructions);

                chiefComplaintAndReasonForVisitSection complaintSec = sectionColl.getSection<chiefComplaintAndReasonForVisitSection>(null);
                List<MedRecComplaint> complaints = medComp.getMedRecComplaints(fields, out auditWrap);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                complaintSec.addComplaints(ValneVo.ToArray<MedRecComplaint>(complaints));

                // A care plan is loaded for each visit using the instance's provider.
                loadCarePlan(medComp, fields, comp, loc, provider);
            }

            immunizationSection immunizationSec = sectionColl.getSection<immunizationSection>(null);
            resultSection resultSec = sectionColl.getSection<resultSection>(null);
            medicationSection medicationSec = sectionColl.getSection<medicationSection>(null);
            allergySection allergySec = sectionColl.getSection<allergySection>(null);
            ImplantableDeviceSection deviceSec = sectionColl.getSection<ImplantableDeviceSection>(null);

            File[] files = null;
            // In selected mode the preselected EHR files are used; otherwise all of the account's
            // files are fetched with -1 as the second argument.
            if (useSelectedData) files = ehrfiles;
            else files = NORMETOAdmin.Admin.getEHRFiles(acctid, -1, out auditWrap);

            List<int> fileTypes = null;
            // The visits are sorted by start time so each file can be matched to the visit
            // starting nearest its date. Doctor-owned visits are tried first, then any visit. The
            // default empid and locid are used when no visit is found or the visit's id is 0 or
            // less. file.date must have a value.
            List<MedComp> sortedMedComps = NORMETOArray.ToList<MedComp>(mcArr, false);
            ValneVo.Sort<MedComp>(ref sortedMedComps, MedComp.CompareStartDateTime());
            foreach (File file in files) {
                MedComp nearest = NORMETOObject.getStartingNearestToDate<MedComp>(null, file.date.Value, sortedMedComps, doctorIds);
                if (nearest == null) nearest = NORMETOObject.getStartingNearestToDate<MedComp>(null, file.date.Value, sortedMedComps, null);
                int fileEmpid = defaultEmpid;
                if (nearest != null && nearest.empid > 0) fileEmpid = nearest.empid;
                int fileLocid = defaultLocid;
                if (nearest != null && nearest.locid > 0) fileLocid = nearest.locid;
                try {
                    string xml = Wrapper.ByteArrayToStr(file.data);
                    // misc selects which type the stored XML is deserialized into and which
                    // section receives it. Files with any other misc value are ignored.
                    switch (file.misc) {
                    case 22:
                        MedRecImplantableDevice device = NORMETOAdmin.Deserialize<MedRecImplantableDevice>(xml, true);
                        deviceSec.addDevice(device);
                        ValneVo.InsertIntoSortedList<int>(ref fileTypes, 22, NORMETOInt.CompareNormal());
                        break;
                    case 20:
                        MedRecProcedure procedure = NORMETOAdmin.Deserialize<MedRecProcedure>(xml, true);
                        procedureSec.addProcedure(procedure, comp, loc);
                        ValneVo.InsertIntoSortedList<int>(ref fileTypes, 20, NORMETOInt.CompareNormal());
                        break;
                    case 2:
                        Immunization immunization = NORMETOAdmin.Deserialize<Immunization>(xml, true);
                        // Immunizations with ActionCode "D" are left out. Their date comes from
                        // StartTime's calendar date, else from Date when it is set and not
                        // MinValue, else from the file's calendar date.
                        if (immunization != null && (string.IsNullOrEmpty(immunization.ActionCode) || !"D".Equals(immunization.ActionCode))) {
                            DateTime? immunizationDate = null;
                            if (immunization.StartTime.HasValue) {
                                immunizationDate = new DateTime(immunization.StartTime.Value.Year, immunization.StartTime.Value.Month, immunization.StartTime.Value.Day);
                            } else if (!immunization.Date.Equals(DateTime.MinValue) && immunization.DateSet) {
                                immunizationDate = immunization.Date;
                            } else if (file.date.HasValue) {
                                immunizationDate = new DateTime(file.date.Value.Year, file.date.Value.Month, file.date.Value.Day);
                            }
                            // The Date branch keeps any time of day, so a Date that is not exactly
                            // midnight never equals mainDate.
                            bool givenAtMainVisit = mainDate.HasValue && immunizationDate.HasValue && DateTime.Equals(mainDate.Value, immunizationDate.Value);
                            immunizationSec.addImmunization(immunization, givenAtMainVisit);
                            ValneVo.InsertIntoSortedList<int>(ref fileTypes, 2, NORMETOInt.CompareNormal());
                        }
                        break;
                    case 1:
                        LabResult labResult = NORMETOAdmin.Deserialize<LabResult>(xml, true);
                        resultSec.addResult(file, labResult);
                        ValneVo.InsertIntoSortedList<int>(ref fileTypes, 1, NORMETOInt.CompareNormal());
                        break;
                    case 5:
                        CCR.ResultType ccrResult = NORMETOAdmin.Deserialize<CCR.ResultType>(xml, true);
                        // The CCR result's data object id is set to the file's fid before the
                        // result is added.
                        ccrResult.CCRDataObjectID = file.fid.ToString();
                        resultSec.addResult(ccrResult);
                        ValneVo.InsertIntoSortedList<int>(ref fileTypes, 5, NORMETOInt.CompareNormal());
                        break;
                    case 7:
                        BasicOrder activeOrder = NORMETOAdmin.Deserialize<BasicOrder>(xml, true);
                        if (activeOrder != null && activeOrder.Item != null && activeOrder.Item is MedicationOrder) {
                            if (string.IsNullOrEmpty(activeOrder.Status) || activeOrder.Status.Equals(SelectableItem.getCode(SelectableItem.medstatus, "Active"))) {
                                medicationSec.addMedication(activeOrder, (MedicationOrder)activeOrder.Item, activeOrder.Date, file.date.Value, fileEmpid, fileLocid);
                                ValneVo.InsertIntoSortedList<int>(ref fileTypes, 7, NORMETOInt.CompareNormal());
                            }
                        }
                        break;
                    case 3:
                        BasicOrder medOrder = NORMETOAdmin.Deserialize<BasicOrder>(xml, true);
                        if (medOrder.Item != null && medOrder.Item is MedicationOrder) {
                            medicationSec.addMedication(medOrder, (MedicationOrder)medOrder.Item, medOrder.Date, file.date.Value, fileEmpid, fileLocid);
                            ValneVo.InsertIntoSortedList<int>(ref fileTypes, 3, NORMETOInt.CompareNormal());
                        }
                        break;
                    case 8:
                        DrugAllergy allergy = NORMETOAdmin.Deserialize<DrugAllergy>(xml, true);
                        allergySec.addAllergy(allergy, file.date.Value, fileEmpid, fileLocid);
                        ValneVo.InsertIntoSortedList<int>(ref fileTypes, 8, NORMETOInt.CompareNormal());
                        break;
                    }
                } catch (InvalidOperationException) {
                }
            }

            // One file audit action is built for all the recorded file types, which are converted
            // into data-type and sub-data-type lists and merged into alAddWrap.
            if (ValneVo.NotNullOrEmpty<int>(fileTypes)) {
                AuditLog_RecordAction fileAction = new AuditLog_RecordAction(true);
                fileAction.acctid = acctid;
                Wrapper.getDataTypeForFileNumbers(fileTypes, out fileAction.dataTypeList, out fileAction.subDataTypeList);
                auditWrap = new AuditLog_RecordAction.AddWrapper(fileAction);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
            }

            // With Version "R2.1", an empty allergy or problem section is marked blank, using an
            // open interval that starts at mainDate, or at the current time when there is no main
            // visit.
            if (!allergySec.hasEntries() && Version.Equals("R2.1")) {
                CCD_SDTC.IVL_TS interval;
                if (mainDate.HasValue) interval = createTimeIntervalWithDateTime(mainDate, (DateTime?)null);
                else interval = createTimeIntervalWithDateTime(new DateTime?(DateTime.Now), (DateTime?)null);
                allergySec.setBlank(interval);
            }
            if (!problemSec.hasEntries() && Version.Equals("R2.1")) {
                CCD_SDTC.IVL_TS interval;
                if (mainDate.HasValue) interval = createTimeIntervalWithDateTime(mainDate, (DateTime?)null);
                else interval = createTimeIntervalWithDateTime(new DateTime?(DateTime.Now), (DateTime?)null);
                problemSec.setBlank(interval);
            }

            planOfTreatmentSection planSec = sectionColl.getSection<planOfTreatmentSection>(null);
            // Only appointments whose date is later than midnight today are added. An appointment
            // today with a later time passes the check, while one dated exactly midnight today
            // does not. The schedule audit wrapper is merged only when at least one appointment is
            // added.
            Schedule[] schedules = NORMETOAdmin.Admin.getScheds(acctid, out auditWrap);
            if (NORMETOArray.NotNullOrEmpty<Schedule>(schedules)) {
                List<Schedule> futureAppts = null;
                foreach (Schedule sched in schedules) {
                    if (sched.date.HasValue && DateTime.Today < sched.date.Value) ValneVo.Add<Schedule>(ref futureAppts, sched);
                }
                if (ValneVo.NotNullOrEmpty<Schedule>(futureAppts)) {
                    AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, auditWrap);
                    foreach (Schedule appt in futureAppts) planSec.addPlanFutureAppt(appt);
                }
            }

            // The patient's notes are sorted by type and date, then grouped once per value of the
            // note-type enum. Each non-empty group goes to the notes section returned for a
            // section built from that type's selectable item.
            ClinicalNote.ListContainer notes = new ClinicalNote.ListContainer();
            notes.selectForPat(acctid, false);
            if (NORMETOObjectListContainer_Base<ClinicalNote>.NotNullOrEmpty(notes)) {
                notes.sort(ClinicalNote.CompareTypeAndDate(), true);
                List<ClinicalNote.ClinicalNoteTypeEnum> noteTypes = MeldeVo.GetValues<ClinicalNote.ClinicalNoteTypeEnum>();
                foreach (ClinicalNote.ClinicalNoteTypeEnum noteType in noteTypes) {
                    ClinicalNote searchNote = new ClinicalNote();
                    searchNote.type = noteType;
                    List<ClinicalNote> matchingNotes = notes.search_getAllMatching(searchNote, ClinicalNote.CompareType(), false);
                    if (ValneVo.NotNullOrEmpty<ClinicalNote>(matchingNotes)) {
                        notesSection notesSec = new notesSection(this, matchingNotes[0].getSelectableItemForType());
                        notesSec = sectionColl.getSection<notesSection>(notesSec);
                        notesSec.addClinicalNotes(matchingNotes);
                    }
                }
            }

            // Each visit with at least one care-team member adds a care-team organizer, so a
            // patient with several such visits gets one organizer per visit.
            if (NORMETOArray.NotNullOrEmpty<MedComp>(mcArr)) {
                careTeamsSection careTeamSec = sectionColl.getSection<careTeamsSection>(null);
                foreach (MedComp medComp in mcArr) {
                    List<normeto.libs.CareTeam.CareTeamMember> members = normeto.libs.CareTeam.CareTeamMember.getListFromMedcomp(medComp);
                    if (ValneVo.NotNullOrEmpty<normeto.libs.CareTeam.CareTeamMember>(members)) careTeamSec.addCareTeamOrganizer(members, medComp);
                }
            }
        }
    }
}
