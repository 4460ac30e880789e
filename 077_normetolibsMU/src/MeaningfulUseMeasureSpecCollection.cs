/*
 * Keeps a process-wide cache of measure-spec collections, one per distinct set of incentive
 * programs, and fills each new collection with the measure specs those programs call for.
 * getMeasureSpecColl finds or creates the collection under a static lock. For a newly created
 * collection only, it then calls init, which builds a TaskData pointing back at the collection and
 * runs it through a Task whose static init method inserts the specs into the sorted list. evaluate
 * later walks that list and has each spec evaluate the patients. Of the construction paths, only
 * getMeasureSpecColl triggers init.
 */
using normeto.opti.utilities;
using DorsaNex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace normeto.libs.MU
{
    using normeto.libs.MU.Entity;
    [Serializable]
    public class MeaningfulUseMeasureSpecCollection
    {
        /// <summary>
        /// Cache shared by all callers, read and written only inside the lock on
        /// standMeasSpecCollListLockObj. It starts null and is passed by ref to ValneVo.Add, so
        /// that helper may replace the reference.
        /// </summary>
        private static List<MeaningfulUseMeasureSpecCollection> incentiveProgramMeasSpecCollList;

        protected bool willInit;

        /// <summary>
        /// The program set this collection serves. It is the cache key in getMeasureSpecColl,
        /// chooses which specs Task.init inserts, and is forwarded to every spec's evaluate.
        /// </summary>
        public List<EnumTypes.IncentiveProgram> incentiveProgramList;
        /// <summary>
        /// Specs kept in MeaningfulUseMeasureSpec.CompareMeasure order by Task.init; evaluate
        /// throws if this fails NotNullOrEmpty.
        /// </summary>
        public List<MeaningfulUseMeasureSpec> list;

        /// <summary>
        /// The task and taskData fields are runtime state excluded from serialization; init assigns
        /// both while holding lockObj.
        /// </summary>
        [NonSerialized]
        private Task task;

        [NonSerialized]
        private Task.TaskData taskData;

        /// <summary>
        /// Returns the cached collection for the given program set, creating and initializing one
        /// when none matches. The async flag is only used for a new collection, where it goes to
        /// init; a cached collection is returned as it is.
        /// </summary>
        public static MeaningfulUseMeasureSpecCollection getMeasureSpecColl(bool async, List<EnumTypes.IncentiveProgram> incentiveProgramList)
        {
            // Input that fails NotNullOrEmpty is rejected before the lock is taken, so it never
            // reaches the cache.
            if (!incentiveProgramList.NotNullOrEmpty()) throw new Exception();

            MeaningfulUseMeasureSpecCollection theMeasSpecColl = null;

            // Local flag, separate from the instance field of the same name; it records whether
            // this call created the entry, so init runs once per cached collection.
            bool willInit = false;

            lock (MeaningfulUseMeasureSpecCollection.standMeasSpecCollListLockObj)
            {
                // A missing or empty cache means the first request always creates a new entry.
                if (!MeaningfulUseMeasureSpecCollection.incentiveProgramMeasSpecCollList.NotNullOrEmpty())
                {
                    theMeasSpecColl = new MeaningfulUseMeasureSpecCollection(incentiveProgramList, true);

                    ValneVo.Add(ref MeaningfulUseMeasureSpecCollection.incentiveProgramMeasSpecCollList, theMeasSpecColl);

                    willInit = true;
                }
                else
                {
                    MeaningfulUseMeasureSpecCollection matchingMeasSpecColl = null;

                    foreach (MeaningfulUseMeasureSpecCollection thisMeasSpecColl in MeaningfulUseMeasureSpecCollection.incentiveProgramMeasSpecCollList)
                    {
                        // Every cached entry must have a program list; one that fails the check
                        // aborts the whole lookup with an exception.
                        if (!thisMeasSpecColl.incentiveProgramList.NotNullOrEmpty()) throw new Exception();

                        // Matching ignores order: the counts must be equal and each requested
                        // program must appear in the cached list. For example, [Stage3, ACI]
                        // matches a cached [ACI, Stage3] but not [ACI, Stage3, Stage2_Modified].
                        if (!thisMeasSpecColl.incentiveProgramList.getCount().Equals(incentiveProgramList.getCount()))
                            continue;

                        bool looksSame = true;
                        foreach (EnumTypes.IncentiveProgram incentiveProgram in incentiveProgramList)
                        {
                            if (!thisMeasSpecColl.incentiveProgramList.Contains(incentiveProgram))
                            {
                                looksSame = false;
                                break;
                            }
                        }

                        if (looksSame)
                        {
                            matchingMeasSpecColl = thisMeasSpecColl;
                            break;
                        }
                    }

                    if (matchingMeasSpecColl != null)
                        theMeasSpecColl = matchingMeasSpecColl;
                    else
                    {
                        // With no match, the new entry is added to the cache while the lock is
                        // still held, so a later caller with the same programs finds this
                        // instance.
                        theMeasSpecColl = new MeaningfulUseMeasureSpecCollection(incentiveProgramList, true);
                        ValneVo.Add(ref MeaningfulUseMeasureSpecCollection.incentiveProgramMeasSpecCollList, theMeasSpecColl);

                        willInit = true;
                    }
                }
            }

            // init runs after the static lock is released. A caller that finds this entry in the
            // meantime receives the same instance.
            if (willInit)
                theMeasSpecColl.init(async);

            return theMeasSpecColl;
        }

        [NonSerialized]
        protected readonly Object lockObj = new Object();

        /// <summary>
        /// Leaves both lists null; a collection built this way has no programs or specs until they
        /// are assigned.
        /// </summary>
        public MeaningfulUseMeasureSpecCollection()
        {
        }

        public MeaningfulUseMeasureSpecCollection(List<EnumTypes.IncentiveProgram> incentiveProgramList, bool willInit)
            : this()
        {
            // Only the program list is stored; list stays null for Task.init to fill.
            this.incentiveProgramList = incentiveProgramList;
        }

        /// <summary>
        /// Builds a collection from a ready spec list without going through the cache or init.
        /// </summary>
        public MeaningfulUseMeasureSpecCollection(List<EnumTypes.IncentiveProgram> incentiveProgramList, List<MeaningfulUseMeasureSpec> list)
            : this()
        {
            this.incentiveProgramList = incentiveProgramList;
            this.list = list;
        }

        /// <summary>
        /// Runs each spec against the patient data, passing along this collection's programs, the
        /// reporting period, the cancellation wrapper and the error tracker. Specs run in list
        /// order, which is CompareMeasure order.
        /// </summary>
        public void evaluate<TPatientDataContainer>(ReportingPeriod reportingPeriod, EntityCollection entityColl, PatientDataContainerCollection<TPatientDataContainer> patDataContColl, List<int> patientIdList,
                                                ThreadWrapper bwWrap, NORMETOErrorTracker errorTracker)
                                                where TPatientDataContainer : PatientDataContainer, new()
        {
            if (!this.list.NotNullOrEmpty()) throw new Exception();

            foreach (MeaningfulUseMeasureSpec measureSpec in this.list)
            {
                // Cancellation is checked before each spec. Once cancelled, the remaining specs
                // are skipped and the method returns normally without an error.
                if (ThreadWrapper.cancelled(bwWrap)) return;

                measureSpec.evaluate<TPatientDataContainer>(entityColl, patientIdList, patDataContColl, this.incentiveProgramList, reportingPeriod, bwWrap, errorTracker);
            }

            return;
        }

        /// <summary>
        /// Creates the Task on first use and a fresh TaskData on every call, both under lockObj.
        /// The TaskData names Task.init as the action, passes no completion callback and targets
        /// this collection; async is handed through to runTask.
        /// </summary>
        private void init(bool async)
        {
            lock (this.lockObj)
            {
                if (this.task == null)
                    this.task = new Task();

                this.taskData = new Task.TaskData(new NORMETOTaskData.TaskAction(Task.init), null, async, Task.TaskType.Init, this);

                this.task.runTask(this.taskData);
            }
        }

        private static readonly Object standMeasSpecCollListLockObj = new Object();

        /// <summary>
        /// Task subtype whose static init is the action run for a collection; the collection
        /// reaches it inside TaskData.
        /// </summary>
        public class Task : NORMETOTask
        {
            /// <summary>
            /// Fills MeasSettColl.list according to which programs are present. Each block tests
            /// for one program and inserts its specs with the CompareMeasure comparer, so the list
            /// stays sorted in whatever order the blocks run. With several programs in the set,
            /// InsertIntoSortedList is called again for specs the blocks share.
            /// </summary>
            public static void init(NORMETOTaskData data)
            {
                // Null, or data of any other TaskData type, throws before the list is touched.
                if (data == null || !(data is Task.TaskData)) throw new Exception();
                Task.TaskData taskData = (Task.TaskData)data;

                // The collection and its program list are checked again here, because this method
                // receives only the TaskData.
                if (taskData.MeasSettColl == null || !taskData.MeasSettColl.incentiveProgramList.NotNullOrEmpty()) throw new Exception();

                // Stage2_Modified inserts ten specs, including the three CPOE specs.
                if (taskData.MeasSettColl.incentiveProgramList.Where(i => i.Equals(EnumTypes.IncentiveProgram.Stage2_Modified)).Any())
                {
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ePrescribing.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientElectronicAccess2a.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientEducation.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ViewDownloadTransmit4a.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_SecureMessaging.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_TransitionsOfCare.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ReceiveAndIncorporate.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_CPOE_Medications.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_CPOE_Laboratory.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_CPOE_DiagnosticImaging.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                }

                // Stage3 inserts the ten Stage2_Modified specs plus patient-generated health data,
                // medication and clinical information reconciliation, and receive-and-reconcile,
                // thirteen in all.
                if (taskData.MeasSettColl.incentiveProgramList.Where(i => i.Equals(EnumTypes.IncentiveProgram.Stage3)).Any())
                {
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ePrescribing.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientElectronicAccess2a.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientEducation.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ViewDownloadTransmit4a.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_SecureMessaging.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientGeneratedHealthData.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_TransitionsOfCare.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ReceiveAndIncorporate.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_MedicationClinicalInformationReconciliation.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_CPOE_Medications.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_CPOE_Laboratory.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_CPOE_DiagnosticImaging.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ReceiveAndReconcile.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                }

                // ACI_Transition inserts seven specs: the Stage2_Modified set without the three
                // CPOE specs.
                if (taskData.MeasSettColl.incentiveProgramList.Where(i => i.Equals(EnumTypes.IncentiveProgram.ACI_Transition)).Any())
                {
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ePrescribing.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientElectronicAccess2a.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientEducation.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ViewDownloadTransmit4a.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_SecureMessaging.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_TransitionsOfCare.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ReceiveAndIncorporate.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                }

                // ACI inserts ten specs: the Stage3 set without the CPOE specs. The else belongs
                // only to this test, so a program list without ACI throws here after the earlier
                // blocks have already inserted, and Success and Complete are left unset.
                if (taskData.MeasSettColl.incentiveProgramList.Where(i => i.Equals(EnumTypes.IncentiveProgram.ACI)).Any())
                {
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ePrescribing.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientElectronicAccess2a.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientEducation.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ViewDownloadTransmit4a.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_SecureMessaging.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_PatientGeneratedHealthData.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_TransitionsOfCare.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ReceiveAndIncorporate.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_MedicationClinicalInformationReconciliation.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                    ValneVo.InsertIntoSortedList(ref taskData.MeasSettColl.list, MeaningfulUseMeasureSpec_ReceiveAndReconcile.getMeasureSpec(), MeaningfulUseMeasureSpec.CompareMeasure());
                }
                else
                    throw new Exception();

                // Both flags are reached only when every step above ran without throwing.
                taskData.Success = true;
                taskData.Complete = true;
            }

            /// <summary>
            /// Init is the only task type; TaskData exposes it through TaskProp.
            /// </summary>
            public enum TaskType
            {
                Init,
            }

            /// <summary>
            /// Carries the collection to fill and the task type to Task.init. Both are fixed at
            /// construction, while Complete is set by Task.init.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                private TaskType task;
                private MeaningfulUseMeasureSpecCollection coll;
                private bool complete;

                public TaskType TaskProp
                {
                    get { return this.task; }
                }

                public MeaningfulUseMeasureSpecCollection MeasSettColl
                {
                    get { return this.coll; }
                }

                public bool Complete
                {
                    get { return this.complete; }
                    set { this.complete = value; }
                }

                /// <summary>
                /// The action and completion callback go to the base constructor with fixed values
                /// for the other arguments; async is then written to the inherited async field.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task, MeaningfulUseMeasureSpecCollection coll)
                    : base(taskAction, taskCompleted, null, false, false, false, null, false)
                {
                    this.async = async;

                    this.task = task;
                    this.coll = coll;
                }
            }
        }
    }
}
