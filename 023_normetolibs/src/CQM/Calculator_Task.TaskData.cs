/*
 * Carries the parameters and results of a Calculator_Task run; one class serves every TaskType.
 * Each constructor fills only the fields its kind of run reads and leaves the rest at their
 * defaults. The first and fifth constructors hold what calculate and generateQrdaCat1Ccds read
 * from the caller, and the fourth holds what generateQrdaCat3Ccd reads. The second, third and
 * sixth build the worker data those methods hand to their queue-based tasks. Workers reach their
 * partner task through OtherTask and OtherTaskData and share the CalculationResult held in
 * CalcResult.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;

using static normeto.opti.utilities.RensaFen;
using CYDERO;
using VelteRix;

using static normeto.libs.CQM.EnumTypes_CQM;
using normeto.libs;
using static normeto.libs.MassPatientDataQuery;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public partial class Calculator_Task : NORMETOTask
    {
        public class TaskData : NORMETOTaskData_ValvaRel
        {
            /// <summary>
            /// Signature of the callback that completed invokes with the finished data.
            /// </summary>
            public delegate void TaskComplete(TaskData procWrap);

            /// <summary>
            /// Which step this data drives; every constructor sets it.
            /// </summary>
            private TaskType taskType; public TaskType TaskProp { get { return taskType; } }

            /// <summary>
            /// Passed to the mass patient queries to decide whether test patients are included.
            /// </summary>
            private bool includeTestPatients; public bool IncludeTestPatients { get { return includeTestPatients; } }
            /// <summary>
            /// Set by the QRDA category 1 worker constructor. patient_calculate_generateQrdaCat1
            /// reads its Value for every file name, so all files of one run carry the same
            /// timestamp.
            /// </summary>
            private DateTime? nowDate; public DateTime? NowDate { get { return nowDate; } set { nowDate = value; } }

            //operators
            private Calculator_Task calcPatientProc; public Calculator_Task CalcPatientProc { get { return calcPatientProc; } set { calcPatientProc = value; } }

            /// <summary>
            /// Set only by the calculation worker constructor; when true, calculate_patient clears
            /// the patient container's data after the calculator runs.
            /// </summary>
            private bool clearData_post_calculatePatient; public bool ClearData_post_calculatePatient { get { return clearData_post_calculatePatient; } }

            //calc
            private bool allPatients; public bool AllPatients { get { return allPatients; } }
            private int? acctid; public int? Acctid { get { return acctid; } set { acctid = value; } }
            /// <summary>
            /// Acctids for QRDA category 1 generation; generateQrdaCat1Ccds stops with an error
            /// when the list is null or empty.
            /// </summary>
            private List<int> acctidList; public List<int> AcctidList { get { return acctidList; } }

            /// <summary>
            /// Patients picked by the caller; calculate uses their acctids only when AllPatients is
            /// false.
            /// </summary>
            private List<Patient> selectedPatAcctidSortedList; public List<Patient> SelectedPatAcctidSortedList { get { return selectedPatAcctidSortedList; } }
            /// <summary>
            /// Selected doctors; calculate and generateQrdaCat1Ccds turn them into a sorted empid
            /// list, and the workers get that list without the 0 marker.
            /// </summary>
            private List<Employee> selectedDocEmpidSortedList; public List<Employee> SelectedDocEmpidSortedList { get { return selectedDocEmpidSortedList; } }
            /// <summary>
            /// Batch size for each mass patient query. calculate also passes maxQueueSize minus
            /// this value to the queues, so 1000 and 100 give 900.
            /// </summary>
            private int numberOfPatientsToPullAtATime; public int NumberOfPatientsToPullAtATime { get { return numberOfPatientsToPullAtATime; } }

            //CalculatePatient
            private List<int> docEmpidSortedList; public List<int> DocEmpidSortedList { get { return docEmpidSortedList; } set { docEmpidSortedList = value; } }
            /// <summary>
            /// When true, calculate and generateQrdaCat1Ccds add empid 0 to the doctor list used
            /// for their patient queries; the flag itself also goes to each patient container.
            /// </summary>
            private bool includeRecsWhereDocNotSet; public bool IncludeRecsWhereDocNotSet { get { return includeRecsWhereDocNotSet; } }
            private bool andIgnoreDocSetForPat; public bool AndIgnoreDocSetForPat { get { return andIgnoreDocSetForPat; } }
            private bool includeMedicalRecordsWithIgnoreMu; public bool IncludeMedicalRecordsWithIgnoreMu { get { return includeMedicalRecordsWithIgnoreMu; } }

            /// <summary>
            /// Standards the workers calculate against; calculate_patient clones it per TaskData
            /// instead of using it directly.
            /// </summary>
            private CqmStandardCollection cqmStandColl; public CqmStandardCollection CqmStandColl { get { return cqmStandColl; } set { cqmStandColl = value; } }
            /// <summary>
            /// Created by calculate_patient for the first patient this data serves, then reset with
            /// resetResults before each later patient instead of being cloned again.
            /// </summary>
            public CqmStandardCollection cqmStandColl_templateClone;

            //calculation tools
            private ClinicalQualityMeasureSpecCollection measureSettingsColl; public ClinicalQualityMeasureSpecCollection MeasureSettingsColl { get { return measureSettingsColl; } }
            /// <summary>
            /// Same create-once, reset-afterwards handling as cqmStandColl_templateClone, applied
            /// to the measure settings.
            /// </summary>
            public ClinicalQualityMeasureSpecCollection measureSettingsColl_templateClone;
            /// <summary>
            /// The app data container the workers read: calculate and generateQrdaCat1Ccds pass the
            /// container returned by clone(true) right after refreshAll.
            /// </summary>
            private AppDataContainer_ValvaRel appDataCont; public AppDataContainer_ValvaRel AppDataCont { get { return appDataCont; } set { appDataCont = value; } }

            /// <summary>
            /// Its start and end dates bound every mass query and patient container; calculate,
            /// calculate_patients and generateQrdaCat1Ccds refuse to run without it.
            /// </summary>
            private ReportingPeriod reportingPeriod; public ReportingPeriod ReportingPeriodProp { get { return reportingPeriod; } }

            private MassPatientDataQuery.Output massPatDataQuery_output; public MassPatientDataQuery.Output MassPatDataQuery_output { get { return massPatDataQuery_output; } set { massPatDataQuery_output = value; } }

            //QRDA Generate        
            private RennoZa.File outputDirectory; public RennoZa.File OutputDirectory { get { return outputDirectory; } }

            /// <summary>
            /// Called by completed with this data when it is set.
            /// </summary>
            private TaskComplete taskComplete; public TaskComplete TaskCompleteProp { get { return taskComplete; } set { taskComplete = value; } }
            /// <summary>
            /// Selects MeaningfulUse or MIPS standards in calculate and generateQrdaCat1Ccds, where
            /// any other value throws; the QRDA category 1 worker also picks its document wrapper
            /// by it.
            /// </summary>
            private EnumTypes_CQM.CqmStandard cqmStandard; public EnumTypes_CQM.CqmStandard CqmStandard { get { return cqmStandard; } }
            private CqmVersion cqmVersion; public CqmVersion CqmVersion { get { return cqmVersion; } }

            /// <summary>
            /// Passed unchanged to the QRDA category 3 document wrapper, as are Tin,
            /// MipsSubmissionType, DemogStatTypeList and MainDocEmp.
            /// </summary>
            private String npi; public String Npi { get { return npi; } }
            private String tin; public String Tin { get { return tin; } }

            /// <summary>
            /// Null for non-MIPS runs; generateQrdaCat3Ccd then records SubmissionType.None for
            /// analytics.
            /// </summary>
            private ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType; public ClinicalQualityMeasureMips.SubmissionType? MipsSubmissionType { get { return mipsSubmissionType; } }
            private List<StatsType> demogStatTypeList; public List<StatsType> DemogStatTypeList { get { return demogStatTypeList; } }
            private Employee mainDocEmp; public Employee MainDocEmp { get { return mainDocEmp; } }

            /// <summary>
            /// Set only on the calculation worker data: calculate_patients enqueues each result
            /// into this task with OtherTaskData, which links the calculation queue to the totals
            /// queue.
            /// </summary>
            private Calculator_Task otherTask; public Calculator_Task OtherTask { get { return otherTask; } }
            private TaskData otherTaskData; public TaskData OtherTaskData { get { return otherTaskData; } }

            /// <summary>
            /// The one result object shared by both worker data objects in calculate; it is
            /// assigned to the caller's data once the run finishes.
            /// </summary>
            private CalculationResult calcResult; public CalculationResult CalcResult { get { return calcResult; } set { calcResult = value; } }

            /// <summary>
            /// Filled by calculate with the name-sorted display table; null when that step never
            /// ran or the run was cancelled earlier.
            /// </summary>
            private DataTable patientResultDT; public DataTable PatientResultDT { get { return patientResultDT; } set { patientResultDT = value; } }

            private bool progTrack_totalActionsSet; public bool ProgTrack_totalActionsSet { get { return progTrack_totalActionsSet; } set { progTrack_totalActionsSet = value; } }
            
            public List<PatientResult> patientResultCalcTimeSortedList;

            /// <summary>
            /// Caller-side data for a calculation run: patient selection, doctor filter, standard,
            /// version, MIPS type, measure settings and reporting period.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction,
                            NORMETOTaskData.TaskCompleted taskCompleted,
                            TaskType taskType,
                            bool includeTestPatients,
                            bool allPatients,
                            List<Patient> selectedPatAcctidSortedList,
                            List<Employee> selectedDocEmpidSortedList,

                            int numberOfPatientsToPullAtATime,
                            bool includeRecsWhereDocNotSet,
                            bool andIgnoreDocSetForPat,
                            bool includeMedicalRecordsWithIgnoreMu,
                            EnumTypes_CQM.CqmStandard cqmStandard,
                            CqmVersion cqmVersion,

                            ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType,
                          
                            ClinicalQualityMeasureSpecCollection measureSettingsColl,
                            ReportingPeriod reportingPeriod,                          
                            bool async,
                            List<object> ctrlList,
                            TaskComplete taskComplete)
                           : base(taskAction, taskCompleted, null, false, async, false, ctrlList)
            {
                this.taskType = taskType;
                this.includeTestPatients = includeTestPatients;
                this.allPatients = allPatients;
                this.selectedPatAcctidSortedList = selectedPatAcctidSortedList;
                this.selectedDocEmpidSortedList = selectedDocEmpidSortedList;

                this.numberOfPatientsToPullAtATime = numberOfPatientsToPullAtATime;
                this.includeRecsWhereDocNotSet = includeRecsWhereDocNotSet;
                this.andIgnoreDocSetForPat = andIgnoreDocSetForPat;
                this.includeMedicalRecordsWithIgnoreMu = includeMedicalRecordsWithIgnoreMu;
                this.cqmStandard = cqmStandard;
                this.cqmVersion = cqmVersion;

                this.mipsSubmissionType = mipsSubmissionType;
                this.measureSettingsColl = measureSettingsColl;
                this.reportingPeriod = reportingPeriod;
                this.async = async;
                this.taskComplete = taskComplete;
            }

            /// <summary>
            /// Data for the calculation worker. clearData is stored as
            /// ClearData_post_calculatePatient, and otherTask with otherTaskData name the totals
            /// queue that receives each result.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction_QueueBased taskAction_QueueBased,
                            TaskType taskType,

                            CalculationResult calcResult,
                            ReportingPeriod reportingPeriod,
                            AppDataContainer_ValvaRel appDataCont,
                            CqmStandardCollection cqmStandColl,
                            ClinicalQualityMeasureSpecCollection measureSettingsColl,
                            List<int> docEmpidSortedList,
                            bool includeRecsWhereDocNotSet,
                            bool andIgnoreDocSetForPat,
                            bool includeMedicalRecordsWithIgnoreMu,
                            bool clearData,
                            Calculator_Task otherTask, 
                            TaskData otherTaskData,
                            bool async
            )
                               : base(taskAction_QueueBased, null, false, async, false, null)
            {
                this.taskType = taskType;
                this.calcResult = calcResult;
                this.reportingPeriod = reportingPeriod;
                this.appDataCont = appDataCont;
                this.cqmStandColl = cqmStandColl;
                this.measureSettingsColl = measureSettingsColl;
                this.docEmpidSortedList = docEmpidSortedList;
                this.includeRecsWhereDocNotSet = includeRecsWhereDocNotSet;
                this.andIgnoreDocSetForPat = andIgnoreDocSetForPat;
                this.includeMedicalRecordsWithIgnoreMu = includeMedicalRecordsWithIgnoreMu;
                this.clearData_post_calculatePatient = clearData;
                this.otherTask = otherTask;
                this.otherTaskData = otherTaskData;
                this.async = async;
            }

            /// <summary>
            /// Data for the totals worker, which needs only the shared CalculationResult.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction_QueueBased taskAction_QueueBased,
                            TaskType taskType,
                            CalculationResult calcResult,
                            bool async)
                               : base(taskAction_QueueBased, null, false, async, false, null)
            {
                this.taskType = taskType;
                this.calcResult = calcResult;
                this.async = async;
            }

            /// <summary>
            /// Caller-side data for a QRDA category 3 file built from a finished CalculationResult.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction,
                            NORMETOTaskData.TaskCompleted taskCompleted,
                            TaskType taskType,
                            EnumTypes_CQM.CqmStandard cqmStandard,
                            CqmVersion cqmVersion,
                            String npi,
                            String tin,
                            ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType,
                            List<StatsType> demogStatTypeList,
                            Employee mainDocEmp,
                            CalculationResult calcResult,
                            RennoZa.File outputDirectory,
                            bool async,
                            List<object> ctrlList,
                            TaskComplete taskComplete
                )
                               : base(taskAction, taskCompleted, null, false, async, false, ctrlList)
            {
                this.taskType = taskType;
                this.cqmStandard = cqmStandard;
                this.cqmVersion = cqmVersion;

                this.npi = npi;
                this.tin = tin;
                this.mipsSubmissionType = mipsSubmissionType;
                this.demogStatTypeList = demogStatTypeList;
                this.mainDocEmp = mainDocEmp;
                this.calcResult = calcResult;

                this.outputDirectory = outputDirectory;
                this.async = async;
                this.taskComplete = taskComplete;
            }

            /// <summary>
            /// Caller-side data for QRDA category 1 generation over an explicit acctid list, with
            /// its batch size and output directory.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction taskAction,
                            NORMETOTaskData.TaskCompleted taskCompleted,
                            TaskType taskType,
                            bool includeTestPatients,
                            EnumTypes_CQM.CqmStandard cqmStandard,
                            CqmVersion cqmVersion,
                            ClinicalQualityMeasureSpecCollection measureSettingsColl,
                            ReportingPeriod reportingPeriod,
                            String npi,
                            String tin,
                            ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType,
                            Employee mainDocEmp,
                            List<int> acctidList,
                            int numberOfPatientsToPullAtATime,
                            RennoZa.File outputDirectory,
                            bool async,
                            List<object> ctrlList,
                            TaskComplete taskComplete
                )
                               : base(taskAction, taskCompleted, null, false, async, false, ctrlList)
            {
                this.taskType = taskType;
                this.includeTestPatients = includeTestPatients;
                this.cqmStandard = cqmStandard;
                this.cqmVersion = cqmVersion;
                this.measureSettingsColl = measureSettingsColl;
                this.reportingPeriod = reportingPeriod;

                this.npi = npi;
                this.tin = tin;
                this.mipsSubmissionType = mipsSubmissionType;
                this.mainDocEmp = mainDocEmp;
                this.acctidList = acctidList;
                this.numberOfPatientsToPullAtATime = numberOfPatientsToPullAtATime;

                this.outputDirectory = outputDirectory;
                this.async = async;
                this.taskComplete = taskComplete;
            }

            /// <summary>
            /// Data for the QRDA category 1 worker; nowDate is stored so that every file of the run
            /// shares one timestamp.
            /// </summary>
            public TaskData(NORMETOTaskData.TaskAction_QueueBased taskAction_QueueBased,
                            TaskType task,
                            EnumTypes_CQM.CqmStandard cqmStandard,
                            CqmVersion cqmVersion,
                            ReportingPeriod reportingPeriod,
                            AppDataContainer_ValvaRel appDataCont,
                            CqmStandardCollection cqmStandColl,
                            ClinicalQualityMeasureSpecCollection measureSettingsColl,
                            List<int> docEmpidSortedList,
                            bool includeRecsWhereDocNotSet,
                            bool andIgnoreDocSetForPat,
                            bool includeMedicalRecordsWithIgnoreMu,
                            DateTime nowDate,
                            RennoZa.File outputDirectory,
                            bool async)
                               : base(taskAction_QueueBased, null, false, async, false, null)
            {
                this.taskType = task;

                this.cqmStandard = cqmStandard;
                this.cqmVersion = cqmVersion;

                this.reportingPeriod = reportingPeriod;
                this.appDataCont = appDataCont;
                this.cqmStandColl = cqmStandColl;
                this.measureSettingsColl = measureSettingsColl;
                this.docEmpidSortedList = docEmpidSortedList;
                this.includeRecsWhereDocNotSet = includeRecsWhereDocNotSet;
                this.andIgnoreDocSetForPat = andIgnoreDocSetForPat;
                this.includeMedicalRecordsWithIgnoreMu = includeMedicalRecordsWithIgnoreMu;
                this.nowDate = nowDate;
                this.outputDirectory = outputDirectory;
                this.async = async;
            }

            /// <summary>
            /// MemberwiseClone copies fields shallowly, so a clone shares the lists, collections,
            /// calculation result and template clones with the original.
            /// </summary>
            public override NORMETOTaskData clone_derived()
            {
                TaskData data = (TaskData)MemberwiseClone();
                return data;
            }
        }
    }
}
