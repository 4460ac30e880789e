using System;
using System.Collections.Generic;
using System.Data.Common;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
	public partial class PatientDataContainer_ValvaRel : PatientDataContainer {

		public MassPatientDataQuery.Output massPatDataQuery_output;
		public PatientDataRetrievalContainer patDataRetrievalCont;
		public List<int> insIdList;
		public List<SelectableItem> raceSiList;
		public List<SelectableItem> raceMoreGranularSiList;
		public SelectableItem ethnicitySi;
		public List<MedComp> mcs_dateTimeSorted_list;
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
		public Patient PatientProp {
			get {
				// Returns null, not an exception, when the stored patient is some other type.
				if (patient == null || !(patient is Patient)) return null;
				else return (Patient)patient;
			}
			set {
				patient = value;
			}
		}
		
		public PatientDataContainer_ValvaRel() {
		}
		/// <summary>
		/// Passes false to the base so no init runs there; init runs below only after patient and
		/// the query containers are set.
		/// </summary>
		public PatientDataContainer_ValvaRel(object parent, int acctid, Patient patient, List<int> docEmpidSortedList, bool includeRecsWhereDocNotSet, bool andIgnoreDocSetForPat, bool includeMedicalRecordsWithIgnoreMu, Dictionary<string, int> medRecFields, DateTime? startDate, DateTime? endDate, MassPatientDataQuery.Output massPatDataQuery_output, PatientDataRetrievalContainer patDataRetrievalCont, AppDataContainer_ValvaRel appDataContainer, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, bool shouldInit, out bool success) : base(parent, acctid, docEmpidSortedList, includeRecsWhereDocNotSet, andIgnoreDocSetForPat, includeMedicalRecordsWithIgnoreMu, medRecFields, startDate, endDate, appDataContainer, reportingPeriod, bwWrap, false, out success) {
			// Null arguments leave the current field values in place.
			if (patient != null) this.patient = patient;
			if (massPatDataQuery_output != null) this.massPatDataQuery_output = massPatDataQuery_output;
			if (patDataRetrievalCont != null) this.patDataRetrievalCont = patDataRetrievalCont;
			if (shouldInit) init();
		}
		protected override PatientDataContainer initInstance() {
			return new PatientDataContainer_ValvaRel();
		}
		/// <summary>
		/// Copies references, not contents, so the clone shares these lists with this instance.
		/// insIdList, the query containers and the other sorted lists are not carried over.
		/// </summary>
		protected override void clone2(PatientDataContainer clone) {
			// Only a clone made by initInstance of this type is accepted.
			if (clone == null || !(clone is PatientDataContainer_ValvaRel)) throw new Exception();
			PatientDataContainer_ValvaRel temp = (PatientDataContainer_ValvaRel)clone;
			base.clone2(temp);
			temp.patient = patient;
			temp.raceSiList = raceSiList;
			temp.raceMoreGranularSiList = raceMoreGranularSiList;
			temp.ethnicitySi = ethnicitySi;
			temp.mcs_dateTimeSorted_list = mcs_dateTimeSorted_list;
		}
		public override DataWrapper initDataWrapper(object parent, object parentData, int? fid, int? fieldType, object data, Code code, bool? boolValue, NumericValue numericValue, EnumTypes_CQM.DataType? dataType, DateTime? entryDate, DateTime? startDate, DateTime? endDate, ref long lastId) {
			return new DataWrapper_ValvaRel(parent, parentData, fid, fieldType, data, code, boolValue, numericValue, dataType, entryDate, startDate, endDate, ref lastId);
		}
		
		/// <summary>
		/// The query output and sorted lists are only needed while loading. Race, ethnicity and
		/// insurance ids are kept until the totals are calculated.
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
		/// Patient, insurance, race and ethnicity data are released only after the totals are done.
		/// </summary>
		public override void clearData_postCalculateMeasureResultTotals() {
			base.clearData_postCalculateMeasureResultTotals();
			PatientProp = null;
			insIdList = null;
			raceSiList = null;
			raceMoreGranularSiList = null;
			ethnicitySi = null;
		}

		public override void init() {
			try {
				init2();
			} catch (Exception) {
				throw;
			} finally {
				// Runs even when init2 throws, so the temporary lists are dropped on failure too;
				// the exception is still rethrown.
				clearData_postInit();
			}
		}
	}
}
