/*
 * Wraps a MedRecProblem with its account, provider and file ids, and moves problems between stored
 * files, lists and a ListView. Local problems are read as file kind 17, deserialized from XML,
 * tagged with their file id and sorted by start date; populateListView merges them with external
 * ones and filters rows by status. save picks external or local storage from sourceType and from
 * whether a file id exists. DataHandler keeps one shared, lock-guarded cached list for the current
 * account, and nested comparers order wrappers by the problem's effective start date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using DORSAREN;

namespace normeto.libs
{
    /// <summary>
    /// Event payload carrying the wrapper whose problem changed.
    /// </summary>
    public class ProblemUpdatedEventArgs : EventArgs
    {
        public problemWrapper problemWrapper;

        public ProblemUpdatedEventArgs(problemWrapper wrap)
        {
            this.problemWrapper = wrap;
        }
    }

    /// <summary>
    /// The public constructors with a problem argument replace a null problem with a new empty
    /// MedRecProblem, so Problem is not null; the parameterless and private constructors leave it
    /// unset.
    /// </summary>
    public class problemWrapper : Wrapper
    {
        private MedRecProblem prob;
        /// <summary>
        /// Null means the origin is unknown, and save then takes the local path.
        /// </summary>
        [XmlIgnore]
        public SourceType? sourceType;

        public problemWrapper()
        {
        }
        public problemWrapper(MedRecProblem prob, int acctid)
            : base(acctid)
        {
            if (prob == null)
            {
                this.prob = new MedRecProblem();
            }
            else
            {
                this.prob = prob;
            }
        }
        public problemWrapper(MedRecProblem prob, int acctid, Employee provider)
            : base(acctid, provider)
        {
            if (prob == null)
            {
                this.prob = new MedRecProblem();
            }
            else
            {
                this.prob = prob;
            }
        }
        /// <summary>
        /// Only for use when creating a problemWrapper from a file with its associated filenumber
        /// </summary>
        /// <param name="filenumber"></param>
        /// <param name="prob"></param>
        /// <param name="acctid"></param>
        /// <param name="provider"></param>
        public problemWrapper(int filenumber, MedRecProblem prob, int acctid, Employee provider)
            : base(acctid, provider)
        {
            if (prob == null)
            {
                this.prob = new MedRecProblem();
            }
            else
            {
                this.prob = prob;
            }

            // addToDatabase uses a positive filenumber as the file kind in place of 17.
            this.filenumber = filenumber;
        }

        #region Property Calls
        public MedRecProblem Problem
        {
            get
            {
                return prob;
            }
            set
            {
                prob = value;
            }
        }
        #endregion


        /// <summary>
        /// Returns 0 when no provider is attached.
        /// </summary>
        public int getProviderEmpID()
        {
            if (provider != null)
                return provider.empid;
            else
                return 0;
        }
        public string getProblemXMLString()
        {
            return NORMETOAdmin.XmlSerializeToString(this.Problem);
        }
        /// <summary>
        /// The problem's XML text converted with StrToByteArray, the same form the save paths pass
        /// to updateEhrFile.
        /// </summary>
        public byte[] getProblemBytes()
        {
            return StrToByteArray(getProblemXMLString());
        }

        private problemWrapper(int acctid, NORMETOAdmin admin, Employee provider)
            : base(acctid, provider)
        {
        }
        /// <summary>
        /// Loads every stored problem file for the account through the given admin, wraps each one
        /// with the given provider and its file id, and sorts them newest start date first. Unlike
        /// convertFilesToProblemWrappers it leaves sourceType null, and the audit wrapper is handed
        /// back through alAddWrap for the caller to record.
        /// </summary>
        public static List<problemWrapper> listProblems(int acctid, NORMETOAdmin admin, Employee provider,
            out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<problemWrapper> retval = new List<problemWrapper>();
            File[] files = admin.getEHRFiles(acctid, 17, out alAddWrap);
            for (int ii = 0; ii < files.Length; ii++)
            {
                problemWrapper medHist = new problemWrapper(NORMETOAdmin.Deserialize<MedRecProblem>(ByteArrayToStr(files[ii].data), true), acctid,
                    provider);
                medHist.fid = files[ii].fid;
                retval.Add(medHist);
            }
            retval.Sort(MedRecProblemComparer.Descending);
            return retval;
        }

        /// <summary>
        /// Local problems come first, then external ones from getMedRecDiagsExternal. Each source's
        /// audit wrapper is recorded as a View action before the next call overwrites alAddWrap.
        /// The combined list is passed on without another sort.
        /// </summary>
        public static void populateListView(ListView listview, int acctid, bool showAll)
        {
            List<problemWrapper> problems = new List<problemWrapper>();
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            problems.AddRange(retrieveProblemsFromDatabase(acctid, out alAddWrap));
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            problems.AddRange(NORMETOAdmin.Admin.getMedRecDiagsExternal(acctid, out alAddWrap));
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            populateListView(listview, problems, showAll);
        }
        public static void populateListView(ListView listview, List<problemWrapper> problems, bool showAll)
        {
            // Rebuilds columns and rows from scratch, so repeated calls do not stack columns.
            listview.Columns.Clear();
            listview.Items.Clear();

            listview.View = View.Details;
            listview.BorderStyle = BorderStyle.FixedSingle;

            ColumnHeader columnHeader = new ColumnHeader();
            columnHeader.Text = "Date";
            columnHeader.TextAlign = HorizontalAlignment.Left;
            columnHeader.Width = 80;

            ColumnHeader columnHeader2 = new ColumnHeader();
            columnHeader2.Text = "Type";
            columnHeader2.TextAlign = HorizontalAlignment.Left;
            columnHeader2.Width = 80;

            ColumnHeader columnHeader3 = new ColumnHeader();
            columnHeader3.Text = "Status";
            columnHeader3.TextAlign = HorizontalAlignment.Left;
            columnHeader3.Width = 80;

            ColumnHeader columnHeader4 = new ColumnHeader();
            columnHeader4.Text = "Problem Name";
            columnHeader4.TextAlign = HorizontalAlignment.Left;
            columnHeader4.Width = 250;

            listview.Columns.AddRange(new ColumnHeader[] { columnHeader, columnHeader2, columnHeader3, columnHeader4 });
            listview.ForeColor = System.Drawing.Color.Black;
            listview.FullRowSelect = true;
            listview.GridLines = true;
            listview.MultiSelect = false;
            listview.UseCompatibleStateImageBehavior = false;

            if (problems.Count > 0)
            {
                // Null entries fail the type test and are skipped.
                foreach (object item in problems)
                {
                    if (item is problemWrapper)
                    {
                        problemWrapper prob = (problemWrapper)item;
                        // Without showAll only problems whose status text is empty or exactly
                        // "Active" (ordinal, case-sensitive) get a row: statuses "Active",
                        // "Resolved" and "" give two rows.
                        if ((String.IsNullOrEmpty(prob.Problem.status.Text)
                             || prob.Problem.status.Text.Equals("Active")) || showAll)
                        {
                            // A missing type shows as an empty cell.
                            ListViewItem newitem = new ListViewItem(new String[] { prob.Problem.startDate.ToShortDateString(),
                                                                   prob.Problem.type != null ? prob.Problem.type.Text : "",
                                                                   prob.Problem.status.Text,
                                                                   prob.Problem.code.Text });
                            // Tag keeps the wrapper so a selected row leads back to its problem;
                            // the placeholder rows below set Tag to null so handlers can tell them
                            // apart.
                            newitem.Tag = prob;
                            listview.Items.Add(newitem);
                        }
                    }
                }
                // Special cases
                if (listview.Items.Count == 0)
                {
                    // Every problem was filtered out, so a hint row points the user to Show All.
                    ListViewItem item = new ListViewItem(new String[] { String.Empty, String.Empty, String.Empty, "Click 'Show All' to View Complete List" });
                    item.Tag = null;
                    listview.Items.Add(item);
                }
            }
            else
            {
                ListViewItem item = new ListViewItem(new String[] { String.Empty, String.Empty, String.Empty, "Empty List" });
                item.Tag = null;
                listview.Items.Add(item);
            }
        }


        /// <summary>
        /// Retrieves problems from the database, puts them into a list and returns it
        /// </summary>
        public static List<problemWrapper> retrieveProblemsFromDatabase(int acctid,
            out AuditLog_RecordAction.AddWrapper alAddWrap)
        { return retrieveProblemsFromDatabase(acctid, false, out alAddWrap); }
        /// <summary>
        /// Reads file kind 17 for the account; ignoreAuditLog goes to getEHRFiles, and the overload
        /// above passes false.
        /// </summary>
        public static List<problemWrapper> retrieveProblemsFromDatabase(int acctid, bool ignoreAuditLog,
            out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            File[] files = NORMETOAdmin.Admin.getEHRFiles(acctid, 17, ignoreAuditLog, out alAddWrap);
            return convertFilesToProblemWrappers(normeto.opti.utilities.NORMETOArray.ToList(files, false));
        }

        /// <summary>
        /// Converts the database files into problems, puts them into a list sorted by start date and returns it
        /// </summary>
        public static List<problemWrapper> convertFilesToProblemWrappers(List<File> fileList)
        {
            // A null or empty file list yields a new empty list.
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(fileList))
                return new List<problemWrapper>();

            List<problemWrapper> outList = new List<problemWrapper>();

            for (int ii = 0; ii < fileList.Count; ii++)
            {
                // Each file's bytes are decoded with ByteArrayToStr and deserialized as a
                // MedRecProblem; the wrapper takes the file's own acctid and no provider.
                MedRecProblem prob = NORMETOAdmin.Deserialize<MedRecProblem>(ByteArrayToStr(fileList[ii].data), true);
                problemWrapper medHist = new problemWrapper(prob, fileList[ii].acctid, null);
                // Marks these problems as local, so save later routes them to updateDatabase or
                // addToDatabase.
                medHist.sourceType = SourceType.RALNEDOR;
                medHist.fid = fileList[ii].fid;
                outList.Add(medHist);
            }
            // Oldest start date first, the opposite of the order listProblems uses.
            outList.Sort(MedRecProblemComparer.Ascending);

            return outList;
        }
        public static string[] getProblemSnomed(int acctid, NORMETOAdmin admin, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<problemWrapper> probList = retrieveProblemsFromDatabase(acctid, out alAddWrap);
            // Labels the audit record with what was read, before the list is scanned.
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Problem SNOMED Codes");
            List<string> retList = new List<string>();

            for (int ii = 0; ii < probList.Count; ii++)
            {
                // Skips problems with no problem object, no code object or an empty Code; the code
                // is read through SelectableObject to get its Code rather than the display Text
                // used elsewhere.
                if (probList[ii].prob != null && probList[ii].prob.code != null && !String.IsNullOrEmpty(((normeto.opti.utilities.SelectableObject)probList[ii].prob.code).Code))
                    retList.Add(((normeto.opti.utilities.SelectableObject)probList[ii].prob.code).Code);
            }
            return retList.ToArray();
        }
        /// <summary>
        /// Start Date,Problem Name per line, or a comma separated list of problem names when summary is set
        /// </summary>
        public static string getProblemString(int acctid, NORMETOAdmin admin, bool summary, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<problemWrapper> probList = retrieveProblemsFromDatabase(acctid, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Problem Code Descriptions");

            StringBuilder retStrb = new StringBuilder();

            // Per-line mode writes "date,name" with AppendLine, so the text ends with a line
            // break; summary mode appends "name, " for each problem.
            foreach (problemWrapper prob in probList)
            {
                if (!summary) retStrb.AppendLine(prob.prob.startDate.ToShortDateString() + ","
                                                + prob.Problem.code.Text);
                else retStrb.Append(prob.Problem.code.Text + ", ");
            }
            // The builder is empty only when the account has no stored problems, because every
            // problem appends at least a separator or a line break.
            if (retStrb.Length == 0)
                return "No Active Problems";
            else
            {
                // Drops the trailing ", ": names A and B build "A, B, " and return "A, B".
                if (summary)
                    retStrb.Length = retStrb.Length - 2;
                return retStrb.ToString();
            }
        }

        /// <summary>
        /// Saves the problem to the appropriate location in the database.
        /// </summary>
        public void save(bool ignoreHl7Sync)
        {
            // A null sourceType counts as local. External problems that already have a file id are
            // rewritten in place, and new ones go through saveDiagExternal.
            if (sourceType.HasValue && sourceType.Equals(SourceType.External))
            {
                prob.lastModifiedDate = DateTime.Now;
                if (this.fid > 0)//already exists
                    NORMETOAdmin.Admin.updateEhrFile(this.fid, StrToByteArray(NORMETOAdmin.XmlSerializeToString(prob)),
                        13, NORMETOAdmin.DataViewType.Problem, ignoreHl7Sync, acctid, 0);
                else
                    NORMETOAdmin.Admin.saveDiagExternal(acctid, this, ignoreHl7Sync);
            }
            else
            {
                // Local problems with a positive fid update their file; the rest are added as new
                // files.
                if (this.fid > 0)
                    updateDatabase(ignoreHl7Sync);
                else
                    addToDatabase(ignoreHl7Sync);
            }
        }
        private void addToDatabase(bool ignoreHl7Sync)
        {//add this problem to the database for easier retrieval
            prob.lastModifiedDate = DateTime.Now;
            // A filenumber set by the file constructor decides the file kind; otherwise kind 17 is
            // used, which retrieveProblemsFromDatabase reads back.
            if (filenumber > 0)
                addToDatabase(filenumber, NORMETOAdmin.XmlSerializeToString(this.Problem), this.Problem,
                    NORMETOAdmin.DataViewType.Problem, ignoreHl7Sync, 0);
            else
                addToDatabase(17, NORMETOAdmin.XmlSerializeToString(this.Problem), this.Problem,
                    NORMETOAdmin.DataViewType.Problem, ignoreHl7Sync, 0);
        }


        /// <summary>
        /// Overwrites the XML of file fid after stamping lastModifiedDate.
        /// </summary>
        private void updateDatabase(bool ignoreHl7Sync)
        {
            prob.lastModifiedDate = DateTime.Now;
            NORMETOAdmin.Admin.updateEhrFile(fid, StrToByteArray(NORMETOAdmin.XmlSerializeToString(prob)),
                0, NORMETOAdmin.DataViewType.Problem, ignoreHl7Sync, acctid, 0);
        }
        /// <summary>
        /// Removes the stored file by fid; DataHandler.removeProblem drops the matching cached
        /// wrapper.
        /// </summary>
        public void removeFromDatabase()
        {
            NORMETOAdmin.Admin.removeEhrFile(fid, NORMETOAdmin.DataViewType.Problem);
        }

        #region String Functions
        public override string ToString()
        {
            if (this.prob != null)
                return prob.ToString();
            else
                return String.Empty;
        }
        #endregion

        /// <summary>
        /// Stores the problem list of the current patient so that there is only one DataHandler for problems in the program
        /// </summary>
        public class DataHandler
        {
            /// <summary>
            /// Guards acctid and problemWrapList in every instance call.
            /// </summary>
            private readonly object instLockObj = new object();
            private int acctid;
            private List<problemWrapper> problemWrapList;

            /// <summary>
            /// Set once the shared instance exists; the lock plus the second check stop two threads
            /// from each creating one.
            /// </summary>
            private static bool dataHandler_isInit = false;
            private static readonly object dataHandler_lockObj = new object();
            private static DataHandler dataHandler;



            public static DataHandler DataHandlerProp
            {
                get
                {
                    if (!dataHandler_isInit)
                    {
                        lock (dataHandler_lockObj)
                        {
                            if (!dataHandler_isInit)
                            {
                                dataHandler = new DataHandler();
                                dataHandler_isInit = true;
                            }
                        }
                    }
                    return dataHandler;
                }
            }


            /// <summary>
            /// Switching to another account clears the cache first. Because isNewLoad starts true,
            /// each call for a valid account reloads from the database and sorts the result with
            /// CompareFid. An acctid below 1 returns null, and alAddWrap stays null.
            /// </summary>
            public List<problemWrapper> getProblemList(int acctid, bool refresh, out AuditLog_RecordAction.AddWrapper alAddWrap)
            {
                alAddWrap = null;
                lock (instLockObj)
                {
                    bool isNewLoad = true;
                    if (!acctid.Equals(this.acctid))
                    {//the problem list can change per patient
                        this.acctid = acctid;
                        this.problemWrapList = null;
                    }
                    if (this.acctid < 1)
                        return null;

                    if (isNewLoad || refresh)
                    {
                        problemWrapList = problemWrapper.retrieveProblemsFromDatabase(this.acctid, out alAddWrap);
                        normeto.opti.utilities.ValneVo.Sort(ref problemWrapList, CompareFid());
                    }

                    // Callers get the result of ValneVo.getNewList rather than the cached field
                    // itself.
                    return normeto.opti.utilities.ValneVo.getNewList(this.problemWrapList);
                }
            }





            /// <summary>
            /// A function to remove problem wrappers from this object's list when outside functions want to remove them
            /// </summary>
            /// <param name="acctid"></param>
            /// <param name="fid"></param>
            public void removeProblem(int acctid, int fid)
            {
                lock (instLockObj)
                {
                    // Does nothing when the account is invalid, differs from the cached one, or
                    // fid is below 1.
                    if (acctid < 1 || !acctid.Equals(this.acctid) || fid < 1)
                        return;

                    //Find item to remove
                    problemWrapper probWrapSearch = new problemWrapper();
                    // The probe carries only fid, which CompareFid matches against the cached
                    // list.
                    probWrapSearch.fid = fid;

                    int? foundIndex = null;
                    problemWrapper probWrap_found = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching
                        (probWrapSearch, this.problemWrapList, CompareFid(), false, out foundIndex);

                    //Remove item from list if found
                    if (probWrap_found == null || foundIndex.HasValue == false)
                        return;
                    // Drops the first match from the cached list.
                    normeto.opti.utilities.ValneVo.RemoveAt(this.problemWrapList, foundIndex.Value);
                }
            }
        }//class DataHandler



        public class ListContainer : Wrapper.ListContainer<problemWrapper>
        {
            public ListContainer()
                : base()
            {
            }
            /// <summary>
            /// Chains first so the base setup runs before the flag is set.
            /// </summary>
            public ListContainer(bool ignoreAuditLog) : this()
            {
                this.ignoreAuditLog = ignoreAuditLog;
            }
        }

        #region COMPARERS
        public class ComparerClasses
        {
            public class CompareEffectiveStartDate : IComparer<problemWrapper>
            {
                public int Compare(problemWrapper a, problemWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Wrappers with no Problem sort first and two of them compare equal; all others
                /// defer to MedRecProblem.CompareEffectiveStartDate.
                /// </summary>
                public static int CompareStatic(problemWrapper a, problemWrapper b)
                {
                    if (a.Problem == null)
                    {
                        if (b.Problem == null)
                            return 0;
                        else
                            return -1;
                    }
                    if (b.Problem == null)
                        return 1;

                    return MedRecProblem.CompareEffectiveStartDate().Compare(a.Problem, b.Problem);
                }
            }
            public class CompareEffectiveStartDateAndCode : IComparer<problemWrapper>
            {
                public int Compare(problemWrapper a, problemWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Same null rule, deferring to MedRecProblem's start date and code comparer.
                /// </summary>
                public static int CompareStatic(problemWrapper a, problemWrapper b)
                {
                    if (a.Problem == null)
                    {
                        if (b.Problem == null)
                            return 0;
                        else
                            return -1;
                    }
                    if (b.Problem == null)
                        return 1;

                    return MedRecProblem.CompareEffectiveStartDateAndCode().Compare(a.Problem, b.Problem);
                }
            }
        }

        #endregion
        #region COMPARERS
        [NonSerialized, XmlIgnore]
        private static IComparer<problemWrapper> EffectiveStartDateComparer;
        [NonSerialized, XmlIgnore]
        private static IComparer<problemWrapper> EffectiveStartDateAndCodeComparer;
        /// <summary>
        /// Created on the first call and reused after that; excluded from binary and XML
        /// serialization.
        /// </summary>
        public static IComparer<problemWrapper> CompareEffectiveStartDate()
        {
            if (EffectiveStartDateComparer == null)
                EffectiveStartDateComparer = new ComparerClasses.CompareEffectiveStartDate();
            return EffectiveStartDateComparer;
        }
        public static IComparer<problemWrapper> CompareEffectiveStartDateAndCode()
        {
            if (EffectiveStartDateAndCodeComparer == null)
                EffectiveStartDateAndCodeComparer = new ComparerClasses.CompareEffectiveStartDateAndCode();
            return EffectiveStartDateAndCodeComparer;
        }

        #endregion

        /// <summary>
        /// convertFilesToProblemWrappers tags every file-read problem with the first value, and
        /// save sends only External problems to the external store.
        /// </summary>
        public enum SourceType
        {
            RALNEDOR,//Local Database
            External
        }
    }
}
