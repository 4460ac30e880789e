/*
 * Exports patient data as CCD XML files, one file per patient. generateMessages runs as the batch
 * task: it validates the wrapper and resolves the account ids, either from an encounter query over
 * all patients (optionally limited to the date range) or from the supplied list. For each id it
 * runs two MassPatientDataQuery calls, merges their outputs and runs generateMessages_patient
 * through a second TaskData, checking that wrapper's Success flag afterwards. The per-patient step
 * builds a ccdWrapperDataExport, generates the MU3 document, keeps only the selected sections and
 * serializes it to the output folder. taskCompleted is handed to both kinds of wrapper and
 * forwards to the caller's TaskComplete delegate when one is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;
using Newtonsoft.Json;
using normeto.libs.Analytics;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs.MU.DataExport
{
    /// <summary>
    /// Class to hold code used by DataExport_Task.
    /// </summary>
    public class DataExport_Task : NORMETOTask
    {
        /// <summary>
        /// Task type.
        /// </summary>
        public enum TaskType
        {
            /// <summary>
            /// Generate CCD messages.
            /// </summary>
            GenerateMessages,
            /// <summary>
            /// Generate CCD only for specified patient
            /// </summary>
            GenerateMessages_Patient
        }

        /// <summary>
        /// Wrapper class to allow Starting of DATAExport_Task and queue with MultithreadedTaskRunner 
        /// </summary>
        public class TaskData : NORMETOTaskData_ValvaRel
        {
            /// <summary>
            /// Signature of the caller's callback, which taskCompleted invokes with the finished
            /// wrapper.
            /// </summary>
            public delegate void TaskComplete(TaskData procWrap);

            private TaskType task;
            private DateTime? startDate;
            private DateTime? endDate;
            private string outPutPath;
            /// <summary>
            /// Read only when AllPatients is false. In that case generateMessages reports an error
            /// and exports nothing if this list is null or empty.
            /// </summary>
            private List<int> acctidList;
            /// <summary>
            /// When this and AllPatients are both true, only patients with encounters between
            /// StartDate and EndDate are exported. When AllPatients is true and this is false, ids
            /// are queried with no dates at all.
            /// </summary>
            private bool useDtRange;
            /// <summary>
            /// When false, generateMessages passes null dates to the per-patient data queries so
            /// data from any date is fetched. The per-patient wrapper still receives the original
            /// StartDate and EndDate.
            /// </summary>
            private bool useDtDataOnly;
            /// <summary>
            /// When true, AcctidList is ignored and the ids come from a patient query instead.
            /// </summary>
            private bool allPatients;


            /// <summary>
            /// Set only by the single-patient constructor. generateMessages_patient reads .Value,
            /// so a wrapper from the batch constructor would throw there.
            /// </summary>
            private int? acctid;
            /// <summary>
            /// Merged query output for one patient. generateMessages_patient reads its mcs,
            /// invoice, ehr file and patient lists and indexes the patient list at 0, so it must
            /// hold at least one patient row.
            /// </summary>
            private MassPatientDataQuery.Output massPatDataQuery_output;
            /// <summary>
            /// generateMessages creates one instance per batch run and hands the same object to
            /// every per-patient wrapper.
            /// </summary>
            private AppDataContainer_ValvaRel appDataCont;
            /// <summary>
            /// This is the filter applied by ccdWrapperDataExport.UseOnlySelectedSections. An empty
            /// list leaves the document with no sections, and a null list makes the filter throw.
            /// </summary>
            private List<DataExport.SectionType> sectionList;

            /// <summary>
            /// Task process to complete.
            /// </summary>
            public TaskType TaskProp { get { return task; } }
            /// <summary>
            /// Starting of the date range to look for data.
            /// </summary>
            public DateTime? StartDate { get { return startDate; } }
            /// <summary>
            /// Ending of the date range to look for data.
            /// </summary>
            public DateTime? EndDate { get { return endDate; } }
            /// <summary>
            /// Directory to output data exports to.
            /// </summary>
            public string OutPutPath { get { return outPutPath; } }
            /// <summary>
            /// The acctid's to do the task for.
            /// </summary>
            public List<int> AcctidList { get { return acctidList; } }
            /// <summary>
            /// Whether to use the date range given.
            /// </summary>
            public bool UseDtRange { get { return useDtRange; } set { useDtRange = value; } }
            /// <summary>
            /// Whether to use the date range included for including sections
            /// </summary>
            public bool UseDtDataOnly { get { return useDtDataOnly; } set { useDtDataOnly = value; } }
            /// <summary>
            /// Whether to use all the patients instead of just the specified acctid's.
            /// </summary>
            public bool AllPatients { get { return allPatients; } set { allPatients = value; } }

            /// <summary>
            /// The acctid to do the task for.
            /// Used only when TaskType=GenerateMessages_Patient
            /// </summary>
            public int? Acctid { get { return acctid; } }
            /// <summary>
            /// Flattened data of requested info.
            /// Used only when TaskType=GenerateMessages_Patient
            /// </summary>
            public MassPatientDataQuery.Output MassPatDataQuery_output { get { return massPatDataQuery_output; } }
            /// <summary>
            /// Rules from the xml on what to deisplay and where.
            /// </summary>
            public AppDataContainer_ValvaRel AppDataCont { get { return appDataCont; } }
            /// <summary>
            /// What task should do with sections list. 
            /// </summary>
            public List<DataExport.SectionType> SectionList { get { return sectionList; } }

            #region Task Complete Delegate
            /// <summary>
            /// Null unless set by the batch constructor or the property; taskCompleted skips the
            /// call when it is null.
            /// </summary>
            private TaskComplete taskComplete;
            /// <summary>
            /// Task completed for wrapper.
            /// Trigger continuation of task.
            /// </summary>
            public TaskComplete TaskCompleteProp { get { return taskComplete; } set { taskComplete = value; } }
            #endregion

            /// <summary>
            /// Wrapper constructor.
            /// </summary>
            /// <param name="startDate">Starting date to get data. Pass null to not use.</param>
            /// <param name="endDate">Ending date to get data. Pass null to not use.</param>
            /// <param name="acctidList">List of acctids to generate data for.</param>
            /// <param name="sectionList">The sections to include in the generated files.</param>
            /// <param name="outPutPath">The folder to save the files to.</param>
            /// <param name="taskComplete">The operation to perform upon the completion of the task.</param>
            public TaskData(DateTime? startDate, DateTime? endDate, List<int> acctidList, List<DataExport.SectionType> sectionList, string outPutPath,
                TaskComplete taskComplete)
                : base(new TaskAction(generateMessages),
                       DataExport_Task.taskCompleted, null, false, true, false, null)
            {
                // Sets the base class's async flag for the batch wrapper only; the per-patient
                // constructor leaves it unset.
                @async = true;
                this.task = TaskType.GenerateMessages;

                // Either date may be null. They bound the all-patients encounter query and, when
                // UseDtDataOnly is set, the per-patient data queries.
                this.startDate = startDate;
                this.endDate = endDate;

                this.outPutPath = outPutPath;
                this.acctidList = acctidList;
                this.sectionList = sectionList;
                this.taskComplete = taskComplete;
            }

            /// <summary>
            /// Wrapper constructor for creating ccd messages for specific patients.
            /// </summary>
            /// <param name="startDate">Starting date formatted for sql.</param>
            /// <param name="endDate">Ending date formatted for sql.</param>
            /// <param name="acctid">The acctid of the patient to create the ccd for.</param>
            /// <param name="massPatDataQuery_output">Data from query. Use all data or else code will break.</param>
            /// <param name="sectionList">The sections to include in the generated ccd.</param>
            /// <param name="outPutPath">The directory to save the generated ccd's in.</param>
            public TaskData(DateTime? startDate, DateTime? endDate, int acctid,
                MassPatientDataQuery.Output massPatDataQuery_output, AppDataContainer_ValvaRel appDataCont, List<DataExport.SectionType> sectionList, string outPutPath)
                : base(new TaskAction(generateMessages_patient),
                       DataExport_Task.taskCompleted, null, false, false, false, null)
            {
                // No completion delegate is stored here, so taskCompleted has nothing to forward
                // for per-patient runs unless TaskCompleteProp is set afterwards.
                this.task = TaskType.GenerateMessages_Patient;
                this.startDate = startDate;
                this.endDate = endDate;
                this.acctid = acctid;
                this.massPatDataQuery_output = massPatDataQuery_output;
                this.appDataCont = appDataCont;
                this.sectionList = sectionList;
                this.outPutPath = outPutPath;
            }
        }

        /// <summary>
        /// ccd wrapper for data export
        /// </summary>
        public class ccdWrapperDataExport : summaryOfEpisodeNoteCcd
        {

            /// <summary>
            /// List of sections to output basically a filter.
            /// CCD versions control what sections are valid.
            /// </summary>
            public List<DataExport.SectionType> sectionList;

            /// <summary>
            /// Data to use for the command worker to generate the patient specific ccd.
            /// </summary>
            public DataExport_Task.TaskData patCont;

            /// <summary>
            /// ccd generate wrapper constructor
            /// </summary>
            public ccdWrapperDataExport(DataExport_Task.TaskData wrap, int acctid, MedComp[] mcArr, Invoice[] invs, normeto.libs.File[] files)
                : base(summaryOfEpisodeNoteCcd.ConformanceType.MU3, acctid, mcArr, invs, files)
            {
                // The wrapper's list object itself is kept, not a copy, so later changes to that
                // list change what the filter keeps.
                sectionList = wrap.SectionList;
                patCont = wrap;
            }

            /// <summary>
            /// Initialize ccd messages
            /// </summary>
            public void init()
            {
                // The order matters: UseOnlySelectedSections reads the sections that generate
                // builds in CcdDocument and then replaces that body, so filtering before
                // generation would have nothing to work on.
                generate();
                UseOnlySelectedSections();
            }

            /// <summary>
            /// Remove entries outside the current range
            /// </summary>
            public void removeEntriesOutofRange()
            {
                // The cast assumes generate produced a structured body; any other body type throws
                // InvalidCastException here.
                CCD_SDTC.POCD_MT000040StructuredBody structuredbody = (CCD_SDTC.POCD_MT000040StructuredBody)this.CcdDocument.component.Item;

                foreach (CCD_SDTC.POCD_MT000040Component3 component in structuredbody.component)
                {
                    // Sections with coded entries are filtered by each entry's effective date.
                    // Sections without entries fall back to the rows of their narrative tables.
                    if (component.section.entry != null)
                    {
                        DateTime? entryDt = null;
                        //effective time
                        foreach (CCD_SDTC.POCD_MT000040Entry entry in component.section.entry)
                        {
                            // For organization entries the date is the first eight characters of
                            // asOrganizationPartOf.effectiveTime read as yyyyMMdd. A shorter or
                            // non-date value throws.
                            if (entry.Item is CCD_SDTC.POCD_MT000040Organization)
                            {
                                entryDt = DateTime.ParseExact(((CCD_SDTC.POCD_MT000040Organization)entry.Item).asOrganizationPartOf.effectiveTime.ToString().Substring(0, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                // Other entry kinds are read by reflection. The item's
                                // effectiveTime may be a single time value or a collection of
                                // them, and an item type without that property throws.
                                object entryEffectiveTime = entry.Item.GetType().GetProperty("effectiveTime").GetValue(entry.Item);
                    
                                System.Collections.IEnumerable enumerable = entryEffectiveTime as System.Collections.IEnumerable;
                                if (enumerable == null)
                                    entryDt= getEntryEffectiveDate(entryEffectiveTime);
                                else
                                {
                                    // For a collection, the first element that yields a date
                                    // decides.
                                    foreach(object obj in enumerable)
                                    {
                                        entryDt = getEntryEffectiveDate(obj);
                                        if (entryDt.HasValue)
                                            break;
                                    }
                                }
                            }
                 

                            // A lifted comparison with a null bound is false, so a null StartDate
                            // or EndDate leaves that side of the range open. Entries whose date
                            // stays null are kept.
                            if (entryDt.HasValue && (entryDt < patCont.StartDate || entryDt > patCont.EndDate))
                            {
                                removeEntry(component, entry);
                            }
                      }
                    }
                    else if (component.section.text.Items != null)
                    {
                        // Narrative sections: every item in text.Items is cast to a table, and
                        // each row is dated by the first cell text that parses as a date. Rows
                        // outside the range are dropped.
                        DateTime? entryDt = null;
                        //effective time
                        foreach (CCD_SDTC.StrucDocTable table in component.section.text.Items)
                        {
                            foreach(CCD_SDTC.StrucDocTbody tableBody in table.tbody)
                            {                       
                                foreach(CCD_SDTC.StrucDocTr tableRow in tableBody.tr)
                                {
                                    entryDt = getStrucDocDate(tableRow);
                                    if (entryDt.HasValue && (entryDt < patCont.StartDate || entryDt > patCont.EndDate))
                                    {
                                        //Rebuild the row array without this row.
                                        List<CCD_SDTC.StrucDocTr> tr = tableBody.tr.ToList();
                                        tr.Remove(tableRow);
                                        // Each removal copies the current tableBody.tr, which
                                        // already lacks earlier removed rows, so several rows of
                                        // one body can be dropped in turn while the foreach keeps
                                        // walking the array it started with.
                                        tableBody.tr = tr.ToArray();
                                    }
                                }
                            }
                        }
                    }

                }

            }

            /// <summary>
            /// Gets effective date of the entry
            /// </summary>
            /// <param name="obj">object to get date from.</param>
            /// <returns>The date this entry took place.</returns>
            public DateTime? getEntryEffectiveDate(object obj)
            {
                // Returns the date of the first IVXB_TS element in the object's Items, or, when
                // Items is not a collection, the date from the object's own value property.
                DateTime? date;
                // GetProperty returns null when the type has no Items property, and GetValue then
                // throws, so only time objects that declare Items can be passed.
                object entryEffectiveTime = obj.GetType().GetProperty("Items").GetValue(obj);

                System.Collections.IEnumerable enumerable = entryEffectiveTime as System.Collections.IEnumerable;
                if (enumerable != null)
                {
                    foreach (CCD_SDTC.IVXB_TS item in enumerable)
                    {
                        // Only the yyyyMMdd prefix is used, so any time of day or zone suffix is
                        // dropped and the result is midnight of that day. An element of another
                        // type fails the foreach cast.
                        date = DateTime.ParseExact(item.value.Substring(0,8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                        if (date != null)
                            return date;
                    }
                }
                else
                {
                    // A null Items value also lands here, because the as-cast of null yields null.
                    entryEffectiveTime = obj.GetType().GetProperty("value").GetValue(obj);
                    date = DateTime.ParseExact(entryEffectiveTime.ToString().Substring(0,8), "yyyyMMdd",System.Globalization.CultureInfo.InvariantCulture);

                    if (date != null)
                        return date;
                }
                // This is reached only when Items is an empty collection.
                return null;
            }

            /// <summary>
            /// Get path to beginning of the date.
            /// </summary>
            public DateTime? getStrucDocDate(object obj)
            {
                // Walks the row's cells in order. A row whose Items is null makes the foreach
                // throw.
                object entryTextList = obj.GetType().GetProperty("Items").GetValue(obj);
                System.Collections.IEnumerable entryTextTableRows = entryTextList as System.Collections.IEnumerable;
                DateTime dt;
                foreach (object entryTextCell in entryTextTableRows)
                {
                    // Every cell must expose a Text property that enumerates its text fragments.
                    System.Collections.IEnumerable entryText = entryTextCell.GetType().GetProperty("Text").GetValue(entryTextCell) as System.Collections.IEnumerable;

                    foreach (object tbl in entryText)
                    {
                        // Null fragments are skipped. DateTime.TryParse without a culture uses the
                        // current culture, so the same text can give different dates on machines
                        // with different settings.
                        if (tbl != null)
                            if (DateTime.TryParse(tbl.ToString(), out dt))
                                return dt;
                    }
                }
                // Null when no fragment parses, which makes the caller keep the row.
                return null;
            }

            /// <summary>
            /// Use only sections seelcted by the JSON
            /// </summary>
            public void UseOnlySelectedSections()
            {
                // A fresh body receives only the matching components; no other setting of the old
                // body is copied to it.
                CCD_SDTC.POCD_MT000040StructuredBody structuredbody = new CCD_SDTC.POCD_MT000040StructuredBody();
                List<CCD_SDTC.POCD_MT000040Component3> CurrentComponents = new List<CCD_SDTC.POCD_MT000040Component3>();
                CCD_SDTC.POCD_MT000040StructuredBody currentBoby = (CCD_SDTC.POCD_MT000040StructuredBody)this.CcdDocument.component.Item;
                foreach (CCD_SDTC.POCD_MT000040Component3 component in currentBoby.component)
                { 
                    foreach (DataExport.SectionType type in sectionList)
                    {
                        // Only the first title text is compared, with every " Section" removed,
                        // using case-sensitive equality. For example, a title of "Vital Signs
                        // Section" becomes "Vital Signs" and matches VitalSigns.
                        if (component.section.title.Text[0].Replace(" Section", "") == MeldeVo.GetEnumDescription(type))
                        {
                            CurrentComponents.Add(component);
                            // Stopping at the first match means a type listed twice in sectionList
                            // still adds the component only once.
                            break;
                        }
                    }
                }               
                // The kept components follow the document's own order.
                structuredbody.component = CurrentComponents.ToArray();
                this.CcdDocument.component.Item = structuredbody;
            }
        }

        /// <summary>
        /// Generate Ccd messages for multiple patients
        /// </summary>
        public static void generateMessages(NORMETOTaskData data)
        {
            DataExport_Task.TaskData wrap;
            // A null or foreign wrapper throws a bare Exception before anything is logged as
            // started.
            if (data == null || !(data is DataExport_Task.TaskData))
                throw new Exception();
            wrap = (DataExport_Task.TaskData)data;
            string info = "normeto.libs.MU.DataExport.generateMessages(): starting";
            NORMETOLog.printToLog(info);
            // A run cancelled before it starts does nothing.
            if (ThreadWrapper.cancelled(wrap.threadWrap))
                return;

            #region Progress Tracker Declaration
            // The first LoadingProgressCtrl in ctrlList, if any, shows progress. Without one, the
            // tracker is built with a null control and is not bound to any display.
            LoadingProgressCtrl lpc = null;
            if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                foreach (object ctrl in wrap.ctrlList)
                {
                    if (ctrl is LoadingProgressCtrl)
                    {
                        lpc = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }
            // The total starts at 0 and is set to the patient count once the id list is known.
            ProgressTracker pt = new ProgressTracker(lpc, 0);
            if (lpc != null)
                lpc.initFromProgressTracker(pt, wrap.threadWrap);
            pt.addLog(info);
            #endregion

            #region Basic Validation
            bool error = false;
            // The only check is that explicit ids are present when AllPatients is false.
            if (!wrap.AllPatients && !ValneVo.NotNullOrEmpty(wrap.AcctidList))
            {
                error = true;
                info = "normeto.libs.MU.DataExport.GenerateMessages():Error: No patients included";
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, info);
                NORMETOLog.printToLog(info, System.Drawing.Color.DarkRed);
            }
            // A failed check sets error, which skips all export work. The method then returns
            // normally, leaving the messages in errorTracker and the log rather than throwing.
            if (error)
            {
                info = "normeto.libs.MU.DataExport.GenerateMessages():Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, info);
                NORMETOLog.printToLog(info, System.Drawing.Color.DarkRed);
            }
            #endregion

            if (!error)
            {
                #region Init Vars
                //Need to bump up this date or the queries won't fetch patients with encounters.
                DateTime endingNowDts = NORMETOClock.getNow();
                // Moving to midnight of the following day makes the upper bound cover all of
                // today. For example, a run at 15:30 gets 00:00 of the next day.
                endingNowDts = endingNowDts.AddDays(1);
                endingNowDts = new DateTime(endingNowDts.Year, endingNowDts.Month, endingNowDts.Day, 0, 0, 0, 0);

                AppDataContainer_ValvaRel appDataCont;
                List<int> acctidList = null;
                #endregion

                // This branch collects all patients with encounters in the wrapper's date range,
                // joining on Mcs.
                if (wrap.AllPatients && wrap.UseDtRange)
                {
                    info = "normeto.libs.MU.DataExport.GenerateMessages(): retrieving all qualifying patients' acctids";
                    NORMETOLog.printToLog(info);
                    pt.addLog(info);
                    MassPatientDataQuery massPatDataQuery = new MassPatientDataQuery();
                    List<MassPatientDataQuery.Input.JoinOnTable> JoinOnTableList = null;
                    ValneVo.Add(ref JoinOnTableList, MassPatientDataQuery.Input.JoinOnTable.Mcs);
                    MassPatientDataQuery.Input massPatDataQuery_input = new MassPatientDataQuery.Input(
                        MassPatientDataQuery.Input.RetrievalType.Acctid,
                        MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                        new List<MassPatientDataQuery.Input.RetrievalTable>(1) { MassPatientDataQuery.Input.RetrievalTable.Patients },
                        null,
                        JoinOnTableList,
                        endingNowDts,
                        wrap.StartDate, wrap.EndDate, null, null, null, 
                        wrap.StartDate, wrap.EndDate, null, null, null,
                        wrap.threadWrap);
                    MassPatientDataQuery.Output massPatDataQuery_output = null;
                    massPatDataQuery.getPatientRecordsWhereTheyHadEncounter_MultiCommand(massPatDataQuery_input, out massPatDataQuery_output);
                    // A null id list shows a message box and ends the run, so the analytics in the
                    // later finally block are not reached.
                    if (massPatDataQuery_output.acctidList != null)
                        acctidList = massPatDataQuery_output.acctidList;
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("No Patients Found");
                        return;
                    }
                }
                else if (wrap.AllPatients && !wrap.UseDtRange)
                {
                    // Same lookup with no join and every date slot null, so every patient the
                    // query returns is exported.
                    info = "normeto.libs.MU.DataExport.GenerateMessages(): retrieving all patients' acctids";
                    NORMETOLog.printToLog(info);
                    pt.addLog(info);
                    MassPatientDataQuery massPatDataQuery = new MassPatientDataQuery();
                    List<MassPatientDataQuery.Input.JoinOnTable> JoinOnTableList = null;
                    MassPatientDataQuery.Input massPatDataQuery_input = new MassPatientDataQuery.Input(
                        MassPatientDataQuery.Input.RetrievalType.Acctid,
                        MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                         new List<MassPatientDataQuery.Input.RetrievalTable>(1) { MassPatientDataQuery.Input.RetrievalTable.Patients },
                        null,
                        JoinOnTableList,
                        endingNowDts,
                        null, null, null, null, null, null, null,
                        null, null, null,
                        wrap.threadWrap);
                    MassPatientDataQuery.Output massPatDataQuery_output = null;
                    massPatDataQuery.getPatientRecordsWhereTheyHadEncounter_MultiCommand(massPatDataQuery_input, out massPatDataQuery_output);
                    if (massPatDataQuery_output.acctidList != null)
                        acctidList = massPatDataQuery_output.acctidList;
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("No Patients Found");
                        return;
                    }
                }
                else
                {
                    // Supplied ids are used as given; an id listed twice is exported twice.
                    acctidList = wrap.AcctidList;
                }

                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                // One container is shared by all patients of this run.
                appDataCont = new AppDataContainer_ValvaRel(true);

                #region Get MassPatDataQueryOutput and Generate and Save CCD
                // An empty id list skips export without a message.
                if (ValneVo.NotNullOrEmpty(acctidList))
                {
                    
                    // A single runner instance serves every per-patient run.
                    DataExport_Task dataExportTask = new DataExport_Task();
                    pt.TotalActions = acctidList.Count;

                    DateTime? startDate = wrap.StartDate;
                    DateTime? endDate = wrap.EndDate;
                    // When UseDtDataOnly is false, both dates become null so the per-patient
                    // queries fetch data from any date. The wrapper built for each patient still
                    // gets the original StartDate and EndDate.
                    if (!wrap.UseDtDataOnly)
                    {
                        endDate = null;
                        startDate = endDate;
                    }

                    // Counts only patients whose file was written; it decides whether analytics
                    // are recorded.
                    int successes = 0;

                    // The finally block also runs on the cancellation return inside the loop and
                    // when a patient's run throws, so analytics are recorded whenever at least one
                    // file was written.
                    try
                    {
                        for (int i = 0; i < acctidList.Count; i++)
                        {

                            if (ThreadWrapper.cancelled(wrap.threadWrap))
                                return;
                            int acctid = acctidList[i];
                            info = $"normeto.libs.MU.DataExport.GenerateMessages(): retrieving and calculating patient data, acctid: {acctid}, {i + 1} of {acctidList.Count}";
                            pt.addLog(info);
                            #region Get MassPatDataQueryOutput
                            //1. get data using MassPatientDataQuery (patient data)
                            List<MassPatientDataQuery.Output> massPatOutputList = null;
                            MassPatientDataQuery massPatDataQuery = new MassPatientDataQuery();
                            // The first query fetches this patient's demographics, mcs, ehr files,
                            // appointments and invoices.
                            MassPatientDataQuery.Input massPatDataQuery_input = new MassPatientDataQuery.Input(
                                MassPatientDataQuery.Input.RetrievalType.AllData,
                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                new List<MassPatientDataQuery.Input.RetrievalTable>(7) {
                                        MassPatientDataQuery.Input.RetrievalTable.Patients,
                                        MassPatientDataQuery.Input.RetrievalTable.Mcs,
                                        MassPatientDataQuery.Input.RetrievalTable.EhrFile,
                                        MassPatientDataQuery.Input.RetrievalTable.Appts,
                                        MassPatientDataQuery.Input.RetrievalTable.Invoice
                                    },
                                null,
                                null,
                                endingNowDts,
                                startDate, endDate, startDate, endDate, startDate, startDate, endDate,
                                acctid, null, null,
                                wrap.threadWrap);
                            MassPatientDataQuery.Output massPatDataQuery_output = null;
                            massPatDataQuery.getPatientRecordsWhereTheyHadEncounter_MultiCommand(massPatDataQuery_input, out massPatDataQuery_output);
                            ValneVo.Add(ref massPatOutputList, massPatDataQuery_output);


                            //2. get data using MassPatientDataQuery (transaction data)
                            massPatDataQuery = new MassPatientDataQuery();
                            // The second query fetches transaction data joined on invoices, also
                            // for this patient only.
                            massPatDataQuery_input = new MassPatientDataQuery.Input(
                                MassPatientDataQuery.Input.RetrievalType.AllData,
                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable,
                                new List<MassPatientDataQuery.Input.RetrievalTable>(1) {
                                    MassPatientDataQuery.Input.RetrievalTable.TransData,
                                },
                                null,
                                new List<MassPatientDataQuery.Input.JoinOnTable>(1) {MassPatientDataQuery.Input.JoinOnTable.Invoice},
                                endingNowDts,
                                startDate, endDate, startDate, endDate, startDate, startDate, endDate,
                                acctid, null, null,
                                wrap.threadWrap);
                            massPatDataQuery_output = null;
                            massPatDataQuery.getPatientRecordsWhereTheyHadEncounter_MultiCommand(massPatDataQuery_input, out massPatDataQuery_output);
                            ValneVo.Add(ref massPatOutputList, massPatDataQuery_output);


                            //3. combine both quries into one output type using Combine method of MassPatientDataQuery
                            MassPatientDataQuery.Output massPatDataQueryOutput = null;
                            // Merges both outputs into one object, whose sorted patient, mcs,
                            // invoice and ehr file lists feed generateMessages_patient.
                            MassPatientDataQuery.Output.combine(ref massPatDataQueryOutput, massPatOutputList, wrap.threadWrap);


                            #endregion

                            #region Generate messages
                            // The per-patient wrapper is built without a completion delegate.
                            DataExport_Task.TaskData taskWrapper = new DataExport_Task.TaskData(
                                wrap.StartDate,
                                wrap.EndDate,
                                acctid,
                                massPatDataQueryOutput,
                                appDataCont,
                                wrap.SectionList,
                                wrap.OutPutPath
                               );
                            dataExportTask.runTask(taskWrapper);
                            #endregion
                            if (taskWrapper.Success)//successful flag has been set and so the ccd of the patient has been generated.
                                successes++;
                            // Progress advances for every patient, whether or not the export
                            // succeeded.
                            pt.incrementAction();
                        }
                    }
                    finally
                    {
                        if (successes > 0)
                        {
                            // One analytics record is written per batch run, not one per patient.
                            CustomerAnalytics_Action_Local analyticsAction = new CustomerAnalytics_Action_Local(
                                Admin.currentEmp.empid,
                                (int)CustomerAnalytics_Action_Local.Category.Patient_Batch_Export,
                                0,
                                Admin.getWStime());

                            // The insert runs through its own task data and a new NORMETOTask
                            // instead of on this loop.
                            NORMETOTaskData ccdCountAnalyticSet = new NORMETOTaskData(
                                new NORMETOTaskData.TaskAction((data3) => analyticsAction.sqlInsert(true)),
                                null, true, true);
                            new NORMETOTask().runTask(ccdCountAnalyticSet);
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Generate single CCD
        /// </summary>
        public static void generateMessages_patient(NORMETOTaskData data)
        {
            if (data == null || !(data is DataExport_Task.TaskData))
                throw new Exception();
            DataExport_Task.TaskData wrap = (DataExport_Task.TaskData)data;

            // ToArrayOrNull turns a null list into an empty array, so a patient with no mcs,
            // invoices or files still gets a document.
            ccdWrapperDataExport wrapper = new ccdWrapperDataExport(
                wrap,
                wrap.Acctid.Value,
                wrap.MassPatDataQuery_output.output_mcs_acctidAndStartDateTimeSorted_list.ToArrayOrNull(),
                wrap.MassPatDataQuery_output.output_inv_acctidAndDateTimeSorted_list.ToArrayOrNull(),
                wrap.MassPatDataQuery_output.output_ehrFile_acctidAndMiscAndDateTimeSorted_list.ToArrayOrNull());

            // Builds the MU3 document and then keeps only the selected sections.
            wrapper.init();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            DateTime? now = normeto.libs.NORMETOClock.getNow();
            // The file name uses the first patient row; an empty patient list throws here.
            string name = wrap.MassPatDataQuery_output.output_patient_acctidSorted_list[0].patient_last_name + "_" + wrap.MassPatDataQuery_output.output_patient_acctidSorted_list[0].patient_first_name;
            // The name follows Ccd_Last_First_acctid_timestamp.xml. For example, acctid 42 gives
            // Ccd_Last_First_42_ followed by a 14-digit time to the second.
            sb.Append("Ccd_").Append(name).Append("_").Append(wrap.Acctid).Append("_").Append(now.Value.ToString("yyyyMMddHHmmss")).Append(".xml");
            string patient_ccd_fileName = System.IO.Path.Combine(wrap.OutPutPath, sb.ToString());
            normeto.libs.NORMETOAdmin.Serialize2(wrapper.CcdDocument, patient_ccd_fileName);

            // Success is set only after serialization returns, so any exception earlier leaves it
            // false and the batch does not count this patient.
            data.Success = true;

        }


        /// <summary>
        /// Task cleanup
        /// </summary>
        /// <param name="data">Destionated async thread container.</param>
        public static void taskCompleted(NORMETOTaskData data)
        {
            // Runs as completion for both kinds of wrapper; a null or foreign task data object
            // throws.
            if (data == null || !(data is DataExport_Task.TaskData))
                throw new Exception();
            DataExport_Task.TaskData wrap = (DataExport_Task.TaskData)data;

            if (wrap.TaskCompleteProp != null)
                wrap.TaskCompleteProp(wrap);
        }
    }
}
