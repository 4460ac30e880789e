/*
 * Lets a user search for codes by code text or description across several sources at once and hand
 * one chosen result back to the caller. Each edit to the text box clears the shown and stored
 * results, cancels running searches and restarts a two-second timer. When the timer fires,
 * startSearch picks code or description mode and launches the GarteLix database, SQLite table,
 * local value-set and UMLS searches for whichever configured lists are non-empty. Each source
 * reports through its own handler, which merges codes into two shared sorted lists under one lock
 * and rebuilds the list view. The user checks one row, and Save raises the codeSet callback with
 * that code and the stored location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.DatabaseCodeSearch;
using WrapperEventArgs = normeto.libs.DatabaseCodeSearch.DatabaseCodeSearch.Task.WrapperEventArgs;
using normeto.opti.uts;
using normeto.opti.utilities;
using VelteRix;
using System.Timers;

namespace Callaren
{
    /// <summary>
    /// Form holding the search configuration passed to its constructors and the merged results of
    /// every search it starts.
    /// </summary>
    public class CodeFinderPage : Form
    {
        // Var Declaration

        readonly object sqliteCmdWrapList_lockObj = new object();
        /// <summary>
        /// Guards umlsWrapList, as sqliteCmdWrapList_lockObj guards sqliteCmdWrapList; both lists
        /// are cleared at the start of every startSearch run.
        /// </summary>
        readonly object umlsWrapList_lockObj = new object();

        /// <summary>
        /// Caller's callback, raised by saveBtn_Click only when a row is checked.
        /// </summary>
        private EventHandler<CodeSetEventArgs> codeSet;

        /// <summary>
        /// Search configuration set once by the constructor; a null or empty list turns off the
        /// matching search in startSearch.
        /// </summary>
        private List<CodeType.GarteLix_Db_Code_Tables> garteLixDbCodeTableList;
        private List<CodeType.Type> sqliteCodeTypeList;
        private List<LocalSQLCommander.DataRetrievalWrapper> sqliteDataRetrievalWrapList;
        private List<UmlsCodeFinder.CodeSystems> umlsCodeSystems;
        /// <summary>
        /// Passed back unchanged inside the CodeSetWrapper, so the caller gets the location it
        /// supplied.
        /// </summary>
        private Nullable<Point> location;

        /// <summary>
        /// One helper per source; each is cancelled on every edit and on close, and their isBusy
        /// results decide when the status reads Completed.
        /// </summary>
        private DatabaseCodeSearch dbCodeSearch;
        private UmlsCodeFinder umlsCodeFinder;
        private LocalSQLCommander localSqlCommander;

        /// <summary>
        /// Handler delegates built once in the constructor and passed to every search call, so each
        /// source always reports to the same target method.
        /// </summary>
        private EventHandler<WrapperEventArgs> dbCodesUpdated;
        private EventHandler<UmlsCodeFinder.Task.CodesUpdatedEventArgs> remoteCodesUpdated;
        private EventHandler<LocalSQLCommander.Task.SQLiteEventArgs> localCodesUpdated;

        /// <summary>
        /// Task handles returned by the SQLite and UMLS search calls, collected under their lock
        /// objects.
        /// </summary>
        private List<LocalSQLCommander.Task.TaskData> sqliteCmdWrapList;
        private List<UmlsCodeFinder.Task.TaskData> umlsWrapList;

        /// <summary>
        /// Guards both result lists, which the three result handlers fill and textBox_TextChanged
        /// empties.
        /// </summary>
        readonly object matchingCodeList_lockObj = new object();
        /// <summary>
        /// The same codes in two orders: this one by code, whose insert result decides whether a
        /// code goes on; the other by description, which fills the list view.
        /// </summary>
        private List<Code> matchingCodeSortedList = null;
        private List<Code> matchingCodeDescSortedList = null;

        private System.ComponentModel.IContainer components = null;

        private TextBox descriptionTextBox;
        private Label label2;
        private Button saveBtn;
        private Button button1;
        private NORMETOListView codeListView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Label label3;
        private Label statusLabel;

        readonly object textBox_TextChanged_Timer_LockObj = new object();
        /// <summary>
        /// Created on first use by the TextBox_TextChanged_Timer property; its Elapsed event starts
        /// the search.
        /// </summary>
        private System.Timers.Timer textBox_TextChanged_Timer = null;
        private System.Timers.Timer TextBox_TextChanged_Timer
        {
            // Builds the 2000 ms timer under the lock, so only one instance is ever created;
            // AutoReset stays true and the Elapsed handler stops the timer itself.
            get
            {
                lock (textBox_TextChanged_Timer_LockObj)
                {
                    if (textBox_TextChanged_Timer == null)
                    {
                        textBox_TextChanged_Timer = new System.Timers.Timer(2000);
                        textBox_TextChanged_Timer.AutoReset = true;
                        textBox_TextChanged_Timer.Elapsed += textBox_TextChanged_Timer_Elapsed;
                    }
                }
                return textBox_TextChanged_Timer;
            }
        }
        // Constructors

        public CodeFinderPage(EventHandler<CodeSetEventArgs> codeSet,
                              List<UmlsCodeFinder.CodeSystems> umlsCodeSystems)
            : this(codeSet, (List<CodeType.GarteLix_Db_Code_Tables>)null, (Nullable<CodeType.Type>)null, umlsCodeSystems, null) { }

        /// <summary>
        /// Wraps the single sqliteCodeType in a one-element list, or passes null when it has no
        /// value; no GarteLix tables and no data-retrieval list are searched.
        /// </summary>
        public CodeFinderPage(EventHandler<CodeSetEventArgs> codeSet,
                              Nullable<CodeType.Type> sqliteCodeType, List<UmlsCodeFinder.CodeSystems> umlsCodeSystems, Nullable<Point> location)
            : this(codeSet, null, (sqliteCodeType.HasValue ? new List<CodeType.Type> { sqliteCodeType.Value } : null),
                   null, umlsCodeSystems, location) { }

        /// <summary>
        /// Same wrapping of sqliteCodeType as above, but the caller's GarteLix tables are searched
        /// too.
        /// </summary>
        public CodeFinderPage(EventHandler<CodeSetEventArgs> codeSet,
                              List<CodeType.GarteLix_Db_Code_Tables> garteLixDbCodeTableList,
                              Nullable<CodeType.Type> sqliteCodeType, List<UmlsCodeFinder.CodeSystems> umlsCodeSystems, Nullable<Point> location)
            : this(codeSet, garteLixDbCodeTableList, (sqliteCodeType.HasValue ? new List<CodeType.Type> { sqliteCodeType.Value } : null),
                   null, umlsCodeSystems, location) { }

        /// <summary>
        /// Takes the SQLite type list and data-retrieval list as given; no GarteLix tables are
        /// searched.
        /// </summary>
        public CodeFinderPage(EventHandler<CodeSetEventArgs> codeSet,
                              List<CodeType.Type> sqliteCodeTypeList,
                              List<LocalSQLCommander.DataRetrievalWrapper> sqliteDataRetrievalWrapList,
                              List<UmlsCodeFinder.CodeSystems> umlsCodeSystems, Nullable<Point> location)
            : this(codeSet, null, sqliteCodeTypeList, sqliteDataRetrievalWrapList, umlsCodeSystems, location) { }

        /// <summary>
        /// Every other constructor ends here. It stores the configuration, builds the controls,
        /// creates the handler delegates and the three searchers and wires events; no search runs
        /// until the user edits the text box.
        /// </summary>
        public CodeFinderPage(EventHandler<CodeSetEventArgs> codeSet,
                              List<CodeType.GarteLix_Db_Code_Tables> garteLixDbCodeTableList,
                              List<CodeType.Type> sqliteCodeTypeList,
                              List<LocalSQLCommander.DataRetrievalWrapper> sqliteDataRetrievalWrapList,
                              List<UmlsCodeFinder.CodeSystems> umlsCodeSystems, Nullable<Point> location)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            this.codeSet = codeSet;
            this.garteLixDbCodeTableList = garteLixDbCodeTableList;
            this.sqliteCodeTypeList = sqliteCodeTypeList;
            this.sqliteDataRetrievalWrapList = sqliteDataRetrievalWrapList;
            this.umlsCodeSystems = umlsCodeSystems;
            this.location = location;

            // Controls must exist before the settings and event wiring below touch them.
            InitializeComponent();

            codeListView.AllowColumnReorder = false;

            this.dbCodesUpdated = new EventHandler<WrapperEventArgs>(dbCodesUpdated_Target);
            this.remoteCodesUpdated = new EventHandler<UmlsCodeFinder.Task.CodesUpdatedEventArgs>(remoteCodesUpdated_Target);
            this.localCodesUpdated = new EventHandler<LocalSQLCommander.Task.SQLiteEventArgs>(localCodesUpdated_Target);

            // codeListView_ItemChecked is wired here and is detached and reattached around batch
            // changes to the list view elsewhere.
            descriptionTextBox.TextChanged += textBox_TextChanged;
            codeListView.ItemChecked += codeListView_ItemChecked;

            this.dbCodeSearch = new DatabaseCodeSearch();
            this.umlsCodeFinder = new UmlsCodeFinder();
            this.localSqlCommander = new LocalSQLCommander();

            this.FormClosing += this_FormClosing;

            codeListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);

            codeListView.AllowSortByColumn = true;

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then lets the base Form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        // Event

        private void this_FormClosing(Object sender, FormClosingEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // Cancels all three searches when the form closes, whether through Save, the Close
            // button or the window frame.
            this.dbCodeSearch.cancelProcess();
            this.localSqlCommander.cancelProcess();
            this.umlsCodeFinder.cancelProcess();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private void closeBtn_Click(Object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Takes the first checked row, which is the only one since the ItemChecked handler keeps
        /// at most one row checked. Raises codeSet only when a row is checked and closes the form
        /// either way.
        /// </summary>
        private void saveBtn_Click(Object sender, EventArgs e)
        {
            Code code = null;

            // Find Selected Item From Primary ListView
            lock (codeListView)
            {
                // Locks the list view object, the same lock attempt_reload_codeListView and
                // uncheckAll_ListView take while changing items.
                if (codeListView.CheckedItems.Count > 0)
                    code = (Code)codeListView.CheckedItems[0].Tag;
            }

            // With nothing checked, Save acts like Close and the caller hears nothing.
            if (code != null)
            {
                // Construct Target Code Set Wrapper
                CodeSetWrapper codeSetWrapper = new CodeSetWrapper(code, this.location);

                // Inform Caller Object Of Result
                this.codeSet(this, new CodeSetEventArgs(codeSetWrapper));
            }

            // Close Form
            Close();
        }


        /// <summary>
        /// Runs on each text change: wipes shown and stored results, cancels searches in flight and
        /// restarts the countdown, so results for older text are dropped.
        /// </summary>
        private void textBox_TextChanged(Object sender, EventArgs e)
        {
            // Update Label Text
            statusLabel.Text = "Looking";

            // Clear Previous Results
            codeListView.Items.Clear();

            // Cleared under the lock because result handlers take the same lock while inserting.
            lock (matchingCodeList_lockObj)
            {
                ValneVo.Clear(matchingCodeSortedList);
                ValneVo.Clear(matchingCodeDescSortedList);
            }

            // Attempt To Cancel Any Previous Processing
            this.dbCodeSearch.cancelProcess();
            this.localSqlCommander.cancelProcess();
            this.umlsCodeFinder.cancelProcess();

            // Stop then Start resets the 2000 ms countdown; typing "diab" quickly starts one
            // search about two seconds after the last key, not four.
            lock (textBox_TextChanged_Timer_LockObj)
            {
                // Start Text Box Timer
                TextBox_TextChanged_Timer.Stop();
                TextBox_TextChanged_Timer.Start();
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no SynchronizingObject
        /// is set. The timer is stopped first so AutoReset does not repeat the search every two
        /// seconds.
        /// </summary>
        private void textBox_TextChanged_Timer_Elapsed(Object Sender, EventArgs e)
        {
            lock (textBox_TextChanged_Timer_LockObj)
            {
                // Stop Timer When Elapsed
                TextBox_TextChanged_Timer.Stop();
            }

            startSearch();
        }

        /// <summary>
        /// Launches one search per enabled source for the current text; the sources report to their
        /// handlers, which merge results and refresh the view.
        /// </summary>
        private void startSearch()
        {
            // Clear Previous Task List
            lock (sqliteCmdWrapList_lockObj)
                ValneVo.Clear(sqliteCmdWrapList);
            lock (umlsWrapList_lockObj)
                ValneVo.Clear(umlsWrapList);

            // Text shorter than three characters starts nothing, so the list view stays empty
            // after the clear in textBox_TextChanged.
            if (!string.IsNullOrEmpty(this.descriptionTextBox.Text) && this.descriptionTextBox.Text.Length > 2)
            {
                // Determine Search Type
                bool isCodeSearch = false;
                // Two or more digits anywhere switch to code mode: "E11.9" turns it on at its
                // second digit, while "vitamin B1" has one digit and stays a description search.
                int numberOfMatchesFound = 0;
                foreach (char c in this.descriptionTextBox.Text.ToCharArray())
                {
                    if (Char.IsDigit(c))
                    {
                        numberOfMatchesFound++;
                        if (numberOfMatchesFound > 1)
                        {
                            isCodeSearch = true;
                            break;
                        }
                    }
                }

                //
                // Database Search
                //

                // Search Database Code(s)
                if (ValneVo.NotNullOrEmpty(this.garteLixDbCodeTableList))
                {
                    // The same text is matched against codes or descriptions depending on the
                    // mode.
                    DatabaseCodeSearch.CodeSearchType codeType = DatabaseCodeSearch.CodeSearchType.DESCRIPTION;

                    if (isCodeSearch)
                        codeType = DatabaseCodeSearch.CodeSearchType.CODE;

                    this.dbCodeSearch.searchCodes(this.garteLixDbCodeTableList, codeType, descriptionTextBox.Text, this.dbCodesUpdated);
                }

                // Search Sqlite Code(s)
                if (ValneVo.NotNullOrEmpty(this.sqliteCodeTypeList))
                {
                    // The row cap grows with the number of types: two types give LIMIT 200 on each
                    // query.
                    int limit = this.sqliteCodeTypeList.Count * 100;
                    foreach (CodeType.Type sqliteCodeType in this.sqliteCodeTypeList)
                    {
                        // Types with no matching branch fall back to the ICD9CM table, and
                        // ALL_IN_UMLS_DB sets null so no query is built for it. CPT is set by the
                        // first check and left alone by the chain after it.
                        Nullable<LocalSQLCommander.TableName> sqliteTableName = LocalSQLCommander.TableName.ICD9CM;
                        if (sqliteCodeTypeList != null)
                        {
                            if (sqliteCodeType.Equals(CodeType.Type.CPT))
                                sqliteTableName = LocalSQLCommander.TableName.CPT;
                            if (sqliteCodeType.Equals(CodeType.Type.ICD_10_CM))
                                sqliteTableName = LocalSQLCommander.TableName.ICD10CM;
                            else if (sqliteCodeType.Equals(CodeType.Type.RX_NORM))
                                sqliteTableName = LocalSQLCommander.TableName.RXNORM;
                            else if (sqliteCodeType.Equals(CodeType.Type.ICD9_CM))
                                sqliteTableName = LocalSQLCommander.TableName.ICD9CM;
                            else if (sqliteCodeType.Equals(CodeType.Type.UMLS_IMMUNIZATIONS))
                                sqliteTableName = LocalSQLCommander.TableName.UMLS_IMMUNIZATIONS;
                            else if (sqliteCodeType.Equals(CodeType.Type.ALL_IN_UMLS_DB))
                                sqliteTableName = null;
                        }

                        if (sqliteTableName != null)
                        {
                            // Builds for example SELECT code,description,class,system FROM <table>
                            // WHERE description LIKE '%asthma%' LIMIT 100; with the table text
                            // taken from MeldeVo.GetEnumDescription.
                            StringBuilder queryBuilder = new StringBuilder("SELECT");
                            queryBuilder.Append(" " + this.getColumnString(sqliteTableName.Value));
                            queryBuilder.Append(" FROM");
                            queryBuilder.Append(" " + MeldeVo.GetEnumDescription(sqliteTableName));
                            queryBuilder.Append(" WHERE");
                            if (isCodeSearch)
                                queryBuilder.Append(" code");
                            else
                                queryBuilder.Append(" description");
                            queryBuilder.Append(" LIKE '%");
                            // Each single quote is doubled, so text such as "Crohn's" stays inside
                            // the SQL string literal.
                            queryBuilder.Append(this.descriptionTextBox.Text.Replace("'", "''"));
                            queryBuilder.Append("%'");

                            // Add Code System Name To Query
                            if (ValneVo.NotNullOrEmpty(this.umlsCodeSystems))
                            {
                                // Only RXNORM entries add a filter, one AND system clause per
                                // entry; other code systems leave the query unchanged.
                                foreach (UmlsCodeFinder.CodeSystems codeSystem in this.umlsCodeSystems)
                                {
                                    bool flag = false;
                                    if (codeSystem.Equals(UmlsCodeFinder.CodeSystems.RXNORM))
                                        flag = true;

                                    if (flag)
                                    {
                                        queryBuilder.Append(" AND system = '");
                                        queryBuilder.Append(MeldeVo.GetEnumDescription(codeSystem));
                                        queryBuilder.Append("'");
                                    }
                                }
                            }
                            queryBuilder.Append(" LIMIT ").Append(limit.ToString()).Append(";");

                            // Search Code
                            LocalSQLCommander.Task.TaskData sqliteCmdWrap = this.localSqlCommander.SelectSystemCodes(true, this.localCodesUpdated,
                                queryBuilder.ToString(), sqliteTableName);
                            lock (sqliteCmdWrapList_lockObj)
                                ValneVo.Add(ref sqliteCmdWrapList, sqliteCmdWrap);
                        }
                    }
                }

                // Search Local Database(s)
                if (ValneVo.NotNullOrEmpty(this.sqliteDataRetrievalWrapList))
                {
                    foreach (LocalSQLCommander.DataRetrievalWrapper wrap in this.sqliteDataRetrievalWrapList)
                    {
                        // Only these six files are searched, all through the value-set query with
                        // the cqmValueSetCodes column list; other files in the list are skipped.
                        // The text goes in the code argument in code mode and the description
                        // argument otherwise, with the other argument null.
                        if (wrap.file.Equals(LocalSQLCommander.FileName.MEDLINEPLUS_ENGLISH) ||
                           wrap.file.Equals(LocalSQLCommander.FileName.MEDLINEPLUS_SPANISH) ||
                           wrap.file.Equals(LocalSQLCommander.FileName.ADVISOR_ENGLISH) ||
                           wrap.file.Equals(LocalSQLCommander.FileName.ADVISOR_SPANISH) ||
                           wrap.file.Equals(LocalSQLCommander.FileName.ACD_EDU_DB) ||
                           wrap.file.Equals(LocalSQLCommander.FileName.CQM_VALUE_SETS))
                        {
                            // CQM Value Sets
                            localSqlCommander.SelectCqmValueSetCodesForValueSet(true, this.localCodesUpdated,
                                wrap.file, getColumnString(LocalSQLCommander.TableName.cqmValueSetCodes),
                                (isCodeSearch ? descriptionTextBox.Text : null), (!isCodeSearch ? descriptionTextBox.Text : null), wrap.valueSetList);
                        }
                    }
                }

                //
                // Search Remote Code(s)
                //
                if (ValneVo.NotNullOrEmpty(this.umlsCodeSystems))
                {
                    // One remote request covers every configured UMLS code system in the chosen
                    // mode.
                    UmlsCodeFinder.Task.TaskData umlsWrap = umlsCodeFinder.getCodesMatchingAsync(remoteCodesUpdated, descriptionTextBox.Text,
                        (isCodeSearch) ? UmlsCodeFinder.SearchType.CodeSearch : UmlsCodeFinder.SearchType.DescriptionSearch, this.umlsCodeSystems);

                    // Add To Task List
                    lock (umlsWrapList_lockObj)
                        ValneVo.Add(ref umlsWrapList, umlsWrap);
                }
            }
        }

        // Return String Containing Columns For Specified Db File & Table
        private string getColumnString(LocalSQLCommander.TableName tableName)
        {
            // Maps a table to the four columns it selects, in code, description, class, system
            // order; cqmValueSetCodes selects the empty literal '' third to keep four columns. Any
            // other table gives null.
            if (tableName.Equals(LocalSQLCommander.TableName.ICD10CM))
                return "code,description,hl72x_system,display_system";
            else
                if (tableName.Equals(LocalSQLCommander.TableName.CPT))
                    return "code,description,class,display_system";
                else
                    if (tableName.Equals(LocalSQLCommander.TableName.ICD9CM) || tableName.Equals(LocalSQLCommander.TableName.RXNORM))
                        return "code,description,class,system";
                    else
                        if (tableName.Equals(LocalSQLCommander.TableName.UMLS_IMMUNIZATIONS))
                            return "code,description,class,code_system";
                        else
                            if (tableName.Equals(LocalSQLCommander.TableName.cqmValueSetCodes))
                                return "code,description,'',codeSystem";
                            else
                                return null;
        }

        /// <summary>
        /// Handles GarteLix results: like the two handlers below it, it merges the codes, then
        /// rebuilds the whole list view.
        /// </summary>
        private void dbCodesUpdated_Target(Object sender, WrapperEventArgs e)
        {
            // Check Evet Itself For Being Null
            if (e == null || e.data == null)
                return;

            //Check wrap's Code List For Being Null Or Empty
            if (ValneVo.NotNullOrEmpty(e.data.CodeList))
            {
                foreach (Code cd in e.data.CodeList)
                {
                    // The lock is taken per code, so other handlers and textBox_TextChanged can
                    // run between inserts. The description list gets a code only when the
                    // code-sorted insert returns true, so a code that list refuses stays out of
                    // the display list too.
                    lock (matchingCodeList_lockObj)
                    {
                        // Insert Into List Of Matching Codes
                        if (ValneVo.InsertIntoSortedList(ref matchingCodeSortedList, cd, Code.CompareCode()))
                            ValneVo.InsertIntoSortedList(ref matchingCodeDescSortedList, cd, Code.CompareDesc(), true);
                    }
                }
            }

            // Reload Code List View
            attempt_reload_codeListView();
        }

        /// <summary>
        /// SQLite results arrive as a DataTable and are turned into Code objects before the same
        /// merge.
        /// </summary>
        private void localCodesUpdated_Target(Object sender, LocalSQLCommander.Task.SQLiteEventArgs e)
        {
            // Check Evet Itself For Being Null
            if (e == null || e.wrap == null)
                return;

            // Check Result Table For Being Null
            if (e.wrap.ResultDT != null)
            {
                List<Code> matchingCodes = Code.ConvertDataTableToCodes(e.wrap.ResultDT);
                if (ValneVo.NotNullOrEmpty(matchingCodes))
                {
                    foreach (Code cd in matchingCodes)
                    {
                        lock (matchingCodeList_lockObj)
                        {
                            // Insert Into List Of Matching Codes
                            if (ValneVo.InsertIntoSortedList(ref matchingCodeSortedList, cd, Code.CompareCode()))
                                ValneVo.InsertIntoSortedList(ref matchingCodeDescSortedList, cd, Code.CompareDesc(), true);
                        }
                    }
                }
            }

            // Reload Code List View
            attempt_reload_codeListView();
        }

        /// <summary>
        /// Handles UMLS results with the same merge and rebuild.
        /// </summary>
        private void remoteCodesUpdated_Target(Object sender, UmlsCodeFinder.Task.CodesUpdatedEventArgs e)
        {
            // Check Evet Itself For Being Null
            if (e == null || e.wrap == null)
                return;

            //Check wrap's Code List For Being Null Or Empty
            if (ValneVo.NotNullOrEmpty(e.wrap.codes))
            {
                foreach (Code cd in e.wrap.codes)
                {
                    lock (matchingCodeList_lockObj)
                    {
                        // Insert Into List Of Matching Codes
                        if (ValneVo.InsertIntoSortedList(ref matchingCodeSortedList, cd, Code.CompareCode()))
                            ValneVo.InsertIntoSortedList(ref matchingCodeDescSortedList, cd, Code.CompareDesc(), true);
                    }
                }
            }

            // Reload Code List View
            attempt_reload_codeListView();
        }

        /// <summary>
        /// Rebuilds the view from scratch rather than appending, because merged codes can land
        /// anywhere in description order. Every control change is handed to
        /// UIHelper.UIThreadInvokeSync with the form.
        /// </summary>
        private void attempt_reload_codeListView()
        {
            // Empty List View Before Reloading
            UIHelper.UIThreadInvokeSync(this, delegate
            {
                this.codeListView.Items.Clear();
            });

            // Items are built while holding the result lock, but added to the view after it is
            // released.
            List<ListViewItem> lviList = null;
            lock (matchingCodeList_lockObj)
            {
                // Add Matching Codes To CodeListView
                if (ValneVo.NotNullOrEmpty(matchingCodeDescSortedList))
                {
                    // Subitems follow the Code, Description, Class, System header order, and the
                    // Code object goes in Tag for saveBtn_Click to read back.
                    foreach (Code matchingCd in matchingCodeDescSortedList)
                    {
                        // Get List View Item From Code
                        ListViewItem lvi = new ListViewItem(new String[] { matchingCd.CodeStr, matchingCd.Description, matchingCd.codeClass, matchingCd.CodeSystem });

                        // Uncheck Item
                        lvi.Checked = false;

                        // Set Matching Code Object As Tag
                        lvi.Tag = matchingCd;

                        // Add LVI To List Of LVIs
                        ValneVo.Add(ref lviList, lvi);
                    }
                }
            }


            // Add List Of LVIs To The ListView
            if (ValneVo.NotNullOrEmpty(lviList))
            {
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    lock (this.codeListView)
                    {
                        // ItemChecked is detached while adding, so the new unchecked items do not
                        // run uncheckAll_ListView.
                        this.codeListView.ItemChecked -= codeListView_ItemChecked;
                        this.codeListView.Items.AddRange(lviList.ToArray());
                        this.codeListView.ItemChecked += codeListView_ItemChecked;
                    }
                });
            }

            // Update Label Text
            if (!dbCodeSearch.isBusy() && !localSqlCommander.isBusy() && !umlsCodeFinder.isBusy())
            {
                UIHelper.UIThreadInvokeSync(this, delegate
                {
                    statusLabel.Text = "Completed";
                }
                );
            }
        }

        /// <summary>
        /// Makes the check boxes act as single selection: checking or unchecking any row clears
        /// every other row.
        /// </summary>
        private void codeListView_ItemChecked(Object sender, ItemCheckedEventArgs e)
        {
            if (sender is ListView)
            {
                ListView listView = (ListView)sender;
                this.uncheckAll_ListView(listView, e.Item.Index);
            }
        }

        /// <summary>
        /// Detaches the handler while unchecking, since each item.Checked change would raise
        /// ItemChecked again and call back here.
        /// </summary>
        private void uncheckAll_ListView(ListView listView, int ignoreIndex)
        {
            lock (listView)
            {
                listView.ItemChecked -= codeListView_ItemChecked;

                foreach (ListViewItem item in listView.Items)
                {
                    if (item.Index != ignoreIndex)
                        item.Checked = false;
                }

                listView.ItemChecked += codeListView_ItemChecked;
            }
        }

        /// <summary>
        /// Designer layout: the list view columns are Code, Description, Class, System; saveBtn
        /// goes to saveBtn_Click and button1 to closeBtn_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeFinderPage));
            this.descriptionTextBox = new TextBox();
            this.label2 = new Label();
            this.saveBtn = new Button();
            this.button1 = new Button();
            this.codeListView = new NORMETOListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.label3 = new Label();
            this.statusLabel = new Label();
            this.SuspendLayout();
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.descriptionTextBox.Location = new Point(81, 12);
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new Size(505, 20);
            this.descriptionTextBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 15);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Description:";
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.saveBtn.BackColor = Color.Navy;
            this.saveBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = Color.White;
            this.saveBtn.Location = new Point(12, 380);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new Size(77, 29);
            this.saveBtn.TabIndex = 14;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new EventHandler(this.saveBtn_Click);
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button1.BackColor = Color.Navy;
            this.button1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(97, 380);
            this.button1.Name = "button1";
            this.button1.Size = new Size(77, 29);
            this.button1.TabIndex = 15;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.closeBtn_Click);
            // 
            // codeListView
            // 
            this.codeListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.codeListView.CheckBoxes = true;
            this.codeListView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3,
                this.columnHeader4});
            this.codeListView.FullRowSelect = true;
            this.codeListView.GridLines = true;
            this.codeListView.HideSelection = false;
            this.codeListView.Location = new Point(12, 43);
            this.codeListView.MinimumSize = new Size(574, 313);
            this.codeListView.Name = "codeListView";
            this.codeListView.Size = new Size(574, 331);
            this.codeListView.TabIndex = 16;
            this.codeListView.UseCompatibleStateImageBehavior = false;
            this.codeListView.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Code";
            this.columnHeader1.Width = 114;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 257;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Class";
            this.columnHeader3.Width = 101;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "System";
            this.columnHeader4.Width = 97;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(464, 389);
            this.label3.Name = "label3";
            this.label3.Size = new Size(40, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Status:";
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new Point(506, 389);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(0, 13);
            this.statusLabel.TabIndex = 18;
            // 
            // CodeFinderPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(598, 414);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.codeListView);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.descriptionTextBox);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(614, 453);
            this.Name = "CodeFinderPage";
            this.Text = "Code Finder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
