/*
 * Runs CQM calculations over many patients and writes QRDA files. calculate builds the standards
 * collection and finds the patient acctids, then feeds batches of pulled patient data into a
 * calculation queue. Its worker, calculate_patients, passes each PatientResult to a second queue,
 * where calculate_addPatientResultToTotal adds it into one shared CalculationResult; after both
 * queues drain, calculate computes rates and a display table. generateQrdaCat1Ccds uses the same
 * batching with one queue whose worker calculates each patient and writes a category 1 file when
 * the patient's result is true. generateQrdaCat3Ccd writes one category 3 file from a finished
 * CalculationResult and records analytics, while calculate_patient is the shared per-patient step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;

using normeto.libs;
using normeto.libs.Analytics;
using normeto.opti.utilities;

using VelteRix;

using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    public partial class Calculator_Task : NORMETOTask
    {
        /// <summary>
        /// Passed to runTask_queueBased together with maxQueueSize minus the batch size; a limit of
        /// 1000 with batches of 100 gives 900.
        /// </summary>
        private static readonly int maxQueueSize = 1000;

        /// <summary>
        /// willWaitOn is passed to the base task; calculate and generateQrdaCat1Ccds create their
        /// worker tasks with true.
        /// </summary>
        public Calculator_Task(bool willWaitOn) : base(willWaitOn)
        {
        }

        /// <summary>
        /// Runs a whole calculation: checks parameters, builds the standards and the patient list,
        /// streams patients through two queues into one CalculationResult, then computes rates and
        /// the display table. Parameter errors are logged and recorded in errorTracker, and they
        /// end the run. Cancellation at any checkpoint returns with taskData.CalcResult left unset,
        /// since it is assigned only at the end.
        /// </summary>
        public static void calculate(NORMETOTaskData data)
        {
            // Only TaskData is accepted; other data throws before anything is logged.
            if (data == null || !(data is TaskData)) throw new Exception();
            TaskData taskData = (TaskData)data;
            String logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): starting";
            NORMETOLog.printToLog(logStr);
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            LoadingProgressCtrl progCtrl = null;
            // The first LoadingProgressCtrl in ctrlList drives progress; a ProgressTracker is
            // created even without one, so the calls on progTrack below need no null checks.
            if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
            {
                foreach (object ctrl in taskData.ctrlList)
                {
                    if (ctrl is LoadingProgressCtrl)
                    {
                        progCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }
            }
            ProgressTracker progTrack = new ProgressTracker(progCtrl, 1);
            if (progCtrl != null) progCtrl.initFromProgressTracker(progTrack, taskData.threadWrap);
            progTrack.addLog(logStr);

            bool paramError = false;
            // An explicit patient selection is required only when AllPatients is false.
            if (!taskData.AllPatients && !ValneVo.NotNullOrEmpty(taskData.SelectedPatAcctidSortedList))
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate():Error: No patients included";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (taskData.ReportingPeriodProp == null)
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate():Error: Reporting period not set";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (paramError)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate():Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return;
            }

            logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): initializing CQM calculation tools";
            NORMETOLog.printToLog(logStr);
            progTrack.addLog(logStr);

            long templateCloneCounter = 0;
            CqmStandard parentStand = null;
            List<CqmStandard> standList = null;
            // MeaningfulUse runs one standard over eCqm and Cqm measures with includeAllTriggered
            // set. MIPS runs a base standard plus the aoaMoreStand child whose Parent is the base,
            // each with its own TemplateClone of the measure settings. Any other standard throws.
            if (taskData.CqmStandard.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
            {
                parentStand = new CqmStandard(EnumTypes_CQM.CqmStandard.MeaningfulUse, new List<MeasureType>(new MeasureType[] { MeasureType.eCqm, MeasureType.Cqm }), taskData.MeasureSettingsColl, taskData.ReportingPeriodProp);
                parentStand.includeAllTriggered = true;
                ValneVo.Add(ref standList, parentStand);
            }
            else if (taskData.CqmStandard.Equals(EnumTypes_CQM.CqmStandard.MIPS))
            {
                // getBaseCqmStandard and getCqmAoaMoreStandard share the same templateCloneCounter
                // by ref.
                parentStand = MIPS.MIPS.getBaseCqmStandard(ref templateCloneCounter);
                parentStand.reportingPeriod = taskData.ReportingPeriodProp;
                parentStand.measureSettingsColl = taskData.MeasureSettingsColl.TemplateClone();
                ValneVo.Add(ref standList, parentStand);
                CqmStandard aoaMoreStand = MIPS.MIPS.getCqmAoaMoreStandard(ref templateCloneCounter);
                aoaMoreStand.reportingPeriod = taskData.ReportingPeriodProp;
                aoaMoreStand.Parent = parentStand;
                aoaMoreStand.measureSettingsColl = taskData.MeasureSettingsColl.TemplateClone();
                ValneVo.Add(ref standList, aoaMoreStand);
            }
            else throw new Exception();
            CqmStandardCollection standColl = new CqmStandardCollection(taskData.CqmVersion, parentStand, standList);

            // Selected doctors become a sorted empid list. When records without a doctor are
            // included, a copy with 0 added is used for the acctid query, while the workers
            // receive the list without 0 together with the IncludeRecsWhereDocNotSet flag.
            List<int> docEmpidSortedList = null;
            if (ValneVo.NotNullOrEmpty(taskData.SelectedDocEmpidSortedList))
            {
                foreach (Employee emp in taskData.SelectedDocEmpidSortedList)
                {
                    if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                    ValneVo.InsertIntoSortedList(ref docEmpidSortedList, emp.empid, NORMETOInt.CompareNormal(), taskData.threadWrap);
                }
            }
            List<int> docEmpidSortedList_withNotSet = ValneVo.getNewList(docEmpidSortedList);
            if (taskData.IncludeRecsWhereDocNotSet) ValneVo.InsertIntoSortedList(ref docEmpidSortedList_withNotSet, 0, NORMETOInt.CompareNormal(), -1);

            // The shared app data is refreshed first, and the container returned by clone(true) is
            // what every worker reads for this run.
            NORMETOAdmin.Admin.AppDataCont.refreshAll(true);
            AppDataContainer_ValvaRel appDataCont = NORMETOAdmin.Admin.AppDataCont.clone(true);

            List<int> acctidList = null;
            // With AllPatients, qualifying acctids are queried over the reporting period using the
            // doctor filter and the test-patient flag; otherwise the selected patients' acctids
            // are used. Either way acctidList may stay null, which skips straight to the totals.
            if (taskData.AllPatients)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): retrieving all qualifying patients' acctids";
                progTrack.addLog(logStr);
                NORMETOLog.printToLog(logStr);
                MassPatientDataQuery.Output acctidOutput = PatientDataContainer_ValvaRel.run_massPatientDataQuery(MassPatientDataQuery.Input.RetrievalType.Acctid, MassPatientDataQuery.Input.RetrievalMethod.ReadRows, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null, taskData.ReportingPeriodProp.endDate, null, (int?)null, docEmpidSortedList_withNotSet, null, taskData.IncludeTestPatients, taskData.threadWrap);
                if (acctidOutput != null) acctidList = acctidOutput.acctidList;
            }
            else if (ValneVo.NotNullOrEmpty(taskData.SelectedPatAcctidSortedList))
            {
                foreach (Patient pat in taskData.SelectedPatAcctidSortedList) ValneVo.InsertIntoSortedList(ref acctidList, pat.acctid, NORMETOInt.CompareNormal());
            }
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            bool success = false;
            // The counter restarts before the result's own clone of the standards; the workers get
            // standColl itself and clone it per TaskData in calculate_patient.
            templateCloneCounter = 0;
            CalculationResult calcResult = new CalculationResult(standColl.TemplateClone(ref templateCloneCounter), taskData.MeasureSettingsColl, taskData.MipsSubmissionType, taskData.threadWrap, out success);
            if (!success)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): failed to init CalulationResult";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return;
            }

            // With no acctids no queue runs, and the totals step sees zero counts, giving rates of
            // 0.
            if (ValneVo.NotNullOrEmpty(acctidList))
            {
                // Both tasks are disposed when the block exits, including every early return on
                // cancellation or error.
                using (Calculator_Task calcTask = new Calculator_Task(true))
                using (Calculator_Task totalTask = new Calculator_Task(true))
                {
                    // The calculation data names totalTask and totalTaskData as its partner, so
                    // calculate_patients enqueues each result straight into the totals queue. Both
                    // data objects hold the same calcResult, and clearData is true so patient data
                    // is cleared after each calculation.
                    TaskData totalTaskData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased(calculate_addPatientResultToTotal), TaskType.Calculate_AddPatientResultToTotal, calcResult, true);
                    TaskData calcTaskData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased(calculate_patients), TaskType.Calculate_Patients, calcResult, taskData.ReportingPeriodProp, appDataCont, standColl, taskData.MeasureSettingsColl, docEmpidSortedList, taskData.IncludeRecsWhereDocNotSet, taskData.AndIgnoreDocSetForPat, taskData.IncludeMedicalRecordsWithIgnoreMu, true, totalTask, totalTaskData, true);

                    WaitHandle cancelHandle = null;
                    WaitHandle calcQueueReadyHandle = null;
                    WaitHandle totalQueueReadyHandle = null;
                    // Both runs receive the same cancelHandle variable by ref, each with its own
                    // ready handle; the value left in cancelHandle is then stored on threadWrap as
                    // its cancel wait handle.
                    calcTask.runTask_queueBased(calcTaskData, QueueType.Queue, ref cancelHandle, ref calcQueueReadyHandle, null, maxQueueSize - taskData.NumberOfPatientsToPullAtATime, maxQueueSize, acctidList.Count, null);
                    totalTask.runTask_queueBased(totalTaskData, QueueType.Queue, ref cancelHandle, ref totalQueueReadyHandle, 1, maxQueueSize - taskData.NumberOfPatientsToPullAtATime, maxQueueSize, acctidList.Count, null);
                    taskData.threadWrap.cancelWaitHandle = cancelHandle;
                    progTrack.TotalActions = acctidList.Count;

                    // Batches are taken from the front of a copy of the list; with 200 acctids and
                    // a batch size of 100, the loop runs twice and processedCount reads 100, then
                    // 200.
                    List<int> remainingAcctidList = ValneVo.getNewList(acctidList);
                    int processedCount = 0;
                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                        List<int> pullAcctidList = ValneVo.GetRange(remainingAcctidList, 0, taskData.NumberOfPatientsToPullAtATime);
                        ValneVo.RemoveRange(remainingAcctidList, 0, taskData.NumberOfPatientsToPullAtATime);
                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                        processedCount += ValneVo.getCount(pullAcctidList);
                        logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): retrieving and calculating patient data, " + processedCount.ToString() + " of " + acctidList.Count.ToString();
                        progTrack.addLog(logStr);
                        logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): queue size: " + calcTask.CurrentTotalQueueCount.ToString();
                        progTrack.addLog(logStr);

                        // One mass query fetches all data for the batch, and each patient's
                        // retrieval container is given that same output rather than querying on
                        // its own.
                        MassPatientDataQuery.Output dataOutput = PatientDataContainer_ValvaRel.run_massPatientDataQuery(MassPatientDataQuery.Input.RetrievalType.AllData, MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null, taskData.ReportingPeriodProp.endDate, null, pullAcctidList, null, null, taskData.IncludeTestPatients, taskData.threadWrap);
                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                        if (ValneVo.NotNullOrEmpty(pullAcctidList))
                        {
                            foreach (int acctid in pullAcctidList)
                            {
                                // Each patient's container covers the reporting period and shares
                                // the batch output and the app data.
                                PatientDataContainer_ValvaRel.PatientDataRetrievalContainer retrievalCont = new PatientDataContainer_ValvaRel.PatientDataRetrievalContainer(acctid, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, dataOutput, appDataCont, taskData.threadWrap, true);
                                calcTask.enqueueTask_queueBased(calcTaskData, new CalculatePatient_QueueItem(acctid, retrievalCont), false);
                            }
                        }
                        // Progress counts patients handed to the queue, not finished ones.
                        progTrack.incrementAction(ValneVo.getCount(pullAcctidList));

                        // The next batch is pulled only after the calculation queue and then the
                        // totals queue signal ready, or cancel fires; cancellation is checked
                        // after each wait.
                        List<WaitHandle> waitHandleList = null;
                        ValneVo.Add(ref waitHandleList, cancelHandle);
                        ValneVo.Add(ref waitHandleList, calcQueueReadyHandle);
                        NORMETOWaitHandle.WaitAny(waitHandleList);
                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                        waitHandleList = null;
                        ValneVo.Add(ref waitHandleList, cancelHandle);
                        ValneVo.Add(ref waitHandleList, totalQueueReadyHandle);
                        NORMETOWaitHandle.WaitAny(waitHandleList);
                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                        // When either worker's tracker reports a fatal error, the run ends after
                        // copying that worker's errors into the caller's tracker.
                        if (calcTaskData.errorTracker.ContainsFatalError)
                        {
                            taskData.errorTracker.combineFromOther(calcTaskData.errorTracker);
                            return;
                        }
                        if (totalTaskData.errorTracker.ContainsFatalError)
                        {
                            taskData.errorTracker.combineFromOther(totalTaskData.errorTracker);
                            return;
                        }
                    } while (ValneVo.NotNullOrEmpty(remainingAcctidList));

                    if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                    // The calculation queue is drained first because its worker feeds the totals
                    // queue; stopping the totals queue first would leave the last results unadded.
                    calcTask.stop_queueBased(false);
                    calcTask.waitUntilComplete(taskData, true, progTrack);
                    taskData.errorTracker.combineFromOther(calcTaskData.errorTracker);
                    if (taskData.errorTracker.ContainsFatalError) return;

                    // Totals are stopped only once the calculation queue has finished, so every
                    // result it forwarded is added; a fatal error from either stage ends the run
                    // before rates are computed.
                    totalTask.stop_queueBased(false);
                    totalTask.waitUntilComplete(taskData, true, progTrack);
                    taskData.errorTracker.combineFromOther(totalTaskData.errorTracker);
                    if (taskData.errorTracker.ContainsFatalError) return;
                }
            }
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): calculating totals";
            progTrack.addLog(logStr);
            NORMETOLog.printToLog(logStr);
            // Rates are computed only after both queues have drained, and CalcResult is assigned
            // only now, so the caller's data never holds partial totals.
            calcResult.calculateMeasureResultTotal_total(taskData.threadWrap);
            taskData.CalcResult = calcResult;

            logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): converting patient results for display";
            progTrack.addLog(logStr);
            NORMETOLog.printToLog(logStr);
            // Display rows are built from a new list sorted by name; the result's own list keeps
            // acctid order.
            List<PatientResult_Smallest> patResultNameSortedList = ValneVo.getNewList(calcResult.PatientResultAcctidSortedList);
            ValneVo.Sort(ref patResultNameSortedList, PatientResult_Smallest.CompareName());
            taskData.PatientResultDT = PatientResult_Smallest.getDataTableForList(patResultNameSortedList, ref taskData.errorTracker, progTrack, taskData.threadWrap);

            logStr = "normeto.libs.CQM.CalculatorProcess.calculate(): complete";
            progTrack.addLog(logStr);
            NORMETOLog.printToLog(logStr);
        }

        /// <summary>
        /// Calculation-queue worker: validates the shared data, calculates one patient and forwards
        /// the PatientResult to the totals queue. Parameter errors are logged and recorded, and
        /// nothing is forwarded.
        /// </summary>
        public static void calculate_patients(NORMETOTaskData data, QueueItem queueItem)
        {
            // Wrong data or item types throw instead of being logged, unlike the parameter checks
            // below.
            if (data == null || !(data is TaskData) || queueItem == null || !(queueItem is CalculatePatient_QueueItem)) throw new Exception();
            TaskData taskData = (TaskData)data;
            CalculatePatient_QueueItem patientItem = (CalculatePatient_QueueItem)queueItem;
            String logStr = null;
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            bool paramError = false;
            if (patientItem == null)
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient():Error: queueItem is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (taskData.ReportingPeriodProp == null)
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient():Error: ReportingPeriod is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (taskData.CqmStandColl == null || !ValneVo.NotNullOrEmpty(taskData.CqmStandColl.list))
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient():Error: CqmStandColl is null or CqmStandColl.list is null or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (taskData.AppDataCont == null)
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient():Error: AppDataCont is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (taskData.MeasureSettingsColl == null || !ValneVo.NotNullOrEmpty(taskData.MeasureSettingsColl.list))
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient():Error: MeasureSettingsColl is null or MeasureSettingsColl.list is null or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (paramError)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient():Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return;
            }

            // true, true: keep only the small calculator, which the totals step reads, and clear
            // post-calculation data.
            PatientResult patResult = calculate_patient(taskData, patientItem, true, true);
            // The result is forwarded even when null; calculate_addPatientResultToTotal then logs
            // it as invalid.
            taskData.OtherTask.enqueueTask_queueBased(taskData.OtherTaskData, new AddPatientResultToTotal_QueueItem(patResult), false);
        }

        /// <summary>
        /// Calculates one patient from its queued retrieval container. Returns null after logging
        /// and recording an error when the patient container or calculator cannot be initialised or
        /// the run throws, and returns null without logging on cancellation.
        /// convertCalculatorToSmall picks which calculator form the result keeps.
        /// clearData_postCalculate allows clearing, which for the container also needs
        /// ClearData_post_calculatePatient.
        /// </summary>
        private static PatientResult calculate_patient(TaskData data, CalculatePatient_QueueItem queueItem, bool convertCalculatorToSmall, bool clearData_postCalculate)
        {
            long templateCloneCounter = 0;
            // The first patient on this TaskData creates the standards and settings clones; every
            // later patient resets their results instead, so all patients handled through this
            // data reuse the same two objects.
            if (data.cqmStandColl_templateClone == null) data.cqmStandColl_templateClone = data.CqmStandColl.TemplateClone(ref templateCloneCounter);
            else data.cqmStandColl_templateClone.resetResults(true);
            if (data.measureSettingsColl_templateClone == null) data.measureSettingsColl_templateClone = data.MeasureSettingsColl.TemplateClone();
            else data.measureSettingsColl_templateClone.resetResults(true);

            String logStr = null;
            bool success = false;
            PatientDataContainer_ValvaRel patCont = null;
            try
            {
                // The container is built from the queued retrieval container, with the doctor
                // filter and flags taken from the data; an exception here is reported like a
                // failed init.
                patCont = new PatientDataContainer_ValvaRel(null, queueItem.acctid, null, data.DocEmpidSortedList, data.IncludeRecsWhereDocNotSet, data.AndIgnoreDocSetForPat, data.IncludeMedicalRecordsWithIgnoreMu, null, data.ReportingPeriodProp.startDate, data.ReportingPeriodProp.endDate, null, queueItem.patDataRetrievalCont, data.AppDataCont, data.ReportingPeriodProp, data.threadWrap, false, out success);
            }
            catch (Exception e)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("normeto.libs.CQM.CalculatorProcess.calculate_patient(): Error: Failed to initialize PatientDataContainer_ValvaRel, Exception: ").Append(e.Message);
                if (e.InnerException != null) sb.Append(", InnerException: ").Append(e.InnerException.Message);
                NORMETOErrorTracker.addStr(ref data.errorTracker, sb.ToString(), true);
                NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
                return null;
            }
            if (!success)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient():Error: failed to initialize PatientDataContainer for patient(" + queueItem.acctid.ToString() + ")";
                NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return null;
            }
            if (ThreadWrapper.cancelled(data.threadWrap)) return null;

            success = false;
            // init runs only once the container has reported success.
            patCont.init();
            // The calculator is pointed at the data's standards clone, so its results land in that
            // reused collection.
            Calculator_ValvaRel calculator = new Calculator_ValvaRel(queueItem.acctid, null, data.CqmStandard, out success);
            calculator.cqmStandardColl = data.cqmStandColl_templateClone;
            if (!success)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient():Error: failed to initialize Calculator for patient(" + patCont.acctid.ToString() + ")";
                NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return null;
            }

            try
            {
                calculator.run(data.AppDataCont, data.ReportingPeriodProp, patCont, data.measureSettingsColl_templateClone, data.threadWrap);
            }
            catch (Exception)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.calculate_patient(): failed to calculate data for patient (" + patCont.acctid.ToString() + ")";
                NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr);
                return null;
            }
            finally
            {
                // Runs after both success and failure, clearing the container only when both the
                // TaskData flag and the argument ask for it.
                if (data.ClearData_post_calculatePatient && clearData_postCalculate) patCont.clearData_postCalculate();
            }

            // Exactly one calculator form is handed on: the small one for the totals path, the
            // full one for the QRDA category 1 path.
            Calculator fullCalculator = null;
            if (!convertCalculatorToSmall) fullCalculator = calculator;
            Calculator_Small smallCalculator = null;
            if (convertCalculatorToSmall) smallCalculator = calculator.convertToSmall();
            PatientResult patResult = new PatientResult(queueItem.acctid, patCont.PatientProp, fullCalculator, smallCalculator);
            // When clearing is requested, the result's calculator is cleared too; the QRDA
            // category 1 worker passes false here, so its full calculator keeps its data.
            if (clearData_postCalculate) patResult.clearData_postCalculate();
            return patResult;
        }

        /// <summary>
        /// Totals-queue worker: adds one valid patient to the shared CalculationResult. An invalid
        /// result is logged, recorded in the worker's tracker and dropped: null, an acctid below 1,
        /// no patient record, no small calculator or no overall result.
        /// </summary>
        public static void calculate_addPatientResultToTotal(NORMETOTaskData data, QueueItem queueItem)
        {
            TaskData taskData = (TaskData)data;
            AddPatientResultToTotal_QueueItem totalItem = (AddPatientResultToTotal_QueueItem)queueItem;
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            PatientResult patResult = totalItem.patResult;
            if (patResult == null || patResult.Acctid < 1 || patResult.PatientProp == null || patResult.CalculatorSmall == null || !patResult.CalculatorSmall.result.HasValue)
            {
                String logStr = NORMETOStackTrace.getTypeAndMethodStr(true) + "PatientResult is invalid";
                NORMETOErrorTracker.addStr(taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            else taskData.CalcResult.calculateMeasureResultTotals_patients(taskData.threadWrap, new List<PatientResult>(new PatientResult[] { patResult }));
        }

        /// <summary>
        /// Writes one QRDA category 3 file from a finished CalculationResult into the output
        /// directory, then records the run for analytics. A missing result or an absent or
        /// non-existent directory is logged and recorded, and nothing is written.
        /// </summary>
        public static void generateQrdaCat3Ccd(NORMETOTaskData data)
        {
            if (data == null || !(data is TaskData)) throw new Exception();
            TaskData taskData = (TaskData)data;
            String logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat3Ccd(): starting";
            NORMETOLog.printToLog(logStr);
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            LoadingProgressCtrl progCtrl = null;
            if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
            {
                foreach (object ctrl in taskData.ctrlList)
                {
                    if (ctrl is LoadingProgressCtrl)
                    {
                        progCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }
            }
            ProgressTracker progTrack = new ProgressTracker(progCtrl, 1);
            if (progCtrl != null) progCtrl.initFromProgressTracker(progTrack, taskData.threadWrap);
            progTrack.addLog(logStr);

            bool directoryExists = false;
            bool paramError = false;
            // Requires a CalculationResult with a non-empty settings list; the measure list for
            // analytics is read from it below.
            if (taskData.CalcResult == null || taskData.CalcResult.MeasureSettingsColl == null || !ValneVo.NotNullOrEmpty(taskData.CalcResult.MeasureSettingsColl.list))
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat3Ccd():Error: Calculation result is missing or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            // The directory must report isDirectory as true and still exist after refresh; a
            // missing flag counts as not a directory.
            if (taskData.OutputDirectory == null || !taskData.OutputDirectory.isDirectory.HasValue || !taskData.OutputDirectory.isDirectory.Value)
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds():Error: output directory missing or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            else
            {
                taskData.OutputDirectory.refresh(true, true, true, false, ref taskData.errorTracker, out directoryExists, false);
                if (!directoryExists)
                {
                    paramError = true;
                    logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds():Error: output directory does not exist";
                    NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
            }
            if (paramError)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat3Ccd():Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return;
            }
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            // Company and current location come from the admin context; the location is found by
            // its locid.
            Company comp = NORMETOAdmin.Admin.getComp();
            List<NORMETOLocation> locList = NORMETOAdmin.Admin.AppDataCont.getLocations(false, false);
            NORMETOLocation loc = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(NORMETOAdmin.Admin.locid), locList, NORMETOLocation.CompareLocid());
            // The document wrapper receives the calculation result together with the provider
            // identifiers, MIPS type and demographic types, and it is initialised before its
            // document is serialised.
            ccdWrapper_qrdaCat3_CuresAct_2022 ccdWrap = new ccdWrapper_qrdaCat3_CuresAct_2022(comp, loc, taskData.MainDocEmp, taskData.Npi, taskData.Tin, taskData.MipsSubmissionType, taskData.DemogStatTypeList, taskData.CalcResult);
            ccdWrap.init();

            DateTime now = NORMETOClock.getNow();
            StringBuilder fileNameSb = new StringBuilder();
            // The file name is qrdaCat3Ccd_ followed by the current time as 14 digits, year to
            // second, and .xml.
            fileNameSb.Append("qrdaCat3Ccd_").Append(now.ToString("yyyyMMddHHmmss")).Append(".xml");
            String filePath = Path.Combine(taskData.OutputDirectory.fullPath, fileNameSb.ToString());
            NORMETOAdmin.Serialize2(ccdWrap.CcdDocument, filePath);

            // Non-MIPS runs are recorded with SubmissionType.None.
            ClinicalQualityMeasureMips.SubmissionType submissionType = ClinicalQualityMeasureMips.SubmissionType.None;
            if (taskData.MipsSubmissionType.HasValue) submissionType = taskData.MipsSubmissionType.Value;
            List<ClinicalQualityMeasureType> measureList = null;
            // Every spec's measure must have a value, as measure.Value is read for the analytics
            // list.
            foreach (ClinicalQualityMeasureSpec spec in taskData.CalcResult.MeasureSettingsColl.list) ValneVo.Add(ref measureList, spec.measure.Value);

            CQM_Report_Run_Data runData = new CQM_Report_Run_Data(taskData.CqmStandard, taskData.CqmVersion, submissionType, measureList);
            Analytics_Task analyticsTask = new Analytics_Task();
            // attemptAnalyticsPrompt runs once; only when that run sets result to 1 does it run
            // again, with the last number changed from 1 to 2.
            Analytics_TaskData analyticsData = new Analytics_TaskData(new NORMETOTaskData.TaskAction(Analytics_Task.attemptAnalyticsPrompt), false, true, true, NORMETOAdmin.Admin.currentEmp.empid, NORMETOAdmin.Admin.getWStime(), 1, 1, runData);
            analyticsTask.runTask(analyticsData);
            if (analyticsData.result == 1)
            {
                analyticsData = new Analytics_TaskData(new NORMETOTaskData.TaskAction(Analytics_Task.attemptAnalyticsPrompt), false, true, true, NORMETOAdmin.Admin.currentEmp.empid, NORMETOAdmin.Admin.getWStime(), 1, 2, runData);
                analyticsTask.runTask(analyticsData);
            }

            CustomerAnalytics_Action_Local analyticsAction = new CustomerAnalytics_Action_Local(NORMETOAdmin.Admin.currentEmp.empid, 0, 1, NORMETOAdmin.Admin.getWStime(), runData);
            // The analytics action is inserted from a separate NORMETOTask.
            new NORMETOTask().runTask(new NORMETOTaskData(new NORMETOTaskData.TaskAction((NORMETOTaskData insertData) =>
            {
                analyticsAction.sqlInsert<CustomerAnalytics_Action_Local>(true);
            }), null, true, true));
        }

        /// <summary>
        /// Calculates each listed patient and writes one QRDA category 1 file per patient whose
        /// result is true. It uses the same batching as calculate but a single queue and no totals.
        /// Parameter errors are logged and recorded, and they end the run.
        /// </summary>
        public static void generateQrdaCat1Ccds(NORMETOTaskData data)
        {
            if (data == null || !(data is TaskData)) throw new Exception();
            TaskData taskData = (TaskData)data;
            String logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds(): starting";
            NORMETOLog.printToLog(logStr);
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            LoadingProgressCtrl progCtrl = null;
            if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
            {
                foreach (object ctrl in taskData.ctrlList)
                {
                    if (ctrl is LoadingProgressCtrl)
                    {
                        progCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }
            }
            ProgressTracker progTrack = new ProgressTracker(progCtrl, 1);
            if (progCtrl != null) progCtrl.initFromProgressTracker(progTrack, taskData.threadWrap);
            progTrack.addLog(logStr);

            bool directoryExists = false;
            bool paramError = false;
            if (!ValneVo.NotNullOrEmpty(taskData.AcctidList))
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds():Error: AcctidList is null or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (taskData.ReportingPeriodProp == null)
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds():Error: ReportingPeriod is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (taskData.MeasureSettingsColl == null || !ValneVo.NotNullOrEmpty(taskData.MeasureSettingsColl.list))
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds():Error: MeasureSettingsColl is null or MeasureSettingsColl.list is null or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            if (taskData.OutputDirectory == null || !taskData.OutputDirectory.isDirectory.HasValue || !taskData.OutputDirectory.isDirectory.Value)
            {
                paramError = true;
                logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds():Error: output directory missing or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            else
            {
                taskData.OutputDirectory.refresh(true, true, true, false, ref taskData.errorTracker, out directoryExists, false);
                if (!directoryExists)
                {
                    paramError = true;
                    logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds():Error: output directory does not exist";
                    NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
            }
            if (paramError)
            {
                logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds():Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return;
            }

            logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds(): initializing CQM calculation tools";
            NORMETOLog.printToLog(logStr);
            progTrack.addLog(logStr);

            long templateCloneCounter = 0;
            CqmStandard parentStand = null;
            List<CqmStandard> standList = null;
            if (taskData.CqmStandard.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
            {
                parentStand = new CqmStandard(EnumTypes_CQM.CqmStandard.MeaningfulUse, new List<MeasureType>(new MeasureType[] { MeasureType.eCqm, MeasureType.Cqm }), taskData.MeasureSettingsColl, taskData.ReportingPeriodProp);
                parentStand.includeAllTriggered = true;
                ValneVo.Add(ref standList, parentStand);
            }
            else if (taskData.CqmStandard.Equals(EnumTypes_CQM.CqmStandard.MIPS))
            {
                parentStand = MIPS.MIPS.getBaseCqmStandard(ref templateCloneCounter);
                parentStand.reportingPeriod = taskData.ReportingPeriodProp;
                parentStand.measureSettingsColl = taskData.MeasureSettingsColl.TemplateClone();
                ValneVo.Add(ref standList, parentStand);
                CqmStandard aoaMoreStand = MIPS.MIPS.getCqmAoaMoreStandard(ref templateCloneCounter);
                aoaMoreStand.reportingPeriod = taskData.ReportingPeriodProp;
                aoaMoreStand.Parent = parentStand;
                aoaMoreStand.measureSettingsColl = taskData.MeasureSettingsColl.TemplateClone();
                ValneVo.Add(ref standList, aoaMoreStand);
            }
            else throw new Exception();
            CqmStandardCollection standColl = new CqmStandardCollection(taskData.CqmVersion, parentStand, standList);

            List<int> docEmpidSortedList = null;
            if (ValneVo.NotNullOrEmpty(taskData.SelectedDocEmpidSortedList))
            {
                foreach (Employee emp in taskData.SelectedDocEmpidSortedList)
                {
                    if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                    ValneVo.InsertIntoSortedList(ref docEmpidSortedList, emp.empid, NORMETOInt.CompareNormal(), taskData.threadWrap);
                }
            }
            List<int> docEmpidSortedList_withNotSet = ValneVo.getNewList(docEmpidSortedList);
            // As in calculate, 0 stands for records without a doctor and is added only when those
            // records are included.
            if (taskData.IncludeRecsWhereDocNotSet) ValneVo.InsertIntoSortedList(ref docEmpidSortedList_withNotSet, 0, NORMETOInt.CompareNormal(), -1);

            NORMETOAdmin.Admin.AppDataCont.refreshAll(true);
            AppDataContainer_ValvaRel appDataCont = NORMETOAdmin.Admin.AppDataCont.clone(true);
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            // Taken once so that every file of the run carries the same timestamp.
            DateTime nowDate = NORMETOClock.getNow();
            if (ValneVo.NotNullOrEmpty(taskData.AcctidList))
            {
                using (Calculator_Task patientTask = new Calculator_Task(true))
                {
                    // Worker data for the per-patient QRDA step carries nowDate and the output
                    // directory and names no partner task, since nothing is totalled.
                    TaskData patientTaskData = new TaskData(new NORMETOTaskData.TaskAction_QueueBased(patient_calculate_generateQrdaCat1), TaskType.GenerateQrdaCat1Ccds_Patient, taskData.CqmStandard, taskData.CqmVersion, taskData.ReportingPeriodProp, appDataCont, standColl, taskData.MeasureSettingsColl, docEmpidSortedList, taskData.IncludeRecsWhereDocNotSet, taskData.AndIgnoreDocSetForPat, taskData.IncludeMedicalRecordsWithIgnoreMu, nowDate, taskData.OutputDirectory, true);
                    // The cancel handle is created here before the queue starts and is stored on
                    // threadWrap afterwards.
                    WaitHandle cancelHandle = new ManualResetEvent(false);
                    WaitHandle queueReadyHandle = null;
                    // maxQueueSize fills the slot where calculate passes maxQueueSize minus the
                    // batch size, and the upper limit is left null.
                    patientTask.runTask_queueBased(patientTaskData, QueueType.Queue, ref cancelHandle, ref queueReadyHandle, null, maxQueueSize, null, taskData.AcctidList.Count, null);
                    taskData.threadWrap.cancelWaitHandle = cancelHandle;
                    progTrack.TotalActions = taskData.AcctidList.Count;

                    List<int> remainingAcctidList = ValneVo.getNewList(taskData.AcctidList);
                    int processedCount = 0;
                    do
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
                        List<int> pullAcctidList = ValneVo.GetRange(remainingAcctidList, 0, taskData.NumberOfPatientsToPullAtATime);
                        ValneVo.RemoveRange(remainingAcctidList, 0, taskData.NumberOfPatientsToPullAtATime);
                        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

                        processedCount += ValneVo.getCount(pullAcctidList);
                        logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds(): retrieving patient data, calulating, and generating messages, " + processedCount.ToString() + " of " + taskData.AcctidList.Count.ToString();
                        progTrack.addLog(logStr);
                        logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds(): queue size: " + patientTask.CurrentTotalQueueCount.ToString();
                        progTrack.addLog(logStr);

                        // Unlike the batch query in calculate, this one also passes the doctor
                        // list with the 0 marker.
                        MassPatientDataQuery.Output dataOutput = PatientDataContainer_ValvaRel.run_massPatientDataQuery(MassPatientDataQuery.Input.RetrievalType.AllData, MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null, taskData.ReportingPeriodProp.endDate, null, pullAcctidList, null, docEmpidSortedList_withNotSet, taskData.IncludeTestPatients, taskData.threadWrap);
                        if (ValneVo.NotNullOrEmpty(pullAcctidList))
                        {
                            foreach (int acctid in pullAcctidList)
                            {
                                PatientDataContainer_ValvaRel.PatientDataRetrievalContainer retrievalCont = new PatientDataContainer_ValvaRel.PatientDataRetrievalContainer(acctid, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, dataOutput, appDataCont, taskData.threadWrap, true);
                                patientTask.enqueueTask_queueBased(patientTaskData, new CalculatePatient_QueueItem(acctid, retrievalCont), false);
                            }
                        }
                        progTrack.incrementAction(ValneVo.getCount(pullAcctidList));

                        List<WaitHandle> waitHandleList = null;
                        ValneVo.Add(ref waitHandleList, cancelHandle);
                        ValneVo.Add(ref waitHandleList, queueReadyHandle);
                        NORMETOWaitHandle.WaitAny(waitHandleList);
                        // Only the patient worker's fatal errors are checked per batch, and one
                        // such error ends the run.
                        if (patientTaskData.errorTracker.ContainsFatalError)
                        {
                            taskData.errorTracker.combineFromOther(patientTaskData.errorTracker);
                            return;
                        }
                    } while (ValneVo.NotNullOrEmpty(remainingAcctidList));

                    // After the last batch, the queue is stopped and drained before its errors are
                    // merged.
                    patientTask.stop_queueBased(false);
                    patientTask.waitUntilComplete(taskData, true, progTrack);
                    taskData.errorTracker.combineFromOther(patientTaskData.errorTracker);
                    if (taskData.errorTracker.ContainsFatalError) return;
                }
            }

            logStr = "normeto.libs.CQM.CalculatorProcess.generateQrdaCat1Ccds(): complete";
            progTrack.addLog(logStr);
            NORMETOLog.printToLog(logStr);
        }

        /// <summary>
        /// QRDA category 1 worker: calculates one patient while keeping the full calculator, then
        /// writes its file. An incomplete result is logged and recorded; a patient whose overall
        /// result is false gets no file.
        /// </summary>
        public static void patient_calculate_generateQrdaCat1(NORMETOTaskData data, QueueItem queueItem)
        {
            if (data == null || !(data is TaskData) || queueItem == null || !(queueItem is CalculatePatient_QueueItem)) throw new Exception();
            TaskData taskData = (TaskData)data;
            CalculatePatient_QueueItem patientItem = (CalculatePatient_QueueItem)queueItem;
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            // false, false: keep the full calculator, which getForStandard reads, and skip
            // clearing.
            PatientResult patResult = calculate_patient(taskData, patientItem, false, false);
            if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

            if (patResult == null || patResult.Acctid < 1 || patResult.PatientProp == null || patResult.Calculator == null || !patResult.Calculator.result.HasValue)
            {
                String logStr = "normeto.libs.CQM.CalculatorProcess.patient_calculate_generateQrdaCat1(): PatientResultProp is not ready";
                NORMETOErrorTracker.addStr(taskData.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return;
            }
            // A false overall result is not an error; the patient simply gets no file.
            if (!patResult.Calculator.result.Value) return;

            ccdWrapper_qrdaCat1 ccdWrap = ccdWrapper_qrdaCat1.getForStandard(taskData.CqmStandard, taskData.CqmVersion, patResult.Acctid, null, patResult.Calculator, false);
            ccdWrap.init();
            StringBuilder fileNameSb = new StringBuilder();
            // The file name is qrdaCat1Ccd_, the acctid, an underscore, the run's NowDate as 14
            // digits and .xml; acctid 42 gives qrdaCat1Ccd_42_ followed by the timestamp. NowDate
            // must be set, because its Value is read.
            fileNameSb.Append("qrdaCat1Ccd_").Append(patResult.Acctid).Append("_").Append(taskData.NowDate.Value.ToString("yyyyMMddHHmmss")).Append(".xml");
            String filePath = Path.Combine(taskData.OutputDirectory.fullPath, fileNameSb.ToString());
            NORMETOAdmin.Serialize2(ccdWrap.CcdDocument, filePath);
        }

        /// <summary>
        /// Completion hook: passes the data to its TaskComplete callback when one is set; any other
        /// data type throws.
        /// </summary>
        public static void completed(NORMETOTaskData data)
        {
            if (data == null || !(data is TaskData)) throw new Exception();
            TaskData taskData = (TaskData)data;
            if (taskData.TaskCompleteProp != null) taskData.TaskCompleteProp(taskData);
        }
    }
}
