/*
 * Runs a text search over the chosen code tables on a background task and hands the matches to a
 * caller-supplied handler. searchCodes packs the tables, search type, text and handler into a
 * TaskData whose action is search and whose completion is taskCompleted, then runs it on a single
 * lazily created Task. search fills CodeList on that TaskData, and taskCompleted passes the same
 * object to the handler inside WrapperEventArgs. Because one Task serves every call on an
 * instance, isBusy and cancelProcess act on whichever search that Task is running.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.DatabaseCodeSearch
{
    /// <summary>
    /// Searches the practice database's own code tables (billing codes, ICD-9 and ICD-10 diagnosis
    /// codes) for a code or description containing the typed text, on a task thread, and hands the
    /// matches to the caller's handler as Code objects.
    /// </summary>
    public class DatabaseCodeSearch
    {
        public enum CodeSearchType
        {
            DESCRIPTION,
            CODE
        }

        private readonly object proc_lockObj = new object();
        private Task proc = null;
        /// <summary>
        /// The Task is created on first access under the lock, so threads that race here still end
        /// up sharing one instance.
        /// </summary>
        private Task Proc
        {
            get
            {
                lock (proc_lockObj)
                {
                    if (proc == null)
                        proc = new Task();
                }
                return proc;
            }
        }

        public bool isBusy()
        {
            return Proc.isBusy();
        }

        public void cancelProcess()
        {
            Proc.stop(null);
        }

        public Task.TaskData searchCodes(List<CodeType.GarteLix_Db_Code_Tables> tableList, CodeSearchType searchType, string text,
            EventHandler<Task.WrapperEventArgs> codesUpdated)
        {
            Task.TaskData data = new Task.TaskData(new NORMETOTaskData.TaskAction(Task.search), new NORMETOTaskData.TaskCompleted(Task.taskCompleted),
                tableList, searchType, text, codesUpdated);
            data.async = true;
            // The caller gets back the same TaskData object, whose CodeList the search fills in
            // later.
            Proc.runTask(data);
            return data;
        }

        public class Task : NORMETOTask
        {
            public static void search(NORMETOTaskData data)
            {
                // A null or foreign NORMETOTaskData is rejected, because the fields below exist
                // only on Task.TaskData.
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();

                Task.TaskData wrap = (Task.TaskData)data;
                // When this returns early, CodeList stays null, and taskCompleted still calls the
                // handler unless the search was cancelled.
                if (ThreadWrapper.cancelled(wrap.threadWrap) || string.IsNullOrEmpty(wrap.text) || wrap.tableList == null)
                    return;

                List<Code> codes = new List<Code>();
                // Only billing rows are matched against this lowered text, with each field lowered
                // as well, which makes the billing match case-insensitive. Diagnosis lookups are
                // given the original text instead.
                string text = wrap.text.ToLower();
                foreach (CodeType.GarteLix_Db_Code_Tables table in wrap.tableList)
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;
                    if (table == CodeType.GarteLix_Db_Code_Tables.Billing)
                    {
                        Billing[] bills = NORMETOAdmin.Admin.getBills(false);
                        if (bills == null)
                            continue;
                        foreach (Billing b in bills)
                        {
                            // With CODE the match is on billid, otherwise on description, and it
                            // is a substring match: text "99" matches billid "99213".
                            string field = wrap.searchType == CodeSearchType.CODE ? b.billid : b.description;
                            if (field != null && field.ToLower().Contains(text))
                                codes.Add(new Code(b.billid, b.description) { codeType = new CodeType(CodeType.Type.Billing) });
                        }
                    }
                    else
                    {
                        // Any table other than Billing or Diag_Code_ICD10 is searched as ICD-9.
                        DiagCode.diagType diagType = table == CodeType.GarteLix_Db_Code_Tables.Diag_Code_ICD10 ? DiagCode.diagType.icd10 : DiagCode.diagType.icd9;
                        NORMETOAdmin.diagsearchtype dtype = wrap.searchType == CodeSearchType.CODE ? NORMETOAdmin.diagsearchtype.code : NORMETOAdmin.diagsearchtype.diag;
                        // The lookup does the diagnosis filtering itself, so every row it returns
                        // is added with no further check.
                        DiagCode[] diags = NORMETOAdmin.Admin.getDiagCodesSearchText(wrap.text, dtype, false, diagType);
                        if (diags == null)
                            continue;
                        foreach (DiagCode dc in diags)
                            codes.Add(new Code(dc.code, dc.diag) { codeType = new CodeType(CodeType.Type.Diagnosis) });
                    }
                }
                // CodeList is set only after every table is done, so a cancel inside the loop
                // leaves it null.
                wrap.CodeList = codes;
            }

            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();

                Task.TaskData wrap = (Task.TaskData)data;
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                // The handler is called with a null sender, and the results are reached through
                // the event args' data.
                if (wrap.codesUpdated != null)
                    wrap.codesUpdated(null, new WrapperEventArgs(wrap));
            }

            public class TaskData : NORMETOTaskData
            {
                public List<CodeType.GarteLix_Db_Code_Tables> tableList;
                public CodeSearchType searchType;
                public string text;
                public EventHandler<WrapperEventArgs> codesUpdated;

                public List<Code> CodeList;

                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, List<CodeType.GarteLix_Db_Code_Tables> tableList,
                    CodeSearchType searchType, string text, EventHandler<WrapperEventArgs> codesUpdated) : base(taskAction, taskCompleted)
                {
                    this.tableList = tableList;
                    this.searchType = searchType;
                    this.text = text;
                    this.codesUpdated = codesUpdated;
                }
            }

            public class WrapperEventArgs : EventArgs
            {
                public TaskData data;

                public WrapperEventArgs(TaskData data)
                {
                    this.data = data;
                }
            }
        }
    }
}
