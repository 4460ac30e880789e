/*
 * Provides the shared base for health-information-exchange integrations that build HL7 messages
 * for patients, send them, and optionally fetch responses. It keeps lazily built static lists of
 * singleton system instances (each subclass's SystemProp) and resolves which of them serves an
 * HL7Service, by cached reference, by HIE value or by service name. Subclasses override the
 * virtual hooks: addPrompts runs addPrompts_main and then addPrompts_singleDate for each date, and
 * createAndSendMessages creates messages before it sends them, logging each outcome to the task's
 * error tracker. The nested HL7MessageGenerator runs start, subclass generation and end steps,
 * producing either custom-built text or NHapi pipe-encoded text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using CYDERO;
using normeto.libs.FHIR_Server;
using normeto.libs.Services.HIEs;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// Base type for every exchange integration. Most workflow members are virtual and throw
    /// NotImplementedException here, so a subclass must override each one its callers reach. The
    /// static lists hold one shared instance per subclass.
    /// </summary>
    public class HIESystem
    {
        /// <summary>
        /// Backing value for Enabled. Nothing in this class assigns it, so it stays false unless a
        /// subclass sets it.
        /// </summary>
        protected bool enabled;
        protected Company comp;
        protected string serviceSettingsXml;
        /// <summary>
        /// Only the protected constructor assigns this. createAndSendMessages casts it to
        /// ItemizedGroup_TaskData to reach an error tracker, so any non-null value must be of that
        /// type or the cast throws InvalidCastException.
        /// </summary>
        protected NORMETOTaskData procWrap; //used as a way to reach the errorTracker.  Might not want to do that at this level.

        #region Public Classes

        //There's a possibility we don't want the CreateMessages_Wrapper and the SendMessage_Wrapper to be the same thing anymore
        public class CreateMessages_Wrapper
        {
            /// <summary>
            /// Carries the ThreadWrapper that the create step checks for cancellation.
            /// </summary>
            public ThreadWrapper bwWrap;

            public CreateMessages_Wrapper(ThreadWrapper bwWrap)
            {
                this.bwWrap = bwWrap;
            }
        }

        /// <summary>
        /// Bundles what a send step needs: the cancellation wrapper, an error tracker and the
        /// timestamp to use as "now".
        /// </summary>
        public class SendMessage_Wrapper
        {
            public ThreadWrapper bwWrap;
            public NORMETOErrorTracker errorTracker; //error tracker currently has a NORMETOWriteElement, so we have to use error tracker here now.  once we stop hosting those in the errror tracker, we can get roll this parameter back into CreateMessages too
            /// <summary>
            /// Supplied by the caller so every message in one send run can share a single
            /// timestamp.
            /// </summary>
            public DateTime nowDate;

            public SendMessage_Wrapper(ThreadWrapper bwWrap, NORMETOErrorTracker errorTracker, DateTime nowDate)
            {
                this.bwWrap = bwWrap;
                this.errorTracker = errorTracker;
                this.nowDate = nowDate;
            }
        }

        #endregion

        #region Static properties (and Fields)

        /// <summary>
        /// Set to true only after every entry is added and while the lock is held. A thread that
        /// sees true can therefore skip the lock and read a fully built list.
        /// </summary>
        static protected bool allHieSystemsList_isInit = false;
        static readonly protected object allHieSystemsList_lockObj = new object();
        static protected List<HIESystem> allHieSystemsList;
        /// <summary>
        /// Lazily builds, once per process, the list of all five system singletons, using
        /// double-checked locking. The outer check skips the lock after the first build, and the
        /// inner check stops a second thread that waited on the lock from adding the entries again.
        /// The list field is passed by ref, so ValneVo.Add may assign it when it is first filled.
        /// </summary>
        static public List<HIESystem> AllHieSystemsList
        {
            get
            {
                if (!allHieSystemsList_isInit)
                {
                    lock (allHieSystemsList_lockObj)
                    {
                        if (!allHieSystemsList_isInit)
                        {
                            ValneVo.Add<HIESystem>(ref allHieSystemsList, FhirServerMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref allHieSystemsList, KhieMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref allHieSystemsList, MyHealthMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref allHieSystemsList, OneHealthPortMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref allHieSystemsList, MipsSystem.SystemProp);

                            allHieSystemsList_isInit = true;
                        }
                    }
                }
                return allHieSystemsList;
            }
        }

        static protected bool main1HieSystemsList_isInit = false;
        static readonly protected object main1HieSystemsList_lockObj = new object();
        static protected List<HIESystem> main1HieSystemsList;
        /// <summary>
        /// Same lazy, locked build as AllHieSystemsList, but holding only two of the singletons.
        /// </summary>
        static public List<HIESystem> Main1HieSystemsList
        {
            get
            {
                if (!main1HieSystemsList_isInit)
                {
                    lock (main1HieSystemsList_lockObj)
                    {
                        if (!main1HieSystemsList_isInit)
                        {
                            ValneVo.Add<HIESystem>(ref main1HieSystemsList, KhieMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref main1HieSystemsList, MyHealthMessageSystem.SystemProp);

                            main1HieSystemsList_isInit = true;
                        }
                    }
                }
                return main1HieSystemsList;
            }
        }

        static protected bool main2HieSystemsList_isInit = false;
        static readonly protected object main2HieSystemsList_lockObj = new object();
        static protected List<HIESystem> main2HieSystemsList;
        /// <summary>
        /// Lazily built subset of three singletons, added in the same order as Main3HieSystemsList,
        /// so the two lists have the same contents.
        /// </summary>
        static public List<HIESystem> Main2HieSystemsList
        {
            get
            {
                if (!main2HieSystemsList_isInit)
                {
                    lock (main2HieSystemsList_lockObj)
                    {
                        if (!main2HieSystemsList_isInit)
                        {
                            ValneVo.Add<HIESystem>(ref main2HieSystemsList, FhirServerMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref main2HieSystemsList, OneHealthPortMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref main2HieSystemsList, MipsSystem.SystemProp);

                            main2HieSystemsList_isInit = true;
                        }
                    }
                }
                return main2HieSystemsList;
            }
        }

        static protected bool main3HieSystemsList_isInit = false;
        static readonly protected object main3HieSystemsList_lockObj = new object();
        static protected List<HIESystem> main3HieSystemsList;
        /// <summary>
        /// Lazily built subset with the same three singletons, in the same order, as
        /// Main2HieSystemsList. Each list keeps its own lock and flag, so building one never blocks
        /// the other.
        /// </summary>
        static public List<HIESystem> Main3HieSystemsList
        {
            get
            {
                if (!main3HieSystemsList_isInit)
                {
                    lock (main3HieSystemsList_lockObj)
                    {
                        if (!main3HieSystemsList_isInit)
                        {
                            ValneVo.Add<HIESystem>(ref main3HieSystemsList, FhirServerMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref main3HieSystemsList, OneHealthPortMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref main3HieSystemsList, MipsSystem.SystemProp);

                            main3HieSystemsList_isInit = true;
                        }
                    }
                }
                return main3HieSystemsList;
            }
        }

        static protected bool main4HieSystemsList_isInit = false;
        static readonly protected object main4HieSystemsList_lockObj = new object();
        static protected List<HIESystem> main4HieSystemsList;
        /// <summary>
        /// Lazily built subset of four singletons; it leaves out only the
        /// OneHealthPortMessageSystem instance found in AllHieSystemsList.
        /// </summary>
        static public List<HIESystem> Main4HieSystemsList
        {
            get
            {
                if (!main4HieSystemsList_isInit)
                {
                    lock (main4HieSystemsList_lockObj)
                    {
                        if (!main4HieSystemsList_isInit)
                        {
                            ValneVo.Add<HIESystem>(ref main4HieSystemsList, FhirServerMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref main4HieSystemsList, KhieMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref main4HieSystemsList, MyHealthMessageSystem.SystemProp);
                            ValneVo.Add<HIESystem>(ref main4HieSystemsList, MipsSystem.SystemProp);

                            main4HieSystemsList_isInit = true;
                        }
                    }
                }
                return main4HieSystemsList;
            }
        }

        static protected bool retrieveResponseHubModeHieSystemsList_isInit = false;
        static readonly protected object retrieveResponseHubModeHieSystemsList_lockObj = new object();
        static protected List<HIESystem> retrieveResponseHubModeHieSystemsList;
        /// <summary>
        /// Lazily built list that holds only OneHealthPortMessageSystem.SystemProp, the single
        /// system listed for the response-hub retrieval mode.
        /// </summary>
        static public List<HIESystem> RetrieveResponseHubModeHieSystemsList
        {
            get
            {
                if (!retrieveResponseHubModeHieSystemsList_isInit)
                {
                    lock (retrieveResponseHubModeHieSystemsList_lockObj)
                    {
                        if (!retrieveResponseHubModeHieSystemsList_isInit)
                        {
                            ValneVo.Add<HIESystem>(ref retrieveResponseHubModeHieSystemsList, OneHealthPortMessageSystem.SystemProp);

                            retrieveResponseHubModeHieSystemsList_isInit = true;
                        }
                    }
                }
                return retrieveResponseHubModeHieSystemsList;
            }
        }

        #endregion

        #region Properties

        public virtual bool Enabled
        {
            get { return enabled; }
        }

        /// <summary>
        /// The base returns null, so a system that does not override this can never match in
        /// getSystemForHL7ServiceName. It also adds a null name in getNameListForListOf.
        /// </summary>
        public virtual string ServiceName
        {
            get { return null; }
        }


        /// <summary>
        /// Null means "not yet resolved". The getter calls setHie to fill it on first access.
        /// </summary>
        protected HIE? hie = null;
        /// <summary>
        /// Lazily resolved identity of this system. While hie has no value, every get calls setHie.
        /// The base setHie does nothing, so on a class that does not override it, each read retries
        /// and returns null. The setter lets callers assign the value directly and skip setHie.
        /// </summary>
        public HIE? Hie
        {
            get
            {
                if (!hie.HasValue)
                    setHie();
                return hie;
            }
            set
            {
                hie = value;
            }
        }

        /// <summary>
        /// Default false; subclasses override this to opt in.
        /// </summary>
        public virtual bool AlwaysUpload
        {
            get { return false; }
        }

        public virtual CQM.ReportingPeriod ReportingPeriodPromptsProp
        {
            get { return null; }
        }

        /// <summary>
        /// Hook for subclasses to assign hie. The Hie getter calls it only while hie is still null.
        /// </summary>
        protected virtual void setHie()
        {

        }

        /// <summary>
        /// Default true. Subclasses can override this to suppress output.
        /// </summary>
        public virtual bool ShouldSendOutput { get { return true; } }
        #endregion

        #region Constructors

        public HIESystem()
            : base() //not sure if this needs to be explicited stated, but it wouldn't hurt I suppose
        {

        }

        /// <summary>
        /// Stores the task data that createAndSendMessages later uses to find its error tracker.
        /// </summary>
        protected HIESystem(NORMETOTaskData procWrap)
            : this()
        {
            this.procWrap = procWrap;
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Resolves the system for a service in a fixed order: the reference already cached on
        /// hl7Service, then its hieType, then its name. A hit from either lookup is written back to
        /// hl7Service.hieSystem, so later calls return on the cheap first branch. A null service
        /// returns false, with hieSystem null.
        /// </summary>
        public static bool getSystemForHL7Service(HL7Service hl7Service, out HIESystem hieSystem)
        {
            hieSystem = null;
            if (hl7Service == null) return false;
            else if (hl7Service.hieSystem != null)
            {
                hieSystem = hl7Service.hieSystem;
                return true;
            }
            else if (getSystemForHieType(hl7Service.hieType, out hieSystem))
            {
                hl7Service.hieSystem = hieSystem;
                return true;
            }
            else if (getSystemForHL7ServiceName(hl7Service.name, out hieSystem))
            {
                hl7Service.hieSystem = hieSystem;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the nullable value against each singleton's Hie and takes the first match. A
        /// null hieType returns false at once. Equals on the nullable compares the underlying enum
        /// value, so KentuckyHIE matches a singleton whose Hie is KentuckyHIE. A value no singleton
        /// reports, such as BACKUP, leaves hieSystem null and returns false.
        /// </summary>
        public static bool getSystemForHieType(HIE? hieType, out HIESystem hieSystem)
        {
            hieSystem = null;
            if (!hieType.HasValue) return false;

            if (hieType.Equals(KhieMessageSystem.SystemProp.Hie))
                hieSystem = KhieMessageSystem.SystemProp;
            else if (hieType.Equals(MyHealthMessageSystem.SystemProp.Hie))
                hieSystem = MyHealthMessageSystem.SystemProp;
            else if (hieType.Equals(OneHealthPortMessageSystem.SystemProp.Hie))
                hieSystem = OneHealthPortMessageSystem.SystemProp;
            else if (hieType.Equals(MipsSystem.SystemProp.Hie))
                hieSystem = MipsSystem.SystemProp;
            else if (hieType.Equals(FhirServerMessageSystem.SystemProp.Hie))
                hieSystem = FhirServerMessageSystem.SystemProp;
            return hieSystem != null;
        }

        /// <summary>
        /// Matches by exact, case-sensitive string equality against each singleton's ServiceName,
        /// first match wins. Equals is called on serviceName itself, so the caller must pass a
        /// non-null name or a NullReferenceException is thrown. A singleton whose ServiceName is
        /// null never matches.
        /// </summary>
        public static bool getSystemForHL7ServiceName(string serviceName, out HIESystem hieSystem)
        {
            hieSystem = null;

            if (serviceName.Equals(KhieMessageSystem.SystemProp.ServiceName))
                hieSystem = KhieMessageSystem.SystemProp;
            else if (serviceName.Equals(MyHealthMessageSystem.SystemProp.ServiceName))
                hieSystem = MyHealthMessageSystem.SystemProp;
            else if (serviceName.Equals(OneHealthPortMessageSystem.SystemProp.ServiceName))
                hieSystem = OneHealthPortMessageSystem.SystemProp;
            else if (serviceName.Equals(MipsSystem.SystemProp.ServiceName))
                hieSystem = MipsSystem.SystemProp;
            else if (serviceName.Equals(FhirServerMessageSystem.SystemProp.ServiceName))
                hieSystem = FhirServerMessageSystem.SystemProp;
            return hieSystem != null;
        }

        /// <summary>
        /// Returns null for a null or empty list. Otherwise it inserts each system's ServiceName
        /// into a list kept in sorted order with NORMETOString.CompareNormal, so the result comes
        /// back sorted rather than in input order.
        /// </summary>
        public static List<string> getNameListForListOf(List<HIESystem> list)
        {
            if (!ValneVo.NotNullOrEmpty<HIESystem>(list))
                return null;

            List<string> concatenatedHieSystemList = null;
            foreach (HIESystem hieSystem in list) //not sure if I want this to be a sorted list or an array
                ValneVo.InsertIntoSortedList<string>(ref concatenatedHieSystemList, hieSystem.ServiceName, NORMETOString.CompareNormal());

            return concatenatedHieSystemList;
        }

        /// <summary>
        /// Always returns a table with a description column and an object column, even for a null
        /// or empty list, so binding code gets a consistent schema. Each system becomes one row. A
        /// system whose Hie is null keeps a DBNull description but still stores its object.
        /// </summary>
        public static DataTable getDtForListOf(List<HIESystem> list)
        {
            DataTable dt = new DataTable("HieSystemTable");

            DataColumn hieDescCol = new DataColumn("HieEnumDescription", typeof(string));
            DataColumn hieSystemObjCol = new DataColumn("HieSystemObj", typeof(HIESystem));

            dt.Columns.Add(hieDescCol);
            dt.Columns.Add(hieSystemObjCol);

            if (ValneVo.NotNullOrEmpty<HIESystem>(list))
            {
                foreach (HIESystem hieSys in list)
                {
                    DataRow dr = dt.NewRow();
                    if (hieSys.Hie.HasValue)
                        dr["HieEnumDescription"] = MeldeVo.GetEnumDescription(hieSys.Hie.Value);
                    dr["HieSystemObj"] = hieSys;
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        #endregion

        #region Inheritance Methods

        /// <summary>
        /// The base throws NotImplementedException, so only subclasses that override this can be
        /// enabled.
        /// </summary>
        public virtual bool enableIntegration()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Maps a message type to its HL7 code. Only ADT, ORM and DFT are mapped; any other type,
        /// such as MDM, yields an empty string.
        /// </summary>
        static protected string getMessageType(HL72xMessageType msgType)
        {
            if (msgType.Equals(HL72xMessageType.ADT))
                return "ADT";
            else if (msgType.Equals(HL72xMessageType.ORM))
                return "ORM";
            else if (msgType.Equals(HL72xMessageType.DFT))
                return "DFT";
            return string.Empty;
        }

        /// <summary>
        /// Maps a trigger event to its code. Only A04, A08, O01 and P03 are mapped; T02, T09 and
        /// T12 return an empty string.
        /// </summary>
        static protected string getSubMessageType(HL72xSubMessageType subMsgType)
        {
            if (subMsgType.Equals(HL72xSubMessageType.A04))
                return "A04";
            else if (subMsgType.Equals(HL72xSubMessageType.A08))
                return "A08";
            else if (subMsgType.Equals(HL72xSubMessageType.O01))
                return "O01";
            else if (subMsgType.Equals(HL72xSubMessageType.P03))
                return "P03";

            return string.Empty;
        }

        /// <summary>
        /// subMsgType is not consulted: any ADT input, A04 or A08 alike, returns "ADT_A01", and
        /// every other message type returns an empty string.
        /// </summary>
        static protected string getParentMessageType(HL72xMessageType msgType, HL72xSubMessageType subMsgType)
        {
            if (msgType.Equals(HL72xMessageType.ADT))
                return "ADT_A01";
            else
                return string.Empty;

            //not used for A08 message types at this time
        }

        /// <summary>
        /// Runs the prompt gathering for one collection: addPrompts_main once, then
        /// addPrompts_singleDate for each date from addPrompts_getCorrectedPromptCollDateList.
        /// Cancellation is checked before any work and again before each date, so a cancelled run
        /// stops between dates and leaves the collection partly filled. For three dates with no
        /// cancellation, singleDate runs three times in list order. A null or empty date list skips
        /// the per-date phase.
        /// </summary>
        public virtual void addPrompts(HL7PromptCollection promptColl, HL7Service hl7Service, AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return;

            // A null collection is rejected before any subclass code runs.
            if (promptColl == null) throw new Exception();
            addPrompts_main(promptColl, hl7Service, appDataCont, dataParameters);

            //here we want to visit each of the "patient's" dates
            List<DateTime> dateList = addPrompts_getCorrectedPromptCollDateList(promptColl);
            if (ValneVo.NotNullOrEmpty<DateTime>(dateList))
            {
                foreach (DateTime date in dateList)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return;
                    addPrompts_singleDate(promptColl, hl7Service, appDataCont, dataParameters, date);
                }
            }
        }

        /// <summary>
        /// Subclasses can override this to filter or reorder the dates. The base returns the
        /// collection's own dateSortedList, not a copy.
        /// </summary>
        public virtual List<DateTime> addPrompts_getCorrectedPromptCollDateList(HL7PromptCollection promptColl)
        {
            return promptColl.dateSortedList;
        }

        /// <summary>
        /// The base throws, so every subclass used with addPrompts must override this.
        /// </summary>
        public virtual void addPrompts_main(HL7PromptCollection promptColl, HL7Service hl7Service, AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The base does nothing, so systems without per-date prompts need no override.
        /// </summary>
        public virtual void addPrompts_singleDate(HL7PromptCollection promptColl, HL7Service hl7Service, AppDataContainer_ValvaRel appDataCont, HL7DataParameters dataParameters, DateTime date)
        {

        }

        public virtual List<string> getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting()
        {
            return null;
        }

        /// <summary>
        /// By default syncing uses the same name list as prompting, which is null in the base.
        /// </summary>
        public virtual List<string> getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Syncing()
        {
            return getPrompt_PatientWithInfo_DataRetrievalNameList_Exclusive_Prompting();
        }


        /// <summary>
        /// Runs create and then send for the given patients, writing each outcome to the task's
        /// error tracker. When procWrap is null the tracker stays null and is still passed to
        /// addStr. Sending is attempted only if createMessages returns true. The result is true
        /// only when both steps report success, and the messages say "some or all", so true does
        /// not mean every patient was handled.
        /// </summary>
        public bool createAndSendMessages(List<PatientWithInfo> patWList, ThreadWrapper bwWrap)
        {
            NORMETOErrorTracker errorTracker = null;
            if (procWrap != null)
                errorTracker = ((ItemizedGroup_TaskData)procWrap).errorTracker;

            // Only the cancellation wrapper is passed to the create step; the send overload used
            // below takes the patient list alone.
            CreateMessages_Wrapper wrap = new CreateMessages_Wrapper(bwWrap);
            if (!createMessages(wrap, patWList))
            {
                NORMETOErrorTracker.addStr(errorTracker, "Error: Failed to create any HL7 messages.", true);
                return false;
            }

            NORMETOErrorTracker.addStr(errorTracker, "Successfully created some or all desired HL7 messages.", true);
            if (!sendMessages(patWList))
            {
                NORMETOErrorTracker.addStr(errorTracker, "Error: Failed to send any HL7 messages.", true);
                return false;
            }

            NORMETOErrorTracker.addStr(errorTracker, "Successfully sent some or all desired HL7 messages.", true);
            return true;
        }

        /// <summary>
        /// The base throws; subclasses that drive messages through a service action override this
        /// overload.
        /// </summary>
        public virtual bool createMessages(HL7ServiceActionWrapper saWrap, Company comp)
        {
            throw new NotImplementedException();
        }

        public virtual bool createMessages(CreateMessages_Wrapper wrap, List<PatientWithInfo> patWList)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The base throws; this send overload receives the shared SendMessage_Wrapper timestamp
        /// and tracker along with the action wrapper.
        /// </summary>
        public virtual bool sendMessages(SendMessage_Wrapper wrap, HL7ServiceActionWrapper saWrap)
        {
            throw new NotImplementedException();
        }

        public virtual bool sendMessages(List<PatientWithInfo> patWList)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The base throws. Subclasses that write messages to disk override this. The tracker is
        /// passed by ref, so an override may replace it.
        /// </summary>
        public virtual bool saveMessage(HL7ServiceAction sa, string outputPath, ref NORMETOErrorTracker errorTracker)
        {
            throw new NotImplementedException();
        }






        public virtual bool retrieveMessageResponseInfo()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The base returns false, meaning no responses were retrieved, so systems without a
        /// response channel need no override.
        /// </summary>
        public virtual bool retrieveMessageResponses(ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            return false;
        }



        /// <summary>
        /// Accessing this on the base throws, so callers must only use it on subclasses that supply
        /// a generator.
        /// </summary>
        public virtual HL7MessageGenerator MessageGenerator
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region Class HL7MessageGenerator

        /// <summary>
        /// Template for building one HL7 v2 message. The public createHL72xMessage calls
        /// startGenerateHL72xMessage, then the subclass's generateHL72xMessage, then
        /// endGenerateHL72xMessage. For Custom generators the subclass fills segTypeList and
        /// fieldValueColl; for Nhapi generators it must set nhapiMsg. State lives in fields, so one
        /// instance builds one message at a time.
        /// </summary>
        public abstract class HL7MessageGenerator
        {
            public enum GeneratorType
            {
                Custom,
                Nhapi
            }

            protected HL72xMessageType msgType;
            protected HL72xSubMessageType subMsgType;

            /// <summary>
            /// Filled by getHL72xSegments. endGenerateHL72xMessage passes this list, in its
            /// original order, to the custom message creator.
            /// </summary>
            protected List<HL7SegmentType> segTypeList;
            /// <summary>
            /// A sorted copy of segTypeList, rebuilt on each Custom run after getHL72xSegments.
            /// </summary>
            protected List<HL7SegmentType> segTypeSortedList;
            protected HL7FieldValueCollection fieldValueColl;

            protected GeneratorType generatorType;

            protected string serviceSettingsXml;
            protected HL7Action.ActionType action;
            protected Company comp;
            protected PatientWithInfo patW;
            protected HL7ServiceActionWrapper saWrap;

            /// <summary>
            /// Cleared at the start of every run. For Nhapi generators, generateHL72xMessage must
            /// assign it or endGenerateHL72xMessage returns false.
            /// </summary>
            protected NHapi.Base.Model.IMessage nhapiMsg;
            /// <summary>
            /// Created on first use and kept across later runs on the same instance. The Custom
            /// path replaces it with the creator's output.
            /// </summary>
            protected HL7MessageWrapper msgWrap;
            protected Output output;

            public NORMETOErrorTracker errorTracker;




            /// <summary>
            /// Result of one build. The message text and control id are set only on success, while
            /// msgTypeStr is set before generation starts.
            /// </summary>
            public class Output
            {
                public string msg;

                public string msgTypeStr;
                public string npi;
                public int msgNum;
                public string msgCtrlId;

                public Output()
                {

                }
            }

            /// <summary>
            /// Subclasses supply the message-type string that createHL72xMessage stores in Output
            /// before generation.
            /// </summary>
            protected abstract void getMsgTypeStr(out string msgTypeStr);


            protected HL7MessageGenerator(GeneratorType generatorType, string serviceSettingsXml, Company comp, NORMETOErrorTracker errorTracker)
            {
                this.generatorType = generatorType;
                this.serviceSettingsXml = serviceSettingsXml;
                this.comp = comp;
                this.errorTracker = errorTracker;
            }

            /// <summary>
            /// Must be called before the parameterless createHL72xMessage overload, which does not
            /// set action, patient or message type itself.
            /// </summary>
            protected void set(HL7Action.ActionType action, PatientWithInfo patW, HL72xMessageType msgType)
            {
                this.action = action;
                this.patW = patW;
                this.msgType = msgType;
            }

            /// <summary>
            /// Uses the state already set by set(). A new Output is returned through the out
            /// parameter and also kept in the field, so subclass code can reach it during
            /// generation. On failure the caller gets an Output with only msgTypeStr filled.
            /// </summary>
            public bool createHL72xMessage(out Output output)
            {
                output = this.output = new Output();
                getMsgTypeStr(out this.output.msgTypeStr);

                
                if (!mainGenerateHL72xMessage())
                {
                    //don't clear fieldValueColl since we're not using a setter
                    return false;
                }

                output.msg = msgWrap.msg.ToString();
                output.msgCtrlId = msgWrap.msgCtrlId;
                return true;
            }

            /// <summary>
            /// Sets the action wrapper, company and message type, and takes the patient from
            /// saWrap.promptColl.patWInfo, so saWrap and its promptColl must be non-null. It then
            /// runs the same pipeline as the other overload.
            /// </summary>
            public bool createHL72xMessage(HL7ServiceActionWrapper saWrap, Company comp, HL72xMessageType msgType, out Output output)
            {
                output = this.output = new Output();

                this.saWrap = saWrap;
                patW = saWrap.promptColl.patWInfo;
                this.comp = comp;
                this.msgType = msgType;
                getMsgTypeStr(out this.output.msgTypeStr);

                
                if (!mainGenerateHL72xMessage())
                {
                    return false;
                }

                output.msg = msgWrap.msg.ToString();
                output.msgCtrlId = msgWrap.msgCtrlId;
                return true;
            }

            
            /// <summary>
            /// Step order matters: start prepares the containers and segment lists that
            /// generateHL72xMessage fills, and end turns them into text.
            /// </summary>
            private bool mainGenerateHL72xMessage()
            {
                startGenerateHL72xMessage();
                generateHL72xMessage();
                return endGenerateHL72xMessage();
            }

            /// <summary>
            /// Resets the NHapi message so a previous run's message cannot be encoded again. For
            /// Custom generators it also makes sure the field collection exists and the
            /// process-wide field and segment dictionaries are set up once. It then asks the
            /// subclass for its segments and keeps a sorted copy of them.
            /// </summary>
            private void startGenerateHL72xMessage()
            {
                nhapiMsg = null;
                if (msgWrap == null)
                    msgWrap = new HL7MessageWrapper();

                if (generatorType.Equals(GeneratorType.Custom))
                {
                    if (fieldValueColl == null)
                        fieldValueColl = new HL7FieldValueCollection();

                    if (HL7FieldDictionary.fieldDict == null)
                        HL7FieldDictionary.SetupFieldDictionary();
                    if (HL7SegmentDictionary.sDict == null)
                        HL7SegmentDictionary.SetupSegmentDictionary();

                    getHL72xSegments();

                    segTypeSortedList = ValneVo.getNewList<HL7SegmentType>(segTypeList);
                    // The copy is sorted with HL7SegmentType.CompareSegmentType, while segTypeList
                    // keeps the order the subclass gave.
                    ValneVo.Sort<HL7SegmentType>(ref segTypeSortedList, HL7SegmentType.CompareSegmentType());
                }
            }

            /// <summary>
            /// Fails if no wrapper exists or an error was flagged on it. Custom generators hand the
            /// segments and field values to HL7MessageCreator, which supplies a new msgWrap through
            /// its out parameter. Nhapi generators need nhapiMsg set and encode it with NHapi's
            /// PipeParser into pipe-delimited text. Any other generator type returns false.
            /// </summary>
            private bool endGenerateHL72xMessage()
            {
                if (msgWrap == null || msgWrap.errExists) return false;
                else if (generatorType.Equals(GeneratorType.Custom))
                {
                    return new HL7MessageCreator().createCustomMessage(segTypeList, fieldValueColl, out msgWrap);
                }
                else if (generatorType.Equals(GeneratorType.Nhapi))
                {
                    if (nhapiMsg == null) return false;

                    // A fresh StringBuilder replaces any text left from an earlier run, so only
                    // this message is returned.
                    msgWrap.msg = new StringBuilder();
                    msgWrap.msg.Append(new NHapi.Base.Parser.PipeParser().Encode(nhapiMsg));
                    return true;
                }
                return false;
            }

            protected abstract void getHL72xSegments();
            protected abstract void generateHL72xMessage();

            /// <summary>
            /// Encodes a plain string CCD including some escape characters for the new line (\\x000d\\\\x000A\\) and base64 encodes/zips the rest of it
            /// </summary>
            /// <param name="plainCcd">A string that contains a plain CCD</param>
            /// <param name="encodedCcd">A base64-encoded, zipped CCD that features the correct HL7 escape characters</param>
            /// <returns>True if the method completed successfully, false otherwise</returns>
            public static bool encodeCcd(string plainCcd, out string encodedCcd)
            {
                // HL7 escape sequences for carriage return and line feed, placed between the MIME
                // header lines.
                string newLineElement = @"\x000d\\x000A\";
                encodedCcd = null;
                if (string.IsNullOrEmpty(plainCcd)) return false;

                byte[] fileContents = null;
                // The zipped result from CNIGZip.Zip replaces plainCcd, and that replaced value is
                // what gets base64 encoded next.
                plainCcd = CNIGZip.Zip(plainCcd, out fileContents, true);

                string plainText = null;
                if (!NORMETOString.EncodeToBase64(plainCcd, out plainText)) return false;

                StringBuilder neededText = new StringBuilder();

                // The header lines are written in a fixed order, each followed by the escaped line
                // break, before the base64 payload is appended.
                neededText.Append("MIME-Version:1.0");
                neededText.Append(newLineElement);
                neededText.Append("Content-Type:multipart/related;boundary=\"HL7-CDA-boundary\"");
                neededText.Append(newLineElement);
                neededText.Append("type=\"text/xml\";start=\"\"");
                neededText.Append(newLineElement);
                neededText.Append("Content-Transfer-Encoding:BASE64");
                neededText.Append(newLineElement);
                neededText.Append("--HL7-CDA-boundary");
                neededText.Append(newLineElement);
                neededText.Append("Content-Type:text/xml;charset=\"US-ASCII\"");
                neededText.Append(newLineElement);
                neededText.Append("Content-ID:<>");
                neededText.Append(newLineElement);

                neededText.Append(plainText); //base-64 encode and zip and format
                // This replacement runs over the whole assembled text, headers and payload alike,
                // turning each literal "0x0d0a" into the escaped line break.
                neededText.Replace("0x0d0a", newLineElement);

                encodedCcd = neededText.ToString();
                return true;
            }
        }

        #endregion

        #region File Classes

        /// <summary>
        /// Serializable holder for a list of MessageData records; the list starts null.
        /// </summary>
        [Serializable]
        public class MessageDataContainer
        {
            public List<MessageData> msgDataList;

            public MessageDataContainer()
            {

            }
        }

        /// <summary>
        /// One saved message record. Number and id are nullable so a record can be stored before
        /// they are known.
        /// </summary>
        [Serializable]
        public class MessageData
        {
            public string msgType;
            public int? msgNum;
            public int? msgEmpid;
            public string msgFilePath;

            public MessageData()
            {
            }
        }

        #endregion

        #region Enumerations

        public enum RalnedorItemType
        {
            None,
            [System.ComponentModel.Description("Patient")]
            Patient,
        }

        /// <summary>
        /// The integer order of these values drives CompareHie, so reordering members changes sort
        /// results. The Description text is what getDtForListOf and CompareHieName show and
        /// compare.
        /// </summary>
        public enum HIE
        {
            None,
            [System.ComponentModel.Description("AOA MORE")]
            AOA_MORE,
            [System.ComponentModel.Description("Kentucky Health Information Exchange")]
            KentuckyHIE,
            [System.ComponentModel.Description("MyHealth (Oklahoma)")]
            MyHealthOklahoma,
            [System.ComponentModel.Description("OneHealthPort (Washington State)")]
            OneHealthPortWashingtonState,
            [System.ComponentModel.Description("Ellkay Lab")]
            EllkayLab,
            [System.ComponentModel.Description("Eyecare Leaders")]
            [BindingAttribute("EyecareLeaderHl7PatientId")]
            EyecareLeaders,
            [System.ComponentModel.Description("MI7")]
            [BindingAttribute("Mi7Hl7PatientId")]
            MI7,
            [System.ComponentModel.Description("Heathcare Registries")]
            HealthcareRegistries,
            [System.ComponentModel.Description("FHIR Server")]
            FHIR_Server,
            [System.ComponentModel.Description("MIPS")]
            MIPS,
            BACKUP,
            [System.ComponentModel.Description("Optix")]
            Optix
        }

        /// <summary>
        /// Only ADT, ORM and DFT have codes in getMessageType; the other members map to an empty
        /// string there.
        /// </summary>
        public enum HL72xMessageType
        {
            MDM,
            QRY,
            ADT,
            ORM,
            DFT,
            ACK
        }

        /// <summary>
        /// Trigger events. getSubMessageType gives codes only for A04, A08, O01 and P03.
        /// </summary>
        public enum HL72xSubMessageType
        {
            T02,
            T09,
            T12,
            A04,        //ADT
            A08,        //ADT
            O01,        //ORM
            P03         //DFT P03
        }

        #endregion

        #region Comparers


        public class ComparerClasses
        {
            /// <summary>
            /// Orders systems by the numeric value of Hie. A system with no Hie sorts before any
            /// system that has one, and two without Hie compare equal. For example, KentuckyHIE (2)
            /// sorts after AOA_MORE (1).
            /// </summary>
            public class CompareHie : IComparer<HIESystem>
            {
                public static int CompareStatic(HIESystem a, HIESystem b)
                {
                    if (!a.Hie.HasValue)
                    {
                        if (!b.Hie.HasValue) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (!b.Hie.HasValue) return 1;
                        else return NORMETOInt.CompareNormal().Compare((int)a.Hie.Value, (int)b.Hie.Value);
                    }
                }

                public int Compare(HIESystem a, HIESystem b)
                {
                    return CompareStatic(a, b);
                }
            }

            /// <summary>
            /// Orders systems by the ordinal string comparison of their Hie descriptions from
            /// MeldeVo.GetEnumDescription, not by enum value.
            /// </summary>
            public class CompareHieName : IComparer<HIESystem>
            {
                public static int CompareStatic(HIESystem a, HIESystem b)
                {
                    return string.Compare(MeldeVo.GetEnumDescription(a.Hie), MeldeVo.GetEnumDescription(b.Hie));
                }

                public int Compare(HIESystem a, HIESystem b)
                {
                    return CompareStatic(a, b);
                }
            }
        }



        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static protected IComparer<HIESystem> HieComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static protected IComparer<HIESystem> HieNameComparer = null;


        /// <summary>
        /// Creates the comparer on first call and returns the same instance afterwards. There is no
        /// lock here, so two threads calling it at once may each create one.
        /// </summary>
        static public IComparer<HIESystem> CompareHie()
        {
            if (null == HieComparer) HieComparer = new ComparerClasses.CompareHie();
            return HieComparer;
        }

        /// <summary>
        /// Same create-once pattern as CompareHie, for the description-based comparer.
        /// </summary>
        static public IComparer<HIESystem> CompareHieName()
        {
            if (null == HieNameComparer) HieNameComparer = new ComparerClasses.CompareHieName();
            return HieNameComparer;
        }

        #endregion

        #region Supplemental Data Classes

        /// <summary>
        /// Non-generic contract exposing only the segment-listing step of message generation.
        /// </summary>
        protected interface IHl7MessageGenerator //non-generic
        {
            void getHL72xSegments();
        }

        #endregion
    }
}
