/*
 * Builds and caches lists of clinical quality measure specifications, one list for each
 * combination of measure version and set of standards. getMeasureSpecColl searches the static
 * cache for a matching collection under a static lock, or creates and registers a new one. Outside
 * that lock it starts population on a NORMETOTask when this caller created the collection, then
 * waits on the task's countdown. Task.init picks which spec factories to call from the version and
 * the standards, inserts each result in sorted order and advances the collection's shared lastId
 * counter. The instance methods then clone, print, reset, clear or shrink the populated list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.libs.CQM;

using normeto.opti.utilities;
using Itenso.TimePeriod;


namespace normeto.libs.CQM
{
    /// <summary>
    /// Holds one list of measure specs with the version and standards it was built for, plus the
    /// lock, flag, countdown and counter used while it is filled asynchronously.
    /// </summary>
    [Serializable]
    public class ClinicalQualityMeasureSpecCollection
    {
        #region Methods: Static.
        /// <summary>
        /// Guards every read and write of the static cache list below. It is held only for the
        /// search and registration, never while a collection is being populated.
        /// </summary>
        private static readonly object standMeasSpecCollListLockObj = new object();
        /// <summary>
        /// Static cache of collections already requested. It starts null and no code here removes
        /// entries, so matching requests keep returning the same shared instance.
        /// </summary>
        private static List<ClinicalQualityMeasureSpecCollection> standMeasSpecCollList;
        /// <summary>
        /// Returns the cached collection whose version equals version and whose standards match
        /// standList, creating and populating one when none matches. For example, a first call with
        /// v2018 and [MeaningfulUse, MIPS] creates, registers and fills a collection. A later call
        /// with v2018 and [MIPS, MeaningfulUse] returns that same object, because order is not
        /// compared.
        /// </summary>
        public static ClinicalQualityMeasureSpecCollection getMeasureSpecColl(EnumTypes_CQM.CqmVersion version, List<EnumTypes_CQM.CqmStandard> standList)
        {
            // A null or empty standards list is rejected before the cache is touched, so no entry
            // keyed on an empty list is created here.
            if (ValneVo.NotNullOrEmpty<EnumTypes_CQM.CqmStandard>(standList) == false) { throw new Exception("standList is null or empty."); }

            ClinicalQualityMeasureSpecCollection measSpecColl = null;
            // True only when this call created the collection. It decides below whether this
            // caller starts the population task or only waits.
            Boolean inited = false;

            lock (standMeasSpecCollListLockObj)
            {
                // The cache is still null or empty, so nothing can match and the first collection
                // is created and registered directly.
                if (ValneVo.NotNullOrEmpty<ClinicalQualityMeasureSpecCollection>(standMeasSpecCollList) == false)
                {
                    // willInit is passed as true. The spec list stays null until initAsync runs
                    // Task.init.
                    measSpecColl = new ClinicalQualityMeasureSpecCollection(version, standList, true);
                    // Passed by ref so the helper can assign the static field itself.
                    ValneVo.Add<ClinicalQualityMeasureSpecCollection>(ref standMeasSpecCollList, measSpecColl);
                    inited = true;
                }
                else
                {
                    ClinicalQualityMeasureSpecCollection foundMeasSettColl = null;
                    foreach (ClinicalQualityMeasureSpecCollection standMeasSettColl in standMeasSpecCollList)
                    {
                        // Every cached entry must still have a non-empty standardList. An entry
                        // cleared by clearData_postCalculate or
                        // clearData_postCalculateMeasureResultTotals makes any lookup that reaches
                        // it throw here.
                        if (ValneVo.NotNullOrEmpty<EnumTypes_CQM.CqmStandard>(standMeasSettColl.standardList) == false) { throw new Exception("standMeasSettColl.standardList is null or empty."); }

                        // A candidate must have the same version and the same number of standards;
                        // the order of the standards is not compared.
                        if (standMeasSettColl.version.Equals(version) &&
                            ValneVo.getCount<EnumTypes_CQM.CqmStandard>(standMeasSettColl.standardList).Equals(ValneVo.getCount<EnumTypes_CQM.CqmStandard>(standList)))
                        {
                            Boolean found = true;

                            // Each requested standard must appear in the candidate's list.
                            // Together with equal counts, this treats the two lists as the same
                            // set when neither holds duplicates.
                            foreach (EnumTypes_CQM.CqmStandard stand in standList)
                            {
                                if (ValneVo.Contains<EnumTypes_CQM.CqmStandard>(standMeasSettColl.standardList, stand) == false)
                                {
                                    found = false;
                                    // One missing standard is enough to reject this candidate.
                                    break;
                                }
                            }

                            if (found)
                            {
                                foundMeasSettColl = standMeasSettColl;
                                // The first match wins and later entries are not examined.
                                break;
                            }
                        }
                    }

                    // Reuse path: this caller does not start a task and only waits on whatever
                    // countdown the creator has stored.
                    if (foundMeasSettColl != null)
                    {
                        measSpecColl = foundMeasSettColl;
                    }
                    else
                    {
                        // No match, so a new collection is built and registered while the lock is
                        // still held. A concurrent caller with the same key then finds this
                        // instance instead of building a second one.
                        measSpecColl = new ClinicalQualityMeasureSpecCollection(version, standList, true);
                        ValneVo.Add<ClinicalQualityMeasureSpecCollection>(ref standMeasSpecCollList, measSpecColl);
                        inited = true;
                    }
                }
            }

            // Runs after the static lock is released, so waiting for one collection's population
            // does not block lookups for other keys. Only the creating caller passes true and
            // starts the task.
            measSpecColl.initAndOrWaitForInit(inited);

            return measSpecColl;
        }
        #endregion


        #region Methods: Instance.

        #region Interface.
        /// <summary>
        /// Exposes the per-instance lock that also guards initStarted and initCompleteCountdown.
        /// </summary>
        public Object LockObj { get { return this.lockObj; } }
        /// <summary>
        /// Marked NonSerialized, so it is not carried through serialization.
        /// </summary>
        [NonSerialized] private readonly Object lockObj = new Object();
        
        /// <summary>
        /// Specs kept in the order given by InsertIntoSortedList with
        /// CompareMeasureTypeAndMeasureAndVersion. It stays null until Task.init or TemplateClone
        /// adds the first spec.
        /// </summary>
        public List<ClinicalQualityMeasureSpec> list;
        public EnumTypes_CQM.CqmVersion version;
        /// <summary>
        /// Stored by reference from the constructor, so it is the caller's own list object and
        /// later changes to it also change cache matching. Both clearData methods set it to null.
        /// </summary>
        public List<EnumTypes_CQM.CqmStandard> standardList;
        /// <summary>
        /// Set from the constructor argument; getMeasureSpecColl always passes true.
        /// </summary>
        protected Boolean willInit;
        
        /// <summary>
        /// Set once, under lockObj, by the first initAsync call. Any later call on the same
        /// instance then does nothing.
        /// </summary>
        [NonSerialized] private Boolean initStarted;
        /// <summary>
        /// Countdown taken from the population task. waitForInit waits on it and then disposes it.
        /// </summary>
        [NonSerialized] private CountDown_ThreadSafe initCompleteCountdown;
        /// <summary>
        /// Running counter passed by ref to each getMeasureSpec factory in Task.init and to each
        /// spec's TemplateClone. This lets those calls read and advance one value across the whole
        /// collection.
        /// </summary>
        [NonSerialized] public long lastId;

        /// <summary>
        /// Leaves version at its default and every list null. TemplateClone starts from this
        /// constructor.
        /// </summary>
        public ClinicalQualityMeasureSpecCollection()
        {

        }
        /// <summary>
        /// Does not start population; getMeasureSpecColl does that through initAndOrWaitForInit.
        /// </summary>
        public ClinicalQualityMeasureSpecCollection(EnumTypes_CQM.CqmVersion version, List<EnumTypes_CQM.CqmStandard> standardList, Boolean willInit) : this()
        {
            this.version = version;
            this.standardList = standardList;
            this.willInit = willInit;
        }
        /// <summary>
        /// Wraps an existing spec list as it is. Version and standardList keep their defaults and
        /// no population task is involved.
        /// </summary>
        public ClinicalQualityMeasureSpecCollection(List<ClinicalQualityMeasureSpec> list) : this()
        {
            this.list = list;
        }
        #endregion


        #region Interface: Print.
        /// <summary>
        /// Builds a multi-line dump: the type name, the version's enum description, each standard
        /// with its index, then each spec with its index, printed by the spec itself.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.GetType().ToString()).Append(Environment.NewLine);
            sb.Append("\t").Append(", v: " + MeldeVo.GetEnumDescription((Enum)this.version)).Append(Environment.NewLine);
            sb.Append("\t").Append(", standLst: ").Append(Environment.NewLine);
            if (ValneVo.NotNullOrEmpty<EnumTypes_CQM.CqmStandard>(this.standardList))
            {
                for (Int32 i = 0; i < this.standardList.Count; i++)
                {
                    EnumTypes_CQM.CqmStandard s = this.standardList[i];
                    // Each standard is printed as its index on one line and its enum description
                    // on the next.
                    sb.Append("\t\t").Append("[").Append(i).Append("]: ").Append(Environment.NewLine).Append(MeldeVo.GetEnumDescription((Enum)s)).Append(Environment.NewLine);
                }
            }
            else { sb.Append("\t\t").Append("Empty").Append(Environment.NewLine); }
            sb.Append("\t").Append(", list: ").Append(Environment.NewLine);
            // A null list and an empty list both print "Empty" instead of spec entries.
            if (ValneVo.NotNullOrEmpty<ClinicalQualityMeasureSpec>(this.list))
            {
                for (Int32 i = 0; i < this.list.Count; i++)
                {
                    ClinicalQualityMeasureSpec m = this.list[i];
                    sb.Append("\t\t").Append("[").Append(i).Append("]: ").Append(Environment.NewLine);
                    // The spec writes itself into the same builder, with 3 passed as its level
                    // argument.
                    m.print(sb, 3);
                }
            }
            else { sb.Append("\t\t").Append("Empty").Append(Environment.NewLine); }
            return sb.ToString();
        }
        #endregion


        #region Interface: Template.
        /// <summary>
        /// The clone shares this collection's standardList object and gets a TemplateClone of each
        /// spec. Its version keeps the default value and its lastId stays zero. Each spec clone
        /// call receives this collection's lastId by ref, so cloning advances the source's counter,
        /// not the clone's.
        /// </summary>
        public ClinicalQualityMeasureSpecCollection TemplateClone()
        {
            ClinicalQualityMeasureSpecCollection clone = new ClinicalQualityMeasureSpecCollection();
            clone.standardList = this.standardList;

            // An empty or null source list leaves clone.list null rather than an empty list.
            if (ValneVo.NotNullOrEmpty<ClinicalQualityMeasureSpec>(this.list))
            {
                foreach (ClinicalQualityMeasureSpec it in this.list)
                {
                    // Passing ref this.lastId lets the spec's clone advance this collection's
                    // counter.
                    ClinicalQualityMeasureSpec measSpec = it.TemplateClone(ref this.lastId);

                    ValneVo.Add<ClinicalQualityMeasureSpec>(ref clone.list, measSpec);
                }
            }
           
            return clone;
        }
        #endregion


        #region Interface: Etc.
        /// <summary>
        /// Forwards the post-calculate clear to every spec, then drops standardList.
        /// </summary>
        public virtual void clearData_postCalculate()
        {
            if (ValneVo.NotNullOrEmpty<ClinicalQualityMeasureSpec>(this.list))
            {
                foreach (ClinicalQualityMeasureSpec spec in this.list)
                {
                    spec.clearData_postCalculate();
                }
            }

            // If this instance is still in the static cache, a null standardList makes later
            // getMeasureSpecColl lookups that reach it throw at the per-entry check.
            this.standardList = null;
        }
        /// <summary>
        /// Same shape as clearData_postCalculate, but calls the totals-specific clear on each spec.
        /// It also nulls standardList, with the same effect on cache lookups.
        /// </summary>
        public virtual void clearData_postCalculateMeasureResultTotals()
        {
            if (ValneVo.NotNullOrEmpty<ClinicalQualityMeasureSpec>(this.list))
            {
                foreach (ClinicalQualityMeasureSpec spec in this.list)
                {
                    spec.clearData_postCalculateMeasureResultTotals();
                }
            }

            this.standardList = null;
        }
        /// <summary>
        /// Passes full to every spec unchanged. standardList and the list itself are left in place.
        /// </summary>
        public virtual void resetResults(Boolean full)
        {
            if (ValneVo.NotNullOrEmpty<ClinicalQualityMeasureSpec>(this.list))
            {
                foreach (ClinicalQualityMeasureSpec spec in this.list)
                {
                    spec.resetResults(full);
                }
            }
        }
        /// <summary>
        /// Builds the reduced form from the current spec list and version only; the standards and
        /// lastId are not passed.
        /// </summary>
        public virtual ClinicalQualityMeasureSpecCollection_Small convertToSmall()
        {
            ClinicalQualityMeasureSpecCollection_Small measSettColl_small = new ClinicalQualityMeasureSpecCollection_Small();
            measSettColl_small.set(this.list, this.@version);
            return measSettColl_small;
        }
        #endregion

        #region Methods: Async.
        /// <summary>
        /// On the creator path the task is started first and the wait follows.
        /// </summary>
        private void initAndOrWaitForInit(Boolean shouldInit)
        {
            if (shouldInit) { this.initAsync(); }
            // Runs for every caller, so a caller that found the collection in the cache also waits
            // on the countdown when one has been stored.
            this.waitForInit();
        }
        /// <summary>
        /// Double-checked start. The unlocked read of initStarted skips the lock once population
        /// has begun, and the second read inside the lock lets only one caller create the task.
        /// </summary>
        private void initAsync()
        {
            if (this.initStarted == false)
            {
                lock (this.lockObj)
                {
                    if (this.initStarted == false)
                    {
                        // Set before the task is built, so if anything below throws, the flag
                        // stays set and a later call will not try again.
                        this.initStarted = true;

                        // Action is Task.init, with no completion callback, async set to true,
                        // type Init, and this collection as the target that init fills.
                        Task.TaskData taskData = new Task.TaskData(
                            Task.init,
                            null,
                            true,
                            Task.TaskType.Init,
                            this
                        );
                        // Constructed with willWaitOn set to true; its CountDownProp is read right
                        // after runTask.
                        Task task = new Task(true);
                        task.runTask(taskData);
                        // Assigned while lockObj is still held. waitForInit reads this field under
                        // the same lock, so a waiter that contends for the lock here sees the
                        // countdown once it is set.
                        this.initCompleteCountdown = task.CountDownProp;
                    }
                }
            }
        }
        /// <summary>
        /// Blocks until the population task's countdown completes, then disposes it. It returns at
        /// once when no countdown has been stored.
        /// </summary>
        public void waitForInit()
        {
            CountDown_ThreadSafe countDown = null;

            // Only the field read is locked. The wait happens outside the lock, so initAsync is
            // not shut out while a caller waits.
            lock (this.lockObj)
            {
                countDown = this.initCompleteCountdown;
            }

            // Null when initAsync has not stored a countdown on this instance, for example on a
            // collection built with the list constructor.
            if (countDown != null)
            {
                // Covers the whole Task.init run, so this can take as long as populating every
                // spec.
                countDown.Wait();
                countDown.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// NORMETOTask subclass that carries the static init action and its TaskData type; the base
        /// class runs the action.
        /// </summary>
        public class Task : NORMETOTask
        {
            #region Constructor(s).
            /// <summary>
            /// Passes willWaitOn straight to NORMETOTask.
            /// </summary>
            public Task(Boolean willWaitOn) : base(willWaitOn) { }
            #endregion


            #region Methods: Static. Async.
            /// <summary>
            /// Fills the collection held in TaskData with the spec set chosen by its version and
            /// standards, testing the branches in order. The first six cover v2017 to v2022 when
            /// the list holds both MeaningfulUse and MIPS. The last two need exactly one standard,
            /// MeaningfulUse, with v2016 or v2022. Any other combination throws, for example [MIPS]
            /// alone, [MeaningfulUse] with v2017, or [MeaningfulUse, MIPS] with v2016.
            /// </summary>
            public static void init(NORMETOTaskData data)
            {
                // Rejects a null argument or a NORMETOTaskData of another type before the cast.
                if ((data != null) == false || (data is TaskData) == false) { throw new Exception("data is null or is not TaskData."); }
                TaskData taskData = (TaskData)data;

                // Repeats the non-empty standards check from getMeasureSpecColl for the collection
                // this task fills.
                if (taskData.MeasSettColl == null || ValneVo.NotNullOrEmpty<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList) == false) { throw new Exception("MeasureSettingsCollection is null, or its standardList is null or empty."); }


                // MeaningfulUse and MIPS are tested with Contains only, so extra standards in the
                // list do not stop a match in these six branches.
                if (ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MeaningfulUse) &&
                    ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MIPS) &&
                    taskData.MeasSettColl.version.Equals(EnumTypes_CQM.CqmVersion.v2017))
                {
                    // v2017 with both standards: nine specs. Each factory takes lastId by ref, and
                    // each result is placed by the measure-type, measure and version comparer. The
                    // final order therefore follows that comparer, not the order of these calls.
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_68v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_131v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_142v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_143v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_50v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_167v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_138v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_165v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_122v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                }
                else if (ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MeaningfulUse) &&
                         ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MIPS) &&
                         taskData.MeasSettColl.version.Equals(EnumTypes_CQM.CqmVersion.v2018))
                {
                    // v2018 with both standards: the same nine measures as v2017, each at the next
                    // spec version, for example 68v7 where v2017 has 68v6.
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_68v7.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_131v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_142v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_143v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_50v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_167v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_138v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_165v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_122v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                }
                else if (ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MeaningfulUse) &&
                         ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MIPS) &&
                         taskData.MeasSettColl.version.Equals(EnumTypes_CQM.CqmVersion.v2019))
                {
                    // v2019 with both standards: eight specs. No 167 spec is added here or in any
                    // later MeaningfulUse-and-MIPS set.
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_68v8.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_131v7.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_142v7.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_143v7.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_50v7.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_138v7.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_165v7.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_122v7.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                }else if (ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MeaningfulUse) &&
                         ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MIPS) &&
                         taskData.MeasSettColl.version.Equals(EnumTypes_CQM.CqmVersion.v2020))
                {
                    // v2020 with both standards: the same eight measures as v2019, each one spec
                    // version later.
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_68v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_131v8.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_142v8.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_143v8.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_50v8.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_138v8.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_165v8.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_122v8.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                }
                else if (ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MeaningfulUse) &&
                         ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MIPS) &&
                         taskData.MeasSettColl.version.Equals(EnumTypes_CQM.CqmVersion.v2021))
                {
                    // v2021 with both standards: the largest set, fourteen specs. It holds the
                    // eight from v2020 one version later, plus 69v9, 156v9, 147v10, 22v9, 139v9
                    // and 2v10.
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_68v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_131v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_142v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_143v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_50v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_138v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_165v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_122v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_69v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_156v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_147v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_22v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_139v9.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_2v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                }
                else if (ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MeaningfulUse) &&
                         ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MIPS) &&
                         taskData.MeasSettColl.version.Equals(EnumTypes_CQM.CqmVersion.v2022))
                {
                    // v2022 with both standards: eight specs. It keeps 69 but has no 122, 156,
                    // 147, 22, 139 or 2 spec. It is tested before the MeaningfulUse-only v2022
                    // branch, but the count check there keeps the two from overlapping.
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_68v11.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_131v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_142v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_143v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_50v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_138v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_165v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_69v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                }
                else if (ValneVo.getCount<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList).Equals(1) &&
                         ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MeaningfulUse) &&
                         taskData.MeasSettColl.version.Equals(EnumTypes_CQM.CqmVersion.v2016))
                {
                    // Exactly [MeaningfulUse] with v2016: ten specs. Eight use the same spec
                    // classes as the v2017 set, without 122v5, and 69v5 and 155v5 are added.
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_68v6.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_165v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_138v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_69v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_155v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_50v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_131v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_143v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_167v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_142v5.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                }
                else if (ValneVo.getCount<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList).Equals(1) &&
                         ValneVo.Contains<EnumTypes_CQM.CqmStandard>(taskData.MeasSettColl.standardList, EnumTypes_CQM.CqmStandard.MeaningfulUse) &&
                         taskData.MeasSettColl.version.Equals(EnumTypes_CQM.CqmVersion.v2022))
                {
                    // Exactly [MeaningfulUse] with v2022: nine specs. These are the
                    // MeaningfulUse-and-MIPS v2022 set plus 155v10.
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_68v11.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_165v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_138v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_69v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_155v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_50v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_131v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_143v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                    ValneVo.InsertIntoSortedList<ClinicalQualityMeasureSpec>(ref taskData.MeasSettColl.list, ClinicalQualityMeasureSpec_142v10.getMeasureSpec(ref taskData.MeasSettColl.lastId), ClinicalQualityMeasureSpec.CompareMeasureTypeAndMeasureAndVersion());
                }
                else
                {
                    // Reached for any version and standards pairing not listed above. The
                    // collection's list is left untouched.
                    throw new Exception("Failed to initialize a CQM SpecCollection matching the specified criteria.");
                }
            }
            #endregion


            /// <summary>
            /// Has a single member, which initAsync passes into TaskData.
            /// </summary>
            public enum TaskType
            {
                Init,
            }


            #region Classes.
            /// <summary>
            /// Carries the collection to populate and the task type from initAsync to Task.init.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                #region Interface.
                private TaskType task;
                private ClinicalQualityMeasureSpecCollection coll;
                private Boolean complete;

                public TaskType TaskProp { get { return this.task; } }
                public ClinicalQualityMeasureSpecCollection MeasSettColl { get { return this.coll; } }

                /// <summary>
                /// Plain read/write flag; the property only stores and returns the value.
                /// </summary>
                public Boolean Complete { get { return this.complete; } set { this.complete = value; } }
                #endregion


                #region Constructor.
                /// <summary>
                /// The base call sets the remaining NORMETOTaskData arguments to null or false.
                /// async is then written to the inherited field after the base constructor has run.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, Boolean async, TaskType task, ClinicalQualityMeasureSpecCollection coll)
                    : base(taskAction, taskCompleted, null, false, false, false, null, false)
                {
                    this.async = async;

                    this.task = task;
                    this.coll = coll;
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
