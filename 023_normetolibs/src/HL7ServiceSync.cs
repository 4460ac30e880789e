/*
 * Turns pending service-action rows into HL7 messages for HIE systems, and copies those rows
 * between the office (Local) database and the web database. sync is the main entry point: it runs
 * startup, which does its work at most once per 12 hours, and then, depending on the application
 * type, either a remote task or the SyncIncomplete and Upload passes of sync2. syncPatientOrItem
 * and forceSyncPatientOrItem instead queue one row per target service for a single patient or
 * item. Each sync2 pass loads a batch of rows and resolves their actions, patients,
 * service-patient links and services into the instance fields. It then repairs or deletes
 * inconsistent rows and hands each service to syncService, which either builds and sends messages
 * through syncService2, createOutput and sendOutput, or uploads the rows through
 * syncServiceFromOfficeToWs. Nearly every step reads syncWrap for cancellation, interactivity and
 * error collection, so syncWrap must be set before these methods run.
 */
#region --- Using Directives ---

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

using VelteRix;
using normeto.opti.utilities;
using normeto.libs.Update;
using normeto.libs.Services.HIEs;
using normeto.libs.FHIR_Server;

#endregion

namespace normeto.libs
{
  /// <summary>
  /// Keeps per-run state in instance fields. Each sync2 pass fills sList, saList, aList, pList and
  /// spList, and later methods such as getServiceActionWrapper search those lists, so the lists
  /// always describe the latest pass made on this instance. Only lastStartupDT and the two query
  /// limits are static, which means every instance in the process shares them.
  /// </summary>
  public class HL7ServiceSync
  {
    /// <summary>
    /// Time at which a startup run last reached its end, shared by every instance. startup skips
    /// its work while less than 12 hours have passed since this value. It stays null until the
    /// first run gets that far.
    /// </summary>
    private static DateTime? lastStartupDT;

    /// <summary>
    /// Row cap for each incomplete-ServiceAction query in sync2. One SyncIncomplete pass loads at
    /// most this many rows, for example 100, and further rows are loaded by later passes of the
    /// do-while loop.
    /// </summary>
    private static int syncNotComplete_max_serviceAction_queryLimit = 100;
    /// <summary>
    /// Total row cap for one Upload pass across all services. Each per-service query asks only for
    /// what is left, so with 60 rows already gathered the next query is limited to 40, and once 100
    /// are gathered the loops stop.
    /// </summary>
    private static int syncNotUploaded_max_serviceAction_queryLimit = 100;


    /// <summary>
    /// Takes the sync task data, which supplies syncWrap for cancellation, interactivity and error
    /// tracking. Its threadWrap becomes bwWrap, the thread wrapper handed to the submit tasks that
    /// sendOutput starts.
    /// </summary>
    public HL7ServiceSync(HL7Sync.Task.TaskData syncWrap){
      this.syncWrap = syncWrap;
      this.bwWrap = syncWrap.threadWrap;
    }

    /// <summary>
    /// Sets only bwWrap and leaves syncWrap null. forceSyncPatientOrItem works with this
    /// constructor, but members that read syncWrap, such as startup, sync, sync2, syncService,
    /// createOutput and sendOutput, need the TaskData constructor.
    /// </summary>
    public HL7ServiceSync(ThreadWrapper bwWrap)
    {
      this.bwWrap = bwWrap;
    }

    //------------------------------------------------------------------------------
    DateTime wsDateTime;
    /// <summary>
    /// Creator and modifier stamps written onto new and touched ServiceAction rows.
    /// syncPatientOrItem copies them from the data container. forceSyncPatientOrItem reads whatever
    /// this instance last stored, which is null if syncPatientOrItem never ran on it. wsDateTime
    /// above is set again by syncPatientOrItem and by the non-hub step of sync2.
    /// </summary>
    int? empid            = null;
    string computerName   = null;
    /// <summary>
    /// Company record loaded by sync2 only when the database location is Local, and passed to
    /// hieSystem.createMessages in createOutput. On the web database it stays null.
    /// </summary>
    Company comp          = null;

    /// <summary>
    /// Wrappers that pair each service with the ServiceActions belonging to it. sync2 rebuilds this
    /// list on every pass, and syncService reassigns it to an empty list when it starts.
    /// </summary>
    List<HL7ServiceWrapper> sWrapList;
    HL7Sync.Task.TaskData syncWrap;

    /// <summary>
    /// Working sets that sync2 fills and getServiceActionWrapper reads. sList holds services, pList
    /// holds patients (each with an aList of actions), spList holds service-patient links, aList
    /// holds actions (each with a saList) and saList holds the batch of ServiceActions. sList and
    /// saList are reset at the top of each pass; aList, pList and spList are only ever added to.
    /// </summary>
    List<HL7Service> sList;
    List<HL7Patient> pList;
    List<HL7ServicePatient> spList;
    List<HL7Action> aList;
    List<HL7ServiceAction> saList;
    /// <summary>
    /// Thread wrapper passed to Hl7Sync_Task in sendOutput and checked for cancellation in
    /// forceSyncPatientOrItem.
    /// </summary>
    ThreadWrapper bwWrap;

    //---------



    /*
     * tableIndex and id values are only used to lookup matching DB entry so that currSA is updated,
     * not inserted as a new record.
     */
    public bool syncPatient(HL7Sync.Task.TaskData syncWrap, int patAcctid, int? newPatAcctid, DateTime? mcStartDT, HL7Action.ActionType actionType, bool serviceAction_getId = false){
      // Patient-level request. The row gets item type Patient with no item id, so existing rows
      // are matched by patient account, item type, action type and HIE type.
      return syncPatientOrItem(syncWrap, patAcctid, newPatAcctid, HL7Action.ItemType.Patient,null,null, mcStartDT, actionType, serviceAction_getId);
    }

    /// <summary>
    /// Item-level request. Rows get item type Other and carry ralnedorItemId, so each item keeps
    /// its own row per HIE type and action type.
    /// </summary>
    public bool syncItem(HL7Sync.Task.TaskData syncWrap, int patAcctid, HL7Item.ItemType? itemType2, int? ralnedorItemId, HL7Action.ActionType actionType){
      // ralnedorItemId must have a value; .Value throws InvalidOperationException on null before any
      // work is done.
      return syncPatientOrItem(syncWrap, patAcctid, null,HL7Action.ItemType.Other, itemType2, ralnedorItemId.Value, null, actionType, false);
    }
    /// <summary>
    /// Queues one ServiceAction row per target service for a patient or item. It first reuses or
    /// creates the shared data container and prompt collection and refreshes the prompts. It then
    /// refuses test patients, runs with dontSync set and empty service lists. For each service
    /// marked shouldSync (other than AOA_MORE and MIPS) it looks up the existing row and either
    /// updates it or inserts a new one, marked incomplete. Each saved row is appended to
    /// syncWrap.saList. Any insert, update or id-lookup failure returns false at once, and the rows
    /// already saved for earlier services stay saved.
    /// </summary>
    private bool syncPatientOrItem(HL7Sync.Task.TaskData syncWrap, int patAcctid, int? newPatAcctid, HL7Action.ItemType itemType,HL7Item.ItemType? itemType2, int? ralnedorItemId, DateTime? mcStartDT, HL7Action.ActionType actionType, bool serviceAction_getId)
    {
      StringBuilder errSB=null;

      // The container is created once per task data and then reused. Its service list, employee id
      // and computer name are therefore read from the database only on the first call for this
      // syncWrap.
      if (syncWrap.syncPatientOrItem_dataCont == null) syncWrap.syncPatientOrItem_dataCont = new SyncPatientOrItem_DataContainer(true, syncWrap.hieSystemList);
      SyncPatientOrItem_DataContainer dataCont = syncWrap.syncPatientOrItem_dataCont;
      this.computerName = dataCont.computerName;
      this.empid = dataCont.empid;

      AppDataContainer_ValvaRel appDataCont       = dataCont.appDataCont;
      // serviceList is the container's own targetSList, not a copy. Inactive services removed from
      // it below are therefore also missing for later calls that share this container.
      List<HL7Service> serviceList      = dataCont.targetSList;
      Object serviceHieSortedActiveList_lockObj = dataCont.serviceHieSortedActiveList_lockObj;
      List<HL7Service> serviceHieSortedActiveList = dataCont.serviceHieSortedActiveList;

      //get criteria promptCollection
      HL7PromptCollection promptColl = null;
      // A prompt collection supplied by the caller replaces the bundle entry with the same account
      // id. Without one, the bundle's sorted list is searched for the collection belonging to
      // patAcctid. Both paths hold the bundle lock, because sync2 and createOutput read and write
      // the same list under that lock.
      if (syncWrap.promptColl != null)
      {
        promptColl = syncWrap.promptColl;
        lock (syncWrap.promptBundle.LockObj)
        {
          ValneVo.ReplaceMatching(ref syncWrap.promptBundle.promptCollAcctidSortedList, promptColl, HL7PromptCollection.CompareAcctid());
        }
      }
      else
      {
        lock (syncWrap.promptBundle.LockObj)
        {
          var pCallCrit = new HL7PromptCollection(){ acctid = patAcctid };
          promptColl = ValneVo.SearchList_GetFirstMatching(pCallCrit, syncWrap.promptBundle.promptCollAcctidSortedList, HL7PromptCollection.CompareAcctid());
        }
      }

      // No collection exists yet for this patient. A new one is built with the shared data
      // parameters and the container's active-by-HIE list, then inserted into the sorted list so
      // that later calls and createOutput can find it by account id. In this branch serviceList is
      // left untouched.
      if (promptColl == null)
      {
        promptColl = new HL7PromptCollection(syncWrap.promptBundle, null, HL7Sync.Hl7DataParameters_lockObj, HL7Sync.Hl7DataParameters, patAcctid, syncWrap.mcDateList, serviceHieSortedActiveList_lockObj, serviceHieSortedActiveList);
        lock (syncWrap.promptBundle.LockObj)
        {
          ValneVo.InsertIntoSortedList(ref syncWrap.promptBundle.promptCollAcctidSortedList, promptColl, HL7PromptCollection.CompareAcctid());
        }
      }
      else
      {
        // An existing collection is reconciled with the current services while both the collection
        // and its service-list lock are held. The loop runs backwards so that RemoveAt does not
        // shift entries that are still to be visited.
        lock (promptColl)
        {

          lock (promptColl.serviceHieSortedList_lockObj)
          {
            if (ValneVo.NotNullOrEmpty(serviceList) == true)
            {
              for (int idx = serviceList.Count - 1; idx >= 0; idx--)
              {
                HL7Service currS = serviceList[idx];

                //remove currS from promptColl.serviceHieSortedList only if it matches the SAME hie type
                ValneVo.RemoveAllMatching(currS, promptColl.serviceHieSortedList, HL7Service.CompareHie());

                //remove overwritten or inactive Services prior to updating versions
                if (!currS.active.HasValue || currS.active.Value == false)
                {
                  ValneVo.RemoveAt(serviceList, idx);
                }
                else
                {
                  // Each active service goes back into the list sorted by HIE, taking the place of
                  // the same-HIE entry removed just above, and is flagged for the write loop
                  // further down. A service that is inactive, or has no active value, is never
                  // flagged here.
                  ValneVo.InsertIntoSortedList(ref promptColl.serviceHieSortedList, currS, HL7Service.CompareHie());
                  currS.shouldSync = true;
                }
              }
            }
          }//------------------------------------
        }
      }

      //prompt for data
      lock (promptColl)
      {
        // Each prompt pass takes the next order id from the bundle before refresh runs. refresh
        // may fill prompt_errorTracker with problems it finds for the patient.
        if (syncWrap.promptBundle == null) syncWrap.promptBundle = HL7PromptBundle.getPromptBundle(syncWrap.task);
        promptColl.orderId = syncWrap.promptBundle.getNextPromptCollOrderId();
        NORMETOErrorTracker prompt_errorTracker = null;
        promptColl.refresh(appDataCont, syncWrap.mcStartDT, serviceList, syncWrap.dontPrompt, syncWrap.showPromptAndWarnForPatient, ref prompt_errorTracker, syncWrap.threadWrap);
        if (syncWrap.showPromptAndWarnForPatient)
        {
          StringBuilder warnSB = new StringBuilder();
          if (prompt_errorTracker != null && string.IsNullOrEmpty(prompt_errorTracker.ErrorMsg) == false)
          {
            warnSB.Append(prompt_errorTracker.ErrorMsg);
          }
        }
      }//-----------

      // The test-patient flag is read from the refreshed collection. Sync goes ahead only for a
      // non-test patient, with dontSync off and a non-empty service list. Every other case returns
      // false, and only a test patient in an interactive run adds a message to
      // syncWrap.errorTracker.
      bool pat_isTest = (promptColl != null && promptColl.patWInfo != null && promptColl.patWInfo.pat != null && promptColl.patWInfo.pat.isTestPatient == true);
      if (pat_isTest == false && syncWrap.dontSync == false && ValneVo.NotNullOrEmpty(serviceList) == true)
      {
      }
      else
      {
        if (syncWrap.userInteractive == true)
        {
          if (pat_isTest == true)
          {
            errSB = new StringBuilder();
            errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Test patients cannot be submitted to HIEs (Patient Page - > \"Test Patient\" CheckBox is checked).");
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
        }
        return false;
      }

      // One timestamp serves as both the created and last-modified time of every row written in
      // this call, so all rows from one request carry the same time.
      wsDateTime = NORMETOClock.getNow();

      // Reusable lookup criteria. Every field except hieType stays fixed, and hieType is replaced
      // for each service inside the loop.
      HL7ServiceAction saCritRalnedorAction = new HL7ServiceAction();
      saCritRalnedorAction.patientAcctid      = patAcctid;
      saCritRalnedorAction.ralnedorItemType        = (int)itemType;
      saCritRalnedorAction.ralnedorItemId          = ralnedorItemId;
      saCritRalnedorAction.ralnedorItemTableIndex  = null;
      saCritRalnedorAction.ralnedorActionType      = (int)actionType;

      // Services are visited in the container's table-index order. Each service that passes the
      // filters below produces exactly one row write.
      foreach (HL7Service currS in serviceList)
      {
        if (currS.shouldSync == false)
        {
          continue;
        }
        // AOA_MORE and MIPS services are skipped by HIE type, and any service whose hieSystem is a
        // MipsSystem is skipped as well, so no rows are queued for them here.
        if (currS.hieType != null && (currS.hieType.Value.Equals(HIESystem.HIE.AOA_MORE) || currS.hieType.Value.Equals(HIESystem.HIE.MIPS)))
        {
          continue;
        }
        if (currS.hieSystem != null && currS.hieSystem is MipsSystem)
        {
          continue;
        }

        // currS.hieSystem is used without a null check. Every service that reaches this point must
        // therefore already have its HIE system attached, as SyncPatientOrItem_DataContainer.init
        // does.
        saCritRalnedorAction.hieType = currS.hieSystem.Hie;

        List<HL7ServiceAction> saList = null;
        // Only the first matching row is used. When several rows match, the others are left
        // untouched.
        NORMETOAdmin.Admin.hl7ServiceActionSelect(RensaFen.DatabaseLocation.Local, true, true, null, saCritRalnedorAction, false, out saList);
        HL7ServiceAction currSA = null;
        if (ValneVo.NotNullOrEmpty(saList) == true)
        {
          currSA = saList[0];
        }
        bool saExists = (currSA != null);

        // A new row gets creator stamps and its key fields. An existing row keeps its original
        // creator data, and only the modifier stamps below change.
        if (currSA == null){
          currSA                      = new HL7ServiceAction();
          currSA.createdDate          = wsDateTime;
          currSA.creatingComputerName = computerName;
          currSA.creatingRalnedorEmpid     = empid;
          currSA.hieType              = currS.hieSystem.Hie;
          currSA.patientAcctid        = patAcctid;
          currSA.ralnedorItemType          = (int)itemType;
          currSA.ralnedorItemId            = ralnedorItemId;
          currSA.ralnedorItemTableIndex    = null;
          currSA.ralnedorActionType        = (int)actionType;
        }
        // Modifier stamps are written on both new and existing rows, so lastModifiedDate always
        // moves to this call's time. That keeps a freshly touched row out of sync2's one-hour
        // incomplete window.
        currSA.lastModifiedDate         = wsDateTime;
        currSA.lastModifiedComputerName = computerName;
        currSA.lastModifiedRalnedorEmpid     = empid;
        // Services with shouldSync false were skipped above, so this always stores false. The row
        // then waits for the SyncIncomplete pass of sync2, which selects rows with complete false.
        currSA.complete                 = !currS.shouldSync;

        SqlQueryConditionCollection usc   = new SqlQueryConditionCollection();
        SqlQueryConditionCollection isc   = new SqlQueryConditionCollection();
        // When setMedRecComplete is requested, the flag is set on the row and the bool column is
        // also listed explicitly in both column collections that are handed to the insert and
        // update calls.
        if (syncWrap.setMedRecComplete == true)
        {
          currSA.setMedRecComplete = true;
          usc.setColumn(new SqlQueryCondition(new SqlColumnValue(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.SetMedRecComplete), 22, SqlColumn.DataType.Bool, true)));
          isc.setColumn(new SqlQueryCondition(new SqlColumnValue(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.SetMedRecComplete), 22, SqlColumn.DataType.Bool, true)));
        }

        // Insert and update failures are logged, and reported in interactive runs. Both return
        // false without touching any later services.
        if (saExists == false)
        {//do insert
          if (NORMETOAdmin.Admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, currSA, ref usc, false) == false)
          {//-
            errSB = new StringBuilder();
            errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert hl7_service_action into database (").Append(currSA.print()).Append(")");
            NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
            if (syncWrap.userInteractive == true)
            {
              NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
            }
            return false;
          }//----
        }else{//do update
          SqlQueryConditionCollection usuc = null;
          if (NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, currSA, ref isc, ref usuc, ref usc, false) == false)
          {//-
            errSB = new StringBuilder();
            errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed update hl7_service_action in database (").Append(currSA.print()).Append(")");
            NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
            if (syncWrap.userInteractive == true)
            {
              NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
            }
            return false;
          }//----
        }


        // A freshly inserted row has no id yet. When the caller asks for the id, the row is read
        // back with a one-row select. The match uses entity type, patient, item id, item table
        // index, action type, creation time, computer name, creating employee and HIE type.
        if (currSA.id == null && serviceAction_getId == true)
        {
          SqlColumnCollection scList = new SqlColumnCollection();
          scList.disableAutoColumn = true;
          scList.setColumn(new SqlColumn(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.Id), 0, SqlColumn.DataType.Int64));
          SqlQueryConditionCollection cList = new SqlQueryConditionCollection();
          cList.disableAutoColumn = true;
          cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.EntityType), (int)currSA.entityType.Value, 14, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          if (currSA.patientAcctid != null)  cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.PatientAcctid),  currSA.patientAcctid,  4, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          if (currSA.ralnedorItemId != null)
          {
            cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemId),        ralnedorItemId.Value, 17, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
            // A null or zero item table index matches rows whose index is either null or 0. The
            // two Or conditions share the same first group number and are joined to the rest with
            // And. A non-zero index is matched exactly instead.
            if (currSA.ralnedorItemTableIndex == null || currSA.ralnedorItemTableIndex.Value.Equals(0L))
            {//Okay to only use id
              cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), null, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 0 });
              cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex), 0, 18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 1, 1 });
            }
            else
            {//only use table index
              cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorItemTableIndex),      currSA.ralnedorItemTableIndex,  18, SqlColumn.DataType.Int64, SqlQueryCondition.ConjunctionOperator.And));
            }
          }
          if (currSA.ralnedorActionType != null)          cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.RalnedorActionType),        currSA.ralnedorActionType,      32, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          if (currSA.createdDate != null)            cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.CreatedDate),           currSA.createdDate.Value,   8, SqlColumn.DataType.DateTime,SqlQueryCondition.ConjunctionOperator.And));
          if (string.IsNullOrEmpty(currSA.creatingComputerName) == false)  cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.CreatingComputerName),  currSA.creatingComputerName, 7, SqlColumn.DataType.String, SqlQueryCondition.ConjunctionOperator.And));
          if (currSA.creatingRalnedorEmpid != null)       cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.CreatingRalnedorEmpid),      currSA.creatingRalnedorEmpid.Value,    6, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          if (currSA.hieType != null)                cList.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType),             (int)currSA.hieType.Value,  21, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));

          List<HL7ServiceAction> saList2 = null;
          // When the select fails, the id stays unknown. The call then logs and returns false
          // rather than adding an id-less row to syncWrap.saList.
          if (NORMETOAdmin.Admin.hl7ServiceActionSelect(RensaFen.DatabaseLocation.Local, true, true, 1, null, scList, cList, false, out saList2) == true)
          {
            currSA.id = saList2[0].id;
          }
          else
          {
            errSB = new StringBuilder();
            errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve ID for hl7_service_action (").Append(currSA.print()).Append(")");
            NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
            if (syncWrap.userInteractive == true)
            {
              NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
            }
            return false;
          }
        }

        // syncWrap.saList collects every row written in this call, with ids filled in when they
        // were requested.
        ValneVo.Add(ref syncWrap.saList, currSA);

      }//foreach (currS)...

      return true;
    }





    //very costly - only use as last resort.
    public void forceSyncPatientOrItem(ref SyncPatientOrItem_DataContainer syncPatientOrItem_dataCont, ref DateTime? wsDateTime, List<HIESystem> hieSystemList, int patAcctid, HL7Action.ItemType itemType, int? ralnedorItemId, HL7Action.ActionType actionType)
    {
      // Marks the row for this patient or item as incomplete for every target service. Prompts,
      // shouldSync flags and HIE-type exclusions play no part here. Nothing happens for an empty
      // HIE list or a negative account, while account 0 still runs. The container and timestamp
      // are ref parameters created on demand, so a caller looping over many items can pass the
      // same ones back and skip the service query each time.
      if (ValneVo.NotNullOrEmpty(hieSystemList) == false || patAcctid < 0) return;
      if (syncPatientOrItem_dataCont == null) syncPatientOrItem_dataCont = new SyncPatientOrItem_DataContainer(true, hieSystemList);
      if (wsDateTime.HasValue == false) wsDateTime = NORMETOClock.getNow();

      // Uses the same lookup key as syncPatientOrItem (patient, item type, item id and action
      // type, with hieType set per service), so both methods find and reuse the same rows.
      HL7ServiceAction saCritRalnedorAction = new HL7ServiceAction();
      saCritRalnedorAction.patientAcctid      = patAcctid;
      saCritRalnedorAction.ralnedorItemType        = (int)itemType;
      saCritRalnedorAction.ralnedorItemId          = ralnedorItemId;
      saCritRalnedorAction.ralnedorItemTableIndex  = null;
      saCritRalnedorAction.ralnedorActionType       = (int)actionType;

      // Every service in targetSList is visited, including inactive ones, unless an earlier
      // syncPatientOrItem call removed them from the shared list.
      foreach (HL7Service currS in syncPatientOrItem_dataCont.targetSList)
      {
        // Cancellation is checked before the lookup, after it, and before the write, so a
        // cancelled run stops before starting its next database call.
        if (ThreadWrapper.cancelled(bwWrap) == true)
        {
          return;
        }
        saCritRalnedorAction.hieType = currS.hieSystem.Hie;

        List<HL7ServiceAction> saList = null;
        NORMETOAdmin.Admin.hl7ServiceActionSelect(RensaFen.DatabaseLocation.Local, true, true, null, saCritRalnedorAction, false, out saList);
        if (ThreadWrapper.cancelled(bwWrap) == true)
        {
          return;
        }
        HL7ServiceAction currSA = null;
        if (ValneVo.NotNullOrEmpty(saList) == true)
        {
          currSA = saList[0];
        }
        bool saExists = (currSA != null);

        if (currSA == null)
        {
          currSA                      = new HL7ServiceAction();
          currSA.createdDate          = wsDateTime;
          // computerName and empid are this instance's fields, not the container's. They hold
          // values only if syncPatientOrItem has run on this instance; otherwise null is written.
          currSA.creatingComputerName = computerName;
          currSA.creatingRalnedorEmpid     = empid;
          currSA.hieType              = currS.hieSystem.Hie;
          currSA.patientAcctid        = patAcctid;
          currSA.ralnedorItemType          = (int)itemType;
          currSA.ralnedorItemId            = ralnedorItemId;
          currSA.ralnedorItemTableIndex    = null;
          currSA.ralnedorActionType        = (int)actionType;
        }
        currSA.lastModifiedDate         = wsDateTime;
        currSA.lastModifiedComputerName = computerName;
        currSA.lastModifiedRalnedorEmpid     = empid;
        // Unlike syncPatientOrItem, complete is forced to false for every service. Insert and
        // update results are not checked, so a failed write is silent and the loop carries on.
        currSA.complete                 = false;
        if (ThreadWrapper.cancelled(bwWrap) == true)
        {
          return;
        }
        if (saExists == false)
        {//do insert
          NORMETOAdmin.Admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, currSA, false);
        }
        else
        {//do update
          NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, currSA, false);
        }

      }//foreach (currS)...
      return;
    }


    //---------

    //------------------------------------------------------------------------------
    public void startup()
    {

      // Runs the start-up work at most once per 12 hours per process. For example, with
      // lastStartupDT at 08:00, a call at 15:00 sees 7 hours and returns at once, while a call at
      // 20:30 sees 12.5 hours and runs. The check uses DateTime.Now rather than NORMETOClock.
      if (lastStartupDT != null)
      {
        if ((DateTime.Now - lastStartupDT.Value).TotalHours < 12) return;
      }

      try
      {
        // Only the Hl7LocalService application does any work here. On other applications the block
        // is skipped and lastStartupDT is still stamped.
        if (RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.Hl7LocalService))
        {
          // Each return on cancellation leaves the method before lastStartupDT is set, so a
          // cancelled start-up is tried again on the next call. The steps run in this order:
          // application location, table alterations, the updater-service update task, then the
          // company status log update.
          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          ApplicationLocation.updateAppLoc(false);

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          NORMETOAdmin.Admin.alterTables();

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          UpdateSync.Task.TaskData taskData = null;
          UpdateSync.Task task     = null;
          taskData = new UpdateSync.Task.TaskData(UpdateSync.Task.updateUpdaterService, UpdateSync.Task.taskCompleted, false, UpdateSync.Task.TaskType.UpdateUpdaterService);
          task     = new UpdateSync.Task();
          task.runTask(taskData);

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          CompanyStatusLog.Task.TaskData C_taskData     = new CompanyStatusLog.Task.TaskData(CompanyStatusLog.Task.update, null, false, CompanyStatusLog.Task.TaskType.Update);
          CompanyStatusLog.Task C_task     = new CompanyStatusLog.Task();
          C_task.runTask(C_taskData);

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

        }//-----
      }
      catch (Exception ex)
      {
        throw ex;
      }

      // Reached only when no step returned early or threw, so failures and cancellations leave the
      // 12-hour timer unchanged.
      lastStartupDT = DateTime.Now;
    }


    /// <summary>
    /// Top-level entry for one sync cycle. Remote service applications run the remote sync task
    /// with wrap's thread wrapper, then syncResponses. The local service runs SyncIncomplete, then
    /// Upload only when the database location is Local, then syncResponses. Any other application
    /// does only startup. The wrap parameter feeds only the remote task; everything else uses this
    /// instance's syncWrap.
    /// </summary>
    public void sync(HL7Sync.Task.TaskData wrap)
    {

      startup();

      if(RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.HL7RemoteService)|| RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.HL7RemoteTestingService))
      {
        Hl7Sync_Task hl7Sync_Task = new Hl7Sync_Task();
        // wrap may be null. The null-conditional operator then passes a null thread wrapper to the
        // task.
        hl7Sync_Task.runTask(new Hl7Sync_Task.TaskData(Hl7Sync_Task.sync_remote, null, wrap?.threadWrap, Hl7Sync_Task.Task.Sync_Remote, false));
     
        syncResponses();
      }
      else if (RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.Hl7LocalService))
      {


        // Nothing runs unless getActiveGarteLixID reports true.
        if (NORMETOAdmin.Admin.getActiveGarteLixID(false))
        {

          // SyncIncomplete runs first. Rows it saves with uploadComplete false can then be picked
          // up by the Upload pass later in the same cycle.
          sync2(Mode.SyncIncomplete);

          // Upload runs only when the application itself uses the Local database, because it
          // copies office rows up to the web database.
          if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local))
          {
            sync2(Mode.Upload);
          }

          syncResponses();
        }
      }
    }


    /// <summary>
    /// Polls each HIE system for message responses, but only when the app uses the web database's
    /// hl7 tables and has not been cancelled. Only HL7RemoteService gets a system list. On every
    /// other application the list stays null and the method returns at the empty check.
    /// </summary>
    public void syncResponses()
    {
      if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
      if (RensaFen.getAppInfo().UseHieWebDatabase_hl7Tables == false) return;

      List<HIESystem> hieSystemList = null;
      if (RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.HL7RemoteService)) hieSystemList = HIESystem.RetrieveResponseHubModeHieSystemsList;

      if (ValneVo.NotNullOrEmpty(hieSystemList) == false) return;
      foreach (HIESystem hieSystem in hieSystemList)
      {
        if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
        hieSystem.retrieveMessageResponses(ref syncWrap.errorTracker, syncWrap.threadWrap);
      }
      return;
    }

    /// <summary>
    /// Sends a single ServiceAction through syncService. When s is null, the first active Local
    /// service with the row's HIE type is loaded into the sList field and written back through s,
    /// so a caller can pass it again for the next row of the same type.
    /// </summary>
    public bool sync_single(Mode mode, HL7ServiceAction sa, ref HL7Service s){
      StringBuilder errSB = null;
      bool ret            = false;
      

      // Validation collects every problem before returning. A null row is reported once, while a
      // row missing both its id and its HIE type logs two messages. Here ret set to true means a
      // problem was found, and the method then returns false.
      if (sa == null)
      {
        ret = true;
        errSB = new StringBuilder();
        errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("sa parameter is null");
        NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == true)
        {
          NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
        }
      }
      else
      {

        if (sa.id == null)
        {
          ret = true;
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("sa.id is null (").Append(sa.print()).Append(")");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
        }
        if (sa.hieType == null)
        {
          ret = true;
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("sa.hieType is null (").Append(sa.print()).Append(")");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
        }
      }
      if (ret == true)
      {
        return false;
      }




      if (s == null)
      {
        HL7Service serviceCrit = new HL7Service();
        serviceCrit.Active = true;
        serviceCrit.hieType = sa.hieType;

        // This service lookup always reads the Local database, whatever DbLoc says. Its result is
        // stored in the sList field, replacing any list sync2 built earlier.
        if (NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, serviceCrit, out sList) == false)
        {
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to retrieve hl7_service (").Append(serviceCrit.print()).Append(")");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }
        HL7Service.correctList(sList);

        s = ValneVo.getValueAtIndex(sList, 0);
      }

      // A throwaway wrapper carries just this service and this row, so syncService handles the
      // single row exactly as it would a batch of one.
      HL7ServiceWrapper sWrap = new HL7ServiceWrapper();
      sWrap.s = s;
      sWrap.saList = new List<HL7ServiceAction>() { sa };

      return syncService(mode, sWrap);
    }

    /// <summary>
    /// Runs one mode of the batch sync, looping until a return ends it. Each pass loads a capped
    /// batch of ServiceActions and resolves their actions, patients, service-patient links and
    /// services into the instance fields. It repairs references, deletes rows that cannot be
    /// resolved, groups the remaining rows by service and hands each group to syncService.
    /// doService is set to false only just before a return, so the loop never ends through its
    /// condition. A pass that finds no rows records the finish time and returns.
    /// </summary>
    public void sync2(Mode mode){

      NORMETOLog.printToLog("syncAll (start) - Mode: " + mode.ToString());
      try
      {

        if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

        // Unless always-sync or debug is on, a pass runs only if it is 18:00 or later, or the
        // stored last-finish time is missing, lies in the future, or is at least 24 hours old. For
        // example, at 14:00 with the last finish 20 hours earlier the method returns; at 14:00
        // with the last finish 30 hours earlier, or at 19:00 either way, it proceeds.
        if (mode.Equals(Mode.SyncIncomplete) == true && IniSettings.GetIniValue<bool>(IniSettings.Settings.HL7_Incomplete_AlwaysSync) == false && RensaFen.getAppInfo().Hl7SyncDebug == false)
        {
          DateTime now = NORMETOClock.getNow();
          DateTime cutoff = new DateTime(now.Year, now.Month, now.Day, 18, 0, 0);
          string Hl7Sync_data                       = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
          bool Hl7Sync_data_alwaysSyncIncomplete    = false;
          DateTime? Hl7Sync_data_lastSyncIncomplete = null;
          if (string.IsNullOrEmpty(Hl7Sync_data) == false)
          {
            // The stored XML values are read only when INI data exists. A stored
            // AlwaysSyncIncomplete flag also bypasses the window.
            Hl7Sync_data_alwaysSyncIncomplete   = CNIcomponent.getBoolFromXML(Hl7Sync_data, "AlwaysSyncIncomplete");
            Hl7Sync_data_lastSyncIncomplete     = CNIcomponent.getDateFromXML(Hl7Sync_data, "LastSyncIncomplete_Complete_DateTime", "yyyyMMddHHmmss");
          }
          if (Hl7Sync_data_alwaysSyncIncomplete == false)
          {//use incomplete window
            TimeSpan? timeSinceLastSync = null;
            if (Hl7Sync_data_lastSyncIncomplete != null && now >= Hl7Sync_data_lastSyncIncomplete)
            {
              timeSinceLastSync = now - Hl7Sync_data_lastSyncIncomplete.Value;
            }
            if (now < cutoff && timeSinceLastSync != null && timeSinceLastSync.Value.TotalHours < 24)
            {//cutoff time for incomplete
              return;
            }
          }
          
        }
        else if (mode.Equals(Mode.Upload) == true && IniSettings.GetIniValue<bool>(IniSettings.Settings.HL7_Upload_AlwaysSync) == false && RensaFen.getAppInfo().Hl7SyncDebug == false)
        {
          // Applies the same window as above to Upload, driven by AlwaysUploadToWeb and by the
          // LastUploadComplete_DateTime value that the empty-batch branch writes.
          DateTime now = NORMETOClock.getNow();
          DateTime cutoff = new DateTime(now.Year, now.Month, now.Day, 18, 0, 0);
          string Hl7Sync_data               = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
          bool Hl7Sync_data_alwaysUpload    = false;
          DateTime? Hl7Sync_data_lastUpload = null;
          if (string.IsNullOrEmpty(Hl7Sync_data) == false)
          {
            Hl7Sync_data_alwaysUpload = CNIcomponent.getBoolFromXML(Hl7Sync_data, "AlwaysUploadToWeb");
            Hl7Sync_data_lastUpload   = CNIcomponent.getDateFromXML(Hl7Sync_data, "LastUploadComplete_DateTime", "yyyyMMddHHmmss");
          }
          if (Hl7Sync_data_alwaysUpload == false)
          {//use upload window
            TimeSpan? timeSinceLastSync = null;
            if (Hl7Sync_data_lastUpload != null && now >= Hl7Sync_data_lastUpload)
            {
              timeSinceLastSync = now - Hl7Sync_data_lastUpload.Value;
            }
            if (now < cutoff && timeSinceLastSync != null && timeSinceLastSync.Value.TotalHours < 24)
            {//cutoff time for upload
              return;
            }
          }
          
        }
        

        if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
        // garteLixId is refreshed once per call. It later becomes the key of the rows copied to
        // the web database in syncServiceFromOfficeToWs.
        syncWrap.garteLixId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false,false).gartelixid;

        bool doService = true;
        do{
          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          sList                         = null;
          // A fresh lock object and HIE-sorted list are made for each pass and handed to the
          // prompt collections created during it, so collections from different passes never share
          // them.
          Object hieSortedActiveList_lockObj    = new object();
          List<HL7Service> hieSortedActiveList  = null;
          List<HL7Service> relatedServices_sorted_hub   = null;
          List<HL7Service> relatedServices_sorted_nonHub = null;

          // Upload mode loads every active service except BACKUP, AOA_MORE and, while FHIR
          // integration is off, FHIR_Server. It then splits them: services whose HIE system has
          // AlwaysUpload go to the hub list, and the rest, including services with no HIE system,
          // go to the non-hub list. A failed service select ends the method.
          if (mode.Equals(Mode.Upload))
          {//retrieve all services - used when we run different HIE loops

            //retrieve services
            NORMETOLog.printToLog("syncAll - retrieving Services");


            HL7Service serviceCrit = new HL7Service();
            serviceCrit.Active = true;

            SqlQueryConditionCollection qcList = new SqlQueryConditionCollection();
            SqlColumn col = null;
            col = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
            qcList.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)HIESystem.HIE.BACKUP), SqlQueryCondition.Operator.NotEqualTo, SqlQueryCondition.ConjunctionOperator.And));
            qcList.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)HIESystem.HIE.AOA_MORE), SqlQueryCondition.Operator.NotEqualTo, SqlQueryCondition.ConjunctionOperator.And));//MORE handled by Immtrac
            if (FhirServer_DataHandler.MainDataHandler.IntegrationEnabled() == false)
            {
              col = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
              qcList.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)HIESystem.HIE.FHIR_Server), SqlQueryCondition.Operator.NotEqualTo, SqlQueryCondition.ConjunctionOperator.And));
            }
            if (NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.getAppInfo().DbLoc, true, true, null, serviceCrit, null, null, qcList, out sList) == false)
            {
              NORMETOLog.printToLog("syncAll - failed to find any active HIE services, stopping", Color.DarkRed);
              return;
            }

            // Services are sorted by table index and id, corrected and given their HIE systems
            // before the HIE-sorted copy is made.
            ValneVo.Sort(ref sList, HL7BaseEntity.CompareTableIndexAndId());
            HL7Service.correctList(sList);
            foreach (HL7Service currS in sList)
              HIESystem.getSystemForHL7Service(currS, out currS.hieSystem);

            hieSortedActiveList = ValneVo.getNewList(sList);
            ValneVo.Sort(ref hieSortedActiveList, HL7Service.CompareHie());

            foreach (HL7Service currS in sList)
            {
              if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

              if (currS.hieSystem == null || currS.hieSystem.AlwaysUpload == false)
              {
                ValneVo.InsertIntoSortedList(ref relatedServices_sorted_nonHub, currS, HL7BaseEntity.CompareTableIndexAndId());
                continue;
              }
              else
              {
                ValneVo.InsertIntoSortedList(ref relatedServices_sorted_hub, currS, HL7BaseEntity.CompareTableIndexAndId());
              }
            }
          }//--------------

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          List<HL7Service> recentS_sorted2_service_sorted   = null;
          List<HL7Service> recentS_sorted3_nonHub = null;

          HL7ServiceAction saCrit = new HL7ServiceAction();

          //get incomplete ServiceActions
          saList = null;
          List<HL7ServiceAction> saList2 = null;
          // SyncIncomplete loads at most syncNotComplete_max_serviceAction_queryLimit rows with
          // complete false. It leaves out BACKUP, AOA_MORE, OneHealthPortWashingtonState when the
          // ignore setting is on, and FHIR_Server while FHIR integration is off.
          if (mode.Equals(Mode.SyncIncomplete))
          {
            NORMETOLog.printToLog("syncAll - retrieving incomplete ServiceActions (start)");
            saCrit.complete = false;

            // wsTime is set before the query because the cutoff below is measured from it. Unless
            // always-sync or debug is on, only rows last modified at least an hour ago qualify:
            // with wsTime at 10:30, only rows modified at or before 09:30 are loaded.
            syncWrap.wsTime = NORMETOClock.getNow();



            SqlQueryConditionCollection qcList = new SqlQueryConditionCollection();
            SqlColumn col = null;
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.HL7_Incomplete_AlwaysSync) == false && RensaFen.getAppInfo().Hl7SyncDebug == false)
            {
              col = new SqlColumn("last_modified_date", SqlColumn.DataType.DateTime);
              qcList.setColumn(new SqlQueryCondition(new SqlColumnValue(col, syncWrap.wsTime.Value.AddHours(-1)), SqlQueryCondition.Operator.LessThanOrEqualTo));
            }
            col = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
            qcList.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)HIESystem.HIE.BACKUP), SqlQueryCondition.Operator.NotEqualTo, SqlQueryCondition.ConjunctionOperator.And));
            qcList.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)HIESystem.HIE.AOA_MORE), SqlQueryCondition.Operator.NotEqualTo, SqlQueryCondition.ConjunctionOperator.And));//MORE handled by Immtrac
            bool ignoreOneHealthPort = IniSettings.GetIniValue<bool>(IniSettings.Settings.Ignore_Submission_OneHealthPort);
            if (ignoreOneHealthPort)
            {
              col = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
              qcList.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)HIESystem.HIE.OneHealthPortWashingtonState), SqlQueryCondition.Operator.NotEqualTo, SqlQueryCondition.ConjunctionOperator.And));
            }
            if (FhirServer_DataHandler.MainDataHandler.IntegrationEnabled() == false)
            {
              col = new SqlColumn("hie_type", SqlColumn.DataType.Int32);
              qcList.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)HIESystem.HIE.FHIR_Server), SqlQueryCondition.Operator.NotEqualTo, SqlQueryCondition.ConjunctionOperator.And));
            }
            // A false select ends the method here without touching the stored finish time.
            if (NORMETOAdmin.Admin.hl7ServiceActionSelect(RensaFen.getAppInfo().DbLoc, true, false, syncNotComplete_max_serviceAction_queryLimit, saCrit, null, qcList, true, out saList) == false)
            {
              NORMETOLog.printToLog("syncAll - could not find any incomplete ServiceActions, stopping sync", Color.DarkGoldenrod);
              return;
            }
            NORMETOLog.printToLog("syncAll - retrieving incomplete ServiceActions (end)");
            saCrit = new HL7ServiceAction();

            ValneVo.Sort(ref saList, HL7BaseEntity.CompareRalnedorTableIndexAndId());


            // Builds a sorted list of the batch's table indexes, counting a null index as 0, and
            // logs how many rows came from each index. This feeds only the log and changes no
            // data.
            List<long> _tableIndexList = null;
            foreach(var _sa in saList)
            {
              if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
              long _tableIndexCopy = 0;
              if (_sa.tableIndex != null) _tableIndexCopy = _sa.tableIndex.Value;
              ValneVo.InsertIntoSortedList(ref _tableIndexList, _tableIndexCopy, NORMETOLong.CompareNormal(),-1);
            }
            if(ValneVo.NotNullOrEmpty(_tableIndexList))
            {
              foreach(long tableIndex in _tableIndexList)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

                saCrit.tableIndex = tableIndex;
                List<HL7ServiceAction> _saList2 = ValneVo.SearchList_GetAllMatching(saCrit, saList, HL7BaseEntity.CompareTableIndex());

                NORMETOLog.printToLog("syncAll - incomplete ServiceActions from table " + tableIndex + ", count: " + ValneVo.getCount(_saList2));
              }
            }
            


            //arrange together mutliple ServiceActions that relate to the same Services (narrow scope of patients to check)
            if (ValneVo.NotNullOrEmpty(saList) == true)
            {
              // Rows that carry an HIE type are grouped by garteLixId and HIE type; rows without
              // one are grouped by the service entity they point to. Each distinct criterion
              // becomes one service lookup below.
              foreach (HL7ServiceAction currSA in saList)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
                if (currSA.hieType != null)
                {
                  HL7Service s = new HL7Service();
                  s.garteLixId = currSA.garteLixId;
                  s.hieType     = currSA.hieType;
                  ValneVo.InsertIntoSortedList(ref recentS_sorted2_service_sorted, s, HL7BaseEntity.CompareGarteLixIdAndHieType());
                }
                else if (currSA.serviceEntityId != null)
                {
                  // The tableIndex/id constructor builds a key-only service, which the
                  // get-Services step later turns into a full record.
                  HL7Service s = new HL7Service(currSA.serviceEntityTableIndex, currSA.serviceEntityId);
                  ValneVo.InsertIntoSortedList(ref recentS_sorted3_nonHub, s, HL7BaseEntity.CompareTableIndexAndId());
                }
              }
            }
          }
          else if (mode.Equals(Mode.Upload))
          {

            // Upload gathers rows with uploadComplete false service by service, hub services
            // first, and each query asks only for what is left of the cap. A service's HIE type
            // comes from its own hieType when that is positive, otherwise from its HIE system. A
            // service with neither is skipped.
            NORMETOLog.printToLog("syncAll - retrieving ServiceActions that aren't uploaded");

            if (ValneVo.NotNullOrEmpty(relatedServices_sorted_hub) == true)
            {
              foreach (HL7Service currS in relatedServices_sorted_hub)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
                // Because each query asks only for the remainder, the total never exceeds the cap.
                // Services late in the sorted list may get no query at all once earlier services
                // fill it.
                if (ValneVo.getCount(saList) >= syncNotUploaded_max_serviceAction_queryLimit)
                {
                  break;
                }
                int? currSHieType = null;
                if (currS.hieType != null && (int)currS.hieType.Value > 0) currSHieType = (int)currS.hieType.Value;
                else
                {
                  if (currS.hieSystem != null && currS.hieSystem.Hie != null && (int)currS.hieSystem.Hie.Value > 0) currSHieType = (int)currS.hieSystem.Hie.Value;
                  else continue;
                }

                List<HL7ServiceAction> saList_running = null;
                SqlQueryConditionCollection objSC = new SqlQueryConditionCollection();
                objSC.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType), currSHieType, 21, SqlColumn.DataType.Int32));
                objSC.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.UploadComplete), false, 20, SqlColumn.DataType.Bool));
                // Rows are merged into saList sorted by table index and id. A false select simply
                // leaves this service out of the batch.
                if (NORMETOAdmin.Admin.hl7ServiceActionSelect(RensaFen.getAppInfo().DbLoc, true, false, syncNotUploaded_max_serviceAction_queryLimit - ValneVo.getCount(saList), null, null, objSC, true, out saList_running) == true)
                {
                  ValneVo.InsertListIntoSortedList(ref saList, saList_running, HL7BaseEntity.CompareTableIndexAndId(), false);
                  ValneVo.InsertListIntoSortedList(ref saList2, saList_running, HL7BaseEntity.CompareTableIndexAndId(), false);
                }
              }
            }

            //services that aren't hub get picked up based on day
            if (ValneVo.NotNullOrEmpty(relatedServices_sorted_nonHub) == true && ValneVo.getCount(saList) < syncNotUploaded_max_serviceAction_queryLimit)
            {
              // Non-hub services only see rows last modified before the start of the previous day,
              // unless always-sync or debug is on. For example, at 14:00 the cutoff is 00:00 of
              // the day before, so a row changed that morning or the previous day waits for a
              // later cycle.
              wsDateTime = NORMETOClock.getNow();
              DateTime lastModifiedCutoff = new DateTime(wsDateTime.Year, wsDateTime.Month, wsDateTime.Day, 0, 0, 0, 0);
              lastModifiedCutoff = lastModifiedCutoff.AddDays(-1);
              foreach (HL7Service currS in relatedServices_sorted_nonHub)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
                if (ValneVo.getCount(saList) >= syncNotUploaded_max_serviceAction_queryLimit)
                {
                  break;
                }
                int? currSHieType = null;
                if (currS.hieType != null && (int)currS.hieType.Value > 0) currSHieType = (int)currS.hieType.Value;
                else
                {
                  if (currS.hieSystem != null && currS.hieSystem.Hie != null && (int)currS.hieSystem.Hie.Value > 0) currSHieType = (int)currS.hieSystem.Hie.Value;
                  else continue;
                }

                List<HL7ServiceAction> saList_running = null;
                SqlQueryConditionCollection objSC = new SqlQueryConditionCollection();
                objSC.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType), currSHieType, 21, SqlColumn.DataType.Int32));
                objSC.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.UploadComplete), false, 20, SqlColumn.DataType.Bool));
                if (IniSettings.GetIniValue<bool>(IniSettings.Settings.HL7_Upload_AlwaysSync) == false && RensaFen.getAppInfo().Hl7SyncDebug == false)
                {
                  objSC.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("last_modified_date", SqlColumn.DataType.DateTime), lastModifiedCutoff), SqlQueryCondition.Operator.LessThan));
                }
                if (NORMETOAdmin.Admin.hl7ServiceActionSelect(RensaFen.getAppInfo().DbLoc, true, false, syncNotUploaded_max_serviceAction_queryLimit - ValneVo.getCount(saList), null, null, objSC, true, out saList_running) == true)
                {
                  ValneVo.InsertListIntoSortedList(ref saList, saList_running, HL7BaseEntity.CompareTableIndexAndId(), false);
                }
              }
            }

          }//-

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

          //if no pending messages to send out
          if (ValneVo.NotNullOrEmpty(saList) == false)
          {
            // An empty batch is the normal end of a mode. The current time is stored under the
            // mode's key in the Hl7SyncData INI XML, in yyyyMMddHHmmss form, and the window check
            // at the top reads it on the next call. The method then returns.
            if (mode.Equals(Mode.SyncIncomplete))
            {
              NORMETOLog.printToLog("syncAll - could not find any ServiceActions that are incomplete, stopping sync", Color.DarkGoldenrod);

              //SyncIncomplete
              DateTime now = NORMETOClock.getNow();
              string Hl7Sync_data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
              // The key is updated inside the existing Hl7SyncData XML. That XML also holds the
              // other mode's finish time and the always-sync flags read at the top.
              Hl7Sync_data = CNIcomponent.updateXML(Hl7Sync_data, "LastSyncIncomplete_Complete_DateTime", now.ToString("yyyyMMddHHmmss"));
              NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData, Hl7Sync_data);

              doService = false;
              return;
            }
            else if (mode.Equals(Mode.Upload))
            {
              NORMETOLog.printToLog("syncAll - could not find any ServiceActions that aren't uploaded, stopping sync", Color.DarkGoldenrod);

              //Upload
              DateTime now = NORMETOClock.getNow();
              string Hl7Sync_data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData);
              Hl7Sync_data = CNIcomponent.updateXML(Hl7Sync_data, "LastUploadComplete_DateTime", now.ToString("yyyyMMddHHmmss"));
              NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Hl7SyncData, Hl7Sync_data);

              doService = false;
              return;
            }
          }

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          List<HL7ServiceAction> currSA_tableIndexList = ValneVo.getNewList(saList);
          ValneVo.Sort(ref currSA_tableIndexList, HL7BaseEntity.CompareServiceEntityTableIndexAndId());

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          // wsTime is refreshed after the batch query. Prompt collections created later in this
          // pass use it as their reference time.
          syncWrap.wsTime = NORMETOClock.getNow();

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          List<HL7Action> aList_incomplete      = null;
          List<HL7Action> aList_incomplete_pat  = null;
          List<HL7Action> aList_incomplete_item = null;

          //get incomplete Actions
          if (ValneVo.NotNullOrEmpty(saList))
          {
            // Groups the batch by the Action entity each row points to, so that each Action is
            // read from the database once.
            NORMETOLog.printToLog("syncAll - retrieving unique Actions");

            List<HL7Action> currSEA_tableIndexList = null;
            foreach (HL7ServiceAction currSA in saList)
            {
              if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

              // Rows that already carry both patientAcctid and ralnedorActionType need no Action lookup
              // and are skipped; only rows that point at an Action entity are gathered.
              if (currSA.patientAcctid == null || currSA.ralnedorActionType == null)
              {
                if (currSA.actionEntityId == null)
                {
                  NORMETOLog.printToLog("ServiceAction(id:" + currSA.id + ") missing associated Action", Color.DarkRed);
                  continue;
                }
              }
              else
              {
                continue;
              }


              // Find-or-insert: the first row with a given action key inserts the criteria object,
              // and later rows with the same key reuse it. Each object therefore ends up holding
              // every row that points to its Action.
              HL7Action aCrit = new HL7Action(currSA.actionEntityTableIndex, currSA.actionEntityId);
              HL7Action currSEA = ValneVo.SearchList_GetFirstMatching(aCrit, currSEA_tableIndexList, HL7BaseEntity.CompareTableIndexAndId());
              if(currSEA == null) ValneVo.InsertIntoSortedList(ref currSEA_tableIndexList, aCrit, HL7BaseEntity.CompareTableIndexAndId());
              else aCrit = currSEA;
              ValneVo.InsertIntoSortedList(ref aCrit.saList, currSA, HL7BaseEntity.CompareActionEntityTableIndex());


            }

            if (ValneVo.NotNullOrEmpty(currSEA_tableIndexList))
            {
              foreach (HL7Action currSEA in currSEA_tableIndexList)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
                List<HL7Action> tList = null;

                // Each Action is read with a one-row select. If the read fails, the Action is
                // skipped and its rows get no patient data here. A loaded Action takes over the
                // collected rows and is indexed three ways, by key, by patient entity and by item
                // entity, for the patient step below.
                if (NORMETOAdmin.Admin.hl7ActionSelect(RensaFen.getAppInfo().DbLoc, false, null, 1, currSEA, out tList) == false)
                {
                  continue;
                }
                tList[0].saList = currSEA.saList;

                ValneVo.InsertIntoSortedList(ref aList, tList[0], HL7BaseEntity.CompareTableIndexAndId());
                ValneVo.InsertIntoSortedList(ref aList_incomplete, tList[0], HL7BaseEntity.CompareTableIndexAndId());
                ValneVo.InsertIntoSortedList(ref aList_incomplete_pat, tList[0], HL7BaseEntity.ComparePatientEntityTableIndexAndId());
                ValneVo.InsertIntoSortedList(ref aList_incomplete_item, tList[0], HL7BaseEntity.CompareItemEntityTableIndexAndId());

              }
            }

          }//---------get incomplete Actions

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

          //get incomplete patients
          if (ValneVo.NotNullOrEmpty(aList_incomplete))
          {
            NORMETOLog.printToLog("syncAll - retrieving unique Patients");

            // For each loaded Action the patient is found, and all loaded Actions sharing that
            // patient's key become the patient's aList before the patient is added to pList.
            // Actions with no rows, with no patient or item key, or with no matching patient are
            // logged and skipped.
            foreach (HL7Action currA in aList_incomplete)
            {
              if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

              if (ValneVo.NotNullOrEmpty(currA.saList) == false)
              {
                NORMETOLog.printToLog("Action(id:" + currA.id + ").saList is empty, continuing", Color.DarkRed);
                continue;
              }

              if (currA.patientEntityId == null && currA.itemEntityId == null)
              {
                NORMETOLog.printToLog("Action(id:" + currA.id + ") does not have an associated Patient", Color.Red);
                continue;
              }

              //build criteria for Patient
              List<HL7Patient> patList = null;
              List<HL7Action> aList2 = null;
              // A patient reference takes precedence over an item reference. The item path is
              // taken only when the Action has no patient entity, and then the item key is read as
              // an HL7Patient key.
              if (currA.patientEntityId != null)
              {
                HL7Patient pCrit = new HL7Patient();
                pCrit.tableIndex = currA.patientEntityTableIndex;
                pCrit.id = currA.patientEntityId;

                if (NORMETOAdmin.Admin.hl7PatientSelect(RensaFen.getAppInfo().DbLoc, false, null, 1, pCrit, out patList) == false)
                {
                  NORMETOLog.printToLog("Action(id:" + currA.id + "): could not find associated Patient in DB", Color.Red);
                  continue;
                }
                HL7Action aCrit = new HL7Action();
                aCrit.patientEntityTableIndex = patList[0].tableIndex;
                aCrit.patientEntityId = patList[0].id;
                aList2 = ValneVo.SearchList_GetAllMatching(aCrit, aList_incomplete_pat, HL7BaseEntity.ComparePatientEntityTableIndexAndId());
              }
              else if (currA.itemEntityId != null)
              {
                if (ValneVo.NotNullOrEmpty(aList2) == false)
                {
                  HL7Patient pCrit = new HL7Patient();
                  pCrit.tableIndex = currA.itemEntityTableIndex;
                  pCrit.id = currA.itemEntityId;
                  if (NORMETOAdmin.Admin.hl7PatientSelect(RensaFen.getAppInfo().DbLoc, false, null, 1, pCrit, out patList) == false)
                  {
                    NORMETOLog.printToLog("Action(id:" + currA.id + "): could not find associated Patient in DB", Color.Red);
                    continue;
                  }

                  HL7Action aCrit = new HL7Action();
                  aCrit.itemEntityTableIndex = patList[0].tableIndex;
                  aCrit.itemEntityId = patList[0].id;
                  aList2 = ValneVo.SearchList_GetAllMatching(aCrit, aList_incomplete_item, HL7BaseEntity.CompareItemEntityTableIndexAndId());
                }
              }



              if (ValneVo.NotNullOrEmpty(aList2) == false)
              {
                NORMETOLog.printToLog("syncAll - pAList is empty, continuing", Color.Red);
                continue;
              }

              // The patient's aList holds every loaded Action with the same patient or item key,
              // which the ServicePatient step walks next.
              patList[0].aList = aList2;

              ValneVo.InsertIntoSortedList(ref pList, patList[0], HL7BaseEntity.CompareTableIndexAndId());
            }


          }//----get incomplete patients

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

          //get recent ServicePatient links
          if (ValneVo.NotNullOrEmpty(pList))
          {
            // For each patient, the distinct services named by its Actions' rows are collected.
            // For each service-patient pair, one ServicePatient link is then read into spList, and
            // pairs with no link are skipped silently.
            NORMETOLog.printToLog("syncAll - retrieving unique ServicePatients");

            foreach (HL7Patient currP in pList)
            {
              if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
              if (ValneVo.NotNullOrEmpty(currP.aList) == false)
              {
                NORMETOLog.printToLog("syncAll - currP.aList is empty, continuing", Color.DarkRed);
                continue;
              }

              List<HL7Service> criteriaServiceList2 = null;

              foreach (HL7Action currA in currP.aList)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

                if (ValneVo.NotNullOrEmpty(currA.saList) == false)
                {
                  continue;
                }

                foreach (HL7ServiceAction currSA in currA.saList)
                {
                  if (currSA.serviceEntityId == null)
                  {
                    continue;
                  }
                  HL7Service s = new HL7Service(currSA.serviceEntityTableIndex, currSA.serviceEntityId);
                  ValneVo.InsertIntoSortedList(ref criteriaServiceList2, s, HL7BaseEntity.CompareTableIndexAndId());
                }
              }

              if (ValneVo.NotNullOrEmpty(criteriaServiceList2) == false)
              {
                NORMETOLog.printToLog("syncAll - criteriaServiceList2 is empty, continuing", Color.DarkRed);
                continue;
              }
              foreach (HL7Service currS in criteriaServiceList2)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
                List<HL7ServicePatient> recentSP_sorted = null;

                HL7ServicePatient spCrit = new HL7ServicePatient();
                spCrit.serviceEntityTableIndex = currS.tableIndex;
                spCrit.serviceEntityId         = currS.id;
                spCrit.patientEntityTableIndex = currP.tableIndex;
                spCrit.patientEntityId         = currP.id;

                if (NORMETOAdmin.Admin.hl7ServicePatientSelect(RensaFen.getAppInfo().DbLoc, true, true, 1, spCrit, out recentSP_sorted) == false)
                {
                  continue;
                }
                ValneVo.InsertIntoSortedList(ref spList, recentSP_sorted[0], HL7BaseEntity.CompareTableIndexAndId());
              }
            }

          }//-----------end of get recent ServicePatient links

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

          //get Services
          if (mode.Equals(Mode.SyncIncomplete) && (ValneVo.NotNullOrEmpty(recentS_sorted2_service_sorted) || ValneVo.NotNullOrEmpty(recentS_sorted3_nonHub)))
          {
            // SyncIncomplete turns the grouping keys gathered from the batch into full service
            // records. Keys by garteLixId and HIE type, and keys by table index and id, each load
            // at most one service, and missing ones are logged and skipped. The services found get
            // their HIE systems, and on the Local database an HIE-sorted copy is made for new
            // prompt collections.
            NORMETOLog.printToLog("syncAll - retrieving Services");

            if (ValneVo.NotNullOrEmpty(recentS_sorted2_service_sorted))
            {
              foreach (HL7Service criteriaService in recentS_sorted2_service_sorted)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
                List<HL7Service> service_list = null;
                if (NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.getAppInfo().DbLoc, true, null, 1, criteriaService, out service_list) == false)
                {
                  NORMETOLog.printToLog("syncAll - failed to find service for criteriaService, continuing", Color.DarkRed);
                  continue;
                }
                ValneVo.InsertIntoSortedList(ref sList, service_list[0], HL7BaseEntity.CompareTableIndexAndId());
              }
            }
            if (ValneVo.NotNullOrEmpty(recentS_sorted3_nonHub))
            {
              foreach (HL7Service criteriaService in recentS_sorted3_nonHub)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
                List<HL7Service> service_list = null;
                if (NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.getAppInfo().DbLoc, false, null, 1, criteriaService, out service_list) == false)
                {
                  NORMETOLog.printToLog("syncAll - failed to find service for criteriaService, continuing", Color.DarkRed);
                  continue;
                }
                ValneVo.InsertIntoSortedList(ref sList, service_list[0], HL7BaseEntity.CompareTableIndexAndId());
              }
            }

            if (ValneVo.NotNullOrEmpty(sList))
            {
              HL7Service.correctList(sList);
              foreach (HL7Service currS in sList)
              {
                if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
                HIESystem.getSystemForHL7Service(currS, out currS.hieSystem);
              }
              if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local))
              {

                hieSortedActiveList = ValneVo.getNewList(sList);
                ValneVo.Sort(ref hieSortedActiveList, HL7Service.CompareHie());

              }
            }


          }//------------get Services

          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
          // Without services nothing can be sent, so the pass ends. In Upload mode sList came from
          // the service query at the top of the pass.
          if (ValneVo.NotNullOrEmpty(sList) == false)
          {
            NORMETOLog.printToLog("syncAll - sList is empty, stopping", Color.DarkRed);
            return;
          }

          //wrap services for easier data access
          sWrapList = new List<HL7ServiceWrapper>();
          // One wrapper is made per service. Their saList fields are filled by the grouping loop
          // further down.
          NORMETOLog.printToLog("syncAll - wrapping Services");

          foreach (HL7Service currS in sList)
          {
            if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
            HL7ServiceWrapper currSWrap = new HL7ServiceWrapper();
            currSWrap.s = currS;
            sWrapList.Add(currSWrap);
          }

          //initialize Company
          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;

          if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local))
          {
            comp = NORMETOAdmin.Admin.getComp();
          }
          //initialize sending data dependants if appropriate
          AppDataContainer_ValvaRel appDataCont = null;
          
            // Prompt loading below needs the app data container, which only the Local database
            // provides. On the web it stays null.
            if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local))
              appDataCont = NORMETOAdmin.Admin.AppDataCont;
          

          //associate ServiceActions with their specfic service based on criteria
          bool shouldDeleteFromSACollectionLoop = false;
          // Walks the batch from the end so that RemoveAt keeps the unvisited indexes valid. For
          // each row it replaces a service reference with the service's HIE type, and replaces an
          // action reference with the action's type. It also resolves the patient account through
          // the action's patient or item entity. A changed row is written back; rows whose
          // service, action or patient cannot be found are deleted from the database and dropped
          // from the batch.
          for (int saIdx = ValneVo.getCount(saList) - 1; saIdx >= 0; saIdx--)
          {
            if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
            HL7ServiceAction currSA = saList[saIdx];
            bool is_sa_corrected = false;

            // A row that names a service but has no HIE type is converted. Rows that already have
            // an HIE type keep any service reference they carry.
            if(currSA.hieType == null && currSA.serviceEntityId!=null)
            {
              HL7Service sCrit = new HL7Service();
              sCrit.id = currSA.serviceEntityId;
              sCrit.tableIndex = currSA.serviceEntityTableIndex;
              HL7Service s = ValneVo.SearchList_GetFirstMatching(sCrit, sList, HL7BaseEntity.CompareTableIndexAndId());

              if(s!=null)
              {
                // The service reference is cleared once the HIE type is known, so from here on the
                // row is grouped by HIE type.
                currSA.hieType = s.hieSystem.Hie;
                currSA.serviceEntityId = null;
                currSA.serviceEntityTableIndex = null;
                is_sa_corrected = true;
              }
              else
              {
                //This ServiceAction relates to a service not found in the database - it is logged, deleted and dropped
                NORMETOLog.printToLog("syncAll - " + currSA.print() + " - ERROR: can't find matching service", Color.DarkRed);
                // The row is deleted from the database recorded in its own dbLoc, which must be
                // set on every loaded row.
                NORMETOAdmin.Admin.hl7EntityDelete(currSA.dbLoc.Value, currSA);
                ValneVo.RemoveAt(saList, saIdx);
                shouldDeleteFromSACollectionLoop = true;
                continue;
              }
            }
            
            
            // Only rows still missing a patient account or an action type need their Action, and
            // only those with an action reference can get it. Rows with neither pass through
            // unchanged.
            if ((currSA.patientAcctid == null || currSA.ralnedorActionType == null) && currSA.actionEntityId != null)
            {
              HL7Action aCrit = new HL7Action();
              aCrit.id = currSA.actionEntityId;
              aCrit.tableIndex = currSA.actionEntityTableIndex;
              HL7Action a = ValneVo.SearchList_GetFirstMatching(aCrit, aList, HL7BaseEntity.CompareTableIndexAndId());
              if (a != null)
              {
                // The action reference is cleared even if the patient lookup below fails; in that
                // case the row is deleted anyway.
                currSA.ralnedorActionType = a.ralnedorActionType;
                currSA.actionEntityId = null;
                currSA.actionEntityTableIndex = null;
                is_sa_corrected = true;

                //patient
                if (currSA.patientAcctid == null && a.patientEntityId != null)
                {
                  // The patient is looked up in pList, which was filled in memory by this pass or
                  // an earlier one, not in the database.
                  HL7Patient pCrit = new HL7Patient();
                  pCrit.id = a.patientEntityId;
                  pCrit.tableIndex = a.patientEntityTableIndex;
                  HL7Patient p = ValneVo.SearchList_GetFirstMatching(pCrit, pList, HL7BaseEntity.CompareTableIndexAndId());
                  if (p != null)
                  {
                    // The patient's ralnedorItemId is what becomes the row's patientAcctid.
                    currSA.patientAcctid = p.ralnedorItemId;
                    is_sa_corrected = true;
                  }

                }
                // When the Action carries only an item reference, its item key is looked up among
                // the patients too. This matches how the patient step loaded item-based patients.
                if (currSA.patientAcctid == null && a.itemEntityId != null)
                {
                  HL7Patient pCrit = new HL7Patient();
                  pCrit.id = a.itemEntityId;
                  pCrit.tableIndex = a.itemEntityTableIndex;
                  HL7Patient p = ValneVo.SearchList_GetFirstMatching(pCrit, pList, HL7BaseEntity.CompareTableIndexAndId());
                  if (p != null)
                  {
                    currSA.patientAcctid = p.ralnedorItemId;
                    is_sa_corrected = true;
                  }
                }
                // A resolved action with no resolvable patient leaves the row unusable, so it is
                // deleted just like a row whose action is missing.
                if (currSA.patientAcctid == null)
                {
                  NORMETOLog.printToLog("syncAll - " + currSA.print() + " - ERROR: currSA.patientAcctid is null after looking", Color.DarkRed);
                  NORMETOAdmin.Admin.hl7EntityDelete(currSA.dbLoc.Value, currSA);
                  ValneVo.RemoveAt(saList, saIdx);
                  shouldDeleteFromSACollectionLoop = true;
                  continue;
                }
              }
              else
              {
                //This ServiceAction relates to an action not found in the database - it is logged, deleted and dropped
                NORMETOLog.printToLog("syncAll - " + currSA.print() + " - ERROR: can't find matching action", Color.DarkRed);
                NORMETOAdmin.Admin.hl7EntityDelete(currSA.dbLoc.Value, currSA);
                ValneVo.RemoveAt(saList, saIdx);
                shouldDeleteFromSACollectionLoop = true;
                continue;
              }
            }

            // Corrections are written back to DbLoc. Repaired rows then keep their HIE type and
            // account on later passes and skip these lookups.
            if (is_sa_corrected == true)
            {
              NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.getAppInfo().DbLoc, currSA, false);
            }

            // On the Local database, each patient in the batch gets a prompt collection in the
            // bundle if none exists yet. createOutput later finds the collection there by account
            // id.
            if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local) && currSA.patientAcctid != null)
            {
              HL7PromptCollection promptCollCrit                      = new HL7PromptCollection();
              promptCollCrit.acctid                                   = currSA.patientAcctid.Value;

              HL7PromptCollection promptColl = null;
              lock (syncWrap.promptBundle.LockObj)
              {
                promptColl = ValneVo.SearchList_GetFirstMatching(promptCollCrit, syncWrap.promptBundle.promptCollAcctidSortedList, HL7PromptCollection.CompareAcctid());
              }
              if (promptColl == null)
              {//promptColl not found
                // A missing collection is built in Sync mode with the pass's wsTime and HIE-sorted
                // list, plus a PatientWithInfo for the same account.
                HL7PromptCollection promptColl_ranKnown = new HL7PromptCollection(syncWrap.promptBundle, null, null, null, HL7PromptCollection.Mode.Sync, currSA.patientAcctid.Value, syncWrap.wsTime.Value, hieSortedActiveList_lockObj, hieSortedActiveList)
                {
                  patWInfo = new PatientWithInfo(HL7PromptCollection.Mode.Sync, currSA.patientAcctid.Value, true, null, null, null, true, true, hieSortedActiveList_lockObj, hieSortedActiveList)
                };
                lock (syncWrap.promptBundle.LockObj)
                {
                  ValneVo.InsertIntoSortedList(ref syncWrap.promptBundle.promptCollAcctidSortedList, promptColl_ranKnown, HL7PromptCollection.CompareAcctid());
                  // getPrompts runs while the bundle lock is held, so other users of the bundle
                  // wait while this patient's prompts load.
                  promptColl_ranKnown.getPrompts(appDataCont, syncWrap.threadWrap);
                }
              }
            }

          }//------associate ServiceActions with their specfic service based on criteria

          // If every row was deleted as unresolvable, the loop starts a new pass to load the next
          // batch. An empty batch with nothing deleted ends the method.
          if (ValneVo.NotNullOrEmpty(saList) == false)
          {
            if (shouldDeleteFromSACollectionLoop)
            {
              continue;
            }
            NORMETOLog.printToLog("syncAll - saList is empty, stopping");
            return;
          }
          else
          {
            // Two copies of the batch, one sorted by garteLixId and service id and one by
            // garteLixId and HIE type, let each wrapper gather both kinds of rows with sorted
            // searches.
            List<HL7ServiceAction> saList_csp_s_sorted = ValneVo.getNewList(saList);
            ValneVo.Sort(ref saList_csp_s_sorted, HL7BaseEntity.CompareGarteLixIdAndServiceId());
            List<HL7ServiceAction> saList_csp_hie_sorted = ValneVo.getNewList(saList);
            ValneVo.Sort(ref saList_csp_hie_sorted, HL7BaseEntity.CompareGarteLixIdAndHieType());

            // Each wrapper collects rows in two ways, rows naming its service directly and rows
            // with its HIE type, and merges them into one list sorted by table index and id.
            foreach (HL7ServiceWrapper currSWrap in sWrapList)
            {
              if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return;
              try
              {
                saCrit = new HL7ServiceAction();
                // On the web database rows are also matched on garteLixId; on the office database
                // the criterion leaves it null.
                saCrit.garteLixId = (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Web))?currSWrap.s.garteLixId:null;
                saCrit.serviceEntityTableIndex = currSWrap.s.tableIndex;
                saCrit.serviceEntityId = currSWrap.s.id;

                ValneVo.InsertListIntoSortedList(ref currSWrap.saList, ValneVo.SearchList_GetAllMatching(saCrit, saList_csp_s_sorted, HL7BaseEntity.CompareGarteLixIdAndServiceId()), HL7BaseEntity.CompareTableIndexAndId(), false);


                saCrit = new HL7ServiceAction();
                saCrit.garteLixId = (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Web))?currSWrap.s.garteLixId:null;
                saCrit.hieType = currSWrap.s.hieSystem.Hie;

                ValneVo.InsertListIntoSortedList(ref currSWrap.saList, ValneVo.SearchList_GetAllMatching(saCrit, saList_csp_hie_sorted, HL7BaseEntity.CompareGarteLixIdAndHieType()), HL7BaseEntity.CompareTableIndexAndId(), false);

                // A wrapper with no rows is skipped only when it would send for itself: a
                // Local-mode service on the Local database, or a Hub-mode service on the web.
                // Other services still reach syncService with an empty list.
                if (ValneVo.NotNullOrEmpty(currSWrap.saList) == false && ((RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local) && currSWrap.s.modeType.Equals(HL7BaseEntity.HIETransmissionMode.Local)) || (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Web) && currSWrap.s.modeType.Equals(HL7BaseEntity.HIETransmissionMode.Hub))))
                {
                  NORMETOLog.printToLog("syncService - saList is empty");
                  continue;
                }

                NORMETOLog.printToLog("syncAll - starting sync of Service: " + currSWrap.s.name);
                // An exception from one service is logged and the loop moves on to the next. The
                // exception is an InvalidOperationException whose message mentions Connection in a
                // non-interactive run: it is rethrown, and the outer handler rethrows it again, so
                // it leaves sync2.
                syncService(mode, currSWrap);
                NORMETOLog.printToLog("syncAll - sync done for Service: " + currSWrap.s.name, Color.Green);
              }
              catch (System.InvalidOperationException e)
              {
                StringBuilder sb = new StringBuilder("syncAll:InvalidOperationException1");
                if (string.IsNullOrEmpty(e.Message) == false) sb.Append(":" + e.Message);
                NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
                if (syncWrap.userInteractive == false)
                {
                  if (e.Message.Contains("Connection") == true) throw e;
                }
              }
              catch (System.Exception e)
              {
                StringBuilder sb = new StringBuilder("syncAll:Exception1");
                if (string.IsNullOrEmpty(e.Message) == false) sb.Append(":" + e.Message);
                NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
              }

            }//foreach (Sync Service...)
          }

        } while (doService);

        NORMETOLog.printToLog("syncAll - all Services synced", Color.DarkGreen);

      }
      catch (System.InvalidOperationException e)
      {
        // The outer handlers mirror the per-service ones. In non-interactive runs a
        // Connection-related InvalidOperationException leaves sync2; any other exception is logged
        // and the method ends normally.
        StringBuilder sb = new StringBuilder("syncAll:InvalidOperationException2");
        if (string.IsNullOrEmpty(e.Message) == false) sb.Append(":" + e.Message);
        NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == false)
        {
          if (e.Message.Contains("Connection") == true) throw e;
        }
      }
      catch (System.Exception e)
      {
        StringBuilder sb = new StringBuilder("syncAll:Exception2");
        if (string.IsNullOrEmpty(e.Message) == false) sb.Append(":" + e.Message);
        NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
      }

      NORMETOLog.printToLog("syncAll (end)");
    }
    /// <summary>
    /// Builds the wrapper that carries one row to message creation: the service, the single row,
    /// the countdown shared by the service's wrappers, and any HIE-specific argument. When the
    /// row's Action is found in aList, the Action's item entity key must match a patient in pList,
    /// or null is returned. A row whose Action is not in aList still gets a wrapper.
    /// </summary>
    private HL7ServiceActionWrapper getServiceActionWrapper(HL7ServiceWrapper sWrap, HL7ServiceAction sa, CountDown_ThreadSafe countDown){
      HL7ServiceActionWrapper saWrap = null;

      HL7ServiceActionWrapper _saWrap = new HL7ServiceActionWrapper();
      _saWrap.s = sWrap.s;
      

      HL7Action aCrit = new HL7Action();
      aCrit.tableIndex = sa.actionEntityTableIndex;
      aCrit.id = sa.actionEntityId;
      int? currAIdx = null;
      // The Action comes from aList in memory, so it must have been loaded by sync2 in this or an
      // earlier pass. Rows arriving through sync_single depend on whatever the fields already
      // hold.
      HL7Action _a = ValneVo.SearchList_GetFirstMatching(aCrit, aList, HL7BaseEntity.CompareTableIndexAndId(), false, out currAIdx);

      HL7Patient _p = null;
      if (_a != null)
      {
        HL7Patient pCrit = new HL7Patient();
        pCrit.tableIndex = _a.itemEntityTableIndex;
        pCrit.id = _a.itemEntityId;
        int? currPIdx = null;
        _p = ValneVo.SearchList_GetFirstMatching(pCrit, pList, HL7BaseEntity.CompareTableIndexAndId(), false, out currPIdx);

        if (_p == null)
        {
          NORMETOLog.printToLog("getSAWrap - " + sWrap.s.name + " - Couldn't find matching Patient", Color.DarkRed);
          return null;
        }
      }

      if (_p != null)
      {
        List<HL7ServicePatient> spList_csp_p_sorted = null;
        if (ValneVo.NotNullOrEmpty(spList)) spList_csp_p_sorted = new List<HL7ServicePatient>(spList);
        ValneVo.Sort(ref spList_csp_p_sorted, HL7BaseEntity.ComparePatientEntityTableIndexAndId());

        HL7ServicePatient spCrit = new HL7ServicePatient();
        spCrit.patientEntityTableIndex = _p.tableIndex;
        spCrit.patientEntityId = _p.id;
        int? currSPIdx = null;
        HL7ServicePatient sp = ValneVo.SearchList_GetFirstMatching(spCrit, spList_csp_p_sorted, HL7BaseEntity.ComparePatientEntityTableIndexAndId(), false, out currSPIdx);
      }

      // The wrapper holds only this row, so every wrapper in syncService2 maps to exactly one
      // ServiceAction.
      _saWrap.saList = new List<HL7ServiceAction>() { sa };

      saWrap = _saWrap;
      saWrap.argument = getHl7ServiceActionWrapper_Argument(sWrap);
      saWrap.countDown = countDown;

      return saWrap;
    }
    //wraps service type specific data - currently only for FHIR servie
    private object getHl7ServiceActionWrapper_Argument(HL7ServiceWrapper sWrap){
      
      // Only FHIR_Server services get an argument object, a fresh
      // HL7ServiceActionWrapper_Argument_Fhir for each wrapper. All other services, and services
      // with no HIE system, get null.
      if (sWrap.s.hieSystem != null && sWrap.s.hieSystem.Hie != null)
      {
        if (sWrap.s.hieSystem.Hie.Value.Equals(HIESystem.HIE.FHIR_Server)) return new HL7ServiceActionWrapper_Argument_Fhir();
      }
      
      return null;
    }

    /// <summary>
    /// Chooses the path for one service by mode and database location. SyncIncomplete sends the
    /// rows itself through syncService2 on the Local database, or on the web for Hub-mode services.
    /// Upload copies rows to the web through syncServiceFromOfficeToWs only for Hub-mode services
    /// on the Local database. Together these paths let Hub-mode rows be prepared on the Local
    /// database, copied up by Upload and sent from the web database. Every other combination
    /// returns false and does nothing.
    /// </summary>
    private bool syncService(Mode mode, HL7ServiceWrapper sWrap)
    {
      StringBuilder errSB = null;
      NORMETOLog.printToLog("syncService (start)");
      bool retVal = false;
      try
      {
        //criteria
        sWrapList = new List<HL7ServiceWrapper>();
        if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return false;

        bool send_to_self = false;
        if (mode.Equals(Mode.SyncIncomplete))
        {
          if ((sWrap.s.modeType.Value.Equals(HL7BaseEntity.HIETransmissionMode.Hub) && RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Web)) || RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local)) send_to_self = true;
          else send_to_self = false;
        }

        if (send_to_self)
        {
          retVal = syncService2(sWrap);
        }
        else
        {
          //not sent to self
          if (mode.Equals(Mode.Upload) && sWrap.s.modeType.Value.Equals(HL7BaseEntity.HIETransmissionMode.Hub) && RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local)) retVal = syncServiceFromOfficeToWs(sWrap);
        }

      }
      catch (System.InvalidOperationException e)
      {
        retVal = false;

        errSB = new StringBuilder("syncService:InvalidOperationException");
        if (string.IsNullOrEmpty(e.Message) == false) errSB.Append(":" + e.Message);
        NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == true)
        {
          NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
        }

        // Non-interactive runs rethrow InvalidOperationExceptions that mention Connection, so
        // connection failures stop the whole run instead of being logged per service.
        if (syncWrap.userInteractive == false)
        {
          if (e.Message.Contains("Connection") == true) throw e;
        }
      }
      catch (System.Exception e)
      {
        retVal = false;

        errSB = new StringBuilder("syncService:Exception");
        if (string.IsNullOrEmpty(e.Message) == false) errSB.Append(":" + e.Message);
        NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == true)
        {
          NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
        }
      }
      NORMETOLog.printToLog("syncService (end)");
      return retVal;
    }


    /// <summary>
    /// Builds and sends messages for one service's rows, then writes each outcome back. It rejects
    /// an empty row list, a service without an HIE system, and a service whose TestingMode
    /// disagrees with the application's HIE mode. Each row gets a wrapper. On the Local database
    /// createOutput builds its messages, and when the service sends for itself and its HIE system
    /// sends output, sendOutput starts a submit task. After every wrapper is done, each row's
    /// submission is inserted and the row is updated or inserted.
    /// </summary>
    private bool syncService2(HL7ServiceWrapper sWrap)
    {
      StringBuilder errSB = null;
      NORMETOLog.printToLog("syncService2 (start)");
      bool retVal = true;
      try
      {
        if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return false;

        if (ValneVo.NotNullOrEmpty(sWrap.saList) == false)
        {
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("sWrap.saList is null or empty, hl7_service (").Append(sWrap.s.print()).Append(")");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }

       HL7Service s = sWrap.s;
        HIESystem hieSystem                                 = null;
        // The HIE system is resolved again from the service, even though sync2 already attached
        // one. Failure to resolve it ends the service.
        if (HIESystem.getSystemForHL7Service(s, out hieSystem) == false)
        {
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed to get HIESystem for hl7_service (").Append(s.print()).Append(")");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }


        bool isTestMode           = false;
        // TestingMode is read from the Settings element of the service XML. A missing element or
        // flag counts as not testing.
        string xml_settings       = CNIcomponent.getStrFromXML(s.xml, "Settings");
        if (string.IsNullOrEmpty(xml_settings) == false) isTestMode = CNIcomponent.getBoolFromXML(xml_settings, "TestingMode");
        // Test services run only under the Testing HIE mode, and live services only under
        // Production. For example, TestingMode true while the app is in Production returns false,
        // and so does a missing Settings element while the app is in Testing.
        if ((isTestMode == true && RensaFen.getAppInfo().HieModeProp.Equals(RensaFen.HieMode.Production)) || (isTestMode == false && RensaFen.getAppInfo().HieModeProp.Equals(RensaFen.HieMode.Testing)))
        {
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("hl7_service is in different mode (").Append(s.print()).Append(")");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }



        List<HL7ServiceActionWrapper> saWrapList = new List<HL7ServiceActionWrapper>();
        // countDown2 starts at zero and gains one per wrapper. It is signalled as each wrapper's
        // work ends or is skipped, and sendOutput hands the wrapper, with this countdown attached,
        // to a submit task.
        CountDown_ThreadSafe countDown2 = new CountDown_ThreadSafe(0);
        foreach (HL7ServiceAction currSA in sWrap.saList)
        {
          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return false;
          HL7ServiceActionWrapper saWrap = getServiceActionWrapper(sWrap, currSA, countDown2);
          // A null wrapper, meaning no matching patient was found, ends the service in interactive
          // runs. Otherwise the row is silently passed over and receives no update.
          if (saWrap == null)
          {
            if (syncWrap.userInteractive == true)
            {
              errSB = new StringBuilder();
              errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("saWrap is null, hl7_service (").Append(s.print()).Append(")");
              NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
              NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
              return false;
            }
          }
          else
          {
            countDown2.Add();
            saWrapList.Add(saWrap);

            // createOutput_okay_once only records that createOutput ran, which happens on the
            // Local database, and retVal holds its result. On the web no message is built here.
            bool createOutput_okay_once = false;
            if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local))
            {
              retVal = createOutput(saWrap);
              createOutput_okay_once = true;
              countDown2.Signal();
            }
            // Output is sent from here only when this database sends for the service: a Local-mode
            // service on the Local database, or a Hub-mode service on the web. Other rows are only
            // prepared, and the countdown is signalled for them at once.
            if ((RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local) && s.modeType.Value.Equals(HL7BaseEntity.HIETransmissionMode.Local))
              || (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Web) && s.modeType.Value.Equals(HL7BaseEntity.HIETransmissionMode.Hub)) )
            {
              // A service whose HIE system does not send output has its messages created but not
              // submitted, and its wrapper is signalled straight away.
              if (sWrap.s.hieSystem.ShouldSendOutput == true)
              {
                // If message creation failed, nothing is sent for this row: interactive runs stop
                // the whole service, and others move on to the next row. The countdown was already
                // signalled after createOutput, so this row's single Add is matched.
                if (createOutput_okay_once == true && retVal == false)
                {//no error if last callback failed
                  if (syncWrap.userInteractive == true) return false;
                  else continue;
                }
                sendOutput(saWrap);
              }
              else
              {
                countDown2.Signal();
              }
            }
            else
            {
              countDown2.Signal();
            }
            // In interactive runs any failed createOutput stops the service here, even when the
            // send step was not reached.
            if (retVal == false && syncWrap.userInteractive == true) return false;
          }
        }












        // Blocks until every wrapper has been signalled. sendOutput signals on its own early-exit
        // and error paths; otherwise the wrapper goes to the submit task with the countdown
        // attached.
        countDown2.Wait();
        BasicUtilities.Dispose(countDown2);

        NORMETOLog.printToLog("syncService2 - all ServiceActionsWrappers have run", Color.DarkGreen);


        // Write-back runs only after every wrapper has been signalled. It reads the flags that
        // createOutput and the send step left on each row.
        if (ValneVo.NotNullOrEmpty(saWrapList))
        {
          NORMETOLog.printToLog("syncService2 - updating ServiceActions");
          int saWarn_counter = 0;
          int iError_counter = 0;
          int sNoSubError_counter = 0;
          int iIncomplete_counter = 0;
          foreach (HL7ServiceActionWrapper currSAWrap in saWrapList)
          {
            if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return false;
            if (ValneVo.NotNullOrEmpty(currSAWrap.saList) == false) continue;
            foreach (HL7ServiceAction currSA in currSAWrap.saList)
            {
              if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return false;
              // Rows not flagged for writing, and rows whose message generation failed before they
              // had an id, count as warnings. An interactive run reports the first one and stops;
              // a background run just counts it.
              if (currSA.shouldInsertOrUpdate == false || (currSA.failedMessageGeneration == true && currSA.id == null))
              {
                saWarn_counter++;
                if (syncWrap.userInteractive == true)
                {
                  errSB = new StringBuilder();
                  errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to generate message for hl7_service_action (").Append(currSA.print()).Append(")");
                  NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
                  NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
                  return false;
                }
              }
              else
              {

                // A submission built during message creation is inserted before the row itself is
                // saved. An insert failure is always added to the error tracker and skips the
                // row's update.
                if (currSA.submission != null)
                {
                  if (currSA.submission.sqlInsert<hl7_submission>(true) == true)
                  {//okay
                    NORMETOLog.printToLog("syncService2 - inserted hl7_submission for ServiceAction" + currSA.print() + " after completion", Color.DarkGreen);
                  }
                  else
                  {
                    sNoSubError_counter++;
                    errSB = new StringBuilder();
                    errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert hl7_submission for hl7_service_action (").Append(currSA.print()).Append(")");
                    NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
                    if (syncWrap.userInteractive == true) return false;
                    else continue;
                  }
                }

                //update
                if (currSA.id == null)
                {
                  // A row created during message generation may lack an id. An existing row with
                  // the same garteLixId, patient, HIE type and provider is looked for, and when
                  // found, its id and table index turn the write below into an update.
                  HL7ServiceAction saCrit = new HL7ServiceAction();
                  saCrit.garteLixId = currSA.garteLixId;
                  saCrit.patientAcctid = currSA.patientAcctid;
                  saCrit.hieType = currSA.hieType;
                  saCrit.providerEmpid = currSA.providerEmpid;
                  List<HL7ServiceAction> saList2 = null;
                  if (NORMETOAdmin.Admin.hl7ServiceActionSelect(RensaFen.getAppInfo().DbLoc, true, true, 1, saCrit, false, out saList2) == true)
                  {
                    currSA.id = saList2[0].id;
                    currSA.tableIndex = saList2[0].tableIndex;
                  }
                }

                SqlQueryConditionCollection usc   = new SqlQueryConditionCollection();
                SqlQueryConditionCollection isc   = new SqlQueryConditionCollection();
                // On the Local database the set-med-rec-complete flag is cleared and its column
                // listed explicitly for both insert and update. This reverses the true value that
                // syncPatientOrItem may have stored.
                if (RensaFen.getAppInfo().DbLoc.Equals(RensaFen.DatabaseLocation.Local))
                {
                  currSA.setMedRecComplete = false;
                  usc.setColumn(new SqlQueryCondition(new SqlColumnValue(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.SetMedRecComplete), 22, SqlColumn.DataType.Bool, false)));
                  isc.setColumn(new SqlQueryCondition(new SqlColumnValue(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.SetMedRecComplete), 22, SqlColumn.DataType.Bool, false)));
                }

                bool saWasCorrectlyChanged = false;
                if (currSA.id != null)
                {//do update

                  SqlQueryConditionCollection usuc = null;
                  saWasCorrectlyChanged = NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.getAppInfo().DbLoc, currSA, ref isc, ref usuc, ref usc, true);
                  if (saWasCorrectlyChanged == false)
                  {
                    errSB = new StringBuilder();
                    errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to update hl7_service_action in database post completion (").Append(currSA.print()).Append(")");
                    NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
                    if (syncWrap.userInteractive == true)
                    {
                      NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
                      return false;
                    }
                  }
                }
                else
                {//do insert
                  saWasCorrectlyChanged = NORMETOAdmin.Admin.hl7EntityInsert(RensaFen.getAppInfo().DbLoc, currSA, ref usc, true);
                  if (saWasCorrectlyChanged == false)
                  {
                    errSB = new StringBuilder();
                    errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to insert hl7_service_action into database post completion (").Append(currSA.print()).Append(")");
                    NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
                    if (syncWrap.userInteractive == true)
                    {
                      NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
                      return false;
                    }
                  }
                }


                // saWasCorrectlyChanged separates failed writes from successful ones for the
                // summary logged after the loop. In background runs a failed write does not stop
                // the remaining rows.
                if (saWasCorrectlyChanged==false)
                {
                  iError_counter++;
                }
                else iIncomplete_counter++;
              }

            }//foreach (currSA...)
          }//foreach (currSAWrap...)

          // The counters are logged once per service, and a zero success count is logged in red.
          if (saWarn_counter > 0) NORMETOLog.printToLog("syncService2 - ServiceAction error count: " + saWarn_counter, Color.DarkRed);
          if (sNoSubError_counter > 0) NORMETOLog.printToLog("syncService2 - ServiceAction->Submission insert failure count: " + sNoSubError_counter, Color.DarkRed);
          if (iError_counter > 0) NORMETOLog.printToLog("syncService2 - ServiceAction update failure count: " + iError_counter, Color.DarkRed);
          NORMETOLog.printToLog("syncService2 - ServiceAction update and Submission insert success count: " + iIncomplete_counter, iIncomplete_counter > 0 ? Color.DarkGreen : Color.DarkRed);
        }//------if (ValneVo.NotNullOrEmpty(saWrapList)...)------

      }
      catch (System.InvalidOperationException e)
      {
        retVal = false;
        StringBuilder sb = new StringBuilder("syncService2:InvalidOperationException");
        if (string.IsNullOrEmpty(e.Message) == false) sb.Append(":" + e.Message);
        NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == true) NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, sb.ToString(), true);
        if (syncWrap.userInteractive == false)
        {
          if (e.Message.Contains("Connection") == true) throw e;
        }
      }
      catch (System.Exception e)
      {
        retVal = false;
        StringBuilder sb = new StringBuilder("syncService2:Exception");
        if (string.IsNullOrEmpty(e.Message) == false) sb.Append(":" + e.Message);
        NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == true) NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, sb.ToString(), true);
      }
      NORMETOLog.printToLog("syncService2 (end)");
      return retVal;
    }


    /// <summary>
    /// Copies one Hub-mode service and its rows from the office database to the web database under
    /// this office's garteLixId. The service is written first. Each row is then copied with
    /// complete false and only its Msg XML, written to the web by update-or-insert, and the local
    /// row is marked uploadComplete. In background runs a row that fails either write is skipped
    /// and the rest continue; interactive runs stop at the first failure.
    /// </summary>
    private bool syncServiceFromOfficeToWs(HL7ServiceWrapper sWrap)
    {
      NORMETOLog.printToLog("syncServiceFromOfficeToWs (start)");

      if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return false;
      // Both values are filled in lazily, so this method also works when sync2 did not set them,
      // as on the sync_single path.
      if (syncWrap.garteLixId == null)
      {
        syncWrap.garteLixId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false,false).gartelixid;
      }
      if (syncWrap.wsTime == null)
      {
        syncWrap.wsTime = NORMETOClock.getNow();
      }

      NORMETOLog.printToLog("Sync Service to Ws (start)");

      HL7Service oldS = sWrap.s;


      HL7Service sCrit2 = new HL7Service();
      sCrit2.garteLixId   = syncWrap.garteLixId.Value;
      sCrit2.hieType = oldS.hieType;

      HL7Service newS         = null;
        // The web copy always has table index 0, this office's garteLixId, and the sync time as
        // both its created and last-modified date. The remaining fields come from the office
        // service.
        newS                    = new HL7Service();
        newS.tableIndex         = 0;
        newS.garteLixId        = syncWrap.garteLixId.Value;
        newS.hieType            = oldS.hieType;
        newS.modeType           = oldS.modeType;
        newS.name               = oldS.name;
        newS.Active             = oldS.Active;
        newS.createdDate        = syncWrap.wsTime.Value;
        newS.creatingComputerName = oldS.creatingComputerName;
        newS.creatingRalnedorEmpid   = oldS.creatingRalnedorEmpid;
        newS.lastModifiedDate   = syncWrap.wsTime.Value;
        newS.lastModifiedComputerName = oldS.lastModifiedComputerName;
        newS.lastModifiedRalnedorEmpid = oldS.lastModifiedRalnedorEmpid;
        newS.Xml = oldS.Xml;

      SqlQueryConditionCollection usc = null;
      SqlQueryConditionCollection csc = new SqlQueryConditionCollection();
      SqlQueryConditionCollection isc = null;

      csc.disableAutoColumn = true;
      csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.GarteLixId   ), newS.garteLixId.Value , 3 , SqlColumn.DataType.Int32 , SqlQueryCondition.ConjunctionOperator.And));
      csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType       ), (int)newS.hieType.Value , 21, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
      csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.EntityType    ), (int)newS.entityType.Value , 14, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));

      // The update targets the web row with the lowest id for this garteLixId, HIE type and entity
      // type; only when that update returns false is a new row inserted, so repeated uploads keep
      // one service row.
      csc.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>() { new SqlColumn("id", SqlColumn.DataType.Int64) }, "asc", 0));
      csc.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.Limit, null, 1, 1));


      if (NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Web, newS, ref usc, ref csc, ref isc, true) == false)
      {
        if (NORMETOAdmin.Admin.hl7EntityInsert(RensaFen.DatabaseLocation.Web, newS, false) == false)
        {
          NORMETOLog.printToLog("syncSFromOfficeToWs - " + sWrap.s.name + " - Failed to insert Service", Color.DarkRed);
          return false;
        }
      }
      NORMETOLog.printToLog("Sync Service to Ws (stop)");



      //iterate through each SA
      if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return false;
      NORMETOLog.printToLog("Sync ServiceActions to Ws (start)");
      if (ValneVo.NotNullOrEmpty(sWrap.saList))
      {
        // Rows are copied one at a time in list order. A local row is marked only after its web
        // copy is written, so a cancellation or failure part way through leaves the later rows
        // unmarked for the next Upload pass.
        for (int i = 0; i < sWrap.saList.Count; i++)
        {
          if (ThreadWrapper.cancelled(syncWrap.threadWrap)) return false;
          HL7ServiceAction currSA       = sWrap.saList[i];

          HL7ServiceAction saNew                = new HL7ServiceAction();
          
          // Each web row is rebuilt field by field, starting as incomplete with table index 0. Its
          // XML keeps only the Msg element, rewrapped with makexml, so other local XML content is
          // not uploaded.
          saNew.tableIndex                      = 0;
          saNew.garteLixId                     = syncWrap.garteLixId;
          saNew.patientAcctid                   = currSA.patientAcctid;;
          saNew.providerEmpid                   = currSA.providerEmpid;;
          saNew.hieType                         = currSA.hieType;
          saNew.ralnedorActionType                   = currSA.ralnedorActionType;
          saNew.ralnedorItemType                     = currSA.ralnedorItemType;
          saNew.ralnedorItemId                       = currSA.ralnedorItemId;
          saNew.ralnedorItemTableIndex               = currSA.ralnedorItemTableIndex;
          saNew.createdDate                     = syncWrap.wsTime.Value;
          saNew.creatingComputerName            = currSA.creatingComputerName;
          saNew.creatingRalnedorEmpid                = currSA.creatingRalnedorEmpid;
          saNew.lastModifiedDate                = syncWrap.wsTime.Value;
          saNew.lastModifiedComputerName        = currSA.lastModifiedComputerName;
          saNew.lastModifiedRalnedorEmpid            = currSA.lastModifiedRalnedorEmpid;
          saNew.complete                        = false;
          saNew.dataTypeVersionNumber           = currSA.dataTypeVersionNumber;
          saNew.dataInvalid                     = currSA.dataInvalid;
          string msg_xml                        = CNIcomponent.getStrFromXML(currSA.xml, "Msg");
          saNew.xml                             = CNIcomponent.makexml(msg_xml, "Msg");
          saNew.data1Str                        = currSA.data1Str;
          saNew.data2Str                        = currSA.data2Str;
          


          usc = null;
          csc = new SqlQueryConditionCollection();

          csc.disableAutoColumn = true;
          // The web row to update is matched on garteLixId, HIE type, entity type and patient
          // account.
          csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.GarteLixId), saNew.garteLixId.Value, 3, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.HieType), (int)saNew.hieType.Value, 21, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.EntityType), (int)saNew.entityType.Value, 14, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.PatientAcctid), saNew.patientAcctid, 4, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          // A row with no provider matches only web rows with no provider. A row with a provider
          // matches web rows whose provider is null or equal, because the two Or conditions share
          // one group.
          if (saNew.providerEmpid == null)
            csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ProviderEmpid), null, 5, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.And));
          else
          {
            csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ProviderEmpid), null, 5, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.Or)
              , SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, 0 });
            csc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.ProviderEmpid), saNew.providerEmpid.Value, 5, SqlColumn.DataType.Int32, SqlQueryCondition.ConjunctionOperator.Or)
              , SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, 1 });
          }
          
          // Ordering by ascending id with a limit of one makes the update touch only the oldest
          // matching web row, as for the service above.
          csc.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>() { new SqlColumn("id", SqlColumn.DataType.Int64) }, "asc", 0));
          csc.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.Limit, null, 1, 1));


          // An update that matches nothing returns false and an insert follows, so repeated
          // uploads reuse an existing web row whenever one matches.
          if (NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Web, saNew, ref usc, ref csc, ref isc, true) == false)
          {
            if (NORMETOAdmin.Admin.hl7EntityInsert(RensaFen.DatabaseLocation.Web, saNew, true) == false)
            {
              NORMETOLog.printToLog("syncSFromOfficeToWs - " + sWrap.s.name + " - Failed to insert ServiceAction", Color.DarkRed);
              if (syncWrap.userInteractive == true) return false;
              else continue;
            }
          }


          // The local row is flagged only after the web write succeeds. usc turns off automatic
          // columns and lists just UploadComplete, and the flag keeps the row out of the next
          // Upload query, which selects rows with uploadComplete false.
          currSA.uploadComplete = true;

          usc = new SqlQueryConditionCollection();
          usc.disableAutoColumn = true;
          usc.setColumn(new SqlQueryCondition(MeldeVo.GetEnumDescription(HL7BaseEntity.SqlTableFields.UploadComplete), true, 20, SqlColumn.DataType.Bool, SqlQueryCondition.ConjunctionOperator.And));
          csc = null;
          if (NORMETOAdmin.Admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, currSA, ref usc, ref csc, ref isc, false) == false)
          {
            NORMETOLog.printToLog("syncSFromOfficeToWs - " + sWrap.s.name + " - Failed to update ServiceAction with Ws ServiceAction", Color.DarkRed);
            if (syncWrap.userInteractive == true) return false;
            else continue;
          }


          
        }
      }
      NORMETOLog.printToLog("Sync ServiceActions to Ws (end)");


      NORMETOLog.printToLog("syncServiceFromOfficeToWs (end)");
      return true;
    }

    //---------
    public bool createOutput(HL7ServiceActionWrapper saWrap)
    {
      // Builds the messages for one wrapper without sending them. It checks the wrapper, finds the
      // patient's prompt collection by account id, resolves the HIE system, checks the patient
      // against the service's required prompts, and calls createMessages with the company record.
      // Rows are then flagged for syncService2 to write. Every failure is logged, reported in
      // interactive runs, and returns false.
      StringBuilder errSB = null;

      // The first row's id and account are logged before validation, so even a wrapper that fails
      // the checks leaves a trace in the log.
      if (saWrap != null && ValneVo.NotNullOrEmpty(saWrap.saList))
      {
        HL7ServiceAction tempSA = saWrap.saList[0];
        NORMETOLog.printToLog("HL7ServiceSync.prepareServiceAction(...): saWrap.saList[0].id: " + ((tempSA.id != null) ? tempSA.id.Value.ToString() : "null"));
        NORMETOLog.printToLog("HL7ServiceSync.prepareServiceAction(...): saWrap.saList[0].patientAcctid: " + ((tempSA.patientAcctid != null) ? tempSA.patientAcctid.Value.ToString() : "null"));
      }

      try
      {
        bool errorStrUpdated = false;

        //---------------
        //check integrity of args
        if(saWrap.s == null){
          errorStrUpdated = true;

          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("saWrap.s is null");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }
        if (ValneVo.NotNullOrEmpty(saWrap.saList) == false)
        {
          errorStrUpdated = true;

          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("saWrap.saList is null or empty");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }
        if (errorStrUpdated) return false;







        // The collection must already be in the bundle, placed there by syncPatientOrItem or by
        // sync2's prompt step.
        if (saWrap.promptColl == null)
        {
          //finds the patient's promptColl in the sorted collection
          HL7ServiceAction tempSA = saWrap.saList[0];
          HL7PromptCollection promptCollCrit             = new HL7PromptCollection();
          promptCollCrit.acctid                          = tempSA.patientAcctid.Value;
          lock (syncWrap.promptBundle.LockObj)
          {
            // The search runs under the bundle lock, because the sorted list is shared with sync2
            // and syncPatientOrItem.
            saWrap.promptColl = ValneVo.SearchList_GetFirstMatching(promptCollCrit, syncWrap.promptBundle.promptCollAcctidSortedList, HL7PromptCollection.CompareAcctid());
          }
          if (saWrap.promptColl == null)
          {
            errSB = new StringBuilder();
            errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to find matching promptColl for patient, hl7_service_action (").Append(tempSA.print()).Append(")");
            NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
            if (syncWrap.userInteractive == true)
            {
              NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
            }
            return false;
          }
        }





        // Hub-mode rows are flagged complete and writable before message creation. In background
        // runs syncService2 therefore still saves them as complete even when a later step here
        // returns false.
        if ((saWrap.s.modeType != null) && (saWrap.s.modeType.Value.Equals(HL7BaseEntity.HIETransmissionMode.Hub)))
        {
          if (ValneVo.NotNullOrEmpty(saWrap.saList))
          {
            foreach (HL7ServiceAction currSA in saWrap.saList)
            {
              currSA.shouldInsertOrUpdate = true;
              currSA.complete = true;
            }
          }

        }

        // The service's cached HIE system is used if present, and is otherwise resolved again. A
        // service that still has none cannot produce messages.
        HIESystem hieSystem = saWrap.s.hieSystem;
        if (hieSystem == null) HIESystem.getSystemForHL7Service(saWrap.s, out hieSystem);
        if(hieSystem==null)
        {
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to get HIESystem for hl7_service (").Append(saWrap.s.print()).Append(")");
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }


        
          try
          {
            // A patient who fails the required prompts is not retried. Rows that already have an
            // id are marked complete and writable, with uploadComplete cleared to null, so once
            // saved they leave the incomplete queue without being uploaded.
            if (saWrap.promptColl.checkPrompts(saWrap.promptColl.patWInfo, saWrap.s, syncWrap.threadWrap) == false)
            {
              if (ValneVo.NotNullOrEmpty(saWrap.saList))
              {
                foreach (var tempSA in saWrap.saList)
                {
                  if (tempSA.id == null) continue;
                  tempSA.shouldInsertOrUpdate = true;
                  tempSA.complete = true;
                  tempSA.uploadComplete = null;
                }
              }

              errSB = new StringBuilder();
              errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Patient associated with hl7_service_action didn't pass required HIESystem prompts (").Append(saWrap.saList[0].print()).Append(")");
              NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
              if (syncWrap.userInteractive == true)
              {
                NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
              }
              return false;
            }
          }
          catch (System.InvalidOperationException e)
          {
            // In background runs a Connection-related InvalidOperationException escapes
            // createOutput and then syncService2's own handler. Any other exception from the
            // prompt check ends this wrapper with false.
            if (syncWrap.userInteractive == false)
            {
              if (e.Message.Contains("Connection") == true) throw e;
            }
            errSB = new StringBuilder();
            errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(NORMETO_System_Exception.printMessage(e, false));
            NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
            if (syncWrap.userInteractive == true)
            {
              NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
            }
            return false;
          }
          catch (System.Exception e)
          {
            errSB = new StringBuilder();
            errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(NORMETO_System_Exception.printMessage(e, false));
            NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
            if (syncWrap.userInteractive == true)
            {
              NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
            }
            return false;
          }
        


        try
        {
          // createMessages receives the wrapper and the company record. comp is loaded only on the
          // Local database, so on the web it is null.
          if (hieSystem.createMessages(saWrap, comp) == false)
          {
            errSB = new StringBuilder();
            errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Failed to create messages, hl7_service_action (").Append(saWrap.saList[0].print()).Append(")");
            NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
            if (syncWrap.userInteractive == true)
            {
              NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
            }
            return false;
          }
        }
        catch (System.InvalidOperationException e)
        {
          if (syncWrap.userInteractive == false)
          {
            if (e.Message.Contains("Connection") == true) throw e;
          }
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(NORMETO_System_Exception.printMessage(e, false));
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }
        catch (System.Exception e)
        {
          errSB = new StringBuilder();
          errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(NORMETO_System_Exception.printMessage(e, false));
          NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
          if (syncWrap.userInteractive == true)
          {
            NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
          }
          return false;
        }






        // After the messages exist, rows are flagged for writing and marked complete when the
        // service sends its own output (Local mode with ShouldSendOutput) or is in Hub mode. Rows
        // without an id whose generation failed are left alone. uploadComplete becomes false only
        // when generation succeeded and there is output to send, which queues the row for the
        // Upload pass's query.
        if ((saWrap.s.modeType != null) && ((saWrap.s.modeType.Value.Equals(HL7BaseEntity.HIETransmissionMode.Local) && saWrap.s.hieSystem.ShouldSendOutput == true) || saWrap.s.modeType.Value.Equals(HL7BaseEntity.HIETransmissionMode.Hub)))
        {
          if (ValneVo.NotNullOrEmpty(saWrap.saList))
          {
            foreach (HL7ServiceAction currSA in saWrap.saList)
            {
              if (currSA.id == null && currSA.failedMessageGeneration == true) continue;
              currSA.setMedRecComplete = false;
              currSA.shouldInsertOrUpdate = true;
              currSA.complete = true;
              if (currSA.failedMessageGeneration == false && saWrap.s.hieSystem.ShouldSendOutput == true) currSA.uploadComplete = false;
            }
          }
        }
      }
      
      catch (System.InvalidOperationException e)
      {
        if (syncWrap.userInteractive == false)
        {
          if (e.Message.Contains("Connection") == true) throw e;
        }
        errSB = new StringBuilder();
        errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(NORMETO_System_Exception.printMessage(e, false));
        NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == true)
        {
          NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
        }
        return false;
      }
      catch (System.Exception e)
      {
        errSB = new StringBuilder();
        errSB.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(NORMETO_System_Exception.printMessage(e, false));
        NORMETOLog.printToLog(errSB.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == true)
        {
          NORMETOErrorTracker.addStr(ref syncWrap.errorTracker, errSB.ToString(), true);
        }
        return false;
      }
      return true;
    }


    public void sendOutput(HL7ServiceActionWrapper saWrap)
    {
      // Starts the submit task for one wrapper, passing it bwWrap, syncWrap and the wrapper. Every
      // exit that does not start the task signals the wrapper's countdown itself, so
      // syncService2's Wait does not hang. Those exits are cancellation, a missing service or row
      // list, and an exception. Background runs rethrow InvalidOperationExceptions that mention
      // Connection after signalling.
      try
      {
        NORMETOLog.printToLog("runServiceAction");

        if (ThreadWrapper.cancelled(syncWrap.threadWrap))
        {
          saWrap.countDown.Signal();
          return;
        }
        if (saWrap.s == null || saWrap.saList == null)
        {
          NORMETOLog.printToLog("runSA - missing Service or ServiceAction", Color.DarkRed);
          saWrap.countDown.Signal();
          return;
        }



        Hl7Sync_Task.TaskData_SubmitData submitTaskData  = new Hl7Sync_Task.TaskData_SubmitData(Hl7Sync_Task.submitData, null, bwWrap, syncWrap, saWrap);
        Hl7Sync_Task task                     = new Hl7Sync_Task();
        task.runTask(submitTaskData, bwWrap, false, null, false, false);


      }
      catch (System.InvalidOperationException e)
      {
        // saWrap is checked for null before signalling, but countDown itself must be set, which
        // getServiceActionWrapper does for every wrapper it returns.
        if (saWrap != null) saWrap.countDown.Signal();
        NORMETOLog.printToLog("runServiceAction:InvalidOperationException:" + e.Message.ToString(), Color.DarkRed);
        if (syncWrap.userInteractive == false)
        {
          if (e.Message.Contains("Connection") == true) throw e;
        }
      }
      catch (System.Exception e)
      {
        if (saWrap != null) saWrap.countDown.Signal();
        NORMETOLog.printToLog("runServiceAction:Exception:" + e.Message.ToString(), Color.DarkRed);
      }
    }


    /// <summary>
    /// Selects what sync2 and syncService do. SyncIncomplete builds and sends messages for rows
    /// still marked incomplete. Upload copies rows not yet uploaded, for Hub-mode services, from
    /// the office database to the web database.
    /// </summary>
    public enum Mode
    {
      SyncIncomplete = 0,
      Upload = 1,
    }

    /// <summary>
    /// Per-task cache of the data syncPatientOrItem needs on every call: host name, current
    /// employee, app data, and the Local services for the given HIE systems. targetSList holds all
    /// the selected services sorted by table index and id. serviceHieSortedActiveList holds only
    /// the active ones, sorted by HIE, with its own lock object.
    /// </summary>
    public class SyncPatientOrItem_DataContainer
    {
      List<HIESystem> hieSystemList;
      /// <summary>
      /// Stamps for the rows written by syncPatientOrItem: the host name and the current employee
      /// id.
      /// </summary>
      public string           computerName                    = null;
      public int?             empid                           = null;
      public AppDataContainer_ValvaRel appDataCont                       = null;
      public List<HL7Service> targetSList                     = null;
      public List<HL7Service> serviceHieSortedActiveList      = null;
      public Object           serviceHieSortedActiveList_lockObj = new Object();
      /// <summary>
      /// With shouldInit false, every field except the HIE list and the lock object keeps its
      /// initial null value until init is called.
      /// </summary>
      public SyncPatientOrItem_DataContainer(bool shouldInit,List<HIESystem> hieSystemList)
      {
        this.hieSystemList = hieSystemList;
        if(shouldInit) init();
      }
      public void init()
      {
        computerName  = NORMETOAdmin.getHostName();
        empid         = NORMETOAdmin.Admin.getCurrentEmpid();
        // Employee ids below 1 are stored as null, so rows are stamped with no employee rather
        // than 0 or a negative id.
        if (empid != null && empid < 1) empid = null;

        appDataCont   = NORMETOAdmin.Admin.AppDataCont;

        // If the service select fails, init stops here. serviceHieSortedActiveList stays null, and
        // syncPatientOrItem, given a null or empty list, returns false.
        bool targetSListRetrieved = NORMETOAdmin.Admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, null, null, hieSystemList, out targetSList);
        if (targetSListRetrieved == false) return;

        HL7Service.correctList(targetSList);
        // Each service gets its HIE system before the copies are made. syncPatientOrItem relies on
        // this when it reads currS.hieSystem.Hie.
        foreach (HL7Service currS in targetSList) HIESystem.getSystemForHL7Service(currS, out currS.hieSystem);

        // The HIE-sorted copy is taken from the select result before targetSList is sorted.
        // Because separate lists are used, sorting and filtering the copy leave targetSList's own
        // contents alone.
        List<HL7Service> hieSortedActiveList = ValneVo.getNewList(targetSList);
        ValneVo.Sort(ref hieSortedActiveList, HL7Service.CompareHie());

        serviceHieSortedActiveList = ValneVo.getNewList(hieSortedActiveList);
        if (ValneVo.NotNullOrEmpty(serviceHieSortedActiveList))
        {
          // A backward walk, so RemoveAt does not skip entries. Inactive services are dropped only
          // from this copy, and targetSList keeps them.
          for (int i = serviceHieSortedActiveList.Count - 1; i >= 0; i--)
          {
            HL7Service currS = serviceHieSortedActiveList[i];
            if (currS.Active) continue;
            ValneVo.RemoveAt(serviceHieSortedActiveList, i);
          }
        }

        // targetSList is sorted by table index and id last, after the HIE-sorted copy has been
        // taken from it.
        ValneVo.Sort(ref targetSList, HL7BaseEntity.CompareTableIndexAndId());
      }
    }
  }
}
