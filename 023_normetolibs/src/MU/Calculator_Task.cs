/*
 * Computes quality-measure results per patient and, on request, lists the patients behind one
 * chosen result. calculate_patients checks the caller's selections and then runs up to four
 * measure groups in turn. Each group gathers patient account ids, pulls their records in batches
 * through PatientDataContainer_ValvaRel.run_massPatientDataQuery, and feeds one
 * CalculatePatient_QueueItem per id to a nested Calculator_Task queue whose worker,
 * calculate_patient, evaluates that group's measures. getPatientResults filters the entity
 * patients behind one result, fetches their demographics in batches and queues getPatientResults2,
 * which adds PatientIdentification records to a shared list under a lock. TaskData carries inputs,
 * outputs and the error tracker between producer, workers and caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using normeto.libs.MU.Entity;
using normeto.libs.MU.Result;
using normeto.opti.utilities;
using VelteRix;
using RetrievalTable = normeto.libs.MassPatientDataQuery.Input.RetrievalTable;

namespace normeto.libs.MU
{
    /// <summary>
    /// Task runner whose static methods act as both producers and queue workers. A producer creates
    /// a nested Calculator_Task with willWaitOn true, starts its queue with runTask_queueBased,
    /// enqueues items batch by batch, and then calls stop_queueBased and waitUntilComplete. All of
    /// this sits inside a using block, so the processor is disposed on every early return as well.
    /// </summary>
    public class Calculator_Task : NORMETOTask
    {
        /// <summary>
        /// Passed as the queue-size argument of runTask_queueBased for every nested queue this
        /// class starts. It therefore applies alike to the four measure groups in
        /// calculate_patients and to the patient-identification queue in getPatientResults.
        /// </summary>
        private static readonly int maxQueueSize = 1000;

        /// <summary>
        /// Tags each TaskData with the job it describes. Calculate_Patient and
        /// Get_Patient_Results_2 mark the worker TaskData built in this class for calculate_patient
        /// and getPatientResults2. The other two values come from whoever builds the top-level
        /// TaskData.
        /// </summary>
        public enum Task
        {
            Calculate_Patients, Calculate_Patient, Get_Patient_Results, Get_Patient_Results_2
        }

        /// <summary>
        /// willWaitOn goes straight to the NORMETOTask base; every nested processor created in this
        /// class passes true.
        /// </summary>
        public Calculator_Task(bool willWaitOn) : base(willWaitOn) { }

        #region static methods

        #region calculate_patients

        /// <summary>
        /// Producer for a full calculation. It expects a TaskData built with the selection
        /// constructor, and any other data object throws before any work starts. It checks the
        /// inputs, turns the selected locations and doctors into entity and id lists, then runs up
        /// to four measure groups in a fixed order: ePrescribing, messaging and transitions, portal
        /// login, and view/download/transmit. Each group's queue finishes before the next group
        /// starts. A cancellation or fatal error returns at once and leaves the caller's EntityColl
        /// as it was.
        /// </summary>
        public static void calculate_patients(NORMETOTaskData data)
        {
            // check args
            if (data == null || data as TaskData == null) throw new Exception();
            TaskData taskData = (TaskData)data;

            string msg = "normeto.libs.CQM.CalculatorProcess.calculate(): starting";
            NORMETOLog.printToLog(msg);

            // Early cancellation check, made before any progress control is touched.
            if (ThreadWrapper.cancelled(taskData.threadWrap))
                return;

            // BEGIN...
            LoadingProgressCtrl loadCtrl = null;
            // Uses the first LoadingProgressCtrl found in ctrlList and skips all other entries. If
            // there is none, loadCtrl stays null, the tracker is built without a control, and
            // initFromProgressTracker is not called.
            if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
                foreach (object ctrl in taskData.ctrlList)
                    if (!(ctrl is LoadingProgressCtrl))
                        continue;
                    else
                    {
                        loadCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
            ProgressTracker progTrack = new ProgressTracker(loadCtrl, 1);
            if (loadCtrl != null)
                loadCtrl.initFromProgressTracker(progTrack, taskData.threadWrap);
            progTrack.addLog(msg);

            // make sure reqs are met to make an execution
            bool criticalError = false;
            // Each requirement is checked on its own, so every missing input is logged and
            // recorded on errorTracker before the method stops. A patient list is needed only when
            // AllPatients is false, because the all-patients path finds its patients through
            // database queries instead.
            if (!taskData.AllPatients &&
                !ValneVo.NotNullOrEmpty(taskData.SelectedPatAcctidSortedList))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: No patients included";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg,true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (!ValneVo.NotNullOrEmpty( taskData.SelectedLocationLocidSortedList))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: No locations included";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (!ValneVo.NotNullOrEmpty(taskData.SelectedDocEmpidSortedList ))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: No doctors included";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg,true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (!ValneVo.NotNullOrEmpty(taskData.IncentiveProgramList))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: No incentive programs included";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (!ValneVo.NotNullOrEmpty(taskData.MeasureSpecList ))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: No measures included";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg,true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            // The reporting period is required because every query below reads its startDate and
            // endDate with no further null check.
            if (taskData. ReportingPeriodProp == null)
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Reporting period not set";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg,true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            // if any error was detected, halt execution
            if (criticalError)
            {
                // One combined stop message follows the individual ones. Nothing has been queried
                // or queued yet, so returning here leaves no work running.
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                return;
            }
            else
            {
                // convert locations to LocationEntities
                List<normeto.libs.MU.Entity.Location> locationList = null;
                // Builds one Location entity per selected location from its locid. locationList
                // starts out null and is passed by ref to ValneVo.Add, which supplies the list.
                if (ValneVo.NotNullOrEmpty(taskData.SelectedLocationLocidSortedList ))
                    foreach (normeto.libs.NORMETOLocation location in taskData.SelectedLocationLocidSortedList )
                    {
                        normeto.libs.MU.Entity.Location locationEntity = new normeto.libs.MU.Entity.Location(location.locid );
                        ValneVo.Add<normeto.libs.MU.Entity.Location>(ref locationList, locationEntity);
                    }
                // convert docs to provider entities
                List<normeto.libs.MU.Entity.Provider> providerList = null;
                // Builds one Provider entity per selected doctor from its empid, in the same way
                // as the locations above. Both lists go into the EntityCollection that every
                // worker shares.
                if (ValneVo.NotNullOrEmpty(taskData.SelectedDocEmpidSortedList) )
                    foreach (normeto.libs.Employee doc in taskData.SelectedDocEmpidSortedList )
                    {
                        normeto.libs.MU.Entity.Provider providerEntity = new normeto.libs.MU.Entity.Provider( doc.empid);
                        ValneVo.Add<normeto.libs.MU.Entity.Provider>(ref providerList, providerEntity);
                    }
                // create entity collection
                EntityCollection entityColl = new EntityCollection(locationList, providerList, taskData.IncentiveProgramList, taskData.MeasureSpecList );

                // create measure spec collection
                MeaningfulUseMeasureSpecCollection measureSpecColl = new MeaningfulUseMeasureSpecCollection();
                measureSpecColl.incentiveProgramList = taskData.IncentiveProgramList;
                measureSpecColl.list = taskData.MeasureSpecList;

                // create sorted list of locations
                List<int> locidSortedList = null;
                // locidSortedList and docEmpidSortedList are plain id lists kept ordered by
                // InsertIntoSortedList with NORMETOInt.CompareNormal. They are handed to every
                // worker TaskData as its location and doctor filters. Cancellation is checked on
                // each item, so a long selection can be abandoned partway through.
                if (ValneVo.NotNullOrEmpty(taskData.SelectedLocationLocidSortedList ))
                    foreach (normeto.libs.NORMETOLocation location in taskData.SelectedLocationLocidSortedList )
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                            return;
                        ValneVo.InsertIntoSortedList<int>(ref locidSortedList, location.locid, NORMETOInt.CompareNormal());
                    }
                // create sorted list of docs
                List<int> docEmpidSortedList = null;
                if (ValneVo.NotNullOrEmpty(taskData.SelectedDocEmpidSortedList))
                    foreach (normeto.libs.Employee doc in taskData.SelectedDocEmpidSortedList )
                    {
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                            return;
                        ValneVo.InsertIntoSortedList<int>(ref docEmpidSortedList, doc.empid, NORMETOInt.CompareNormal(), taskData.threadWrap);
                    }

                // empidList comes from docEmpidSortedList through getNewList. It is the provider
                // filter on every mass query in this method and the employee argument of the
                // portal-log lookups.
                List<int> empidList = ValneVo.getNewList<int>(docEmpidSortedList);

                // SET UP Application Data Connections
                AppDataContainer_ValvaRel appDataCont = new AppDataContainer_ValvaRel(true);

                // retrieve records necessary for e-prescribing metrics
                if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ePrescribing))
                {
                    // ePrescribing group. patientAcctidSortedList stays null when AllPatients is
                    // true, so the query below is not narrowed to chosen patients. Otherwise it
                    // holds the selected acctids in order.
                    List<int> patientAcctidSortedList = null;
                    if (ValneVo.NotNullOrEmpty(taskData.SelectedPatAcctidSortedList ))
                        foreach (normeto.libs.Patient patient in taskData.SelectedPatAcctidSortedList )
                            ValneVo.InsertIntoSortedList<int>(ref patientAcctidSortedList, patient.acctid, NORMETOInt.CompareNormal());

                    // Only the ePrescribing specs go into this group's worker TaskData, so
                    // calculate_patient evaluates just these measures for the ids queued here.
                    List<MeaningfulUseMeasureSpec> measureSpecList = taskData.MeasureSpecList.Where(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ePrescribing).ToList();

                    // Mcs is always fetched together with the prescription records.
                    List<RetrievalTable> retrievalTables = new List<RetrievalTable>();
                    retrievalTables.Add(RetrievalTable.Mcs);
                    if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ePrescribing))
                        retrievalTables.Add(RetrievalTable.MuRecord_ePrescribe_Prescription);
                    // One query covers the whole reporting period and returns the prescription
                    // rows for the patient filter and the doctors in empidList. Unlike the other
                    // groups, this data is fetched once, and the same output object is handed to
                    // every queue item instead of being fetched again per batch.
                    MassPatientDataQuery.Output massPatDataQuery = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                        MassPatientDataQuery.Input.RetrievalType.AllData,
                        MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, null, retrievalTables, null, null,
                        null, null, null, null, null,
                        taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate,
                        taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                        patientAcctidSortedList, null, empidList,
                        taskData.IncludeTestPatients, taskData.threadWrap);

                    // Prescriptions recorded with acctid 0 belong to no patient. They are
                    // collected here and wrapped as DataWrapper items. They are later attached
                    // only to the queue item for acctid 0, so they reach the calculation through
                    // that single item.
                    List<DataWrapper> dataWrapList_noPatAssoc = null;
                    if (massPatDataQuery != null && ValneVo.NotNullOrEmpty(massPatDataQuery.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list))
                    {
                        // Descriptions of the group's measure types are joined with commas for the
                        // progress log.
                        List<string> temp = null;
                        foreach (MeaningfulUseMeasureSpec spec in measureSpecList)
                            ValneVo.Add<string>(ref temp, MeldeVo.GetEnumDescription(spec.MeasureTypeProp.Value));
                        msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating data for following measures: " + NORMETOString.getStrFromList<string>(temp, ", ", false, false, null);
                        progTrack.addLog(msg);

                        // prescriptions without an associated patient
                        MeaningfulUse_Record_EprescribePrescription prescriptionSearch = new MeaningfulUse_Record_EprescribePrescription();
                        // A probe with acctid 0 is matched with CompareAcctid against the
                        // prescription list, which is sorted by acctid and date-time. The search
                        // returns every prescription whose acctid is 0.
                        prescriptionSearch.acctid = 0;
                        List<MeaningfulUse_Record_EprescribePrescription> prescriptionsNoPatient = ValneVo.SearchList_GetAllMatching<MeaningfulUse_Record_EprescribePrescription>(prescriptionSearch,
                            massPatDataQuery.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list, (IComparer<MeaningfulUse_Record_EprescribePrescription>)NORMETOObject.CompareAcctid());
                        if (ValneVo.NotNullOrEmpty(prescriptionsNoPatient))
                            foreach (MeaningfulUse_Record_EprescribePrescription prescription in prescriptionsNoPatient)
                            {
                                // The first constructor argument is true only when controlSchedule
                                // has a value above 0. The third is true only when the
                                // transmission method is Sent. For example, a prescription with
                                // controlSchedule 2 and method Sent gets true for both; one with
                                // no schedule and another method gets false for both.
                                EPrescribe_Prescription ePrescribePrescription = new EPrescribe_Prescription(prescription.controlSchedule.HasValue && prescription.controlSchedule.Value > 0, true,
                                    prescription.transmissionMethodEnum.Equals(MeaningfulUse_Record_EprescribePrescription.TransmissionMethodEnum.Sent), true);
                                // The wrapper keeps the prescription's own acctid, locid, empid
                                // and rxDate.
                                DataWrapper dataWrap = new DataWrapper(EnumTypes.DataType.EPrescribe_Prescription, ePrescribePrescription, prescription.acctid, prescription.locid, prescription.empid, prescription.rxDate, null);
                                ValneVo.Add<DataWrapper>(ref dataWrapList_noPatAssoc, dataWrap);
                            }

                        // seed with actions with no patients assoc
                        List<int> acctidList = null;
                        // acctid 0 is inserted first when any patientless prescriptions exist, so
                        // that a queue item is created for it; then every prescription's acctid is
                        // inserted. The ids queued come from the prescriptions found, not from the
                        // selection, so patients with no prescription rows in the period are never
                        // queued in this group.
                        if (ValneVo.NotNullOrEmpty(dataWrapList_noPatAssoc))
                            ValneVo.InsertIntoSortedList<int>(ref acctidList, 0, null, NORMETOInt.CompareNormal(), false, -1, taskData.threadWrap);
                        foreach (MeaningfulUse_Record_EprescribePrescription prescription in massPatDataQuery.output_muRecEprescribePrescription_acctidAndDateTimeSorted_list)
                            ValneVo.InsertIntoSortedList<int>(ref acctidList, prescription.acctid, null, NORMETOInt.CompareNormal(), false, -1, taskData.threadWrap);

                        //start calc proc
                        using (Calculator_Task calcPatientProc = new Calculator_Task(true))
                        {
                            // Checked once more before the nested queue is created, so a cancel
                            // during the prescription query starts no workers.
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                                return;

                            // Worker TaskData for calculate_patient. It carries the shared
                            // AppDataContainer, only the ePrescribing specs, the ordered doctor
                            // and location ids, and the shared entity collection. That same
                            // collection instance is published on the caller's TaskData at the
                            // end.
                            TaskData calcPatientData = new TaskData(calculate_patient, Calculator_Task.Task.Calculate_Patient,
                                taskData.ReportingPeriodProp,appDataCont,
                                taskData.IncentiveProgramList, measureSpecList, docEmpidSortedList, locidSortedList, taskData.IncludeMedicalRecordsWithIgnoreMu, entityColl,
                                taskData.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec, true, true);

                            // The cancel event starts unsignalled and
                            // queueWillAddActionsWaitHandle starts null. Both go to
                            // runTask_queueBased by ref, and the wait in the loop uses whatever
                            // handle that call leaves in queueWillAddActionsWaitHandle. The last
                            // argument is the total number of ids to process.
                            WaitHandle queueCanceledResetEvent = new ManualResetEvent(false);
                            WaitHandle queueWillAddActionsWaitHandle = null;
                            calcPatientProc.runTask_queueBased(calcPatientData, QueueType.Queue,
                                ref queueCanceledResetEvent, ref queueWillAddActionsWaitHandle, null, maxQueueSize,
                                null, acctidList.Count);

                            // allow this queue to be stopped
                            taskData.threadWrap.cancelWaitHandle = queueCanceledResetEvent;

                            // Progress counts the ids, including acctid 0 when present. The outer
                            // thread's cancelWaitHandle now points at this queue's cancel event,
                            // and each later group replaces it with the event of its own queue.
                            progTrack.TotalActions = acctidList.Count;

                            // List<int> that will be added to process queue
                            List<int> acctidList_chunk = ValneVo.getNewList<int>(acctidList);
                            // acctidList_chunk is the working list that each pass shrinks, while
                            // acctidList keeps the full count for the messages. progressCtr adds
                            // the size of each batch taken.
                            int progressCtr = 0;
                            // Each pass takes one batch from the front, logs progress, enqueues
                            // one item per id, then blocks until the queue can take more or is
                            // cancelled. With 2,500 ids and 1,000 per batch, the passes report
                            // 1000, 2000 and 2500 of 2500, as long as GetRange and RemoveRange
                            // stop at the end of the list. The body runs at least once; here the
                            // list always holds an entry.
                            do
                            {
                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // pull taskData.NumberOfPatientsToPullAtATime from the acctidList
                                List<int> acctidList_ = ValneVo.GetRange<int>(acctidList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);
                                // RemoveRange uses the same start and count as GetRange, so the
                                // ids just taken are not queued again on the next pass.
                                ValneVo.RemoveRange<int>(acctidList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);

                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // progressCtr counts ids handed to the queue so far, not ids
                                // already calculated. In the enqueue step below, every item shares
                                // the one massPatDataQuery output, and only the item for acctid 0
                                // also carries the patientless prescription wrappers.
                                progressCtr += ValneVo.getCount<int>(acctidList_);
                                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving and calculating patient data, " + progressCtr + " of " + acctidList.Count;
                                progTrack.addLog(msg);
                                // CurrentTotalQueueCount is logged just before the next batch is
                                // added, showing how many items are still waiting.
                                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "queue size: " + calcPatientProc.CurrentTotalQueueCount;
                                progTrack.addLog(msg);

                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // enqueue works
                                if (ValneVo.NotNullOrEmpty(acctidList_))
                                    foreach (int acctid in acctidList_)
                                        calcPatientProc.enqueueTask_queueBased( calcPatientData, new CalculatePatient_QueueItem(acctid, massPatDataQuery, (acctid == 0 ? dataWrapList_noPatAssoc : null)));

                                //end retrieval report
                                progTrack.incrementAction(ValneVo.getCount<int>(acctidList_));

                                // now wait until the queue will add more items; dequeuing occurs automatically
                                List<WaitHandle> waitHandleList = null;
                                // Both handles are waited on together. The producer wakes either
                                // when the queue can take more items or when the cancel event is
                                // set.
                                ValneVo.Add<WaitHandle>(ref waitHandleList, queueCanceledResetEvent);
                                ValneVo.Add<WaitHandle>(ref waitHandleList, queueWillAddActionsWaitHandle);
                                NORMETOWaitHandle.WaitAny(waitHandleList);

                                // exit if a fatal error occurred
                                if (calcPatientData.errorTracker.ContainsFatalError)
                                {
                                    // Workers record their errors on calcPatientData.errorTracker.
                                    // On a fatal error the producer copies them to the caller's
                                    // tracker and returns at once; leaving the using block
                                    // disposes the processor.
                                    taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                                    return;
                                }
                            } while (ValneVo.NotNullOrEmpty(acctidList_chunk));

                            // After the last batch, stop_queueBased(false) and then
                            // waitUntilComplete run before the worker errors are merged. The
                            // fatal-error test after the merge stops the remaining groups.
                            calcPatientProc.stop_queueBased(false);
                            calcPatientProc.waitUntilComplete<TaskData>(taskData, true, progTrack);

                            // migrate error tracker
                            taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                            // A fatal error from this group keeps the later groups from running
                            // and keeps EntityColl from being published.
                            if (taskData.errorTracker.ContainsFatalError)
                                return;
                        }
                    }
                }

                // retrieve records necessary for generic messaging/provider patient portal metrics
                if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientElectronicAccess ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientEducation ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.SecureMessaging ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientGeneratedHealthData ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.TransitionsOfCare ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.MedicationClinicalReconciliation ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientAccessVisitRelatedHealthInformationThroughAPI ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile))
                {
                    // Messaging, education, transitions and reconciliation group. With
                    // AllPatients, a query of RetrievalType.Acctid using ReadRows and no join
                    // tables returns the master id list for the doctors in empidList. Otherwise
                    // the selected patients' acctids are used. If neither gives any ids, the whole
                    // group is skipped.
                    List<int> acctids = null;
                    if (taskData.AllPatients)
                    {
                        msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving all qualifying patients' acctids";
                        progTrack.addLog(msg);
                        NORMETOLog.printToLog(msg);
                        // retrieve master list of acctids
                        MassPatientDataQuery.Output massPatDataQuery = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                            MassPatientDataQuery.Input.RetrievalType.Acctid,
                            MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                            new List<MassPatientDataQuery.Input.JoinOnTable>(),
                            null, null, null, null, null, null, null, null,
                            taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null, null,
                            null, taskData.ReportingPeriodProp.endDate, null, null, empidList, null,
                            taskData.IncludeTestPatients, taskData.threadWrap);
                        if (massPatDataQuery != null)
                            acctids = massPatDataQuery.acctidList;
                    }
                    else if (ValneVo.NotNullOrEmpty(taskData.SelectedPatAcctidSortedList))
                        foreach (normeto.libs.Patient patient in taskData.SelectedPatAcctidSortedList)
                            ValneVo.InsertIntoSortedList<int>(ref acctids, patient.acctid, NORMETOInt.CompareNormal());

                    // if patients were found
                    if (ValneVo.NotNullOrEmpty(acctids))
                    {
                        // Worker measure list for this group. It holds the same nine measure types
                        // as the test that opened the block.
                        List<MeaningfulUseMeasureSpec> measureSpecList = taskData.MeasureSpecList.Where(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientElectronicAccess ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientEducation ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.SecureMessaging ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientGeneratedHealthData ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.TransitionsOfCare ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.MedicationClinicalReconciliation ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientAccessVisitRelatedHealthInformationThroughAPI ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile).ToList();

                        List<string> temp = null;
                        foreach (MeaningfulUseMeasureSpec spec in measureSpecList)
                            ValneVo.Add<string>(ref temp, MeldeVo.GetEnumDescription(spec.MeasureTypeProp.Value));
                        msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating data for following measures: " + NORMETOString.getStrFromList<string>(temp, ", ", false, false, null);
                        progTrack.addLog(msg);
                        // build mass data query
                        List<RetrievalTable> retrievalTables = new List<RetrievalTable>();
                        // The query is built from the chosen measures. retrievalTables names the
                        // tables to fetch, and muRecordTypes, muRecFileTypes and secureEmailTypes
                        // narrow the record kinds. filter_inOrEx_userType stays null unless
                        // patient education is selected, and Mcs is always included. For example,
                        // choosing only SecureMessaging gives the tables Mcs, MuRecord and
                        // Reminder plus three secure-message record types, and leaves the file and
                        // secure-email lists empty.
                        List<MeaningfulUse_Record.DataType> muRecordTypes = new List<MeaningfulUse_Record.DataType>();
                        List<MeaningfulUse_Record.DataType> muRecFileTypes = new List<MeaningfulUse_Record.DataType>();
                        bool? filter_inOrEx_userType = null;
                        List<MeaningfulUse_Record.DataType> secureEmailTypes = new List<MeaningfulUse_Record.DataType>();
                        retrievalTables.Add(RetrievalTable.Mcs);
                        // Covers the measures read from MU records, patient files and reminders.
                        // TransitionsOfCare and
                        // PatientAccessVisitRelatedHealthInformationThroughAPI are not in this
                        // test. The API measure adds no table or record type anywhere in this
                        // setup, so its batches fetch Mcs alone.
                        if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientElectronicAccess ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientEducation ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.SecureMessaging ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientGeneratedHealthData ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.MedicationClinicalReconciliation ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile))
                        {
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.SecureMessaging ||
                            m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientGeneratedHealthData ||
                            m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate ||
                            m.MeasureTypeProp.Value == EnumTypes.MeasureType.MedicationClinicalReconciliation ||
                            m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile))
                                retrievalTables.Add(RetrievalTable.MuRecord);
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientEducation))
                            {
                                retrievalTables.Add(RetrievalTable.PatFile);
                                retrievalTables.Add(RetrievalTable.MuRecord_File);
                                muRecFileTypes.Add(MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData);
                                // filter_inOrEx_userType is set to true only here. It is passed to
                                // the per-batch query together with muRecFileTypes.
                                filter_inOrEx_userType = true;
                            }
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.SecureMessaging))
                            {
                                retrievalTables.Add(RetrievalTable.Reminder);
                                muRecordTypes.Add(MeaningfulUse_Record.DataType.ProviderSendsSecureMessageToPatientOrAuthRep);
                                muRecordTypes.Add(MeaningfulUse_Record.DataType.ProviderSendsSecureMessageReplyToPatientOrAuthRep);
                                muRecordTypes.Add(MeaningfulUse_Record.DataType.ProviderSendsSecureMessageToProviderIncludingPatientOrAuthRep);
                            }
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientGeneratedHealthData))
                            {
                                muRecordTypes.Add(MeaningfulUse_Record.DataType.PatientGeneratedHealthDataIncorporated);
                            }
                            // ReceiveAndReconcile pulls in the types of both
                            // ReceiveAndIncorportate and MedicationClinicalReconciliation: the
                            // incorporation type here and the three reconciliation types below.
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate ||
                            m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile))
                            {
                                muRecordTypes.Add(MeaningfulUse_Record.DataType.SummaryOfCareIncorporated);
                            }
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.MedicationClinicalReconciliation ||
                            m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile))
                            {
                                muRecordTypes.Add(MeaningfulUse_Record.DataType.MedicationReconciliation);
                                muRecordTypes.Add(MeaningfulUse_Record.DataType.MedicationAllergyReconciliation);
                                muRecordTypes.Add(MeaningfulUse_Record.DataType.ProblemListReconciliation);
                            }
                        }
                        // Secure-email records serve the transition measures. TransitionsOfCare
                        // adds summaries transmitted, ReceiveAndIncorportate adds requests
                        // transmitted, and both receive measures add summaries received.
                        if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.TransitionsOfCare ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile))
                        {
                            retrievalTables.Add(RetrievalTable.MuRecord_SecureEmail);
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.TransitionsOfCare))
                            {
                                secureEmailTypes.Add(MeaningfulUse_Record.DataType.SummaryOfCareTransmitted);
                            }
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate))
                            {
                                secureEmailTypes.Add(MeaningfulUse_Record.DataType.SummaryOfCareRequestTransmitted);
                            }
                            if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate ||
                            m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile))
                            {
                                secureEmailTypes.Add(MeaningfulUse_Record.DataType.SummaryOfCareReceived);
                            }
                        }

                        //start calc proc
                        using (Calculator_Task calcPatientProc = new Calculator_Task(true))
                        {
                            // Same worker setup as the ePrescribing group but with this group's
                            // measure list. The entity collection and the AppDataContainer are
                            // shared with the other groups.
                            TaskData calcPatientData = new TaskData(calculate_patient, Calculator_Task.Task.Calculate_Patient,
                                taskData.ReportingPeriodProp,appDataCont,
                                taskData.IncentiveProgramList, measureSpecList, docEmpidSortedList, locidSortedList, taskData.IncludeMedicalRecordsWithIgnoreMu, entityColl,
                                taskData.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec, true, true);

                            // New handles for this group's own queue. The previous group's
                            // processor has already been disposed by its using block.
                            WaitHandle queueCanceledResetEvent = new ManualResetEvent(false);
                            WaitHandle queueWillAddActionsWaitHandle = null;
                            // START...
                            calcPatientProc.runTask_queueBased(calcPatientData, QueueType.Queue,
                                ref queueCanceledResetEvent, ref queueWillAddActionsWaitHandle, null, maxQueueSize,
                                null, acctids.Count);

                            // allow this queue to be stopped
                            taskData.threadWrap.cancelWaitHandle = queueCanceledResetEvent;

                            progTrack.TotalActions = acctids.Count;

                            // List<int> that will be added to process queue
                            List<int> acctidList_chunk = ValneVo.getNewList<int>(acctids);
                            int progressCtr = 0;
                            // Unlike the ePrescribing group, data is fetched per batch. Each pass
                            // queries only the batch's ids, may merge up to three further queries
                            // into the same output, and then enqueues the batch with that merged
                            // output.
                            do
                            {
                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // pull taskData.NumberOfPatientsToPullAtATime from the acctidList
                                List<int> acctidList_ = ValneVo.GetRange<int>(acctidList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);
                                ValneVo.RemoveRange<int>(acctidList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);

                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // RETRIEVE...
                                progressCtr += ValneVo.getCount<int>(acctidList_);
                                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving and calculating patient data, " + progressCtr + " of " + acctids.Count;
                                progTrack.addLog(msg);
                                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "queue size: " + calcPatientProc.CurrentTotalQueueCount;
                                progTrack.addLog(msg);
                                // Main batch query, using the tables and record-type filters built
                                // above and limited to acctidList_ and empidList.
                                MassPatientDataQuery.Output massPatDataQuery = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                                    MassPatientDataQuery.Input.RetrievalType.AllData,
                                    MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, null, retrievalTables, null, null,
                                    muRecordTypes, muRecFileTypes, null, filter_inOrEx_userType, secureEmailTypes,
                                    taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate,
                                    taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                                    acctidList_, null, empidList,
                                    taskData.IncludeTestPatients, taskData.threadWrap);

                                // add more data if additional measures are needed to be calculated
                                if (taskData.MeasureSpecList.Any(m => 
                                m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndIncorportate ||
                                m.MeasureTypeProp.Value == EnumTypes.MeasureType.MedicationClinicalReconciliation ||
                                m.MeasureTypeProp.Value == EnumTypes.MeasureType.ReceiveAndReconcile))
                                {
                                    // For the receive and reconciliation measures, a second Mcs
                                    // query runs with an explicit column set. The set is the list
                                    // getNewList returns for MedComp.SqlColumnListStatic, minus
                                    // the columns named xml, complete, last_updated, insert_guid
                                    // and created_datetime, matched by name. Its result is merged
                                    // into massPatDataQuery by
                                    // MassPatientDataQuery.Output.combine, which takes the main
                                    // output by ref.
                                    List<normeto.libs.SqlColumn> sqlColumns = ValneVo.getNewList<normeto.libs.SqlColumn>(normeto.libs.MedComp.SqlColumnListStatic);
                                    ValneVo.RemoveAllMatching<normeto.libs.SqlColumn>(new normeto.libs.SqlColumn("xml"), sqlColumns, normeto.libs.SqlColumn.CompareName());
                                    ValneVo.RemoveAllMatching<normeto.libs.SqlColumn>(new normeto.libs.SqlColumn("complete"), sqlColumns, normeto.libs.SqlColumn.CompareName());
                                    ValneVo.RemoveAllMatching<normeto.libs.SqlColumn>(new normeto.libs.SqlColumn("last_updated"), sqlColumns, normeto.libs.SqlColumn.CompareName());
                                    ValneVo.RemoveAllMatching<normeto.libs.SqlColumn>(new normeto.libs.SqlColumn("insert_guid"), sqlColumns, normeto.libs.SqlColumn.CompareName());
                                    ValneVo.RemoveAllMatching<normeto.libs.SqlColumn>(new normeto.libs.SqlColumn("created_datetime"), sqlColumns, normeto.libs.SqlColumn.CompareName());
                                    // The column set is keyed by the identifier mcs and placed in
                                    // a list ordered by SqlColumnCollection.CompareIdentifier.
                                    SqlColumnCollection colList_sqlCol = new SqlColumnCollection("mcs", sqlColumns);
                                    List<SqlColumnCollection> colList_sqlCol_list = null;
                                    ValneVo.InsertIntoSortedList<SqlColumnCollection>(ref colList_sqlCol_list, colList_sqlCol, SqlColumnCollection.CompareIdentifier());

                                    // The date arguments differ from the main query. Several
                                    // positions are null and others take only startDate, so this
                                    // query's date windows are not those of the main batch query.
                                    MassPatientDataQuery.Output massPatDataQuery_noPhi = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                                        MassPatientDataQuery.Input.RetrievalType.AllData,
                                        MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, null, new List<RetrievalTable> { RetrievalTable.Mcs }, colList_sqlCol_list, null,
                                        null, null, null, null, null,
                                        taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null, taskData.ReportingPeriodProp.startDate, null, taskData.ReportingPeriodProp.startDate, null, 
                                        acctidList_, null, empidList,
                                        taskData.IncludeTestPatients, taskData.threadWrap);

                                    MassPatientDataQuery.Output.combine(ref massPatDataQuery,massPatDataQuery_noPhi,taskData.threadWrap);
                                }

                                if (taskData.MeasureSpecList.Any(m => 
                                m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientElectronicAccess ||
                                m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientEducation))
                                {
                                    // Electronic access and education also need portal credential
                                    // logs, local file users and Mcs. One date position uses the
                                    // period end moved forward four business days by
                                    // DateTimeHelpers.AddBusinessDays, and it stays null when the
                                    // period has no end date.
                                    List<RetrievalTable> retrievalTables2 = new List<RetrievalTable>();
                                    retrievalTables2.Add(RetrievalTable.PatientPortalCredentialLog);
                                    retrievalTables2.Add(RetrievalTable.FileUsers_Local);
                                    retrievalTables2.Add(RetrievalTable.Mcs);

                                    MassPatientDataQuery.Output massPatDataQuery_PatientPortalCredentialLog_FileUsers_Local_Mcs = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                                        MassPatientDataQuery.Input.RetrievalType.AllData,
                                        MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, null, retrievalTables2, null, null,
                                        null, null, null, null, null,
                                        taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                                        taskData.ReportingPeriodProp.endDate.HasValue ? (DateTime?)DateTimeHelpers.AddBusinessDays(taskData.ReportingPeriodProp.endDate.Value, 4) : null,
                                        taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                                        acctidList_, null, empidList,
                                        taskData.IncludeTestPatients, taskData.threadWrap);

                                    MassPatientDataQuery.Output.combine(ref massPatDataQuery, massPatDataQuery_PatientPortalCredentialLog_FileUsers_Local_Mcs,taskData.threadWrap);
                                }

                                // PatientElectronicAccess also fetches MU file records of the
                                // access-given type. It passes true in the ninth argument, where
                                // the other batch queries pass null, and uses the same
                                // four-business-day end.
                                if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientElectronicAccess))
                                {
                                    List<RetrievalTable> retrievalTables2 = new List<RetrievalTable>();
                                    List<MeaningfulUse_Record.DataType> dataTypes = new List<MeaningfulUse_Record.DataType>();
                                    retrievalTables2.Add(RetrievalTable.MuRecord_File);
                                    dataTypes.Add(MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData);

                                    MassPatientDataQuery.Output massPatDataQuery_MuRecordFile = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                                        MassPatientDataQuery.Input.RetrievalType.AllData,
                                        MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, null, retrievalTables2, null, null,
                                        dataTypes, null, true, null, null,
                                        taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.ReportingPeriodProp.startDate,
                                        taskData.ReportingPeriodProp.endDate.HasValue ? (DateTime?)DateTimeHelpers.AddBusinessDays(taskData.ReportingPeriodProp.endDate.Value, 4) : null,
                                        taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                                        acctidList_, null, empidList,
                                        taskData.IncludeTestPatients, taskData.threadWrap);

                                    // Each extra output is merged into the same massPatDataQuery,
                                    // so every item of the batch sees one combined result.
                                    MassPatientDataQuery.Output.combine(ref massPatDataQuery, massPatDataQuery_MuRecordFile,taskData.threadWrap);
                                }

                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // enqueue works
                                if (ValneVo.NotNullOrEmpty(acctidList_))
                                    foreach (int acctid in acctidList_)
                                        calcPatientProc.enqueueTask_queueBased(calcPatientData, new CalculatePatient_QueueItem(acctid, massPatDataQuery, null));

                                //end retrieval report
                                progTrack.incrementAction(ValneVo.getCount<int>(acctidList_));

                                // now wait until the queue will add more items; dequeuing occurs automatically
                                List<WaitHandle> waitHandleList = null;
                                ValneVo.Add<WaitHandle>(ref waitHandleList, queueCanceledResetEvent);
                                ValneVo.Add<WaitHandle>(ref waitHandleList, queueWillAddActionsWaitHandle);
                                NORMETOWaitHandle.WaitAny(waitHandleList);

                                // exit if a fatal error occurred
                                if (calcPatientData.errorTracker.ContainsFatalError)
                                {
                                    taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                                    return;
                                }
                            } while (ValneVo.NotNullOrEmpty(acctidList_chunk));                            

                            calcPatientProc.stop_queueBased(false);
                            calcPatientProc.waitUntilComplete<TaskData>(taskData, true, progTrack);
                            // migrate error tracker
                            taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                            if (taskData.errorTracker.ContainsFatalError)
                                return;
                        }
                    }
                }

                // retrieve records necessary for patient portal metrics
                if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientLoggedIntoOnlinePatientPortal ||
                m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientViewedDownloadedOrTransmittedToThird))
                {
                    // Portal-login group. ehrFileTypes holds the EhrFile type filter passed to
                    // both the master id query and the per-batch query.
                    List<int> ehrFileTypes = new List<int>();
                    if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientLoggedIntoOnlinePatientPortal ||
                    m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientViewedDownloadedOrTransmittedToThird))
                    {
                        ehrFileTypes.Add(3);
                    }
                    List<int> patientAcctidSortedList = null;
                    // With AllPatients, the master id query joins on EhrFile with the ehrFileTypes
                    // filter, while the other groups' master queries pass an empty join list.
                    // Otherwise the selected acctids are used.
                    if (taskData.AllPatients)
                    {
                        msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving all qualifying patients' acctids";
                        progTrack.addLog(msg);
                        NORMETOLog.printToLog(msg);
                        // retrieve master list of acctids
                        MassPatientDataQuery.Output massPatDataQuery = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                            MassPatientDataQuery.Input.RetrievalType.Acctid,
                            MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                            new List<MassPatientDataQuery.Input.JoinOnTable>() { MassPatientDataQuery.Input.JoinOnTable.EhrFile },
                            null, null, ehrFileTypes, null, null, null, null, null,
                            taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate,
                            taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                                null, empidList, null,
                            taskData.IncludeTestPatients, taskData.threadWrap);
                        if (massPatDataQuery != null)
                            patientAcctidSortedList = massPatDataQuery.acctidList;
                    }
                    else if (ValneVo.NotNullOrEmpty(taskData.SelectedPatAcctidSortedList))
                        foreach (normeto.libs.Patient patient in taskData.SelectedPatAcctidSortedList)
                            ValneVo.InsertIntoSortedList<int>(ref patientAcctidSortedList, patient.acctid, NORMETOInt.CompareNormal());

                    // if patients were found
                    if (ValneVo.NotNullOrEmpty(patientAcctidSortedList))
                    {
                        List<MeaningfulUseMeasureSpec> measureSpecList = taskData.MeasureSpecList.Where(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientLoggedIntoOnlinePatientPortal ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientViewedDownloadedOrTransmittedToThird).ToList();

                        List<string> temp = null;
                        foreach (MeaningfulUseMeasureSpec spec in measureSpecList)
                            ValneVo.Add<string>(ref temp, MeldeVo.GetEnumDescription(spec.MeasureTypeProp.Value));
                        msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating data for following measures: " + NORMETOString.getStrFromList<string>(temp, ", ", false, false, null);
                        progTrack.addLog(msg);
                        // build mass data query
                        List<RetrievalTable> retrievalTables = new List<RetrievalTable>();
                        // Only EhrFile is fetched per batch in this group; unlike the other
                        // groups, Mcs is not added.
                        if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientLoggedIntoOnlinePatientPortal ||
                        m.MeasureTypeProp.Value == EnumTypes.MeasureType.PatientViewedDownloadedOrTransmittedToThird))
                        {
                            retrievalTables.Add(RetrievalTable.EhrFile);
                            ehrFileTypes.Add(3);
                        }

                        //start calc proc
                        using (Calculator_Task calcPatientProc = new Calculator_Task(true))
                        {
                            // Worker TaskData holding only the two portal measures for
                            // calculate_patient.
                            TaskData calcPatientData = new TaskData(calculate_patient, Calculator_Task.Task.Calculate_Patient,
                                taskData.ReportingPeriodProp,appDataCont,
                                taskData.IncentiveProgramList, measureSpecList, docEmpidSortedList, locidSortedList, taskData.IncludeMedicalRecordsWithIgnoreMu, entityColl,
                                taskData.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec, true, true);

                            WaitHandle queueCanceledResetEvent = new ManualResetEvent(false);
                            WaitHandle queueWillAddActionsWaitHandle = null;
                            calcPatientProc.runTask_queueBased(calcPatientData, QueueType.Queue,
                                ref queueCanceledResetEvent, ref queueWillAddActionsWaitHandle, null, maxQueueSize,
                                null, patientAcctidSortedList.Count);

                            // allow this queue to be stopped
                            taskData.threadWrap.cancelWaitHandle = queueCanceledResetEvent;

                            progTrack.TotalActions = patientAcctidSortedList.Count;

                            // List<int> that will be added to process queue
                            List<int> acctidList_chunk = ValneVo.getNewList<int>(patientAcctidSortedList);
                            int progressCtr = 0;
                            // Each pass runs one EhrFile query for the batch's ids and then
                            // enqueues one item per id sharing that output. No extra queries are
                            // merged in this group.
                            do
                            {
                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // pull taskData.NumberOfPatientsToPullAtATime from the acctidList
                                List<int> acctidList_ = ValneVo.GetRange<int>(acctidList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);
                                ValneVo.RemoveRange<int>(acctidList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);

                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // RETRIEVE...
                                progressCtr += ValneVo.getCount<int>(acctidList_);
                                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving and calculating patient data, " + progressCtr + " of " + patientAcctidSortedList.Count;
                                progTrack.addLog(msg);
                                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "queue size: " + calcPatientProc.CurrentTotalQueueCount;
                                progTrack.addLog(msg);
                                MassPatientDataQuery.Output massPatDataQuery = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                                    MassPatientDataQuery.Input.RetrievalType.AllData,
                                    MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, null, retrievalTables, null, ehrFileTypes,
                                    null, null, null, null, null,
                                    taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate,
                                    taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                                        acctidList_, null, empidList,
                                    taskData.IncludeTestPatients, taskData.threadWrap);

                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // enqueue works
                                if (ValneVo.NotNullOrEmpty(acctidList_))
                                    foreach (int acctid in acctidList_)
                                        calcPatientProc.enqueueTask_queueBased(calcPatientData, new CalculatePatient_QueueItem(acctid, massPatDataQuery, null));

                                //end retrieval report
                                progTrack.incrementAction(ValneVo.getCount<int>(acctidList_));

                                // now wait until the queue will add more items; dequeuing occurs automatically
                                List<WaitHandle> waitHandleList = null;
                                ValneVo.Add<WaitHandle>(ref waitHandleList, queueCanceledResetEvent);
                                ValneVo.Add<WaitHandle>(ref waitHandleList, queueWillAddActionsWaitHandle);
                                NORMETOWaitHandle.WaitAny(waitHandleList);

                                // exit if a fatal error occurred
                                if (calcPatientData.errorTracker.ContainsFatalError)
                                {
                                    taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                                    return;
                                }
                            } while (ValneVo.NotNullOrEmpty(acctidList_chunk));

                            calcPatientProc.stop_queueBased(false);
                            calcPatientProc.waitUntilComplete<TaskData>(taskData, true, progTrack);
                            // migrate error tracker
                            taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                            if (taskData.errorTracker.ContainsFatalError)
                                return;
                        }
                    }
                }

                // retrieve records necessary for view/download/transmit metrics
                if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ViewDownloadAndTransmit))
                {
                    // View/download/transmit group. acctids holds the patients to calculate, and
                    // portalAcctids the patients whose portal activity is fetched. With
                    // AllPatients, portalAcctids comes from
                    // PatientLog_Web.ObjSqlHandler.getAcctids using the admin app data identifier,
                    // the location and doctor ids and the period. With a manual selection, both
                    // lists get the same selected ids.
                    List<int> acctids = null;
                    List<int> portalAcctids = null;
                    if (taskData.AllPatients)
                    {
                        msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving all qualifying patients' acctids";
                        progTrack.addLog(msg);
                        NORMETOLog.printToLog(msg);
                        // retrieve master list of acctids
                        MassPatientDataQuery.Output massPatDataQuery = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                            MassPatientDataQuery.Input.RetrievalType.Acctid,
                            MassPatientDataQuery.Input.RetrievalMethod.ReadRows,
                            new List<MassPatientDataQuery.Input.JoinOnTable>(),
                            null, null, null, null, null, null, null, null,
                            taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate,
                            taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                                null, empidList, null,
                            taskData.IncludeTestPatients, taskData.threadWrap);
                        if (massPatDataQuery != null)
                            acctids = massPatDataQuery.acctidList;
                        if (ValneVo.NotNullOrEmpty(acctids))
                        {
                            normeto.libs.PatientLog_Web.ObjSqlHandler objSqlHandler = new normeto.libs.PatientLog_Web.ObjSqlHandler();
                            // The list { 2, 3, 4, 5 } and the value 1 are passed as they stand.
                            // The per-batch portal log select below repeats the same pair, so keep
                            // the two in step.
                            portalAcctids = objSqlHandler.getAcctids(normeto.libs.NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid, locidSortedList, empidList,
                                new List<int>() { 2, 3, 4, 5 }, 1, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.threadWrap);
                        }
                    }
                    else if (ValneVo.NotNullOrEmpty(taskData.SelectedPatAcctidSortedList))
                        foreach (normeto.libs.Patient patient in taskData.SelectedPatAcctidSortedList)
                        {
                            ValneVo.InsertIntoSortedList<int>(ref acctids, patient.acctid, NORMETOInt.CompareNormal());
                            ValneVo.InsertIntoSortedList<int>(ref portalAcctids, patient.acctid, NORMETOInt.CompareNormal());
                        }

                    // if patients were found
                    if (ValneVo.NotNullOrEmpty(acctids))
                    {
                        List<MeaningfulUseMeasureSpec> measureSpecList = taskData.MeasureSpecList.Where(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ViewDownloadAndTransmit).ToList();

                        List<string> temp = null;
                        foreach (MeaningfulUseMeasureSpec spec in measureSpecList)
                            ValneVo.Add<string>(ref temp, MeldeVo.GetEnumDescription(spec.MeasureTypeProp.Value));
                        msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "calculating data for following measures: " + NORMETOString.getStrFromList<string>(temp, ", ", false, false, null);
                        progTrack.addLog(msg);
                        // build mass data query
                        List<RetrievalTable> retrievalTables = new List<RetrievalTable>();
                        // Batch data is Mcs plus MU records of the API-access type.
                        List<MeaningfulUse_Record.DataType> muRecordTypes = new List<MeaningfulUse_Record.DataType>();
                        retrievalTables.Add(RetrievalTable.Mcs);
                        if (taskData.MeasureSpecList.Any(m => m.MeasureTypeProp.Value == EnumTypes.MeasureType.ViewDownloadAndTransmit))
                        {
                            retrievalTables.Add(RetrievalTable.MuRecord);
                            muRecordTypes.Add(MeaningfulUse_Record.DataType.PatientAccessedHealthInformationThroughAPI);
                        }

                        //start calc proc
                        using (Calculator_Task calcPatientProc = new Calculator_Task(true))
                        {
                            TaskData calcPatientData = new TaskData(calculate_patient, Calculator_Task.Task.Calculate_Patient,
                                taskData.ReportingPeriodProp,appDataCont,
                                taskData.IncentiveProgramList, measureSpecList, docEmpidSortedList, locidSortedList, taskData.IncludeMedicalRecordsWithIgnoreMu, entityColl,
                                taskData.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec, true, true);

                            WaitHandle queueCanceledResetEvent = new ManualResetEvent(false);
                            WaitHandle queueWillAddActionsWaitHandle = null;
                            calcPatientProc.runTask_queueBased(calcPatientData, QueueType.Queue,
                                ref queueCanceledResetEvent, ref queueWillAddActionsWaitHandle, null, maxQueueSize,
                                null, acctids.Count);

                            // allow this queue to be stopped
                            taskData.threadWrap.cancelWaitHandle = queueCanceledResetEvent;

                            progTrack.TotalActions = acctids.Count;

                            // List<int> that will be added to process queue
                            List<int> acctidList_chunk = ValneVo.getNewList<int>(acctids);
                            int progressCtr = 0;
                            // Each pass queries the batch's records. Then, if any of the batch's
                            // ids are portal ids, it loads their portal log rows and attaches them
                            // to that batch's output before enqueueing.
                            do
                            {
                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // pull taskData.NumberOfPatientsToPullAtATime from the acctidList
                                List<int> acctidList_ = ValneVo.GetRange<int>(acctidList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);
                                ValneVo.RemoveRange<int>(acctidList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);

                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // RETRIEVE...
                                progressCtr += ValneVo.getCount<int>(acctidList_);
                                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving and calculating patient data, " + progressCtr + " of " + acctids.Count;
                                progTrack.addLog(msg);
                                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "queue size: " + calcPatientProc.CurrentTotalQueueCount;
                                progTrack.addLog(msg);
                                MassPatientDataQuery.Output massPatDataQuery = PatientDataContainer_ValvaRel.run_massPatientDataQuery(
                                    MassPatientDataQuery.Input.RetrievalType.AllData,
                                    MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, null, retrievalTables, null, null,
                                    muRecordTypes, null, null, null, null,
                                    taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate,
                                    taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, null,
                                        acctidList_, null, empidList,
                                    taskData.IncludeTestPatients, taskData.threadWrap);
                                if (ValneVo.NotNullOrEmpty(portalAcctids))
                                {
                                    // Join on equal ids keeps the portal ids that also appear in
                                    // the current batch, in portalAcctids order. For example,
                                    // portalAcctids 5, 8, 12 and batch 8, 9, 12 give 8 and 12, so
                                    // the log select runs for those two only. If none overlap, the
                                    // select is skipped.
                                    IEnumerable<int> acctidList__ = portalAcctids.Join(acctidList_, acctid => acctid, acctid2 => acctid2, (acctid, acctid2) => acctid);
                                    if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<int>(acctidList__))
                                    {
                                        normeto.libs.PatientLog_Web.ListContainer patientLogPatientPortalListContainer = new normeto.libs.PatientLog_Web.ListContainer();
                                        patientLogPatientPortalListContainer.select(normeto.libs.NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid, locidSortedList,
                                            empidList, acctidList__.ToList(), new List<int>() { 2, 3, 4, 5 }, 1,
                                            taskData.ReportingPeriodProp.startDate, taskData.ReportingPeriodProp.endDate, taskData.threadWrap);
                                        // The log rows are sorted by acctid, date-time and id with
                                        // CompareAcctidAndDateTimeAndId before being stored in the
                                        // output field whose name records that order.
                                        patientLogPatientPortalListContainer.sort((IComparer<normeto.libs.PatientLog_Web>)NORMETOObject.CompareAcctidAndDateTimeAndId(),false);
                                        massPatDataQuery.output_patientLogPatientPortal_acctidAndDateTimeSortedList = patientLogPatientPortalListContainer.list;
                                    }                                        
                                }

                                // direct choice to stop execution
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                    return;

                                // enqueue works
                                if (ValneVo.NotNullOrEmpty(acctidList_))
                                    foreach (int acctid in acctidList_)
                                        calcPatientProc.enqueueTask_queueBased(calcPatientData, new CalculatePatient_QueueItem(acctid, massPatDataQuery, null));

                                //end retrieval report
                                progTrack.incrementAction(ValneVo.getCount<int>(acctidList_));

                                // now wait until the queue will add more items; dequeuing occurs automatically
                                List<WaitHandle> waitHandleList = null;
                                ValneVo.Add<WaitHandle>(ref waitHandleList, queueCanceledResetEvent);
                                ValneVo.Add<WaitHandle>(ref waitHandleList, queueWillAddActionsWaitHandle);
                                NORMETOWaitHandle.WaitAny(waitHandleList);

                                // exit if a fatal error occurred
                                if (calcPatientData.errorTracker.ContainsFatalError)
                                {
                                    taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                                    return;
                                }
                            } while (ValneVo.NotNullOrEmpty(acctidList_chunk));

                            calcPatientProc.stop_queueBased(false);
                            calcPatientProc.waitUntilComplete<TaskData>(taskData, true, progTrack);
                            // migrate error tracker
                            taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                            if (taskData.errorTracker.ContainsFatalError)
                                return;
                        }
                    }
                }
                // Reached only when no group returned early. The entity collection shared by every
                // worker TaskData is then published on the caller's TaskData.
                taskData.EntityColl = entityColl;
            }
        }

        /// <summary>
        /// Queue worker for one patient, run for each CalculatePatient_QueueItem a producer
        /// enqueues, with the worker TaskData from the second constructor. A wrong data or item
        /// type throws. It checks the worker inputs, builds one PatientDataContainer_ValvaRel for
        /// the item's acctid from the batch's shared query output, wraps it with any patientless
        /// data in a PatientDataContainerCollection, and calls evaluate on each measure spec for
        /// that single acctid.
        /// </summary>
        public static void calculate_patient(NORMETOTaskData data, QueueItem queueItem)
        {
            // check args
            if (data == null || data as TaskData == null || queueItem == null || queueItem as CalculatePatient_QueueItem == null) throw new Exception();
            TaskData taskData = (TaskData)data;
            CalculatePatient_QueueItem calculatePatient_QueueItem = (CalculatePatient_QueueItem)queueItem;

            string msg = null;

            if (ThreadWrapper.cancelled(taskData.threadWrap))
                return;
            // These checks repeat for every item, so a missing input is logged once per queued
            // patient. Errors go to the worker tracker, which the producer tests with
            // ContainsFatalError after each batch.
            bool criticalError = false;
            if (!ValneVo.NotNullOrEmpty(taskData.DocEmpidSortedList))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: DocEmpidSortedList is null or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (!ValneVo.NotNullOrEmpty(taskData.LocidSortedList))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: LocidSortedList is null or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (taskData.ReportingPeriodProp == null)
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: ReportingPeriod is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (taskData.AppDataCont == null)
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: AppDataCont is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (!ValneVo.NotNullOrEmpty(taskData.MeasureSpecList))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: MeasureSpecList is null or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (taskData.EntityColl == null)
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: EntityColl is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (criticalError)
            {
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                return;
            }
            else
            {
                // convert args 
                int acctid = calculatePatient_QueueItem.acctid;
                // The query output is the one shared by all items of a batch; it is passed to the
                // container constructor together with the acctid.
                MassPatientDataQuery.Output massPatDataQuery_output = calculatePatient_QueueItem.massPatDataQuery_output;
                List<PatientDataContainer_ValvaRel> patDataCont_list = null;

                if (ThreadWrapper.cancelled(taskData.threadWrap))
                    return;

                bool emrNeedsExport = false;
                // The container is built with no patient object and no prepared retrieval
                // container. It takes the worker's doctor and location ids, the ignore-MU flag,
                // the AppDataContainer, the reporting period and the CCD owner flag.
                PatientDataContainer_ValvaRel patDataCont = new PatientDataContainer_ValvaRel((object)null, acctid, (normeto.libs.Patient)null,
                            taskData.DocEmpidSortedList, taskData.LocidSortedList, false, false, taskData.IncludeMedicalRecordsWithIgnoreMu,
                            (Dictionary<string, int>)null, null, null, massPatDataQuery_output, (PatientDataContainer_ValvaRel.PatientDataRetrievalContainer)null,
                            taskData.AppDataCont, taskData.ReportingPeriodProp, taskData.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec, taskData.threadWrap, true, out emrNeedsExport);
                // patDataCont_list holds just this one container, because each queue item covers a
                // single acctid.
                ValneVo.Add<PatientDataContainer_ValvaRel>(ref patDataCont_list, patDataCont);

                if (ThreadWrapper.cancelled(taskData.threadWrap))
                    return;

                // combine into one patientData container collection
                PatientDataContainerCollection<PatientDataContainer_ValvaRel> containerColl = new PatientDataContainerCollection<PatientDataContainer_ValvaRel>(patDataCont_list,
                    calculatePatient_QueueItem.dataWrapList_noPatAssoc);

                if (ThreadWrapper.cancelled(taskData.threadWrap))
                    return;

                //calculate results for meaningful use individually
                foreach (MeaningfulUseMeasureSpec measureSpec in taskData.MeasureSpecList )
                {
                    //cancel execution if user asked
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                        return;

                    // Each measure in the worker's list is evaluated for a one-element acctid list
                    // against the shared EntityColl, with cancellation checked between measures.
                    // Errors are reported through taskData.errorTracker.
                    measureSpec.evaluate<PatientDataContainer_ValvaRel>(taskData.EntityColl, new List<int>(new int[] { acctid }),
                        containerColl, taskData.IncentiveProgramList, taskData. ReportingPeriodProp, taskData.threadWrap, taskData.errorTracker);
                }
            }
        }

        /// <summary>
        /// Producer that lists the patients behind one measure result. It expects a TaskData from
        /// the third constructor, with Argument an object array and EntityColl set. It filters the
        /// patient entities of the chosen location or provider, fetches name, birthday and sex for
        /// their ids in batches, and queues getPatientResults2 for each id. Once the queue
        /// completes, it publishes the filled PatientIdentification list on
        /// taskData.patientIdentList.
        /// </summary>
        public static void getPatientResults(NORMETOTaskData data)
        {
            // check args
            if (data == null || data as TaskData == null) throw new Exception();
            TaskData taskData = (TaskData)data;

            string msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(msg);

            if (ThreadWrapper.cancelled(taskData.threadWrap))
                return;

            // BEGIN...
            LoadingProgressCtrl loadCtrl = null;
            if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
                foreach (object ctrl in taskData.ctrlList)
                    if (!(ctrl is LoadingProgressCtrl))
                        continue;
                    else
                    {
                        loadCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
            // Same progress-control setup as in calculate_patients: the first LoadingProgressCtrl
            // in ctrlList, if any, drives the tracker.
            ProgressTracker progTrack = new ProgressTracker(loadCtrl, 1);
            if (loadCtrl != null)
                loadCtrl.initFromProgressTracker(progTrack, taskData.threadWrap);
            progTrack.addLog(msg);

            // make sure reqs are met to make an execution
            bool criticalError = false;
            if (taskData.EntityColl == null)
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: EntityColl is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            // Argument must be an object array. Its entries are checked one by one below, and a
            // bad entry throws instead of being recorded on the error tracker.
            if (taskData.Argument == null ||
                 !(taskData.Argument is object[]))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Argument is null or wrong type";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }

            // if any error was detected, halt execution
            if (criticalError)
            {
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                return;
            }
            else
            {
                // retrieve from arg list
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "initializing MU Calculation Tools";
                NORMETOLog.printToLog(msg);
                progTrack.addLog(msg);
                // Argument layout: index 0 is a Location or Provider entity, index 1 the
                // MeasureResult, index 2 the IncentiveProgramMeasureResult (all three required),
                // and index 3 an optional MeasurePortion. Each brace block scopes its own obj, so
                // the same name can be reused.
                object[] argOut = (object[])taskData.Argument;

                // initialize input from arg list out
                normeto.libs.MU.Entity.Location locationInput_ = null;
                normeto.libs.MU.Entity.Provider providerInput_ = null;
                MeasureResult<IncentiveProgramMeasureResult> measureResultInput_ = null;
                IncentiveProgramMeasureResult icMeasureResultInput_ = null;
                EnumTypes.MeasurePortion? measurePortionInput_ = null;

                {
                    object obj = NORMETOArray.getItemAtIndex<object>(argOut, 0);
                    if (obj != null)
                    {
                        // Index 0 decides the branch below: a Location fills locationInput_, a
                        // Provider fills providerInput_, and anything else, including null, throws
                        // a plain Exception.
                        if (obj is normeto.libs.MU.Entity.Location)
                            locationInput_ = (normeto.libs.MU.Entity.Location)obj;
                        else if (obj is normeto.libs.MU.Entity.Provider)
                            providerInput_ = (normeto.libs.MU.Entity.Provider)obj;
                        else
                            throw new Exception();
                    }
                    else
                        throw new Exception();
                }
                {
                    object obj = NORMETOArray.getItemAtIndex<object>(argOut, 1);
                    if (obj != null)
                    {
                        if (obj is MeasureResult<IncentiveProgramMeasureResult>)
                            measureResultInput_ = (MeasureResult<IncentiveProgramMeasureResult>)obj;
                        else
                            throw new Exception();
                    }
                    else
                        throw new Exception();
                }
                {
                    object obj = NORMETOArray.getItemAtIndex<object>(argOut, 2);
                    if (obj != null)
                    {
                        if (obj is IncentiveProgramMeasureResult)
                            icMeasureResultInput_ = (IncentiveProgramMeasureResult)obj;
                        else
                            throw new Exception();
                    }
                    else
                        throw new Exception();
                }
                {
                    // A null portion is allowed. The filters below then accept patients counted in
                    // either the numerator or the denominator.
                    object obj = NORMETOArray.getItemAtIndex<object>(argOut, 3);
                    if (obj != null)
                    {
                        if (obj is EnumTypes.MeasurePortion)
                            measurePortionInput_ = (EnumTypes.MeasurePortion)obj;
                        else
                            throw new Exception();
                    }
                }

                // The incentive program comes from the result at index 2, and the measure spec is
                // looked up from the measure type at index 1. Both are stored on the caller's
                // TaskData.
                taskData.IncentiveProgram = icMeasureResultInput_.incentiveProgram;
                taskData.MeasureSpec = MeaningfulUseMeasureSpec.getMeasureSpecForMeasureType(measureResultInput_.measureType);

                // A patient passes when its result collection has an entry for the measure type,
                // that entry's program list has an entry for the incentive program, and the chosen
                // counts are positive. That means numerator or denominator when the portion is
                // null, numerator only for Numerator, and denominator only for Denominator. Only
                // the first matching entry is read at each level. For example, numeratorCount 0
                // and denominatorCount 3 pass for null and Denominator but not for Numerator.
                IEnumerable<normeto.libs.MU.Entity.Patient> entityPatientFiltered = null;
                // Index 0 holds only one of the two entity kinds, so at most one branch applies.
                // Any other portion value leaves entityPatientFiltered null. The result is a
                // deferred Where query, evaluated again each time it is enumerated.
                if (locationInput_ != null && ValneVo.NotNullOrEmpty(locationInput_.patientList))
                {
                    if (measurePortionInput_ == null)
                    {
                        entityPatientFiltered = locationInput_.patientList.Where(
                            p => p.result != null &&
                                p.result.measureResultColl != null &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list) &&
                                p.result.measureResultColl.list.Any(m => m.measureType.Equals(measureResultInput_.measureType)) &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).incentiveProgramMeasureResultList) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.Any(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)) &&
                                (p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.First(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)).numeratorCount > 0 ||
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.First(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)).denominatorCount > 0));
                    }
                    else if (measurePortionInput_.Value == EnumTypes.MeasurePortion.Numerator)
                    {
                        entityPatientFiltered = locationInput_.patientList.Where(
                            p => p.result != null &&
                                p.result.measureResultColl != null &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list) &&
                                p.result.measureResultColl.list.Any(m => m.measureType.Equals(measureResultInput_.measureType)) &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).incentiveProgramMeasureResultList) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.Any(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.First(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)).numeratorCount > 0);
                    }
                    else if (measurePortionInput_.Value == EnumTypes.MeasurePortion.Denominator)
                    {
                        entityPatientFiltered = locationInput_.patientList.Where(
                            p => p.result != null &&
                                p.result.measureResultColl != null &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list) &&
                                p.result.measureResultColl.list.Any(m => m.measureType.Equals(measureResultInput_.measureType)) &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).incentiveProgramMeasureResultList) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.Any(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.First(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)).denominatorCount > 0);
                    }
                }
                else if (providerInput_ != null && ValneVo.NotNullOrEmpty(providerInput_.patientList))
                {
                    if (measurePortionInput_ == null)
                    {
                        entityPatientFiltered = providerInput_.patientList.Where(
                            p => p.result != null &&
                                p.result.measureResultColl != null &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list) &&
                                p.result.measureResultColl.list.Any(m => m.measureType.Equals(measureResultInput_.measureType)) &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).incentiveProgramMeasureResultList) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.Any(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)) &&
                                (p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.First(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)).numeratorCount > 0 ||
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.First(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)).denominatorCount > 0));
                    }
                    else if (measurePortionInput_.Value == EnumTypes.MeasurePortion.Numerator)
                    {
                        entityPatientFiltered = providerInput_.patientList.Where(
                            p => p.result != null &&
                                p.result.measureResultColl != null &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list) &&
                                p.result.measureResultColl.list.Any(m => m.measureType.Equals(measureResultInput_.measureType)) &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).incentiveProgramMeasureResultList) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.Any(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.First(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)).numeratorCount > 0);
                    }
                    else if (measurePortionInput_.Value == EnumTypes.MeasurePortion.Denominator)
                    {
                        entityPatientFiltered = providerInput_.patientList.Where(
                            p => p.result != null &&
                                p.result.measureResultColl != null &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list) &&
                                p.result.measureResultColl.list.Any(m => m.measureType.Equals(measureResultInput_.measureType)) &&
                                ValneVo.NotNullOrEmpty(p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).incentiveProgramMeasureResultList) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.Any(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)) &&
                                p.result.measureResultColl.list.First(m => m.measureType.Equals(measureResultInput_.measureType)).
                                    incentiveProgramMeasureResultList.First(i => i.incentiveProgram.Equals(icMeasureResultInput_.incentiveProgram)).denominatorCount > 0);
                    }
                }
                // If nothing matched, or the entity had no patients, the method ends without
                // queueing work and leaves patientIdentList unchanged.
                if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<normeto.libs.MU.Entity.Patient>(entityPatientFiltered))
                    return;

                // patientIdentList is created here and handed to the worker TaskData, so the
                // workers fill this same instance. acctidSortedList holds each matching patient id
                // once, in the order the entities appear.
                List<PatientIdentification> patientIdentList = new List<PatientIdentification>();
                List<int> acctidSortedList = entityPatientFiltered.Select(p => p.id).Distinct().
                    ToList();

                // now becomes midnight at the start of the next day: a clock reading of 14:30
                // gives 00:00 of the following day. It is passed as the first date of the patient
                // query input.
                DateTime now = NORMETOClock.getNow();
                now = now.AddDays(1);
                now = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0);

                // Column set for the patients table, built by looking up each named column in
                // Patient.SqlColumnListStatic: acctid, last, first and middle name, birthday, sex
                // and xml. getPatientResults2 reads the name, birthday and sex fields of the
                // returned Patient rows.
                SqlColumnCollection colList_patients_sqlCol = new SqlColumnCollection("patients", (string)null);
                SqlColumn sqlColTemp = null; SqlColumn sqlColTemp2 = null;
                sqlColTemp = new SqlColumn("acctid");
                sqlColTemp2 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(sqlColTemp,normeto.libs.Patient.SqlColumnListStatic,SqlColumn.CompareName());
                ValneVo.Add<SqlColumn>(ref colList_patients_sqlCol.colList,sqlColTemp2);
                sqlColTemp = new SqlColumn("patient_last_name");
                sqlColTemp2 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(sqlColTemp, normeto.libs.Patient.SqlColumnListStatic, SqlColumn.CompareName());
                ValneVo.Add<SqlColumn>(ref colList_patients_sqlCol.colList, sqlColTemp2);
                sqlColTemp = new SqlColumn("patient_first_name");
                sqlColTemp2 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(sqlColTemp, normeto.libs.Patient.SqlColumnListStatic, SqlColumn.CompareName());
                ValneVo.Add<SqlColumn>(ref colList_patients_sqlCol.colList, sqlColTemp2);
                sqlColTemp = new SqlColumn("patient_middle_name");
                sqlColTemp2 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(sqlColTemp, normeto.libs.Patient.SqlColumnListStatic, SqlColumn.CompareName());
                ValneVo.Add<SqlColumn>(ref colList_patients_sqlCol.colList, sqlColTemp2);
                sqlColTemp = new SqlColumn("birthday");
                sqlColTemp2 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(sqlColTemp, normeto.libs.Patient.SqlColumnListStatic, SqlColumn.CompareName());
                ValneVo.Add<SqlColumn>(ref colList_patients_sqlCol.colList, sqlColTemp2);
                sqlColTemp = new SqlColumn("patient_sex");
                sqlColTemp2 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(sqlColTemp, normeto.libs.Patient.SqlColumnListStatic, SqlColumn.CompareName());
                ValneVo.Add<SqlColumn>(ref colList_patients_sqlCol.colList, sqlColTemp2);
                sqlColTemp = new SqlColumn("xml");
                sqlColTemp2 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(sqlColTemp, normeto.libs.Patient.SqlColumnListStatic, SqlColumn.CompareName());
                ValneVo.Add<SqlColumn>(ref colList_patients_sqlCol.colList, sqlColTemp2);

                // PROCESS...
                if (ValneVo.NotNullOrEmpty(acctidSortedList))
                {
                    // Worker TaskData from the fourth constructor. It carries the filtered
                    // entities and the shared identification list, and runs getPatientResults2 for
                    // each queued id.
                    using (Calculator_Task calcPatientProc = new Calculator_Task(true))
                    {
                        TaskData calcPatientData = new TaskData(getPatientResults2, Calculator_Task.Task.Get_Patient_Results_2,
                            entityPatientFiltered, patientIdentList, true);

                        WaitHandle queueCanceledResetEvent = new ManualResetEvent(false);
                        WaitHandle queueWillAddActionsWaitHandle = null;
                        calcPatientProc.runTask_queueBased(calcPatientData, QueueType.Queue,
                            ref queueCanceledResetEvent, ref queueWillAddActionsWaitHandle, null, maxQueueSize,
                            null, acctidSortedList.Count);

                        // allow this queue to be stopped
                        taskData.threadWrap.cancelWaitHandle = queueCanceledResetEvent;

                        progTrack.TotalActions = acctidSortedList.Count;

                        // List<int> that will be added to process queue
                        List<int> acctidSortedList_chunk = ValneVo.getNewList<int>(acctidSortedList);
                        int progressCtr = 0;
                        // Each pass builds a MassPatientDataQuery.Input for the batch's ids with
                        // the patients column set and calls
                        // getPatientRecordsWhereTheyHadEncounter_MultiCommand directly instead of
                        // run_massPatientDataQuery. Every item of the batch shares the resulting
                        // output, and the batching, waiting and fatal-error exit work as in
                        // calculate_patients.
                        do
                        {
                            // direct choice to stop execution
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                                return;

                            // pull taskData.NumberOfPatientsToPullAtATime from the acctidList
                            List<int> acctidList_ = ValneVo.GetRange<int>(acctidSortedList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);
                            ValneVo.RemoveRange<int>(acctidSortedList_chunk, 0, taskData.NumberOfPatientsToPullAtATime);

                            // direct choice to stop execution
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                                return;

                            // RETRIEVE...
                            progressCtr += ValneVo.getCount<int>(acctidList_);

                            // retrieve master list of Patients
                            MassPatientDataQuery.Input massPatDataQuery_patient_input = new MassPatientDataQuery.Input(MassPatientDataQuery.Input.RetrievalType.AllData,
                                MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, new List<RetrievalTable>() { RetrievalTable.Patients },
                                new List<SqlColumnCollection>() { colList_patients_sqlCol }, (List<MassPatientDataQuery.Input.JoinOnTable>)null,
                                now, null, null, null, null, null, null, null,
                                acctidList_, (List<int>)null, (List<int>)null,
                                taskData.IncludeTestPatients, taskData.threadWrap);
                            MassPatientDataQuery massPatDataQuery_patient = new MassPatientDataQuery();
                            MassPatientDataQuery.Output massPatDataQuery_patient_output = null;
                            massPatDataQuery_patient.getPatientRecordsWhereTheyHadEncounter_MultiCommand(massPatDataQuery_patient_input, out massPatDataQuery_patient_output);

                            // direct choice to stop execution
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                                return;

                            // enqueue works
                            if (ValneVo.NotNullOrEmpty(acctidList_))
                                foreach (int _acctid in acctidList_)
                                    calcPatientProc.enqueueTask_queueBased(calcPatientData, new CalculatePatient_QueueItem(_acctid, massPatDataQuery_patient_output, null));

                            //end retrieval report
                            progTrack.incrementAction(ValneVo.getCount<int>(acctidList_));

                            // now wait until the queue will add more items; dequeuing occurs automatically
                            List<WaitHandle> waitHandleList = null;
                            ValneVo.Add<WaitHandle>(ref waitHandleList, queueCanceledResetEvent);
                            ValneVo.Add<WaitHandle>(ref waitHandleList, queueWillAddActionsWaitHandle);
                            NORMETOWaitHandle.WaitAny(waitHandleList);

                            // exit if a fatal error occurred
                            if (calcPatientData.errorTracker.ContainsFatalError)
                            {
                                taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                                return;
                            }
                        } while (ValneVo.NotNullOrEmpty(acctidSortedList_chunk));

                        calcPatientProc.stop_queueBased(false);
                        calcPatientProc.waitUntilComplete<TaskData>(taskData, true, progTrack);
                        // migrate error tracker
                        taskData.errorTracker.combineFromOther(calcPatientData.errorTracker);
                        if (taskData.errorTracker.ContainsFatalError)
                            return;

                        // The list is published only after all workers finish with no fatal error
                        // merged. An early return leaves taskData.patientIdentList as it was.
                        taskData. patientIdentList = patientIdentList;
                    }
                }
            }
        }

        /// <summary>
        /// Queue worker that turns one acctid into a PatientIdentification. It finds the patient
        /// row in the batch output's patient list and the matching entity in PatientEntityList,
        /// both by acctid, and adds the combined record to the shared list. A missing row or entity
        /// is recorded on the error tracker, and nothing is added for that item.
        /// </summary>
        public static void getPatientResults2(NORMETOTaskData data, QueueItem queueItem)
        {
            // check args
            if (data == null || data as TaskData == null || queueItem == null || queueItem as CalculatePatient_QueueItem == null) throw new Exception();
            TaskData taskData = (TaskData)data;
            CalculatePatient_QueueItem calculatePatient_QueueItem = (CalculatePatient_QueueItem)queueItem;

            string msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
            NORMETOLog.printToLog(msg);

            if (ThreadWrapper.cancelled(taskData.threadWrap))
                return;
            bool criticalError = false;
            if (!global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<normeto.libs.MU.Entity.Patient>(taskData.PatientEntityList))
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: PatientEntityList is null or empty";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            // Checked per item because the batch output comes from the queue item, not from the
            // TaskData.
            if (calculatePatient_QueueItem.massPatDataQuery_output == null)
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: MassPatDataQuery_output is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (taskData.patientIdentList == null)
            {
                criticalError = true;
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: patientIdentList is null";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
            }
            if (criticalError)
            {
                msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                return;
            }
            else
            {
                // convert args 
                int acctid = calculatePatient_QueueItem.acctid;
                MassPatientDataQuery.Output massPatDataQuery_output = calculatePatient_QueueItem.massPatDataQuery_output;
                normeto.libs.Patient patient = null;
                // Where with FirstOrDefault scans the list in order, so if several rows share the
                // acctid, the first one is used.
                if (ValneVo.NotNullOrEmpty(massPatDataQuery_output.output_patient_acctidSorted_list))
                    patient = massPatDataQuery_output.output_patient_acctidSorted_list.Where(p => p.acctid == acctid).FirstOrDefault();

                if (patient == null)
                {
                    msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to find patient in database, acctid: " + acctid;
                    NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                    NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                    return;
                }
                
                // PatientEntityList is the deferred Where query from getPatientResults, so each
                // item re-runs that filter over the location's or provider's patients while
                // searching for its acctid.
                normeto.libs.MU.Entity.Patient patientEntity = null;
                if (global::DorsaNex.CNIIEnumberable.NotNullOrEmpty<normeto.libs.MU.Entity.Patient>(taskData.PatientEntityList))
                    patientEntity = taskData.PatientEntityList.Where(p => p.id == acctid).FirstOrDefault();

                if (patientEntity == null)
                {
                    msg = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to find Patient Entity in list, acctid: " + acctid;
                    NORMETOErrorTracker.addStr(ref taskData.errorTracker, msg, true);
                    NORMETOLog.printToLog(msg, System.Drawing.Color.DarkRed);
                    return;
                }

                // Name, birthday and sex come from the database row, and the entity object is
                // stored beside them.
                PatientIdentification patientIdent = new PatientIdentification(acctid, patient.patient_first_name, patient.patient_middle_name, patient.patient_last_name, patient.birthday, patient.patient_sex, patientEntity);

                // Workers can run at the same time on one shared list, so inserts are serialised
                // by locking on the list object. InsertIntoSortedList with CompareAcctid keeps the
                // list ordered by acctid whatever order the workers finish in.
                lock (taskData.patientIdentList)
                    ValneVo.InsertIntoSortedList<PatientIdentification>(ref taskData.patientIdentList,
                        patientIdent, PatientIdentification.CompareAcctid());
            }
        }
        #endregion

        /// <summary>
        /// Completion hook that invokes the TaskCompleteProp callback with the finished TaskData,
        /// if one was set. Unlike the other entry points, a null or foreign data object is ignored
        /// instead of throwing.
        /// </summary>
        public static void taskCompleted(NORMETOTaskData data)
        {
            // check args
            if (data == null || data as TaskData == null) return;

            TaskData taskData = (TaskData)data;

            if (taskData.TaskCompleteProp != null)
                taskData.TaskCompleteProp(taskData);
        }
        #endregion //static methods

        #region TaskData, CalculatePatient_QueueItem
        /// <summary>
        /// State passed between a producer, its queue workers and the caller. Four constructors
        /// fill different field sets: the selection constructor for calculate_patients, the
        /// queue-based one for calculate_patient workers, the argument-array one for
        /// getPatientResults, and the entity-list one for getPatientResults2 workers. Fields a
        /// constructor leaves unset keep their defaults, so a method reading one sees null, false
        /// or 0.
        /// </summary>
        public class TaskData : normeto.libs.NORMETOTaskData_ValvaRel
        {
            /// <summary>
            /// Callback signature for TaskCompleteProp; taskCompleted passes the TaskData itself.
            /// </summary>
            public delegate void TaskComplete(TaskData procWrap);

            normeto.libs.MU.Calculator_Task.Task task;
            bool includeTestPatients;
            DateTime? nowDate;
            normeto.libs.MU.Calculator_Task calcPatientProc;
            bool clearData_post_calculatePatient;
            bool allPatients;
            IEnumerable<normeto.libs.MU.Entity.Patient> patientEntityList;
            List<normeto.libs.Patient> selectedPatAcctidSortedList;
            List<normeto.libs.NORMETOLocation> selectedLocationLocidSortedList;
            List<normeto.libs.Employee> selectedDocEmpidSortedList;
            bool includeMedicalRecordsWithIgnoreMu;
            int numberOfPatientsToPullAtATime;
            List<EnumTypes.IncentiveProgram> incentiveProgramList;
            List<MeaningfulUseMeasureSpec> measureSpecList;
            object argument;
            List<int> docEmpidSortedList;
            List<int> locidSortedList;
            AppDataContainer_ValvaRel appDataCont;
            ReportingPeriod reportingPeriod;
            /// <summary>
            /// Public field, copied from the top-level TaskData into each worker and passed on to
            /// the patient data container.
            /// </summary>
            public bool ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec;

            normeto.libs.MU.Calculator_Task.TaskData.TaskComplete taskComplete;
            EntityCollection entityColl;
            EnumTypes.IncentiveProgram? incentiveProgram;
            MeaningfulUseMeasureSpec measureSpec;
            /// <summary>
            /// Public field, because getPatientResults2 locks on it and passes it by ref to
            /// InsertIntoSortedList.
            /// </summary>
            public List<PatientIdentification> patientIdentList;

            public Calculator_Task.Task TaskProp
            {
                get { return this.task; }
            }
            public bool IncludeTestPatients
            {
                get { return this.includeTestPatients; }
            }
            public DateTime? NowDate
            {
                get { return this.nowDate; }
                set { this.nowDate = value; }
            }
            public Calculator_Task CalcPatientProc
            {
                get { return this.calcPatientProc; }
                set { this.calcPatientProc = value; }
            }
            public bool ClearData_post_calculatePatient
            {
                get { return this.clearData_post_calculatePatient; }
            }
            public bool AllPatients
            {
                get { return this.allPatients; }
            }
            public IEnumerable<normeto.libs.MU.Entity.Patient> PatientEntityList
            {
                get { return this.patientEntityList; }
            }
            public List<normeto.libs.Patient> SelectedPatAcctidSortedList
            {
                get { return this.selectedPatAcctidSortedList; }
            }
            public List<normeto.libs.NORMETOLocation> SelectedLocationLocidSortedList
            {
                get { return this.selectedLocationLocidSortedList; }
            }
            public List<normeto.libs.Employee> SelectedDocEmpidSortedList
            {
                get { return this.selectedDocEmpidSortedList; }
            }
            public bool IncludeMedicalRecordsWithIgnoreMu
            {
                get { return this.includeMedicalRecordsWithIgnoreMu; }
            }
            /// <summary>
            /// Batch size for the producer loops. Only the first and third constructors set it, so
            /// a worker TaskData holds 0 here.
            /// </summary>
            public int NumberOfPatientsToPullAtATime
            {
                get { return this.numberOfPatientsToPullAtATime; }
            }
            public List<EnumTypes.IncentiveProgram> IncentiveProgramList
            {
                get { return this.incentiveProgramList; }
            }
            public List<MeaningfulUseMeasureSpec> MeasureSpecList
            {
                get { return this.measureSpecList; }
                set { this.measureSpecList = value; }
            }
            public object Argument
            {
                get { return this.argument; }
            }
            public List<int> DocEmpidSortedList
            {
                get { return this.docEmpidSortedList; }
                set { this.docEmpidSortedList = value; }
            }
            public List<int> LocidSortedList
            {
                get { return this.locidSortedList; }
                set { this.locidSortedList = value; }
            }
            public AppDataContainer_ValvaRel AppDataCont
            {
                get { return this.appDataCont; }
                set { this.appDataCont = value; }
            }
            public ReportingPeriod ReportingPeriodProp
            {
                get { return this.reportingPeriod; }
            }            
            public Calculator_Task.TaskData.TaskComplete TaskCompleteProp
            {
                get { return this.taskComplete; }
                set { this.taskComplete = value; }
            }
            public EntityCollection EntityColl
            {
                get { return this.entityColl; }
                set { this.entityColl = value; }
            }
            public EnumTypes.IncentiveProgram? IncentiveProgram
            {
                get { return this.incentiveProgram; }
                set { this.incentiveProgram = value; }
            }
            public MeaningfulUseMeasureSpec MeasureSpec
            {
                get { return this.measureSpec; }
                set { this.measureSpec = value; }
            }

            bool progTrack_totalActionsSet = false;
            public bool ProgTrack_totalActionsSet
            {
                get { return this.progTrack_totalActionsSet; }
                set { this.progTrack_totalActionsSet = value; }
            }

            /// <summary>
            /// Selection constructor used for calculate_patients. It stores the caller's patient,
            /// location and doctor selections, flags, batch size, programs, measures and reporting
            /// period. AppDataCont, EntityColl and the id lists are not set here;
            /// calculate_patients builds them itself.
            /// </summary>
            public TaskData(TaskAction taskAction,
                TaskCompleted taskCompleted,
                Calculator_Task.Task task,
                bool includeTestPatients,
                bool allPatients,
                List<normeto.libs.Patient> selectedPatAcctidSortedList,
                List<normeto.libs.NORMETOLocation> selectedLocationLocidSortedList,
                List<normeto.libs.Employee> selectedDocEmpidSortedList,
                bool includeMedicalRecordsWithIgnoreMu,
                int numberOfPatientsToPullAtATime,
                List<EnumTypes.IncentiveProgram> incentiveProgramList,
                List<MeaningfulUseMeasureSpec> measureSpecList,
                ReportingPeriod reportingPeriod,
                bool ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec,
                bool async,
                List<object> ctrlList,
                Calculator_Task.TaskData.TaskComplete taskComplete)
                : base(taskAction, taskCompleted, (ThreadWrapper)null, false, async, false, ctrlList)
            {
                this.task = task;
                this.includeTestPatients = includeTestPatients;
                this.allPatients = allPatients;
                this.selectedPatAcctidSortedList = selectedPatAcctidSortedList;
                this.selectedLocationLocidSortedList = selectedLocationLocidSortedList;
                this.selectedDocEmpidSortedList = selectedDocEmpidSortedList;
                this.includeMedicalRecordsWithIgnoreMu = includeMedicalRecordsWithIgnoreMu;
                this.numberOfPatientsToPullAtATime = numberOfPatientsToPullAtATime;
                this.incentiveProgramList = incentiveProgramList;
                this.measureSpecList = measureSpecList;
                this.reportingPeriod = reportingPeriod;
                this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec = ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec;
                this.async = async;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Worker constructor for calculate_patient, filled with the ordered id lists, shared
            /// AppDataContainer and entity collection that calculate_patients builds. clearData is
            /// stored as ClearData_post_calculatePatient, and no ctrlList goes to the base.
            /// </summary>
            public TaskData(TaskAction_QueueBased taskAction_queueBased,
                Calculator_Task.Task task,
                ReportingPeriod reportingPeriod,
                AppDataContainer_ValvaRel appDataCont,
                List<EnumTypes.IncentiveProgram> incentiveProgramList,
                List<MeaningfulUseMeasureSpec> measureSpecList,
                List<int> docEmpidSortedList,
                List<int> locidSortedList,
                bool includeMedicalRecordsWithIgnoreMu,
                normeto.libs.MU.Entity.EntityCollection entityColl,
                bool ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec,
                bool clearData,
                bool async)
                : base(taskAction_queueBased, (ThreadWrapper)null, false, async, false, (List<object>)null)
            {
                this.task = task;
                this.reportingPeriod = reportingPeriod;
                this.appDataCont = appDataCont;
                this.incentiveProgramList = incentiveProgramList;
                this.measureSpecList = measureSpecList;
                this.docEmpidSortedList = docEmpidSortedList;
                this.locidSortedList = locidSortedList;
                this.includeMedicalRecordsWithIgnoreMu = includeMedicalRecordsWithIgnoreMu;
                this.entityColl = entityColl;
                this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec = ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec;
                //this.taskComplete -- must be set manually post constructor
                this.clearData_post_calculatePatient = clearData;
                this.async = async;
            }
            /// <summary>
            /// Argument constructor for getPatientResults. argument must follow the object layout
            /// that method reads, and entityColl must be non-null, or the method stops with an
            /// error.
            /// </summary>
            public TaskData(TaskAction taskAction,
                TaskCompleted taskCompleted,
                Calculator_Task.Task task,
                bool includeTestPatients,
                normeto.libs.MU.Entity.EntityCollection entityColl,
                object[] argument,
                int numberOfPatientsToPullAtATime,
                bool async,
                List<object> ctrlList,
                Calculator_Task.TaskData.TaskComplete taskComplete)
                : base(taskAction, taskCompleted, (ThreadWrapper)null, false, async, false, ctrlList)
            {
                this.task = task;
                this.includeTestPatients = includeTestPatients;
                this.entityColl = entityColl;
                this.argument = argument;
                this.numberOfPatientsToPullAtATime = numberOfPatientsToPullAtATime;
                this.async = async;
                this.taskComplete = taskComplete;
            }
            /// <summary>
            /// Worker constructor for getPatientResults2. The patient entities and identification
            /// list passed here are the same instances the producer holds.
            /// </summary>
            public TaskData(TaskAction_QueueBased taskAction_queueBased,
                                Calculator_Task.Task task,
                                IEnumerable<normeto.libs.MU.Entity.Patient> patientEntityList,
                                List<PatientIdentification> patientIdentList,
                bool async)
                : base(taskAction_queueBased, (ThreadWrapper)null, false, async, false, (List<object>)null)
            {
                this.task = task;
                this.patientEntityList = patientEntityList;
                this.patientIdentList = patientIdentList;
                this.async = async;
            }

            /// <summary>
            /// MemberwiseClone makes a shallow copy, so a clone shares reference-typed fields such
            /// as patientIdentList, entityColl and the id lists with the original.
            /// </summary>
            public override NORMETOTaskData clone_derived()
            {
                return (NORMETOTaskData)this.MemberwiseClone();
            }
        }
        /// <summary>
        /// One unit of queued work: the acctid to process and the query output shared by its batch.
        /// dataWrapList_noPatAssoc is non-null only for the acctid 0 item of the ePrescribing
        /// group, which exists only when patientless prescriptions were found.
        /// </summary>
        public class CalculatePatient_QueueItem : QueueItem
        {
            public int acctid;
            public MassPatientDataQuery.Output massPatDataQuery_output;
            public List<DataWrapper> dataWrapList_noPatAssoc;

            public CalculatePatient_QueueItem(int acctid,
                MassPatientDataQuery.Output massPatDataQuery_output,
                List<DataWrapper> dataWrapList_noPatAssoc)
                : base(false)
            {
                this.acctid = acctid;
                this.massPatDataQuery_output = massPatDataQuery_output;
                this.dataWrapList_noPatAssoc = dataWrapList_noPatAssoc;
            }
        }
        #endregion
    }
}
