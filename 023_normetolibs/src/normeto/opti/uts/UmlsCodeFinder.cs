/*
 * Searches remote terminology code systems and returns the matches as a sorted list of Code
 * objects, normally on a background task. getCodesMatchingAsync stops any running work on the
 * instance's lazily created Task, packs the query into TaskData and starts it. The task's search
 * callback calls performRequest, which fills wrap.codes through searchUmls. taskCompleted then
 * raises the caller's codesUpdated event with that same wrap. getTicket provides the auth token
 * used by searchUmls and by AccessGudidWS. Thin static wrappers expose RxNorm property lookups.
 */
using System.Collections.Generic;

using normeto.opti.umls.restful.search;
using System.ComponentModel;
using System;
using normeto.opti.umls.restful;

namespace normeto.opti.uts
{
    public class UmlsCodeFinder
    {
        private const int numberOfCodeSystems = 7;

        private bool proc_isInit = false;
        private readonly object proc_lockObj = new object();
        private Task proc = null;
        /// <summary>
        /// Double-checked locking ensures that concurrent first calls create only one Task per
        /// instance. The flag is set only after proc is assigned, inside the lock.
        /// </summary>
        private Task Proc
        {
            get
            {
                if (!proc_isInit)
                {
                    lock (proc_lockObj)
                    {
                        if (!proc_isInit)
                        {
                            proc = new Task();
                            proc_isInit = true;
                        }
                    }
                }
                return proc;
            }
        }

        /// <summary>
        /// Static and shared by all instances; every read and write goes through the lock.
        /// </summary>
        private static readonly object proxyGrantTicket_lockObj = new object();
        private static string proxyGrantTicket = null;
        private static string ProxyGrantTicket
        {
            get { lock (proxyGrantTicket_lockObj) return proxyGrantTicket; }
            set { lock (proxyGrantTicket_lockObj) proxyGrantTicket = value; }
        }

        public void cancelProcess() {
            Proc.stop();
        }
        public bool isBusy() {
            return Proc.isBusy();
        }

        /// <summary>
        /// Returns the TaskData immediately. Codes appear later in wrap.codes and are announced
        /// through codesUpdated. Because any running task is stopped first, a newer call on the
        /// same instance replaces an unfinished earlier search.
        /// </summary>
        public Task.TaskData getCodesMatchingAsync(EventHandler<Task.CodesUpdatedEventArgs> codesUpdated, string searchCodeText, SearchType retrievalType, List<CodeSystems> codeSystems) {
            Proc.stop();    //interrupt existing

            Task.TaskData wrap = new Task.TaskData(Task.search, 
                Task.taskCompleted, 
                Task.TaskType.Search, 
                codesUpdated, 
                retrievalType, 
                searchCodeText, 
                codeSystems);
            Proc.runTask(wrap);

            return wrap;
        }

        /// <summary>
        /// Makes up to five attempts, logging each failure and sleeping one second after it. The
        /// worst case therefore waits about five seconds before returning null. It also returns
        /// null when no MainRestTicketClient exists. The first call that does not throw is returned
        /// as-is, even if its value is empty.
        /// </summary>
        public static string getTicket(bool forceRefresh)
        {
            RestTicketClient rt = RestTicketClient.MainRestTicketClient;
            if (rt != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        string x = rt.getToken(forceRefresh);
                        return x;
                    }
                    catch (Exception ex)
                    {
                        normeto.opti.utilities.Logger.Write(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) +  "Problem getting ticket from UTS" + VelteRix.NORMETO_System_Exception.printMessage(ex,false));
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                }
            }
            return null;
        }

        public static void performRequest(Task.TaskData wrap) {
            wrap.codes = searchUmls(wrap.searchType, wrap.searchCodeText, wrap.codeSystems, null);
        }

        /// <summary>
        /// A null or empty list, or any list containing All, is replaced with eight default
        /// systems; RXNORM is not among them. Each enum value is then mapped to source
        /// abbreviations, and HCPCS expands to three. Example: [LOINC, HCPCS] becomes ["LNC",
        /// "HCDT", "HCPT", "HCPCS"].
        /// </summary>
        private static List<normeto.libs.Code> searchUmls(SearchType searchType, string searchText, List<CodeSystems> codeSystems, List<string> restApi_versions) {
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(codeSystems) || normeto.opti.utilities.ValneVo.Contains(codeSystems, CodeSystems.All)) {
                codeSystems = new List<CodeSystems>();
                codeSystems.Add(CodeSystems.ICD10);
                codeSystems.Add(CodeSystems.ICD9CM);
                codeSystems.Add(CodeSystems.LOINC);
                codeSystems.Add(CodeSystems.SNOMED_CT);
                codeSystems.Add(CodeSystems.CPT);
                codeSystems.Add(CodeSystems.HCPCS);
                codeSystems.Add(CodeSystems.ICD10CM);
                codeSystems.Add(CodeSystems.NDC);
            }
            

            List<string> t_sabs = new List<string>();
            foreach (CodeSystems t in codeSystems) {
                if (t.Equals(CodeSystems.ICD10)) {
                    t_sabs.Add("ICD10");
                }
                else if (t.Equals(CodeSystems.ICD9CM)) {
                    t_sabs.Add("ICD9CM");
                }
                else if (t.Equals(CodeSystems.LOINC)) {
                    t_sabs.Add("LNC");
                }
                else if (t.Equals(CodeSystems.SNOMED_CT)) {
                    t_sabs.Add("SNOMEDCT_US");
                }
                else if (t.Equals(CodeSystems.CPT)) {
                    t_sabs.Add("CPT");
                }
                else if (t.Equals(CodeSystems.HCPCS)) {
                    t_sabs.Add("HCDT");
                    t_sabs.Add("HCPT");
                    t_sabs.Add("HCPCS");
                }
                else if (t.Equals(CodeSystems.ICD10CM)) {
                    t_sabs.Add("ICD10CM");
                }
                else if (t.Equals(CodeSystems.RXNORM)) {
                    t_sabs.Add("RXNORM");
                }
                else if (t.Equals(CodeSystems.NDC)) {
                    t_sabs.Add("MTHSPL");
                }
            }


            string ticket = getTicket(true);

            List<normeto.libs.Code> codes = new List<normeto.libs.Code>();
            List<normeto.opti.umls.restful.classes.ResultElement> results = null;

            // Makes at most two attempts. If the search throws, a fresh ticket is fetched and the
            // search is retried, and a success breaks out of the loop. The loop also stops when
            // the application is ending. If both attempts fail, results stays null and an empty
            // list is returned.
            for (int i = 0; i < 2; i++) {
                if (normeto.opti.utilities.RensaFen.ApplicationEnding) break;

                try {
                    string inputType = null;
                    string match = null;
                    string returnIdType = null;
                    // DescriptionSearch matches words against term text, while CodeSearch matches
                    // the code exactly. Both return codes.
                    if (searchType.Equals(SearchType.DescriptionSearch)) {
                        inputType = "atom";                     
                        match = "words";
                        returnIdType = "code";
                    }
                    else if (searchType.Equals(SearchType.CodeSearch)) {
                        inputType = "code";
                        match = "exact";
                        returnIdType = "code";
                    }

                    results = normeto.opti.umls.restful.search.SearchTerms.SearchTerm(ticket, null, searchText, inputType, match, t_sabs, returnIdType, 1, 1, 1000);
                }
                catch (Exception ex)
                {
                    ticket = getTicket(true);
                    continue;
                }
                break;
            }

            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(results))
            {
                for (int j = 0; j < results.Count; j++)
                {
                    normeto.libs.Code tempCode = new normeto.libs.Code();
                    normeto.opti.umls.restful.classes.ResultElement r = results[j];
                    string ui = r.Ui;
                    string name = r.Name;
                    string cs = r.RootSource;

                    tempCode.CodeStr = ui;
                    tempCode.Description = name;
                    tempCode.CodeSystem = cs;

                    // Results whose identifier is "NONE" are skipped rather than returned as
                    // codes.
                    if (String.Equals(tempCode.CodeStr, "NONE"))
                    {
                        continue;
                    }

                    // Each code is inserted in sorted position using a comparer over code,
                    // description and system, so the list stays ordered as it grows.
                    normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref codes, tempCode, normeto.libs.Code.CompareCodeAndDescAndSystem(), false);
                }
            }
            return codes;
        }

        public static string[] getRxNormPropertyNames()
        {
            string[] propNames = RxNorm.WebService.getPropNames();
            return propNames;
        }

        public static RxNorm.Propconcept[] getRxNormAllProperties(string rxcui)
        {
            RxNorm.Propconcept[] rxNormProps = normeto.opti.umls.restful.RxNorm.WebService.getAllProperties(rxcui, new string[] { "ALL" });
            return rxNormProps;
        }

        /// <summary>
        /// Binds the search and completion callbacks to the shared task runner through TaskData.
        /// </summary>
        public class Task : normeto.opti.utilities.NORMETOTask
        {
            public class TaskData : normeto.opti.utilities.NORMETOTaskData {
                private readonly object lockObj = new object();
                public object LockObj { get { return lockObj; } }
                private TaskType task;
                public TaskType TaskProp { get { return task; } }
                public SearchType searchType;
                public EventHandler<CodesUpdatedEventArgs> codesUpdated;

                public string searchCodeText;  //for search
                public List<CodeSystems> codeSystems;  //for search
                public string code;                     //for code lookup
                public CodeSystems codeSystem;          //for code lookup
                public List<normeto.libs.Code> codes;       //for code lookup
                public List<global::attributeDTO> attributeList;           //for code lookup

                /// <summary>
                /// The search and completion callbacks are passed to the base class, and async is
                /// forced on, so runTask runs the work off the caller's thread.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, TaskType task, EventHandler<CodesUpdatedEventArgs> codesUpdated, 
                    SearchType searchType, string searchCodeText, List<CodeSystems> codeSystems) :
                    base(taskAction, taskCompleted, null, false, false, false, null, false)
                {
                    this.async = true;
                    this.task = task;
                    this.codesUpdated = codesUpdated;
                    this.searchCodeText = searchCodeText;
                    this.searchType = searchType;
                    this.codeSystems = codeSystems;
                }
            }

            public class CodesUpdatedEventArgs : EventArgs {
                public TaskData wrap;
                public CodesUpdatedEventArgs(TaskData wrap)
                {
                    this.wrap = wrap;
                }
            }

            public enum TaskType{
                Search,
            }

            /// <summary>
            /// Throws when given anything other than TaskData. It returns quietly if the thread was
            /// cancelled. Exceptions from performRequest are swallowed, which leaves wrap.codes
            /// unset.
            /// </summary>
            public static void search(normeto.opti.utilities.NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData)) throw new Exception();
                TaskData wrap = (TaskData)data;
                if (normeto.opti.utilities.ThreadWrapper.cancelled(wrap.threadWrap)) return;
                try
                {
                    performRequest(wrap);
                }
                catch (System.Exception ex) { }
            }

            /// <summary>
            /// Raises codesUpdated with a null sender and the same TaskData that the search filled.
            /// A cancelled task raises no event.
            /// </summary>
            public static void taskCompleted(normeto.opti.utilities.NORMETOTaskData data)
            {
                if (data == null || !(data is TaskData)) throw new Exception();
                TaskData wrap = (TaskData)data;
                if (normeto.opti.utilities.ThreadWrapper.cancelled(wrap.threadWrap)) return;
                try
                {
                    if (wrap.codesUpdated != null) wrap.codesUpdated(null, new CodesUpdatedEventArgs(wrap));
                }
                catch (System.Exception ex) { }
            }
        }

        public enum SearchType
        {
            CodeSearch = 0,
            DescriptionSearch,
        }

        /// <summary>
        /// The numeric values are not in declaration order, so code that stores or compares these
        /// values relies on the numbers, not on their position. searchUmls maps members with its
        /// own if-chain and never reads these Description attributes.
        /// </summary>
        public enum CodeSystems
        {
            All = 0,
            
            [Description("Drug File")]
            NDC = 9,

            [Description("LNC")]
            LOINC = 1,
            [Description("SNOMEDCT_US")]
            SNOMED_CT = 2,
            [Description("ICD9CM")]
            ICD9CM = 3,
            [Description("ICD10")]
            ICD10 = 4,
            [Description("CPT")]
            CPT = 5,
            [Description("HCPCS")]
            HCPCS = 6,
            [Description("ICD10CM")]
            ICD10CM = 7,

            [Description("RXNORM")]
            RXNORM = 8
        }
    }
}
