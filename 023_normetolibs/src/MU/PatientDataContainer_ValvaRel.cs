/*
 * Turns one patient's records from a MassPatientDataQuery.Output into DataWrapper entries in
 * dataWrapListIdSorted, which the base PatientDataContainer works from. The nested
 * PatientDataRetrievalContainer takes this patient's slice of the query output by acctid and keeps
 * it in date order. It also makes copies sorted by empid, locid and dataType, so each doctor's or
 * location's records can be taken as one slice. init runs init2 and then clearData_postInit. init2
 * goes through docEmpidSortedList and locidSortedList in a fixed order. Encounters are built from
 * medical records first, because the later reconciliation and summary-of-care passes set flags on
 * those Encounter objects and link records to them. run_massPatientDataQuery is a static helper
 * that builds the Output the retrieval container reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;
using static normeto.opti.utilities.ValneVo;
using normeto.libs;
using System.Drawing;
using System.Security.AccessControl;

namespace normeto.libs.MU
{
    /// <summary>
    /// A container for all data related to the patient
    /// </summary>
    public class PatientDataContainer_ValvaRel : PatientDataContainer
    {
        // class variables with commonly used headers
        public normeto.libs.MassPatientDataQuery.Output massPatDataQuery_output;
        /// <summary>
        /// Either passed to the constructor or built by init2 from massPatDataQuery_output. init2
        /// reads all of its sorted lists, and clearData_postInit sets it back to null once init
        /// finishes, so it exists only while init is running.
        /// </summary>
        public PatientDataRetrievalContainer patDataRetrievalCont;
        /// <summary>
        /// Set by init2 to the retrieval container's date-ordered list, so both refer to the same
        /// List object. clone2 assigns this same reference to the clone.
        /// </summary>
        public List<MedComp> mcs_dateTimeSorted_list;

        /// <summary>
        /// Appointments are in this container instead of PatientDataContainer
        /// because, depending on ccdUploadActionPerson and ccdDateRangeFilter,
        /// they may come from a different source than what PatientDataContainer is 
        /// able to make available when this is instantiated.
        /// </summary>
        public List<Schedule> appt_dateTimeSorted_list;
        /// <summary>
        /// Filled by init2: either merged from each listed doctor's invoices in date order, or the
        /// retrieval container's own list when there is no doctor filter. clearData_postInit sets
        /// it to null.
        /// </summary>
        public List<Invoice> inv_dateTimeSorted_list;
        /// <summary>
        /// Lab-test files, filled the same way as the invoice list. In the doctor-filtered case
        /// they are merged with NORMETOObject.CompareDate. clearData_postInit sets it to null.
        /// </summary>
        public List<File> ehrFile_labTest_dateTimeSorted_list;

        /// <summary>
        /// Typed view of the base field patient. The getter returns null unless patient holds a
        /// normeto.libs.Patient. The setter stores any value without a type check, so the getter
        /// decides what counts as a patient.
        /// </summary>
        public normeto.libs.Patient PatientProp
        {
            get
            {
                // The is test is also false for null, so a null patient and a patient of another
                // type both give null here.
                if (this.patient == null || !(this.patient is normeto.libs.Patient))
                    return null;
                else return (normeto.libs.Patient)this.patient;
            }
            set
            {
                this.patient = value;
            }
        }

        #region constructors
        /// <summary>
        /// Empty constructor used by initInstance. Its own body does nothing and it never calls
        /// init, so an instance made this way has data only after clone2 or later assignments.
        /// </summary>
        public PatientDataContainer_ValvaRel() : base() { }

        /// <summary>
        /// Passes false in the position where this constructor receives shouldInit, so the base
        /// constructor is not asked to initialise before this class's fields are set. It then
        /// stores the non-null arguments and calls init last, only when shouldInit is true. success
        /// comes only from the base constructor's out parameter.
        /// </summary>
        public PatientDataContainer_ValvaRel
        (
            object parent, int acctid, normeto.libs.Patient patient, List<int> docEmpidSortedList, List<int> locidSortedList,
            bool includeRecsWhereDocNotSet, bool andIgnoreDocSetForPat, bool includeMedicalRecordsWithIgnoreMu, 
            Dictionary<string, int> medRecFields, DateTime? startDate, DateTime? endDate, MassPatientDataQuery.Output massPatDataQuery_output, PatientDataRetrievalContainer patDataRetrievalCont, 
            AppDataContainer_ValvaRel appDataContainer, 
            ReportingPeriod reportingPeriod, bool ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec, 
            ThreadWrapper bwWrap, bool shouldInit, out bool success
        )
            : base
            (
                parent, acctid, docEmpidSortedList, locidSortedList, includeRecsWhereDocNotSet, 
                andIgnoreDocSetForPat, includeMedicalRecordsWithIgnoreMu, medRecFields, startDate, 
                endDate, appDataContainer, reportingPeriod, ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec, 
                bwWrap, false, out success
            )
        {
            // A null argument leaves the field unchanged rather than clearing it. A patient given
            // here can still be replaced in init2 when the retrieval container finds one for the
            // acctid.
            if (patient != null)
                this.patient = patient;

            if (massPatDataQuery_output != null)
                this.massPatDataQuery_output = massPatDataQuery_output;

            if (patDataRetrievalCont != null)
                this.patDataRetrievalCont = patDataRetrievalCont;

            // init must come after the three assignments above: init2 needs
            // massPatDataQuery_output to build a retrieval container when patDataRetrievalCont was
            // not supplied.
            if (shouldInit)
                init();
        }
        #endregion

        /// <summary>
        /// Returns an empty instance of this subclass, so a clone created through this hook passes
        /// the type check in clone2.
        /// </summary>
        protected override PatientDataContainer initInstance()
        {
            return new PatientDataContainer_ValvaRel();
        }
        /// <summary>
        /// Throws for a null clone or any other container type. It lets the base copy its state
        /// first and then assigns patient and mcs_dateTimeSorted_list. Both are reference
        /// assignments, so the clone and the source share the same patient object and list. The
        /// appointment, invoice and lab-test lists are not copied here.
        /// </summary>
        protected override void clone2(PatientDataContainer clone)
        {
            if (clone == null || !(clone is PatientDataContainer_ValvaRel))
                throw new System.Exception();

            PatientDataContainer_ValvaRel clone2 = (PatientDataContainer_ValvaRel)clone;

            base.clone2(clone2);

            clone2.patient = patient;
            clone2.mcs_dateTimeSorted_list = mcs_dateTimeSorted_list;
        }


        #region DataWrapper
        /// <summary>
        /// This returns a version of DataWrapper with extra class variables.
        /// These additional class variables are used to support CCDs and CCRs.
        /// </summary>
        public override DataWrapper initDataWrapper
        (
            object parent, object parentData, int? fid, int? fieldType, 
            object data, Code code, bool? boolValue, 
            EnumTypes.DataType? dataType, DateTime? entryDate, DateTime? startDate, DateTime? endDate
        )
        {
            // Passes every argument unchanged and in the same order to DataWrapper_ValvaRel, so
            // callers of this factory receive the subclass type.
            return new DataWrapper_ValvaRel(parent, parentData, fid, fieldType, data, code, boolValue, dataType, entryDate, startDate, endDate);
        }
        #endregion

        /// <summary>
        /// init's finally block calls this, so it runs after every init attempt, whether init2
        /// returned or threw. After the base cleanup it drops the query output, the retrieval
        /// container and the four per-patient lists. Any later use of them must happen inside
        /// init2.
        /// </summary>
        public override void clearData_postInit()
        {
            base.clearData_postInit();

            massPatDataQuery_output = null;
            patDataRetrievalCont = null;
            mcs_dateTimeSorted_list = null;
            appt_dateTimeSorted_list = null;
            inv_dateTimeSorted_list = null;
            ehrFile_labTest_dateTimeSorted_list = null;
        }

        /// <summary>
        /// Adds nothing to the base cleanup at this stage.
        /// </summary>
        public override void clearData_postCalculate()
        {
            base.clearData_postCalculate();
        }

        /// <summary>
        /// After the base clears the totals, this also releases the patient reference through
        /// PatientProp's setter.
        /// </summary>
        public override void clearData_postCalculateMeasureResultTotals()
        {
            base.clearData_postCalculateMeasureResultTotals();

            PatientProp = null;
        }

        /// <summary>
        /// init2 does the work. The finally block makes sure clearData_postInit runs on both
        /// success and failure. The catch uses a bare throw;, so the caller receives the original
        /// exception with its stack trace.
        /// </summary>
        public override void init()
        {
            try
            {
                init2();
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                // Runs last, so the retrieval lists are gone once init returns or throws.
                clearData_postInit();
            }
        }
        /// <summary>
        /// Builds every DataWrapper for this patient in this order: e-prescriptions, encounters and
        /// medication orders from medical records, reconciliation flags on encounters, received
        /// summary-of-care records linked to encounters, portal and API access, handouts, patient
        /// files, portal log entries, API access records, secure messages, reminders,
        /// patient-generated data, transmitted summaries, and lab and radiology orders. Most passes
        /// take records per doctor from docEmpidSortedList, and many also per location from
        /// locidSortedList.
        /// </summary>
        private void init2()
        {
            // Preconditions: the app container must be the ValvaRel type, and the reporting period
            // must have both a start and an end date. Every period filter below reads those two
            // values without checking them again.
            if (!(appDataContainer != null && appDataContainer is AppDataContainer_ValvaRel) || reportingPeriod == null || !reportingPeriod.startDate.HasValue || !reportingPeriod.endDate.HasValue)
                throw new System.Exception();
            // The precondition check above makes this cast succeed.
            AppDataContainer_ValvaRel appDataCont = ((AppDataContainer_ValvaRel)appDataContainer);

            // Built with shouldInit true. Its init throws if massPatDataQuery_output is null, and
            // it stops early without an error if bwWrap reports cancellation. It uses this
            // container's startDT and endDT.
            if (patDataRetrievalCont == null)
                patDataRetrievalCont = new PatientDataRetrievalContainer(acctid, startDT, endDT, massPatDataQuery_output, appDataCont, includeMedicalRecordsWithIgnoreMu, bwWrap, true);

            // A patient found in the query output by acctid replaces any patient given to the
            // constructor. If none is found, the constructor's patient stays.
            if (patDataRetrievalCont.patient != null)
                PatientProp = patDataRetrievalCont.patient;
            if (PatientProp != null)
            {
                // birthday is read only when a Patient object is available. Otherwise it keeps
                // whatever value it already had.
                birthday = PatientProp.birthday;
            }
            // Shares the container's date-ordered list. No copy is made.
            mcs_dateTimeSorted_list = patDataRetrievalCont.mcs_dateTimeSorted_list;

            // Reusable search keys. Each search below puts a new object here and sets only the
            // fields its comparer reads, so no value is left over from an earlier search.
            MeaningfulUse_Record muRec_busy = null;
            MeaningfulUse_Record_File muRecFile_busy = null;
            MeaningfulUse_Record_SecureEmail muRecSecureEmail_busy = null;
            MeaningfulUse_Record_EprescribePrescription muRecEprescribePrescription_busy = null;
            // With a doctor filter, each listed doctor's appointments, invoices and lab-test files
            // are merged into this container's lists. Without one, the container's full lists are
            // used.
            if (NotNullOrEmpty<int>(docEmpidSortedList))
            {
                // Decides whether empid 0 joins the doctor filter. It is always added when
                // andIgnoreDocSetForPat is true. Otherwise it is added only when the patient's
                // primary doctor empid is positive and is found in docEmpidSortedList. Example:
                // filter [12, 40] with primary doctor 40 becomes [0, 12, 40]; with primary doctor
                // 7 it stays [12, 40].
                bool okayToAddZero = true;
                if (!andIgnoreDocSetForPat)
                {
                    okayToAddZero = PatientProp != null && PatientProp.getPrimaryDrEmpid() > 0 && ValneVo.SearchList_GetFirstMatching(PatientProp.getPrimaryDrEmpid(), docEmpidSortedList, NORMETOInt.CompareNormal(), 0) > 0;
                }
                // docEmpidSortedList is passed by ref and is the base field, so an added 0 also
                // applies to every later doctor loop in init2, not just to this merge.
                if (okayToAddZero)
                    ValneVo.InsertIntoSortedList(ref docEmpidSortedList, 0, null, NORMETOInt.CompareNormal(), false, -1, bwWrap);

                // For each doctor, the records with that empid are taken from the empid-sorted
                // copies and merged into the lists by ref. Appointments are ordered with
                // Schedule.CompareDateTime, invoices and lab-test files with
                // NORMETOObject.CompareDate. If no doctor has records, the lists can stay null.
                foreach (int dempid in docEmpidSortedList)
                {
                    Schedule appt_bsFieldsObj = new Schedule();
                    appt_bsFieldsObj.empid = dempid;
                    ValneVo.InsertListIntoSortedList(ref appt_dateTimeSorted_list, ValneVo.SearchList_GetAllMatching(appt_bsFieldsObj, patDataRetrievalCont.appt_empidAndDateTimeSorted_list, NORMETOObject.CompareEmpid()), Schedule.CompareDateTime(), true);

                    Invoice inv_bsFieldsObj = new Invoice();
                    inv_bsFieldsObj.empid = dempid;
                    ValneVo.InsertListIntoSortedList(ref inv_dateTimeSorted_list, ValneVo.SearchList_GetAllMatching(inv_bsFieldsObj, patDataRetrievalCont.inv_empidAndDateTimeSorted_list, NORMETOObject.CompareEmpid()), NORMETOObject.CompareDate(), true);

                    File ehrFile_labTest_bsFieldsObj = new File();
                    ehrFile_labTest_bsFieldsObj.empid = dempid;
                    ValneVo.InsertListIntoSortedList(ref ehrFile_labTest_dateTimeSorted_list, ValneVo.SearchList_GetAllMatching(ehrFile_labTest_bsFieldsObj, patDataRetrievalCont.ehrFile_labTest_empidAndDateTimeSorted_list, NORMETOObject.CompareEmpid()), NORMETOObject.CompareDate(), true);
                }
            }
            else
            {
                // Without a doctor filter these fields point to the retrieval container's own
                // lists, not copies.
                appt_dateTimeSorted_list = patDataRetrievalCont.appt_dateTimeSorted_list;
                inv_dateTimeSorted_list = patDataRetrievalCont.inv_dateTimeSorted_list;

                ehrFile_labTest_dateTimeSorted_list = patDataRetrievalCont.ehrFile_labTest_dateTimeSorted_list;
            }

            //create encounters where there was an eprescribe
            muRec_busy = null;
            muRecFile_busy = null;
            muRecSecureEmail_busy = null;
            muRecEprescribePrescription_busy = null;
            // One EPrescribe_Prescription wrapper is added for each stored prescription record
            // whose empid and locid are both in the filter lists. Records for other doctors or
            // locations are not read.
            if (NotNullOrEmpty<MeaningfulUse_Record_EprescribePrescription>(patDataRetrievalCont.muRecEprescribePrescription_empidAndLocidAndDateTimeSorted_list))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {

                    foreach (int locid in locidSortedList)
                    {
                        muRecEprescribePrescription_busy = new MeaningfulUse_Record_EprescribePrescription();
                        muRecEprescribePrescription_busy.empid = docEmpid;
                        muRecEprescribePrescription_busy.locid = locid;

                        // CompareEmpidAndLocid matches the key's empid and locid against the list,
                        // which is sorted by empid, locid and date, so each pair's records come
                        // out as one slice.
                        List<MeaningfulUse_Record_EprescribePrescription> muRecEprescribePrescriptionList = SearchList_GetAllMatching<MeaningfulUse_Record_EprescribePrescription>(muRecEprescribePrescription_busy, patDataRetrievalCont.muRecEprescribePrescription_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocid());
                        if (NotNullOrEmpty<MeaningfulUse_Record_EprescribePrescription>(muRecEprescribePrescriptionList))
                        {
                            foreach (MeaningfulUse_Record_EprescribePrescription muRecEprescribePrescription in muRecEprescribePrescriptionList)
                            {
                                // The first argument is true only when controlSchedule has a
                                // positive value. The third is true only when the transmission
                                // method is Sent. The second and fourth are always true.
                                EPrescribe_Prescription muRecEprescribePrescription_rxCond = new EPrescribe_Prescription
                                (
                                    (muRecEprescribePrescription.controlSchedule.HasValue && muRecEprescribePrescription.controlSchedule.Value > 0),
                                    true,
                                    muRecEprescribePrescription.transmissionMethodEnum.Equals(MeaningfulUse_Record_EprescribePrescription.TransmissionMethodEnum.Sent),
                                    true
                                );
                                // Dated by rxDate and tagged with the record's own acctid, locid
                                // and empid rather than the loop values; these are equal for the
                                // matched fields.
                                DataWrapper dataWrap = new DataWrapper(
                                    EnumTypes.DataType.EPrescribe_Prescription,
                                    muRecEprescribePrescription_rxCond,
                                    muRecEprescribePrescription.acctid,
                                    muRecEprescribePrescription.locid,
                                    muRecEprescribePrescription.empid,
                                    muRecEprescribePrescription.rxDate);
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }
                    }
                }
            }

            // Holds every encounter wrapper made below, so the next two passes can find them by
            // doctor and location. The same wrapper objects are also in dataWrapListIdSorted.
            // Flags set later on their Encounter objects are therefore visible through both lists.
            List<DataWrapper> encounterDataWrapList = null;

            // Encounters come only from medical records. A doctor with no medical records gets no
            // encounter, even if appointments exist.
            if (NotNullOrEmpty<MedComp>(patDataRetrievalCont.mcs_empidAndDateTimeSorted_list))
            {
                DataBean.MedRecSettings medRecSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);

                foreach (int docEmpid in docEmpidSortedList)
                {
                    MedComp mcs_bsFieldsObj = new MedComp();
                    mcs_bsFieldsObj.empid = docEmpid;
                    // The source list is sorted by empid and then date, so medCompList is this
                    // doctor's records in date order, and its first element is the doctor's
                    // earliest record overall.
                    List<MedComp> medCompList = SearchList_GetAllMatching<MedComp>(mcs_bsFieldsObj, patDataRetrievalCont.mcs_empidAndDateTimeSorted_list, NORMETOObject.CompareEmpid());
                    if (NotNullOrEmpty<MedComp>(medCompList))
                    {
                        // Keeps records whose startDateTime is inside the reporting period, with
                        // both ends included. Records with no start time are dropped, which is why
                        // the later .Value reads on startDateTime need no check.
                        List<MedComp> medComp_fltrDateTimeList = medCompList.Where(mc =>
                            {
                                return (mc.startDateTime.HasValue && mc.startDateTime.Value >= reportingPeriod.startDate.Value) && (mc.startDateTime.Value <= reportingPeriod.endDate.Value);
                            }).ToList();
                        if (NotNullOrEmpty<MedComp>(medComp_fltrDateTimeList))
                        {
                            // Loops over the in-period records of one doctor in date order. Each
                            // record that passes the ignore check below yields exactly one
                            // encounter.
                            for (int m = 0; m < medComp_fltrDateTimeList.Count; m++)
                            {
                                MedComp medComp = medComp_fltrDateTimeList[m];

                                bool isFirstMedComp = false;
                                // A record is first only if it is the first in-period record and
                                // is also the same object as the doctor's earliest record.
                                // Example: records on Jan 5, Mar 2 and Apr 9 with the period
                                // starting Feb 1. The filtered list starts at Mar 2, but
                                // medCompList[0] is Jan 5, so no record is marked first.
                                if (m == 0 && medComp == medCompList[0])
                                    isFirstMedComp = true;

                                // A record flagged ignore produces no encounter and no medication
                                // orders unless includeMedicalRecordsWithIgnoreMu is true.
                                // isFirstMedComp has already been worked out, so skipping the
                                // first record means no record of this doctor is marked New.
                                if (!includeMedicalRecordsWithIgnoreMu && CNIcomponent.getBoolFromXML(medComp.xml, MedComp.FID_IGNORE_MEDREC.ToString()))
                                    continue;

                                bool isHistoricalMedRec = false;
                                // Both flags are read from the record's XML using the numeric
                                // field ids of the MedRecFieldRef values as keys.
                                isHistoricalMedRec = CNIcomponent.getBoolFromXML(medComp.xml, ((int)MedRecFieldRef.eIsHistorical).ToString());
                                
                                bool isPatientNeverSeen = false;
                                isPatientNeverSeen = CNIcomponent.getBoolFromXML(medComp.xml, ((int)MedRecFieldRef.eIsPatientNeverSeen).ToString());

                                // Order of precedence: never-seen first, then historical, then
                                // first-record New. Anything else stays Unknown.
                                Encounter.ProviderPatientStatus providerPatientStatus = Encounter.ProviderPatientStatus.Unknown;
                                if (isPatientNeverSeen)
                                    providerPatientStatus = Encounter.ProviderPatientStatus.Never;
                                else if(isHistoricalMedRec)
                                    providerPatientStatus = Encounter.ProviderPatientStatus.Historical;
                                else if (isFirstMedComp)
                                    providerPatientStatus = Encounter.ProviderPatientStatus.New;


                                // Duration rule: the value of the eDuration field if it is
                                // positive. Otherwise 1 when any of the three level fields checked
                                // below is set. Otherwise 0. Each check runs only while
                                // durationWasSet is false, so the first one that matches decides
                                // the value.
                                bool durationWasSet = false;
                                int duration = 0;
                                if (!durationWasSet)
                                {
                                    int medCompDuration = CNIcomponent.getIntFromXML(medComp.xml, ((int)MedRecFieldRef.eDuration).ToString());
                                    if (medCompDuration > 0)
                                    {
                                        durationWasSet = true;
                                        duration = medCompDuration;
                                    }
                                }
                                if (!durationWasSet)
                                {
                                    // These three fields only mark the duration as 1. They do not
                                    // add to a duration that is already set.
                                    if (CNIcomponent.getBoolFromXML(medComp.xml, ((int)MedRecFieldRef.Level_1_1_99205).ToString()))
                                    {
                                        durationWasSet = true;
                                        duration = 1;
                                    }
                                }
                                if (!durationWasSet)
                                {
                                    if (CNIcomponent.getBoolFromXML(medComp.xml, ((int)MedRecFieldRef.Level_5_2_99215).ToString()))
                                    {
                                        durationWasSet = true;
                                        duration = 1;
                                    }
                                }
                                if (!durationWasSet)
                                {
                                    if (CNIcomponent.getBoolFromXML(medComp.xml, ((int)MedRecFieldRef.Preventive_Medicine_Individual_1_99394).ToString()))
                                    {
                                        durationWasSet = true;
                                        duration = 1;
                                    }
                                }

                                // The search key is midnight of the record's start day.
                                // Appointments are matched against it with
                                // NORMETOObject.CompareDateDay in the appointment list built
                                // above.
                                Schedule appt_rngFieldsObj = new Schedule();
                                appt_rngFieldsObj.date = new DateTime(medComp.startDateTime.Value.Year, medComp.startDateTime.Value.Month, medComp.startDateTime.Value.Day);

                                // appt_dateTimeSorted_list can be null when the doctor filter
                                // found no appointments. The null check on appointment below
                                // covers the case where nothing matched.
                                List<Schedule> appointmentList = SearchList_GetAllMatching<Schedule>(appt_rngFieldsObj, appt_dateTimeSorted_list, NORMETOObject.CompareDateDay());
                                // After sorting with Schedule.CompareDateTimeDuration, the last
                                // element is taken as the appointment to use.
                                ValneVo.Sort(ref appointmentList, Schedule.CompareDateTimeDuration());
                                Schedule appointment = ValneVo.getValueAtIndex(appointmentList, ((ValneVo.getCount(appointmentList)) - 1));

                                // Default times come from the record: its start, and its end when
                                // set. Example: a record starting 09:00 with no end time, and no
                                // usable appointment, gives an encounter from 09:00 to 09:15 once
                                // the rule below applies.
                                DateTime encounter_startDT = medComp.startDateTime.Value;
                                DateTime encounter_endDT = medComp.startDateTime.Value;
                                if (medComp.endDateTime.HasValue)
                                    encounter_endDT = medComp.endDateTime.Value;
                                // An appointment with a date and a positive duration replaces both
                                // times with its own start and end. The record's times are then no
                                // longer used.
                                if (appointment != null && appointment.date != null && appointment.date.HasValue && appointment.duration > 0)
                                {
                                    encounter_startDT = appointment.getStartTime().Value;
                                    encounter_endDT = appointment.getEndTime().Value;
                                }
                                // If the end still equals the record's start, the encounter is
                                // given 15 minutes. This happens when there is no end time and no
                                // appointment, or when an appointment's end happens to equal that
                                // start.
                                if (encounter_endDT.Equals(medComp.startDateTime.Value))
                                    encounter_endDT = medComp.startDateTime.Value.AddMinutes(15);

                                // The encounter starts at the chosen start time. The
                                // providerPatientStatus and duration found above are passed to it.
                                Encounter encounter = new Encounter(encounter_startDT, providerPatientStatus, duration);

                                // The wrapper carries both times and the record's own acctid,
                                // locid and empid. The same object goes into both lists below.
                                DataWrapper encounterDataWrap = new DataWrapper(EnumTypes.DataType.Encounter, encounter, medComp.acctid, medComp.locid, medComp.empid, encounter_startDT, encounter_endDT);
                                ValneVo.Add(ref dataWrapListIdSorted, encounterDataWrap);
                                ValneVo.Add(ref encounterDataWrapList, encounterDataWrap);

                                normeto.libs.AuditLog_RecordAction.AddWrapper auditLogWrap_addRx = null;
                                // Adds one MedicationOrder wrapper for each drug returned. The
                                // drug objects themselves are not read, so only how many there are
                                // affects the output.
                                List<BasicOrder> bscOrderList = medComp.getMedRecDrugs(out auditLogWrap_addRx);
                                if (NotNullOrEmpty<BasicOrder>(bscOrderList))
                                {
                                    foreach (BasicOrder bscOrder in bscOrderList)
                                    {

                                        // The wrapper has no data object and is dated at the
                                        // record's start with no end. boolValue is set to true.
                                        DataWrapper medAdmin = new DataWrapper(EnumTypes.DataType.MedicationOrder, null, medComp.acctid, medComp.locid, medComp.empid, medComp.startDateTime, null);
                                        medAdmin.boolValue = true;

                                        ValneVo.Add(ref dataWrapListIdSorted, medAdmin);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Second pass: for each doctor and location, encounters are put in start order, and
            // reconciliation and summary-of-care records are matched to them by time window. Flags
            // are then set on the shared Encounter objects.
            if (NotNullOrEmpty<DataWrapper>(encounterDataWrapList))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {
                    // Only encounters whose wrapper carries this doctor's empid. A doctor with
                    // none is skipped before any record lists are searched.
                    IEnumerable<DataWrapper> encounterDataWrapList_empid = encounterDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(docEmpid));
                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<DataWrapper>(encounterDataWrapList_empid))
                        continue;

                    foreach (int locid in locidSortedList)
                    {
                        IEnumerable<DataWrapper> encounterDataWrapList_empidAndLocid = encounterDataWrapList_empid.Where(d => d.locid.HasValue && d.locid.Value.Equals(locid));
                        if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<DataWrapper>(encounterDataWrapList_empidAndLocid))
                            continue;

                        // OrderBy is deferred and stable, so each ElementAt below works through
                        // the filtered, ordered sequence again. The count is taken once, before
                        // the loop.
                        encounterDataWrapList_empidAndLocid = encounterDataWrapList_empidAndLocid.OrderBy(d => d.startDate);

                        muRecSecureEmail_busy = new MeaningfulUse_Record_SecureEmail();
                        muRecSecureEmail_busy.empid = docEmpid;
                        muRecSecureEmail_busy.locid = locid;
                        muRecSecureEmail_busy.dataType = MeaningfulUse_Record.DataType.SummaryOfCareReceived;
                        // Received summaries for this doctor, location and data type. The list is
                        // sorted by empid, locid and data type, so they come out as one slice.
                        List<MeaningfulUse_Record_SecureEmail> muRecSecureEmail_recdSummOfCare_List = SearchList_GetAllMatching<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_busy, patDataRetrievalCont.muRecSecureEmail_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                        muRec_busy = new MeaningfulUse_Record();
                        muRec_busy.empid = docEmpid;
                        muRec_busy.locid = locid;
                        muRec_busy.dataType = MeaningfulUse_Record.DataType.MedicationReconciliation;
                        List<MeaningfulUse_Record> muRecList_medRecon = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                        muRec_busy = new MeaningfulUse_Record();
                        muRec_busy.empid = docEmpid;
                        muRec_busy.locid = locid;
                        muRec_busy.dataType = MeaningfulUse_Record.DataType.MedicationAllergyReconciliation;
                        List<MeaningfulUse_Record> muRecList_allergyAlert = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                        muRec_busy = new MeaningfulUse_Record();
                        muRec_busy.empid = docEmpid;
                        muRec_busy.locid = locid;
                        muRec_busy.dataType = MeaningfulUse_Record.DataType.ProblemListReconciliation;
                        List<MeaningfulUse_Record> muRecList_problemList = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                        // If none of the four kinds of record exists for this doctor and location,
                        // no encounter here can be marked. The sent and incorporated lookups are
                        // then skipped.
                        if
                        (
                            !NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_recdSummOfCare_List) && !NotNullOrEmpty<MeaningfulUse_Record>(muRecList_medRecon) &&
                            !NotNullOrEmpty<MeaningfulUse_Record>(muRecList_allergyAlert) && !NotNullOrEmpty<MeaningfulUse_Record>(muRecList_problemList)
                        )
                        {
                            continue;
                        }


                        // These two lists are needed only when a received summary matches an
                        // encounter, so they are looked up after the early skip above.
                        muRecSecureEmail_busy = new MeaningfulUse_Record_SecureEmail();
                        muRecSecureEmail_busy.empid = docEmpid;
                        muRecSecureEmail_busy.locid = locid;
                        muRecSecureEmail_busy.dataType = MeaningfulUse_Record.DataType.SummaryOfCareRequestTransmitted;
                        List<MeaningfulUse_Record_SecureEmail> muRecSecureEmail_sentSummOfCare_List = SearchList_GetAllMatching<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_busy, patDataRetrievalCont.muRecSecureEmail_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                        muRec_busy = new MeaningfulUse_Record();
                        muRec_busy.empid = docEmpid;
                        muRec_busy.locid = locid;
                        muRec_busy.dataType = MeaningfulUse_Record.DataType.SummaryOfCareIncorporated;
                        List<MeaningfulUse_Record> muRecList_summOfCare = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                        // Each encounter is compared with its neighbour in start order. The next
                        // encounter's start closes the window for the reconciliation records.
                        int encounterDataWrapList_count = encounterDataWrapList_empidAndLocid.Count();
                        for (int e = 0; e < encounterDataWrapList_count; e++)
                        {
                            DataWrapper encounterDataWrap_prev = null;
                            // The previous encounter is fetched but the filters below read only
                            // the current and next ones.
                            DataWrapper encounterDataWrap_curr = encounterDataWrapList_empidAndLocid.ElementAt(e);
                            DataWrapper encounterDataWrap_next = null;
                            if (e > 0)
                                encounterDataWrap_prev = encounterDataWrapList_empidAndLocid.ElementAt((e - 1));
                            if ((e + 1) < encounterDataWrapList_count)
                                encounterDataWrap_next = encounterDataWrapList_empidAndLocid.ElementAt((e + 1));


                            List<MeaningfulUse_Record_SecureEmail> muRecList_recdSummOfCare_fltrDateTimeList = null;
                            if (NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_recdSummOfCare_List))
                            {
                                // A received summary counts for an encounter when it is dated in
                                // the reporting period and either at or before the encounter's
                                // start, or later on the same calendar day. Example: encounter on
                                // Mar 3 at 10:00. Summaries on Mar 1 and on Mar 3 at 16:00 match;
                                // one on Mar 4 does not.
                                muRecList_recdSummOfCare_fltrDateTimeList = muRecSecureEmail_recdSummOfCare_List.Where(m =>
                                {
                                    return (m.date.HasValue && m.date.Value >= reportingPeriod.startDate.Value) && (m.date.Value <= reportingPeriod.endDate.Value) && (m.date.Value <= encounterDataWrap_curr.startDate.Value || m.date.Value.Date.Equals(encounterDataWrap_curr.startDate.Value.Date));
                                }).ToList();
                            }

                            List<MeaningfulUse_Record> muRecList_medRecon_fltrDateTimeList = null;
                            if (NotNullOrEmpty<MeaningfulUse_Record>(muRecList_medRecon))
                            {
                                // A reconciliation record counts when it is dated in the period,
                                // at or after the encounter start, and before the next encounter's
                                // start. The last encounter is bounded only by the period end.
                                // Example: encounters on Mar 3 and Mar 10. A record on Mar 5 goes
                                // to Mar 3, and one on Mar 12 goes to Mar 10.
                                muRecList_medRecon_fltrDateTimeList = muRecList_medRecon.Where(m =>
                                {
                                    return (m.date.HasValue && m.date.Value >= reportingPeriod.startDate.Value) && (m.date.Value <= reportingPeriod.endDate.Value) && m.date.Value >= encounterDataWrap_curr.startDate.Value && (encounterDataWrap_next == null || (m.date.Value < encounterDataWrap_next.startDate.Value));
                                }).ToList();
                            }

                            List<MeaningfulUse_Record> muRecList_allergyAlert_fltrDateTimeList = null;
                            if (NotNullOrEmpty<MeaningfulUse_Record>(muRecList_allergyAlert))
                            {
                                muRecList_allergyAlert_fltrDateTimeList = muRecList_allergyAlert.Where(m =>
                                {
                                    return (m.date.HasValue && m.date.Value >= reportingPeriod.startDate.Value) && (m.date.Value <= reportingPeriod.endDate.Value) && m.date.Value >= encounterDataWrap_curr.startDate.Value && (encounterDataWrap_next == null || (m.date.Value < encounterDataWrap_next.startDate.Value));
                                }).ToList();
                            }

                            List<MeaningfulUse_Record> muRecList_problemList_fltrDateTimeList = null;
                            if (NotNullOrEmpty<MeaningfulUse_Record>(muRecList_problemList))
                            {
                                muRecList_problemList_fltrDateTimeList = muRecList_problemList.Where(m =>
                                {
                                    return (m.date.HasValue && m.date.Value >= reportingPeriod.startDate.Value) && (m.date.Value <= reportingPeriod.endDate.Value) && m.date.Value >= encounterDataWrap_curr.startDate.Value && (encounterDataWrap_next == null || (m.date.Value < encounterDataWrap_next.startDate.Value));
                                }).ToList();
                            }

                            // An encounter with nothing in any of the four windows keeps its
                            // default flags.
                            if
                            (
                                !NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(muRecList_recdSummOfCare_fltrDateTimeList) &&
                                !NotNullOrEmpty<MeaningfulUse_Record>(muRecList_medRecon_fltrDateTimeList) &&
                                !NotNullOrEmpty<MeaningfulUse_Record>(muRecList_allergyAlert_fltrDateTimeList) &&
                                !NotNullOrEmpty<MeaningfulUse_Record>(muRecList_problemList_fltrDateTimeList)
                            )
                            {
                                continue;
                            }


                            // Every wrapper in encounterDataWrapList was made with an Encounter,
                            // so this cast holds. The flags are set on the object shared with
                            // dataWrapListIdSorted.
                            Encounter encounter = (Encounter)encounterDataWrap_curr.data;
                            encounter.medicationReconciliation = NotNullOrEmpty<MeaningfulUse_Record>(muRecList_medRecon_fltrDateTimeList);
                            encounter.allergyReconciliation = NotNullOrEmpty<MeaningfulUse_Record>(muRecList_allergyAlert_fltrDateTimeList);
                            encounter.problemReconciliation = NotNullOrEmpty<MeaningfulUse_Record>(muRecList_problemList_fltrDateTimeList);

                            // summaryOfCareAvailable and summaryOfCareReceived are set together,
                            // and only when a received summary falls in this encounter's window.
                            if (NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(muRecList_recdSummOfCare_fltrDateTimeList))
                            {
                                encounter.summaryOfCareAvailable = encounter.summaryOfCareReceived = true;

                                List<MeaningfulUse_Record_SecureEmail> muRecSummCare_sent_fltrDateTimeList = null;
                                if (NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_sentSummOfCare_List))
                                {
                                    // Sent summary-of-care requests use the same window as
                                    // received summaries: at or before the encounter start, or on
                                    // the same day.
                                    muRecSummCare_sent_fltrDateTimeList = muRecSecureEmail_sentSummOfCare_List.Where(m =>
                                    {
                                        return (m.date.HasValue && m.date.Value >= reportingPeriod.startDate.Value) && (m.date.Value <= reportingPeriod.endDate.Value) && (m.date.Value <= encounterDataWrap_curr.startDate.Value || m.date.Value.Date.Equals(encounterDataWrap_curr.startDate.Value.Date));
                                    }).ToList();
                                }

                                List<MeaningfulUse_Record> muRecSummOfCare_fltrDateTimeList = null;
                                if (NotNullOrEmpty<MeaningfulUse_Record>(muRecList_summOfCare))
                                {
                                    muRecSummOfCare_fltrDateTimeList = muRecList_summOfCare.Where(m =>
                                    {
                                        return (m.date.HasValue && m.date.Value >= reportingPeriod.startDate.Value) && (m.date.Value <= reportingPeriod.endDate.Value) && m.date.Value >= encounterDataWrap_curr.startDate.Value && (encounterDataWrap_next == null || (m.date.Value < encounterDataWrap_next.startDate.Value));
                                    }).ToList();
                                }

                                // An incorporation record in [this start, next start) marks the
                                // encounter. The matched incorporation records and the matched
                                // received summaries are then given to ValneVo.RemoveReferences
                                // with their per-pair lists, so later encounters in this loop look
                                // only at what is left. Received summaries that were not
                                // incorporated stay in the list and can still mark later
                                // encounters.
                                if (NotNullOrEmpty<MeaningfulUse_Record>(muRecSummOfCare_fltrDateTimeList))
                                {
                                    encounter.summaryOfCareIncorporated = true;
                                    ValneVo.RemoveReferences(muRecList_summOfCare, muRecSummOfCare_fltrDateTimeList);
                                    ValneVo.RemoveReferences(muRecSecureEmail_recdSummOfCare_List, muRecList_recdSummOfCare_fltrDateTimeList);
                                }

                                // summaryOfCareRequested needs a matching sent request. The
                                // matched requests are then given to RemoveReferences in the same
                                // way.
                                if (NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(muRecSummCare_sent_fltrDateTimeList))
                                {
                                    encounter.summaryOfCareRequested = true;
                                    ValneVo.RemoveReferences(muRecSecureEmail_sentSummOfCare_List, muRecSummCare_sent_fltrDateTimeList);
                                }
                            }
                        }
                    }
                }
            }

            // Third pass: each received summary becomes an ElectronicSummaryOfCareRecord wrapper.
            // The code then links it to a nearby encounter and to medication, allergy and problem
            // reconciliation records dated after it. Linked reconciliation records are removed, so
            // a summary processed later cannot use them again.
            foreach (int docEmpid in docEmpidSortedList)
            {
                IEnumerable<DataWrapper> encounterDataWrapList_empid = null;
                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<DataWrapper>(encounterDataWrapList))
                {
                    // encounterDataWrapList is null when no encounter was built. Linking is then
                    // skipped, but the summary wrappers are still made.
                    encounterDataWrapList_empid = encounterDataWrapList.Where(d => d.empid.HasValue && d.empid.Value.Equals(docEmpid));
                }

                foreach (int locid in locidSortedList)
                {
                    #region 170.314(e)(3) - Amb: Summary Of Care Document Electronically Transmitted & Electron. Summ. Of Care Document Electronic. Incripotated

                    muRecSecureEmail_busy = new MeaningfulUse_Record_SecureEmail();
                    muRecSecureEmail_busy.empid = docEmpid;
                    muRecSecureEmail_busy.locid = locid;
                    muRecSecureEmail_busy.dataType = MeaningfulUse_Record.DataType.SummaryOfCareReceived;
                    List<MeaningfulUse_Record_SecureEmail> muRecSecureEmail_recdSummOfCare_List = SearchList_GetAllMatching<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_busy, patDataRetrievalCont.muRecSecureEmail_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());
                    // A doctor and location pair with no received summary produces nothing in this
                    // pass.
                    if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_recdSummOfCare_List))
                        continue;

                    muRec_busy = new MeaningfulUse_Record();
                    muRec_busy.empid = docEmpid;
                    muRec_busy.locid = locid;
                    muRec_busy.dataType = MeaningfulUse_Record.DataType.SummaryOfCareIncorporated;
                    List<MeaningfulUse_Record> muRecList_summOfCare = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                    // Copies sorted by message id, date and id are used for the messageId lookups.
                    // The original lists keep their date order for the date searches.
                    List<MeaningfulUse_Record> muRecSummOfCare_dateTimeAndIdSortedList = ValneVo.getNewList(muRecList_summOfCare);
                    ValneVo.Sort(ref muRecSummOfCare_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageIdAndDateTimeAndId());

                    muRec_busy = new MeaningfulUse_Record();
                    muRec_busy.empid = docEmpid;
                    muRec_busy.locid = locid;
                    muRec_busy.dataType = MeaningfulUse_Record.DataType.MedicationReconciliation;
                    List<MeaningfulUse_Record> muRecList_medRecon = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                    List<MeaningfulUse_Record> muRecMedRecon_dateTimeAndIdSortedList = ValneVo.getNewList(muRecList_medRecon);
                    ValneVo.Sort(ref muRecMedRecon_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageIdAndDateTimeAndId());

                    muRec_busy = new MeaningfulUse_Record();
                    muRec_busy.empid = docEmpid;
                    muRec_busy.locid = locid;
                    muRec_busy.dataType = MeaningfulUse_Record.DataType.MedicationAllergyReconciliation;
                    List<MeaningfulUse_Record> muRecList_allergyAlert = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                    List<MeaningfulUse_Record> muRecAllergyAlert_dateTimeAndIdSortedList = ValneVo.getNewList(muRecList_allergyAlert);
                    ValneVo.Sort(ref muRecAllergyAlert_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageIdAndDateTimeAndId());

                    muRec_busy = new MeaningfulUse_Record();
                    muRec_busy.empid = docEmpid;
                    muRec_busy.locid = locid;
                    muRec_busy.dataType = MeaningfulUse_Record.DataType.ProblemListReconciliation;
                    List<MeaningfulUse_Record> muRecList_problemList = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());

                    List<MeaningfulUse_Record> muRecProblemListTask_dateTimeAndIdSortedList = ValneVo.getNewList(muRecList_problemList);
                    ValneVo.Sort(ref muRecProblemListTask_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageIdAndDateTimeAndId());

                    // Stays null when this doctor has no encounters at this location. The
                    // NotNullOrEmpty check before linking allows for that.
                    List<DataWrapper> encounterDataWrapList_empidAndLocid = null;
                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<DataWrapper>(encounterDataWrapList_empid))
                    {
                        encounterDataWrapList_empidAndLocid = encounterDataWrapList_empid.Where(d => d.locid.HasValue && d.locid.Value.Equals(locid)).ToList();
                    }
                    // Sorted by start time, so the widening search below can step to earlier and
                    // later encounters by index.
                    ValneVo.Sort(ref encounterDataWrapList_empidAndLocid, DataWrapper.CompareStartDateTime());


                    // Works from the last received summary in the list back to the first.
                    // Reconciliation records claimed by a summary handled earlier in this loop are
                    // no longer available to the ones that follow.
                    for (int m = muRecSecureEmail_recdSummOfCare_List.Count - 1; m >= 0; m--)
                    {
                        MeaningfulUse_Record_SecureEmail muRec_prev = null;
                        MeaningfulUse_Record_SecureEmail muRec_curr = muRecSecureEmail_recdSummOfCare_List[m];
                        MeaningfulUse_Record_SecureEmail muRec_next = null;

                        if (m - 1 >= 0 && m - 1 < muRecSecureEmail_recdSummOfCare_List.Count)
                            muRec_prev = muRecSecureEmail_recdSummOfCare_List[m - 1];
                        if ((m + 1) >= 0 && (m + 1) < muRecSecureEmail_recdSummOfCare_List.Count)
                            muRec_next = muRecSecureEmail_recdSummOfCare_List[m + 1];

                        // The wrapper is added before any matching, so every received summary
                        // gives a SummaryOfCareReceived entry even when a continue below skips the
                        // linking. Fields set on electSumCareRec later still reach the wrapper,
                        // because it holds the same object.
                        ElectronicSummaryOfCareRecord electSumCareRec = new ElectronicSummaryOfCareRecord();
                        electSumCareRec.received = true;
                        electSumCareRec.received_date = muRec_curr.date;
                        // Dated by the summary's date and tagged with the summary's own acctid,
                        // locid and empid.
                        DataWrapper electSummCareRec_dataWrap = new DataWrapper(EnumTypes.DataType.SummaryOfCareReceived, electSumCareRec, muRec_curr.acctid, muRec_curr.locid, muRec_curr.empid, muRec_curr.date);
                        ValneVo.Add(ref dataWrapListIdSorted, electSummCareRec_dataWrap);

                        DataWrapper encounterDataWrap = null;
                        Encounter encounter = null;
                        if (ValneVo.NotNullOrEmpty(encounterDataWrapList_empidAndLocid))
                        {
                            DataWrapper dataWrap_busy = new DataWrapper();
                            dataWrap_busy.startDate = muRec_curr.date;
                            int? encounterDataWrapListMatchingIdx = null;
                            // A start position found by CompareStartDateTime. If no index comes
                            // back, continue moves on to the next summary. That summary then has
                            // no encounter, and none of its reconciliation searches run.
                            ValneVo.SearchList_GetFirstMatching(dataWrap_busy, encounterDataWrapList_empidAndLocid, DataWrapper.CompareStartDateTime(), false, out encounterDataWrapListMatchingIdx);
                            if (!encounterDataWrapListMatchingIdx.HasValue)
                                continue;

                            DataWrapper encounterDataWrap_curr = null;
                            DataWrapper encounterDataWrap_currMatching = null;
                            Encounter encounter_currMatching = null;
                            // The encounter at the found index is the starting candidate only when
                            // it started at or before the summary, or on the same calendar day.
                            if (encounterDataWrapListMatchingIdx.Value >= 0 && encounterDataWrapListMatchingIdx.Value < encounterDataWrapList_empidAndLocid.Count)
                            {
                                encounterDataWrap_currMatching = encounterDataWrapList_empidAndLocid[encounterDataWrapListMatchingIdx.Value];
                                encounter_currMatching = (Encounter)encounterDataWrap_currMatching.data;
                            }
                            if (encounterDataWrap_currMatching != null && encounterDataWrap_currMatching.startDate.HasValue && 
                                (muRec_curr.date.Value >= encounterDataWrap_currMatching.startDate.Value || DateTimeHelpers.CompareDate().Compare(muRec_curr.date.Value, encounterDataWrap_currMatching.startDate.Value) == 0)
                            )
                                encounterDataWrap_curr = encounterDataWrap_currMatching;
                            
                            // Widening search: at each offset, the encounters on both sides of the
                            // index are tested. A side that is rejected is marked done and is not
                            // read again. The loop ends when a step accepts nothing or both sides
                            // are past the list ends. Example: encounters on Mar 3 and Mar 8, a
                            // summary on Mar 5, and the index at Mar 8. Mar 8 is not a candidate;
                            // offset 1 accepts Mar 3; offset 2 finds nothing, and Mar 3 is used.
                            bool allSearchDone_curr = false;
                            bool allSearchDone_next = false;
                            int searchOffset = 1;
                            while(true)
                            {
                                DataWrapper encounterDataWrap_prev = null;
                                int encounterDataWrapListMatchingIdx_prev = encounterDataWrapListMatchingIdx.Value - searchOffset;
                                Encounter encounter_prev = null;

                                DataWrapper encounterDataWrap_next = null;
                                int encounterDataWrapListMatchingIdx_next = encounterDataWrapListMatchingIdx.Value + searchOffset;
                                Encounter encounter_next = null;

                                if(!allSearchDone_curr && encounterDataWrapListMatchingIdx_prev >= 0 && encounterDataWrapListMatchingIdx_prev < encounterDataWrapList_empidAndLocid.Count)
                                {
                                    encounterDataWrap_prev = encounterDataWrapList_empidAndLocid[encounterDataWrapListMatchingIdx_prev];
                                    encounter_prev = (Encounter)encounterDataWrap_prev.data;
                                }

                                if(!allSearchDone_next && encounterDataWrapListMatchingIdx_next >= 0 && encounterDataWrapListMatchingIdx_next < encounterDataWrapList_empidAndLocid.Count)
                                {
                                    encounterDataWrap_next = encounterDataWrapList_empidAndLocid[encounterDataWrapListMatchingIdx_next];
                                    encounter_next = (Encounter)encounterDataWrap_next.data;
                                }

                                bool anEncounterDataWrapWasRetrieved = false;
                                // A side is accepted when its encounter started at or before the
                                // summary (or on the same day) and its start minus the summary
                                // date is smaller than the current candidate's. With no candidate
                                // yet, any qualifying encounter is accepted.
                                if
                                (
                                    encounterDataWrap_prev != null && encounterDataWrap_prev.startDate.HasValue && 
                                    (
                                        muRec_curr.date.Value >= encounterDataWrap_prev.startDate.Value ||
                                        DateTimeHelpers.CompareDate().Compare(muRec_curr.date.Value, encounterDataWrap_prev.startDate.Value) == 0
                                    ) &&
                                    (
                                        encounterDataWrap_curr == null || 
                                        (encounterDataWrap_prev.startDate.Value - muRec_curr.date.Value) < (encounterDataWrap_curr.startDate.Value - muRec_curr.date.Value)
                                    )
                                ) {
                                    encounterDataWrap_curr = encounterDataWrap_prev;
                                    anEncounterDataWrapWasRetrieved = true;
                                }
                                else allSearchDone_curr = true;

                                // Same test for the later side. It runs after the earlier side, so
                                // it is compared against whatever the earlier side just chose.
                                if
                                (
                                    encounterDataWrap_next != null && encounterDataWrap_next.startDate.HasValue && 
                                    (
                                        muRec_curr.date.Value >= encounterDataWrap_next.startDate.Value ||
                                        DateTimeHelpers.CompareDate().Compare(muRec_curr.date.Value, encounterDataWrap_next.startDate.Value) == 0
                                    ) &&
                                    (
                                        encounterDataWrap_curr == null ||
                                        (encounterDataWrap_next.startDate.Value - muRec_curr.date.Value) < (encounterDataWrap_curr.startDate.Value - muRec_curr.date.Value)
                                    )
                                ) {
                                    encounterDataWrap_curr = encounterDataWrap_next;
                                    anEncounterDataWrapWasRetrieved = true;
                                }
                                else allSearchDone_next = true;

                                // Stops when neither side was accepted in this step, or when both
                                // positions are outside the list.
                                if (!anEncounterDataWrapWasRetrieved || (encounterDataWrap_prev == null && encounterDataWrap_next == null))
                                    break;

                                searchOffset += 1;
                            }

                            // If no encounter qualified, electSumCareRec.encounter stays null and
                            // the reconciliation searches below use the summary's date instead.
                            if (encounterDataWrap_curr != null)
                            {
                                encounterDataWrap = encounterDataWrap_curr;
                                encounter = (Encounter)encounterDataWrap_curr.data;
                            }
                        }
                        // Set after the wrapper was added. The wrapper holds the same object, so
                        // it sees this link.
                        electSumCareRec.encounter = encounter;

                        // If the summary has a message id and some medication reconciliation
                        // records share it, only those records are searched. Otherwise all of this
                        // pair's medication reconciliation records are searched.
                        MeaningfulUse_Record muRecMedRecon_curr = null;
                        List<MeaningfulUse_Record> muRecMedRecon_tempMedReconList = muRecList_medRecon;
                        if (!string.IsNullOrEmpty(muRec_curr.messageId))
                        {
                            muRec_busy = new MeaningfulUse_Record();
                            muRec_busy.messageId = muRec_curr.messageId;

                            List<MeaningfulUse_Record> muRecMedRecon_matchingMessageIdAndDateTimeList = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, muRecMedRecon_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageId());
                            if (ValneVo.NotNullOrEmpty(muRecMedRecon_matchingMessageIdAndDateTimeList))
                                muRecMedRecon_tempMedReconList = muRecMedRecon_matchingMessageIdAndDateTimeList;
                        }
                        if (ValneVo.NotNullOrEmpty(muRecMedRecon_tempMedReconList))
                        {
                            // Search point: the linked encounter's start when there is one,
                            // otherwise the summary's own date.
                            muRec_busy = new MeaningfulUse_Record();
                            if (encounter != null)
                                muRec_busy.date = encounter.startDate;
                            else muRec_busy.date = muRec_curr.date.Value;

                            int? medRecon_curr_index = null;
                            // Finds a start position by CompareDate in the list chosen above. That
                            // list is date-ordered, whether it is the per-pair list or the
                            // message-id slice.
                            ValneVo.SearchList_GetFirstMatching(muRec_busy, muRecMedRecon_tempMedReconList, NORMETOObject.CompareDate(), false, out medRecon_curr_index);

                            // No position ends work on this summary. continue moves on to the next
                            // received summary, so the allergy and problem searches are skipped
                            // for this one too.
                            if (medRecon_curr_index == null)
                                continue;

                            MeaningfulUse_Record medRecon_currMatching = null;
                            int medReconMatchingIdx = -1;
                            MeaningfulUse_Record medRecon_preCurrMatching = null;
                            if (medRecon_curr_index.Value >= 0 && medRecon_curr_index.Value < muRecMedRecon_tempMedReconList.Count)
                                medRecon_preCurrMatching = muRecMedRecon_tempMedReconList[medRecon_curr_index.Value];
                            // Only a reconciliation dated strictly after the summary can be
                            // chosen. The record at the found index is the starting candidate only
                            // if it meets that.
                            if (medRecon_preCurrMatching != null && medRecon_preCurrMatching.date != null && medRecon_preCurrMatching.date.HasValue && muRec_curr.date.Value < medRecon_preCurrMatching.date.Value)
                            {
                                medRecon_currMatching = medRecon_preCurrMatching;
                                medReconMatchingIdx = medRecon_curr_index.Value;
                            }
                            bool allSearchDone_curr = false;
                            bool allSearchDone_next = false;
                            int searchOffset = 1;
                            // Same widening walk as for encounters, with a different test. A side
                            // is accepted when its record is after the summary and its gap from
                            // the summary is larger than the current candidate's gap. A side is
                            // dropped at its first rejection.
                            while(true)
                            {
                                MeaningfulUse_Record medRecon_prev = null;
                                int medRecon_prev_index = medRecon_curr_index.Value - searchOffset;
                                                                    
                                MeaningfulUse_Record medRecon_next = null;
                                int medRecon_next_index = medRecon_curr_index.Value + searchOffset;
                                
                                if(!allSearchDone_curr && medRecon_prev_index >= 0 && medRecon_prev_index < muRecMedRecon_tempMedReconList.Count)
                                    medRecon_prev = muRecMedRecon_tempMedReconList[medRecon_prev_index];

                                if(!allSearchDone_next && medRecon_next_index >= 0 && medRecon_next_index < muRecMedRecon_tempMedReconList.Count)
                                    medRecon_next = muRecMedRecon_tempMedReconList[medRecon_next_index];

                                bool anEncounterDataWrapWasRetrieved = false;
                                if
                                (
                                    medRecon_prev != null && medRecon_prev.date.HasValue && 
                                    muRec_curr.date.Value < medRecon_prev.date.Value &&
                                    (
                                        medRecon_currMatching == null || 
                                        (medRecon_prev.date.Value - muRec_curr.date.Value) > (medRecon_currMatching.date.Value - muRec_curr.date.Value)
                                    )
                                ) {
                                    medRecon_currMatching = medRecon_prev;
                                    medReconMatchingIdx = medRecon_prev_index;
                                    anEncounterDataWrapWasRetrieved = true;
                                }
                                else allSearchDone_curr = true;

                                if
                                (
                                    medRecon_next != null && medRecon_next.date.HasValue && 
                                    muRec_curr.date.Value < medRecon_next.date.Value &&
                                    (
                                        medRecon_currMatching == null ||
                                        (medRecon_next.date.Value - muRec_curr.date.Value) > (medRecon_currMatching.date.Value - muRec_curr.date.Value)
                                    )
                                ) {
                                    medRecon_currMatching = medRecon_next;
                                    medReconMatchingIdx = medRecon_next_index;
                                    anEncounterDataWrapWasRetrieved = true;
                                }
                                else allSearchDone_next = true;

                                // Stops when a step accepts nothing or both positions are outside
                                // the list.
                                if (!anEncounterDataWrapWasRetrieved || (medRecon_prev == null && medRecon_next == null))
                                    break;

                                searchOffset += 1;
                            }
                            // The chosen record is removed from the date-ordered per-pair list and
                            // from the message-ordered copy, so later summaries cannot use it
                            // again. The summary's record is then marked with the reconciliation
                            // and its date.
                            if (medRecon_currMatching != null)
                            {
                                muRecMedRecon_curr = medRecon_currMatching;
                                ValneVo.RemoveAllMatching(muRecMedRecon_curr, muRecList_medRecon, NORMETOObject.CompareDateTimeAndId());
                                ValneVo.RemoveAllMatching(muRecMedRecon_curr, muRecMedRecon_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageIdAndDateTimeAndId());

                                electSumCareRec.medicationReconciliation = true;
                                electSumCareRec.medicationReconciliation_date = muRecMedRecon_curr.date;
                            }
                        }

                        // Same steps as the medication block, on the allergy reconciliation lists.
                        MeaningfulUse_Record muRecAllergyAlert_curr = null;
                        List<MeaningfulUse_Record> muRecAllergyAlert_tempAllergyListList = muRecList_allergyAlert;
                        if (!string.IsNullOrEmpty(muRec_curr.messageId))
                        {
                            muRec_busy = new MeaningfulUse_Record();
                            muRec_busy.messageId = muRec_curr.messageId;

                            List<MeaningfulUse_Record> muRecAllergyAlert_matchingMessageIdAndDateTimeList = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, muRecAllergyAlert_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageId());
                            if (ValneVo.NotNullOrEmpty(muRecAllergyAlert_matchingMessageIdAndDateTimeList))
                                muRecAllergyAlert_tempAllergyListList = muRecAllergyAlert_matchingMessageIdAndDateTimeList;
                        }
                        if (ValneVo.NotNullOrEmpty(muRecAllergyAlert_tempAllergyListList))
                        {
                            muRec_busy = new MeaningfulUse_Record();
                            if (encounter != null)
                                muRec_busy.date = encounter.startDate;
                            else muRec_busy.date = muRec_curr.date.Value;

                            int? medAllergy_curr_index = null;
                            ValneVo.SearchList_GetFirstMatching(muRec_busy, muRecAllergyAlert_tempAllergyListList, NORMETOObject.CompareDate(), false, out medAllergy_curr_index);

                            // Here too, no position means continue to the next summary, so the
                            // problem-list search below is skipped for this summary.
                            if (medAllergy_curr_index == null)
                                continue;

                            MeaningfulUse_Record medAlert_currMatching = null;
                            int medAllergyMatchingIdx = -1;
                            MeaningfulUse_Record medAlert_preCurrMatching = null;
                            if (medAllergy_curr_index.Value >= 0 && medAllergy_curr_index.Value < muRecAllergyAlert_tempAllergyListList.Count)
                                medAlert_preCurrMatching = muRecAllergyAlert_tempAllergyListList[medAllergy_curr_index.Value];
                            if (medAlert_preCurrMatching != null && medAlert_preCurrMatching.date != null && medAlert_preCurrMatching.date.HasValue && muRec_curr.date.Value < medAlert_preCurrMatching.date.Value)
                            {
                                medAlert_currMatching = medAlert_preCurrMatching;
                                medAllergyMatchingIdx = medAllergy_curr_index.Value;
                            }
                            bool allSearchDone_curr = false;
                            bool allSearchDone_next = false;
                            int searchOffset = 1;
                            while(true)
                            {
                                MeaningfulUse_Record medAlert_prev = null;
                                int medAlert_prev_index = medAllergy_curr_index.Value - searchOffset;
                                                                    
                                MeaningfulUse_Record medAlert_next = null;
                                int medAlert_next_index = medAllergy_curr_index.Value + searchOffset;
                                
                                if(!allSearchDone_curr && medAlert_prev_index >= 0 && medAlert_prev_index < muRecAllergyAlert_tempAllergyListList.Count)
                                    medAlert_prev = muRecAllergyAlert_tempAllergyListList[medAlert_prev_index];
                                
                                if(!allSearchDone_next && medAlert_next_index >= 0 && medAlert_next_index < muRecAllergyAlert_tempAllergyListList.Count)
                                    medAlert_next = muRecAllergyAlert_tempAllergyListList[medAlert_next_index];

                                bool anEncounterDataWrapWasRetrieved = false;
                                if
                                (
                                    medAlert_prev != null && medAlert_prev.date.HasValue && 
                                    muRec_curr.date.Value < medAlert_prev.date.Value &&
                                    (
                                        medAlert_currMatching == null || 
                                        (medAlert_prev.date.Value - muRec_curr.date.Value) > (medAlert_currMatching.date.Value - muRec_curr.date.Value)
                                    )
                                )
                                {
                                    medAlert_currMatching = medAlert_prev;
                                    medAllergyMatchingIdx = medAlert_prev_index;
                                    anEncounterDataWrapWasRetrieved = true;
                                }
                                else allSearchDone_curr = true;

                                if
                                (
                                    medAlert_next != null && medAlert_next.date.HasValue &&
                                    muRec_curr.date.Value < medAlert_next.date.Value &&
                                    (
                                        medAlert_currMatching == null ||
                                        (medAlert_next.date.Value - muRec_curr.date.Value) > (medAlert_currMatching.date.Value - muRec_curr.date.Value)
                                    )
                                ) {
                                    medAlert_currMatching = medAlert_next;
                                    medAllergyMatchingIdx = medAlert_next_index;
                                    anEncounterDataWrapWasRetrieved = true;
                                }
                                else allSearchDone_next = true;
                                
                                if (!anEncounterDataWrapWasRetrieved || (medAlert_prev == null && medAlert_next == null))
                                    break;

                                searchOffset += 1;
                            }
                            if (medAlert_currMatching != null)
                            {
                                muRecAllergyAlert_curr = medAlert_currMatching;
                                ValneVo.RemoveAllMatching(muRecAllergyAlert_curr, muRecList_allergyAlert, NORMETOObject.CompareDateTimeAndId());
                                ValneVo.RemoveAllMatching(muRecAllergyAlert_curr, muRecAllergyAlert_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageIdAndDateTimeAndId());

                                electSumCareRec.allergyReconciliation = true;
                                electSumCareRec.allergyReconciliation_date = muRecAllergyAlert_curr.date;
                            }
                        }

                        // Same steps again, on the problem-list reconciliation lists.
                        MeaningfulUse_Record muRecProblemList_curr = null;
                        List<MeaningfulUse_Record> muRecProblemList_tempProblemListList = muRecList_problemList;
                        if (!string.IsNullOrEmpty(muRec_curr.messageId))
                        {
                            muRec_busy = new MeaningfulUse_Record();
                            muRec_busy.messageId = muRec_curr.messageId;

                            List<MeaningfulUse_Record> muRecProblemList_matchingMessageIdAndDateTimeList = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, muRecProblemListTask_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageId());
                            if (ValneVo.NotNullOrEmpty(muRecProblemList_matchingMessageIdAndDateTimeList))
                                muRecProblemList_tempProblemListList = muRecProblemList_matchingMessageIdAndDateTimeList;
                        }
                        if (ValneVo.NotNullOrEmpty(muRecProblemList_tempProblemListList))
                        {
                            muRec_busy = new MeaningfulUse_Record();
                            if (encounter != null)
                                muRec_busy.date = encounter.startDate;
                            else muRec_busy.date = muRec_curr.date.Value;

                            int? problemListTask_curr_index = null;
                            ValneVo.SearchList_GetFirstMatching(muRec_busy, muRecProblemList_tempProblemListList, NORMETOObject.CompareDate(), false, out problemListTask_curr_index);

                            // No position skips the rest of this summary's work. This is the last
                            // search, so only the problem-list link is lost.
                            if (problemListTask_curr_index == null)
                                continue;

                            MeaningfulUse_Record probListTask_currMatching = null;
                            int problemListTaskMatchingListIdx = -1;
                            MeaningfulUse_Record probListTask_preCurrMatching = null;
                            if (problemListTask_curr_index.Value >= 0 && problemListTask_curr_index.Value < muRecProblemList_tempProblemListList.Count)
                                probListTask_preCurrMatching = muRecProblemList_tempProblemListList[problemListTask_curr_index.Value];
                            if (probListTask_preCurrMatching != null && probListTask_preCurrMatching.date != null && probListTask_preCurrMatching.date.HasValue && muRec_curr.date.Value < probListTask_preCurrMatching.date.Value)
                            {
                                probListTask_currMatching = probListTask_preCurrMatching;
                                problemListTaskMatchingListIdx = problemListTask_curr_index.Value;
                            }
                            bool allSearchDone_curr = false;
                            bool allSearchDone_next = false;
                            int searchOffset = 1;
                            while(true)
                            {
                                MeaningfulUse_Record probListTask_prev = null;
                                int probListTask_prev_index = problemListTask_curr_index.Value - searchOffset;
                                                                    
                                MeaningfulUse_Record probListTask_next = null;
                                int probListTask_next_index = problemListTask_curr_index.Value + searchOffset;
                                
                                if(!allSearchDone_curr && probListTask_prev_index >= 0 && probListTask_prev_index < muRecProblemList_tempProblemListList.Count)
                                    probListTask_prev = muRecProblemList_tempProblemListList[probListTask_prev_index];
                                
                                if(!allSearchDone_next && probListTask_next_index >= 0 && probListTask_next_index < muRecProblemList_tempProblemListList.Count)
                                    probListTask_next = muRecProblemList_tempProblemListList[probListTask_next_index];

                                bool anEncounterDataWrapWasRetrieved = false;
                                if
                                (
                                    probListTask_prev != null && probListTask_prev.date.HasValue && 
                                    muRec_curr.date.Value < probListTask_prev.date.Value &&
                                    (
                                        probListTask_currMatching == null || 
                                        (probListTask_prev.date.Value - muRec_curr.date.Value) > (probListTask_currMatching.date.Value - muRec_curr.date.Value)
                                    )
                                ) {
                                    probListTask_currMatching = probListTask_prev;
                                    problemListTaskMatchingListIdx = probListTask_prev_index;
                                    anEncounterDataWrapWasRetrieved = true;
                                }
                                else allSearchDone_curr = true;

                                if
                                (
                                    probListTask_next != null && probListTask_next.date.HasValue && 
                                    muRec_curr.date.Value < probListTask_next.date.Value &&
                                    (
                                        probListTask_currMatching == null ||
                                        (probListTask_next.date.Value - muRec_curr.date.Value) > (probListTask_currMatching.date.Value - muRec_curr.date.Value)
                                    )
                                ) {
                                    probListTask_currMatching = probListTask_next;
                                    problemListTaskMatchingListIdx = probListTask_next_index;
                                    anEncounterDataWrapWasRetrieved = true;
                                }
                                else allSearchDone_next = true;

                                if (!anEncounterDataWrapWasRetrieved || (probListTask_prev == null && probListTask_next == null))
                                    break;

                                searchOffset += 1;
                            }
                            // A record chosen here is removed from both problem-list lists and
                            // sets problemReconciliation and its date on the summary record.
                            if (probListTask_currMatching != null)
                            {
                                muRecProblemList_curr = probListTask_currMatching;
                                ValneVo.RemoveAllMatching(muRecProblemList_curr, muRecList_problemList, NORMETOObject.CompareDateTimeAndId());
                                ValneVo.RemoveAllMatching(muRecProblemList_curr, muRecProblemListTask_dateTimeAndIdSortedList, MeaningfulUse_Record.CompareMessageIdAndDateTimeAndId());

                                electSumCareRec.problemReconciliation = true;
                                electSumCareRec.problemReconciliation_date = muRecProblemList_curr.date;
                            }
                        }
                    }
                    #endregion
                }
            }

            #region Portal Account status
            // One PatientPortalAndApiAccess wrapper is added for each credential log entry,
            // whatever the doctor and location filters hold. locid and empid are null, and
            // boolValue records whether access was gained.
            if (ValneVo.NotNullOrEmpty(patDataRetrievalCont.patPortalCredentialLog_dateTimeSorted_list))
            {
                foreach (PatientPortal_CredentialHistory_Log patPortalCredentialLog in patDataRetrievalCont.patPortalCredentialLog_dateTimeSorted_list)
                {
                    // The condition object carries the entry's userType and refid.
                    PatientPortalAndApiAccess ppaaa_cond = new PatientPortalAndApiAccess(patPortalCredentialLog.userType, patPortalCredentialLog.refid);
                    DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.PatientPortalAndApiAccess, ppaaa_cond, patPortalCredentialLog.acctid, null, null, patPortalCredentialLog.date);
                    dataWrap.boolValue = patPortalCredentialLog.gainedAccess;
                    ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                }
            }
            // Local file-user entries are always recorded as access gained. The date falls back to
            // createdDateTime when date is empty.
            if (ValneVo.NotNullOrEmpty(patDataRetrievalCont.fileUsersLocal_dateTimeSorted_list))
            {
                foreach (FileUsers_Local fileUsersLocal in patDataRetrievalCont.fileUsersLocal_dateTimeSorted_list)
                {
                    PatientPortalAndApiAccess ppaaa_cond = new PatientPortalAndApiAccess(fileUsersLocal.userType, fileUsersLocal.refid);
                    // No location or doctor is attached, like the credential log wrappers.
                    DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.PatientPortalAndApiAccess, ppaaa_cond, fileUsersLocal.acctid, null, null, (fileUsersLocal.date.HasValue ? fileUsersLocal.date : fileUsersLocal.createdDateTime));

                    dataWrap.boolValue = true;

                    ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                }
            }
            #endregion

            #region Pat Handouts
            // Handouts are handled in two steps. First, some File records get locid and empid
            // copied from a nearby medical record. Then each doctor and location pair's
            // ProviderGavePatientOrAuthRepAccessToData records become wrappers. The first step
            // changes the shared record objects in the retrieval container's list.
            if (NotNullOrEmpty<MeaningfulUse_Record_File>(patDataRetrievalCont.muRecFile_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list))
            {
                if (NotNullOrEmpty(patDataRetrievalCont.mcs_dateTimeSorted_list))
                {
                    foreach (MeaningfulUse_Record_File muRecFile in patDataRetrievalCont.muRecFile_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list)
                    {
                        // A record is adjusted only if it has some date, and either it has no
                        // location (locid <= 0) or it is a
                        // ProviderGavePatientOrAuthRepAccessToData record while
                        // ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec is on.
                        if (
                            (muRecFile.date.HasValue || muRecFile.createdDateTime.HasValue) &&
                            (
                                muRecFile.locid <= 0 ||
                                (
                                    muRecFile.dataType.Equals(MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData) && ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec
                                )
                            )
                        )
                        {

                            // The record's time is date, or createdDateTime when date is empty.
                            // The condition above ensures one of them exists.
                            MedComp mcs_bsFieldsObj = new MedComp();
                            DateTime? encounter_startDT_muRecFile = null;
                            if (muRecFile.date.HasValue)
                                encounter_startDT_muRecFile = muRecFile.date;
                            else if (muRecFile.createdDateTime.HasValue)
                                encounter_startDT_muRecFile = muRecFile.createdDateTime;

                            mcs_bsFieldsObj.startDateTime = encounter_startDT_muRecFile;
                            int? drlocid_Idx = null;
                            // A start position in the date-ordered medical records near that time.
                            // Both reassignment searches below start from it.
                            ValneVo.SearchList_GetFirstMatching(mcs_bsFieldsObj, patDataRetrievalCont.mcs_dateTimeSorted_list, MedComp.CompareStartDateTime(), false, out drlocid_Idx);

                            // No position leaves the record unchanged.
                            if (!drlocid_Idx.HasValue)
                                continue;

                            // Fills in a missing location from the latest medical record with a
                            // location that starts at or before the file's time.
                            if (muRecFile.locid < 1)
                            {
                                MedComp drlocid_match = null;
                                MedComp drlocid_preMatch = null;
                                if (drlocid_Idx.Value >= 0 && drlocid_Idx.Value < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                                    drlocid_preMatch = patDataRetrievalCont.mcs_dateTimeSorted_list[drlocid_Idx.Value];
                                // The record at the index is the starting candidate only if it has
                                // a positive locid and starts at or before the file's time.
                                if (drlocid_preMatch != null && drlocid_preMatch.startDateTime != null && drlocid_preMatch.startDateTime.HasValue && drlocid_preMatch.locid > 0 && encounter_startDT_muRecFile >= drlocid_preMatch.startDateTime)
                                    drlocid_match = drlocid_preMatch;
                                // Unlike the encounter walk, no side is ever marked done. A side
                                // rejected at one offset is still tested at the next. The walk
                                // ends when a step accepts nothing or both positions are outside
                                // the list.
                                int searchOffset = 1;
                                while(true)
                                {
                                    MedComp drlocid_match_prev = null;
                                    int drlocid_Idx_prev = drlocid_Idx.Value - searchOffset;

                                    MedComp drlocid_match_next = null;
                                    int drlocid_Idx_next = drlocid_Idx.Value + searchOffset;                                   
                                    
                                    if(drlocid_Idx_prev >= 0 && drlocid_Idx_prev < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                                        drlocid_match_prev = patDataRetrievalCont.mcs_dateTimeSorted_list[drlocid_Idx_prev];
                                    
                                    if(drlocid_Idx_next >= 0 && drlocid_Idx_next < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                                        drlocid_match_next = patDataRetrievalCont.mcs_dateTimeSorted_list[drlocid_Idx_next];

                                    bool anEncounterDataWrapWasRetrieved = false;
                                    // A record is accepted when it has a location, starts at or
                                    // before the file's time, and its gap (file time minus start)
                                    // is smaller than the candidate's. Of the records reached, the
                                    // latest earlier one wins. Example: records at 08:00 and 11:00
                                    // with the file at 12:00 give the 11:00 record.
                                    if
                                    (
                                        drlocid_match_prev != null && drlocid_match_prev.startDateTime != null && drlocid_match_prev.startDateTime.HasValue && drlocid_match_prev.locid > 0 &&
                                        encounter_startDT_muRecFile >= drlocid_match_prev.startDateTime &&
                                        (
                                            drlocid_match == null ||
                                            (encounter_startDT_muRecFile - drlocid_match_prev.startDateTime) < (encounter_startDT_muRecFile - drlocid_match.startDateTime)
                                        )
                                    )
                                    {
                                        drlocid_match = drlocid_match_prev;
                                        anEncounterDataWrapWasRetrieved = true;
                                    }

                                    if
                                    (
                                        drlocid_match_next != null && drlocid_match_next.startDateTime != null && drlocid_match_next.startDateTime.HasValue && drlocid_match_next.locid > 0 &&
                                        encounter_startDT_muRecFile >= drlocid_match_next.startDateTime &&
                                        (
                                            drlocid_match == null ||
                                            (encounter_startDT_muRecFile - drlocid_match_next.startDateTime) < (encounter_startDT_muRecFile - drlocid_match.startDateTime)
                                        )
                                    ) {
                                        drlocid_match = drlocid_match_next;
                                        anEncounterDataWrapWasRetrieved = true;
                                    }

                                    // Stops when neither side was accepted in this step, or both
                                    // positions are outside the list.
                                    if (!anEncounterDataWrapWasRetrieved || (drlocid_match_prev == null && drlocid_match_next == null))
                                        break;

                                    searchOffset += 1;
                                }
                                // With no qualifying record the file keeps a locid below 1. It
                                // then matches a location in the per-pair search below only if
                                // locidSortedList contains that value.
                                if (drlocid_match != null)
                                    muRecFile.locid = drlocid_match.locid;
                            }

                            // When the option is on, the record's empid is replaced from the
                            // latest earlier medical record with a positive empid. This happens
                            // whether or not the record already had an empid or location.
                            if (ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec && muRecFile.dataType.Equals(MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData))
                            {
                                MedComp drEmpid_match = null;
                                MedComp drEmpid_preMatch = null;
                                if (drlocid_Idx.Value >= 0 && drlocid_Idx.Value < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                                    drEmpid_preMatch = patDataRetrievalCont.mcs_dateTimeSorted_list[drlocid_Idx.Value];
                                if (drEmpid_preMatch != null && drEmpid_preMatch.startDateTime != null && drEmpid_preMatch.startDateTime.HasValue && drEmpid_preMatch.empid > 0 && encounter_startDT_muRecFile >= drEmpid_preMatch.startDateTime)
                                    drEmpid_match = drEmpid_preMatch;
                                int searchOffset = 1;
                                while(true)
                                {
                                    MedComp drEmpid_match_prev = null;
                                    int drlocid_Idx_prev = drlocid_Idx.Value - searchOffset;

                                    MedComp drEmpid_match_next = null;
                                    int drlocid_Idx_next = drlocid_Idx.Value + searchOffset;                                   
                                    
                                    if(drlocid_Idx_prev >= 0 && drlocid_Idx_prev < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                                        drEmpid_match_prev = patDataRetrievalCont.mcs_dateTimeSorted_list[drlocid_Idx_prev];
                                    
                                    if(drlocid_Idx_next >= 0 && drlocid_Idx_next < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                                        drEmpid_match_next = patDataRetrievalCont.mcs_dateTimeSorted_list[drlocid_Idx_next];

                                    bool anEncounterDataWrapWasRetrieved = false;
                                    if
                                    (
                                        drEmpid_match_prev != null && drEmpid_match_prev.startDateTime != null && drEmpid_match_prev.startDateTime.HasValue && drEmpid_match_prev.empid > 0 &&
                                        encounter_startDT_muRecFile >= drEmpid_match_prev.startDateTime &&
                                        (
                                            drEmpid_match == null ||
                                            (encounter_startDT_muRecFile - drEmpid_match_prev.startDateTime) < (encounter_startDT_muRecFile - drEmpid_match.startDateTime)
                                        )
                                    )
                                    {
                                        drEmpid_match = drEmpid_match_prev;
                                        anEncounterDataWrapWasRetrieved = true;
                                    }

                                    if
                                    (
                                        drEmpid_match_next != null && drEmpid_match_next.startDateTime != null && drEmpid_match_next.startDateTime.HasValue && drEmpid_match_next.empid > 0 &&
                                        encounter_startDT_muRecFile >= drEmpid_match_next.startDateTime &&
                                        (
                                            drEmpid_match == null ||
                                            (encounter_startDT_muRecFile - drEmpid_match_next.startDateTime) < (encounter_startDT_muRecFile - drEmpid_match.startDateTime)
                                        )
                                    ) {
                                        drEmpid_match = drEmpid_match_next;
                                        anEncounterDataWrapWasRetrieved = true;
                                    }

                                    if (!anEncounterDataWrapWasRetrieved || (drEmpid_match_prev == null && drEmpid_match_next == null))
                                        break;

                                    searchOffset += 1;
                                }
                                // Without a qualifying record the existing empid stays.
                                if (drEmpid_match != null)
                                    muRecFile.empid = drEmpid_match.empid;
                            }
                        }
                    }
                }

                // The per-pair lookup uses the empid and locid values on the record objects,
                // including those just reassigned above.
                foreach (int docEmpid in docEmpidSortedList)
                {
                    foreach (int locid in locidSortedList)
                    {
                        muRecFile_busy = new MeaningfulUse_Record_File();
                        muRecFile_busy.empid = docEmpid;
                        muRecFile_busy.locid = locid;
                        muRecFile_busy.dataType = MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData;
                        List<MeaningfulUse_Record_File> muRecFileList_handouts = SearchList_GetAllMatching<MeaningfulUse_Record_File>(muRecFile_busy, patDataRetrievalCont.muRecFile_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());
                        if (ValneVo.NotNullOrEmpty(muRecFileList_handouts))
                        {
                            foreach (MeaningfulUse_Record_File muRec_handout in muRecFileList_handouts)
                            {
                                // Health-information handouts run from the record's date to
                                // destFileDeletedDate, with no data object.
                                if (muRec_handout.isHealthInformation)
                                {
                                    DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.PatientPortal_PatientHealthInformation, null, muRec_handout.acctid, muRec_handout.locid, muRec_handout.empid, muRec_handout.date, muRec_handout.destFileDeletedDate);
                                    ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                                }

                                // The same record can also yield an education-resource wrapper.
                                // Both condition flags are fixed true.
                                if (muRec_handout.isEducationResource)
                                {
                                    PatientEducationResource patEducRes_cond = new PatientEducationResource
                                        (
                                            true, 
                                            true
                                        );
                                    DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.PatientPortal_PatientSpecificEducationResource, patEducRes_cond, muRec_handout.acctid, muRec_handout.locid, muRec_handout.empid, muRec_handout.date, muRec_handout.destFileDeletedDate);
                                    // startDate2 and mainStartDate both use
                                    // educationResourceIdentifiedDate when it is set, otherwise
                                    // the record's date.
                                    if (muRec_handout.educationResourceIdentifiedDate.HasValue)
                                        dataWrap.startDate2 = muRec_handout.educationResourceIdentifiedDate;
                                    else dataWrap.startDate2 = muRec_handout.date;
                                    if (muRec_handout.educationResourceIdentifiedDate.HasValue)
                                        dataWrap.mainStartDate = muRec_handout.educationResourceIdentifiedDate;
                                    else dataWrap.mainStartDate = muRec_handout.date;
                                    ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region patFile
            // Each patient file for a listed doctor and location becomes a
            // PatientSpecificEducationResource wrapper dated by uploadedForPatientDate.
            if (ValneVo.NotNullOrEmpty(patDataRetrievalCont.patFile_empidAndLocidAndDateTimeSorted_list))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {
                    foreach (int locid in locidSortedList)
                    {
                        normeto.libs.PatFile patFile_busy = new normeto.libs.PatFile();
                        patFile_busy.empid = docEmpid;
                        patFile_busy.locid = locid;
                        List<normeto.libs.PatFile> patFileList = SearchList_GetAllMatching<normeto.libs.PatFile>(patFile_busy, patDataRetrievalCont.patFile_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocid());
                        if (ValneVo.NotNullOrEmpty(patFileList))
                        {
                            foreach (normeto.libs.PatFile patFile in patFileList)
                            {
                                // The two condition flags are copied directly from the file.
                                PatientEducationResource patEducRes_cond = new PatientEducationResource
                                    (
                                        patFile.identifiedAsPatientSpecificEducationResource, 
                                        patFile.uploadedForPatient
                                    );
                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.PatientSpecificEducationResource, patEducRes_cond, patFile.acctid, patFile.locid, patFile.empid, patFile.uploadedForPatientDate);
                                dataWrap.startDate2 = patFile.identifiedAsPatientSpecificEducationResourceDate;
                                // mainStartDate uses the identified date first, then the upload
                                // date. It is not assigned when both are empty.
                                if (patFile.identifiedAsPatientSpecificEducationResourceDate.HasValue)
                                    dataWrap.mainStartDate = patFile.identifiedAsPatientSpecificEducationResourceDate;
                                else if (patFile.uploadedForPatientDate.HasValue)
                                    dataWrap.mainStartDate = patFile.uploadedForPatientDate;
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }
                    }
                }
            }
            #endregion

            #region Web Edching and Attaching Records
            // Portal log entries with no location get one from the latest medical record with a
            // location at or before their time, using the same walk as for handouts. Then each
            // doctor and location pair's entries become wrappers.
            if (ValneVo.NotNullOrEmpty(patDataRetrievalCont.patientLogPatientPortal_empidAndLocidAndDateTimeSorted_list))
            {
                if (ValneVo.NotNullOrEmpty(patDataRetrievalCont.mcs_dateTimeSorted_list))
                {
                    foreach (PatientLog_Web patientLogPatientPortal in patDataRetrievalCont.patientLogPatientPortal_empidAndLocidAndDateTimeSorted_list)
                    {
                        // Entries that already have a location, or have neither date nor
                        // createdDateTime, are left as they are.
                        if (
                            patientLogPatientPortal.locid > 0 ||
                            (!patientLogPatientPortal.date.HasValue && !patientLogPatientPortal.createdDateTime.HasValue)
                        )
                        {
                            continue;
                        }

                        MedComp mcs_bsFieldsObj = new MedComp();

                        DateTime? encounter_startDT_pat_WhenEdchd_WhenAtchd = null;
                        if (patientLogPatientPortal.date.HasValue)
                            encounter_startDT_pat_WhenEdchd_WhenAtchd = patientLogPatientPortal.date;
                        else if (patientLogPatientPortal.createdDateTime.HasValue)
                            encounter_startDT_pat_WhenEdchd_WhenAtchd = patientLogPatientPortal.createdDateTime;
                        mcs_bsFieldsObj.startDateTime = encounter_startDT_pat_WhenEdchd_WhenAtchd;
                        
                        int? insertionIdx = null;
                        // A start position in the date-ordered medical records. No position leaves
                        // the entry without a location.
                        ValneVo.SearchList_GetFirstMatching(mcs_bsFieldsObj, patDataRetrievalCont.mcs_dateTimeSorted_list, MedComp.CompareStartDateTime(), false, out insertionIdx);

                        if (!insertionIdx.HasValue)
                            continue;

                        MedComp fweawr_medComp_match = null;
                        MedComp fweawr_medComp_preMatch = null;
                        if (insertionIdx.Value >= 0 && insertionIdx.Value < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                            fweawr_medComp_preMatch = patDataRetrievalCont.mcs_dateTimeSorted_list[insertionIdx.Value];
                        // The record at the index is the starting candidate only if it has a
                        // location and starts at or before the entry's time.
                        if (fweawr_medComp_preMatch != null && fweawr_medComp_preMatch.startDateTime != null && fweawr_medComp_preMatch.startDateTime.HasValue && fweawr_medComp_preMatch.locid > 0 && encounter_startDT_pat_WhenEdchd_WhenAtchd >= fweawr_medComp_preMatch.startDateTime)
                            fweawr_medComp_match = fweawr_medComp_preMatch;
                        // Neither side is ever marked done. The walk ends when a step accepts
                        // nothing or both positions are outside the list. As with handouts, the
                        // latest earlier record with a location wins among those reached.
                        int searchOffset = 1;
                        while(true)
                        {
                            MedComp fweawr_medComp_prev = null;
                            int medRecords_prev_index = insertionIdx.Value - searchOffset;
                                                                    
                            MedComp fweawr_medComp_next = null;
                            int medRecords_next_index = insertionIdx.Value + searchOffset;
                                
                            if(medRecords_prev_index >= 0 && medRecords_prev_index < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                                fweawr_medComp_prev = patDataRetrievalCont.mcs_dateTimeSorted_list[medRecords_prev_index];
                                    
                            if(medRecords_next_index >= 0 && medRecords_next_index < patDataRetrievalCont.mcs_dateTimeSorted_list.Count)
                                fweawr_medComp_next = patDataRetrievalCont.mcs_dateTimeSorted_list[medRecords_next_index];

                            bool successfulAssignment = false;
                            if
                            (
                                fweawr_medComp_prev != null && fweawr_medComp_prev.startDateTime != null && fweawr_medComp_prev.startDateTime.HasValue && fweawr_medComp_prev.locid > 0 &&
                                encounter_startDT_pat_WhenEdchd_WhenAtchd >= fweawr_medComp_prev.startDateTime &&
                                (
                                    fweawr_medComp_match == null ||
                                    (encounter_startDT_pat_WhenEdchd_WhenAtchd - fweawr_medComp_prev.startDateTime) < (encounter_startDT_pat_WhenEdchd_WhenAtchd - fweawr_medComp_match.startDateTime)
                                )
                            )
                            {
                                fweawr_medComp_match = fweawr_medComp_prev;
                                successfulAssignment = true;
                            }

                            if
                            (
                                fweawr_medComp_next != null && fweawr_medComp_next.startDateTime != null && fweawr_medComp_next.startDateTime.HasValue && fweawr_medComp_next.locid > 0 &&
                                encounter_startDT_pat_WhenEdchd_WhenAtchd >= fweawr_medComp_next.startDateTime &&
                                (
                                    fweawr_medComp_match == null ||
                                    (encounter_startDT_pat_WhenEdchd_WhenAtchd - fweawr_medComp_next.startDateTime) < (encounter_startDT_pat_WhenEdchd_WhenAtchd - fweawr_medComp_match.startDateTime)
                                )
                            ) {
                                fweawr_medComp_match = fweawr_medComp_next;
                                successfulAssignment = true;
                            }
                                
                            if (!successfulAssignment || (fweawr_medComp_prev == null && fweawr_medComp_next == null))
                                break;

                            searchOffset += 1;
                        }
                        if (fweawr_medComp_match == null)
                            continue;

                        // Changes the shared log object, so the per-pair lookup below can now find
                        // it under this location.
                        patientLogPatientPortal.locid = fweawr_medComp_match.locid;
                    }
                }

                #region Edching and Attaching
                // Only entries whose action is from 2 to 5 inclusive become PatientOrAuthRep_VDT
                // wrappers, dated by the entry's date field.
                foreach (int docEmpid in docEmpidSortedList)
                {
                    foreach (int locid in locidSortedList)
                    {
                        PatientLog_Web pat_busy = new PatientLog_Web();
                        pat_busy.empid = docEmpid;
                        pat_busy.locid = locid;
                        List<PatientLog_Web> patientList = SearchList_GetAllMatching<PatientLog_Web>(pat_busy, patDataRetrievalCont.patientLogPatientPortal_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocid());
                        if (NotNullOrEmpty<PatientLog_Web>(patientList))
                        {
                            foreach (PatientLog_Web patientLogPatientPortal in patientList)
                            {
                                // This skips any action below 2 or above 5.
                                if (!(patientLogPatientPortal.action >= 2) || !(patientLogPatientPortal.action <= 5))
                                    continue;

                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.PatientOrAuthRep_VDT, null, patientLogPatientPortal.acctid, patientLogPatientPortal.locid, patientLogPatientPortal.empid, patientLogPatientPortal.date);
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }
                    }
                }
                #endregion
            }
            #endregion

            #region 170.314(g)(1) -  Amb: Automated measure calculation

            #region Patient accessed health information through API
            // API-access records are searched per doctor only, at location 0. locidSortedList
            // plays no part here.
            if (NotNullOrEmpty<MeaningfulUse_Record>(patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {
                    muRec_busy = new MeaningfulUse_Record();
                    muRec_busy.empid = docEmpid;
                    // Only records stored with locid 0 match. A record with any other location is
                    // not read.
                    muRec_busy.locid = 0;
                    muRec_busy.dataType = MeaningfulUse_Record.DataType.PatientAccessedHealthInformationThroughAPI;
                    List<MeaningfulUse_Record> muRecSecMessingHelperList = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());
                    if (NotNullOrEmpty<MeaningfulUse_Record>(muRecSecMessingHelperList))
                    {
                        foreach (MeaningfulUse_Record muRec_secMessHelper in muRecSecMessingHelperList)
                        {
                            DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.PatientOrAuthRep_AccessedAPI, null, muRec_secMessHelper.acctid, muRec_secMessHelper.locid, muRec_secMessHelper.empid, muRec_secMessHelper.date);
                            ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                        }
                    }
                }
            }
            #endregion
            #region 170.314(e)(4) - Amb: Secure Messaging
            // Three kinds of provider secure message, each turned into a SecureMessage wrapper for
            // every listed doctor and location.
            if (NotNullOrEmpty<MeaningfulUse_Record>(patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {
                    foreach (int locid in locidSortedList)
                    {
                        List<MeaningfulUse_Record> muRecSecMsgdXmitPat = null;
                        muRec_busy = new MeaningfulUse_Record();
                        muRec_busy.empid = docEmpid;
                        muRec_busy.locid = locid;
                        muRec_busy.dataType = MeaningfulUse_Record.DataType.ProviderSendsSecureMessageToPatientOrAuthRep;
                        muRecSecMsgdXmitPat = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());
                        if (NotNullOrEmpty<MeaningfulUse_Record>(muRecSecMsgdXmitPat))
                        {
                            foreach (MeaningfulUse_Record muRec_secXmitToPat in muRecSecMsgdXmitPat)
                            {
                                // A message sent to the patient: provider to patient, with no
                                // third entity, and the last flag false.
                                SecureMessage secMess_cond = new SecureMessage
                                (
                                    SecureMessage.EntityType.Provider,
                                    SecureMessage.EntityType.PatientOrAuthRep,
                                    null,
                                    false
                                );
                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.SecureMessage, secMess_cond, muRec_secXmitToPat.acctid, muRec_secXmitToPat.locid, muRec_secXmitToPat.empid, muRec_secXmitToPat.date);
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }

                        muRec_busy = new MeaningfulUse_Record();
                        muRec_busy.empid = docEmpid;
                        muRec_busy.locid = locid;
                        muRec_busy.dataType = MeaningfulUse_Record.DataType.ProviderSendsSecureMessageReplyToPatientOrAuthRep;
                        List<MeaningfulUse_Record> muRecSecMsgdReplyPat = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());
                        if (NotNullOrEmpty<MeaningfulUse_Record>(muRecSecMsgdReplyPat))
                        {
                            foreach (MeaningfulUse_Record muRec_secReplyToPat in muRecSecMsgdReplyPat)
                            {
                                // Same entities as the first kind. The last flag is true for
                                // replies.
                                SecureMessage secMess_cond = new SecureMessage
                                (
                                    SecureMessage.EntityType.Provider,
                                    SecureMessage.EntityType.PatientOrAuthRep,
                                    null,
                                    true
                                );
                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.SecureMessage, secMess_cond, muRec_secReplyToPat.acctid, muRec_secReplyToPat.locid, muRec_secReplyToPat.empid, muRec_secReplyToPat.date);
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }

                        muRec_busy = new MeaningfulUse_Record();
                        muRec_busy.empid = docEmpid;
                        muRec_busy.locid = locid;
                        muRec_busy.dataType = MeaningfulUse_Record.DataType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRep;
                        List<MeaningfulUse_Record> muRecSecMsgdXmitAndIncludePatInXmitToProv = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());
                        if (NotNullOrEmpty<MeaningfulUse_Record>(muRecSecMsgdXmitAndIncludePatInXmitToProv))
                        {
                            foreach (MeaningfulUse_Record muRec_secXmitAndIncludePatInXmitToProv in muRecSecMsgdXmitAndIncludePatInXmitToProv)
                            {
                                // A message to another provider that includes the patient, so
                                // Provider appears as the third entity.
                                SecureMessage secMess_cond = new SecureMessage
                                (
                                    SecureMessage.EntityType.Provider,
                                    SecureMessage.EntityType.PatientOrAuthRep,
                                    SecureMessage.EntityType.Provider,
                                    false
                                );
                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.SecureMessage, secMess_cond, muRec_secXmitAndIncludePatInXmitToProv.acctid, muRec_secXmitAndIncludePatInXmitToProv.locid, muRec_secXmitAndIncludePatInXmitToProv.empid, muRec_secXmitAndIncludePatInXmitToProv.date);
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }
                    }
                }
            }
            #endregion
            #region 170.314(e)(4) - Amb: Secure Messaging - Reminders
            // Reminders for each doctor and location. Only those passing the soempid test below
            // are added, dated by msgDateTime.
            if (NotNullOrEmpty<normeto.libs.Reminder>(patDataRetrievalCont.reminder_empidAndLocidAndDateTimeSorted_list))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {
                    foreach (int locid in locidSortedList)
                    {
                        normeto.libs.Reminder reminder_busy = new normeto.libs.Reminder();
                        reminder_busy.empid = docEmpid;
                        reminder_busy.locid = locid;
                        List<normeto.libs.Reminder> reminderList = SearchList_GetAllMatching<normeto.libs.Reminder>(reminder_busy, patDataRetrievalCont.reminder_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocid());
                        if (NotNullOrEmpty<normeto.libs.Reminder>(reminderList))
                        {
                            foreach (normeto.libs.Reminder remdr in reminderList)
                            {
                                // Only soempid values -5 and -4 pass. Anything outside that closed
                                // range is skipped.
                                if (!(remdr.soempid >= -5) || !(remdr.soempid <= -4))
                                    continue;

                                SecureMessage secMess_cond = new SecureMessage
                                (
                                    SecureMessage.EntityType.PatientOrAuthRep,
                                    SecureMessage.EntityType.Provider,
                                    null,
                                    false
                                );
                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.SecureMessage, null, remdr.acctid, remdr.locid, remdr.empid, remdr.msgDateTime);
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }
                    }
                }
            }
            #endregion

            #region Syncs with msgs from patient - Pt gen health data
            // One PatientGeneratedHealthData wrapper is added for each incorporation record of a
            // listed doctor and location, with no data object.
            if (NotNullOrEmpty<MeaningfulUse_Record>(patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {
                    foreach (int locid in locidSortedList)
                    {
                        muRec_busy = new MeaningfulUse_Record();
                        muRec_busy.empid = docEmpid;
                        muRec_busy.locid = locid;
                        muRec_busy.dataType = MeaningfulUse_Record.DataType.PatientGeneratedHealthDataIncorporated;
                        List<MeaningfulUse_Record> muRecHealthGenData = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, patDataRetrievalCont.muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());
                        if (NotNullOrEmpty<MeaningfulUse_Record>(muRecHealthGenData))
                        {
                            foreach (MeaningfulUse_Record muRec_pgHealthData in muRecHealthGenData)
                            {
                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.PatientGeneratedHealthData, null, muRec_pgHealthData.acctid, muRec_pgHealthData.locid, muRec_pgHealthData.empid, muRec_pgHealthData.date);
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }
                    }
                }
            }
            #endregion
            #region Syncs with msgs from patient - Elec summ of care documents
            // Transmitted summary-of-care records become SummaryOfCareRecordCreatedAndTransmitted
            // wrappers per doctor and location.
            if (NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(patDataRetrievalCont.muRecSecureEmail_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {
                    foreach (int locid in locidSortedList)
                    {
                        muRecSecureEmail_busy = new MeaningfulUse_Record_SecureEmail();
                        muRecSecureEmail_busy.empid = docEmpid;
                        muRecSecureEmail_busy.locid = locid;
                        muRecSecureEmail_busy.dataType = MeaningfulUse_Record.DataType.SummaryOfCareTransmitted;
                        List<MeaningfulUse_Record_SecureEmail> muRecSecureEmail_sentSummOfCare = SearchList_GetAllMatching<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_busy, patDataRetrievalCont.muRecSecureEmail_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataType());
                        if (NotNullOrEmpty<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_sentSummOfCare))
                        {
                            foreach (MeaningfulUse_Record_SecureEmail muRecSecureEmail_xmitd in muRecSecureEmail_sentSummOfCare)
                            {
                                // The condition object is built from the record's receiptReceived
                                // value.
                                ElectronicSummaryOfCareRecord elecSumOfCareRec_cond = new ElectronicSummaryOfCareRecord(muRecSecureEmail_xmitd.receiptReceived);
                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.SummaryOfCareRecordCreatedAndTransmitted, elecSumOfCareRec_cond, muRecSecureEmail_xmitd.acctid, muRecSecureEmail_xmitd.locid, muRecSecureEmail_xmitd.empid, muRecSecureEmail_xmitd.date);
                                ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                            }
                        }
                    }
                }
            }
            #endregion

            #region QcrdaDataTypes_Lab_OrganizerChild and QrdaDataTypes_RadTest_OrganizerChild
            // Reads the retrieval container's full empid-sorted lab-test list per doctor, not the
            // lab-test list this container merged earlier.
            if (NotNullOrEmpty<File>(patDataRetrievalCont.ehrFile_labTest_empidAndDateTimeSorted_list))
            {
                foreach (int docEmpid in docEmpidSortedList)
                {
                    File ehrFile_labTest_fltrByEmpid_busy = new File();
                    ehrFile_labTest_fltrByEmpid_busy.empid = docEmpid;
                    List<File> ehrFile_labTests_fltrByEmpid = SearchList_GetAllMatching<File>(ehrFile_labTest_fltrByEmpid_busy, patDataRetrievalCont.ehrFile_labTest_empidAndDateTimeSorted_list, NORMETOObject.CompareEmpid());
                    if (NotNullOrEmpty<File>(ehrFile_labTests_fltrByEmpid))
                    {
                        foreach (File ehrFile_labTest in ehrFile_labTests_fltrByEmpid)
                        {
                            // The file's data object is built only when missing. Files that still
                            // have no BasicOrder are skipped.
                            if (ehrFile_labTest.obj == null)
                                ehrFile_labTest.setDataObj();

                            if (ehrFile_labTest.obj == null || !(ehrFile_labTest.obj is BasicOrder))
                                continue;

                            BasicOrder bscLab = (BasicOrder)ehrFile_labTest.obj;

                            // Only files whose type string is null or empty go on to become
                            // orders.
                            if (!string.IsNullOrEmpty(ehrFile_labTest.type))
                                continue;

                            EnumTypes.DataType? dt_cond = null;
                            // The order's Type must equal "Laboratory" or "Radiology/Imaging"
                            // exactly, using case-sensitive string Equals. Any other value is
                            // skipped.
                            if (bscLab.Type.Equals("Laboratory"))
                            {
                                dt_cond = EnumTypes.DataType.LaboratoryOrder;
                            }
                            else if (bscLab.Type.Equals("Radiology/Imaging"))
                            {
                                dt_cond = EnumTypes.DataType.RadiologyOrder;
                            }
                            else continue;


                            // locid is fixed at 0, and boolValue is true for every lab or
                            // radiology order wrapper.
                            DataWrapper dataWrap = new DataWrapper(dt_cond, null, ehrFile_labTest.acctid, 0, ehrFile_labTest.empid, ehrFile_labTest.date);
                            dataWrap.boolValue = true;
                            ValneVo.Add(ref dataWrapListIdSorted, dataWrap);
                        }
                    }
                }
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Same as the four-argument overload with setStartDateAsEndDate false.
        /// </summary>
        public static void updateDataWrapWithMcFi(DataWrapper dataWrap, MedComp mc, int fid)
        {
            updateDataWrapWithMcFi(dataWrap, mc, fid, false);
        }
        /// <summary>
        /// Copies dates and translation codes from the MedComp field info for fid into the wrapper.
        /// It returns without changes if the wrapper, the record, its McFiColl or the field info is
        /// missing.
        /// </summary>
        public static void updateDataWrapWithMcFi(DataWrapper dataWrap, MedComp mc, int fid, bool setStartDateAsEndDate)
        {
            if (dataWrap == null || mc == null || mc.McFiColl == null)
                return;

            MedComp_FieldInfo mcfi = mc.McFiColl.getMcFiForFid(fid);
            if (mcfi == null)
                return;

            // In this mode both ends become StartDate. Nothing changes when StartDate is empty.
            if (setStartDateAsEndDate)
            {
                if (mcfi.StartDate.HasValue)
                {
                    dataWrap.startDate = mcfi.StartDate;
                    dataWrap.endDate = mcfi.StartDate;
                }
            }
            else
            {

                // Both dates are copied together whenever at least one exists, so a missing one
                // overwrites the wrapper's value with null. Example: StartDate set and EndDate
                // empty gives endDate null.
                if (mcfi.StartDate.HasValue || mcfi.EndDate.HasValue)
                {
                    dataWrap.startDate = mcfi.StartDate;
                    dataWrap.endDate = mcfi.EndDate;
                }
            }
            // Runs whenever field info exists, even if no date was copied above.
            dataWrap.translationCodeList = mcfi.TranslationCodeList;
        }

        /// <summary>
        /// Same date rules as updateDataWrapWithMcFi, but translationCodeList is left unchanged.
        /// </summary>
        public static void updateDataWrapWithMcFiStartEndDate(DataWrapper dataWrap, MedComp mc, int fid, bool setStartDateAsEndDate)
        {
            if (dataWrap == null || mc == null || mc.McFiColl == null)
                return;

            MedComp_FieldInfo mcfi = mc.McFiColl.getMcFiForFid(fid);
            if (mcfi == null)
                return;

            if (setStartDateAsEndDate)
            {
                if (mcfi.StartDate.HasValue)
                {
                    dataWrap.startDate = mcfi.StartDate;
                    dataWrap.endDate = mcfi.StartDate;
                }
            }
            else
            {

                if (mcfi.StartDate.HasValue || mcfi.EndDate.HasValue)
                {
                    dataWrap.startDate = mcfi.StartDate;
                    dataWrap.endDate = mcfi.EndDate;
                }
            }
        }

        #region MassPatDataQuery
        /// <summary>
        /// Builds a MassPatientDataQuery.Input from the arguments and runs the multi-command query.
        /// The result is the Output that PatientDataRetrievalContainer later cuts by acctid.
        /// </summary>
        public static normeto.libs.MassPatientDataQuery.Output run_massPatientDataQuery
        (

            normeto.libs.MassPatientDataQuery.Input.RetrievalType retrievalType, 
            normeto.libs.MassPatientDataQuery.Input.RetrievalMethod retrievalMethod,
            List<normeto.libs.MassPatientDataQuery.Input.JoinOnTable> joinOnTableList, 
            List<normeto.libs.MassPatientDataQuery.Input.RetrievalTable> retrievalTableList, 
            List<normeto.libs.SqlColumnCollection> retrievalTable_colColl_list,
            List<int> ehrFileTypeList, 
            List<MeaningfulUse_Record.DataType> muRecDataTypeList, 
            List<MeaningfulUse_Record.DataType> muRecFileDataTypeList, bool? muRecFile_isHealthInformation, bool? muRecFile_isEducationResource, 
            List<MeaningfulUse_Record.DataType> muRecSecureEmailDataTypeList, DateTime? encounter_startDate, DateTime? encounter_endDate, 
            DateTime? dataRetrival_startDate, DateTime? dataRetrieval_endDate, DateTime? billing_dataRetrieval_startDate, 
            DateTime? billing_dataRetrieval_endDate, DateTime? appt_dataRetrieval_startDate, List<int> acctidList, List<int> join_empidList, List<int> retrieval_empidList, 
            bool includeTestPatients, ThreadWrapper bwWrap
        )
        {
            // Returns null at once when bwWrap reports cancellation, before any input is checked.
            if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
                return null;

            // curr_dt becomes midnight at the start of the next day on NORMETOClock. Example:
            // 14:30 on the 9th gives 00:00 on the 10th. It is passed to the Input as its current
            // date.
            DateTime curr_dt = NORMETOClock.getNow();
            curr_dt = curr_dt.AddDays(1);
            curr_dt = new DateTime(curr_dt.Year, curr_dt.Month, curr_dt.Day, 0, 0, 0, 0);
            // Patients is always added to the retrieval tables. The list is passed by ref, so the
            // caller's variable refers to the updated list.
            normeto.opti.utilities.ValneVo.AddValue(ref retrievalTableList, MassPatientDataQuery.Input.RetrievalTable.Patients); 

            // Acctid retrieval needs at least one join table, and AllData retrieval at least one
            // retrieval table. Otherwise a bare exception is thrown.
            if (retrievalType.Equals(MassPatientDataQuery.Input.RetrievalType.Acctid) && normeto.opti.utilities.ValneVo.getCount(joinOnTableList) <= 0)
                throw new System.Exception();

            if (retrievalType.Equals(MassPatientDataQuery.Input.RetrievalType.AllData) && normeto.opti.utilities.ValneVo.getCount(retrievalTableList) <= 0)
                throw new System.Exception();

            MassPatientDataQuery massPatDataQuery_busy = new MassPatientDataQuery();
            normeto.libs.MassPatientDataQuery.Input massPatDataQuery_input = new MassPatientDataQuery.Input
            (
                retrievalType, retrievalMethod, 
                retrievalTableList, null, joinOnTableList,
                curr_dt, 
                dataRetrival_startDate, dataRetrieval_endDate, billing_dataRetrieval_startDate, 
                billing_dataRetrieval_endDate, appt_dataRetrieval_startDate, encounter_startDate,
                encounter_endDate, acctidList, join_empidList, 
                retrieval_empidList, includeTestPatients, bwWrap
            );
            // Filters the Input constructor does not take are set here, before the query runs.
            massPatDataQuery_input.muRecDataTypeList = muRecDataTypeList;
            massPatDataQuery_input.muRecFileDataTypeList = muRecFileDataTypeList;
            massPatDataQuery_input.muRecFile_isHealthInformation = muRecFile_isHealthInformation;
            massPatDataQuery_input.muRecFile_isEducationResource = muRecFile_isEducationResource;
            massPatDataQuery_input.muRecSecureEmailDataTypeList = muRecSecureEmailDataTypeList;
            massPatDataQuery_input.retrievalTable_colColl_list = retrievalTable_colColl_list;
            massPatDataQuery_input.ehrFileTypeList = ehrFileTypeList;

            normeto.libs.MassPatientDataQuery.Output massPatDataQuery_output = null;
            // The result comes back through the out parameter and is returned as it is.
            massPatDataQuery_busy.getPatientRecordsWhereTheyHadEncounter_MultiCommand(massPatDataQuery_input, out massPatDataQuery_output);
            return massPatDataQuery_output;
        }
        #endregion


        /// <summary>
        /// Holds one patient's records, taken out of a MassPatientDataQuery.Output by acctid. It
        /// keeps them in date order and also makes copies sorted by empid, locid and data type,
        /// which the outer class searches per doctor and location. The constructor only stores its
        /// inputs, and init must run before the lists are used. getDocEmpidList and
        /// setOwningDocEmpidForFile choose doctors from the same lists.
        /// </summary>
        public class PatientDataRetrievalContainer
        {
            public int acctid;
            public DateTime? startDT;
            public DateTime? endDT;
            public normeto.libs.MassPatientDataQuery.Output massPatDataQuery_output;
            public AppDataContainer_ValvaRel appDataCont;
            public bool includeMedicalRecordsWithIgnoreMu;
            public ThreadWrapper bwWrap;

            /// <summary>
            /// The first patient in the output with this acctid, or null when there is none.
            /// </summary>
            public normeto.libs.Patient patient;
            /// <summary>
            /// This patient's medical records, taken as one acctid slice of an output list sorted
            /// by acctid and start time.
            /// </summary>
            public List<normeto.libs.MedComp> mcs_dateTimeSorted_list;
            public List<normeto.libs.File> ehrFile_miscAndDateTimeSorted_list;
            public List<normeto.libs.Schedule> appt_dateTimeSorted_list;
            public List<normeto.libs.Invoice> inv_dateTimeSorted_list;
            public List<normeto.libs.PatFile> patFile_dateTimeSorted_list;
            public List<normeto.libs.PatientPortal_CredentialHistory_Log> patPortalCredentialLog_dateTimeSorted_list;
            public List<normeto.libs.FileUsers_Local> fileUsersLocal_dateTimeSorted_list;
            public List<MeaningfulUse_Record> muRec_dateTimeSorted_list;
            public List<MeaningfulUse_Record_File> muRecFile_dateTimeSorted_list;
            public List<MeaningfulUse_Record_SecureEmail> muRecSecureEmail_dateTimeSorted_list;
            public List<MeaningfulUse_Record_EprescribePrescription> muRecEprescribePrescription_dateTimeSorted_list;

            public List<normeto.libs.Reminder> reminder_dateTimeSorted_list;

            public List<PatientLog_Web> patientLogPatientPortal_dateTimeSorted_list;

            /// <summary>
            /// Copies of the date-ordered lists, sorted by empid (and by locid and data type where
            /// named). They hold the same objects, so a change to an object shows in both orders.
            /// </summary>
            public List<MedComp> mcs_empidAndDateTimeSorted_list;
            public List<MedComp> mcs_empidAndLocidAndDateTimeSorted_list;
            public List<normeto.libs.PatFile> patFile_empidAndLocidAndDateTimeSorted_list;
            public List<MeaningfulUse_Record> muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list;
            public List<MeaningfulUse_Record_File> muRecFile_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list;
            public List<MeaningfulUse_Record_SecureEmail> muRecSecureEmail_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list;
            public List<MeaningfulUse_Record_EprescribePrescription> muRecEprescribePrescription_empidAndLocidAndDateTimeSorted_list;

            public List<normeto.libs.Reminder> reminder_empidAndLocidAndDateTimeSorted_list;

            public List<PatientLog_Web> patientLogPatientPortal_empidAndLocidAndDateTimeSorted_list;

            public List<Schedule> appt_empidAndDateTimeSorted_list;
            public List<Invoice> inv_empidAndDateTimeSorted_list;
            /// <summary>
            /// The subset of ehrFile_miscAndDateTimeSorted_list whose misc equals 3, together with
            /// an empid-sorted copy.
            /// </summary>
            public List<File> ehrFile_labTest_dateTimeSorted_list;
            public List<File> ehrFile_labTest_empidAndDateTimeSorted_list;

            /// <summary>
            /// Stores the inputs. With shouldInit, init runs immediately, which needs appDataCont
            /// and massPatDataQuery_output.
            /// </summary>
            public PatientDataRetrievalContainer(int acctid, DateTime? startDT, DateTime? endDT, normeto.libs.MassPatientDataQuery.Output massPatDataQuery_output, AppDataContainer_ValvaRel appDataCont, bool includeMedicalRecordsWithIgnoreMu, ThreadWrapper bwWrap, bool shouldInit)
            {
                this.acctid = acctid;
                this.startDT = startDT;
                this.endDT = endDT;
                this.massPatDataQuery_output = massPatDataQuery_output;
                this.appDataCont = appDataCont;
                this.includeMedicalRecordsWithIgnoreMu = includeMedicalRecordsWithIgnoreMu;
                this.bwWrap = bwWrap;

                if (shouldInit)
                    init();
            }

            /// <summary>
            /// Cancellation is checked between stages and ends init early, leaving later lists
            /// null. Order matters here: appointments, invoices and medical records must be loaded
            /// before setOwningDocEmpidForFile runs, since it searches them. File empids must be
            /// set before the lab-test copy is sorted by empid. setOwningDocEmpidForFile throws
            /// when patient is null, so a missing patient with files present makes init throw.
            /// </summary>
            public void init()
            {
                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
                    return;

                // A missing app container or query output throws rather than leaving the lists
                // empty.
                if (appDataCont == null)
                    throw new System.Exception();
                if (massPatDataQuery_output == null)
                {
                    throw new System.Exception();
                }
                initFrom_MassPatDataQuery_Output(massPatDataQuery_output);

                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
                    return;

                // The appointment and invoice copies are sorted by empid and then date, for the
                // outer class's per-doctor merge.
                appt_empidAndDateTimeSorted_list = ValneVo.getNewList<normeto.libs.Schedule>(appt_dateTimeSorted_list);
                ValneVo.Sort(ref appt_empidAndDateTimeSorted_list, Schedule.CompareEmpidAndDateTime());

                inv_empidAndDateTimeSorted_list = ValneVo.getNewList<normeto.libs.Invoice>(inv_dateTimeSorted_list);
                ValneVo.Sort(ref inv_empidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndDateTime());

                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
                    return;

                // Every dated file gets an owning doctor's empid if one can be found. This happens
                // before the lab-test slice below is taken and sorted by empid.
                if (NotNullOrEmpty<File>(ehrFile_miscAndDateTimeSorted_list))
                {
                    foreach (File ehrFile in ehrFile_miscAndDateTimeSorted_list)
                    {
                        if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
                            return;

                        setOwningDocEmpidForFile(ehrFile);
                    }
                }

                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
                    return;

                // Lab-test files are those with misc 3. CompareMisc takes them as one slice of the
                // list sorted by misc and date.
                File ehrFile_labTest_busy = new File();
                ehrFile_labTest_busy.misc = 3;
                ehrFile_labTest_dateTimeSorted_list = SearchList_GetAllMatching<File>(ehrFile_labTest_busy, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());

                // Sorted after setOwningDocEmpidForFile has run, so the empid order reflects the
                // empids it assigned.
                ehrFile_labTest_empidAndDateTimeSorted_list = ValneVo.getNewList(ehrFile_labTest_dateTimeSorted_list);
                ValneVo.Sort(ref ehrFile_labTest_empidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndDateTime());

                // Two medical-record copies: by empid and date for the per-doctor encounter pass,
                // and by empid, locid and date.
                mcs_empidAndDateTimeSorted_list = ValneVo.getNewList(mcs_dateTimeSorted_list);
                ValneVo.Sort(ref mcs_empidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndDateTime());

                mcs_empidAndLocidAndDateTimeSorted_list = ValneVo.getNewList(mcs_dateTimeSorted_list);
                ValneVo.Sort(ref mcs_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocidAndDateTime());

                patFile_empidAndLocidAndDateTimeSorted_list = ValneVo.getNewList(patFile_dateTimeSorted_list);
                ValneVo.Sort(ref patFile_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocidAndDateTime());

                muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list = ValneVo.getNewList(muRec_dateTimeSorted_list);
                ValneVo.Sort(ref muRec_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataTypeAndDateTimeAndId());

                muRecFile_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list = ValneVo.getNewList(muRecFile_dateTimeSorted_list);
                ValneVo.Sort(ref muRecFile_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataTypeAndDateTimeAndId());

                muRecSecureEmail_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list = ValneVo.getNewList(muRecSecureEmail_dateTimeSorted_list);
                ValneVo.Sort(ref muRecSecureEmail_empidAndLocidAndDataTypeAndDateTimeAndIdSorted_list, MeaningfulUse_Record.CompareEmpidAndLocidAndDataTypeAndDateTimeAndId());

                muRecEprescribePrescription_empidAndLocidAndDateTimeSorted_list = ValneVo.getNewList(muRecEprescribePrescription_dateTimeSorted_list);
                ValneVo.Sort(ref muRecEprescribePrescription_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocidAndDateTime());

                reminder_empidAndLocidAndDateTimeSorted_list = ValneVo.getNewList(reminder_dateTimeSorted_list);
                ValneVo.Sort(ref reminder_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocidAndDateTime());

                patientLogPatientPortal_empidAndLocidAndDateTimeSorted_list = ValneVo.getNewList(patientLogPatientPortal_dateTimeSorted_list);
                ValneVo.Sort(ref patientLogPatientPortal_empidAndLocidAndDateTimeSorted_list, NORMETOObject.CompareEmpidAndLocidAndDateTime());
            }

            /// <summary>
            /// Collects empids from medical records, appointments, invoices and the primary doctor
            /// into a sorted list. It then drops any empid that is not an employee, is not flagged
            /// as a doctor, or has an NPI that fails NpiValidator. It logs and throws if
            /// appDataCont is null.
            /// </summary>
            public List<int> getDocEmpidList(AppDataContainer_ValvaRel appDataCont)
            {
                if (appDataCont == null)
                {
                    normeto.opti.utilities.NORMETOLog.printToLog("PatientDataRetrievalContainer.getDocEmpidList(...): ERROR: appDataCont is null", System.Drawing.Color.DarkRed);
                    throw new System.Exception();
                }

                // Returns null without a patient. It also returns null when nothing was collected,
                // since the list starts null.
                if (patient == null)
                    return null;

                List<int> docEmpidList = null;
                if (NotNullOrEmpty<MedComp>(mcs_dateTimeSorted_list))
                {
                    foreach (MedComp mc in mcs_dateTimeSorted_list)
                    {
                        // Medical records with empid below 1, or flagged ignore while ignored
                        // records are excluded, add no empid.
                        if (mc.empid < 1 || (!includeMedicalRecordsWithIgnoreMu && CNIcomponent.getBoolFromXML(mc.xml, MedComp.FID_IGNORE_MEDREC.ToString())))
                            continue;
                        normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref docEmpidList, mc.empid, NORMETOInt.CompareNormal());
                    }
                }
                if (NotNullOrEmpty<Schedule>(appt_dateTimeSorted_list))
                {
                    foreach (Schedule appt in appt_dateTimeSorted_list)
                    {
                        if (appt.empid < 1)
                            continue;
                        normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref docEmpidList, appt.empid, NORMETOInt.CompareNormal());
                    }
                }
                if (NotNullOrEmpty<Invoice>(inv_dateTimeSorted_list))
                {
                    foreach (Invoice inv in inv_dateTimeSorted_list)
                    {
                        if (inv.empid < 1)
                            continue;
                        normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref docEmpidList, inv.empid, NORMETOInt.CompareNormal());
                    }
                }

                // The primary doctor is added only when positive, and is then checked against the
                // employee list like the others.
                int patPrimaryDrEmpid = 0;
                patPrimaryDrEmpid = patient.getPrimaryDrEmpid();
                if (patPrimaryDrEmpid > 0)
                    normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref docEmpidList, patPrimaryDrEmpid, NORMETOInt.CompareNormal());

                if (normeto.opti.utilities.ValneVo.NotNullOrEmpty<int>(docEmpidList))
                {
                    // Walks backwards, so RemoveAt does not shift the entries that have not been
                    // checked yet.
                    for (int i = docEmpidList.Count - 1; i >= 0; i--)
                    {
                        int empid = docEmpidList[i];
                        Employee busyEmp = new Employee();
                        busyEmp.empid = empid;
                        Employee matchingEmp = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(busyEmp, appDataCont.getEmployees(false), Employee.CompareEmpid());
                        // Drops the entry when no employee has that empid, the employee is not
                        // flagged doctor, or the NPI does not validate.
                        if
                        (
                            matchingEmp == null ||
                            !matchingEmp.doctor ||
                            !NORMETOString.NpiValidator.validate(matchingEmp.npi)
                        )
                        {
                            normeto.opti.utilities.ValneVo.RemoveAt(docEmpidList, i);
                        }
                    }
                }

                return docEmpidList;
            }

            /// <summary>
            /// For a dated file, gets one doctor-owned candidate each from appointments, medical
            /// records and invoices through getOwningDocEmpidForFile. It takes GetDifference
            /// between the file's date and each candidate's date and writes the chosen candidate's
            /// empid to the file. Without a candidate it uses the primary doctor when positive. It
            /// returns false when nothing was written.
            /// </summary>
            public bool setOwningDocEmpidForFile(File file)
            {
                if (patient == null || appDataCont == null)
                    throw new System.Exception();

                // A null or undated file is left unchanged and returns false. Before that, a
                // missing patient or app container throws.
                if (file == null || !file.date.HasValue)
                    return false;

                TimeSpan? timeSpan_appt_match = null;
                // The candidate's date is read with .Value. recordEmpidSetToDoc only accepts dated
                // records, so that holds for any non-null match.
                normeto.libs.Schedule appt_match = getOwningDocEmpidForFile<normeto.libs.Schedule>(file, appt_dateTimeSorted_list);
                if (appt_match != null)
                {
                    timeSpan_appt_match = normeto.libs.DateTimeHelpers.GetDifference(file.date.Value, appt_match.date.Value);
                }

                TimeSpan? timeSpan_mc_match = null;
                normeto.libs.MedComp mc_match = getOwningDocEmpidForFile<normeto.libs.MedComp>(file, mcs_dateTimeSorted_list);
                if (mc_match != null)
                {
                    timeSpan_mc_match = normeto.libs.DateTimeHelpers.GetDifference(file.date.Value, mc_match.date.Value);
                }

                TimeSpan? timeSpan_inv_match = null;
                normeto.libs.Invoice inv_match = getOwningDocEmpidForFile<normeto.libs.Invoice>(file, inv_dateTimeSorted_list);
                if (inv_match != null)
                {
                    timeSpan_inv_match = normeto.libs.DateTimeHelpers.GetDifference(file.date.Value, inv_match.date.Value);
                }

                normeto.libs.NORMETOObject obj_WithClosestDateTime = null;

                List<TimeSpan> timeSpanList = null;
                if (timeSpan_appt_match.HasValue)
                    ValneVo.Add(ref timeSpanList, timeSpan_appt_match.Value);
                if (timeSpan_mc_match.HasValue)
                    ValneVo.Add(ref timeSpanList, timeSpan_mc_match.Value);
                if (timeSpan_inv_match.HasValue)
                    ValneVo.Add(ref timeSpanList, timeSpan_inv_match.Value);

                // The differences are sorted ascending and the last one is taken. It is then
                // matched back to a source in this order: appointment first, then medical record,
                // then invoice, so ties go to the earlier source.
                if (ValneVo.NotNullOrEmpty(timeSpanList))
                {
                    ValneVo.Sort(ref timeSpanList);
                    TimeSpan? nearestTimeSpan = ValneVo.getValueAtIndex(timeSpanList, (timeSpanList.Count - 1));
                    if (nearestTimeSpan != null)
                    {
                        if (timeSpan_appt_match != null && nearestTimeSpan == timeSpan_appt_match.Value)
                            obj_WithClosestDateTime = appt_match;
                        else if (timeSpan_mc_match != null && nearestTimeSpan == timeSpan_mc_match.Value)
                            obj_WithClosestDateTime = mc_match;
                        else if (timeSpan_inv_match != null && nearestTimeSpan == timeSpan_inv_match.Value)
                            obj_WithClosestDateTime = inv_match;
                    }
                }
                    

                // A chosen source's empid wins over the primary doctor.
                if (obj_WithClosestDateTime != null)
                {
                    file.empid = obj_WithClosestDateTime.empid;
                    return true;
                }

                // Fallback when no source has a doctor-owned record: the patient's primary doctor,
                // if positive.
                int patFirstEmpidIfDrTemp = patient.getPrimaryDrEmpid();
                if (patFirstEmpidIfDrTemp > 0)
                {
                    file.empid = patFirstEmpidIfDrTemp;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Looks in one date-sorted list for a doctor-owned record around the file's date. A
            /// doctor-owned match from the search is returned at once. Otherwise the record at the
            /// found index is kept only if doctor-owned, and the code scans back and forward for
            /// the nearest doctor-owned entries. It returns whichever of the three GetDifference
            /// comparisons below picks, or default when none.
            /// </summary>
            public T getOwningDocEmpidForFile<T>(File file, List<T> dateTimeSortedList)
                where T : normeto.libs.NORMETOObject, new()
            {
                if (appDataCont == null)
                    throw new System.Exception();

                // An undated file returns default without searching.
                if(!file.date.HasValue)
                    return default(T);

                T srchObj = new T();
                srchObj.date = file.date;
                int? dateTimeSortedList_matchingIdx = null;
                // The key carries only the file's date, compared by NORMETOObject.CompareDateDay.
                // The out index gives the position used by the scans below.
                T dateTimeSortedList_match = ValneVo.SearchList_GetFirstMatching(srchObj, dateTimeSortedList, normeto.libs.NORMETOObject.CompareDateDay(), false, out dateTimeSortedList_matchingIdx);

                // A match that already has a doctor's empid ends the search.
                if (recordEmpidSetToDoc(dateTimeSortedList_match))
                    return dateTimeSortedList_match;
                if (!dateTimeSortedList_matchingIdx.HasValue)
                    return default(T);

                // The record at the found index is kept only if it is doctor-owned. Otherwise the
                // scans below decide.
                T dateTimeSortedList_preMatch = ValneVo.getValueAtIndex(dateTimeSortedList, dateTimeSortedList_matchingIdx.Value);
                if (!recordEmpidSetToDoc(dateTimeSortedList_preMatch))
                    dateTimeSortedList_preMatch = default(T);

                int searchIdx_prev = dateTimeSortedList_matchingIdx.Value - 1;
                bool beginMonitoringSearchIdx_prev = false;
                T dateTimeSortedList_before = default(T);
                // Steps backwards from the index until the first doctor-owned record, or until
                // getValueAtIndex returns null. The loop condition itself stays true, so only
                // these breaks end it.
                do
                {
                    dateTimeSortedList_before = ValneVo.getValueAtIndex(dateTimeSortedList, searchIdx_prev);
                    if (dateTimeSortedList_before == null)
                    {
                        break;
                    }
                    if (recordEmpidSetToDoc(dateTimeSortedList_before))
                    {
                        break;
                    }
                    dateTimeSortedList_before = default(T);
                    searchIdx_prev--;
                } while (!beginMonitoringSearchIdx_prev);

                int searchIdx_next = dateTimeSortedList_matchingIdx.Value + 1;
                bool beginMonitoringSearchIdx_next = false;
                T dateTimeSortedList_after = default(T);
                // The same scan forwards from the index.
                do
                {
                    dateTimeSortedList_after = ValneVo.getValueAtIndex(dateTimeSortedList, searchIdx_next);
                    if (dateTimeSortedList_after == null)
                    {
                        break;
                    }
                    if (recordEmpidSetToDoc(dateTimeSortedList_after))
                    {
                        break;
                    }
                    dateTimeSortedList_after = default(T);
                    searchIdx_next++;
                } while (!beginMonitoringSearchIdx_next);

                // A difference is worked out only for candidates that exist. A null difference
                // takes that candidate out of the comparison.
                TimeSpan? for_curr = null;
                if (dateTimeSortedList_preMatch != null)
                    for_curr = normeto.libs.DateTimeHelpers.GetDifference(file.date.Value, dateTimeSortedList_preMatch.date.Value);
                TimeSpan? for_prev = null;
                if (dateTimeSortedList_before != null)
                    for_prev = normeto.libs.DateTimeHelpers.GetDifference(file.date.Value, dateTimeSortedList_before.date.Value);
                TimeSpan? for_next = null;
                if (dateTimeSortedList_after != null)
                    for_next = normeto.libs.DateTimeHelpers.GetDifference(file.date.Value, dateTimeSortedList_after.date.Value);

                // The record at the index is returned when its difference is not less than either
                // neighbour's. Otherwise the later record is returned when its difference is not
                // less than the earlier one's. Otherwise the earlier record is returned.
                if (
                    for_curr != null && 
                    ((for_prev == null || for_curr.Value >= for_prev.Value)) &&
                    ((for_next == null || for_curr.Value >= for_next.Value))
                )
                    return dateTimeSortedList_preMatch;
                else if(for_next != null && ((for_prev == null || for_next.Value >= for_prev.Value)))
                    return dateTimeSortedList_after;
                else if(for_prev != null && ((for_next == null || for_prev.Value >= for_next.Value)))
                    return dateTimeSortedList_before;

                return default(T);
            }

            /// <summary>
            /// True only for a dated record whose positive empid belongs to an employee flagged
            /// doctor in appDataCont. Unlike getDocEmpidList, the NPI is not checked here.
            /// </summary>
            public bool recordEmpidSetToDoc<T>(T rec)
                where T : normeto.libs.NORMETOObject, new()
            {
                if (appDataCont == null)
                    throw new System.Exception();

                // A null or undated record, or one with empid 0 or below, never counts as
                // doctor-owned.
                if (rec == null || !rec.date.HasValue || rec.empid <= 0)
                    return false;
                
                Employee emp_busy = new Employee();
                emp_busy.empid = rec.empid;
                Employee emp_preMatch = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(emp_busy, appDataCont.getEmployees(false), Employee.CompareEmpid());
                // No matching employee, or one not flagged doctor, gives false.
                if (emp_preMatch == null || !emp_preMatch.doctor)
                    return false;
                return true;
            }


            /// <summary>
            /// Cuts each list in the query output down to this acctid, searching with
            /// NORMETOObject.CompareAcctid. It does nothing when cancelled or when the output is
            /// null.
            /// </summary>
            private void initFrom_MassPatDataQuery_Output(normeto.libs.MassPatientDataQuery.Output massPatDataQuery_output)
            {
                if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
                    return;
                if (massPatDataQuery_output == null)
                {
                    return;
                }
                normeto.libs.Patient pat_busy = new normeto.libs.Patient();
                pat_busy.acctid = acctid;
                // Only the first patient with this acctid is kept. If none exists, patient stays
                // null.
                patient = ValneVo.SearchList_GetFirstMatching(pat_busy, massPatDataQuery_output.output_patient_acctidSorted_list, NORMETOObject.CompareAcctid());

                normeto.libs.MedComp mc_busy = new normeto.libs.MedComp();
                mc_busy.acctid = acctid;
                // Each slice comes from an output list whose name says it is sorted by acctid and
                // then date, so the slice keeps that date order for the searches that follow.
                mcs_dateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.MedComp>(mc_busy, massPatDataQuery_output.output_mcs_acctidAndStartDateTimeSorted_list, NORMETOObject.CompareAcctid());

                normeto.libs.File ehrFile_busy = new normeto.libs.File();
                ehrFile_busy.acctid = acctid;
                ehrFile_miscAndDateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.File>(ehrFile_busy, massPatDataQuery_output.output_ehrFile_acctidAndMiscAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                normeto.libs.Schedule appt_rng = new normeto.libs.Schedule();
                appt_rng.acctid = acctid;
                appt_dateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.Schedule>(appt_rng, massPatDataQuery_output.output_appt_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                normeto.libs.Invoice inv_busy = new normeto.libs.Invoice();
                inv_busy.acctid = acctid;
                inv_dateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.Invoice>(inv_busy, massPatDataQuery_output.output_inv_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());
                
                normeto.libs.PatFile patFile_busy = new normeto.libs.PatFile();
                patFile_busy.acctid = acctid;
                patFile_dateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.PatFile>(patFile_busy, massPatDataQuery_output.output_patFile_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                normeto.libs.PatientPortal_CredentialHistory_Log patLog_busy = new normeto.libs.PatientPortal_CredentialHistory_Log();
                patLog_busy.acctid = acctid;
                patPortalCredentialLog_dateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.PatientPortal_CredentialHistory_Log>(patLog_busy, massPatDataQuery_output.output_patPortalCredentialLog_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                normeto.libs.FileUsers_Local fileUsersLocal_busy = new normeto.libs.FileUsers_Local();
                fileUsersLocal_busy.acctid = acctid;
                fileUsersLocal_dateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.FileUsers_Local>(fileUsersLocal_busy, massPatDataQuery_output.output_fileUsersLocal_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                MeaningfulUse_Record muRec_busy = new MeaningfulUse_Record();
                muRec_busy.acctid = acctid;
                muRec_dateTimeSorted_list = SearchList_GetAllMatching<MeaningfulUse_Record>(muRec_busy, massPatDataQuery_output.output_muRec_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                MeaningfulUse_Record_File muRecFile_busy = new MeaningfulUse_Record_File();
                muRecFile_busy.acctid = acctid;
                muRecFile_dateTimeSorted_list = SearchList_GetAllMatching<MeaningfulUse_Record_File>(muRecFile_busy, massPatDataQuery_output.output_muRecFile_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                MeaningfulUse_Record_SecureEmail muRecSecureEmail_busy = new MeaningfulUse_Record_SecureEmail();
                muRecSecureEmail_busy.acctid = acctid;
                muRecSecureEmail_dateTimeSorted_list = SearchList_GetAllMatching<MeaningfulUse_Record_SecureEmail>(muRecSecureEmail_busy, massPatDataQuery_output.output_muRecSecureEmail_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                MeaningfulUse_Record_EprescribePrescription muRecEprescribePrescription_busy = new MeaningfulUse_Record_EprescribePrescription();
                muRecEprescribePrescription_busy.acctid = acctid;
                muRecEprescribePrescription_dateTimeSorted_list = SearchList_GetAllMatching<MeaningfulUse_Record_EprescribePrescription>(muRecEprescribePrescription_busy, massPatDataQuery_output.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                normeto.libs.Reminder reminder_busy = new normeto.libs.Reminder();
                reminder_busy.acctid = acctid;
                reminder_dateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.Reminder>(reminder_busy, massPatDataQuery_output.output_reminder_acctidAndDateTimeSorted_list, NORMETOObject.CompareAcctid());

                normeto.libs.PatientLog_Web patientLogPatientPortal_busy = new PatientLog_Web();
                patientLogPatientPortal_busy.acctid = acctid;
                patientLogPatientPortal_dateTimeSorted_list = SearchList_GetAllMatching<normeto.libs.PatientLog_Web>(patientLogPatientPortal_busy, massPatDataQuery_output.output_patientLogPatientPortal_acctidAndDateTimeSortedList, NORMETOObject.CompareAcctid());
            }
        }
    }
}
