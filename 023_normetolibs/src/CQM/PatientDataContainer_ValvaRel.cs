/*
 * Builds the CQM data wrappers for one patient. init runs init2, which takes the patient's records
 * from a PatientDataRetrievalContainer (built from the mass query output when none is passed in)
 * and narrows the doctor-owned records to the selected doctors. It then turns demographics,
 * payers, exams, invoices, problems and EHR files into DataWrapper entries with codes and dates.
 * Each entry is added to two lists: one in id order, and one in data type then id order. The
 * record lists and the retrieval container are dropped when init ends, while the patient and
 * demographic results stay until the measure totals are calculated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
	public partial class PatientDataContainer_ValvaRel : PatientDataContainer {

		/// <summary>
		/// Query output that init2 uses to build the retrieval container when none was given; it is
		/// cleared once init ends.
		/// </summary>
		public MassPatientDataQuery.Output massPatDataQuery_output;
		/// <summary>
		/// Holds this patient's records and the lists sorted by doctor and date. It is read by
		/// init2 and getDemogSiList, and set to null by clearData_postInit, so those reads must
		/// happen inside init.
		/// </summary>
		public PatientDataRetrievalContainer patDataRetrievalCont;
		/// <summary>
		/// Insurance ids taken from the patient in init2; Insurance.getListForIdList turns them
		/// into payer wrappers.
		/// </summary>
		public List<int> insIdList;
		/// <summary>
		/// Race items from getDemogSiList; only entries found in the race code list end up here.
		/// </summary>
		public List<SelectableItem> raceSiList;
		public List<SelectableItem> raceMoreGranularSiList;
		/// <summary>
		/// Only the first matching ethnicity item is kept, even when the field holds several codes.
		/// </summary>
		public SelectableItem ethnicitySi;
		/// <summary>
		/// Exams in date order: either all of the patient's, or only those whose empid is in the
		/// doctor list built by init2.
		/// </summary>
		public List<MedComp> mcs_dateTimeSorted_list;
		/// <summary>
		/// Searched by day in init2 to time each exam from a same-day appointment.
		/// </summary>
		public List<Schedule> appt_dateTimeSorted_list;
		public List<Invoice> inv_dateTimeSorted_list;
		public List<File> ehrFile_medHist_dateTimeSorted_list;
		public List<File> ehrFile_prob_dateTimeSorted_list;
		public List<File> ehrFile_proc_dateTimeSorted_list;
		public List<File> ehrFile_intervention_dateTimeSorted_list;
		public List<File> ehrFile_labTest_dateTimeSorted_list;
		public List<File> ehrFile_labResult_dateTimeSorted_list;
		public List<File> ehrFile_smokingStatus_dateTimeSorted_list;
		public List<File> ehrFile_allergy_dateTimeSorted_list;
		public List<File> ehrFile_diagnosticStudy_dateTimeSorted_list;
		public List<File> ehrFile_immunization_dateTimeSorted_list;
		public List<File> ehrFile_device_dateTimeSorted_list;
		public List<File> ehrFile_device_fidSorted_list;
		/// <summary>
		/// Typed view of the base field patient: it returns null when that field holds something
		/// other than a Patient, so callers never get a wrong cast.
		/// </summary>
		public Patient PatientProp {
			get {
				if (patient == null || !(patient is Patient)) return null;
				else return (Patient)patient;
			}
			set {
				patient = value;
			}
		}
		
		/// <summary>
		/// Empty constructor used by initInstance to make blank clones.
		/// </summary>
		public PatientDataContainer_ValvaRel() {
		}
		/// <summary>
		/// The base is given false for its init flag, and init runs only at the end of this
		/// constructor, after the patient, query output and retrieval container are stored, so
		/// init2 sees them. success comes from the base constructor alone.
		/// </summary>
		public PatientDataContainer_ValvaRel(object parent, int acctid, Patient patient, List<int> docEmpidSortedList, bool includeRecsWhereDocNotSet, bool andIgnoreDocSetForPat, bool includeMedicalRecordsWithIgnoreMu, Dictionary<string, int> medRecFields, DateTime? startDate, DateTime? endDate, MassPatientDataQuery.Output massPatDataQuery_output, PatientDataRetrievalContainer patDataRetrievalCont, AppDataContainer_ValvaRel appDataContainer, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, bool shouldInit, out bool success) : base(parent, acctid, docEmpidSortedList, includeRecsWhereDocNotSet, andIgnoreDocSetForPat, includeMedicalRecordsWithIgnoreMu, medRecFields, startDate, endDate, appDataContainer, reportingPeriod, bwWrap, false, out success) {
			// A null argument leaves the field at its default null, so init2 later builds the
			// retrieval container and takes the patient from it.
			if (patient != null) this.patient = patient;
			if (massPatDataQuery_output != null) this.massPatDataQuery_output = massPatDataQuery_output;
			if (patDataRetrievalCont != null) this.patDataRetrievalCont = patDataRetrievalCont;
			if (shouldInit) init();
		}
		/// <summary>
		/// Factory the base uses for cloning; clone2 then copies this type's fields onto the new
		/// instance.
		/// </summary>
		protected override PatientDataContainer initInstance() {
			return new PatientDataContainer_ValvaRel();
		}
		protected override void clone2(PatientDataContainer clone) {
			// A clone of another type is rejected with a plain Exception before any field is
			// copied.
			if (clone == null || !(clone is PatientDataContainer_ValvaRel)) throw new Exception();
			PatientDataContainer_ValvaRel temp = (PatientDataContainer_ValvaRel)clone;
			base.clone2(temp);
			// The lists are assigned, not copied, so the clone and this instance share the same
			// list objects.
			temp.patient = patient;
			temp.raceSiList = raceSiList;
			temp.raceMoreGranularSiList = raceMoreGranularSiList;
			temp.ethnicitySi = ethnicitySi;
			temp.mcs_dateTimeSorted_list = mcs_dateTimeSorted_list;
		}
		/// <summary>
		/// Makes every wrapper in this class a DataWrapper_ValvaRel, since addDataWrap and
		/// addMcFieldDataWraps both go through this override.
		/// </summary>
		public override DataWrapper initDataWrapper(object parent, object parentData, int? fid, int? fieldType, object data, Code code, bool? boolValue, NumericValue numericValue, EnumTypes_CQM.DataType? dataType, DateTime? entryDate, DateTime? startDate, DateTime? endDate, ref long lastId) {
			return new DataWrapper_ValvaRel(parent, parentData, fid, fieldType, data, code, boolValue, numericValue, dataType, entryDate, startDate, endDate, ref lastId);
		}
		
		/// <summary>
		/// Drops the inputs and the sorted record lists once the wrappers are built. The patient,
		/// race, ethnicity and insurance ids stay for later steps.
		/// </summary>
		public override void clearData_postInit() {
			base.clearData_postInit();
			massPatDataQuery_output = null;
			patDataRetrievalCont = null;
			mcs_dateTimeSorted_list = null;
			appt_dateTimeSorted_list = null;
			inv_dateTimeSorted_list = null;
			ehrFile_medHist_dateTimeSorted_list = null;
			ehrFile_prob_dateTimeSorted_list = null;
			ehrFile_proc_dateTimeSorted_list = null;
			ehrFile_intervention_dateTimeSorted_list = null;
			ehrFile_labTest_dateTimeSorted_list = null;
			ehrFile_labResult_dateTimeSorted_list = null;
			ehrFile_smokingStatus_dateTimeSorted_list = null;
			ehrFile_allergy_dateTimeSorted_list = null;
			ehrFile_diagnosticStudy_dateTimeSorted_list = null;
			ehrFile_immunization_dateTimeSorted_list = null;
			ehrFile_device_dateTimeSorted_list = null;
		}
		public override void clearData_postCalculate() {
			base.clearData_postCalculate();
		}
		/// <summary>
		/// Last clearing step: the patient and demographic values are dropped only after measure
		/// totals are done.
		/// </summary>
		public override void clearData_postCalculateMeasureResultTotals() {
			base.clearData_postCalculateMeasureResultTotals();
			PatientProp = null;
			insIdList = null;
			raceSiList = null;
			raceMoreGranularSiList = null;
			ethnicitySi = null;
		}

		/// <summary>
		/// clearData_postInit runs in finally, so the record lists are released on success, on an
		/// exception (which is rethrown unchanged) and on an early return after cancellation.
		/// </summary>
		public override void init() {
			try {
				init2();
			} catch (Exception) {
				throw;
			} finally {
				clearData_postInit();
			}
		}

		/// <summary>
		/// MedComp fields the CQM engine reads by fid. The code goes under fid + "r", the text or
		/// value under fid, and the dates and translation codes in the field info.
		/// </summary>
		private static readonly Dictionary<int, EnumTypes_CQM.DataType> mcFidDataTypes = new Dictionary<int, EnumTypes_CQM.DataType>() {
			{ MedComp.FID_HEIGHT, EnumTypes_CQM.DataType.Height }, { MedComp.FID_WEIGHT, EnumTypes_CQM.DataType.Weight }, { MedComp.FID_BMI, EnumTypes_CQM.DataType.Bmi },
			{ MedComp.FID_BLOOD_SYSTOLIC, EnumTypes_CQM.DataType.SystolicBloodPressure }, { MedComp.FID_BLOOD_DIASTOLIC, EnumTypes_CQM.DataType.DiastolicBloodPressure },
			{ MedComp.FID_MACULAR_EXAM, EnumTypes_CQM.DataType.MaculaExamPerformed },
			{ MedComp.FID_LEVEL_OF_SEVERITY_OF_RETINOPATHY_TYPE, EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType },
			{ MedComp.FID_COMMUNICATED_MACULAR_EDEMA_FINDINGS_PRESENT, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaCommunicated },
			{ MedComp.FID_COMMUNICATED_LEVEL_OF_SEVERITY_OF_RETINOPATHY, EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsCommunicated },
			{ -171, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType }, { -179, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType },
			{ MedComp.FID_CUP_TO_DISK_OD_HIGH, EnumTypes_CQM.DataType.CupToDiskRatioRightEye }, { MedComp.FID_CUP_TO_DISK_OS_HIGH, EnumTypes_CQM.DataType.CupToDiskRatioLeftEye },
			{ MedComp.FID_OPTIC_DISC_OR_RETINAL_NERVE_ABNORMALITIES_OD, EnumTypes_CQM.DataType.OpticDiscExamForStructuralAbnormalitiesRightEye },
			{ MedComp.FID_OPTIC_DISC_OR_RETINAL_NERVE_ABNORMALITIES_OS, EnumTypes_CQM.DataType.OpticDiscExamForStructuralAbnormalitiesLeftEye },
			{ MedComp.FID_RETINAL_OR_DILATED_EYE_EXAM_TYPE_AOA, EnumTypes_CQM.DataType.RetinalOrDilatedEyeExam },
			{ MedComp.FID_REFERRAL_TYPE, EnumTypes_CQM.DataType.Referral }, { MedComp.FID_CONSULTATION_REPORT_TYPE, EnumTypes_CQM.DataType.ConsultationReport },
			{ MedComp.FID_TOBACCO_USE_SCREENING, EnumTypes_CQM.DataType.TobaccoUseScreening }, { MedComp.FID_REASON_TOBACCO_USE_SCREENING_NOT_DONE, EnumTypes_CQM.DataType.ReasonTobaccoUseScreeningNotDone },
			{ MedComp.FID_TOBACCO_USER, EnumTypes_CQM.DataType.TobaccoUse }, { MedComp.FID_TOBACCO_NON_USER, EnumTypes_CQM.DataType.TobaccoNonUser },
			{ MedComp.FID_TOBACCO_USE_CESSATION_COUNSELING, EnumTypes_CQM.DataType.TobaccoUseCessationCounseling },
			{ MedComp.FID_REASON_MACULAR_EXAM_NOT_DONE, EnumTypes_CQM.DataType.ReasonMacularExamNotDone },
		};

		/// <summary>
		/// Fills the data wrappers for this patient from the retrieval container, which is built here
		/// from the query output when none was passed in. With a doctor list, MedComps, appointments,
		/// invoices and the doctor-owned EHR files are narrowed to those doctors (and to records with
		/// no doctor, empid 0, when includeRecsWhereDocNotSet allows it); problems, medication history,
		/// allergies and smoking status belong to the patient and are kept whole.
		/// </summary>
		private void init2() {
			// init2 needs the ValvaRel app container for insurances and MedComp field values, and
			// throws if it gets another kind.
			if (!(appDataContainer is AppDataContainer_ValvaRel)) throw new Exception();
			AppDataContainer_ValvaRel appDataCont = (AppDataContainer_ValvaRel)appDataContainer;
			if (ThreadWrapper.cancelled(bwWrap)) return;

			// A container passed to the constructor is used as is; otherwise one is built here for
			// the account, the date range and the query output.
			if (patDataRetrievalCont == null) patDataRetrievalCont = new PatientDataRetrievalContainer(acctid, startDT, endDT, massPatDataQuery_output, appDataCont, bwWrap, true);
			if (ThreadWrapper.cancelled(bwWrap)) return;
			PatientDataRetrievalContainer retCont = patDataRetrievalCont;
			// A patient from the retrieval container replaces one given to the constructor; the
			// birthday is then taken from whichever patient remains.
			if (retCont.patient != null) PatientProp = retCont.patient;
			if (PatientProp != null) birthday = PatientProp.birthday;

			// Works on the list from getNewList rather than on docEmpidSortedList itself, so
			// adding empid 0 below leaves the caller's list alone.
			List<int> empidList = ValneVo.getNewList(docEmpidSortedList);
			// Records with no doctor (empid 0) are added to the doctor list only when
			// includeRecsWhereDocNotSet is set. They then also need either andIgnoreDocSetForPat
			// or a primary doctor who is in the list. Example: list [12, 40] with primary doctor
			// 40 gives [0, 12, 40]; with primary doctor 7 and the flag off, the list stays [12,
			// 40].
			if (ValneVo.NotNullOrEmpty(empidList) && includeRecsWhereDocNotSet) {
				int primaryDrEmpid = (PatientProp != null ? PatientProp.getPrimaryDrEmpid() : 0);
				if (andIgnoreDocSetForPat || (primaryDrEmpid > 0 && ValneVo.SearchList_GetFirstMatching(primaryDrEmpid, empidList, NORMETOInt.CompareNormal(), 0) > 0))
					ValneVo.InsertIntoSortedList(ref empidList, 0, NORMETOInt.CompareNormal());
			}
			// Where keeps the date order of the source list. Without a doctor list, the source
			// list itself is shared, not copied.
			if (ValneVo.NotNullOrEmpty(empidList) && retCont.mcs_dateTimeSorted_list != null) mcs_dateTimeSorted_list = retCont.mcs_dateTimeSorted_list.Where(mc => empidList.Contains(mc.empid)).ToList();
			else mcs_dateTimeSorted_list = retCont.mcs_dateTimeSorted_list;
			// Appointments, invoices and these EHR files have empid-sorted lists, so narrowToDocs
			// can search by doctor instead of scanning.
			appt_dateTimeSorted_list = narrowToDocs(empidList, retCont.appt_dateTimeSorted_list, retCont.appt_empidAndDateTimeSorted_list);
			inv_dateTimeSorted_list = narrowToDocs(empidList, retCont.inv_dateTimeSorted_list, retCont.inv_empidAndDateTimeSorted_list);
			ehrFile_proc_dateTimeSorted_list = narrowToDocs(empidList, retCont.ehrFile_proc_dateTimeSorted_list, retCont.ehrFile_proc_empidAndDateTimeSorted_list);
			ehrFile_intervention_dateTimeSorted_list = narrowToDocs(empidList, retCont.ehrFile_intervention_dateTimeSorted_list, retCont.ehrFile_intervention_empidAndDateTimeSorted_list);
			ehrFile_labTest_dateTimeSorted_list = narrowToDocs(empidList, retCont.ehrFile_labTest_dateTimeSorted_list, retCont.ehrFile_labTest_empidAndDateTimeSorted_list);
			ehrFile_labResult_dateTimeSorted_list = narrowToDocs(empidList, retCont.ehrFile_labResult_dateTimeSorted_list, retCont.ehrFile_labResult_empidAndDateTimeSorted_list);
			ehrFile_diagnosticStudy_dateTimeSorted_list = narrowToDocs(empidList, retCont.ehrFile_diagnosticStudy_dateTimeSorted_list, retCont.ehrFile_diagnosticStudy_empidAndDateTimeSorted_list);
			ehrFile_immunization_dateTimeSorted_list = narrowToDocs(empidList, retCont.ehrFile_immunization_dateTimeSorted_list, retCont.ehrFile_immunization_empidAndDateTimeSorted_list);
			ehrFile_device_dateTimeSorted_list = narrowToDocs(empidList, retCont.ehrFile_device_dateTimeSorted_list, retCont.ehrFile_device_empidAndDateTimeSorted_list);
			// These four record kinds are taken whole, whatever the doctor list holds.
			ehrFile_medHist_dateTimeSorted_list = retCont.ehrFile_medHist_dateTimeSorted_list;
			ehrFile_prob_dateTimeSorted_list = retCont.ehrFile_prob_dateTimeSorted_list;
			ehrFile_smokingStatus_dateTimeSorted_list = retCont.ehrFile_smokingStatus_dateTimeSorted_list;
			ehrFile_allergy_dateTimeSorted_list = retCont.ehrFile_allergy_dateTimeSorted_list;
			// Cancellation is checked between stages; wrappers added before the check stay in the
			// lists.
			if (ThreadWrapper.cancelled(bwWrap)) return;

			// Demographics: gender, birth date, race, ethnicity and payer.
			if (PatientProp != null) {
				// Any sex value other than M or F (after upper-casing) is sent as UN. Example: "m"
				// becomes M and Male, "X" becomes UN and Undifferentiated.
				string sex = PatientProp.patient_sex.ToString().ToUpper();
				if (!sex.Equals("M") && !sex.Equals("F")) sex = "UN";
				addDataWrap(PatientProp, null, PatientProp.patient_sex, new Code(sex, sex.Equals("M") ? "Male" : (sex.Equals("F") ? "Female" : "Undifferentiated"), null, "2.16.840.1.113883.5.1", "AdministrativeGender"), EnumTypes_CQM.DataType.Gender, birthday, null);
				// The birth date wrapper uses the birthday as both its start and its end.
				if (birthday.HasValue) addDataWrap(PatientProp, null, birthday, null, EnumTypes_CQM.DataType.BirthDateTime, birthday, birthday);
				insIdList = PatientProp.getInsuranceIdList();
			}
			// Race, granular race and ethnicity are looked up even when there is no patient;
			// getDemogSiList reads only the retrieval container.
			raceSiList = getDemogSiList(MedComp.FID_RACE, SelectableItem.getRaceCodeSortedList());
			raceMoreGranularSiList = getDemogSiList(MedComp.FID_RACE_MORE_GRANULAR, SelectableItem.getMoreGranularRaceCodeSortedList());
			// getDemogSiList can return several items, but only the one at index 0 becomes the
			// ethnicity.
			ethnicitySi = ValneVo.getValueAtIndex(getDemogSiList(MedComp.FID_ETHNICITY, SelectableItem.getEthnicityCodeSortedList()), 0);
			// One Race wrapper per matched race item. Each is dated from the birthday and has no
			// end date.
			if (ValneVo.NotNullOrEmpty(raceSiList)) foreach (SelectableItem si in raceSiList) addDataWrap(PatientProp, null, si, new Code(si.Code, si.Text, null, "2.16.840.1.113883.6.238", "CDC Race and Ethnicity"), EnumTypes_CQM.DataType.Race, birthday, null);
			if (ethnicitySi != null) addDataWrap(PatientProp, null, ethnicitySi, new Code(ethnicitySi.Code, ethnicitySi.Text, null, "2.16.840.1.113883.6.238", "CDC Race and Ethnicity"), EnumTypes_CQM.DataType.Ethnicity, birthday, null);
			// Insurance ids are matched against the app container's insurance list, so an id with
			// no entry there adds no payer.
			List<Insurance> insList = Insurance.getListForIdList(insIdList, appDataCont.getInsurances(false, false));
			if (ValneVo.NotNullOrEmpty(insList)) {
				foreach (Insurance ins in insList) {
					// An insurance without an HL7 payer type code is skipped, since the payer code
					// is built from it.
					if (string.IsNullOrEmpty(ins.hl7PayerTypeCode)) continue;
					// The insurance on file stands for the payer over the whole reporting period.
					DataWrapper payerDataWrap = addDataWrap(ins, null, ins, new Code(ins.hl7PayerTypeCode, ins.Name, null, "2.16.840.1.113883.3.221.5", "SOP"), EnumTypes_CQM.DataType.PatientCharacteristicPayer, (reportingPeriod != null ? reportingPeriod.startDate : startDT), (reportingPeriod != null ? reportingPeriod.endDate : endDT));
					// The value code is set to the same code as Code, so the payer type can be
					// found either way.
					payerDataWrap.ValueCode = payerDataWrap.Code;
				}
			}
			if (ThreadWrapper.cancelled(bwWrap)) return;

			// Each exam is an encounter, timed by a same-day appointment when one has a duration; its
			// diagnosis and billing code fields, its coded CQM fields and its prescriptions go with it.
			AuditLog_RecordAction.AddWrapper alAddWrap = null;
			// Only diagnosis and billing code fields are read through MedComp.getValues; the coded
			// CQM fields come from mcFidDataTypes below.
			List<int> mcCodeTypeList = new List<int>() { (int)Field.FieldType.diagCode, (int)Field.FieldType.billCode };
			if (ValneVo.NotNullOrEmpty(mcs_dateTimeSorted_list)) {
				foreach (MedComp mc in mcs_dateTimeSorted_list) {
					if (ThreadWrapper.cancelled(bwWrap)) return;
					// An exam with no start time adds nothing at all, since every wrapper below is
					// dated from it.
					if (!mc.startDateTime.HasValue) continue;
					// Unless includeMedicalRecordsWithIgnoreMu is set, exams whose ignore flag is
					// true in their XML are skipped.
					if (!includeMedicalRecordsWithIgnoreMu && CNIcomponent.getBoolFromXML(mc.xml, MedComp.FID_IGNORE_MEDREC.ToString())) continue;

					DateTime encounterStart = mc.startDateTime.Value;
					// With no end time, the encounter starts and ends at the same moment.
					DateTime encounterEnd = (mc.endDateTime.HasValue ? mc.endDateTime.Value : encounterStart);
					Schedule appt_searchFor = new Schedule();
					appt_searchFor.date = encounterStart.Date;
					// The probe carries only a date, and CompareDateDay matches on the day, so the
					// first appointment that day in the date-sorted list is used.
					Schedule appt = ValneVo.SearchList_GetFirstMatching(appt_searchFor, appt_dateTimeSorted_list, NORMETOObject.CompareDateDay());
					// The appointment's times replace the exam's only when the appointment has a
					// positive duration and both times exist. Example: exam at 10:05 and a
					// same-day appointment from 9:30 to 10:00 give an encounter from 9:30 to
					// 10:00.
					if (appt != null && appt.duration > 0 && appt.getStartTime().HasValue && appt.getEndTime().HasValue) {
						encounterStart = appt.getStartTime().Value;
						encounterEnd = appt.getEndTime().Value;
					}
					addDataWrap(mc, null, mc, null, EnumTypes_CQM.DataType.Encounter, encounterStart, encounterEnd);

					// The "r" suffix reads the coded part of each field; fieldWrap.getCodeList
					// then gives the codes that become wrappers.
					List<FieldWrapper> fieldWrapList = MedComp.getValues(appDataCont, new List<MedComp>() { mc }, null, null, "r", mcCodeTypeList, true, true, out alAddWrap);
					if (ValneVo.NotNullOrEmpty(fieldWrapList)) {
						foreach (FieldWrapper fieldWrap in fieldWrapList) {
							// Diagnosis code fields become Diagnosis; billing code fields become
							// Procedure.
							EnumTypes_CQM.DataType dataType = (fieldWrap.field.type == Field.FieldType.diagCode ? EnumTypes_CQM.DataType.Diagnosis : EnumTypes_CQM.DataType.Procedure);
							addMcFieldDataWraps(mc, fieldWrap.field.fid, (int)fieldWrap.field.type, dataType, fieldWrap.getCodeList(), null);
						}
					}
					// Each mapped fid is read twice: the code under fid plus "r" and the plain
					// value under fid. Example: a BMI field holding "27.4" with no code gives one
					// wrapper with no code and a numeric value of 27.4.
					foreach (KeyValuePair<int, EnumTypes_CQM.DataType> fidDataType in mcFidDataTypes) {
						FieldWrapper codeWrap = new FieldWrapper();
						codeWrap.value = mc.getValue(fidDataType.Key.ToString() + "r");
						string value = mc.getValue(fidDataType.Key.ToString());
						List<Code> codeList = codeWrap.getCodeList();
						// A fid with neither a code nor a value adds nothing for this exam.
						if (ValneVo.NotNullOrEmpty(codeList) || !string.IsNullOrEmpty(value)) addMcFieldDataWraps(mc, fidDataType.Key, null, fidDataType.Value, codeList, value);
					}
					List<BasicOrder> drugList = mc.getMedRecDrugs(out alAddWrap);
					// Prescriptions on the exam become medication orders that start and end at the
					// exam's start time.
					if (ValneVo.NotNullOrEmpty(drugList)) foreach (BasicOrder order in drugList) addDataWrap(mc, null, order, getOrderCode(order), EnumTypes_CQM.DataType.MedicationOrder, mc.startDateTime, mc.startDateTime);
				}
			}

			// Billed codes are procedures (the engine also offers them to encounter conditions), the
			// invoice's diagnosis codes are diagnoses.
			if (ValneVo.NotNullOrEmpty(inv_dateTimeSorted_list)) {
				foreach (Invoice inv in inv_dateTimeSorted_list) {
					// Invoices with no date, or with a void date, add nothing.
					if (!inv.date.HasValue || inv.void_date.HasValue) continue;
					// Each transaction that is not void and has a code becomes a Procedure dated
					// on the invoice date; blank codes are skipped.
					if (ValneVo.NotNullOrEmpty(inv.trans)) foreach (Trans trans in inv.trans) if (!trans.isVoid() && !string.IsNullOrEmpty(trans.Code)) addDataWrap(inv, null, trans, new Code(trans.Code, trans.Description), EnumTypes_CQM.DataType.Procedure, inv.date, inv.date);
					if (ValneVo.NotNullOrEmpty(inv.Diags)) foreach (DiagCode diag in inv.Diags) if (!string.IsNullOrEmpty(diag.code)) addDataWrap(inv, null, diag, new Code(diag.code, diag.diag), EnumTypes_CQM.DataType.Diagnosis, inv.date, inv.date);
				}
			}
			if (ThreadWrapper.cancelled(bwWrap)) return;

			// Problems come from two places, MedComp problems and EHR problem files.
			// addProblemDataWrap drops those without a code.
			if (ValneVo.NotNullOrEmpty(retCont.mcs_mrp_list)) foreach (MedRecProblem prob in retCont.mcs_mrp_list) addProblemDataWrap(prob, prob);
			if (ValneVo.NotNullOrEmpty(retCont.ehrFile_prob_problemWrap_list)) foreach (problemWrapper probWrap in retCont.ehrFile_prob_problemWrap_list) addProblemDataWrap(probWrap, probWrap.Problem);

			// EHR files, one record kind per file number.
			foreach (File file in ehrFile_medHist_dateTimeSorted_list ?? new List<File>()) {
				// A file that is missing or has no data reads as null and adds nothing.
				BasicOrder order = readEhrFile<BasicOrder>(file);
				// An unset order date (DateTime.MinValue) falls back to the file date; an unset
				// end date leaves the medication open-ended.
				if (order != null) addDataWrap(file, null, order, getOrderCode(order), EnumTypes_CQM.DataType.MedicationActive, getDate(order.Date) ?? file.date, getDate(order.EndDate));
			}
			foreach (File file in ehrFile_labTest_dateTimeSorted_list ?? new List<File>()) {
				BasicOrder order = readEhrFile<BasicOrder>(file);
				if (order != null) addDataWrap(file, null, order, getOrderCode(order), EnumTypes_CQM.DataType.LabTest, getDate(order.Date) ?? file.date, getDate(order.EndDate));
			}
			foreach (File file in ehrFile_labResult_dateTimeSorted_list ?? new List<File>()) {
				LabResult labResult = readEhrFile<LabResult>(file);
				// Lab files with no observation requests, and requests with no results, add
				// nothing.
				if (labResult == null || !ValneVo.NotNullOrEmpty(labResult.ObservationRequests)) continue;
				foreach (ObservationRequest request in labResult.ObservationRequests) {
					if (!ValneVo.NotNullOrEmpty(request.Results)) continue;
					foreach (ObservationResult result in request.Results) {
						// Results without an observation code are skipped, since that code is the
						// wrapper's code.
						if (result.ObsID == null || string.IsNullOrEmpty(result.ObsID.Code)) continue;
						// When the observation time is not specified, the file date is used for
						// both start and end.
						DateTime? resultDate = (result.ObsTimeSpecified ? result.ObsTime : file.date);
						DataWrapper resultDataWrap = addDataWrap(file, null, result.Value, new Code(result.ObsID.Code, result.ObsID.Name), EnumTypes_CQM.DataType.LabResult, resultDate, resultDate);
						decimal number;
						// The text value is always stored; a value that parses as a decimal also
						// gets a numeric value with the unit code. Example: "6.8" becomes 6.8,
						// while "positive" stays text only.
						if (decimal.TryParse(result.Value, out number)) resultDataWrap.numericValue = new NumericValue(number, (result.Units != null ? result.Units.Code : null), null, null);
					}
				}
			}
			foreach (File file in ehrFile_proc_dateTimeSorted_list ?? new List<File>()) {
				MedRecProcedure proc = readEhrFile<MedRecProcedure>(file);
				if (proc == null || proc.code == null) continue;
				// The start falls back from the effective start to the procedure date to the file
				// date. The file's fid is passed so the engine can tell fields apart.
				DataWrapper procDataWrap = addDataWrap(file, proc.fid, proc, new Code(proc.code.Code, proc.code.Text, null, proc.code.CodingSystem), EnumTypes_CQM.DataType.Procedure, proc.effectiveStartDateTime ?? proc.date ?? file.date, proc.effectiveEndDateTime);
				// Translation codes from the procedure go with the wrapper.
				procDataWrap.translationCodeList = proc.TranslationCodeList;
			}
			foreach (File file in ehrFile_intervention_dateTimeSorted_list ?? new List<File>()) {
				MedRecIntervention intervention = readEhrFile<MedRecIntervention>(file);
				if (intervention == null || intervention.code == null) continue;
				// One intervention can add two wrappers: performed when a performed start exists,
				// and order when an effective start or date exists.
				if (intervention.performedStartDateTime.HasValue) addDataWrap(file, intervention.fid, intervention, intervention.code, EnumTypes_CQM.DataType.InterventionPerformed, intervention.performedStartDateTime, intervention.performedEndDateTime);
				if ((intervention.effectiveStartDateTime ?? intervention.date).HasValue) addDataWrap(file, intervention.fid, intervention, intervention.code, EnumTypes_CQM.DataType.InterventionOrder, intervention.effectiveStartDateTime ?? intervention.date, intervention.effectiveEndDateTime);
			}
			foreach (File file in ehrFile_diagnosticStudy_dateTimeSorted_list ?? new List<File>()) {
				MedRecDiagnosticStudy study = readEhrFile<MedRecDiagnosticStudy>(file);
				if (study == null || study.code == null) continue;
				// A study can be both performed and ordered. The ordered wrapper starts and ends
				// at the ordered time.
				if (study.performedStartDateTime.HasValue) addDataWrap(file, study.fid, study, study.code, EnumTypes_CQM.DataType.DiagnosticStudyPerformed, study.performedStartDateTime, study.performedEndDateTime);
				if (study.orderedDateTime.HasValue) addDataWrap(file, study.fid, study, study.code, EnumTypes_CQM.DataType.DiagnosticStudyOrdered, study.orderedDateTime, study.orderedDateTime);
			}
			foreach (File file in ehrFile_device_dateTimeSorted_list ?? new List<File>()) {
				MedRecDevice device = readEhrFile<MedRecDevice>(file);
				if (device == null || device.code == null) continue;
				if (device.appliedDateTime.HasValue) addDataWrap(file, device.fid, device, device.code, EnumTypes_CQM.DataType.DeviceApplied, device.appliedDateTime, device.appliedDateTime);
				// The device order is dated from the ordered time, or from the device date when
				// there is no ordered time, and starts and ends there.
				if ((device.orderedDateTime ?? device.date).HasValue) addDataWrap(file, device.fid, device, device.code, EnumTypes_CQM.DataType.DeviceOrder, device.orderedDateTime ?? device.date, device.orderedDateTime ?? device.date);
			}
			foreach (File file in ehrFile_immunization_dateTimeSorted_list ?? new List<File>()) {
				Immunization immunization = readEhrFile<Immunization>(file);
				// Immunizations need an administered code; without one the file adds nothing.
				if (immunization == null || immunization.AdministeredId == null || string.IsNullOrEmpty(immunization.AdministeredId.Code)) continue;
				// DateSet decides between the immunization's own date and the file date.
				DateTime? givenDate = (immunization.DateSet ? immunization.Date : file.date);
				addDataWrap(file, null, immunization, new Code(immunization.AdministeredId.Code, immunization.AdministeredId.Name), EnumTypes_CQM.DataType.Immunization, givenDate, givenDate);
			}
			foreach (File file in ehrFile_allergy_dateTimeSorted_list ?? new List<File>()) {
				DrugAllergy allergy = readEhrFile<DrugAllergy>(file);
				if (allergy == null) continue;
				// The drug's Rx code, with the brand name as its text, is preferred. Otherwise the
				// SNOMED code is used, and a null one skips the allergy.
				Code allergyCode = (allergy.Drug != null && !string.IsNullOrEmpty(allergy.Drug.RxCode) ? new Code(allergy.Drug.RxCode, allergy.Drug.BrandName) : allergy.SnomedCode);
				// Start and end dates come from DrugAllergy helpers, which are given the file date
				// along with the allergy.
				if (allergyCode != null) addDataWrap(file, null, allergy, allergyCode, EnumTypes_CQM.DataType.Allergy, DrugAllergy.getStartDate(file.date, allergy), DrugAllergy.getEndDate(file.date, allergy));
			}
			foreach (File file in ehrFile_smokingStatus_dateTimeSorted_list ?? new List<File>()) {
				MedRecSmokingStatus smokingStatus = readEhrFile<MedRecSmokingStatus>(file);
				if (smokingStatus == null || string.IsNullOrEmpty(smokingStatus.code)) continue;
				// The code decides which one a measure's value set takes: tobacco user or non-user.
				addDataWrap(file, null, smokingStatus, new Code(smokingStatus.code, smokingStatus.code2), EnumTypes_CQM.DataType.TobaccoUse, smokingStatus.obsStartDateTime ?? smokingStatus.startDateTime ?? file.date, smokingStatus.obsEndDateTime ?? smokingStatus.endDateTime);
				addDataWrap(file, null, smokingStatus, new Code(smokingStatus.code, smokingStatus.code2), EnumTypes_CQM.DataType.TobaccoNonUser, smokingStatus.obsStartDateTime ?? smokingStatus.startDateTime ?? file.date, smokingStatus.obsEndDateTime ?? smokingStatus.endDateTime);
			}
		}

		/// <summary>
		/// Adds a wrapper to both lists, numbered from dataWrap_lastId, so the two stay the same size.
		/// </summary>
		private DataWrapper addDataWrap(object parentData, int? fid, object data, Code code, EnumTypes_CQM.DataType dataType, DateTime? startDate, DateTime? endDate) {
			// The start date is passed both as the entry date and as the start date. The field
			// type, bool value and numeric value are left null.
			DataWrapper dataWrap = initDataWrapper(this, parentData, fid, null, data, code, null, null, dataType, startDate, startDate, endDate, ref dataWrap_lastId);
			ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
			// The second list stays sorted by data type then id, so all wrappers of one data type
			// sit together.
			ValneVo.InsertIntoSortedList(ref dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
			return dataWrap;
		}

		/// <summary>
		/// One wrapper per code of a MedComp field (one without a code when the field holds only a
		/// value); Yes/No (1/0) becomes the bool value, another number the numeric value. The field
		/// info sets the dates and translation codes, and the first translation code stands in for a
		/// missing code.
		/// </summary>
		private void addMcFieldDataWraps(MedComp mc, int fid, int? fieldType, EnumTypes_CQM.DataType dataType, List<Code> codeList, string value) {
			// A list holding one null entry makes the loop run once, so a field with only a value
			// still gets a wrapper.
			if (!ValneVo.NotNullOrEmpty(codeList)) codeList = new List<Code>() { null };
			foreach (Code code in codeList) {
				// Entry, start and end dates are all the exam start; the field info applied below
				// can change them.
				DataWrapper dataWrap = initDataWrapper(this, mc, fid, fieldType, value, code, null, null, dataType, mc.startDateTime, mc.startDateTime, mc.startDateTime, ref dataWrap_lastId);
				decimal number;
				// Only these exact strings count as booleans, with case mattering. "0" therefore
				// becomes false, never the number 0, and "120" becomes a numeric value of 120.
				if (string.Equals(value, "Yes") || string.Equals(value, "1") || string.Equals(value, "True")) dataWrap.boolValue = true;
				else if (string.Equals(value, "No") || string.Equals(value, "0") || string.Equals(value, "False")) dataWrap.boolValue = false;
				else if (decimal.TryParse(value, out number)) dataWrap.numericValue = new NumericValue(number, null, null, null);
				updateDataWrapWithMcFi(dataWrap, mc, fid);
				// Filled after updateDataWrapWithMcFi because the translation codes are only set
				// there; an empty list leaves Code null.
				if (dataWrap.Code == null) dataWrap.Code = ValneVo.getValueAtIndex(dataWrap.translationCodeList, 0);
				ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
				ValneVo.InsertIntoSortedList(ref dataWrapListDataTypeIdSorted, dataWrap, DataWrapper.CompareDataTypeAndId());
			}
		}

		/// <summary>
		/// parentData is the record that holds the problem, so an EHR problem wrapper links back to
		/// its problemWrapper rather than to the problem itself.
		/// </summary>
		private void addProblemDataWrap(object parentData, MedRecProblem prob) {
			// Problems without a code are dropped.
			if (prob == null || prob.code == null || string.IsNullOrEmpty(prob.code.Code)) return;
			// The problem type tells a symptom from a diagnosis.
			EnumTypes_CQM.DataType dataType = (prob.type != null && string.Equals(prob.type.Code, "418799008") ? EnumTypes_CQM.DataType.Symptom : EnumTypes_CQM.DataType.Diagnosis);
			// The problem's start and end dates become the wrapper's dates, and its fid is kept.
			DataWrapper dataWrap = addDataWrap(parentData, prob.fid, prob, new Code(prob.code.Code, prob.code.Text, null, prob.code.CodingSystem), dataType, prob.startDate, prob.endDate);
			dataWrap.translationCodeList = prob.TranslationCodeList;
		}

		/// <summary>
		/// The records of the listed doctors, merged back into date order. Without a doctor list the
		/// date-sorted list is returned as it is.
		/// </summary>
		private static List<T> narrowToDocs<T>(List<int> empidList, List<T> dateTimeSortedList, List<T> empidAndDateTimeSortedList) where T : NORMETOObject, new() {
			// Returns the same list object when there is no doctor filter.
			if (!ValneVo.NotNullOrEmpty(empidList)) return dateTimeSortedList;
			List<T> list = null;
			foreach (int empid in empidList) {
				// The probe needs only empid, which is why T must have a parameterless
				// constructor. CompareEmpid finds all records of that doctor in the empid-sorted
				// list.
				T searchFor = new T();
				searchFor.empid = empid;
				// Each doctor's records are merged into one list ordered by date and then id.
				// Example: doctors [0, 12] give the records with no doctor and those of doctor 12,
				// interleaved by date.
				ValneVo.InsertListIntoSortedList(ref list, ValneVo.SearchList_GetAllMatching(searchFor, empidAndDateTimeSortedList, NORMETOObject.CompareEmpid()), NORMETOObject.CompareDateTimeAndId(), true);
			}
			return list;
		}

		/// <summary>
		/// The newest coded value of a demographic MedComp field, looked up in its code list; codes
		/// not in the list are dropped.
		/// </summary>
		private List<SelectableItem> getDemogSiList(int fid, List<SelectableItem> codeSortedList) {
			// The pre-collected demographic field wrappers are tried first, matched by fid.
			FieldWrapper fieldWrap = ValneVo.SearchList_GetFirstMatching(new FieldWrapper(new Field(fid)), patDataRetrievalCont.mcs_demog_fieldWrapList, FieldWrapper.GetFidComparer());
			// The fallback walks exams newest first and takes the first non-empty coded value;
			// "[]" counts as empty.
			if (fieldWrap == null && ValneVo.NotNullOrEmpty(patDataRetrievalCont.mcs_dateTimeDescSorted_list)) {
				foreach (MedComp mc in patDataRetrievalCont.mcs_dateTimeDescSorted_list) {
					string value = mc.getValue(fid.ToString() + "r");
					if (string.IsNullOrEmpty(value) || string.Equals(value, "[]")) continue;
					fieldWrap = new FieldWrapper(new Field(fid));
					fieldWrap.value = value;
					break;
				}
			}
			// No field, or a field without codes, gives null.
			if (fieldWrap == null || !ValneVo.NotNullOrEmpty(fieldWrap.getCodeSelectableItemList())) return null;
			List<SelectableItem> siList = null;
			foreach (SelectableItem si in fieldWrap.getCodeSelectableItemList()) {
				// Each code is looked up in the sorted code list, and the list's own item is kept.
				// If no code matches, siList stays null.
				SelectableItem found = ValneVo.SearchList_GetFirstMatching(si, codeSortedList, SelectableItem.CompareCode());
				if (found != null) ValneVo.Add(ref siList, found);
			}
			return siList;
		}

		/// <summary>
		/// A medication order carries the drug's RxNorm code; other orders their own code.
		/// </summary>
		private static Code getOrderCode(BasicOrder order) {
			// A medication order with an Rx code uses that code with the order's name as its text.
			if (order.Item is MedicationOrder && ((MedicationOrder)order.Item).Drug != null && !string.IsNullOrEmpty(((MedicationOrder)order.Item).Drug.RxCode))
				return new Code(((MedicationOrder)order.Item).Drug.RxCode, order.Name);
			// Other orders use their own code. With no code the result is null, and the callers
			// still add the wrapper without a code.
			if (string.IsNullOrEmpty(order.Code)) return null;
			return new Code(order.Code, order.Name);
		}

		/// <summary>
		/// DateTime.MinValue stands for an unset date and becomes null, so callers can fall back
		/// with ??.
		/// </summary>
		private static DateTime? getDate(DateTime date) {
			if (date == DateTime.MinValue) return null;
			return date;
		}

		/// <summary>
		/// A missing file or missing data gives default(T), which is null for the record classes
		/// read here. Otherwise the bytes are turned into a string and deserialized as T.
		/// </summary>
		private static T readEhrFile<T>(File file) {
			if (file == null || file.data == null) return default(T);
			return NORMETOAdmin.Deserialize<T>(Wrapper.ByteArrayToStr(file.data), true);
		}
	}
}
