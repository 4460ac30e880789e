/*
 * Holds the HL7 prompts for one patient account in a sorted list; each prompt describes data that
 * an HIE service needs. Also runs the pipeline that fills those prompts and judges them. Every
 * prompt added gets its own sub collection, and most checks go into it before judging the prompt
 * itself. refresh and refreshData set the order of work: reload patient data, gather prompts from
 * each service's HIE system, build default values, run checkPrompts, save ready defaults
 * automatically, then check again. checkPrompts sets values, decides completeness, applies prompt
 * logic and marks each prompt Missing or Set. lockObj guards the prompt list and dates; the
 * service list has its own lock object that constructors can share, and data parameters are found
 * by walking up parent collections.
 */
using System;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable]
    public class HL7PromptCollection
    {
        #region CLASSES
        /// <summary>
        /// Comparer types behind the static CompareAcctid and CompareOrderId factories at the end
        /// of the class; each Compare delegates to a static method so the same ordering can be
        /// called without an instance.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareAcctid : IComparer<HL7PromptCollection>
            {
                /// <summary>
                /// Both arguments must be non-null, since the field is read from each of them.
                /// </summary>
                public int Compare(HL7PromptCollection a, HL7PromptCollection b) { return CompareStatic(a, b); }
                public static int CompareStatic(HL7PromptCollection a, HL7PromptCollection b)
                {
                    // Ascending by account number; refresh relies on this ordering to remove every
                    // entry with the same acctid from the bundle's acctid-sorted list.
                    return a.acctid.CompareTo(b.acctid);
                }
            }

            public class CompareOrderId : IComparer<HL7PromptCollection>
            {
                public int Compare(HL7PromptCollection a, HL7PromptCollection b) { return CompareStatic(a, b); }
                public static int CompareStatic(HL7PromptCollection a, HL7PromptCollection b)
                {
                    // Ascending by orderId, using the long comparison.
                    return a.orderId.CompareTo(b.orderId);
                }
            }
        }
        #endregion
        
        #region FIELDS
        /// <summary>
        /// Guards list and dateSortedList. Public methods take it and then call private helpers
        /// ending in 2. C# locks are reentrant, so those helpers can call isReady or addDate, which
        /// take the same lock again, on the same thread.
        /// </summary>
        public readonly object                  lockObj                             = new object();
        /// <summary>
        /// Owning bundle: supplies the prompt id counter used by addPrompt2, the acctid-sorted list
        /// that refresh removes from, and the bundle passed to the form in refreshUI. When it is
        /// null, added prompts get no new id.
        /// </summary>
        public HL7PromptBundle                  parentBundle                        = null;
        /// <summary>
        /// The prompt this collection hangs under, or null for a top-level collection. Null is
        /// treated as top level by evaluatePromptResults2 and getHieTypeListForMissingData.
        /// Otherwise getHl7DataParameters walks up through it.
        /// </summary>
        public HL7Prompt                        parentPrompt                        = null;
        /// <summary>
        /// Patient account number; values below 1 make getPrompts, setPromptDefaultValues and
        /// checkPrompts do nothing.
        /// </summary>
        public int                              acctid                              = 0;
        /// <summary>
        /// Dates of interest, each cut to midnight by addDate and kept ordered by day. A top-level
        /// collection uses them to drop the prompts of other dates once those need nothing more.
        /// </summary>
        public List<DateTime>                   dateSortedList                      = null;
        /// <summary>
        /// Lock for serviceHieSortedList; constructors accept an outside lock object so collections
        /// that share one service list also share its lock.
        /// </summary>
        public object                           serviceHieSortedList_lockObj        = new object();
        /// <summary>
        /// Services ordered by HL7Service.CompareHie. getPrompts asks each one's HIE system for
        /// prompts, and showPrompts looks target services up here.
        /// </summary>
        public List<HL7Service>                 serviceHieSortedList                = null;
        /// <summary>
        /// Prompts ordered by HL7Prompt.CompareDateAndTypes; null until the first addPrompt, and
        /// emptied at the start of every getPrompts.
        /// </summary>
        public List<HL7Prompt>                  list                                = null;
        /// <summary>
        /// Source of all prompt values; refreshPatWInfo creates it from acctid and the service list
        /// when it is still null.
        /// </summary>
        public PatientWithInfo                  patWInfo                            = null;
        /// <summary>
        /// Compared by CompareOrderId and carried over by copy; nothing else in this class reads
        /// it.
        /// </summary>
        public long                             orderId                             = 0;
        /// <summary>
        /// Chooses how setValueObs picks observation files; User is the default. Collections built
        /// through the Mode constructor under an attached prompt take the parent collection's mode
        /// instead.
        /// </summary>
        public Mode                             mode                                = Mode.User;
        /// <summary>
        /// Lock that belongs with dataParameters. When a lock is present, getPrompts holds it while
        /// cloning the parameters; when it is null, the parameters are used without cloning.
        /// </summary>
        private object                          dataParameters_lockObj              = new object();
        /// <summary>
        /// Parameters handed to each HIE system when prompts are gathered. Sub collections normally
        /// leave this null, and getHl7DataParameters then finds the nearest ancestor that has them.
        /// </summary>
        private HL7DataParameters               dataParameters                      = null;
        /// <summary>
        /// Shared comparer instances, created on first use by CompareAcctid and CompareOrderId.
        /// </summary>
        private static IComparer<HL7PromptCollection>  AcctidComparer               = null;
        private static IComparer<HL7PromptCollection>  OrderIdComparer              = null;
        public enum Mode
        {
            User,
            Sync
        };
        #endregion
        
        #region CONSTRUCTOR
        
        /// <summary>
        /// Leaves every field at its default; copy uses it and then fills the fields itself.
        /// </summary>
        public HL7PromptCollection() { }

        /// <summary>
        /// Chains with no outside service list or lock, so the new collection keeps its own service
        /// lock and a null service list; addPrompt2 builds sub collections through this
        /// constructor.
        /// </summary>
        public HL7PromptCollection(HL7PromptBundle parentBundle, HL7Prompt parentPrompt, object dataParameters_lockObj, HL7DataParameters dataParameters, int acctid, List<DateTime> dateList) : this(parentBundle, parentPrompt, dataParameters_lockObj, dataParameters, acctid, dateList, null, null) { }
        /// <summary>
        /// Wraps the single date in a one-item list and forwards to the patient-based constructor,
        /// passing its success result back out.
        /// </summary>
        public HL7PromptCollection(HL7PromptBundle parentBundle, HL7Prompt parentPrompt, object dataParameters_lockObj, HL7DataParameters dataParameters, DateTime date, PatientWithInfo patWInfo, HL7Service service, out bool success) : this(parentBundle, parentPrompt, dataParameters_lockObj, dataParameters, new List<DateTime>(new DateTime[] { date }), patWInfo, service, out success) { }
        /// <summary>
        /// This constructor is for creating a HL7PromptCollection object that we want to populate with new prompts
        /// </summary>
        /// <param name="parentBundle"></param>
        /// <param name="parentPrompt"></param>
        /// <param name="dataParameters_lockObj"></param>
        /// <param name="dataParameters"></param>
        /// <param name="date"></param>
        /// <param name="patWInfo"></param>
        /// <param name="service"></param>
        /// <param name="success"></param>
        public HL7PromptCollection(HL7PromptBundle parentBundle, HL7Prompt parentPrompt, object dataParameters_lockObj, HL7DataParameters dataParameters, List<DateTime> dateList, PatientWithInfo patWInfo, HL7Service service, out bool success)
        {
            // success stays true unless the patient check below fails.
            success = true;
            // Without a patient, a patient record, or an acctid of at least 1, construction stops
            // before any field is set. The caller then holds a collection with no bundle, no dates
            // and acctid 0, and must check success.
            if (patWInfo == null || patWInfo.pat == null || patWInfo.pat.acctid < 1)
            {
                success = false;
                return;
            }
            
            // A valid patient with no bundle is rejected by throwing, unlike the patient check
            // above, which only reports through success.
            if (parentBundle == null) throw new Exception();
            this.parentBundle               = parentBundle;
            this.parentPrompt               = parentPrompt;
            this.dataParameters_lockObj     = dataParameters_lockObj;
            this.dataParameters             = dataParameters;
            // The account number comes from the patient record inside patWInfo.
            acctid = patWInfo.pat.acctid;
            // Each date goes through addDate, so times are cut to midnight and the list stays
            // ordered by day.
            addDateList(dateList);
            this.patWInfo = patWInfo;
            // The service must be non-null. When its HIE system is not yet known, it is resolved
            // and stored on the service before the service is inserted.
            if (service.hieSystem == null) HIESystem.getSystemForHL7Service(service, out service.hieSystem);
            // serviceHieSortedList is still null here and is passed by ref, so the list this
            // collection ends up with comes from InsertIntoSortedList.
            ValneVo.InsertIntoSortedList(ref serviceHieSortedList, service, HL7Service.CompareHie());
        }
        /// <summary>
        /// Wraps the single date in a one-item list and chains to the date-list constructor below.
        /// </summary>
        public HL7PromptCollection(HL7PromptBundle parentBundle, HL7Prompt parentPrompt, object dataParameters_lockObj, HL7DataParameters dataParameters, Mode mode, int acctid, DateTime date, object serviceHieSortedList_lockObj, List<HL7Service> serviceHieSortedList) : this(parentBundle, parentPrompt, dataParameters_lockObj, dataParameters, acctid, new List<DateTime>(new DateTime[] { date }), serviceHieSortedList_lockObj, serviceHieSortedList) { }
        /// <summary>
        /// Chains to the Mode constructor with Mode.User; that constructor may still replace the
        /// mode with the parent collection's.
        /// </summary>
        public HL7PromptCollection(HL7PromptBundle parentBundle, HL7Prompt parentPrompt, object dataParameters_lockObj, HL7DataParameters dataParameters, int acctid, List<DateTime> dateList, object serviceHieSortedList_lockObj, List<HL7Service> serviceHieSortedList) : this(parentBundle, parentPrompt, dataParameters_lockObj, dataParameters, Mode.User, acctid, dateList, serviceHieSortedList_lockObj, serviceHieSortedList) { }

        /// <summary>
        /// This constructor is for creating a HL7PromptCollection object from the xml file after the saved file has been deserialized
        /// We set mode to Mode.Sync in the deserialize method in the HL7PromptBundle class
        /// We also override the HL7PromptCollection objects in HL7Prompt objects with subPromptColl objects to Mode.Sync where we find them
        /// </summary>
        /// <param name="parentBundle"></param>
        /// <param name="mode"></param>
        public HL7PromptCollection(HL7PromptBundle parentBundle, HL7Prompt parentPrompt, object dataParameters_lockObj, HL7DataParameters dataParameters, Mode mode, int acctid, List<DateTime> dateList, object serviceHieSortedList_lockObj, List<HL7Service> serviceHieSortedList)
        {
            // Unlike the patient-based constructor, there is no check on parentBundle here, so
            // collections built this way may have no bundle.
            this.parentBundle               = parentBundle;
            this.parentPrompt               = parentPrompt;
            // A null lock is stored as given. getHl7DataParameters then hands out a null lock with
            // any parameters held here, and getPrompts passes those parameters on directly instead
            // of cloning them.
            this.dataParameters_lockObj     = dataParameters_lockObj;
            this.dataParameters             = dataParameters;
            this.mode = mode;
            this.acctid = acctid;
            // Each date goes through addDate, which cuts it to midnight and takes lockObj.
            addDateList(dateList);
            // A null lock keeps this instance's own lock object, while the service list is taken
            // as given, even when it is null.
            if (serviceHieSortedList_lockObj != null) this.serviceHieSortedList_lockObj = serviceHieSortedList_lockObj;
            this.serviceHieSortedList       = serviceHieSortedList;
            // When the parent prompt is already attached to a collection, that collection's mode
            // overrides the argument. Example: a collection created with Mode.User under a prompt
            // whose collection is Sync becomes Sync.
            if (parentPrompt != null && parentPrompt.parentPromptColl != null) this.mode = parentPrompt.parentPromptColl.mode;
        }
        /// <summary>
        /// Builds a collection around existing patient data and a shared service list. patWInfo
        /// must not be null, since acctid is read from it, and no dates are added.
        /// </summary>
        public HL7PromptCollection(HL7PromptBundle parentBundle, object dataParameters_lockObj, HL7DataParameters dataParameters, PatientWithInfo patWInfo, object serviceHieSortedList_lockObj, List<HL7Service> serviceHieSortedList)
        {
            this.parentBundle               = parentBundle;
            this.acctid = patWInfo.acctid;
            this.patWInfo = patWInfo;
            // Same fallback as for the service lock: a null argument keeps this instance's own
            // lock object.
            if (dataParameters_lockObj != null) this.dataParameters_lockObj = dataParameters_lockObj;
            this.dataParameters             = dataParameters;
            if (serviceHieSortedList_lockObj != null) this.serviceHieSortedList_lockObj = serviceHieSortedList_lockObj;
            this.serviceHieSortedList       = serviceHieSortedList;
        }

        /// <summary>
        /// Builds a copy for a new parent prompt. Dates, services, patient data and data parameters
        /// are assigned as the same references this collection holds; only the prompt list is
        /// produced anew.
        /// </summary>
        public HL7PromptCollection copy(HL7Prompt parentPrompt)
        {
            HL7PromptCollection newCopy = new HL7PromptCollection();
            newCopy.parentBundle                = this.parentBundle;
            newCopy.parentPrompt                = parentPrompt;
            newCopy.acctid                      = acctid;
            newCopy.dateSortedList              = dateSortedList;
            newCopy.serviceHieSortedList_lockObj = serviceHieSortedList_lockObj;
            newCopy.serviceHieSortedList        = serviceHieSortedList;
            // The prompt list is read under this collection's lock, so an addPrompt or getPrompts
            // on another thread cannot change it during the read.
            lock (lockObj)
            {
                newCopy.list = ValneVo.getNewList<HL7Prompt>(list);
            }
            newCopy.patWInfo                    = patWInfo;
            newCopy.orderId                     = orderId;
            newCopy.mode                        = mode;
            newCopy.dataParameters_lockObj      = dataParameters_lockObj;
            newCopy.dataParameters              = dataParameters;
            return newCopy;
        }
        #endregion
        
        #region METHODS
        #region STATIC
        /// <summary>
        /// The static forms treat a null collection as not ready and not verified, with
        /// missingCount 0.
        /// </summary>
        public static bool isReady(HL7PromptCollection promptColl) { if (promptColl == null) return false; return promptColl.isReady(); }
        public static bool isVerified(HL7PromptCollection promptColl) { int missingCount; return isVerified(promptColl, out missingCount); }
        public static bool isVerified(HL7PromptCollection promptColl, out int missingCount) { missingCount = 0; if (promptColl == null) return false; return promptColl.isVerified(out missingCount); }
        public bool isVerified() { int missingCount = 0; return this.isVerified(out missingCount); }
        /// <summary>
        /// Takes the lock once for the whole recursive walk. isVerified3 calls into sub collections
        /// directly, so their own locks are not taken.
        /// </summary>
        public bool isVerified(out int missingCount) { lock (lockObj) { return isVerified2(out missingCount); } }
        /// <summary>
        /// True only when at least one visible prompt is Set and no visible prompt is Missing.
        /// Example: two Set prompts and a hidden Missing one give true with missingCount 0. Adding
        /// one visible Missing prompt gives false with missingCount 1. An empty or null list gives
        /// false.
        /// </summary>
        public bool isVerified2(out int missingCount)
        {
            missingCount = 0;
            if (!this.isReady()) return false;
            bool anyMissing = false;
            bool anySet = false;
            isVerified3(ref anyMissing, ref anySet, ref missingCount);
            return !anyMissing && anySet;
        }
        /// <summary>
        /// Walks the tree depth first. A hidden or ignored prompt is skipped together with its
        /// whole sub collection, and a Missing prompt is counted. A Set prompt sets anySet and then
        /// adds its ready sub collection's prompts to the same counters. Prompts with any other
        /// status add nothing.
        /// </summary>
        private void isVerified3(ref bool anyMissing, ref bool anySet, ref int missingCount)
        {
            foreach (HL7Prompt prompt in list)
            {
                if (prompt.shouldHide() || prompt.shouldIgnoreResult())
                {
                    continue;
                } else if (prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Missing)) { anyMissing = true; missingCount++; continue; }
                if (prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Set))
                {
                    anySet = true;
                    if (!isReady(prompt.subPromptColl)) continue;
                    prompt.subPromptColl.isVerified3(ref anyMissing, ref anySet, ref missingCount);
                }
            }
        }

        /// <summary>
        /// Walks up through parentPrompt.parentPromptColl until some collection holds non-null
        /// dataParameters, and returns that collection's pair; when none does, both outputs are
        /// null. The lock is returned with the parameters so callers lock the owner's lock object.
        /// </summary>
        public void getHl7DataParameters(out object dataParameters_lockObj, out HL7DataParameters dataParameters)
        {
            dataParameters_lockObj = null;
            dataParameters = null;
            if (this.dataParameters != null)
            {
                dataParameters_lockObj = this.dataParameters_lockObj;
                dataParameters = this.dataParameters;
            }
            else if (parentPrompt != null && parentPrompt.parentPromptColl != null) parentPrompt.parentPromptColl.getHl7DataParameters(out dataParameters_lockObj, out dataParameters);
        }

        /// <summary>
        /// Collects the HIE types of services tied to prompts known to be incomplete; only a
        /// top-level collection with prompts answers, while sub collections and empty collections
        /// return null.
        /// </summary>
        public List<HIESystem.HIE> getHieTypeListForMissingData(List<HL7Prompt.CqmMeasure> cqmMeasureList)
        {
            if (!ValneVo.NotNullOrEmpty(list) || parentPrompt != null) return null;
            List<HIESystem.HIE> hieList = null;
            foreach (HL7Prompt prompt in list)
            {
                // A prompt is kept only when complete has a value and that value is false, it is
                // not ignored, it has service wrappers, and it matches the measures. A prompt
                // whose completeness is still null is skipped.
                if (!(prompt.complete.HasValue && (!prompt.complete.HasValue || !prompt.complete.Value) && (!prompt.shouldIgnoreResult() && ValneVo.NotNullOrEmpty(prompt.serviceWrapList))) || !prompt.matchesCqmMeasureCriteria(cqmMeasureList)) continue;
                foreach (HL7PromptServiceWrapper wrap in prompt.serviceWrapList)
                {
                    if (wrap.hl7Service == null) continue;
                    // The HIE system is resolved on first need and stored on the service. A
                    // service that still has none is logged and left out.
                    if (wrap.hl7Service.hieSystem == null) HIESystem.getSystemForHL7Service(wrap.hl7Service, out wrap.hl7Service.hieSystem);
                    if (wrap.hl7Service.hieSystem == null) { System.Diagnostics.Debug.WriteLine("Couldn't get hieSystem for hl7Service with id " + wrap.hl7Service.id.Value); continue; }
                    ValneVo.AddValue(ref hieList, wrap.hl7Service.hieSystem.Hie .Value );
                }
            }
            // The result is returned through ValneVo.getNewList, not as the working list; no
            // matching prompt leaves hieList null.
            return ValneVo.getNewList(hieList);
        }
        /// <summary>
        /// True as soon as one Demographic prompt is marked incomplete (complete false, not null),
        /// is not ignored and matches the measures. An empty list gives false.
        /// </summary>
        public bool demographicsMissing(List<HL7Prompt.CqmMeasure> cqmMeasureList)
        {
            if (!ValneVo.NotNullOrEmpty(list)) return false;
            bool result = false;
            foreach(HL7Prompt prompt in list)
            {
                if (!(prompt.complete.HasValue && (!prompt.complete.HasValue || !prompt.complete.Value) && (!prompt.shouldIgnoreResult() && prompt.infoType.Equals(HL7Prompt.InfoType.Demographic))) || !prompt.matchesCqmMeasureCriteria(cqmMeasureList)) continue;
                result = true;
                break;
            }
            return result;
        }

        /// <summary>
        /// Same test as demographicsMissing, applied to every prompt type other than Demographic,
        /// so between them the two cover all incomplete prompts.
        /// </summary>
        public bool medRecDataMissing(List<HL7Prompt.CqmMeasure> cqmMeasureList)
        {
            if (!ValneVo.NotNullOrEmpty(list)) return false;
            bool result = false;
            foreach(HL7Prompt prompt in list)
            {
                if (!(prompt.complete.HasValue && (!prompt.complete.HasValue || !prompt.complete.Value) && (!prompt.shouldIgnoreResult() && !prompt.infoType.Equals(HL7Prompt.InfoType.Demographic))) || !prompt.matchesCqmMeasureCriteria(cqmMeasureList)) continue;
                result = true;
                break;
            }
            return result;
        }

        /// <summary>
        /// result tells whether any prompt is marked incomplete, not ignored and matching the
        /// measures; onlyOptional tells whether all such prompts are optional.
        /// </summary>
        public bool dataMissing(List<HL7Prompt.CqmMeasure> cqmMeasureList, out bool onlyOptional)
        {
            onlyOptional = false;
            if (!ValneVo.NotNullOrEmpty(list)) return false;
            bool result = false;
            // isOptional starts null, the first optional match sets it true, and any required
            // match sets it false for good. Example: two optional matches give onlyOptional true;
            // optional then required, or required then optional, gives false. No match gives
            // result false and onlyOptional false.
            bool? isOptional = null;
            foreach (HL7Prompt prompt in list)
            {
                if (!(prompt.complete.HasValue && (!prompt.complete.HasValue || !prompt.complete.Value) && !prompt.shouldIgnoreResult()) || !prompt.matchesCqmMeasureCriteria(cqmMeasureList)) continue;
                result = true;
                if (!prompt.optional) isOptional = false; else if (prompt.optional && !isOptional.HasValue) isOptional = true;
            }
            onlyOptional = (isOptional.HasValue) ? isOptional.Value : false;
            return result;
        }

        /// <summary>
        /// True when some required prompt is Missing and has a wrapper for this service, matched by
        /// id, that does not ignore the result. A collection with no prompts returns false.
        /// </summary>
        public bool shouldPrompt(HL7Service service)
        {
            lock (lockObj) { return shouldPrompt2(service); }
        }
        private bool shouldPrompt2(HL7Service service)
        {
            if (!this.isReady()) return false;
            
            foreach(HL7Prompt prompt in list)
            {
                // A probe wrapper built from the service for each prompt, used only to search that
                // prompt's wrappers with CompareId.
                HL7PromptServiceWrapper wrap = new HL7PromptServiceWrapper(service);
                HL7PromptServiceWrapper foundWrap = ValneVo.SearchList_GetFirstMatching(wrap, prompt.serviceWrapList, HL7PromptServiceWrapper.CompareId());
                if (!prompt.optional && prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Missing) && foundWrap != null && !foundWrap.ignoreResult) return true;
            }
            return false;
        }
        /// <summary>
        /// True unless a required Missing prompt has a wrapper for this service that neither
        /// ignores the result nor is marked notRequiredForSyncing. A collection with no prompts
        /// returns false here too. Example: a required Missing prompt whose wrapper is
        /// notRequiredForSyncing makes both shouldPrompt and shouldSync true, which showPrompts
        /// reports as ready but still missing data.
        /// </summary>
        public bool shouldSync(HL7Service service) { lock (lockObj) { return shouldSync2(service); } }
        private bool shouldSync2(HL7Service service)
        {
            if (!this.isReady()) return false;
            
            foreach(HL7Prompt prompt in list)
            {
                HL7PromptServiceWrapper wrap = new HL7PromptServiceWrapper(service);
                HL7PromptServiceWrapper foundWrap = ValneVo.SearchList_GetFirstMatching(wrap, prompt.serviceWrapList, HL7PromptServiceWrapper.CompareId());
                if (!prompt.optional && prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Missing) && foundWrap != null && !foundWrap.notRequiredForSyncing && !foundWrap.ignoreResult) return false;
            }
            return true;
        }

        /// <summary>
        /// Ready means the prompt list holds at least one item; the lock is reentered when this is
        /// called from other locked methods.
        /// </summary>
        public bool isReady() { lock (lockObj) { return ValneVo.NotNullOrEmpty(list); } }
        /// <summary>
        /// The time of day is dropped before insertion, for example 14:30 is stored as 00:00 of the
        /// same day; CompareDate keeps the list ordered by day.
        /// </summary>
        public void addDate(DateTime date) { lock (lockObj) { date = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0); ValneVo.InsertIntoSortedList(ref dateSortedList, date, DateTimeHelpers.CompareDate()); } }
        /// <summary>
        /// A null or empty list adds nothing.
        /// </summary>
        public void addDateList(List<DateTime> dateList) { lock (lockObj) { if (ValneVo.NotNullOrEmpty(dateList)) { foreach (DateTime date in dateList) addDate(date); } } }
        /// <summary>
        /// This function is used to add prompts to a HL7PromptCollection
        /// </summary>
        /// <param name="prompt"></param>
        public void addPrompt(HL7Prompt prompt) { lock (lockObj) { addPrompt2(prompt); } }
        /// <summary>
        /// Attaches the prompt to this collection and gives it an empty sub collection when it has
        /// none. If no prompt equal under CompareDateAndTypes is present, the prompt is inserted in
        /// order with a new id. If an equal prompt already exists, its service wrappers are merged
        /// into that one and the new prompt is not kept.
        /// </summary>
        private void addPrompt2(HL7Prompt prompt)
        {
            if (prompt == null) return;
            if (list == null) list = new List<normeto.libs.HL7Prompt>();
            prompt.parentPromptColl = this;
            // The sub collection receives this collection's bundle, parent prompt, account and
            // dates, but null data parameters, so it reads parameters from ancestors. It gets its
            // own new service lock and a null service list.
            if (prompt.subPromptColl == null) prompt.subPromptColl = new HL7PromptCollection(parentBundle, parentPrompt, null, null, acctid, dateSortedList);
            HL7Prompt foundPrompt = ValneVo.SearchList_GetFirstMatching(prompt, list, HL7Prompt.CompareDateAndTypes());
            // An id is given only when the insert succeeded and there is a bundle. Example: with
            // lastPromptId at 7, the counter becomes 8 and the prompt gets id 8.
            if (foundPrompt == null && ValneVo.InsertIntoSortedList(ref list, prompt, HL7Prompt.CompareDateAndTypes()))
            {
                if (parentBundle != null)
                {
                    parentBundle.lastPromptId++;
                    prompt.id = parentBundle.lastPromptId;
                }
            } else if (foundPrompt != null)
            {
                // Each wrapper of the duplicate is inserted into the existing prompt's wrapper
                // list, ordered by id, so the existing prompt ends up tied to the services of
                // both. The incoming prompt's serviceWrapList must be non-null here.
                foreach (HL7PromptServiceWrapper wrap in prompt.serviceWrapList) ValneVo.InsertIntoSortedList(ref foundPrompt.serviceWrapList, wrap, null, HL7PromptServiceWrapper.CompareId(), false);
            }
        }

        /// <summary>
        /// This function is used to call refreshData.
        /// Following the completion of that call it checks the results and pops a form to notify or ask the user to make a choice
        /// </summary>
        /// <param name="appDataCont"></param>
        /// <param name="bwWrap"></param>
        public void refresh(AppDataContainer_ValvaRel appDataCont, DateTime? mcStartDT, List<HL7Service> targetSList, bool dontPrompt, bool showPromptAndWarnForPatient, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            // Patient data is reloaded first, so the component dates and prompt values below come
            // from current data. refreshPatWInfo creates patWInfo when it is missing, so it is
            // non-null from here on.
            refreshPatWInfo(mcStartDT);
            // Only the start date of the first component that has one is added, taken in the order
            // of the CompareCustom2 sub container; the loop stops there.
            if (NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(patWInfo.medCompListCont))
            {
                NORMETOObjectListContainer_Sub<MedComp> subCont = patWInfo.medCompListCont.getSubForComparer(MedComp.CompareCustom2());
                if (NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(subCont))
                {
                    foreach (MedComp item in subCont.list)
                    {
                        if (!item.startDateTime.HasValue) continue;
                        addDate(item.startDateTime.Value);
                        break;
                    }
                }
            }
            // Dates are added before getPrompts, so the prompts gathered below cover them.
            if (mcStartDT.HasValue) addDate(mcStartDT.Value);

            // Prompts are gathered here, and refreshData is told to skip both the patient refresh
            // and its own getPrompts, since both just ran. It runs only when getPrompts reports a
            // service that should prompt and the list is non-empty.
            if (getPrompts(appDataCont, null) && this.isReady()) refreshData(false, false, mcStartDT, null, bwWrap);
            // Unless the bundle keeps verified collections, a collection that is now verified or
            // has no prompts is removed from the bundle's acctid-sorted list, under the bundle's
            // lock. Matching is by acctid, so every entry for this account goes.
            if (parentBundle != null && !parentBundle.dontRemoveVerified && (this.isVerified() || !this.isReady()))
            {
                lock (parentBundle.LockObj)
                {
                    ValneVo.RemoveAllMatching(this, parentBundle.promptCollAcctidSortedList, CompareAcctid());
                }
            }
            bool showPrompt = false;
            // showPrompts writes its messages into errorTracker and reports whether any target
            // service needs prompting; that flag then drives refreshUI unless dontPrompt is set.
            showPrompts(targetSList, showPromptAndWarnForPatient, ref errorTracker, out showPrompt);
            if (!dontPrompt) refreshUI(showPrompt);
        }
        /// <summary>
        /// This function is used to refresh the patient information and prompts, set default values,
        /// check the prompts and set any values that can be set automatically
        /// </summary>
        /// <param name="mcStartDT"></param>
        /// <param name="bwWrap"></param>
        public void refreshData(DateTime? mcStartDT, ThreadWrapper bwWrap) { refreshData(mcStartDT, null, bwWrap); }
        /// <summary>
        /// This function is used to refresh the patient information and prompts, set default values,
        /// check the prompts and set any values that can be set automatically
        /// </summary>
        /// <param name="mcStartDT"></param>
        /// <param name="progressTracker"></param>
        /// <param name="bwWrap"></param>
        public void refreshData(DateTime? mcStartDT, ProgressTracker progressTracker, ThreadWrapper bwWrap) { refreshData(true, true, mcStartDT, progressTracker, bwWrap); }
        /// <summary>
        /// This function is used to optionally refresh the patient information and prompts, then set default values,
        /// check the prompts and set any values that can be set automatically
        /// </summary>
        /// <param name="shouldRefreshPatWInfo"></param>
        /// <param name="shouldGetPrompts"></param>
        /// <param name="mcStartDT"></param>
        /// <param name="progressTracker"></param>
        /// <param name="bwWrap"></param>
        public void refreshData(bool shouldRefreshPatWInfo, bool shouldGetPrompts, DateTime? mcStartDT, ProgressTracker progressTracker, ThreadWrapper bwWrap)
        {
            // The steps run in a fixed order, each followed by a progress increment. checkPrompts
            // runs twice, so values saved by setPromptsAutomatically are judged again in the same
            // pass.
            try {
                if (shouldRefreshPatWInfo)
                {
                    ProgressTracker.addLog(progressTracker, "Refreshing patient");
                    refreshPatWInfo(mcStartDT);
                }
                // When prompts are gathered here, getPrompts gets no app data container.
                if (shouldGetPrompts)
                {
                    getPrompts(null, bwWrap);
                }
                ProgressTracker.incrementAction(progressTracker);

                ProgressTracker.addLog(progressTracker, "Setting default values");
                // Defaults are built before the first check. setPromptsAutomatically can then save
                // those marked defaultValueReady for prompts that the check did not mark Set.
                setPromptDefaultValues();
                ProgressTracker.incrementAction(progressTracker);

                ProgressTracker.addLog(progressTracker, "Validating patient");
                checkPrompts(bwWrap);
                ProgressTracker.incrementAction(progressTracker);

                ProgressTracker.addLog(progressTracker, "Setting values automatically");
                // Saving observations changes the patient data; setPromptsAutomatically reloads
                // the observations, and the second checkPrompts reads them back.
                setPromptsAutomatically(bwWrap);
                ProgressTracker.incrementAction(progressTracker);
                ProgressTracker.addLog(progressTracker, "Validating patient again");
                checkPrompts(bwWrap);
                ProgressTracker.incrementAction(progressTracker);
            } catch (Exception) { }
        }
        /// <summary>
        /// Creates patient data from acctid and the shared service list on first use, then
        /// refreshes it for the given medication component start; later calls reuse the same
        /// instance.
        /// </summary>
        private void refreshPatWInfo(DateTime? mcStartDT)
        {
            if (patWInfo == null) patWInfo = new PatientWithInfo(acctid, true, null, null, null, false, true, serviceHieSortedList_lockObj, serviceHieSortedList);
            patWInfo.refresh(mcStartDT);
        }
        /// <summary>
        /// This function will get the collection of Prompts that fit our needs
        /// </summary>
        public bool getPrompts(AppDataContainer_ValvaRel appDataCont, ThreadWrapper bwWrap)
        {
            // Cancellation returns false before anything changes. Otherwise the old prompts are
            // cleared first, so a false result further down leaves the collection with no prompts.
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            lock (lockObj) { ValneVo.Clear(list); }

            bool shouldPrompt = false;
            // With no valid account or no services there is nothing to gather, and the list stays
            // cleared.
            lock (serviceHieSortedList_lockObj) { shouldPrompt = ValneVo.NotNullOrEmpty(serviceHieSortedList); }
            if (acctid < 1 || !shouldPrompt) return false;

            HL7DataParameters hl7DataParameters = null;
            object paramsLockObj = null;
            HL7DataParameters passedParams = null;
            // Parameters come from the nearest collection up the chain that has them. When that
            // owner has a lock, a clone is made under it and the HIE systems get that clone.
            // Without a lock, the shared instance is passed on directly.
            getHl7DataParameters(out paramsLockObj, out passedParams);
            if (paramsLockObj != null)
            {
                lock (paramsLockObj)
                {
                    if (passedParams != null) hl7DataParameters = passedParams.clone();
                }
            }
            else if (passedParams != null) hl7DataParameters = passedParams;

            bool result = false;
            lock (serviceHieSortedList_lockObj)
            {
                // The service lock is held across every addPrompts call, so the service list
                // cannot change while prompts are gathered.
                if (ValneVo.NotNullOrEmpty(serviceHieSortedList))
                {
                    foreach (HL7Service service in serviceHieSortedList)
                    {
                        if (ThreadWrapper.cancelled(bwWrap)) return false;
                        HIESystem hieSystem = null;
                        // A service whose HIE system cannot be resolved is skipped. For the
                        // others, the resolved system is stored on the service before it adds
                        // prompts to this collection.
                        if (!HIESystem.getSystemForHL7Service(service, out hieSystem)) continue;
                        service.hieSystem = hieSystem;
                        hieSystem.addPrompts(this, service, appDataCont, hl7DataParameters, bwWrap);
                    }
                    // The result only reports whether some service has shouldPrompt set after all
                    // systems have run. Cancellation at any point returns false, even if prompts
                    // were already added.
                    foreach (HL7Service service in serviceHieSortedList) { if (ThreadWrapper.cancelled(bwWrap)) return false; if (service.shouldPrompt) { result = true; break; } }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds defaults only for MedicalRecord observation prompts in CURRENT_ILLNESS, for three
        /// fields. defaultValueReady marks a default complete enough to save; other prompt types
        /// get no default here.
        /// </summary>
        public void setPromptDefaultValues() { lock (lockObj) { setPromptDefaultValues2(); } }
        private void setPromptDefaultValues2()
        {
            if (acctid < 1 || !this.isReady()) return;
            foreach (HL7Prompt prompt in list)
            {
                if (prompt.infoType.Equals(HL7Prompt.InfoType.MedicalRecord))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Observation))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.CURRENT_ILLNESS))
                        {
                            Observation obs = null;
                            if (prompt.field.Equals(HL7Prompt.Field.ObsFacilityType))
                            {
                                // The facility type code comes from the company record, and the
                                // fixed code is used when the company has none; either code is
                                // then looked up in the facility type table below.
                                Company comp = NORMETOAdmin.Admin.getComp();
                                string compCode = null;
                                if (String.IsNullOrEmpty(comp.hl7FacilityTypeCode)) compCode = "261QM2500X"; else compCode = comp.hl7FacilityTypeCode;
                                obs = new Observation();
                                obs.ValueType = Observation.Type.CWE;
                                // The identifier code is looked up in the observation identifier
                                // table, and the lookup result is used without a null check, so
                                // the code must be present there. setValueObs searches for the
                                // same code and setObsComplete requires it, so all three places
                                // must stay in step.
                                SelectableItem selItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem("SS003"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                                obs.Identifier = new HL7DataType();
                                obs.Identifier.Identifier = selItem.Code;
                                obs.Identifier.Text = selItem.Data.ToString();
                                obs.Identifier.NameOfCodingSystem = selItem.CodingSystem;
                                selItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem(compCode), SelectableItem.getFacilityTypeCodeSortedList(), SelectableItem.CompareCode());
                                obs.ObservationValue = new ObservationValue();
                                obs.ObservationValue.Cwe = new HL7DataType();
                                obs.ObservationValue.Cwe.Identifier = selItem.Code;
                                obs.ObservationValue.Cwe.Text = selItem.Text;
                                obs.ObservationValue.Cwe.NameOfCodingSystem = selItem.CodingSystem;
                                // Status 'F' is set on every built default; setObsComplete rejects
                                // observations whose status is the zero character.
                                obs.ResultStatus = 'F';
                                // A facility default is always ready once built.
                                prompt.defaultValueReady = true;
                            }
                            if (prompt.field.Equals(HL7Prompt.Field.ObsAgeOfPatient))
                            {
                                obs = new Observation();
                                obs.ValueType = Observation.Type.NM;
                                obs.Identifier = new HL7DataType();
                                // The age default follows the same pattern: its identifier code
                                // and its unit code must both exist in their tables.
                                // setObsComplete later requires the unit code and text to equal
                                // this table entry's.
                                SelectableItem selItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem("21612-7"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                                obs.Identifier.Identifier = selItem.Code;
                                obs.Identifier.Text = selItem.Data.ToString();
                                obs.Identifier.NameOfCodingSystem = selItem.CodingSystem;
                                selItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem("a"), SelectableItem.getUcumListCodeSorted(), SelectableItem.CompareCode());
                                obs.Units = new HL7DataType();
                                obs.Units.Identifier = selItem.Code;
                                obs.Units.Text = selItem.Data.ToString();
                                obs.ResultStatus = 'F';
                                if (patWInfo != null)
                                {
                                    Patient pat = patWInfo.pat;
                                    if (pat != null)
                                    {
                                        // The age is filled and the default marked ready only when
                                        // the birthday is known and not in the future. Otherwise
                                        // the observation is still stored as defaultValue, but
                                        // setPromptsAutomatically skips it. The number comes from
                                        // DateTimeHelpers.GetDifferenceInYears between the
                                        // birthday and now.
                                        if (pat.birthday.HasValue)
                                        {
                                            DateTime curDateTime = DateTime.Now;
                                            if (pat.birthday.Value <= curDateTime)
                                            {
                                                TimeSpan difference = DateTime.Now - pat.birthday.Value;
                                                obs.ObservationValue = new ObservationValue();
                                                obs.ObservationValue.Nm = new HL7DataType();
                                                obs.ObservationValue.Nm.NumericValue = (decimal)DateTimeHelpers.GetDifferenceInYears(pat.birthday.Value, curDateTime);
                                                prompt.defaultValueReady = true;
                                            }
                                        }
                                    }
                                }
                            }
                            if (prompt.field.Equals(HL7Prompt.Field.ObsChiefComplaint))
                            {
                                // A chief complaint prompt without a date throws; when reached
                                // through refreshData, the catch there discards it along with the
                                // remaining steps.
                                if (!prompt.date.HasValue) throw new Exception();
                                obs = new Observation();
                                obs.ValueType = Observation.Type.CWE;
                                obs.Identifier = new HL7DataType();
                                SelectableItem selItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem("8661-1"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                                obs.Identifier.Identifier = selItem.Code;
                                obs.Identifier.Text = selItem.Data.ToString();
                                obs.Identifier.NameOfCodingSystem = selItem.CodingSystem;
                                obs.ResultStatus = 'F';
                                obs.ObservationValue = new ObservationValue();
                                obs.ObservationValue.Cwe = new HL7DataType();
                                Record searchRecord = new Record(prompt.date);
                                // Records matching the prompt's date are reversed and the first is
                                // taken, which is the last match in search order. setPromptValues
                                // picks the same record by taking the final index.
                                List<Record> chiefComplaintRecList = ValneVo.SearchList_GetAllMatching(searchRecord, patWInfo.chiefComplaintList, Record.CompareDate());
                                ValneVo.reverse(chiefComplaintRecList);
                                Record rec = ValneVo.getValueAtIndex(chiefComplaintRecList, 0);
                                // Only a non-empty string record makes the default ready;
                                // otherwise the observation keeps its identifier but carries no
                                // text.
                                if (rec != null && rec.obj != null && rec.obj is string && !string.IsNullOrEmpty((string)rec.obj))
                                {
                                    obs.ObservationValue.Cwe.OriginalText = (string)rec.obj;
                                    prompt.defaultValueReady = true;
                                }
                            }
                            // Assigned for every CURRENT_ILLNESS observation prompt. Prompts with
                            // other fields get null, and defaults that are not ready are still
                            // stored.
                            prompt.defaultValue = obs;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This function is used to trigger prompt checks
        /// </summary>
        /// <param name="bwWrap"></param>
        /// <returns></returns>
        public bool checkPrompts(ThreadWrapper bwWrap) { return checkPrompts(patWInfo, null, bwWrap); }
        /// <summary>
        /// This function is used to trigger prompt checks
        /// </summary>
        /// <param name="patWInfo"></param>
        /// <returns></returns>
        public bool checkPrompts(PatientWithInfo patWInfo, ThreadWrapper bwWrap) { return checkPrompts(patWInfo, null, bwWrap); }
        /// <summary>
        /// This function is used to trigger prompt checks
        /// </summary>
        /// <param name="patWInfo"></param>
        /// <returns></returns>
        public bool checkPrompts(PatientWithInfo patWInfo, HL7Service hl7Service, ThreadWrapper bwWrap)
        {
            if (patWInfo == null) refreshPatWInfo(null);
            // Returns true, meaning nothing is missing, when the account is invalid, the admin
            // layer is not instantiated, or there are no prompts.
            if (!(acctid >= 1 && !NORMETOAdmin.IsNotInstantiated()) || !this.isReady()) return true;
            // The four steps depend on this order: values are read from patient data, then
            // completeness is judged from those values. Prompt logic then removes prompts that do
            // not apply, and only then is each remaining prompt marked Missing or Set. The result
            // is evaluatePromptResults' answer for the given service, or for all prompts when the
            // service is null.
            setPromptValues(patWInfo, hl7Service, bwWrap);
            evaluatePromptValuesComplete(patWInfo, hl7Service, bwWrap);
            evaluatePromptLogic(bwWrap);
            bool result = evaluatePromptResults(hl7Service, bwWrap);
            return result;
        }

        /// <summary>
        /// Sorts the target services into groups and adds one warning or note per non-empty group
        /// to errorTracker. It does nothing when warnings are off or there are no targets.
        /// showPrompt comes back true when any target service has a prompt to show.
        /// </summary>
        public void showPrompts(List<HL7Service> targetSList, bool showPromptAndWarnForPatient, ref NORMETOErrorTracker errorTracker, out bool showPrompt)
        {
            showPrompt = false;
            if (!showPromptAndWarnForPatient || !ValneVo.NotNullOrEmpty(targetSList)) return;
            List<HL7Service> unsatisfiedSList = null;
            List<HL7Service> missingDataSList = null;
            List<HL7Service> missingDataTargetSList = null;
            List<HL7Service> missingDataOptionalSList = null;
            
            lock (serviceHieSortedList_lockObj)
            {
                // When this collection has no services, every target counts as unsatisfied.
                // Otherwise each target is looked up here under CompareHie, and it is unsatisfied
                // when it is absent or the found service neither prompts nor syncs.
                if (ValneVo.NotNullOrEmpty(serviceHieSortedList))
                {
                    foreach (HL7Service targetService in targetSList)
                    {
                        HL7Service service = ValneVo.SearchList_GetFirstMatching(targetService, serviceHieSortedList, HL7Service.CompareHie());
                        if (service == null || (!service.shouldPrompt && !service.shouldSync))
                        {
                            ValneVo.InsertIntoSortedList(ref unsatisfiedSList, targetService, new NORMETOComparer.ComparerConverter<HL7BaseEntity, HL7Service>(HL7BaseEntity.CompareTableIndexAndId()));
                            continue;
                        }

                        // Both flags are computed for the target service against this collection's
                        // prompts. Prompting without syncing means required data is missing. Both
                        // together mean the service can be sent to but data is still missing,
                        // which is reported as a note. Neither flag places the service in no
                        // group.
                        bool service_shouldPrompt = shouldPrompt(targetService);
                        bool service_shouldSync = shouldSync(targetService);
                        if (service_shouldPrompt && !service_shouldSync)
                            ValneVo.InsertIntoSortedList(ref missingDataSList, targetService, new NORMETOComparer.ComparerConverter<HL7BaseEntity, HL7Service>(HL7BaseEntity.CompareTableIndexAndId()));
                        else if (!service_shouldPrompt && service_shouldSync)
                            ValneVo.InsertIntoSortedList(ref missingDataTargetSList, targetService, new NORMETOComparer.ComparerConverter<HL7BaseEntity, HL7Service>(HL7BaseEntity.CompareTableIndexAndId()));
                        else if (service_shouldPrompt && service_shouldSync)
                            ValneVo.InsertIntoSortedList(ref missingDataOptionalSList, targetService, new NORMETOComparer.ComparerConverter<HL7BaseEntity, HL7Service>(HL7BaseEntity.CompareTableIndexAndId()));
                        if (service_shouldPrompt) showPrompt = true;
                    }
                } else unsatisfiedSList = targetSList;
            }

            // Each group is ordered by HL7Service.CompareHieName before its message is built.
            ValneVo.Sort(ref unsatisfiedSList, HL7Service.CompareHieName());
            ValneVo.Sort(ref missingDataSList, HL7Service.CompareHieName());
            ValneVo.Sort(ref missingDataOptionalSList, HL7Service.CompareHieName());
            ValneVo.Sort(ref missingDataTargetSList, HL7Service.CompareHieName());

            // The name comes from loaded patient data, or else from the admin layer by account. If
            // neither yields a patient, a generic label with the acctid is used.
            Patient pat = null;
            if (patWInfo != null && patWInfo.pat != null) pat = patWInfo.pat;
            else
            {
                List<AuditLog_RecordAction.AddWrapper> wrapList = null;
                NORMETOAdmin.Admin.patientSelectName(out pat, acctid, out wrapList);
            }
            string patName = null;
            if (pat != null)
            {
                AuditLog_RecordAction.AddWrapper wrap = null;
                // Example: a patient with acctid 42 appears as the name returned by getName
                // followed by " (42)".
                patName = pat.getName(out wrap) + " (" + pat.acctid.ToString() + ")";
            } else patName = "Patient with acctid (" + acctid.ToString() + ")";

            if (ValneVo.NotNullOrEmpty(unsatisfiedSList))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(patName);
                // Each message lists one service per line, indented by a tab, and ends with a
                // dashed separator line. Unsatisfied and missing-data groups are logged as
                // warnings; the message text assumes each listed service has its hieSystem set.
                sb.Append(" does not fit the requirements of the following HIE integrations: ").Append(Environment.NewLine).Append(Environment.NewLine);
                foreach (HL7Service service in unsatisfiedSList)
                    sb.Append("\t").Append(service.hieSystem.ServiceName).Append(Environment.NewLine);
                sb.Append("-----------------------------------------------------------------------").Append(Environment.NewLine);

                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.WARNING);
            }
            if (ValneVo.NotNullOrEmpty(missingDataSList))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(patName);
                sb.Append(" is missing data required for the following HIE integrations: ").Append(Environment.NewLine).Append(Environment.NewLine);
                foreach (HL7Service service in missingDataSList)
                    sb.Append("\t").Append(service.hieSystem.ServiceName).Append(Environment.NewLine);
                sb.Append("-----------------------------------------------------------------------").Append(Environment.NewLine);

                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.WARNING);
            }
            if (ValneVo.NotNullOrEmpty(missingDataOptionalSList))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(patName);
                sb.Append(" is ready for data submission, but is still missing required data for the following HIE integrations: ").Append(Environment.NewLine).Append(Environment.NewLine);
                foreach (HL7Service service in missingDataOptionalSList)
                    sb.Append("\t").Append(service.hieSystem.ServiceName).Append(Environment.NewLine);
                sb.Append("-----------------------------------------------------------------------").Append(Environment.NewLine);

                // The ready-but-still-missing group is logged at NOTE level rather than WARNING.
                NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), NORMETOErrorTracker.Item.Level.NOTE);
            }
        }

        /// <summary>
        /// This function is used to set prompt values
        /// </summary>
        /// <param name="patWInfo"></param>
        public void setPromptValues(PatientWithInfo patWInfo, HL7Service hl7Service, ThreadWrapper bwWrap) { lock (lockObj) { setPromptValues2(patWInfo, hl7Service, bwWrap); } }
        /// <summary>
        /// Fills each prompt's value from patient data, chosen by its info type, sub info type,
        /// location and field, walking the list from the end. When a service is given, prompts
        /// without a wrapper for it are skipped, and a service without an id ends the walk at once.
        /// </summary>
        private void setPromptValues2(PatientWithInfo patWInfo, HL7Service hl7Service, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || !ValneVo.NotNullOrEmpty(list)) return;
            AuditLog_RecordAction.AddWrapper wrap = null;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                HL7Prompt prompt = list[i];
                if (hl7Service != null)
                {
                    if (!hl7Service.id.HasValue) return;
                    HL7PromptServiceWrapper wrapper = new HL7PromptServiceWrapper(hl7Service);
                    HL7PromptServiceWrapper foundWrap = ValneVo.SearchList_GetFirstMatching(wrapper, prompt.serviceWrapList, HL7PromptServiceWrapper.CompareId());
                    if (foundWrap == null) continue;
                }

                // The sub collection is filled before this prompt, through its own locked
                // setPromptValues.
                prompt.subPromptColl.setPromptValues(patWInfo, hl7Service, bwWrap);

                // demographics prompts
                if (prompt.infoType.Equals(HL7Prompt.InfoType.Demographic))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Field))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.ADMIN))
                        {
                            // Demographic ADMIN fields copy the patient record's value as it is,
                            // including null or blank; evaluatePromptValuesComplete2 decides later
                            // whether it counts. Fields not listed keep their previous value.
                            if (prompt.field.Equals(HL7Prompt.Field.FirstName))
                                prompt.value = patWInfo.pat.patient_first_name;
                            else if (prompt.field.Equals(HL7Prompt.Field.LastName))
                                prompt.value = patWInfo.pat.patient_last_name;
                            else if (prompt.field.Equals(HL7Prompt.Field.DateOfBirth))
                                prompt.value = patWInfo.pat.birthday;
                            else if (prompt.field.Equals(HL7Prompt.Field.Address1))
                                prompt.value = patWInfo.pat.patient_address1;
                            else if (prompt.field.Equals(HL7Prompt.Field.City))
                                prompt.value = patWInfo.pat.patient_city;
                            else if (prompt.field.Equals(HL7Prompt.Field.State))
                                prompt.value = patWInfo.pat.patient_state;
                            else if (prompt.field.Equals(HL7Prompt.Field.Zip))
                                prompt.value = patWInfo.pat.patient_zip;
                            else if (prompt.field.Equals(HL7Prompt.Field.CountyParishCode))
                                prompt.value = patWInfo.pat.countyParishCode;
                            else if (prompt.field.Equals(HL7Prompt.Field.Sex))
                                prompt.value = patWInfo.pat.patient_sex;
                        }
                    }
                }// insurance prompts
                else if (prompt.infoType.Equals(HL7Prompt.InfoType.Insurance))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Field))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.ADMIN))
                        {
                            // The number of insurance slots is the length of the patient defaults'
                            // fourteenth row when that row is present and non-empty, otherwise 3.
                            string[][] patdef = NORMETOAdmin.getPatientDefaults(false);
                            int             patdefcount =
                                                3; if (patdef != null && patdef.Length >= 14 &&
                                                       patdef[13].Length != 0) patdefcount = patdef[13].Length;
                            // Example: with a row of four entries, indexes 0 to 3 are in range.
                            // Index 4, a missing index, or a slot with no insurance id clears the
                            // value. Relationship is read only for non-primary insurance; a
                            // primary slot keeps its previous value.
                            if (!(prompt.index.HasValue && prompt.index.Value >= 0 && patdefcount >= prompt.index.Value + 1) || patWInfo.pat.getInsuranceId(prompt.index.Value) < 1) prompt.value = null;
                            else if (prompt.field.Equals(HL7Prompt.Field.InsuranceMemberId))
                                prompt.value = patWInfo.pat.getPatientInsValue(Patient.ifields.patient_id, prompt.index.Value);
                            else if (prompt.field.Equals(HL7Prompt.Field.InsuranceRelationshiptoInsured) && !patWInfo.pat.getIsPrimary(prompt.index.Value))
                                prompt.value = patWInfo.pat.getPatientInsValue(Patient.ifields.p_InsRelation, prompt.index.Value);
                        }
                    }
                }// clinical info prompts
                else if (prompt.infoType.Equals(HL7Prompt.InfoType.MedicalRecord))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Field))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.PATIENT_INFO))
                        {
                            if (prompt.field.Equals(HL7Prompt.Field.Race))
                                prompt.value = patWInfo.raceSI;
                            else if (prompt.field.Equals(HL7Prompt.Field.Ethnicity))
                                prompt.value = patWInfo.ethnicitySI;
                            else if (prompt.field.Equals(HL7Prompt.Field.ReferralTypeWithConsulationReportType))
                            {
                                // Every PATIENT_INFO field prompt other than race and ethnicity
                                // needs a date; without one it throws.
                                if (!prompt.date.HasValue) throw new Exception();
                                Record searchRecord = new Record(prompt.date);
                                // The last record found for the prompt's date becomes the value;
                                // with no match the value becomes null.
                                List<Record> foundList = ValneVo.SearchList_GetAllMatching(searchRecord, patWInfo.referralTypeWithConsulatationReportTypeRecList, Record.CompareDate());
                                Record foundRecord = ValneVo.getValueAtIndex(foundList, ValneVo.getCount(foundList) - 1);
                                prompt.value = foundRecord;
                            }
                            else if (prompt.field.Equals(HL7Prompt.Field.ChiefComplaint))
                            {
                                if (!prompt.date.HasValue) throw new Exception();
                                Record searchRecord = new Record(prompt.date);
                                List<Record> chiefComplaintRecList = ValneVo.SearchList_GetAllMatching(searchRecord, patWInfo.chiefComplaintList, Record.CompareDate());
                                Record chiefComplaintRec = ValneVo.getValueAtIndex(chiefComplaintRecList, ValneVo.getCount(chiefComplaintRecList) - 1);
                                string chiefComplaint = null;
                                if (chiefComplaintRec != null && chiefComplaintRec.obj != null && chiefComplaintRec.obj is string && !string.IsNullOrEmpty((string)chiefComplaintRec.obj))
                                    chiefComplaint = (string)chiefComplaintRec.obj;
                                prompt.value = chiefComplaint;
                            }
                            else
                            {
                                // The generic branch needs a Today prompt with a date and a field
                                // that maps to a field id, or it throws. A patient without
                                // medication components skips the prompt and keeps its value.
                                if (!prompt.date.HasValue || !prompt.timePeriod.Equals(HL7Prompt.TimePeriod.Today)) throw new Exception();
                                int? fid = HL7Prompt.getFidForField(prompt.field);
                                if (!fid.HasValue) throw new Exception();
                                if (patWInfo.medCompListCont == null || !NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(patWInfo.medCompListCont)) continue;
                                NORMETOObjectListContainer_Sub<MedComp> subCont = patWInfo.medCompListCont.getSubForComparer(MedComp.CompareCustom1());
                                if (subCont == null || !NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(subCont)) throw new Exception();
                                MedComp comp = new MedComp();
                                comp.startDateTime = prompt.date;
                                // Components starting on the prompt's date are found in the
                                // CompareCustom1 sub container, reversed, and passed to
                                // MedComp.getValues for that single field id.
                                List<MedComp> list = subCont.search_getAllMatching(comp, MedComp.CompareStartDate(), false);
                                ValneVo.reverse(list);
                                prompt.value = MedComp.getValues(patWInfo.AppDataCont, list, null, new List<int> { fid.Value }, null, null, false, true, out wrap);
                            }
                        }
                    } else if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Medication))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.PATIENT_INFO))
                        {
                            if (prompt.field.Equals(HL7Prompt.Field.MedicationRxNormCode) || prompt.field.Equals(HL7Prompt.Field.MedicationFormType))
                            {
                                // Medication checks need both medication components and orders.
                                // The value becomes the list of orders lacking the field, or null
                                // when none lacks it; evaluatePromptValuesComplete2 reads null as
                                // complete.
                                if (NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(patWInfo.medCompListCont) && NORMETOObjectListContainer_Base<orderWrapper>.NotNullOrEmpty(patWInfo.medListCont))
                                {
                                    if (!prompt.date.HasValue || !prompt.timePeriod.Equals(HL7Prompt.TimePeriod.Today)) throw new Exception();
                                    if (patWInfo.medCompListCont == null || !NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(patWInfo.medCompListCont)) continue;
                                    NORMETOObjectListContainer_Sub<MedComp> subCont = patWInfo.medCompListCont.getSubForComparer(MedComp.CompareCustom1());
                                    if (subCont == null || !NORMETOObjectListContainer_Base<MedComp>.NotNullOrEmpty(subCont)) throw new Exception();
                                    MedComp comp = new MedComp();
                                    comp.startDateTime = prompt.date;
                                    List<MedComp> startDateCompList = subCont.search_getAllMatching(comp, MedComp.CompareStartDate(), false);
                                    if (!ValneVo.NotNullOrEmpty(startDateCompList)) continue;
                                    // The last component starting on the prompt's date is used,
                                    // and orders are looked up by its id, with the component
                                    // source type and file type 0.
                                    MedComp startDateComp = startDateCompList[startDateCompList.Count - 1];
                                    if (!startDateComp.id.HasValue) continue;
                                    orderWrapper orderWrap = new orderWrapper();
                                    orderWrap.ralnedorSourceType = Wrapper.RalnedorSourceType.MedComp;
                                    orderWrap.mcId = startDateComp.id;
                                    orderWrap.ehrFileType = 0;
                                    List<orderWrapper> medsFoundList = patWInfo.medListCont.search_getAllMatching(orderWrap, Wrapper.CompareCustom2(), false);
                                    if (!ValneVo.NotNullOrEmpty(medsFoundList)) continue;
                                    List<orderWrapper> list = null;
                                    foreach (orderWrapper foundWrap in medsFoundList)
                                    {
                                        MedicationOrder med = null;
                                        if (foundWrap.Order != null && foundWrap.Order.Item != null && foundWrap.Order.Item is MedicationOrder) med = (MedicationOrder)foundWrap.Order.Item;
                                        bool foundMissing = false;
                                        if (prompt.field.Equals(HL7Prompt.Field.MedicationRxNormCode))
                                        {
                                            // An order lacks its RxNorm code when it has no
                                            // medication order, or when it has neither a
                                            // reason-not-done code nor a drug RxCode.
                                            foundMissing = med == null || (string.IsNullOrEmpty(med.ReasonNotDoneCode) && (med.Drug == null || string.IsNullOrEmpty(med.Drug.RxCode)));
                                        } else if (prompt.field.Equals(HL7Prompt.Field.MedicationFormType))
                                        {
                                            // For form type, an order without a reason-not-done
                                            // code lacks the field when neither its own form nor
                                            // its drug's form is a non-empty code found in the
                                            // medication form table; a known code in either place
                                            // is enough.
                                            foundMissing = med == null || (string.IsNullOrEmpty(med.ReasonNotDoneCode) && ((string.IsNullOrEmpty(med.Form) || null == ValneVo.SearchList_GetFirstMatching(new SelectableItem(med.Form), SelectableItem.getMedformsCodeSortedList(), SelectableItem.CompareCode())) && ((med.Drug == null || string.IsNullOrEmpty(med.Drug.Form)) || null == ValneVo.SearchList_GetFirstMatching(new SelectableItem(med.Drug.Form), SelectableItem.getMedformsCodeSortedList(), SelectableItem.CompareCode()))));
                                        }
                                        if (foundMissing) ValneVo.Add(ref list, foundWrap);
                                    }
                                    prompt.value = list;
                                }
                            }
                        } else if (prompt.infoLocation.Equals(Utilities.mwtype.EHRFILE))
                        {
                            // EHRFILE orders are searched with file type 7 and no component id.
                            // Non-medication items and medication orders whose form is a known
                            // code are dropped; the rest form the value.
                            if (prompt.field.Equals(HL7Prompt.Field.MedicationFormType))
                            {
                                if (NORMETOObjectListContainer_Base<orderWrapper>.NotNullOrEmpty(patWInfo.medListCont))
                                {
                                    orderWrapper wrapper = new orderWrapper();
                                    wrapper.ralnedorSourceType = Wrapper.RalnedorSourceType.EhrFile;
                                    wrapper.mcId = null;
                                    wrapper.ehrFileType = 7;
                                    List<orderWrapper> list = null;
                                    List<orderWrapper> found_patWrapperList = patWInfo.medListCont.search_getAllMatching(wrapper, new NORMETOComparer.ComparerConverter<Wrapper, orderWrapper>(Wrapper.CompareCustom2()), false);
                                    if (!ValneVo.NotNullOrEmpty(found_patWrapperList)) continue;
                                    foreach (orderWrapper orderWrap in found_patWrapperList) { if (!(orderWrap.Order != null && orderWrap.Order.Item != null) || !(orderWrap.Order.Item is MedicationOrder)) continue; MedicationOrder medOrder = (MedicationOrder)orderWrap.Order.Item; if (!string.IsNullOrEmpty(medOrder.Form) && null != ValneVo.SearchList_GetFirstMatching(new SelectableItem(medOrder.Form), SelectableItem.getMedformsCodeSortedList(), SelectableItem.CompareCode())) continue; ValneVo.Add(ref list, orderWrap); }
                                    prompt.value = list;
                                }
                            }
                        }
                    }
                    else if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Diagnosis))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.DIAGNOSIS))
                        {
                            // Every problem without a type code is listed. When no diagnoses are
                            // loaded, the value is left as it was.
                            if (prompt.field.Equals(HL7Prompt.Field.DiagType))
                            {
                                if (NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(patWInfo.mcDiagListCont))
                                {
                                    List<problemWrapper> list = null;
                                    foreach (problemWrapper prob in patWInfo.mcDiagListCont.list)
                                    {
                                        MedRecProblem dx = prob.Problem;
                                        if (dx == null) continue;
                                        if ((dx.type == null || string.IsNullOrEmpty(dx.type.Code))) ValneVo.Add(ref list, prob);
                                    }
                                    prompt.value = list;
                                }
                            }
                            else if (prompt.field.Equals(HL7Prompt.Field.DiagSnomedCode))
                            {
                                if (NORMETOObjectListContainer_Base<problemWrapper>.NotNullOrEmpty(patWInfo.mcDiagListCont))
                                {
                                    List<problemWrapper> list = null;
                                    foreach (problemWrapper prob in patWInfo.mcDiagListCont.list)
                                    {
                                        MedRecProblem dx = prob.Problem;
                                        // Problems flagged ignoreSnomedCode never count as missing
                                        // a SNOMED code.
                                        if (dx == null || dx.ignoreSnomedCode) continue;
                                        if ((dx.snomedCode == null || dx.snomedCode.CodeStr == null || String.IsNullOrEmpty(dx.snomedCode.CodeStr))) ValneVo.Add(ref list, prob);
                                    }
                                    prompt.value = list;
                                }
                            }
                        }
                    }
                    else if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Allergy))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.ALLERGIES))
                        {
                            if (prompt.field.Equals(HL7Prompt.Field.AllergySnomedCode))
                            {
                                // Files whose wrapper object is not a drug allergy wrapper are
                                // skipped, as are allergies flagged IgnoreSnomedCode. The rest
                                // without a SNOMED code string form the value, which stays null
                                // when none qualifies.
                                if (NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(patWInfo.alrgListCont))
                                {
                                    List<drugallergyWrapper> found_wrapList = null;
                                    foreach (File alrgFile in patWInfo.alrgListCont.list)
                                    {
                                        object wrapperObj = alrgFile.wrapperObj;
                                        if (wrapperObj == null || !(wrapperObj is drugallergyWrapper)) continue;
                                        drugallergyWrapper wrapper = (drugallergyWrapper)wrapperObj;
                                        DrugAllergy wrap_alrg = wrapper.allergy;
                                        if (wrap_alrg == null || wrap_alrg.IgnoreSnomedCode) continue;
                                        if (wrap_alrg.SnomedCode == null || String.IsNullOrEmpty(wrap_alrg.SnomedCode.CodeStr))
                                        {
                                            ValneVo.Add(ref found_wrapList, wrapper);
                                        }
                                    }
                                    prompt.value = found_wrapList;
                                }
                            }
                        }
                    }
                    else if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Observation))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.CURRENT_ILLNESS))
                        {
                            // Only Today observation prompts are filled, through setValueObs.
                            if (prompt.timePeriod.Equals(HL7Prompt.TimePeriod.Today))
                                setValueObs(prompt, patWInfo.obsListCont, patWInfo);
                        }
                    }
                }
                else if (prompt.infoType.Equals(HL7Prompt.InfoType.Appointments))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Appointment))
                    {
                        if (prompt.field.Equals(HL7Prompt.Field.ApptToday))
                        {
                            // Appointment prompts need a parent collection and a date, or they
                            // throw.
                            if (prompt.parentPromptColl == null || !prompt.date.HasValue) throw new Exception();
                            if (NORMETOObjectListContainer_Base<Schedule>.NotNullOrEmpty(patWInfo.apptListCont))
                            {
                                // The first schedule on the prompt's day, from the CompareCustom1
                                // sub container, becomes the value; with no match the value
                                // becomes null.
                                NORMETOObjectListContainer_Sub<Schedule> subCont = patWInfo.apptListCont.getSubForComparer(Schedule.CompareCustom1());
                                if (NORMETOObjectListContainer_Base<Schedule>.NotNullOrEmpty(subCont))
                                {
                                    Schedule sched = new Schedule();
                                    sched.date = prompt.date;
                                    prompt.value = subCont.search_getFirstMatching(sched, NORMETOObject.CompareDateDay(), false); // since there shouldnt be any actual times associated with these then search by DateDay
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This function is used to evaluate prompt values by checking for Logic, hide/ignore thresholds, whether the observation/medCompListCont/etc lists are missing data
        /// </summary>
        public void evaluatePromptLogic(ThreadWrapper bwWrap) { lock (lockObj) { evaluatePromptLogic2(bwWrap); } }
        /// <summary>
        /// Walks from the end, so removals do not shift entries not yet visited. A prompt with a
        /// non-empty sub collection is judged only through it: the sub collection is evaluated
        /// first, and the prompt is removed when that leaves the sub list empty.
        /// </summary>
        private void evaluatePromptLogic2(ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || !ValneVo.NotNullOrEmpty(list)) return;
            for (int i = list.Count - 1; i > -1; i--)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                HL7Prompt prompt = list[i];
                if (prompt.subPromptColl != null && ValneVo.NotNullOrEmpty(prompt.subPromptColl.list))
                {
                    prompt.subPromptColl.evaluatePromptLogic(bwWrap);
                    if (!ValneVo.NotNullOrEmpty(prompt.subPromptColl.list)) ValneVo.RemoveAt(list, i);
                    continue;
                }
                // Prompts without logic are always kept.
                if (prompt.logic == null) continue;
                prompt.logic.evaluate();
                // A prompt is kept only when complete and the logic result both have values and at
                // least one of them is true. Example: result false with complete true is kept;
                // result false with complete false, or complete still null, is removed.
                if (prompt.complete.HasValue && prompt.logic.result.HasValue && (prompt.logic.result.Value || prompt.complete.Value)) continue;
                ValneVo.RemoveAt(list, i);
            }
        }
        
        /// <summary>
        /// Sets the value to the observations in the patient's observation files that match the
        /// prompt's date and field code. With no observation files, the value is left unchanged.
        /// </summary>
        public void setValueObs(HL7Prompt prompt, File.ListContainer obsListCont, PatientWithInfo patWInfo)
        {
            // Needs a parent collection, whose mode picks the search, and a date; otherwise it
            // throws.
            if (prompt.parentPromptColl == null || !prompt.date.HasValue) throw new Exception();
            if (!NORMETOObjectListContainer_Base<File>.NotNullOrEmpty(obsListCont)) return;
            NORMETOObjectListContainer_Sub<File> subCont = null;
            if (prompt.parentPromptColl.mode.Equals(Mode.User)) subCont = obsListCont.getSubForComparer(File.CompareCustom1());
            else subCont = obsListCont.getSubForComparer(File.CompareCustom5());
            // in the above if-else-statement CompareCustom1 is looking for the latest file for each
            // observation identifier but CompareCustom5 is looking for all values for each observation identifier			
            File file = new File();
            // A probe file holding an observation with the prompt's date and identifier code is
            // built for the comparer searches.
            Observation obs = new Observation();
            file.obj = obs;
            file.date = prompt.date;
            obs.Identifier = new HL7DataType();
            if (prompt.field.Equals(HL7Prompt.Field.ObsFacilityType)) obs.Identifier.Identifier = "SS003";
            else if (prompt.field.Equals(HL7Prompt.Field.ObsAgeOfPatient)) obs.Identifier.Identifier = "21612-7";
            else if (prompt.field.Equals(HL7Prompt.Field.ObsChiefComplaint)) obs.Identifier.Identifier = "8661-1";
            // Only the three observation fields have an identifier code; any other field throws.
            if (string.IsNullOrEmpty(obs.Identifier.Identifier)) throw new Exception();
            List<File> obsFileList = null;
            // In User mode, all files equal to the probe under CompareCustom3 are taken. In Sync
            // mode, files matching the identifier code are found and only the last is kept.
            if (prompt.parentPromptColl.mode.Equals(Mode.User))
                obsFileList = NORMETOObjectListContainer_Base<File>.search_getAllMatching(file, subCont, File.CompareCustom3(), false);
            else
            {
                List<File> found_obsList = NORMETOObjectListContainer_Base<File>.search_getAllMatching(file, subCont, File.CompareObservationIdentifierCode(), false);
                if (ValneVo.NotNullOrEmpty(found_obsList))
                    obsFileList = new List<File>(new File[] { ValneVo.getValueAtIndex(found_obsList, found_obsList.Count - 1) });
            }
            // The chosen files are wrapped in a container and only their Observation objects
            // become the value; no match still gives the container a null list.
            File.ListContainer foundCont = new File.ListContainer(obsFileList);
            List<Observation> obsList = foundCont.getObjListOfType<Observation>();
            prompt.value = obsList;
        }
        
        /// <summary>
        /// This function is used to evaluate prompt values by checking for completion/nonempty conditions
        /// </summary>
        /// <param name="patWInfo"></param>
        public void evaluatePromptValuesComplete(PatientWithInfo patWInfo, HL7Service hl7Service, ThreadWrapper bwWrap) { lock (lockObj) { evaluatePromptValuesComplete2(patWInfo, hl7Service, bwWrap); } }
        /// <summary>
        /// Sets complete for each prompt from the value setPromptValues stored, walking from the
        /// end and filtering by service in the same way. Prompts whose type has no rule here keep
        /// their earlier complete value.
        /// </summary>
        private void evaluatePromptValuesComplete2(PatientWithInfo patWInfo, HL7Service hl7Service, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || !ValneVo.NotNullOrEmpty(list)) return;
            for (int i = list.Count - 1; i > -1; i--)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                HL7Prompt prompt = list[i];
                if (hl7Service != null)
                {
                    if (!hl7Service.id.HasValue) return;
                    HL7PromptServiceWrapper wrapper = new HL7PromptServiceWrapper(hl7Service);
                    HL7PromptServiceWrapper foundWrap = ValneVo.SearchList_GetFirstMatching(wrapper, prompt.serviceWrapList, HL7PromptServiceWrapper.CompareId());
                    if (foundWrap == null) continue;
                }
                // Runs the whole check pipeline on the sub collection before this prompt is
                // judged, so its statuses are fresh when evaluatePromptResults2 later calls
                // subComplete on this prompt.
                prompt.subPromptColl.checkPrompts(patWInfo, hl7Service, bwWrap);
                // demographics prompts
                if (prompt.infoType.Equals(HL7Prompt.InfoType.Demographic))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Field))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.ADMIN))
                        {
                            // Example: null, an empty string or the space character is incomplete.
                            // A non-empty string, any other char, or any non-text value such as a
                            // birthday date is complete.
                            prompt.complete = (prompt.value != null && (!(prompt.value is string || prompt.value is char) || (prompt.value is string && !string.IsNullOrEmpty((string)prompt.value)) || (prompt.value is char && !((char)prompt.value).Equals(' '))));
                        }
                    }
                }
                //insurance prompts
                else if (prompt.infoType.Equals(HL7Prompt.InfoType.Insurance))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Field))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.ADMIN))
                        {
                            string[][] patdef = NORMETOAdmin.getPatientDefaults(false);
                            int             patdefcount =
                                                3; if (patdef != null && patdef.Length >= 14 &&
                                                       patdef[13].Length != 0) patdefcount = patdef[13].Length;
                            // Slots out of range or without insurance count as complete, so only
                            // existing insurances are required. Member id must be a non-empty
                            // string. Relationship is complete for primary insurance, or for
                            // others when it is a non-empty string; otherwise complete is left as
                            // it was.
                            if (!(prompt.index.HasValue && prompt.index.Value >= 0 && patdefcount >= prompt.index.Value + 1) || patWInfo.pat.getInsuranceId(prompt.index.Value) < 1) prompt.complete = true;
                            else if (prompt.field.Equals(HL7Prompt.Field.InsuranceMemberId))
                                prompt.complete = (prompt.value != null && prompt.value is string && !string.IsNullOrEmpty((string)prompt.value));
                            else if (prompt.field.Equals(HL7Prompt.Field.InsuranceRelationshiptoInsured) && (patWInfo.pat.getIsPrimary(prompt.index.Value) || (!patWInfo.pat.getIsPrimary(prompt.index.Value) && prompt.value != null && prompt.value is string && !string.IsNullOrEmpty((string)prompt.value))))
                                prompt.complete = true;
                        }
                    }
                }//clinical info prompts
                else if (prompt.infoType.Equals(HL7Prompt.InfoType.MedicalRecord))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Field))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.PATIENT_INFO))
                        {
                            if (prompt.field.Equals(HL7Prompt.Field.Race))
                            {
                                // Race and ethnicity count only when the value is a
                                // SelectableItem.
                                prompt.complete = (prompt.value != null && prompt.value is SelectableItem);
                            }
                            else if (prompt.field.Equals(HL7Prompt.Field.Ethnicity))
                            {
                                prompt.complete = (prompt.value != null && prompt.value is SelectableItem);
                            }
                            else if (prompt.field.Equals(HL7Prompt.Field.ReferralTypeWithConsulationReportType))
                            {
                                // The referral value must be a record wrapping exactly two
                                // records: referral type, then consultation report type. It is
                                // complete when no referral type is found, or when both are found;
                                // a referral type without a report type is the only incomplete
                                // case.
                                SelectableItem refType = null;
                                SelectableItem consultationReportType = null;
                                if (prompt.value != null && prompt.value is Record)
                                {
                                    Record rec = (Record)prompt.value;
                                    if (rec.obj != null && rec.obj is Record[])
                                    {
                                        Record[] itemArray = (Record[])rec.obj;
                                        if (NORMETOArray.NotNullOrEmpty(itemArray) && itemArray.Length == 2)
                                        {
                                            Record refTypeRec = NORMETOArray.getItemAtIndex(itemArray, 0);
                                            if (refTypeRec != null && refTypeRec.obj != null && refTypeRec.obj is SelectableItem) refType = (SelectableItem)refTypeRec.obj;
                                            Record consultationReportTypeRec = NORMETOArray.getItemAtIndex(itemArray, 1);
                                            if (consultationReportTypeRec != null && consultationReportTypeRec.obj != null && consultationReportTypeRec.obj is SelectableItem) consultationReportType = (SelectableItem)consultationReportTypeRec.obj;
                                        }
                                    }
                                }
                                prompt.complete = (refType == null || (refType != null && consultationReportType != null));
                            }
                            else if (prompt.field.Equals(HL7Prompt.Field.ChiefComplaint))
                                prompt.complete = prompt.value != null && prompt.value is string && !string.IsNullOrEmpty((string)prompt.value);
                            else
                            {
                                // Any other PATIENT_INFO field needs a non-empty
                                // List<FieldWrapper> as its value.
                                prompt.complete = prompt.value != null && prompt.value is List<FieldWrapper> && ValneVo.NotNullOrEmpty(((List<FieldWrapper>)prompt.value));
                            }
                        }
                    } else if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Medication))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.PATIENT_INFO))
                        {
                            // Medication values hold the orders lacking data, so complete means
                            // the value is null or an empty list.
                            if (prompt.field.Equals(HL7Prompt.Field.MedicationRxNormCode) || prompt.field.Equals(HL7Prompt.Field.MedicationFormType)) prompt.complete = (prompt.value == null || (prompt.value is List<orderWrapper> && !ValneVo.NotNullOrEmpty(((List<orderWrapper>)prompt.value))));
                        }
                        else if (prompt.infoLocation.Equals(Utilities.mwtype.EHRFILE))
                        {
                            if (prompt.field.Equals(HL7Prompt.Field.MedicationFormType)) prompt.complete = (prompt.value == null || (prompt.value is List<orderWrapper> && !ValneVo.NotNullOrEmpty(((List<orderWrapper>)prompt.value))));
                        }
                    }
                    else if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Diagnosis))
                    {
                        // A PATIENT_INFO diagnosis needs a non-empty problem list.
                        // DIAGNOSIS-location values hold the problems lacking data, so those are
                        // complete when null or empty.
                        if (prompt.infoLocation.Equals(Utilities.mwtype.PATIENT_INFO))
                        {
                            if (prompt.field.Equals(HL7Prompt.Field.Diag))
                            {
                                prompt.complete = (prompt.value != null && prompt.value is List<problemWrapper> && ValneVo.NotNullOrEmpty(((List<problemWrapper>)prompt.value)));
                            }
                        } else if (prompt.infoLocation.Equals(Utilities.mwtype.DIAGNOSIS))
                        {
                            if (prompt.field.Equals(HL7Prompt.Field.DiagType))
                                prompt.complete = (prompt.value == null || (prompt.value is List<problemWrapper> && !ValneVo.NotNullOrEmpty(((List<problemWrapper>)prompt.value))));
                            else if (prompt.field.Equals(HL7Prompt.Field.DiagSnomedCode))
                                prompt.complete = (prompt.value == null || (prompt.value is List<problemWrapper> && !ValneVo.NotNullOrEmpty(((List<problemWrapper>)prompt.value))));
                        }
                    }
                    else if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Allergy))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.ALLERGIES))
                        {
                            if (prompt.field.Equals(HL7Prompt.Field.AllergySnomedCode))
                                prompt.complete = (prompt.value == null || (prompt.value is List<drugallergyWrapper> && !ValneVo.NotNullOrEmpty(((List<drugallergyWrapper>)prompt.value))));
                        }
                    }
                    else if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Observation))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.CURRENT_ILLNESS))
                        {
                            // Today observation prompts are judged by setObsComplete, which sets
                            // complete itself.
                            if (prompt.timePeriod.Equals(HL7Prompt.TimePeriod.Today)) setObsComplete(prompt);
                        }
                    }
                }
                else if (prompt.infoType.Equals(HL7Prompt.InfoType.Appointments))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Appointment))
                    {
                        if (prompt.field.Equals(HL7Prompt.Field.ApptToday))
                            prompt.complete = (prompt.value != null && prompt.value is Schedule);
                    }
                }
            }
        }
        /// <summary>
        /// This function is used to evaluate observation prompt values by checking for completion/nonempty conditions
        /// </summary>
        /// <param name="prompt"></param>
        private static bool setObsComplete(HL7Prompt prompt)
        {
            // A null, non-observation or empty value is incomplete. Otherwise the first
            // observation that passes the field's checks sets complete true. If none passes, or
            // the field is not one of the three, complete ends false.
            if (!(prompt.value != null && prompt.value is List<Observation>) || !(ValneVo.NotNullOrEmpty(((List<Observation>)prompt.value)))) { prompt.complete = false; return false; }

            List<Observation> obsList = (List<Observation>)prompt.value;
            if (prompt.field.Equals(HL7Prompt.Field.ObsFacilityType))
            {
                foreach (Observation obs in obsList)
                {
                    // A facility type observation must be CWE and must have an identifier, a value
                    // and a status other than the zero character. Every identifier and value part
                    // must be filled. The identifier must match its table entry by code and coding
                    // system, and the value code must be found in the facility type table with the
                    // same coding system.
                    if (obs.Identifier == null || obs.ObservationValue == null || !(obs.ValueType.Equals(Observation.Type.CWE)) || obs.ResultStatus.Equals(Convert.ToChar(0))) continue;
                    if (obs.ObservationValue.Cwe == null) continue;
                    if (string.IsNullOrEmpty(obs.Identifier.Identifier) || string.IsNullOrEmpty(obs.Identifier.Text) || string.IsNullOrEmpty(obs.Identifier.NameOfCodingSystem) || string.IsNullOrEmpty(obs.ObservationValue.Cwe.Identifier) || string.IsNullOrEmpty(obs.ObservationValue.Cwe.Text) || string.IsNullOrEmpty(obs.ObservationValue.Cwe.NameOfCodingSystem)) continue;
                    SelectableItem obsItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem("SS003"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                    if (obsItem == null) continue;
                    if (!(obs.Identifier.Identifier.Equals(obsItem.Code) && obs.Identifier.NameOfCodingSystem.Equals(obsItem.CodingSystem))) continue;
                    obsItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem(obs.ObservationValue.Cwe.Identifier), SelectableItem.getFacilityTypeCodeSortedList(), SelectableItem.CompareCode());
                    if (obsItem == null) continue;
                    if (!(obs.ObservationValue.Cwe.Identifier.Equals(obsItem.Code) && obs.ObservationValue.Cwe.NameOfCodingSystem.Equals(obsItem.CodingSystem))) continue;
                    prompt.complete = true;
                    return true;
                }
            }
            else if (prompt.field.Equals(HL7Prompt.Field.ObsAgeOfPatient))
            {
                foreach (Observation obs in obsList)
                {
                    // An age observation must be NM, with identifier, value, numeric value, units
                    // and a status other than the zero character. The identifier must match its
                    // table entry, and the unit code and text must equal the unit table entry's
                    // code and text.
                    if (obs.Identifier == null || obs.ObservationValue == null || obs.Units == null || !(obs.ValueType.Equals(Observation.Type.NM)) || obs.ResultStatus.Equals(Convert.ToChar(0))) continue;
                    if (obs.ObservationValue.Nm == null) continue;
                    if (string.IsNullOrEmpty(obs.Identifier.Identifier) || string.IsNullOrEmpty(obs.Identifier.Text) || string.IsNullOrEmpty(obs.Identifier.NameOfCodingSystem) || string.IsNullOrEmpty(obs.Units.Identifier) || string.IsNullOrEmpty(obs.Units.Text)) continue;
                    SelectableItem obsItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem("21612-7"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                    if (obsItem == null) continue;
                    if (!(obs.Identifier.Identifier.Equals(obsItem.Code) && obs.Identifier.NameOfCodingSystem.Equals(obsItem.CodingSystem))) continue;
                    obsItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem("a"), SelectableItem.getUcumListCodeSorted(), SelectableItem.CompareCode());
                    if (obsItem == null) continue;
                    if (!(obs.Units.Identifier.Equals(obsItem.Code) && obs.Units.Text.Equals(obsItem.Text))) continue;
                    prompt.complete = true;
                    return true;
                }
            }
            else if (prompt.field.Equals(HL7Prompt.Field.ObsChiefComplaint))
            {
                foreach (Observation obs in obsList)
                {
                    if (obs.Identifier == null || obs.ObservationValue == null || !(obs.ValueType.Equals(Observation.Type.CWE)) || obs.ResultStatus.Equals(Convert.ToChar(0))) continue;
                    if (obs.ObservationValue.Cwe == null) continue;
                    // A chief complaint observation needs filled identifier parts and original
                    // text; its value code is not checked against any table.
                    if ((string.IsNullOrEmpty(obs.Identifier.Identifier) || string.IsNullOrEmpty(obs.Identifier.Text) || string.IsNullOrEmpty(obs.Identifier.NameOfCodingSystem)) || string.IsNullOrEmpty(obs.ObservationValue.Cwe.OriginalText)) continue;
                    SelectableItem obsItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem("8661-1"), SelectableItem.getObsIdentCodeSortedList(), SelectableItem.CompareCode());
                    if (obsItem == null) continue;
                    if (!(obs.Identifier.Identifier.Equals(obsItem.Code) && obs.Identifier.NameOfCodingSystem.Equals(obsItem.CodingSystem))) continue;
                    prompt.complete = true;
                    return true;
                }
            }
            prompt.complete = false;
            return false;
        }
        /// <summary>
        /// This function is used to evaluate whether the prompt values associated with a Prompt 
        /// provides all of the necessary info to fill or is missing any of the needed info
        /// </summary>
        /// <param name="hl7Service">Used with the _HL7GUI to reevaluate and set results for additional servces</param>
        public bool evaluatePromptResults(HL7Service hl7Service, ThreadWrapper bwWrap) { lock (lockObj) { return evaluatePromptResults2(hl7Service, bwWrap); } }
        /// <summary>
        /// Sets infoStatus on every prompt and reports whether nothing required is missing, for one
        /// service or, when the service is null, for all. An empty list counts as nothing missing;
        /// cancellation returns false.
        /// </summary>
        private bool evaluatePromptResults2(HL7Service hl7Service, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            if (!ValneVo.NotNullOrEmpty(list)) return true;

            // Top level only. For each date other than the patient's current day, if every prompt
            // on it is ignored or complete, all prompts for that date are removed. Example: a date
            // with one complete and one ignored prompt is dropped, while one incomplete prompt
            // keeps them all. patWInfo must be loaded here.
            if (parentPrompt == null && ValneVo.NotNullOrEmpty(dateSortedList))
            {
                foreach (DateTime date in dateSortedList)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return false;
                    if (DateTimeHelpers.CompareDate().Compare(date, patWInfo.nowDateTime) == 0) continue;
                    HL7Prompt searchPrompt = new HL7Prompt();
                    searchPrompt.date = date;
                    List<HL7Prompt> foundList = ValneVo.SearchList_GetAllMatching(searchPrompt, list, HL7Prompt.CompareDate());
                    if (!ValneVo.NotNullOrEmpty(foundList)) continue;
                    bool ready = false;
                    foreach (HL7Prompt prompt in foundList) { if (prompt.shouldIgnoreResult() || (prompt.complete.HasValue && prompt.complete.Value)) continue; ready = true; }
                    if (ready) continue;
                    ValneVo.RemoveAllMatching(searchPrompt, list, HL7Prompt.CompareDate());
                }
            }

            if (ThreadWrapper.cancelled(bwWrap)) return false;
            for (int i = list.Count - 1; i > -1; i--)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return false;
                HL7Prompt prompt = list[i];
                // A prompt is Missing when complete is false or its sub prompts are not complete.
                // A prompt whose complete is still null counts as Set if its sub prompts pass.
                if (!(!prompt.complete.HasValue || prompt.complete.Value) || !prompt.subComplete())
                {
                    prompt.infoStatus = HL7Prompt.InfoStatus.Missing;
                    if (hl7Service != null)
                    {
                        HL7PromptServiceWrapper wrapper = new HL7PromptServiceWrapper(hl7Service);
                        HL7PromptServiceWrapper foundWrap = ValneVo.SearchList_GetFirstMatching(wrapper, prompt.serviceWrapList, HL7PromptServiceWrapper.CompareId());
                        // With a service, the first Missing prompt this service needs for syncing
                        // ends the walk with false. Prompts earlier in the list then keep their
                        // previous status.
                        if (foundWrap != null && !foundWrap.notRequiredForSyncing && !foundWrap.ignoreResult) return false;
                    } else
                    {
                        if (ValneVo.NotNullOrEmpty(prompt.serviceWrapList)) {
                            foreach (HL7PromptServiceWrapper wrap in prompt.serviceWrapList) {
                                if (ThreadWrapper.cancelled(bwWrap)) return false;
                                // Without a service, each service that needs this Missing prompt
                                // for syncing and does not ignore it gets shouldSync cleared;
                                // nothing here sets it back to true.
                                if (!(wrap.hl7Service != null && !wrap.notRequiredForSyncing) || wrap.ignoreResult) continue;
                                wrap.hl7Service.shouldSync = false;
                            }
                        }
                    }
                }
                else
                    prompt.infoStatus = HL7Prompt.InfoStatus.Set;
            }

            // The final pass without a service returns false for any Missing prompt that is not
            // ignored. With a service, reaching this point means no prompt blocked it.
            if (ValneVo.NotNullOrEmpty(list) && hl7Service == null)
            {
                foreach(HL7Prompt prompt in list)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return false;
                    if (prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Missing) && !prompt.shouldIgnoreResult()) return false;
                }
            }
            return true;
        }
        /// <summary>
        /// This function is used to attempt to set values automatically (institution due to missing data)
        /// </summary>
        public void setPromptsAutomatically(ThreadWrapper bwWrap) { lock (lockObj) { setPromptsAutomatically2(bwWrap); } }
        /// <summary>
        /// Saves the ready default of each eligible prompt as a patient observation, then reloads
        /// observations so the next checkPrompts sees them.
        /// </summary>
        private void setPromptsAutomatically2(ThreadWrapper bwWrap)
        {
            if (!this.isReady()) return;

            bool changeMade = false;
            bool obsChangeMade = false;
            DateTime? curDateTime = null;
            foreach (HL7Prompt prompt in list)
            {
                // A prompt is eligible when it is setAutomatically, not Set, and its default is
                // ready and non-null. A Missing prompt also needs its sub collection's check to
                // return true; short-circuit evaluation runs that check only for Missing prompts.
                if (!prompt.setAutomatically || prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Set) || !prompt.defaultValueReady || (prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Missing) && !prompt.subPromptColl.checkPrompts(patWInfo, bwWrap)) || prompt.defaultValue == null) continue;
                if (prompt.infoType.Equals(HL7Prompt.InfoType.MedicalRecord))
                {
                    if (prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Observation))
                    {
                        if (prompt.infoLocation.Equals(Utilities.mwtype.CURRENT_ILLNESS))
                        {
                            // A CURRENT_ILLNESS observation prompt needs a date, or it throws; a
                            // default that is not an Observation is skipped.
                            if (!prompt.date.HasValue) throw new Exception();
                            if (!(prompt.defaultValue is Observation)) continue;
                            // The clock is read once, at the first save, and that time is reused.
                            if (!curDateTime.HasValue) curDateTime = NORMETOClock.getNow();
                            Observation obs = (Observation)prompt.defaultValue;
                            NORMETOAdmin.Admin.saveObservation(acctid, obs, prompt.date);
                            changeMade = obsChangeMade = true;
                        }
                    }
                }
            }
            if (changeMade)
            {
                // The patient's current time moves to that moment before observations are reloaded
                // for it.
                patWInfo.nowDateTime = curDateTime.Value;
                if (obsChangeMade) patWInfo.getObservations(patWInfo.nowDateTime);
            }
        }
        
        /// <summary>
        /// Acts only when the application source is GarteLix. On the UI thread it refreshes the
        /// status bar from this collection's bundle, then initialises the prompt form in HIE mode,
        /// told by showPrompt whether to show.
        /// </summary>
        public void refreshUI(bool showPrompt)
        {
            if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
            {
                UIHelper.UIThreadInvoke(NORMETOAdmin.mainPageCntrl, new System.Windows.Forms.MethodInvoker(delegate
                {
                    IMainPageStatusBar statBar = NORMETOAdmin.mainPage.getStatusBar();
                    statBar.refreshFromHl7PromptBundle(this.parentBundle);

                    HL7PromptForm.init(showPrompt, HL7PromptForm.Mode.HIE, this.parentBundle, false);
                }));
            }
        }
        #endregion
        
        #region INSTANCE

        #endregion
        #endregion
        
        #region STATIC
        /// <summary>
        /// Each returns one shared comparer instance, created on the first call.
        /// </summary>
        public static IComparer<HL7PromptCollection> CompareAcctid() { if (AcctidComparer == null) AcctidComparer = new ComparerClasses.CompareAcctid(); return AcctidComparer; }
        public static IComparer<HL7PromptCollection> CompareOrderId() { if (OrderIdComparer == null) OrderIdComparer = new ComparerClasses.CompareOrderId(); return OrderIdComparer; }
        #endregion
    }

}
