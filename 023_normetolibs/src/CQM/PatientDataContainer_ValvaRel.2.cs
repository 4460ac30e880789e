/*
 * Gathers and arranges one patient's records for the containing class. Static helpers copy a
 * field's dates, and in one case its translation codes, from a MedComp into a DataWrapper. A
 * wrapper runs one or two MassPatientDataQuery passes and merges their outputs. The nested
 * PatientDataRetrievalContainer loads one account through that query and then builds sorted and
 * filtered views in a fixed order: unpack the output, medcomp problems, demographics, empid-sorted
 * copies, an owner for each EHR file, then per-category file lists. Cancellation through bwWrap is
 * checked between steps, and a cancelled run leaves later fields unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
  public partial class PatientDataContainer_ValvaRel : PatientDataContainer {



    #region helpers

    #region updateDataWrapWithMcFi

    /// <summary>
    /// Same as the four-argument overload with setStartDateAsEndDate false, so the start and end
    /// dates are both copied from the field info.
    /// </summary>
    public static void updateDataWrapWithMcFi(DataWrapper dataWrap, MedComp mc, int fid) {
      updateDataWrapWithMcFi(dataWrap, mc, fid, false);
    }

    /// <summary>
    /// Does nothing if any input is null or if mc has no field info for fid. Otherwise the dates
    /// are overwritten only when the field info has a date to give. Example: with the flag false, a
    /// start date and a null end date set dataWrap.endDate to null. With the flag true, the same
    /// input sets both dates to the start date.
    /// </summary>
    public static void updateDataWrapWithMcFi(DataWrapper dataWrap, MedComp mc, int fid, bool setStartDateAsEndDate) {
      if (dataWrap == null || mc == null || mc.McFiColl == null) {
        return;
      }

      MedComp_FieldInfo mcFi = mc.McFiColl.getMcFiForFid(fid);
      if (mcFi == null) { return; }


      // With the flag set, a field that has no start date leaves the wrapper's dates untouched,
      // even if it has an end date.
      if (setStartDateAsEndDate) {
        if (mcFi.StartDate.HasValue) {
          dataWrap.startDate = mcFi.StartDate;
          dataWrap.endDate = mcFi.StartDate;
        }
      }
      else {
        if (mcFi.StartDate.HasValue || mcFi.EndDate.HasValue) {
          dataWrap.startDate = mcFi.StartDate;
          dataWrap.endDate = mcFi.EndDate;
        }
      }


      // Runs whenever field info was found, even when neither branch above changed the dates.
      dataWrap.translationCodeList = mcFi.TranslationCodeList;
    }

    /// <summary>
    /// Identical to updateDataWrapWithMcFi except that it never touches translationCodeList. Use it
    /// when only the dates of the wrapper should change.
    /// </summary>
    public static void updateDataWrapWithMcFiStartEndDate(DataWrapper dataWrap, MedComp mc, int fid, bool setStartDateAsEndDate) {
      if (dataWrap == null || mc == null || mc.McFiColl == null) {
        return;
      }

      MedComp_FieldInfo mcFi = mc.McFiColl.getMcFiForFid(fid);
      if (mcFi == null) { return; }


      if (setStartDateAsEndDate) {
        if (mcFi.StartDate.HasValue) {
          dataWrap.startDate = mcFi.StartDate;
          dataWrap.endDate = mcFi.StartDate;
        }
      }
      else {
        if (mcFi.StartDate.HasValue || mcFi.EndDate.HasValue) {
          dataWrap.startDate = mcFi.StartDate;
          dataWrap.endDate = mcFi.EndDate;
        }
      }
    }
    #endregion


    /// <summary>
    /// Convenience overload. A single acctid becomes a one-element list, and null becomes a null
    /// list. The list is passed on, so the query is not limited to a particular account.
    /// </summary>
    public static MassPatientDataQuery.Output run_massPatientDataQuery(
    MassPatientDataQuery.Input.RetrievalType retrievalType, MassPatientDataQuery.Input.RetrievalMethod retrievalMethod,
    DateTime? encounter_startDate, DateTime? encounter_endDate,
      DateTime? billing_dataRetrieval_startDate, DateTime? billing_dataRetrieval_endDate,
      DateTime? appt_dataRetrieval_startDate,
      int? acctid,
      List<int> join_empidList, List<int> retrieval_empidList,
      bool includeTestPatients,
      
    ThreadWrapper bwWrap) {


      List<int> acctidList = null;
      if (acctid.HasValue) {
        acctidList = new List<int>(new int[] { acctid.Value });
      }

      return run_massPatientDataQuery(retrievalType, retrievalMethod, 
      encounter_startDate, encounter_endDate, billing_dataRetrieval_startDate, billing_dataRetrieval_endDate, appt_dataRetrieval_startDate,
      acctidList, join_empidList, retrieval_empidList, includeTestPatients, bwWrap);
    }
    

    /// <summary>
    /// Returns null if cancelled before starting. Otherwise it runs one query pass, plus a second
    /// pass for AllData, and returns the merged output. The retrieval and join tables depend on
    /// retrievalType.
    /// </summary>
    public static MassPatientDataQuery.Output run_massPatientDataQuery(
    MassPatientDataQuery.Input.RetrievalType retrievalType, MassPatientDataQuery.Input.RetrievalMethod retrievalMethod, 
    DateTime? encounter_startDate, DateTime? encounter_endDate,
      DateTime? billing_dataRetrieval_startDate, DateTime? billing_dataRetrieval_endDate,
      DateTime? appt_dataRetrieval_startDate,
      List<int> acctidList,
      List<int> join_empidList, List<int> retrieval_empidList, 
      bool includeTestPatients,
      
    ThreadWrapper bwWrap) {
      if (ThreadWrapper.cancelled(bwWrap)) { return null; }


      // Rounds up to the start of the next day: a clock reading of 14:30 becomes 00:00 of the
      // following day. This value is both tomorrow_startDate and the upper bound of the general
      // retrieval window.
      DateTime now = NORMETOClock.getNow();
      now = now.AddDays(1);
      now = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0);


      List<MassPatientDataQuery.Input.JoinOnTable> joinOnTableList = null;
      // Only the Acctid retrieval type joins on medcomps and invoices. Every other type leaves
      // joinOnTableList null.
      if (retrievalType.Equals(MassPatientDataQuery.Input.RetrievalType.Acctid)) {
        ValneVo.Add<MassPatientDataQuery.Input.JoinOnTable>(ref joinOnTableList, 
          MassPatientDataQuery.Input.JoinOnTable.Mcs);
        ValneVo.Add<MassPatientDataQuery.Input.JoinOnTable>(ref joinOnTableList, 
          MassPatientDataQuery.Input.JoinOnTable.Invoice);
      }

      List<MassPatientDataQuery.Input.RetrievalTable> retrievalTableList = null;
      // Patients are always retrieved. AllData adds medcomps, EHR files, appointments and invoices
      // to the same first pass.
      ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTableList,
        MassPatientDataQuery.Input.RetrievalTable.Patients);
      if (retrievalType.Equals(MassPatientDataQuery.Input.RetrievalType.AllData)) {
        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTableList,
          MassPatientDataQuery.Input.RetrievalTable.Mcs);
        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTableList,
          MassPatientDataQuery.Input.RetrievalTable.EhrFile);
        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTableList,
          MassPatientDataQuery.Input.RetrievalTable.Appts);
        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTableList,
          MassPatientDataQuery.Input.RetrievalTable.Invoice);
      }


      MassPatientDataQuery massPatientDataQuery = new MassPatientDataQuery();

      MassPatientDataQuery.Input input1 = new MassPatientDataQuery.Input(
        retrievalType,
        retrievalMethod,
        retrievalTableList,
        retrievalTable_colColl_list: null,
        joinOnTableList,
        tomorrow_startDate: now,
        dataRetrieval_startDate: null,
        dataRetrieval_endDate: now,
        billing_dataRetrieval_startDate: billing_dataRetrieval_startDate,
        billing_dataRetrieval_endDate: billing_dataRetrieval_endDate,
        appt_dataRetrieval_startDate: appt_dataRetrieval_startDate,
        encounter_startDate: encounter_startDate,
        encounter_endDate: encounter_endDate,
        acctidList: acctidList,
        join_empidList: join_empidList,
        retrieval_empidList: retrieval_empidList,
        includeTestPatients: includeTestPatients,
        bwWrap: bwWrap
        );

      
      List<MassPatientDataQuery.Output> outputList = null;
      MassPatientDataQuery.Output output = null;
      // The output of this first pass is queued for merging before any second pass runs.
      massPatientDataQuery.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input1, out output);
      ValneVo.Add<MassPatientDataQuery.Output>(ref outputList, output);


      // AllData needs a second pass that retrieves TransData joined on Invoice. Its table lists
      // are rebuilt from null so nothing from the first pass carries over.
      if (retrievalType.Equals(MassPatientDataQuery.Input.RetrievalType.AllData)) {
        joinOnTableList = null;
        ValneVo.Add<MassPatientDataQuery.Input.JoinOnTable>(ref joinOnTableList,
          MassPatientDataQuery.Input.JoinOnTable.Invoice);



        retrievalTableList = null;
        ValneVo.Add<MassPatientDataQuery.Input.RetrievalTable>(ref retrievalTableList,
          MassPatientDataQuery.Input.RetrievalTable.TransData);


        // A fresh query object is used for the second pass instead of reusing the first one. All
        // date, account and employee arguments are the same as in the first pass.
        massPatientDataQuery = new MassPatientDataQuery();

        input1 = new MassPatientDataQuery.Input(
          retrievalType,
          retrievalMethod,
          retrievalTableList,
          retrievalTable_colColl_list: null,
          joinOnTableList,
          tomorrow_startDate: now,
          dataRetrieval_startDate: null,
          dataRetrieval_endDate: now,
          billing_dataRetrieval_startDate: billing_dataRetrieval_startDate,
          billing_dataRetrieval_endDate: billing_dataRetrieval_endDate,
          appt_dataRetrieval_startDate: appt_dataRetrieval_startDate,
          encounter_startDate: encounter_startDate,
          encounter_endDate: encounter_endDate,
          acctidList: acctidList,
          join_empidList: join_empidList,
          retrieval_empidList: retrieval_empidList,
          includeTestPatients: includeTestPatients,
          bwWrap: bwWrap
          );


        massPatientDataQuery.getPatientRecordsWhereTheyHadEncounter_MultiCommand(input1, out output);
        ValneVo.Add<MassPatientDataQuery.Output>(ref outputList, output);
      }




      MassPatientDataQuery.Output outputReturn = null;
      // The one or two outputs are merged into outputReturn, which stays null unless combine
      // assigns it.
      MassPatientDataQuery.Output.combine(ref outputReturn, outputList, bwWrap);
      return outputReturn;
    }


    #endregion

    #region helperClass - PatientDataRetrievalContainer

    public partial class PatientDataRetrievalContainer {

      #region vars

      /// <summary>
      /// Account whose data is loaded. startDT and endDT become the encounter window of the query
      /// when init has to run it itself.
      /// </summary>
      public int acctid;
      public DateTime? startDT, endDT;

      /// <summary>
      /// When this is null, init fills it by running an AllData query for acctid.
      /// </summary>
      public MassPatientDataQuery.Output massPatDataQuery_output;
      /// <summary>
      /// Required by init and getDocEmpidList, which both throw if it is null.
      /// </summary>
      public AppDataContainer_ValvaRel appDataCont;
      public ThreadWrapper bwWrap;



      /// <summary>
      /// Must be non-null before any EHR file reaches setOwningDocEmpidForFile, which throws
      /// otherwise. getDocEmpidList returns null while this is null. Nothing in this class assigns
      /// it except through initFrom_MassPatDataQuery_Output.
      /// </summary>
      public Patient patient;


      //reference to the references of the bins

      public List<MedComp> mcs_dateTimeSorted_list; // sorted by date
      /// <summary>
      /// Source list for every per-category EHR file list below; each category is selected from it
      /// by its misc value.
      /// </summary>
      public List<File> ehrFile_miscAndDateTimeSorted_list; // sorted by date

      public List<Schedule> appt_dateTimeSorted_list; // sorted by date
      public List<Invoice> inv_dateTimeSorted_list; // sorted by date


      /// <summary>
      /// Date of birth, gender and race values read from the medcomps, newest first.
      /// </summary>
      public List<FieldWrapper> mcs_demog_fieldWrapList;

      /// <summary>
      /// Copy of mcs_dateTimeSorted_list in reverse order. The copy is made so reversing it does
      /// not reorder the original list.
      /// </summary>
      public List<MedComp> mcs_dateTimeDescSorted_list;


      /// <summary>
      /// The empid-sorted lists are separate copies, so the date-sorted lists keep their own order
      /// for owner matching.
      /// </summary>
      public List<Schedule> appt_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime
      public List<Invoice> inv_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime


      /// <summary>
      /// Medcomp problems for this account, built from the date-sorted medcomps.
      /// </summary>
      public List<MedRecProblem> mcs_mrp_list;

      /// <summary>
      /// Each list here holds the files from ehrFile_miscAndDateTimeSorted_list whose misc matches
      /// one category constant.
      /// </summary>
      public List<File> ehrFile_medHist_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_prob_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_proc_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_intervention_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_labTest_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_labResult_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_smokingStatus_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_allergy_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_diagnosticStudy_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_device_dateTimeSorted_list; // sorted by date
      public List<File> ehrFile_immunization_dateTimeSorted_list; // sorted by date


      /// <summary>
      /// Only these categories also get an empid-sorted copy. Medication history, problem, smoking
      /// status and allergy files do not.
      /// </summary>
      public List<File> ehrFile_proc_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime
      public List<File> ehrFile_intervention_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime
      public List<File> ehrFile_labTest_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime
      public List<File> ehrFile_labResult_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime
      public List<File> ehrFile_diagnosticStudy_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime
      public List<File> ehrFile_immunization_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime
      public List<File> ehrFile_device_empidAndDateTimeSorted_list; // sorted by empid, date, starttime, endtime

      /// <summary>
      /// Problem files converted to problemWrapper objects as the last step of init.
      /// </summary>
      public List<problemWrapper> ehrFile_prob_problemWrap_list;


      #endregion





      /// <summary>
      /// Pass shouldInit false to store the inputs without loading. init can then be called later.
      /// </summary>
      public PatientDataRetrievalContainer(int acctid, DateTime? startDT, DateTime? endDT, MassPatientDataQuery.Output massPatDataQuery_output, 
        AppDataContainer_ValvaRel appDataCont, ThreadWrapper bwWrap, bool shouldInit) {
        this.acctid = acctid;
        this.startDT = startDT; this.endDT = endDT;
        this.massPatDataQuery_output = massPatDataQuery_output;
        this.appDataCont = appDataCont;
        this.bwWrap = bwWrap;

        if (shouldInit) { init(); }
      }


      /// <summary>
      /// Throws if appDataCont is null. Each step depends on fields set by the steps before it, so
      /// reordering them changes the results.
      /// </summary>
      public void init() {
        if (ThreadWrapper.cancelled(bwWrap)) { return; }
        if (appDataCont == null) { throw new System.Exception(); }

        if (massPatDataQuery_output == null) {
          // Arguments, in order: encounter window startDT to endDT, no billing start, billing end
          // endDT, no appointment start, this account, no employee filters, and test patients
          // included.
          massPatDataQuery_output = run_massPatientDataQuery(MassPatientDataQuery.Input.RetrievalType.AllData, 
            MassPatientDataQuery.Input.RetrievalMethod.FillDataTable, startDT, endDT, null, endDT, null, acctid, null, null, true, bwWrap);
        }


        // Every list read below is set by this call, not by init, so it must run first.
        initFrom_MassPatDataQuery_Output(massPatDataQuery_output);
        if (ThreadWrapper.cancelled(bwWrap)) { return; }



        AuditLog_RecordAction.AddWrapper logAddWrapper1 = null;
        AuditLog_RecordAction.AddWrapper logAddWrapper2 = null;

        // logAddWrapper1 from this call is handed to MedComp.getValues below, which yields
        // logAddWrapper2.
        mcs_mrp_list = normeto.libs.NORMETOAdmin.Admin.getMedCompProblems(acctid, null, null, true, ValneVo.ToArray<MedComp>(mcs_dateTimeSorted_list), 
          true, appDataCont, out logAddWrapper1);
        if (ThreadWrapper.cancelled(bwWrap)) { return; }


        mcs_dateTimeDescSorted_list = ValneVo.getNewList<MedComp>(mcs_dateTimeSorted_list);
        ValneVo.reverse<MedComp>(mcs_dateTimeDescSorted_list);
        if (ThreadWrapper.cancelled(bwWrap)) { return; }


        List<int> tempFidList = new List<int>();
        tempFidList.Add((int)NORMETOAdmin.MedComp_FieldIDs.DOB);
        tempFidList.Add((int)NORMETOAdmin.MedComp_FieldIDs.Gender);
        tempFidList.Add(MedComp.FID_RACE);
        // Reads only the three field ids in tempFidList, scanning medcomps newest first.
        mcs_demog_fieldWrapList = MedComp.getValues(appDataCont, mcs_dateTimeDescSorted_list, 
          logAddWrapper1, fidList: tempFidList, "r", null, false, true, 
          out logAddWrapper2);
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        // Copies are sorted by empid then date. The appointment comparer comes from Schedule,
        // while invoices use the shared NORMETOObject comparer.
        appt_empidAndDateTimeSorted_list = ValneVo.getNewList<Schedule>(appt_dateTimeSorted_list);
        ValneVo.Sort<Schedule>(ref appt_empidAndDateTimeSorted_list,
          Schedule.CompareEmpidAndDateTime());

        inv_empidAndDateTimeSorted_list = ValneVo.getNewList<Invoice>(inv_dateTimeSorted_list);
        ValneVo.Sort<Invoice>(ref inv_empidAndDateTimeSorted_list,
          NORMETOObject.CompareEmpidAndDateTime());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }




        // Owners must be set on every EHR file before the per-category empid sorts below, because
        // those sorts order files by the empid written here. Running it afterwards would leave
        // those lists ordered by stale empids.
        if (ValneVo.NotNullOrEmpty<File>(ehrFile_miscAndDateTimeSorted_list)) {
          foreach (File file in ehrFile_miscAndDateTimeSorted_list) {
            if (ThreadWrapper.cancelled(bwWrap)) { return; }


            setOwningDocEmpidForFile(file);
          }
        }


        // Template used only to carry the misc value for the CompareMisc search. A new template is
        // built for each category.
        File matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberMedicationHistory;
        ehrFile_medHist_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }


        matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberProblem;
        ehrFile_prob_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }


        matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberProcedure;
        ehrFile_proc_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        ehrFile_proc_empidAndDateTimeSorted_list = ValneVo.getNewList<File>(ehrFile_proc_dateTimeSorted_list);
        ValneVo.Sort<File>(ref ehrFile_proc_empidAndDateTimeSorted_list,
          NORMETOObject.CompareEmpidAndDateTime());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberIntervention;
        ehrFile_intervention_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        ehrFile_intervention_empidAndDateTimeSorted_list = ValneVo.getNewList<File>(
          ehrFile_intervention_dateTimeSorted_list);
        ValneVo.Sort<File>(ref ehrFile_intervention_empidAndDateTimeSorted_list,
          NORMETOObject.CompareEmpidAndDateTime());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        matchingFile = new File();
        // Lab test files are the ones tagged with the order file number.
        matchingFile.misc = Wrapper.filenumberOrder;
        ehrFile_labTest_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        ehrFile_labTest_empidAndDateTimeSorted_list = ValneVo.getNewList<File>(
          ehrFile_labTest_dateTimeSorted_list);
        ValneVo.Sort<File>(ref ehrFile_labTest_empidAndDateTimeSorted_list,
          NORMETOObject.CompareEmpidAndDateTime());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberLabResult;
        ehrFile_labResult_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        ehrFile_labResult_empidAndDateTimeSorted_list = ValneVo.getNewList<File>(
          ehrFile_labResult_dateTimeSorted_list);
        ValneVo.Sort<File>(ref ehrFile_labResult_empidAndDateTimeSorted_list, 
          NORMETOObject.CompareEmpidAndDateTime());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberSmokingStatus;
        ehrFile_smokingStatus_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());


        matchingFile = new File();
        // The allergy list holds only files tagged with the drug-allergy file number.
        matchingFile.misc = Wrapper.filenumberDrugAllergy;
        ehrFile_allergy_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberDiagnosticStudy;
        ehrFile_diagnosticStudy_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        ehrFile_diagnosticStudy_empidAndDateTimeSorted_list = ValneVo.getNewList<File>(
          ehrFile_diagnosticStudy_dateTimeSorted_list);
        ValneVo.Sort<File>(ref ehrFile_diagnosticStudy_empidAndDateTimeSorted_list,
          NORMETOObject.CompareEmpidAndDateTime());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberImmunization;
        ehrFile_immunization_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        ehrFile_immunization_empidAndDateTimeSorted_list = ValneVo.getNewList<File>(
          ehrFile_immunization_dateTimeSorted_list);
        ValneVo.Sort<File>(ref ehrFile_immunization_empidAndDateTimeSorted_list, 
          NORMETOObject.CompareEmpidAndDateTime());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        matchingFile = new File();
        matchingFile.misc = Wrapper.filenumberDevice;
        ehrFile_device_dateTimeSorted_list = ValneVo.SearchList_GetAllMatching<File>(
          matchingFile, ehrFile_miscAndDateTimeSorted_list, File.CompareMisc());
        ehrFile_device_empidAndDateTimeSorted_list = ValneVo.getNewList<File>(
          ehrFile_device_dateTimeSorted_list);
        ValneVo.Sort<File>(ref ehrFile_device_empidAndDateTimeSorted_list, 
          NORMETOObject.CompareEmpidAndDateTime());
        if (ThreadWrapper.cancelled(bwWrap)) { return; }

        ehrFile_prob_problemWrap_list = problemWrapper.convertFilesToProblemWrappers(ehrFile_prob_dateTimeSorted_list);
      }


      /// <summary>
      /// Throws if appDataCont is null and returns null if patient is null. Otherwise it collects
      /// the empids from medcomps, appointments, invoices and the primary doctor, then keeps only
      /// those that are doctors with an NPI passing NpiValidator. The result can be null or empty.
      /// Example: medcomp empids 5 and 0, appointment empid 7 and primary doctor 9 give candidates
      /// 5, 7 and 9, because 0 is skipped. If 7 is not a doctor, 5 and 9 remain.
      /// </summary>
      public List<int> getDocEmpidList() {
        if (appDataCont == null) { throw new System.Exception(); }


        if (patient == null) { 
          return null; }

        List<int> empidToCheckList = null;
        if (ValneVo.NotNullOrEmpty<MedComp>(this.mcs_dateTimeSorted_list)) {
          foreach (MedComp mc in this.mcs_dateTimeSorted_list) {
            // Empids below 1 are not real employees and are left out.
            if (mc.empid < 1) { continue; }

            ValneVo.InsertIntoSortedList<int>(ref empidToCheckList, mc.empid, NORMETOInt.CompareNormal());
          }
        }
        if (ValneVo.NotNullOrEmpty<Schedule>(this.appt_dateTimeSorted_list)) {
          foreach (Schedule appt in this.appt_dateTimeSorted_list) {
            if (appt.empid < 1) { continue; }

            ValneVo.InsertIntoSortedList<int>(ref empidToCheckList, appt.empid, NORMETOInt.CompareNormal());
          }
        }
        if (ValneVo.NotNullOrEmpty<Invoice>(this.inv_dateTimeSorted_list)) {
          foreach (Invoice inv in this.inv_dateTimeSorted_list) {
            if (inv.empid < 1) { continue; }

            ValneVo.InsertIntoSortedList<int>(ref empidToCheckList, inv.empid, NORMETOInt.CompareNormal());
          }
        }

        int primaryDrEmpid = patient.getPrimaryDrEmpid();
        if (primaryDrEmpid > 0) {
          ValneVo.InsertIntoSortedList<int>(ref empidToCheckList, primaryDrEmpid, NORMETOInt.CompareNormal());
        }


        // The candidates are looked up against this employee list. An empid with no matching
        // employee is dropped.
        List<Employee> globalEmpList = appDataCont.getEmployees(false, false);

        if (ValneVo.NotNullOrEmpty<int>(empidToCheckList)) {
          // Walks backwards so RemoveAt does not shift the indexes still to be visited.
          for (int i = empidToCheckList.Count - 1; i >= 0; i--) {
            int empid = empidToCheckList[i];

            Employee matchingEmp = new Employee();
            matchingEmp.empid = empid;
            Employee actualEmp = ValneVo.SearchList_GetFirstMatching<Employee>(matchingEmp, globalEmpList, Employee.CompareEmpid());
            // An empid with no matching employee falls through to the removal below, just like a
            // non-doctor or an invalid NPI.
            if (actualEmp == null) {

            }
            else if (actualEmp.doctor && NORMETOString.NpiValidator.validate(actualEmp.npi)) {
              continue;
            }

            ValneVo.RemoveAt<int>(empidToCheckList, i);
          }
        }

        return empidToCheckList;
      }

      /// <summary>
      /// Throws if patient is null. Returns false, without changing anything, for a null file or a
      /// file with no date. Otherwise it looks for one candidate among appointments, medcomps and
      /// invoices, copies the chosen record's empid onto the file and returns true. If there is no
      /// candidate it uses the primary doctor; with no primary doctor it returns false and leaves
      /// file.empid unchanged.
      /// </summary>
      public bool setOwningDocEmpidForFile(File file) {
        if (patient == null) { throw new System.Exception(); }

        if (file == null || file.date == null) { return false; }

        List<TimeSpan> timespanList = null;


        // Each source gives at most one candidate. Its date is read with .Value, so a returned
        // candidate must have a date.
        NORMETOObject apptObject = this.getOwningDocEmpidForFile<Schedule>(file, this.appt_dateTimeSorted_list);
        TimeSpan? apptSpan = null;
        if (apptObject != null) {
          apptSpan = DateTimeHelpers.GetDifference(file.date.Value, apptObject.date.Value);
          ValneVo.Add<TimeSpan>(ref timespanList, apptSpan.Value);
        }


        NORMETOObject mcObject = this.getOwningDocEmpidForFile<MedComp>(file, this.mcs_dateTimeSorted_list);
        TimeSpan? mcSpan = null;
        if (mcObject != null) {
          mcSpan = DateTimeHelpers.GetDifference(file.date.Value, mcObject.date.Value);
          ValneVo.Add<TimeSpan>(ref timespanList, mcSpan.Value);
        }


        NORMETOObject billingObject = this.getOwningDocEmpidForFile<Invoice>(file, this.inv_dateTimeSorted_list);
        TimeSpan? billingSpan = null;
        if (billingObject != null) {
          billingSpan = DateTimeHelpers.GetDifference(file.date.Value, billingObject.date.Value);
          ValneVo.Add<TimeSpan>(ref timespanList, billingSpan.Value);
        }


        // Of the sorted spans, the one at the last index is chosen. It is matched back to its
        // source through the if-chain, so on equal spans the appointment wins over the medcomp,
        // and the medcomp wins over the invoice.
        NORMETOObject matchingObject = null;
        if (ValneVo.NotNullOrEmpty<TimeSpan>(timespanList)) {
          ValneVo.Sort<TimeSpan>(ref timespanList);

          TimeSpan? minSpan = ValneVo.getValueAtIndex<TimeSpan>(timespanList, timespanList.Count - 1);
          if (minSpan != null) {
            if (minSpan == apptSpan) { matchingObject = apptObject; }
            else if (minSpan == mcSpan) { matchingObject = mcObject; }
            else if (minSpan == billingSpan) { matchingObject = billingObject; }
          }
        }



        if (matchingObject != null) {
          // The chosen record's empid is copied even if it is below 1; only the fallback below
          // checks for a positive empid.
          file.empid = matchingObject.empid;
          return true;
        }
        else {
          if (patient != null) {
            // Fallback when no appointment, medcomp or invoice candidate exists. Only a positive
            // primary doctor empid is assigned.
            int primaryDrEmpid = patient.getPrimaryDrEmpid();
            if (primaryDrEmpid > 0) {
              file.empid = primaryDrEmpid;
              return true;
            }
          }


          return false;
        }
      }
    }
    #endregion

  }
}
