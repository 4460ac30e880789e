/*
 * Gathers one patient's clinical data (demographics, MedComp records, medications, problems,
 * diagnoses, allergies, observations, immunizations, appointments and values derived from MedComp
 * fields) into one object, with an audit-log wrapper kept beside most pieces. refresh is the main
 * path. Under a lock it calls init to settle which data names are wanted, clears the derived
 * fields, fixes the current time and today's bounds, then runs each get* method, and each of these
 * does nothing unless one of its names is in dataRetrievalNameList. Most containers load fully the
 * first time and afterwards fetch only rows changed since their LastRefreshDateTime. The MedComp
 * containers must load first, because the medication, problem and diagnosis steps rebuild their
 * entries from the MedComp removed and modified lists. The previous name list is kept, so a switch
 * of scope between All and Today or History discards a container instead of merging into it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using normeto.opti.utilities;
using NORMETOArray = normeto.opti.utilities.NORMETOArray;
using MeldeVo = normeto.opti.utilities.MeldeVo;

namespace normeto.libs
{
    /// <summary>
    /// Holds the gathered data for one account; instances can be ordered by acctid through
    /// CompareAcctid.
    /// </summary>
    public class PatientWithInfo
    {
        /// <summary>
        /// Account id used as the key in every select and admin query here, and the only value
        /// CompareAcctid compares.
        /// </summary>
        public int acctid;
        /// <summary>
        /// When true, external problems, medications and allergies (file types 13, 14 and 15) are
        /// loaded into their own containers by the *External methods during refresh. When false and
        /// their names are requested, they are merged into the main problem, medication and allergy
        /// data instead.
        /// </summary>
        public bool getExternalSeparately;
        public DateTime? startDate;
        public DateTime? endDate;
        /// <summary>
        /// Copy of dataRetrievalNameList taken at the start of init, before that list can be
        /// replaced. shouldResetData and medCompSubData_getRefreshList compare against it to detect
        /// a change of scope since the previous refresh.
        /// </summary>
        public List<string> prevDataRetrievalNameList;
        /// <summary>
        /// Names such as "Patient", "MedComp-All" or "Medications-History" that switch the get*
        /// methods on; each get* returns early when none of its names is found here. Lookups use
        /// SearchList_GetFirstMatching with NORMETOString.CompareNormal.
        /// </summary>
        public List<string> dataRetrievalNameList;

        public string type;
        public bool selected;
        
        /// <summary>
        /// HL7 prompt mode
        /// </summary>
        public HL7PromptCollection.Mode mode;

        /// <summary>
        /// Demographics
        /// </summary>
        public Patient pat;
        /// <summary>
        /// Container of Patient rows; getPatient refreshes it incrementally and exposes its first
        /// element as pat.
        /// </summary>
        public Patient.ListContainer patListCont;
        /// <summary>
        /// Audit wrapper for pat. It is created by the Patient constructor, or taken from the first
        /// entry of patListCont.alAddWrapList by getPatient.
        /// </summary>
        public AuditLog_RecordAction.AddWrapper alAddWrapPat;
        /// <summary>
        /// Demographics
        /// </summary>
        public Pat p;
        /// <summary>
        /// Audit wrapper for p, created only by the (Pat, Schedule, Schedule) constructor, when
        /// audit logging is enabled and p has a positive acctid.
        /// </summary>
        public AuditLog_RecordAction.AddWrapper alAddWrapP;
        /// <summary>
        /// Diagnosis Codes
        /// </summary>
        public List<problemWrapper> diagList;
        /// <summary>
        /// Audit wrapper returned by getMedRecDiags in the Patient constructor, then labelled "Diag
        /// Codes".
        /// </summary>
        public AuditLog_RecordAction.AddWrapper alAddWrapDiagList;
        /// <summary>
        /// MedComp Diagnosis Codes and Diagnosed Problems
        /// </summary>
        public DiagInfo.ListContainer mcDiagAndProbListCont;
        /// <summary>
        /// Collects, through addDataTypesFromOther, the data types from the audit wrappers of every
        /// MedComp diag and problem read by getMcDiagAndProb.
        /// </summary>
        public AuditLog_RecordAction.AddWrapper alAddWrapMcDiagAndProbListCont;
        /// <summary>
        /// Diagnoses read from MedComp records by getMedCompDiags; each entry is keyed by its mcId
        /// and a per-record index.
        /// </summary>
        public problemWrapper.ListContainer mcDiagListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapMcDiagListCont;
        /// <summary>
        /// Problems
        /// </summary>
        public problemWrapper.ListContainer probListCont;
        /// <summary>
        /// Audit data types gathered from the MedComp problems that are merged into probListCont.
        /// </summary>
        public AuditLog_RecordAction.AddWrapper alAddWrapProbListCont;
        /// <summary>
        /// Problem files of type 17; each changed file carries the problemWrapper built for it in
        /// wrapperObj.
        /// </summary>
        public File.ListContainer probFileListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapProbFileListCont;
        /// <summary>
        /// External problem files of type 13, filled by getProblemsExternal.
        /// </summary>
        public File.ListContainer probFileExtListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapProbFileExtListCont;
        /// <summary>
        /// Procedures
        /// </summary>
        public List<ProcInfo> procInfoList;
        public AuditLog_RecordAction.AddWrapper alAddWrapProcInfoList;
        /// <summary>
        /// Medications
        /// </summary>
        public List<orderWrapper> medList;
        public AuditLog_RecordAction.AddWrapper alAddWrapMedList;
        /// <summary>
        /// Merged medication list built from EHR files and MedComp records, kept sorted with
        /// Wrapper.CompareCustom1; getMedicationList_clinicalRec returns a new list built from it.
        /// </summary>
        public orderWrapper.ListContainer medListCont;
        /// <summary>
        /// Medication History
        /// </summary>
        public File.ListContainer medEhrFileListCont;
        /// <summary>
        /// External Medications
        /// </summary>
        public List<orderWrapper> medExtList;
        public AuditLog_RecordAction.AddWrapper alAddWrapMedExtList;
        public File.ListContainer medHistoryListCont;
        public File.ListContainer medOrderListCont;
        /// <summary>
        /// Type 14 files loaded by getMedicationsExternal, each given an orderWrapper in
        /// wrapperObj.
        /// </summary>
        public File.ListContainer medExternalListCont;
        /// <summary>
        /// Allergies
        /// </summary>
        public List<drugallergyWrapper> alrgList;
        /// <summary>
        /// Allergy files of type 8, plus type 15 when external allergies are merged; getAllergies
        /// attaches a drugallergyWrapper to each changed file.
        /// </summary>
        public File.ListContainer alrgListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapAlrgList;
        /// <summary>
        /// Type 15 files, loaded on their own by getAllergiesExternal.
        /// </summary>
        public File.ListContainer alrgExtListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapAlrgExtList;
        /// <summary>
        /// Observation
        /// </summary>
        public File.ListContainer obsListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapObsListCont;
        /// <summary>
        /// Immunization Tracking
        /// </summary>
        public File.ListContainer immzListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapImmzList;
        /// <summary>
        /// MedComp Values
        /// </summary>
        public MedComp.ListContainer medCompListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapMedCompListCont;
        /// <summary>
        /// Coded item matched from MedComp values by getMedCompDemographics. A non-null value here,
        /// with the others set, lets that method skip its query.
        /// </summary>
        public SelectableItem raceSI;
        public SelectableItem ethnicitySI;
        public SelectableItem preferredLanguageSI;
        /// <summary>
        /// Date and complaint records sorted by Record.CompareDateTime. getMedCompChiefComplaint
        /// adds to this list, and only the resets clear it.
        /// </summary>
        public List<Record> chiefComplaintList;
        /// <summary>
        /// Records that pair a referral type with its matched consultation report type, rebuilt on
        /// each call of getMedComp_ReferralTypeWithConsultationReport.
        /// </summary>
        public List<Record> referralTypeWithConsulatationReportTypeRecList;
        /// <summary>
        /// MedCompRx
        /// </summary>
        public MedComp.ListContainer medCompRxListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapMedCompRxListCont;
        /// <summary>
        /// Derived from pat.authusers each time getPatient finds a patient.
        /// </summary>
        public List<NextOfKin> nextOfKinList;
        public AuditLog_RecordAction.AddWrapper alAddWrapNextOfKinList;
        /// <summary>
        /// All Appointments
        /// </summary>
        public Schedule.ListContainer apptListCont;
        public AuditLog_RecordAction.AddWrapper alAddWrapApptListCont;
        /// <summary>
        /// Last Appt
        /// </summary>
        public Schedule lastAppt;
        public AuditLog_RecordAction.AddWrapper alAddWrapLastAppt;
        /// <summary>
        /// Next Appt
        /// </summary>
        public Schedule nextAppt;
        public AuditLog_RecordAction.AddWrapper alAddWrapNextAppt;
        /// <summary>
        /// Today's Appt
        /// </summary>
        public Schedule todayAppt;
        public AuditLog_RecordAction.AddWrapper alAddWrapTodayAppt;

        /// <summary>
        /// Order Group
        /// </summary>
        public List<OrderGroup> orderGroupList;
        /// <summary>
        /// HL7 Service
        /// </summary>
        public List<HL7Service> hl7ServiceList;

        /// <summary>
        /// flag to whether or not to create audit log records when getting the data
        /// </summary>
        public bool ignoreAuditLog;

        /// <summary>
        /// Time read once per refresh and shared by every get* call in it. nowDateTimeStart and
        /// nowDateTimeEnd bound today, from 00:00:00 to 23:59:59, for the Today queries.
        /// </summary>
        public DateTime nowDateTime;
        public DateTime nowDateTimeStart;
        public DateTime nowDateTimeEnd;

        /// <summary>
        /// Set only by the AppDataContainer_ValvaRel constructor; it is passed to the field reads
        /// and value lookups.
        /// </summary>
        AppDataContainer_ValvaRel appDataCont;
        public AppDataContainer_ValvaRel AppDataCont
        {
            get
            {
                return appDataCont;
            }
        }

        /// <summary>
        /// Comparer created on first use by CompareAcctid and reused after that.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static IComparer<PatientWithInfo> AcctidComparer;

        /// <summary>
        /// Held for the whole of refresh, so two refreshes on one instance run one after the other.
        /// </summary>
        readonly object lockObj = new object();
        /// <summary>
        /// Guards hl7ServiceList in init and getMedCompChiefComplaint. A constructor may replace it
        /// with a lock object from the caller, so several instances can share one lock over one
        /// service list.
        /// </summary>
        public object hl7ServiceList_lockObj = new object();

        /// <summary>
        /// empty constructor
        /// </summary>
        public PatientWithInfo()
        {
            // Only this constructor creates the three lists that AddToDiags, AddToMeds and
            // AddToAlrgs append to; the constructor with a container chains here.
            diagList = new List<problemWrapper>();
            medList = new List<orderWrapper>();
            alrgList = new List<drugallergyWrapper>();
        }

        /// <summary>
        /// Constructor with an AppDataContainer_ValvaRel
        /// </summary>
        /// <param name="appDataCont"></param>
        public PatientWithInfo( AppDataContainer_ValvaRel appDataCont )
            : this()
        {
            // The chain to the parameterless constructor runs first, so the three lists exist
            // before appDataCont is stored.
            this.appDataCont = appDataCont;
        }

        /// <summary>
        /// constructor used to give an idea of demographics and probable diagnoses from next available appt
        /// </summary>
        /// <param name="p"></param>
        /// <param name="lastAppt"></param>
        /// <param name="nextAppt"></param>
        public PatientWithInfo(Pat p, Schedule lastAppt, Schedule nextAppt)
        {
            // acctid stays 0 when p is null.
            if (p != null) acctid = p.acctid;
            this.p = p;
            this.lastAppt = lastAppt;
            this.nextAppt = nextAppt;

            // Builds one query-type audit wrapper for each piece passed in that has a positive id;
            // the wrappers are only built and stored here.
            if ( AuditLog_Status.auditLogIsEnabled() )
            {
                if (this.p != null && this.p.acctid > 0)
                {
                    AuditLog_RecordAction auditLog_RecordAction
                        = new AuditLog_RecordAction(this.p.acctid, null, false, null, null,
                            "patients", 0, null,
                            NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false,
                            null, null, null);
                    // Only the demographics entry gets a sub data type (Demographics); the
                    // appointment entries below get none.
                    auditLog_RecordAction.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    auditLog_RecordAction.description = "Patient Demographics";
                    alAddWrapP = new AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
                }
                // The appointment wrappers use the schedule's own acctid and schedid, so each one
                // points at that appointment row.
                if (this.lastAppt != null && this.lastAppt.schedid > 0)
                {
                    AuditLog_RecordAction auditLog_RecordAction
                        = new AuditLog_RecordAction(this.lastAppt.acctid, null, false, this.lastAppt.schedid, null,
                            "appts", 0, null,
                            NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false,
                            null, null, null);
                    auditLog_RecordAction.description = "Patient's Last Appointment";
                    alAddWrapLastAppt = new AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
                }
                if (this.nextAppt != null && this.nextAppt.schedid > 0)
                {
                    AuditLog_RecordAction auditLog_RecordAction
                        = new AuditLog_RecordAction(this.nextAppt.acctid, null, false, this.nextAppt.schedid, null,
                            "appts", 0, null,
                            NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false,
                            null, null, null);
                    auditLog_RecordAction.description = "Patient's Next Appointment";
                    alAddWrapNextAppt = new AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
                }
            }
        }

        /// <summary>
        /// constructor used for retrieving all data
        /// </summary>
        /// <param name="acctid"></param>
        public PatientWithInfo(int acctid, bool getExternalSeparately, List<string> dataRetrievalNameList)
            : this(acctid, getExternalSeparately, null, null, dataRetrievalNameList, true, false, null, null) { }

        /// <summary>
        /// Defaults mode to HL7PromptCollection.Mode.User. The three-argument overload passes no
        /// dates, refreshes at once, keeps audit logging on and gives no HL7 services, so init
        /// keeps its name list as given, without correction.
        /// </summary>
        public PatientWithInfo(int acctid, bool getExternalSeparately, DateTime? startDate, DateTime? endDate,
            List<string> dataRetrievalNameList, bool refreshData, bool ignoreAuditLog,
                object hl7ServiceList_lockObj, List<HL7Service> hl7ServiceList)
            : this(HL7PromptCollection.Mode.User, acctid, getExternalSeparately, startDate, endDate, dataRetrievalNameList, refreshData, ignoreAuditLog, hl7ServiceList_lockObj, hl7ServiceList)
        {
        }
        /// <summary>
        /// Stores the settings and, when refreshData is true, runs the whole refresh before
        /// returning, so building the object costs a full load of every requested data type.
        /// </summary>
        public PatientWithInfo(HL7PromptCollection.Mode mode, int acctid, bool getExternalSeparately, DateTime? startDate, DateTime? endDate,
            List<string> dataRetrievalNameList, bool refreshData, bool ignoreAuditLog,
                object hl7ServiceList_lockObj, List<HL7Service> hl7ServiceList)
        {
            this.mode = mode;

            this.acctid = acctid;
            this.getExternalSeparately = getExternalSeparately;
            this.startDate = startDate;
            this.endDate = endDate;
            this.dataRetrievalNameList = dataRetrievalNameList;
            this.ignoreAuditLog = ignoreAuditLog;
            // A null lock object keeps the instance's own default lock.
            if (hl7ServiceList_lockObj != null) this.hl7ServiceList_lockObj = hl7ServiceList_lockObj;
            this.hl7ServiceList = hl7ServiceList;

            // refresh(null) passes no MedComp start time.
            if (refreshData) refresh(null);
        }

        /// <summary>
        /// constructor
        /// </summary>
        public PatientWithInfo(Patient _pat, string _type, bool _selected )
        {
            // Loads diagnoses, medications and allergies eagerly through the admin calls and
            // labels each audit wrapper; with a null patient, nothing is set.
            if (_pat != null)
            {
                // Any exception is logged together with the acctid, and the object keeps whatever
                // was set before the failure.
                try
                {
                    acctid = _pat.acctid;

                    pat = _pat;

                    diagList = NORMETOAdmin.Admin.getMedRecDiags(acctid,
                                    true, false, appDataCont, out alAddWrapDiagList);

                    AuditLog_RecordAction.AddWrapper.set(alAddWrapDiagList, "Diag Codes", new List<NORMETOAdmin.SubDataType>(
                                                            new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.DiagnosisCodes }));

                    medList = NORMETOAdmin.Admin.getMedications(acctid, true, true, true, false, false, out alAddWrapMedList);

                    AuditLog_RecordAction.AddWrapper.set(alAddWrapMedList, "Medications", new List<NORMETOAdmin.SubDataType>(
                                                            new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Medications }));

                    alrgList = NORMETOAdmin.Admin.getAllergies(acctid, false, out alAddWrapAlrgList);

                    AuditLog_RecordAction.AddWrapper.set(alAddWrapAlrgList, "Allergies", new List<NORMETOAdmin.SubDataType>(
                                                            new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Allergies }));

                    // type and selected are stored only after the three loads have succeeded.
                    type = _type;
                    selected = _selected;
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction auditLog_RecordAction
                            = new AuditLog_RecordAction(acctid, null, false, null, null,
                                "patients", 0, null,
                                NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false,
                                null, null, null);
                        alAddWrapPat = new AuditLog_RecordAction.AddWrapper(auditLog_RecordAction);
                    }
                }
                catch (Exception exc)
                {
                    Logger.Write("Error: " + exc.Message);
                    Logger.Write("Problem getting Patient with info for acctid: " + acctid.ToString());
                }
            }
        }

        public void AddToDiags(List<MedRecProblem> newDiagList)
        {
            // Null or empty input returns without change. Each MedRecProblem is wrapped with 0 as
            // its second constructor argument and appended in input order, with no check for
            // duplicates.
            if (!ValneVo.NotNullOrEmpty(newDiagList)) return;
            foreach (MedRecProblem p in newDiagList)
            {
                problemWrapper pro = new problemWrapper(p, 0);
                diagList.Add(pro);

            }
        }

        public void AddToMeds(List<orderWrapper> newMedList)
        {
            // Appends the given wrappers unchanged and in input order; null or empty input is
            // ignored.
            if (!ValneVo.NotNullOrEmpty(newMedList)) return;
            foreach (orderWrapper p in newMedList) medList.Add(p);

        }

        public void AddToAlrgs(List<drugallergyWrapper> newAlrgList)
        {
            // Appends the given allergy wrappers in input order; null or empty input is ignored.
            if (!ValneVo.NotNullOrEmpty(newAlrgList)) return;
            foreach (drugallergyWrapper p in newAlrgList) alrgList.Add(p);

        }

        public void fullReset()
        {
            // Drops every cached container, list and audit wrapper, so each get* method takes its
            // first-load path. acctid, mode, the name lists and the HL7 services are kept.
            pat = null;
            patListCont = null;
            alAddWrapPat = null;
            p = null;
            alAddWrapP = null;
            diagList = null;
            probListCont = null;
            probFileListCont = null;
            alAddWrapProbListCont = null;
            mcDiagAndProbListCont = null;
            alAddWrapMcDiagAndProbListCont = null;
            probFileExtListCont = null;
            alAddWrapProbFileExtListCont = null;
            procInfoList = null;
            alAddWrapProcInfoList = null;
            medList = null;
            medEhrFileListCont = null;
            medListCont = null;
            alAddWrapMedList = null;
            medExtList = null;
            alAddWrapMedExtList = null;
            medHistoryListCont = null;
            medOrderListCont = null;
            medExternalListCont = null;
            alrgList = null;
            alrgListCont = null;
            alAddWrapAlrgList = null;
            alrgExtListCont = null;
            alAddWrapAlrgExtList = null;
            obsListCont = null;
            alAddWrapObsListCont = null;
            immzListCont = null;
            alAddWrapImmzList = null;
            medCompListCont = null;
            alAddWrapMedCompListCont = null;
            raceSI = null;
            ethnicitySI = null;
            chiefComplaintList = null;
            referralTypeWithConsulatationReportTypeRecList = null;
            medCompRxListCont = null;
            alAddWrapMedCompRxListCont = null;
            nextOfKinList = null;
            alAddWrapNextOfKinList = null;
            apptListCont = null;
            alAddWrapApptListCont = null;
            lastAppt = null;
            alAddWrapLastAppt = null;
            nextAppt = null;
            alAddWrapNextAppt = null;
            todayAppt = null;
            alAddWrapTodayAppt = null;
            orderGroupList = null;
        }

        public void partialReset()
        {
            // Clears only the values that are rebuilt whole on each refresh. Containers that have
            // a LastRefreshDateTime stay, so they can be refreshed incrementally. Clearing the
            // three appointments makes getLastAppt and getTodayAppt query again, and clearing
            // raceSI and ethnicitySI makes getMedCompDemographics read again when those are
            // requested.
            raceSI = null;
            ethnicitySI = null;
            procInfoList = null;
            alrgList = null;
            medExtList = null;
            lastAppt = null;
            nextAppt = null;
            todayAppt = null;
            chiefComplaintList = null;
            referralTypeWithConsulatationReportTypeRecList = null;
        }

        public void init()
        {
            // The snapshot is taken before any change, so shouldResetData compares the new names
            // with those of the previous refresh.
            prevDataRetrievalNameList = ValneVo.getNewList(dataRetrievalNameList);
            bool dataRetrievalNamesSet = false;
            // The service list is read under its lock. When it has entries, it decides the names
            // for the current mode and replaces the list the caller gave; otherwise the current
            // list stays.
            lock (hl7ServiceList_lockObj)
            {
                if (ValneVo.NotNullOrEmpty(hl7ServiceList))
                {
                    dataRetrievalNameList = HL7Service.getDataRetrievalNameExclusiveList(mode, hl7ServiceList);
                    dataRetrievalNamesSet = true;
                }
            }
            // The correction runs outside the lock, and only on names derived from the services.
            if (dataRetrievalNamesSet) dataRetrievalNameList = correctDataRetrievalNameList(dataRetrievalNameList);
        }

        static List<string> correctDataRetrievalNameList(List<string> dataRetrievalNameList)
        {
            // Returns null for null or empty input. Otherwise it builds a new list, sorted with
            // CompareNormal, in which an All name wins over its narrower partner (History or
            // Today).
            if (!ValneVo.NotNullOrEmpty(dataRetrievalNameList)) return null;
            List<string> tempList = null;
            // Example: for ["MedComp-Today", "MedComp-All"], Today is inserted first, then All
            // removes it and is inserted, giving ["MedComp-All"]. In the reverse order, Today is
            // skipped at its continue because All is already present.
            foreach (string dataRetrievalName in dataRetrievalNameList)
            {
                // Each All branch removes a partner added earlier, then falls through to the
                // insert at the end of the loop.
                if (dataRetrievalName.Equals("Medications-All"))
                {
                    ValneVo.RemoveAllMatching("Medications-History", tempList, NORMETOString.CompareNormal());
                }
                else if (dataRetrievalName.Equals("Medications-History"))
                {
                    // continue skips the insert when the broader name is already in the list.
                    if (ValneVo.SearchList_GetFirstMatching("Medications-All", tempList, NORMETOString.CompareNormal()) != null) continue;
                }
                else if (dataRetrievalName.Equals("MedComp-All"))
                {
                    ValneVo.RemoveAllMatching("MedComp-Today", tempList, NORMETOString.CompareNormal());
                }
                else if (dataRetrievalName.Equals("MedComp-Today"))
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedComp-All", tempList, NORMETOString.CompareNormal()) != null) continue;
                }
                else if (dataRetrievalName.Equals("MedCompRx-All"))
                {
                    ValneVo.RemoveAllMatching("MedCompRx-Today", tempList, NORMETOString.CompareNormal());
                }
                else if (dataRetrievalName.Equals("MedCompRx-Today"))
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedCompRx-All", tempList, NORMETOString.CompareNormal()) != null) continue;
                }
                else if (dataRetrievalName.Equals("MedComp-Problems-All"))
                {
                    ValneVo.RemoveAllMatching("MedComp-Problems-Today", tempList, NORMETOString.CompareNormal());
                }
                else if (dataRetrievalName.Equals("MedComp-Problems-Today"))
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-All", tempList, NORMETOString.CompareNormal()) != null) continue;
                }
                else if (dataRetrievalName.Equals("Observations-All"))
                {
                    ValneVo.RemoveAllMatching("Observations-Today", tempList, NORMETOString.CompareNormal());
                }
                else if (dataRetrievalName.Equals("Observations-Today"))
                {
                    if (ValneVo.SearchList_GetFirstMatching("Observations-All", tempList, NORMETOString.CompareNormal()) != null) continue;
                }
                // Names with no partner, such as "Patient", are inserted unchanged.
                ValneVo.InsertIntoSortedList(ref tempList, dataRetrievalName, NORMETOString.CompareNormal());
            }
            return tempList;
        }

        public bool shouldResetData(string dataType)
        {
            // Returns true only when a data type's scope switched between refreshes, that is, the
            // current list has one scope name and the previous list has the other. Example:
            // prevDataRetrievalNameList holds "MedComp-Today" and dataRetrievalNameList now holds
            // "MedComp-All", so "MedComp" gives true and getMedComp discards its day-limited
            // container before loading everything.
            if (string.IsNullOrEmpty(dataType)) return false;
            if (dataType.Equals("Medications"))
            {
                // The All name is checked first; the narrower name in the current list is looked
                // at only when All is absent.
                if (ValneVo.SearchList_GetFirstMatching("Medications-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("Medications-History", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
                else if (ValneVo.SearchList_GetFirstMatching("Medications-History", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("Medications-All", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
            }
            else if (dataType.Equals("MedComp"))
            {
                if (ValneVo.SearchList_GetFirstMatching("MedComp-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedComp-Today", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
                else if (ValneVo.SearchList_GetFirstMatching("MedComp-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedComp-All", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
            }
            else if (dataType.Equals("MedCompRx"))
            {
                if (ValneVo.SearchList_GetFirstMatching("MedCompRx-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedCompRx-Today", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
                else if (ValneVo.SearchList_GetFirstMatching("MedCompRx-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedCompRx-All", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
            }
            else if (dataType.Equals("Problems"))
            {
                if (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-Today", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
                else if (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-All", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
            }
            else if (dataType.Equals("Observations"))
            {
                if (ValneVo.SearchList_GetFirstMatching("Observations-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("Observations-Today", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
                else if (ValneVo.SearchList_GetFirstMatching("Observations-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                {
                    if (ValneVo.SearchList_GetFirstMatching("Observations-All", prevDataRetrievalNameList, NORMETOString.CompareNormal()) != null) return true;
                }
            }
            
            // Unknown data types and unchanged scopes give false, so the existing containers are
            // refreshed in place.
            return false;
        }

        public void medCompSubData_getRefreshList(string dataType, out List<MedComp> removedLastList, out List<MedComp> modifiedLastList)
        {
            // Both outputs start as null and stay null when dataType is empty or medCompListCont
            // has no records.
            removedLastList = null;
            modifiedLastList = null;
            if (string.IsNullOrEmpty(dataType) || !NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(medCompListCont)) return;
            // entireListIsNew becomes true when a name relevant to dataType is in the current list
            // but was not in the previous one. The consumer must then build from every MedComp
            // rather than only the changed ones, because it has no entries yet for the older
            // records.
            bool entireListIsNew = false;
            if (dataType.Equals("Medications"))
            {
                // For Medications, a newly added All, History or MedComp name counts. Example: the
                // previous list had "Medications-History" and "Medications-All" now appears, so
                // every MedComp is returned as modified.
                if (ValneVo.SearchList_GetFirstMatching("Medications-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                    && ValneVo.SearchList_GetFirstMatching("Medications-All", prevDataRetrievalNameList, NORMETOString.CompareNormal()) == null) entireListIsNew = true;
                else if (ValneVo.SearchList_GetFirstMatching("Medications-History", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                    && ValneVo.SearchList_GetFirstMatching("Medications-History", prevDataRetrievalNameList, NORMETOString.CompareNormal()) == null) entireListIsNew = true;
                if (!entireListIsNew)
                {
                    entireListIsNew =
                        ValneVo.SearchList_GetFirstMatching("Medications-MedComp", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                        && ValneVo.SearchList_GetFirstMatching("Medications-MedComp", prevDataRetrievalNameList, NORMETOString.CompareNormal()) == null;
                }
            }
            else if (dataType.Equals("Problems"))
            {
                // For Problems, a newly added MedComp-Problems-All or MedComp-Problems-Today
                // counts.
                entireListIsNew =
                    (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                        && ValneVo.SearchList_GetFirstMatching("MedComp-Problems-All", prevDataRetrievalNameList, NORMETOString.CompareNormal()) == null)
                    || (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                        && ValneVo.SearchList_GetFirstMatching("MedComp-Problems-Today", prevDataRetrievalNameList, NORMETOString.CompareNormal()) == null);
            }
            else if (dataType.Equals("DiagsAndProblems"))
            {
                entireListIsNew =
                    ValneVo.SearchList_GetFirstMatching("MedComp-DiagsAndProblems", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                    && ValneVo.SearchList_GetFirstMatching("MedComp-DiagsAndProblems", prevDataRetrievalNameList, NORMETOString.CompareNormal()) == null;
            }
            // In the whole-list case, removedLastList stays null and the full list is returned as
            // modified. The callers remove every entry of an mcId before inserting, so re-sending
            // older records does not duplicate them.
            if (entireListIsNew) modifiedLastList = medCompListCont.list;
            else
            {
                // Otherwise the container's own changes from its latest refresh are passed on.
                removedLastList = medCompListCont.removedLastList;
                modifiedLastList = medCompListCont.modifiedLastList;
            }
        }

        public void refresh(DateTime? mcStartDT)
        {
            refresh(mcStartDT, false);
        }

        public void refresh(DateTime? mcStartDT, bool fullReset)
        {
            // The whole refresh runs under lockObj. init must run first, because every get* reads
            // the name list it settles.
            lock (lockObj)
            {
                init();
                // A fullReset of true drops all cached containers; otherwise only the fields
                // rebuilt each time are cleared.
                if (!fullReset) partialReset();
                else this.fullReset();

                // One clock reading serves every step, so each container's LastRefreshDateTime and
                // each Today window match. Example: a reading of 14:30 gives a window from
                // 00:00:00 to 23:59:59 on that day, and the end has no fraction of a second.
                nowDateTime = NORMETOClock.getNow();
                nowDateTimeStart = new DateTime(nowDateTime.Year, nowDateTime.Month, nowDateTime.Day, 0, 0, 0, 0);
                nowDateTimeEnd = new DateTime(nowDateTime.Year, nowDateTime.Month, nowDateTime.Day, 23, 59, 59, 0);

                getPatient(nowDateTime);

                getProcedures();

                getAllergies(nowDateTime);

                // MedComp and MedComp Rx are loaded before the steps below. Those steps read
                // medCompListCont and its removed and modified lists, so calling them earlier
                // would leave them working from the previous refresh's changes.
                getMedComp(nowDateTime);
                getMedCompRx(nowDateTime);

                // getMedications, getMedCompValues, getMcDiagAndProb, getMedCompDiags and
                // getProblems all use the MedComp data just loaded.
                getMedications(nowDateTime);
                getMedCompValues();
                getMcDiagAndProb();
                getMedCompDiags();
                getProblems(nowDateTime);
                // The separate external loads run only when getExternalSeparately is set.
                // Otherwise getProblems, getMedications and getAllergies have already merged the
                // requested external types.
                if (getExternalSeparately)
                {
                    getProblemsExternal();
                    getMedicationsExternal();
                    getAllergiesExternal();
                }

                getObservations(nowDateTime);

                getImmunizations(nowDateTime);

                // getLastAppt and getTodayAppt make their own queries and do not read
                // apptListCont.
                getAppt(nowDateTime);
                getLastAppt();
                getTodayAppt();
            }
        }

        public void getPatient(DateTime dataRetrievalDT)
        {
            getPatient(dataRetrievalDT, false, null);
        }

        public void getPatient(DateTime dataRetrievalDT, bool importExisting, Patient importPat)
        {
            // Returns unless "Patient" is requested. With importExisting, the container is rebuilt
            // around importPat instead of querying.
            if (ValneVo.SearchList_GetFirstMatching("Patient", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            if (patListCont == null || importExisting)
            {
                patListCont = new Patient.ListContainer(ignoreAuditLog);
                if (importExisting) ValneVo.Add(ref patListCont.list, importPat);
            }
            // The first load, when there is no LastRefreshDateTime, selects the patient by acctid.
            // Later calls select only the rows changed since that time and merge them with
            // refreshFromUtdList, passing dataRetrievalDT.
            if (patListCont.LastRefreshDateTime == null || importExisting)
            {
                // With importExisting, the time is stamped but nothing is selected; the imported
                // patient is the whole list.
                patListCont.LastRefreshDateTime = dataRetrievalDT;
                if (!importExisting) patListCont.select(null, acctid, null, false, null);
            }
            else
            {
                Patient.ListContainer newCont = new Patient.ListContainer(ignoreAuditLog);
                newCont.select(null, acctid, patListCont.LastRefreshDateTime, true, null);
                NORMETOObjectRefresh<Patient> refreshObj = new NORMETOObjectRefresh<Patient>(newCont.list);
                patListCont.refreshFromUtdList(refreshObj, dataRetrievalDT);
            }
            // Takes the first audit wrapper when the container produced any.
            if (patListCont.alAddWrapList.NotNullOrEmpty()) alAddWrapPat = patListCont.alAddWrapList[0];
            if (NORMETOObjectListContainer_Base<Patient>.NotNullOrEmpty(patListCont))
            {
                // pat is the first record. With no record, pat and nextOfKinList keep their
                // earlier values.
                pat = patListCont.list[0];
                nextOfKinList = NORMETOArray.ToList(NextOfKin.getNextOfKin(pat.authusers), false);
            }
        }

        public void getMcDiagAndProb()
        {
            // Builds diag-and-problem entries for each MedComp record, only when
            // "MedComp-DiagsAndProblems" is requested. The container is created once, with
            // DiagInfo.CompareCustom1, and kept between refreshes, so only changed MedComps are
            // reworked.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-DiagsAndProblems", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if (mcDiagAndProbListCont == null)
                {
                    mcDiagAndProbListCont = new DiagInfo.ListContainer(ignoreAuditLog);
                    mcDiagAndProbListCont.Comparer = DiagInfo.CompareCustom1();
                }

                List<MedComp> removedLastList = null;
                List<MedComp> modifiedLastList = null;
                // Gets either the MedComp changes or, when this name has just been added, every
                // MedComp as modified.
                medCompSubData_getRefreshList("DiagsAndProblems", out removedLastList, out modifiedLastList);
                if (removedLastList.NotNullOrEmpty())
                {
                    // A probe DiagInfo with only mcId set removes every entry of a deleted MedComp
                    // through CompareMcId.
                    foreach (MedComp mc in removedLastList)
                    {
                        DiagInfo di = new DiagInfo();
                        di.mcId = mc.id;
                        mcDiagAndProbListCont.RemoveAllMatching(di, DiagInfo.CompareMcId());
                    }
                }
                if (modifiedLastList.NotNullOrEmpty())
                {
                    // The current diagnosis fields are read once per call and shared across the
                    // loop.
                    Field[] diagFields = NORMETOAdmin.Admin.readCurrentDiagFields(appDataCont);
                    foreach (MedComp mc in modifiedLastList)
                    {
                        DiagInfo di = new DiagInfo();
                        di.mcId = mc.id;
                        // The MedComp's old entries are removed first, so adding its items again
                        // never duplicates them.
                        mcDiagAndProbListCont.RemoveAllMatching(di, DiagInfo.CompareMcId());
                        List<MedRecProblem> diagnosedProblemList = null;
                        AuditLog_RecordAction.AddWrapper alAddWrapDiagCodes = null;
                        // Diags are added first and problems after them, so the ids run on from
                        // one to the other. Example: a MedComp with id 42 that holds two diags and
                        // one problem gives entries with mcId 42 and ids 1, 2 and 3.
                        ValneVo.AddRange(ref diagnosedProblemList, mc.getMedRecDiags(diagFields, out alAddWrapDiagCodes));
                        // The audit data types of each read are merged into one wrapper for the
                        // whole container.
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapMcDiagAndProbListCont, alAddWrapDiagCodes);
                        AuditLog_RecordAction.AddWrapper alAddWrapDiagProbs = null;
                        ValneVo.AddRange(ref diagnosedProblemList, mc.getMedRecProblems(out alAddWrapDiagProbs));
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapMcDiagAndProbListCont, alAddWrapDiagProbs);
                        if (diagnosedProblemList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < diagnosedProblemList.Count; i++)
                            {
                                MedRecProblem diagnosedProblem = diagnosedProblemList[i];
                                DiagInfo diag_problem = new DiagInfo(diagnosedProblem, mc.startDateTime, null, null);
                                // Tags each item as imported from a MedComp; the DiagInfo is built
                                // with the MedComp's start time.
                                diagnosedProblem.importType = MedRecProblem.importDiagType.RALNEDORMedComp;
                                diag_problem.mcId = mc.id;
                                // Ids start at 1 within each MedComp, so mcId together with id
                                // identifies one entry.
                                diag_problem.id = i+1;
                                mcDiagAndProbListCont.InsertSorted(diag_problem, null, DiagInfo.CompareCustom1(), false);
                            }
                        }
                    }
                }
            }
        }

        public void getMedCompDiags()
        {
            // Unlike getMcDiagAndProb, this reads medCompListCont's changes directly, without the
            // whole-list case of medCompSubData_getRefreshList, and does nothing while that
            // container is null.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-Diags-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("MedComp-Diags-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            if (mcDiagListCont == null)
            {
                mcDiagListCont = new problemWrapper.ListContainer();
                // Created once and kept; its comparer orders the inserts.
                mcDiagListCont.Comparer = Wrapper.CompareCustom1();
            }

            if (medCompListCont != null)
            {
                if (medCompListCont.removedLastList.NotNullOrEmpty())
                {
                    foreach (MedComp removedLastMC in medCompListCont.removedLastList)
                    {
                        // A probe with source MedComp and the mcId matches, through
                        // CompareCustom2, every entry that came from that MedComp.
                        problemWrapper problemWrapper = new problemWrapper();
                        problemWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                        problemWrapper.mcId = removedLastMC.id;
                        mcDiagListCont.RemoveAllMatching(problemWrapper, Wrapper.CompareCustom2());
                    }
                }
                if (medCompListCont.modifiedLastList.NotNullOrEmpty())
                {
                    Field[] diagFields = NORMETOAdmin.Admin.readCurrentDiagFields(appDataCont);
                    foreach (MedComp modifiedLastMC in medCompListCont.modifiedLastList)
                    {
                        problemWrapper problemWrapper = new problemWrapper();
                        problemWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                        problemWrapper.mcId = modifiedLastMC.id;
                        mcDiagListCont.RemoveAllMatching(problemWrapper, Wrapper.CompareCustom2());
                        List<MedRecProblem> diagList = null;
                        AuditLog_RecordAction.AddWrapper alAddWrapDiagCodes = null;
                        // Only diag codes are read here; problems are handled by getProblems.
                        ValneVo.AddRange(ref diagList, modifiedLastMC.getMedRecDiags(diagFields, out alAddWrapDiagCodes));
                        AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapMcDiagListCont, alAddWrapDiagCodes);
                        if (diagList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < diagList.Count; i++)
                            {
                                MedRecProblem diag = diagList[i];
                                problemWrapper diagItem = new problemWrapper(diag, acctid);
                                diagItem.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                                diagItem.mcId = modifiedLastMC.id;
                                // Example: a MedComp with id 7 whose diag read returns three codes
                                // gives entries with mcId 7 and ids 1, 2 and 3.
                                diagItem.id = i + 1;
                                mcDiagListCont.InsertSorted(diagItem, null, Wrapper.CompareCustom1(), false);
                            }
                        }
                    }
                }
            }
        }

        public void getProblems(DateTime dataRetrievalDT)
        {
            getProblems(dataRetrievalDT, false, null);
        }

        /// <summary>
        /// probListCont merges up to three sources: problems from MedComp records, problem files of
        /// type 17, and external problem files of type 13 when these are not kept separately. Each
        /// entry carries its ralnedorSourceType and its mcId or fid, so that updating one source removes
        /// only that source's own entries.
        /// </summary>
        public void getProblems(DateTime dataRetrievalDT, bool importExisting, List<File> problemFileList)
        {
            // Returns unless a MedComp problem name or "Problems-All" is requested.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("MedComp-Problems-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("Problems-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            // A switch between MedComp-Problems-All and MedComp-Problems-Today discards the merged
            // list and the type 17 files, so all of them are rebuilt. The type 13 container is
            // left alone when it is kept separately.
            if (shouldResetData("Problems"))
            {
                probListCont = null;
                alAddWrapProbListCont = null;
                probFileListCont = null;
                alAddWrapProbFileListCont = null;
                if (!getExternalSeparately)
                {
                    probFileExtListCont = null;
                    alAddWrapProbFileExtListCont = null;
                }
            }
            // MedComp part: entries from deleted MedComps are removed, and each changed MedComp's
            // entries are replaced by its current problems, with ids 1 to n.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-Problems-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                || ValneVo.SearchList_GetFirstMatching("MedComp-Problems-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if (probListCont == null)
                {
                    probListCont = new problemWrapper.ListContainer(ignoreAuditLog);
                    probListCont.Comparer = Wrapper.CompareCustom1();
                }

                // No MedComp container means that no MedComp problems are merged on this call.
                if (medCompListCont != null)
                {
                    List<MedComp> removedLastList = null;
                    List<MedComp> modifiedLastList = null;
                    medCompSubData_getRefreshList("Problems", out removedLastList, out modifiedLastList);
                    if (removedLastList.NotNullOrEmpty())
                    {
                        foreach (MedComp removedLastMC in removedLastList)
                        {
                            problemWrapper problemWrapper = new problemWrapper();
                            problemWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                            problemWrapper.mcId = removedLastMC.id;
                            probListCont.RemoveAllMatching(problemWrapper, Wrapper.CompareCustom2());
                        }
                    }
                    if (modifiedLastList.NotNullOrEmpty())
                    {
                        Field[] diagFields = NORMETOAdmin.Admin.readCurrentDiagFields(appDataCont);
                        foreach (MedComp modifiedLastMC in modifiedLastList)
                        {
                            problemWrapper problemWrapper = new problemWrapper();
                            problemWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                            problemWrapper.mcId = modifiedLastMC.id;
                            probListCont.RemoveAllMatching(problemWrapper, Wrapper.CompareCustom2());
                            List<MedRecProblem> problemList = null;
                            AuditLog_RecordAction.AddWrapper alAddWrapDiagProbs = null;
                            ValneVo.AddRange(ref problemList, modifiedLastMC.getMedRecProblems(out alAddWrapDiagProbs));
                            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrapProbListCont, alAddWrapDiagProbs);
                            if (problemList.NotNullOrEmpty())
                            {
                                for (int i = 0; i < problemList.Count; i++)
                                {
                                    MedRecProblem problem = problemList[i];
                                    problemWrapper problemItem = new problemWrapper(problem, acctid);
                                    problemItem.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                                    problemItem.mcId = modifiedLastMC.id;
                                    problemItem.id = i + 1;
                                    probListCont.InsertSorted(problemItem, null, Wrapper.CompareCustom1(), false);
                                }
                            }
                        }
                    }
                }
            }
            // File part for "Problems-All": each type 17 file whose content changed has its old
            // entry removed and its fresh wrapper inserted.
            if (ValneVo.SearchList_GetFirstMatching("Problems-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                // With importExisting, the file container is rebuilt here, and
                // getProblemsFromEhrFiles then fills it from problemFileList.
                if (probFileListCont == null || importExisting) probFileListCont = new File.ListContainer(ignoreAuditLog);
                if (probListCont == null)
                {
                    probListCont = new problemWrapper.ListContainer(ignoreAuditLog);
                    probListCont.Comparer = Wrapper.CompareCustom1();
                }

                // Returns the container itself, so its modifiedLastList holds what changed in this
                // load.
                File.ListContainer refreshFileList = getProblemsFromEhrFiles(dataRetrievalDT, importExisting, problemFileList);
                if ( refreshFileList != null )
                {
                    if (refreshFileList.removedLastList.NotNullOrEmpty())
                    {
                        foreach (File removedFile in refreshFileList.removedLastList)
                            probListCont.RemoveAllMatching(null, Wrapper.CompareCustom1());
                    }
                    if (refreshFileList.modifiedLastList.NotNullOrEmpty())
                    {
                        foreach (File modifiedFile in refreshFileList.modifiedLastList)
                        {
                            // A probe carrying source EhrFile, file type 17 and the fid removes
                            // the entry built from this file on an earlier refresh.
                            problemWrapper problemItem = new problemWrapper();
                            problemItem.ralnedorSourceType = Wrapper.RalnedorSourceType.EhrFile;
                            problemItem.ehrFileType = 17;
                            problemItem.fid = modifiedFile.fid;
                            probListCont.RemoveAllMatching(problemItem, Wrapper.CompareCustom1());
                            // Only a problemWrapper attached to the file is inserted.
                            if (modifiedFile.wrapperObj == null || !(modifiedFile.wrapperObj is problemWrapper)) continue;
                            problemWrapper problemWrapper = (problemWrapper)modifiedFile.wrapperObj;
                            probListCont.InsertSorted(problemWrapper, null, Wrapper.CompareCustom1(), false);
                        }
                    }
                }
            }
            // External problems are merged only when they are not kept separately, are requested,
            // and no import is running.
            if (!getExternalSeparately && ValneVo.SearchList_GetFirstMatching("Problems-External", dataRetrievalNameList, NORMETOString.CompareNormal()) != null && !importExisting)
            {
                if (probListCont == null)
                {
                    probListCont = new problemWrapper.ListContainer(ignoreAuditLog);
                    probListCont.Comparer = Wrapper.CompareCustom1();
                }
                // Same remove-then-insert by fid as the file part above, with file type 13.
                File.ListContainer refreshFileList = getProblemsExternal();
                if (refreshFileList != null)
                {
                    if (refreshFileList.removedLastList.NotNullOrEmpty())
                    {
                        foreach (File removedFile in refreshFileList.removedLastList)
                            probListCont.RemoveAllMatching(null, Wrapper.CompareCustom1());
                    }
                    if (refreshFileList.modifiedLastList.NotNullOrEmpty())
                    {
                        foreach (File modifiedFile in refreshFileList.modifiedLastList)
                        {
                            problemWrapper problemItem = new problemWrapper();
                            problemItem.ralnedorSourceType = Wrapper.RalnedorSourceType.EhrFile;
                            problemItem.ehrFileType = 13;
                            problemItem.fid = modifiedFile.fid;
                            probListCont.RemoveAllMatching(problemItem, Wrapper.CompareCustom1());
                            if (modifiedFile.wrapperObj == null || !(modifiedFile.wrapperObj is problemWrapper)) continue;
                            problemWrapper problemWrapper = (problemWrapper)modifiedFile.wrapperObj;
                            probListCont.InsertSorted(problemWrapper, null, Wrapper.CompareCustom1(), false);
                        }
                    }
                }
            }
        }

        public File.ListContainer getProblemsFromEhrFiles(DateTime dataRetrievalDT, bool importExisting, List<File> problemFileList)
        {
            // Loads type 17 files. The first time, or on import, the whole set (queried or given)
            // is sorted by identifier and marked as entirely modified, so every file is wrapped
            // below. Later calls query only the files changed since LastRefreshDateTime and merge
            // them with refreshFromUtdList, which is given a DeletedRowInfoCriteria built from
            // acctid and the file type.
            if (probFileListCont == null || importExisting) probFileListCont = new File.ListContainer();
            if (probFileListCont.LastRefreshDateTime == null || importExisting)
            {
                probFileListCont.LastRefreshDateTime = dataRetrievalDT;
                if (!importExisting) probFileListCont.select(acctid, 17, null, false, null);
                else probFileListCont.list = problemFileList;
                probFileListCont.sort(NORMETOObject.CompareIdentifier());
                probFileListCont.setCurrentListAsModifiedLast();
            }
            else
            {
                File.ListContainer newCont = new File.ListContainer();
                newCont.select(acctid, 17,
                    probFileListCont.LastRefreshDateTime, true, null);
                NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list,
                    new DeletedRowInfoCriteria(2,
                        acctid, 17), false);
                probFileListCont.refreshFromUtdList(refreshObj, dataRetrievalDT);
            }
            // Only modified files are parsed again, so unchanged files keep the wrapper built for
            // them earlier.
            if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(probFileListCont) && probFileListCont.modifiedLastList.NotNullOrEmpty())
            {
                if (!ignoreAuditLog) AuditLog_RecordAction.AddWrapper.set(alAddWrapProbFileExtListCont, "Problem");
                foreach (File modifiedFile in probFileListCont.modifiedLastList)
                {
                    // setDataObj fills obj from the file. An object that is not a MedRecProblem
                    // leaves diag38 null, and a wrapper is still built around null.
                    modifiedFile.setDataObj();
                    MedRecProblem diag38 = null;
                    if (modifiedFile.obj != null && modifiedFile.obj is MedRecProblem) diag38 = (MedRecProblem)modifiedFile.obj;
                    if (diag38 != null)
                    {
                        // Marks the problem as RALNEDOR, which sets it apart from external problems
                        // marked Imported.
                        diag38.importType = MedRecProblem.importDiagType.RALNEDOR;
                        diag38.source = normeto.libs.problemWrapper.SourceType.RALNEDOR.ToString();
                    }
                    // The wrapper is stored on the file, where getProblems reads it; filenumber 17
                    // and fid tie it back to this file.
                    problemWrapper problemWrapper = new problemWrapper(diag38, acctid);
                    modifiedFile.wrapperObj = problemWrapper;
                    problemWrapper.sourceType = problemWrapper.SourceType.RALNEDOR;
                    problemWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.EhrFile;
                    problemWrapper.filenumber = 17;
                    problemWrapper.fid = modifiedFile.fid;
                }
            }
            return probFileListCont;
        }

        public File.ListContainer getProblemsExternal()
        {
            // Returns null when "Problems-External" is not requested, and getProblems treats that
            // as nothing to merge. The refresh times come from nowDateTime, set by refresh, rather
            // than from a parameter.
            if (ValneVo.SearchList_GetFirstMatching("Problems-External", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return null;
            if (probFileExtListCont == null) probFileExtListCont = new File.ListContainer(ignoreAuditLog);
            if (probFileExtListCont.LastRefreshDateTime == null)
            {
                probFileExtListCont.LastRefreshDateTime = nowDateTime;
                probFileExtListCont.select(acctid, 13, null, false, null);
                probFileExtListCont.sort(NORMETOObject.CompareIdentifier());
                probFileExtListCont.setCurrentListAsModifiedLast();
            }
            else
            {
                File.ListContainer newCont = new File.ListContainer(ignoreAuditLog);
                newCont.select(acctid, 13,
                    probFileExtListCont.LastRefreshDateTime, true, null);
                NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list,
                    new DeletedRowInfoCriteria(2,
                        acctid, 13), false);
                probFileExtListCont.refreshFromUtdList(refreshObj, nowDateTime);
            }
            if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(probFileExtListCont) && probFileExtListCont.modifiedLastList.NotNullOrEmpty())
            {
                if (!ignoreAuditLog) AuditLog_RecordAction.AddWrapper.set(alAddWrapProbFileExtListCont, "Problem (External)");
                foreach (File modifiedFile in probFileExtListCont.modifiedLastList)
                {
                    modifiedFile.setDataObj();
                    MedRecProblem diag38 = null;
                    if (modifiedFile.obj != null && modifiedFile.obj is MedRecProblem) diag38 = (MedRecProblem)modifiedFile.obj;
                    if (diag38 != null)
                    {
                        // External problems are marked Imported, with source External, which sets
                        // them apart from the type 17 entries.
                        diag38.importType = MedRecProblem.importDiagType.Imported;
                        diag38.source = normeto.libs.problemWrapper.SourceType.External.ToString();
                    }
                    problemWrapper problemWrapper = new problemWrapper(diag38, acctid);
                    modifiedFile.wrapperObj = problemWrapper;
                    problemWrapper.sourceType = problemWrapper.SourceType.External;
                    problemWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.EhrFile;
                    problemWrapper.filenumber = 13;
                    problemWrapper.fid = modifiedFile.fid;
                }
            }
            return probFileExtListCont;
        }

        public void getProcedures()
        {
            // When "Procedures-All" is requested, this only clears procInfoList.
            if (ValneVo.SearchList_GetFirstMatching("Procedures-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            procInfoList = null;
        }

        public void getMedications(DateTime nowDateTime)
        {
            getMedications(nowDateTime, false, null);
        }

        public void getMedications(DateTime nowDateTime, bool importExisting, List<File> medicationHistoryFileList)
        {
            // Returns unless one of the three medication names is requested.
            if (ValneVo.SearchList_GetFirstMatching("Medications-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("Medications-History", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("Medications-MedComp", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            // A scope switch drops both the merged list and the file container.
            if (shouldResetData("Medications"))
            {
                medListCont = null;
                medEhrFileListCont = null;
            }
            // The flags pick the sources. All takes EHR types 7 and 3 plus the MedComp drugs,
            // Medications-MedComp takes only the MedComp drugs, and Medications-History takes only
            // type 7. Example: History alone gives file types [7] and no MedComp part.
            bool getEhrOrderAndInstruction = false;
            bool getMedOrder = false;
            bool getMedComp = false;
            if (ValneVo.SearchList_GetFirstMatching("Medications-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                getEhrOrderAndInstruction = true;
                getMedOrder = true;
                getMedComp = true;
            }
            if (ValneVo.SearchList_GetFirstMatching("Medications-MedComp", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                getMedComp = true;
            }
            if (ValneVo.SearchList_GetFirstMatching("Medications-History", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                getEhrOrderAndInstruction = true;
            }
            // Two parallel sorted lists hold the same types, as int for the select and as long for
            // the deletion criteria. Example: All with merged externals gives [3, 7, 14] in both.
            List<int> misc2StringList_ehrFileType = null;
            List<long> misc2FileIdList_ehrFileType = null;
            if (getEhrOrderAndInstruction)
            {
                ValneVo.InsertIntoSortedList(ref misc2StringList_ehrFileType, 7, NORMETOInt.CompareNormal());
                ValneVo.InsertIntoSortedList(ref misc2FileIdList_ehrFileType, 7L, NORMETOLong.CompareNormal());
            }
            if (getMedOrder)
            {
                ValneVo.InsertIntoSortedList(ref misc2StringList_ehrFileType, 3, NORMETOInt.CompareNormal());
                ValneVo.InsertIntoSortedList(ref misc2FileIdList_ehrFileType, 3L, NORMETOLong.CompareNormal());
            }
            if (!getExternalSeparately && ValneVo.SearchList_GetFirstMatching("Medications-External", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                ValneVo.InsertIntoSortedList(ref misc2StringList_ehrFileType, 14, NORMETOInt.CompareNormal());
                ValneVo.InsertIntoSortedList(ref misc2FileIdList_ehrFileType, 14L, NORMETOLong.CompareNormal());
            }
            // medListCont is created even when no file types are chosen, so the MedComp inserts
            // below always have a target.
            if (medListCont == null)
            {
                medListCont = new orderWrapper.ListContainer(ignoreAuditLog);
                medListCont.Comparer = Wrapper.CompareCustom1();
            }
            if (ValneVo.NotNullOrEmpty(misc2FileIdList_ehrFileType))
            {
                if (medEhrFileListCont == null || importExisting) medEhrFileListCont = new File.ListContainer(ignoreAuditLog);
                // The first load, or an import, marks every file as modified, so each one is
                // turned into an orderWrapper below.
                if (medEhrFileListCont.LastRefreshDateTime == null || importExisting)
                {
                    medEhrFileListCont.LastRefreshDateTime = nowDateTime;
                    if (!importExisting) medEhrFileListCont.select(acctid, misc2StringList_ehrFileType, null, false, null);
                    else medEhrFileListCont.list = medicationHistoryFileList;
                    medEhrFileListCont.sort(NORMETOObject.CompareIdentifier());
                    medEhrFileListCont.setCurrentListAsModifiedLast();
                }
                else
                {
                    File.ListContainer newCont = new File.ListContainer(ignoreAuditLog);
                    newCont.select(acctid, misc2StringList_ehrFileType, 
                        medEhrFileListCont.LastRefreshDateTime, true, null);
                    NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list, 
                        new DeletedRowInfoCriteria(
                            2, 
                            acctid, misc2FileIdList_ehrFileType), false);
                    // The incremental path passes the long type list, together with acctid, to the
                    // deletion criteria.
                    medEhrFileListCont.refreshFromUtdList(refreshObj, nowDateTime);
                }

                List<orderWrapper> refreshList = null;
                List<orderWrapper> removedList = null;
                // Each changed file is deserialized from its data bytes into a BasicOrder; a
                // failure is logged and that file is left out.
                if (ValneVo.NotNullOrEmpty(medEhrFileListCont.modifiedLastList))
                {
                    foreach (File medEhrFile in medEhrFileListCont.modifiedLastList)
                    {
                        try
                        {
                            BasicOrder bOrder = NORMETOAdmin.Deserialize<BasicOrder>(
                                NORMETOAdmin.ByteArrayToStr(medEhrFile.data), true);
                            orderWrapper orderWrapper = new orderWrapper(bOrder, acctid);
                            // Type 14 files are tagged External. The entry's id is the file's id,
                            // and its filenumber is the file's type.
                            if (medEhrFile.misc == 14) orderWrapper.sourceType = orderWrapper.SourceType.External;
                            orderWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.EhrFile;
                            orderWrapper.id = medEhrFile.id;
                            orderWrapper.filenumber = medEhrFile.misc;
                            ValneVo.Add(ref refreshList, orderWrapper);
                        }
                        catch (Exception exc)
                        {
                            Logger.Write("Could not deserialize BasicOrder (Medication) from EHR_File of type " + medEhrFile.misc.ToString() + Environment.NewLine + exc.Message);
                        }
                    }
                }
                // Deleted files are also deserialized, only to build the probes that match their
                // existing entries; failures are ignored.
                if (ValneVo.NotNullOrEmpty(medEhrFileListCont.removedLastList))
                {
                    foreach (File medEhrFile in medEhrFileListCont.removedLastList)
                    {
                        try
                        {
                            BasicOrder bOrder = NORMETOAdmin.Deserialize<BasicOrder>(
                                NORMETOAdmin.ByteArrayToStr(medEhrFile.data), true);
                            orderWrapper orderWrapper = new orderWrapper(bOrder, acctid);
                            if (medEhrFile.misc == 14) orderWrapper.sourceType = orderWrapper.SourceType.External;
                            orderWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.EhrFile;
                            orderWrapper.id = medEhrFile.id;
                            orderWrapper.filenumber = medEhrFile.misc;
                            ValneVo.Add(ref removedList, orderWrapper);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                if (removedList.NotNullOrEmpty() && NORMETOObjectListContainer_Base<orderWrapper>.NotNullOrEmpty(medListCont))
                {
                    foreach (orderWrapper removedItem in removedList)
                        medListCont.RemoveAllMatching(removedItem, Wrapper.CompareCustom1());
                }
                // Changed entries are removed and then inserted again, so an edited file replaces
                // its old entry instead of adding a second one.
                if (refreshList.NotNullOrEmpty())
                {
                    if (NORMETOObjectListContainer_Base<orderWrapper>.NotNullOrEmpty(medListCont))
                    {
                        foreach (orderWrapper refreshItem in refreshList)
                            medListCont.RemoveAllMatching(refreshItem, Wrapper.CompareCustom1());
                    }
                    foreach (orderWrapper refreshItem in refreshList)
                        medListCont.InsertSorted(refreshItem, null, Wrapper.CompareCustom1(), false);
                }
            }
            // MedComp part, on the same scheme as the problem lists: remove entries by mcId
            // through CompareCustom2, then insert the MedComp's current drug orders with ids 1 to
            // n.
            if (getMedComp && NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(medCompListCont))
            {
                List<MedComp> removedLastList = null;
                List<MedComp> modifiedLastList = null;
                medCompSubData_getRefreshList("Medications", out removedLastList, out modifiedLastList);
                if (removedLastList.NotNullOrEmpty() && NORMETOObjectListContainer_Base<orderWrapper>.NotNullOrEmpty(medListCont))
                {
                    foreach (MedComp removedMc in removedLastList)
                    {
                        orderWrapper refreshItem = new orderWrapper();
                        refreshItem.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                        refreshItem.mcId = removedMc.id;
                        medListCont.RemoveAllMatching(refreshItem, Wrapper.CompareCustom2());
                    }
                }
                if (modifiedLastList.NotNullOrEmpty())
                {
                    foreach (MedComp refreshMc in modifiedLastList)
                    {
                        orderWrapper removeItem = new orderWrapper();
                        removeItem.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                        removeItem.mcId = refreshMc.id;
                        medListCont.RemoveAllMatching(removeItem, Wrapper.CompareCustom2());
                        AuditLog_RecordAction.AddWrapper alAddWrapDrugs = null;
                        refreshMc.drugs = null;
                        List<BasicOrder> refreshOrderList = refreshMc.getMedRecDrugs(out alAddWrapDrugs);
                        if (refreshOrderList.NotNullOrEmpty())
                        {
                            for (int i = 0; i < refreshOrderList.Count; i++)
                            {
                                BasicOrder bo = refreshOrderList[i];
                                MedicationOrder medOrder = (MedicationOrder)bo.Item;
                                orderWrapper orderWrapper = new orderWrapper(bo, acctid);
                                orderWrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                                orderWrapper.mcId = refreshMc.id;
                                // Example: MedComp 12 with two drug orders gives entries with mcId
                                // 12 and ids 1 and 2.
                                orderWrapper.id = i + 1;
                                medListCont.InsertSorted(orderWrapper, null, Wrapper.CompareCustom1(), false);
                            }
                        }
                    }
                }
            }
        }

        public void getMedicationsExternal()
        {
            // Loads type 14 files on their own, fully at first and later by the changes since
            // LastRefreshDateTime, and attaches an External orderWrapper to each changed file.
            // getMedicationExtList_clinicalRec reads those wrappers.
            if (ValneVo.SearchList_GetFirstMatching("Medications-External", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            medExtList = null;
            if (medExternalListCont == null) medExternalListCont = new File.ListContainer(ignoreAuditLog);
            if (medExternalListCont.LastRefreshDateTime == null)
            {
                medExternalListCont.LastRefreshDateTime = nowDateTime;
                medExternalListCont.select(acctid, 14, null, false, null);
                medExternalListCont.sort(NORMETOObject.CompareIdentifier());
                medExternalListCont.setCurrentListAsModifiedLast();
            }
            else
            {
                File.ListContainer newCont = new File.ListContainer(ignoreAuditLog);
                newCont.select(acctid, 14,
                    medExternalListCont.LastRefreshDateTime, true, null);
                NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list,
                    new DeletedRowInfoCriteria(2,
                        acctid, 14), false);
                medExternalListCont.refreshFromUtdList(refreshObj, nowDateTime);
            }
            if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(medExternalListCont) && medExternalListCont.modifiedLastList.NotNullOrEmpty())
            {
                foreach (File modifiedFile in medExternalListCont.modifiedLastList)
                {
                    try
                    {
                        modifiedFile.setDataObj();
                        BasicOrder bo = null;
                        // A file whose object is not a BasicOrder still gets a wrapper around
                        // null. An exception is logged, and that file gets no new wrapper.
                        if (modifiedFile.obj != null && modifiedFile.obj is BasicOrder) bo = (BasicOrder)modifiedFile.obj;
                        orderWrapper orderWrapper = new orderWrapper(bo, acctid);
                        modifiedFile.wrapperObj = orderWrapper;
                        orderWrapper.fid = modifiedFile.fid;
                        orderWrapper.sourceType = orderWrapper.SourceType.External;
                    }
                    catch (Exception exc)
                    {
                        Logger.Write("Could not deserialize BasicOrder (Medication) from EHR_File of type " + modifiedFile.misc.ToString() + Environment.NewLine + exc.Message);
                    }
                }
            }
        }

        public void getAllergies(DateTime nowDateTime)
        {
            getAllergies(nowDateTime, false, null);
        }

        public void getAllergies(DateTime nowDateTime, bool importExisting, List<File> drugAllergyFileList)
        {
            // Type 8 is always loaded when "Allergies-All" is requested, and type 15 joins it when
            // external allergies are merged. Example: merged externals give [8, 15].
            if (ValneVo.SearchList_GetFirstMatching("Allergies-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            // The wrapper list is cleared. This method fills alrgListCont, and
            // getAllergyList_clinicalRec builds the list from it.
            alrgList = null;

            List<int> misc2StringList_ehrFileType = null;
            List<long> misc2FileIdList_ehrFileType = null;
            ValneVo.InsertIntoSortedList(ref misc2StringList_ehrFileType, 8, NORMETOInt.CompareNormal());
            ValneVo.InsertIntoSortedList(ref misc2FileIdList_ehrFileType, 8L, NORMETOLong.CompareNormal());
            if (!getExternalSeparately && ValneVo.SearchList_GetFirstMatching("Allergies-External", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                ValneVo.InsertIntoSortedList(ref misc2StringList_ehrFileType, 15, NORMETOInt.CompareNormal());
                ValneVo.InsertIntoSortedList(ref misc2FileIdList_ehrFileType, 15L, NORMETOLong.CompareNormal());
            }

            if (alrgListCont == null || importExisting) alrgListCont = new File.ListContainer(ignoreAuditLog);
            if (alrgListCont.LastRefreshDateTime == null || importExisting)
            {
                alrgListCont.LastRefreshDateTime = nowDateTime;
                if (!importExisting) alrgListCont.select(acctid, misc2StringList_ehrFileType, null, false, null);
                else alrgListCont.list = drugAllergyFileList;
                alrgListCont.sort(NORMETOObject.CompareIdentifier());
                alrgListCont.setCurrentListAsModifiedLast();
            }
            else
            {
                File.ListContainer newCont = new File.ListContainer(ignoreAuditLog);
                newCont.select(acctid, misc2StringList_ehrFileType, 
                    alrgListCont.LastRefreshDateTime, true, null);
                NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list, 
                    new DeletedRowInfoCriteria(2,
                        acctid, misc2FileIdList_ehrFileType), false);
                alrgListCont.refreshFromUtdList(refreshObj, nowDateTime);
            }

            if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(alrgListCont) && alrgListCont.modifiedLastList.NotNullOrEmpty())
            {
                // Each changed file gets a fresh drugallergyWrapper that carries its fid. An
                // object that is not a DrugAllergy gives a wrapper around null, and an exception
                // is logged and that file is skipped.
                foreach (File modifiedFile in alrgListCont.modifiedLastList)
                {
                    try
                    {
                        modifiedFile.setDataObj();
                        DrugAllergy da = null;
                        if (modifiedFile.obj != null && modifiedFile.obj is DrugAllergy) da = (DrugAllergy)modifiedFile.obj;
                        modifiedFile.wrapperObj = new drugallergyWrapper(da, acctid);
                        modifiedFile.wrapperObj.fid = modifiedFile.fid;
                    }
                    catch (Exception exc)
                    {
                        Logger.Write("Could not deserialize DrugAllergy from EHR_File of type " + modifiedFile.misc.ToString() + Environment.NewLine + exc.Message);
                    }
                }
            }
        }

        public void getAllergiesExternal()
        {
            // Same as getAllergies, for type 15 alone, kept in alrgExtListCont and timed by
            // nowDateTime.
            if (ValneVo.SearchList_GetFirstMatching("Allergies-External", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            if (alrgExtListCont == null) alrgExtListCont = new File.ListContainer(ignoreAuditLog);
            if (alrgExtListCont.LastRefreshDateTime == null)
            {
                alrgExtListCont.LastRefreshDateTime = nowDateTime;
                alrgExtListCont.select(acctid, 15, null, false, null);
                alrgExtListCont.sort(NORMETOObject.CompareIdentifier());
                alrgExtListCont.setCurrentListAsModifiedLast();
            }
            else
            {
                File.ListContainer newCont = new File.ListContainer(ignoreAuditLog);
                newCont.select(acctid, 15, 
                    alrgExtListCont.LastRefreshDateTime, true, null);
                NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list,
                    new DeletedRowInfoCriteria(2,
                        acctid, 15), false);
                alrgExtListCont.refreshFromUtdList(refreshObj, nowDateTime);
            }
            if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(alrgExtListCont) && alrgExtListCont.modifiedLastList.NotNullOrEmpty())
            {
                foreach (File modifiedFile in alrgExtListCont.modifiedLastList)
                {
                    try
                    {
                        modifiedFile.setDataObj();
                        DrugAllergy da = null;
                        if (modifiedFile.obj != null && modifiedFile.obj is DrugAllergy) da = (DrugAllergy)modifiedFile.obj;
                        modifiedFile.wrapperObj = new drugallergyWrapper(da, acctid);
                        modifiedFile.wrapperObj.fid = modifiedFile.fid;
                    }
                    catch (Exception exc)
                    {
                        Logger.Write("Could not deserialize DrugAllergy from EHR_File of type " + modifiedFile.misc.ToString() + Environment.NewLine + exc.Message);
                    }
                }
            }
        }

        public List<problemWrapper> getProblemList_clinicalRec()
        {
            // Null when there are no merged problems, as with the other *_clinicalRec accessors;
            // otherwise the result is a new list rather than the container's own list.
            if (!NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(probListCont)) return null;
            return ValneVo.getNewList(probListCont.list);
        }
        public List<problemWrapper> getProblemExtList_clinicalRec()
        {
            // Collects the wrappers attached to every type 13 file, not only the changed ones, so
            // entries built on earlier refreshes are included. Files without a problemWrapper are
            // skipped, and if all are skipped the result is null.
            if (!NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(probFileExtListCont)) return null;
            List<problemWrapper> probWrapperList = null;
            foreach (File modifiedFile in probFileExtListCont.list)
            {
                if (modifiedFile.wrapperObj == null || !(modifiedFile.wrapperObj is problemWrapper)) continue;
                ValneVo.Add(ref probWrapperList, (problemWrapper)modifiedFile.wrapperObj);
            }
            return probWrapperList;
        }
        public List<orderWrapper> getMedicationList_clinicalRec()
        {
            if (!NORMETOObjectListContainer_Base<orderWrapper>.NotNullOrEmpty(medListCont)) return null;
            return ValneVo.getNewList(medListCont.list);
        }
        public List<orderWrapper> getMedicationExtList_clinicalRec()
        {
            // Collects the orderWrapper attached to each type 14 file, skipping files without one.
            if (!NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(medExternalListCont)) return null;
            List<orderWrapper> orderWrapperList = null;
            foreach (File modifiedFile in medExternalListCont.list)
            {
                if (modifiedFile.wrapperObj == null || !(modifiedFile.wrapperObj is orderWrapper)) continue;
                ValneVo.Add(ref orderWrapperList, (orderWrapper)modifiedFile.wrapperObj);
            }
            return orderWrapperList;
        }
        public List<drugallergyWrapper> getAllergyList_clinicalRec()
        {
            // Collects the drugallergyWrapper attached to each allergy file in alrgListCont,
            // including merged type 15 files, skipping files without one.
            if (!NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(alrgListCont)) return null;
            List<drugallergyWrapper> drugAllergyWrapperList = null;
            foreach (File modifiedFile in alrgListCont.list)
            {
                if (modifiedFile.wrapperObj == null || !(modifiedFile.wrapperObj is drugallergyWrapper)) continue;
                ValneVo.Add(ref drugAllergyWrapperList, (drugallergyWrapper)modifiedFile.wrapperObj);
            }
            return drugAllergyWrapperList;
        }
        public List<drugallergyWrapper> getAllergyExtList_clinicalRec()
        {
            // Same collection for the separately kept type 15 files.
            if (!NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(alrgExtListCont)) return null;
            List<drugallergyWrapper> drugAllergyWrapperList = null;
            foreach (File modifiedFile in alrgExtListCont.list)
            {
                if (modifiedFile.wrapperObj == null || !(modifiedFile.wrapperObj is drugallergyWrapper)) continue;
                ValneVo.Add(ref drugAllergyWrapperList, (drugallergyWrapper)modifiedFile.wrapperObj);
            }
            return drugAllergyWrapperList;
        }

        public void getObservations(DateTime nowDateTime)
        {
            getObservations(nowDateTime, false, null);
        }

        public void getObservations(DateTime nowDateTime, bool importExisting, List<File> obsFileList)
        {
            // Returns unless an Observations name is requested. A switch between All and Today
            // drops the container.
            if (ValneVo.SearchList_GetFirstMatching("Observations-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                 && ValneVo.SearchList_GetFirstMatching("Observations-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            if (shouldResetData("Observations"))
            {
                obsListCont = null;
                alAddWrapObsListCont = null;
            }
            // All: every type 16 file, loaded fully once and then by the changes since
            // LastRefreshDateTime.
            if (ValneVo.SearchList_GetFirstMatching("Observations-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if (obsListCont == null || importExisting) obsListCont = new File.ListContainer(ignoreAuditLog);
                if (obsListCont.LastRefreshDateTime == null || importExisting)
                {
                    obsListCont.LastRefreshDateTime = nowDateTime;
                    if (!importExisting) obsListCont.select(acctid, 16, null, false, null);
                    else obsListCont.list = obsFileList;
                    // setDataObj runs on the whole set before sorting, so every file carries its
                    // parsed object.
                    obsListCont.setDataObj();
                    obsListCont.sort(NORMETOObject.CompareIdentifier());
                    // On first load, the list is marked entirely modified and sub views keyed by
                    // File.CompareCustom1, 2 and 5 are registered.
                    obsListCont.setCurrentListAsModifiedLast();
                    ((NORMETOObjectListContainer<File>)obsListCont).addSub(File.CompareCustom1());
                    ((NORMETOObjectListContainer<File>)obsListCont).addSub(File.CompareCustom2());
                    ((NORMETOObjectListContainer<File>)obsListCont).addSub(File.CompareCustom5());
                }
                else
                {
                    File.ListContainer newCont = new File.ListContainer(ignoreAuditLog);
                    newCont.select(acctid, 16,
                        obsListCont.LastRefreshDateTime, true, null);
                    // Changed files are parsed before the merge, so the merged entries already
                    // carry their objects.
                    newCont.setDataObj();
                    NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list,
                        new DeletedRowInfoCriteria(2,
                            acctid, 16), false);
                    obsListCont.refreshFromUtdList(refreshObj, nowDateTime);
                }
            }
            else if (ValneVo.SearchList_GetFirstMatching("Observations-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                // Today: the same shape, limited to files between nowDateTimeStart and
                // nowDateTimeEnd, and the refresh object also gets that day window.
                if (obsListCont == null || importExisting) obsListCont = new File.ListContainer(ignoreAuditLog);
                if (obsListCont.LastRefreshDateTime == null || importExisting)
                {
                    obsListCont.LastRefreshDateTime = nowDateTime;
                    if (!importExisting) obsListCont.select(acctid, 16, nowDateTimeStart, nowDateTimeEnd, null, false, null);
                    else obsListCont.list = obsFileList;
                    obsListCont.setDataObj();
                    obsListCont.sort(NORMETOObject.CompareIdentifier());
                    obsListCont.setCurrentListAsModifiedLast();
                    ((NORMETOObjectListContainer<File>)obsListCont).addSub(File.CompareCustom1());
                    ((NORMETOObjectListContainer<File>)obsListCont).addSub(File.CompareCustom2());
                    ((NORMETOObjectListContainer<File>)obsListCont).addSub(File.CompareCustom5());
                }
                else
                {
                    File.ListContainer newCont = new File.ListContainer(ignoreAuditLog);
                    newCont.select(acctid, 16,
                        nowDateTimeStart, nowDateTimeEnd,
                        obsListCont.LastRefreshDateTime, true, null);
                    newCont.setDataObj();
                    NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list,
                        null, null,
                        new DeletedRowInfoCriteria(2,
                            acctid, 16),
                        new DateTimeStartEnd(nowDateTimeStart, nowDateTimeEnd), true);
                    obsListCont.refreshFromUtdList(refreshObj, nowDateTime);
                }
            }

        }

        public void getImmunizations(DateTime? nowDateTime)
        {
            // Loads type 2 files fully once, then by changes, and registers a File.CompareCustom4
            // sub view on first load. Each changed file is parsed with setDataObj, and a failure
            // is logged without stopping the loop.
            if (ValneVo.SearchList_GetFirstMatching("Immunizations-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;

            if (immzListCont == null) immzListCont = new File.ListContainer(ignoreAuditLog);
            if (immzListCont.LastRefreshDateTime == null)
            {
                immzListCont.LastRefreshDateTime = nowDateTime;
                immzListCont.select(acctid, 2, null, false, null);
                immzListCont.sort(NORMETOObject.CompareIdentifier());
                immzListCont.setCurrentListAsModifiedLast();
                ((NORMETOObjectListContainer<File>)immzListCont).addSub(File.CompareCustom4());
            }
            else
            {
                File.ListContainer newCont = new File.ListContainer(ignoreAuditLog);
                newCont.select(acctid, 2,
                    immzListCont.LastRefreshDateTime, true, null);
                NORMETOObjectRefresh<File> refreshObj = new NORMETOObjectRefresh<File>(newCont.list,
                    new DeletedRowInfoCriteria(2,
                        acctid, 2), false);
                immzListCont.refreshFromUtdList(refreshObj, nowDateTime);
            }
            if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(immzListCont) && immzListCont.modifiedLastList.NotNullOrEmpty())
            {
                foreach (File modifiedFile in immzListCont.modifiedLastList)
                {
                    try
                    {
                        modifiedFile.setDataObj();
                    }
                    catch (Exception exc)
                    {
                        Logger.Write("Could not deserialize Immunization from EHR_File of type " + modifiedFile.misc.ToString() + Environment.NewLine + exc.Message);
                    }
                }
            }
        }

        public void getMedComp(DateTime dataRetrievalDT)
        {
            getMedComp(dataRetrievalDT, false, null);
        }

        public void getMedComp(DateTime dataRetrievalDT, bool importExisting, List<MedComp> medCompList)
        {
            // Returns unless MedComp-All or MedComp-Today is requested. A switch between them
            // drops the container, so the new scope loads from scratch.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("MedComp-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            if (shouldResetData("MedComp"))
            {
                medCompListCont = null;
                alAddWrapMedCompListCont = null;
            }
            // All: with importExisting, the given list replaces the container. Otherwise the first
            // load selects every MedComp of the account, ordered by last_updated descending, then
            // sorts them again by identifier.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if (medCompListCont == null || importExisting)
                {
                    medCompListCont = new MedComp.ListContainer(ignoreAuditLog);
                    if (importExisting) medCompListCont.list = medCompList;
                }
                if (medCompListCont.LastRefreshDateTime == null || importExisting)
                {
                    medCompListCont.LastRefreshDateTime = dataRetrievalDT;
                    if (!importExisting) medCompListCont.select(acctid, null, null, null, false, null, null, "last_updated", "desc");
                    medCompListCont.sort(NORMETOObject.CompareIdentifier());
                    // Marking the whole list as modified makes the first load look as if every
                    // MedComp changed, so every dependent list is built from it. The sub views
                    // registered next are for MedComp.CompareCustom1 and 2, and
                    // getMedCompDemographics reads the CompareCustom2 one.
                    medCompListCont.setCurrentListAsModifiedLast();
                    ((NORMETOObjectListContainer<MedComp>)medCompListCont).addSub(MedComp.CompareCustom1());
                    ((NORMETOObjectListContainer<MedComp>)medCompListCont).addSub(MedComp.CompareCustom2());
                }
                else
                {
                    MedComp.ListContainer newCont = new MedComp.ListContainer(ignoreAuditLog);
                    // Later calls select only the MedComps changed since LastRefreshDateTime; the
                    // deletion criteria get acctid and a null id.
                    newCont.select(acctid, null, null, medCompListCont.LastRefreshDateTime, true, null, null, "last_updated", "desc");
                    NORMETOObjectRefresh<MedComp> refreshObj = new NORMETOObjectRefresh<MedComp>(
                        newCont.list, new DeletedRowInfoCriteria(1, acctid, (long?)null), false);
                    medCompListCont.refreshFromUtdList(refreshObj, dataRetrievalDT);
                }
            }
            else if (ValneVo.SearchList_GetFirstMatching("MedComp-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                // Today: limited to nowDateTimeStart through nowDateTimeEnd, and the refresh
                // object also receives that day window.
                if (medCompListCont == null) medCompListCont = new MedComp.ListContainer(ignoreAuditLog);
                if (medCompListCont.LastRefreshDateTime == null || importExisting)
                {
                    medCompListCont.LastRefreshDateTime = dataRetrievalDT;
                    if (!importExisting) medCompListCont.select(acctid, nowDateTimeStart, nowDateTimeEnd, null, false, null, null, "last_updated", "desc");
                    medCompListCont.sort(NORMETOObject.CompareIdentifier());
                    medCompListCont.setCurrentListAsModifiedLast();
                    ((NORMETOObjectListContainer<MedComp>)medCompListCont).addSub(MedComp.CompareCustom1());
                    ((NORMETOObjectListContainer<MedComp>)medCompListCont).addSub(MedComp.CompareCustom2());
                }
                else
                {
                    MedComp.ListContainer newCont = new MedComp.ListContainer(ignoreAuditLog);
                    newCont.select(acctid, nowDateTimeStart, nowDateTimeEnd, medCompListCont.LastRefreshDateTime, true, null, null, "last_updated", "desc");
                    NORMETOObjectRefresh<MedComp> refreshObj = new NORMETOObjectRefresh<MedComp>(
                        newCont.list, null, null, new DeletedRowInfoCriteria(1, acctid, (long?)null),
                        new DateTimeStartEnd(nowDateTimeStart, nowDateTimeEnd), true);
                    medCompListCont.refreshFromUtdList(refreshObj, dataRetrievalDT);
                }
            }
        }

        public void getMedCompRx(DateTime dataRetrievalDT)
        {
            getMedCompRx(dataRetrievalDT, false, null);
        }

        public void getMedCompRx(DateTime dataRetrievalDT, bool importExisting, List<MedComp> medCompList)
        {
            // Mirrors getMedComp for the mcrx table, whose name comes from the enum description of
            // MedComp.Table.mcrx, and uses its own scope names, MedCompRx-All and MedCompRx-Today.
            if (ValneVo.SearchList_GetFirstMatching("MedCompRx-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("MedCompRx-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            if (shouldResetData("MedCompRx"))
            {
                medCompRxListCont = null;
                alAddWrapMedCompRxListCont = null;
            }
            if (ValneVo.SearchList_GetFirstMatching("MedCompRx-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if (medCompRxListCont == null || importExisting)
                {
                    medCompRxListCont = new MedComp.ListContainer(ignoreAuditLog, MeldeVo.GetEnumDescription(MedComp.Table.mcrx));
                    if (importExisting) medCompRxListCont.list = medCompList;
                }
                if (medCompRxListCont.LastRefreshDateTime == null || importExisting)
                {
                    medCompRxListCont.LastRefreshDateTime = dataRetrievalDT;
                    if (!importExisting) medCompRxListCont.select(acctid, null, null, null, false, null, null, "last_updated", "desc");
                    medCompRxListCont.sort(NORMETOObject.CompareIdentifier());
                    medCompRxListCont.setCurrentListAsModifiedLast();
                    ((NORMETOObjectListContainer<MedComp>)medCompRxListCont).addSub(MedComp.CompareCustom1());
                    ((NORMETOObjectListContainer<MedComp>)medCompRxListCont).addSub(MedComp.CompareCustom2());
                }
                else
                {
                    MedComp.ListContainer newCont = new MedComp.ListContainer(ignoreAuditLog, MeldeVo.GetEnumDescription(MedComp.Table.mcrx));
                    newCont.select(acctid, null, null, medCompRxListCont.LastRefreshDateTime, true, null, null, "last_updated", "desc");
                    NORMETOObjectRefresh<MedComp> refreshObj = new NORMETOObjectRefresh<MedComp>(
                        newCont.list, new DeletedRowInfoCriteria(1, acctid, (long?)null), false);
                    medCompRxListCont.refreshFromUtdList(refreshObj, dataRetrievalDT);
                }
            }
            else if (ValneVo.SearchList_GetFirstMatching("MedCompRx-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if (medCompRxListCont == null) medCompRxListCont = new MedComp.ListContainer(ignoreAuditLog, MeldeVo.GetEnumDescription(MedComp.Table.mcrx));
                if (medCompRxListCont.LastRefreshDateTime == null || importExisting)
                {
                    medCompRxListCont.LastRefreshDateTime = dataRetrievalDT;
                    if (!importExisting) medCompRxListCont.select(acctid, nowDateTimeStart, nowDateTimeEnd, null, false, null, null, "last_updated", "desc");
                    medCompRxListCont.sort(NORMETOObject.CompareIdentifier());
                    medCompRxListCont.setCurrentListAsModifiedLast();
                    ((NORMETOObjectListContainer<MedComp>)medCompRxListCont).addSub(MedComp.CompareCustom1());
                    ((NORMETOObjectListContainer<MedComp>)medCompRxListCont).addSub(MedComp.CompareCustom2());
                }
                else
                {
                    MedComp.ListContainer newCont = new MedComp.ListContainer(ignoreAuditLog, MeldeVo.GetEnumDescription(MedComp.Table.mcrx));
                    newCont.select(acctid, nowDateTimeStart, nowDateTimeEnd, medCompRxListCont.LastRefreshDateTime, true, null, null, "last_updated", "desc");
                    NORMETOObjectRefresh<MedComp> refreshObj = new NORMETOObjectRefresh<MedComp>(
                        newCont.list, null, null, new DeletedRowInfoCriteria(1, acctid, (long?)null),
                        new DateTimeStartEnd(nowDateTimeStart, nowDateTimeEnd), true);
                    medCompRxListCont.refreshFromUtdList(refreshObj, dataRetrievalDT);
                }
            }
        }

        public void getLastAppt()
        {
            // Queries only when "Appointment-Last" is requested and lastAppt is null; partialReset
            // clears it, so each refresh queries once.
            if (ValneVo.SearchList_GetFirstMatching("Appointment-Last", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                || lastAppt != null) return;
            lastAppt = NORMETOAdmin.Admin.getLastAppt(acctid, ignoreAuditLog, out alAddWrapLastAppt);
        }

        public void getTodayAppt()
        {
            // Queries today's appointment only when "Appointment-Today" is requested and todayAppt
            // is still null.
            if (ValneVo.SearchList_GetFirstMatching("Appointment-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                || todayAppt != null) return;
            todayAppt = NORMETOAdmin.Admin.getApptToday(acctid, true, ignoreAuditLog, out alAddWrapTodayAppt);
        }

        public void getAppt(DateTime dataRetrievalDT)
        {
            getAppt(dataRetrievalDT, false, null);
        }

        public void getAppt(DateTime dataRetrievalDT, bool importExisting, List<Schedule> apptList)
        {
            // Loads all of the account's appointments once, with a Schedule.CompareCustom1 sub
            // view, then merges the changes since LastRefreshDateTime on later calls;
            // importExisting replaces the list with apptList.
            if (ValneVo.SearchList_GetFirstMatching("Appointment-All", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            if (apptListCont == null || importExisting)
            {
                apptListCont = new Schedule.ListContainer(ignoreAuditLog);
                if (importExisting) apptListCont.list = apptList;
            }
            if (apptListCont.LastRefreshDateTime == null || importExisting)
            {
                apptListCont.LastRefreshDateTime = dataRetrievalDT;
                if (!importExisting) apptListCont.select(acctid, null, null, null, false, null);
                apptListCont.sort(NORMETOObject.CompareIdentifier());
                apptListCont.setCurrentListAsModifiedLast();
                ((NORMETOObjectListContainer<Schedule>)apptListCont).addSub(Schedule.CompareCustom1());
            }
            else
            {
                Schedule.ListContainer newCont = new Schedule.ListContainer(ignoreAuditLog);
                newCont.select(acctid, null, null, apptListCont.LastRefreshDateTime, true, null);
                NORMETOObjectRefresh<Schedule> refreshObj = new NORMETOObjectRefresh<Schedule>(newCont.list);
                apptListCont.refreshFromUtdList(refreshObj, dataRetrievalDT);
            }
        }

        public void getMedCompValues()
        {
            // Runs the three value readers in order; each checks its own names.
            getMedCompDemographics();
            getMedCompChiefComplaint();
            getMedComp_ReferralTypeWithConsultationReport();
        }

        public void getMedCompDemographics()
        {
            // Returns unless at least one of race, ethnicity or preferred language is requested.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-Race", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("MedComp-Ethnicity", dataRetrievalNameList, NORMETOString.CompareNormal()) == null
                && ValneVo.SearchList_GetFirstMatching("MedComp-PreferredLanguage", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            // entireData stays true only if every requested item already has a value, and then
            // nothing is read. Example: Race and Ethnicity are requested, raceSI is set and
            // ethnicitySI is null, so entireData becomes false and both values are read again.
            bool entireData = true;
            if (ValneVo.SearchList_GetFirstMatching("MedComp-Race", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                && raceSI == null) entireData = false;
            if (entireData && ValneVo.SearchList_GetFirstMatching("MedComp-Ethnicity", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                && ethnicitySI == null) entireData = false;
            if (entireData && ValneVo.SearchList_GetFirstMatching("MedComp-PreferredLanguage", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                && preferredLanguageSI == null) entireData = false;
            if (entireData) return;
            AuditLog_RecordAction.AddWrapper alAddWrapDemos = null;
            // Fields -29, -30 and -44 are the ids this method pairs with race, ethnicity and
            // preferred language below.
            List<int> fidList = new List<int>();
            if (ValneVo.SearchList_GetFirstMatching("MedComp-Race", dataRetrievalNameList, NORMETOString.CompareNormal()) != null) fidList.Add(-29);
            if (ValneVo.SearchList_GetFirstMatching("MedComp-Ethnicity", dataRetrievalNameList, NORMETOString.CompareNormal()) != null) fidList.Add(-30);
            if (ValneVo.SearchList_GetFirstMatching("MedComp-PreferredLanguage", dataRetrievalNameList, NORMETOString.CompareNormal()) != null) fidList.Add(-44);
            List<FieldWrapper> wrapperList = null;
            // With MedComp-All, the values come from the CompareCustom2 sub view of the loaded
            // MedComps. Otherwise, including the MedComp-Today case, they are read straight from
            // "mcs" for the account.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if (medCompListCont != null)
                {
                    NORMETOObjectListContainer_Sub<MedComp> medCompSub_ListCont = medCompListCont.getSubForComparer(MedComp.CompareCustom2());
                    if (medCompSub_ListCont != null) wrapperList = MedComp.getValues(AppDataCont, medCompSub_ListCont.list, null, fidList, "r", null, false, ignoreAuditLog, out alAddWrapDemos);
                }
            }
            else
            {
                wrapperList = NORMETOAdmin.Admin.getMedCompValues(acctid, "mcs", null, null, 0, null, fidList, "r", null, false, ignoreAuditLog, AppDataCont, out alAddWrapDemos);
            }
            if (ValneVo.NotNullOrEmpty(wrapperList))
            {
                // Sorted by fid, the comparer that the three lookups below use.
                ValneVo.Sort(ref wrapperList, FieldWrapper.GetFidComparer());
                Field race = new Field(-29);
                FieldWrapper raceObj = new FieldWrapper(race);
                // Each lookup takes the first wrapper with that fid, turns its value into a code
                // item and finds that item in the matching sorted code list; a failed match sets
                // the field to null. raceObj and raceWrapper are reused for all three lookups.
                FieldWrapper raceWrapper = ValneVo.SearchList_GetFirstMatching(raceObj, wrapperList, FieldWrapper.GetFidComparer());
                // A missing or empty value leaves the earlier item in place.
                if (raceWrapper != null && !string.IsNullOrEmpty(raceWrapper.value))
                {
                    SelectableItem codeSI = raceWrapper.getCodeSelectableItem();
                    raceSI = ValneVo.SearchList_GetFirstMatching(codeSI, SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                }
                race = new Field(-30);
                raceObj = new FieldWrapper(race);
                raceWrapper = ValneVo.SearchList_GetFirstMatching(raceObj, wrapperList, FieldWrapper.GetFidComparer());
                if (raceWrapper != null && !string.IsNullOrEmpty(raceWrapper.value))
                {
                    SelectableItem codeSI = raceWrapper.getCodeSelectableItem();
                    ethnicitySI = ValneVo.SearchList_GetFirstMatching(codeSI, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                }
                race = new Field(-44);
                raceObj = new FieldWrapper(race);
                raceWrapper = ValneVo.SearchList_GetFirstMatching(raceObj, wrapperList, FieldWrapper.GetFidComparer());
                if (raceWrapper != null && !string.IsNullOrEmpty(raceWrapper.value))
                {
                    SelectableItem codeSI = raceWrapper.getCodeSelectableItem();
                    preferredLanguageSI = ValneVo.SearchList_GetFirstMatching(codeSI, SelectableItem.getLanguageCodeSortedList(), SelectableItem.CompareCode());
                }
            }
        }

        public void getMedCompChiefComplaint()
        {
            // Returns unless "MedComp-ChiefComplaint" is requested. It fills chiefComplaintList in
            // two passes: from text-box fields when an HL7 service asks for that, then from
            // chief-complaint fields.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-ChiefComplaint", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            AuditLog_RecordAction.AddWrapper alAddWrapChiefComplaint = null;
            bool useChiefComplaintTBs = false;
            // Stops at the first service whose Settings XML has UseChiefComplaintTBs set to true;
            // services with no XML or no Settings are skipped.
            lock (hl7ServiceList_lockObj)
            {
                if (ValneVo.NotNullOrEmpty(hl7ServiceList))
                {
                    foreach (HL7Service hl7Service in hl7ServiceList)
                    {
                        if (string.IsNullOrEmpty(hl7Service.xml)) continue;
                        string xmlStrSettings = CNIcomponent.getStrFromXML(hl7Service.xml, "Settings");
                        if (string.IsNullOrEmpty(xmlStrSettings)) continue;
                        useChiefComplaintTBs = CNIcomponent.getBoolFromXML(xmlStrSettings, "UseChiefComplaintTBs");
                        if (useChiefComplaintTBs) break;
                    }
                }
            }
            List<Field.FieldType> fieldTypeList = null;
            List<FieldWrapper> wrapperList;
            if (useChiefComplaintTBs)
            {
                DataBean.MedRecSettings medRecSettings = null;
                // The settings come from this instance's container when it is set, otherwise from
                // NORMETOAdmin.Admin.AppDataCont.
                if (appDataCont != null) medRecSettings = appDataCont.getMedRecSettings(false, false);
                else medRecSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);

                List<Field> chiefComplaintFieldList = null;//loop through text and description.  only keep fields if it's one of the three controls wanted.
                Field searchField = new Field();
                List<string> chiefComplaintTextList = Field.getChiefComplaintSearchTextList();
                // Fields whose text or description matches any of the search texts are gathered
                // into one list sorted by fid.
                foreach (string text in chiefComplaintTextList)
                {
                    searchField.text = text;
                    ValneVo.InsertListIntoSortedList(ref chiefComplaintFieldList, ValneVo.SearchList_GetAllMatching(
                        searchField, medRecSettings.fieldListTextSorted, Field.CompareText()), Field.CompareFid());
                }
                foreach (string text in chiefComplaintTextList)
                {
                    searchField.desc = text;
                    ValneVo.InsertListIntoSortedList(ref chiefComplaintFieldList, ValneVo.SearchList_GetAllMatching(
                        searchField, medRecSettings.fieldListDescSorted, Field.CompareDesc()), Field.CompareFid());
                }
                // Sorted by type, the comparer that the filter below searches with; only fields of
                // a text-box type are kept.
                ValneVo.Sort(ref chiefComplaintFieldList, Field.CompareType());
                List<Field> chiefComplaintFieldList_filtered = null;
                fieldTypeList = Field.getFieldTypeTextBoxList();
                foreach (Field.FieldType fieldType in fieldTypeList)
                {
                    searchField.type = fieldType;
                    ValneVo.InsertListIntoSortedList(ref chiefComplaintFieldList_filtered, ValneVo.SearchList_GetAllMatching(
                        searchField, chiefComplaintFieldList, Field.CompareType()), Field.CompareFid());
                }
                chiefComplaintFieldList = chiefComplaintFieldList_filtered;

                if (ValneVo.NotNullOrEmpty(chiefComplaintFieldList))
                {
                    List<int> fidList = null;
                    foreach (Field ccItem in chiefComplaintFieldList) ValneVo.Add(ref fidList, ccItem.fid);
                    wrapperList = null;
                    // Values come from the loaded MedComps for All or Today, and are read from
                    // "mcs" otherwise.
                    if (ValneVo.SearchList_GetFirstMatching("MedComp-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                        || ValneVo.SearchList_GetFirstMatching("MedComp-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
                    {
                        if (medCompListCont != null) wrapperList = MedComp.getValues(AppDataCont, medCompListCont.list, null, fidList, null, null, true, ignoreAuditLog, out alAddWrapChiefComplaint);
                    }
                    else
                    {
                        wrapperList = NORMETOAdmin.Admin.getMedCompValues(acctid, "mcs", null, null, 0, null, fidList, null, false, ignoreAuditLog, AppDataCont, out alAddWrapChiefComplaint);
                    }
                    if (ValneVo.NotNullOrEmpty(wrapperList))
                    {
                        foreach (FieldWrapper ccWrapper in wrapperList)
                        {
                            // The first wrapper with a date and a value that contains a letter
                            // wins; CR, LF and tab are stripped first. Example: "\r\n 12 \t"
                            // becomes " 12 ", which has no letter and is skipped, while
                            // "Headache\r\n" becomes "Headache" and is added.
                            if (string.IsNullOrEmpty(ccWrapper.value) || ccWrapper.date == null) continue;
                            string ccValue = ccWrapper.value;
                            ccValue = ccValue.Replace("\r", string.Empty);
                            ccValue = ccValue.Replace("\n", string.Empty);
                            ccValue = ccValue.Replace("\t", string.Empty);
                            if (string.IsNullOrEmpty(ccValue)) continue;
                            bool containsACharacter = false;
                            for (int charIndex = 0; charIndex < ccValue.Length; charIndex++)
                            {
                                if (Char.IsLetter(ccValue[charIndex]))
                                {
                                    containsACharacter = true;
                                    break;
                                }
                            }
                            if (!containsACharacter) continue;
                            Record rec = new Record(ccWrapper.date, ccValue);
                            ValneVo.InsertIntoSortedList(ref chiefComplaintList, rec, Record.CompareDateTime());
                            // break ends this pass after one complaint has been added.
                            break;
                        }
                    }
                }
            }

            // The second pass always runs, over fields of the chief-complaint types, which are
            // passed as ints.
            fieldTypeList = Field.getFieldTypeChiefComplaintList();
            List<int> fieldTypeIntList = null;
            foreach (Field.FieldType fldType in fieldTypeList) ValneVo.Add(ref fieldTypeIntList, (int)fldType);
            wrapperList = null;
            if (ValneVo.SearchList_GetFirstMatching("MedComp-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                || ValneVo.SearchList_GetFirstMatching("MedComp-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if (medCompListCont != null) wrapperList = MedComp.getValues(AppDataCont, medCompListCont.list, null, null, null, fieldTypeIntList, true, ignoreAuditLog, out alAddWrapChiefComplaint);
            }
            else
            {
                wrapperList = NORMETOAdmin.Admin.getMedCompValues(acctid, "mcs", null, null, 0, null, null, fieldTypeIntList, false, ignoreAuditLog, AppDataCont, out alAddWrapChiefComplaint);
            }
            if (ValneVo.NotNullOrEmpty(wrapperList))
            {
                // Sorted by type, so that only the Field.FieldType.chiefcomplaint wrappers are
                // picked out.
                ValneVo.Sort(ref wrapperList, FieldWrapper.GetTypeComparer());
                Field findField = new Field();
                findField.type = Field.FieldType.chiefcomplaint;
                FieldWrapper searchWrapper = new FieldWrapper(findField);
                List<FieldWrapper> ccWrapperList = ValneVo.SearchList_GetAllMatching(searchWrapper, wrapperList,
                    FieldWrapper.GetTypeComparer());
                if (ValneVo.NotNullOrEmpty(ccWrapperList))
                {
                    foreach (FieldWrapper ccWrapper in ccWrapperList)
                    {
                        if (string.IsNullOrEmpty(ccWrapper.value) || ccWrapper.date == null) continue;
                        // Each value is loaded as a DataTable. For each wrapper, only the first
                        // row whose Complaint contains a letter is kept, so at most one complaint
                        // is added per wrapper.
                        DataTable dt = null; Utilities.loadDataTable(ccWrapper.value, ref dt, true);
                        if (!EvvoNixTable.NotNullOrEmpty(dt)) continue;
                        foreach (DataRow dr in dt.Rows)
                        {
                            string ccValue = EvvoNixRow.getStringValueForColumn(dr, "Complaint");
                            if (string.IsNullOrEmpty(ccValue)) continue;
                            ccValue = ccValue.Replace("\r", string.Empty);
                            ccValue = ccValue.Replace("\n", string.Empty);
                            ccValue = ccValue.Replace("\t", string.Empty);
                            if (string.IsNullOrEmpty(ccValue)) continue;
                            bool containsACharacter = false;
                            for (int charIndex = 0; charIndex < ccValue.Length; charIndex++)
                            {
                                if (Char.IsLetter(ccValue[charIndex]))
                                {
                                    containsACharacter = true;
                                    break;
                                }
                            }
                            if (!containsACharacter) continue;
                            Record rec = new Record(ccWrapper.date, ccValue);
                            ValneVo.InsertIntoSortedList(ref chiefComplaintList, rec, Record.CompareDateTime());
                            break;
                        }
                    }
                }
            }
        }

        public void getMedComp_ReferralTypeWithConsultationReport()
        {
            // Returns unless the referral name is requested, then rebuilds the record list from
            // scratch.
            if (ValneVo.SearchList_GetFirstMatching("MedComp-ReferralTypeWithConsulationReportType", dataRetrievalNameList, NORMETOString.CompareNormal()) == null) return;
            referralTypeWithConsulatationReportTypeRecList = null;
            AuditLog_RecordAction.AddWrapper alAddWrapReferralConsultVals = null;
            // Values of -142 are mapped to referral type codes and values of -143 to consultation
            // report type codes.
            List<int> fidList = new List<int> { -142, -143 };
            List<FieldWrapper> referralConsultValList = null;
            if (ValneVo.SearchList_GetFirstMatching("MedComp-All", dataRetrievalNameList, NORMETOString.CompareNormal()) != null
                || ValneVo.SearchList_GetFirstMatching("MedComp-Today", dataRetrievalNameList, NORMETOString.CompareNormal()) != null)
            {
                if ( medCompListCont != null ) referralConsultValList = MedComp.getValues(AppDataCont, medCompListCont.list, null, fidList, "r", null, true, ignoreAuditLog, out alAddWrapReferralConsultVals);
            }
            else
            {
                referralConsultValList = NORMETOAdmin.Admin.getMedCompValues(acctid, "mcs", null, null, 0, null, fidList, "r", null, false, ignoreAuditLog, AppDataCont, out alAddWrapReferralConsultVals);
            }
            List<Record> referralTypeList = null;
            List<Record> consultationReportTypeList = null;
            if (ValneVo.NotNullOrEmpty(referralConsultValList))
            {
                foreach (FieldWrapper fWrapper in referralConsultValList)
                {
                    // Values with no date, field or value, or whose code matches no item, are
                    // skipped; the rest go into one date-sorted list per fid.
                    if (string.IsNullOrEmpty(fWrapper.value) || fWrapper.date == null || fWrapper.field == null) continue;
                    string refConValue = fWrapper.value;
                    SelectableItem selectableItem = MedComp.getSelectableItemForCodeXmlValue(refConValue);
                    SelectableItem refConSelectableItem = null;
                    if (fWrapper.field.fid.Equals(-142)) refConSelectableItem = ValneVo.SearchList_GetFirstMatching(selectableItem, SelectableItem.getReferralTypeCodeSortedList(), SelectableItem.CompareCode());
                    else if (fWrapper.field.fid.Equals(-143)) refConSelectableItem = ValneVo.SearchList_GetFirstMatching(selectableItem, SelectableItem.getConsultationReportTypeCodeSortedList(), SelectableItem.CompareCode());
                    if (refConSelectableItem == null) continue;
                    Record rec = new Record(fWrapper.date, refConSelectableItem);
                    if (fWrapper.field.fid.Equals(-142)) ValneVo.InsertIntoSortedList(ref referralTypeList, rec, Record.CompareDateTime());
                    else if (fWrapper.field.fid.Equals(-143)) ValneVo.InsertIntoSortedList(ref consultationReportTypeList, rec, Record.CompareDateTime());
                }
            }
            if (ValneVo.NotNullOrEmpty(referralTypeList))
            {
                // Walks the referrals from the last index down. Each referral gets a two-slot
                // array whose second slot holds a matched consultation report type, or stays null.
                for (int refInd = ValneVo.getCount(referralTypeList) - 1; refInd >= 0; refInd--)
                {
                    Record refConRec = referralTypeList[refInd];
                    Record[] refConArray = new Record[2]; refConArray[0] = refConRec;
                    Record entireRec = new Record(refConRec.date, refConArray);
                    if (ValneVo.NotNullOrEmpty(consultationReportTypeList))
                    {
                        int conRepTypeInd = ValneVo.getCount(consultationReportTypeList) - 1;
                        // Scanning from the end of the consult list, the loop stops at the first
                        // consult dated before the referral. It pairs the consult at the boundary:
                        // one not earlier than the referral whose predecessor is earlier, or which
                        // is first in the list. Example: with consult dates [1, 5, 9] and referral
                        // date 4, index 2 (9) has predecessor 5, not earlier than 4, so it is
                        // passed over. Index 1 (5) has predecessor 1, which is earlier, so it is
                        // paired. At index 0, date 1 is earlier than 4 and the scan stops.
                        while (conRepTypeInd >= 0)
                        {
                            Record conRepTypeRec = consultationReportTypeList[conRepTypeInd];
                            if (refConRec.date.Value > conRepTypeRec.date.Value) break;
                            if (conRepTypeInd - 1 < 0 || consultationReportTypeList[conRepTypeInd - 1].date.Value < refConRec.date.Value)
                            {
                                refConArray[1] = conRepTypeRec;
                                // RemoveRange at that index takes the paired consult out of the
                                // list before the next referral is matched.
                                ValneVo.RemoveRange(consultationReportTypeList, conRepTypeInd);
                            }
                            conRepTypeInd--;
                        }
                    }
                    // The combined record is dated by its referral.
                    ValneVo.InsertIntoSortedList(ref referralTypeWithConsulatationReportTypeRecList, entireRec, Record.CompareDateTime());
                }
            }
        }

        /// <summary>
        /// Returns one shared comparer, created on the first call.
        /// </summary>
        public static IComparer<PatientWithInfo> CompareAcctid()
        {
            if (AcctidComparer == null) AcctidComparer = new ComparerClasses.CompareAcctid();
            return AcctidComparer;
        }

        public class ComparerClasses
        {
            public class CompareAcctid : IComparer<PatientWithInfo>
            {
                public int Compare(PatientWithInfo a, PatientWithInfo b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(PatientWithInfo a, PatientWithInfo b)
                {
                    // Orders by acctid alone, using the integer comparer.
                    return NORMETOInt.CompareNormal().Compare(a.acctid, b.acctid);
                }
            }
        }
    }
}
